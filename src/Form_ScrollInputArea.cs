/*
 * A small borderless popup for editing one setting with a vertical trackbar and a text box that
 * stay in sync. Trackbar moves rewrite the text as a physical value plus an LSB suffix using
 * converters the caller supplies. Text the user types is parsed back into a raw, clamped trackbar
 * value when the box loses focus or Enter is pressed. The caller sets the range, converters,
 * labels and setting type before showing the form, and Load sizes the trackbar from them. On an OK
 * close the setting type and final value are sent to the owner window as a message. The setting
 * type in use is kept in a static field and becomes the default for the next instance.
 */
using System;
using System.Windows.Forms;
using Win32.Api;
using System.Drawing;
using System.Linq;

namespace TorsaRo
{
    public partial class Form_ScrollInputArea : Form
    {
        /// <summary>
        /// Message sent to the owner on an OK close, with the setting type as wParam and the raw
        /// value as lParam.
        /// </summary>
        private const int WM_BROADCASTSETTING = 0x0503;

        #region Value Convert
        /// <summary>
        /// Which converter is set decides the value width: the Hex2PhyStr one receives a byte, the
        /// Ex one a ushort, and with neither set LsbControl is used with an sbyte.
        /// </summary>
        private Hex2PhyStr m_funcConv2Str;
        private Hex2PhyStrEx m_funcConv2StrEx;
        private Phy2HexEx _funcConv2HexEx;
        private Hex2PhyEX _funcConv2PhyEx;
        #endregion
        /// <summary>
        /// Shared by all instances; an instance whose type is still None takes this value.
        /// </summary>
        private static DataSettingTypes LastDataSettingType;
        private DataSettingTypes _activeDataSettingTypes;        

        #region Properties

        /// <summary>
        /// The setter clamps to the trackbar range; with a range of 0 to 255, assigning 300 stores
        /// 255. Reading TrankBar_Max and TrankBar_Min also rewrites the trackbar's Maximum and
        /// Minimum.
        /// </summary>
        public int Current_Value
        {
            get { return tbValue.Value; }
            set
            {
                if (value > TrankBar_Max)
                    tbValue.Value = TrankBar_Max;
                else if (value < TrankBar_Min)
                    tbValue.Value = TrankBar_Min;
                else
                    tbValue.Value = value;
            }
        }

        /// <summary>
        /// Normally the trackbar maximum is Max_Value. In Offset mode it becomes Max_Value -
        /// Min_Value, capped at 127, or at 32767 when the ushort converter is set. With Min 0 and
        /// Max 255 on the byte path, the difference of 255 is capped to 127.
        /// </summary>
        private int TrankBar_Max
        {
            get
            {
                tbValue.Maximum = Max_Value;

                switch (DataSettingType)
                {
                    case DataSettingTypes.Offset:
                        int maxOffset = byte.MaxValue >> 1;
                        if (m_funcConv2StrEx != null)
                            maxOffset = ushort.MaxValue >> 1;
                        int diffMaxToMin = Max_Value - Min_Value;
                        if (diffMaxToMin >= maxOffset)
                            diffMaxToMin = maxOffset;
                        tbValue.Maximum = diffMaxToMin;
                        break;
                    default:
                        break;
                }
                return tbValue.Maximum;
            }
        }

        /// <summary>
        /// In Offset mode the minimum is Min_Value - Max_Value, floored at -128, or at -32768 on
        /// the ushort path. With Min 0 and Max 255 this gives -128, so the offset range becomes
        /// -128 to 127.
        /// </summary>
        private int TrankBar_Min
        {
            get
            {
                tbValue.Minimum = Min_Value;

                switch (DataSettingType)
                {
                    case DataSettingTypes.Offset:
                        int minOffset = sbyte.MinValue;
                        if (m_funcConv2StrEx != null)
                            minOffset = short.MinValue;
                        int diffMinToMax = Min_Value - Max_Value;
                        if (diffMinToMax <= minOffset)
                            diffMinToMax = minOffset;
                        tbValue.Minimum = diffMinToMax;
                        break;
                    default:
                        break;
                }
                return tbValue.Minimum;
            }
        }

        public int Max_Value { get; set; }

        public int Min_Value { get; set; }

        /// <summary>
        /// Stays true until Tick_Frequency is assigned; after that SetTrankBarDetail uses the given
        /// frequency instead of CommonFunc.AutoTickFrequency.
        /// </summary>
        private bool m_bAutoTick = true;
        private int m_nTickFreq = 10;
        public int Tick_Frequency
        {
            set
            {
                m_bAutoTick = false;
                m_nTickFreq = value;
            }
        }

        /// <summary>
        /// Unit suffix appended to the displayed value; txtValue_Enter strips it again for editing.
        /// </summary>
        private string m_strLsb = "";
        public string Lsb_String
        {
            set { m_strLsb = value; }
        }

        public string Setting_Area
        {
            set { lblArea.Text = value; }
        }

