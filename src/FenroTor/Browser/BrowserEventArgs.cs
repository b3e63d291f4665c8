using System;

namespace FenroTor.Browser
{
    /// <summary>
    /// 浏览器事件及JS调用的数据
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        /// <summary>
        /// Fixed at construction. ChromeBrowserControl passes a URL, a title, status text, an empty
        /// string on close, or a bool as "True" or "False".
        /// </summary>
        private string data;
        public DataEventArgs(string data) { this.data = data; }
        public string Data
        {
            get { return data; }
        }
        public string Command { get; set; }
        public string Result { get; set; }
    }

    /// <summary>
    /// 网页请求新窗口
    /// </summary>
    public class NewWindowsEventArgs : EventArgs
    {
        private string newUrl;
        private BrowserCoreType parentBrowserCore;
        /// <summary>
        /// ChromeBrowserControl passes ChromeCore as parentBrowserCore and null for
        /// ieApplicationObj.
        /// </summary>
        public NewWindowsEventArgs(string newUrl, BrowserCoreType parentBrowserCore, object ieApplicationObj)
        {
            this.newUrl = newUrl;
            this.parentBrowserCore = parentBrowserCore;
            this.IEApplicationObj = ieApplicationObj;
        }
        public string NewUrl
        {
            get { return newUrl; }
        }
        public BrowserCoreType ParentBrowserCore
        {
            get { return parentBrowserCore; }
        }
        public object IEApplicationObj { get; set; }
        public IBrowserControl BrowserCtrol { get; set; }
    }

    /// <summary>
    /// IE内核新窗口的导航参数（BrowserForm.AddIEBrowser）
    /// </summary>
    public class BrowserExtendedNavigatingEventArgs : EventArgs
    {
        private Uri url;
        public BrowserExtendedNavigatingEventArgs(Uri url, object automationObject)
        {
            this.url = url;
            this.AutomationObject = automationObject;
        }
        public Uri Url
        {
            get { return url; }
        }
        public object AutomationObject { get; set; }
    }

    /// <summary>
    /// 注入网页的数据
    /// </summary>
    public class InjectDataObject
    {
    }
}
