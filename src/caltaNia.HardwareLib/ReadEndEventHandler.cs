using System.Windows.Forms;

namespace caltaNia.HardwareLib
{
    /// <summary>
    /// 读取结束事件委托
    /// </summary>
    public delegate void ReadEndEventHandler(object sender, ReadEndArg e);
}
