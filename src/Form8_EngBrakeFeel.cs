/*
 * Shows one row of a signed-byte table as vertical sliders, with editable physical values above
 * them and engine-speed breakpoints below, and writes slider changes back into the user data of
 * the shared FST_Data. Load sizes the row from the template's division count plus two end sliders,
 * builds every control and fills the breakpoint labels. Shown then applies limits and values,
 * links neighbouring sliders with drawn lines, and only then sets m_bInitFinished so that later
 * moves count as edits. A slider move runs UpdateControlData, which mirrors the end sliders,
 * redraws lines, rewrites the text box and stores the value. A committed text box runs
 * InputFinished, which clamps the value and sets the slider, so both paths end in the same update.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using CustomControl;
using TorsaRo.Setting;

namespace TorsaRo
{
    /// <summary>
    /// Implements Form_Interface for the editing host; Init lets the host run the Load and Shown
    /// steps directly instead of waiting for window events.
    /// </summary>
    public class Form8_EngBrakeFeel : Form, Form_Interface
    {
        /// <summary>
        /// Snapshot of the displayed texts returned by DataView: the text-box values, the
        /// breakpoint labels with the unit appended, and the three caption labels.
        /// </summary>
        public class InputData
        {
            public string GrpTitle;
            public string[] UpperNumber;
            public string[] LowerNumber;
            public string UpperLabel;
            public string LowerLabel;
        };

        /// <summary>
        /// Upper bound on sliders, text boxes and breakpoint labels; every array is sized by it,
        /// and every slot is created even when fewer are used.
        /// </summary>
        private const int MAX_DATA_NUM = 6;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Number of sliders in use, set in Load to the template's division count plus two end
        /// sliders and capped at MAX_DATA_NUM; the initial value is replaced before any control is
        /// built.
        /// </summary>
        private int m_nDataNum = 12;
        private TrackBarCustom[] trackBar = new TrackBarCustom[MAX_DATA_NUM];
        /// <summary>
        /// Set when Shown fires before Load has created the sliders, so that Load can run the Shown
        /// step once its controls exist.
        /// </summary>
        private bool m_bShownEarly;
        private Label[] lblX = new Label[MAX_DATA_NUM];
        private TextBox[] txtData = new TextBox[MAX_DATA_NUM];
        /// <summary>
        /// Full-size cover panel in the form's background colour; it is brought to the front while
        /// Shown sets up the sliders and hidden afterwards.
        /// </summary>
        private PictureBox picForeground = new PictureBox();
        private ArrowLine alArrow = new ArrowLine();
        private Label lblMax = new Label();
        private Label lblMin = new Label();
        private Label lblCenter = new Label();
        private Label lblZero = new Label();
        private Label lblLsb = new Label();
        // Edit_Data
        private FST_Data m_editData = new FST_Data();

        /// <summary>
        /// Display names resolved by Init_Control_String; CreateControls later copies them into
        /// lblCenter, lblMin and lblMax, so they must be set first.
        /// </summary>
        private string m_strTable = "";
        private string m_strIndex1 = "";
        private string m_strIndex2 = "";

        /// <summary>
        /// Slider range, symmetric around zero: a setting limit of 20 gives Maximum 20 and Minimum
        /// -20 on every slider.
        /// </summary>
        private sbyte m_nMax;
        private sbyte m_nMin;
        /// <summary>
        /// Gates creation of the text boxes and their refresh from slider values; Load sets it
        /// before CreateControls runs.
        /// </summary>
        private bool m_bShowEdit;
        /// <summary>
        /// False until Shown has filled every slider, so start-up value changes are neither written
        /// to the table nor flagged as edits.
        /// </summary>
        private bool m_bInitFinished;

        // 比較モード用
        public List<bool> bDiffList { get; set; }
        /// <summary>
        /// When set before Load, the sliders and text boxes become read-only, and bDiffList above
        /// supplies one flag per visible text box from left to right; a false flag paints that box
        /// yellow.
        /// </summary>
        public bool bForCompare { get; set; }
        // Header部分の差分有無
        public bool IsHeaderDiff { get; set; }

        /// <summary>
        /// Only the designer setup runs here; the sliders are built later in Load because their
        /// count depends on Edit_Data.
        /// </summary>
        public Form8_EngBrakeFeel()
        {
            InitializeComponent();
        }

        //プロパティ
        public FST_Data Edit_Data
        {
            // Must be assigned before Load; a null value is replaced there with an empty FST_Data.
            set { m_editData = value; }
            get { return m_editData; }
        }

        // Tab1~6の名前
        public string Tab1Text { get { return null; } }
        public string Tab2Text { get { return null; } }
        public string Tab3Text { get { return null; } }
        public string Tab4Text { get { return null; } }
        public string Tab5Text { get { return null; } }
        public string Tab6Text { get { return null; } }

        // DataView
        public object DataView
        {
            // Reads all MAX_DATA_NUM text boxes, hidden ones included, so UpperNumber has six
            // entries and LowerNumber has seven, with the unit label last; it needs CreateControls
            // to have filled every slot.
            get
            {
                InputData data = new InputData();
                List<string> tmpArr;

                // upper number
                tmpArr = new List<string>();
                foreach (TextBox txt in txtData) tmpArr.Add(txt.Text);
                data.UpperNumber = tmpArr.ToArray();

                // lower number
                tmpArr = new List<string>();
                foreach (Label lbl in lblX) tmpArr.Add(lbl.Text);
                tmpArr.Add(lblLsb.Text);        // add unit
                data.LowerNumber = tmpArr.ToArray();

                data.UpperLabel = lblMax.Text;
                data.LowerLabel = lblMin.Text;
                data.GrpTitle = lblCenter.Text;

                return data;
            }
        }

        /// <summary>
        /// Order matters: names must be resolved before CreateControls reads them, m_nDataNum and
        /// the range must be set before controls are sized, and UpdateGridData needs the labels
        /// that CreateControls builds.
        /// </summary>
        private void Form8_EngBrakeFeel_Load(object sender, EventArgs e)
        {
            if (m_editData == null) m_editData = new FST_Data();

            Init_Control_String();

            Template8Info T8Info = m_editData.m_Info.m_Tp8;

            // Example: four Ne divisions give six sliders, with the two outer ones standing for Ne
            // min and Ne max; more than four divisions are still cut to six sliders.
            m_nDataNum = T8Info.m_nNeDivNum + 2;
            if (m_nDataNum > MAX_DATA_NUM) m_nDataNum = MAX_DATA_NUM;

            m_nMax = (sbyte)T8Info.m_nSettingLimit;
            m_nMin = (sbyte)(m_nMax * (-1));

            m_bShowEdit = true;
            CreateControls();
            UpdateGridData();

            // 比較モードの場合、操作不能とする
            if (bForCompare)
            {
                // All six slider slots are locked, including the unused hidden ones.
                foreach (TrackBarCustom tbc in trackBar)
                {
                    tbc.Enabled = false;
                }
                // CmpIdx counts only visible text boxes, so bDiffList is indexed by inner slider
                // order, not by txtData position.
                int CmpIdx = 0;
                for (int i = 0; i < txtData.Length; i++)
                {
                    if (txtData[i].Visible)
                    {
                        txtData[i].ReadOnly = true;
                        if (bDiffList != null && bDiffList.Count > CmpIdx && !bDiffList[CmpIdx])
                            txtData[i].BackColor = Color.Yellow;
                        CmpIdx++;
                    }
                }
            }
            // Completes a Shown call that arrived before the controls existed; the flag is cleared
            // first so this runs only once.
            if (m_bShownEarly) { m_bShownEarly = false; Form8_EngBrakeFeel_Shown(sender, e); }
        }

        /// <summary>
        /// Requires Load to have run; it reads limits and values from the template, so the sliders
        /// reflect Edit_Data as it is at this moment.
        /// </summary>
        private void Form8_EngBrakeFeel_Shown(object sender, EventArgs e)
        {
            // Mono raises Shown at Show() even while Load waits for the tab page to be created
            // (.NET raises it after Load), so Load runs it then.
            if (trackBar[0] == null) { m_bShownEarly = true; return; }
            // ラインを引くためにフォーカスを取る
            if (this.Parent != null) this.Parent.Select();

            Template8Info T8Info = m_editData.m_Info.m_Tp8;
            Template8Data User = m_editData.m_User.m_Tp8;
            Template8Data Base = m_editData.m_Base.m_Tp8;
            int dataIdx;
            Point place;

            picForeground.BringToFront();
            // Tick
            for (int c = 0; c < m_nDataNum; c++)
            {
                //visible
                trackBar[c].Visible = true;
                // Maps each slider to a table entry: inner slider c uses entry c - 1, and each
                // outer slider copies its neighbour, so with six sliders c = 0..5 reads entries
                // 0,0,1,2,3,3.
                if (c == 0)
                    dataIdx = c;
                else if (c == m_nDataNum - 1)
                    dataIdx = c - 2;
                else
                    dataIdx = c - 1;
                //UpperLimit
                trackBar[c].UpLimit = CommonFunc.GetLimit(
                        m_nMin, m_nMax, T8Info.m_arUpperLimit[dataIdx]);
                // The limit of slider c is set just above and that of c - 1 on the previous pass,
                // so both centres are ready; each connecting line is stored on both of its end
                // sliders.
                if (c > 0)
                {
                    trackBar[c - 1].UpLimitLineTo = trackBar[c].UpLimitCenter;
                    trackBar[c].UpLimitLineFrom = trackBar[c - 1].UpLimitCenter;
                }
                //LowerLimit
                trackBar[c].LoLimit = CommonFunc.GetLimit(
                        m_nMin, m_nMax, T8Info.m_arLowerLimit[dataIdx]);
                if (c > 0)
                {
                    trackBar[c - 1].DownLimitLineTo = trackBar[c].DownLimitCenter;
                    trackBar[c].DownLimitLineFrom = trackBar[c - 1].DownLimitCenter;
                }
                // Zero
                trackBar[c].ZeroData = 0;
                // Zero lines link the same way as the limit lines; the Value assignment after this
                // fires ValueChanged, so UpdateControlData draws the value line and fills the text
                // box while the table stays untouched, because m_bInitFinished is still false.
                if (c > 0)
                {
                    trackBar[c - 1].ZeroLineTo = trackBar[c].ZeroCenter;
                    trackBar[c].ZeroLineFrom = trackBar[c - 1].ZeroCenter;
                }
                // Data
                trackBar[c].Value = CommonFunc.GetLimit(
                        m_nMin, m_nMax, User.m_arTableData[dataIdx]);
            }
            // Set Zero Place
            place = trackBar[0].ZeroCenter;
            // The zero label sits just left of the arrow and is centred vertically on slider 0's
            // zero line by subtracting half its height.
            place.X = alArrow.Left - lblZero.Width;
            place.Y -= lblZero.Height / 2;
            lblZero.Location = place;
            lblZero.BringToFront();

            trackBar[0].Focus();
            picForeground.Hide();
            // The outer sliders only mirror their neighbours through UpdateControlData, so they
            // are locked against dragging.
            trackBar[0].Enabled = false;
            trackBar[m_nDataNum - 1].Enabled = false;
            // Set only after every slider has its value, so from here on slider moves write back
            // to the table. VisibleChanged is then run by hand because it does nothing while
            // m_bInitFinished is false.
            m_bInitFinished = true;
            Form8_EngBrakeFeel_VisibleChanged(null, null);
        }

        /// <summary>
        /// Finds the sender's slot by identity among all six sliders; a sender that matches none is
        /// ignored.
        /// </summary>
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < MAX_DATA_NUM; i++)
            {
                if (sender.Equals(trackBar[i]))
                {
                    UpdateControlData(i);
                    break;
                }
            }
        }

        private void txtData_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Commits the edit when focus leaves a text box; InputFinished ignores the hidden outer
        /// slots.
        /// </summary>
        private void txtData_Leave(object sender, EventArgs e)
        {
            int n = -1;
            for (int i = 0; i < MAX_DATA_NUM; i++)
            {
                if (sender.Equals(txtData[i]))
                {
                    n = i;
                    break;
                }
            }
            if (n == -1) return;

            InputFinished(n);
        }

        /// <summary>
        /// Every key outside 0-9 is blocked first and then selectively re-allowed, so a decimal
        /// point or a letter cannot be typed; Ctrl+V passes only when CopyPaste.IsText accepts the
        /// clipboard text.
        /// </summary>
        private void txtData_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 数字以外は入力不可
            if (e.KeyChar < '0' || e.KeyChar > '9') e.Handled = true;
            // マイナス
            if (e.KeyChar == '-') e.Handled = false;
            // BackSpace
            if (e.KeyChar == '\b') e.Handled = false;
            // Ctrl+C
            if (e.KeyChar == '\x0003') e.Handled = false;
            // Ctrl+V
            if (e.KeyChar == '\x0016' && CopyPaste.IsText(Clipboard.GetText())) e.Handled = false;
            // Enter
            if (e.KeyChar == '\r')
            {
                // Enter commits the value just as leaving the box does, then selects the whole
                // text so the next typing replaces it.
                int n = -1;
                for (int i = 0; i < MAX_DATA_NUM; i++)
                {
                    if (sender.Equals(txtData[i]))
                    {
                        n = i;
                        break;
                    }
                }
                if (n == -1) return;

                InputFinished(n);
                txtData[n].SelectionStart = 0;
                txtData[n].SelectionLength = txtData[n].Text.Length;
            }
        }

        /// <summary>
        /// Resolves the table name and the two index names through Language.JudgeStr, from the
        /// template's _J and _E names plus one StringID each.
        /// </summary>
        private void Init_Control_String()
        {
            Template8Info T8Info = m_editData.m_Info.m_Tp8;

            m_strTable = Language.JudgeStr(T8Info.m_strTableName_J, T8Info.m_strTableName_E, StringID.STR_FORM_8_TABLE_NAME);

            m_strIndex1 = Language.JudgeStr(T8Info.m_strIdx1Name_J, T8Info.m_strIdx1Name_E, StringID.STR_FORM_8_INDEX1_NAME);

            m_strIndex2 = Language.JudgeStr(T8Info.m_strIdx2Name_J, T8Info.m_strIdx2Name_E, StringID.STR_FORM_8_INDEX2_NAME);

        }

        // trackBar関連
        private void UpdateControlData(int nIdx)
        {
            // Runs on every slider value change, whether from a drag, from InputFinished, or from
            // Shown filling the sliders; tempData keeps the new raw value for the mirroring and
            // the table write below.
            int tempData = trackBar[nIdx].Value;
            if (nIdx == 1 && trackBar[0].Value != tempData)
            {
                trackBar[0].Value = tempData;
            }
            if (nIdx == m_nDataNum - 2 && trackBar[m_nDataNum - 1].Value != tempData)
            {
                trackBar[m_nDataNum - 1].Value = tempData;
            }

            // ライン更新
            if (nIdx > 0)
            {
                // Each slider draws its value line to both neighbours, so both ends are updated
                // and the neighbour is repainted; the first and last sliders have only one
                // neighbour each.
                trackBar[nIdx - 1].CurrentLineTo = trackBar[nIdx].CurrentCenter;
                trackBar[nIdx - 1].Refresh();
                trackBar[nIdx].CurrentLineFrom = trackBar[nIdx - 1].CurrentCenter;
            }
            if (nIdx < m_nDataNum - 1)
            {
                trackBar[nIdx + 1].CurrentLineFrom = trackBar[nIdx].CurrentCenter;
                trackBar[nIdx + 1].Refresh();
                trackBar[nIdx].CurrentLineTo = trackBar[nIdx + 1].CurrentCenter;
            }

            // テキスト更新
            if (m_bShowEdit) txtData[nIdx].Text = LsbControl.Hex2Phy_2Inj((sbyte)trackBar[nIdx].Value).ToString();

            // Data更新
            if (m_bInitFinished && nIdx > 0 && nIdx < m_nDataNum - 1
                && m_editData.m_User.m_Tp8.m_arTableData[nIdx - 1] != (sbyte)tempData)
            {
                // Only inner sliders own a table entry, at nIdx - 1. Nothing is written or flagged
                // as modified until m_bInitFinished is set at the end of the Shown handler, so filling
                // the sliders at start-up does not count as an edit.
                m_editData.m_User.m_Tp8.m_arTableData[nIdx - 1] = (sbyte)tempData;
                // Marks the enclosing edit window as modified.
                SettingDataChanged();
            }

            // Repaints last so the thumb and both lines reflect the values set above.
            trackBar[nIdx].Refresh();
        }

        private void CreateControls()
        {
            // Sliders share the width to the right of a 100-pixel margin: with a Width of 792 and
            // six sliders, each is (792 - 100) / 6 = 115 pixels wide and Height - 160 tall, and
            // the 75-pixel top leaves room for the text boxes.
            int nTrackW = (this.Width - 100) / m_nDataNum;
            int nTrackH = this.Height - 160;
            int nTop = 75;
            int nLeft = 100;
            Point place = new Point(nLeft, nTop);

            Font fnt = new Font("MS UI Gothic", 9);
            this.SuspendLayout();

            // trackBar
            for (int c = 0; c < MAX_DATA_NUM; c++)
            {
                // All six slots are built and placed side by side, but each starts hidden; Shown
                // makes only the first m_nDataNum visible.
                this.trackBar[c] = new TrackBarCustom();
                ((System.ComponentModel.ISupportInitialize)(this.trackBar[c])).BeginInit();
                this.trackBar[c].AutoSize = false;
                this.trackBar[c].BackColor = System.Drawing.SystemColors.Control;
                this.trackBar[c].LargeChange = 0;
                this.trackBar[c].Name = "trackBar" + c.ToString();
                this.trackBar[c].Orientation = System.Windows.Forms.Orientation.Vertical;
                this.trackBar[c].TabIndex = 6 + c;
                this.trackBar[c].TabStop = false;
                this.trackBar[c].TickStyle = System.Windows.Forms.TickStyle.None;
                this.trackBar[c].ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
                this.trackBar[c].Visible = false;
                //Place
                this.trackBar[c].Location = place;
                //Limit
                this.trackBar[c].Maximum = m_nMax;
                this.trackBar[c].Minimum = m_nMin;
                this.trackBar[c].IsDrawThumb = true;
                this.trackBar[c].ZeroLineColor = Color.Black;
                // Size
                this.trackBar[c].Size = new System.Drawing.Size(nTrackW, nTrackH);

                ((System.ComponentModel.ISupportInitialize)(this.trackBar[c])).EndInit();
                this.Controls.Add(this.trackBar[c]);
                place.X += nTrackW;
            }

            // Edit
            for (int c = 0; c < MAX_DATA_NUM; c++)
            {
                // Without m_bShowEdit the txtData slots stay null, yet lblCenter's placement and
                // DataView read them, so Load sets the flag first.
                if (!m_bShowEdit) break;
                // Each box sits 22 pixels above its slider and 8 pixels to its left.
                place.X = this.trackBar[c].Left - 8;
                place.Y = this.trackBar[c].Top - 22;
                this.txtData[c] = new System.Windows.Forms.TextBox();
                this.txtData[c].Font = fnt;
                this.txtData[c].Location = place;
                this.txtData[c].Name = "textBox" + c.ToString();
                this.txtData[c].Size = new System.Drawing.Size(40, 18);
                this.txtData[c].TabIndex = c;
                this.txtData[c].TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                // An empty ContextMenu replaces the default text-box menu, so copy and paste go
                // only through the keys that KeyPress allows.
                this.txtData[c].ContextMenu = new ContextMenu();
                this.txtData[c].Leave += new System.EventHandler(this.txtData_Leave);
                this.txtData[c].Enter += new System.EventHandler(this.txtData_Enter);
                this.txtData[c].KeyPress += new KeyPressEventHandler(txtData_KeyPress);
                // The outer slots get no visible text box, because their sliders only mirror
                // neighbours and InputFinished rejects them.
                if (c == 0 || c >= m_nDataNum - 1)
                {
                    this.txtData[c].Visible = false;
                }
                this.Controls.Add(this.txtData[c]);
            }

            // Arrow
            place.X = this.trackBar[0].Left - 20;
            place.Y = this.trackBar[0].Top;
            this.alArrow.Location = place;
            this.alArrow.Name = "alArrow";
            this.alArrow.Size = new System.Drawing.Size(10, this.trackBar[0].Height);
            this.alArrow.TabIndex = 0;
            this.Controls.Add(this.alArrow);

            // RollOver number
            for (int c = 0; c < MAX_DATA_NUM; c++)
            {
                // Breakpoint labels are 48 pixels wide and centred under each slider; slots past
                // m_nDataNum stay hidden.
                place.X = this.trackBar[c].Left - 12;
                place.Y = this.trackBar[c].Bottom + 2;
                this.lblX[c] = new System.Windows.Forms.Label();
                this.lblX[c].AutoSize = false;
                this.lblX[c].Font = fnt;
                this.lblX[c].Location = place;
                this.lblX[c].Name = "lblX" + c.ToString();
                this.lblX[c].Size = new System.Drawing.Size(48, 14);
                this.lblX[c].TabIndex = 0;
                this.lblX[c].TextAlign = ContentAlignment.MiddleCenter;
                if (c >= m_nDataNum)
                {
                    this.lblX[c].Visible = false;
                }
                this.Controls.Add(this.lblX[c]);
            }

            // Rpm
            place.X = lblX[m_nDataNum - 1].Location.X + 45;
            // The unit label sits to the right of the last visible breakpoint label and reuses the
            // Y of the label row left in place by the loop.
            this.lblLsb.AutoSize = true;
            this.lblLsb.Font = fnt;
            this.lblLsb.Location = place;
            this.lblLsb.Name = "lblLsb";
            this.lblLsb.Size = new System.Drawing.Size(24, 12);
            this.lblLsb.TabIndex = 0;
            this.lblLsb.Text = "[r/min]";
            this.Controls.Add(this.lblLsb);

            // 参照 Index 2
            place.X = 0;
            // The index 2 name is right-aligned at the top of the slider column and the index 1
            // name at its bottom, both in the 80-pixel space left of the arrow.
            place.Y = this.trackBar[0].Top;
            this.lblMax.AutoSize = false;
            this.lblMax.Font = fnt;
            this.lblMax.Location = place;
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(80, 24);
            this.lblMax.TabIndex = 0;
            this.lblMax.Text = m_strIndex2;
            this.lblMax.TextAlign = ContentAlignment.TopRight;
            this.lblMax.AutoEllipsis = true;
            this.Controls.Add(this.lblMax);

            // Table Name
            place.X = 0;
            // The table name shares the row of the text boxes, above the sliders.
            place.Y = this.txtData[0].Top;
            this.lblCenter.AutoSize = false;
            this.lblCenter.Font = fnt;
            this.lblCenter.Location = place;
            this.lblCenter.Name = "lblCenter";
            this.lblCenter.Size = new System.Drawing.Size(200, 24);
            this.lblCenter.TabIndex = 0;
            this.lblCenter.Text = m_strTable;
            this.lblCenter.AutoEllipsis = true;
            this.Controls.Add(this.lblCenter);

            // 参照 Index 1
            place.X = 0;
            place.Y = this.trackBar[0].Bottom - 24;
            this.lblMin.AutoSize = false;
            this.lblMin.Font = fnt;
            this.lblMin.Location = place;
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(80, 24);
            this.lblMin.TabIndex = 0;
            this.lblMin.Text = m_strIndex1;
            this.lblMin.TextAlign = ContentAlignment.BottomRight;
            this.lblMin.AutoEllipsis = true;
            this.Controls.Add(this.lblMin);

            // zero
            this.lblZero.AutoSize = true;
            // Its location is set in Shown, once slider 0's zero centre is known.
            this.lblZero.Font = fnt;
            this.lblZero.Name = "lblZero";
            this.lblZero.Size = new System.Drawing.Size(24, 12);
            this.lblZero.TabIndex = 0;
            this.lblZero.Text = "0";
            this.Controls.Add(this.lblZero);

            // Foreground
            ((System.ComponentModel.ISupportInitialize)(this.picForeground)).BeginInit();
            // Docked over the whole client area in the form's own colour and added after every
            // other control.
            this.picForeground.BackColor = this.BackColor;
            this.picForeground.Dock = DockStyle.Fill;
            this.picForeground.Location = new Point(0, 0);
            this.picForeground.Name = "Foreground";
            this.picForeground.Size = this.ClientSize;
            this.picForeground.SizeMode = PictureBoxSizeMode.Zoom;
            this.picForeground.TabIndex = 14;
            this.picForeground.TabStop = false;
            ((System.ComponentModel.ISupportInitialize)(this.picForeground)).EndInit();
            this.Controls.Add(this.picForeground);

            this.ResumeLayout(false);

        }

        private void UpdateGridData()
        {
            // Fills the breakpoint row with Ne min under slider 0, Ne max under the last slider
            // and the division points in between; with six sliders, lblX[1..4] take
            // m_arNeDivData[0..3], so divisions beyond four are not shown.
            Template8Info T8Info = m_editData.m_Info.m_Tp8;

            lblX[0].Text = LsbControl.Hex2Phy_Ne(T8Info.m_nNeMin).ToString();
            lblX[m_nDataNum - 1].Text = LsbControl.Hex2Phy_Ne(T8Info.m_nNeMax).ToString();
            for (int i = 0; i < m_nDataNum - 2; i++)
            {
                lblX[i + 1].Text = LsbControl.Hex2Phy_Ne(T8Info.m_arNeDivData[i]).ToString();
            }
        }

        private void InputFinished(int nIdx)
        {
            // Only inner text boxes are editable, so indices 0 and m_nDataNum - 1 are ignored.
            if (nIdx < 1 || nIdx >= m_nDataNum - 1) return;
            try
            {
                double tempD = Convert.ToDouble(txtData[nIdx].Text);
                sbyte tempMax = m_nMax;
                sbyte tempMin = m_nMin;
                // When the slider has its upper or lower limit flag set, that limit replaces the
                // full range, so a typed value stays within the slider's own limits.
                if (trackBar[nIdx].IsUpLimited) tempMax = (sbyte)trackBar[nIdx].UpLimit;
                if (trackBar[nIdx].IsDownLimited) tempMin = (sbyte)trackBar[nIdx].LoLimit;

                // Clamping is done in physical units, after converting both raw bounds with
                // Hex2Phy_2Inj.
                tempD = CommonFunc.GetLimit(
                              LsbControl.Hex2Phy_2Inj(tempMin),
                              LsbControl.Hex2Phy_2Inj(tempMax), tempD);

                // The clamped value is converted to raw and shown again as physical, so the box
                // displays what the slider can hold; a different Value fires ValueChanged, which
                // stores it through UpdateControlData.
                sbyte tempHex = LsbControl.Phy2Hex_2Inj(tempD);
                txtData[nIdx].Text = LsbControl.Hex2Phy_2Inj(tempHex).ToString();
                if (trackBar[nIdx].Value != tempHex)
                {
                    trackBar[nIdx].Value = tempHex;
                }
            }
            catch (Exception)
            {
                // On a parse failure the box reverts to the slider's current value, so nothing is
                // stored.
                sbyte tempHex = (sbyte)trackBar[nIdx].Value;
                txtData[nIdx].Text = LsbControl.Hex2Phy_2Inj(tempHex).ToString();
            }
        }

        private void SettingDataChanged()
        {
            // Looks up the enclosing edit window and sets its modified flag; when there is no such
            // parent, nothing happens.
            Control targetCtrl;
            targetCtrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (targetCtrl != null)
                ((Form_EditMain)targetCtrl).SetModifiedFlg(true);
        }

        private void Form8_EngBrakeFeel_VisibleChanged(object sender, EventArgs e)
        {
            // 画面表示時
            if (this.Visible && m_bInitFinished)
            {
                // Runs only after Shown has finished setup; it refreshes the parent tab control's
                // scroll status and clears its Tag, and does nothing when there is no such parent.
                Control target = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (target == null) return;
                ((TabCtrol)target).SetScrollStatus();
                target.Tag = null;
            }
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // Index m_nDataNum - 2 is the last visible text box; Tab there is consumed even when
            // no edit window is found, so the form's own tab order is not used.
            if (keyData == Keys.Tab && txtData[m_nDataNum - 2].Focused)
            {
                // 最後のコントロールでの[Tab]押下時は最初のコントロールへ遷移
                Control targetCtrl;
                targetCtrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
                if (targetCtrl != null)
                    ((Form_EditMain)targetCtrl).FouceFirstControl();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        //メソッド
        public void Init()
        {
            // Load must come before Shown, because Shown needs the sliders that Load creates.
            Form8_EngBrakeFeel_Load(null, null);
            Form8_EngBrakeFeel_Shown(null, null);
        }

        public void SetTbData(int num)
        {
            // 未使用
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the borderless 792 by 399 size that CreateControls divides among the sliders, and
        /// wires the Load, Shown and VisibleChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(792, 399);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form8_EngBrakeFeel";
            this.Text = "Form8_EngBrakeFeel";
            this.Load += new System.EventHandler(this.Form8_EngBrakeFeel_Load);
            this.Shown += new System.EventHandler(this.Form8_EngBrakeFeel_Shown);
            this.VisibleChanged += new System.EventHandler(this.Form8_EngBrakeFeel_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
