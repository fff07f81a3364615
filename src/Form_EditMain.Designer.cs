namespace TorsaRo
{
    partial class Form_EditMain
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_EditMain));
            this.grpDataInfo = new System.Windows.Forms.GroupBox();
            this.txtDataName = new System.Windows.Forms.TextBox();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.lblDataDate = new System.Windows.Forms.Label();
            this.lblDataDateTitle = new System.Windows.Forms.Label();
            this.lblDataNameTitle = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblMdlYear = new System.Windows.Forms.Label();
            this.lblMdlYearTitle = new System.Windows.Forms.Label();
            this.lblMacName = new System.Windows.Forms.Label();
            this.lblMacNameTitle = new System.Windows.Forms.Label();
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblUnitTitle = new System.Windows.Forms.Label();
            this.chkStage = new System.Windows.Forms.CheckBox();
            this.btnCsvExport = new System.Windows.Forms.Button();
            this.btnDataCompare = new System.Windows.Forms.Button();
            this.chkShowCompareRes = new System.Windows.Forms.CheckBox();
            this.txtCompareDataName = new System.Windows.Forms.TextBox();
            this.grpDataComp = new System.Windows.Forms.GroupBox();
            this.lblDataName = new System.Windows.Forms.Label();
            this.chkAllTab = new System.Windows.Forms.CheckBox();
            this.pnlWarningArea = new System.Windows.Forms.Panel();
            this.lblWaringMsg = new System.Windows.Forms.Label();
            this.tabCtrlCompare = new TorsaRo.TabCtrol();
            this.tabControl2 = new TorsaRo.TabCtrol();
            this.tabControl = new TorsaRo.TabCtrol();
            this.grpDataInfo.SuspendLayout();
            this.grpDataComp.SuspendLayout();
            this.pnlWarningArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDataInfo
            // 
            this.grpDataInfo.Controls.Add(this.txtDataName);
            this.grpDataInfo.Controls.Add(this.txtComment);
            this.grpDataInfo.Controls.Add(this.lblComment);
            this.grpDataInfo.Controls.Add(this.lblDataDate);
            this.grpDataInfo.Controls.Add(this.lblDataDateTitle);
            this.grpDataInfo.Controls.Add(this.lblDataNameTitle);
            this.grpDataInfo.Location = new System.Drawing.Point(253, 33);
            this.grpDataInfo.Name = "grpDataInfo";
            this.grpDataInfo.Size = new System.Drawing.Size(509, 108);
            this.grpDataInfo.TabIndex = 1;
            this.grpDataInfo.TabStop = false;
            this.grpDataInfo.Text = "Select Data";
            // 
            // txtDataName
            // 
            this.txtDataName.Location = new System.Drawing.Point(30, 35);
            this.txtDataName.Name = "txtDataName";
            this.txtDataName.Size = new System.Drawing.Size(200, 19);
            this.txtDataName.TabIndex = 1;
            this.txtDataName.TextChanged += new System.EventHandler(this.txtDataName_TextChanged);
            // 
            // txtComment
            // 
            this.txtComment.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtComment.Location = new System.Drawing.Point(250, 35);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtComment.Size = new System.Drawing.Size(253, 66);
            this.txtComment.TabIndex = 2;
            this.txtComment.TextChanged += new System.EventHandler(this.txtComment_TextChanged);
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(248, 20);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(53, 12);
            this.lblComment.TabIndex = 11;
            this.lblComment.Text = "Comment";
            // 
            // lblDataDate
            // 
            this.lblDataDate.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblDataDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDataDate.Location = new System.Drawing.Point(30, 77);
            this.lblDataDate.Name = "lblDataDate";
            this.lblDataDate.Size = new System.Drawing.Size(150, 16);
            this.lblDataDate.TabIndex = 10;
            this.lblDataDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDataDateTitle
            // 
            this.lblDataDateTitle.AutoSize = true;
            this.lblDataDateTitle.Location = new System.Drawing.Point(17, 63);
            this.lblDataDateTitle.Name = "lblDataDateTitle";
            this.lblDataDateTitle.Size = new System.Drawing.Size(57, 12);
            this.lblDataDateTitle.TabIndex = 9;
            this.lblDataDateTitle.Text = "Data Date";
            // 
            // lblDataNameTitle
            // 
            this.lblDataNameTitle.AutoSize = true;
            this.lblDataNameTitle.Location = new System.Drawing.Point(17, 20);
            this.lblDataNameTitle.Name = "lblDataNameTitle";
            this.lblDataNameTitle.Size = new System.Drawing.Size(62, 12);
            this.lblDataNameTitle.TabIndex = 8;
            this.lblDataNameTitle.Text = "Data Name";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(896, 47);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(97, 39);
            this.btnSubmit.TabIndex = 7;
            this.btnSubmit.Text = "OK";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(896, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 35);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblMdlYear
            // 
            this.lblMdlYear.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblMdlYear.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMdlYear.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMdlYear.Location = new System.Drawing.Point(95, 9);
            this.lblMdlYear.Name = "lblMdlYear";
            this.lblMdlYear.Size = new System.Drawing.Size(100, 21);
            this.lblMdlYear.TabIndex = 14;
            this.lblMdlYear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMdlYearTitle
            // 
            this.lblMdlYearTitle.Location = new System.Drawing.Point(23, 13);
            this.lblMdlYearTitle.Name = "lblMdlYearTitle";
            this.lblMdlYearTitle.Size = new System.Drawing.Size(66, 16);
            this.lblMdlYearTitle.TabIndex = 13;
            this.lblMdlYearTitle.Text = "Model Year";
            this.lblMdlYearTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMacName
            // 
            this.lblMacName.AutoEllipsis = true;
            this.lblMacName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblMacName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMacName.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMacName.Location = new System.Drawing.Point(330, 9);
            this.lblMacName.Name = "lblMacName";
            this.lblMacName.Size = new System.Drawing.Size(347, 21);
            this.lblMacName.TabIndex = 12;
            // 
            // lblMacNameTitle
            // 
            this.lblMacNameTitle.Location = new System.Drawing.Point(212, 13);
            this.lblMacNameTitle.Name = "lblMacNameTitle";
            this.lblMacNameTitle.Size = new System.Drawing.Size(115, 16);
            this.lblMacNameTitle.TabIndex = 11;
            this.lblMacNameTitle.Text = "Management Machine";
            this.lblMacNameTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoEllipsis = true;
            this.lblUnit.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblUnit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUnit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUnit.Location = new System.Drawing.Point(794, 9);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(203, 21);
            this.lblUnit.TabIndex = 16;
            // 
            // lblUnitTitle
            // 
            this.lblUnitTitle.Location = new System.Drawing.Point(716, 13);
            this.lblUnitTitle.Name = "lblUnitTitle";
            this.lblUnitTitle.Size = new System.Drawing.Size(75, 16);
            this.lblUnitTitle.TabIndex = 15;
            this.lblUnitTitle.Text = "Unit Type";
            this.lblUnitTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkStage
            // 
            this.chkStage.AutoSize = true;
            this.chkStage.Location = new System.Drawing.Point(778, 97);
            this.chkStage.Name = "chkStage";
            this.chkStage.Size = new System.Drawing.Size(105, 16);
            this.chkStage.TabIndex = 5;
            this.chkStage.Text = "2 Stage Display";
            this.chkStage.UseVisualStyleBackColor = true;
            this.chkStage.CheckedChanged += new System.EventHandler(this.chkStage_CheckedChanged);
            // 
            // btnCsvExport
            // 
            this.btnCsvExport.Location = new System.Drawing.Point(778, 47);
            this.btnCsvExport.Name = "btnCsvExport";
            this.btnCsvExport.Size = new System.Drawing.Size(97, 39);
            this.btnCsvExport.TabIndex = 4;
            this.btnCsvExport.Text = "CSV Exprot";
            this.btnCsvExport.UseVisualStyleBackColor = true;
            this.btnCsvExport.Click += new System.EventHandler(this.btnCsvExport_Click);
            // 
            // btnDataCompare
            // 
            this.btnDataCompare.Location = new System.Drawing.Point(18, 18);
            this.btnDataCompare.Name = "btnDataCompare";
            this.btnDataCompare.Size = new System.Drawing.Size(108, 36);
            this.btnDataCompare.TabIndex = 17;
            this.btnDataCompare.Text = "データコンペア";
            this.btnDataCompare.UseVisualStyleBackColor = true;
            this.btnDataCompare.Click += new System.EventHandler(this.btnDataCompare_Click);
            // 
            // chkShowCompareRes
            // 
            this.chkShowCompareRes.AutoSize = true;
            this.chkShowCompareRes.Location = new System.Drawing.Point(143, 28);
            this.chkShowCompareRes.Name = "chkShowCompareRes";
            this.chkShowCompareRes.Size = new System.Drawing.Size(84, 16);
            this.chkShowCompareRes.TabIndex = 18;
            this.chkShowCompareRes.Text = "コンペア表示";
            this.chkShowCompareRes.UseVisualStyleBackColor = true;
            this.chkShowCompareRes.Click += new System.EventHandler(this.chkShowCompareRes_OnClick);
            // 
            // txtCompareDataName
            // 
            this.txtCompareDataName.Location = new System.Drawing.Point(18, 77);
            this.txtCompareDataName.Name = "txtCompareDataName";
            this.txtCompareDataName.ReadOnly = true;
            this.txtCompareDataName.Size = new System.Drawing.Size(200, 19);
            this.txtCompareDataName.TabIndex = 20;
            // 
            // grpDataComp
            // 
            this.grpDataComp.Controls.Add(this.txtCompareDataName);
            this.grpDataComp.Controls.Add(this.lblDataName);
            this.grpDataComp.Controls.Add(this.btnDataCompare);
            this.grpDataComp.Controls.Add(this.chkShowCompareRes);
            this.grpDataComp.Location = new System.Drawing.Point(7, 33);
            this.grpDataComp.Name = "grpDataComp";
            this.grpDataComp.Size = new System.Drawing.Size(243, 108);
            this.grpDataComp.TabIndex = 3;
            this.grpDataComp.TabStop = false;
            this.grpDataComp.Text = "データコンペア";
            // 
            // lblDataName
            // 
            this.lblDataName.AutoSize = true;
            this.lblDataName.Location = new System.Drawing.Point(16, 62);
            this.lblDataName.Name = "lblDataName";
            this.lblDataName.Size = new System.Drawing.Size(45, 12);
            this.lblDataName.TabIndex = 19;
            this.lblDataName.Text = "データ名";
            // 
            // chkAllTab
            // 
            this.chkAllTab.AutoSize = true;
            this.chkAllTab.Location = new System.Drawing.Point(778, 119);
            this.chkAllTab.Name = "chkAllTab";
            this.chkAllTab.Size = new System.Drawing.Size(77, 16);
            this.chkAllTab.TabIndex = 6;
            this.chkAllTab.Text = "全タブ表示";
            this.chkAllTab.UseVisualStyleBackColor = true;
            this.chkAllTab.CheckedChanged += new System.EventHandler(this.chkAllTab_CheckedChanged);
            // 
            // pnlWarningArea
            // 
            this.pnlWarningArea.BackColor = System.Drawing.Color.Red;
            this.pnlWarningArea.Controls.Add(this.lblWaringMsg);
            this.pnlWarningArea.Location = new System.Drawing.Point(7, 622);
            this.pnlWarningArea.Name = "pnlWarningArea";
            this.pnlWarningArea.Size = new System.Drawing.Size(994, 23);
            this.pnlWarningArea.TabIndex = 0;
            this.pnlWarningArea.Visible = false;
            // 
            // lblWaringMsg
            // 
            this.lblWaringMsg.AutoSize = true;
            this.lblWaringMsg.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWaringMsg.ForeColor = System.Drawing.Color.White;
            this.lblWaringMsg.Location = new System.Drawing.Point(3, 5);
            this.lblWaringMsg.Name = "lblWaringMsg";
            this.lblWaringMsg.Size = new System.Drawing.Size(64, 12);
            this.lblWaringMsg.TabIndex = 0;
            this.lblWaringMsg.Text = "Header_Diff";
            // 
            // tabCtrlCompare
            // 
            this.tabCtrlCompare.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabCtrlCompare.Location = new System.Drawing.Point(7, 550);
            this.tabCtrlCompare.Name = "tabCtrlCompare";
            this.tabCtrlCompare.SelectedIndex = 0;
            this.tabCtrlCompare.Size = new System.Drawing.Size(994, 396);
            this.tabCtrlCompare.TabIndex = 20;
            this.tabCtrlCompare.Visible = false;
            this.tabCtrlCompare.SelectedIndexChanged += new System.EventHandler(this.tabCtrlCompare_SelectedIndexChanged);
            // 
            // tabControl2
            // 
            this.tabControl2.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl2.Location = new System.Drawing.Point(7, 550);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(994, 396);
            this.tabControl2.TabIndex = 17;
            // 
            // tabControl
            // 
            this.tabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl.Location = new System.Drawing.Point(7, 147);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(994, 396);
            this.tabControl.TabIndex = 9;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // Form_EditMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1018, 544);
            this.Controls.Add(this.pnlWarningArea);
            this.Controls.Add(this.chkAllTab);
            this.Controls.Add(this.tabCtrlCompare);
            this.Controls.Add(this.btnCsvExport);
            this.Controls.Add(this.chkStage);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.lblUnitTitle);
            this.Controls.Add(this.lblMdlYear);
            this.Controls.Add(this.lblMdlYearTitle);
            this.Controls.Add(this.lblMacName);
            this.Controls.Add(this.lblMacNameTitle);
            this.Controls.Add(this.grpDataInfo);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.grpDataComp);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form_EditMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ECU Data Manager";
            this.Activated += new System.EventHandler(this.Form_EditMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_EditMain_FormClosing);
            this.Load += new System.EventHandler(this.Form_EditMain_Load);
            this.Shown += new System.EventHandler(this.Form_EditMain_Shown);
            this.grpDataInfo.ResumeLayout(false);
            this.grpDataInfo.PerformLayout();
            this.grpDataComp.ResumeLayout(false);
            this.grpDataComp.PerformLayout();
            this.pnlWarningArea.ResumeLayout(false);
            this.pnlWarningArea.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TabCtrol tabControl;
        private System.Windows.Forms.GroupBox grpDataInfo;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.Label lblDataDate;
        private System.Windows.Forms.Label lblDataDateTitle;
        private System.Windows.Forms.Label lblDataNameTitle;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblMdlYear;
        private System.Windows.Forms.Label lblMdlYearTitle;
        private System.Windows.Forms.Label lblMacName;
        private System.Windows.Forms.Label lblMacNameTitle;
        private System.Windows.Forms.TextBox txtDataName;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblUnitTitle;
        private TabCtrol tabControl2;
        private System.Windows.Forms.CheckBox chkStage;
        private System.Windows.Forms.Button btnCsvExport;
        private System.Windows.Forms.Button btnDataCompare;
        private TabCtrol tabCtrlCompare;
        private System.Windows.Forms.CheckBox chkAllTab;
        private System.Windows.Forms.GroupBox grpDataComp;
        private System.Windows.Forms.Label lblDataName;
        private System.Windows.Forms.TextBox txtCompareDataName;
        public System.Windows.Forms.CheckBox chkShowCompareRes;
        private System.Windows.Forms.Panel pnlWarningArea;
        private System.Windows.Forms.Label lblWaringMsg;
    }
}
