// Stand-in for EO.WebBrowser / EO.WinForm / EO.WebEngine, the commercial Chromium renderer that
// ChromeBrowserControl, BrowserForm, InquiryForm and RegistForm are built on. It cannot be had or run
// here. Plain: no layout engine and no script engine; navigation is real (documents are fetched, the
// <title> taken, history kept) so that the browser window's tabs, buttons and events work.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EO.WebEngine
{
    public class EngineOptions
    {
        /// <summary>
        /// Empty here, so no engine option changes; in EO this call turns on proprietary media
        /// formats in the engine.
        /// </summary>
        public void AllowProprietaryMediaFormats() { }
    }

    public class Engine
    {
        public static readonly Engine Default = new Engine();
        public readonly EngineOptions Options = new EngineOptions();
    }
}

namespace EO.WebBrowser
{
    /// <summary>No licensing here: the key is not checked and none is made.</summary>
    public static class Runtime
    {
        public static void AddLicense(string key) { }
    }

    public enum KeyCode { B, F, P, F12 }

    public class Shortcut
    {
        public Shortcut(int commandId, KeyCode key) : this(commandId, key, false, false, false) { }
        /// <summary>
        /// The control, alt and shift flags are dropped here and no properties expose them, so
        /// shortcuts that differ only in modifiers look alike; EO's Shortcut keeps the modifiers.
        /// </summary>
        public Shortcut(int commandId, KeyCode key, bool control, bool alt, bool shift)
        {
            CommandId = commandId;
            Key = key;
        }
        public int CommandId { get; private set; }
        public KeyCode Key { get; private set; }
    }

    public class MenuItem
    {
        public MenuItem(string text, int commandId)
        {
            Text = text;
            CommandId = commandId;
        }
        public string Text { get; private set; }
        public int CommandId { get; private set; }
        public bool IsSeparator { get { return Text == null; } }
        public static MenuItem CreateSeparator() { return new MenuItem(null, 0); }
    }

    public class MenuItemCollection : List<MenuItem>
    {
        /// <summary>
        /// Always false here, since this stub never adds plugin items; in EO the answer depends on
        /// what the page's plugins contributed.
        /// </summary>
        public bool HasPluginMenuItems() { return false; }
        public void AddSpellCheckSuggstions(string[] suggestions)
        {
            foreach (string s in suggestions) Add(new MenuItem(s, 0));
        }
    }

    public class Menu
    {
        public readonly MenuItemCollection Items = new MenuItemCollection();
    }

    public class ContextMenuInfo
    {
        public string[] Suggestions = new string[0];
    }

