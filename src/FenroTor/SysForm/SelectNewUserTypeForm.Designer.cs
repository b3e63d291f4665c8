namespace FenroTor.SysForm
{
    partial class SelectNewUserTypeForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnAgentSelect = new System.Windows.Forms.Button();
            this.btnSellerSelect = new System.Windows.Forms.Button();
            this.pelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // pelContent
            // 
            this.pelContent.Controls.Add(this.btnAgentSelect);
            this.pelContent.Controls.Add(this.btnSellerSelect);
            // 
            // btnAgentSelect
            // 
            this.btnAgentSelect.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.btnAgentSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAgentSelect.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAgentSelect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnAgentSelect.Image = global::FenroTor.Properties.Resources.AgentIcon;
            this.btnAgentSelect.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAgentSelect.Location = new System.Drawing.Point(48, 37);
            this.btnAgentSelect.Name = "btnAgentSelect";
            this.btnAgentSelect.Size = new System.Drawing.Size(218, 167);
            this.btnAgentSelect.TabIndex = 3;
            this.btnAgentSelect.Text = "Agent";
            this.btnAgentSelect.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAgentSelect.UseVisualStyleBackColor = false;
            this.btnAgentSelect.Click += new System.EventHandler(this.btnAgentSelect_Click);
            // 
            // btnSellerSelect
            // 
            this.btnSellerSelect.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.btnSellerSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSellerSelect.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSellerSelect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnSellerSelect.Image = global::FenroTor.Properties.Resources.SellerIcon;
            this.btnSellerSelect.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSellerSelect.Location = new System.Drawing.Point(321, 37);
            this.btnSellerSelect.Name = "btnSellerSelect";
            this.btnSellerSelect.Size = new System.Drawing.Size(218, 167);
            this.btnSellerSelect.TabIndex = 4;
            this.btnSellerSelect.Text = "Seller";
            this.btnSellerSelect.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSellerSelect.UseVisualStyleBackColor = false;
            this.btnSellerSelect.Click += new System.EventHandler(this.btnSellerSelect_Click);
            // 
            // SelectNewUserTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.ClientSize = new System.Drawing.Size(587, 280);
            this.Name = "SelectNewUserTypeForm";
            this.Text = "Select user type";
            this.Deactivate += new System.EventHandler(this.SelectNewUserTypeForm_Deactivate);
            this.Load += new System.EventHandler(this.SelectNewUserTypeForm_Load);
            this.pelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnAgentSelect;
        private System.Windows.Forms.Button btnSellerSelect;
    }
}
