/*
 * Shows and edits one common-item block of the shared FST_Data, chosen by the order index. The
 * block has up to ten rows, and each row has a name label, a right-aligned value box and a unit
 * label. On Load the controls are gathered into index-aligned arrays, rows beyond the block's item
 * count are hidden, and names, units and current values are filled in. Edits are committed when a
 * box loses focus, on Enter, or through a WM_USER+0x109 message that carries an index and a raw
 * value. Each commit writes the block's raw item data and raises the modified flag on the parent
 * Form_EditMain. In compare mode the boxes are read-only, and differing rows are painted yellow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Drawing;

namespace TorsaRo
{
    public partial class Form15_CommonItem : Form, Form_Interface
    {
        /// <summary>
        /// Exposes the data object that every lookup on this form indexes. Load replaces a null
        /// value with an empty FST_Data.
        /// </summary>
        public FST_Data Edit_Data
        {
            get
            {
                return _editData;
            }
            set
            {
                _editData = value;
            }
        }

        /// <summary>
        /// Set to true before Load or Init, because both the read-only and highlight step and the
        /// menu disabling read it only at that time.
        /// </summary>
        public bool bForCompare { get; set; }

        /// <summary>
        /// Holds one flag per row in compare mode. A false entry paints that row's box yellow; a
        /// missing entry leaves the row unpainted.
        /// </summary>
        public List<bool> bDiffList { get; set; }

        public bool IsHeaderDiff { get; set; }

        /// <summary>
        /// This form has no tabs, so each of the six tab captions returns null.
        /// </summary>
        public string Tab1Text { get { return null; } }
        public string Tab2Text { get { return null; } }
        public string Tab3Text { get { return null; } }
        public string Tab4Text { get { return null; } }
        public string Tab5Text { get { return null; } }
        public string Tab6Text { get { return null; } }

        /// <summary>
        /// Selects which entry of m_ComTp3_2 this form shows in both the Info and User parts. It
        /// must be set before Load, because every array access uses it.
        /// </summary>
        private int _orderId;
        /// <summary>
        /// Returns the current label, unit and value texts as three parallel string arrays. Each
        /// array is trimmed to the block's item count.
        /// </summary>
        public object DataView
        {
            get
            {
                InputData data = new InputData();
                List<string> values = new List<string>();
                foreach (Label n in _lblItemArray)
                    values.Add(n.Text);
                data.itemLabel = values.ToArray(); 
                values = new List<string>();
                foreach (Label n in _lblItemUnitArray)
                    values.Add(n.Text);
                data.itemUnit = values.ToArray();
                values = new List<string>();
                foreach (TextBox n in _txtItemArray)
                    values.Add(n.Text);
                data.txtItems = values.ToArray();
                // Trims only when the count fits the ten-slot arrays. For example, an item count
                // of 4 gives arrays of length 4, while a count above 10 leaves all ten entries.
                int remain = _editData.m_Info.m_ComTp3_2[_orderId].m_nItemNum;
                if (remain <= data.itemUnit.Length)
                {
                    Array.Resize(ref data.itemLabel, remain);
                    Array.Resize(ref data.itemUnit, remain);
                    Array.Resize(ref data.txtItems, remain);
                }
                return data;
            }
        }
        /// <summary>
        /// Write-only. The only read of the value is through _orderId.
        /// </summary>
        public int Order_ID { set { _orderId = value; } }

        /// <summary>
        /// Starts as an empty object, so the form has something to index even if no caller assigns
        /// Edit_Data.
        /// </summary>
        private FST_Data _editData = new FST_Data();
        //共通項目 アイテム部Labelの配列
        private Label[] _lblItemArray = new Label[10];
        //共通項目 単位部Labelの配列
        private Label[] _lblItemUnitArray = new Label[10];
        //共通項目 値部TextBoxの配列
        private TextBox[] _txtItemArray = new TextBox[10];
        //共通項目Panelの数値入力欄用のポップアップメニューの配列
        private ToolStripItem[] _MenuArray = new ToolStripItem[10];
        /// <summary>
        /// Starts as a detached instance and is replaced by the real parent in Load. Until then,
        /// modified flags, focus jumps and popup placement all go to that detached instance.
        /// </summary>
        private Form_EditMain _editMain = new Form_EditMain();

        public Form15_CommonItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面のロード後に画面セットアップ
        /// </summary>
        private void Form15_CommonItem_Load(object sender, EventArgs e)
        {
            try
            {
                // Guards against Edit_Data having been set to null. The steps below then run in a
                // fixed order: the arrays must exist before names, menus and values are written
                // through them.
                if (_editData == null)
                    _editData = new FST_Data();
                //各コントロールを配列に格納する
                Init_Control_Array();
                //共通項目画面にIdの名前を設定する。
                Init_Control_String();
                //右クリックメニューのセットアップ
                Init_Control_Menu();
                //共通項目画面にデータを設定する。
                UpdateTxtData();
                //比較表示が有効な場合相違点チェック(黄色)とインプットの制限
                if (bForCompare)
                {
                    // Visits all ten boxes, including hidden ones, so every box is read-only in
                    // compare mode.
                    for (int n = 0; n < _txtItemArray.Length; n++)
                    {
                        _txtItemArray[n].ReadOnly = true;

                        // The Count check stops a short or absent diff list from throwing. Rows
                        // that have no entry keep their normal color.
                        if (bDiffList != null && bDiffList.Count > n && !bDiffList[n])
                            _txtItemArray[n].BackColor = Color.Yellow;
                    }
                }
                // Looks up the enclosing edit window after the setup above. This lookup does not
                // run if one of the setup steps throws.
                var ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
                if (ctrl != null)
                    _editMain = ctrl as Form_EditMain;
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }
        }
        /// <summary>
        /// 値テキストボックスフォーカス離脱処理
        /// </summary>
        private void txtItem_Leave(object sender, EventArgs e)
        {
            try
            {
                int idx = GetItemIndex(sender);
                if (idx == -1)
                    return;
                ItemInputFinished(idx);
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }
        }
        /// <summary>
        /// 値テキストボックスの入力キー制御
        /// </summary>
        private void txtItem_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Blocks every key outside the digits '0'-'9' first. The checks that follow then
                // re-allow minus, the locale's decimal point, backspace (0x08) and Ctrl+C (0x03).
                if ((e.KeyChar < 0x30) || (e.KeyChar > 0x39))
                    e.Handled = true;
                if (e.KeyChar == '-')
                    e.Handled = false;
                if (e.KeyChar == CommonFunc.GetDecimalPointChar())
                    e.Handled = false;
                if (e.KeyChar == 0x08)
                    e.Handled = false;
                if (e.KeyChar == 0x03)
                    e.Handled = false;
                // Ctrl+V (22) is let through only when CopyPaste.IsText accepts the clipboard
                // text; otherwise the paste key stays blocked.
                if (e.KeyChar == 22 && CopyPaste.IsText(System.Windows.Forms.Clipboard.GetText()))
                    e.Handled = false;
                // Enter commits the same way leaving the box does. It then selects the whole
                // redisplayed text, so the user can type a new value straight over it.
                if (e.KeyChar == '\r')
                {
                    int idx = GetItemIndex(sender);
                    if (idx == -1)
                        return;
                    ItemInputFinished(idx);
                    _txtItemArray[idx].SelectionStart = 0;
                    _txtItemArray[idx].SelectionLength = _txtItemArray[idx].Text.Length;
                }
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }

        }
        /// <summary>
        /// 制限付き引数入力ポップアップの起動
        /// </summary>
        private void menuPopup_SclInput_Click(object sender, EventArgs e)
        {
            try
            {
                // The clicked button is matched by reference against _MenuArray. An unknown sender
                // yields -1, which ShowInputSingle rejects.
                int idx = GetMenuIndex(sender);

                ShowInputSingle(idx);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 制限付き引数入力ポップアップの起動
        /// </summary>
        private bool ShowInputSingle(int nIdx)
        {
            // Fetches the item definitions and the raw user values for the block selected by
            // _orderId.
            CommonTemplate3_2Info tp3_2Info = _editData.m_Info.m_ComTp3_2[_orderId];
            CommonTemplate3_2Data tp3_2Data = _editData.m_User.m_ComTp3_2[_orderId];
            //共通項目画面の値入力フォームの生成
            Form_LimitInput inputForm = new Form_LimitInput();
            // Registers the popup with the parent's scroll form before the index check. The
            // registration therefore happens even when the method returns false.
            _editMain.ScrollForm.LimitInputForm = inputForm;
            //エラーチェック
            if (nIdx == -1)
                return false;
            ItemInfoEx info = tp3_2Info.m_arItemInfo[nIdx];
            //値入力フォームの生成
            Point p = Control.MousePosition;
            Rectangle r = GetEditMainRectangle();
            // Opens the popup at the mouse position, pulled back so it stays inside the edit
            // window. For example, with a window right edge of 800, a popup width of 200 and a
            // mouse X of 700, the popup's X becomes 600.
            if ((p.X + inputForm.Width) > r.Right)
                p.X = r.Right - inputForm.Width;
            if ((p.Y + inputForm.Height) > r.Bottom)
                p.Y = r.Bottom - inputForm.Height;

            // Converts the stored raw item to an integer. The popup's limits, current value and
            // display converter all come from the same item definition.
            int iCurrentValue = info.m_ItmData.Hex2Int(tp3_2Data.m_arItemData[nIdx]);

            inputForm.StartPosition = FormStartPosition.Manual;
            inputForm.Location = p;
            inputForm.ShowInTaskbar = false;
            inputForm.CallBack_StringConverEx = new Hex2PhyStrEx(info.m_ItmData.Hex2PhyStr);
            inputForm.Max_Value = info.m_ItmData.GetUpLimitInt();
            inputForm.Min_Value = info.m_ItmData.GetLoLimitInt();
            inputForm.Upper_Limit = info.m_ItmData.GetUpLimitInt();
            inputForm.Lower_Limit = info.m_ItmData.GetLoLimitInt();
            inputForm.Current_Value = iCurrentValue;
            inputForm.Grid_Label = _lblItemUnitArray[nIdx].Text;
            inputForm.ChangeLayout();
            // The row index travels in Tag as a string, so the popup carries the row index of this
            // form.
            inputForm.Tag = nIdx.ToString();
            inputForm.Owner = this;
            inputForm.Show();

            return true;
        }
        /// <summary>
        /// 指定値とテキストボックスを更新する
        /// </summary>
        private bool TextBoxValueSet(int nIdx, int value)
        {
            CommonTemplate3_2Data tp3_2Data = _editData.m_User.m_ComTp3_2[_orderId];
            // Rejects an index outside the raw item array, so a message carrying an invalid WParam
            // changes nothing.
            if (nIdx < 0 || nIdx >= tp3_2Data.m_arItemData.Count())
                return false;
            if (tp3_2Data.m_arItemData[nIdx] != value)
            {
                // The int is cast to ushort here, so only the low 16 bits of the value are stored.
                tp3_2Data.m_arItemData[nIdx] = (ushort)value;
                SettingDataChanged();
            }
            // Redisplays every row and then returns focus to the edited box, even when the value
            // was unchanged.
            UpdateTxtData();
            _txtItemArray[nIdx].Focus();
            return true;
        }

        private int SwitchCtrl(ToolStripItem tmp)
        {
            int Idx = -1;
            // Reads the row index from the item name after its first letter. For example, the name
            // "P3" yields 3, which selects txtItem4.
            int.TryParse(tmp.Name.Substring(1), out Idx);

            return Idx;
        }
        private void menuItem_Copy_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripItem btn = (ToolStripItem)sender;
                int Idx = SwitchCtrl(btn);
                // The range check keeps an out-of-range name from indexing past the ten boxes.
                if (Idx >= 0 && Idx < _txtItemArray.Length)
                    CopyPaste.TextCopy(_txtItemArray[Idx]);
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }
        }
        private void menuItem_Paste_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripItem btn = (ToolStripItem)sender;
                int Idx = SwitchCtrl(btn);
                if (Idx >= 0 && Idx < _txtItemArray.Length)
                    CopyPaste.TextPaste(_txtItemArray[Idx]);
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }
        }
        /// <summary>
        /// 各コントロールを配列に格納する
        /// </summary>
        private bool Init_Control_Array()
        {
            //各配列に格納
            _lblItemArray[0] = lblItem1;
            _lblItemArray[1] = lblItem2;
            _lblItemArray[2] = lblItem3;
            _lblItemArray[3] = lblItem4;
            _lblItemArray[4] = lblItem5;
            _lblItemArray[5] = lblItem6;
            _lblItemArray[6] = lblItem7;
            _lblItemArray[7] = lblItem8;
            _lblItemArray[8] = lblItem9;
            _lblItemArray[9] = lblItem10;

            _txtItemArray[0] = txtItem1;
            _txtItemArray[1] = txtItem2;
            _txtItemArray[2] = txtItem3;
            _txtItemArray[3] = txtItem4;
            _txtItemArray[4] = txtItem5;
            _txtItemArray[5] = txtItem6;
            _txtItemArray[6] = txtItem7;
            _txtItemArray[7] = txtItem8;
            _txtItemArray[8] = txtItem9;
            _txtItemArray[9] = txtItem10;

            _lblItemUnitArray[0] = lblItem1Unit;
            _lblItemUnitArray[1] = lblItem2Unit;
            _lblItemUnitArray[2] = lblItem3Unit;
            _lblItemUnitArray[3] = lblItem4Unit;
            _lblItemUnitArray[4] = lblItem5Unit;
            _lblItemUnitArray[5] = lblItem6Unit;
            _lblItemUnitArray[6] = lblItem7Unit;
            _lblItemUnitArray[7] = lblItem8Unit;
            _lblItemUnitArray[8] = lblItem9Unit;
            _lblItemUnitArray[9] = lblItem10Unit;

            // Hides the rows that the block does not use. For example, an item count of 4 hides
            // rows 4 to 9, which are Item5 to Item10. A count of 10 or more hides nothing.
            for (int n = _editData.m_Info.m_ComTp3_2[_orderId].m_nItemNum; n < 10; n++)
            {
                _lblItemArray[n].Visible = false;
                _txtItemArray[n].Visible = false;
                _lblItemUnitArray[n].Visible = false;
            }
            return true;
        }
        /// <summary>
        /// 共通項目画面にIdの名前を設定する。
        /// </summary>
        private bool Init_Control_String()
        {
            CommonTemplate3_2Info tp3_2Info = _editData.m_Info.m_ComTp3_2[_orderId];
            //共通項目画面にIdの名前を設定する
            for (int n = 0; n < tp3_2Info.m_nItemNum; n++)
            {
                // Language.JudgeStr chooses between the item's _J and _E names, and "----" is
                // passed as the third argument.
                _lblItemArray[n].Text = Language.JudgeStr(tp3_2Info.m_arItemInfo[n].m_strItemName_J, tp3_2Info.m_arItemInfo[n].m_strItemName_E, "----");
                // Wraps the unit in parentheses. For example, a unit string of "X" displays as
                // "(X)".
                _lblItemUnitArray[n].Text = "(" + tp3_2Info.m_arItemInfo[n].m_ItmData.m_strUnit + ")";
            }
            return true;
        }
        /// <summary>
        /// 右クリックメニューのセットアップ
        /// </summary>
        private bool Init_Control_Menu()
        {
            ContextMenuStrip ctrlPopup_menu = null;
            ToolStripItem ctrl_cpBtn = null;
            ToolStripItem ctrl_ppBtn = null;
            ToolStripItem ctrl_sclBtn = null;
            // Builds a menu for all ten boxes, hidden ones included, so every index in _MenuArray
            // is filled. GetMenuIndex relies on this.
            for (int nIdx = 0; nIdx < 10; nIdx++)
            {
                // メニューの初期化
                ctrl_cpBtn = new System.Windows.Forms.ToolStripButton();
                ctrl_ppBtn = new System.Windows.Forms.ToolStripButton();
                ctrl_sclBtn = new System.Windows.Forms.ToolStripButton();
                ctrlPopup_menu = new System.Windows.Forms.ContextMenuStrip();
                //制限付き引数入力呼び出しボタン初期化
                ctrl_sclBtn.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
                ctrl_sclBtn.Click += new System.EventHandler(this.menuPopup_SclInput_Click);
                ctrl_sclBtn.Width += 40;
                ctrlPopup_menu.ShowImageMargin = false;
                ctrlPopup_menu.Items.Add(ctrl_sclBtn);
                //コピーボタン初期化
                ctrl_cpBtn.Text = Language.GetString(StringID.STR_POPUP_COPY);
                //貼り付けボタン初期化
                ctrl_ppBtn.Text = Language.GetString(StringID.STR_POPUP_PASTE);
                ctrl_cpBtn.Width += 40;
                ctrl_ppBtn.Width += 40;

                //初期化したコントロールのNameに番号を持たせる。
                ctrl_cpBtn.Name = string.Format("C{0}", nIdx);
                // The letter prefix with the row number lets the copy and paste handlers recover
                // the row through SwitchCtrl.
                ctrl_ppBtn.Name = string.Format("P{0}", nIdx);


                ctrl_cpBtn.Click += new System.EventHandler(this.menuItem_Copy_Click);
                ctrl_ppBtn.Click += new System.EventHandler(this.menuItem_Paste_Click);

                ctrlPopup_menu.Items.Add(ctrl_cpBtn);
                ctrlPopup_menu.Items.Add(ctrl_ppBtn);
                //比較表示の場合左クリック、読み込みメニューを無効にする。
                if (bForCompare)
                {
                    // In compare mode the input and paste entries are disabled, and copy stays
                    // usable.
                    ctrl_sclBtn.Enabled = false;
                    ctrl_ppBtn.Enabled = false;
                }
                //作ったコントロールの配列格納
                _MenuArray[nIdx] = ctrl_sclBtn;
                //値測テキストボックスにメニューをセットする
                _txtItemArray[nIdx].ContextMenuStrip = ctrlPopup_menu;
                // Mono's TextBox keeps a menu of its own that wins over ContextMenuStrip; Windows has none.
                _txtItemArray[nIdx].ContextMenu = null;
            }
            return true;
        }
        /// <summary>
        /// 起動したメニューのコントロールから、メニューのIndex取得
        /// </summary>
        /// <param name="sender"> 起動したメニューのコントロール</param>
        private int GetMenuIndex(object sender)
        {
            int nIdx;
            for (nIdx = 0; nIdx < 10; nIdx++)
            {
                // Compares by reference. The search returns the first match and falls back to -1.
                if (_MenuArray[nIdx].Equals(sender))
                    return nIdx;
            }
            return -1;

        }
        /// <summary>
        /// 起動したコントロールから、IDのIndex取得
        /// </summary>
        /// <param name="sender">起動したコントロール</param>
        private int GetItemIndex(object sender)
        {
            int nIdx;
            for (nIdx = 0; nIdx < 10; nIdx++)
            {
                // Compares by reference. Any sender that is not one of the ten boxes, such as
                // null, gives -1, and callers then skip the commit.
                if (_txtItemArray[nIdx].Equals(sender))
                    return nIdx;
            }
            return -1;

        }
        /// <summary>
        /// 共通項目画面にEコードのデータを設定する
        /// </summary>
        private bool UpdateTxtData()
        {
            CommonTemplate3_2Info tp3_2Info = _editData.m_Info.m_ComTp3_2[_orderId];
            CommonTemplate3_2Data tp3_2Data = _editData.m_User.m_ComTp3_2[_orderId];
            //共通項目フォームにEコードの表示をする
            for (int nIdx = 0; nIdx < tp3_2Info.m_nItemNum; nIdx++)
            {
                ItemInfoEx itemInfo = tp3_2Info.m_arItemInfo[nIdx];
                // Overwrites the box text with the raw value converted back to a physical string.
                // Any unparsed or out-of-range typing is replaced here.
                _txtItemArray[nIdx].Text = itemInfo.m_ItmData.Hex2PhyStr(tp3_2Data.m_arItemData[nIdx]);
            }
            return true;
        }
        /// <summary>
        /// 値入力が終わった後の処理
        /// </summary>
        /// <param name="nIdx">項目のIndex</param>
        private bool ItemInputFinished(int nIdx)
        {
            CommonTemplate3_2Info tp3_2Info = _editData.m_Info.m_ComTp3_2[_orderId];
            CommonTemplate3_2Data tp3_2Data = _editData.m_User.m_ComTp3_2[_orderId];
            ItemInfoEx itemInfo = tp3_2Info.m_arItemInfo[nIdx];
            try
            {
                //上下限値を制御した後の項目を取得
                Double dblVal = Convert.ToDouble(_txtItemArray[nIdx].Text);
                // Clamps the parsed number into the item's physical range and then converts it to
                // the 16-bit raw form. Text that does not parse throws, is logged, and leaves the
                // stored value unchanged.
                dblVal = CommonFunc.GetLimit(itemInfo.m_ItmData.GetLoLimitPhy(), itemInfo.m_ItmData.GetUpLimitPhy(), dblVal);
                UInt16 value = itemInfo.m_ItmData.Phy2Hex(dblVal);
                //如果改变了值就执行
                if (tp3_2Data.m_arItemData[nIdx] != value)
                {
                    // Writes the value and flags a change only when the raw value actually
                    // differs.
                    tp3_2Data.m_arItemData[nIdx] = value;
                    SettingDataChanged();
                }
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }
            // Runs even after a parse failure, so the box always ends up showing the stored value.
            UpdateTxtData();
            return true;
        }
        /// <summary>
        /// 変更点有りフラグを立てて、表示タイトルも変更する
        /// </summary>
        private bool SettingDataChanged()
        {
            // Marks the parent edit window as modified through the Form_EditMain set in Load.
            _editMain.SetModifiedFlg(true);
            return true;
        }
        private Rectangle GetEditMainRectangle()
        {
            // Supplies the screen rectangle of the edit window, which ShowInputSingle uses to keep
            // its popup inside.
            Size s = _editMain.Size;
            return new Rectangle(_editMain.Location, s);
        }
        /// <summary>
        /// 親タブフォームの設定項目スクロール可否を有効にする
        /// </summary>
        private void Form15_CommonItem_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.Visible)
                    return;
                // Runs only while the form is visible. It asks the enclosing tab control to
                // refresh its scroll state and then clears that control's Tag.
                Control ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (ctrl == null)
                    return;
                ((TabCtrol)ctrl).SetScrollStatus();
                ctrl.Tag = null;
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }
        }

        /// <summary>
        /// 項目入力フォームの強制フォーカス
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // フォーカスの移動に対応するUIコマンドであるかどうかを判断します。
                if (keyData == Keys.Tab)
                {
                    int nDispItemNum = _editData.m_Info.m_ComTp3_2[_orderId].m_nItemNum;
                    // Tab pressed on the last visible row jumps to the edit window's first control
                    // and consumes the key. With an item count of 0 the index -1 throws; the
                    // exception is logged and the key is passed on.
                    if (_txtItemArray[nDispItemNum - 1].Focused)
                    {
                        _editMain.FouceFirstControl();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// WindowsMessage
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                const int WM_USER = 0x0400;
                // WParam is read as the row index and LParam as the raw value. Every other message
                // goes to the base handler.
                if (m.Msg == (WM_USER + 0x109))
                    TextBoxValueSet((int)m.WParam, (int)m.LParam);
                else
                    base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
            }
        }

        public void Init()
        {
            // Re-runs the full Load setup with null arguments. Each call builds new context menus
            // for all ten rows.
            Form15_CommonItem_Load(null, null);
        }
        public void SetTbData(int num) { }
        /// <summary>
        /// Fills the same fields as the inherited GenSingInputData and adds nothing; DataView
        /// returns an instance of it.
        /// </summary>
        public class InputData : GenSingInputData
        {
            public InputData() : base() { }
        }
    }
}
