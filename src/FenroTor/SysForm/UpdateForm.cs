/*
 * Shows update notes and two progress bars while an UpdateSystemThread runs an update. The
 * five-argument constructor writes the version, date and description into the text box and builds
 * the worker; the Load handler then subscribes to its progress event and queues its Start, and
 * each progress report is marshalled onto the UI thread and handled by state type. The
 * parameterless constructor builds no worker, leaving a plain display that callers drive through
 * SetCustomerInfo. UpdateProcess reports the outcome to the owner: 1 when already up to date, 0 on
 * error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenroTor.SysForm
{
	/// <summary>
	/// UpdateForm 的摘要说明。
	/// </summary>
	public class UpdateForm : System.Windows.Forms.Form
	{
        private Label labelUpdateInfo;
        private ProgressBar progressBarTotal;
        private ProgressBar progressBarCurrent;
        private Label labelTotalInfo;
        private TextBox textBoxUpdateInfo;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string detailXML="";
		private string downUrl="";
		private string _hallVersion;


        public event UpdateProcessEvenHandler UpdateProcess;


		/// <summary>
		/// Chooses the mode: only when true does the Load handler use updateSystemThread, which
		/// otherwise stays null.
		/// </summary>
		private bool isUpdateForm=true;
        private UpdateSystemThread updateSystemThread = null;

		public UpdateForm(string hallVersion,string decriptiion,string editTime,string detailXML,string downUrl)
		{
			// Windows 窗体设计器支持所必需的
            InitializeComponent();

			isUpdateForm=true;
			this.detailXML=detailXML;

            // editTime must parse as a date, or DateTime.Parse throws before the worker is
            // created; the dddd pattern writes the weekday name in the current culture.
            this.textBoxUpdateInfo.AppendText("系统最新版本号:" + hallVersion + "\r\n" + "修改日期:" + DateTime.Parse(editTime.ToString()).ToString("yyyy年MM月dd日 星期dddd") + "\r\n"  + "更新内容:\r\n" + decriptiion);
            this.downUrl = downUrl;
            _hallVersion = hallVersion;

            updateSystemThread = new UpdateSystemThread(detailXML, downUrl, _hallVersion);
		}



		public UpdateForm()
		{
			// Windows 窗体设计器支持所必需的			
            InitializeComponent();

			isUpdateForm=false;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.labelUpdateInfo = new System.Windows.Forms.Label();
			this.progressBarTotal = new System.Windows.Forms.ProgressBar();
			this.progressBarCurrent = new System.Windows.Forms.ProgressBar();
			this.labelTotalInfo = new System.Windows.Forms.Label();
			this.textBoxUpdateInfo = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelUpdateInfo
			// 
			this.labelUpdateInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelUpdateInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelUpdateInfo.Location = new System.Drawing.Point(16, 232);
			this.labelUpdateInfo.Name = "labelUpdateInfo";
			this.labelUpdateInfo.Size = new System.Drawing.Size(120, 24);
			this.labelUpdateInfo.TabIndex = 61;
			this.labelUpdateInfo.Text = "当前进度：";
			this.labelUpdateInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// progressBarTotal
			// 
			this.progressBarTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBarTotal.Location = new System.Drawing.Point(136, 256);
			this.progressBarTotal.Name = "progressBarTotal";
			this.progressBarTotal.Size = new System.Drawing.Size(264, 16);
			this.progressBarTotal.TabIndex = 59;
			this.progressBarTotal.Tag = "total";
			// 
			// progressBarCurrent
			// 
			this.progressBarCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBarCurrent.Location = new System.Drawing.Point(136, 232);
			this.progressBarCurrent.Name = "progressBarCurrent";
			this.progressBarCurrent.Size = new System.Drawing.Size(264, 16);
			this.progressBarCurrent.TabIndex = 58;
			// 
			// labelTotalInfo
			// 
			this.labelTotalInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelTotalInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelTotalInfo.Location = new System.Drawing.Point(16, 256);
			this.labelTotalInfo.Name = "labelTotalInfo";
			this.labelTotalInfo.Size = new System.Drawing.Size(120, 24);
			this.labelTotalInfo.TabIndex = 60;
			this.labelTotalInfo.Text = "总进度：";
			this.labelTotalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxUpdateInfo
			// 
			this.textBoxUpdateInfo.Location = new System.Drawing.Point(8, 8);
			this.textBoxUpdateInfo.Multiline = true;
			this.textBoxUpdateInfo.Name = "textBoxUpdateInfo";
			this.textBoxUpdateInfo.Size = new System.Drawing.Size(392, 216);
			this.textBoxUpdateInfo.TabIndex = 62;
			this.textBoxUpdateInfo.Text = "";
			// 
			// UpdateForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(410, 296);
			this.Controls.Add(this.textBoxUpdateInfo);
			this.Controls.Add(this.labelUpdateInfo);
			this.Controls.Add(this.progressBarTotal);
			this.Controls.Add(this.progressBarCurrent);
			this.Controls.Add(this.labelTotalInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "UpdateForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "系统更新";
			this.Load += new System.EventHandler(this.UpdateForm_Load);
			this.ResumeLayout(false);
		}
		#endregion


        private void UpdateForm_Load(object sender, System.EventArgs e)
        { 
            if (isUpdateForm)
            {
                updateSystemThread.DownLoadProgressChanged += new DownLoadProgressChangedHandler(this.DownLoadProgressChanged);
                // BeginInvoke posts Start to the message queue so it runs after Load returns
                // rather than inside it, and the handler is attached beforehand so reports raised
                // by Start reach this form.
                this.BeginInvoke(new MethodInvoker(updateSystemThread.Start)); 
            }            
        }
			

		#region 下载相关
		public bool CheckIsUpdate()
		{
			// Works only after the five-argument constructor; after the parameterless one
			// updateSystemThread is null.
			return updateSystemThread.CheckIsUpdate();
		}



		/// <summary>
		/// 下载进度变化事件的处理函数
		/// </summary>
        private void DownLoadProgressChanged(object sender, DownLoadProgressChangedArgs e)
		{
			//更新客户端界面
			
			if(this.InvokeRequired)
				this.Invoke(new handleMessage(HanleMethod), new object[] { e });
			else
				HanleMethod(e);
			
		}

		//处理消息
        private void HanleMethod(DownLoadProgressChangedArgs e)
		{
			// A null Message skips all text handling, but the progress bars below are still
			// updated, so pure progress reports need no text.
			if(e.Message!=null)
			{
                this.textBoxUpdateInfo.SelectionStart = this.textBoxUpdateInfo.TextLength;
                switch (e.StateType)
				{
                    case DownLoadProgressStateType.全部完成:
                        this.textBoxUpdateInfo.AppendText("全部下载完成，系统即将重新启动!\r\n");
                        // This case and 最新 close the form; 错误 leaves it open so the user can read
                        // the advice appended there.
                        this.Close();
                        break;
                    case DownLoadProgressStateType.系统新功能:
						break;
                    case DownLoadProgressStateType.下载地址:
						break;
                    case DownLoadProgressStateType.最新:
                        this.textBoxUpdateInfo.AppendText("\r\n" + e.Message);
                        if (this.UpdateProcess!=null)                        
                            this.UpdateProcess(1, e.Message);
                        this.Close();
                        break;
					case DownLoadProgressStateType.错误:
                        this.textBoxUpdateInfo.AppendText("\r\n" + e.Message);
                        this.textBoxUpdateInfo.AppendText("\r\n");
                        this.textBoxUpdateInfo.AppendText("\r\n请重新启动或从管理处下载完整安装程序");
                        if (this.UpdateProcess != null)
                            this.UpdateProcess(0, e.Message);
                        break;
					default:
                        this.textBoxUpdateInfo.AppendText("\r\n" + e.Message);
                        break;
				}//End switch
                this.textBoxUpdateInfo.ScrollToCaret();
			}

			// Each Maximum is set before its Value so a value above the old maximum is accepted; a
			// Value outside 0..Maximum still throws ArgumentOutOfRangeException.
			progressBarTotal.Maximum=e.TotalMax;
			progressBarTotal.Value=e.TotalValue;
			progressBarCurrent.Maximum=e.CurrentMax;
			progressBarCurrent.Value=e.CurrentValue;

		}
		#endregion

        public void SetCustomerInfo(string info, int totalMax, int totalValue, int currentMax, int currentValue)
        {
            // Replaces the whole text instead of appending as the progress handler does.
            this.textBoxUpdateInfo.Text = info;
            this.textBoxUpdateInfo.ScrollToCaret();
            
            progressBarTotal.Maximum = totalMax;
            progressBarTotal.Value = totalValue;
            progressBarCurrent.Maximum = currentMax;
            progressBarCurrent.Value = currentValue;
            // Refresh repaints at once instead of waiting for the message loop, so the new values
            // show even while the caller keeps the UI thread busy.
            this.Refresh();
        }

	}// End UpdateForm
}