        public Hex2PhyStr CB_StringConvert
        {
            set { m_funcConv2Str = value; }
        }

        public Hex2PhyStrEx CB_StringConvertEx
        {
            set { m_funcConv2StrEx = value; }
        }

        public Phy2HexEx CB_HexConvertEx
        {
            set { _funcConv2HexEx = value; }
        }

        public Hex2PhyEX CB_PhyConvertEx
        {
            set { _funcConv2PhyEx = value; }
        }

        /// <summary>
        /// None is resolved lazily and then kept: it becomes the last type used by any instance, or
        /// Value if none has been recorded. If the first form loads as Offset, the next form with
        /// no type set also opens as Offset.
        /// </summary>
        public DataSettingTypes DataSettingType
        {
            get
            {
                if (_activeDataSettingTypes == DataSettingTypes.None)
                {
                    if (LastDataSettingType == DataSettingTypes.None)
                        _activeDataSettingTypes = DataSettingTypes.Value;
                    else
                        _activeDataSettingTypes = LastDataSettingType;
                }

                return _activeDataSettingTypes;
            }

            set { _activeDataSettingTypes = value; }
        }
        #endregion

        #region Form Method
        public Form_ScrollInputArea()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The trackbar range must be set first, because the text and the offset styling both read
        /// the current value and type. The resolved type is recorded last, for later instances.
        /// </summary>
        private void Form_ScrollInputArea_Load(object sender, EventArgs e)
        {
            SetTrankBarDetail();
            UpdataTxtValue();
            UpdataFromDetail();

            LastDataSettingType = this.DataSettingType;   
        }

        private void tbValue_ValueChanged(object sender, EventArgs e)
        {
            UpdataTxtValue();
        }

        /// <summary>
        /// When the text still shows the current value, the suffix is removed so that only the
        /// number is edited. Text that no longer contains that value is left as typed.
        /// </summary>
        private void txtValue_Enter(object sender, EventArgs e)
        {
            // Delete LSB symbol.
            string phyValue = GetCurrentPhyValue();
            if (txtValue.Text.Contains(phyValue))
                txtValue.Text = phyValue;

            // Select all value.
            txtValue.SelectAll();
        }

        /// <summary>
        /// Unparsable text pulls focus back into the box. Otherwise the text is rebuilt from the
        /// clamped trackbar value, which replaces the typed number with its stored equivalent plus
        /// the suffix.
        /// </summary>
        private void txtValue_Leave(object sender, EventArgs e)
        {
            if (!UpdataTrankBarValue())
            {
                txtValue.Focus();
                return;
            }
            else
                UpdataTxtValue();
        }
        #endregion

        #region Method
        private bool UpdataTxtValue()
        {
            txtValue.Text = GetCurrentPhyValue() + m_strLsb;
            return true;
        }

        private bool UpdataFromDetail()
        {
            // Offset mode shows the ± label and a white box; every other type hides it and uses
            // LemonChiffon.
            if (DataSettingType == DataSettingTypes.Offset)
            {
                lbl_offset.Visible = true;
                txtValue.BackColor = Color.White;
            }
            else
            {
                lbl_offset.Visible = false;
                txtValue.BackColor = Color.LemonChiffon;
            }

            return true;
        }

        /// <summary>
        /// Chooses the byte converter first, then the ushort converter, and finally LsbControl. In
        /// Offset mode the Ex physical converter is preferred when set, and it also receives the
        /// trackbar's maximum and minimum.
        /// </summary>
        private string GetCurrentPhyValue()
        {
            string value = string.Empty;

            if (m_funcConv2Str != null)
            {
                if (DataSettingType == DataSettingTypes.Offset && _funcConv2PhyEx != null)
                    value = _funcConv2PhyEx((byte)Current_Value, tbValue.Maximum, tbValue.Minimum);
                else
                    value = m_funcConv2Str((byte)Current_Value);
            }
            else if (m_funcConv2StrEx != null)
            {
                if (DataSettingType == DataSettingTypes.Offset && _funcConv2PhyEx != null)
                    value = _funcConv2PhyEx((ushort)Current_Value, tbValue.Maximum, tbValue.Minimum);
                else
                    value = m_funcConv2StrEx((ushort)Current_Value);
            }
            else
                value = LsbControl.Hex2Phy_Map((sbyte)Current_Value).ToString();

            return value;
        }
        
        private bool UpdataTrankBarValue()
        {
            Decimal decValue;
            // Parses with the current culture's number format, so text still carrying the suffix
            // fails and returns false.
            if (!Decimal.TryParse(txtValue.Text, out decValue))
                return false;

            // The converted raw value is assigned through Current_Value, so it is clamped to the
            // trackbar range.
            if (_funcConv2HexEx != null)
                Current_Value = _funcConv2HexEx(((double)decValue), (int)DataSettingType);
            else
                Current_Value = LsbControl.Phy2Hex_Txt(((double)decValue));
            return true;
        }

