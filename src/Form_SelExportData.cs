/*
 * Lets the user pick which data sets to export and choose the target folder. The constructor binds
 * the given list to the grid, where only the check column is editable. Select all and Clear all
 * write every check cell. The folder button replaces ExportFolder and its text box only when the
 * browser returns OK. OK commits any pending cell edit before closing, and the caller then reads
 * ExportFolder and the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRo
{
	/// <summary>
	/// データ出力選択フォーム。
	/// Shows one row per data set, in list order, bound to CommonData (Checked, DataName,
	/// Comment), and the export folder. The caller reads the ColCheckBox cells after an OK close.
	/// </summary>
	public class Form_SelExportData : System.Windows.Forms.Form
	{
		/// <summary>
		/// 出力先フォルダ
		/// </summary>
		public string ExportFolder { get; set; }

		public System.Windows.Forms.DataGridView dgvExportData;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ColCheckBox;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColDataName;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColComment;
		private System.Windows.Forms.Button btnSelectAll;
		private System.Windows.Forms.Button btnClearAll;
		private System.Windows.Forms.Label lblExportFolder;
		private System.Windows.Forms.TextBox txtExportFolder;
		private System.Windows.Forms.Button btnExportFolder;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Init_Control_String runs after InitializeComponent, replacing the designer's header and
		/// button texts with localized strings.
		/// </summary>
		public Form_SelExportData(List<CommonData> comList, string exportFolder)
		{
			InitializeComponent();
			this.Init_Control_String();

			this.ExportFolder = exportFolder;
			this.txtExportFolder.Text = exportFolder;
			// With AutoGenerateColumns off, only the three designer columns appear, and each finds
			// its value by its DataPropertyName.
			this.dgvExportData.DataSource = comList;
		}

		#region Windows フォーム デザイナで生成されたコード
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_SelExportData));
			this.dgvExportData = new System.Windows.Forms.DataGridView();
			this.ColCheckBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColDataName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.btnClearAll = new System.Windows.Forms.Button();
			this.lblExportFolder = new System.Windows.Forms.Label();
			this.txtExportFolder = new System.Windows.Forms.TextBox();
			this.btnExportFolder = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgvExportData)).BeginInit();
			this.SuspendLayout();
			// 
			// dgvExportData
			// 
			this.dgvExportData.AllowUserToAddRows = false;
			this.dgvExportData.AllowUserToDeleteRows = false;
			this.dgvExportData.AllowUserToResizeRows = false;
			this.dgvExportData.AutoGenerateColumns = false;
			this.dgvExportData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgvExportData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColCheckBox,
			this.ColDataName,
			this.ColComment});
			this.dgvExportData.Location = new System.Drawing.Point(12, 12);
			this.dgvExportData.MultiSelect = false;
			this.dgvExportData.Name = "dgvExportData";
			this.dgvExportData.RowHeadersVisible = false;
			this.dgvExportData.RowTemplate.Height = 21;
			this.dgvExportData.Size = new System.Drawing.Size(560, 300);
			this.dgvExportData.TabIndex = 0;
			// 
			// ColCheckBox
			// 
			this.ColCheckBox.DataPropertyName = "Checked";
			this.ColCheckBox.HeaderText = "出力";
			this.ColCheckBox.Name = "ColCheckBox";
			this.ColCheckBox.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColCheckBox.Width = 50;
			// 
			// ColDataName
			// 
			this.ColDataName.DataPropertyName = "DataName";
			this.ColDataName.HeaderText = "データ名称";
			this.ColDataName.Name = "ColDataName";
			this.ColDataName.ReadOnly = true;
			this.ColDataName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColDataName.Width = 200;
			// 
			// ColComment
			// 
			this.ColComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ColComment.DataPropertyName = "Comment";
			this.ColComment.HeaderText = "コメント";
			this.ColComment.Name = "ColComment";
			this.ColComment.ReadOnly = true;
			this.ColComment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Location = new System.Drawing.Point(12, 320);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(100, 28);
			this.btnSelectAll.TabIndex = 1;
			this.btnSelectAll.Text = "全て選択";
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// btnClearAll
			// 
			this.btnClearAll.Location = new System.Drawing.Point(118, 320);
			this.btnClearAll.Name = "btnClearAll";
			this.btnClearAll.Size = new System.Drawing.Size(100, 28);
			this.btnClearAll.TabIndex = 2;
			this.btnClearAll.Text = "全て解除";
			this.btnClearAll.UseVisualStyleBackColor = true;
			this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
			// 
			// lblExportFolder
			// 
			this.lblExportFolder.AutoSize = true;
			this.lblExportFolder.Location = new System.Drawing.Point(12, 362);
			this.lblExportFolder.Name = "lblExportFolder";
			this.lblExportFolder.Size = new System.Drawing.Size(65, 12);
			this.lblExportFolder.TabIndex = 3;
			this.lblExportFolder.Text = "出力フォルダ";
			// 
			// txtExportFolder
			// 
			this.txtExportFolder.Location = new System.Drawing.Point(12, 380);
			this.txtExportFolder.Name = "txtExportFolder";
			this.txtExportFolder.ReadOnly = true;
			this.txtExportFolder.Size = new System.Drawing.Size(520, 19);
			this.txtExportFolder.TabIndex = 4;
			this.txtExportFolder.TabStop = false;
			// 
			// btnExportFolder
			// 
			this.btnExportFolder.Location = new System.Drawing.Point(538, 378);
			this.btnExportFolder.Name = "btnExportFolder";
			this.btnExportFolder.Size = new System.Drawing.Size(34, 23);
			this.btnExportFolder.TabIndex = 5;
			this.btnExportFolder.Text = "...";
			this.btnExportFolder.UseVisualStyleBackColor = true;
			this.btnExportFolder.Click += new System.EventHandler(this.btnExportFolder_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(366, 415);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 31);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(472, 415);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 31);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// Form_SelExportData
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(584, 458);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnExportFolder);
			this.Controls.Add(this.txtExportFolder);
			this.Controls.Add(this.lblExportFolder);
			this.Controls.Add(this.btnClearAll);
			this.Controls.Add(this.btnSelectAll);
			this.Controls.Add(this.dgvExportData);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_SelExportData";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Form_SelExportData";
			((System.ComponentModel.ISupportInitialize)(this.dgvExportData)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Init_Control_String()
		{
			this.Text = Language.GetString(StringID.STR_SELECT_EXPORT_FORM_DATA_EXPORT);
			this.ColCheckBox.HeaderText = Language.GetString(StringID.STR_SELECT_EXPORT_FORM_EXPORT);
			this.ColDataName.HeaderText = Language.GetString(StringID.STR_FORM_COMMON_DATA_NAME);
			this.ColComment.HeaderText = Language.GetString(StringID.STR_FORM_COMMON_DATA_MEMO);
			this.btnSelectAll.Text = Language.GetString(StringID.STR_SELECT_EXPORT_FORM_SELECT_ALL);
			this.btnClearAll.Text = Language.GetString(StringID.STR_SELECT_EXPORT_FORM_CLEAR_ALL);
			this.lblExportFolder.Text = Language.GetString(StringID.STR_SELECT_EXPORT_FORM_EXPORT_FOLDER);
			this.btnOK.Text = Language.GetString(StringID.STR_SELECT_EXPORT_FORM_OK);
			this.btnCancel.Text = Language.GetString(StringID.STR_SELECT_EXPORT_FORM_CANCEL);
		}

		/// <summary>
		/// Every row is set, including rows scrolled out of view; an empty list leaves nothing to
		/// change.
		/// </summary>
		private void SetAllChecked(bool bChecked)
		{
			// A check box still being edited would overwrite the new value when it is committed.
			this.dgvExportData.EndEdit();
			foreach (DataGridViewRow row in this.dgvExportData.Rows)
			{
				row.Cells["ColCheckBox"].Value = bChecked;
			}
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			this.SetAllChecked(true);
		}

		private void btnClearAll_Click(object sender, EventArgs e)
		{
			this.SetAllChecked(false);
		}

		/// <summary>
		/// SelectedPath starts from the current folder; on cancel, ExportFolder and the text box
		/// stay unchanged.
		/// </summary>
		private void btnExportFolder_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.Description = Language.GetString(StringID.STR_SELECT_EXPORT_FORM_EXPORT_FOLDER);
				dlg.SelectedPath = this.ExportFolder;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.ExportFolder = dlg.SelectedPath;
					this.txtExportFolder.Text = dlg.SelectedPath;
				}
			}
		}

		/// <summary>
		/// Cancel closes through its own DialogResult and the form's CancelButton. OK instead sets
		/// the result here, so that EndEdit runs first. AcceptButton routes the Return key here
		/// too.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// Commits a check box still in edit, so the caller reads what is shown.
			this.dgvExportData.EndEdit();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
