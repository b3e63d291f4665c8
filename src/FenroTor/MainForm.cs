/*
 * Hosts a Flash movie in a maximized, topmost window with no taskbar entry, a tray icon, and a
 * separate BrowserForm for web pages. The constructor builds the designer controls, loads
 * appMain.swf from the startup folder and routes Flash callbacks to flash_FlashCall. That handler
 * parses the XML call and, by module name, opens a browser page, opens the settings form, or hides
 * this window. Calls back into Flash go through FlashMethod_CallFunction, most of them as eval
 * strings built by DoRefreshNumOfTip. Each counter refresh also makes the tray icon blink while
 * the window is hidden, until the icon is double-clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml;
using System.Reflection;
using System.Reflection.Emit;
using System.IO;
using FenroTor.Browser;
using f_in_box__lib;

namespace FenroTor
{
    public class MainForm : f_in_box__lib.f_in_box__form
    {
        /// <summary>
        /// Backing delegate for OnFlashCallServices, invoked at the end of every flash-type call
        /// handled in flash_FlashCall.
        /// </summary>
        private FenroTor.Browser.DataEventHandler onFlashCallServices;
        /// <summary>
        /// Tray icon set by the designer, captured in InitFormInfo so the blink can switch back to
        /// it.
        /// </summary>
        private Icon logoIcon;
        /// <summary>
        /// Alternate tray icon loaded from the embedded logo_app.ico resource and shown on every
        /// other timer tick.
        /// </summary>
        private Icon flashIcon;

        private BrowserForm browserForm;
        /// <summary>
        /// Blink phase for timer1_Tick: false means the next tick shows flashIcon, true means it
        /// restores logoIcon.
        /// </summary>
        private bool showFlash = false;

        /// <summary>
        /// Explicit accessors forward subscriptions straight to onFlashCallServices.
        /// </summary>
        public event FenroTor.Browser.DataEventHandler OnFlashCallServices
        {
            add
            {
                onFlashCallServices += value;
            }
            remove
            {
                onFlashCallServices -= value;
            }
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuItem menuItem1;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int y, int cx, int cy,
            int wFlags);
        [DllImport("ProcessorInfo.dll")]
        private static extern string GetHDiskSN();

        /// <summary>
        /// browserForm is created before InitFormInfo, which hides it and hooks its FormClosing
        /// event.
        /// </summary>
        public MainForm()
        {
            browserForm = new BrowserForm();
            components = null;

            // Must run before InitFormInfo, because that method copies notifyIcon.Icon, which is
            // only set here.
            InitializeComponent();

            // Commands raised through JSInvoker end up in ChangFlashTip via functionCaller.
            JSInvoker.Instance.OnJSCall += new FenroTor.Browser.DataEventHandler(
                this.functionCaller);
            InitFormInfo();

        }

        private void InitFormInfo()
        {
            System.Reflection.Assembly exe = System.Reflection.Assembly.GetExecutingAssembly();
            try
            {
                // If the resource is missing, the exception is swallowed and BrowserEmulationSet
                // is skipped too, because it comes after this line in the same try block.
                this.flashIcon = new Icon(exe.GetManifestResourceStream("FenroTor.logo_app.ico"));
                this.logoIcon = notifyIcon.Icon;
                //设置浏览器类型
                IEVersion.BrowserEmulationSet();
            }
            catch
            {
            }

            this.Text = "税款计算器";
            // Not guarded: if appMain.swf is missing from the startup folder, FileMode.Open throws
            // and construction fails.
            Stream stream = new FileStream(System.Windows.Forms.Application.StartupPath + "\\appMain.swf", FileMode.Open);

            this.PutMovieFromStream(stream);

            this.OnFlashCall += new f_in_box__lib.f_in_box__form.OnFlashCallEventHandler(this.flash_FlashCall);

            // Maximizing and then setting the size to the primary screen's working area keeps the
            // window from covering the taskbar.
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height;

            InitDataShow();
            FlashMethod_Play();
            this.TopMost = true;

            browserForm.Visible = false;
            // Handles closes of the browser window, not of this form; see OnFormClosing.
            browserForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
        }

        #region XmlDocument

        private void mustRun()
        {
        }
        #endregion

        #region flash调用的函数

        /// <summary>
        /// 显示帮助页面
        /// </summary>
        /// <param name="url"></param>
        public void ShowHelp(string url)
        {
            // The url is inserted as-is, without quotes or an eval wrapper, unlike the counter
            // refreshes.
            FlashMethod_CallFunction("ShowURLInBrowser(" + url + ")");
        }

        /// <summary>
        /// 指南针迁移改造
        /// </summary>
        /// <param name="word"></param>
        /// <param name="url"></param>
        /// <param name="showText"></param>
        /// <param name="moduleName"></param>
        public void ShowGuide(string word, string url, bool showText, string moduleName)
        {
            // showText becomes "True" or "False", so the call reads
            // ShowGuide(word,url,True,module).
            FlashMethod_CallFunction("ShowGuide(" + word + "," + url + "," + showText.ToString() + "," + moduleName + ")");
        }

        /// <summary>
        /// 刷新计数器
        /// </summary>
        /// <param name="questionCount"></param>
        /// <param name="adviseCount"></param>
        public void RereshGuideCounter(string questionCount, string adviseCount)
        {
            FlashMethod_CallFunction("RereshGuideCounter(" + questionCount + "," + adviseCount + ")");
        }

        /// <summary>
        /// 刷新聊天回话消息数
        /// </summary>
        /// <param name="questionNum"></param>
        /// <param name="adviseNum"></param>
        public void RefreshChatMsgNum(int questionNum, int adviseNum)
        {
            string command = "RefreshChatMsgNum";
            string[] args = new string[] { questionNum.ToString(), adviseNum.ToString() };

            // For 3 and 5 this sends eval("RefreshChatMsgNum('3','5')") to the movie.
            DoRefreshNumOfTip(command, args);
            FlashNotifyIcon();
        }

        /// <summary>
        /// 刷新税务通知（插补叠加）
        /// </summary>
        /// <param name="taxNum"></param>
        public void RefreshTaxMsgNum(int taxNum)
        {
            string command = "RefreshTaxMsgNum";

            string[] args = new string[] { taxNum.ToString() };
            DoRefreshNumOfTip(command, args);
            FlashNotifyIcon();
        }

        /// <summary>
        /// 刷新我的提醒
        /// </summary>
        /// <param name="myTaskNum"></param>
        public void RefreshMyTaskMsgNum(int myTaskNum)
        {
            string command = "RefreshMyTaskMsgNum";

            string[] args = new string[] { myTaskNum.ToString() };
            DoRefreshNumOfTip(command, args);

            FlashNotifyIcon();
        }

        /// <summary>
        /// 刷新票据提醒
        /// </summary>
        /// <param name="ticketNum"></param>
        public void RefreshTicketMsgNum(int ticketNum)
        {
            string command = "RefreshTicketMsgNum";

            string[] args = new string[] { ticketNum.ToString() };
            DoRefreshNumOfTip(command, args);

            FlashNotifyIcon();
        }

        /// <summary>
        /// 刷新新闻公告
        /// </summary>
        /// <param name="newsNum"></param>
        public void RefreshNewsMsgNum(int newsNum)
        {
            string command = "RefreshNewsMsgNum";

            string[] args = new string[] { newsNum.ToString() };
            DoRefreshNumOfTip(command, args);

            FlashNotifyIcon();
        }

        public void SetShowSettingRedDot(bool isShow)
        {
            string command = "SetShowSettingRedDot";
            //设置标红;
            string[] args = new string[] { isShow.ToString() };
            // bool.ToString gives a capitalized "True" or "False", so the movie receives the
            // string 'True' or 'False', not a boolean.
            DoRefreshNumOfTip(command, args);

            FlashNotifyIcon();
        }
        /***刷新闪烁提醒***/
        private void DoRefreshNumOfTip(string commdName, string[] args)
        {
            // Builds eval("Cmd('a','b')"): each argument is wrapped in single quotes and separated
            // by commas. A null or empty args array gives eval("Cmd()").
            string message = "eval(\"" + commdName + "(";
            if (args != null)
            {
                for (int index = 0; index < args.Length; index++)
                {
                    if (index > 0) message += ",";
                    message += "\'" + args[index] + "\'";
                }
            }
            message += ")\")";
            FlashMethod_CallFunction(message);
        }

        /// <summary>
        /// 闪烁NotifyIcon图标
        /// </summary>
        public void FlashNotifyIcon()
        {
            // Blinking starts only while the window is hidden. Calling it again while the timer
            // runs just keeps it running.
            if (!this.Visible)
            {
                this.timer1.Enabled = true;
                this.timer1.Start();

                ShowFormLaunch();
            }
        }
        #endregion

        private void LoadUrlPage(String url, BrowserCoreType type)
        {
            // A browser window that was really closed, for example when the application exits, is
            // replaced by a fresh instance before the page is added.
            if (browserForm == null || browserForm.Disposing
                  || browserForm.IsDisposed)
            {
                browserForm = new BrowserForm();
            }
            browserForm.Show();
            browserForm.AddPage(url, type, false);
            // Keeps this Flash window above the browser window that Show just raised.
            this.BringToFront();
        }

        private void flash_FlashCall(object sender, string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            // Expects the root element to carry a type attribute and an arguments element whose
            // first child holds a text value. Other shapes throw here or below.
            string callType = xmlDoc.FirstChild.Attributes.GetNamedItem("type").Value;
            XmlNode xmlNodeArgs = xmlDoc.GetElementsByTagName("arguments").Item(0);
            // Calls of any other type are ignored entirely.
            if (callType == "flash")//flash调用javascript
            {
                string param1 = xmlNodeArgs.ChildNodes[0].FirstChild.Value;
                // Both values are looked up in the packed context string. taxName is read but not
                // used below.
                string moduleName = ContextPackager.GetValueFromContext(param1, "flashTipCall");
                string taxName = ContextPackager.GetValueFromContext(param1, "taxName");
                // These are separate if statements, not else-ifs, but at most one can match
                // because they compare the same string.
                if (moduleName == "showFormOrHide")
                {
                    browserForm.Show();
                }
                if (moduleName == "homePage")
                {
                    LoadUrlPage(SettingsHelper.Current.DZSWJ_URL, BrowserCoreType.IECore);
                }
                if (moduleName == "taxWakerForm")
                {
                    LoadUrlPage(SettingsHelper.Current.HQGZH_URL, BrowserCoreType.ChromeCore);
                }
                if (moduleName == "helpForm")
                {
                    LoadUrlPage(SettingsHelper.Current.BZSM_URL, BrowserCoreType.ChromeCore);
                }
                if (moduleName == "settingForm")
                {
                    new SettingForm().Show();
                }
                if (moduleName == "closeFlashForm")
                {
                    this.Visible = false;
                }

                // Raised for every flash-type call, whichever module was named or whether any
                // matched.
                if (onFlashCallServices != null)
                {
                    this.onFlashCallServices(this, new DataEventArgs("flashTipCall"));
                }
            }
        }

        private void InitDataShow()
        {

        }

        #region 托盘图标

        private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
        {
            this.Visible = true;
            // Double-clicking shows the window and stops blinking, but leaves whichever icon the
            // last tick set.
            this.timer1.Stop();

            this.timer1.Enabled = false;
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // With the 500 ms interval, the icon alternates each half second, so a full cycle
            // takes one second.
            this.notifyIcon.Icon = this.showFlash ? this.logoIcon : this.flashIcon;
            this.showFlash = !this.showFlash;
        }
        #endregion

        #region 显示时调用的动画
        /// <summary>
        /// 显示或隐藏
        /// </summary>
        private void ShowFormLaunch()
        {
        }
        #endregion

        /// <summary>
        /// 发送快捷键
        /// </summary>
        /// <param name="key"></param>
        public void sendKey(string key)
        {
        }

        private void closeForm(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Attached to browserForm: user closes are cancelled and the window is only hidden, so it
        /// can be reused. Closes for other reasons, such as application exit, go through.
        /// </summary>
        private void OnFormClosing(Object sender,
         System.Windows.Forms.FormClosingEventArgs param)
        {
            //阻止browserForm被关掉
            param.Cancel = param.CloseReason == CloseReason.UserClosing;
            browserForm.Visible = false;
        }

        private void functionCaller(object sender, DataEventArgs args)
        {
            // Forwards the JSInvoker command and data to ChangFlashTip.
            ChangFlashTip(args.Command, args.Data);
        }

        public void ChangFlashTip(string command, string arg)
        {
            // Only the command text is shown; arg is ignored.
            System.Windows.Forms.MessageBox.Show(command);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns notifyIcon and timer1, so disposing it removes the tray icon and
            // stops the timer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tray icon with a one-item exit menu, the 500 ms blink timer, and a form with
        /// no taskbar entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenu = this.contextMenu1;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "FenroTor";
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "退出";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(300, 0);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.Text = "FenroTor";
            this.Closed += new System.EventHandler(this.closeForm);
            this.ResumeLayout(false);
        }
    }
}
