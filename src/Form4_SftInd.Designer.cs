namespace TorsaRo
{
    partial class Form4_SftInd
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
            this.components = new System.ComponentModel.Container();
            this.grpTitle = new System.Windows.Forms.GroupBox();
            this.lblLsb = new System.Windows.Forms.Label();
            this.txtData = new System.Windows.Forms.TextBox();
            this.menuPopup_SingleSet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_SclInput = new System.Windows.Forms.ToolStripMenuItem();
            this.copy = new System.Windows.Forms.ToolStripMenuItem();
            this.paste = new System.Windows.Forms.ToolStripMenuItem();
            this.grpTitle.SuspendLayout();
            this.menuPopup_SingleSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpTitle
            // 
            this.grpTitle.Controls.Add(this.lblLsb);
            this.grpTitle.Controls.Add(this.txtData);
            this.grpTitle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpTitle.Location = new System.Drawing.Point(40, 70);
            this.grpTitle.Name = "grpTitle";
            this.grpTitle.Size = new System.Drawing.Size(220, 85);
            this.grpTitle.TabIndex = 1;
            this.grpTitle.TabStop = false;
            this.grpTitle.Text = "SUPIND NE";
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
            // txtData
            // 
            this.txtData.ContextMenuStrip = this.menuPopup_SingleSet;
            this.txtData.Location = new System.Drawing.Point(38, 36);
            this.txtData.Name = "txtData";
            this.txtData.Size = new System.Drawing.Size(96, 26);
            this.txtData.TabIndex = 1;
            this.txtData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtData_KeyPress);
            this.txtData.Leave += new System.EventHandler(this.txtData_Leave);
            // 
            // menuPopup_SingleSet
            // 
            this.menuPopup_SingleSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_SclInput,
            this.copy,
            this.paste});
            this.menuPopup_SingleSet.Name = "contextMenuStrip1";
            this.menuPopup_SingleSet.ShowImageMargin = false;
            this.menuPopup_SingleSet.Size = new System.Drawing.Size(126, 70);
            this.menuPopup_SingleSet.Text = "menuPopup_AreaSet";
            // 
            // menuItem_SclInput
            // 
            this.menuItem_SclInput.Name = "menuItem_SclInput";
            this.menuItem_SclInput.Size = new System.Drawing.Size(125, 22);
            this.menuItem_SclInput.Text = "itemScollInput";
            this.menuItem_SclInput.Click += new System.EventHandler(this.menuPopup_SclInput_Click);
            // 
            // copy
            // 
            this.copy.Name = "copy";
            this.copy.Size = new System.Drawing.Size(125, 22);
            this.copy.Text = "copy";
            this.copy.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste
            // 
            this.paste.Name = "paste";
            this.paste.Size = new System.Drawing.Size(125, 22);
            this.paste.Text = "paste";
            this.paste.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // Form4_SftInd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Controls.Add(this.grpTitle);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form4_SftInd";
            this.Text = "Form4_SftInd";
            this.Load += new System.EventHandler(this.Form4_SftInd_Load);
            this.VisibleChanged += new System.EventHandler(this.Form4_SftInd_VisibleChanged);
            this.grpTitle.ResumeLayout(false);
            this.grpTitle.PerformLayout();
            this.menuPopup_SingleSet.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpTitle;
        private System.Windows.Forms.Label lblLsb;
        private System.Windows.Forms.TextBox txtData;
        private System.Windows.Forms.ContextMenuStrip menuPopup_SingleSet;
        private System.Windows.Forms.ToolStripMenuItem menuItem_SclInput;
        private System.Windows.Forms.ToolStripMenuItem copy;
        private System.Windows.Forms.ToolStripMenuItem paste;
    }
}
