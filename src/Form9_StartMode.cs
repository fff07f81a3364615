/*
 * Edits the start-mode settings in m_editData.m_User.m_Tp9, using the ranges in
 * m_editData.m_Info.m_Tp9. The NE lower limit, NE upper limit and time are entered in text boxes,
 * and the upper and lower gear in drop-down lists. Values are stored as raw bytes. UpdateTxtData
 * shows them converted through LsbControl, and the *InputFinished methods convert typed text back,
 * bound it and store it. Scroll popups (Form_LimitInput) offer the same three fields, and WndProc
 * accepts a message carrying a field type and value, which it hands to TextBoxValueSet. Every
 * store that changes a value calls SettingDataChanged, which marks the owning Form_EditMain as
 * modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static TorsaRo.CommonFunc;

namespace TorsaRo
{
    public partial class Form9_StartMode : Form,Form_Interface
    {
        /// <summary>
        /// Snapshot of the visible texts, returned by DataView. GrpNTitle is a group caption,
        /// PreGrp* is the caption label before a field, Grp* is the field value and PostGrp* is the
        /// unit label after it. Grp1 is NE, Grp2 is time and Grp3 is gear.
        /// </summary>
        public class InputData
        {
            public String Grp1Title;
            public String Grp2Title;
            public String Grp3Title;
            public String PreGrp1Text1;
            public String PreGrp1Text2;
            public String PreGrp2Text;
            public String PreGrp3Text1;
            public String PreGrp3Text2;
            public String PostGrp1Text1;
            public String PostGrp1Text2;
            public String PostGrp2Text;
            public String PostGrp3Text1;
            public String PostGrp3Text2;
            public String Grp1Text1;
            public String Grp1Text2;
            public String Grp2Text;
            public String Grp3Text1;
            public String Grp3Text2;

        }
        /// <summary>
        /// The settings being edited. Every handler reads and writes them through m_User.m_Tp9 and
        /// m_Info.m_Tp9, so set this before Load or Init runs, or the controls show the FST_Data
        /// created by the field initializer.
        /// </summary>
        public FST_Data Edit_Data
        {
            get
            {
                return m_editData;
            }
            set
            {
                m_editData = value;
            }
        }
        /// <summary>
        /// When true, Load makes the text boxes read-only, disables the gear lists and the scroll
        /// and paste menu items, and applies the diff highlighting.
        /// </summary>
        public bool bForCompare { get; set; }
        /// <summary>
        /// Per-field compare result. In Load, a false at index 0, 1 or 2 paints txtNeLo, txtNeUp or
        /// txtTime yellow; no other entry is read here.
        /// </summary>
        public List<bool> bDiffList { get; set; }
        public bool IsHeaderDiff { get; set; }
        /// <summary>
        /// Every TabNText getter returns null.
        /// </summary>
        public String Tab1Text { get { return null; } }
        public String Tab2Text { get { return null; } }
        public String Tab3Text { get { return null; } }
        public String Tab4Text { get { return null; } }
        public String Tab5Text { get { return null; } }
        public String Tab6Text { get { return null; } }
        

        /// <summary>
        /// Builds a new InputData from the current control texts on each read. The gear order
        /// differs from NE: Grp3Text1 is the upper gear box and Grp3Text2 the lower, while
        /// Grp1Text1 is the lower NE box.
        /// </summary>
        public object DataView
        {
            get
            {
                var data = new InputData()
                {
                    Grp1Title = grpNe.Text,
                    Grp2Title = grpTime.Text,
                    Grp3Title = grpGear.Text,
                    Grp1Text1 = txtNeLo.Text,
                    Grp1Text2 = txtNeUp.Text,
                    Grp2Text = txtTime.Text,
                    Grp3Text1 = cbGearUp.Text,
                    Grp3Text2 = cbGearLo.Text,
                    PostGrp1Text1 = lblNeLoLsb.Text,
                    PostGrp1Text2 = lblNeUpLsb.Text,
                    PostGrp2Text = lblTimeLsb.Text,
                    PostGrp3Text1 = lblGearUpLsb.Text,
                    PostGrp3Text2 = lblGearLoLsb.Text,
                    PreGrp1Text1 = lblNeLo.Text,
                    PreGrp1Text2 = lblNeUp.Text,
                    PreGrp2Text = lblTime.Text,
                    PreGrp3Text1 = lblGearUp.Text,
                    PreGrp3Text2 = lblGearLo.Text,
            };

                return data;
            }
         }


    public Form9_StartMode()
        {
            InitializeComponent();
            // Mono's TextBox keeps a menu of its own that wins over ContextMenuStrip; Windows has none.
            txtNeUp.ContextMenu = txtNeLo.ContextMenu = txtTime.ContextMenu = null;
        }

        /// <summary>
        /// Message id that WndProc intercepts. WParam carries a TxtBoxType value and LParam the new
        /// raw value.
        /// </summary>
        private const int WM_USER_SCLCHANGED = 1288;

        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// Load replaces this with the enclosing Form_EditMain when one is found. The scroll
        /// popups, SettingDataChanged, GetEditMainRectangle and ProcessCmdKey all go through it.
        /// </summary>
        private Form_EditMain _editMain = new Form_EditMain();
        /// <summary>
        /// The underlying values 0, 1 and 2 are what TextBoxValueSet switches on, and the names are
        /// stored in a popup's Tag.
        /// </summary>
        enum TxtBoxType { NeLo, NeUp, Time }

        /// <summary>
        /// Fills every control from m_editData; Init runs this too. Captions are set first, then
        /// values, then the compare-mode locking and highlighting.
        /// </summary>
        private void Form9_StartMode_Load(object sender, EventArgs e)
        {
            // A null Edit_Data is replaced by an empty FST_Data so the rest of Load has an object
            // to read.
            if (m_editData == null)
            {
                m_editData = new FST_Data();
            }

            Init_Control_String();

            this.menuPopup_SclInput_NeLo.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            this.copy_NeLo.Text = Language.GetString(StringID.STR_POPUP_COPY);
            this.paste_NeLo.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            this.menuPopup_SclInput_NeUp.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            this.copy_NeUp.Text = Language.GetString(StringID.STR_POPUP_COPY);
            this.paste_NeUp.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            this.menuPopup_SclInput_Time.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            this.copy_Time.Text = Language.GetString(StringID.STR_POPUP_COPY);
            this.paste_Time.Text = Language.GetString(StringID.STR_POPUP_PASTE);

            UpdateTxtData();
            // Selecting the stored gears raises SelectedIndexChanged, but the handlers find the
            // same value already stored and return without marking the data modified.
            UpdateCbData();

            // Copy items stay enabled, so values can still be copied out of a compare view.
            if (bForCompare)
            {
                txtNeLo.ReadOnly = true;
                txtNeUp.ReadOnly = true;
                txtTime.ReadOnly = true;
                cbGearUp.Enabled = false;
                cbGearLo.Enabled = false;
                menuPopup_SclInput_NeLo.Enabled = false;
                menuPopup_SclInput_NeUp.Enabled = false;
                menuPopup_SclInput_Time.Enabled = false;
                paste_NeLo.Enabled = false;
                paste_NeUp.Enabled = false;
                paste_Time.Enabled = false;
            }
            // If no edit window is found, the instance from the field initializer stays in use.
            Control tmp = FindParentCtrl(this, ParentCtrlType.isEditMain);
            if (tmp != null)
            {
                _editMain = tmp as Form_EditMain;
            }

            if (bForCompare)
            {
                if (bDiffList != null)
                {
                    if (bDiffList.Count > 0)
                    {
                        if (bDiffList[0] == false)
                        {
                            txtNeLo.BackColor = Color.Yellow;
                        }
                    }
                    if (bDiffList.Count > 1)
                    {
                        if (bDiffList[1] == false)
                        {
                            txtNeUp.BackColor = Color.Yellow;
                        }
                    }
                    if (bDiffList.Count > 2)
                    {
                        if (bDiffList[2] == false)
                        {
                            txtTime.BackColor = Color.Yellow;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the box commits the typed text, so a value is stored even without Enter.
        /// </summary>
        private void txtNeLo_Leave(object sender, EventArgs e)
        {
            NeLoInputFinished();
        }

        /// <summary>
        /// Limits typing to digits. Every other character is first blocked, then backspace,
        /// character code 3 and character code 22 are let through again. Code 22 passes only when
        /// the clipboard text passes CopyPaste.IsText. Enter stays blocked but commits the value
        /// and selects the whole text, so the next typing replaces it.
        /// </summary>
        private void txtNeLo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                e.Handled = true;
            }

            if (e.KeyChar == (char)Keys.Back)
            {
                e.Handled = false;
            }

            if (e.KeyChar == (char)3)
            {
                e.Handled = false;
            }

            if (e.KeyChar == (char)22 && CopyPaste.IsText(Clipboard.GetText()))
            {
                e.Handled = false;
            }

            if (e.KeyChar == '\r')
            {
                NeLoInputFinished();
                txtNeLo.SelectionStart = 0;
                txtNeLo.SelectionLength = txtNeLo.Text.Length;
            }
        }

        /// <summary>
        /// Same commit-on-leave as txtNeLo, for the upper NE.
        /// </summary>
        private void txtNeUp_Leave(object sender, EventArgs e)
        {
            NeUpInputFinished();
        }

        /// <summary>
        /// Same filter and Enter handling as txtNeLo_KeyPress, committing through
        /// NeUpInputFinished.
        /// </summary>
        private void txtNeUp_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                e.Handled = true;
            }

            if (e.KeyChar == (char)Keys.Back)
            {
                e.Handled = false;
            }

            if (e.KeyChar == (char)3)
            {
                e.Handled = false;
            }

            if (e.KeyChar == (char)22 && CopyPaste.IsText(Clipboard.GetText()))
            {
                e.Handled = false;
            }

            if (e.KeyChar == '\r')
            {
                NeUpInputFinished();
                txtNeUp.SelectionStart = 0;
                txtNeUp.SelectionLength = txtNeUp.Text.Length;
            }
        }

        /// <summary>
        /// Same commit-on-leave, for the time.
        /// </summary>
        private void txtTime_Leave(object sender, EventArgs e)
        {
            TimeInputFinished();
        }

        /// <summary>
        /// Same filter and Enter handling as txtNeLo_KeyPress, committing through
        /// TimeInputFinished.
        /// </summary>
        private void txtTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                e.Handled = true;
            }

            if (e.KeyChar == (char)Keys.Back)
            {
                e.Handled = false;
            }

            if (e.KeyChar == (char)3)
            {
                e.Handled = false;
            }

            if (e.KeyChar == (char)22 && CopyPaste.IsText(Clipboard.GetText()))
            {
                e.Handled = false;
            }

            if (e.KeyChar == '\r')
            {
                TimeInputFinished();
                txtTime.SelectionStart = 0;
                txtTime.SelectionLength = txtTime.Text.Length;
            }
        }

        /// <summary>
        /// Stores a new upper gear and keeps cbGearLo offering only gears below it. Example with a
        /// stored upper of 4: raising it to 5 appends 4 to cbGearLo, and lowering it to 3 removes
        /// 3. Items are ints, so Remove matches by value. A Convert.ToByte failure is swallowed
        /// before anything is stored.
        /// </summary>
        private void cbGearUp_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string strItmUp = cbGearUp.Text;
                // Empty text means no selection, so nothing is stored.
                if (strItmUp.Length == 0)
                {
                    return;
                }
                Template9Data tpl_NewVal = m_editData.m_User.m_Tp9;
                byte byUpNew = Convert.ToByte(strItmUp);
                byte byUpOld = tpl_NewVal.m_nSTM_UpperGear;

                // データ変更がなければ何もしない
                if (byUpNew == byUpOld)
                {
                    return;
                }

                tpl_NewVal.m_nSTM_UpperGear = byUpNew;
                SettingDataChanged();

                // ギヤ下限のコンボボックスの選択項目を変更する
                if (byUpNew > byUpOld)
                {
                    // New entries run from the old upper upward, all above the existing lower-list
                    // entries, so appending keeps the list ascending.
                    for (int i = byUpOld; i < byUpNew; i++)
                    {
                        cbGearLo.Items.Add(i);
                    }
                }
                else if (byUpNew < byUpOld)
                {
                    for (int i = byUpNew; i < byUpOld; i++)
                    {
                        cbGearLo.Items.Remove(i);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirror of cbGearUp_SelectedIndexChanged that keeps cbGearUp to gears above the lower
        /// gear. Example with a lower of 2 and an upper list of 3,4,5: raising the lower to 3
        /// removes 3, leaving 4,5. Lowering it to 1 inserts 2 at index 0, giving 2,3,4,5.
        /// </summary>
        private void cbGearLo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string strItmLo = cbGearLo.Text;
                if (strItmLo.Length == 0)
                {
                    return;
                }
                Template9Data tpl_NewVal = m_editData.m_User.m_Tp9;
                byte byLoNew = Convert.ToByte(strItmLo);
                byte byLoOld = tpl_NewVal.m_nSTM_LowerGear;

                // データ変更がなければ何もしない
                if (byLoNew == byLoOld)
                {
                    return;
                }

                tpl_NewVal.m_nSTM_LowerGear = byLoNew;
                SettingDataChanged();

                // ギヤ上限のコンボボックスの選択項目を変更する
                if (byLoNew > byLoOld)
                {
                    for (int i = byLoNew; i > byLoOld; i--)
                    {
                        cbGearUp.Items.Remove(i);
                    }
                }
                else if (byLoNew < byLoOld)
                {
                    // Counting down while inserting at index 0 leaves the smallest gear first, so
                    // the list stays ascending.
                    for (int i = byLoOld; i > byLoNew; i--)
                    {
                        cbGearUp.Items.Insert(0, i);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens a non-modal Form_LimitInput at the mouse pointer for the NE lower limit. Max_Value
        /// and Min_Value give the full m_Info range. Upper_Limit is set one below the stored upper
        /// NE, so a stored 50 gives 49. The popup is registered on the edit window's ScrollForm,
        /// owned by this form and tagged with the field name.
        /// </summary>
        private void menuPopup_NeLo_SclInput_Click(object sender, EventArgs e)
        {
            Template9Info info = m_editData.m_Info.m_Tp9;
            Template9Data user = m_editData.m_User.m_Tp9;
            Form_LimitInput form_sclInput = new Form_LimitInput();
            _editMain.ScrollForm.LimitInputForm = form_sclInput;

            // 設定範囲外にならないように、上下限を計算する
            byte byMaxValue = (byte)(user.m_nSTM_UpperNe - 1);
            byte byMinValue = info.m_nNeLowerLimit;

            // Shifts the popup left when it would pass the edit window's right edge. Other edges
            // are not adjusted.
            Point Position = Control.MousePosition;
            Rectangle EditMainRect = GetEditMainRectangle();
            if ((Position.X + form_sclInput.Width) > EditMainRect.Right)
            {
                Position.X = EditMainRect.Right - form_sclInput.Width;
            }
            form_sclInput.StartPosition = FormStartPosition.Manual;
            form_sclInput.Location = Position;
            form_sclInput.ShowInTaskbar = false;
            form_sclInput.CallBack_ValueConver = LsbControl.Hex2Phy_Ne;
            form_sclInput.Max_Value = info.m_nNeUpperLimit;
            form_sclInput.Min_Value = info.m_nNeLowerLimit;
            form_sclInput.Current_Value = user.m_nSTM_LowerNe;
            form_sclInput.Upper_Limit = byMaxValue;
            form_sclInput.Lower_Limit = byMinValue;
            form_sclInput.Tick_Frequency = 5;
            form_sclInput.Grid_Label = lblNeLoLsb.Text;
            form_sclInput.ChangeLayout();
            form_sclInput.Tag = TxtBoxType.NeLo.ToString();
            form_sclInput.Owner = this;
            form_sclInput.Show();
        }

        /// <summary>
        /// Same as the lower-limit popup, except Lower_Limit is one above the stored lower NE (20
        /// gives 21) and Upper_Limit is the full m_Info upper bound.
        /// </summary>
        private void menuPopup_NeUp_SclInput_Click(object sender, EventArgs e)
        {
            Template9Info info = m_editData.m_Info.m_Tp9;
            Template9Data user = m_editData.m_User.m_Tp9;
            Form_LimitInput form_sclInput = new Form_LimitInput();
            _editMain.ScrollForm.LimitInputForm = form_sclInput;

            // 設定範囲外にならないように、上下限を計算する
            byte byMaxValue = info.m_nNeUpperLimit;
            byte byMinValue = (byte)(user.m_nSTM_LowerNe + 1);

            Point Position = Control.MousePosition;
            Rectangle EditMainRect = GetEditMainRectangle();
            if ((Position.X + form_sclInput.Width) > EditMainRect.Right)
            {
                Position.X = EditMainRect.Right - form_sclInput.Width;
            }
            form_sclInput.StartPosition = FormStartPosition.Manual;
            form_sclInput.Location = Position;
            form_sclInput.ShowInTaskbar = false;
            form_sclInput.CallBack_ValueConver = LsbControl.Hex2Phy_Ne;
            form_sclInput.Max_Value = info.m_nNeUpperLimit;
            form_sclInput.Min_Value = info.m_nNeLowerLimit;
            form_sclInput.Current_Value = user.m_nSTM_UpperNe;
            form_sclInput.Upper_Limit = byMaxValue;
            form_sclInput.Lower_Limit = byMinValue;
            form_sclInput.Tick_Frequency = 5;
            form_sclInput.Grid_Label = lblNeUpLsb.Text;
            form_sclInput.ChangeLayout();
            form_sclInput.Tag = TxtBoxType.NeUp.ToString();
            form_sclInput.Owner = this;
            form_sclInput.Show();
        }

        /// <summary>
        /// Maps a copy or paste menu item to its text box by the item's designer Name. Any other
        /// name yields a fresh TextBox that is not on the form.
        /// </summary>
        private TextBox SwitchCtrl(ToolStripItem tmp)
        {
            TextBox tmpBox = new TextBox();

            switch (tmp.Name)
            {
                case "copy_NeLo":
                case "paste_NeLo":
                    tmpBox = txtNeLo;
                    break;
                case "copy_NeUp":
                case "paste_NeUp":
                    tmpBox = txtNeUp;
                    break;
                case "copy_Time":
                case "paste_Time":
                    tmpBox = txtTime;
                    break;
                default:
                    break;
            }

            return tmpBox;
        }

        /// <summary>
        /// Shared by all three copy items; sender selects the text box.
        /// </summary>
        private void menuItem_Copy_Click(object sender, EventArgs e)
        {
            ToolStripItem tsi1 = (ToolStripItem)sender;
            CopyPaste.TextCopy(SwitchCtrl(tsi1));
        }

        /// <summary>
        /// Nothing here stores the pasted value. It is committed later by the box's Leave or Enter
        /// handling.
        /// </summary>
        private void menuItem_Paste_Click(object sender, EventArgs e)
        {
            ToolStripItem tsi1 = (ToolStripItem)sender;
            CopyPaste.TextPaste(SwitchCtrl(tsi1));
        }

        /// <summary>
        /// Time popup. Both limits are the full m_Info range, values are shown through Hex2Phy_Sec,
        /// and ticks are spaced 10 instead of 5.
        /// </summary>
        private void menuPopup_Time_SclInput_Click(object sender, EventArgs e)
        {
            Template9Info info = m_editData.m_Info.m_Tp9;
            Template9Data user = m_editData.m_User.m_Tp9;
            Form_LimitInput form_sclInput = new Form_LimitInput();
            _editMain.ScrollForm.LimitInputForm = form_sclInput;

            // 設定範囲外にならないように、上下限を計算する
            byte byMaxValue = info.m_nTimeUpperLimit;
            byte byMinValue = info.m_nTimeLowerLimit;

            Point Position = Control.MousePosition;
            Rectangle EditMainRect = GetEditMainRectangle();
            if ((Position.X + form_sclInput.Width) > EditMainRect.Right)
            {
                Position.X = EditMainRect.Right - form_sclInput.Width;
            }
            form_sclInput.StartPosition = FormStartPosition.Manual;
            form_sclInput.Location = Position;
            form_sclInput.ShowInTaskbar = false;
            form_sclInput.CallBack_ValueConver = LsbControl.Hex2Phy_Sec;
            form_sclInput.Max_Value = info.m_nTimeUpperLimit;
            form_sclInput.Min_Value = info.m_nTimeLowerLimit;
            form_sclInput.Current_Value = user.m_nSTM_Time;
            form_sclInput.Upper_Limit = byMaxValue;
            form_sclInput.Lower_Limit = byMinValue;
            form_sclInput.Tick_Frequency = 10;
            form_sclInput.Grid_Label = lblTimeLsb.Text;
            form_sclInput.ChangeLayout();
            form_sclInput.Tag = TxtBoxType.Time.ToString();
            form_sclInput.Owner = this;
            form_sclInput.Show();
        }

        /// <summary>
        /// Applies a scroll-message value. It stores the value as a byte in the field picked by
        /// type and marks the data modified only on a change. It then refreshes all three text
        /// boxes and returns focus to that field. An unknown type does nothing, and the result is
        /// always true.
        /// </summary>
        private bool TextBoxValueSet(int type, int value)
        {
            switch (type)
            {
                case (int)TxtBoxType.NeLo:
                    if (m_editData.m_User.m_Tp9.m_nSTM_LowerNe != value)
                    {
                        m_editData.m_User.m_Tp9.m_nSTM_LowerNe = (byte)value;
                        SettingDataChanged();
                    }
                    UpdateTxtData();
                    txtNeLo.Focus();
                    break;
                case (int)TxtBoxType.NeUp:
                    if (m_editData.m_User.m_Tp9.m_nSTM_UpperNe != value)
                    {
                        m_editData.m_User.m_Tp9.m_nSTM_UpperNe = (byte)value;
                        SettingDataChanged();
                    }
                    UpdateTxtData();
                    txtNeUp.Focus();
                    break;
                case (int)TxtBoxType.Time:
                    if (m_editData.m_User.m_Tp9.m_nSTM_Time != value)
                    {
                        m_editData.m_User.m_Tp9.m_nSTM_Time = (byte)value;
                        SettingDataChanged();
                    }
                    UpdateTxtData();
                    txtTime.Focus();
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Picks each caption through Language.JudgeStr from the Japanese and English item names in
        /// m_Info, with a StringID as the third argument.
        /// </summary>
        private void Init_Control_String()
        {
            Template9Info info = m_editData.m_Info.m_Tp9;
            lblNeLo.Text = Language.JudgeStr(info.m_strItemName1_J, info.m_strItemName1_E, StringID.STR_FORM_9_TP_NE_LOWER);
            lblNeUp.Text = Language.JudgeStr(info.m_strItemName2_J, info.m_strItemName2_E, StringID.STR_FORM_9_TP_NE_UPPER);
            lblTime.Text = Language.JudgeStr(info.m_strItemName3_J, info.m_strItemName3_E, StringID.STR_FORM_9_TP_TIME);
            lblGearUp.Text = Language.JudgeStr(info.m_strItemName4_J, info.m_strItemName4_E, StringID.STR_FORM_9_TP_GEAR_UPPER);
            lblGearLo.Text = Language.JudgeStr(info.m_strItemName5_J, info.m_strItemName5_E, StringID.STR_FORM_9_TP_GEAR_LOWER);
        }

        /// <summary>
        /// Rewrites all three boxes from the stored bytes, so rejected or bounded input is replaced
        /// by what was actually stored.
        /// </summary>
        private void UpdateTxtData()
        {
            Template9Data user = m_editData.m_User.m_Tp9;
            Template9Info info = m_editData.m_Info.m_Tp9;

            txtNeLo.Text = LsbControl.Hex2Phy_Ne(user.m_nSTM_LowerNe).ToString();
            txtNeUp.Text = LsbControl.Hex2Phy_Ne(user.m_nSTM_UpperNe).ToString();
            txtTime.Text = LsbControl.Hex2Phy_Sec(user.m_nSTM_Time).ToString();
        }

        /// <summary>
        /// Rebuilds both gear lists across the m_Info gear range. The lower list holds only gears
        /// below the stored upper, and the upper list only gears above the stored lower. Example:
        /// range 1 to 5, lower 2 and upper 4 give a lower list of 1,2,3 and an upper list of 3,4,5.
        /// </summary>
        private void UpdateCbData()
        {
            int i;
            int iIndex;

            Template9Data user = m_editData.m_User.m_Tp9;
            Template9Info info = m_editData.m_Info.m_Tp9;

            byte byGearUpper = info.m_nGearUpperLimit;
            byte byGearLoweer = info.m_nGearLowerLimit;

            cbGearLo.Items.Clear();
            cbGearUp.Items.Clear();

            for (i = byGearLoweer; i <= byGearUpper; i++)
            {
                if (i < user.m_nSTM_UpperGear)
                {
                    cbGearLo.Items.Add(i);
                }

                if (i > user.m_nSTM_LowerGear)
                {
                    cbGearUp.Items.Add(i);
                }
            }

            // FindString takes the first item whose text begins with the stored number. With no
            // match, the box keeps no selection.
            iIndex = cbGearLo.FindString(user.m_nSTM_LowerGear.ToString());
            if (iIndex != -1)
            {
                cbGearLo.SelectedIndex = iIndex;
            }

            iIndex = cbGearUp.FindString(user.m_nSTM_UpperGear.ToString());
            if (iIndex != -1)
            {
                cbGearUp.SelectedIndex = iIndex;
            }
        }
        
        private void NeLoInputFinished()
        {
            try
            {
                Double dblPhy = Convert.ToDouble(txtNeLo.Text);
                byte byLowerLimit = m_editData.m_Info.m_Tp9.m_nNeLowerLimit;
                byte byUpLimit = m_editData.m_Info.m_Tp9.m_nNeUpperLimit;
                byte byUpVal = m_editData.m_User.m_Tp9.m_nSTM_UpperNe;

                if (byUpVal > byLowerLimit && byUpVal <= byUpLimit)
                {
                    byUpLimit = (byte)(byUpVal - 1);
                }

                dblPhy = GetLimit(LsbControl.Hex2Phy_Ne(byLowerLimit), LsbControl.Hex2Phy_Ne(byUpLimit), dblPhy);
                byte byLsb = LsbControl.Phy2Hex_Ne(dblPhy);
                if (m_editData.m_User.m_Tp9.m_nSTM_LowerNe != byLsb)
                {
                    m_editData.m_User.m_Tp9.m_nSTM_LowerNe = byLsb;
                    SettingDataChanged();
                }
            }
            catch (Exception)
            {
            }

            UpdateTxtData();
        }

        /// <summary>
        /// Mirror for the upper NE. Here byUpVal holds the stored lower NE, and when it lies in
        /// range the lower bound becomes one above it, so 20 gives 21.
        /// </summary>
        private void NeUpInputFinished()
        {
            try
            {
                Double dblPhy = Convert.ToDouble(txtNeUp.Text);
                byte byLowerLimit = m_editData.m_Info.m_Tp9.m_nNeLowerLimit;
                byte byUpLimit = m_editData.m_Info.m_Tp9.m_nNeUpperLimit;
                byte byUpVal = m_editData.m_User.m_Tp9.m_nSTM_LowerNe;

                if (byUpVal >= byLowerLimit && byUpVal < byUpLimit)
                {
                    byLowerLimit = (byte)(byUpVal + 1);
                }

                dblPhy = GetLimit(LsbControl.Hex2Phy_Ne(byLowerLimit), LsbControl.Hex2Phy_Ne(byUpLimit), dblPhy);
                byte byLsb = LsbControl.Phy2Hex_Ne(dblPhy);
                if (m_editData.m_User.m_Tp9.m_nSTM_UpperNe != byLsb)
                {
                    m_editData.m_User.m_Tp9.m_nSTM_UpperNe = byLsb;
                    SettingDataChanged();
                }
            }
            catch (Exception)
            {
            }

            UpdateTxtData();
        }

        /// <summary>
        /// The time uses only the m_Info bounds, with the seconds conversions. Invalid text leaves
        /// the stored value, which UpdateTxtData redisplays.
        /// </summary>
        private void TimeInputFinished()
        {
            try
            {
                Double dblPhy = Convert.ToDouble(txtTime.Text);
                byte byLowerLimit = m_editData.m_Info.m_Tp9.m_nTimeLowerLimit;
                byte byUpLimit = m_editData.m_Info.m_Tp9.m_nTimeUpperLimit;

                dblPhy = GetLimit(LsbControl.Hex2Phy_Sec(byLowerLimit), LsbControl.Hex2Phy_Sec(byUpLimit), dblPhy);
                byte byLsb = LsbControl.Phy2Hex_Sec(dblPhy);
                if (m_editData.m_User.m_Tp9.m_nSTM_Time != byLsb)
                {
                    m_editData.m_User.m_Tp9.m_nSTM_Time = byLsb;
                    SettingDataChanged();
                }
            }
            catch (Exception)
            {
            }

            UpdateTxtData();
        }

        /// <summary>
        /// The only path by which this form reports unsaved changes to the edit window.
        /// </summary>
        private void SettingDataChanged()
        {
            _editMain.SetModifiedFlg(true);
        }

        /// <summary>
        /// 編集画面の画面表示領域情報を取得
        /// </summary>
        /// <returns>編集画面の画面表示領域情報</returns>
        private Rectangle GetEditMainRectangle()
        {
            Size size = _editMain.Size;
            return (new Rectangle(_editMain.Location, size));
        }

        /// <summary>
        /// On becoming visible, asks the enclosing TabCtrol to update its scroll state and clears
        /// its Tag. When hidden, or with no such parent, nothing happens.
        /// </summary>
        private void Form9_StartMode_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Control tmp = FindParentCtrl(this, ParentCtrlType.isTabCtrol);
                if (tmp == null)
                {
                    return;
                }
                ((TabCtrol)tmp).SetScrollStatus();
                tmp.Tag = null;
            }
        }

        /// <summary>
        /// Tab from cbGearLo, the last control in tab order, sends focus to the edit window's first
        /// control.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData == Keys.Tab) && cbGearLo.Focused)
            {
                _editMain.FouceFirstControl();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Consumes WM_USER_SCLCHANGED without passing it to the base class. WParam and LParam are
        /// cast to int and applied through TextBoxValueSet.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_USER_SCLCHANGED)
            {
                // 選択したスクロールバーの状態を反映
                int iType = (int)m.WParam;
                int iValue = (int)m.LParam;

                TextBoxValueSet(iType, iValue);
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        /// <summary>
        /// Reloads the controls from the current Edit_Data by running the Load handler, which
        /// ignores its null arguments.
        /// </summary>
        public void Init()
        {
            Form9_StartMode_Load(null, null);
        }
        public void SetTbData(int num)
        {
        }
    }
}
