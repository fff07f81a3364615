/*
 * Hosts a borderless form that edits one byte-sized setting from the template-5 data of an
 * FST_Data object, shown as a physical number in a text box. On load it sets the captions,
 * converts the stored byte with LsbControl.Hex2Phy_Ne for display, and finds the parent
 * Form_EditMain that receives modified-flag, focus and dialog hooks. Typed input is committed on
 * Enter or focus loss through InputFinished, which parses and bounds the value, converts it back
 * with Phy2Hex_Ne and writes it only if it changed. A scroll dialog opened from the context menu
 * sends its value back as window message 1287, which SingleSet stores as a raw byte.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace TorsaRo
{
	public class Form5_PitLmt : Form, Form_Interface
	{	
		/// <summary>
		/// 表示データ
		/// </summary>
		public class InputData
		{
			/// <summary>
			/// Caption, unit-label and value text copied from the controls by DataView.
			/// </summary>
			public string GrpTitle;
			public string TextLabel;
			public string TextData;
			public InputData() { }
		};
		private IContainer components = null;
		public FST_Data Edit_Data
		{
			get { return m_editData; }
			set { m_editData = value; }
		}
		/// <summary>
		/// 比較表示用であるか
		/// </summary>
		public Boolean bForCompare{	get; set; }
		/// <summary>
		/// 差異リスト
		/// </summary>
		public List<bool> bDiffList { get; set; }
		/// <summary>
		/// Header差異リスト
		/// </summary>
		public bool IsHeaderDiff { get;	set; }
		public string Tab1Text	{ get { return null; } }
		public string Tab2Text	{ get { return null; } }
		/// <summary>
		/// （３）タブタイトル
		/// </summary>
		public string Tab3Text	{ get { return null; } }
		/// <summary>
		/// （４）タブタイトル
		/// </summary>
		public string Tab4Text	{ get { return null; } }
		/// <summary>
		/// （５）タブタイトル
		/// </summary>
		public string Tab5Text	{ get { return null; } }
		/// <summary>
		/// （６）タブタイトル
		/// </summary>
		public string Tab6Text { get { return null; } }
		/// <summary>
		/// Builds a fresh snapshot of the group title, unit label and value text each time it is
		/// read, so later edits do not change a snapshot already taken.
		/// </summary>
		public object DataView
		{
			get
			{
				InputData data = new InputData();
				data.TextData = txtData.Text;
				data.GrpTitle = grpTitle.Text;
                data.TextLabel = lblLsb.Text;
				return data;
			}
		}
		private System.Windows.Forms.GroupBox grpTitle;
		private System.Windows.Forms.Label lblLsb;
		private System.Windows.Forms.TextBox txtData;
		private ContextMenuStrip menuPopup_SingleSet;
		private System.Windows.Forms.ToolStripMenuItem menuItem_SclInput;
        private System.Windows.Forms.ToolStripMenuItem copy;
        private System.Windows.Forms.ToolStripMenuItem paste;

		private FST_Data m_editData = new FST_Data();
		/// <summary>
		/// Replaced in the Load handler when a Form_EditMain parent is found; otherwise modified
		/// flags, focus moves and dialog registration go to this standalone instance.
		/// </summary>
		private Form_EditMain _editMain = new Form_EditMain();
		public Form5_PitLmt()
		{
			InitializeComponent();
			// Mono's TextBox keeps a menu of its own that wins over ContextMenuStrip; Windows has none.
			txtData.ContextMenu = null;
		}

		/// <summary>
		/// Also called directly by Init with null arguments, which is safe because neither argument
		/// is read.
		/// </summary>
		private void Form5_PitLmt_Load(object sender, EventArgs e)
		{
			if (m_editData == null)
			{
				m_editData = new FST_Data();
			}

			Init_Control_String();

            menuItem_SclInput.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            copy.Text = Language.GetString(StringID.STR_POPUP_COPY);
            paste.Text = Language.GetString(StringID.STR_POPUP_PASTE);

			UpdateTxtData();			//全データ表示更新
			
			// In compare mode the value is read-only, the whole context menu is disabled, and the
			// box turns yellow when the first entry of bDiffList is false.
			if (bForCompare) {
				//比較表示設定
				txtData.ReadOnly = true;
                menuPopup_SingleSet.Enabled = false;
				paste.Enabled = false;

				if (bDiffList != null && bDiffList.Count > 0) {
					//テーブル差異
					if(bDiffList[0] == false) txtData.BackColor = Color.Yellow;
				}
			}

			Control parentCtrl = CommonFunc.FindParentCtrl( this, CommonFunc.ParentCtrlType.isEditMain );
			if (parentCtrl != null)
            {
				_editMain = parentCtrl as Form_EditMain;
			}
		}

		private void txtData_Leave(object sender, EventArgs e)
		{
            InputFinished();
		}

        private void txtData_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks every character outside '0'..'9', then re-allows Backspace, the Keys.Cancel
            // character and, when CopyPaste.IsText accepts the clipboard, Ctrl+V; for example '5'
            // passes but '.' and '-' are dropped.
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                e.Handled = true;
            }

            if (e.KeyChar == (char)Keys.Back)
            {
                e.Handled = false;
            }
            if (e.KeyChar == (char)Keys.Cancel)
            {
                e.Handled = false;
            }

            if (e.KeyChar == (char)22)
            {
                //----------------------
                // Ctrl+Vの処理に対応
                //----------------------
                if (CopyPaste.IsText(Clipboard.GetText()))
                    e.Handled = false;
            }

            // Return falls outside '0'..'9', so it stays handled after the value is committed and
            // the whole text is selected.
            if (e.KeyChar == (char)Keys.Return)
            {
                InputFinished();

                //数値をすべて選択状態にする
                txtData.SelectionStart = 0;
                txtData.SelectionLength = txtData.Text.Length;

                return;
            }
        }

        private void menuItem_Copy_Click(object sender, EventArgs e)
        {
            CopyPaste.TextCopy(txtData);
        }

        private void menuItem_Paste_Click(object sender, EventArgs e)
        {
            CopyPaste.TextPaste(txtData);
        }

        /// <summary>
        /// Any exception while opening the dialog is swallowed, so the menu click then does
        /// nothing.
        /// </summary>
        private void menuPopup_SclInput_Click(object sender, EventArgs e)
        {
            try
            {
                ShowInputSingle();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ダイヤル式入力
        /// </summary>
        private Boolean ShowInputSingle()
        {
            // The dialog is registered on the edit main's ScrollForm before it is shown.
            Form_ScrollInputNe inputNeDlg = new Form_ScrollInputNe();
            _editMain.ScrollForm.ScrollInputNeForm= inputNeDlg;

            //表示位置決定
            Point pt = System.Windows.Forms.Control.MousePosition;
            Rectangle editMainRect = GetEditMainRectangle();
            // Keeps the dialog's right edge inside the edit main: with the mouse at X 900, a width
            // of 200 and a right edge of 1000, X becomes 800.
            if (pt.X + inputNeDlg.Width > editMainRect.Right)
                pt.X = editMainRect.Right - inputNeDlg.Width;

            inputNeDlg.StartPosition = FormStartPosition.Manual;
            inputNeDlg.Location = pt;
            inputNeDlg.ShowInTaskbar = false;

            //表示パラメータ設定
            inputNeDlg.Max_Value = m_editData.m_Info.m_Tp5.m_nUpperLimit;
            inputNeDlg.Min_Value = m_editData.m_Info.m_Tp5.m_nLowerLimit;
            inputNeDlg.Current_Value = m_editData.m_User.m_Tp5.m_nItemData;
            inputNeDlg.Tick_Frequency = 5;
            inputNeDlg.Lsb_String = "r/m";

            inputNeDlg.Owner = this;
            // Shown modeless with this form as owner, so the method returns at once and always
            // reports true.
            inputNeDlg.Show();
            return true;
        }

        /// <summary>
        /// 単一選択ポップアップからの値設定
        /// </summary>
        private bool SingleSet(int value)
        {
            // The int is compared first and only then cast; the (Byte) cast keeps the low 8 bits,
            // so 300 would be stored as 44.
            if (m_editData.m_User.m_Tp5.m_nItemData != value)
            {
                m_editData.m_User.m_Tp5.m_nItemData = (Byte)value;
                SettingDataChanged();
            }

            // Redraws even when nothing changed, so the text box matches the stored byte.
            UpdateTxtData();
            return true;
        }

		private void Init_Control_String()
		{
			Template5Info info = m_editData.m_Info.m_Tp5;

			grpTitle.Text = Language.JudgeStr( info.m_strItemName_J, info.m_strItemName_E, StringID.STR_FORM_5_ITEM_NAME );
		}

		private void InputFinished()
		{
            try
            {
                // Empty or non-numeric text throws here; the catch leaves the data untouched and
                // UpdateTxtData below restores the stored value.
                double value = Convert.ToDouble(txtData.Text);

                //範囲制限
                Byte lower = m_editData.m_Info.m_Tp5.m_nLowerLimit;
                Byte upper = m_editData.m_Info.m_Tp5.m_nUpperLimit;
                // The byte limits are turned into physical values before CommonFunc.GetLimit is
                // applied, so the bound is compared in the same units as the typed number.
                value = CommonFunc.GetLimit(LsbControl.Hex2Phy_Ne( lower ), LsbControl.Hex2Phy_Ne( upper ), value);

                //設定値変換
                byte orgData = LsbControl.Phy2Hex_Ne( value );

                // Writing and flagging only on a real change keeps re-entering the same value from
                // marking the edit main as modified.
                if (m_editData.m_User.m_Tp5.m_nItemData != orgData)
                {
                    m_editData.m_User.m_Tp5.m_nItemData = orgData;
                    SettingDataChanged();
                }
            }
            catch (Exception)
            {
            }
            // Runs on both success and failure, so the box shows the value the stored byte
            // converts back to.
            UpdateTxtData();
		}

        /// <summary>
        /// Viewの値設定
        /// </summary>
		private void UpdateTxtData()
		{
			// The stored byte is the single source of truth; the text is always regenerated from
			// it.
			Byte idata = m_editData.m_User.m_Tp5.m_nItemData;

            txtData.Text = LsbControl.Hex2Phy_Ne(idata).ToString();
		}

        private void SettingDataChanged()
        {
            //編集メイン更新
            _editMain.SetModifiedFlg(true);
        }

        /// <summary>
        /// EditMainの親を含めたサイズ
        /// </summary>
        private Rectangle GetEditMainRectangle()
        {
            // Built from the edit main's Location and Size, which ShowInputSingle uses as the
            // right-hand limit.
            Size size = _editMain.Size;
            return new Rectangle(_editMain.Location, size);
        }

        private void Form5_PitLmt_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                {
                    // On becoming visible, asks the enclosing TabCtrol to refresh its scroll
                    // status and clears its Tag; without a TabCtrol parent nothing happens.
                    Control tabCtrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                    if (tabCtrl == null) { return; }
                    ((TabCtrol)tabCtrl).SetScrollStatus();
                    tabCtrl.Tag = null;
                }
            }
        }

        /// <summary>
        /// Windowsコントロールでキーが押された場合に(双方向リストがない場合)
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab from the value box is consumed and sends focus to the edit main's first control
            // instead of the next control here.
            if (keyData == Keys.Tab && txtData.Focused == true)
            {
                //一番最初のコントロールにフォーカスをあわせる
                _editMain.FouceFirstControl();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// ウィンドウプロシージャー
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // ユーザー定義メッセージ
            switch (m.Msg)
            {
                // Carries the new value in LParam; the message is consumed without reaching
                // base.WndProc.
                case 1287:
                    SingleSet((int)m.LParam);
                    return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            //初回のみに設定したい画面設定処理はここに記入する
            Form5_PitLmt_Load(null, null);
        }

        /// <summary>
        /// 設定データ更新通知
        /// </summary>
        public void SetTbData(int num)
		{
			
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
			this.grpTitle.TabIndex = 0;
			this.grpTitle.TabStop = false;
			this.grpTitle.Text = "PITroad Limit";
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
			// Form5_PitLmt
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(300, 300);
			this.Controls.Add(this.grpTitle);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Form5_PitLmt";
			this.Text = "Form5_PitLmt";
			this.Load += new System.EventHandler(this.Form5_PitLmt_Load);
			this.VisibleChanged += new System.EventHandler(this.Form5_PitLmt_VisibleChanged);
			this.grpTitle.ResumeLayout(false);
			this.grpTitle.PerformLayout();
			this.menuPopup_SingleSet.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region TorsaRo.Form_Interface member

		/// <summary>
		/// The Form_Interface members forward straight to the inherited Form Show, TopLevel and
		/// Parent.
		/// </summary>
		void Form_Interface.Show()
		{
			base.Show();
		}
		bool Form_Interface.TopLevel
		{
			get { return this.TopLevel; }
			set { this.TopLevel = value; }
		}
		Control Form_Interface.Parent
		{
			get { return this.Parent; }
			set { this.Parent = value; }
		}
		#endregion
	}
}
