/*
 * Defines one contract for browser controls with an IE or Chrome core, so callers can navigate,
 * read page state and react to changes without depending on the core. Each read-only state
 * property has a matching change event.
 */
using System.Windows.Forms;

namespace FenroTor.Browser
{
    /// <summary>
    /// Shared by every state-change event on the interface, so listeners read the new value from
    /// DataEventArgs whatever changed.
    /// </summary>
    public delegate void DataEventHandler(object sender, DataEventArgs e);
    public delegate void NewWindowsEventHandler(object sender, NewWindowsEventArgs e);

    /// <summary>
    /// 统一浏览器标准接口
    /// </summary>
    public interface IBrowserControl
    {
        //事件
        event DataEventHandler TitleChanged;
        event DataEventHandler StausChanged;
        /// <summary>
        /// New-window requests use their own argument type rather than DataEventArgs.
        /// </summary>
        event NewWindowsEventHandler OnNewWindows;
        event DataEventHandler UrlChanged;
        event DataEventHandler LoadingChanged;
        event DataEventHandler CanGoBackChanged;
        event DataEventHandler CanGoForwardChanged;
        event DataEventHandler OnQuit;

        //只读属性
        string Url { get; }
        string Title { get; }
        string StatusText { get; }
        /// <summary>
        /// Lets callers branch on the core in use when the common members are not enough.
        /// </summary>
        BrowserCoreType BrowserCoreType { get; }
        bool IsLoading { get; }
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        object ApplicationObj { get; }

        //读写属性
        object ObjectForScripting { get; set; }
        InjectDataObject InjectDataArgs { get; set; }

        //方法
        void Navigate(string url);
        void Back();
        void Forward();
        void RefreshWeb();
        void DetachPage();
        void AttachPage();
    }

    /// <summary>
    /// 浏览器内核类型
    /// </summary>
    public enum BrowserCoreType
    {
        /// <summary>
        /// The explicit values keep IECore at 0 and ChromeCore at 1 if members are reordered.
        /// </summary>
        IECore = 0,
        ChromeCore = 1
    }
}
