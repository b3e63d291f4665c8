using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenroTor
{
    /// <summary>
    /// 通用设置：显示并保存程序的设置
    /// </summary>
    public class SettingForm : Form
    {
        /// <summary>
        /// Each name must be a string setting in Properties.Settings. An unknown name or a
        /// non-string value fails when the boxes are filled.
        /// </summary>
        private static readonly string[] names = { "DefaultPage", "DZSWJ_URL", "HQGZH_URL", "TZ_URL", "BZSM_URL", "ZC_URL", "DMZ_SERVER_URL", "RDS_Domain" };
        private TextBox[] boxes = new TextBox[names.Length];
        private CheckBox chkIsDebug = new CheckBox();

        public SettingForm()
        {
            for (int i = 0; i < names.Length; i++)
            {
                // Rows are 28 px apart, and each label sits 3 px below its box so the text lines
                // up.
                this.Controls.Add(new Label { Text = names[i], Location = new Point(12, 15 + i * 28), AutoSize = true });
                boxes[i] = new TextBox { Name = names[i], Text = (string)SettingsHelper.Current[names[i]], Location = new Point(130, 12 + i * 28), Width = 420 };
                this.Controls.Add(boxes[i]);
            }
            chkIsDebug.Text = "IsDebug";
            chkIsDebug.Checked = SettingsHelper.Current.IsDebug;
            chkIsDebug.Location = new Point(130, 12 + names.Length * 28);
            // With 8 names, the checkbox is at y 236 and the buttons are 32 px lower, at y 268.
            Button btnSave = new Button { Text = "保存", Location = new Point(390, 44 + names.Length * 28) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(475, 44 + names.Length * 28) };
            btnSave.Click += new EventHandler(this.btnSave_Click);
            btnCancel.Click += delegate { this.Close(); };
            this.Controls.AddRange(new Control[] { chkIsDebug, btnSave, btnCancel });
            this.AcceptButton = btnSave;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(565, 80 + names.Length * 28);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "通用设置";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < names.Length; i++)
            {
                // Values are written back by index, so names and boxes must stay in the same
                // order.
                SettingsHelper.Current[names[i]] = boxes[i].Text;
            }
            SettingsHelper.Current.IsDebug = chkIsDebug.Checked;
            // Settings change only here. Cancel closes without touching them.
            SettingsHelper.Current.Save();
            this.Close();
        }
    }
}
