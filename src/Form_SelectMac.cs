/*
 * Machine selection dialog: on load it reads every machine through DbControl into m_macList and
 * fills the list view in the same order, so a row index is also an index into m_macList. Add reads
 * machine records over the ECU line, Add from file imports a model package, and Delete removes the
 * selected machine; each of these ends by reloading the list through UpdateMacList. The caller
 * sets SeletedMac, m_MainForm and m_UpdateLblFunc before the form loads, because Load and the add
 * buttons read them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRo
{
	/// <summary>
	/// 機種選択フォーム。
	/// Lists the machines in the database and adds them (ROM read or model package) or deletes
	/// them. OK returns the chosen machine in SeletedMac; closing otherwise gives Cancel while the
	/// machine passed in still exists, and No when it does not (no machine chosen).
	/// </summary>
	public class Form_SelectMac : System.Windows.Forms.Form
	{
		//ラベル更新デリゲート(通信に渡す)
		public UpdateLabelPortName m_UpdateLblFunc;
		//呼び出し元(モデルファイルのインポートフォルダ、通信監視の停止)
		public Form_DataManage m_MainForm;

		/// <summary>
		/// 選択中の機種。呼び出し時は現在の機種
		/// </summary>
		public MachineInfo SeletedMac { get; set; } = new MachineInfo();

		/// <summary>
		/// Rows as last read from the database; list view item n shows m_macList[n], which the
		/// decision, delete and closing code rely on.
		/// </summary>
		private List<MachineInfo> m_macList = new List<MachineInfo>();

		private System.Windows.Forms.ListView lvMacList;
		private System.Windows.Forms.ColumnHeader colMdlYear;
		private System.Windows.Forms.ColumnHeader colMacName;
		private System.Windows.Forms.ColumnHeader colUnit;
		private System.Windows.Forms.Button btnDecision;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnAddByFile;
		private System.Windows.Forms.Button btnDelete;
		private System.ComponentModel.IContainer components = null;

		public Form_SelectMac()
		{
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_SelectMac));
			this.lvMacList = new System.Windows.Forms.ListView();
			this.colMdlYear = new System.Windows.Forms.ColumnHeader();
			this.colMacName = new System.Windows.Forms.ColumnHeader();
			this.colUnit = new System.Windows.Forms.ColumnHeader();
			this.btnDecision = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnAddByFile = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvMacList
			// 
			this.lvMacList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colMdlYear,
			this.colMacName,
			this.colUnit});
			this.lvMacList.FullRowSelect = true;
			this.lvMacList.GridLines = true;
			this.lvMacList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvMacList.HideSelection = false;
			this.lvMacList.Location = new System.Drawing.Point(12, 12);
			this.lvMacList.MultiSelect = false;
			this.lvMacList.Name = "lvMacList";
			this.lvMacList.Size = new System.Drawing.Size(440, 250);
			this.lvMacList.TabIndex = 0;
			this.lvMacList.UseCompatibleStateImageBehavior = false;
			this.lvMacList.View = System.Windows.Forms.View.Details;
			this.lvMacList.SelectedIndexChanged += new System.EventHandler(this.lvMacList_SelectedIndexChanged);
			// 
			// colMdlYear
			// 
			this.colMdlYear.Text = "年式";
			this.colMdlYear.Width = 70;
			// 
			// colMacName
			// 
			this.colMacName.Text = "機種名";
			this.colMacName.Width = 220;
			// 
			// colUnit
			// 
			this.colUnit.Text = "ユニット";
			this.colUnit.Width = 130;
			// 
			// btnDecision
			// 
			this.btnDecision.Location = new System.Drawing.Point(464, 12);
			this.btnDecision.Name = "btnDecision";
			this.btnDecision.Size = new System.Drawing.Size(120, 31);
			this.btnDecision.TabIndex = 1;
			this.btnDecision.Text = "決定";
			this.btnDecision.UseVisualStyleBackColor = true;
			this.btnDecision.Click += new System.EventHandler(this.btnDecision_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(464, 155);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(120, 31);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "追加";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnAddByFile
			// 
			this.btnAddByFile.Location = new System.Drawing.Point(464, 193);
			this.btnAddByFile.Name = "btnAddByFile";
			this.btnAddByFile.Size = new System.Drawing.Size(120, 31);
			this.btnAddByFile.TabIndex = 3;
			this.btnAddByFile.Text = "ファイルから追加";
			this.btnAddByFile.UseVisualStyleBackColor = true;
			this.btnAddByFile.Click += new System.EventHandler(this.btnAddByFile_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(464, 231);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(120, 31);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "削除";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// Form_SelectMac
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(596, 274);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAddByFile);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDecision);
			this.Controls.Add(this.lvMacList);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_SelectMac";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Form_SelectMac";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_SelectMac_FormClosing);
			this.Load += new System.EventHandler(this.Form_SelectMac_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void Form_SelectMac_Load(object sender, System.EventArgs e)
		{
			this.Init_Control_String();
			// Highlights the machine the caller passed in, if it is in the list.
			this.UpdateMacList(this.SeletedMac.m_nMacId);
		}

		private void Init_Control_String()
		{
			this.Text = Language.GetString(StringID.STR_FORM_SELECTMAC_MAC_SELECT);
			this.colMdlYear.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_YEAR);
			this.colMacName.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_NAME);
			this.colUnit.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_UNIT);
			this.btnDecision.Text = Language.GetString(StringID.STR_FORM_SELECTMAC_DECISION);
			this.btnAdd.Text = Language.GetString(StringID.STR_FORM_SELECTMAC_ADD);
			this.btnAddByFile.Text = Language.GetString(StringID.STR_FORM_SELECTMAC_ADD_BY_FILE);
			this.btnDelete.Text = Language.GetString(StringID.STR_FORM_SELECTMAC_DELETE);
		}

		/// <summary>
		/// 機種リストを読み直し、指定IDの機種を選択する
		/// </summary>
		private void UpdateMacList(int nSelMacId)
		{
			this.m_macList.Clear();
			// The list is cleared first so that rows are not added twice.
			DbControl.GetMachineList(this.m_macList);

			this.lvMacList.BeginUpdate();
			this.lvMacList.Items.Clear();
			foreach (MachineInfo mac in this.m_macList)
			{
				// Only the year of the model date is shown.
				ListViewItem item = new ListViewItem(mac.m_dtModelYear.Year.ToString());
				item.SubItems.Add(mac.m_strMacName);
				item.SubItems.Add(mac.m_strUnitName);
				this.lvMacList.Items.Add(item);
			}
			this.lvMacList.EndUpdate();
			// Index n here is also list view item n, since both were filled in the same loop; -1
			// when no machine has that id, and then nothing is selected.
			int nIdx = this.m_macList.FindIndex(mac => mac.m_nMacId == nSelMacId);
			if (nIdx >= 0)
			{
				this.lvMacList.Items[nIdx].Selected = true;
				this.lvMacList.EnsureVisible(nIdx);
			}
			// Buttons are refreshed here as well, because a reload can leave no row selected.
			this.UpdateBtnEnable();
		}

		private void UpdateBtnEnable()
		{
			// View mode (a further copy) only chooses: no machine is added or deleted.
			bool bSelected = (this.lvMacList.SelectedIndices.Count > 0);
			bool bChange = !CommonFunc.GetViewMode();
			// Deciding needs a selected row, and deleting needs a selected row outside view mode.
			this.btnDecision.Enabled = bSelected;
			this.btnDelete.Enabled = bSelected && bChange;
			this.btnAdd.Enabled = bChange;
			this.btnAddByFile.Enabled = bChange;
		}

		private void lvMacList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateBtnEnable();
		}

		private void btnDecision_Click(object sender, EventArgs e)
		{
			if (this.lvMacList.SelectedIndices.Count == 0)
			{
				return;
			}
			// MultiSelect is off, so index 0 is the only selected row.
			this.SeletedMac = this.m_macList[this.lvMacList.SelectedIndices[0]];
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// 機種追加(ECUのROM読み出し)。通信ラインはForm_DataManage.btnTranSt_Clickと同じ選び方
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			List<FST_Data> lstData = new List<FST_Data>();
			bool bRet;

			// The main form's line check is stopped for the transfer, as CommEventBegin does.
			this.m_MainForm.StopTimerAndThread();
			this.Cursor = Cursors.WaitCursor;
			// K_LINE and AUTO_K_LINE use CommunicationFunc; every other line type uses
			// CommunicationUDSonCanFunc, and both receive the label delegate.
			if (CommonFunc.ecuCommLine == CommonFunc.EcuCommType.K_LINE || CommonFunc.ecuCommLine == CommonFunc.EcuCommType.AUTO_K_LINE)
			{
				bRet = new CommunicationFunc()
				{
					m_UpdateLblFunc = this.m_UpdateLblFunc
				}.GetMachineInfo(lstData);
			}
			else
			{
				bRet = new CommunicationUDSonCanFunc(false)
				{
					m_UpdateLblFunc = this.m_UpdateLblFunc
				}.GetMachineInfo(lstData);
			}
			// The cursor and the main form's timer are restored before bRet is checked, so this
			// also happens when the read fails.
			this.Cursor = Cursors.Default;
			this.m_MainForm.StartTimerAndThread();

			if (bRet == false)
			{
				return;
			}

			// Starts at the current machine so that, if no insert succeeds, the reload keeps it
			// selected.
			int nNewId = this.SeletedMac.m_nMacId;
			foreach (FST_Data data in lstData)
			{
				if (DbControl.InsertMachine(data) == false)
				{
					MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_DB_ACCESS_ERR), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Stops at the first failed insert; earlier records stay in the database. E.g.
					// with two records, where the first goes in and the second fails, the first
					// one's id is selected.
					break;
				}
				// Ends as the id of the last record inserted.
				nNewId = data.m_Info.m_Mac.m_nMacId;
			}
			this.UpdateMacList(nNewId);
		}

		/// <summary>
		/// 機種追加(モデルパッケージファイル)
		/// </summary>
		private void btnAddByFile_Click(object sender, EventArgs e)
		{
			MacZipControl mc = new MacZipControl(this.m_MainForm.ModelFileImportFolder);
			// The import starts from the main form's last import folder.
			bool bRet = mc.OpenZALLALORModelPackage();
			// The folder is taken back even when nothing was imported, as the export does.
			this.m_MainForm.ModelFileImportFolder = mc.FileImportFolder;
			// FstData is null when the package held no settings or the machine already exists.
			if (bRet == false || mc.FstData == null)
			{
				return;
			}

			if (DbControl.InsertMachine(mc.FstData))
			{
				MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_IMPORT_SUCCESS_INFO), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_DB_ACCESS_ERR), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Runs after a failed insert too; UpdateMacList selects this id only if the reload
			// finds it.
			this.UpdateMacList(mc.FstData.m_Info.m_Mac.m_nMacId);
		}

		/// <summary>
		/// 機種削除
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (this.lvMacList.SelectedIndices.Count == 0)
			{
				return;
			}
			// Taken before the confirmation box, while the selection is known.
			MachineInfo mac = this.m_macList[this.lvMacList.SelectedIndices[0]];
			// The default button is No, so Enter keeps the machine.
			if (MessageBox.Show(Language.GetString(StringID.STR_MSG_DELE_CONFIRM_WARN), Application.ProductName,
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}

			if (DbControl.DeleteMachine(mac.m_nMacId))
			{
				MessageBox.Show(Language.GetString(StringID.STR_MSG_DELE_SUCCESS_INFO), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_DB_ACCESS_ERR), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Reselects the machine passed in, not a neighbour; if that was the one deleted,
			// nothing is selected and Decide and Delete turn off.
			this.UpdateMacList(this.SeletedMac.m_nMacId);
		}

		private void Form_SelectMac_FormClosing(object sender, FormClosingEventArgs e)
		{
			// btnDecision sets OK before Close, so the chosen machine is returned unchanged.
			if (this.DialogResult == DialogResult.OK)
			{
				return;
			}
			// Closed without a decision: the machine passed in stays chosen while it still
			// exists; otherwise no machine is chosen.
			int nMacId = this.SeletedMac.m_nMacId;
			// Checks the list from the last reload, so a machine deleted in this dialog counts as
			// gone.
			if (!this.m_macList.Exists(mac => mac.m_nMacId == nMacId))
			{
				// The caller sees No instead of Cancel.
				this.DialogResult = DialogResult.No;
			}
		}
	}
}
