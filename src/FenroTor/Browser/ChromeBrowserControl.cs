/*
 * Wraps an EO.WebBrowser WebView in a WinForms control and exposes it through IBrowserControl,
 * turning engine events into DataEventHandler events that carry their value as a string.
 * AttachPage subscribes to the WebView's events and at once replays the current URL, loading and
 * history state. DetachPage removes the same subscriptions, so the two calls must stay paired.
 * Navigation members pass straight through to the WebView. New-window requests go to the host
 * instead of being opened by the engine, and the context menu and permission prompt are replaced
 * with custom ones.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using EO.WebBrowser;
using EO.WinForm;
using System;
using FenroTor.Browser;

namespace FenroTor.Browser
{
	public class ChromeBrowserControl: EO.WinForm.WebControl, IBrowserControl
	{
		/// <summary>
		/// Backing store for InjectDataArgs; it is kept here for interface callers and survives
		/// attach and detach.
		/// </summary>
		private InjectDataObject injectDataArgs;

		public event DataEventHandler TitleChanged;

		/// <summary>
		/// Raised with the WebView's status message, both on status changes and after every loading
		/// change.
		/// </summary>
		public event DataEventHandler StausChanged;

		public event NewWindowsEventHandler OnNewWindows;

		public event DataEventHandler UrlChanged;

		public event DataEventHandler LoadingChanged;

		public event DataEventHandler CanGoBackChanged;

		public event DataEventHandler CanGoForwardChanged;

		/// <summary>
		/// Raised through RaiseQuit when the WebView reports it has closed.
		/// </summary>
		public event DataEventHandler OnQuit;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ChromeBrowserControl()
		{
			Runtime.AddLicense("YOUR_EO_LICENSE_KEY");
			// The option is set on the default engine, so it applies to every WebView that engine
			// hosts, not only this one.
			EO.WebEngine.Engine.Default.Options.AllowProprietaryMediaFormats();
			this.WebView = new WebView();
			// Each Shortcut binds a key to a command id. The ids 132, 100, 101 and 131 are the
			// same ones the custom context menu gives to view source, back, forward and print, so
			// a key and its menu entry issue the same command. The B, F and P bindings set the
			// first modifier flag.
			this.WebView.Shortcuts = new EO.WebBrowser.Shortcut[] { new EO.WebBrowser.Shortcut(132, EO.WebBrowser.KeyCode.F12), new EO.WebBrowser.Shortcut(100, EO.WebBrowser.KeyCode.B, true, false, false), new EO.WebBrowser.Shortcut(101, EO.WebBrowser.KeyCode.F, true, false, false), new EO.WebBrowser.Shortcut(131, EO.WebBrowser.KeyCode.P, true, false, false) };
			Dock = DockStyle.Fill;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DetachPage()
		{
			// Must mirror AttachPage handler for handler: any subscription left behind keeps
			// raising this control's events after detach. Calling AttachPage twice without this in
			// between subscribes each handler twice, so each event fires twice.
			WebView.UrlChanged -= this.WebView_UrlChanged;
			WebView.IsLoadingChanged -= this.WebView_IsLoadingChanged;
			WebView.CanGoBackChanged -= this.WebView_CanGoBackChanged;
			WebView.CanGoForwardChanged -= this.WebView_CanGoForwardChanged;
			WebView.BeforeContextMenu -= this.WebView_BeforeContextMenu;
			WebView.Command -= this.WebView_Command;
			WebView.BeforeDownload -= this.WebView_BeforeDownload;
			WebView.DownloadCanceled -= this.WebView_DownloadCanceled;
			WebView.JSDialog -= this.WebView_JSDialog;
			WebView.StatusMessageChanged -= this.WebView_StatusMessageChanged;
			WebView.RenderUnresponsive -= this.WebView_RenderUnresponsive;
			WebView.TitleChanged -= this.WebView_TitleChanged;
			WebView.RequestPermissions -= this.WebView_RequestPermissions;
			WebView.NewWindow -= this.WebView_NewWindow;
			WebView.Closed -= this.RaiseQuit;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AttachPage()
		{
			WebView.UrlChanged += this.WebView_UrlChanged;
			WebView.IsLoadingChanged += this.WebView_IsLoadingChanged;
			WebView.CanGoBackChanged += this.WebView_CanGoBackChanged;
			WebView.CanGoForwardChanged += this.WebView_CanGoForwardChanged;
			WebView.BeforeContextMenu += this.WebView_BeforeContextMenu;
			WebView.Command += this.WebView_Command;
			WebView.BeforeDownload += this.WebView_BeforeDownload;
			WebView.DownloadCanceled += this.WebView_DownloadCanceled;
			WebView.JSDialog += this.WebView_JSDialog;
			WebView.StatusMessageChanged += this.WebView_StatusMessageChanged;
			WebView.RenderUnresponsive += this.WebView_RenderUnresponsive;
			WebView.RequestPermissions += this.WebView_RequestPermissions;
			WebView.TitleChanged += this.WebView_TitleChanged;
			WebView.NewWindow += this.WebView_NewWindow;
			WebView.Closed += this.RaiseQuit;
			// Replays the current state once, so a host that attaches to a page already loaded
			// gets its URL, loading flag, status and history buttons without waiting for the next
			// change.
			WebView_UrlChanged(this, EventArgs.Empty);
			WebView_IsLoadingChanged(this, EventArgs.Empty);
			WebView_CanGoForwardChanged(this, EventArgs.Empty);
			WebView_CanGoBackChanged(this, EventArgs.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_RenderUnresponsive(object sender, RenderUnresponsiveEventArgs e)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_UrlChanged(object sender, EventArgs e)
		{
			if (this.UrlChanged != null)
			{
				this.UrlChanged(this, new DataEventArgs(base.WebView.Url));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_IsLoadingChanged(object sender, EventArgs e)
		{
			if (this.LoadingChanged != null)
			{
				// Booleans travel as bool.ToString text, so listeners receive "True" or "False"
				// and must parse it back.
				this.LoadingChanged(this, new DataEventArgs(base.WebView.IsLoading.ToString()));
			}
			// Pushes the status message with every load start or end, since the status text
			// usually changes together with the loading state.
			this.WebView_StatusMessageChanged(this, EventArgs.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_CanGoBackChanged(object sender, EventArgs e)
		{
			if (this.CanGoBackChanged != null)
			{
				this.CanGoBackChanged(this, new DataEventArgs(base.WebView.CanGoBack.ToString()));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_CanGoForwardChanged(object sender, EventArgs e)
		{
			if (this.CanGoForwardChanged != null)
			{
				this.CanGoForwardChanged(this, new DataEventArgs(base.WebView.CanGoForward.ToString()));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_NewWindow(object sender, NewWindowEventArgs e)
		{
			// Refusing the request stops the engine from creating its own popup. The host decides
			// what to open from the target URL, and with no OnNewWindows subscriber the popup is
			// simply dropped.
			e.Accepted = false;
			if (this.OnNewWindows != null)
			{
				OnNewWindows.Invoke(this, new NewWindowsEventArgs(e.TargetUrl, FenroTor.Browser.BrowserCoreType.ChromeCore, null));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnWebViewEvent(object sender, EventArgs e)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_LaunchUrl(object sender, LaunchUrlEventArgs e)
		{
			// Passes the URL to the operating system's handler for its scheme instead of loading
			// it in the WebView.
			e.UseOSHandler = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_TitleChanged(object sender, EventArgs e)
		{
			if (this.TitleChanged != null)
			{
				this.TitleChanged(this, new DataEventArgs(base.WebView.Title));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_Closed(object sender, WebViewClosedEventArgs e)
		{
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_StatusMessageChanged(object sender, EventArgs e)
		{
			string s = base.WebView.StatusMessage;
			if (this.StausChanged != null)
			{
				this.StausChanged(this, new DataEventArgs(s));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_BeforeContextMenu(object sender, BeforeContextMenuEventArgs e)
		{
			// The menu is rebuilt from scratch, so none of the engine's default entries survive.
			e.Menu.Items.Clear();
			if (e.Menu.Items.HasPluginMenuItems())
			{
				e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
			}
			e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
			// The labels read Back, Forward, View Source and Print. Their command ids match the
			// keyboard shortcuts set in the constructor.
			e.Menu.Items.Add(new EO.WebBrowser.MenuItem("回退", 100));
			e.Menu.Items.Add(new EO.WebBrowser.MenuItem("前进", 101));
			e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
			e.Menu.Items.Add(new EO.WebBrowser.MenuItem("查看源代码", 132));
			e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
			e.Menu.Items.Add(new EO.WebBrowser.MenuItem("打印", 131));
			// Suggestions are present only when the click lands on a word the spell checker flags.
			// In that case the suggestions and an ignore-spelling entry (id 206) are added after
			// the fixed items.
			if (e.MenuInfo.Suggestions.Length > 0)
			{
				e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
				e.Menu.Items.AddSpellCheckSuggstions(e.MenuInfo.Suggestions);
				e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
				e.Menu.Items.Add(new EO.WebBrowser.MenuItem("忽略拼写", 206));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_Command(object sender, CommandEventArgs e)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_JSDialog(object sender, JSDialogEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_BeforeDownload(object sender, BeforeDownloadEventArgs e)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_DownloadCanceled(object sender, DownloadEventArgs e)
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_JSExtInvoke(object sender, JSExtInvokeArgs e)
		{
			string url;
			switch (e.FunctionName)
			{
				case "notifyUrl":
					url = (e.Arguments[0] as string);
					break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_RequestPermissions(object sender, RequestPermissionEventArgs e)
		{
			// The text asks whether to let the page use camera, microphone, location and similar
			// access, and is followed on a new line by the page URL.
			string message = "网页请求访问权限（如摄像头、麦克风、位置等），是否允许？\r\n" + base.WebView.Url;
			// The modal box blocks the UI thread until the user answers. Answering No, or closing
			// the box, denies the request.
			if (MessageBox.Show(this, message, "权限请求", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				e.Allow();
			}
			else
			{
				e.Deny();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WebView_CertificateError(object sender, CertificateErrorEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseQuit(object sender, EventArgs e)
		{
			if (this.OnQuit != null)
			{
				// The quit notice carries no data beyond an empty string.
				this.OnQuit(this, new DataEventArgs(""));
			}
		}

		#region IBrowserControl 成员

		public object ApplicationObj
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// This engine has no application object to expose, so callers always get null
				// here.
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Navigate(string url)
		{
			// Setting Url starts the navigation. The URL, loading and history events it triggers
			// reach listeners only while AttachPage's subscriptions are in place.
			base.WebView.Url = url;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Back()
		{
			// The guard turns Back into a no-op at the start of the history instead of calling
			// GoBack with nothing to return to.
			if (base.WebView.CanGoBack)
			{
				base.WebView.GoBack();
			}

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Forward()
		{
            if (WebView.CanGoForward)
            {
                WebView.GoForward();
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshWeb()
		{
			base.WebView.Reload(true);
		}

		public string Url
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.WebView.Url;
			}
		}

		public string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.WebView.Title;
			}
		}

		public string StatusText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.WebView.StatusMessage;
			}
		}

		public BrowserCoreType BrowserCoreType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Constant, because this control always hosts the Chrome-based engine.
				return BrowserCoreType.ChromeCore;
			}
		}

		public bool IsLoading
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.WebView.IsLoading;
			}
		}

		public bool CanGoBack
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.WebView.CanGoBack;
			}
		}

		public bool CanGoForward
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.WebView.CanGoForward;
			}
		}

		public InjectDataObject InjectDataArgs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.injectDataArgs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.injectDataArgs = value;
			}
		}

		public object ObjectForScripting
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Passes straight through to the WebView; nothing is cached here, so the value
				// always reflects the WebView's current object.
				return base.WebView.ObjectForScripting;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.WebView.ObjectForScripting = value;
			}
		}


		#endregion
	}
}
