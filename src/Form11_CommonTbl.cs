/*
 * Edits the byte tables of a shared template as a row of vertical sliders under a two-row grid:
 * row 0 holds the X breakpoints and row 1 holds the value for each slider. Load and Shown take the
 * template's Info, User and Base records for the order id, size the sliders and grid from its
 * limits, and map up to six radio buttons onto its tables and any inserted templates' tables. They
 * then push the active table into the sliders. A slider move flows through UpdateControlData into
 * the grid text and into the User byte array that m_arActiveData aliases. A grid edit comes back
 * by setting a slider's Value, and m_bInitFinished gates every write-back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomControl;

namespace TorsaRo
{
    /// <summary>
    /// Callers set Edit_Data, Order_ID and InsertOrderID before Load, because InitRadioButtonString
    /// and WarningCheck enumerate InsertOrderID without a null check. With bForCompare set, the
    /// form becomes a read-only comparison view: sliders are disabled, editing menu items are
    /// disabled once a menu opens, and cell colors follow bDiffList and IsHeaderDiff.
    /// </summary>
    public class Form11_CommonTbl : Form, Form_Interface
    {
        #region メンバ変数
        /// <summary>
        /// SelectionChanged sets this once init is done and compare mode is off, and opening an
        /// input form clears it; ReOpenScrollForm uses it to tell a new selection from one an input
        /// form was already opened for.
        /// </summary>
        private bool _selectionchanged;
        /// <summary>
        /// True from CellBeginEdit until the next CellValueChanged or CellEndEdit; while it is set,
        /// CellValueChanged records the new value so CellEndEdit can copy it to the rest of the
        /// selection.
        /// </summary>
        private bool _isUserEdit;
        /// <summary>
        /// Gate for all write-back: while false, slider moves only update the display, grid edits
        /// are ignored and radio changes are skipped. Shown sets it, and rdTbl_CheckedChanged
        /// restores it in its finally block.
        /// </summary>
        private bool m_bInitFinished;
        
        /// <summary>
        /// Index into the edit data's template arrays for the template this form owns;
        /// InitRadioButtonString also stores it in RadioOrderPair for this template's own tables.
        /// </summary>
        private int m_nOrderId;						    // 切り替えスイッチのインデックス
        /// <summary>
        /// Column and slider count: the X breakpoint count plus two fixed endpoint columns, capped
        /// at MAX_DATA_NUM and recomputed by InitField.
        /// </summary>
        private int m_nDataNum = 12;			        // グリッド数
        /// <summary>
        /// Slider range in the integer form that Hex2Int yields; InitField overwrites both bounds
        /// from the table limits, so these defaults only hold until Load.
        /// </summary>
        private int m_nMax = 15;						// 最大値
        private int m_nMin = -15;					    // 最小値
        //最大列の定義値
        private const int MAX_DATA_NUM = 18;
        /// <summary>
        /// CreateControls creates all 18 sliders once and keeps them, and only the first m_nDataNum
        /// are made visible. Load uses trackBar[0] == null to tell the first load from a reload.
        /// </summary>
        private TrackBarCustom[] trackBar = new TrackBarCustom[MAX_DATA_NUM];
        /// <summary>
        /// Set when Shown fires before the sliders exist; Load then calls the Shown handler itself
        /// at its end.
        /// </summary>
        private bool m_bShownEarly;
        /// <summary>
        /// Docked over the inner panel and brought to the front while InitTableDetails rebuilds the
        /// grid, then hidden, so the half-built layout is not drawn.
        /// </summary>
        private PictureBox picForeground = new PictureBox();
        private Label lblMax = new Label();
        private Label lblMin = new Label();
        private Label lblZero = new Label();
        /// <summary>
        /// Caption for the X axis above the grid; it and dataTbl sit in pnlTblArea, which
        /// CreateControls places above the sliders.
        /// </summary>
        private Label lblX = new Label();
        private Panel pnlTblArea = new Panel();

        /// <summary>
        /// Load replaces this with the enclosing edit-main form when one is found; until then the
        /// modified flag and scroll-form state go to this locally created instance.
        /// </summary>
        private Form_EditMain _editMain = new Form_EditMain();
        /// <summary>
        /// Value most recently typed into a grid cell, copied by CellEndEdit into the other
        /// selected cells.
        /// </summary>
        private object _userEditData = new object();
        /// <summary>
        /// Holds the Info (layout and limits), User (edited) and Base (unedited) template sets,
        /// each indexed by order id.
        /// </summary>
        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// Aliases one of ComTp2Data's table arrays, chosen by SetTableData, so writing into it
        /// changes the user data directly. m_arActiveBase aliases the matching Base array and is
        /// used for changed-value colors and restore.
        /// </summary>
        private byte[] m_arActiveData = new byte[0];
        private byte[] m_arActiveBase = new byte[0];
        /// <summary>
        /// The order of this list fixes the slot numbers 0 to 5 used by RadioOrderPair, SetTbData,
        /// GetTableColor and the arrow-key cycling.
        /// </summary>
        private List<RadioButton> _radioButtons = new List<RadioButton>();
        /// <summary>
        /// Info, User and Base records of the template being shown; SwitchTblDataByRadioButton
        /// repoints all three together when a slot belongs to another template.
        /// </summary>
        private CommonTemplate2Info ComTp2Info { get; set; } = new CommonTemplate2Info();
        private CommonTemplate2Data ComTp2Data { get; set; } = new CommonTemplate2Data();
        private CommonTemplate2Data ComTp2Base { get; set; } = new CommonTemplate2Data();
        /// <summary>
        /// Maps each of the six radio slots to the order id of the template whose table it shows,
        /// or -1 when the slot is unused. Consecutive slots with the same id show that template's
        /// tables 1, 2, 3 and 4 in turn.
        /// </summary>
        private Dictionary<int, int> RadioOrderPair { get; set; } = new Dictionary<int, int>()
        {{0,-1},{1,-1},{2,-1},{3,-1},{4,-1},{5,-1}};

        /// <summary>
        /// Zero-based table number within the current template (0 to 3), also used as the active
        /// line index on multi-line sliders.
        /// </summary>
        private int m_nActiveTable;				// 選択中テーブルインデックス
        #endregion

        #region デザイナ変数
        private IContainer components;
        private Panel pnlOuter;
        private Panel pnlInner;
        private RadioButton rdTbl4;
        private RadioButton rdTbl3;
        private RadioButton rdTbl2;
        private RadioButton rdTbl1;
        private Label lblClrWarn;
        private Label lblClrVald;
        private Label lblClrBase2;
        private Label lblClrBase1;
        private Label lblBaseData;
        private Label lblWarnData;
        private Label lblValdData;
        private DataGridTblCustom dataTbl;
        private ContextMenuStrip menuPopup_AreaSet;
        private ToolStripMenuItem menuItem_AreaSet;
        private ToolStripMenuItem copy2;
        private ToolStripMenuItem paste2;
        private ToolStripMenuItem menuItem_InterpolationX;
        private ContextMenuStrip menuPopup_HeaderInput;
        private ToolStripMenuItem menuItem_SclInput;
        private ToolStripMenuItem copy1;
        private ToolStripMenuItem paste1;
        private ContextMenuStrip menuPopup_SingleSet;
        private ToolStripMenuItem copy3;
        private ToolStripMenuItem paste3;
        private RadioButton rdTbl5;
        private RadioButton rdTbl6;
        private ToolStripMenuItem menuItem_InitialValueMultiple;
        private ToolStripMenuItem menuItem_InitialValueSingle;
        private ToolStripMenuItem menuItem_InitialValueHeader;
        private ToolStripMenuItem menuItem_OffsetSet;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        #endregion

        #region コンストラクタ
        public Form11_CommonTbl()
        {
            bForCompare = false;
            IsHeaderDiff = false;
            InitializeComponent();

            // The designer fields exist only after InitializeComponent, so the slot list is built
            // here.
            _radioButtons = new List<RadioButton>() { rdTbl1, rdTbl2, rdTbl3, rdTbl4, rdTbl5, rdTbl6 };
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// FST編集データをget/setするアクセッサ
        /// </summary>
        public FST_Data Edit_Data
        {
            get { return(m_editData);    }
            // Must be assigned before Load; Load replaces null with an empty FST_Data and reads
            // the template arrays at Order_ID.
            set { m_editData = value;    }       // OpenFileData
        }

        /// <summary>
        /// テンプレートの登録順序をセットするアクセッサ
        /// </summary>
        public int Order_ID
        {
            set { m_nOrderId = value; }
        }

        /// <summary>
        /// 複数テーブルなプロパティ
        /// このフォームからInsert番号を参照するには
        /// publicにしておく必要がないとゆけない
        /// </summary>
        public List<int> InsertOrderID { private get; set; }

        /// <summary>
        /// When true, the form shows a comparison instead of an editor; Load, the context menus,
        /// UpdateGridData, UpdateTableBackColor and the scroll-form code each branch on it.
        /// </summary>
        public bool bForCompare { get; set; }
        /// <summary>
        /// One entry per radio slot; in compare mode, a false entry paints that slot's button
        /// yellow.
        /// </summary>
        public List<bool> bDiffList { get; set; }
        /// <summary>
        /// In compare mode, true gives every unwarned value cell the base color. When false, a
        /// warned cell that differs from base takes the changed color instead of the warning color.
        /// </summary>
        public bool IsHeaderDiff { get; set; }

        /// <summary>
        /// Slot 1 in use means the form shows several tables, so the first button's text is
        /// returned. A single table in slot 0 gives an empty string, and no table gives null.
        /// </summary>
        public string Tab1Text
        {
            get
            {
                if (RadioOrderPair[1] >= 0) return rdTbl1.Text;
                else if (RadioOrderPair[0] >= 0) return "";
                else return null;
            }
        }

        /// <summary>
        /// Null when slot 1 is unused; Tab3Text to Tab6Text apply the same rule to their own slots.
        /// </summary>
        public string Tab2Text
        {
            get
            {
                if (RadioOrderPair[1] >= 0) return rdTbl2.Text;
                else return null;
            }
        }

        public string Tab3Text
        {
            get
            {
                if (RadioOrderPair[2] >= 0) return rdTbl3.Text;
                else return null;
            }
        }

        public string Tab4Text
        {
            get
            {
                if (RadioOrderPair[3] >= 0) return rdTbl4.Text;
                else return null;
            }
        }

        public string Tab5Text
        {
            get
            {
                if (RadioOrderPair[4] >= 0) return rdTbl5.Text;
                else return null;
            }
        }

        public string Tab6Text
        {
            get
            {
                if (RadioOrderPair[5] >= 0) return rdTbl6.Text;
                else return null;
            }
        }

        /// <summary>
        /// Bundle returned by DataView: the grid control and the X-axis caption label, both typed
        /// as object.
        /// </summary>
        public class InputData
        {
            public object dv;
            public object LabelX;
        }

        public object DataView
        {
            get
            {
                // A new InputData is built on each read, holding references to the live controls.
                return new InputData { dv = dataTbl, LabelX = lblX };
            }
        }
        #endregion

        #region 画面制御関連
        //------------------------------------------------------
        // 関　数　名：Form11_CommonTbl_Load
        // 処理説明　：サンプルフォームロード時に各種設定の初期化
        // 補　　　足：
        // 引　　　数：object sender, EventArgs e
        //           ：object sender   イベントソース
        //           : EventArgs e     イベントデータ
        // 戻　り　値：
        //------------------------------------------------------
		private void Form11_CommonTbl_Load(object sender, EventArgs e)
        {
            // 初期化
            if (m_editData == null)
            {
                // Keeps the template lookups below from failing when no data was assigned.
                m_editData = new FST_Data();
            }
            // The template records must be picked before InitField, which reads ComTp2Info for the
            // column count and slider limits.
            ComTp2Info = m_editData.m_Info.m_ComTp2[m_nOrderId];
            ComTp2Data = m_editData.m_User.m_ComTp2[m_nOrderId];
            ComTp2Base = m_editData.m_Base.m_ComTp2[m_nOrderId];
            // The frame takes the checked radio button's color; slot 0 starts checked, and
            // rdTbl_CheckedChanged repeats this on each switch.
            pnlOuter.BackColor = rdTbl1.ForeColor;
            InitField();
            // The first load creates the 18 sliders; a later Load through Init only resizes and
            // reconfigures the existing ones.
            if (trackBar[0] == null)
            {
                CreateControls();
            }
            else
            {
                InitTrackBar();
            }
            // The slot mapping must exist before SetTableData(0), which counts equal entries in
            // RadioOrderPair to pick the table.
            InitRadioButtonString();
            Init_Control_String();
            // On the first load m_bInitFinished is still false, so SetTableData only picks the
            // arrays; the values reach the sliders in InitTableDetails during Shown.
            SetTableData(0);
            InitialLayout();

            // In compare mode the yellow legend swatch labels differences, and slots whose
            // bDiffList entry is false get yellow buttons.
            if (bForCompare)
            {
                dataTbl.PrepareViewForCompare(bForCompare);
                // The loop covers the whole array, including sliders beyond m_nDataNum that stay
                // hidden.
                for (int i = 0; i < trackBar.Length; i++) trackBar[i].Enabled = false;
                lblClrVald.BackColor = Color.Yellow;
                lblValdData.Text = Language.GetString(StringID.STR_FORM_2_VALID_DATA_COMPARE);
                if (bDiffList != null)
                {
                    for (int i = 0; i < bDiffList.Count; i++)
                    {
                        if (!bDiffList[i]) _radioButtons[i].BackColor = Color.Yellow;
                    }
                }
            }

            // The edit-main form receives the modified flag and holds the scroll input forms; if
            // no such parent exists, _editMain keeps its initial instance.
            var EditMain = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (EditMain != null)
            {
                _editMain = EditMain as Form_EditMain;
            }
            // The flag is cleared before the call so a later Load does not run Shown a second
            // time.
            if (m_bShownEarly) { m_bShownEarly = false; Form11_CommonTbl_Shown(sender, e); }
        }

		private void Form11_CommonTbl_Shown(object sender, EventArgs e)
        {
            // Mono raises Shown at Show() even while Load waits for the tab page to be created
            // (.NET raises it after Load), so Load runs it then.
            if (trackBar[0] == null) { m_bShownEarly = true; return; }
            // Passing true makes UpdateTableData also set up multi-lines, zero lines, individual
            // limits and warning bands.
            InitTableDetails(true);

            // 最初にスライダーにフォーカスしておく
            trackBar[0].Focus();
            // Highlights slider 0 and makes its value cell active, matching the focus just given
            // to that slider.
            SetSelection(0,0);
            dataTbl.SetActiveCell(0, 1);

            // From here on, slider moves write into the user data and set the modified flag.
            m_bInitFinished = true;

            // VisibleChanged returned early while m_bInitFinished was false, so it is run once by hand
            // here.
            Form11_CommonTbl_VisibleChanged(null, null);
        }

        /// <summary>
        /// 各種設定/初期化
        /// </summary>
        /// <returns></returns>
        private bool InitTableDetails(bool bFirstCall)
        {
            // 親フォームにフォーカスをおいて、フォームを確定状態とする。
            if (Parent != null) Parent.Select();

            // データテーブルの再設定
            picForeground.BringToFront();
            // The built-in header row is hidden; row 0 of the two grid rows carries the X values
            // and row 1 the table values.
            dataTbl.ColumnHeadersVisible = false;
            dataTbl.RowCount = 2;
            // One grid column per visible slider, so the value of trackBar[i] sits in column i of
            // row 1.
            dataTbl.ColumnCount = m_nDataNum;
            int size = trackBar[0].Width;
            // The two rows share the grid height; with the 50-pixel height that CreateControls
            // sets, each row is 24 pixels.
            int height = dataTbl.Height / dataTbl.RowCount - 1;
            dataTbl.SetRowHeight(0, height);
            dataTbl.SetRowHeight(1, height);
            for (int i = 0; i < dataTbl.ColumnCount; i++)
            {
                // Columns take the slider width so they line up over the sliders.
                dataTbl.SetColWidth(i, size);
            }
            int cnt = dataTbl.ColumnCount;
            // Uses the same floor of 10 as the slider layout, and column -1 (the row-header
            // column) takes the remaining width. On the first pass the grid is width * cnt + 82
            // pixels wide, which leaves 79 pixels for the row headers.
            if (cnt < 10) cnt = 10;
            dataTbl.SetColWidth(-1, dataTbl.Width - cnt * size - 3);
            dataTbl.DefaultCellStyle.BackColor= lblClrBase2.BackColor;
            // Row headers show the LSB and unit of the X axis and of the table values.
            dataTbl.SetRowHeader(0, ComTp2Info.m_X.GetLsbStr() + " " + ComTp2Info.m_X.m_strUnit);
            dataTbl.SetRowHeader(1, ComTp2Info.m_Tbl.GetLsbStr() + " " + ComTp2Info.m_Tbl.m_strUnit);
            // The two endpoint columns show the fixed X lower and upper limits, are read-only and
            // gray, and have no entry in m_arXGridData.
            dataTbl.SetColHeader(0, ComTp2Info.m_X.Hex2PhyStr(ComTp2Info.m_X.m_nLowerLimit));
            dataTbl.SetColHeaderReadOnly(0, true);
            dataTbl.SetCellBackColor(0, 0, SystemColors.Control);
            dataTbl.SetColHeader(m_nDataNum - 1, ComTp2Info.m_X.Hex2PhyStr(ComTp2Info.m_X.m_nUpperLimit));
            dataTbl.SetColHeaderReadOnly(m_nDataNum - 1, true);
            dataTbl.SetCellBackColor(m_nDataNum - 1, 0, SystemColors.Control);

            var sLsb = ComTp2Info.m_X.GetLsbStr();
            // The X cells accept a decimal point only when the X LSB text contains one; the table
            // cells follow the same rule below.
            dataTbl.DecimalPointEnable_X = sLsb.Contains(CommonFunc.GetDecimalPointChar());

            sLsb = ComTp2Info.m_Tbl.GetLsbStr();
            dataTbl.DecimalPointEnable_Tbl = sLsb.Contains(CommonFunc.GetDecimalPointChar());
            
            // UpdateGridData fills the X row; UpdateTableData then loads the sliders and, on the
            // first call, sets the ZeroCenter used just below.
            UpdateGridData();
            UpdateTableData(bFirstCall);

            // A nonzero m_nAdjointLine shows the zero label 5 pixels left of slider 0's zero line
            // and vertically centered on it; otherwise the label is hidden.
            if (ComTp2Info.m_Tbl.m_nAdjointLine != 0)
            {
                var p = trackBar[0].ZeroCenter;
                p.X -= lblZero.Width + 5;
                p.Y -= lblZero.Height / 2;
                lblZero.Location = p;
                lblZero.BringToFront();
            }
            else
            {
                lblZero.Visible = false;
            }

            // Uncovers the finished layout.
            picForeground.Hide();
            return true;
        }

        /// <summary>
        /// 表示データの各フィールドを初期化する
        /// </summary>
        /// <returns></returns>
        private bool InitField()
        {
            // Adds the two fixed endpoint columns, so 10 breakpoints give 12 columns; more than 16
            // breakpoints are cut to 18 columns.
            m_nDataNum = ComTp2Info.m_X.m_nNum + 2;
            if (m_nDataNum > MAX_DATA_NUM)
            {
                m_nDataNum = MAX_DATA_NUM;
            }
            // Slider range in integer form; AreaSet's input form, UpdateTableData and the warning
            // code clamp values into it.
            m_nMax = ComTp2Info.m_Tbl.GetUpLimitInt();
            m_nMin = ComTp2Info.m_Tbl.GetLoLimitInt();

            return true;
        }

        /// <summary>
        /// 表示データの各フィールドを切り替える
        /// </summary>
        /// <returns></returns>
        private bool SwitchTblDataByRadioButton(int radioIdx)
        {
            // The slot's order id selects all three records together, so Info, User and Base never
            // refer to different templates.
            ComTp2Info = m_editData.m_Info.m_ComTp2[RadioOrderPair[radioIdx]];
            ComTp2Data = m_editData.m_User.m_ComTp2[RadioOrderPair[radioIdx]];
            ComTp2Base = m_editData.m_Base.m_ComTp2[RadioOrderPair[radioIdx]];
            return true;
        }
		#endregion

        #region 操作イベント
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            // Finds the slider's index by reference; a sender outside the array does nothing.
            for (int i = 0; i < MAX_DATA_NUM; i++)
            {
                if (!sender.Equals(trackBar[i])) continue;
                UpdateControlData(i);
                break;
            }
        }

        private void trackBar_GotFocus(object sender, EventArgs e)
        {
            int nIdx = -1;
            for (int i = 0; i < MAX_DATA_NUM; i++)
            {
                if (!sender.Equals(trackBar[i])) continue;
                nIdx = i;
                break;
            }
            // Ignores focus events from controls that are not among the sliders.
            if (nIdx == -1) return;

            int cellx;
            cellx = nIdx;
            // A slider already in the selection keeps the current multi-column selection;
            // otherwise focusing it selects only its value cell and highlights only that slider.
            if (trackBar[nIdx].IsSelected) return;
            dataTbl.SetSelection(cellx, 1, cellx, 1);
            dataTbl.SetActiveCell(cellx, 1);
            SetSelection(cellx,cellx);
        }

        private void dataTbl_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Shifts the DataGridView column index down by one into the index that dataTbl's
            // helpers and the trackBar array use.
            int nIdxX = e.ColumnIndex - 1;
            int nIdxY = e.RowIndex;
            int nIdx = 0;

            // The first change after CellBeginEdit records the typed value so CellEndEdit can fill
            // the rest of the selection with it.
            if (_isUserEdit)
            {
                _userEditData = dataTbl.CurrentCell.Value;
                _isUserEdit = false;
            }

            // Both branches are skipped until m_bInitFinished is set, so values the form writes during
            // load never reach the data.
            if (dataTbl.IsHeaderCell(nIdxX, nIdxY) && m_bInitFinished)
            {
                // 軸情報の変更の場合
                nIdx = nIdxX - 1;
                // Only interior X columns are edited, and nIdx is their m_arXGridData index; the
                // endpoint columns are rejected.
                if (nIdx < 0 || nIdx >= m_nDataNum - 2) return;
                try
                {
                    double newValue = Convert.ToDouble(dataTbl.GetCellValue(nIdxX, nIdxY));

                    // Breakpoints must stay strictly increasing. The new value is bounded to one
                    // raw step above the previous breakpoint and one step below the next, with the
                    // X limits used at either end. For neighbors 10 and 20, the allowed raw range
                    // is 11 to 19.
                    byte up = 0;
                    byte lo = 0;
                    if (nIdx == ComTp2Info.m_X.m_nNum - 1)
                    {
                        up = (byte)(ComTp2Info.m_X.m_nUpperLimit - 1);
                    }
                    else
                    {
                        up = (byte)(ComTp2Data.m_arXGridData[nIdx + 1] - 1);
                    }
                    if (nIdx == 0)
                    {
                        lo = (byte)(ComTp2Info.m_X.m_nLowerLimit + 1);
                    }
                    else
                    {
                        lo = (byte)(ComTp2Data.m_arXGridData[nIdx - 1] + 1);
                    }
                    double loValue = ComTp2Info.m_X.Hex2Phy(lo);
                    double upValue = ComTp2Info.m_X.Hex2Phy(up);

                    // When the neighbors leave no room, for example 10 and 11 giving a range of 11
                    // to 10, the old text is written back and the data stays unchanged.
                    if (loValue > upValue)
                    {
                        string oldValue = ComTp2Info.m_X.Hex2PhyStr(ComTp2Data.m_arXGridData[nIdx]);
                        dataTbl.SetCellValue(nIdxX, nIdxY, oldValue);
                        return;
                    }

                    // Clamps in physical units and then converts to raw. The data, cell color,
                    // warning band and modified flag change only if the raw byte differs.
                    newValue = CommonFunc.GetLimit(loValue, upValue, newValue);
                    byte newData = ComTp2Info.m_X.Phy2Hex(newValue);

                    if (ComTp2Data.m_arXGridData[nIdx] != newData)
                    {
                        ComTp2Data.m_arXGridData[nIdx] = newData;
                        // Breakpoint nIdx belongs to column nIdx + 1, whose warning band can
                        // switch when its X value crosses the change point.
                        UpdateTableBackColor(nIdx + 1);
                        UpdataSliderWarningData(nIdx + 1, false);
                        SettingDataChanged();
                    }
                }
                catch (Exception)
                {
                }
                // Runs even after a parse failure, so a non-numeric entry is replaced by the text
                // of the stored value.
                UpdateGridData();
            }
            else if (dataTbl.IsTableCell(nIdxX, nIdxY) && m_bInitFinished)
            {
                // 値情報の変更の場合
                nIdx = nIdxX;
                try
                {
                    // The typed value is clamped to the table's physical limits and snapped to a
                    // raw step, and the snapped text replaces what was typed.
                    double newValue = Convert.ToDouble(dataTbl.GetCellValue(nIdxX, nIdxY));
                    newValue = CommonFunc.GetLimit(ComTp2Info.m_Tbl.GetLoLimitPhy(), ComTp2Info.m_Tbl.GetUpLimitPhy(), newValue);
                    byte newData = ComTp2Info.m_Tbl.Phy2Hex(newValue);
                    dataTbl.SetCellValue(nIdxX, nIdxY, ComTp2Info.m_Tbl.Hex2PhyStr(newData));
                    int iValue = ComTp2Info.m_Tbl.Hex2Int(newData);
                    // GotFocusのコンバートが動かないので、バグ修正
                    if (trackBar[nIdx].Value != iValue)
                    {
                        // The grid edit writes no data itself; the slider's ValueChanged leads to
                        // UpdateControlData, which stores the value and sets the modified flag.
                        trackBar[nIdx].Value = iValue;
                    }
                }
                catch (Exception)
                {
                    // On a parse failure the cell gets back the slider's current value; the byte
                    // cast turns a negative value into its two's-complement byte before it is
                    // formatted.
                    int iValue = trackBar[nIdx].Value;
                    dataTbl.SetCellValue(nIdxX, nIdxY, ComTp2Info.m_Tbl.Hex2PhyStr((byte)iValue));
                }
            }
        }

        /// <summary>
        /// セルを右クリックしたイベントのコールバック
        /// 値編集かインデックス編集かによって、出力する右クリックメニューを切り分け。
        /// </summary>
		private void dataTbl_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right-clicks only: picks one of three context menus based on the clicked row and the
            // current selection.
            if (e.Button == MouseButtons.Right)
            {
                int nIdxX = e.ColumnIndex - 1;
                int nIdxY = e.RowIndex;

                dataTbl.Focus();
                //まずはインデックス編集かどうか
                if (dataTbl.IsHeaderCell(nIdxX, nIdxY))
                {
                    // Fixed X data offers no header menu.
                    if (IsXDataFixed())
                    {
                        return;
                    }

                    //なぜかheaderを判定しても、MouseDown時点ではGridの選択セルが動かない
                    //動かしてあげないと右クリックメニューの変更が効かないので、
                    //タイミングを見て選択セルを動かす
                    if (nIdxX <= 0 || nIdxX == dataTbl.ColumnCount - 1)
                    {
                        return;
                    }
                    // Moving the active cell to the left neighbor and back makes the grid select
                    // the clicked X cell; column 0 is excluded above, so the neighbor exists.
                    dataTbl.SetActiveCell(nIdxX - 1, nIdxY);
                    dataTbl.SetActiveCell(nIdxX, nIdxY);

                    Point mp = Control.MousePosition;
                    menuPopup_HeaderInput.Show(mp);
                    // In compare mode the editing items are disabled after the menu opens, leaving
                    // copy usable.
                    if (bForCompare)
                    {
                        menuItem_SclInput.Enabled = false;
                        paste1.Enabled = false;
                        menuItem_InitialValueHeader.Enabled = false;
                    }
                }
                else
                {
                    //右クリックメニューが効かないのを回避するため
					//Selectionを何度も呼んでしまう問題を改善しました
                    if (
                        dataTbl.SelBlockCol == dataTbl.SelBlockCol2 &&
                        dataTbl.SelBlockRow == dataTbl.SelBlockRow2
                        )
                    {
                        // With a single-cell selection the clicked cell becomes active; a block
                        // selection is kept so the menu acts on all of it.
                        dataTbl.SetActiveCell(nIdxX, nIdxY);
                    }

                    Point mp = Control.MousePosition;
                    // A selection one column wide gets the single-cell menu; a wider one gets the
                    // area menu with set, offset and interpolation.
                    if (dataTbl.SelBlockCol == dataTbl.SelBlockCol2)
                    {
                        //シングルセレクト時の右クリックメニュー
                        menuPopup_SingleSet.Show(mp);
                    }
                    else
                    {
                        menuPopup_AreaSet.Show(mp);
                    }
                    if (bForCompare)
                    {
                        menuItem_AreaSet.Enabled = false;
                        paste2.Enabled = false;
                        paste3.Enabled = false;
                        menuItem_InterpolationX.Enabled = false;
                        menuItem_OffsetSet.Enabled = false;
                        menuItem_InitialValueMultiple.Enabled = false;
                        menuItem_InitialValueSingle.Enabled = false;
                    }
                }
            }
        }

        private void dataTbl_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                //選択変更イベントが動くのを防ぐ
                if (m_bInitFinished && !bForCompare)
                {
                    // Marks a fresh selection so ReOpenScrollForm can reopen the input form for
                    // it.
                    _selectionchanged = true;
                }

                // Skipped while the selection is still being made, so the sliders are highlighted
                // once it settles.
                if (dataTbl.IsSelecting)
                {
                    return;
                }
                // A selection ending on row 0 (the X row) leaves the slider highlight unchanged.
                if (dataTbl.SelBlockRow2 == 0)
                {
                    return;
                }
                // Highlights the sliders of the selected column range; SetSelection ignores
                // columns outside the visible range.
                SetSelection(dataTbl.SelBlockCol, dataTbl.SelBlockCol2);

            }
            catch (Exception)
            {
            }
        }

        private void menuPopup_AreaSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens area input in value mode; clearing the flag stops ReOpenScrollForm from
                // opening it again for the same selection.
                ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Value);
                _selectionchanged = false;
            }
            catch (Exception)
            {
            }
        }

        private void menuPopup_OffsetSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens area input in offset mode; an offset coming back through WM_AREA_SET is
                // applied by AreaSet case 2.
                ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Offset);
                _selectionchanged = false;
            }
            catch (Exception)
            {
            }
        }

        //マスク部分
        private bool ShowInputArea(Form_ScrollInputArea.DataSettingTypes type = Form_ScrollInputArea.DataSettingTypes.None)
        {
            // The conversion callbacks below use the current table's definition, so values typed
            // in the input form follow its LSB and limits.
            var tblData = this.ComTp2Info.m_Tbl;
           
            Form_ScrollInputArea frmSclInput = new Form_ScrollInputArea();
            // Registered on the edit-main form's scroll state, which ReOpenScrollForm and the
            // mouse handlers check and reset.
            _editMain.ScrollForm.ScrollInputAreaForm = frmSclInput;
            Rectangle rcComtpArea = CommonFunc.GetCurTabControlRectangle(this);
            Rectangle rcFuncSize = dataTbl.GetCellDisplayRectangle(dataTbl.SelBlockCol, 1);
            rcFuncSize = dataTbl.RectangleToScreen(rcFuncSize);
            // Placed just left of the first selected value cell, with its bottom 10 pixels below
            // the bottom of the tab area.
            Point loc = new Point(rcFuncSize.X - frmSclInput.Width, rcComtpArea.Bottom - frmSclInput.Height + 10);

            frmSclInput.StartPosition = FormStartPosition.Manual;
            frmSclInput.Location = loc;
            frmSclInput.ShowInTaskbar = false;
            frmSclInput.DataSettingType = type;
            frmSclInput.Max_Value = m_nMax;
            frmSclInput.Min_Value = m_nMin;
            // Starts at the midpoint of the range, using integer division toward zero: 15 and -15
            // give 0, and 10 and -15 give -2.
            frmSclInput.Current_Value = (m_nMax + m_nMin) / 2;
            frmSclInput.CB_StringConvert = tblData.Hex2PhyStr;
            frmSclInput.CB_HexConvertEx = tblData.Phy2HexEx;
            frmSclInput.CB_PhyConvertEx = tblData.Hex2PhyStrEX;
            // Labels count grid columns from X1 at column 0, so a selection over columns 2 to 4
            // shows X3 to X5.
            frmSclInput.Setting_Area = "X" + (dataTbl.SelBlockCol + 1).ToString() + "\r\n|\r\nX" + (dataTbl.SelBlockCol2 + 1).ToString();
            frmSclInput.Owner = this;
            frmSclInput.Show();

            return true;
        }
        //マスク部分ここまで

        private bool AreaSet(int type, int value)
        {
            // Reached through WM_AREA_SET, with the mode in WParam and the integer value in
            // LParam; it acts on the current column selection.
            switch (type)
            {
                // Value mode sets each selected slider to the same integer, and each change
                // reaches the data through ValueChanged.
                case 1:		// [領域設定] ポップアップメニュー;
                    for (int i = dataTbl.SelBlockCol; i <= dataTbl.SelBlockCol2; i++)
                    {
                        if (trackBar[i].Value != value)
                        {
                            trackBar[i].Value = value;
                        }
                    }
                    break;
                case 2:		// [オフセット] ポップアップメニュー;
                    for (int i = dataTbl.SelBlockCol; i <= dataTbl.SelBlockCol2; i++)
                    {
                        // Offset mode converts the current value to physical, adds the offset
                        // decoded as a signed byte with this table's LSB, and converts the sum
                        // back to raw.
                        double newValue = ComTp2Info.m_Tbl.Hex2Phy((byte)trackBar[i].Value);
                        double offsetValue = CommonFunc.Hex2PhyStrEX(value, 127, -128, CommonFunc.DataType.SByte, 0, ComTp2Info.m_Tbl.m_fLsb);
                        int iData = ComTp2Info.m_Tbl.Phy2Hex(newValue + offsetValue);
                        // For a nonzero data type the raw byte is reinterpreted as sbyte, so 246
                        // becomes -10 and matches the slider's signed range.
                        if (ComTp2Info.m_Tbl.m_nDataType != 0)
                        {
                            iData = (sbyte)iData;
                        }
                        trackBar[i].Value = iData;
                    }
                    break;
                case 0:
                default:
                    break;
            }

            {
                return true;
			}
        }

        private bool XGridSet(int value)
        {
            // Reached through WM_X_VALUE_SET. The active column's breakpoint index is its column
            // minus one, as in the X branch of CellValueChanged.
            int nIdx = dataTbl.SelBlockCol - 1;
            // Compares in integer form and stores the value as a byte; color, warning band and
            // modified flag are updated only on a change.
            if (ComTp2Info.m_X.Hex2Int(ComTp2Data.m_arXGridData[nIdx]) != value)
            {
                ComTp2Data.m_arXGridData[nIdx] = (byte)value;
                UpdateTableBackColor(nIdx + 1);
                UpdataSliderWarningData(nIdx + 1, false);
                SettingDataChanged();
            }
            // Rewrites the X header texts and colors even when nothing changed.
            UpdateGridData();

            return true;
        }

        void X_Interpolation_Tbl()
        {
            // Passes row 0's X values to the grid's interpolation for row 1, the value row.
            dataTbl.Interpolation(1, dataTbl.GetRowValue(0));
        }

        private void menuItem_AreaSet_InterpolationX_Click(object sender, EventArgs e)
        {
            X_Interpolation_Tbl();
        }

        private void menuItem_Copy_Click(object sender, EventArgs e)
        {
            var dv = dataTbl;
            // bForCompare is passed on to CopyPaste.SwitchKey, the same call used by Ctrl+C and
            // Ctrl+V in ProcessCmdKey and by WM_COPY and WM_PASTE.
            CopyPaste.SwitchKey(Keys.C, dv, bForCompare);
        }

        private void menuItem_Paste_Click(object sender, EventArgs e)
        {
            var dv = dataTbl;
            CopyPaste.SwitchKey(Keys.V, dv, bForCompare);
        }

        //マスク部分
        //右クリックメニューから単独入力へ飛ぶ関数
        private void menuPopup_SclInput_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the X header menu holds this item, so the single input edits a breakpoint;
                // clearing the flag stops an immediate reopen.
                ShowInputSingle();
                _selectionchanged = false;
            }
            catch (Exception)
            {
            }
        }

        private void menuItem_InitialValue_Click(object sender, EventArgs e)
        {
            int cellY = dataTbl.SelBlockRow;
            int cellX = dataTbl.SelBlockCol;
            int i = 0;
            // X row: copies one breakpoint back from the base data and redraws the header texts
            // and colors.
            if (dataTbl.IsHeaderCell(cellX, cellY))
            {
                i = cellX - 1;
                ComTp2Data.m_arXGridData[i] = ComTp2Base.m_arXGridData[i];
                UpdateGridData();
            }
            else
            {
                // Value row: sets each selected column's slider from the base array, and
                // ValueChanged then writes it back to the user data.
                for (cellX = dataTbl.SelBlockCol; cellX <= dataTbl.SelBlockCol2; cellX++)
                {
                    i = cellX;
                    // For signed data the base byte is read as sbyte, so 255 becomes -1 and
                    // matches the slider range.
                    if (ComTp2Info.m_Tbl.m_nDataType != 0)
                    {
                        trackBar[i].Value = (sbyte)m_arActiveBase[i];
                    }
                    else
                    {
                        trackBar[i].Value = m_arActiveBase[i];
                    }

                }
            }
        }
        //マスク部分ここまで

        //マスク部分
        //単独入力の関数
        private bool ShowInputSingle()
        {
            int cellX = dataTbl.SelBlockCol;
            int cellY = dataTbl.SelBlockRow;
            int nIdx = cellX - 1;   // X01は0とする(X01は2列目)
            int iUpLimit = 0;
            int iLoLimit = 0;

            Rectangle comRect = GetEditMainRectangle();

            Form_LimitInput frmLimInput = new Form_LimitInput();
            _editMain.ScrollForm.LimitInputForm = frmLimInput;

            // The bounds keep breakpoints strictly increasing, as in CellValueChanged: one step
            // inside the neighbors, or inside the X limits at either end.
            if (nIdx == ComTp2Info.m_X.m_nNum - 1)
            {
                iUpLimit = ComTp2Info.m_X.GetUpLimitInt() - 1;
            }
            else
            {
                iUpLimit = ComTp2Info.m_X.Hex2Int(ComTp2Data.m_arXGridData[nIdx + 1]) - 1;
            }

            if (nIdx == 0)
            {
                iLoLimit = ComTp2Info.m_X.GetLoLimitInt() + 1;
            }
            else
            {
                iLoLimit = ComTp2Info.m_X.Hex2Int(ComTp2Data.m_arXGridData[nIdx - 1]) + 1;
            }

            // The form is centered over the middle column; with 12 columns that is column 6.
            Rectangle rcFuncSize = dataTbl.GetCellDisplayRectangle((dataTbl.ColumnCount + 1) / 2, 1);
            rcFuncSize = dataTbl.RectangleToScreen(rcFuncSize);
            Point loc = new Point(rcFuncSize.X - frmLimInput.Width / 2, rcFuncSize.Y);
            int iValue = ComTp2Info.m_X.Hex2Int(ComTp2Data.m_arXGridData[nIdx]);

            frmLimInput.StartPosition = FormStartPosition.Manual;
            frmLimInput.Location = loc;
            frmLimInput.ShowInTaskbar = false;
            frmLimInput.CallBack_StringConver = ComTp2Info.m_X.Hex2PhyStr;

            // Max_Value and Min_Value span the whole X range, while Upper_Limit and Lower_Limit
            // carry the neighbor bounds computed above.
            frmLimInput.Max_Value = ComTp2Info.m_X.GetUpLimitInt();
            frmLimInput.Min_Value = ComTp2Info.m_X.GetLoLimitInt();
            frmLimInput.Current_Value = iValue;
            frmLimInput.Upper_Limit = iUpLimit;
            frmLimInput.Lower_Limit = iLoLimit;
            // Labels count from X1 at column 0, so breakpoint 0, which sits in column 1, shows as
            // X2.
            frmLimInput.Grid_Label = "X"+(nIdx+2).ToString();
            frmLimInput.Tag = "X";
            frmLimInput.Owner = this;
            frmLimInput.Show();

            return true;
        }
        //マスク部分ここまで

        private void rdTbl_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The button losing its check and any event before init are ignored; only the
                // newly checked button acts.
                if (!(sender as RadioButton).Checked || !m_bInitFinished) return;

                int idx = 0;
                // The slot index is found by matching the control name against the slot list.
                for (idx = 0; idx < _radioButtons.Count; idx++)
                {
                    if (_radioButtons[idx].Name == (sender as RadioButton).Name) break;
                }

                // If the slot belongs to the template already shown, only the table inside it
                // changes; otherwise the whole form is rebuilt for the other template.
                bool FoundCommonTbl = ComTp2Info.Equals(m_editData.m_Info.m_ComTp2[RadioOrderPair[idx]]);

                // Clearing the flag keeps the slider reloads below from writing into the user data
                // or setting the modified flag.
                m_bInitFinished = false;

                if (FoundCommonTbl)
                {
                    // With the flag cleared, SetTableData only picks the arrays, so
                    // UpdateTableData pushes the values itself. Passing false keeps the
                    // multi-line, limit and warning setup already made.
                    SetTableData(idx);
                    UpdateTableData(false);
                }
                else
                {
                    // The rebuild runs in dependency order: records, then sizes and limits, texts,
                    // table arrays, layout, slider geometry, and finally the grid and slider
                    // values.
                    SwitchTblDataByRadioButton(idx);
                    InitField();
                    Init_Control_String();
                    SetTableData(idx);
                    InitialLayout();
                    InitTrackBar();
                    InitTableDetails(true);
                }
                pnlOuter.BackColor = _radioButtons[idx].ForeColor;
            }
            catch (Exception)
            {
                // Any exception reloads the whole form through Load and Shown.
                Init();
            }
            finally
            {
                // Runs after the Init fallback as well, so write-back is re-enabled on every path
                // out.
                m_bInitFinished = true;
            }
        }

        private bool InitTrackBar()
        {
            // Columns never get wider than in a 10-column layout. At the designer panel width of
            // 966 with 12 columns, each slider is (966 - 150) / 12 = 68 pixels wide.
            int tmpDataNum = m_nDataNum;
            if (tmpDataNum < 10) tmpDataNum = 10;
            int width = (pnlInner.Width - 150) / tmpDataNum;
            int height = pnlInner.Height - 136;
            // The sliders start 105 pixels down, below the radio row and the grid panel, and the
            // first is shifted half a width to the right.
            int top = 105;
            int left = 110 + width / 2;

            Point p = new Point(left, top);
            // All 18 sliders are reset and hidden; UpdateTableData later shows the first
            // m_nDataNum.
            for (int i = 0; i < MAX_DATA_NUM; i++)
            {
                trackBar[i].BeginInit();
                trackBar[i].AutoSize = false;
                trackBar[i].LargeChange = 0;
                trackBar[i].Orientation = Orientation.Vertical;
                trackBar[i].TabStop = false;
                trackBar[i].TickStyle = TickStyle.None;
                trackBar[i].Visible = false;
                trackBar[i].Location = p;
                trackBar[i].Maximum = m_nMax;
                trackBar[i].Minimum = m_nMin;
                trackBar[i].IsDrawThumb = true;
                trackBar[i].Size = new System.Drawing.Size(width, height);
                trackBar[i].InitTrackBar();

                // One line per table of this template, for the multi-line overlay.
                trackBar[i].EnableMultiLine(ComTp2Info.m_Tbl.m_nNum);
                trackBar[i].EndInit();
                p.X += width;
            }
            return true;
        }

        /// <summary>
        /// Runs once per form, from the first Load. It creates the 18 sliders with their handlers
        /// and moves dataTbl into a bordered panel above them, next to the caption, limit labels
        /// and cover picture.
        /// </summary>
        private void CreateControls()
        {
            int tmpDataNum = m_nDataNum;
            if (tmpDataNum < 10) tmpDataNum = 10;
            var tblData = ComTp2Info.m_Tbl;
            int width = (pnlInner.Width - 150) / tmpDataNum;
            int height = pnlInner.Height - 136;
            int top = 105;
            int left = 110 + width / 2;

            Point p = new Point(left, top);
            Font normalFont = new Font("MS UI Gothic", 9);

            pnlInner.SuspendLayout();
            for (int i = 0; i < MAX_DATA_NUM; i++)
            {
                trackBar[i] = new TrackBarCustom();
                trackBar[i].BeginInit();
                trackBar[i].AutoSize = false;
                trackBar[i].BackColor = SystemColors.Control;
                trackBar[i].LargeChange = 0;
                trackBar[i].Name = "trackBar" + i;
                trackBar[i].Orientation = Orientation.Vertical;
                trackBar[i].TabIndex = MAX_DATA_NUM + i;
                trackBar[i].TabStop = false;
                trackBar[i].TickStyle = TickStyle.None;
                trackBar[i].Visible = false;
                trackBar[i].Location = p;
                trackBar[i].Maximum = m_nMax;
                trackBar[i].Minimum = m_nMin;
                trackBar[i].IsDrawThumb = true;
                trackBar[i].Size = new System.Drawing.Size(width, height);
                // Handlers are attached only here, so InitTrackBar can reconfigure the sliders
                // without attaching them twice.
                trackBar[i].ValueChanged += new EventHandler(trackBar_ValueChanged);
                trackBar[i].GotFocus += new EventHandler(trackBar_GotFocus);

                trackBar[i].EndInit();
                pnlInner.Controls.Add(trackBar[i]);
                p.X += width;
            }

            pnlTblArea.BackColor = SystemColors.Control;
            // The panel starts half a slider plus 70 pixels left of slider 0 and 70 pixels above
            // it; its width spans all columns plus 82 pixels for the row headers.
            pnlTblArea.Location = new Point(trackBar[0].Left - width / 2 - 70, trackBar[0].Top - 70);
            pnlTblArea.Size = new System.Drawing.Size(width * tmpDataNum + 82, 70);
            pnlTblArea.BorderStyle = BorderStyle.FixedSingle;
            pnlInner.Controls.Add(pnlTblArea);

            // テーブルデータ設定のラベル作成
            // X軸名称
            lblX.Font = normalFont;
            lblX.Location = new Point(0, 0);
            lblX.Size = new System.Drawing.Size(pnlTblArea.Width, 20);
            lblX.TextAlign = ContentAlignment.MiddleCenter;
            lblX.Text = ComTp2Info.m_X.m_strLabel;
            pnlTblArea.Controls.Add(lblX);

            // dataTbl is reparented from pnlInner into the panel, below the 20-pixel caption, and
            // is 50 pixels high for its two rows.
            dataTbl.Location = new Point(0, 20);
            dataTbl.Size = new System.Drawing.Size(pnlTblArea.Width, 50);
            dataTbl.CellMouseDown += new DataGridViewCellMouseEventHandler(dataTbl_CellMouseDown);
            dataTbl.SelectionChanged += new EventHandler(dataTbl_SelectionChanged);
            dataTbl.BorderStyle = BorderStyle.None;
            dataTbl.Font = normalFont;
            pnlTblArea.Controls.Add(dataTbl);

            // The max and min labels sit 50 pixels left of slider 0, at its top and at its bottom.
            p.X = trackBar[0].Left - 50;
            p.Y = trackBar[0].Top + 8;

            lblMax.AutoSize = false;
            lblMax.Font = normalFont;
            lblMax.Location = p;
            lblMax.Name = "lblMax";
            lblMax.Size = new System.Drawing.Size(50, 14);
            lblMax.TextAlign = ContentAlignment.MiddleRight;
            lblMax.TabIndex = 0;
            lblMax.Text = tblData.Hex2PhyStr((byte)tblData.m_nUpperLimit);
            pnlInner.Controls.Add(lblMax);

            p.Y = trackBar[0].Bottom - 20;

            lblMin.AutoSize = false;
            lblMin.Font = normalFont;
            lblMin.Location = p;
            lblMin.Name = "lblMin";
            lblMin.Size = new System.Drawing.Size(50, 14);
            lblMin.TextAlign = ContentAlignment.MiddleRight;
            lblMin.TabIndex = 0;
            lblMin.Text = tblData.Hex2PhyStr((byte)tblData.m_nLowerLimit);
            pnlInner.Controls.Add(lblMin);

            lblZero.AutoSize = true;
            lblZero.Font = normalFont;
            lblZero.Name = "lblZero";
            lblZero.Size = new System.Drawing.Size(24, 12);
            lblZero.TabIndex = 0;
            // Shows the zero value; InitTableDetails later places the label or hides it.
            lblZero.Text = tblData.Hex2PhyStr((byte)tblData.m_nAdjointData);
            
            pnlInner.Controls.Add(lblZero);

            ((ISupportInitialize)picForeground).BeginInit();
            // The cover matches the form background so it hides the layout work without a visible
            // flash.
            picForeground.BackColor = BackColor;
            picForeground.Dock = DockStyle.Fill;
            picForeground.Location = new Point(0, 0);
            picForeground.Name = "Foreground";
            picForeground.Size = ClientSize;
            picForeground.SizeMode = PictureBoxSizeMode.Zoom;
            picForeground.TabStop = false;
            ((ISupportInitialize)picForeground).EndInit();
            // Added last; InitTableDetails brings it to the front before each rebuild.
            pnlInner.Controls.Add(picForeground);
            pnlInner.ResumeLayout(false);
            
        }

        private bool InitRadioButtonString()
        {
            var sNone = "----";
            //ラジオボタンの表記と、無条件可変テーブルの関連づけを行う
            //まずは、テーブル数を取得しておく
            int tableNum = ComTp2Info.m_Tbl.m_nNum;

            //このテーブルの情報を、6つあるラジオボタンに登録していく
            int i = 0;
            // This template's own tables take the first slots.
            for (i = 0; i < tableNum; i++)
            {
                RadioOrderPair[i] = m_nOrderId;
            }

            //Insertしたテーブル情報も追加していく
            if (InsertOrderID.Count > 0)
            {
                for(int j = 0; j < InsertOrderID.Count; j++)
                {
                    int insertTableNum = m_editData.m_Info.m_ComTp2[InsertOrderID[j]].m_Tbl.m_nNum;
                    // Inserted templates are added in order while the total still fits six slots.
                    // The first one that would overflow, and every one after it, is removed from
                    // InsertOrderID itself. For example, with 2 own tables and inserts of 3 and 2
                    // tables, 5 slots are used and the second insert, needing 7, is dropped.
                    if (tableNum + insertTableNum > 6)
                    {
                        InsertOrderID.RemoveRange(j, InsertOrderID.Count - j);
                        break;
                    }
                    else
                    {
                        tableNum += insertTableNum;
                        for(; i < tableNum; i++)
                        {
                            RadioOrderPair[i] = InsertOrderID[j];
                        }
                    }
                }
            }
            // A single table needs no buttons.
            if (tableNum < 2)
            {
                foreach (var item in _radioButtons)
                {
                    item.Visible = false;
                }
            }
            else
            {
                int radioIdx = -1;
                int tableIdx = -1;
                // Walks the slots and counts the position within each run of equal ids as the
                // table number. For {4,4,7,7,7,-1} this gives tables 0, 1, 0, 1, 2 and hides the
                // sixth button.
                for (i = 0; i < _radioButtons.Count; i++)
                {
                    if (radioIdx != RadioOrderPair[i])
                    {
                        radioIdx = RadioOrderPair[i];
                        tableIdx = 0;
                    }
                    else
                    {
                        tableIdx++;
                    }

                    if (radioIdx < 0)
                    {
                        _radioButtons[i].Visible = false;
                    }
                    else
                    {
                        // The placeholder stays when the table number is past 3; JudgeStr also
                        // receives it as its third argument.
                        _radioButtons[i].Text = sNone;
                        switch (tableIdx)
                        {
                            case 0:
                                _radioButtons[i].Text = Language.JudgeStr(
                                    m_editData.m_Info.m_ComTp2[radioIdx].m_strTbl1Name_J, m_editData.m_Info.m_ComTp2[radioIdx].m_strTbl1Name_E, sNone);
                                break;
                            case 1:
                                _radioButtons[i].Text = Language.JudgeStr(
                                    m_editData.m_Info.m_ComTp2[radioIdx].m_strTbl2Name_J, m_editData.m_Info.m_ComTp2[radioIdx].m_strTbl2Name_E, sNone);
                                break;
                            case 2:
                                _radioButtons[i].Text = Language.JudgeStr(
                                    m_editData.m_Info.m_ComTp2[radioIdx].m_strTbl3Name_J, m_editData.m_Info.m_ComTp2[radioIdx].m_strTbl3Name_E, sNone);
                                break;
                            case 3:
                                _radioButtons[i].Text = Language.JudgeStr(
                                    m_editData.m_Info.m_ComTp2[radioIdx].m_strTbl4Name_J, m_editData.m_Info.m_ComTp2[radioIdx].m_strTbl4Name_E, sNone);
                                break;
                        }
                    }

                }
            }

            return true;
        }
        
        private bool Init_Control_String()
        {
            // Sets the localized legend and menu texts. The slider labels come from the current
            // table's limits, so this reruns on a template switch.
            lblBaseData.Text = Language.GetString(StringID.STR_FORM_2_BASE_DATA);
            lblValdData.Text = Language.GetString(StringID.STR_FORM_2_VALID_DATA);
            lblWarnData.Text = Language.GetString(StringID.STR_FORM_2_WARN_DATA);

            //スクロール入力内の文字列たち
            lblX.Text = ComTp2Info.m_X.m_strLabel;
            lblMax.Text = ComTp2Info.m_Tbl.Hex2PhyStr(ComTp2Info.m_Tbl.m_nUpperLimit);
            lblMin.Text = ComTp2Info.m_Tbl.Hex2PhyStr(ComTp2Info.m_Tbl.m_nLowerLimit);
            lblZero.Text = ComTp2Info.m_Tbl.Hex2PhyStr(ComTp2Info.m_Tbl.m_nAdjointData);

            //右クリックメニューの文字列
            menuItem_SclInput.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            menuItem_AreaSet.Text = Language.GetString(StringID.STR_POPUP_AREA_SETTING);
            copy1.Text = Language.GetString(StringID.STR_POPUP_COPY);
            paste1.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            copy2.Text = Language.GetString(StringID.STR_POPUP_COPY);
            paste2.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            copy3.Text = Language.GetString(StringID.STR_POPUP_COPY);
            paste3.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            menuItem_InterpolationX.Text = Language.GetString(StringID.STR_POPUP_LINTER);
			menuItem_OffsetSet.Text = Language.GetString(StringID.STR_POPUP_OFFSET_SETTING);

            menuItem_InitialValueMultiple.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            menuItem_InitialValueSingle.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            menuItem_InitialValueHeader.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            return true;
        }

        private bool InitialLayout()
        {
            // The Base1 swatch is the color of unchanged X cells, so it is hidden when X is fixed
            // and those cells are gray.
            if (IsXDataFixed())
            {
                lblClrBase1.Visible = false;
            }
            else
            {
                lblClrBase1.Visible = true;
            }
            if (!IsWarningEnable())
            {
                lblClrWarn.Visible = false;
                lblWarnData.Visible = false;
            }
            else
            {
                lblClrWarn.Visible = true;
                lblWarnData.Visible = true;
            }

            // The legend row sits 10 pixels below the sliders, with the swatches 2 pixels higher
            // so they line up with the text.
            int h = trackBar[0].Bottom + 10;
            lblBaseData.Location = new Point(lblBaseData.Location.X, h);
            lblValdData.Location = new Point(lblValdData.Location.X, h);
            lblWarnData.Location = new Point(lblWarnData.Location.X, h);
            int h2 = h - 2;
            lblClrBase1.Location = new Point(lblClrBase1.Location.X, h2);
            lblClrBase2.Location = new Point(lblClrBase2.Location.X, h2);
            lblClrVald.Location = new Point(lblClrVald.Location.X, h2);
            lblClrWarn.Location = new Point(lblClrWarn.Location.X, h2);

            //ラジオボタンのサイズ変更は最後に行う
            //5つ目以降のテーブルが定義されているときは、
            //ラジオボタンを詰めて並べ直す
            if (RadioOrderPair[4] >= 0)
            {
                // With a fifth slot in use, the first four buttons are packed at 160-pixel steps
                // from x = 10, so rdTbl5 at 650 and rdTbl6 at 810 continue the row.
                rdTbl1.Location = new Point(10, 11);
                rdTbl1.Size = new System.Drawing.Size(160, 20);
                rdTbl2.Location = new Point(170, 11);
                rdTbl2.Size = new System.Drawing.Size(160, 20);
                rdTbl3.Location = new Point(330, 11);
                rdTbl3.Size = new System.Drawing.Size(160, 20);
                rdTbl4.Location = new Point(490, 11);
                rdTbl4.Size = new System.Drawing.Size(160, 20);
            }

            return true;
        }
		#endregion

		#region 内部関数
		//トラックバ、テーブル等の更新
		private void UpdateControlData(int nIdx)
        {
            // トラックバとテーブルの数値が異なる場合は、テーブル側を変更する。
            if (nIdx > 0) // 先頭でなければ
            {
                // Each slider draws its half of the segments to its neighbors, so both ends of a
                // segment are updated and the neighbor is repainted.
                trackBar[nIdx - 1].CurrentLineTo = trackBar[nIdx].CurrentCenter;
                trackBar[nIdx - 1].Refresh();
                trackBar[nIdx].CurrentLineFrom = trackBar[nIdx - 1].CurrentCenter;
                if (IsMultiLine())
                {
                    // In multi-line mode the same link is made on the active table's line.
                    trackBar[nIdx - 1].SetLineTo(m_nActiveTable, trackBar[nIdx].CurrentCenter);
                    trackBar[nIdx].SetLineFrom(m_nActiveTable, trackBar[nIdx - 1].CurrentCenter);
                }
            }
            // The last visible slider has no right neighbor.
            if (nIdx < m_nDataNum - 1) // 最後じゃなければ
            {
                trackBar[nIdx + 1].CurrentLineFrom = trackBar[nIdx].CurrentCenter;
                trackBar[nIdx + 1].Refresh();
                trackBar[nIdx].CurrentLineTo = trackBar[nIdx + 1].CurrentCenter;
                if (IsMultiLine())
                {
                    trackBar[nIdx + 1].SetLineFrom(m_nActiveTable, trackBar[nIdx].CurrentCenter);
                    trackBar[nIdx].SetLineTo(m_nActiveTable, trackBar[nIdx + 1].CurrentCenter);
                }
            }

            // The grid cell follows the slider even during load.
            dataTbl.SetCellValue(nIdx, 1, ComTp2Info.m_Tbl.Hex2PhyStr((byte)trackBar[nIdx].Value));
            // Writes back only after init and only when the value differs, so pushing stored
            // values in never sets the modified flag. The byte cast stores a negative value as
            // two's complement, so -10 is stored as 246.
            if (m_bInitFinished && ComTp2Info.m_Tbl.Hex2Int(m_arActiveData[nIdx]) != trackBar[nIdx].Value)
            {
                m_arActiveData[nIdx] = (byte)trackBar[nIdx].Value; // トラックバーの反映
                SettingDataChanged();
            }
            // Recolors the cell and the thumb for the warning or changed state.
            UpdateTableBackColor(nIdx);
            trackBar[nIdx].Refresh();
        }


        private void SetSelection(int nStCol, int nEdCol)
        {
            // Either end out of range leaves the highlight unchanged.
            if (nStCol < 0 || nStCol >= m_nDataNum) return;
            if (nEdCol < 0 || nEdCol >= m_nDataNum) return;
            // endCol holds the start and stCol the end, so columns nStCol to nEdCol inclusive are
            // highlighted; if nStCol is greater than nEdCol, no slider is highlighted.
            int endCol = nStCol;
            int stCol = nEdCol;
            for (int i = 0; i < m_nDataNum; i++)
            {
                bool bNextFlg;
                if (i >= endCol && i <= stCol)
                {
                    bNextFlg = true;
                }
                else
                {
                    bNextFlg = false;
                }
                // Repaints only the sliders whose state changes.
                if (trackBar[i].IsSelected != bNextFlg)
                {
                    trackBar[i].IsSelected = bNextFlg;
                    trackBar[i].Refresh();
                }
            }
        }
        //---------------
        //
        // 設定データの変更フラグを立てる
        void SettingDataChanged()
        {
            // Called from slider write-back, X breakpoint changes and XGridSet.
            _editMain.SetModifiedFlg(true);
        }
        // EditMainの座標を返す
        Rectangle GetEditMainRectangle()
        {
            Size EditMainSize = _editMain.Size;
            // Screen rectangle of the edit-main form, built from its location and size.
            return new Rectangle(_editMain.Location, EditMainSize);
        }

        //テーブルの中身を引っ張ってくる
        private bool SetTableData(int radioIdx)
        {
            // The table number is how many slots up to radioIdx share its template id, minus one.
            // With slots {4,4,7,7,...} and radioIdx 3, slots 2 and 3 match, giving table 1, the
            // second table of template 7.
            int tableIdx = -1;
            for (int i = 0; i <= radioIdx; i++)
            {
                if (RadioOrderPair[i].Equals(RadioOrderPair[radioIdx])) tableIdx++;
            }
            switch (tableIdx)
            {
                // m_arActiveData aliases the user array, so slider write-back edits the template
                // directly; a table number past 3 keeps the previous arrays.
                case 0:
                    m_nActiveTable = 0;
                    m_arActiveData = ComTp2Data.m_arTbl1Data;
                    m_arActiveBase = ComTp2Base.m_arTbl1Data;
                    break;
                case 1:
                    m_nActiveTable = 1;
                    m_arActiveData = ComTp2Data.m_arTbl2Data;
                    m_arActiveBase = ComTp2Base.m_arTbl2Data;
                    break;
                case 2:
                    m_nActiveTable = 2;
                    m_arActiveData = ComTp2Data.m_arTbl3Data;
                    m_arActiveBase = ComTp2Base.m_arTbl3Data;
                    break;
                case 3:
                    m_nActiveTable = 3;
                    m_arActiveData = ComTp2Data.m_arTbl4Data;
                    m_arActiveBase = ComTp2Base.m_arTbl4Data;
                    break;
            }
            // UpdateTableData pushes values into the sliders, and that fires UpdateControlData.
            // Clearing m_bInitFinished around the call keeps these loads from being written back or
            // setting the modified flag. If the flag is already false (during load or a table
            // switch), nothing is pushed here and the caller refreshes the sliders itself.
            bool bSaveFlg = m_bInitFinished;
            if (bSaveFlg)
            {
                m_bInitFinished = false;
                UpdateTableData(false);
                m_bInitFinished = bSaveFlg;
            }

            return true;
        }

        private void UpdateGridData()
        {
            if (dataTbl == null)
            {
                return;
            }
            // Interior columns 1 to m_nDataNum - 2 show m_arXGridData[0] onward; the endpoint
            // columns are set in InitTableDetails.
            for (int i = 2; i < m_nDataNum; i++)
            {
                byte value = ComTp2Data.m_arXGridData[i - 2];
                byte initValue = ComTp2Base.m_arXGridData[i - 2];
                dataTbl.SetColHeader(i - 1, ComTp2Info.m_X.Hex2PhyStr(value));
                // Fixed X cells are gray and read-only. Otherwise a cell gets the base color when
                // unchanged or in compare mode, gets the changed color when edited, and stays
                // editable.
                if (IsXDataFixed())
                {
                    dataTbl.SetCellBackColor(i - 1, 0, SystemColors.Control); // Base列の背景色だけ決めておけばいい
                    dataTbl.SetColHeaderReadOnly(i - 1, true);
                }
                else
                {
                    if (value == initValue || bForCompare)
                    {
                        dataTbl.SetCellBackColor(i - 1, 0, lblClrBase1.BackColor);
                    }
                    else
                    {
                        dataTbl.SetCellBackColor(i - 1, 0, lblClrVald.BackColor);
                    }
                    dataTbl.SetColHeaderReadOnly(i - 1, false);
                }
            }
        }

        private void UpdateTableData(bool bFirstCall)
        {
            for (int i = 0; i < m_nDataNum; i++)
            {
                // Only the first m_nDataNum sliders are shown; the rest stay hidden from the
                // slider setup.
                trackBar[i].Visible = true;
                if (IsMultiLine())
                {
                    // The edited table's line follows the thumb, and the first call also draws the
                    // other tables' lines.
                    trackBar[i].SetActiveLine(m_nActiveTable);
                    if (bFirstCall)
                    {
                        InitMultiLine(i);
                    }
                }
                // The zero line is set up on the first call, and each slider links its zero
                // segment to the previous slider's.
                if (bFirstCall && ComTp2Info.m_Tbl.m_nAdjointLine != 0)
                {
                    trackBar[i].ZeroData = ComTp2Info.m_Tbl.Hex2Int(ComTp2Info.m_Tbl.m_nAdjointData);
                    if (i > 0)
                    {
                        trackBar[i-1].ZeroLineTo = trackBar[i].ZeroCenter;
                        trackBar[i].ZeroLineFrom = trackBar[i-1].ZeroCenter;
                    }
                }
                trackBar[i].IsShowBackGround = true;
                // 情報更新のタイミング
                if (bFirstCall && IsIndividualLimit())
                {
                    int upLimit = ComTp2Info.m_Tbl.Hex2Int(ComTp2Info.m_Tbl.m_arUpperLimit[i]);
                    int loLimit = ComTp2Info.m_Tbl.Hex2Int(ComTp2Info.m_Tbl.m_arLowerLimit[i]);
                    // A pair whose lower limit is above its upper limit is skipped, and that
                    // slider keeps the shared range.
                    if (loLimit <= upLimit)  // 値の矛盾が無いことの確認
                    {
                        trackBar[i].UpLimit = CommonFunc.GetLimit(m_nMin, m_nMax, upLimit);
                        trackBar[i].LoLimit = CommonFunc.GetLimit(m_nMin, m_nMax, loLimit);
                        trackBar[i].IsIndividualLimit = true;
                    }
                }
                // bForce sets the warning band even if the slider already holds the same bounds.
                if (bFirstCall && IsWarningEnable())
                {
                    UpdataSliderWarningData(i, true);
                }
                int value = ComTp2Info.m_Tbl.Hex2Int(m_arActiveData[i]);
                // Stored values outside the slider range are shown clamped. While m_bInitFinished
                // is false, as during the first load and table switches, the clamped value is not
                // written back.
                trackBar[i].Value = CommonFunc.GetLimit(m_nMin, m_nMax, value);
            }
        }

        //ワーニング関連
        private void UpdateTableBackColor(int nIdx)
        {
            int iLoWng = 0;
            int iUpWng = 0;
            // The warning band depends on this column's X value; see GetWarningData.
            GetWarningData(nIdx, ref iLoWng, ref iUpWng);

            int iValue = trackBar[nIdx].Value;

            Color newDataColor = Color.Green;
            // Outside the band the cell normally turns the warning color. In compare mode without
            // a header difference, a value that differs from base shows the changed color instead,
            // and the thumb takes the warning color in both cases.
            if (IsWarningEnable() && (iValue < iLoWng || iValue > iUpWng))
            {
                if (m_arActiveData[nIdx] != m_arActiveBase[nIdx] && bForCompare && !IsHeaderDiff)
                {
                    dataTbl.SetCellBackColor(nIdx, 1, lblClrVald.BackColor);
                }
                else
                {
                    dataTbl.SetCellBackColor(nIdx, 1, lblClrWarn.BackColor);
                }
                newDataColor = lblClrWarn.BackColor;
            }
            else if (m_arActiveData[nIdx] == m_arActiveBase[nIdx] || (bForCompare&&IsHeaderDiff))
            {
                // Inside the band the cell gets the base color when it equals base, or in compare
                // mode with a header difference; otherwise it gets the changed color. The thumb
                // stays green.
                dataTbl.SetCellBackColor(nIdx, 1, lblClrBase2.BackColor);
            }
            else
            {
                dataTbl.SetCellBackColor(nIdx, 1, lblClrVald.BackColor);
            }

            // Repaints the thumb only when its color changes.
            if (trackBar[nIdx].CurrentDataColor != newDataColor)
            {
                trackBar[nIdx].CurrentDataColor = newDataColor;
                trackBar[nIdx].Refresh();
            }
        }
        //--------------------------------
        // 判定用の便利メソッド
        //--------------------------------
        // グリッドタイプが固定値かどうかの判定
        private bool IsXDataFixed()
        {
            // A positive m_nDataFix makes the X cells read-only and removes the X header menu.
            if (ComTp2Info.m_X.m_nDataFix > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // 到達限界値が個別設定かどうかの判定
        private bool IsIndividualLimit()
        {
            // A positive m_nLimitMode enables the per-column reach limits from m_arUpperLimit and
            // m_arLowerLimit in UpdateTableData.
            if (ComTp2Info.m_Tbl.m_nLimitMode > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // 警告域が有効がどうかの判定
        private bool IsWarningEnable()
        {
            // Warnings are on only when m_nWarnDisable is zero.
            if (ComTp2Info.m_Tbl.m_nWarnDisable == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // 警告域の取得
        private void GetWarningData(int nIdx, ref int nLoWng, ref int nUpWng)
        {
            // Finds the column's X value: the endpoint columns use the X limits, and interior
            // column c uses m_arXGridData[c - 1].
            int idxData = 0;
            if (nIdx == 0)
            {
                idxData = ComTp2Info.m_X.GetLoLimitInt();
            }
            else if (nIdx == m_nDataNum - 1)
            {
                idxData = ComTp2Info.m_X.GetUpLimitInt();
            }
            else
            {
                idxData = ComTp2Info.m_X.Hex2Int(ComTp2Data.m_arXGridData[nIdx - 1]);
            }
            // X values at or above the change point use the second warning set. With a change
            // point of 50, an X of 60 uses set 2 and an X of 40 uses set 1.
            if (idxData >= ComTp2Info.m_X.GetWarningChg())
            {
                nLoWng = ComTp2Info.m_Tbl.Hex2Int(ComTp2Info.m_Tbl.m_nLowerWarning2);
                nUpWng = ComTp2Info.m_Tbl.Hex2Int(ComTp2Info.m_Tbl.m_nUpperWarning2);
            }
            else
            {
                nLoWng = ComTp2Info.m_Tbl.Hex2Int(ComTp2Info.m_Tbl.m_nLowerWarning1);
                nUpWng = ComTp2Info.m_Tbl.Hex2Int(ComTp2Info.m_Tbl.m_nUpperWarning1);
            }
        }

        // スライダーの警告を設定する
        private void UpdataSliderWarningData(int nIdx, bool bForce)
        {
            if (IsWarningEnable())
            {
                int nLoWng = 0;
                int nUpWng = 0;
                GetWarningData(nIdx, ref nLoWng, ref nUpWng);
                // Without bForce, only a bound that differs is assigned; assigned bounds are
                // clamped into the slider range.
                if (bForce || (trackBar[nIdx].LoWarning != nLoWng))
                {
                    trackBar[nIdx].LoWarning = CommonFunc.GetLimit(m_nMin, m_nMax, nLoWng);
                }
                if (bForce || (trackBar[nIdx].UpWarning != nUpWng))
                {
                    trackBar[nIdx].UpWarning = CommonFunc.GetLimit(m_nMin, m_nMax, nUpWng);
                }
            }
        }
        //マルチライン系
        private bool IsMultiLine()
        {
            // A positive m_nMultiLineMode draws all of the template's tables as lines on each
            // slider.
            if (ComTp2Info.m_Tbl.m_nMultiLineMode > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void InitMultiLine(int nIdx)
        {
            // Gives one line per table, colored like its radio button; the active table's line is
            // left to the thumb updates in UpdateControlData.
            int nLine = ComTp2Info.m_Tbl.m_nNum;
            trackBar[nIdx].EnableMultiLine(nLine);
            for (int i = 0; i < nLine; i++)
            {
                trackBar[nIdx].SetLineColor(i, GetTableColor(i));
                if (i != m_nActiveTable)
                {
                    trackBar[nIdx].SetLineCenter(i, GetTableValue(i, nIdx), false);
                    // Each inactive line is linked to the previous slider's point; the first
                    // slider has no left segment.
                    if (nIdx > 0)
                    {
                        trackBar[nIdx - 1].SetLineTo(i, trackBar[nIdx].GetLineCenter(i));
                        trackBar[nIdx].SetLineFrom(i, trackBar[nIdx - 1].GetLineCenter(i));
                    }
                }
            }
        }


        private int GetTableValue(int nTblIdx, int nDataIdx)
        {
            // Indexes past the visible columns give 0, and table numbers other than 1 to 3 read
            // table 1.
            if (nDataIdx >= m_nDataNum)
            {
                return 0;
            }
            byte[] ardata;
            switch (nTblIdx)
            {
                case 1:
                    ardata = ComTp2Data.m_arTbl2Data;
                    break;
                case 2:
                    ardata = ComTp2Data.m_arTbl3Data;
                    break;
                case 3:
                    ardata = ComTp2Data.m_arTbl4Data;
                    break;
                default:
                    ardata = ComTp2Data.m_arTbl1Data;
                    break;
            }
            return ComTp2Info.m_Tbl.Hex2Int(ardata[nDataIdx]);
        }

        private Color GetTableColor(int nTblIdx)
        {
            // Finds the first slot holding this template and offsets it by the table number. With
            // slots {4,4,7,7,-1,-1}, template 7 and table 1, two misses give 1 and the match gives
            // 1 + 1 + 1 = 3, which is rdTbl4's color.
            int tableIdx = -1;
            for (int i = 0; i < _radioButtons.Count; i++)
            {
                if (!ComTp2Info.Equals(m_editData.m_Info.m_ComTp2[RadioOrderPair[i]]))
                {
                    tableIdx++;
                }
                else
                {
                    tableIdx = tableIdx + nTblIdx + 1;
                    break;
                }
            }
            return _radioButtons[tableIdx].ForeColor;
        }

        #endregion

        #region 筆談　関数？

		private void Form11_CommonTbl_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the form becomes visible after init, it tells the parent tab control to
            // update its scroll status and stores this form's window handle in the tab control's
            // Tag.
            if (Visible && m_bInitFinished)
            {
                var TabCtrol = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (TabCtrol == null) { return; }
                (TabCtrol as TabCtrol).SetScrollStatus();
                TabCtrol.Tag = Handle;
            }
        }
        //スクロールで入力しているときに一瞬だけ
		//テーブル系を離れた時に、ファンクションに戻るかどうかのフラグを
		// →アクティブだったら、テーブルに移ると、ファンクションの入力があることを
        //リセットした意
        //リセットしないと、ファンクション画面が上に出る現象が発生する
		private void dataTbl_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Leaving the grid clears the over-area flag before ReOpenScrollForm, so leaving
                // never discards the scroll state.
                _editMain.ScrollForm.IsOverReOpenArea = false;

                ReOpenScrollForm();
            }
            catch (Exception)
            {
            }
        }

		private void dataTbl_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // In compare mode the grid is never marked as the reopen area.
                if (bForCompare) return;
                _editMain.ScrollForm.IsOverReOpenArea = true;
            }
            catch (Exception)
            {
            }
        }

		private void dataTbl_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // 右クリックとマウスポップアップを被せちゃだめです
                // つまり、右クリックからスクロールに行こうとしちゃだめ
                // スクロールだけを右クリックしましょう
                if (e.Button == MouseButtons.Right)
                {
                    // A right-button release resets the scroll state to a fresh ScrollForms, since
                    // the context menu handles that click.
                    _editMain.ScrollForm = new Form_EditMain.ScrollForms();
                    return;
                }

                // A left-button release may reopen the input form for the new selection.
                ReOpenScrollForm();
            }
            catch (Exception)
            {
            }
        }

        // そもそも、開いてるだけで邪魔になる時こそ、閉じればいいわけで！？
        private bool ReOpenScrollForm()
        {
            // Compare mode never reopens input forms.
            if (bForCompare) return false;

            // Acts only while an input form exists that was not closed normally.
            if (_editMain.ScrollForm.HasScroll &&
                !_editMain.ScrollForm.IsClosedNomally &&
                true )
            {
                // For a new selection, a single X cell reopens the single input and a multi-cell
                // selection reopens area input in plain mode. A single value cell reopens nothing
                // and keeps the flag set.
                if (_selectionchanged)
                {
                    if (dataTbl.SelectedCells.Count == 1)
                    {
                        int nIdxX = dataTbl.SelectedCells[0].ColumnIndex - 1;
                        int nIdxY = dataTbl.SelectedCells[0].RowIndex;
                        if (dataTbl.IsHeaderCell(nIdxX,nIdxY))
                        {
                            ShowInputSingle();
                            _selectionchanged = false;
                        }
                        
                    }
                    else
                    {
                        ShowInputArea(Form_ScrollInputArea.DataSettingTypes.None);
                        _selectionchanged = false;
                    }
                    return true;
                }
                else
                {
                    // With no new selection and the pointer over the grid, the scroll state is
                    // dropped, so the input form is not reopened.
                    if (_editMain.ScrollForm.IsOverReOpenArea)
                    {
                        _editMain.ScrollForm = new Form_EditMain.ScrollForms();
                        return false;
                    }
                }
            }
            
            return true;
        }

        private void dataTbl_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // Starts the capture of the typed value, keeping the starting value in case the
                // text is left unchanged. It also drops the scroll state so no input form reopens
                // over the editor.
                _isUserEdit = true;
                _userEditData = dataTbl.CurrentCell.Value;
                _editMain.ScrollForm = new Form_EditMain.ScrollForms();
            }
            catch { }
        }

        private void dataTbl_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            _isUserEdit = false;
            // With more than one cell selected, the edited value is copied into each selected
            // cell, and each assignment goes through CellValueChanged like a typed entry.
            if (dataTbl.SelectedCells.Count <= 1) { return; }
            foreach (var item in dataTbl.SelectedCells)
            {
                (item as DataGridViewCell).Value = _userEditData;
            }
        }

        #endregion

        #region オーバーライドメソッド
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab out of the grid or its editor moves focus to the edit-main form's first control
            // and is consumed.
            if (keyData == (Keys.Tab))
            {
                if (dataTbl.Focused || dataTbl.IsCurrentCellInEditMode)
                {
                    _editMain.FouceFirstControl();
                    return true;
                }
            }

            // Ctrl+C and Ctrl+V go to CopyPaste wherever the focus is inside this form.
            if (keyData == (Keys.C | Keys.Control))
            {
                var dv = dataTbl;
                CopyPaste.SwitchKey(Keys.C, dv, bForCompare);
                return true;
            }

            if (keyData == (Keys.V | Keys.Control))
            {
                var dv = dataTbl;
                CopyPaste.SwitchKey(Keys.V, dv, bForCompare);
                return true;
            }

            // Ctrl+Left and Ctrl+Right skip the radio-button cycling below and get the default
            // handling.
            if (keyData == (Keys.Left | Keys.Control) ||
                keyData == (Keys.Right | Keys.Control))
            {
                //誤入力を防ぐ
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // Modifiers are stripped, so Shift with an arrow key also cycles the buttons.
            Keys key = keyData & Keys.KeyCode;
            //矢印キーで押せるのラジオボタンを操作
            if (key == Keys.Up ||
                key == Keys.Down ||
                key == Keys.Left ||
                key == Keys.Right
               )
            {


                bool bFocused = false;
                foreach (RadioButton item in _radioButtons)
                {
                    if (item.Focused)
                    {
                        bFocused = true;
                        break;
                    }
                }
                // Acts only when the buttons are shown and one of them has the focus.
                if (_radioButtons[0].Visible && bFocused)
                {
                    for (int i = 0; i < _radioButtons.Count; i++)
                    {
                        if (_radioButtons[i].Checked)
                        {
                            switch (key)
                            {
                                case Keys.Left:
                                case Keys.Up:
                                    // Left or Up on the first button wraps to the last visible
                                    // one. Checking a button raises CheckedChanged, which switches
                                    // the table.
                                    if (i == 0)
                                    {
                                        for (int j = _radioButtons.Count - 1; j > 0; j--)
                                        {
                                            if (_radioButtons[j].Visible)
                                            {
                                                _radioButtons[j].Checked = true;
                                                _radioButtons[j].Focus();
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _radioButtons[i - 1].Checked = true;
                                        _radioButtons[i - 1].Focus();
                                    }
                                    return true;
                                case Keys.Right:
                                case Keys.Down:
                                    // Right or Down on the last visible button wraps to the first.
                                    if (i + 1 == _radioButtons.Count ||
                                        !_radioButtons[i + 1].Visible)
                                    {
                                        _radioButtons[0].Checked = true;
                                        _radioButtons[0].Focus();
                                    }
                                    else
                                    {
                                        _radioButtons[i + 1].Checked = true;
                                        _radioButtons[i + 1].Focus();
                                    }
                                    return true;
                            }
                        }
                    }
                }
            }
            
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            var dv = dataTbl;
            // Handles the project's own WM message codes for copy, paste, area set and X value
            // set; any other message goes to the base handler.
            switch (m.Msg)
            {
                case (int)WM.WM_COPY:
                    CopyPaste.SwitchKey(Keys.C, dv, bForCompare);
                    return;
                case (int)WM.WM_PASTE:
                    CopyPaste.SwitchKey(Keys.V, dv, bForCompare);
                    return;
                case (int)WM.WM_AREA_SET:
                    // WParam carries the mode (1 for value, 2 for offset) and LParam the integer
                    // value.
                    AreaSet((int)m.WParam, (int)m.LParam);
                    return;
                case (int)WM.WM_X_VALUE_SET:
                    // LParam carries the new breakpoint in integer form.
                    XGridSet((int)m.LParam);
                    return;
                default:
                    break;
            }
            base.WndProc(ref m);
        }

        #endregion

        #region インターフェース変数/可視化設定
        //--------------------------------
        // Form Interface
        //--------------------------------
        void Form_Interface.Show()
        {
            // Explicit interface members forward to the form's own Show, TopLevel and Parent.
            Show();
        }

        bool Form_Interface.TopLevel
        {
            get { return TopLevel; }
            set { TopLevel = value; }
        }

        Control Form_Interface.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }
        #endregion

        #region 外部公開メソッド
        public void Init()
        {
            // Reloads the form: the sliders already exist, so Load reconfigures them instead of
            // creating them, and Shown runs its full setup straight after.
            Form11_CommonTbl_Load(null, null);
            Form11_CommonTbl_Shown(null, null);
        }

        public void SetTbData(int num)
        {
            // num is a 1-based slot number; 0, negative values and values above the slot count do
            // nothing.
            if (num <= 0 || num > _radioButtons.Count) return;
            m_bInitFinished = false;
            _radioButtons[num - 1].Checked = true;
            rdTbl_CheckedChanged(_radioButtons[num - 1], null);
            _radioButtons[num - 1].Checked = false;
            m_bInitFinished = true;
        }

        /// <summary>
        /// 無条件可変テーブル警告域チェック
        /// </summary>
        public bool WarningCheck()
        {
            // Checks this template first, then the inserted ones, and returns true at the first
            // value outside its warning band.
            List<int> orderIds = new List<int>() { m_nOrderId };
            foreach (var i in InsertOrderID)
            {
                orderIds.Add(i);
            }
            foreach (var Idx in orderIds)
            {
                CommonTemplate2Info CommonTp2_Info = m_editData.m_Info.m_ComTp2[Idx];
                CommonTemplate2Data CommonTp2_Data = m_editData.m_User.m_ComTp2[Idx];
                
                // Each template is checked for its own m_nNum tables.
                for (int i= 0; i< CommonTp2_Info.m_Tbl.m_nNum; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (WarningCheck(CommonTp2_Info, CommonTp2_Data, CommonTp2_Data.m_arTbl1Data))
                            {
                                return true;
                            }
                            break;
                        case 1:
                            if (WarningCheck(CommonTp2_Info, CommonTp2_Data, CommonTp2_Data.m_arTbl2Data))
                            {
                                return true;
                            }
                            break;
                        case 2:
                            if (WarningCheck(CommonTp2_Info, CommonTp2_Data, CommonTp2_Data.m_arTbl3Data))
                            {
                                return true;
                            }
                            break;
                        case 3:
                            if (WarningCheck(CommonTp2_Info, CommonTp2_Data, CommonTp2_Data.m_arTbl4Data))
                            {
                                return true;
                            }
                            break;
                        default:
                            return false;
                    }
                }

            }
            return false;
        }
        
        /// <summary>
        /// Checks one table array against the warning bands, choosing each column's band the same
        /// way GetWarningData does.
        /// </summary>
        public bool WarningCheck(CommonTemplate2Info tabInfo, CommonTemplate2Data tabDatas, byte[] arrTblData)
        {
            ConversionTblData tbData = tabInfo.m_Tbl;
            ConversionGridData grData = tabInfo.m_X;
            byte[] arrGridData = tabDatas.m_arXGridData;

            // A local count that hides the field: the X breakpoints plus the two endpoints of the
            // given template, without the 18-column cap.
            int m_nDataNum = grData.m_nNum + 2;

            int loWng = 0;
            int upWng = 0;
            int idxData = 0;
            int iData = 0;
            //中身の判定箇所をそのまま流用
            for (int nIdx = 0; nIdx < m_nDataNum; nIdx++)
            {
                if (nIdx == 0)
                {
                    idxData = grData.GetLoLimitInt();
                }
                else if (nIdx == m_nDataNum - 1)
                {
                    idxData = grData.GetUpLimitInt();
                }
                else
                {
                    idxData = grData.Hex2Int(arrGridData[nIdx - 1]);
                }
                // Columns at or above the change point are checked against the second warning set,
                // and the others against the first.
                if (idxData >= grData.GetWarningChg())
                {
                    loWng = tbData.Hex2Int(tbData.m_nLowerWarning2);
                    upWng = tbData.Hex2Int(tbData.m_nUpperWarning2);
                }
                else
                {
                    loWng = tbData.Hex2Int(tbData.m_nLowerWarning1);
                    upWng = tbData.Hex2Int(tbData.m_nUpperWarning1);
                }
                iData = tbData.Hex2Int(arrTblData[nIdx]);
                if (iData < loWng || iData > upWng)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 自動生成領域
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components, which include the three context menus.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, which also wires the grid, radio and form events. The radio buttons'
        /// fore colors serve as table colors for the frame and lines. The legend swatches' back
        /// colors serve as cell colors: PaleTurquoise for unchanged X, LemonChiffon for unchanged
        /// values, LightGreen for changed values and Red for warnings. dataTbl starts inside
        /// pnlInner until CreateControls moves it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            this.pnlOuter = new Panel();
            this.pnlInner = new Panel();
            this.rdTbl6 = new RadioButton();
            this.rdTbl5 = new RadioButton();
            this.dataTbl = new DataGridTblCustom();
            this.lblClrWarn = new Label();
            this.rdTbl4 = new RadioButton();
            this.lblClrVald = new Label();
            this.rdTbl3 = new RadioButton();
            this.lblClrBase2 = new Label();
            this.rdTbl2 = new RadioButton();
            this.lblClrBase1 = new Label();
            this.lblBaseData = new Label();
            this.rdTbl1 = new RadioButton();
            this.lblWarnData = new Label();
            this.lblValdData = new Label();
            this.menuPopup_AreaSet = new ContextMenuStrip(this.components);
            this.menuItem_AreaSet = new ToolStripMenuItem();
            this.menuItem_OffsetSet = new ToolStripMenuItem();
            this.copy2 = new ToolStripMenuItem();
            this.paste2 = new ToolStripMenuItem();
            this.menuItem_InitialValueMultiple = new ToolStripMenuItem();
            this.menuItem_InterpolationX = new ToolStripMenuItem();
            this.menuPopup_HeaderInput = new ContextMenuStrip(this.components);
            this.menuItem_SclInput = new ToolStripMenuItem();
            this.copy1 = new ToolStripMenuItem();
            this.paste1 = new ToolStripMenuItem();
            this.menuItem_InitialValueHeader = new ToolStripMenuItem();
            this.menuPopup_SingleSet = new ContextMenuStrip(this.components);
            this.copy3 = new ToolStripMenuItem();
            this.paste3 = new ToolStripMenuItem();
            this.menuItem_InitialValueSingle = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.pnlOuter.SuspendLayout();
            this.pnlInner.SuspendLayout();
            ((ISupportInitialize)(this.dataTbl)).BeginInit();
            this.menuPopup_AreaSet.SuspendLayout();
            this.menuPopup_HeaderInput.SuspendLayout();
            this.menuPopup_SingleSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOuter
            // 
            this.pnlOuter.BackColor = SystemColors.Control;
            this.pnlOuter.Controls.Add(this.pnlInner);
            this.pnlOuter.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.pnlOuter.Location = new Point(10, 19);
            this.pnlOuter.Margin = new Padding(3, 4, 3, 4);
            this.pnlOuter.Name = "pnlOuter";
            this.pnlOuter.Padding = new Padding(4, 5, 4, 5);
            this.pnlOuter.Size = new System.Drawing.Size(974, 355);
            this.pnlOuter.TabIndex = 42;
            // 
            // pnlInner
            // 
            this.pnlInner.BackColor = SystemColors.Control;
            this.pnlInner.Controls.Add(this.rdTbl6);
            this.pnlInner.Controls.Add(this.rdTbl5);
            this.pnlInner.Controls.Add(this.dataTbl);
            this.pnlInner.Controls.Add(this.lblClrWarn);
            this.pnlInner.Controls.Add(this.rdTbl4);
            this.pnlInner.Controls.Add(this.lblClrVald);
            this.pnlInner.Controls.Add(this.rdTbl3);
            this.pnlInner.Controls.Add(this.lblClrBase2);
            this.pnlInner.Controls.Add(this.rdTbl2);
            this.pnlInner.Controls.Add(this.lblClrBase1);
            this.pnlInner.Controls.Add(this.lblBaseData);
            this.pnlInner.Controls.Add(this.rdTbl1);
            this.pnlInner.Controls.Add(this.lblWarnData);
            this.pnlInner.Controls.Add(this.lblValdData);
            this.pnlInner.Dock = DockStyle.Fill;
            this.pnlInner.Location = new Point(4, 5);
            this.pnlInner.Margin = new Padding(3, 4, 3, 4);
            this.pnlInner.Name = "pnlInner";
            this.pnlInner.Size = new System.Drawing.Size(966, 345);
            this.pnlInner.TabIndex = 40;
            // 
            // rdTbl6
            // 
            this.rdTbl6.AutoEllipsis = true;
            this.rdTbl6.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl6.ForeColor = Color.Tomato;
            this.rdTbl6.Location = new Point(810, 11);
            this.rdTbl6.Margin = new Padding(3, 4, 3, 4);
            this.rdTbl6.Name = "rdTbl6";
            this.rdTbl6.Size = new System.Drawing.Size(160, 20);
            this.rdTbl6.TabIndex = 6;
            this.rdTbl6.Text = "Table D";
            this.rdTbl6.UseVisualStyleBackColor = true;
            this.rdTbl6.CheckedChanged += new EventHandler(this.rdTbl_CheckedChanged);
            // 
            // rdTbl5
            // 
            this.rdTbl5.AutoEllipsis = true;
            this.rdTbl5.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl5.ForeColor = Color.Purple;
            this.rdTbl5.Location = new Point(650, 11);
            this.rdTbl5.Margin = new Padding(3, 4, 3, 4);
            this.rdTbl5.Name = "rdTbl5";
            this.rdTbl5.Size = new System.Drawing.Size(160, 20);
            this.rdTbl5.TabIndex = 5;
            this.rdTbl5.Text = "Table D";
            this.rdTbl5.UseVisualStyleBackColor = true;
            this.rdTbl5.CheckedChanged += new EventHandler(this.rdTbl_CheckedChanged);
            // 
            // dataTbl
            // 
            this.dataTbl.AllowUserToAddRows = false;
            this.dataTbl.AllowUserToDeleteRows = false;
            this.dataTbl.AllowUserToResizeColumns = false;
            this.dataTbl.AllowUserToResizeRows = false;
            this.dataTbl.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            columnHeaderStyle.ForeColor = SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataTbl.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataTbl.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = SystemColors.Highlight;
            defaultStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.dataTbl.DefaultCellStyle = defaultStyle;
            this.dataTbl.Location = new Point(68, 72);
            this.dataTbl.Name = "dataTbl";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataTbl.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dataTbl.RowHeadersVisible = false;
            this.dataTbl.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataTbl.RowTemplate.Height = 21;
            this.dataTbl.ScrollBars = ScrollBars.None;
            this.dataTbl.Size = new System.Drawing.Size(780, 197);
            this.dataTbl.TabIndex = 51;
            this.dataTbl.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataTbl_CellBeginEdit);
            this.dataTbl.CellEndEdit += new DataGridViewCellEventHandler(this.dataTbl_CellEndEdit);
            this.dataTbl.CellMouseUp += new DataGridViewCellMouseEventHandler(this.dataTbl_CellMouseUp);
            this.dataTbl.CellValueChanged += new DataGridViewCellEventHandler(this.dataTbl_CellValueChanged);
            this.dataTbl.MouseEnter += new EventHandler(this.dataTbl_MouseEnter);
            this.dataTbl.MouseLeave += new EventHandler(this.dataTbl_MouseLeave);
            // 
            // lblClrWarn
            // 
            this.lblClrWarn.BackColor = Color.Red;
            this.lblClrWarn.BorderStyle = BorderStyle.FixedSingle;
            this.lblClrWarn.FlatStyle = FlatStyle.Flat;
            this.lblClrWarn.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblClrWarn.Location = new Point(576, 335);
            this.lblClrWarn.Name = "lblClrWarn";
            this.lblClrWarn.Size = new System.Drawing.Size(40, 18);
            this.lblClrWarn.TabIndex = 50;
            // 
            // rdTbl4
            // 
            this.rdTbl4.AutoEllipsis = true;
            this.rdTbl4.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl4.ForeColor = Color.DeepSkyBlue;
            this.rdTbl4.Location = new Point(553, 11);
            this.rdTbl4.Margin = new Padding(3, 4, 3, 4);
            this.rdTbl4.Name = "rdTbl4";
            this.rdTbl4.Size = new System.Drawing.Size(165, 20);
            this.rdTbl4.TabIndex = 4;
            this.rdTbl4.Text = "Table D";
            this.rdTbl4.UseVisualStyleBackColor = true;
            this.rdTbl4.CheckedChanged += new EventHandler(this.rdTbl_CheckedChanged);
            // 
            // lblClrVald
            // 
            this.lblClrVald.BackColor = Color.LightGreen;
            this.lblClrVald.BorderStyle = BorderStyle.FixedSingle;
            this.lblClrVald.FlatStyle = FlatStyle.Flat;
            this.lblClrVald.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblClrVald.Location = new Point(420, 335);
            this.lblClrVald.Name = "lblClrVald";
            this.lblClrVald.Size = new System.Drawing.Size(40, 18);
            this.lblClrVald.TabIndex = 49;
            // 
            // rdTbl3
            // 
            this.rdTbl3.AutoEllipsis = true;
            this.rdTbl3.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl3.ForeColor = Color.Orange;
            this.rdTbl3.Location = new Point(395, 11);
            this.rdTbl3.Margin = new Padding(3, 4, 3, 4);
            this.rdTbl3.Name = "rdTbl3";
            this.rdTbl3.Size = new System.Drawing.Size(165, 20);
            this.rdTbl3.TabIndex = 3;
            this.rdTbl3.Text = "Table C";
            this.rdTbl3.UseVisualStyleBackColor = true;
            this.rdTbl3.CheckedChanged += new EventHandler(this.rdTbl_CheckedChanged);
            // 
            // lblClrBase2
            // 
            this.lblClrBase2.BackColor = Color.LemonChiffon;
            this.lblClrBase2.BorderStyle = BorderStyle.FixedSingle;
            this.lblClrBase2.FlatStyle = FlatStyle.Flat;
            this.lblClrBase2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblClrBase2.Location = new Point(264, 335);
            this.lblClrBase2.Name = "lblClrBase2";
            this.lblClrBase2.Size = new System.Drawing.Size(40, 18);
            this.lblClrBase2.TabIndex = 48;
            // 
            // rdTbl2
            // 
            this.rdTbl2.AutoEllipsis = true;
            this.rdTbl2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl2.ForeColor = Color.Magenta;
            this.rdTbl2.Location = new Point(237, 11);
            this.rdTbl2.Margin = new Padding(3, 4, 3, 4);
            this.rdTbl2.Name = "rdTbl2";
            this.rdTbl2.Size = new System.Drawing.Size(165, 20);
            this.rdTbl2.TabIndex = 2;
            this.rdTbl2.Text = "Table B";
            this.rdTbl2.UseVisualStyleBackColor = true;
            this.rdTbl2.CheckedChanged += new EventHandler(this.rdTbl_CheckedChanged);
            // 
            // lblClrBase1
            // 
            this.lblClrBase1.BackColor = Color.PaleTurquoise;
            this.lblClrBase1.BorderStyle = BorderStyle.FixedSingle;
            this.lblClrBase1.FlatStyle = FlatStyle.Flat;
            this.lblClrBase1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblClrBase1.Location = new Point(218, 335);
            this.lblClrBase1.Name = "lblClrBase1";
            this.lblClrBase1.Size = new System.Drawing.Size(40, 18);
            this.lblClrBase1.TabIndex = 47;
            // 
            // lblBaseData
            // 
            this.lblBaseData.AutoSize = true;
            this.lblBaseData.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblBaseData.Location = new Point(310, 337);
            this.lblBaseData.Name = "lblBaseData";
            this.lblBaseData.Size = new System.Drawing.Size(68, 12);
            this.lblBaseData.TabIndex = 46;
            this.lblBaseData.Text = "ベース・データ";
            // 
            // rdTbl1
            // 
            this.rdTbl1.AutoEllipsis = true;
            this.rdTbl1.Checked = true;
            this.rdTbl1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl1.ForeColor = Color.Blue;
            this.rdTbl1.Location = new Point(79, 11);
            this.rdTbl1.Margin = new Padding(3, 4, 3, 4);
            this.rdTbl1.Name = "rdTbl1";
            this.rdTbl1.Size = new System.Drawing.Size(165, 20);
            this.rdTbl1.TabIndex = 1;
            this.rdTbl1.TabStop = true;
            this.rdTbl1.Text = "Table A";
            this.rdTbl1.UseVisualStyleBackColor = true;
            this.rdTbl1.CheckedChanged += new EventHandler(this.rdTbl_CheckedChanged);
            // 
            // lblWarnData
            // 
            this.lblWarnData.AutoSize = true;
            this.lblWarnData.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblWarnData.Location = new Point(622, 337);
            this.lblWarnData.Name = "lblWarnData";
            this.lblWarnData.Size = new System.Drawing.Size(69, 12);
            this.lblWarnData.TabIndex = 45;
            this.lblWarnData.Text = "警告域データ";
            // 
            // lblValdData
            // 
            this.lblValdData.AutoSize = true;
            this.lblValdData.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lblValdData.Location = new Point(466, 337);
            this.lblValdData.Name = "lblValdData";
            this.lblValdData.Size = new System.Drawing.Size(57, 12);
            this.lblValdData.TabIndex = 44;
            this.lblValdData.Text = "変更データ";
            // 
            // menuPopup_AreaSet
            // 
            this.menuPopup_AreaSet.Items.AddRange(new ToolStripItem[] {
            this.menuItem_AreaSet,
            this.menuItem_OffsetSet,
            this.copy2,
            this.paste2,
            this.menuItem_InterpolationX,
            this.toolStripSeparator2,
            this.menuItem_InitialValueMultiple});
            this.menuPopup_AreaSet.Name = "menuPopup_AreaSet";
            this.menuPopup_AreaSet.ShowImageMargin = false;
            this.menuPopup_AreaSet.Size = new System.Drawing.Size(156, 142);
            this.menuPopup_AreaSet.Text = "menuPopup_AreaSet";
            // 
            // menuItem_AreaSet
            // 
            this.menuItem_AreaSet.Name = "menuItem_AreaSet";
            this.menuItem_AreaSet.Size = new System.Drawing.Size(155, 22);
            this.menuItem_AreaSet.Text = "itemAreaSet";
            this.menuItem_AreaSet.Click += new EventHandler(this.menuPopup_AreaSet_Click);
            // 
            // menuItem_OffsetSet
            // 
            this.menuItem_OffsetSet.Name = "menuItem_OffsetSet";
            this.menuItem_OffsetSet.Size = new System.Drawing.Size(155, 22);
            this.menuItem_OffsetSet.Text = "オフセット編集";
            this.menuItem_OffsetSet.Click += new EventHandler(this.menuPopup_OffsetSet_Click);
            // 
            // copy2
            // 
            this.copy2.Name = "copy2";
            this.copy2.Size = new System.Drawing.Size(155, 22);
            this.copy2.Text = "copy";
            this.copy2.Click += new EventHandler(this.menuItem_Copy_Click);
            // 
            // paste2
            // 
            this.paste2.Name = "paste2";
            this.paste2.Size = new System.Drawing.Size(155, 22);
            this.paste2.Text = "paste";
            this.paste2.Click += new EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_InitialValueMultiple
            // 
            this.menuItem_InitialValueMultiple.Name = "menuItem_InitialValueMultiple";
            this.menuItem_InitialValueMultiple.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueMultiple.Text = "編集前の値に戻す";
            this.menuItem_InitialValueMultiple.Click += new EventHandler(this.menuItem_InitialValue_Click);
            // 
            // menuItem_InterpolationX
            // 
            this.menuItem_InterpolationX.Name = "menuItem_InterpolationX";
            this.menuItem_InterpolationX.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InterpolationX.Text = "interpolationX";
            this.menuItem_InterpolationX.Click += new EventHandler(this.menuItem_AreaSet_InterpolationX_Click);
            // 
            // menuPopup_HeaderInput
            // 
            this.menuPopup_HeaderInput.Items.AddRange(new ToolStripItem[] {
            this.menuItem_SclInput,
            this.copy1,
            this.paste1,
            this.toolStripSeparator1,
            this.menuItem_InitialValueHeader});
            this.menuPopup_HeaderInput.Name = "contextMenuStrip1";
            this.menuPopup_HeaderInput.ShowImageMargin = false;
            this.menuPopup_HeaderInput.Size = new System.Drawing.Size(156, 98);
            this.menuPopup_HeaderInput.Text = "menuPopup_AreaSet";
            // 
            // menuItem_SclInput
            // 
            this.menuItem_SclInput.Name = "menuItem_SclInput";
            this.menuItem_SclInput.Size = new System.Drawing.Size(155, 22);
            this.menuItem_SclInput.Text = "itemScollInput";
            this.menuItem_SclInput.Click += new EventHandler(this.menuPopup_SclInput_Click);
            // 
            // copy1
            // 
            this.copy1.Name = "copy1";
            this.copy1.Size = new System.Drawing.Size(155, 22);
            this.copy1.Text = "copy";
            this.copy1.Click += new EventHandler(this.menuItem_Copy_Click);
            // 
            // paste1
            // 
            this.paste1.Name = "paste1";
            this.paste1.Size = new System.Drawing.Size(155, 22);
            this.paste1.Text = "paste";
            this.paste1.Click += new EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_InitialValueHeader
            // 
            this.menuItem_InitialValueHeader.Name = "menuItem_InitialValueHeader";
            this.menuItem_InitialValueHeader.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueHeader.Text = "編集前の値に戻す";
            this.menuItem_InitialValueHeader.Click += new EventHandler(this.menuItem_InitialValue_Click);
            // 
            // menuPopup_SingleSet
            // 
            this.menuPopup_SingleSet.Items.AddRange(new ToolStripItem[] {
            this.copy3,
            this.paste3,
            this.toolStripSeparator3,
            this.menuItem_InitialValueSingle});
            this.menuPopup_SingleSet.Name = "contextMenuStrip1";
            this.menuPopup_SingleSet.ShowImageMargin = false;
            this.menuPopup_SingleSet.Size = new System.Drawing.Size(156, 76);
            this.menuPopup_SingleSet.Text = "menuPopup_AreaSet";
            // 
            // copy3
            // 
            this.copy3.Name = "copy3";
            this.copy3.Size = new System.Drawing.Size(155, 22);
            this.copy3.Text = "copy";
            this.copy3.Click += new EventHandler(this.menuItem_Copy_Click);
            // 
            // paste3
            // 
            this.paste3.Name = "paste3";
            this.paste3.Size = new System.Drawing.Size(155, 22);
            this.paste3.Text = "paste";
            this.paste3.Click += new EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_InitialValueSingle
            // 
            this.menuItem_InitialValueSingle.Name = "menuItem_InitialValueSingle";
            this.menuItem_InitialValueSingle.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueSingle.Text = "編集前の値に戻す";
            this.menuItem_InitialValueSingle.Click += new EventHandler(this.menuItem_InitialValue_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(155, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(155, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(155, 6);
            // 
            // Form11_CommonTbl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(990, 392);
            this.Controls.Add(this.pnlOuter);
            this.Font = new Font("MS UI Gothic", 9F);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(200, 100);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "Form11_CommonTbl";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Form11_CommonTbl";
            this.Load += new EventHandler(this.Form11_CommonTbl_Load);
            this.Shown += new EventHandler(this.Form11_CommonTbl_Shown);
            this.VisibleChanged += new EventHandler(this.Form11_CommonTbl_VisibleChanged);
            this.pnlOuter.ResumeLayout(false);
            this.pnlInner.ResumeLayout(false);
            this.pnlInner.PerformLayout();
            ((ISupportInitialize)(this.dataTbl)).EndInit();
            this.menuPopup_AreaSet.ResumeLayout(false);
            this.menuPopup_HeaderInput.ResumeLayout(false);
            this.menuPopup_SingleSet.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
