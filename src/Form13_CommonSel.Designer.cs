namespace TorsaRo
{
    partial class Form13_CommonSel
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true。マネージド リソースを破棄しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.rdOpt2 = new System.Windows.Forms.RadioButton();
            this.rdOpt1 = new System.Windows.Forms.RadioButton();
            this.rdOpt3 = new System.Windows.Forms.RadioButton();
            this.rdOpt4 = new System.Windows.Forms.RadioButton();
            this.rdOpt5 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdOpt2
            // 
            this.rdOpt2.AutoSize = true;
            this.rdOpt2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdOpt2.Location = new System.Drawing.Point(60, 90);
            this.rdOpt2.Name = "rdOpt2";
            this.rdOpt2.Size = new System.Drawing.Size(90, 23);
            this.rdOpt2.TabIndex = 0;
            this.rdOpt2.Text = "Option2";
            this.rdOpt2.UseVisualStyleBackColor = true;
            this.rdOpt2.CheckedChanged += new System.EventHandler(this.rdOpt2_CheckedChanged);
            // 
            // rdOpt1
            // 
            this.rdOpt1.AutoSize = true;
            this.rdOpt1.Checked = true;
            this.rdOpt1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdOpt1.Location = new System.Drawing.Point(60, 60);
            this.rdOpt1.Name = "rdOpt1";
            this.rdOpt1.Size = new System.Drawing.Size(90, 23);
            this.rdOpt1.TabIndex = 0;
            this.rdOpt1.TabStop = true;
            this.rdOpt1.Text = "Option1";
            this.rdOpt1.UseVisualStyleBackColor = true;
            this.rdOpt1.CheckedChanged += new System.EventHandler(this.rdOpt1_CheckedChanged);
            // 
            // rdOpt3
            // 
            this.rdOpt3.AutoSize = true;
            this.rdOpt3.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdOpt3.Location = new System.Drawing.Point(60, 120);
            this.rdOpt3.Name = "rdOpt3";
            this.rdOpt3.Size = new System.Drawing.Size(90, 23);
            this.rdOpt3.TabIndex = 0;
            this.rdOpt3.Text = "Option3";
            this.rdOpt3.UseVisualStyleBackColor = true;
            this.rdOpt3.CheckedChanged += new System.EventHandler(this.rdOpt3_CheckedChanged);
            // 
            // rdOpt4
            // 
            this.rdOpt4.AutoSize = true;
            this.rdOpt4.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdOpt4.Location = new System.Drawing.Point(60, 150);
            this.rdOpt4.Name = "rdOpt4";
            this.rdOpt4.Size = new System.Drawing.Size(90, 23);
            this.rdOpt4.TabIndex = 0;
            this.rdOpt4.Text = "Option4";
            this.rdOpt4.UseVisualStyleBackColor = true;
            this.rdOpt4.CheckedChanged += new System.EventHandler(this.rdOpt4_CheckedChanged);
            // 
            // rdOpt5
            // 
            this.rdOpt5.AutoSize = true;
            this.rdOpt5.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdOpt5.Location = new System.Drawing.Point(60, 180);
            this.rdOpt5.Name = "rdOpt5";
            this.rdOpt5.Size = new System.Drawing.Size(90, 23);
            this.rdOpt5.TabIndex = 0;
            this.rdOpt5.Text = "Option5";
            this.rdOpt5.UseVisualStyleBackColor = true;
            this.rdOpt5.CheckedChanged += new System.EventHandler(this.rdOpt5_CheckedChanged);
            // 
            // Form13_CommonSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(380, 300);
            this.Controls.Add(this.rdOpt1);
            this.Controls.Add(this.rdOpt2);
            this.Controls.Add(this.rdOpt3);
            this.Controls.Add(this.rdOpt4);
            this.Controls.Add(this.rdOpt5);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form13_CommonSel";
            this.Text = "Form13_CommonSel";
            this.Load += new System.EventHandler(this.Form13_CommonSel_Load);
            this.VisibleChanged += new System.EventHandler(this.Form13_CommonSel_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rdOpt1;
        private System.Windows.Forms.RadioButton rdOpt2;
        private System.Windows.Forms.RadioButton rdOpt3;
        private System.Windows.Forms.RadioButton rdOpt4;
        private System.Windows.Forms.RadioButton rdOpt5;
    }
}
