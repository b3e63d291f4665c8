/*
 * Runs a tabbed browser window in which each tab page holds one browser control, either
 * IEBrowserControl or ChromeBrowserControl, at Controls[0]. The core combo box picks which kind is
 * built. TargetBrowserCtrol tracks the selected tab's control. SetProperty hooks that control's
 * events so they drive the address box, loading icon, back/forward buttons, status label and tab
 * titles, and Detach removes those hooks when another tab is selected or the core is swapped.
 * LoadUrl, AddPage and AddIEBrowser let other code open pages in tabs, and a network monitor
 * started after load writes upload and download speeds to the status bar on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EO.WebBrowser;
using EO.WinForm;
using ESBasic;
using System.Reflection;

using MSXML2;
using FenroTor.Browser;
using System.Linq;
using System.Management;



namespace FenroTor
{
    /// <summary>
    /// 浏览器窗体
    /// </summary>
    [ComVisible(true)]//必须的，要不然网页会报无权访问windowform...
    public class BrowserForm : BaseForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 定义控件
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Round new-tab button floated over the tab strip; SetCloseButtonLocation moves it to just
        /// past the last tab's close box.
        /// </summary>
        private CircleButton btNewPage;
        /// <summary>
        /// Status-bar label that DealMrNetworkSpeedChanged rewrites with the current upload and
        /// download speeds.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel tmrLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button toolAdd;
        private System.Windows.Forms.TextBox txtUrl;
        /// <summary>
        /// Shows the Loading or Loaded resource image, switched by mrBrowser_LoadingChanged.
        /// </summary>
        private System.Windows.Forms.PictureBox loadingBox;
        private System.Windows.Forms.Button toolGO;
        private System.Windows.Forms.Button toolRfresh;
        private System.Windows.Forms.Button toolForward;
        private System.Windows.Forms.Button toolBack;
        private System.Windows.Forms.Label lbHome;

        /// <summary>
        /// Index 0 stands for the IE core and index 1 for the Chrome core. Handlers that set the
        /// index themselves unhook browserCoreSelect_SelectedIndexChanged around the assignment so
        /// that syncing the box does not rebuild a tab.
        /// </summary>
        private System.Windows.Forms.ComboBox browserCoreSelect;
        /// <summary>
        /// Its images are drawn by item index, so image 0 goes beside the first core entry and
        /// image 1 beside the second.
        /// </summary>
        private System.Windows.Forms.ImageList ImageList1;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmAbout;
        /// <summary>
        /// Shows the StatusText of the attached browser.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel lbWarning;
        #endregion

        /// <summary>
        /// Every lookup in this form reads a tab's browser as Controls[0] of its TabPage, so each
        /// page is built with its browser as the first control.
        /// </summary>
        public CustomTabControl mainTabs;

        /// <summary>
        /// Browser of the selected tab whose events are currently attached. Most handlers read
        /// state from this field rather than from their sender or event data.
        /// </summary>
        private IBrowserControl TargetBrowserCtrol;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Components owned by the designer container, such as the image list, tooltip and
            // context menu, are released only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserForm));
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tmrLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.lbWarning = new System.Windows.Forms.ToolStripStatusLabel();
			this.btNewPage = new CircleButton();
			this.mainTabs = new System.Windows.Forms.CustomTabControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.browserCoreSelect = new System.Windows.Forms.ComboBox();
			this.toolAdd = new System.Windows.Forms.Button();
			this.toolGO = new System.Windows.Forms.Button();
			this.loadingBox = new System.Windows.Forms.PictureBox();
			this.toolRfresh = new System.Windows.Forms.Button();
			this.toolForward = new System.Windows.Forms.Button();
			this.toolBack = new System.Windows.Forms.Button();
			this.lbHome = new System.Windows.Forms.Label();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmSetting = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.pelTopMiddle.SuspendLayout();
			this.pelBody.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.loadingBox)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pelTopMiddle
			// 
			this.pelTopMiddle.Size = new System.Drawing.Size(698, 36);
			// 
			// pelBottomMiddle
			// 
			this.pelBottomMiddle.Size = new System.Drawing.Size(688, 5);
			// 
			// pelMiddleleft
			// 
			this.pelMiddleleft.Size = new System.Drawing.Size(5, 249);
			// 
			// pelMiddleRight
			// 
			this.pelMiddleRight.Location = new System.Drawing.Point(693, 36);
			this.pelMiddleRight.Size = new System.Drawing.Size(5, 249);
			// 
			// pelBody
			// 
			this.pelBody.Controls.Add(this.btNewPage);
			this.pelBody.Controls.Add(this.mainTabs);
			this.pelBody.Controls.Add(this.panel1);
			this.pelBody.Controls.Add(this.statusStrip1);
			this.pelBody.Size = new System.Drawing.Size(688, 249);
			// 
			// pelTopRight
			// 
			this.pelTopRight.Location = new System.Drawing.Point(693, 0);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmrLabel,
            this.lbWarning});
			this.statusStrip1.Location = new System.Drawing.Point(0, 227);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(688, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// tmrLabel
			// 
			this.tmrLabel.Name = "tmrLabel";
			this.tmrLabel.Size = new System.Drawing.Size(68, 17);
			// 
			// lbWarning
			// 
			this.lbWarning.Name = "lbWarning";
			this.lbWarning.Size = new System.Drawing.Size(0, 17);
			// 
			// btNewPage
			// 
			this.btNewPage.Location = new System.Drawing.Point(7, 30);
			this.btNewPage.Name = "btNewPage";
			this.btNewPage.Size = new System.Drawing.Size(18, 18);
			this.btNewPage.TabIndex = 4;
			this.ToolTip1.SetToolTip(this.btNewPage, "创建新页面");
			this.btNewPage.Click += new System.EventHandler(this.btNewPage_Click);
			// 
			// mainTabs
			// 
			this.mainTabs.DisplayStyle = System.Windows.Forms.TabStyle.Chrome;
			// 
			// 
			// 
			this.mainTabs.DisplayStyleProvider.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.mainTabs.DisplayStyleProvider.BorderColorHot = System.Drawing.SystemColors.ControlDark;
			this.mainTabs.DisplayStyleProvider.BorderColorSelected = System.Drawing.Color.FromArgb(127, 157, 185);
			this.mainTabs.DisplayStyleProvider.CloserColor = System.Drawing.Color.DarkGray;
			this.mainTabs.DisplayStyleProvider.CloserColorActive = System.Drawing.Color.White;
			this.mainTabs.DisplayStyleProvider.FocusTrack = false;
			this.mainTabs.DisplayStyleProvider.HotTrack = true;
			this.mainTabs.DisplayStyleProvider.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.mainTabs.DisplayStyleProvider.Opacity = 1F;
			this.mainTabs.DisplayStyleProvider.Overlap = 16;
			this.mainTabs.DisplayStyleProvider.Padding = new System.Drawing.Point(7, 5);
			this.mainTabs.DisplayStyleProvider.Radius = 16;
			this.mainTabs.DisplayStyleProvider.ShowTabCloser = true;
			this.mainTabs.DisplayStyleProvider.TextColor = System.Drawing.SystemColors.ControlText;
			this.mainTabs.DisplayStyleProvider.TextColorDisabled = System.Drawing.SystemColors.ControlDark;
			this.mainTabs.DisplayStyleProvider.TextColorSelected = System.Drawing.SystemColors.ControlText;
			this.mainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabs.HotTrack = true;
			this.mainTabs.Location = new System.Drawing.Point(0, 28);
			this.mainTabs.Name = "mainTabs";
			this.mainTabs.SelectedIndex = 0;
			this.mainTabs.Size = new System.Drawing.Size(688, 199);
			this.mainTabs.TabIndex = 7;
			this.mainTabs.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			this.mainTabs.TabClosing += new System.EventHandler<System.Windows.Forms.TabControlCancelEventArgs>(this.mainTabs_TabClosing);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.txtUrl);
			this.panel1.Controls.Add(this.browserCoreSelect);
			this.panel1.Controls.Add(this.toolAdd);
			this.panel1.Controls.Add(this.toolGO);
			this.panel1.Controls.Add(this.loadingBox);
			this.panel1.Controls.Add(this.toolRfresh);
			this.panel1.Controls.Add(this.toolForward);
			this.panel1.Controls.Add(this.toolBack);
			this.panel1.Controls.Add(this.lbHome);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(688, 28);
			this.panel1.TabIndex = 8;
			// 
			// txtUrl
			// 
			this.txtUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtUrl.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.txtUrl.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllUrl;
			this.txtUrl.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.txtUrl.Location = new System.Drawing.Point(141, 3);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(403, 23);
			this.txtUrl.TabIndex = 5;
			this.ToolTip1.SetToolTip(this.txtUrl, "请输入网址");
			this.txtUrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUrl_KeyDown);
			this.txtUrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtUrl_MouseDown);
			// 
			// browserCoreSelect
			// 
			this.browserCoreSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browserCoreSelect.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.browserCoreSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.browserCoreSelect.FormattingEnabled = true;
			this.browserCoreSelect.Items.AddRange(new object[] {
            "兼容模式",
            "极速模式"});
			this.browserCoreSelect.Location = new System.Drawing.Point(550, 3);
			this.browserCoreSelect.Name = "browserCoreSelect";
			this.browserCoreSelect.Size = new System.Drawing.Size(75, 22);
			this.browserCoreSelect.TabIndex = 8;
			this.ToolTip1.SetToolTip(this.browserCoreSelect, "内核模式切换");
			this.browserCoreSelect.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.browserCoreSelect_DrawItem);
			// 
			// toolAdd
			// 
			this.toolAdd.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolAdd.FlatAppearance.BorderSize = 0;
			this.toolAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toolAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolAdd.Image")));
			this.toolAdd.Location = new System.Drawing.Point(628, 0);
			this.toolAdd.Name = "toolAdd";
			this.toolAdd.Size = new System.Drawing.Size(30, 28);
			this.toolAdd.TabIndex = 6;
			this.ToolTip1.SetToolTip(this.toolAdd, "搜索");
			this.toolAdd.UseVisualStyleBackColor = true;
			this.toolAdd.Click += new System.EventHandler(this.toolAdd_Click);
			// 
			// toolGO
			// 
			this.toolGO.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolGO.FlatAppearance.BorderSize = 0;
			this.toolGO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toolGO.Image = Properties.Resources.Setting;
			this.toolGO.Location = new System.Drawing.Point(658, 0);
			this.toolGO.Name = "toolGO";
			this.toolGO.Size = new System.Drawing.Size(30, 28);
			this.toolGO.TabIndex = 9;
			this.ToolTip1.SetToolTip(this.toolGO, "设置");
			this.toolGO.UseVisualStyleBackColor = true;
			this.toolGO.Click += new System.EventHandler(this.toolGO_Click);
			// 
			// loadingBox
			// 
			this.loadingBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.loadingBox.Image = ((System.Drawing.Image)(resources.GetObject("loadingBox.Image")));
			this.loadingBox.Location = new System.Drawing.Point(105, 0);
			this.loadingBox.Name = "loadingBox";
			this.loadingBox.Size = new System.Drawing.Size(30, 28);
			this.loadingBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.loadingBox.TabIndex = 4;
			this.loadingBox.TabStop = false;
			// 
			// toolRfresh
			// 
			this.toolRfresh.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolRfresh.FlatAppearance.BorderSize = 0;
			this.toolRfresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toolRfresh.Image = ((System.Drawing.Image)(resources.GetObject("toolRfresh.Image")));
			this.toolRfresh.Location = new System.Drawing.Point(75, 0);
			this.toolRfresh.Name = "toolRfresh";
			this.toolRfresh.Size = new System.Drawing.Size(30, 28);
			this.toolRfresh.TabIndex = 3;
			this.ToolTip1.SetToolTip(this.toolRfresh, "刷新");
			this.toolRfresh.UseVisualStyleBackColor = true;
			this.toolRfresh.Click += new System.EventHandler(this.toolRfresh_Click);
			// 
			// toolForward
			// 
			this.toolForward.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolForward.FlatAppearance.BorderSize = 0;
			this.toolForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toolForward.Image = ((System.Drawing.Image)(resources.GetObject("toolForward.Image")));
			this.toolForward.Location = new System.Drawing.Point(45, 0);
			this.toolForward.Name = "toolForward";
			this.toolForward.Size = new System.Drawing.Size(30, 28);
			this.toolForward.TabIndex = 2;
			this.ToolTip1.SetToolTip(this.toolForward, "前进");
			this.toolForward.UseVisualStyleBackColor = true;
			this.toolForward.Click += new System.EventHandler(this.toolForward_Click);
			// 
			// toolBack
			// 
			this.toolBack.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolBack.FlatAppearance.BorderSize = 0;
			this.toolBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toolBack.Image = ((System.Drawing.Image)(resources.GetObject("toolBack.Image")));
			this.toolBack.Location = new System.Drawing.Point(15, 0);
			this.toolBack.Name = "toolBack";
			this.toolBack.Size = new System.Drawing.Size(30, 28);
			this.toolBack.TabIndex = 0;
			this.ToolTip1.SetToolTip(this.toolBack, "后退");
			this.toolBack.UseVisualStyleBackColor = true;
			this.toolBack.Click += new System.EventHandler(this.toolBack_Click);
			// 
			// lbHome
			// 
			this.lbHome.Dock = System.Windows.Forms.DockStyle.Left;
			this.lbHome.Image = ((System.Drawing.Image)(resources.GetObject("lbHome.Image")));
			this.lbHome.Location = new System.Drawing.Point(0, 0);
			this.lbHome.Name = "lbHome";
			this.lbHome.Size = new System.Drawing.Size(15, 28);
			this.lbHome.TabIndex = 7;
			// 
			// ImageList1
			// 
			this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
			this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList1.Images.SetKeyName(0, "IEFolder.bmp");
			this.ImageList1.Images.SetKeyName(1, "chromeFolder.bmp");
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSetting,
            this.toolStripSeparator1,
            this.tsmAbout});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(185, 54);
			// 
			// tsmSetting
			// 
			this.tsmSetting.Name = "tsmSetting";
			this.tsmSetting.Size = new System.Drawing.Size(184, 22);
			this.tsmSetting.Text = "通用设置(&S)";
			this.tsmSetting.Click += new System.EventHandler(this.toolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
			// 
			// tsmAbout
			// 
			this.tsmAbout.Name = "tsmAbout";
			this.tsmAbout.Size = new System.Drawing.Size(184, 22);
			this.tsmAbout.Text = "关于系统(&A)";
			this.tsmAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
			// 
			// BrowserForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(698, 290);
			this.CloseButtonVisible = true;
			this.MixButtonVisible = true;
            this.Name = Auto.DeAuto("2f1d0b3c-606e-4a6a-b000-b02efeb54c35");
			this.Text = Auto.DeAuto("35b7da121bd3419fa79bc35a8acc5f7c");
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.BrowserForm_Load);
			this.Controls.SetChildIndex(this.pelMiddleleft, 0);
			this.Controls.SetChildIndex(this.pelMiddleRight, 0);
			this.Controls.SetChildIndex(this.pelBody, 0);
			this.pelTopMiddle.ResumeLayout(false);
			this.pelTopMiddle.PerformLayout();
			this.pelBody.ResumeLayout(false);
			this.pelBody.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.loadingBox)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion
        public BrowserForm()
        {
            InitializeComponent();
            this.TittleText = Auto.DeAuto("4b714a44d1cc409481b9ef4ab8dbae03");
            this.Text = Auto.DeAuto("4b714a44d1cc409481b9ef4ab8dbae03"); 


            //取消按钮的焦点
            RemoveFoucus(toolBack);
            // Only the four toolbar buttons get this treatment; the address box and core combo box
            // keep their normal focus behaviour.
            RemoveFoucus(toolForward);
            RemoveFoucus(toolRfresh);
            RemoveFoucus(toolAdd);            
        }

        private void BrowserForm_Load(object sender, EventArgs e)
        {
            // Hooked only after load. LoadUrl and tabControl1_SelectedIndexChanged remove it again
            // around their own index changes.
            this.browserCoreSelect.SelectedIndexChanged+=new EventHandler(browserCoreSelect_SelectedIndexChanged);

            // BeginInvoke queues monitor creation until after the current load message has been
            // handled.
            this.BeginInvoke(new MethodInvoker(delegate {
            MonitorNetStream mrNetStreamMon = new MonitorNetStream();
            mrNetStreamMon.NetworkSpeedChanged += new NetworkSpeedChangedEventHandler(mrNetStreamMon_NetworkSpeedChanged);
            }));
        }

        /// <summary>
        /// InvokeRequired shows the event can arrive off the UI thread, so the label update is
        /// marshalled with Invoke. Any exception from Invoke or the update is swallowed, leaving
        /// the label as it was.
        /// </summary>
        void mrNetStreamMon_NetworkSpeedChanged(object sender, NetworkSpeedChangedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NetworkSpeedChangedCallback(DealMrNetworkSpeedChanged), e);
                }
                else
                {
                    DealMrNetworkSpeedChanged(e);
                }
            }
            catch { }
        }

        void DealMrNetworkSpeedChanged(NetworkSpeedChangedEventArgs e)
        {
            // Builds the label from three fixed text pieces placed around e.UpSpeed and
            // e.DownSpeed.
            this.tmrLabel.Text = Auto.DeAuto("ff5e590c8e4f43618118e03ff41ce877") + e.UpSpeed + Auto.DeAuto("f98282beaed14103aeb3ccfb30488c3c") + e.DownSpeed + Auto.DeAuto("322f18d93f854e5a8a109a1ff49019d7");
        }
        
        private void RemoveFoucus(Button btn)
        {
            // Finds a non-public instance method of the button by reflection and invokes it with
            // ControlStyles.Selectable and false. If the lookup returns null, the following Invoke
            // call throws.
            MethodInfo method = btn.GetType().GetMethod(Auto.DeAuto("eb20b090e4a8400da764509a66cb8d58"), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod);
            method.Invoke(btn, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null
                    , new object[] { ControlStyles.Selectable, false }, System.Windows.Forms.Application.CurrentCulture);
        }

        #region 暴露的接口
        /// <summary>
        /// 普通打开网址
        /// </summary>
        /// <param name="url"></param>
        /// <param name="coreType"></param>
        /// <returns>返回Web包装器</returns>
        public IBrowserControl LoadUrl(String url, BrowserCoreType coreType)
        {
            // Always opens a new tab, even when another tab already shows url; AddPage is the
            // entry point that reuses an existing tab.
            TabPage newPage = InstantiateTabpage(coreType);
            this.mainTabs.TabPages.Add(newPage);
            // Selecting the new tab raises SelectedIndexChanged, which already attaches this
            // control. SetProperty below calls Detach first, so handlers are still subscribed only
            // once.
            this.mainTabs.SelectedIndex = this.mainTabs.TabPages.Count - 1;
            SetCloseButtonLocation();// 更改关闭按钮位置
            TargetBrowserCtrol = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
            SetProperty(TargetBrowserCtrol);

            TargetBrowserCtrol.Navigate(url);

            // The handler is unhooked while the index is set to the tab's core, so reflecting the
            // core does not trigger a rebuild and reload of the tab just opened.
            this.browserCoreSelect.SelectedIndexChanged -= new EventHandler(browserCoreSelect_SelectedIndexChanged);
            this.browserCoreSelect.SelectedIndex = ( coreType== BrowserCoreType.IECore) ? 0 : 1;
            this.browserCoreSelect.SelectedIndexChanged += new EventHandler(browserCoreSelect_SelectedIndexChanged);
            return TargetBrowserCtrol;
        }

        /// <summary>
        /// 新建窗口打开网址
        /// </summary>
        /// <param name="url"></param>
        /// <param name="coreType"></param>
        /// <param name="isForce">如果有相同网址，强制新建窗口</param>
        /// <returns></returns>
        public IBrowserControl AddPage(String url, BrowserCoreType coreType, bool isForce)
        {
            //强制新增窗口
            if (isForce)
            {
                return LoadUrl(url, coreType);
            }
            //不强制的时候，如果有相同网址的窗口，则激活
            for (int i = 0; i < this.mainTabs.TabCount; i++)
            {
                IBrowserControl browser = this.mainTabs.TabPages[i].Controls[0] as IBrowserControl;
                if (browser.Url.ToLower() == url.ToLower())
                {
                    this.mainTabs.SelectedIndex = i;
                    // The field is set directly because selecting a tab that is already selected
                    // raises no SelectedIndexChanged.
                    this.TargetBrowserCtrol = browser;
                    SetCloseButtonLocation();// 更改关闭按钮位置

                    return TargetBrowserCtrol;
                }
            }
            return LoadUrl(url, coreType);

        }

        /// <summary>
        /// 外部脚本是否可以切换内核
        /// </summary>
        public bool EnableSelectCore
        {
            // While disabled, the user cannot switch the selected tab's core from the combo box.
            get { return this.browserCoreSelect.Enabled; }
            set { this.browserCoreSelect.Enabled = value; }
        }

        /// <summary>
        /// 是否允许外部脚本弹出新窗口
        /// </summary>
        public bool EnableAddPage
        {
            get { return this.btNewPage.Visible; }
            set { this.btNewPage.Visible = value; }
        }

        /// <summary>
        /// 获取当前的浏览器包装器
        /// </summary>
        public IBrowserControl GetCurrentBrowser
        {
            // Null until a tab has been created and attached.
            get { return this.TargetBrowserCtrol; }
        }
        #endregion
        /// <summary>
        /// 地址中输入网址回车打开新的网页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txtUrl_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData equals Enter only when no modifier is held, so Shift+Enter or Ctrl+Enter
            // does nothing here.
            if (e.KeyData == Keys.Enter)
            {
                // With no tab open, a tab of the combo box's core is created first. Selecting it
                // raises SelectedIndexChanged, which attaches it.
                if (this.mainTabs.TabPages.Count == 0)
                {
                    BrowserCoreType coreType = ((this.browserCoreSelect.SelectedIndex == 0) ? BrowserCoreType.IECore : BrowserCoreType.ChromeCore);
                    this.mainTabs.TabPages.Add(InstantiateTabpage(coreType));
                    this.mainTabs.SelectedIndex = this.mainTabs.TabPages.Count - 1;
                    TargetBrowserCtrol = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
                }
                IBrowserControl browser = GetSelectedBrowser();
                browser.Navigate(txtUrl.Text.Trim());
            }
        }

        private void txtUrl_Click(object sender, EventArgs e)
        {
            txtUrl.SelectAll();
        }

        private void txtUrl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A click re-selects the whole address only when some text is already selected;
            // otherwise the caret goes where the user clicked.
            if (this.txtUrl.SelectionLength != 0)
            {
                this.txtUrl.Focus();
                this.txtUrl.SelectAll();
            }
        }

        private void toolBack_Click(object sender, EventArgs e)
        {
            // GetSelectedBrowser returns null when no tab is selected, for example after the last
            // tab is removed.
            IBrowserControl browser = GetSelectedBrowser();
            if (browser != null)
            {
                browser.Back();
            }
        }

        private void toolForward_Click(object sender, EventArgs e)
        {
            IBrowserControl browser = GetSelectedBrowser();
            if (browser != null)
            {
                browser.Forward();
            }
        }

        private void toolRfresh_Click(object sender, EventArgs e)
        {
            IBrowserControl browser = GetSelectedBrowser();
            // Refresh is skipped for a page with no URL yet, such as a blank tab from btNewPage.
            if (browser != null && !string.IsNullOrEmpty(browser.Url))
            {
                browser.RefreshWeb();
            }
        }

        private void btNewPage_Click(object sender, EventArgs e)
        {
            // Opens a blank tab without navigating, then clears and focuses the address box. Enter
            // or toolAdd then loads the typed URL into this tab.
            BrowserCoreType coreType = ((this.browserCoreSelect.SelectedIndex == 0) ? BrowserCoreType.IECore : BrowserCoreType.ChromeCore);
            this.mainTabs.TabPages.Add(InstantiateTabpage(coreType));
            this.mainTabs.SelectedIndex = this.mainTabs.TabPages.Count - 1;
            TargetBrowserCtrol = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;

            this.txtUrl.Text = "";
            this.txtUrl.Focus();

        }

        #region 辅助方法
        /// <summary>
        /// 获取当前的浏览器包装器
        /// </summary>
        /// <returns></returns>
        private IBrowserControl GetSelectedBrowser()
        {
            // Returns null when no tab is selected. Otherwise the as-cast returns null if
            // Controls[0] is not an IBrowserControl.
            if (this.mainTabs.SelectedTab == null)
            {
                return null;
            }
            IBrowserControl browser = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
            return browser;
        }

        //初始化一个标签页
        private TabPage InstantiateTabpage(BrowserCoreType coreType)
        {
            TabPage tp = new TabPage();
            tp.Text = "创建新页面";

            // A core value other than IECore or ChromeCore leaves the page with no control.
            Control control = null;
            if (coreType == BrowserCoreType.IECore)
            {
                control = new IEBrowserControl();
            }

            if (coreType == BrowserCoreType.ChromeCore)
            {
                control = new ChromeBrowserControl();
            }

            if (control != null)
            {
                tp.Controls.Add(control);
            }
            return tp;
        }      
        
        private void Detach(IBrowserControl ctrlControl)
        {
            // Removes every handler that SetProperty adds. Removing a delegate that was never
            // subscribed does nothing in C#, so SetProperty can safely call this on a fresh
            // control.
            ctrlControl.DetachPage();
            ctrlControl.UrlChanged -= new DataEventHandler(mrBrowser_UrlChanged);
            ctrlControl.LoadingChanged -= new DataEventHandler(mrBrowser_LoadingChanged);
            ctrlControl.CanGoBackChanged -= new DataEventHandler(mrBrowser_CanGoBackChanged);
            ctrlControl.CanGoForwardChanged -= new DataEventHandler(mrBrowser_CanGoForwardChanged);
            ctrlControl.StausChanged -= new DataEventHandler(mrBrowser_StausChanged);
            ctrlControl.TitleChanged -= new DataEventHandler(mrBrowser_TitleChanged);
            ctrlControl.OnNewWindows -= new NewWindowsEventHandler(Browser_OnNewWindows);
            ctrlControl.OnQuit -= new DataEventHandler(control_OnQuit);
        }


        private void SetProperty(IBrowserControl control)
        {
            // Detaching first keeps each handler subscribed once even when the same control is
            // attached again.
            Detach(control);
            control.AttachPage();

            control.UrlChanged += new DataEventHandler(mrBrowser_UrlChanged);
            control.LoadingChanged += new DataEventHandler(mrBrowser_LoadingChanged);
            control.CanGoBackChanged += new DataEventHandler(mrBrowser_CanGoBackChanged);
            control.CanGoForwardChanged += new DataEventHandler(mrBrowser_CanGoForwardChanged);
            control.StausChanged += new DataEventHandler(mrBrowser_StausChanged);
            control.TitleChanged += new DataEventHandler(mrBrowser_TitleChanged);

            control.OnNewWindows +=new NewWindowsEventHandler(Browser_OnNewWindows);
            control.OnQuit += new DataEventHandler(control_OnQuit);
            // 强制处理一遍事件
            mrBrowser_UrlChanged(control, new DataEventArgs(control.Url));
            mrBrowser_LoadingChanged(control, new DataEventArgs(control.IsLoading.ToString()));
            mrBrowser_CanGoForwardChanged(control, new DataEventArgs(control.CanGoForward.ToString()));
            mrBrowser_CanGoBackChanged(control, new DataEventArgs(control.CanGoBack.ToString()));       

            // 增加JS程序通道
            control.ObjectForScripting = JSInvoker.Instance;
        }


        private void Browser_UnresponsiveEvent(object sender, RenderUnresponsiveEventArgs e)
        {
            WebView webView = (WebView)sender;

            // Answering No closes the whole form, not just the unresponsive view; the view's title
            // is formatted into the prompt.
            if (MessageBox.Show(this, String.Format(
               Auto.DeAuto("6e412ab330dd4eb7961e8acf9fa6dfd1"), webView.Title), Auto.DeAuto("7a2f6a442fb74de09602850b14e5e88b"),
                MessageBoxButtons.YesNo) == DialogResult.No) 
                this.Close();
        }
        #endregion
        void mrBrowser_UrlChanged(object sender, DataEventArgs e)
        {
            // Reads the tracked browser rather than e, and leaves the box alone when that URL is
            // empty so whatever is in the box stays.
            if (TargetBrowserCtrol.Url != "")
            {
                txtUrl.Text = TargetBrowserCtrol.Url;
            }
        }

        void mrBrowser_LoadingChanged(object sender, DataEventArgs e)
        {
            // Data carries a bool as text; it is compared case-insensitively with true, and any
            // other text, including False, selects the Loaded image.
            if (e.Data.ToLower() == "true")
            {
                if (!object.Equals(this.loadingBox.Image, Properties.Resources.Loading))
                {
                    this.loadingBox.Image = Properties.Resources.Loading;
                    // Update repaints the icon immediately rather than waiting for the next paint
                    // message.
                    loadingBox.Update();
                }
            }
            else
            {
                if (!object.Equals(this.loadingBox.Image, Properties.Resources.Loaded))
                {
                    this.loadingBox.Image = Properties.Resources.Loaded;
                    loadingBox.Update();
                }
            }
        }

        void mrBrowser_CanGoBackChanged(object sender, DataEventArgs e)
        {
            // The value comes from the tracked browser; only that browser has this handler
            // attached, so it is normally the sender.
            this.toolBack.Enabled = TargetBrowserCtrol.CanGoBack;
        }

        void mrBrowser_CanGoForwardChanged(object sender, DataEventArgs e)
        {
            this.toolForward.Enabled = TargetBrowserCtrol.CanGoForward;
        }

        private void Browser_OnNewWindows(object sender, NewWindowsEventArgs e)
        {
            // Called as a browser event and also from AddIEBrowser with a null sender, so only e
            // is used.
            BrowserCoreType coreType = e.ParentBrowserCore;
            TabPage tp = InstantiateTabpage(coreType);
            this.mainTabs.TabPages.Add(tp);
            IBrowserControl ctrol = tp.Controls[0] as IBrowserControl;
            // The new control's ApplicationObj is handed back through e before navigation starts,
            // so the requester can bind the popup to this tab.
            e.IEApplicationObj = ctrol.ApplicationObj;
            // Selecting the tab raises SelectedIndexChanged, which attaches the new control and
            // sets the combo index with the handler unhooked.
            this.mainTabs.SelectedIndex = this.mainTabs.TabPages.Count - 1;
            SetCloseButtonLocation();
            TargetBrowserCtrol = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
            e.BrowserCtrol = TargetBrowserCtrol;
            TargetBrowserCtrol.Navigate(e.NewUrl);

            // Because the tab switch above already set this index, the assignment normally leaves
            // the value unchanged and raises no event.
            this.browserCoreSelect.SelectedIndex = (coreType == BrowserCoreType.IECore) ? 0 : 1;
            this.txtUrl.Text = e.NewUrl;
        }

        /// <summary>
        /// 遍历tabpage查找web控件，然后关闭当前窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void control_OnQuit(object sender, DataEventArgs e)
        {

            // The tab is matched by comparing its control with sender. The matching tab is
            // removed, and the whole form closes when it was the last one.
            for (int i = 0; i < this.mainTabs.TabPages.Count; i++)
            {
                IBrowserControl ctrol = this.mainTabs.TabPages[i].Controls[0] as IBrowserControl;
                if (object.Equals(ctrol, sender))
                {
                    this.mainTabs.TabPages.RemoveAt(i);
                    if (this.mainTabs.TabPages.Count == 0)
                        this.Close();
                    return;
                }
            }
        }

        private void Browser_LoadCompleted(object sender, EventArgs e)
        {
            for (int i = 0; i < this.mainTabs.TabPages.Count; i++)
            {
                WebControl ctrol = this.mainTabs.TabPages[i].Controls[0] as WebControl;
                // Selects the tab whose WebControl owns the WebView that finished loading.
                if (object.Equals(ctrol.WebView, sender))
                {
                    this.mainTabs.SelectedIndex = i;
                    return;

                }
            }
        }

        private void Browser_LaunchUrl(object sender, LaunchUrlEventArgs e)
        {
            // The URL is passed to the operating system's handler instead of being opened in the
            // embedded view.
            e.UseOSHandler = true;
        }

        private void mrBrowser_TitleChanged(object sender, DataEventArgs e)
        {
            for (int i = 0; i < this.mainTabs.TabPages.Count; i++)
            {
                IBrowserControl ctrol = this.mainTabs.TabPages[i].Controls[0] as IBrowserControl;
                if (object.Equals(ctrol, sender))
                {
                    String title = ctrol.Title;
                    // An empty title shows the default caption. A title longer than 10 characters
                    // is cut to its first 10 plus a fixed suffix, so a 25-character title shows 10
                    // characters, while the tooltip keeps the full title.
                    if (title == "") title = "创建新页面";
                    if (title.Length > 10)
                    {
                        title = title.Substring(0, 10) + Auto.DeAuto("993dcd52fadb4c1eb6d936e5ad4f3d75");
                    }
                    this.mainTabs.TabPages[i].Text = title;
                    this.mainTabs.TabPages[i].ToolTipText = ctrol.Title;
                    // Tab width follows its text, so the new-tab button is repositioned after the
                    // text changes.
                    SetCloseButtonLocation();// 更改关闭按钮位置
                    return;
                }
            }
        }

        private void Browser_Closed(object sender, WebViewClosedEventArgs e)
        {
            for (int i = 0; i < this.mainTabs.TabPages.Count; i++)
            {
                WebControl ctrol = this.mainTabs.TabPages[i].Controls[0] as WebControl;
                // Same removal rule as control_OnQuit, but the tab is matched through the WebView
                // of a WebControl.
                if (object.Equals(ctrol.WebView, sender))
                {
                    this.mainTabs.TabPages.RemoveAt(i);
                    if (this.mainTabs.TabPages.Count == 0)
                        this.Close();
                    return;

                }
            }
        }

        void mrBrowser_StausChanged(object sender, DataEventArgs e)
        {
            // Reads the tracked browser's status text, not e.Data.
            string text = this.TargetBrowserCtrol.StatusText;
            this.lbWarning.Text = text;
        }

        /// <summary>
        /// 根据鼠标右键单击时出现的菜单的，上下文菜单对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Browser_BeforeContextMenu(object sender, BeforeContextMenuEventArgs e)
        {
            // The default items are cleared, and the menu is then rebuilt from separators and
            // fixed entries.
            e.Menu.Items.Clear();

            if (e.Menu.Items.HasPluginMenuItems())
                e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());

            e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
            // Each entry pairs a label with a numeric command id.
            e.Menu.Items.Add(new EO.WebBrowser.MenuItem(Auto.DeAuto("3617c9d670c94357a0e8736414b79b82"), 100));
            e.Menu.Items.Add(new EO.WebBrowser.MenuItem(Auto.DeAuto("0f310c04c2a441cb89c2fc7fc6f92e44"), 101));
            
            e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
            e.Menu.Items.Add(new EO.WebBrowser.MenuItem(Auto.DeAuto("97067c04c3b545368d1a25b36f04a14d"), 132));

            e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());            
            e.Menu.Items.Add(new EO.WebBrowser.MenuItem(Auto.DeAuto("f43cc147c7b94478baeac49831c9cbf2"), 131));
            // Spelling suggestions, and the entry after them, appear only when the menu info
            // carries at least one suggestion.
            if (e.MenuInfo.Suggestions.Length > 0)
            {
                e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());
                e.Menu.Items.AddSpellCheckSuggstions(e.MenuInfo.Suggestions);
                e.Menu.Items.Add(EO.WebBrowser.MenuItem.CreateSeparator());                
                e.Menu.Items.Add(new EO.WebBrowser.MenuItem(Auto.DeAuto("8907f20f126c4d19b7443cad4210a067"), 206));
            }
        }


        private void Browser_Command(object sender, CommandEventArgs e)
        {

        }

        private void Browser_JSAlert(object sender, JSDialogEventArgs e)
        {

        }

        private void Browser_BeforeDownload(object sender, BeforeDownloadEventArgs e)
        {

        }

        private void Browser_Downloaded(object sender, DownloadEventArgs e)
        {

        }

        private void OnJSExtInvoke(object sender, JSExtInvokeArgs e)
        {

            string tabID;
            if (e.FunctionName == Auto.DeAuto("976d1afe7e814440a53ca4bb2495b990"))
            {
                tabID = (e.Arguments[0] as string);
            }
        }

        private void Browser_RequestPermission(object sender, RequestPermissionEventArgs e)
        {

            e.Allow();
        }

        private void Browser_CertificateError(object sender, CertificateErrorEventArgs e)
        {
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectIndex = this.mainTabs.SelectedIndex;
            // A TabControl reports -1 when no tab is selected, and nothing is attached then.
            if (selectIndex < 0) return;
            IBrowserControl browser = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
            // Unhooked so that syncing the combo box to the new tab's core does not rebuild that
            // tab.
            this.browserCoreSelect.SelectedIndexChanged -= new EventHandler(browserCoreSelect_SelectedIndexChanged);

            // Only a change of browser reattaches; reselecting the same control keeps its existing
            // subscriptions.
            if (!object.Equals(browser, TargetBrowserCtrol))
            {
                // The previous control is detached so events from background tabs stop updating
                // the toolbar.
                if (TargetBrowserCtrol != null) Detach(TargetBrowserCtrol);
                TargetBrowserCtrol = browser;
                SetProperty(TargetBrowserCtrol);

                this.browserCoreSelect.SelectedIndex = (TargetBrowserCtrol.BrowserCoreType == BrowserCoreType.IECore) ? 0 : 1;
            }

            this.browserCoreSelect.SelectedIndexChanged += new EventHandler(browserCoreSelect_SelectedIndexChanged);

            SetCloseButtonLocation();
        }


        private void SetCloseButtonLocation()
        {
            int lastIndex = this.mainTabs.TabCount - 1;
            if (lastIndex >= 0)
            {
                // The button goes 10 pixels right of the last tab's close box, shifted by the tab
                // control's X. A closer at X=300 with width 12 and mainTabs at X=0 gives X=322.
                Rectangle rect = mainTabs.GetTabCloserRect(lastIndex);
                if (rect.X >= this.mainTabs.Width)
                {
                    // When the close box starts at or beyond the tab control's width, the button
                    // is pinned 64 pixels in from the right edge.
                    btNewPage.Location = new Point(this.mainTabs.Width - 64, 30);
                }
                else
                {
                    btNewPage.Location = new Point(rect.X + rect.Width + 10 + this.mainTabs.Location.X,30);
                }
            }
            else
            {
                // With no tabs, the button sits at the empty strip's start.
                btNewPage.Location = new Point(8, 28);
            }
            btNewPage.Visible = true;
        }

        private void tabControl1_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }

        private void mainTabs_TabClosing(object sender, TabControlCancelEventArgs e)
        {
            // Reads the selected tab rather than e. When the first tab is selected and shows the
            // configured default page, compared case-insensitively, closing is cancelled with a
            // message.
            var ctrl = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
            if (ctrl.Url.ToLower() == SettingsHelper.Current.DefaultPage.ToLower()
                && this.mainTabs.SelectedIndex == 0)
            {
                MessageBox.Show(Auto.DeAuto("cec06a27c57e47168c512b0806a61534"), Auto.DeAuto("c9d2a97d7fde4014ab4fc0c0ebf6837b"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
            else
            {
                // Closing the only remaining tab moves the new-tab button back to its empty-strip
                // position.
                if (this.mainTabs.TabCount == 1)
                {
                    btNewPage.Location = new Point(8, 28);
                }
            }
        }

        private void toolAdd_Click(object sender, EventArgs e)
        {

            // Navigates the current tab to the address box text, creating a tab of the chosen core
            // first if none exists. Unlike btNewPage, it does not open another tab when tabs
            // exist.
            BrowserCoreType coreType = ((this.browserCoreSelect.SelectedIndex == 0) ? BrowserCoreType.IECore : BrowserCoreType.ChromeCore);
            if (this.mainTabs.TabPages.Count == 0)
            {
                this.mainTabs.TabPages.Add(InstantiateTabpage(coreType));
                this.mainTabs.SelectedIndex = this.mainTabs.TabPages.Count - 1;
                SetCloseButtonLocation();// 更改关闭按钮位置
                TargetBrowserCtrol = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
            }

            IBrowserControl browser = GetSelectedBrowser();
            if (browser != null)
            {
                browser.Navigate(txtUrl.Text.Trim());
            }
        }

        private void browserCoreSelect_DrawItem(object sender, DrawItemEventArgs e)
        {
            //实现ComBox中加载的图片 
            Rectangle rec2 = e.Bounds;
            Size imageSize = ImageList1.ImageSize;
            Font font = null;
            // Index is -1 when there is no item to draw, and then nothing is painted.
            if (e.Index >= 0)
            {
                font = browserCoreSelect.Font;

                string text = (string)browserCoreSelect.Items[e.Index];
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                // Only a state of exactly NoAccelerator|NoFocusRect gets a white background with
                // text 1 pixel lower; every other state, including selected or hot, gets
                // WhiteSmoke.
                if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
                {
                    e.Graphics.FillRectangle(Brushes.White, rec2);
                    ImageList1.Draw(e.Graphics, rec2.Left, rec2.Top, e.Index);//绘制图片
                    // Text starts right after the image width, so image and label do not overlap.
                    e.Graphics.DrawString(text, font, Brushes.Black, rec2.Left + imageSize.Width, rec2.Top + 1F);

                    e.DrawFocusRectangle();
                }
                else
                {
                    e.Graphics.FillRectangle(Brushes.WhiteSmoke, rec2);
                    ImageList1.Draw(e.Graphics, rec2.Left, rec2.Top, e.Index);//绘制图片
                    e.Graphics.DrawString(text, font, Brushes.Black, rec2.Left + imageSize.Width, rec2.Top + 0F);


                    e.DrawFocusRectangle();
                }
                sf.Dispose();
            }
        }

        private void browserCoreSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no tab open, picking a core opens an empty tab of that core.
            if (this.mainTabs.TabPages.Count == 0)
            {
                BrowserCoreType coreType = ((this.browserCoreSelect.SelectedIndex == 0) ? BrowserCoreType.IECore : BrowserCoreType.ChromeCore);
                this.mainTabs.TabPages.Add(InstantiateTabpage(coreType));
                this.mainTabs.SelectedIndex = this.mainTabs.TabPages.Count - 1;
                SetCloseButtonLocation();// 更改关闭按钮位置
                TargetBrowserCtrol = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
                SetProperty(TargetBrowserCtrol);
            }
            else
            {
                IBrowserControl ctrol = this.mainTabs.SelectedTab.Controls[0] as IBrowserControl;
                TabPage tp = this.mainTabs.SelectedTab;
                // The tab is rebuilt only when its current core differs from the selected index
                // cast to BrowserCoreType.
                if (!ctrol.BrowserCoreType.Equals((BrowserCoreType)this.browserCoreSelect.SelectedIndex))
                {
                    // The URL is saved before the old control is disposed so the replacement
                    // reopens the same page.
                    String url = ctrol.Url;
                    // Detaching before removal keeps the disposed control's events from reaching
                    // this form.
                    Detach(ctrol);
                    this.mainTabs.SelectedTab.Controls.RemoveAt(0);
                    (ctrol as Control).Dispose();
                    BrowserCoreType coreType = ((this.browserCoreSelect.SelectedIndex == 0) ? BrowserCoreType.IECore : BrowserCoreType.ChromeCore);
                    if (coreType == BrowserCoreType.IECore)
                    {
                        ctrol = new IEBrowserControl();
                        tp.Controls.Add(ctrol as Control);
                    }

                    if (coreType == BrowserCoreType.ChromeCore)
                    {
                        ctrol = new ChromeBrowserControl();
                        tp.Controls.Add(ctrol as Control);

                    }
                    // The field is set before SetProperty so the replayed events read the new
                    // control.
                    this.TargetBrowserCtrol = ctrol;
                    SetProperty(ctrol);
                    ctrol.Navigate(url);
                }
            }
        }       

       

        private void toolSearch_Click(object sender, EventArgs e)
        {

        }

        private void toolGO_Click(object sender, EventArgs e)
        {
            //显示右键菜单
            this.contextMenuStrip1.Show(this.toolGO, new Point(0, this.toolGO.Height));
        }

        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingForm dlg = new SettingForm();
            // Both menu dialogs are modal and owned by this form.
            dlg.ShowDialog(this);
        }

        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            AboutForm dlg = new AboutForm();
            dlg.ShowDialog(this);
        }

        
        /// <summary>
        /// 猛一浏览器的准备新窗口事件中调用，以实现在新窗口中增加IEControl
        /// </summary>
        /// <param name="e"></param>
        public void AddIEBrowser(BrowserExtendedNavigatingEventArgs e)
        {
            // Wraps the IE navigating request as an IE-core NewWindowsEventArgs, and opens it
            // through Browser_OnNewWindows. The new tab's application object is then written back
            // to e so the popup opens inside that tab.
            NewWindowsEventArgs newE = new NewWindowsEventArgs(e.Url.ToString(), BrowserCoreType.IECore, e.AutomationObject);
            Browser_OnNewWindows(null, newE);
            e.AutomationObject = newE.IEApplicationObj;// 使用新建Tab中的Application对象
        }

        /// <summary>
        /// Matches DealMrNetworkSpeedChanged so Invoke can pass the speed arguments across threads.
        /// </summary>
        private delegate void NetworkSpeedChangedCallback(NetworkSpeedChangedEventArgs e);
    }
}
