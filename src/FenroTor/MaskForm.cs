/*
 * Covers the whole screen with a borderless, half-transparent black, maximized window behind
 * another form. ShowCustomForm makes the mask that form's owner, shows both topmost, and links
 * their closing so that closing either one closes the other. Each Closing handler detaches the
 * opposite handler before calling Close, so the two do not re-trigger each other.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenroTor
{
    public class MaskForm : Form
    {
        private Container components = null;
        private Form customForm;
        public MaskForm()
        {
            this.components = null;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MaskForm));
            this.SuspendLayout();
            // 
            // baseMaskForm
            // 
            this.AutoScaleBaseSize = new Size(6, 14);
            this.BackColor = Color.Black;
            this.ClientSize = new Size(832, 512);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "BaseMaskForm";
            this.Opacity = 0.5;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "BaseMaskForm";
            this.WindowState = FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MaskForm_Closing);

            this.ResumeLayout(false);

        }
        #endregion

        public void ShowCustomForm(Form form)
        {
            this.customForm = form;
            this.customForm.Closing += new System.ComponentModel.CancelEventHandler(this.CustomForm_Closing);
            this.customForm.Owner = this;

            this.TopMost = true;
            this.Show();

            this.customForm.TopMost = true;
            this.customForm.Show();
        }

        private void CustomForm_Closing(object sender, CancelEventArgs e)
        {

            // Detaching this handler first stops MaskForm_Closing from closing the custom form
            // again while it is already closing.
            this.Closing -= new System.ComponentModel.CancelEventHandler(this.MaskForm_Closing);
            this.Close();
        }

        private void MaskForm_Closing(object sender, CancelEventArgs e)
        {
            // There is nothing to close if no form was shown or it is already gone.
            if (this.customForm == null || this.customForm.IsDisposed || this.customForm.Disposing)
            {
                return;
            }
            this.customForm.Closing -= new System.ComponentModel.CancelEventHandler(this.CustomForm_Closing);
            this.customForm.Close();
        }
    }
}
