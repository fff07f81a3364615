/*
 * Edits the values of one common-template-3 entry, chosen by m_nOrderId inside m_editData, as up
 * to ten rows of a name label, a numeric text box and a unit label. Load maps the designer
 * controls into arrays, hides rows past m_nItemNum, fills names and units, gives each box a
 * context menu, and shows each stored byte converted to text. A typed value is committed on Leave
 * or Enter through ItemInputFinished, and a value from the scroll-input window arrives as message
 * 1289 through WndProc and TextBoxValueSet. Both routes store a byte in m_User, flag the edit main
 * as modified and redraw. Edit_Data and Order_ID must be set before Load or Init, because nearly
 * every method indexes m_ComTp3[m_nOrderId].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class Form12_CommonItem : Form, Form_Interface
    {
        #region 定数定義

        /// <summary>
        /// オーダーID
        /// </summary>
        private int m_nOrderId = 0;

        /// <summary>
        /// Holds the item definitions (m_Info) and the user's values (m_User). Both are read by
        /// index m_nOrderId. Load replaces a null value with a new FST_Data.
        /// </summary>
        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// The three row arrays are indexed 0 to 9 in screen order. They hold null until
        /// Init_Control_Array runs, so DataView and the index lookups depend on Load having run
        /// first.
        /// </summary>
        private Label[] m_lblItem = new Label[10];
        private Label[] m_lblItemUnit = new Label[10];
        private TextBox[] m_txtItem = new TextBox[10];
        /// <summary>
        /// Holds only each row's scroll-input menu item, so GetMenuIndex can map a click back to
        /// its row. The copy and paste items are found by name instead.
        /// </summary>
        private ToolStripItem[] m_Menu = new ToolStripItem[10];
        /// <summary>
        /// Starts as a standalone Form_EditMain and is replaced in Load when an ancestor of that
        /// type is found. Modified flags, dialog placement and Tab wrapping all go through this
        /// reference.
        /// </summary>
        private Form_EditMain _editMain = new Form_EditMain();
        #endregion

        #region プロパティ
        /// <summary>
        /// 設定値をセットします。
        /// </summary>
        public FST_Data Edit_Data
        {
            set { m_editData = value; }
            get { return m_editData; }
        }

        /// <summary>
        /// 設定値をセットします。
        /// Orderidをセットする。
        /// ダイアログは設定値に従って、初期化されます。
        /// </summary>
        public int Order_ID
        {
            // Write-only. It selects the same entry in m_Info.m_ComTp3 and m_User.m_ComTp3.
            set { m_nOrderId = value; }
        }

        /// <summary>
        /// 比較ツールから表示するかどうか
        /// </summary>
        public bool bForCompare { set; get; }
        /// <summary>
        /// One flag per row. In compare mode, a false entry paints that row's box yellow. Rows past
        /// the list's length keep their colour.
        /// </summary>
        public List<bool> bDiffList { get; set; }
        public bool IsHeaderDiff { get; set; }
        /// <summary>
        /// All six tab captions are null; this form supplies no tab titles.
        /// </summary>
        public String Tab1Text
        {
            get { return null; }
        }
        public String Tab2Text
        {
            get { return null; }
        }

        public String Tab3Text
        {
            get { return null; }
        }

        public String Tab4Text
        {
            get { return null; }
        }

        public String Tab5Text
        {
            get { return null; }
        }

        public String Tab6Text
        {
            get { return null; }
        }


        /// <summary>
        /// Builds a fresh snapshot on each read: label text, unit text and box text for all ten
        /// rows, then trims to m_nItemNum. For example, m_nItemNum 4 yields three arrays of length
        /// 4. If m_nItemNum exceeds 10, no trimming happens.
        /// </summary>
        public object DataView
        {
            get
            {
                InputData data = new InputData();
                List<String> labelData = new List<string>();
                foreach (Label lbl in m_lblItem)
                {
                    labelData.Add(lbl.Text);
                }

                data.itemLabel = labelData.ToArray();

                labelData = new List<string>();
                foreach (Label lbl in m_lblItemUnit)
                {
                    labelData.Add(lbl.Text);
                }
                data.itemUnit = labelData.ToArray();

                labelData = new List<string>();
                foreach (TextBox tb in m_txtItem)
                {
                    labelData.Add(tb.Text);
                }
                data.txtItems = labelData.ToArray();

                //項目数による、リサイズす
                int item_Num = m_editData.m_Info.m_ComTp3[m_nOrderId].m_nItemNum;
                if (item_Num <= data.itemUnit.Length)
                {
                    Array.Resize(ref data.itemLabel, item_Num);
                    Array.Resize(ref data.itemUnit, item_Num);
                    Array.Resize(ref data.txtItems, item_Num);
                }
                return data;
            }
        }
        #endregion

        public Form12_CommonItem()
        {
            InitializeComponent();
        }

        #region イベント処理

        /// <summary>
        /// The order matters here. The control arrays must be filled before the string, menu and
        /// text setup, because all three index into them.
        /// </summary>
        private void Form12_CommonItem_Load(object sender, EventArgs e)
        {
            if (m_editData == null)
            {
                m_editData = new FST_Data();
            }

            Init_Control_Array();

            Init_Control_String();

            Init_Control_Menu();

            UpdateTxtData();

            // Compare mode makes every box read-only, including hidden rows, and marks the
            // differing ones.
            if (bForCompare)
            {
                for (int i = 0; i < m_txtItem.Length; i++)
                {
                    m_txtItem[i].ReadOnly = true;
                    if (bDiffList != null && bDiffList.Count > i)
                    {
                        if (!bDiffList[i])
                        {
                            m_txtItem[i].BackColor = Color.Yellow;
                        }

                    }

                }
            }

            // Looks up the owning edit main. If none is found, _editMain keeps its own placeholder
            // instance.
            Control parent = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (parent != null)
            {
                _editMain = parent as Form_EditMain;
            }
        }

        /// <summary>
        /// Leaving a box commits its text. Senders that are not one of the ten boxes are ignored.
        /// </summary>
        private void txtItem_Leave(object sender, EventArgs e)
        {


            int nIdx = GetItemIndex(sender);
            if (nIdx == -1)
            {
                return;
            }
            ItemInputFinished(nIdx);
        }

        /// <summary>
        /// Digits pass through. Every other key is blocked first, then reopened for '-', the
        /// culture's decimal point, backspace (0x08), Ctrl+C (0x03), and Ctrl+V (0x16) when the
        /// clipboard text passes CopyPaste.IsText. Sign and point may still be typed anywhere or
        /// more than once; ItemInputFinished discards text that fails to parse.
        /// </summary>
        private void txtItem_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                e.Handled = true;
            }

            if (e.KeyChar == '-')
            {
                e.Handled = false;
            }

            if (e.KeyChar == CommonFunc.GetDecimalPointChar())
            {
                e.Handled = false;
            }

            if (e.KeyChar == 0x08) { e.Handled = false; }
            if (e.KeyChar == 0x03) { e.Handled = false; }
            if (e.KeyChar == 0x16)
            {
                if (CopyPaste.IsText(Clipboard.GetText()))
                {
                    e.Handled = false;
                }
            }
            // Enter stays marked handled, so no character is inserted. It commits like Leave, then
            // selects the whole redrawn text for the next entry.
            if (e.KeyChar == 0x0d)
            {
                int nIdx = GetItemIndex(sender);
                if (nIdx == -1)
                {
                    return;
                }
                ItemInputFinished(nIdx);
                m_txtItem[nIdx].SelectionStart = 0;
                m_txtItem[nIdx].SelectionLength = m_txtItem[nIdx].Text.Length;
            }
        }

        /// <summary>
        /// ポップアップメニューの入力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuPopup_SclInput_Click(object sender, EventArgs e)
        {
            // A lookup miss or any error while opening the dialog is swallowed, so the menu click
            // does nothing.
            try
            {
                int nIdx = GetMenuIndex(sender);
                ShowInputSingle(nIdx);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// スクロール入力表示する
        /// </summary>
        /// <param name="nIdx">位置</param>
        /// <returns></returns>
        private bool ShowInputSingle(int nIdx)
        {
            // Opens a non-modal limit-input dialog for row nIdx at the mouse position. Its range
            // and starting value come from the item's integer limits and the stored byte. The row
            // index goes in Tag and this form becomes the Owner.
            CommonTemplate3Info tableInfo = m_editData.m_Info.m_ComTp3[m_nOrderId];
            CommonTemplate3Data userData = m_editData.m_User.m_ComTp3[m_nOrderId];

            Form_LimitInput frm = new Form_LimitInput();
            // The new dialog is registered on the edit main's scroll form before the index check,
            // so this happens even when the method returns false.
            _editMain.ScrollForm.LimitInputForm = frm;

            if (nIdx == -1)
            {
                return false;
            }

            // テーブル情報
            ItemInfo info = tableInfo.m_arItemInfo[nIdx];
            // ダイアログ表示位置
            Point point = MousePosition;
            Rectangle rect = GetEditMainRectangle();
            // Shifts the dialog so its right and bottom edges stay inside the edit main. For
            // example, mouse X 900, width 200 and Right 1000 give X 800.
            if ((point.X + frm.Width) > rect.Right)
            {
                point.X = rect.Right - frm.Width;
            }
            if ((point.Y + frm.Height) > rect.Bottom)
            {
                point.Y = rect.Bottom - frm.Height;
            }
            // 小数点対応
            int hex = info.m_ItmData.Hex2Int(userData.m_arItemData[nIdx]);
            // スクロール入力
            frm.StartPosition = FormStartPosition.Manual;
            frm.Location = point;
            frm.ShowInTaskbar = false;
            // Lets the dialog show raw values in the same physical text form the boxes use.
            frm.CallBack_StringConver = info.m_ItmData.Hex2PhyStr;
            frm.Max_Value = info.m_ItmData.GetUpLimitInt();
            frm.Min_Value = info.m_ItmData.GetLoLimitInt();
            frm.Upper_Limit = info.m_ItmData.GetUpLimitInt();
            frm.Lower_Limit = info.m_ItmData.GetLoLimitInt();
            frm.Current_Value = hex;
            frm.Grid_Label = m_lblItemUnit[nIdx].Text;
            frm.ChangeLayout();
            frm.Tag = nIdx.ToString();
            frm.Owner = this;
            frm.Show();
            return true;
        }

        /// <summary>
        /// 編集欄の値をセットする。
        /// 必要ならば再描画する。
        /// </summary>
        /// <param name="nIdx">位置</param>
        /// <param name="value">値</param>
        /// <returns></returns>
        private bool TextBoxValueSet(int nIdx, int value)
        {
            // Rejects an index outside the stored byte array. Only a changed value is written and
            // flagged as modified, but the boxes are redrawn and focus moves to the row either
            // way.
            CommonTemplate3Data userData = m_editData.m_User.m_ComTp3[m_nOrderId];

            if ((nIdx < 0) || (nIdx >= userData.m_arItemData.Count()))
            {
                return false;
            }
            // 編集データが変更した場合は、Byte配列にセットし、データを更新する
            if (userData.m_arItemData[nIdx] != value)
            {
                userData.m_arItemData[nIdx] = (byte)value;
                SettingDataChanged();
            }
            // 再描画する
            UpdateTxtData();
            // 編集欄にフォーカスを持たせる
            m_txtItem[nIdx].Focus();
            return true;
        }

        /// <summary>
        /// メニュー項目名から位置を取得する
        /// </summary>
        /// <param name="tmp">メニュー項目</param>
        /// <returns>位置</returns>
        private int SwitchCtrl(ToolStripItem tmp)
        {
            // Reads the row number after the one-letter prefix, so the name "C3" gives 3.
            int pos = -1;
            int.TryParse(tmp.Name.Substring(1), out pos);
            return pos;
        }

        /// <summary>
        /// コピーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Copy_Click(object sender, EventArgs e)
        {
            // Copies from the row named by the clicked item. Out-of-range positions are ignored.
            ToolStripItem tmp = (ToolStripItem)sender;
            int nPos = SwitchCtrl(tmp);
            if ((nPos >= 0) && (nPos < m_txtItem.Length))
            {
                CopyPaste.TextCopy(m_txtItem[nPos]);
            }
        }

        /// <summary>
        /// 貼り付けイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Paste_Click(object sender, EventArgs e)
        {
            // Pastes into the row named by the clicked item, under the same range check as copy.
            ToolStripItem tmp = (ToolStripItem)sender;
            int nPos = SwitchCtrl(tmp);
            if ((nPos >= 0) && (nPos < m_txtItem.Length))
            {
                CopyPaste.TextPaste(m_txtItem[nPos]);
            }
        }
        #endregion

        #region ファンクション処理
        /// <summary>
        /// コントロール配列を初期化する
        /// </summary>
        private void Init_Control_Array()
        {
            //項目名
            m_lblItem[0] = lblItem1;
            m_lblItem[1] = lblItem2;
            m_lblItem[2] = lblItem3;
            m_lblItem[3] = lblItem4;
            m_lblItem[4] = lblItem5;
            m_lblItem[5] = lblItem6;
            m_lblItem[6] = lblItem7;
            m_lblItem[7] = lblItem8;
            m_lblItem[8] = lblItem9;
            m_lblItem[9] = lblItem10;

            m_txtItem[0] = txtItem1;
            m_txtItem[1] = txtItem2;
            m_txtItem[2] = txtItem3;
            m_txtItem[3] = txtItem4;
            m_txtItem[4] = txtItem5;
            m_txtItem[5] = txtItem6;
            m_txtItem[6] = txtItem7;
            m_txtItem[7] = txtItem8;
            m_txtItem[8] = txtItem9;
            m_txtItem[9] = txtItem10;

            m_lblItemUnit[0] = lblItem1Unit;
            m_lblItemUnit[1] = lblItem2Unit;
            m_lblItemUnit[2] = lblItem3Unit;
            m_lblItemUnit[3] = lblItem4Unit;
            m_lblItemUnit[4] = lblItem5Unit;
            m_lblItemUnit[5] = lblItem6Unit;
            m_lblItemUnit[6] = lblItem7Unit;
            m_lblItemUnit[7] = lblItem8Unit;
            m_lblItemUnit[8] = lblItem9Unit;
            m_lblItemUnit[9] = lblItem10Unit;

            // Hides rows m_nItemNum through 9. For example, m_nItemNum 7 hides Item8 to Item10. A
            // count of 10 or more hides nothing.
            int remainingNum = m_editData.m_Info.m_ComTp3[m_nOrderId].m_nItemNum;
            //項目数を超える項目を非表示にする
            //arrayの要素は最大10個です
            for (int i = remainingNum; i < 10; ++i)
            {
                m_lblItem[i].Visible = false;
                m_txtItem[i].Visible = false;
                m_lblItemUnit[i].Visible = false;
            }
        }

        /// <summary>
        /// 項目名と単位の初期化
        /// </summary>
        private void Init_Control_String()
        {
            // Sets text only for the first m_nItemNum rows; the rest keep their designer
            // placeholders. A unit such as "mm" is shown as "(mm)".
            CommonTemplate3Info tableInfo = m_editData.m_Info.m_ComTp3[m_nOrderId];

            int nItemNum = tableInfo.m_nItemNum;

            for (int i = 0; i < nItemNum; i++)
            {
                // Both language variants of the name are passed, with "----" as the third
                // argument.
                m_lblItem[i].Text = Language.JudgeStr(tableInfo.m_arItemInfo[i].m_strItemName_J,
                                                  tableInfo.m_arItemInfo[i].m_strItemName_E, "----");
                m_lblItemUnit[i].Text = "(" + tableInfo.m_arItemInfo[i].m_ItmData.m_strUnit + ")";
            }


        }

        /// <summary>
        /// コンテキストを初期化する
        /// </summary>
        private void Init_Control_Menu()
        {
            // Gives each of the ten boxes its own menu with scroll input, copy and paste. Copy and
            // paste are named "C"+i and "P"+i so SwitchCtrl can recover the row. In compare mode,
            // scroll input and paste are disabled and only copy stays usable.
            ContextMenuStrip menu = null;
            ToolStripItem item0 = null;
            ToolStripItem item1 = null;
            ToolStripItem item2 = null;
            for (int i = 0; i < 10; i++)
            {
                item0 = new ToolStripButton();
                item1 = new ToolStripButton();
                item2 = new ToolStripButton();

                menu = new ContextMenuStrip();

                item0.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
                item0.Click += new System.EventHandler(this.menuPopup_SclInput_Click);
                // Each item is widened by 40 from its default width.
                item0.Width += 40;

                menu.ShowImageMargin = false;

                menu.Items.Add(item0);

                item1.Text = Language.GetString(StringID.STR_POPUP_COPY);
                item2.Text = Language.GetString(StringID.STR_POPUP_PASTE);
                item1.Width += 40;
                item2.Width += 40;

                item1.Name = "C" + i;
                item2.Name = "P" + i;

                item1.Click += new EventHandler(menuItem_Copy_Click);
                item2.Click += new EventHandler(menuItem_Paste_Click);

                menu.Items.Add(item1);
                menu.Items.Add(item2);


                if (bForCompare)
                {
                    item0.Enabled = false;
                    item2.Enabled = false;
                }
                m_Menu[i] = item0;
                m_txtItem[i].ContextMenuStrip = menu;
                // Mono's TextBox keeps a menu of its own that wins over ContextMenuStrip; Windows has none.
                m_txtItem[i].ContextMenu = null;
            }
        }

        /// <summary>
        /// メニューコントロールのインデックスを返す
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <returns>メニューコントロールのインデックス</returns>
        private int GetMenuIndex(Object sender)
        {
            // Matches the sender by reference against each row's scroll-input item. It returns -1
            // when none matches.
            for (int i = 0; i < 10; i++)
            {
                if (m_Menu[i].Equals(sender))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 編集欄のインデックスを返す
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <returns>編集欄のインデックス</returns>
        private int GetItemIndex(Object sender)
        {
            // Matches the sender by reference against the ten boxes. It returns -1 when none
            // matches.
            for (int i = 0; i < 10; i++)
            {
                if (m_txtItem[i].Equals(sender))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 編集欄の更新
        /// </summary>
        private void UpdateTxtData()
        {
            // Rewrites the first m_nItemNum boxes from the stored bytes through Hex2PhyStr. Any
            // text not yet committed is replaced.
            CommonTemplate3Info tableInfo = m_editData.m_Info.m_ComTp3[m_nOrderId];
            CommonTemplate3Data userData = m_editData.m_User.m_ComTp3[m_nOrderId];
            for (int i = 0; i < tableInfo.m_nItemNum; i++)
            {
                ItemInfo info = tableInfo.m_arItemInfo[i];
                m_txtItem[i].Text = info.m_ItmData.Hex2PhyStr(userData.m_arItemData[i]);
            }
        }

        /// <summary>
        /// テキスト入力完了時の処理
        /// </summary>
        /// <param name="nIdx">アイテムのインデックス</param>
        private void ItemInputFinished(int nIdx)
        {
            // テーブルタイプ3情報を取得
            CommonTemplate3Info tableInfo = m_editData.m_Info.m_ComTp3[m_nOrderId];
            CommonTemplate3Data userData = m_editData.m_User.m_ComTp3[m_nOrderId];

            ItemInfo info = tableInfo.m_arItemInfo[nIdx];
            // Text that fails to parse, such as empty, "-" or "1.2.3", throws and is swallowed.
            // The stored byte stays unchanged, and the redraw below puts the previous value back
            // in the box.
            try
            {
                double dVal = Convert.ToDouble(m_txtItem[nIdx].Text);
                dVal = CommonFunc.GetLimit(info.m_ItmData.GetLoLimitPhy(), info.m_ItmData.GetUpLimitPhy(), dVal);
                byte bVal = info.m_ItmData.Phy2Hex(dVal);
                if (userData.m_arItemData[nIdx] != bVal)
                {
                    userData.m_arItemData[nIdx] = bVal;
                    SettingDataChanged();
                }
            }
            catch (Exception)
            {
            }
            UpdateTxtData();
        }

        /// <summary>
        /// コモンテンプレートの設定をEditMainに通知する
        /// </summary>
        private void SettingDataChanged()
        {
            // Only marks the edit main as modified; the changed byte itself is already in
            // m_editData.
            _editMain.SetModifiedFlg(true);
        }
        #endregion

        #region Editmainに呼ばれる外部メソッド
        public void Init()
        {
            // Reruns the full Load sequence with null arguments. This rebuilds the context menus
            // and refreshes names, units and values.
            Form12_CommonItem_Load(null, null);
        }

        public void SetTbData(int num) { }
        #endregion

        /// <summary>
        /// EditMainまでのrectangleを返す
        /// </summary>
        private Rectangle GetEditMainRectangle()
        {
            // The edit main's bounds, built from its Location and Size, are used to keep the
            // dialog on it.
            Size frmSize = _editMain.Size;
            return new Rectangle(_editMain.Location, frmSize);
        }

        /// <summary>
        /// タブコントロールの状態をシンクロ化させる
        /// </summary>
        private void Form12_CommonItem_VisibleChanged(object sender, EventArgs e)
        {
            // When this form becomes visible, the parent tab control resyncs its scroll state.
            // Without a TabCtrol ancestor, nothing happens.
            if (this.Visible)
            {
                Control tabCtrol = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (tabCtrol == null)
                {
                    return;
                }
                ((TabCtrol)tabCtrol).SetScrollStatus();
                //このフォームの最後のスクロール値をリセットさせる
                tabCtrol.Tag = null;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                // Tab from the last visible box, index m_nItemNum minus 1 (for example 4 when
                // m_nItemNum is 5), sends focus back to the edit main's first control. Returning
                // true skips the default tab handling.
                int nItemNum = m_editData.m_Info.m_ComTp3[m_nOrderId].m_nItemNum;

                if (m_txtItem[nItemNum - 1].Focused)
                {
                    _editMain.FouceFirstControl();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 入力ウィンドウからの入力値を処理する
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Message 1289 carries a row index in WParam and a value in LParam. It is applied
            // through TextBoxValueSet and not passed on to the base handler.
            if (m.Msg == 1289)
            {
                TextBoxValueSet((int)m.WParam, (int)m.LParam);
                return;
            }

            base.WndProc(ref m);
        }
        /// <summary>
        /// The container type that DataView returns; DataView fills its itemLabel, itemUnit and
        /// txtItems arrays.
        /// </summary>
        public class InputData : GenSingInputData
        {
            public InputData() { }
        }

    }
}
