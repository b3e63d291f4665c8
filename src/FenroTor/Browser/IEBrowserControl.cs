using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FenroTor.Browser
{
    /// <summary>
    /// IE内核（兼容模式）浏览器控件
    /// </summary>
    public class IEBrowserControl : WebBrowser, IBrowserControl
    {
        private DataEventHandler canGoBackChanged;
        private DataEventHandler canGoForwardChanged;
        private bool isLoading;

        public event DataEventHandler TitleChanged;
        public event DataEventHandler StausChanged;
        public event NewWindowsEventHandler OnNewWindows;
        public event DataEventHandler UrlChanged;
        public event DataEventHandler LoadingChanged;
        public event DataEventHandler OnQuit;

        /// <summary>
        /// This is explicit because WebBrowser already exposes CanGoBackChanged and
        /// CanGoForwardChanged as EventHandler events. The interface versions live in the private
        /// fields and are raised from those base events.
        /// </summary>
        event DataEventHandler IBrowserControl.CanGoBackChanged
        {
            add { canGoBackChanged += value; }
            remove { canGoBackChanged -= value; }
        }

        event DataEventHandler IBrowserControl.CanGoForwardChanged
        {
            add { canGoForwardChanged += value; }
            remove { canGoForwardChanged -= value; }
        }

        public IEBrowserControl()
        {
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Calling this twice without DetachPage subscribes every handler twice and doubles each
        /// event. SetProperty detaches first for that reason.
        /// </summary>
        public void AttachPage()
        {
            Navigated += WebBrowser_Navigated;
            DocumentTitleChanged += WebBrowser_DocumentTitleChanged;
            StatusTextChanged += WebBrowser_StatusTextChanged;
            CanGoBackChanged += WebBrowser_CanGoBackChanged;
            CanGoForwardChanged += WebBrowser_CanGoForwardChanged;
            Navigating += WebBrowser_Navigating;
            DocumentCompleted += WebBrowser_DocumentCompleted;
            NewWindow += WebBrowser_NewWindow;
            // Replays URL, loading and history state to subscribers already present. The handlers
            // ignore their event args, so null is accepted.
            WebBrowser_Navigated(this, null);
            Raise(LoadingChanged, IsLoading);
            WebBrowser_CanGoForwardChanged(this, EventArgs.Empty);
            WebBrowser_CanGoBackChanged(this, EventArgs.Empty);
        }

        public void DetachPage()
        {
            Navigated -= WebBrowser_Navigated;
            DocumentTitleChanged -= WebBrowser_DocumentTitleChanged;
            StatusTextChanged -= WebBrowser_StatusTextChanged;
            CanGoBackChanged -= WebBrowser_CanGoBackChanged;
            CanGoForwardChanged -= WebBrowser_CanGoForwardChanged;
            Navigating -= WebBrowser_Navigating;
            DocumentCompleted -= WebBrowser_DocumentCompleted;
            NewWindow -= WebBrowser_NewWindow;
        }

        /// <summary>
        /// data must be non-null. A bool is sent as "True" or "False".
        /// </summary>
        private void Raise(DataEventHandler handler, object data)
        {
            if (handler != null)
            {
                handler(this, new DataEventArgs(data.ToString()));
            }
        }

        /// <summary>
        /// The cast to the interface gives the string Url, which is "" before the first navigation,
        /// instead of the base Uri.
        /// </summary>
        private void WebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e) { Raise(UrlChanged, ((IBrowserControl)this).Url); }
        private void WebBrowser_DocumentTitleChanged(object sender, EventArgs e) { Raise(TitleChanged, Title); }
        private void WebBrowser_StatusTextChanged(object sender, EventArgs e) { Raise(StausChanged, StatusText); }
        private void WebBrowser_CanGoBackChanged(object sender, EventArgs e) { Raise(canGoBackChanged, CanGoBack); }
        private void WebBrowser_CanGoForwardChanged(object sender, EventArgs e) { Raise(canGoForwardChanged, CanGoForward); }

        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            isLoading = true;
            Raise(LoadingChanged, isLoading);
        }

        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            isLoading = false;
            Raise(LoadingChanged, isLoading);
        }

        /// <summary>
        /// 新窗口在新标签页中打开（IE状态栏文字即目标网址）
        /// </summary>
        private void WebBrowser_NewWindow(object sender, CancelEventArgs e)
        {
            // Cancelling stops IE from opening its own window. No window or tab appears unless
            // OnNewWindows has a subscriber.
            e.Cancel = true;
            if (OnNewWindows != null)
            {
                OnNewWindows(this, new NewWindowsEventArgs(StatusText, BrowserCoreType.IECore, ApplicationObj));
            }
        }

        #region IBrowserControl 成员

        string IBrowserControl.Url
        {
            get { return Url == null ? "" : Url.ToString(); }
        }

        public string Title
        {
            get { return DocumentTitle; }
        }

        public BrowserCoreType BrowserCoreType
        {
            get { return BrowserCoreType.IECore; }
        }

        public bool IsLoading
        {
            get { return isLoading; }
        }

        /// <summary>
        /// IE的自动化对象；没有时（如Mono下）为null
        /// </summary>
        public object ApplicationObj
        {
            get
            {
                try
                {
                    // This throws NotSupportedException where no ActiveX host exists; that case
                    // maps to null instead of propagating.
                    return ActiveXInstance;
                }
                catch (NotSupportedException)
                {
                    return null;
                }
            }
        }

        public InjectDataObject InjectDataArgs { get; set; }

        public void Back()
        {
            if (CanGoBack)
            {
                GoBack();
            }
        }

        public void Forward()
        {
            if (CanGoForward)
            {
                GoForward();
            }
        }

        public void RefreshWeb()
        {
            // Completely asks for a reload that bypasses the cache.
            Refresh(WebBrowserRefreshOption.Completely);
        }

        #endregion
    }
}
