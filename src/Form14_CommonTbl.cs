/*
 * Edits a one-dimensional lookup table as a row of vertical track bars, one per X grid point,
 * mirrored by a two-row grid whose header row holds the X-axis breakpoints and whose second row
 * holds the table values. Load binds the Info, User and Base template entries for `_orderId` from
 * `_editData`, sizes the working fields, builds or reconfigures the track bars, and maps radio
 * buttons to tables, including tables of the extra order ids in `InsertOrderID`. Shown then lays
 * out the grid and sets `_bInitFinished`, and only after that do track bar changes write into the
 * user data arrays and raise the modified flag. A grid edit is clamped and converted into a track
 * bar value; the bar's ValueChanged then redraws the connecting lines, rewrites the cell text,
 * stores the value and recolours the cell against warning and baseline rules. Context menus,
 * Ctrl+C/Ctrl+V, arrow keys and custom window messages route copy, paste, area fill, offset and
 * single X edits through the same track bar path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;

namespace TorsaRo
{
    /// <summary>
    /// Form14_CommonTbl の概要の説明です。
    /// </summary>
    public class Form14_CommonTbl : System.Windows.Forms.Form, Form_Interface
    {
        /// <summary>
        /// Bundles the data grid and the X-axis label as untyped objects so that callers can reach
        /// both through the DataView property; each DataView read creates a new instance.
        /// </summary>
        public class InputData
        {
            public object dv;
            public object LabelX;
        }


        //--------------------------------------------------
        // 定数定義
        //--------------------------------------------------
        // コントロール数
        private const int MAX_DATA_NUM	= 30;
		
        //--------------------------------------------------
        // メンバフィールド定義
        //--------------------------------------------------
        private int  _nDataNum			= 12;
        /// <summary>
        /// Default track bar bounds. InitField replaces both with the integer upper and lower
        /// limits of the active table converter, so the ±15 defaults hold only until the first
        /// Load.
        /// </summary>
        private int  _nMax				= 15;
        private int  _nMin				= -15;
        /// <summary>
        /// Set by dataTbl_SelectionChanged once initialisation has finished, except in the compare
        /// view. Cleared whenever a scroll input form is opened. ReOpenScrollForm reads it to
        /// decide whether a changed selection needs a new input form.
        /// </summary>
        private bool _selectionchanged	= false;
        /// <summary>
        /// Raised by CellBeginEdit and consumed by the first CellValueChanged that follows. That
        /// handler then stores the cell's committed value in _userEditData, and CellEndEdit copies
        /// that value to every selected cell.
        /// </summary>
        private bool _isUserEdit		= false;
        /// <summary>
        /// True while paste, area fill, offset, restore, interpolation or a multi-cell end-edit is
        /// writing several cells. CellValueChanged tests it and skips the per-cell neighbour clamp,
        /// because the caller already clamped the whole block against the cells just outside it.
        /// Every writer resets it in a finally block.
        /// </summary>
        private bool _isMultiCellEdit	= false;

        /// <summary>
        /// Gate between setup and editing. While it is false, track bar value changes redraw but do
        /// not write into _arActiveData or mark the data modified. Table switching clears it
        /// temporarily so that reloading values does not count as a user edit.
        /// </summary>
        private bool _bInitFinished	= false;
        /// <summary>
        /// Index into the m_ComTp2_2 arrays of the Info, User and Base data. It must be set through
        /// Order_ID before Load, because Load reads it first.
        /// </summary>
        private int _orderId;

        //--------------------------------------------------
        // コントロールメンバ
        //--------------------------------------------------
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// All 30 slots are created once by CreateControls, and only the first _nDataNum are ever
        /// made visible. A null first slot is the test Load and Shown use for "controls not built
        /// yet".
        /// </summary>
        CustomControl.TrackBarCustom[] trackBar = new CustomControl.TrackBarCustom[MAX_DATA_NUM];
        /// <summary>
        /// Set when Shown arrives before the track bars exist. Load then replays Shown at its end
        /// and clears the flag.
        /// </summary>
        bool m_bShownEarly;
        /// <summary>
        /// A form-coloured picture box docked over the inner panel. InitTableDetails brings it to
        /// the front while it resizes and refills the grid, and hides it once done.
        /// </summary>
        PictureBox picForeground = new PictureBox();
        Label lblMax = new System.Windows.Forms.Label();
        Label lblMin = new System.Windows.Forms.Label();
        Label lblZero = new System.Windows.Forms.Label();
        Label lblX = new System.Windows.Forms.Label();
        private System.Windows.Forms.Panel pnlOuter;
        private System.Windows.Forms.Panel pnlInner;

        //下段
        private System.Windows.Forms.RadioButton rdTbl4;
        private System.Windows.Forms.RadioButton rdTbl5;
        private System.Windows.Forms.RadioButton rdTbl6;
        private System.Windows.Forms.RadioButton rdTbl3;
        private System.Windows.Forms.RadioButton rdTbl2;
        private System.Windows.Forms.RadioButton rdTbl1;
        // 中段
        private System.Windows.Forms.Label lblClrWarn;
        private System.Windows.Forms.Label lblClrVald;
        private System.Windows.Forms.Label lblClrBase2;
        private System.Windows.Forms.Label lblClrBase1;
        private System.Windows.Forms.Label lblBaseData;
        private System.Windows.Forms.Label lblWarnData;
        private System.Windows.Forms.Label lblValdData;
        //追加表示
        private System.Windows.Forms.Label lblClrLegend;
        private System.Windows.Forms.Label lblLegendDesc;
        private System.Windows.Forms.Label lblClrBaseLine;
        private System.Windows.Forms.Label lblBaseLineDesc;

        // データテーブル
        private CustomControl.DataGridTblCustom dataTbl;
        private System.Windows.Forms.Panel pnlTblArea = new Panel();
        private System.Windows.Forms.ContextMenuStrip menuPopup_AreaSet;
        private System.Windows.Forms.ToolStripMenuItem menuItem_AreaSet;
        private System.Windows.Forms.ToolStripMenuItem copy2;
        private System.Windows.Forms.ToolStripMenuItem paste2;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InterpolationX;
        private System.Windows.Forms.ContextMenuStrip menuPopup_HeaderInput;
        private System.Windows.Forms.ToolStripMenuItem menuItem_SclInput;
        private System.Windows.Forms.ToolStripMenuItem copy1;
        private System.Windows.Forms.ToolStripMenuItem paste1;
        private System.Windows.Forms.ContextMenuStrip menuPopup_SingleSet;
        private System.Windows.Forms.ToolStripMenuItem copy3;
        private System.Windows.Forms.ToolStripMenuItem paste3;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InitialValueMultiple;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InitialValueHeader;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InitialValueSingle;
        private System.Windows.Forms.ToolStripMenuItem menuItem_OffsetSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        //--------------------------------------------------
        // ビジネスロジックメンバ
        //--------------------------------------------------
        private Form_EditMain _editMain = new Form_EditMain();

        // ユーザがセルを編集しようとしている時の値を持つメンバ。
        private object _userEditData = new object();

        // 編集するデータ
        private FST_Data _editData = new FST_Data();
        /// <summary>
        /// Replacing the data takes effect on the next Load or Init. A null value is replaced by an
        /// empty FST_Data in Load.
        /// </summary>
        public FST_Data Edit_Data
        {
            get { return _editData; }
            set { _editData = value; }
        }

        /// <summary>
        /// Write-only; read back only through _orderId.
        /// </summary>
        public int Order_ID
        {
            set { _orderId = value; }
        }
        
        /// <summary>
        /// 共通テンプレート2_2
        /// </summary>
        private CommonTemplate2_2Info ComTp2_2Info { get; set; } = new CommonTemplate2_2Info();

        /// <summary>
        /// 共通テンプレート2_2
        /// </summary>
        private CommonTemplate2_2Data ComTp2_2Data { get; set; } = new CommonTemplate2_2Data();

        /// <summary>
        /// 共通テンプレート2_2
        /// </summary>
        private CommonTemplate2_2Data ComTp2_2Base { get; set; } = new CommonTemplate2_2Data();

        /// <summary>
        /// テーブルデータ(選択中のタブ)
        /// </summary>
        private ushort[] _arActiveData = new ushort[0];
        /// <summary>
        /// _arActiveData and _arActiveBase refer to one TblN array inside ComTp2_2Data and
        /// ComTp2_2Base, as chosen by SetTableData, so writing _arActiveData[i] changes the user
        /// data directly. Both are empty until the first SetTableData.
        /// </summary>
        private ushort[] _arActiveBase = new ushort[0];

		// RadioIdxをOrderIDのPairで持つ
		// a.OrderID = RadioOrderPair[RadioIdx]
		// a.DataIdx = RadioIdx - OrderPair[OrderID]番目のRadioIdx
		private Dictionary<int,int> RadioOrderPair { get; set; } = new Dictionary<int, int>() { { 0, -1 }, { 1, -1 }, { 2, -1 }, { 3, -1 }, { 4, -1 }, { 5, -1 } };
        /// <summary>
        /// Extra order ids whose tables are listed after the current template's own tables on the
        /// radio buttons. InitRadioButtonString reads its Count without a null test and removes
        /// entries that would exceed six buttons, so the caller's list is shortened in place.
        /// </summary>
        public List<int> InsertOrderID { private get; set; }
        /// <summary>
        /// Position, from 0 to 7, of the shown table within its own template. It is used as the
        /// line index for multi-line drawing and is set by SetTableData.
        /// </summary>
        private int m_nActiveTable = 0;
        /// <summary>
        /// Radio buttons in index order rdTbl1 to rdTbl6. A button's position in this list is the
        /// radio index used as the key of RadioOrderPair.
        /// </summary>
        private List<RadioButton> _radioButtons = new List<RadioButton>();

        // 比較画面であるか
        public bool bForCompare { get; set; } = false;
        //テーブルの差異確認
        public List<bool> bDiffList { get; set; }
        //ヘッダ部分に差異があるか
        public bool IsHeaderDiff { get; set; } = false;

        /// <summary>
        /// Returns rdTbl1's text only when radio index 1 is mapped. It returns an empty string when
        /// only index 0 is mapped and null when neither is.
        /// </summary>
        public string Tab1Text
        {
            get
            {
                if (RadioOrderPair[1] >= 0)
                {
                    return rdTbl1.Text;
                }
                else if (RadioOrderPair[0] >= 0)
                {
                    return "";
                }
                return null;
            }
        }
        /// <summary>
        /// Returns rdTbl2's text when radio index 1 maps to an order id; otherwise it returns null.
        /// </summary>
        public string Tab2Text
        {
            get
            {
                if (RadioOrderPair[1] >= 0)
                {
                    return rdTbl2.Text;
                }
                return null;
            }
        }
        /// <summary>
        /// Tab3Text to Tab6Text follow one rule: the button's text when its own radio index maps to
        /// an order id, and null when the entry is still -1.
        /// </summary>
        public string Tab3Text
        {
            get
            {
                if (RadioOrderPair[2] >= 0)
                {
                    return rdTbl3.Text;
                }
                return null;
            }
            
        }
        public string Tab4Text
        {
            get
            {
                if (RadioOrderPair[3] >= 0)
                {
                    return rdTbl4.Text;
                }
                return null;
            }
            
        }
        public string Tab5Text
        {
            get
            {
                if (RadioOrderPair[4] >= 0)
                {
                    return rdTbl5.Text;
                }
                return null;
            }
            
        }
        public string Tab6Text
        {
            get
            {
                if (RadioOrderPair[5] >= 0)
                {
                    return rdTbl6.Text;
                }
                return null;
            }
            
        }
        /// <summary>
        /// Hands out the grid and the X label wrapped in a new InputData on every read.
        /// </summary>
        public object DataView { get { return new InputData() { dv=this.dataTbl, LabelX=this.lblX }; } }

        //--------------------------------------------------
        // フォーム処理群
        //--------------------------------------------------
        public Form14_CommonTbl()
        {
            // Both compare-view flags start false, so a caller must set them after construction
            // and before Load for them to take effect.
            bForCompare = false;
            IsHeaderDiff = false;
            InitializeComponent();
            // The list can only be filled after InitializeComponent, because the radio button
            // fields are null until then.
            _radioButtons = new List<RadioButton>()
            {
                rdTbl1 ,
                rdTbl2 ,
                rdTbl3 ,
                rdTbl4 ,
                rdTbl5 ,
                rdTbl6
            };
        }
        /// <summary>
        /// Load handler, also run again by Init. It binds data, builds or resets the controls,
        /// fills the labels and shows the first table. Grid sizing waits for Shown.
        /// </summary>
        private void Form14_CommonTbl_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Keeps the rest of Load working on an empty data object instead of throwing on a
                // null Edit_Data.
                if (_editData == null)
                {
                    _editData = new FST_Data();
                }

                // An out-of-range _orderId throws here. The catch below then leaves the form in
                // its previous state, and Shown is still replayed if it was deferred.
                ComTp2_2Info = _editData.m_Info.m_ComTp2_2[_orderId];
                ComTp2_2Data = _editData.m_User.m_ComTp2_2[_orderId];
                ComTp2_2Base = _editData.m_Base.m_ComTp2_2[_orderId];
                // The outer panel acts as a coloured frame. It takes the foreground colour of the
                // first radio button, and rdTbl_CheckedChanged later changes it to the colour of
                // the selected button.
                pnlOuter.BackColor = rdTbl1.ForeColor;
                
                InitField();				// 主にメンバ変数の初期化設定
                // The first Load creates the 30 bars and wires their events. A later Load, through
                // Init, only re-applies size, limits and line count, so handlers are not attached
                // twice.
                if (trackBar[0] == null)
                {
                    CreateControls();		// 動的コントロールの生成・初期化
                }
                else
                {
                    InitTrackBar();			// 生成済みのトラックバーを再設定
                }

                InitRadioButtonString();	// ラジオボタン上に表示する文字列を設定する
                Init_Control_String();		// コントロールに表示する文字列を設定する
                // Runs before _bInitFinished is set, so SetTableData only picks the arrays here.
                // The bars receive their values later in InitTableDetails.
                SetTableData(0);			// テーブルにデータを表示
                InitialLayout();            // 起動時のレイアウト設定

                // 比較データ表示
                if (bForCompare)
                {
                    // The compare view disables all 30 bars, including the hidden ones, and
                    // relabels the changed-data legend in yellow.
                    dataTbl.PrepareViewForCompare(bForCompare);
                    for (int i = 0; i < trackBar.Length; i++)
                    {
                        trackBar[i].Enabled = false;
                    }
                    lblClrVald.BackColor	= System.Drawing.Color.Yellow;
                    lblValdData.Text		= Language.GetString(StringID.STR_FORM_2_VALID_DATA_COMPARE);

                    if(bDiffList != null)
                    {
                        // Buttons whose list entry is false are painted yellow. The loop runs over
                        // the list's Count, so the list is expected to hold no more entries than
                        // there are radio buttons.
                        for(int i=0; i<bDiffList.Count; i++)
                        {
                            if(false == bDiffList[i])
                            {
                                _radioButtons[i].BackColor = System.Drawing.Color.Yellow;
                            }
                        }
                    }
                }

                // When this page sits inside an edit-main control, that control replaces the
                // default _editMain, so modified flags and scroll forms reach the real editor.
                Control _ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
                if (_ctrl != null)
                {
                    _editMain = _ctrl as Form_EditMain;
                }
            }
            catch (Exception) { }
            // Runs outside the try, so a Shown that came too early is replayed even when the Load
            // body failed part way.
            if (m_bShownEarly) { m_bShownEarly = false; Form14_CommonTbl_Shown(sender, e); }
        }

        /// <summary>
        /// Shown handler, also called by Init and by Load's replay. It finishes the grid layout and
        /// then opens the page for editing.
        /// </summary>
        private void Form14_CommonTbl_Shown(object sender, System.EventArgs e)
        {
            // Mono raises Shown at Show() even while Load waits for the tab page to be created
            // (.NET raises it after Load), so Load runs it then.
            if (trackBar[0] == null) { m_bShownEarly = true; return; }
            try
            {
                // The true argument makes UpdateTableData set up multi-lines, zero lines,
                // individual limits, warnings and base lines. Table switches repeat this only when
                // the template changes.
                InitTableDetails(true);

                trackBar[0].Focus();
                // Starts with the first column highlighted and the first value cell active,
                // matching what trackBar_GotFocus does for a click.
                SetSelection(0, 0);
                dataTbl.SetActiveCell(0, 1);

                // From here on, track bar changes are written back into _arActiveData and the data
                // is marked modified.
                _bInitFinished = true;

                // Called by hand, because the VisibleChanged that fired while _bInitFinished was
                // still false returned without updating the tab control.
                this.Form14_CommonTbl_VisibleChanged(null, null);
            }
            catch (Exception) { }	
        }

        /// <summary>
        /// 詳細な表示設定(コントロールサイズ、シンボル表記など)
        /// 
        /// 表示開始時、および表示データタグ変更時に呼び出します。
        /// </summary>
        /// <returns></returns>
        private bool InitTableDetails(bool bFirstCall)
        {
            // Moving focus to the parent before the rebuild keeps an active cell edit from
            // carrying into the grid while its columns are reset.
            if (this.Parent != null)
            {
                this.Parent.Select();
            }
            // Covers the panel while row heights, column widths and values change, and is hidden
            // again at the end of this method.
            picForeground.BringToFront();
            dataTbl.ColumnHeadersVisible		= false;
            // Row 0 holds the X breakpoints shown as editable column headers. Row 1 holds the
            // table values, one column per track bar.
            dataTbl.RowCount					= 2;
            dataTbl.ColumnCount					= _nDataNum;


            // グリッドの行および列の設定。
            int nW		= trackBar[0].Width;
            // Splits the grid height over two rows, minus one pixel each; a 50-pixel grid gives
            // rows of 24.
            int nH		= dataTbl.Height / dataTbl.RowCount - 1;
            dataTbl.SetRowHeight(0, nH);
            dataTbl.SetRowHeight(1, nH);
            for (int i = 0; i < dataTbl.ColumnCount; i++)
            {
                dataTbl.SetColWidth(i, nW);
            }
            // The extra column with index -1 takes the remaining width, computed with at least 10
            // columns as the bars are. For example, width 800, bar width 60 and 12 columns give
            // 800 - 720 - 3 = 77.
            int nColCount =dataTbl.ColumnCount;
            if (nColCount < 10)
            {
                nColCount = 10;
            }
            dataTbl.SetColWidth(-1, dataTbl.Width - (nColCount * nW) - 3);

            // 背景色を設定。
            dataTbl.DefaultCellStyle.BackColor	= this.lblClrBase2.BackColor;

            // シンボル表記
            dataTbl.SetRowHeader(0, ComTp2_2Info.m_X.GetLsbStr() + " " + ComTp2_2Info.m_X.m_strUnit);
            // Each row header shows the converter's LSB string followed by its unit.
            dataTbl.SetRowHeader(1, ComTp2_2Info.m_Tbl.GetLsbStr() + " " + ComTp2_2Info.m_Tbl.m_strUnit);
            // The first and last columns show the fixed X lower and upper limits and are
            // read-only. UpdateGridData fills only the columns in between.
            dataTbl.SetColHeader(0, ComTp2_2Info.m_X.Hex2PhyStr(ComTp2_2Info.m_X.m_nLowerLimit));
            dataTbl.SetColHeaderReadOnly(0, true);

            dataTbl.SetCellBackColor(0, 0, System.Drawing.SystemColors.Control);
            dataTbl.SetColHeader(this._nDataNum - 1, ComTp2_2Info.m_X.Hex2PhyStr(ComTp2_2Info.m_X.m_nUpperLimit));
            dataTbl.SetColHeaderReadOnly(this._nDataNum - 1, true);
            dataTbl.SetCellBackColor(this._nDataNum - 1, 0, System.Drawing.SystemColors.Control);

            string strTmp = ComTp2_2Info.m_X.GetLsbStr();
            // Decimal input is allowed on an axis only when its LSB string contains the culture's
            // decimal point character.
            dataTbl.DecimalPointEnable_X= strTmp.Contains( CommonFunc.GetDecimalPointChar() );
            
            strTmp = ComTp2_2Info.m_Tbl.GetLsbStr();
            dataTbl.DecimalPointEnable_Tbl = strTmp.Contains( CommonFunc.GetDecimalPointChar() );

            UpdateGridData();
            UpdateTableData(bFirstCall);

            // When the table has a zero line, the zero label is placed to the left of the first
            // bar's zero centre and vertically centred on it. A centre at (120,200) with a 24×12
            // label gives (91,194).
            if (ComTp2_2Info.m_Tbl.m_nAdjointLine != 0)
            {
                Point pLoc = trackBar[0].ZeroCenter;
                pLoc.X -= (this.lblZero.Width + 5);
                pLoc.Y -= (this.lblZero.Height / 2);
                this.lblZero.Location = pLoc;
                this.lblZero.BringToFront();
            }
            else
            {
                this.lblZero.Visible = false;
            }

            // The cover goes away only after values and lines have been applied.
            picForeground.Hide();
            return true;
        }




        /// <summary>
        /// メンバ変数＆各配置の設定
        /// </summary>
        /// <returns></returns>
        private bool InitField()
        {
            // Two more columns than X grid points, for the fixed lower and upper X limits. For
            // example, 10 grid points give 12 columns. Values above 30 are capped, since only 30
            // bars exist.
            this._nDataNum	= ComTp2_2Info.m_X.m_nNum + 2;
            if (_nDataNum > MAX_DATA_NUM)
            {
                _nDataNum = MAX_DATA_NUM;
            }

            // Track bar range in the converter's integer form, which InitTrackBar and
            // CreateControls copy to every bar.
            _nMax			= ComTp2_2Info.m_Tbl.GetUpLimitInt();
            _nMin			= ComTp2_2Info.m_Tbl.GetLoLimitInt();

            return true;
        }


        /// <summary>
        /// テーブルデータ切り替え
        /// </summary>
        /// <returns></returns>
        private bool SwitchTblDataByRadioButton(int radioIdx)
        {
			// Rebinds all three template references to the order id mapped to the radio index. An
			// unmapped index of -1 throws, and the caller's catch then runs Init.
			ComTp2_2Info = _editData.m_Info.m_ComTp2_2[RadioOrderPair[radioIdx]];
			ComTp2_2Data = _editData.m_User.m_ComTp2_2[RadioOrderPair[radioIdx]];
			ComTp2_2Base = _editData.m_Base.m_ComTp2_2[RadioOrderPair[radioIdx]];
            return true;
        }


        /// <summary>
        /// トラックバーの値変更
        /// </summary>
        /// <returns></returns>
        private void trackBar_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Finds which of the 30 bars raised the event. Null slots never match, because
                // Equals against null is false.
                for (int i=0; i<Form14_CommonTbl.MAX_DATA_NUM; i++)
                {
                    if (sender.Equals(trackBar[i]))
                    {
                        UpdateControlData(i);
                        break;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// トラックバーのフォーカス取得時の処理
        /// </summary>
        /// <returns></returns>
        private void trackBar_GotFocus(object sender, System.EventArgs e)
        {
            try
            {

                // Same linear search as the ValueChanged handler; focus from any other control is
                // ignored.
                int index = -1;
                for (int i = 0; i < Form14_CommonTbl.MAX_DATA_NUM; i++)
                {
                    if (sender.Equals(trackBar[i]))
                    {
                        index = i;
                        break;
                    }
                }

                if (index == -1)
                {
                    return;
                }


                int idx = index;
                // A bar that is already part of the highlighted block is left alone, so clicking
                // inside a multi-column selection does not shrink it to one column.
                if (trackBar[index].IsSelected == true)
                {
                    return;
                }
                // Makes the grid's value cell follow the focused bar, then highlights only that
                // bar.
                dataTbl.SetSelection(idx, 1, idx, 1);
                dataTbl.SetActiveCell(idx, 1);
                SetSelection(idx, idx);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// テーブル データ変更
        /// </summary>
        /// <returns></returns>
        private void dataTbl_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // The grid's event column index is offset by one from the indices used by
            // IsHeaderCell, GetCellValue and SetCellValue. Every handler here subtracts one first.
            int ic = e.ColumnIndex - 1;
            int ir = e.RowIndex;
            int nIdx = 0;

            // セルの編集開始時の値をメンバに登録
            if (_isUserEdit == true)
            {
                // The first value change after CellBeginEdit stores the committed cell value.
                // CellEndEdit later copies that stored value to the rest of the selection.
                _userEditData = this.dataTbl.CurrentCell.Value;
                _isUserEdit = false;
            }

            // Grid Header Cells
            if (dataTbl.IsHeaderCell(ic, ir) && _bInitFinished == true)
            {
                // Header column ic shows breakpoint ic - 1. For 12 columns, ic 1 to 10 map to
                // breakpoints 0 to 9, and the fixed end columns fall outside the range and are
                // ignored.
                nIdx = ic - 1;
                if (nIdx < 0 || nIdx >= this._nDataNum - 2)
                {
                    return;
                }

                try
                {
                    double d_src	= Convert.ToDouble(dataTbl.GetCellValue(ic, ir));
                    UInt16 iUpper	= 0;
                    UInt16 iLower	= 0;

                    // A breakpoint must stay strictly between its neighbours. The bounds are the
                    // next breakpoint minus one step and the previous plus one, with the X limits
                    // used at the ends. For example, neighbours of 100 and 200 allow 101 to 199.
                    if (nIdx == ComTp2_2Info.m_X.m_nNum - 1)
                    {
                        iUpper = ComTp2_2Info.m_X.m_nUpperLimit;
                        iUpper--;
                    }
                    else
                    {
                        iUpper = ComTp2_2Data.m_arXGridData[nIdx + 1];
                        iUpper--;
                    }
                    if (nIdx == 0)
                    {
                        iLower = ComTp2_2Info.m_X.m_nLowerLimit;
                        iLower++;
                    }
                    else
                    {
                        iLower = ComTp2_2Data.m_arXGridData[nIdx - 1];
                        iLower++;
                    }

                    // 持ちうる値の範囲を設定します。
                    double dUpperLimit = ComTp2_2Info.m_X.Hex2Phy(iLower);
                    double dLowerLimit = ComTp2_2Info.m_X.Hex2Phy(iUpper);

                    // 下限-上限が逆転していればあきらめる。
                    if (dUpperLimit > dLowerLimit)
                    {
                        // Puts back the text of the stored breakpoint, so the rejected entry
                        // disappears.
                        string strMsg   = ComTp2_2Info.m_X.Hex2PhyStr(ComTp2_2Data.m_arXGridData[nIdx]);
                        dataTbl.SetCellValue(ic, ir, strMsg);
                        return;
                    }

                    // 入力されたデータを限界値で制限する
                    d_src           = CommonFunc.GetLimit(dUpperLimit, dLowerLimit, d_src);
                    // The clamped physical value is converted back to the raw form. Only a real
                    // change updates the array, re-evaluates the warning band of the matching
                    // value column (nIdx + 1) and marks the data modified.
                    ushort iuTmp    = ComTp2_2Info.m_X.Phy2Hex(d_src);
                    if (ComTp2_2Data.m_arXGridData[nIdx] != iuTmp)
                    {
                        // 値に変化があったのでセットする。
                        this.ComTp2_2Data.m_arXGridData[nIdx] = iuTmp;
                        UpdateTableBackColor(nIdx + 1);
                        UpdataSliderWarningData(nIdx + 1, false);
                        SettingDataChanged();
                    }
                }
                catch (Exception) { }	// 変換できない場合は通常処理に任せる

                // Rewrites every header cell from the stored breakpoints. This also replaces text
                // that failed conversion in the catch above.
                UpdateGridData();
            }
            // Grid Table Cells
            else if (dataTbl.IsTableCell(ic, ir) && _bInitFinished == true)
            {
                nIdx		= ic;
                try
                {
                    string strVal = dataTbl.GetCellValue(ic, ir);
                    
                    //テーブルデータが補間型かつ、複数セルを編集した場合、
                    //固定値と補間値が逆転しているかを確かめ必要な場合は値を更正する
                    if (ComTp2_2Info.m_Tbl.tableDataOrder == 01 && _isMultiCellEdit == false)
                    {
                        AdjuestEditDataByTableDataOrder(ref strVal, ic, ic);
                    }

                    double d_src= Convert.ToDouble(strVal);

                    // Clamps to the table limits and round-trips through the raw form, so the cell
                    // shows the quantised value that will actually be stored.
                    d_src       = CommonFunc.GetLimit(ComTp2_2Info.m_Tbl.GetLoLimitPhy(), ComTp2_2Info.m_Tbl.GetUpLimitPhy(), d_src);
                    ushort ius  = ComTp2_2Info.m_Tbl.Phy2Hex(d_src);

                    dataTbl.SetCellValue(ic, ir, ComTp2_2Info.m_Tbl.Hex2PhyStr(ius));

                    int iChg        = ComTp2_2Info.m_Tbl.Hex2Int(ius);
                    // Setting the bar raises ValueChanged. UpdateControlData then stores the
                    // value, redraws lines and recolours the cell, so this handler does not write
                    // the data array itself.
                    if (this.trackBar[nIdx].Value != iChg)
                    {
                        this.trackBar[nIdx].Value = iChg;
                    }
                }
                catch (Exception)
                {
                    // Text that cannot be converted is replaced by the bar's current value. A
                    // negative value is cast to its 16-bit raw pattern (for example, -5 becomes
                    // 65531) before formatting.
                    int iChg = this.trackBar[nIdx].Value;
                    dataTbl.SetCellValue(ic, ir, ComTp2_2Info.m_Tbl.Hex2PhyStr((ushort)iChg));
                }
            }
        }


        /// <summary>
        /// 右クリックメニューを開く際のハンドリング。
        /// </summary>
        /// <returns></returns>
        private void dataTbl_CellMouseDown(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Only right clicks open a context menu; left clicks are left to the grid.
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }

                int ic		= e.ColumnIndex - 1;
                int ir		= e.RowIndex;

                dataTbl.Focus();

                if (dataTbl.IsHeaderCell(ic, ir))
                {
                    // When the X axis is fixed, no header menu is offered, matching the read-only
                    // headers set by UpdateGridData.
                    if (IsXDataFixed())
                    {
                        return;
                    }

                    // ターゲット頭は使わないので、一番左はNG
                    if (ic <= 0 || ic == dataTbl.ColumnCount - 1)
                    {
                        return;
                    }

                    // 行・列は単一セルでなければ指示できない
                    dataTbl.SetActiveCell(ic - 1, ir);
                    dataTbl.SetActiveCell(ic, ir);
                    Point wk	= Control.MousePosition;

                    // The menu opens first and its input items are disabled right afterwards in
                    // the compare view.
                    this.menuPopup_HeaderInput.Show(wk);

                    // 比較画面では入力やペーストはできない
                    if (bForCompare)
                    {
                        menuItem_SclInput.Enabled = false;
                        paste1.Enabled = false;
                        menuItem_InitialValueHeader.Enabled = false;
                    }
                }
                else
                {
                    // A single-cell selection moves to the right-clicked cell. A block selection
                    // is kept, so the menu acts on the whole block.
                    if (dataTbl.SelBlockCol == dataTbl.SelBlockCol2 &&
                       dataTbl.SelBlockRow == dataTbl.SelBlockRow2)
                    {
                        dataTbl.SetActiveCell(ic, ir);
                    }

                    Point wk	= Control.MousePosition;
                    // A one-column selection gets the copy, paste and restore menu. Several
                    // columns also get area fill, offset and interpolation.
                    if (dataTbl.SelBlockCol == dataTbl.SelBlockCol2)
                    {
                        this.menuPopup_SingleSet.Show(wk);
                    }
                    else
                    {
                        this.menuPopup_AreaSet.Show(wk);
                    }

                    // 比較画面では入力やペーストはできない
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
            catch (Exception) { }
        }


        /// <summary>
        /// 選択エリアの変更ハンドリング
        /// </summary>
        /// <returns></returns>
        private void dataTbl_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Records that the selection moved, so ReOpenScrollForm can open a new input form
                // for it.
                if (_bInitFinished == true && !bForCompare)
                {
                    _selectionchanged	= true;
                }

                // Ignores intermediate events while a drag selection is still in progress.
                if (dataTbl.IsSelecting == true)
                {
                    return;
                }

                // A selection ending in the header row does not highlight bars.
                if (dataTbl.SelBlockRow2 == 0)
                {
                    return;
                }
                

                // Highlights the bars for the selected columns; SetSelection ignores out-of-range
                // indices.
                SetSelection(dataTbl.SelBlockCol, dataTbl.SelBlockCol2);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// 選択エリア設定
        /// </summary>
        /// <returns></returns>
        private void menuPopup_AreaSet_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the fill form for the selected columns. The open form now matches the
                // selection, so the changed flag is cleared.
                ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Value);
                _selectionchanged = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// オフセット編集
        /// </summary>
        /// <returns></returns>
        private void menuPopup_OffsetSet_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same as area fill, but the form is opened in offset mode.
                ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Offset);
                this._selectionchanged = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// スクロール設定フォームの表示設定
        /// </summary>
        /// <returns></returns>
        private bool ShowInputArea(Form_ScrollInputArea.DataSettingTypes type = Form_ScrollInputArea.DataSettingTypes.None)
        {
            // Creates a new range input form and records it in _editMain's scroll-form state,
            // which ReOpenScrollForm and the mouse handlers consult.
            ConversionTblDataEx conv		= ComTp2_2Info.m_Tbl;
            Form_ScrollInputArea form		= new Form_ScrollInputArea();
            this._editMain.ScrollForm.ScrollInputAreaForm = form;
            Rectangle destLocation			= CommonFunc.GetCurTabControlRectangle(this);
            Rectangle wk					= dataTbl.GetCellDisplayRectangle(dataTbl.SelBlockCol, 1);
            wk								= dataTbl.RectangleToScreen(wk);
            // The form's right edge meets the left edge of the first selected value cell, and its
            // bottom sits 10 pixels below the tab control area. A cell at screen x 400 with a
            // 300-wide form gives x 100.
            Point showLocLimit				= new Point(
                (wk.X - form.Width),
                ((destLocation.Bottom - form.Height) + 10));

            form.StartPosition				= FormStartPosition.Manual;
            form.Location					= showLocLimit;
            form.ShowInTaskbar				= false;
            form.DataSettingType            = type;

            form.Max_Value					= _nMax;
            form.Min_Value					= _nMin;
            // Integer midpoint of the bar range, rounded toward zero: -15 and 15 give 0, and -15
            // and 16 also give 0.
            form.Current_Value				= (_nMax + _nMin) / 2;

            // Hands the form the table converter's methods, so it can show and parse values in the
            // table's own units.
            form.CB_StringConvertEx			= new Hex2PhyStrEx(conv.Hex2PhyStr);
            form.CB_HexConvertEx			= new Phy2HexEx(conv.Phy2HexEx);
            form.CB_PhyConvertEx			= new Hex2PhyEX(conv.Hex2PhyStrEX);
            // Shows the selected span as 1-based X names over three lines; columns 2 to 4 give
            // "X3", "|", "X5".
            form.Setting_Area				= "X" + (dataTbl.SelBlockCol + 1).ToString()
                                                + "\r\n|\r\n"
                                                + "X" + (dataTbl.SelBlockCol2 + 1).ToString();

            // Owned by this form so that it stays above it; it is shown modeless.
            form.Owner						= this;
            form.Show();
            return true;
        }


        /// <summary>
        /// テーブルトラックバーのエリア設定。
        /// </summary>
        /// <returns></returns>
        private bool AreaSet(int type, int value)
        {
            try
            {
                // Type 1 fills the selected columns with one raw value, type 2 adds an offset to
                // each, and type 0 does nothing. WndProc passes these from the message's WParam
                // and LParam.
                switch (type)
                {
                    case 1:
                        // 固定値
						// 手動置換え
						if (ComTp2_2Info.m_Tbl.tableDataOrder == 01)
						{
							// For table order 1, the fill value is first clamped between the
							// values just left and right of the selected block.
							_isMultiCellEdit = true;

							string editVal = ComTp2_2Info.m_Tbl.Hex2PhyStr((ushort)value);
							AdjuestEditDataByTableDataOrder(ref editVal, dataTbl.SelBlockCol, dataTbl.SelBlockCol2);
							double fPhyVal = Convert.ToDouble(editVal);
							// Data type 0 keeps the raw value unsigned. Any other type reads it as
							// Int16, so a raw 65531 becomes -5 to match a signed bar range.
							if (ComTp2_2Info.m_Tbl.m_nDataType == 0)
							{
								value = ComTp2_2Info.m_Tbl.Phy2Hex(fPhyVal);
							}
							else
							{
								value = (Int16)ComTp2_2Info.m_Tbl.Phy2Hex(fPhyVal);
							}
						}
                        // Each assignment raises ValueChanged, which stores the value and redraws
                        // that column. Unchanged bars are skipped.
                        for (int i = dataTbl.SelBlockCol; i <= dataTbl.SelBlockCol2; i++)
                        {
                            if (this.trackBar[i].Value != value)
                            {
                                this.trackBar[i].Value = value;
                            }
                        }
                        break;
                    case 2:
                        // オフセット
                        for (int i = dataTbl.SelBlockCol; i <= dataTbl.SelBlockCol2; i++)
                        {
                            // The offset is applied in physical units. If the incoming value
                            // converts to 2.0 and the bar shows 10.0, the new target is 12.0
                            // before clamping and conversion back.
                            double nSrcValue= ComTp2_2Info.m_Tbl.Hex2Phy((ushort)trackBar[i].Value);

                            double nValue = CommonFunc.Hex2PhyStrEX(
                                value,
                                32767,
                                -32768,
                                CommonFunc.DataType.Int16,
                                0,
                                ComTp2_2Info.m_Tbl.m_fLsb
                                );

                            double dataVal = nSrcValue + nValue;

                            //テーブルデータ切り替え方法が補間型の場合、オフセットからマイナス値を求められて、
                            //データ型が符号なしの場合に値が反転するため、補正させる
                            if(ComTp2_2Info.m_Tbl.tableDataOrder == 01)
                            {
                                _isMultiCellEdit = true;
                                string strVal = dataVal.ToString();
                                AdjuestEditDataByTableDataOrder(ref strVal, dataTbl.SelBlockCol, dataTbl.SelBlockCol2);
                                dataVal = Convert.ToDouble(strVal);
                            }


                            int val = ComTp2_2Info.m_Tbl.Phy2Hex(dataVal);
                            if (ComTp2_2Info.m_Tbl.m_nDataType != 0)
                            {
                                // Signed tables read the raw result as a 16-bit signed number
                                // before it reaches the bar.
                                val = (short)val;
                            }
                            trackBar[i].Value = val;
                        }
                        break;
                    case 0:
                        break;
                }
            }
            catch
            {

            }
            finally
            {
                // An exception on any column ends the loop and is swallowed; columns already set
                // keep their new values. The flag is reset in every case.
                _isMultiCellEdit = false;
            }
            return true;
        }

        /// <summary>
        /// X軸の表示値を1行だけ修正する
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool XGridSet(int value)
        {
            // The selected header column c edits breakpoint c - 1.
            int	idx		= dataTbl.SelBlockCol - 1;

            // The incoming value is compared in the converter's integer form and stored by a plain
            // 16-bit cast. A real change also re-evaluates the warning band of value column idx +
            // 1 and marks the data modified.
            if (ComTp2_2Info.m_X.Hex2Int(ComTp2_2Data.m_arXGridData[idx]) != value)
            {
                this.ComTp2_2Data.m_arXGridData[idx] = (UInt16)value;
                UpdateTableBackColor(idx + 1);
                UpdataSliderWarningData(idx + 1, false);
                SettingDataChanged();
            }

            // Refreshes all header texts and colours, whether or not the value changed.
            UpdateGridData();

            return true;
        }

        /// <summary>
        /// X軸の補完(Table)
        /// </summary>
        /// <returns></returns>
        private bool X_Interpolation_Tbl()
        {
            // Reads the breakpoint values from row 0 and lets the grid control interpolate row 1
            // over them.
            double[] org_value = dataTbl.GetRowValue(0);
            dataTbl.Interpolation(1, org_value);
            return true;
        }

        private void menuItem_AreaSet_InterpolationX_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Interpolation writes many cells, so the per-cell neighbour clamp in
                // CellValueChanged is suppressed.
                _isMultiCellEdit = true;
                X_Interpolation_Tbl();
            }
            catch (Exception) { }
            finally
            {
                _isMultiCellEdit = false;
            }
        }
        private void menuItem_Copy_Click(object sender, System.EventArgs e)
        {
            try
            {
                // 単にコピー実行。
                CustomControl.DataGridTblCustom localDataGridTblCustom = dataTbl;
                // Copy passes 0 as the table order, because order only matters when values are
                // written.
                CopyPaste.SwitchKey(Keys.C, localDataGridTblCustom, this.bForCompare, 0);
            }
            catch (Exception) { }
        }
        private void menuItem_Paste_Click(object sender, System.EventArgs e)
        {
            try
            {
                CustomControl.DataGridTblCustom localDataGridTblCustom = dataTbl;
                // Paste writes several cells, so it suppresses per-cell clamping and passes the
                // table order to CopyPaste.
                _isMultiCellEdit = true;
                CopyPaste.SwitchKey(Keys.V, localDataGridTblCustom, this.bForCompare, ComTp2_2Info.m_Tbl.tableDataOrder);
            }
            catch (Exception) { }
            finally
            {
                _isMultiCellEdit = false;
            }
        }


        /// <summary>
        /// X軸スクロール設定
        /// </summary>
        /// <returns></returns>
        private void menuPopup_SclInput_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the single breakpoint form and clears the selection-changed flag, because
                // the open form now matches the selection.
                ShowInputSingle();
                this._selectionchanged	= false;
            }
            catch (Exception) { }
        }


        /// <summary>
        /// ユーザー指定値を初期値に戻す
        /// </summary>
        /// <returns></returns>
        private void menuItem_InitialValue_Click(object sender, System.EventArgs e)
        {
            // Restores the selection from the Base data: one breakpoint when the selection starts
            // in the header, otherwise every selected value column.
            int ir		= dataTbl.SelBlockRow;
            int ic		= dataTbl.SelBlockCol;
            int idx		= 0;

            try
            {
                // ヘッダーの場合
                if (dataTbl.IsHeaderCell(ic, ir))
                {
                    // Header column c restores breakpoint c - 1 and redraws the headers.
                    idx				= ic - 1;
                    this.ComTp2_2Data.m_arXGridData[idx]	= this.ComTp2_2Base.m_arXGridData[idx];
                    UpdateGridData();
                    return;
                }

                for (int cnt = dataTbl.SelBlockCol; cnt <= dataTbl.SelBlockCol2; cnt++)
                {
                    idx		= cnt;
                    // The base value goes through the bar, so ValueChanged stores it and recolours
                    // the cell as with any edit.
                    int val = _arActiveBase[idx];
                    // For table order 1, the restored value is clamped between the values just
                    // outside the block, as area fill does.
                    if (ComTp2_2Info.m_Tbl.tableDataOrder == 01)
                    {
                        _isMultiCellEdit = true;
                        //テーブルデータ切り替え方法が補間型の場合、オフセットからマイナス値を求められて、
                        //データ型が符号なしの場合に値が反転するため、補正させる
                        double phyVal = ComTp2_2Info.m_Tbl.Hex2Phy(_arActiveBase[idx]);
                        string strVal = phyVal.ToString();
                        AdjuestEditDataByTableDataOrder(ref strVal, dataTbl.SelBlockCol, dataTbl.SelBlockCol2);
                        double dataVal = Convert.ToDouble(strVal);
                        val = ComTp2_2Info.m_Tbl.Phy2Hex(dataVal);
                    }
                    // Signed tables read the raw base value as Int16; for example 0xFFFE becomes
                    // -2.
                    if (ComTp2_2Info.m_Tbl.m_nDataType != 0)
                    {
                        val = (short)val;
                    }
                    trackBar[idx].Value = val;
                }

            }
            catch { }
            finally
            {
                _isMultiCellEdit = false;
            }
        }

        /// <summary>
        /// スクロール設定フォームの表示
        /// </summary>
        /// <returns></returns>
        private bool ShowInputSingle()
        {
            // The selected header column c edits breakpoint c - 1, as in XGridSet.
            int ic				= dataTbl.SelBlockCol;
            int ir				= dataTbl.SelBlockRow;
            int idx				= ic - 1;

            // The rectangle is computed but the form is placed over the grid further below.
            Rectangle destLocation = this.GetEditMainRectangle();

            Form_LimitInput form= new Form_LimitInput();
            this._editMain.ScrollForm.LimitInputForm = form;

            int iUpperLimit = 0;
            int iLowerLimit = 0;
            // Same strict-neighbour rule as a typed header edit, but in integer form. Neighbours
            // of 20 and 40 give limits 21 to 39. At the ends, the X limits minus or plus one are
            // used.
            if (idx == ComTp2_2Info.m_X.m_nNum - 1)
            {
                iUpperLimit = ComTp2_2Info.m_X.GetUpLimitInt();
                iUpperLimit--;
            }
            else
            {
                iUpperLimit = ComTp2_2Info.m_X.Hex2Int(ComTp2_2Data.m_arXGridData[idx + 1]);
                iUpperLimit--;
            }
            if (idx == 0)
            {
                iLowerLimit = ComTp2_2Info.m_X.GetLoLimitInt();
                iLowerLimit++;
            }
            else
            {
                iLowerLimit = ComTp2_2Info.m_X.Hex2Int(ComTp2_2Data.m_arXGridData[idx - 1]);
                iLowerLimit++;
            }

            // Centres the form horizontally over the middle value column: 12 columns give column
            // (12 + 1) / 2 = 6.
            Rectangle wk		= dataTbl.GetCellDisplayRectangle((dataTbl.ColumnCount + 1) / 2, 1);
            wk					= dataTbl.RectangleToScreen(wk);
            Point showLocLimit	= new Point(wk.X - (form.Width / 2), wk.Y);

            int iValue = ComTp2_2Info.m_X.Hex2Int(ComTp2_2Data.m_arXGridData[idx]);

            form.StartPosition				= FormStartPosition.Manual;
            form.Location					= showLocLimit;
            form.ShowInTaskbar				= false;

            form.CallBack_StringConverEx	= new Hex2PhyStrEx(ComTp2_2Info.m_X.Hex2PhyStr);
            // The slider can cover the whole X range, while Upper_Limit and Lower_Limit carry the
            // narrower bounds between the neighbours.
            form.Max_Value					= ComTp2_2Info.m_X.GetUpLimitInt();
            form.Min_Value					= ComTp2_2Info.m_X.GetLoLimitInt();
            form.Current_Value				= iValue;

            form.Upper_Limit				= iUpperLimit;
            form.Lower_Limit				= iLowerLimit;
            // Shows the 1-based X name of the column; header column 3 (breakpoint 2) shows "X4",
            // the same naming as ShowInputArea.
            form.Grid_Label					= "X" + (idx + 2).ToString();
            form.Tag						= "X";

            form.Owner						= this;
            form.Show();
            return true;
        }


        /// <summary>
        /// タブ切り替え
        /// </summary>
        /// <returns></returns>
        private void rdTbl_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Acts only on the button that became checked, and ignores changes made during
                // setup or switching.
                if ((sender as RadioButton).Checked == false || _bInitFinished == false)
                {
                    return;
                }

                int i   = 0;
                // Finds the radio index by control name. If no button matches, i equals Count, the
                // lookup below throws, and the catch rebuilds the form with Init.
                for (i = 0; i < this._radioButtons.Count; i++)
                {
                    if (_radioButtons[i].Name == (sender as RadioButton).Name)
                    {
                        break;
                    }
                }

                // Orderが同じ場合
                bool bIsEq = ComTp2_2Info.Equals(_editData.m_Info.m_ComTp2_2[RadioOrderPair[i]]);

                // Cleared so that loading the new table's values into the bars is not stored back
                // or counted as an edit.
                _bInitFinished = false;

                if (bIsEq)
                {
                    // SetTableData sees the cleared flag and does not refresh, so UpdateTableData
                    // is called here without first-call setup.
                    SetTableData(i);	// Pageに表示するデータを切り替え
                    UpdateTableData(false);
                }
                else
                {
                    // Order matters: the references must point at the new template before
                    // InitField reads its limits, and _nDataNum must be set before the bars and
                    // grid are rebuilt.
                    SwitchTblDataByRadioButton(i);	// トラックバーおよびコンバートの切り替え
                    InitField();			// テンプレートの初期化設定
                    SetTableData(i);	// Pageに表示するデータを切り替え
                    InitialLayout();		// ユーザー情報応じた画面レイアウト設定
                    InitTrackBar();			// トラックバーの初期化設定
                    InitTableDetails(true);	// グリッド関係の初期化設定
                }

                // Frames the table in the colour of the selected button, which also matches that
                // table's line colour.
                pnlOuter.BackColor	= _radioButtons[i].ForeColor;
            }
            catch (Exception)
            {
                // On any failure the whole page is rebuilt from the current data.
                this.Init();
            }
            finally
            {
                // Reopens editing after both a successful switch and a failed one.
                _bInitFinished		= true;
            }
        }

        /// <summary>
        /// トラックバーの初期化設定
        /// </summary>
        /// <returns></returns>
        private bool InitTrackBar()
        {
            // Re-applies geometry and limits to bars that already exist, without attaching events
            // again. All 30 are hidden, and UpdateTableData shows the first _nDataNum.
            int i			= 0;
            int idx			= 0;
            int nDataNum	= _nDataNum;
            if (nDataNum < 10)
            {
                nDataNum = 10;
            }
            // The width is shared by at least 10 columns. An inner panel 966 wide with 12 columns
            // gives (966 - 150) / 12 = 68 per bar, and the first bar starts at 110 + 34 = 144.
            int nTWidth     = (this.pnlInner.Width - 150) / nDataNum;
            int nTHeight    = this.pnlInner.Height - 136;
            int nTop		= 105;

            int nLeft		= 110 + nTWidth/2;
            Point pLocation	= new Point(nLeft, nTop);
            // The increment clause sets idx = i after i++, so idx always equals i inside the body,
            // and each bar sits one bar width right of the previous one.
            for (i = 0; i < Form14_CommonTbl.MAX_DATA_NUM; i++,
                idx = i,
                pLocation.X	+= nTWidth)
            {
                trackBar[idx].BeginInit();

                trackBar[idx].AutoSize						= false;
                trackBar[idx].LargeChange					= 0;
                trackBar[idx].Orientation					= System.Windows.Forms.Orientation.Vertical;
                trackBar[idx].TabStop						= false;
                trackBar[idx].TickStyle						= System.Windows.Forms.TickStyle.None;
                trackBar[idx].Visible						= false;
                trackBar[idx].Location						= pLocation;
                trackBar[idx].Maximum						= this._nMax;
                trackBar[idx].Minimum						= this._nMin;
                trackBar[idx].IsDrawThumb					= true;
                trackBar[idx].Size							= new System.Drawing.Size(nTWidth, nTHeight);
                trackBar[idx].InitTrackBar();

                // Reserves one drawing line per table of the current template.
                trackBar[idx].EnableMultiLine(ComTp2_2Info.m_Tbl.m_nNum);
                trackBar[idx].EndInit();
            }

            return true;
        }

        /// <summary>
        /// Builds the 30 bars with their event handlers, then the table panel, grid, limit labels
        /// and cover. It runs once, on the first Load.
        /// </summary>
        private bool CreateControls()
        {
            int i			= 0;
            int idx			= 0;

            int nDataNum	= _nDataNum;
            if (nDataNum < 10)
            {
                nDataNum = 10;
            }
            ConversionTblDataEx wkConv = this.ComTp2_2Info.m_Tbl;
            int nTWidth     = (this.pnlInner.Width - 150) / nDataNum;
            int nTHeight    = this.pnlInner.Height - 136;
            int nTop		= 105;

            int nLeft		= 110 + nTWidth/2;
            Point pLocation	= new Point(nLeft, nTop);
            Font font		= new Font("MS UI Gothic", 9);

            this.pnlInner.SuspendLayout();

            for (i=0; i<MAX_DATA_NUM; i++, 
                    idx=i, 
                    pLocation.X += nTWidth)
            {
                this.trackBar[idx] = new CustomControl.TrackBarCustom();
                this.trackBar[idx].BeginInit();

                this.trackBar[idx].AutoSize						= false;
                this.trackBar[idx].BackColor					= System.Drawing.SystemColors.Control;
                this.trackBar[idx].LargeChange					= 0;
                this.trackBar[idx].Name							= "trackBar" + idx.ToString();
                this.trackBar[idx].Orientation					= System.Windows.Forms.Orientation.Vertical;
                // Gives the bars tab indices after 30, although TabStop is off for each one.
                this.trackBar[idx].TabIndex						= MAX_DATA_NUM + idx;
                this.trackBar[idx].TabStop						= false;
                this.trackBar[idx].TickStyle					= System.Windows.Forms.TickStyle.None;
                this.trackBar[idx].Visible						= false;
                this.trackBar[idx].Location						= pLocation;
                this.trackBar[idx].Maximum						= this._nMax;
                this.trackBar[idx].Minimum						= this._nMin;
                this.trackBar[idx].IsDrawThumb					= true;
                this.trackBar[idx].Size							= new System.Drawing.Size(nTWidth, nTHeight);
                this.trackBar[idx].ValueChanged					+= new System.EventHandler(trackBar_ValueChanged);
                this.trackBar[idx].GotFocus						+= new System.EventHandler(trackBar_GotFocus);
                ((System.ComponentModel.ISupportInitialize)(this.trackBar[idx])).EndInit();
                this.pnlInner.Controls.Add(this.trackBar[idx]);
            }
            this.pnlTblArea.BackColor	= System.Drawing.SystemColors.Control;
            // Places the table panel 70 pixels above the bars, starting half a bar plus 70 pixels
            // left of the first bar's left edge. Its width is all columns plus 82, for example 68
            // × 12 + 82 = 898.
            this.pnlTblArea.Location	= new System.Drawing.Point((this.trackBar[0].Left - (nTWidth/2)) - 70, this.trackBar[0].Top - 70);
            this.pnlTblArea.Size		= new System.Drawing.Size(nTWidth * nDataNum + 82, 70);
            this.pnlTblArea.BorderStyle	= BorderStyle.FixedSingle;
            this.pnlInner.Controls.Add(pnlTblArea);

            this.lblX.Font					= font;
            this.lblX.Location				= new System.Drawing.Point(0, 0);
            this.lblX.Size					= new System.Drawing.Size(pnlTblArea.Width, 20);
            this.lblX.TextAlign				= System.Drawing.ContentAlignment.MiddleCenter;
            this.lblX.Text					= ComTp2_2Info.m_X.m_strLabel;
            this.pnlTblArea.Controls.Add(this.lblX);
            // Moves the designer grid into the table panel, under the 20-pixel X label, and
            // attaches the mouse-down and selection handlers here rather than in the designer.
            this.dataTbl.Location			= new System.Drawing.Point(0, 20);
            this.dataTbl.Size				= new System.Drawing.Size(pnlTblArea.Width, 50);
            this.dataTbl.CellMouseDown		+= new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataTbl_CellMouseDown);
            this.dataTbl.SelectionChanged	+= new System.EventHandler(this.dataTbl_SelectionChanged);
            this.dataTbl.BorderStyle		= BorderStyle.None;
            this.dataTbl.Font				= font;
            this.pnlTblArea.Controls.Add(this.dataTbl);

            // The maximum label sits 50 pixels left of the first bar, near its top, and the
            // minimum label near its bottom.
            pLocation.X						= trackBar[0].Left - 50;
            pLocation.Y						= trackBar[0].Top + 8;
            this.lblMax.AutoSize			= false;
            this.lblMax.Font				= font;
            this.lblMax.Location			= pLocation;
            this.lblMax.Name				= "lblMax";
            this.lblMax.Size				= new System.Drawing.Size(50, 14);
            this.lblMax.TextAlign			= System.Drawing.ContentAlignment.MiddleRight;
            this.lblMax.TabIndex			= 0;
            this.lblMax.Text				= wkConv.Hex2PhyStr(wkConv.m_nUpperLimit);
            this.pnlInner.Controls.Add(this.lblMax);

            pLocation.Y						= this.trackBar[0].Bottom - 20;
            this.lblMin.AutoSize			= false;
            this.lblMin.Font				= font;
            this.lblMin.Location			= pLocation;
            this.lblMin.Name				= "lblMin";
            this.lblMin.Size				= new System.Drawing.Size(50, 14);
            this.lblMin.TextAlign			= System.Drawing.ContentAlignment.MiddleRight;
            this.lblMin.TabIndex			= 0;
            this.lblMin.Text				= wkConv.Hex2PhyStr(wkConv.m_nLowerLimit);
            this.pnlInner.Controls.Add(this.lblMin);

            this.lblZero.AutoSize			= true;
            this.lblZero.Font				= font;
            this.lblZero.Name				= "lblZero";
            this.lblZero.Size				= new System.Drawing.Size(24, 12);
            this.lblZero.TabIndex			= 0;
            // The zero label is placed later by InitTableDetails, and only when the table has a
            // zero line.
            this.lblZero.Text				= wkConv.Hex2PhyStr(wkConv.m_nAdjointData);
            this.pnlInner.Controls.Add(this.lblZero);

            ((System.ComponentModel.ISupportInitialize)(this.picForeground)).BeginInit();
            // The cover takes the form's background colour, so the panel appears blank while it is
            // in front.
            this.picForeground.BackColor	= this.BackColor;

            this.picForeground.Dock			= System.Windows.Forms.DockStyle.Fill;
            this.picForeground.Location		= new System.Drawing.Point(0, 0);
            this.picForeground.Name			= "Foreground";
            this.picForeground.Size			= this.ClientSize;
            this.picForeground.SizeMode		= System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picForeground.TabStop		= false;

            ((System.ComponentModel.ISupportInitialize)(this.picForeground)).EndInit();
            this.pnlInner.Controls.Add(this.picForeground);

            this.pnlInner.ResumeLayout(false);
            return true;
        }

        /// <summary>
        /// 表示する文字列の設定を行います。
        /// </summary>
        /// <returns></returns>
        private bool InitRadioButtonString()
        {
            // RadioIdxをOrderIDのPairで持つ
            // OrderID = RadioOrderPair[RadioIdx]
            // Idx = RadioIdx - OrderPair[OrderID]番目のRadioIdx
            int nCommonNumber = ComTp2_2Info.m_Tbl.m_nNum;
            // The first m_nNum radio indices belong to the current template, each mapped to
            // _orderId.
            int nRadioIdx = 0;
            for (nRadioIdx = 0; nRadioIdx < nCommonNumber; nRadioIdx++)
            {
                // Ordeは飛び飛びはありえない
                RadioOrderPair[nRadioIdx] = _orderId;
            }
            // Inserted templates are appended in list order while the total stays at six or fewer.
            // With 2 own tables and inserts of 3 and 2 tables, indices 2 to 4 take the first
            // insert, and the second (5 + 2 = 7) is removed from InsertOrderID with every entry
            // after it.
            if (InsertOrderID.Count > 0)
            {
                for (int i = 0; i < InsertOrderID.Count; i++)
                {
                    // Ordeは飛び飛びはありえない
                    int nNum = _editData.m_Info.m_ComTp2_2[InsertOrderID[i]].m_Tbl.m_nNum;
                    if (nCommonNumber + nNum > 6)
                    {
                        InsertOrderID.RemoveRange(i, (InsertOrderID.Count - i));
                        break;
                    }
                    nCommonNumber += nNum;
                    for (; nRadioIdx < nCommonNumber; nRadioIdx++)
                    {
                        RadioOrderPair[nRadioIdx] = InsertOrderID[i];
                    }
                }
            }

            // 下段にラジオボタンを表示
            string strNone    = "----";

            // With a single table there is nothing to switch, so all buttons are hidden.
            if (nCommonNumber < 2)
            {
                // 表示するデータチャネルが全てac_tbl1_nameに入っているので非表示。
                foreach (var item in _radioButtons)
                {
                    item.Visible = false;
                }
            }
            else
            {
                // 数え向けよう
                int nCnt = -1;
                int nOrderIdx = -1;
                // nCnt tracks the order id of the current run of buttons, and nOrderIdx the
                // position within that run. A mapping A, A, B, B, B, -1 labels the buttons A's
                // Tbl1, Tbl2, B's Tbl1, Tbl2, Tbl3, and hides the last.
                for (int i = 0; i < _radioButtons.Count; i++)
                {
                    if (nCnt != RadioOrderPair[i])
                    {
                        nCnt = RadioOrderPair[i];
                        nOrderIdx = 0;
                    }
                    else
                    {
                        nOrderIdx++;
                    }
                    if (nCnt < 0)
                    {
                        _radioButtons[i].Visible = false;
                        continue;
                    }
                    // Stays "----" when the position in the run is beyond the eight named tables.
                    _radioButtons[i].Text = strNone;

                    switch (nOrderIdx)
                    {
                        case 0:
                            // Language.JudgeStr chooses between the J and E names, with "----"
                            // passed as the third argument.
                            _radioButtons[i].Text = Language.JudgeStr(_editData.m_Info.m_ComTp2_2[nCnt].m_strTbl1Name_J, _editData.m_Info.m_ComTp2_2[nCnt].m_strTbl1Name_E, strNone);
                            continue;
                        case 1:
                            _radioButtons[i].Text = Language.JudgeStr(_editData.m_Info.m_ComTp2_2[nCnt].m_strTbl2Name_J, _editData.m_Info.m_ComTp2_2[nCnt].m_strTbl2Name_E, strNone);
                            continue;
                        case 2:
                            _radioButtons[i].Text = Language.JudgeStr(_editData.m_Info.m_ComTp2_2[nCnt].m_strTbl3Name_J, _editData.m_Info.m_ComTp2_2[nCnt].m_strTbl3Name_E, strNone);
                            continue;
                        case 3:
                            _radioButtons[i].Text = Language.JudgeStr(_editData.m_Info.m_ComTp2_2[nCnt].m_strTbl4Name_J, _editData.m_Info.m_ComTp2_2[nCnt].m_strTbl4Name_E, strNone);
                            continue;
                        case 4:
                            _radioButtons[i].Text = Language.JudgeStr(_editData.m_Info.m_ComTp2_2[nCnt].m_strTbl5Name_J, _editData.m_Info.m_ComTp2_2[nCnt].m_strTbl5Name_E, strNone);
                            continue;
                        case 5:
                            _radioButtons[i].Text = Language.JudgeStr(_editData.m_Info.m_ComTp2_2[nCnt].m_strTbl6Name_J, _editData.m_Info.m_ComTp2_2[nCnt].m_strTbl6Name_E, strNone);
                            continue;
                        case 6:
                            _radioButtons[i].Text = Language.JudgeStr(_editData.m_Info.m_ComTp2_2[nCnt].m_strTbl7Name_J, _editData.m_Info.m_ComTp2_2[nCnt].m_strTbl7Name_E, strNone);
                            continue;
                        case 7:
                            _radioButtons[i].Text = Language.JudgeStr(_editData.m_Info.m_ComTp2_2[nCnt].m_strTbl8Name_J, _editData.m_Info.m_ComTp2_2[nCnt].m_strTbl8Name_E, strNone);
                            continue;
                    }
                }
            }
            return true;
        }
        private bool Init_Control_String()
        {

            // Fills legend, limit, zero and menu texts from the current template and the language
            // table.
            string strNone = "----";
            // ラベル・ボタン関係開始コード
            this.lblBaseData.Text				= Language.GetString(StringID.STR_FORM_2_BASE_DATA);
            this.lblValdData.Text				= Language.GetString(StringID.STR_FORM_2_VALID_DATA);
            this.lblWarnData.Text				= Language.GetString(StringID.STR_FORM_2_WARN_DATA);
            this.lblLegendDesc.Text				= Language.JudgeStr(ComTp2_2Info.m_strLegendDesc_J, ComTp2_2Info.m_strLegendDesc_E, strNone);
            this.lblBaseLineDesc.Text			= Language.JudgeStr(ComTp2_2Info.m_strBaseLineDesc_J, ComTp2_2Info.m_strBaseLineDesc_E, strNone);

            this.lblX.Text						= this.ComTp2_2Info.m_X.m_strLabel;
            // The limit and zero labels show the table converter's upper limit, lower limit and
            // zero value in physical units.
            this.lblMax.Text					= this.ComTp2_2Info.m_Tbl.Hex2PhyStr(this.ComTp2_2Info.m_Tbl.m_nUpperLimit);
            this.lblMin.Text					= this.ComTp2_2Info.m_Tbl.Hex2PhyStr(this.ComTp2_2Info.m_Tbl.m_nLowerLimit);
            this.lblZero.Text					= this.ComTp2_2Info.m_Tbl.Hex2PhyStr(this.ComTp2_2Info.m_Tbl.m_nAdjointData);

            this.menuItem_SclInput.Text			= Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            this.menuItem_AreaSet.Text			= Language.GetString(StringID.STR_POPUP_AREA_SETTING);
            this.copy1.Text						= Language.GetString(StringID.STR_POPUP_COPY);
            this.paste1.Text					= Language.GetString(StringID.STR_POPUP_PASTE);
            this.copy2.Text						= Language.GetString(StringID.STR_POPUP_COPY);
            this.paste2.Text					= Language.GetString(StringID.STR_POPUP_PASTE);
            this.copy3.Text						= Language.GetString(StringID.STR_POPUP_COPY);	
            this.paste3.Text					= Language.GetString(StringID.STR_POPUP_PASTE);
            this.menuItem_InterpolationX.Text	= Language.GetString(StringID.STR_POPUP_LINTER);
            this.menuItem_OffsetSet.Text		= Language.GetString(StringID.STR_POPUP_OFFSET_SETTING);
            menuItem_InitialValueMultiple.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            menuItem_InitialValueSingle.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            menuItem_InitialValueHeader.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);

            return true;
        }


        /// <summary>
        /// ユーザー情報に応じたレイアウトの修正を行います。
        /// 起動時にのみ行えば良い処理。
        /// </summary>
        /// <returns></returns>
        private bool InitialLayout()
        {
            //X軸(reset不可)
            if (IsXDataFixed())
            {
                // The first base colour swatch, the colour of editable headers, is hidden when the
                // X axis is fixed.
                lblClrBase1.Visible			= false;
            }
            else
            {
                lblClrBase1.Visible			= true;
            }

            //警告域
            if (!IsWarningEnable())
            {
                // The warning legend appears only when warnings are enabled for the table.
                lblClrWarn.Visible			= false;
                lblWarnData.Visible			= false;
            }
            else
            {
                lblClrWarn.Visible			= true;
                lblWarnData.Visible			= true;
            }

            //BaseLine
            if (IsBaseLineEnable())
            {
                lblClrLegend.Visible		= true;
                lblLegendDesc.Visible		= true;
                // The baseline swatch appears only when both the baseline and the table graph are
                // enabled.
                if (ComTp2_2Info.m_Tbl.isTblGraphVisable == 1)
                {
                    lblClrBaseLine.Visible	= true;
                    lblBaseLineDesc.Visible = true;
                }
                else
                {
                    lblClrBaseLine.Visible  = false;
                    lblBaseLineDesc.Visible = false;
                }
            }

            //Table
            if (this.ComTp2_2Info.m_Tbl.isTblGraphVisable == 1)
            {
                // The limit and zero labels follow the graph visibility flag, the same flag that
                // decides whether UpdateTableData shows the bars.
                lblMax.Visible				= true;
                lblMin.Visible				= true;
                lblZero.Visible				= true;
            }
            else
            {
                lblMax.Visible				= false;
                lblMin.Visible				= false;
                lblZero.Visible				= false;
            }




            // Places the legend row 10 pixels below the bars. The swatches sit 2 pixels higher,
            // and the thin baseline swatch 3 pixels lower than the text.
            int iTop	= trackBar[0].Bottom + 10;
            lblBaseData.Location				= new Point(lblBaseData.Location.X, iTop);
            lblValdData.Location				= new Point(lblValdData.Location.X, iTop);
            lblWarnData.Location				= new Point(lblWarnData.Location.X, iTop);
            lblLegendDesc.Location				= new Point(lblLegendDesc.Location.X, iTop);
            lblBaseLineDesc.Location			= new Point(lblBaseLineDesc.Location.X, iTop);
            int iColorTop						= iTop - 2;
            lblClrBase1.Location				= new Point(lblClrBase1.Location.X, iColorTop);
            lblClrBase2.Location				= new Point(lblClrBase2.Location.X, iColorTop);
            lblClrVald.Location					= new Point(lblClrVald.Location.X, iColorTop);
            lblClrWarn.Location					= new Point(lblClrWarn.Location.X, iColorTop);
            lblClrLegend.Location				= new Point(lblClrLegend.Location.X, iColorTop);
            lblClrBaseLine.Location				= new Point(lblClrBaseLine.Location.X, iColorTop + 5);

            // ラジオボタンメニュー位置調整
            if (RadioOrderPair[4] >= 0)
            {
                // When a fifth table is mapped, the first four buttons are repacked at 160-pixel
                // steps from x 10 (10, 170, 330, 490), so that they line up with buttons five and
                // six at 650 and 810.
                this.rdTbl1.Location			= new System.Drawing.Point(10, 11);
                this.rdTbl1.Size				= new System.Drawing.Size(160, 20);
                this.rdTbl2.Location			= new System.Drawing.Point(170, 11);
                this.rdTbl2.Size				= new System.Drawing.Size(160, 20);
                this.rdTbl3.Location			= new System.Drawing.Point(330, 11);
                this.rdTbl3.Size				= new System.Drawing.Size(160, 20);
                this.rdTbl4.Location			= new System.Drawing.Point(490, 11);
                this.rdTbl4.Size				= new System.Drawing.Size(160, 20);
            }

            return true;
        }


        /// <summary>
        /// 各種表示部位の連動処理を行い再描画。
        /// 値の変更時に呼び出す関数。
        /// </summary>
        /// <returns></returns>
        private bool UpdateControlData(int nIdx)
        {
            
            // Runs for every change of bar nIdx. It links the bar to its neighbours, rewrites its
            // cell, stores the value once editing is open, and recolours it.
            int idx	= 0;
            // 左側に値の線を書く
            idx		= nIdx - 1;
            if (idx >= 0)
            {
                // The segment to the left is shared: the left neighbour ends at this bar's centre
                // and this bar starts from the neighbour's centre. The neighbour is repainted,
                // because its half of the segment moved.
                trackBar[idx].CurrentLineTo	= trackBar[nIdx].CurrentCenter;
                trackBar[idx].Refresh();
                trackBar[nIdx].CurrentLineFrom= trackBar[idx].CurrentCenter;

                // マルチライン
                if (IsMultiLine())
                {
                    // With multi-line drawing, the active table's own line gets the same link, so
                    // its curve follows the edit.
                    trackBar[idx].SetLineTo(this.m_nActiveTable, trackBar[nIdx].CurrentCenter);
                    trackBar[nIdx].SetLineFrom(this.m_nActiveTable, trackBar[idx].CurrentCenter);
                }
            }

            // 右側に線を書く
            idx		= nIdx + 1;
            // The rightmost visible bar, at _nDataNum - 1, has no right neighbour.
            if (idx < _nDataNum)
            {
                trackBar[idx].CurrentLineFrom= trackBar[nIdx].CurrentCenter;
                trackBar[idx].Refresh();
                trackBar[nIdx].CurrentLineTo	= trackBar[idx].CurrentCenter;

                // マルチライン
                if (IsMultiLine())
                {
                    trackBar[idx].SetLineFrom(this.m_nActiveTable, trackBar[nIdx].CurrentCenter);
                    trackBar[nIdx].SetLineTo(this.m_nActiveTable, trackBar[idx].CurrentCenter);
                }
            }

            // テーブルデータを連動して変更
            ConversionTblDataEx wkConv = ComTp2_2Info.m_Tbl;
            // The cell text follows the bar. A negative bar value is cast to its 16-bit raw
            // pattern before formatting, as CellValueChanged does.
            dataTbl.SetCellValue(nIdx, 1, wkConv.Hex2PhyStr((ushort)trackBar[nIdx].Value));

            // 詞に、テーブル書き込み時にデータセット
            if (this._bInitFinished == true)
            {
                // Compares in integer form and stores by a plain 16-bit cast, so -5 is stored as
                // 65531. Only a real change marks the data modified.
                if (wkConv.Hex2Int(_arActiveData[nIdx]) != trackBar[nIdx].Value)
                {
                    _arActiveData[nIdx] = (ushort)trackBar[nIdx].Value;
                    SettingDataChanged();
                }
            }

            UpdateTableBackColor(nIdx);
            trackBar[nIdx].Refresh();

            return true;
        }







        /// <summary>
        /// 範囲選択中の表示変更
        /// </summary>
        /// <returns></returns>
        private bool SetSelection(int nStCol, int nEdCol)
        {
            // An out-of-range start or end column leaves the highlight unchanged and returns
            // false.
            if (nStCol < 0 || nStCol >= _nDataNum)
            {
                return false;
            }
            if (nEdCol < 0 || nEdCol >= _nDataNum)
            {
                return false;
            }

            int nSt	= nStCol;
            int nEd	= nEdCol;
            // Only bars whose highlight actually changes are repainted.
            for (int i = 0; i < _nDataNum; i++)
            {
                bool bValue;
                if (i >= nSt && i <= nEd)
                {
                    bValue		= true;
                }
                else
                {
                    bValue		= false;
                }

                if (trackBar[i].IsSelected != bValue)
                {
                    trackBar[i].IsSelected	= bValue;
                    trackBar[i].Refresh();
                }
            }
            return true;
        } 
            
        /// <summary>
        /// データの変更を親に通知する。
        /// </summary>
        /// <returns></returns>
        private bool SettingDataChanged()
        {
            // Marks the editor's data as modified. Before Load finds an edit-main parent, this
            // marks the default instance instead.
            _editMain.SetModifiedFlg(true);
            return true;		
        }

        /// <summary>
        /// 編集Windowの情報を返す
        /// </summary>
        /// <returns></returns>
        private Rectangle GetEditMainRectangle()
        {
            // Returns the editor's outer bounds in its parent's coordinates.
            Size wk = _editMain.Size;
            return new Rectangle(_editMain.Location, wk);
        }




        /// <summary>
        /// データ設定
        /// データタブを切り替えて、トラックバー情報、テーブルデータを入れ替える。
        /// </summary>
        /// <returns></returns>
        private bool SetTableData(int radioIdx)
        {
            // 共通規格間のtableインデックス取得
            // 共通規格がA,B,A,A,Bの場合
            // 共通規格BのAとしては[1]が相当
            int nCnt    = -1;
            // Counts the buttons up to and including radioIdx that map to the same order id. This
            // gives the table's position within its template: for A, B, A, A, B, index 4 is B's
            // second table, so Tbl2.
            for (int i = 0; i <= radioIdx; i++)
            {
                if (RadioOrderPair[i].Equals(RadioOrderPair[radioIdx]))
                {
                    nCnt++;
                }
            }

            //　ラジオボタンidx == DataTable数になるように作っているようなのでそれを前提としよう
            switch (nCnt)
            {
                // Positions 0 to 7 pick Tbl1 to Tbl8 of both the user and the base data. Any other
                // count leaves the arrays and the active table unchanged.
                case 0:
					this.m_nActiveTable = 0;
					this._arActiveData = ComTp2_2Data.m_arTbl1Data;
					this._arActiveBase = ComTp2_2Base.m_arTbl1Data;
					break;
                case 1:
					this.m_nActiveTable = 1;
					this._arActiveData = ComTp2_2Data.m_arTbl2Data;
					this._arActiveBase = ComTp2_2Base.m_arTbl2Data;
					break;
				case 2:
					this.m_nActiveTable = 2;
					this._arActiveData = ComTp2_2Data.m_arTbl3Data;
					this._arActiveBase = ComTp2_2Base.m_arTbl3Data;
					break;
				case 3:
					this.m_nActiveTable = 3;
					this._arActiveData = ComTp2_2Data.m_arTbl4Data;
					this._arActiveBase = ComTp2_2Base.m_arTbl4Data;
					break;
				case 4:
					this.m_nActiveTable = 4;
					this._arActiveData = ComTp2_2Data.m_arTbl5Data;
					this._arActiveBase = ComTp2_2Base.m_arTbl5Data;
					break;
				case 5:
					this.m_nActiveTable = 5;
					this._arActiveData = ComTp2_2Data.m_arTbl6Data;
					this._arActiveBase = ComTp2_2Base.m_arTbl6Data;
					break;
				case 6:
					this.m_nActiveTable = 6;
					this._arActiveData = ComTp2_2Data.m_arTbl7Data;
					this._arActiveBase = ComTp2_2Base.m_arTbl7Data;
					break;
				case 7:
					this.m_nActiveTable = 7;
					this._arActiveData = ComTp2_2Data.m_arTbl8Data;
					this._arActiveBase = ComTp2_2Base.m_arTbl8Data;
					break;
                default:
					break;
            }

            // Form.showに入る前はglagを変えない
            // レイアウトの再設定
            if (this._bInitFinished == true)
            {
                // After setup the bars are reloaded at once, with the flag cleared so the reload
                // is not stored back. During Load the flag is still false, and the bars are filled
                // later by InitTableDetails.
                this._bInitFinished		= false;
                this.UpdateTableData(false);		// テーブルデータの更新
                this._bInitFinished		= true;
            }

            return true;
        }
        /// <summary>
        /// データ設定
        /// グリッドのヘッダ部分を変更する。
        /// </summary>
        /// <returns></returns>
        private bool UpdateGridData()
        {
            // Called from a cell-value handler, which can fire before the grid exists.
            if (this.dataTbl == null)
            {
                return false;
            }

            // Header column i - 1 shows breakpoint i - 2. For 12 columns, headers 1 to 10 show
            // breakpoints 0 to 9, and the end columns keep their fixed limits.
            for (int i = 2; i < _nDataNum; i++)
            {
                UInt16 nowValue			= ComTp2_2Data.m_arXGridData[i - 2];	
                UInt16 oldValue			= ComTp2_2Base.m_arXGridData[i - 2];	

                dataTbl.SetColHeader(i - 1, ComTp2_2Info.m_X.Hex2PhyStr(nowValue));
                // A fixed axis makes every breakpoint grey and read-only. Otherwise a changed
                // breakpoint gets the changed colour, while an unchanged one, or any in the
                // compare view, gets the base colour.
                if (IsXDataFixed())
                {
                    dataTbl.SetCellBackColor(i - 1, 0, System.Drawing.SystemColors.Control);
                    dataTbl.SetColHeaderReadOnly(i - 1, true);
                }
                else
                {
                    if (nowValue == oldValue || this.bForCompare)
                    {
                        dataTbl.SetCellBackColor(i - 1, 0, this.lblClrBase1.BackColor);
                    }
                    else
                    {
                        dataTbl.SetCellBackColor(i - 1, 0, this.lblClrVald.BackColor);
                    }
                    dataTbl.SetColHeaderReadOnly(i - 1, false);
                }
            }

            return true;
        }
        /// <summary>
        /// データ設定
        /// テーブルデータを設定する。
        /// </summary>
        /// <returns></returns>
        private bool UpdateTableData(bool bFirstCall)
        {
            // テーブルデータを設定
            for (int i = 0; i < _nDataNum; i++)
            {
                // Bars are only ever made visible here, and only when the template enables the
                // graph.
                if (this.ComTp2_2Info.m_Tbl.isTblGraphVisable == 1)
                {
                    trackBar[i].Visible			= true;
                }

                // マルチラインの場合
                if (IsMultiLine())
                {
                    // The active table's line is drawn as the current line. The other tables'
                    // lines are set up only on the first call.
                    trackBar[i].SetActiveLine(this.m_nActiveTable);
                    if (bFirstCall == true)
                    {
                        InitMultiLine(i);
                    }
                }

                // 0/1 adjustment(センター値)
                if (bFirstCall == true && this.ComTp2_2Info.m_Tbl.m_nAdjointLine != 0)
                {
                    // The zero value is set on every bar, and adjacent zero centres are linked so
                    // a continuous zero line is drawn.
                    trackBar[i].ZeroData = ComTp2_2Info.m_Tbl.Hex2Int(ComTp2_2Info.m_Tbl.m_nAdjointData);

                    if (i > 0)
                    {
                        trackBar[i-1].ZeroLineTo = trackBar[i].ZeroCenter;
                        trackBar[i].ZeroLineFrom = trackBar[i-1].ZeroCenter;
                    }
                }

                // Slider background settings
                trackBar[i].IsShowBackGround = true;

                // Individual limit value adjustment
                if (bFirstCall == true && IsIndividualLimit())
                {
                    // Individual limits are used only when lower ≤ upper, and both are clamped
                    // into the bar range before use.
                    int iUpper, iLower;
                    iUpper = this.ComTp2_2Info.m_Tbl.Hex2Int(this.ComTp2_2Info.m_Tbl.m_arUpperLimit[i]);
                    iLower = this.ComTp2_2Info.m_Tbl.Hex2Int(this.ComTp2_2Info.m_Tbl.m_arLowerLimit[i]);
                    if (iLower <= iUpper)
                    {
                        trackBar[i].UpLimit = CommonFunc.GetLimit(this._nMin, this._nMax, iUpper);
                        trackBar[i].LoLimit = CommonFunc.GetLimit(this._nMin, this._nMax, iLower);
                        trackBar[i].IsIndividualLimit = true;
                    }
                }

                // Warning setting
                if (bFirstCall == true && IsWarningEnable())
                {
                    UpdataSliderWarningData(i, true);
                }

                // Trackbar
                int nValue			= this.ComTp2_2Info.m_Tbl.Hex2Int(this._arActiveData[i]);
                trackBar[i].Value	= CommonFunc.GetLimit(this._nMin, this._nMax, nValue);

                // Base line
                if (bFirstCall == true &&  IsBaseLineEnable())
                {
                    // Baseline values and links are set on the first call only, like the zero
                    // line.
                    trackBar[i].BaseData	= ComTp2_2Info.m_Tbl.Hex2Int(ComTp2_2Info.m_Tbl.m_BaseLineData[i]);

                    if (i > 0)
                    {
                        trackBar[i-1].BaseDataLineTo	= trackBar[i].BaseDataCenter;
                        trackBar[i]	.BaseDataLineFrom	= trackBar[i-1].BaseDataCenter;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 警告値を参照しグリッドのデータに書かれた色を変更する。
        /// </summary>
        /// <returns></returns>
        private bool UpdateTableBackColor(int nIdx)
        {
            // Colour precedence: out of the warning band, then below the baseline, then changed or
            // unchanged. The bar's own colour becomes the warning colour when out of band and
            // green otherwise.
            int nUpWng	= 0;
            int nLoWng	= 0;

            GetWarningData(nIdx, ref nLoWng, ref nUpWng);
            int nBaseLine	= ComTp2_2Info.m_Tbl.Hex2Int(ComTp2_2Info.m_Tbl.m_BaseLineData[nIdx]);
            int nValue		= trackBar[nIdx].Value;

            Color destColor	= Color.Green;
            bool bIsWarning	= false;
            if (IsWarningEnable() == true)
            {
                // With warnings from -10 to 10, a value of 12 paints the warning colour. In the
                // compare view without a header difference, a changed cell shows the changed
                // colour instead.
                if (nValue < nLoWng || nValue > nUpWng)
                {
                    if (_arActiveData[nIdx] != _arActiveBase[nIdx] &&
                        bForCompare == true &&
                        this.IsHeaderDiff == false)
                    {
                        dataTbl.SetCellBackColor(nIdx, 1, lblClrVald.BackColor);
                    }
                    else
                    {
                        dataTbl.SetCellBackColor(nIdx, 1, lblClrWarn.BackColor);
                    }

                    destColor	= lblClrWarn.BackColor;
                    bIsWarning	= true;
                }
            }
            if (bIsWarning == false)
            {
                // The below-baseline colour is checked only when the value is not already in
                // warning.
                if (IsBaseLineEnable() == true &&
                    nValue < nBaseLine)
                {
                    if (_arActiveData[nIdx] != _arActiveBase[nIdx] &&
                        bForCompare == true &&
                        this.IsHeaderDiff == false)
                    {
                        dataTbl.SetCellBackColor(nIdx, 1, lblClrVald.BackColor);
                    }
                    else
                    {
                        dataTbl.SetCellBackColor(nIdx, 1, lblClrLegend.BackColor);
                    }
                }
                else if (_arActiveData[nIdx] == _arActiveBase[nIdx] ||
                         bForCompare == true && this.IsHeaderDiff == true)
                {
                    dataTbl.SetCellBackColor(nIdx, 1, lblClrBase2.BackColor);
                }
                else
                {
                    dataTbl.SetCellBackColor(nIdx, 1, this.lblClrVald.BackColor);
                }
            }

            // The bar is repainted only when its colour actually changes.
            if (trackBar[nIdx].CurrentDataColor != destColor)
            {
                trackBar[nIdx].CurrentDataColor = destColor;
                trackBar[nIdx].Refresh();
            }

            return true;
        }



        /// <summary>
        /// Independent Specificationの固定テンプレートか
        /// Byte1_bit0(1)
        /// </summary>
        /// <returns></returns>
		private bool IsXDataFixed()
		{
			// Any positive data-fix value makes the X axis read-only.
			if (ComTp2_2Info.m_X.m_nDataFix > 0)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Table individual limit setting
        /// nLimitMode(Byte2_b2)
        /// </summary>
        /// <returns></returns>
        private bool IsIndividualLimit()
        {
            // Byte2 b2
            if (this.ComTp2_2Info.m_Tbl.m_nLimitMode > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Table Warnging setting
        /// m_nWarnDisable(Byte2_b4)
        /// </summary>
        /// <returns></returns>
        private bool IsWarningEnable()
        {
            // The flag is inverted: a value of 0 means warnings are shown.
            if (ComTp2_2Info.m_Tbl.m_nWarnDisable == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// BaseLline Visible / Hide 
        /// Byte2_b1
        /// </summary>
        /// <returns></returns>
        private bool IsBaseLineEnable()
        {
            // Byte2_b1
            if (this.ComTp2_2Info.m_Tbl.isBaseLineVisable > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 対象テーブルデータの警告域を算出する。
        /// </summary>
        /// <returns></returns>
        private bool GetWarningData(int nIdx, ref int nLoWng, ref int nUpWng)
        {
            // Each column's X position decides which warning band applies. Column 0 uses the X
            // lower limit, the last column the upper limit, and the others the breakpoint before
            // them. At or above the switch point, set 2 is used. With a switch point of 50, a
            // column at 60 uses set 2.
            int cur_value = 0;

            if (nIdx == 0)
            {
                cur_value = this.ComTp2_2Info.m_X.GetLoLimitInt();
            }
            else if (nIdx == this._nDataNum - 1)
            {
                cur_value = this.ComTp2_2Info.m_X.GetUpLimitInt();
            }
            else
            {
                cur_value = ComTp2_2Info.m_X.Hex2Int(ComTp2_2Data.m_arXGridData[nIdx - 1]);
            }

            if (cur_value >= this.ComTp2_2Info.m_X.GetWarningChg())
            {
                nLoWng		= ComTp2_2Info.m_Tbl.Hex2Int(ComTp2_2Info.m_Tbl.m_nLowerWarning2);
                nUpWng		= ComTp2_2Info.m_Tbl.Hex2Int(ComTp2_2Info.m_Tbl.m_nUpperWarning2);
            }
            else
            {
                nLoWng		= ComTp2_2Info.m_Tbl.Hex2Int(ComTp2_2Info.m_Tbl.m_nLowerWarning1);
                nUpWng		= ComTp2_2Info.m_Tbl.Hex2Int(ComTp2_2Info.m_Tbl.m_nUpperWarning1);
            }

            return true;
        }

        /// <summary>
        /// データ編集/警告域変更時に同じ処理を2つ置く事になってるので共通化
        /// </summary>
        /// <returns></returns>
        private bool UpdataSliderWarningData(int nIdx, bool bForce)
        {
            // Copies the column's warning band into its bar, clamped to the bar range. When bForce
            // is false, a bound is reassigned only when it differs from the bar's current value.
            if (IsWarningEnable() == true)
            {
                int nUpWng	= 0;
                int nLoWng	= 0;
                GetWarningData(nIdx, ref nLoWng, ref nUpWng);

                if (bForce == true ||
                    trackBar[nIdx].LoWarning != nLoWng)
                {
                    trackBar[nIdx].LoWarning	= CommonFunc.GetLimit(this._nMin, this._nMax, nLoWng);
                }
                if (bForce == true ||
                    trackBar[nIdx].UpWarning != nUpWng)
                {
                    trackBar[nIdx].UpWarning	= CommonFunc.GetLimit(this._nMin, _nMax, nUpWng);
                }
            }

            return true;
        }

        /// <summary>
        /// xFC34...xFC45 Common Spec 16 Enable/Disable Multi-line select
        /// </summary>
        /// <returns></returns>
        private bool IsMultiLine()
        {
            // Any positive mode enables drawing every table of the template on each bar.
            if (this.ComTp2_2Info.m_Tbl.m_nMultiLineMode > 0)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// トラックバーのマルチライン初期化処理
        /// </summary>
        /// <returns></returns>
        private bool InitMultiLine(int nIdx)
        {
            // Gives each table's line its button colour, and sets the centres of the non-active
            // lines from the user data, linking each to the previous bar.
            int nMax		= ComTp2_2Info.m_Tbl.m_nNum;
            trackBar[nIdx].EnableMultiLine(nMax);

            for (int i = 0; i < nMax; i++)
            {
                trackBar[nIdx].SetLineColor(i, GetTableColor(i));

                // カレントは上で処理しているので、カレント以外を処理する
                if (i != this.m_nActiveTable)
                {
                    trackBar[nIdx].SetLineCenter(i, GetTableValue(i, nIdx), false);

                    // トラックバー間の線
                    if (nIdx > 0)
                    {
                        trackBar[nIdx - 1].SetLineTo(i, trackBar[nIdx].GetLineCenter(i));
                        trackBar[nIdx].SetLineFrom(i, trackBar[nIdx - 1].GetLineCenter(i));
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// テーブルマルチラインの値を取得する
        /// </summary>
        /// <returns></returns>
        private int GetTableValue(int nTblIdx, int nDataIdx)
        {
            // Indices beyond the visible columns return 0. An unknown table index falls back to
            // Tbl1.
            if (nDataIdx >= this._nDataNum)
            {
                return 0;
            }

			UInt16[] tblTbl;

			switch(nTblIdx)
            {
                case 0:
					tblTbl	= ComTp2_2Data.m_arTbl1Data; break;
				case 1:
					tblTbl	= ComTp2_2Data.m_arTbl2Data; break;
				case 2:
					tblTbl	= ComTp2_2Data.m_arTbl3Data; break;
				case 3:
					tblTbl	= ComTp2_2Data.m_arTbl4Data; break;
				case 4:
					tblTbl	= ComTp2_2Data.m_arTbl5Data; break;
				case 5:
					tblTbl	= ComTp2_2Data.m_arTbl6Data; break;
				case 6:
					tblTbl	= ComTp2_2Data.m_arTbl7Data; break;
				case 7:
					tblTbl	= ComTp2_2Data.m_arTbl8Data; break;
				default: 
					tblTbl	= ComTp2_2Data.m_arTbl1Data; break;
            }

            return (ComTp2_2Info.m_Tbl.Hex2Int(tblTbl[nDataIdx]));
        }

        /// <summary>
        /// データの色を取得する
        /// とりあえずはラジオボタンと同じ色を取得する。
        /// </summary>
        /// <returns></returns>
        private Color GetTableColor(int nTblIdx)
        {
            // Counts the buttons before the first one belonging to the current template, then adds
            // the table's position plus one. For B, B, A, A with template A, table 1 gives index
            // 3, which is rdTbl4's colour.
            int nCnt    = -1;
            // ラジオボタン同様、上から物理的に一つ上のラジオボタンと色が一致するように。
            for (int i = 0; i < this._radioButtons.Count; i++)
            {
                if (!ComTp2_2Info.Equals(_editData.m_Info.m_ComTp2_2[RadioOrderPair[i]]))
                {
                    nCnt++;
                    continue;
                }
                else
                {
                    nCnt += nTblIdx + 1;
                    break;
                }
            }

            return _radioButtons[nCnt].ForeColor;
        }

        private void Form14_CommonTbl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Each time the page becomes visible after setup, it tells the enclosing tab
                // control to update its scroll state and stores this form's handle in that
                // control's Tag.
                if (this.Visible && this._bInitFinished)
                {
                    Control wkParent = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                    if (wkParent == null)
                    {
                        return;
                    }
                    (wkParent as TabCtrol).SetScrollStatus();
                    wkParent.Tag = this.Handle;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// データテーブルからマウスがでたときの
        /// 再度スクロールフォームを開く必要があるかどうかの
        /// フラグ処理
        /// </summary>
        /// <param name="sender">delegate parameter</param>
        /// <param name="e">delegate parameter</param>
        private void dataTbl_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Leaving the grid clears the "over the reopen area" flag and may bring back an
                // input form for a changed selection.
                this._editMain.ScrollForm.IsOverReOpenArea = false;
                this.ReOpenScrollForm();
            }
            catch (Exception) { }
        }
        private void dataTbl_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // The compare view never marks the grid as a reopen area.
                if (bForCompare == true)
                {
                    return;
                }
                this._editMain.ScrollForm.IsOverReOpenArea = true;
            }
            catch (Exception) { }
        }

        private void dataTbl_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A right click replaces the scroll-form record with a fresh one, so the form that
                // was open is no longer tracked. Other buttons may reopen a form.
                if (e.Button == MouseButtons.Right)
                {
                    (this._editMain.ScrollForm) = new Form_EditMain.ScrollForms();
                    return;
                }

                this.ReOpenScrollForm();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// スクロールフォームを必要に応じて開き直す。
        /// </summary>
        /// <returns></returns>
        private bool ReOpenScrollForm()
        {
            // In the compare view nothing is reopened. Otherwise it acts only when a scroll form
            // exists and was not closed normally.
            if (bForCompare == true)
            {
                return false;
            }
            if (this._editMain.ScrollForm.HasScroll == true &&
                this._editMain.ScrollForm.IsClosedNomally == false)
            {
                // 選択範囲が変更された場合、ヘッダー部分の単一選択時は単一入力、
                // それ以外は範囲入力のスクロールフォームを再表示する。

                if (this._selectionchanged == true)
                {
                    // A single selected header cell gets the breakpoint form. A single value cell
                    // gets nothing and keeps the flag set, and a block gets the range form in its
                    // default type.
                    if (dataTbl.SelectedCells.Count == 1)
                    {
                        int nCol = dataTbl.SelectedCells[0].ColumnIndex - 1;
                        int nRow = dataTbl.SelectedCells[0].RowIndex;
                        if (dataTbl.IsHeaderCell(nCol, nRow))
                        {
                            ShowInputSingle();
                            _selectionchanged = false;
                        }
                    }
                    else
                    {
                        ShowInputArea();
                        _selectionchanged = false;
                    }

                }
                else if (this._editMain.ScrollForm.IsOverReOpenArea == true)
                {
                    (this._editMain.ScrollForm) = new Form_EditMain.ScrollForms();
                    return false;
                }
            }

            return true;
        }
        private void dataTbl_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // Marks a typed edit, so the next value change captures the committed value, and
                // drops the scroll-form record.
                _isUserEdit = true;
                _userEditData = this.dataTbl.CurrentCell.Value;

                // スクロールフォームを閉じる。
                (this._editMain.ScrollForm) = new Form_EditMain.ScrollForms();
            }
            catch (Exception) { }
        }

        private void dataTbl_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Any edit that ends without a value change clears the user-edit flag here.
            _isUserEdit = false;
            try
            {
                // 複数セル／行／列選択中の場合の処理を行う。
                string editData = _userEditData.ToString();

                // A single-cell edit is already handled by CellValueChanged; only a multi-cell
                // selection is processed here.
                if (dataTbl.SelectedCells.Count <= 1)
                {
                    return;
                }

                // 補間型の場合、編集値が前後のセルの範囲に収まるように補正する。

                if (ComTp2_2Info.m_Tbl.tableDataOrder == 01)
                {
                    // For table order 1, the typed value is clamped once against the cells outside
                    // the whole selected block.
                    _isMultiCellEdit = true;
                    AdjuestEditDataByTableDataOrder(ref editData, dataTbl.SelBlockCol, dataTbl.SelBlockCol2);
                }

                foreach (DataGridViewCell item in dataTbl.SelectedCells)
                {
                    // Each assignment raises CellValueChanged with the multi-cell flag set, so
                    // each cell goes through the limit clamp and the bar update without the
                    // per-cell neighbour clamp.
                    item.Value = editData;
                }

            }
            catch (Exception) { }
            finally
            {
                _isMultiCellEdit = false;
            }
        }


        /// <summary>
        /// 値の方向を補正を行う。
        /// </summary>
        /// <param name="editData">編集したテーブルデータの物理値(編集する可能性のある)</param>
        /// <param name="fstCellColIdx">編集したセルの左方向のカラムインデックス</param>
        /// <param name="finCellColIdx">編集したセルの右方向のカラムインデックス</param>
        /// <returns>取得できればtrue/方向が逆ならfalse</returns>
        private bool AdjuestEditDataByTableDataOrder(ref string editData, int fstCellColIdx, int finCellColIdx)
        {
            // Clamps a physical value between the values just outside the columns from
            // fstCellColIdx to finCellColIdx, using the table limits at the grid edges. If the
            // left bound is 10.0 and the right bound 20.0, an entry of 25 becomes 20.
            ushort fstCellColHex = 0;
            ushort finCellColHex = 0;
            double editVal = Convert.ToDouble(editData);
            double upCellLimit = 0;
            double downCellLimit = 0;

            finCellColHex = ComTp2_2Info.m_Tbl.m_nUpperLimit;
            fstCellColHex = ComTp2_2Info.m_Tbl.m_nLowerLimit;
            if (fstCellColIdx != 0)
            {
                fstCellColHex = _arActiveData[fstCellColIdx - 1];
            }
            if (finCellColIdx != _nDataNum - 1)
            {
                finCellColHex = _arActiveData[finCellColIdx + 1];
            }

            downCellLimit = ComTp2_2Info.m_Tbl.Hex2Phy(fstCellColHex);
            upCellLimit = ComTp2_2Info.m_Tbl.Hex2Phy(finCellColHex);
            if (downCellLimit < upCellLimit)
            {
                //正常に下から上に値が出ればいいのに、値が変な方向に突き進む可能性があるので補正
                editVal = CommonFunc.GetLimit(downCellLimit, upCellLimit, editVal);
            }
            else if (downCellLimit == upCellLimit)
            {
                //編集の対象したセルと、他のセルの値が同じだった場合
                editVal = downCellLimit;
            }
            else
            {
                // When the left bound is above the right one, the cells of the block are reset
                // from stored data and false is returned; the callers here continue with editData
                // unchanged.
                for (int j = fstCellColIdx; j <= finCellColIdx; j++)
                {
                    string wk = ComTp2_2Info.m_Tbl.Hex2PhyStr(_arActiveData[j]);
                    dataTbl.SetCellValue(j, 1, wk);
                }
                return false;
            }
            editData = editVal.ToString();
            return true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Tabキーでフォーカスを移動
                if (keyData == Keys.Tab)
                {
                    // Tab inside the grid, or during a cell edit, moves focus to the editor's
                    // first control instead of the next grid cell.
                    if (dataTbl.Focused || dataTbl.IsCurrentCellInEditMode)
                    {
                        _editMain.FouceFirstControl();
                        return true;
                    }
                }

                // copy
                if (keyData == (Keys.Control | Keys.C))
                {
                    CustomControl.DataGridTblCustom localDataGridTblCustom = dataTbl;
                    CopyPaste.SwitchKey(Keys.C, localDataGridTblCustom, this.bForCompare, 0);
                    return true;
                }
                // paste
                if (keyData == (Keys.Control | Keys.V))
                {
                    CustomControl.DataGridTblCustom localDataGridTblCustom = dataTbl;
                    _isMultiCellEdit = true;
                    CopyPaste.SwitchKey(Keys.V, localDataGridTblCustom, this.bForCompare, ComTp2_2Info.m_Tbl.tableDataOrder);
                    return true;
                }

                // These two exact key combinations are passed straight to the base class before
                // the arrow-key handling.
                if (keyData == (Keys.Control | Keys.Space | Keys.MButton | Keys.LButton) ||
                    keyData == (Keys.Control | Keys.Space | Keys.MButton | Keys.RButton | Keys.LButton))
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }

                // Only arrow keys continue to the radio-button handling; any other key gets the
                // default processing.
                switch (keyData & Keys.KeyCode)
                {
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Left:
                    case Keys.Right:
                        break;

                    default:
                        return base.ProcessCmdKey(ref msg, keyData);
                }

                // Arrow keys switch tables only while a radio button has focus and the buttons are
                // shown.
                bool bisCheck = false;
                foreach (RadioButton rb in _radioButtons)
                {
                    if (rb.Focused)
                    {
                        bisCheck = true;
                        break;
                    }
                }

                // 上下左右キーでのデータTable切り替え
                if (_radioButtons[0].Visible == true && bisCheck == true)
                {
                    for (int i = 0; i < _radioButtons.Count; i++)
                    {
                        if (_radioButtons[i].Checked == true)
                        {
                            switch (keyData & Keys.KeyCode)
                            {
                                case Keys.Up:
                                case Keys.Left:
                                    // Up or Left on the first button wraps backward to the last
                                    // visible button; the search stops before index 0.
                                    if (i == 0)
                                    {
                                        for (int j = this._radioButtons.Count - 1; j > 0; j--)
                                        {
                                            if (_radioButtons[j].Visible == true)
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
                                    break;
                                case Keys.Down:
                                case Keys.Right:
                                    // Down or Right on the last button, or before a hidden one,
                                    // wraps to the first button.
                                    if (i + 1 == this._radioButtons.Count || _radioButtons[i + 1].Visible == false)
                                    {
                                        _radioButtons[0].Checked = true;
                                        _radioButtons[0].Focus();
                                    }
                                    else
                                    {
                                        _radioButtons[i + 1].Checked = true;
                                        _radioButtons[i + 1].Focus();
                                    }
                                    break;
                            }
                            // The key is consumed once the checked button is found, even if the
                            // selection did not move.
                            return true;
                        }
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                // Runs for every return inside the try, so a paste started here never leaves the
                // flag set.
                _isMultiCellEdit = false;
            }

            return base.ProcessCmdKey(ref msg, keyData);

        }

        protected override void WndProc(ref Message m)
        {
            // Custom messages handle clipboard and scroll-form input directly; all other messages
            // go to the base class.
            CustomControl.DataGridTblCustom localDataGridTblCustom = dataTbl;
            switch (m.Msg)
            {
                case 0x0501: // コピー
                    CopyPaste.SwitchKey(Keys.C, localDataGridTblCustom, this.bForCompare, 0);
                    return;
                case 0x0502: // ペースト
                    try
                    {
                        _isMultiCellEdit = true;
                        CopyPaste.SwitchKey(Keys.V, localDataGridTblCustom, this.bForCompare, ComTp2_2Info.m_Tbl.tableDataOrder);
                    }
                    catch { }
					finally
					{
						_isMultiCellEdit = false;
					}
                    return;
                // WParam selects the AreaSet mode and LParam carries the raw value.
                case 0x0503:
                    AreaSet((int)m.WParam, (int)m.LParam);
                    return;
                // LParam carries the new breakpoint for the selected header column.
                case 0x0504:
                    XGridSet((int)m.LParam);
                    return;
            }
            
            base.WndProc(ref m);
        }

        /// <summary>
        /// ShowInTaskBarはいじりなくないので
        /// あえて公開メソッドとして置く。
        /// </summary>
        public void Init()
        {
            // Runs Load and Shown again in order, which rebinds data and rebuilds the layout.
            this.Form14_CommonTbl_Load(null, null);
            this.Form14_CommonTbl_Shown(null, null);
        }

        public void SetTbData(int num)
        {
            // num is 1-based; values outside 1 to the button count are ignored.
            if (num <= 0 || num > this._radioButtons.Count)
            {
                return;
            }
            this._bInitFinished = false;
            _radioButtons[num - 1].Checked = true;
            this.rdTbl_CheckedChanged(this._radioButtons[num - 1], null);
            _radioButtons[num - 1].Checked = false;
            this._bInitFinished = true;
        }

        /// <summary>
        /// 警告域を検査する
        /// </summary>
        /// <returns>true : 範囲外, false : 範囲内</returns>
        public bool WarningCheck()
        {
			// Checks the current template and then each remaining inserted template in order, and
			// stops at the first out-of-band value.
			List<int> wkID = new List<int>() { _orderId };
			foreach(int id in InsertOrderID)
			{
				wkID.Add(id);
			}
			foreach(var id in wkID)
			{
				CommonTemplate2_2Info wkTpInfo = _editData.m_Info.m_ComTp2_2[id];
				CommonTemplate2_2Data wkTpData = _editData.m_User.m_ComTp2_2[id];

				for (int i = 0; i < wkTpInfo.m_Tbl.m_nNum; i++)
				{
					// Table index i selects TblN = i + 1 of the template's user data.
					switch (i)
					{
						case 0:
							if(WarningCheck(wkTpInfo, wkTpData, wkTpData.m_arTbl1Data)){ return true; }
							break;
						case 1:
							if(WarningCheck(wkTpInfo, wkTpData, wkTpData.m_arTbl2Data)){ return true; }
							break;
						case 2:
							if(WarningCheck(wkTpInfo, wkTpData, wkTpData.m_arTbl3Data)){ return true; }
							break;
						case 3:
							if(WarningCheck(wkTpInfo, wkTpData, wkTpData.m_arTbl4Data)){ return true; }
							break;
						case 4:
							if(WarningCheck(wkTpInfo, wkTpData, wkTpData.m_arTbl5Data)){ return true; }
							break;
						case 5:
							if(WarningCheck(wkTpInfo, wkTpData, wkTpData.m_arTbl6Data)){ return true; }
							break;
						case 6:
							if(WarningCheck(wkTpInfo, wkTpData, wkTpData.m_arTbl7Data)){ return true; }
							break;
						case 7:
							if(WarningCheck(wkTpInfo, wkTpData, wkTpData.m_arTbl8Data)){ return true; }
							break;
						default:
							return false;
					}
				}
			}

            return false;
        }

        public bool WarningCheck(CommonTemplate2_2Info tabInfo,CommonTemplate2_2Data tabDatas, UInt16[] arrTblData)
        {
            // Same band selection as GetWarningData, but computed from the arguments rather than
            // from the shown state. Every column from 0 to m_nNum + 1 is checked, and true is
            // returned at the first value below the lower or above the upper warning bound.
            ConversionTblDataEx tblCov = tabInfo.m_Tbl;
            ConversionGridDataEx gridCov = tabInfo.m_X;
            ushort[] tabXGridData = tabDatas.m_arXGridData;
            int nDataNum = gridCov.m_nNum + 2;
            int nUp = 0;
            int nLo = 0;
            int nXCurData = 0;
            int nValue = 0;
            for (int i = 0; i < nDataNum; i++)
            {
                if (i == 0)
                {
                    nXCurData = gridCov.GetLoLimitInt();
                }
                else if (i == nDataNum - 1)
                {
                    nXCurData = gridCov.GetUpLimitInt();
                }
                else
                {
                    nXCurData = gridCov.Hex2Int(tabXGridData[i - 1]);
                }

                if (nXCurData >= gridCov.GetWarningChg())
                {
                    nLo = tblCov.Hex2Int(tblCov.m_nLowerWarning2);
                    nUp = tblCov.Hex2Int(tblCov.m_nUpperWarning2);
                }
                else
                {
                    nLo = tblCov.Hex2Int(tblCov.m_nLowerWarning1);
                    nUp = tblCov.Hex2Int(tblCov.m_nUpperWarning1);
                }

                nValue = tblCov.Hex2Int(arrTblData[i]);
                if (nValue < nLo || nValue > nUp)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds the three context menus, then the form
            // itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.pnlOuter = new System.Windows.Forms.Panel();
            this.pnlInner = new System.Windows.Forms.Panel();
            this.dataTbl = new CustomControl.DataGridTblCustom();
            this.lblClrWarn = new System.Windows.Forms.Label();
            this.rdTbl4 = new System.Windows.Forms.RadioButton();
            this.rdTbl5 = new System.Windows.Forms.RadioButton();
            this.rdTbl6 = new System.Windows.Forms.RadioButton();
            this.lblClrVald = new System.Windows.Forms.Label();
            this.rdTbl3 = new System.Windows.Forms.RadioButton();
            this.lblClrBase2 = new System.Windows.Forms.Label();
            this.rdTbl2 = new System.Windows.Forms.RadioButton();
            this.lblClrBase1 = new System.Windows.Forms.Label();
            this.lblBaseData = new System.Windows.Forms.Label();
            this.rdTbl1 = new System.Windows.Forms.RadioButton();
            this.lblWarnData = new System.Windows.Forms.Label();
            this.lblValdData = new System.Windows.Forms.Label();
            this.lblClrLegend = new System.Windows.Forms.Label();
            this.lblLegendDesc = new System.Windows.Forms.Label();
            this.lblClrBaseLine = new System.Windows.Forms.Label();
            this.lblBaseLineDesc = new System.Windows.Forms.Label();
            this.menuPopup_AreaSet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_AreaSet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_OffsetSet = new System.Windows.Forms.ToolStripMenuItem();
            this.copy2 = new System.Windows.Forms.ToolStripMenuItem();
            this.paste2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InitialValueMultiple = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InterpolationX = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPopup_HeaderInput = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_SclInput = new System.Windows.Forms.ToolStripMenuItem();
            this.copy1 = new System.Windows.Forms.ToolStripMenuItem();
            this.paste1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InitialValueHeader = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPopup_SingleSet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copy3 = new System.Windows.Forms.ToolStripMenuItem();
            this.paste3 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InitialValueSingle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.pnlOuter.SuspendLayout();
            this.pnlInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataTbl)).BeginInit();
            this.menuPopup_AreaSet.SuspendLayout();
            this.menuPopup_HeaderInput.SuspendLayout();
            this.menuPopup_SingleSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOuter
            // 
            this.pnlOuter.BackColor = System.Drawing.SystemColors.Control;
            this.pnlOuter.Controls.Add(this.pnlInner);
            this.pnlOuter.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnlOuter.Location = new System.Drawing.Point(10, 19);
            this.pnlOuter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlOuter.Name = "pnlOuter";
            this.pnlOuter.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlOuter.Size = new System.Drawing.Size(974, 355);
            this.pnlOuter.TabIndex = 42;
            // 
            // pnlInner
            // 
            this.pnlInner.BackColor = System.Drawing.SystemColors.Control;
            this.pnlInner.Controls.Add(this.dataTbl);
            this.pnlInner.Controls.Add(this.lblClrWarn);
            this.pnlInner.Controls.Add(this.rdTbl4);
            this.pnlInner.Controls.Add(this.rdTbl5);
            this.pnlInner.Controls.Add(this.rdTbl6);
            this.pnlInner.Controls.Add(this.lblClrVald);
            this.pnlInner.Controls.Add(this.rdTbl3);
            this.pnlInner.Controls.Add(this.lblClrBase2);
            this.pnlInner.Controls.Add(this.rdTbl2);
            this.pnlInner.Controls.Add(this.lblClrBase1);
            this.pnlInner.Controls.Add(this.lblBaseData);
            this.pnlInner.Controls.Add(this.rdTbl1);
            this.pnlInner.Controls.Add(this.lblWarnData);
            this.pnlInner.Controls.Add(this.lblValdData);
            this.pnlInner.Controls.Add(this.lblClrLegend);
            this.pnlInner.Controls.Add(this.lblLegendDesc);
            this.pnlInner.Controls.Add(this.lblClrBaseLine);
            this.pnlInner.Controls.Add(this.lblBaseLineDesc);
            this.pnlInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInner.Location = new System.Drawing.Point(4, 5);
            this.pnlInner.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlInner.Name = "pnlInner";
            this.pnlInner.Size = new System.Drawing.Size(966, 345);
            this.pnlInner.TabIndex = 40;
            // 
            // dataTbl
            // 
            this.dataTbl.AllowUserToAddRows = false;
            this.dataTbl.AllowUserToDeleteRows = false;
            this.dataTbl.AllowUserToResizeColumns = false;
            this.dataTbl.AllowUserToResizeRows = false;
            this.dataTbl.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataTbl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataTbl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataTbl.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataTbl.Location = new System.Drawing.Point(68, 72);
            this.dataTbl.Name = "dataTbl";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataTbl.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataTbl.RowHeadersVisible = false;
            this.dataTbl.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataTbl.RowTemplate.Height = 21;
            this.dataTbl.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataTbl.Size = new System.Drawing.Size(780, 197);
            this.dataTbl.TabIndex = 51;
            this.dataTbl.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataTbl_CellBeginEdit);
            this.dataTbl.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataTbl_CellEndEdit);
            this.dataTbl.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataTbl_CellMouseUp);
            this.dataTbl.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataTbl_CellValueChanged);
            this.dataTbl.MouseEnter += new System.EventHandler(this.dataTbl_MouseEnter);
            this.dataTbl.MouseLeave += new System.EventHandler(this.dataTbl_MouseLeave);
            // 
            // lblClrWarn
            // 
            this.lblClrWarn.BackColor = System.Drawing.Color.Red;
            this.lblClrWarn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrWarn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrWarn.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrWarn.Location = new System.Drawing.Point(420, 335);
            this.lblClrWarn.Name = "lblClrWarn";
            this.lblClrWarn.Size = new System.Drawing.Size(40, 18);
            this.lblClrWarn.TabIndex = 50;
            // 
            // rdTbl4
            // 
            this.rdTbl4.AutoEllipsis = true;
            this.rdTbl4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl4.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.rdTbl4.Location = new System.Drawing.Point(553, 11);
            this.rdTbl4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdTbl4.Name = "rdTbl4";
            this.rdTbl4.Size = new System.Drawing.Size(165, 20);
            this.rdTbl4.TabIndex = 4;
            this.rdTbl4.Text = "Table D";
            this.rdTbl4.UseVisualStyleBackColor = true;
            this.rdTbl4.CheckedChanged += new System.EventHandler(this.rdTbl_CheckedChanged);
            // 
            // rdTbl5
            // 
            this.rdTbl5.AutoEllipsis = true;
            this.rdTbl5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl5.ForeColor = System.Drawing.Color.Purple;
            this.rdTbl5.Location = new System.Drawing.Point(650, 11);
            this.rdTbl5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdTbl5.Name = "rdTbl5";
            this.rdTbl5.Size = new System.Drawing.Size(160, 20);
            this.rdTbl5.TabIndex = 5;
            this.rdTbl5.Text = "Table D";
            this.rdTbl5.UseVisualStyleBackColor = true;
            this.rdTbl5.CheckedChanged += new System.EventHandler(this.rdTbl_CheckedChanged);
            // 
            // rdTbl6
            // 
            this.rdTbl6.AutoEllipsis = true;
            this.rdTbl6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl6.ForeColor = System.Drawing.Color.Tomato;
            this.rdTbl6.Location = new System.Drawing.Point(810, 11);
            this.rdTbl6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdTbl6.Name = "rdTbl6";
            this.rdTbl6.Size = new System.Drawing.Size(160, 20);
            this.rdTbl6.TabIndex = 6;
            this.rdTbl6.Text = "Table D";
            this.rdTbl6.UseVisualStyleBackColor = true;
            this.rdTbl6.CheckedChanged += new System.EventHandler(this.rdTbl_CheckedChanged);
            // 
            // lblClrVald
            // 
            this.lblClrVald.BackColor = System.Drawing.Color.LightGreen;
            this.lblClrVald.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrVald.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrVald.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrVald.Location = new System.Drawing.Point(264, 335);
            this.lblClrVald.Name = "lblClrVald";
            this.lblClrVald.Size = new System.Drawing.Size(40, 18);
            this.lblClrVald.TabIndex = 49;
            // 
            // rdTbl3
            // 
            this.rdTbl3.AutoEllipsis = true;
            this.rdTbl3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl3.ForeColor = System.Drawing.Color.Orange;
            this.rdTbl3.Location = new System.Drawing.Point(395, 11);
            this.rdTbl3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdTbl3.Name = "rdTbl3";
            this.rdTbl3.Size = new System.Drawing.Size(165, 20);
            this.rdTbl3.TabIndex = 3;
            this.rdTbl3.Text = "Table C";
            this.rdTbl3.UseVisualStyleBackColor = true;
            this.rdTbl3.CheckedChanged += new System.EventHandler(this.rdTbl_CheckedChanged);
            // 
            // lblClrBase2
            // 
            this.lblClrBase2.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblClrBase2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrBase2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrBase2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrBase2.Location = new System.Drawing.Point(108, 335);
            this.lblClrBase2.Name = "lblClrBase2";
            this.lblClrBase2.Size = new System.Drawing.Size(40, 18);
            this.lblClrBase2.TabIndex = 48;
            // 
            // rdTbl2
            // 
            this.rdTbl2.AutoEllipsis = true;
            this.rdTbl2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl2.ForeColor = System.Drawing.Color.Magenta;
            this.rdTbl2.Location = new System.Drawing.Point(237, 11);
            this.rdTbl2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdTbl2.Name = "rdTbl2";
            this.rdTbl2.Size = new System.Drawing.Size(165, 20);
            this.rdTbl2.TabIndex = 2;
            this.rdTbl2.Text = "Table B";
            this.rdTbl2.UseVisualStyleBackColor = true;
            this.rdTbl2.CheckedChanged += new System.EventHandler(this.rdTbl_CheckedChanged);
            // 
            // lblClrBase1
            // 
            this.lblClrBase1.BackColor = System.Drawing.Color.PaleTurquoise;
            this.lblClrBase1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrBase1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrBase1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrBase1.Location = new System.Drawing.Point(62, 335);
            this.lblClrBase1.Name = "lblClrBase1";
            this.lblClrBase1.Size = new System.Drawing.Size(40, 18);
            this.lblClrBase1.TabIndex = 47;
            // 
            // lblBaseData
            // 
            this.lblBaseData.AutoSize = true;
            this.lblBaseData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblBaseData.Location = new System.Drawing.Point(154, 337);
            this.lblBaseData.Name = "lblBaseData";
            this.lblBaseData.Size = new System.Drawing.Size(68, 12);
            this.lblBaseData.TabIndex = 46;
            this.lblBaseData.Text = "ベース・データ";
            // 
            // rdTbl1
            // 
            this.rdTbl1.AutoEllipsis = true;
            this.rdTbl1.Checked = true;
            this.rdTbl1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdTbl1.ForeColor = System.Drawing.Color.Blue;
            this.rdTbl1.Location = new System.Drawing.Point(79, 11);
            this.rdTbl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdTbl1.Name = "rdTbl1";
            this.rdTbl1.Size = new System.Drawing.Size(165, 20);
            this.rdTbl1.TabIndex = 1;
            this.rdTbl1.TabStop = true;
            this.rdTbl1.Text = "Table A";
            this.rdTbl1.UseVisualStyleBackColor = true;
            this.rdTbl1.CheckedChanged += new System.EventHandler(this.rdTbl_CheckedChanged);
            // 
            // lblWarnData
            // 
            this.lblWarnData.AutoSize = true;
            this.lblWarnData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWarnData.Location = new System.Drawing.Point(466, 337);
            this.lblWarnData.Name = "lblWarnData";
            this.lblWarnData.Size = new System.Drawing.Size(69, 12);
            this.lblWarnData.TabIndex = 45;
            this.lblWarnData.Text = "警告域データ";
            // 
            // lblValdData
            // 
            this.lblValdData.AutoSize = true;
            this.lblValdData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblValdData.Location = new System.Drawing.Point(310, 337);
            this.lblValdData.Name = "lblValdData";
            this.lblValdData.Size = new System.Drawing.Size(57, 12);
            this.lblValdData.TabIndex = 44;
            this.lblValdData.Text = "変更データ";
            // 
            // lblClrLegend
            // 
            this.lblClrLegend.BackColor = System.Drawing.Color.Orange;
            this.lblClrLegend.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblClrLegend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrLegend.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrLegend.Location = new System.Drawing.Point(576, 335);
            this.lblClrLegend.Name = "lblClrLegend";
            this.lblClrLegend.Size = new System.Drawing.Size(40, 18);
            this.lblClrLegend.TabIndex = 52;
            this.lblClrLegend.Visible = false;
            // 
            // lblLegendDesc
            // 
            this.lblLegendDesc.AutoSize = true;
            this.lblLegendDesc.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblLegendDesc.Location = new System.Drawing.Point(622, 337);
            this.lblLegendDesc.Name = "lblLegendDesc";
            this.lblLegendDesc.Size = new System.Drawing.Size(53, 12);
            this.lblLegendDesc.TabIndex = 53;
            this.lblLegendDesc.Text = "凡例説明";
            this.lblLegendDesc.Visible = false;
            // 
            // lblClrBaseLine
            // 
            this.lblClrBaseLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), System.Drawing.Color.Red);
            this.lblClrBaseLine.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblClrBaseLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblClrBaseLine.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblClrBaseLine.Location = new System.Drawing.Point(732, 340);
            this.lblClrBaseLine.Name = "lblClrBaseLine";
            this.lblClrBaseLine.Size = new System.Drawing.Size(40, 5);
            this.lblClrBaseLine.TabIndex = 54;
            this.lblClrBaseLine.Visible = false;
            // 
            // lblBaseLineDesc
            // 
            this.lblBaseLineDesc.AutoSize = true;
            this.lblBaseLineDesc.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblBaseLineDesc.Location = new System.Drawing.Point(778, 337);
            this.lblBaseLineDesc.Name = "lblBaseLineDesc";
            this.lblBaseLineDesc.Size = new System.Drawing.Size(79, 12);
            this.lblBaseLineDesc.TabIndex = 55;
            this.lblBaseLineDesc.Text = "基準ライン説明";
            this.lblBaseLineDesc.Visible = false;
            // 
            // menuPopup_AreaSet
            // 
            this.menuPopup_AreaSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            this.menuItem_AreaSet.Click += new System.EventHandler(this.menuPopup_AreaSet_Click);
            // 
            // menuItem_OffsetSet
            // 
            this.menuItem_OffsetSet.Name = "menuItem_OffsetSet";
            this.menuItem_OffsetSet.Size = new System.Drawing.Size(155, 22);
            this.menuItem_OffsetSet.Text = "オフセット編集";
            this.menuItem_OffsetSet.Click += new System.EventHandler(this.menuPopup_OffsetSet_Click);
            // 
            // copy2
            // 
            this.copy2.Name = "copy2";
            this.copy2.Size = new System.Drawing.Size(155, 22);
            this.copy2.Text = "copy";
            this.copy2.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste2
            // 
            this.paste2.Name = "paste2";
            this.paste2.Size = new System.Drawing.Size(155, 22);
            this.paste2.Text = "paste";
            this.paste2.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_InitialValueMultiple
            // 
            this.menuItem_InitialValueMultiple.Name = "menuItem_InitialValueMultiple";
            this.menuItem_InitialValueMultiple.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueMultiple.Text = "編集前の値に戻す";
            this.menuItem_InitialValueMultiple.Click += new System.EventHandler(this.menuItem_InitialValue_Click);
            // 
            // menuItem_InterpolationX
            // 
            this.menuItem_InterpolationX.Name = "menuItem_InterpolationX";
            this.menuItem_InterpolationX.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InterpolationX.Text = "interpolationX";
            this.menuItem_InterpolationX.Click += new System.EventHandler(this.menuItem_AreaSet_InterpolationX_Click);
            // 
            // menuPopup_HeaderInput
            // 
            this.menuPopup_HeaderInput.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            this.menuItem_SclInput.Click += new System.EventHandler(this.menuPopup_SclInput_Click);
            // 
            // copy1
            // 
            this.copy1.Name = "copy1";
            this.copy1.Size = new System.Drawing.Size(155, 22);
            this.copy1.Text = "copy";
            this.copy1.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste1
            // 
            this.paste1.Name = "paste1";
            this.paste1.Size = new System.Drawing.Size(155, 22);
            this.paste1.Text = "paste";
            this.paste1.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_InitialValueHeader
            // 
            this.menuItem_InitialValueHeader.Name = "menuItem_InitialValueHeader";
            this.menuItem_InitialValueHeader.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueHeader.Text = "編集前の値に戻す";
            this.menuItem_InitialValueHeader.Click += new System.EventHandler(this.menuItem_InitialValue_Click);
            // 
            // menuPopup_SingleSet
            // 
            this.menuPopup_SingleSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copy3,
            this.paste3,
            this.toolStripSeparator3,
            this.menuItem_InitialValueSingle});
            this.menuPopup_SingleSet.Name = "contextMenuStrip1";
            this.menuPopup_SingleSet.ShowImageMargin = false;
            this.menuPopup_SingleSet.Size = new System.Drawing.Size(156, 98);
            this.menuPopup_SingleSet.Text = "menuPopup_AreaSet";
            // 
            // copy3
            // 
            this.copy3.Name = "copy3";
            this.copy3.Size = new System.Drawing.Size(155, 22);
            this.copy3.Text = "copy";
            this.copy3.Click += new System.EventHandler(this.menuItem_Copy_Click);
            // 
            // paste3
            // 
            this.paste3.Name = "paste3";
            this.paste3.Size = new System.Drawing.Size(155, 22);
            this.paste3.Text = "paste";
            this.paste3.Click += new System.EventHandler(this.menuItem_Paste_Click);
            // 
            // menuItem_InitialValueSingle
            // 
            this.menuItem_InitialValueSingle.Name = "menuItem_InitialValueSingle";
            this.menuItem_InitialValueSingle.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueSingle.Text = "編集前の値に戻す";
            this.menuItem_InitialValueSingle.Click += new System.EventHandler(this.menuItem_InitialValue_Click);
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
            // Form14_CommonTbl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(990, 392);
            this.Controls.Add(this.pnlOuter);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(200, 100);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Form14_CommonTbl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form14_CommonTbl";
            this.Load += new System.EventHandler(this.Form14_CommonTbl_Load);
            this.Shown += new System.EventHandler(this.Form14_CommonTbl_Shown);
            this.VisibleChanged += new System.EventHandler(this.Form14_CommonTbl_VisibleChanged);
            this.pnlOuter.ResumeLayout(false);
            this.pnlInner.ResumeLayout(false);
            this.pnlInner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataTbl)).EndInit();
            this.menuPopup_AreaSet.ResumeLayout(false);
            this.menuPopup_HeaderInput.ResumeLayout(false);
            this.menuPopup_SingleSet.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

		/// <summary>
		/// Form_Interface members forward to the Form's own Show, TopLevel and Parent.
		/// </summary>
		void Form_Interface.Show()
		{
			base.Show();
		}

		bool Form_Interface.TopLevel
        {
            get { return base.TopLevel; }
            set { base.TopLevel = value; }
        }

        Control Form_Interface.Parent
        {
            get { return base.Parent; }
            set { base.Parent = value; }
        }
	}
}
