namespace TorsaRo
{
    partial class Form12_CommonItem
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblItem2Unit = new System.Windows.Forms.Label();
            this.lblItem1Unit = new System.Windows.Forms.Label();
            this.txtItem2 = new System.Windows.Forms.TextBox();
            this.txtItem1 = new System.Windows.Forms.TextBox();
            this.lblItem2 = new System.Windows.Forms.Label();
            this.lblItem1 = new System.Windows.Forms.Label();
            this.lblItem3 = new System.Windows.Forms.Label();
            this.lblItem3Unit = new System.Windows.Forms.Label();
            this.txtItem3 = new System.Windows.Forms.TextBox();
            this.lblItem5 = new System.Windows.Forms.Label();
            this.txtItem4 = new System.Windows.Forms.TextBox();
            this.lblItem4 = new System.Windows.Forms.Label();
            this.txtItem5 = new System.Windows.Forms.TextBox();
            this.lblItem4Unit = new System.Windows.Forms.Label();
            this.txtItem6 = new System.Windows.Forms.TextBox();
            this.lblItem5Unit = new System.Windows.Forms.Label();
            this.lblItem6Unit = new System.Windows.Forms.Label();
            this.lblItem6 = new System.Windows.Forms.Label();
            this.lblItem9 = new System.Windows.Forms.Label();
            this.txtItem8 = new System.Windows.Forms.TextBox();
            this.lblItem8 = new System.Windows.Forms.Label();
            this.txtItem9 = new System.Windows.Forms.TextBox();
            this.lblItem8Unit = new System.Windows.Forms.Label();
            this.txtItem7 = new System.Windows.Forms.TextBox();
            this.txtItem10 = new System.Windows.Forms.TextBox();
            this.lblItem9Unit = new System.Windows.Forms.Label();
            this.lblItem7Unit = new System.Windows.Forms.Label();
            this.lblItem10Unit = new System.Windows.Forms.Label();
            this.lblItem7 = new System.Windows.Forms.Label();
            this.lblItem10 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblItem2Unit
            // 
            this.lblItem2Unit.AutoSize = true;
            this.lblItem2Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem2Unit.Location = new System.Drawing.Point(396, 57);
            this.lblItem2Unit.Name = "lblItem2Unit";
            this.lblItem2Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem2Unit.TabIndex = 2;
            this.lblItem2Unit.Text = "(Item2Unit)";
            // 
            // lblItem1Unit
            // 
            this.lblItem1Unit.AutoSize = true;
            this.lblItem1Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem1Unit.Location = new System.Drawing.Point(396, 25);
            this.lblItem1Unit.Name = "lblItem1Unit";
            this.lblItem1Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem1Unit.TabIndex = 2;
            this.lblItem1Unit.Text = "(Item1Unit)";
            // 
            // txtItem2
            // 
            this.txtItem2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem2.Location = new System.Drawing.Point(315, 54);
            this.txtItem2.Name = "txtItem2";
            this.txtItem2.Size = new System.Drawing.Size(75, 26);
            this.txtItem2.TabIndex = 2;
            this.txtItem2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem2.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // txtItem1
            // 
            this.txtItem1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem1.Location = new System.Drawing.Point(315, 22);
            this.txtItem1.Name = "txtItem1";
            this.txtItem1.Size = new System.Drawing.Size(75, 26);
            this.txtItem1.TabIndex = 1;
            this.txtItem1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem1.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // lblItem2
            // 
            this.lblItem2.AutoSize = true;
            this.lblItem2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem2.Location = new System.Drawing.Point(20, 57);
            this.lblItem2.Name = "lblItem2";
            this.lblItem2.Size = new System.Drawing.Size(55, 19);
            this.lblItem2.TabIndex = 0;
            this.lblItem2.Text = "Item2";
            // 
            // lblItem1
            // 
            this.lblItem1.AutoSize = true;
            this.lblItem1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem1.Location = new System.Drawing.Point(20, 25);
            this.lblItem1.Name = "lblItem1";
            this.lblItem1.Size = new System.Drawing.Size(55, 19);
            this.lblItem1.TabIndex = 0;
            this.lblItem1.Text = "Item1";
            // 
            // lblItem3
            // 
            this.lblItem3.AutoSize = true;
            this.lblItem3.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem3.Location = new System.Drawing.Point(20, 89);
            this.lblItem3.Name = "lblItem3";
            this.lblItem3.Size = new System.Drawing.Size(55, 19);
            this.lblItem3.TabIndex = 0;
            this.lblItem3.Text = "Item3";
            // 
            // lblItem3Unit
            // 
            this.lblItem3Unit.AutoSize = true;
            this.lblItem3Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem3Unit.Location = new System.Drawing.Point(396, 89);
            this.lblItem3Unit.Name = "lblItem3Unit";
            this.lblItem3Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem3Unit.TabIndex = 2;
            this.lblItem3Unit.Text = "(Item3Unit)";
            // 
            // txtItem3
            // 
            this.txtItem3.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem3.Location = new System.Drawing.Point(315, 86);
            this.txtItem3.Name = "txtItem3";
            this.txtItem3.Size = new System.Drawing.Size(75, 26);
            this.txtItem3.TabIndex = 3;
            this.txtItem3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem3.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // lblItem5
            // 
            this.lblItem5.AutoSize = true;
            this.lblItem5.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem5.Location = new System.Drawing.Point(20, 153);
            this.lblItem5.Name = "lblItem5";
            this.lblItem5.Size = new System.Drawing.Size(55, 19);
            this.lblItem5.TabIndex = 0;
            this.lblItem5.Text = "Item5";
            // 
            // txtItem4
            // 
            this.txtItem4.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem4.Location = new System.Drawing.Point(315, 118);
            this.txtItem4.Name = "txtItem4";
            this.txtItem4.Size = new System.Drawing.Size(75, 26);
            this.txtItem4.TabIndex = 4;
            this.txtItem4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem4.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // lblItem4
            // 
            this.lblItem4.AutoSize = true;
            this.lblItem4.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem4.Location = new System.Drawing.Point(20, 121);
            this.lblItem4.Name = "lblItem4";
            this.lblItem4.Size = new System.Drawing.Size(55, 19);
            this.lblItem4.TabIndex = 0;
            this.lblItem4.Text = "Item4";
            // 
            // txtItem5
            // 
            this.txtItem5.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem5.Location = new System.Drawing.Point(315, 150);
            this.txtItem5.Name = "txtItem5";
            this.txtItem5.Size = new System.Drawing.Size(75, 26);
            this.txtItem5.TabIndex = 5;
            this.txtItem5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem5.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // lblItem4Unit
            // 
            this.lblItem4Unit.AutoSize = true;
            this.lblItem4Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem4Unit.Location = new System.Drawing.Point(396, 121);
            this.lblItem4Unit.Name = "lblItem4Unit";
            this.lblItem4Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem4Unit.TabIndex = 2;
            this.lblItem4Unit.Text = "(Item4Unit)";
            // 
            // txtItem6
            // 
            this.txtItem6.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem6.Location = new System.Drawing.Point(315, 182);
            this.txtItem6.Name = "txtItem6";
            this.txtItem6.Size = new System.Drawing.Size(75, 26);
            this.txtItem6.TabIndex = 6;
            this.txtItem6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem6.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // lblItem5Unit
            // 
            this.lblItem5Unit.AutoSize = true;
            this.lblItem5Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem5Unit.Location = new System.Drawing.Point(396, 153);
            this.lblItem5Unit.Name = "lblItem5Unit";
            this.lblItem5Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem5Unit.TabIndex = 2;
            this.lblItem5Unit.Text = "(Item5Unit)";
            // 
            // lblItem6Unit
            // 
            this.lblItem6Unit.AutoSize = true;
            this.lblItem6Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem6Unit.Location = new System.Drawing.Point(396, 185);
            this.lblItem6Unit.Name = "lblItem6Unit";
            this.lblItem6Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem6Unit.TabIndex = 2;
            this.lblItem6Unit.Text = "(Item6Unit)";
            // 
            // lblItem6
            // 
            this.lblItem6.AutoSize = true;
            this.lblItem6.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem6.Location = new System.Drawing.Point(20, 185);
            this.lblItem6.Name = "lblItem6";
            this.lblItem6.Size = new System.Drawing.Size(55, 19);
            this.lblItem6.TabIndex = 0;
            this.lblItem6.Text = "Item6";
            // 
            // lblItem9
            // 
            this.lblItem9.AutoSize = true;
            this.lblItem9.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem9.Location = new System.Drawing.Point(20, 281);
            this.lblItem9.Name = "lblItem9";
            this.lblItem9.Size = new System.Drawing.Size(55, 19);
            this.lblItem9.TabIndex = 0;
            this.lblItem9.Text = "Item9";
            // 
            // txtItem8
            // 
            this.txtItem8.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem8.Location = new System.Drawing.Point(315, 246);
            this.txtItem8.Name = "txtItem8";
            this.txtItem8.Size = new System.Drawing.Size(75, 26);
            this.txtItem8.TabIndex = 8;
            this.txtItem8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem8.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // lblItem8
            // 
            this.lblItem8.AutoSize = true;
            this.lblItem8.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem8.Location = new System.Drawing.Point(20, 249);
            this.lblItem8.Name = "lblItem8";
            this.lblItem8.Size = new System.Drawing.Size(55, 19);
            this.lblItem8.TabIndex = 0;
            this.lblItem8.Text = "Item8";
            // 
            // txtItem9
            // 
            this.txtItem9.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem9.Location = new System.Drawing.Point(315, 278);
            this.txtItem9.Name = "txtItem9";
            this.txtItem9.Size = new System.Drawing.Size(75, 26);
            this.txtItem9.TabIndex = 9;
            this.txtItem9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem9.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // lblItem8Unit
            // 
            this.lblItem8Unit.AutoSize = true;
            this.lblItem8Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem8Unit.Location = new System.Drawing.Point(396, 249);
            this.lblItem8Unit.Name = "lblItem8Unit";
            this.lblItem8Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem8Unit.TabIndex = 2;
            this.lblItem8Unit.Text = "(Item8Unit)";
            // 
            // txtItem7
            // 
            this.txtItem7.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem7.Location = new System.Drawing.Point(315, 214);
            this.txtItem7.Name = "txtItem7";
            this.txtItem7.Size = new System.Drawing.Size(75, 26);
            this.txtItem7.TabIndex = 7;
            this.txtItem7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem7.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // txtItem10
            // 
            this.txtItem10.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtItem10.Location = new System.Drawing.Point(315, 310);
            this.txtItem10.Name = "txtItem10";
            this.txtItem10.Size = new System.Drawing.Size(75, 26);
            this.txtItem10.TabIndex = 10;
            this.txtItem10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtItem10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtItem_KeyPress);
            this.txtItem10.Leave += new System.EventHandler(this.txtItem_Leave);
            // 
            // lblItem9Unit
            // 
            this.lblItem9Unit.AutoSize = true;
            this.lblItem9Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem9Unit.Location = new System.Drawing.Point(396, 281);
            this.lblItem9Unit.Name = "lblItem9Unit";
            this.lblItem9Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem9Unit.TabIndex = 2;
            this.lblItem9Unit.Text = "(Item9Unit)";
            // 
            // lblItem7Unit
            // 
            this.lblItem7Unit.AutoSize = true;
            this.lblItem7Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem7Unit.Location = new System.Drawing.Point(396, 217);
            this.lblItem7Unit.Name = "lblItem7Unit";
            this.lblItem7Unit.Size = new System.Drawing.Size(100, 19);
            this.lblItem7Unit.TabIndex = 2;
            this.lblItem7Unit.Text = "(Item7Unit)";
            // 
            // lblItem10Unit
            // 
            this.lblItem10Unit.AutoSize = true;
            this.lblItem10Unit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem10Unit.Location = new System.Drawing.Point(396, 313);
            this.lblItem10Unit.Name = "lblItem10Unit";
            this.lblItem10Unit.Size = new System.Drawing.Size(110, 19);
            this.lblItem10Unit.TabIndex = 2;
            this.lblItem10Unit.Text = "(Item10Unit)";
            // 
            // lblItem7
            // 
            this.lblItem7.AutoSize = true;
            this.lblItem7.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem7.Location = new System.Drawing.Point(20, 217);
            this.lblItem7.Name = "lblItem7";
            this.lblItem7.Size = new System.Drawing.Size(55, 19);
            this.lblItem7.TabIndex = 0;
            this.lblItem7.Text = "Item7";
            // 
            // lblItem10
            // 
            this.lblItem10.AutoSize = true;
            this.lblItem10.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem10.Location = new System.Drawing.Point(20, 313);
            this.lblItem10.Name = "lblItem10";
            this.lblItem10.Size = new System.Drawing.Size(65, 19);
            this.lblItem10.TabIndex = 0;
            this.lblItem10.Text = "Item10";
            // 
            // Form12_CommonItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(500, 339);
            this.Controls.Add(this.lblItem10);
            this.Controls.Add(this.lblItem6);
            this.Controls.Add(this.lblItem7);
            this.Controls.Add(this.lblItem10Unit);
            this.Controls.Add(this.lblItem3);
            this.Controls.Add(this.lblItem7Unit);
            this.Controls.Add(this.lblItem6Unit);
            this.Controls.Add(this.lblItem9Unit);
            this.Controls.Add(this.lblItem3Unit);
            this.Controls.Add(this.lblItem5Unit);
            this.Controls.Add(this.txtItem10);
            this.Controls.Add(this.lblItem2Unit);
            this.Controls.Add(this.txtItem7);
            this.Controls.Add(this.txtItem6);
            this.Controls.Add(this.lblItem8Unit);
            this.Controls.Add(this.txtItem3);
            this.Controls.Add(this.lblItem4Unit);
            this.Controls.Add(this.txtItem9);
            this.Controls.Add(this.lblItem1Unit);
            this.Controls.Add(this.txtItem5);
            this.Controls.Add(this.lblItem8);
            this.Controls.Add(this.txtItem2);
            this.Controls.Add(this.txtItem8);
            this.Controls.Add(this.lblItem4);
            this.Controls.Add(this.txtItem4);
            this.Controls.Add(this.lblItem9);
            this.Controls.Add(this.lblItem1);
            this.Controls.Add(this.lblItem5);
            this.Controls.Add(this.txtItem1);
            this.Controls.Add(this.lblItem2);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form12_CommonItem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form12_CommonItem";
            this.Load += new System.EventHandler(this.Form12_CommonItem_Load);
            this.VisibleChanged += new System.EventHandler(this.Form12_CommonItem_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtItem1;
        private System.Windows.Forms.Label lblItem1;
        private System.Windows.Forms.Label lblItem2Unit;
        private System.Windows.Forms.Label lblItem1Unit;
        private System.Windows.Forms.TextBox txtItem2;
        private System.Windows.Forms.Label lblItem2;
        private System.Windows.Forms.Label lblItem3;
        private System.Windows.Forms.Label lblItem3Unit;
        private System.Windows.Forms.TextBox txtItem3;
        private System.Windows.Forms.Label lblItem5;
        private System.Windows.Forms.TextBox txtItem4;
        private System.Windows.Forms.Label lblItem4;
        private System.Windows.Forms.TextBox txtItem5;
        private System.Windows.Forms.Label lblItem4Unit;
        private System.Windows.Forms.TextBox txtItem6;
        private System.Windows.Forms.Label lblItem5Unit;
        private System.Windows.Forms.Label lblItem6Unit;
        private System.Windows.Forms.Label lblItem6;
        private System.Windows.Forms.Label lblItem9;
        private System.Windows.Forms.TextBox txtItem8;
        private System.Windows.Forms.Label lblItem8;
        private System.Windows.Forms.TextBox txtItem9;
        private System.Windows.Forms.Label lblItem8Unit;
        private System.Windows.Forms.TextBox txtItem7;
        private System.Windows.Forms.TextBox txtItem10;
        private System.Windows.Forms.Label lblItem9Unit;
        private System.Windows.Forms.Label lblItem7Unit;
        private System.Windows.Forms.Label lblItem10Unit;
        private System.Windows.Forms.Label lblItem7;
        private System.Windows.Forms.Label lblItem10;
    }
}
