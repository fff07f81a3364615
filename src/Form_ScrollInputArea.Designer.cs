namespace TorsaRo
{
    partial class Form_ScrollInputArea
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
            this.pnlBack = new System.Windows.Forms.Panel();
            this.lbl_offset = new System.Windows.Forms.Label();
            this.lblArea = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEnter = new System.Windows.Forms.Button();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.tbValue = new System.Windows.Forms.TrackBar();
            this.pnlBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbValue)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBack.Controls.Add(this.lblArea);
            this.pnlBack.Controls.Add(this.btnCancel);
            this.pnlBack.Controls.Add(this.btnEnter);
            this.pnlBack.Controls.Add(this.txtValue);
            this.pnlBack.Controls.Add(this.tbValue);
            this.pnlBack.Controls.Add(this.lbl_offset);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(90, 335);
            this.pnlBack.TabIndex = 1;
            this.pnlBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScrollInputArea_MouseDown);
            // 
            // lbl_offset
            // 
            this.lbl_offset.AutoSize = true;
            this.lbl_offset.BackColor = System.Drawing.Color.Transparent;
            this.lbl_offset.Location = new System.Drawing.Point(1, 248);
            this.lbl_offset.Name = "lbl_offset";
            this.lbl_offset.Size = new System.Drawing.Size(17, 12);
            this.lbl_offset.TabIndex = 8;
            this.lbl_offset.Text = "±";
            // 
            // lblArea
            // 
            this.lblArea.BackColor = System.Drawing.Color.MistyRose;
            this.lblArea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblArea.Location = new System.Drawing.Point(6, 3);
            this.lblArea.Name = "lblArea";
            this.lblArea.Size = new System.Drawing.Size(76, 51);
            this.lblArea.TabIndex = 7;
            this.lblArea.Text = "Ne3:Th2\r\n|\r\nNe8:Th6";
            this.lblArea.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScrollInputArea_MouseDown);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(3, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel Key";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(3, 270);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(83, 25);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "Enter Key";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // txtValue
            // 
            this.txtValue.ContextMenu = new System.Windows.Forms.ContextMenu();
            this.txtValue.BackColor = System.Drawing.Color.LemonChiffon;
            this.txtValue.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtValue.Location = new System.Drawing.Point(15, 245);
            this.txtValue.MaxLength = 7;
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(60, 19);
            this.txtValue.TabIndex = 4;
            this.txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtValue.Enter += new System.EventHandler(this.txtValue_Enter);
            this.txtValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValue_KeyPress);
            this.txtValue.Leave += new System.EventHandler(this.txtValue_Leave);
            // 
            // tbValue
            // 
            this.tbValue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbValue.Location = new System.Drawing.Point(22, 55);
            this.tbValue.Name = "tbValue";
            this.tbValue.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbValue.Size = new System.Drawing.Size(45, 187);
            this.tbValue.TabIndex = 1;
            this.tbValue.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.tbValue.ValueChanged += new System.EventHandler(this.tbValue_ValueChanged);
            // 
            // Form_ScrollInputArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(90, 335);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(90, 335);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(90, 335);
            this.Name = "Form_ScrollInputArea";
            this.Text = "Form_ScrollInputArea";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_ScrollInputArea_FormClosed);
            this.Load += new System.EventHandler(this.Form_ScrollInputArea_Load);
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbValue)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.Label lblArea;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnEnter;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.TrackBar tbValue;
        private System.Windows.Forms.Label lbl_offset;
    }
}
