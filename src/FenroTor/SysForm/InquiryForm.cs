/*
 * Shows a topmost side window hosting a web page, with a two-way bridge to the page's script. The
 * page calls into the shared JSInvoker, and OnJSCall answers with the stored user-info JSON,
 * starts a screen capture, or reloads and hides the window. A capture hides the form, grabs either
 * the whole screen or a region picked in SnipForm, and sends the image back to the page as base64
 * through receiveImageBase64. The browser stays hidden during a reload and is shown again on
 * LoadCompleted.
 */
using EO.WebBrowser;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FenroTor.Browser;
using FenroTor.ScreenShot;

namespace FenroTor.SysForm
{
    public class InquiryForm : BaseForm
    {
        [DllImport("user32.dll", EntryPoint = "SetWindowPos", CharSet = CharSet.Auto)]
        private static extern Int32 SetWindowPos(IntPtr hWnd, Int32 hWndInsertAfter, Int32 X, Int32 Y, Int32 cx, Int32 cy, Int32 uFlags);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // JSInvoker.Instance and SnipForm are shared. Unsubscribing here stops them from
            // calling into this form after it is disposed.
            JSInvoker.Instance.OnJSCall -= this.OnJSCall;
            SnipForm.OnSnipEnd -= new OnSnipEndEventHandler(SnipForm_OnSnipEnd);
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.browser = new FenroTor.Browser.ChromeBrowserControl();
            this.webView = new EO.WebBrowser.WebView();
            this.pelTopMiddle.SuspendLayout();
            this.pelBody.SuspendLayout();
            this.SuspendLayout();

            this.pelTopMiddle.Click += new System.EventHandler(this.pelTopMiddle_Click);
            // 
            // pelBody
            // 
            this.pelBody.Controls.Add(this.browser);
            // 
            // browser
            // 
            this.browser.BackColor = System.Drawing.Color.White;
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.InjectDataArgs = null;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.Name = "browser";
            this.browser.ObjectForScripting = null;
            this.browser.Size = new System.Drawing.Size(355, 180);
            this.browser.TabIndex = 0;
            this.browser.Text = "chromeBrowserControl1";
            this.browser.WebView = this.webView;
            // 
            // webView
            // 
            this.webView.InputMsgFilter = null;
            this.webView.ObjectForScripting = null;
            // 
            // InquiryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(365, 221);
            this.CloseButtonVisible = true;
            this.MixButtonVisible = true;
            this.Name = "InquiryForm";
            this.Text = "InquiryForm";
            this.Load += new System.EventHandler(this.InquiryForm_Load);
            this.pelTopMiddle.ResumeLayout(false);
            this.pelTopMiddle.PerformLayout();
            this.pelBody.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private IContainer components = null;
        private ChromeBrowserControl browser;
        private WebView webView;
        private string userInfoJson;
        private string url;

        public InquiryForm(string userInfoJson, string url)
        {
            this.components = null;
            this.userInfoJson = userInfoJson;
            this.url = url;
            this.InitializeComponent();
            this.InitWindow();

            JSInvoker.Instance.OnJSCall -= this.OnJSCall;
            JSInvoker.Instance.OnJSCall += new DataEventHandler(this.OnJSCall);
            this.browser.WebView.LoadCompleted += new LoadCompletedEventHandler(this.WebView_LoadCompleted);
        }


        /// <summary>
        /// Passing the same JSON does nothing. A different value is stored, and the browser is
        /// hidden until WebView_LoadCompleted shows it again.
        /// </summary>
        public void RefreshWeb(string userInfo)
        {
            if (userInfoJson != userInfo)
            {
                browser.Visible = false;
                userInfoJson = userInfo;
                browser.WebView.Reload();
            }
        }

        private void WebView_LoadCompleted(object sender, LoadCompletedEventArgs e)
        {
            browser.Visible = true;
        }

