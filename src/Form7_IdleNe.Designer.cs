namespace TorsaRo
{
    partial class Form7_IdleNe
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.grpTitle = new System.Windows.Forms.GroupBox();
            this.cbIdleNe = new System.Windows.Forms.ComboBox();
            this.lblLsb = new System.Windows.Forms.Label();
            this.grpTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpTitle
            // 
            this.grpTitle.Controls.Add(this.cbIdleNe);
            this.grpTitle.Controls.Add(this.lblLsb);
            this.grpTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpTitle.Location = new System.Drawing.Point(40, 70);
            this.grpTitle.Name = "grpTitle";
            this.grpTitle.Size = new System.Drawing.Size(220, 85);
            this.grpTitle.TabIndex = 2;
            this.grpTitle.TabStop = false;
            this.grpTitle.Text = "Idring Ne";
            // 
            // cbIdleNe
            // 
            this.cbIdleNe.DropDownHeight = 108;
            this.cbIdleNe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIdleNe.FormattingEnabled = true;
            this.cbIdleNe.IntegralHeight = false;
            this.cbIdleNe.Location = new System.Drawing.Point(38, 36);
            this.cbIdleNe.Name = "cbIdleNe";
            this.cbIdleNe.Size = new System.Drawing.Size(96, 27);
            this.cbIdleNe.TabIndex = 1;
            this.cbIdleNe.SelectedIndexChanged += new System.EventHandler(this.cbIdleNe_SelectedIndexChanged);
            // 
            // lblLsb
            // 
            this.lblLsb.AutoSize = true;
            this.lblLsb.Location = new System.Drawing.Point(137, 41);
            this.lblLsb.Name = "lblLsb";
            this.lblLsb.Size = new System.Drawing.Size(66, 19);
            this.lblLsb.TabIndex = 1;
            this.lblLsb.Text = "(r/min)";
            // 
            // Form7_IdleNe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Controls.Add(this.grpTitle);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form7_IdleNe";
            this.Text = "Form7_IdleNe";
            this.Load += new System.EventHandler(this.Form7_IdleNe_Load);
            this.VisibleChanged += new System.EventHandler(this.Form7_IdleNe_VisibleChanged);
            this.grpTitle.ResumeLayout(false);
            this.grpTitle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpTitle;
        private System.Windows.Forms.Label lblLsb;
        private System.Windows.Forms.ComboBox cbIdleNe;
    }
}
