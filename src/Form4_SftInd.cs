/*
 * Edits one byte setting, m_User.m_Tp4.m_nItemData, and shows it in a text box as a physical value
 * converted through LsbControl's Ne conversions. Load fills the captions and the text, and in
 * compare mode it makes the box read-only and may colour it. Typed input is committed by
 * InputFinished on Enter or on leaving the box: it parses the text, clamps it to the limit bytes,
 * converts it back to a byte and refreshes the text. Window message 1287 writes its LParam through
 * SingleSet, and the context menu opens the scroll input form. Each real change sets the modified
 * flag on the Form_EditMain found among the parent controls during Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class Form4_SftInd : Form, Form_Interface
    {
        /// <summary>
        /// Replaced from outside through Edit_Data; Load puts a fresh FST_Data here if it has been
        /// set to null.
        /// </summary>
        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// Starts as a separately created Form_EditMain; Load swaps in the Form_EditMain found
        /// among the parent controls, if there is one, and every later flag, popup position and
        /// focus call goes to whichever instance is held here.
        /// </summary>
        private Form_EditMain _editMain = new Form_EditMain();

        public FST_Data Edit_Data
        {
            get { return m_editData; }
            set { m_editData = value; }
        }

        public bool bForCompare { get; set; }
        public List<bool> bDiffList { get; set; }
        public bool IsHeaderDiff { get; set; } = false;
        public string Tab1Text => null;
        public string Tab2Text => null;
        public string Tab3Text => null;
        public string Tab4Text => null;
        public string Tab5Text => null;
        public string Tab6Text => null;
        /// <summary>
        /// A snapshot of the three displayed strings, not of the stored byte, so it reflects text
        /// the user has typed but not yet committed.
        /// </summary>
        public object DataView
        {
            get
            {
                var form4data = new InputData
                {
                    TextData = txtData.Text,
                    GrpTitle = grpTitle.Text,
                    TextLabel = lblLsb.Text
                };
                return form4data;
            }
        }

        public Form4_SftInd()
        {
            InitializeComponent();
            // Mono's TextBox keeps a menu of its own that wins over ContextMenuStrip; Windows has none.
            txtData.ContextMenu = null;
        }
        /// <summary>
        /// Also run by Init with null arguments, so it must not rely on sender or e.
        /// </summary>
        private void Form4_SftInd_Load(object sender, EventArgs e)
        {
            //FILE Loadで失敗した場合の対処
            if (m_editData == null)
            {
                m_editData = new FST_Data();
            }

            Init_Control_String();
            menuItem_SclInput.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            copy.Text = Language.GetString(StringID.STR_POPUP_COPY);
            paste.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            // Shows the stored value before compare mode is applied, so a compare view still
            // displays its data.
            UpdateTxtData();

            //比較tabの場合、変更不可とする
            if (bForCompare)
            {
                txtData.ReadOnly = true;
                menuPopup_SingleSet.Enabled = false;
                paste.Enabled = false;
                // Only the first entry is consulted; false marks the value as differing and turns
                // the box yellow.
                if (bDiffList != null && bDiffList.Count > 0)
                {//異なる場合の色付け
                    if (bDiffList[0] == false)
                    {
                        txtData.BackColor = Color.Yellow;
                    }
                }
            }

            Control ctrl;
            ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (ctrl != null)
            {
                _editMain = ctrl as Form_EditMain;
            }
        }

        private void txtData_Leave(object sender, EventArgs e)
        {
            InputFinished();
        }

        /// <summary>
        /// Digits pass through; every other key is marked handled, then re-allowed for backspace
        /// (0x08), Ctrl+C (0x03) and Ctrl+V (0x16) when CopyPaste.IsText accepts the clipboard
        /// text. Enter (0x0d) stays handled but commits the input, so '.', '-' and other characters
        /// can only arrive by pasting.
        /// </summary>
        private void txtData_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                e.Handled = true;
            }
            if (e.KeyChar == 0x08)
            {
                e.Handled = false;
            }
            if (e.KeyChar == 0x03)
            {
                e.Handled = false;
            }
            if (e.KeyChar == 0x16 && CopyPaste.IsText(Clipboard.GetText()))
            {
                e.Handled = false;
            }
            if (e.KeyChar == 0x0d)
            {
                InputFinished();

                // Selecting the whole text after a commit lets the next digits replace the value
                // instead of appending to it.
                txtData.SelectionStart = 0;
                txtData.SelectionLength = txtData.Text.Length;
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

        private void menuPopup_SclInput_Click(object sender, EventArgs e)
        {
            // Any exception while building or showing the scroll input form is swallowed, so the
            // menu click then does nothing.
            try
            {
                ShowInputSingle();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the scroll input form without blocking, at the mouse position, and registers it on
        /// the editor's ScrollForm. It is moved left so its right edge stays inside the editor:
        /// with the mouse at X 900, a form 200 wide and the editor's right edge at 1000, X becomes
        /// 800. It receives raw bytes, not physical values, and always returns true.
        /// </summary>
        private bool ShowInputSingle()
        {
            Form_ScrollInputNe inputscrl = new Form_ScrollInputNe();
            _editMain.ScrollForm.ScrollInputNeForm = inputscrl;

            Point mp = MousePosition;
            Rectangle mainrect = GetEditMainRectangle();
            if ((mp.X + inputscrl.Width) > mainrect.Right)
                mp.X = mainrect.Right - inputscrl.Width;

            inputscrl.StartPosition = FormStartPosition.Manual;
            inputscrl.Location = mp;
            inputscrl.ShowInTaskbar = false;

            inputscrl.Max_Value = m_editData.m_Info.m_Tp4.m_nUpperLimit;
            inputscrl.Min_Value = m_editData.m_Info.m_Tp4.m_nLowerLimit;
            inputscrl.Current_Value = m_editData.m_User.m_Tp4.m_nItemData;
            inputscrl.Tick_Frequency = 5;

            inputscrl.Lsb_String = "r/m";
            inputscrl.Owner = this;
            inputscrl.Show();
            return true;
        }

        /// <summary>
        /// Stores the value as a byte in an unchecked cast, so 260 would become 4. The modified
        /// flag is set only when the stored byte changes, but the text is refreshed in either case.
        /// </summary>
        private bool SingleSet(int value)
        {
            if (m_editData.m_User.m_Tp4.m_nItemData != value)
            {
                m_editData.m_User.m_Tp4.m_nItemData = (Byte)value;
                SettingDataChanged();
            }
            UpdateTxtData();
            return true;
        }

        private void Init_Control_String()
        {
            Template4Info item = m_editData.m_Info.m_Tp4;
            //章の名称
            this.grpTitle.Text = Language.JudgeStr(item.m_strItemName_J, item.m_strItemName_E, StringID.STR_FORM_4_ITEM_NAME);
        }

        private void InputFinished()
        {
            try
            {
                double phyval = Convert.ToDouble(txtData.Text);
                Byte minhex = m_editData.m_Info.m_Tp4.m_nLowerLimit;
                Byte maxhex = m_editData.m_Info.m_Tp4.m_nUpperLimit;
                phyval = CommonFunc.GetLimit(LsbControl.Hex2Phy_Ne(minhex), LsbControl.Hex2Phy_Ne(maxhex), phyval);
                Byte hexval = LsbControl.Phy2Hex_Ne(phyval);//物理値をデータに変換
                if (m_editData.m_User.m_Tp4.m_nItemData != hexval)
                {
                    m_editData.m_User.m_Tp4.m_nItemData = hexval;
                    SettingDataChanged();
                }
            }
            catch (Exception)
            {
            }
            // Runs even after a failed parse, so the box always ends up showing the stored byte's
            // physical value, which drops rejected or rounded input.
            UpdateTxtData();
        }
        private void UpdateTxtData()
        {
            Byte hexval = m_editData.m_User.m_Tp4.m_nItemData;
            txtData.Text = LsbControl.Hex2Phy_Ne(hexval).ToString();
        }
        private void SettingDataChanged()
        {
            _editMain.SetModifiedFlg(true);
        }

        /// <summary>
        /// The editor's outer bounds, built from its Location and Size, limit where the scroll
        /// input form may be placed.
        /// </summary>
        private Rectangle GetEditMainRectangle()
        {
            Size size = _editMain.Size;
            return new Rectangle(_editMain.Location, size);
        }
        #region Scroll
        /// <summary>
        /// When this page becomes visible, the TabCtrol found among the parent controls recomputes
        /// its scroll state and has its Tag cleared; without such a parent nothing happens.
        /// </summary>
        private void Form4_SftInd_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Control ctrl;
                ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (ctrl == null)
                {
                    return;
                }
                (ctrl as TabCtrol).SetScrollStatus();
                ctrl.Tag = null;
            }
        }
        /// <summary>
        /// Tab in the text box is consumed, and focus moves to the editor's first control instead
        /// of to a next control inside this form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab && txtData.Focused)
            {
                _editMain.FouceFirstControl();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        /// <summary>
        /// Message 1287 is fully handled here: its LParam becomes the new value through SingleSet,
        /// and base.WndProc is not called.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 1287)
            {
                SingleSet((int)m.LParam);
                return;
            }
            base.WndProc(ref m);
        }

        public class InputData
        {
            public string GrpTitle;
            public string TextLabel;
            public string TextData;
        }


        #region //Form InterFace
        /// <summary>
        /// Reruns the Load handler to refresh the captions, the text and compare-mode state from
        /// the current Edit_Data.
        /// </summary>
        public void Init()
        {
            Form4_SftInd_Load(null, null);
        }
        public void SetTbData(int num)
        {
        }
        #endregion
    }
}