        private void InitWindow()
        {
            this.TittleText = "专家解答";
            this.MixButtonVisible = false;
            this.MaxButtonVisible = false;
            this.TopMost = true;
            this.browser.WebView.Url = this.url;
            this.browser.WebView.ObjectForScripting = Browser.JSInvoker.Instance;
            this.StartPosition = FormStartPosition.Manual;
            this.Width = 400;
            // The height is 90% of the primary working area, so 1040 px gives 936. Left leaves a
            // 40 px right margin, so with a working width of 1920 it is 1920 - 400 - 40 = 1480.
            this.Height = (int)(Screen.PrimaryScreen.WorkingArea.Height * 0.9);
            this.Top = 40;
            this.Left = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 40;
        }

        /// <summary>
        /// 截图
        /// </summary>
        /// <param name="isFullWindow"></param>
        public void CallSnipImage(bool isFullWindow)
        {
            // In region mode the image arrives later through SnipForm_OnSnipEnd. Removing the
            // handler before adding it keeps exactly one subscription across repeated captures.
            if (!isFullWindow)
            {
                this.Visible = false;
                SnipForm.doSnip();
                SnipForm.OnSnipEnd -= new OnSnipEndEventHandler(SnipForm_OnSnipEnd);
                SnipForm.OnSnipEnd += new OnSnipEndEventHandler(SnipForm_OnSnipEnd);
            }
            else//截全屏
            {

                // The form is hidden first so that it does not appear in the captured image.
                this.Visible = false;
                var fullBitmap = ScreenCapture.CaptureScreen();
                //以下是图片内容
                var base64Str = ScreenCapture.GetImageBase64String(fullBitmap);

                // The base64 text is inserted as a single-quoted JavaScript string literal in a
                // call to the page's receiveImageBase64.
                this.Visible = true;
                ////以下是传图片过去html的js代码
                this.browser.WebView.EvalScript("receiveImageBase64('" + base64Str + "');");
            }
        }
        private void SnipForm_OnSnipEnd(object sender, SnipEndEventArgs e)
        {
            // A null argument means the snip ended without a selection, so the window is only
            // restored.
            if (e == null)
            {
                this.Show();
            }
            else
            {

                // The full screen is captured, and only SelectionRectangle is cropped out, keeping
                // the same pixel format.
                var fullBitmap = ScreenCapture.CaptureScreen();
                var pixelFormat = fullBitmap.PixelFormat;
                var resultBitmap = fullBitmap.Clone(e.SelectionRectangle, pixelFormat);

                //以下是图片内容
                var base64Str = ScreenCapture.GetImageBase64String(resultBitmap);
                // Both bitmaps hold GDI resources and are released once the base64 text has been
                // produced.
                resultBitmap.Dispose();
                fullBitmap.Dispose();

                ////以下是传图片过去html的js代码
                this.browser.WebView.EvalScript("receiveImageBase64('" + base64Str + "');");

                this.Show();

            }
        }

        private void btnSnip_Click(object sender, EventArgs e)
        {
            CallSnipImage(true);
        }

        private void btnSnipFull_Click(object sender, EventArgs e)
        {
            CallSnipImage(false);
        }

        private void InquiryForm_Load(object sender, EventArgs e)
        {
            // The same scripting object is also assigned to the WebView in InitWindow.
            this.browser.ObjectForScripting = Browser.JSInvoker.Instance;
        }

        /// <summary>
        /// 执行脚本函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnJSCall(object sender, FenroTor.Browser.DataEventArgs e)
        {
            // Each command is checked on its own. For an unknown command, e is left unchanged, and
            // e.Result carries the reply back to the script.
            if (e.Command == "TransferData")
            {
                e.Result = this.userInfoJson;
            }
            if (e.Command == "CaptureScreenImage")
            {
                // Boolean.Parse accepts only "true" or "false" (case-insensitive) and throws on
                // any other text.
                bool isFullScreen = Boolean.Parse(e.Data);
                this.CallSnipImage(isFullScreen);
            }
            if (e.Command == "RefreshChatWin")
            {
                this.RefreshWeb(this.userInfoJson);
                this.Hide();
            }
        }

        private void pelTopMiddle_Click(object sender, EventArgs e)
        {

        }
    }
}
