namespace TorsaRo
{
    partial class Form6_QsSel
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
            this.rdOpt2 = new System.Windows.Forms.RadioButton();
            this.rdOpt1 = new System.Windows.Forms.RadioButton();
            this.grpTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpTitle
            // 
            this.grpTitle.Controls.Add(this.rdOpt2);
            this.grpTitle.Controls.Add(this.rdOpt1);
            this.grpTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpTitle.Location = new System.Drawing.Point(32, 70);
            this.grpTitle.Name = "grpTitle";
            this.grpTitle.Size = new System.Drawing.Size(236, 100);
            this.grpTitle.TabIndex = 1;
            this.grpTitle.TabStop = false;
            this.grpTitle.Text = "QSSEL";
            // 
            // rdOpt2
            // 
            this.rdOpt2.AutoEllipsis = true;
            this.rdOpt2.Location = new System.Drawing.Point(23, 62);
            this.rdOpt2.Name = "rdOpt2";
            this.rdOpt2.Size = new System.Drawing.Size(200, 20);
            this.rdOpt2.TabIndex = 2;
            this.rdOpt2.TabStop = true;
            this.rdOpt2.Text = "Option2";
            this.rdOpt2.UseVisualStyleBackColor = true;
            this.rdOpt2.CheckedChanged += new System.EventHandler(this.rdOpt2_CheckedChanged);
            // 
            // rdOpt1
            // 
            this.rdOpt1.AutoEllipsis = true;
            this.rdOpt1.Checked = true;
            this.rdOpt1.Location = new System.Drawing.Point(23, 32);
            this.rdOpt1.Name = "rdOpt1";
            this.rdOpt1.Size = new System.Drawing.Size(200, 20);
            this.rdOpt1.TabIndex = 1;
            this.rdOpt1.TabStop = true;
            this.rdOpt1.Text = "Option1";
            this.rdOpt1.UseVisualStyleBackColor = true;
            this.rdOpt1.CheckedChanged += new System.EventHandler(this.rdOpt1_CheckedChanged);
            // 
            // Form6_QsSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Controls.Add(this.grpTitle);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form6_QsSel";
            this.Text = "Form6_QsSel";
            this.Load += new System.EventHandler(this.Form6_QsSel_Load);
            this.VisibleChanged += new System.EventHandler(this.Form6_QsSel_VisibleChanged);
            this.grpTitle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpTitle;
        private System.Windows.Forms.RadioButton rdOpt1;
        private System.Windows.Forms.RadioButton rdOpt2;
    }
}
