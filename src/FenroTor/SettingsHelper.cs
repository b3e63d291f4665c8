namespace FenroTor
{
    /// <summary>
    /// 程序设置
    /// </summary>
    internal static class SettingsHelper
    {
        /// <summary>
        /// One shared instance: changes are visible everywhere at once but persist only after Save.
        /// </summary>
        public static Properties.Settings Current
        {
            get { return Properties.Settings.Default; }
        }
    }
}
