/*
 * Builds an information dialog whose text, layout and sizes all come from the form's resource file
 * rather than from code. The constructor builds and wires the controls through
 * InitializeComponent. Clicking the picture or the link label opens the vendor web page. The
 * single button closes the form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace FenroTor
{
    /// <summary>
    /// Represents form that displays application information.
    /// </summary>
    public class AboutForm : Form
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here, and only on explicit disposal; the
            // base Form disposes the child controls through its Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required by the Windows Form Designer.
        /// </summary>
        private IContainer components = null;
        private Label Username;
        private Label Password;
        private LinkLabel HYK;
        private Label HijUserForgotPass;
        private Button DialogOK;
        private GroupBox groupBox1;
        private PictureBox HYAPic;
        private Label SealID;
        private Label Device;
        private Label HiDevice;
        private Label HiSealID;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AboutForm"/> class.
        /// </summary>
        public AboutForm()
        {
            // Creates every control, applies its resource-driven text and position, and wires the
            // click handlers, so none of the handlers below can run before this finishes.
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.Username = new System.Windows.Forms.Label();
            this.Password = new System.Windows.Forms.Label();
            this.HYK = new System.Windows.Forms.LinkLabel();
            this.HijUserForgotPass = new System.Windows.Forms.Label();
            this.DialogOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.HYAPic = new System.Windows.Forms.PictureBox();
            this.HiDevice = new System.Windows.Forms.Label();
            this.SealID = new System.Windows.Forms.Label();
            this.Device = new System.Windows.Forms.Label();
            this.HiSealID = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HYAPic)).BeginInit();
            this.SuspendLayout();
            // 
            // Username
            // 
            resources.ApplyResources(this.Username, "Username");
            this.Username.Name = "Username";
            // 
            // Password
            // 
            resources.ApplyResources(this.Password, "Password");
            this.Password.Name = "Password";
            // 
            // HYK
            // 
            resources.ApplyResources(this.HYK, "HYK");
            this.HYK.Name = "HYK";
            this.HYK.TabStop = true;
            this.HYK.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHyk);
            // 
            // HijUserForgotPass
            // 
            resources.ApplyResources(this.HijUserForgotPass, "HijUserForgotPass");
            this.HijUserForgotPass.Name = "HijUserForgotPass";
            // 
            // DialogOK
            // 
            this.DialogOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.DialogOK, "DialogOK");
            this.DialogOK.Name = "DialogOK";
            this.DialogOK.UseVisualStyleBackColor = true;
            this.DialogOK.Click += new System.EventHandler(this.OnButtonOkClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.HYAPic);
            this.groupBox1.Controls.Add(this.HiDevice);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.OnSealIDClick);
            // 
            // HYAPic
            // 
            this.HYAPic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HYAPic.Image = global::FenroTor.Properties.Resources.TelraLioService;
            resources.ApplyResources(this.HYAPic, "HYAPic");
            this.HYAPic.Name = "HYAPic";
            this.HYAPic.TabStop = false;
            this.HYAPic.Click += new System.EventHandler(this.OnHyaPicClick);
            // 
            // HiDevice
            // 
            resources.ApplyResources(this.HiDevice, "HiDevice");
            this.HiDevice.Name = "HiDevice";
            // 
            // SealID
            // 
            resources.ApplyResources(this.SealID, "SealID");
            this.SealID.Name = "SealID";
            // 
            // Device
            // 
            resources.ApplyResources(this.Device, "Device");
            this.Device.Name = "Device";
            // 
            // HiSealID
            // 
            resources.ApplyResources(this.HiSealID, "HiSealID");
            this.HiSealID.Name = "HiSealID";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.DialogOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.DialogOK;
            this.Controls.Add(this.HiSealID);
            this.Controls.Add(this.Device);
            this.Controls.Add(this.SealID);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.DialogOK);
            this.Controls.Add(this.HYK);
            this.Controls.Add(this.HijUserForgotPass);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.Username);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HYAPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void OnHyaPicClick(object sender, EventArgs e)
        {
            // Process.Start with a URL hands it to the shell, which opens it in the default
            // browser; OnHyk does the same for the link label.
            Process.Start("http://www.vendor.example");
        }

        private void OnButtonOkClick(object sender, EventArgs e)
        {
            // The button is both AcceptButton and CancelButton, so Enter and Escape also land
            // here; Close ends the form whether it was shown with Show or ShowDialog.
            Close();
        }

        private void OnHyk(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor.example");
        }

        private void OnSealIDClick(object sender, EventArgs e)
        {
        }
    }
}
