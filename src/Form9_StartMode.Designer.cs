namespace TorsaRo
{
    partial class Form9_StartMode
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
            this.components = new System.ComponentModel.Container();
            this.grpNe = new System.Windows.Forms.GroupBox();
            this.lblNeUpLsb = new System.Windows.Forms.Label();
            this.lblNeLoLsb = new System.Windows.Forms.Label();
            this.txtNeUp = new System.Windows.Forms.TextBox();
            this.txtNeLo = new System.Windows.Forms.TextBox();
            this.lblNeUp = new System.Windows.Forms.Label();
            this.lblNeLo = new System.Windows.Forms.Label();
            this.grpTime = new System.Windows.Forms.GroupBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblTimeLsb = new System.Windows.Forms.Label();
            this.txtTime = new System.Windows.Forms.TextBox();
            this.grpGear = new System.Windows.Forms.GroupBox();
            this.cbGearLo = new System.Windows.Forms.ComboBox();
            this.cbGearUp = new System.Windows.Forms.ComboBox();
            this.lblGearLoLsb = new System.Windows.Forms.Label();
            this.lblGearUp = new System.Windows.Forms.Label();
            this.lblGearUpLsb = new System.Windows.Forms.Label();
            this.lblGearLo = new System.Windows.Forms.Label();
            this.menuPopup_NeLo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuPopup_SclInput_NeLo = new System.Windows.Forms.ToolStripMenuItem();
            this.copy_NeLo = new System.Windows.Forms.ToolStripMenuItem();
            this.paste_NeLo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPopup_NeUp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuPopup_SclInput_NeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.copy_NeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.paste_NeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPopup_Time = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuPopup_SclInput_Time = new System.Windows.Forms.ToolStripMenuItem();
            this.copy_Time = new System.Windows.Forms.ToolStripMenuItem();
            this.paste_Time = new System.Windows.Forms.ToolStripMenuItem();
            this.grpNe.SuspendLayout();
            this.grpTime.SuspendLayout();
            this.grpGear.SuspendLayout();
            this.menuPopup_NeLo.SuspendLayout();
            this.menuPopup_NeUp.SuspendLayout();
            this.menuPopup_Time.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpNe
            // 
            this.grpNe.Controls.Add(this.lblNeUpLsb);
            this.grpNe.Controls.Add(this.lblNeLoLsb);
            this.grpNe.Controls.Add(this.txtNeUp);
            this.grpNe.Controls.Add(this.txtNeLo);
            this.grpNe.Controls.Add(this.lblNeUp);
            this.grpNe.Controls.Add(this.lblNeLo);
            this.grpNe.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpNe.Location = new System.Drawing.Point(1, 2);
            this.grpNe.Name = "grpNe";
            this.grpNe.Size = new System.Drawing.Size(498, 100);
            this.grpNe.TabIndex = 0;
            this.grpNe.TabStop = false;
            this.grpNe.Text = "NE";
            // 
            // lblNeUpLsb
            // 
            this.lblNeUpLsb.AutoSize = true;
            this.lblNeUpLsb.Location = new System.Drawing.Point(406, 60);
            this.lblNeUpLsb.Name = "lblNeUpLsb";
            this.lblNeUpLsb.Size = new System.Drawing.Size(66, 19);
            this.lblNeUpLsb.TabIndex = 2;
            this.lblNeUpLsb.Text = "(r/min)";
            // 
            // lblNeLoLsb
            // 
            this.lblNeLoLsb.AutoSize = true;
            this.lblNeLoLsb.Location = new System.Drawing.Point(406, 28);
            this.lblNeLoLsb.Name = "lblNeLoLsb";
            this.lblNeLoLsb.Size = new System.Drawing.Size(66, 19);
            this.lblNeLoLsb.TabIndex = 2;
            this.lblNeLoLsb.Text = "(r/min)";
            // 
            // txtNeUp
            // 
            this.txtNeUp.ContextMenuStrip = this.menuPopup_NeUp;
            this.txtNeUp.Location = new System.Drawing.Point(310, 57);
            this.txtNeUp.Name = "txtNeUp";
            this.txtNeUp.Size = new System.Drawing.Size(90, 26);
            this.txtNeUp.TabIndex = 2;
            this.txtNeUp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNeUp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNeUp_KeyPress);
            this.txtNeUp.Leave += new System.EventHandler(this.txtNeUp_Leave);
            // 
            // txtNeLo
            // 
            this.txtNeLo.ContextMenuStrip = this.menuPopup_NeLo;
            this.txtNeLo.Location = new System.Drawing.Point(310, 25);
            this.txtNeLo.Name = "txtNeLo";
            this.txtNeLo.Size = new System.Drawing.Size(90, 26);
            this.txtNeLo.TabIndex = 1;
            this.txtNeLo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNeLo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNeLo_KeyPress);
            this.txtNeLo.Leave += new System.EventHandler(this.txtNeLo_Leave);
            // 
            // lblNeUp
            // 
            this.lblNeUp.AutoSize = true;
            this.lblNeUp.Location = new System.Drawing.Point(20, 60);
            this.lblNeUp.Name = "lblNeUp";
            this.lblNeUp.Size = new System.Drawing.Size(197, 19);
            this.lblNeUp.TabIndex = 0;
            this.lblNeUp.Text = "Start Mode Upper Limit";
            // 
            // lblNeLo
            // 
            this.lblNeLo.AutoSize = true;
            this.lblNeLo.Location = new System.Drawing.Point(20, 28);
            this.lblNeLo.Name = "lblNeLo";
            this.lblNeLo.Size = new System.Drawing.Size(199, 19);
            this.lblNeLo.TabIndex = 0;
            this.lblNeLo.Text = "Start Mode Lower Limit";
            // 
            // grpTime
            // 
            this.grpTime.Controls.Add(this.lblTime);
            this.grpTime.Controls.Add(this.lblTimeLsb);
            this.grpTime.Controls.Add(this.txtTime);
            this.grpTime.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpTime.Location = new System.Drawing.Point(1, 120);
            this.grpTime.Name = "grpTime";
            this.grpTime.Size = new System.Drawing.Size(498, 60);
            this.grpTime.TabIndex = 1;
            this.grpTime.TabStop = false;
            this.grpTime.Text = "Time";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(20, 27);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(224, 19);
            this.lblTime.TabIndex = 0;
            this.lblTime.Text = "Start Mode Continue Time";
            // 
            // lblTimeLsb
            // 
            this.lblTimeLsb.AutoSize = true;
            this.lblTimeLsb.Location = new System.Drawing.Point(406, 27);
            this.lblTimeLsb.Name = "lblTimeLsb";
            this.lblTimeLsb.Size = new System.Drawing.Size(50, 19);
            this.lblTimeLsb.TabIndex = 2;
            this.lblTimeLsb.Text = "(sec)";
            // 
            // txtTime
            // 
            this.txtTime.ContextMenuStrip = this.menuPopup_Time;
            this.txtTime.Location = new System.Drawing.Point(310, 24);
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new System.Drawing.Size(90, 26);
            this.txtTime.TabIndex = 3;
            this.txtTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTime_KeyPress);
            this.txtTime.Leave += new System.EventHandler(this.txtTime_Leave);
            // 
            // grpGear
            // 
            this.grpGear.Controls.Add(this.cbGearLo);
            this.grpGear.Controls.Add(this.cbGearUp);
            this.grpGear.Controls.Add(this.lblGearLoLsb);
            this.grpGear.Controls.Add(this.lblGearUp);
            this.grpGear.Controls.Add(this.lblGearUpLsb);
            this.grpGear.Controls.Add(this.lblGearLo);
            this.grpGear.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpGear.Location = new System.Drawing.Point(1, 198);
            this.grpGear.Name = "grpGear";
            this.grpGear.Size = new System.Drawing.Size(498, 100);
            this.grpGear.TabIndex = 2;
            this.grpGear.TabStop = false;
            this.grpGear.Text = "Gear";
            // 
            // cbGearLo
            // 
            this.cbGearLo.DropDownHeight = 70;
            this.cbGearLo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGearLo.FormattingEnabled = true;
            this.cbGearLo.IntegralHeight = false;
            this.cbGearLo.Location = new System.Drawing.Point(325, 56);
            this.cbGearLo.Name = "cbGearLo";
            this.cbGearLo.Size = new System.Drawing.Size(74, 27);
            this.cbGearLo.TabIndex = 5;
            this.cbGearLo.SelectedIndexChanged += new System.EventHandler(this.cbGearLo_SelectedIndexChanged);
            // 
            // cbGearUp
            // 
            this.cbGearUp.DropDownHeight = 102;
            this.cbGearUp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGearUp.FormattingEnabled = true;
            this.cbGearUp.IntegralHeight = false;
            this.cbGearUp.Location = new System.Drawing.Point(325, 24);
            this.cbGearUp.Name = "cbGearUp";
            this.cbGearUp.Size = new System.Drawing.Size(74, 27);
            this.cbGearUp.TabIndex = 4;
            this.cbGearUp.SelectedIndexChanged += new System.EventHandler(this.cbGearUp_SelectedIndexChanged);
            // 
            // lblGearLoLsb
            // 
            this.lblGearLoLsb.AutoSize = true;
            this.lblGearLoLsb.Location = new System.Drawing.Point(406, 60);
            this.lblGearLoLsb.Name = "lblGearLoLsb";
            this.lblGearLoLsb.Size = new System.Drawing.Size(87, 19);
            this.lblGearLoLsb.TabIndex = 2;
            this.lblGearLoLsb.Text = "(Position)";
            // 
            // lblGearUp
            // 
            this.lblGearUp.AutoSize = true;
            this.lblGearUp.Location = new System.Drawing.Point(20, 28);
            this.lblGearUp.Name = "lblGearUp";
            this.lblGearUp.Size = new System.Drawing.Size(197, 19);
            this.lblGearUp.TabIndex = 0;
            this.lblGearUp.Text = "Start Mode Upper Limit";
            // 
            // lblGearUpLsb
            // 
            this.lblGearUpLsb.AutoSize = true;
            this.lblGearUpLsb.Location = new System.Drawing.Point(406, 28);
            this.lblGearUpLsb.Name = "lblGearUpLsb";
            this.lblGearUpLsb.Size = new System.Drawing.Size(87, 19);
            this.lblGearUpLsb.TabIndex = 2;
            this.lblGearUpLsb.Text = "(Position)";
            // 
            // lblGearLo
            // 
            this.lblGearLo.AutoSize = true;
            this.lblGearLo.Location = new System.Drawing.Point(20, 60);
            this.lblGearLo.Name = "lblGearLo";
            this.lblGearLo.Size = new System.Drawing.Size(199, 19);
            this.lblGearLo.TabIndex = 0;
            this.lblGearLo.Text = "Start Mode Lower Limit";
            // 
            // menuPopup_NeLo
            // 
            this.menuPopup_NeLo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPopup_SclInput_NeLo,
            this.copy_NeLo,
            this.paste_NeLo});
            this.menuPopup_NeLo.Name = "contextMenuStrip1";
            this.menuPopup_NeLo.ShowImageMargin = false;
            this.menuPopup_NeLo.Size = new System.Drawing.Size(126, 70);
            this.menuPopup_NeLo.Text = "menuPopup_AreaSet";
            // 
            // menuPopup_SclInput_NeLo
            // 
            this.menuPopup_SclInput_NeLo.Name = "menuPopup_SclInput_NeLo";
            this.menuPopup_SclInput_NeLo.Size = new System.Drawing.Size(125, 22);
            this.menuPopup_SclInput_NeLo.Text = "itemScollInput";
            this.menuPopup_SclInput_NeLo.Click += new System.EventHandler(this.menuPopup_NeLo_SclInput_Click);
            // 
            // copy_NeLo
            // 
            this.copy_NeLo.Name = "copy_NeLo";
            this.copy_NeLo.Size = new System.Drawing.Size(125, 22);
            this.copy_NeLo.Text = "copy";
            this.copy_NeLo.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste_NeLo
            // 
            this.paste_NeLo.Name = "paste_NeLo";
            this.paste_NeLo.Size = new System.Drawing.Size(125, 22);
            this.paste_NeLo.Text = "paste";
            this.paste_NeLo.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // menuPopup_NeUp
            // 
            this.menuPopup_NeUp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPopup_SclInput_NeUp,
            this.copy_NeUp,
            this.paste_NeUp});
            this.menuPopup_NeUp.Name = "contextMenuStrip1";
            this.menuPopup_NeUp.ShowImageMargin = false;
            this.menuPopup_NeUp.Size = new System.Drawing.Size(126, 70);
            this.menuPopup_NeUp.Text = "menuPopup_AreaSet";
            // 
            // menuPopup_SclInput_NeUp
            // 
            this.menuPopup_SclInput_NeUp.Name = "menuPopup_SclInput_NeUp";
            this.menuPopup_SclInput_NeUp.Size = new System.Drawing.Size(125, 22);
            this.menuPopup_SclInput_NeUp.Text = "itemScollInput";
            this.menuPopup_SclInput_NeUp.Click += new System.EventHandler(this.menuPopup_NeUp_SclInput_Click);
            // 
            // copy_NeUp
            // 
            this.copy_NeUp.Name = "copy_NeUp";
            this.copy_NeUp.Size = new System.Drawing.Size(125, 22);
            this.copy_NeUp.Text = "copy";
            this.copy_NeUp.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste_NeUp
            // 
            this.paste_NeUp.Name = "paste_NeUp";
            this.paste_NeUp.Size = new System.Drawing.Size(125, 22);
            this.paste_NeUp.Text = "paste";
            this.paste_NeUp.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // menuPopup_Time
            // 
            this.menuPopup_Time.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPopup_SclInput_Time,
            this.copy_Time,
            this.paste_Time});
            this.menuPopup_Time.Name = "contextMenuStrip1";
            this.menuPopup_Time.ShowImageMargin = false;
            this.menuPopup_Time.Size = new System.Drawing.Size(126, 70);
            this.menuPopup_Time.Text = "menuPopup_AreaSet";
            // 
            // menuPopup_SclInput_Time
            // 
            this.menuPopup_SclInput_Time.Name = "menuPopup_SclInput_Time";
            this.menuPopup_SclInput_Time.Size = new System.Drawing.Size(125, 22);
            this.menuPopup_SclInput_Time.Text = "itemScollInput";
            this.menuPopup_SclInput_Time.Click += new System.EventHandler(this.menuPopup_Time_SclInput_Click);
            // 
            // copy_Time
            // 
            this.copy_Time.Name = "copy_Time";
            this.copy_Time.Size = new System.Drawing.Size(125, 22);
            this.copy_Time.Text = "copy";
            this.copy_Time.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste_Time
            // 
            this.paste_Time.Name = "paste_Time";
            this.paste_Time.Size = new System.Drawing.Size(125, 22);
            this.paste_Time.Text = "paste";
            this.paste_Time.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // Form9_StartMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.grpGear);
            this.Controls.Add(this.grpTime);
            this.Controls.Add(this.grpNe);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form9_StartMode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form9_StartMode";
            this.Load += new System.EventHandler(this.Form9_StartMode_Load);
            this.VisibleChanged += new System.EventHandler(this.Form9_StartMode_VisibleChanged);
            this.grpNe.ResumeLayout(false);
            this.grpNe.PerformLayout();
            this.grpTime.ResumeLayout(false);
            this.grpTime.PerformLayout();
            this.grpGear.ResumeLayout(false);
            this.grpGear.PerformLayout();
            this.menuPopup_NeLo.ResumeLayout(false);
            this.menuPopup_NeUp.ResumeLayout(false);
            this.menuPopup_Time.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grpNe;
        private System.Windows.Forms.GroupBox grpTime;
        private System.Windows.Forms.GroupBox grpGear;
        private System.Windows.Forms.TextBox txtNeLo;
        private System.Windows.Forms.Label lblNeLo;
        private System.Windows.Forms.Label lblNeUpLsb;
        private System.Windows.Forms.Label lblNeLoLsb;
        private System.Windows.Forms.TextBox txtNeUp;
        private System.Windows.Forms.Label lblNeUp;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblTimeLsb;
        private System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.Label lblGearLoLsb;
        private System.Windows.Forms.Label lblGearUp;
        private System.Windows.Forms.Label lblGearUpLsb;
        private System.Windows.Forms.Label lblGearLo;
        private System.Windows.Forms.ComboBox cbGearUp;
        private System.Windows.Forms.ComboBox cbGearLo;
        private System.Windows.Forms.ContextMenuStrip menuPopup_NeLo;
        private System.Windows.Forms.ToolStripMenuItem menuPopup_SclInput_NeLo;
        private System.Windows.Forms.ToolStripMenuItem copy_NeLo;
        private System.Windows.Forms.ToolStripMenuItem paste_NeLo;
        private System.Windows.Forms.ContextMenuStrip menuPopup_NeUp;
        private System.Windows.Forms.ToolStripMenuItem menuPopup_SclInput_NeUp;
        private System.Windows.Forms.ToolStripMenuItem copy_NeUp;
        private System.Windows.Forms.ToolStripMenuItem paste_NeUp;
        private System.Windows.Forms.ContextMenuStrip menuPopup_Time;
        private System.Windows.Forms.ToolStripMenuItem menuPopup_SclInput_Time;
        private System.Windows.Forms.ToolStripMenuItem copy_Time;
        private System.Windows.Forms.ToolStripMenuItem paste_Time;
    }
}