    public class BeforeContextMenuEventArgs : EventArgs
    {
        public readonly Menu Menu = new Menu();
        public readonly ContextMenuInfo MenuInfo = new ContextMenuInfo();
    }

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(int commandId) { CommandId = commandId; }
        public int CommandId { get; private set; }
    }

    public class NewWindowEventArgs : EventArgs
    {
        public NewWindowEventArgs(string targetUrl) { TargetUrl = targetUrl; }
        public string TargetUrl { get; private set; }
        public bool Accepted { get; set; }
    }

    public class RequestPermissionEventArgs : EventArgs
    {
        /// <summary>null until the handler answers, then whether it allowed.</summary>
        public bool? Allowed { get; private set; }
        public void Allow() { Allowed = true; }
        public void Deny() { Allowed = false; }
    }

    public class JSExtInvokeArgs : EventArgs
    {
        public string FunctionName { get; set; }
        public object[] Arguments { get; set; }
    }

    public class LaunchUrlEventArgs : EventArgs { public bool UseOSHandler { get; set; } }
    public class WebViewClosedEventArgs : EventArgs { }
    public class RenderUnresponsiveEventArgs : EventArgs { }
    public class JSDialogEventArgs : EventArgs { }
    public class BeforeDownloadEventArgs : EventArgs { }
    public class DownloadEventArgs : EventArgs { }
    public class CertificateErrorEventArgs : EventArgs { }
    public class LoadCompletedEventArgs : EventArgs { }

    public delegate void LoadCompletedEventHandler(object sender, LoadCompletedEventArgs e);

    public class WebView
    {
        private readonly List<string> history = new List<string>();
        private int current = -1;
        private string url = "";
        private string title = "";
        private string statusMessage = "";
        private bool isLoading;

        public event EventHandler UrlChanged, TitleChanged, StatusMessageChanged, IsLoadingChanged, CanGoBackChanged, CanGoForwardChanged;
        public event LoadCompletedEventHandler LoadCompleted;
        public event EventHandler<BeforeContextMenuEventArgs> BeforeContextMenu;
        public event EventHandler<CommandEventArgs> Command;
        public event EventHandler<BeforeDownloadEventArgs> BeforeDownload;
        public event EventHandler<DownloadEventArgs> DownloadCanceled;
        public event EventHandler<JSDialogEventArgs> JSDialog;
        public event EventHandler<RenderUnresponsiveEventArgs> RenderUnresponsive;
        public event EventHandler<RequestPermissionEventArgs> RequestPermissions;
        public event EventHandler<NewWindowEventArgs> NewWindow;
        public event EventHandler<WebViewClosedEventArgs> Closed;

        public object ObjectForScripting { get; set; }
        public Shortcut[] Shortcuts { get; set; }
        public object InputMsgFilter { get; set; }

        public string Url
        {
            get { return url; }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                history.RemoveRange(current + 1, history.Count - current - 1);
                history.Add(value.Contains(":") ? value : "http://" + value);
                // Navigation runs synchronously on the caller's thread. The page is fetched, and
                // every loading event fires before the setter returns, whereas in EO these events
                // follow later as the page loads.
                Go(history.Count - 1);
            }
        }

        public string Title { get { return title; } }
        public string StatusMessage { get { return statusMessage; } }
        public bool IsLoading { get { return isLoading; } }
        public bool CanGoBack { get { return current > 0; } }
        public bool CanGoForward { get { return current < history.Count - 1; } }

        public void GoBack() { if (CanGoBack) Go(current - 1); }
        public void GoForward() { if (CanGoForward) Go(current + 1); }
        public void Reload() { if (current >= 0) Go(current); }
        /// <summary>
        /// ignoreCache is ignored: this overload does exactly what Reload() does.
        /// </summary>
        public void Reload(bool ignoreCache) { Reload(); }

        /// <summary>No script engine: the script is written to standard output.</summary>
        public object EvalScript(string script)
        {
            Console.WriteLine(script);
            // Always null, never the script's value as in EO.
            return null;
        }

        // The page's side: what a page asks of its browser.
        public void PageOpenWindow(string targetUrl) { Raise(NewWindow, new NewWindowEventArgs(targetUrl)); }
        public void PageClose() { Raise(Closed, new WebViewClosedEventArgs()); }
        public RequestPermissionEventArgs PageAskPermission()
        {
            RequestPermissionEventArgs e = new RequestPermissionEventArgs();
            Raise(RequestPermissions, e);
            return e;
        }

        internal BeforeContextMenuEventArgs BuildContextMenu()
        {
            BeforeContextMenuEventArgs e = new BeforeContextMenuEventArgs();
            Raise(BeforeContextMenu, e);
            return e;
        }

        public void InvokeCommand(int commandId)
        {
            Raise(Command, new CommandEventArgs(commandId));
            if (commandId == 100) GoBack();
            if (commandId == 101) GoForward();
        }

        private void Go(int index)
        {
            bool couldGoBack = CanGoBack, couldGoForward = CanGoForward;
            current = index;
            url = history[index];
            SetLoading(true);
            Raise(UrlChanged, EventArgs.Empty);
            statusMessage = "";
            try
            {
                title = url;
                Match m = Regex.Match(Fetch(url), "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (m.Success && m.Groups[1].Value.Trim() != "") title = WebUtility.HtmlDecode(m.Groups[1].Value.Trim());
            }
            catch (Exception ex)
            {
                statusMessage = ex.Message;
            }
            Raise(TitleChanged, EventArgs.Empty);
            Raise(StatusMessageChanged, EventArgs.Empty);
            SetLoading(false);
            if (couldGoBack != CanGoBack) Raise(CanGoBackChanged, EventArgs.Empty);
            if (couldGoForward != CanGoForward) Raise(CanGoForwardChanged, EventArgs.Empty);
            if (LoadCompleted != null) LoadCompleted(this, new LoadCompletedEventArgs());
        }

        private static string Fetch(string address)
        {
            WebRequest request = WebRequest.Create(address);
            request.Timeout = 5000;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        private void SetLoading(bool loading)
        {
            isLoading = loading;
            Raise(IsLoadingChanged, EventArgs.Empty);
        }

        private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null) handler(this, e);
        }

        private void Raise(EventHandler handler, EventArgs e)
        {
            if (handler != null) handler(this, e);
        }
    }
}

namespace EO.WinForm
{
    using EO.WebBrowser;

    /// <summary>Shows the current page's title and URL; a right click shows the page's context menu.</summary>
    public class WebControl : Control
    {
        private WebView webView;

        public WebView WebView
        {
            get { return webView; }
            set
            {
                if (webView != null)
                {
                    webView.TitleChanged -= Repaint;
                    webView.UrlChanged -= Repaint;
                }
                webView = value;
                webView.TitleChanged += Repaint;
                webView.UrlChanged += Repaint;
                Invalidate();
            }
        }

        private void Repaint(object sender, EventArgs e) { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (webView != null)
                e.Graphics.DrawString(webView.Title + "\r\n" + webView.Url + "\r\n" + webView.StatusMessage, Font, Brushes.Black, 8, 8);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right || webView == null) return;
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (EO.WebBrowser.MenuItem item in webView.BuildContextMenu().Menu.Items)
            {
                if (item.IsSeparator)
                {
                    menu.Items.Add(new ToolStripSeparator());
                    continue;
                }
                int id = item.CommandId;
                menu.Items.Add(item.Text, null, delegate { webView.InvokeCommand(id); });
            }
            menu.Show(this, e.Location);
        }
    }
}
