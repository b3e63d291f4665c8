using OMCS;
using OMCS.Passive.Audio;
namespace FenroTor
{
    partial class CameraAndAudioCheckForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            m_multimediaMgr.DeviceErrorOccurred -= this.m_multimediaMgr_DeviceErrorOccurred;
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cboSpeaker = new System.Windows.Forms.ComboBox();
            this.lblSpeaker = new System.Windows.Forms.Label();
            this.cboMicrophone = new System.Windows.Forms.ComboBox();
            this.lblMicrophone = new System.Windows.Forms.Label();
            this.lblSpeakerMessage = new System.Windows.Forms.Label();
            this.lblMicrophoneMessage = new System.Windows.Forms.Label();
            this.lblCameraMessage = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnReturn = new System.Windows.Forms.Button();
            this.cboCamera = new System.Windows.Forms.ComboBox();
            this.lblCamera = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblResolution = new System.Windows.Forms.Label();
            this.cboResolution = new System.Windows.Forms.ComboBox();
            this.cameraConnector = new OMCS.Passive.Video.CameraConnector();
            this.microphoneConnector = new OMCS.Passive.Audio.MicrophoneConnector(this.components);
            this.lblLoading = new System.Windows.Forms.Label();
            this.pelTopMiddle.SuspendLayout();
            this.pelBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // pelTopMiddle
            // 
            this.pelTopMiddle.Size = new System.Drawing.Size(506, 36);
            // 
            // pelBottomMiddle
            // 
            this.pelBottomMiddle.Size = new System.Drawing.Size(496, 5);
            // 
            // pelMiddleleft
            // 
            this.pelMiddleleft.Size = new System.Drawing.Size(5, 575);
            // 
            // pelMiddleRight
            // 
            this.pelMiddleRight.Location = new System.Drawing.Point(501, 36);
            this.pelMiddleRight.Size = new System.Drawing.Size(5, 575);
            // 
            // pelBody
            // 
            this.pelBody.Controls.Add(this.lblLoading);
            this.pelBody.Controls.Add(this.btnRefresh);
            this.pelBody.Controls.Add(this.cboSpeaker);
            this.pelBody.Controls.Add(this.lblSpeaker);
            this.pelBody.Controls.Add(this.cboMicrophone);
            this.pelBody.Controls.Add(this.lblMicrophone);
            this.pelBody.Controls.Add(this.lblSpeakerMessage);
            this.pelBody.Controls.Add(this.lblMicrophoneMessage);
            this.pelBody.Controls.Add(this.lblCameraMessage);
            this.pelBody.Controls.Add(this.cameraConnector);
            this.pelBody.Controls.Add(this.btnTest);
            this.pelBody.Controls.Add(this.btnReturn);
            this.pelBody.Controls.Add(this.cboResolution);
            this.pelBody.Controls.Add(this.lblResolution);
            this.pelBody.Controls.Add(this.cboCamera);
            this.pelBody.Controls.Add(this.lblCamera);
            this.pelBody.Size = new System.Drawing.Size(496, 575);
            // 
            // pelTopRight
            // 
            this.pelTopRight.Location = new System.Drawing.Point(501, 0);
            // 
            // cboSpeaker
            // 
            this.cboSpeaker.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.cboSpeaker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpeaker.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboSpeaker.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cboSpeaker.FormattingEnabled = true;
            this.cboSpeaker.ItemHeight = 20;
            this.cboSpeaker.Location = new System.Drawing.Point(29, 204);
            this.cboSpeaker.Name = "kR1HQMLL1Y";
            this.cboSpeaker.Size = new System.Drawing.Size(453, 28);
            this.cboSpeaker.TabIndex = 27;
            // 
            // lblSpeaker
            // 
            this.lblSpeaker.AutoSize = true;
            this.lblSpeaker.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSpeaker.Location = new System.Drawing.Point(27, 182);
            this.lblSpeaker.Name = "m8EHhJVJDG";
            this.lblSpeaker.Size = new System.Drawing.Size(65, 20);
            this.lblSpeaker.TabIndex = 26;
            this.lblSpeaker.Text = "扬 声 器：";
            // 
            // cboMicrophone
            // 
            this.cboMicrophone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.cboMicrophone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMicrophone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboMicrophone.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cboMicrophone.FormattingEnabled = true;
            this.cboMicrophone.ItemHeight = 20;
            this.cboMicrophone.Location = new System.Drawing.Point(30, 146);
            this.cboMicrophone.Name = "23sZ45bNHc";
            this.cboMicrophone.Size = new System.Drawing.Size(453, 28);
            this.cboMicrophone.TabIndex = 25;
            // 
            // lblMicrophone
            // 
            this.lblMicrophone.AutoSize = true;
            this.lblMicrophone.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMicrophone.Location = new System.Drawing.Point(27, 124);
            this.lblMicrophone.Name = "UIpHrOSmR7";
            this.lblMicrophone.Size = new System.Drawing.Size(65, 20);
            this.lblMicrophone.TabIndex = 24;
            this.lblMicrophone.Text = "麦 克 风：";
            // 
            // lblSpeakerMessage
            // 
            this.lblSpeakerMessage.AutoSize = true;
            this.lblSpeakerMessage.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSpeakerMessage.ForeColor = System.Drawing.Color.Red;
            this.lblSpeakerMessage.Location = new System.Drawing.Point(98, 180);
            this.lblSpeakerMessage.Name = "WtZHodMX9u";
            this.lblSpeakerMessage.Size = new System.Drawing.Size(80, 20);
            this.lblSpeakerMessage.TabIndex = 22;
            this.lblSpeakerMessage.Text = "Message";
            this.lblSpeakerMessage.Visible = false;
            // 
            // lblMicrophoneMessage
            // 
            this.lblMicrophoneMessage.AutoSize = true;
            this.lblMicrophoneMessage.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMicrophoneMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMicrophoneMessage.Location = new System.Drawing.Point(98, 123);
            this.lblMicrophoneMessage.Name = "HpMH8mYnlX";
            this.lblMicrophoneMessage.Size = new System.Drawing.Size(80, 20);
            this.lblMicrophoneMessage.TabIndex = 23;
            this.lblMicrophoneMessage.Text = "Message";
            this.lblMicrophoneMessage.Visible = false;
            // 
            // lblCameraMessage
            // 
            this.lblCameraMessage.AutoSize = true;
            this.lblCameraMessage.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCameraMessage.ForeColor = System.Drawing.Color.Red;
            this.lblCameraMessage.Location = new System.Drawing.Point(100, 9);
            this.lblCameraMessage.Name = "qmcHASXPUx";
            this.lblCameraMessage.Size = new System.Drawing.Size(80, 20);
            this.lblCameraMessage.TabIndex = 21;
            this.lblCameraMessage.Text = "Message";
            this.lblCameraMessage.Visible = false;
            // 
            // btnTest
            // 
            this.btnTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.btnTest.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnTest.FlatAppearance.BorderSize = 0;
            this.btnTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTest.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnTest.ForeColor = System.Drawing.Color.White;
            this.btnTest.Location = new System.Drawing.Point(239, 526);
            this.btnTest.Name = "V28HWzjQIj";
            this.btnTest.Size = new System.Drawing.Size(118, 33);
            this.btnTest.TabIndex = 19;
            this.btnTest.Text = "测 试";
            this.btnTest.UseVisualStyleBackColor = false;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.btnReturn.Enabled = false;
            this.btnReturn.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnReturn.FlatAppearance.BorderSize = 0;
            this.btnReturn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReturn.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReturn.ForeColor = System.Drawing.Color.White;
            this.btnReturn.Location = new System.Drawing.Point(363, 526);
            this.btnReturn.Name = "xRFHyJOFNw";
            this.btnReturn.Size = new System.Drawing.Size(118, 33);
            this.btnReturn.TabIndex = 18;
            this.btnReturn.Text = "返 回";
            this.btnReturn.UseVisualStyleBackColor = false;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // cboCamera
            // 
            this.cboCamera.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.cboCamera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCamera.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboCamera.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cboCamera.FormattingEnabled = true;
            this.cboCamera.ItemHeight = 20;
            this.cboCamera.Location = new System.Drawing.Point(29, 32);
            this.cboCamera.Name = "9T3HcvUBbg";
            this.cboCamera.Size = new System.Drawing.Size(453, 28);
            this.cboCamera.TabIndex = 1;
            this.cboCamera.SelectedIndexChanged += new System.EventHandler(this.cboCamera_SelectedIndexChanged);
            // 
            // lblCamera
            // 
            this.lblCamera.AutoSize = true;
            this.lblCamera.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCamera.Location = new System.Drawing.Point(29, 9);
            this.lblCamera.Name = "DCEHJv6AK4";
            this.lblCamera.Size = new System.Drawing.Size(65, 20);
            this.lblCamera.TabIndex = 16;
            this.lblCamera.Text = "视频设备:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.btnRefresh.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(29, 526);
            this.btnRefresh.Name = "aKeHYGpBUI";
            this.btnRefresh.Size = new System.Drawing.Size(75, 33);
            this.btnRefresh.TabIndex = 28;
            this.btnRefresh.Text = "刷 新";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblResolution
            // 
            this.lblResolution.AutoSize = true;
            this.lblResolution.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblResolution.Location = new System.Drawing.Point(29, 64);
            this.lblResolution.Name = "vNkHe6n0RC";
            this.lblResolution.Size = new System.Drawing.Size(65, 20);
            this.lblResolution.TabIndex = 16;
            this.lblResolution.Text = "视频分辨率";
            // 
            // cboResolution
            // 
            this.cboResolution.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.cboResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboResolution.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboResolution.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cboResolution.FormattingEnabled = true;
            this.cboResolution.ItemHeight = 20;
            this.cboResolution.Location = new System.Drawing.Point(29, 87);
            this.cboResolution.Name = "93VHxZSps5";
            this.cboResolution.Size = new System.Drawing.Size(453, 28);
            this.cboResolution.TabIndex = 17;
            // 
            // cameraConnector
            // 
            this.cameraConnector.AutoSynchronizeVideoToAudio = true;
            this.cameraConnector.BackColor = System.Drawing.Color.Black;
            this.cameraConnector.DisplayVideoParameters = false;
            this.cameraConnector.Location = new System.Drawing.Point(29, 240);
            this.cameraConnector.Margin = new System.Windows.Forms.Padding(4);
            this.cameraConnector.Name = "c3XHWh0UuZ";
            this.cameraConnector.RotateAngle = OMCS.RotateAngle.None;
            this.cameraConnector.Size = new System.Drawing.Size(453, 279);
            this.cameraConnector.TabIndex = 20;
            this.cameraConnector.VideoDrawMode = OMCS.Passive.VideoDrawMode.LocalAndPeer;
            this.cameraConnector.WaitOwnerOnlineSpanInSecs = 0;
            // 
            // microphoneConnector
            // 
            this.microphoneConnector.Mute = false;
            this.microphoneConnector.SpringReceivedEventWhenMute = false;
            this.microphoneConnector.WaitOwnerOnlineSpanInSecs = 0;
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblLoading.ForeColor = System.Drawing.Color.Red;
            this.lblLoading.Location = new System.Drawing.Point(132, 532);
            this.lblLoading.Name = "4LYHPYEvHe";
            this.lblLoading.Size = new System.Drawing.Size(74, 20);
            this.lblLoading.TabIndex = 29;
            this.lblLoading.Text = "Loading";
            this.lblLoading.Visible = false;
            // 
            // CameraAndAudioCheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 616);
            this.CloseButtonVisible = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MixButtonVisible = true;
            this.Name = "syHH5uBPAv";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SsafeCT";
            this.TittleText = "SsafeCT";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CameraAndAudioCheckForm_FormClosing);
            this.pelTopMiddle.ResumeLayout(false);
            this.pelTopMiddle.PerformLayout();
            this.pelBody.ResumeLayout(false);
            this.pelBody.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private OMCS.Passive.Video.CameraConnector cameraConnector;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnReturn;
        private System.Windows.Forms.ComboBox cboCamera;
        private System.Windows.Forms.Label lblCamera;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.ComboBox cboResolution;
        private System.Windows.Forms.ComboBox cboSpeaker;
        private System.Windows.Forms.Label lblSpeaker;
        private System.Windows.Forms.ComboBox cboMicrophone;
        private System.Windows.Forms.Label lblMicrophone;
        private System.Windows.Forms.Label lblSpeakerMessage;
        private System.Windows.Forms.Label lblMicrophoneMessage;
        private System.Windows.Forms.Label lblCameraMessage;
        private MicrophoneConnector microphoneConnector;
        private System.Windows.Forms.Label lblLoading;

    }
}
