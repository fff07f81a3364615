namespace TorsaRo
{
    partial class Form_3Dgrh
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_3Dgrh));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlGphBack = new System.Windows.Forms.Panel();
            this.lbl3Dgrh = new System.Windows.Forms.Label();
            this.grh3D = new C1.Win.C1Chart3D.C1Chart3D();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlGphBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grh3D)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(786, 546);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlGphBack);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(786, 546);
            this.panel2.TabIndex = 5;
            // 
            // pnlGphBack
            // 
            this.pnlGphBack.BackColor = System.Drawing.Color.White;
            this.pnlGphBack.Controls.Add(this.lbl3Dgrh);
            this.pnlGphBack.Controls.Add(this.grh3D);
            this.pnlGphBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGphBack.Location = new System.Drawing.Point(0, 0);
            this.pnlGphBack.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlGphBack.Name = "pnlGphBack";
            this.pnlGphBack.Size = new System.Drawing.Size(786, 546);
            this.pnlGphBack.TabIndex = 0;
            // 
            // lbl3Dgrh
            // 
            this.lbl3Dgrh.AutoSize = true;
            this.lbl3Dgrh.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl3Dgrh.Location = new System.Drawing.Point(10, 10);
            this.lbl3Dgrh.Name = "lbl3Dgrh";
            this.lbl3Dgrh.Size = new System.Drawing.Size(57, 20);
            this.lbl3Dgrh.TabIndex = 8;
            this.lbl3Dgrh.Text = "TITLE";
            // 
            // grh3D
            // 
            this.grh3D.BackColor = System.Drawing.Color.White;
            this.grh3D.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.grh3D.Location = new System.Drawing.Point(109, 78);
            this.grh3D.Margin = new System.Windows.Forms.Padding(0);
            this.grh3D.Name = "grh3D";
            this.grh3D.PropBag = resources.GetString("grh3D.PropBag");
            this.grh3D.Size = new System.Drawing.Size(576, 366);
            this.grh3D.TabIndex = 6;
            this.grh3D.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grh3D_KeyDown);
            this.grh3D.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grh3D_KeyUp);
            this.grh3D.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grh3D_MouseDown);
            this.grh3D.MouseMove += new System.Windows.Forms.MouseEventHandler(this.grh3D_MouseMove);
            this.grh3D.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grh3D_MouseUp);
            // 
            // Form_3Dgrh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(786, 546);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "Form_3Dgrh";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "3Dグラフ";
            this.Load += new System.EventHandler(this.Form_3Dgrh_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlGphBack.ResumeLayout(false);
            this.pnlGphBack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grh3D)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlGphBack;
        private C1.Win.C1Chart3D.C1Chart3D grh3D;
        private System.Windows.Forms.Label lbl3Dgrh;
    }
}