        /// <summary>
        /// 初始化TrankBar相關屬性
        /// </summary>
        private bool SetTrankBarDetail()
        {
            // The range getters are evaluated again for the midpoint, and integer division
            // truncates toward zero. A range of -128 to 127 starts at 0, and 0 to 255 starts at
            // 127.
            tbValue.Maximum = TrankBar_Max;
            tbValue.Minimum = TrankBar_Min;
            //LSB_Value 設定為Max與Min的中位數
            tbValue.Value = (TrankBar_Max + TrankBar_Min) / 2;

            if (m_bAutoTick)
                CommonFunc.AutoTickFrequency(tbValue);
            else
                tbValue.TickFrequency = m_nTickFreq;

            Invalidate();
            return true;
        }
        #endregion

        #region 按鍵處理
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This exact key combination is consumed and does nothing.
            if (keyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                return true;
            }

            // Enter commits and closes with OK, which makes FormClosed send the value. If the text
            // box has focus and its text does not parse, the text is selected and the form stays
            // open.
            if (keyData == (Keys.Return))
            {
                if (txtValue.Focused)
                {
                    if (!UpdataTrankBarValue())
                    {
                        txtValue.SelectAll();
                        return true;
                    }
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
                return true;
            }

            Keys key = (keyData & Keys.KeyCode);
            // Up and Down are consumed unless the trackbar has focus, and Left and Right unless
            // the text box has focus. Returning true keeps them from moving focus or changing the
            // value.
            if (key == Keys.Up || key == Keys.Down)
            {
                if (!tbValue.Focused)
                {
                    return true;
                }
            }

            if (key == Keys.Left || key == Keys.Right)
            {
                if (!txtValue.Focused)
                {
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes with OK only when the text shows the trackbar's current value; otherwise
                // focus goes back to the text box.
                if (!txtValue.Text.Contains(GetCurrentPhyValue()))
                {
                    txtValue.Focus();
                    return;
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception)
            { }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception)
            { }
        }

        private void Form_ScrollInputArea_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Only an OK close notifies the owner. If Owner is null, reading its handle throws
                // and the catch discards the exception, so nothing is sent.
                if (DialogResult == DialogResult.OK)
                    NativeMethods.SendMessage(this.Owner.Handle, WM_BROADCASTSETTING, (int)DataSettingType, Current_Value);
            }
            catch (Exception)
            { }
        }
        #endregion
        #region Other Event
        private void ScrollInputArea_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing the mouse capture and sending a caption move command lets the
                // borderless window be dragged by its panel or area label.
                NativeMethods.ReleaseCapture();
                NativeMethods.SendMessage(Handle, CommonConst.WM_SYSCOMMAND, CommonConst.SC_MOVE + CommonConst.HTCAPTION, Current_Value);
            }
            catch (Exception)
            { }
        }

        private void txtValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            char decimalPointChar = CommonFunc.GetDecimalPointChar();
            // By default every key that is not a digit is rejected. The checks below then re-allow
            // specific keys, and a later check overrides an earlier one.
            if (e.KeyChar < '0' || e.KeyChar > '9')
                e.Handled = true;

            // Allows one culture-specific decimal point, and only while the text has none.
            if (e.KeyChar == decimalPointChar && !txtValue.Text.Contains(decimalPointChar))
                e.Handled = false;

            // At the start of the text, any key is blocked while a minus sign exists outside the
            // selection, so with "-5" nothing can be typed before the sign. Otherwise a minus is
            // allowed there.
            if (txtValue.SelectionStart == 0)
            {
                if (txtValue.Text.Contains("-") && !txtValue.SelectedText.Contains("-"))
                    e.Handled = true;
                else if (e.KeyChar == '-')
                    e.Handled = false;
            }

            // Backspace, Ctrl+A and Ctrl+C are checked last, so they work even where the caret
            // rules above blocked input.
            if (e.KeyChar == (char)CommonConst.Keys.BackSpace)
                e.Handled = false;

            if (e.KeyChar == (char)CommonConst.Keys.Ctrl_A)
                e.Handled = false;

            if (e.KeyChar == (char)CommonConst.Keys.Ctrl_C)
                e.Handled = false;

            // A paste is allowed only when the clipboard text passes CopyPaste.IsText.
            if (e.KeyChar == (char)CommonConst.Keys.Ctrl_V)
            {
                if (CopyPaste.IsText(Clipboard.GetText()))
                    e.Handled = false;
            }
        }
        #endregion

        /// <summary>
        /// None means not yet chosen and is resolved by the DataSettingType getter. Only Offset
        /// changes the range, the display and the converter path in this form. The enum's integer
        /// value is passed to the hex converter and sent in the owner message.
        /// </summary>
        public enum DataSettingTypes
        {
            None,
            Value,
            Offset,
            Percent
        }
    }
}
