/*
 * Shows a topmost popup that hosts the registration page named in the settings and routes calls
 * from its script. CheckUserName is forwarded to subscribers of OnJSCallCheckUserName with the
 * same event args, so a subscriber can fill in the reply. CloseRegistWin closes the form. The
 * subscription to the shared JSInvoker is made on Load and removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenroTor.Browser;

namespace FenroTor.SysForm
{
    /// <summary>
    /// 注册登录界面
    /// </summary>
    public class RegistForm : PopupBaseForm
    {
        /// <summary>
        /// 检查用户名时的回调函数
        /// </summary>
        public event DataEventHandler OnJSCallCheckUserName;

        private IContainer components = null;

        /// <summary>
        /// 构建实例
        /// </summary>
        public RegistForm() : base()
        {
            this.OnJSCallCheckUserName = null;
            this.components = null;
            InitializeComponent();
            this.TopMost = true;
        }

        void RegistForm_Load(object sender, EventArgs e)
        {
            // The URL and scripting bridge are set on Load, after InitializeComponent has created
            // the browser.
            this.browser.WebView.Url = SettingsHelper.Current.ZC_URL;
            this.browser.WebView.ObjectForScripting = Browser.JSInvoker.Instance;
            JSInvoker.Instance.OnJSCall += new Browser.DataEventHandler(this.OnJSCall);
        }

        /// <summary>
        /// 执行脚本函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnJSCall(object sender, FenroTor.Browser.DataEventArgs e)
        {
            if (e.Command == "CheckUserName")
            {
                // With no subscriber, CheckUserName calls are ignored and e.Result is left as it
                // was.
                if (this.OnJSCallCheckUserName != null)
                {
                    this.OnJSCallCheckUserName(this, e);
                }
            }
            if (e.Command == "CloseRegistWin")
            {
                this.Close();
            }
        }


        #region Release resources

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added on Load.
            JSInvoker.Instance.OnJSCall -= new Browser.DataEventHandler(this.OnJSCall);
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webView = new EO.WebBrowser.WebView();
            this.browser = new FenroTor.Browser.ChromeBrowserControl();
            this.pelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // pelContent
            // 
            this.pelContent.Controls.Add(this.browser);
            this.pelContent.Size = new System.Drawing.Size(411, 305);
            // 
            // webView
            // 
            this.webView.InputMsgFilter = null;
            this.webView.ObjectForScripting = null;
            // 
            // browser
            // 
            this.browser.BackColor = System.Drawing.Color.White;
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.InjectDataArgs = null;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.Name = "browser";
            this.browser.ObjectForScripting = null;
            this.browser.Size = new System.Drawing.Size(411, 305);
            this.browser.TabIndex = 1;
            this.browser.Text = "chromeBrowserControl1";
            this.browser.WebView = this.webView;
            // 
            // RegistForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 344);
            this.Name = "RegistForm";
            this.Text = "RegistForm";
            this.Load += new System.EventHandler(this.RegistForm_Load);
            this.pelContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private EO.WebBrowser.WebView webView;
        private FenroTor.Browser.ChromeBrowserControl browser;

    }
}
