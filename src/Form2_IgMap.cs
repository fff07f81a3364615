/*
 * Edits a grid of signed-byte map values laid out over Ne (X axis) and Th (Y axis) break points,
 * with up to four switchable maps that each have a user copy and a base copy held in m_editData.
 * Load points m_arActiveData and m_arActiveBase at map 1 and hands them to DgvMapData; the radio
 * buttons and SetTbData later repoint both arrays to another map's arrays. Typed edits pass
 * through DgvMapData_CellValueChanged, which clamps each value to the axis neighbours or to the
 * map limit area before storing it. The right-click menus open popup input forms registered in
 * _editMain.ScrollForm, and WndProc turns custom window messages into copy, paste, AreaSet,
 * SingleSet, XGridSet and YGridSet calls. Every stored change calls SettingDataChanged, which
 * marks the parent form as modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using CustomControl;

namespace TorsaRo
{
	public partial class Form2_IgMap : Form, Form_Interface
    {
        /// <summary>
        /// Set by DgvMapData_SelectionChanged once setup has finished (outside compare mode) and
        /// cleared whenever a popup is opened for the current selection; ReOpenScrollForm reads it
        /// to choose between reopening a popup for a new selection and dismissing the popups.
        /// </summary>
        private bool _selectionchanged = false;

        #region (1) 変数/定数 宣言

		/// <summary>
		/// The whole data set: m_User is edited, m_Base holds the values shown as reference and
		/// used for restore, and m_Info supplies counts, axis limits and the limit and warning
		/// tables. Load replaces it with a new instance when it is null.
		/// </summary>
		private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// The setter only swaps the reference, so it has to be assigned before Load or Init; the
        /// active map arrays and the grid are bound to whatever instance is present at that time.
        /// </summary>
        public FST_Data Edit_Data
        {
            get { return m_editData; }
            set { m_editData = value; }
        }
		/// <summary>
		/// Set as the last step of Load. The axis-cell branches of CellValueChanged and the
		/// SelectionChanged handler do nothing while it is false, so events raised during setup are
		/// not treated as user edits.
		/// </summary>
		private bool m_bInitFinished;                       // 初期化終了ﾌﾗｸﾞ
        /// <summary>比較画面のためのフラグ。このフラグを変更する際は、「ProcessCmdKey」の呼び出し順に注意</summary>
        public bool bForCompare { get; set; }
        /// <summary>
        /// Raised by CellBeginEdit and cleared by the next CellValueChanged, which uses it to
        /// capture the value the user committed into _userEditData.
        /// </summary>
        private bool _isUserEdit = false;
        /// <summary>
        /// One flag per map, A to D in order; in compare mode each entry that is false paints the
        /// matching radio button yellow. A shorter list leaves the remaining buttons as they are,
        /// and a null list skips the colouring.
        /// </summary>
        public List<bool> bDiffList { get; set; }
        /// <summary>
        /// Passed straight into DgvMapData.Init during Load.
        /// </summary>
        public bool IsHeaderDiff { get; set; }

        //Flexcell用
        public string Tab1Text { get { if (m_editData.m_Info.m_Tp2.m_nMapNum >= 2) return rdMap1.Text; else if (m_editData.m_Info.m_Tp2.m_nMapNum >= 1) return ""; else return null; } }
        public string Tab2Text { get { if (m_editData.m_Info.m_Tp2.m_nMapNum >= 2) return rdMap2.Text; else return null; } }
        public string Tab3Text { get { if (m_editData.m_Info.m_Tp2.m_nMapNum >= 3) return rdMap3.Text; else return null; } }
        public string Tab4Text { get { if (m_editData.m_Info.m_Tp2.m_nMapNum >= 4) return rdMap4.Text; else return null; } }
        public string Tab5Text { get { return null; } }
        public string Tab6Text { get { return null; } }
        /// <summary>
        /// Exposes the map grid control itself, typed as object.
        /// </summary>
        public object DataView { get { return DgvMapData; } }

        /// <summary>
        /// These do not hold copies: they are references to the arrays of the selected map in
        /// m_editData (User and Base respectively), so a write through m_arActiveData changes the
        /// edited data directly. Both are empty until Load or SetDgvMapData assigns them.
        /// </summary>
        private sbyte[] m_arActiveData = new sbyte[0];
		private sbyte[] m_arActiveBase = new sbyte[0];

        /// <summary>
        /// Applied by InitialLayout, replacing the grid size set in the designer before the cells
        /// are sized.
        /// </summary>
        private const int SPREAD_WIDTH  = 940;
        private const int SPREAD_HEIGHT = 284;

        // 親フォーム
        private Form_EditMain _editMain = new Form_EditMain();
        /// <summary>
        /// Holds the value the user committed in one cell; CellEndEdit copies it into every other
        /// selected cell.
        /// </summary>
        private object _userEditData = new object();

		#endregion    
        	
        #region (2) コンストラクタ

		/// <summary>
		/// The compare flags are cleared before InitializeComponent, so any handler that runs while
		/// the controls are being built sees normal editing mode.
		/// </summary>
		public Form2_IgMap()
		{
            // 比較画面用
            bForCompare = false;
            IsHeaderDiff = false;

			InitializeComponent();
		}

		#endregion

		#region (3) Form_Loadイベントハンドラ
		
		/// <summary>
		/// Setup order matters: Init_Control_String hides the radio buttons for unused maps, map 1
		/// is bound to match rdMap1 being checked in the designer, compare mode recolours the
		/// legend, the legend colours are copied into the grid, and only then is the grid
		/// initialised, laid out and the init flag set.
		/// </summary>
		private void Form2_IgMap_Load(object sender, EventArgs e)
		{
			if(m_editData == null)
				m_editData = new FST_Data();

			Init_Control_String();

            // Map 1 is selected first because rdMap1 is the radio button checked by default.
            m_arActiveData = m_editData.m_User.m_Tp2.m_arMap1Data;
            m_arActiveBase = m_editData.m_Base.m_Tp2.m_arMap1Data;

            // 比較画面用
            if (bForCompare)
            {
                // Compare mode reuses the same layout but relabels the edited-data legend and
                // marks differing maps.
                DgvMapData.PrepareViewForCompare(true);

                // This recolouring must happen before the legend colours are copied into
                // DgvMapData below, so that Effective_Color becomes yellow in compare mode.
                lblClrVald.BackColor = Color.Yellow;
                lblValdData.Text = Language.GetString(StringID.STR_FORM_2_VALID_DATA_COMPARE);

                #region (1) MAPボタン背景色変更
                // A false entry at positions 0 to 3 paints rdMap1 to rdMap4 respectively; each
                // position is checked against Count, so a list with two entries only affects
                // rdMap1 and rdMap2.
                if (bDiffList != null)
                {
                    if ((bDiffList.Count > 0) && (!bDiffList[0]))
                    {
                        rdMap1.BackColor = Color.Yellow;
                    }

                    if ((bDiffList.Count > 1) && (!bDiffList[1]))
                    {
                        rdMap2.BackColor = Color.Yellow;
                    }

                    if ((bDiffList.Count > 2) && (!bDiffList[2]))
                    {
                        rdMap3.BackColor = Color.Yellow;
                    }

                    if ((bDiffList.Count > 3) && (!bDiffList[3]))
                    {
                        rdMap4.BackColor = Color.Yellow;
                    }
                }
                #endregion
            }

            // Filled by GridToCell below with the cell position of grid point (0,0).
            int rw = 0, col = 0;

			// The grid takes its colours from the legend swatches, so changing a swatch colour in
			// the designer also changes the matching cell colour.
			DgvMapData.Grid_Fix_Color = SystemColors.Control;
            DgvMapData.Grid_Base_Color = lblClrBase1.BackColor;
            DgvMapData.Map_Base_Color  = lblClrBase2.BackColor;
            DgvMapData.Effective_Color = lblClrVald.BackColor;
            DgvMapData.Warning_Color   = lblClrWarn.BackColor;

            // Axis captions and unit strings the grid shows for X, Y and the map values.
            DgvMapData.X_Grid_Label = "NE";
			DgvMapData.Y_Grid_Label = "TH";
			DgvMapData.X_Grid_Lsb = "r/m";
			DgvMapData.Y_Grid_Lsb = "%";
			DgvMapData.Map_Grid_Lsb = "deg";    // 20181105

			// Gives the grid the limit and warning tables it needs for clamping and for colouring
			// cells.
			DgvMapData.Limit_Warning_Tmp2 = m_editData.m_Info.m_Tp2;
            DgvMapData.BackgroundColor = DgvMapData.Parent.BackColor;
            // Binds the grid to the whole data set and to the map 1 arrays chosen above.
            DgvMapData.Init(m_editData, m_arActiveData, m_arActiveBase, IsHeaderDiff);

			// Converts grid point (0,0) to cell coordinates and makes that cell current, so
			// editing starts at the grid origin.
			DgvMapData.GridToCell(0,0,ref rw,ref col);
			DgvMapData.SetActiveCell(rw, col);

			// The outer panel shows as a coloured frame in the fore colour of the selected map's
			// radio button, blue for map A.
			pnlOuter.BackColor = rdMap1.ForeColor;

			// Runs after Init because it resizes the cells and then places the legend row below
			// the grid's new bottom edge.
			InitialLayout();

            // The designer texts of the menu items are placeholders here; all of them are replaced
            // with localized strings.
            menuItem_SclInput.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            copy1.Text = Language.GetString(StringID.STR_POPUP_COPY);
            paste1.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            menuItem_AreaSet.Text = Language.GetString(StringID.STR_POPUP_AREA_SETTING);
            copy2.Text = Language.GetString(StringID.STR_POPUP_COPY);
            paste2.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            menuItem_InterpolationX.Text = Language.GetString(StringID.STR_POPUP_XINTER);
            menuItem_InterpolationY.Text = Language.GetString(StringID.STR_POPUP_YINTER);
            menuItem_OffsetSet.Text = Language.GetString(StringID.STR_POPUP_OFFSET_SETTING);
            menuItem_InitialValueMultiple.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            menuItem_InitialValueSingle.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);

            //親フォームの取得
            Control parent = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (parent != null)
            {
                _editMain = parent as Form_EditMain;
            }
            // Set last so that events raised by the setup above are ignored by the guarded
            // handlers.
            m_bInitFinished = true;
        }

        #endregion

        #region (4) DataGridMapCustomイベントハンドラ
		
        /// <summary>
        /// Validates and stores a committed cell value. The grid helpers take a column index one
        /// less than the DataGridView column, so e.ColumnIndex is shifted by one. Three cases
        /// exist: an X axis cell (Ne break point), a Y axis cell (Th break point) and a map cell; a
        /// cell that is none of these is ignored.
        /// </summary>
        private void DgvMapData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            CommonInfo commonInfo = m_editData.m_Info.m_Com;
            CommonData commonData = m_editData.m_User.m_Com;
            Template2Info tp2Info = m_editData.m_Info.m_Tp2;
            Template2Data tp2Data = m_editData.m_User.m_Tp2;

            int colIdx = e.ColumnIndex - 1;
            int rowIdx = e.RowIndex;
            int index = 0;

            // Only the first change after CellBeginEdit is taken as the user's entry; the value is
            // kept so CellEndEdit can copy it into the other selected cells.
            if (_isUserEdit)
            {
                _userEditData = DgvMapData.CurrentCell.Value;
                _isUserEdit = false;
            }

            // 軸セル入力データチェック
            if (DgvMapData.IsXGridCell(colIdx, rowIdx, ref index) && m_bInitFinished)
            {
                try
                {
                    double d = Convert.ToDouble(DgvMapData.GetCellValue(colIdx, rowIdx));

                    byte UpperLimitInGrid;
                    byte LowerLimitInGrid;
                    if (index == commonInfo.m_nNeNum - 1)
                    {
                        UpperLimitInGrid = (byte)(commonInfo.m_nNeUpperLimit - 1);
                    }
                    else
                    {
                        UpperLimitInGrid = (byte)(commonData.m_arNeGridData[index + 1] - 1);
                    }

                    if (index == 0)
                    {
                        LowerLimitInGrid = (byte)(commonInfo.m_nNeLowerLimit + 1);
                    }
                    else
                    {
                        LowerLimitInGrid = (byte)(commonData.m_arNeGridData[index - 1] + 1);
                    }

                    double pLowerLimitInGrid = LsbControl.Hex2Phy_Ne(LowerLimitInGrid);
                    double pUpperLimitInGrid = LsbControl.Hex2Phy_Ne(UpperLimitInGrid);
                    // When the neighbours leave no room, the cell is reset to the stored value and
                    // nothing is written or flagged as modified.
                    if (pLowerLimitInGrid > pUpperLimitInGrid)
                    {
                        //  上下限が逆転していた場合は元の値に戻す。 Ver0.8.2 2012.9.22
                        double val = LsbControl.Hex2Phy_Ne(commonData.m_arNeGridData[index]);
                        DgvMapData.SetCellValue(colIdx, rowIdx, val);
                        return;
                    }

                    // 上下限にリミットを掛ける。
                    d = CommonFunc.GetLimit(pLowerLimitInGrid, pUpperLimitInGrid, d);

                    // Only a changed raw value is stored and flagged; both axes are redrawn either
                    // way, so a clamped entry shows its corrected value.
                    byte data = LsbControl.Phy2Hex_Ne(d);
                    if (commonData.m_arNeGridData[index] != data)
                    {
                        commonData.m_arNeGridData[index] = data;

                        SettingDataChanged();
                    }

                    UpdateGridData();
                }
                catch (Exception ex)
                {
                    // 数値オーバーの場合、データを再修正
                    DgvMapData.SetXGridData(colIdx);
                }
            }
            else if (DgvMapData.IsYGridCell(colIdx, rowIdx, ref index) && m_bInitFinished)
            {
                try
                {
                    // Any exception while converting or limiting leaves the stored value
                    // untouched, and the catch rewrites this row's cell from the data.
                    double d = Convert.ToDouble(DgvMapData.GetCellValue(colIdx, rowIdx));

                    byte UpperLimitInGrid;
                    byte LowerLimitInGrid;
                    if (index == commonInfo.m_nThNum - 1)
                    {
                        UpperLimitInGrid = (byte)(commonInfo.m_nThUpperLimit - 1);
                    }
                    else
                    {
                        UpperLimitInGrid = (byte)(commonData.m_arThGridData[index + 1] - 1);
                    }

                    if (index == 0)
                    {
                        LowerLimitInGrid = (byte)(commonInfo.m_nThLowerLimit + 1);
                    }
                    else
                    {
                        LowerLimitInGrid = (byte)(commonData.m_arThGridData[index - 1] + 1);
                    }

                    double pLowerLimitInGrid = LsbControl.Hex2Phy_Th(LowerLimitInGrid);
                    double pUpperLimitInGrid = LsbControl.Hex2Phy_Th(UpperLimitInGrid);
                    if (pLowerLimitInGrid > pUpperLimitInGrid)
                    {
                        //  上下限が逆転していた場合は元の値に戻す。 Ver0.8.2 2012.9.22
                        double val = LsbControl.Hex2Phy_Th(commonData.m_arThGridData[index]);
                        DgvMapData.SetCellValue(colIdx, rowIdx, val);
                        return;
                    }

                    // 上下限にリミットを掛ける。
                    d = CommonFunc.GetLimit(pLowerLimitInGrid, pUpperLimitInGrid, d);

                    byte data = LsbControl.Phy2Hex_Th(d);
                    if (commonData.m_arThGridData[index] != data)
                    {
                        commonData.m_arThGridData[index] = data;

                        SettingDataChanged();
                    }

                    UpdateGridData();
                }
                catch (Exception ex)
                {
                    // 数値オーバーの場合、データを再修正
                    DgvMapData.SetYGridData(rowIdx);
                }
            }
            else if (DgvMapData.IsMapCell(colIdx, rowIdx))
            {
                // The map is stored row by row, with each Th row holding NeNum + 2 values (the
                // grid points at the axis limits included). For example, with 14 Ne points a row
                // holds 16 values, so grid column 3 of row 2 is index 2 * 16 + 3 = 35.
                try
                {
                    int row = 0;
                    int col = 0;
                    DgvMapData.CellToGrid(colIdx, rowIdx, ref col, ref row);

                    int dataIndex = row * (m_editData.m_Info.m_Com.m_nNeNum + 2) + col;

                    double data = Convert.ToDouble(DgvMapData.GetCellValue(colIdx, rowIdx));

                    // The axis values for this grid point, with the edge columns and rows taking
                    // the axis limits, decide which limit area DgvMapData.GetLimit clamps against.
                    byte colIdxData = GetNeGridData(col);
                    byte rowIdxData = GetThGridData(row);

                    // 上下限にリミットを掛ける。
                    data = DgvMapData.GetLimit(data, colIdxData, rowIdxData);

                    // Only a changed raw value is stored and flagged; the cell is always redrawn
                    // from the data, which also replaces the text the user typed with the clamped
                    // value.
                    sbyte data2 = LsbControl.Phy2Hex_Map(data);
                    if (m_arActiveData[dataIndex] != data2)
                    {
                        m_arActiveData[dataIndex] = data2;

                        SettingDataChanged();
                    }

                    DgvMapData.SetMapGridData(colIdx, rowIdx);
                }
                catch (Exception ex)
                {
                    // 数値オーバーの場合もしくはヌル（空白）の場合、データを再修正
                    DgvMapData.SetMapGridData(colIdx, rowIdx);
                }
            }
        }

        /// <summary>
        /// Right-click only. An axis cell becomes the single selection and opens the single-value
        /// menu; for a map cell the menu depends on how many cells remain selected after
        /// AdjustSelectArea.
        /// </summary>
        private void DgvMapData_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
            int pRow = 0, pCol = 0, pIdx = 0;

            pRow = e.RowIndex;
            pCol = e.ColumnIndex - 1;

            if (e.Button == MouseButtons.Right)
            {
                if (DgvMapData.IsXGridCell(pCol, pRow, ref pIdx))
                {
                    DgvMapData.SetSelection(pCol, pRow, pCol, pRow);
                    DgvMapData.SetActiveCell(pCol, pRow);

                    menuPopup_SingleSet.Show(Control.MousePosition);
                }
                else if (DgvMapData.IsYGridCell(pCol, pRow, ref pIdx))
                {
                    DgvMapData.SetSelection(pCol, pRow, pCol, pRow);
                    DgvMapData.SetActiveCell(pCol, pRow);

                    menuPopup_SingleSet.Show(Control.MousePosition);
                }
                else if (DgvMapData.IsMapCell(pCol, pRow))
                {
                    // When the selection block is a single point, the clicked cell becomes
                    // current, so a right-click moves a one-cell selection but keeps a multi-cell
                    // block intact.
                    if ((DgvMapData.SelBlockCol == DgvMapData.SelBlockCol2) &&
                        (DgvMapData.SelBlockRow == DgvMapData.SelBlockRow2))
                    {
                        DgvMapData.SetActiveCell(pCol, pRow);
                    }

                    DgvMapData.AdjustSelectArea();

                    // One selected cell gets the single-value menu; a block gets the area menu
                    // with set, offset and interpolation entries.
                    if (DgvMapData.SelectedCells.Count == 1)
                    {
                        menuPopup_SingleSet.Show(Control.MousePosition);
                    }
                    else
                    {
                        menuPopup_AreaSet.Show(Control.MousePosition);
                    }
                }

                // 比較画面用
                if (bForCompare)
                {
                    menuItem_SclInput.Enabled = false;
                    paste1.Enabled = false;

                    menuItem_AreaSet.Enabled = false;
                    paste2.Enabled = false;
                    menuItem_InterpolationX.Enabled = false;
                    menuItem_InterpolationY.Enabled = false;
                    menuItem_OffsetSet.Enabled = false;

                    menuItem_InitialValueMultiple.Enabled = false;
                    menuItem_InitialValueSingle.Enabled = false;
                }
            }
		}

		#endregion

        #region (5) ユーザ定義制御
        
        /// <summary>
        /// Uses the first and last selected columns of the block. The values of row 0 and the
        /// values of those two columns are passed to DgvMapData.InterpolationX, which works on the
        /// current selection.
        /// </summary>
        public void X_Interpolation_Map()
		{
			int LowRow = this.DgvMapData.SelBlockCol;
            int HighRow = this.DgvMapData.SelBlockCol2;
			int col = 0;

            double[] rowData	= this.DgvMapData.GetRowValue(col);
            double[] Low_PhyVal	= this.DgvMapData.GetColValue(LowRow);
            double[] High_PhyVal = this.DgvMapData.GetColValue(HighRow);
            this.DgvMapData.InterpolationX(rowData, Low_PhyVal, High_PhyVal);
		}

		/// <summary>
		/// Uses the first and last selected rows of the block: the values of those two rows and of
		/// column 0 are passed to DgvMapData.InterpolationY, column 0 first.
		/// </summary>
		public void Y_Interpolation_Map()
		{
            int LowCol = this.DgvMapData.SelBlockRow;
            int HighCol = this.DgvMapData.SelBlockRow2;
			int row = 0;

            double[] colData    = this.DgvMapData.GetRowValue(LowCol);
            double[] Low_PhyVal = this.DgvMapData.GetRowValue(HighCol);
			double[] High_PhyVal = this.DgvMapData.GetColValue(row);
            this.DgvMapData.InterpolationY(High_PhyVal, colData, Low_PhyVal);
		}
		
		private void menuItem_AreaSet_InterpolationX_Click(object sender, EventArgs e)
    	{
            X_Interpolation_Map();
        }

		private void menuItem_AreaSet_InterpolationY_Click(object sender, EventArgs e)
    	{
			Y_Interpolation_Map();
		}

        #endregion

        #region (6) 右クリックイベント制御

        /// <summary>
        /// Opens the single-value popup for the selection start; clearing _selectionchanged stops
        /// ReOpenScrollForm from opening it a second time. Exceptions are swallowed, so a failure
        /// only means no popup appears.
        /// </summary>
        private void menuItem_SclInput_Click(object sender, EventArgs e)
        {
            try
            {
                ShowInputSingle();

                _selectionchanged = false;
            }
            catch(Exception ex)
            { }
        }
        /// <summary>
        /// Opens a non-modal popup for the cell at the selection start and registers it in
        /// _editMain.ScrollForm. Returns true when a popup was shown and false when the selection
        /// start is neither an axis cell nor a map cell.
        /// </summary>
        private bool ShowInputSingle()
        {
            int Col = 0;
            int Row = 0;
            int Idx = 0;

            Col = this.DgvMapData.SelBlockCol;
            Row = this.DgvMapData.SelBlockRow;

            Rectangle basewnd = GetEditMainRectangle();

            // The popup for a Ne break point works in raw values: Min_Value and Max_Value are the
            // axis limits, while Lower_Limit and Upper_Limit are the neighbour-based bounds that
            // CellValueChanged also applies.
            if (this.DgvMapData.IsXGridCell(Col, Row, ref Idx))
            {
                CommonInfo commoninfo = this.m_editData.m_Info.m_Com;
                CommonData commondata = this.m_editData.m_User.m_Com;

                Form_LimitInput commoninput = new Form_LimitInput();
                _editMain.ScrollForm.LimitInputForm = commoninput;

                byte UpperLimitInGrid;
                byte LowerLimitInGrid;
                if (Idx == commoninfo.m_nNeNum - 1)
                {
                    UpperLimitInGrid = (byte)(commoninfo.m_nNeUpperLimit - 1);
                }
                else
                {
                    UpperLimitInGrid = (byte)(commondata.m_arNeGridData[Idx + 1] - 1);
                }

                if (Idx == 0)
                {
                    LowerLimitInGrid = (byte)(commoninfo.m_nNeLowerLimit + 1);
                }
                else
                {
                    LowerLimitInGrid = (byte)(commondata.m_arNeGridData[Idx - 1] + 1);
                }

                int pLeft = 0;
                int pTop = 0;
                int pWidth = 0;
                int pHight = 0;

                // The popup is placed relative to the cell in the middle column of row 1 and then
                // fitted horizontally within the parent form's rectangle.
                this.DgvMapData.GetCellPos((this.DgvMapData.ColumnCount - 1) / 2 + 1, 1, ref pLeft, ref pTop, ref pWidth, ref pHight);
                Point Location = this.DgvMapData.PointToScreen(new Point(pLeft, pTop));
                Location = CommonFunc.GetPopupLocationH(Location, commoninput.Size, basewnd);

                commoninput.StartPosition = FormStartPosition.Manual;
                commoninput.Location = Location;
                commoninput.ShowInTaskbar = false;

                commoninput.CallBack_ValueConver = new Hex2Phy(LsbControl.Hex2Phy_Ne);
                commoninput.Max_Value = commoninfo.m_nNeUpperLimit;
                commoninput.Min_Value = commoninfo.m_nNeLowerLimit;
                commoninput.Current_Value = commondata.m_arNeGridData[Idx];
                commoninput.Upper_Limit = UpperLimitInGrid;
                commoninput.Lower_Limit = LowerLimitInGrid;
                commoninput.Tick_Frequency = 25;
                // Axis entry Idx sits at grid column Idx + 1, so entry 0 is labelled Ne2, which
                // matches the Ne label of map cells in that grid column.
                commoninput.Grid_Label = "Ne" + (Idx + 2).ToString();
                commoninput.Tag = "X";
                commoninput.Owner = this;
                commoninput.Show();

                return true;
            }
            else if (this.DgvMapData.IsYGridCell(Col, Row, ref Idx))
            {
                CommonInfo commoninfo = this.m_editData.m_Info.m_Com;
                CommonData commondata = this.m_editData.m_User.m_Com;

                Form_LimitInput commoninput = new Form_LimitInput();
                _editMain.ScrollForm.LimitInputForm = commoninput;

                byte UpperLimitInGrid;
                byte LowerLimitInGrid;
                if (Idx == commoninfo.m_nThNum - 1)
                {
                    UpperLimitInGrid = (byte)(commoninfo.m_nThUpperLimit - 1);
                }
                else
                {
                    UpperLimitInGrid = (byte)(commondata.m_arThGridData[Idx + 1] - 1);
                }

                if (Idx == 0)
                {
                    LowerLimitInGrid = (byte)(commoninfo.m_nThLowerLimit + 1);
                }
                else
                {
                    LowerLimitInGrid = (byte)(commondata.m_arThGridData[Idx - 1] + 1);
                }

                int pLeft = 0;
                int pTop = 0;
                int pWidth = 0;
                int pHight = 0;

                this.DgvMapData.GetCellPos(1, Row, ref pLeft, ref pTop, ref pWidth, ref pHight);
                Point Location = this.DgvMapData.PointToScreen(new Point(pLeft, pTop));
                Location = CommonFunc.GetPopupLocationV(Location, commoninput.Size, basewnd);

                commoninput.StartPosition = FormStartPosition.Manual;
                commoninput.Location = Location;
                commoninput.ShowInTaskbar = false;

                commoninput.CallBack_ValueConver = new Hex2Phy(LsbControl.Hex2Phy_Th);
                commoninput.Max_Value = commoninfo.m_nThUpperLimit;
                commoninput.Min_Value = commoninfo.m_nThLowerLimit;
                commoninput.Current_Value = commondata.m_arThGridData[Idx];
                commoninput.Upper_Limit = UpperLimitInGrid;
                commoninput.Lower_Limit = LowerLimitInGrid;
                commoninput.Tick_Frequency = 10;
                commoninput.Grid_Label = "Th" + (Idx + 2).ToString();
                commoninput.Tag = "Y";
                commoninput.Owner = this;
                commoninput.Show();

                return true;
            }
            else if (this.DgvMapData.IsMapCell(Col, Row))
            {
                // A map cell gets a scroll popup whose range is the limit area of that cell and
                // whose warning band comes from GetWarningSingle, both looked up from the raw axis
                // values of the cell.
                Rectangle editarea = CommonFunc.GetCurTabControlRectangle(this);

                Form_ScrollInputMap scrinput = new Form_ScrollInputMap();

                Template2Info Tp2Info = this.m_editData.m_Info.m_Tp2;

                Idx = this.DgvMapData.CellToIndex(Col, Row);

                _editMain.ScrollForm.ScrollInputMapForm = scrinput;

                int FLeft = 0;
                int FTop = 0;
                int FWidth = 0;
                int FHight = 0;

                this.DgvMapData.GetCellPos(Col, Row, ref FLeft, ref FTop, ref FWidth, ref FHight);

                //入力Formを隠すため、表示位置を変えている
                FLeft = FLeft - scrinput.Width;
                Point Location = this.DgvMapData.PointToScreen(new Point(FLeft, FTop));
                Location.Y = editarea.Bottom - scrinput.Height + 10;

                int iNe = 0;
                int iTh = 0;

                this.DgvMapData.CellToGrid(Col, Row, ref iNe, ref iTh);

                scrinput.StartPosition = FormStartPosition.Manual;
                scrinput.Location = Location;
                scrinput.ShowInTaskbar = false;

                int colgriddata = this.DgvMapData.GetXGridData(Col);
                int rowgriddata = this.DgvMapData.GetYGridData(Row);
                sbyte lowlimit = 0;
                sbyte uplimit = 0;
                this.GetLimitSingle(colgriddata, rowgriddata, ref lowlimit, ref uplimit);

                scrinput.Max_Value = (int)uplimit;
                scrinput.Min_Value = (int)lowlimit;
                scrinput.Current_Value = (int)m_arActiveData[Idx];
                scrinput.Tick_Frequency = 5;

                scrinput.Map_Base_Color = lblClrBase2.BackColor;
                scrinput.Warning_Color = lblClrWarn.BackColor;

                scrinput.Lsb_String = "deg";
                // Grid point numbers are shown one-based: grid column 3 and grid row 2 give
                // "Ne4:Th3".
                scrinput.Grid_Label = "Ne" + (iNe + 1).ToString() + ":Th" + (iTh + 1).ToString();
                sbyte lowwarning = 0;
                sbyte upwarning = 0;
                this.GetWarningSingle(colgriddata, rowgriddata, ref lowwarning, ref upwarning);
                scrinput.Lower_Warning_Value = (int)lowwarning;
                scrinput.Upper_Warning_Value = (int)upwarning;

                scrinput.Owner = this;
                scrinput.Show();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the area popup to set one value across the block; _selectionchanged is cleared for
        /// the same reason as in menuItem_SclInput_Click.
        /// </summary>
        private void menuItem_AreaSet_Click(object sender, EventArgs e)
        {
            try
            {
                ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Value);

                _selectionchanged = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Same as the area set, but the popup is opened in offset mode.
        /// </summary>
        private void menuItem_OffsetSet_Click(object sender, EventArgs e)
        {
            try
            {
                ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Offset);

                _selectionchanged = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Opens a non-modal popup for the whole selected block and registers it in
        /// _editMain.ScrollForm. The slider range is the widest range from GetLimitMulti, and the
        /// start value is 0. The default type None is the one ReOpenScrollForm uses.
        /// </summary>
        private bool ShowInputArea(Form_ScrollInputArea.DataSettingTypes type = Form_ScrollInputArea.DataSettingTypes.None)
        {
            Template2Info Tp2Info = this.m_editData.m_Info.m_Tp2;

            Form_ScrollInputArea scrinput = new Form_ScrollInputArea();

            _editMain.ScrollForm.ScrollInputAreaForm = scrinput;

            Rectangle editarea = CommonFunc.GetCurTabControlRectangle(this);

            int FLeft = 0;
            int FTop = 0;
            int FWidth = 0;
            int FHight = 0;

            // Position is taken from the first selected column at row 2 and shifted like the
            // single map popup.
            this.DgvMapData.GetCellPos(this.DgvMapData.SelBlockCol, 2, ref FLeft, ref FTop, ref FWidth, ref FHight);

            //入力Formを隠すため、表示位置を変えている
            FLeft = FLeft - scrinput.Width;
            Point Location = this.DgvMapData.PointToScreen(new Point(FLeft, FTop));
            Location.Y = editarea.Bottom - scrinput.Height + 10;

            scrinput.StartPosition = FormStartPosition.Manual;
            scrinput.Location = Location;
            scrinput.ShowInTaskbar = false;

            sbyte lowlimit = 0;
            sbyte uplimit = 0;
            this.GetLimitMulti(this.DgvMapData.SelBlockCol, this.DgvMapData.SelBlockRow, this.DgvMapData.SelBlockCol2, this.DgvMapData.SelBlockRow2, ref lowlimit, ref uplimit);

            scrinput.DataSettingType = type;
            scrinput.Max_Value = (int)uplimit;
            scrinput.Min_Value = (int)lowlimit;
            scrinput.Current_Value = 0;
            scrinput.Tick_Frequency = 5;

            scrinput.Lsb_String = "deg";
            // Shows the block corners from the raw selection coordinates, for example "Ne2:Th3", a
            // "|" line and "Ne5:Th6" on separate lines.
            scrinput.Setting_Area = "Ne" + this.DgvMapData.SelBlockCol.ToString() + ":Th" + this.DgvMapData.SelBlockRow.ToString() + "\r\n|\r\n" + "Ne" + this.DgvMapData.SelBlockCol2.ToString() + ":Th" + this.DgvMapData.SelBlockRow2.ToString();
            
            scrinput.Owner = this;
            scrinput.Show();

            return true;
        }

        //if Type is 1,set valto{min_col，min_row}-{max_col，max_row}，else if is 0,Do not set
        //if Type is 2,cell plus val
        private bool AreaSet(int type, int value)
        {
            // Type 1 writes value into every selected cell and marks data modified only where it
            // changed. Type 2 adds value to every selected cell, kept in the signed byte range so
            // that the redraw clamps it to the cell's limits, and always marks data modified.
            // Any other type does nothing. Selection bounds are inclusive on both ends.
            switch (type)
            {
                case 1:
                    for (int Col = this.DgvMapData.SelBlockCol; Col <= this.DgvMapData.SelBlockCol2; Col++)
                    {
                        for (int Row = this.DgvMapData.SelBlockRow; Row <= this.DgvMapData.SelBlockRow2; Row++)
                        {
                            int Idx = this.DgvMapData.CellToIndex(Col, Row);

                            if (m_arActiveData[Idx] != value)
                            {
                                m_arActiveData[Idx] = (sbyte)value;

                                SettingDataChanged();
                            }

                            this.DgvMapData.SetMapGridData(Col, Row);
                        }
                    }
                    break;
                case 2:
                    for (int Col = this.DgvMapData.SelBlockCol; Col <= this.DgvMapData.SelBlockCol2; Col++)
                    {
                        for (int Row = this.DgvMapData.SelBlockRow; Row <= this.DgvMapData.SelBlockRow2; Row++)
                        {
                            int Idx = this.DgvMapData.CellToIndex(Col, Row);

                            // For example a cell holding 120 with an offset of 20 gives 140, which
                            // is clamped to 127 before the cast; -120 with -20 becomes -128.
                            m_arActiveData[Idx] = (sbyte)CommonFunc.GetLimit(sbyte.MinValue, sbyte.MaxValue,
                                m_arActiveData[Idx] + value);

                            SettingDataChanged();

                            DgvMapData.SetMapGridData(Col, Row);
                        }
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Writes one raw value into the map cell at the selection start, flags a change only when
        /// it differs and always redraws that cell. Reached from WndProc.
        /// </summary>
        private bool SingleSet(int value)
        {
            int Col = this.DgvMapData.SelBlockCol;
            int Row = this.DgvMapData.SelBlockRow;

            int Idx = this.DgvMapData.CellToIndex(Col, Row);

            if (m_arActiveData[Idx] != value)
            {
                m_arActiveData[Idx] = (sbyte)value;

                SettingDataChanged();
            }

            this.DgvMapData.SetMapGridData(Col, Row);

            return true;
        }

        /// <summary>
        /// Writes one raw Ne break point at the selection start and returns false when that cell is
        /// not an X axis cell. The value is stored as received; no neighbour limits are applied in
        /// this method. Both axes are redrawn afterwards.
        /// </summary>
        private bool XGridSet(int value)
        {
            int Col = this.DgvMapData.SelBlockCol;
            int Row = this.DgvMapData.SelBlockRow;
            int Idx = 0;

            if (!this.DgvMapData.IsXGridCell(Col, Row, ref Idx))
            {
                return false;
            }

            CommonData commondata = this.m_editData.m_User.m_Com;

            if (commondata.m_arNeGridData[Idx] != value)
            {
                commondata.m_arNeGridData[Idx] = (byte)value;

                SettingDataChanged();
            }

            UpdateGridData();

            return true;
        }

        /// <summary>
        /// The Th counterpart of XGridSet, with the same false return when the selection start is
        /// not a Y axis cell.
        /// </summary>
        private bool YGridSet(int value)
        {
            int Col = this.DgvMapData.SelBlockCol;
            int Row = this.DgvMapData.SelBlockRow;
            int Idx = 0;

            if (!this.DgvMapData.IsYGridCell(Col, Row, ref Idx))
            {
                return false;
            }

            CommonData commondata = this.m_editData.m_User.m_Com;

            if (commondata.m_arThGridData[Idx] != value)
            {
                commondata.m_arThGridData[Idx] = (byte)value;

                SettingDataChanged();
            }

            UpdateGridData();

            return true;
        }

        /// <summary>
        /// The handler does not test Checked, so it also runs when this button is cleared;
        /// SetTbData calls it directly with null arguments. Each switch rebinds the grid to that
        /// map and recolours the frame.
        /// </summary>
        private void rdMap1_CheckedChanged(object sender, EventArgs e)
        {
            SetDgvMapData(1);
            pnlOuter.BackColor = rdMap1.ForeColor;
        }

        private void rdMap2_CheckedChanged(object sender, EventArgs e)
        {
            SetDgvMapData(2);
            pnlOuter.BackColor = rdMap2.ForeColor;
        }

        private void rdMap3_CheckedChanged(object sender, EventArgs e)
        {
            SetDgvMapData(3);
            pnlOuter.BackColor = rdMap3.ForeColor;
        }

        private void rdMap4_CheckedChanged(object sender, EventArgs e)
        {
            SetDgvMapData(4);
            pnlOuter.BackColor = rdMap4.ForeColor;
        }
        
        /// <summary>
        /// Shows the active map as a modal 3D graph. The Z range spans the lowest lower limit and
        /// the highest upper limit of all limit areas.
        /// </summary>
        private void btn3DGrh_Click(object sender, EventArgs e)
        {
            Form_3Dgrh form3Dgrh = new Form_3Dgrh();
            form3Dgrh.ShowInTaskbar = false;

            form3Dgrh.Edit_Data = m_editData;

            Template2Info Tp2Info = this.m_editData.m_Info.m_Tp2;
            
            sbyte lowlimit = Tp2Info.m_nLowerLimit.Min();
            sbyte uplimit = Tp2Info.m_nUpperLimit.Max();

            form3Dgrh.Map_Lower_Limit = lowlimit;
            form3Dgrh.Map_Upper_Limit = uplimit;

            form3Dgrh.X_Axis_Title = "Ne(r/min)";
            form3Dgrh.Y_Axis_Title = "TH(%)";
            form3Dgrh.Z_Axis_Title = "IG(deg)";

            form3Dgrh.Graph3DTitle = this.Parent.Text;

            //MAP切替の有無の判断が必要
            if (Tp2Info.m_nMapNum > 1)
            {
                form3Dgrh.Graph3DTitle += ": ";

                if (rdMap1.Checked == true)
                {
                    form3Dgrh.Graph3DTitle += rdMap1.Text;
                }
                else if (rdMap2.Checked == true)
                {
                    form3Dgrh.Graph3DTitle += rdMap2.Text;
                }
                else if (rdMap3.Checked == true)
                {
                    form3Dgrh.Graph3DTitle += rdMap3.Text;
                }
                else if (rdMap4.Checked == true)
                {
                    form3Dgrh.Graph3DTitle += rdMap4.Text;
                }
            }

            // Passes the array of the selected map, after any edits made so far.
            form3Dgrh.SetMapData(m_arActiveData);	// ﾏｯﾌﾟﾃﾞｰﾀ渡す

            form3Dgrh.ShowDialog();
        }

        #endregion

        #region (7) メニューメソッド(共通)

        /// <summary>
        /// Copy and paste go through CopyPaste.SwitchKey, the same path as Ctrl+C and Ctrl+V and
        /// the window messages; bForCompare is passed along with the grid.
        /// </summary>
        private void menuItem_Copy_Click(object sender, EventArgs e)
        {
            DataGridMapCustom dgrMap = this.DgvMapData;
            CopyPaste.SwitchKey(Keys.C, dgrMap, bForCompare, 0);
        }

        private void menuItem_Paste_Click(object sender, EventArgs e)
        {
            DataGridMapCustom dgrMap = this.DgvMapData;
            CopyPaste.SwitchKey(Keys.V, dgrMap, bForCompare, 0);
        }

        /// <summary>
        /// Restores values from m_Base. An axis cell at the selection start copies its single base
        /// break point; otherwise every cell of the selected block is copied from the active base
        /// map and redrawn. The block path flags a change for each cell, whether or not its value
        /// differed.
        /// </summary>
        private void menuItem_InitialValue_Click(object sender, EventArgs e)
        {
            int Row = this.DgvMapData.SelBlockRow;
            int Col = this.DgvMapData.SelBlockCol;
            int Idx = 0;

            CommonData commondataA = m_editData.m_User.m_Com;
            CommonData commondataB = m_editData.m_Base.m_Com;

            if (this.DgvMapData.IsXGridCell(Col, Row, ref Idx))
            {
                commondataA.m_arNeGridData[Idx] = commondataB.m_arNeGridData[Idx];
                SettingDataChanged();
                UpdateGridData();
            }
            else if (this.DgvMapData.IsYGridCell(Col, Row, ref Idx))
            {
                commondataA.m_arThGridData[Idx] = commondataB.m_arThGridData[Idx];
                SettingDataChanged();
                UpdateGridData();
            }            
            else 
            {
                for (Col = this.DgvMapData.SelBlockCol; Col <= this.DgvMapData.SelBlockCol2; Col++)
                {
                    for (Row = this.DgvMapData.SelBlockRow; Row <= this.DgvMapData.SelBlockRow2; Row++)
                    {
                        Idx = this.DgvMapData.CellToIndex(Col, Row);
                        m_arActiveData[Idx] = m_arActiveBase[Idx];

                        SettingDataChanged();

                        DgvMapData.SetMapGridData(Col, Row);
                    }
                }
            }
        }

        #endregion

        #region (8) ユーザ定義制御

        //=================================================
        //ﾌｧﾝｸｼｮﾝ名    ： Init_Control_String
        //処理概要     ： 初期表示の文字列をセットする。
        //入力         ：
        //出力         ：
        //備考         ：
        //=================================================
        private void Init_Control_String()
        {
            Template2Info tp2Info = m_editData.m_Info.m_Tp2;

            // With fewer than two maps there is nothing to switch, so the first two radio buttons
            // are hidden as well; otherwise each shown button gets its name from the two name
            // strings of the map info, with a string ID as third argument.
            if (tp2Info.m_nMapNum < 2)
            {
                rdMap1.Visible = false;
                rdMap2.Visible = false;
            }
            else
            {
                rdMap1.Text = Language.JudgeStr(tp2Info.m_strMap1Name_J, tp2Info.m_strMap1Name_E, StringID.STR_FORM_2_MODE_A);
                rdMap2.Text = Language.JudgeStr(tp2Info.m_strMap2Name_J, tp2Info.m_strMap2Name_E, StringID.STR_FORM_2_MODE_B);
            }

            if (tp2Info.m_nMapNum < 3)
            {
                rdMap3.Visible = false;
            }
            else
            {
                rdMap3.Text = Language.JudgeStr(tp2Info.m_strMap3Name_J, tp2Info.m_strMap3Name_E, StringID.STR_FORM_2_MODE_C);
            }

            if (tp2Info.m_nMapNum < 4)
            {
                rdMap4.Visible = false;
            }
            else
            {
                rdMap4.Text = Language.JudgeStr(tp2Info.m_strMap4Name_J, tp2Info.m_strMap4Name_E, StringID.STR_FORM_2_MODE_D);
            }

            btn3DGrh.Text = Language.GetString(StringID.STR_FORM_2_3D_INDICATION);
            lblBaseData.Text = Language.GetString(StringID.STR_FORM_2_BASE_DATA);
            lblValdData.Text = Language.GetString(StringID.STR_FORM_2_VALID_DATA);
            lblWarnData.Text = Language.GetString(StringID.STR_FORM_2_WARN_DATA);

            return;
        }

        //=================================================
        //ﾌｧﾝｸｼｮﾝ名    ： InitialLayout
        //処理概要     ： 表示位置と表示サイズを初期化する。
        //入力         ：
        //出力         ：
        //備考         ：
        //=================================================
        private void InitialLayout()
        {
            // The grid is given its fixed size first, and AdjustCellsSize can change its bounds,
            // so the legend row is placed from the resulting Bottom. For example, a Bottom of 319
            // puts the texts at 325, the swatches at 323 and the 3D button at 319.
            DgvMapData.Size = new Size(SPREAD_WIDTH, SPREAD_HEIGHT);
            DgvMapData.AdjustCellsSize();

            int bot = DgvMapData.Bottom + 6;

            lblBaseData.Location = new Point(lblBaseData.Location.X, bot);
            lblValdData.Location = new Point(lblValdData.Location.X, bot);
            lblWarnData.Location = new Point(lblWarnData.Location.X, bot);
            int clrbot = bot - 2;
            lblClrBase1.Location = new Point(lblClrBase1.Location.X, clrbot);
            lblClrBase2.Location = new Point(lblClrBase2.Location.X, clrbot);
            lblClrVald.Location = new Point(lblClrVald.Location.X, clrbot);
            lblClrWarn.Location = new Point(lblClrWarn.Location.X, clrbot);
            btn3DGrh.Location = new Point(btn3DGrh.Location.X, clrbot - 4);

            return;
        }

        /// <summary>
        /// Repoints both active arrays to the user and base arrays of map 1 to 4 and rebinds the
        /// grid. Any other number keeps the current arrays but still rebinds the grid.
        /// </summary>
        private void SetDgvMapData(int nMap)
        {
            switch (nMap)
            {
                case 1:
                    m_arActiveData = m_editData.m_User.m_Tp2.m_arMap1Data;
                    m_arActiveBase = m_editData.m_Base.m_Tp2.m_arMap1Data;
                    break;
                case 2:
                    m_arActiveData = m_editData.m_User.m_Tp2.m_arMap2Data;
                    m_arActiveBase = m_editData.m_Base.m_Tp2.m_arMap2Data;
                    break;
                case 3:
                    m_arActiveData = m_editData.m_User.m_Tp2.m_arMap3Data;
                    m_arActiveBase = m_editData.m_Base.m_Tp2.m_arMap3Data;
                    break;
                case 4:
                    m_arActiveData = m_editData.m_User.m_Tp2.m_arMap4Data;
                    m_arActiveBase = m_editData.m_Base.m_Tp2.m_arMap4Data;
                    break;
                default:
                    break;
            }

            DgvMapData.SetMapData(m_arActiveData, m_arActiveBase);
        }

        /// <summary>
        /// Maps a grid column to a raw Ne value: column 0 and below give the axis lower limit,
        /// column NeNum + 1 and above give the upper limit, and the columns between read the user
        /// break points shifted by one. With 14 points, column 3 reads entry 2 and column 15 gives
        /// the upper limit.
        /// </summary>
        private byte GetNeGridData(int mNeIdx)
        {
            CommonInfo commonInfo = m_editData.m_Info.m_Com;
            CommonData commonData = m_editData.m_User.m_Com;

            if (mNeIdx <= 0)
            {
                return commonInfo.m_nNeLowerLimit;
            }
            else if (mNeIdx >= (commonInfo.m_nNeNum + 1))
            {
                return commonInfo.m_nNeUpperLimit;
            }

            return commonData.m_arNeGridData[mNeIdx - 1];
        }

        /// <summary>
        /// The Th counterpart of GetNeGridData, using the Th limits and break points.
        /// </summary>
        private byte GetThGridData(int nThIdx)
        {
            CommonInfo commonInfo = m_editData.m_Info.m_Com;
            CommonData commonData = m_editData.m_User.m_Com;

            if (nThIdx <= 0)
            {
                return commonInfo.m_nThLowerLimit;
            }
            else if (nThIdx >= (commonInfo.m_nThNum + 1))
            {
                return commonInfo.m_nThUpperLimit;
            }

            return commonData.m_arThGridData[nThIdx - 1];
        }

        /// <summary>
        /// Marks the parent form as modified; every path that stores a value calls this.
        /// </summary>
        private void SettingDataChanged()
        {
            _editMain.SetModifiedFlg(true);
        }

        /// <summary>
        /// Built from the parent form's Location and Size; ShowInputSingle fits the axis popups
        /// within it.
        /// </summary>
        private Rectangle GetEditMainRectangle()
        {
            System.Drawing.Size size = _editMain.Size;
            return new Rectangle(_editMain.Location, size);
        }

        /// <summary>
        /// The axis break points are held in m_editData.m_User.m_Com, outside the map arrays, so
        /// each time the page becomes visible the axis cells are redrawn from there. The parent tab
        /// control then updates its scroll state and records this form's handle in its Tag.
        /// </summary>
        private void Form2_IgMap_VisibleChanged(object sender, EventArgs e)
        {
            // 自分が表示された時だけデータを更新する
            if (Visible)
            {
                UpdateGridData();

                // 親のタブコントロールからスクロールバー制御
                Control parent = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (parent != null)
                {
                    (parent as TabCtrol).SetScrollStatus();
                    parent.Tag = this.Handle;
                }
            }
        }

        /// <summary>
        /// Leaving the grid clears the over-grid flag before ReOpenScrollForm runs, so that call
        /// can reopen popups for a changed selection but never takes the dismiss path.
        /// </summary>
        private void DgvMapData_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                _editMain.ScrollForm.IsOverReOpenArea = false;               
                ReOpenScrollForm();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Outside compare mode, entering the grid sets the flag that lets ReOpenScrollForm dismiss
        /// the open popups.
        /// </summary>
        private void DgvMapData_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // 比較画面用
                if (bForCompare)
                {
                    return;
                }

                _editMain.ScrollForm.IsOverReOpenArea = true;
            }
            catch (Exception ex)
            { }
        }

        private void DgvMapData_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (!m_bInitFinished) { return; }

                // 比較画面用
                if (bForCompare)
                {
                    return;
                }

                _selectionchanged = true;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Releasing the right button discards the registered popups by replacing ScrollForm, since
        /// a context menu follows; any other button lets ReOpenScrollForm follow the new selection.
        /// </summary>
        private void DgvMapData_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    _editMain.ScrollForm = new Form_EditMain.ScrollForms();
                }
                else
                {
                    ReOpenScrollForm();
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Only acts when a popup is registered and was not closed normally. A changed selection
        /// reopens the single or area popup for it; an unchanged selection with the pointer over
        /// the grid discards the popups and returns false. Compare mode returns false at once, and
        /// every other path returns true.
        /// </summary>
        private bool ReOpenScrollForm()
        {
            // 比較画面用
            if (bForCompare)
            {
                return false;
            }

            if (_editMain.ScrollForm.HasScroll && !_editMain.ScrollForm.IsClosedNomally)
            {
                if (_selectionchanged)
                {
                    if (DgvMapData.SelectedCells.Count == 1)
                    {
                        ShowInputSingle();

                        _selectionchanged = false;
                    }
                    else
                    {
                        ShowInputArea(Form_ScrollInputArea.DataSettingTypes.None);

                        _selectionchanged = false;
                    }
                }
                else
                {
                    if (_editMain.ScrollForm.IsOverReOpenArea)
                    {
                        _editMain.ScrollForm = new Form_EditMain.ScrollForms();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Typing into a cell starts a direct edit: the flag and current value are recorded for
        /// CellValueChanged, and the registered popups are dropped so ReOpenScrollForm does not
        /// bring them back.
        /// </summary>
        private void DgvMapData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                _isUserEdit = true;
                _userEditData = DgvMapData.CurrentCell.Value;

                _editMain.ScrollForm = new Form_EditMain.ScrollForms();
            }
            catch
            { }
        }

        /// <summary>
        /// By this point the commit has raised CellValueChanged, which stored the entered value in
        /// _userEditData. Assigning it to each selected cell raises CellValueChanged again for that
        /// cell, so every copy is validated and clamped by its own rules.
        /// </summary>
        private void DgvMapData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                _isUserEdit = false;

                // 複数セルが選択された状態でユーザーが編集したら、
                // 同じデータを選択状態のセルに入力する
                if (DgvMapData.SelectedCells.Count <= 1) return;

                foreach (DataGridViewCell item in DgvMapData.SelectedCells)
                {
                    item.Value = _userEditData;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Tab out of the grid hands focus to the parent form, and Ctrl+C or Ctrl+V are handled
        /// here instead of by the grid. The two mouse-and-control combinations go straight to the
        /// base handler. Arrow keys move between map buttons when one has focus and are otherwise
        /// swallowed unless the grid has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // フォーカス移動
            if (keyData == Keys.Tab &&
                (DgvMapData.Focused || DgvMapData.IsCurrentCellInEditMode))
            {
                _editMain.FouceFirstControl();
                return true;
            }
            // コピー
            else if (keyData == (Keys.C | Keys.Control))
            {
                DataGridMapCustom dgrMap = this.DgvMapData;
                CopyPaste.SwitchKey(Keys.C, dgrMap, bForCompare, 0);
                return true;
            }
            // ペースト
            else if (keyData == (Keys.V | Keys.Control))
            {
                DataGridMapCustom dgrMap = this.DgvMapData;
                CopyPaste.SwitchKey(Keys.V, dgrMap, bForCompare, 0);
                return true;
            }
            // 制御キーが混じった特殊キー制御を通過させる
            else if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control) ||
                keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    if (m_editData.m_Info.m_Tp2.m_nMapNum > 1)
                    {
                        // rdMap1 appears at both ends so both directions wrap. With three maps and
                        // rdMap3 focused, Down skips the hidden rdMap4 and lands on the trailing
                        // rdMap1; with rdMap1 focused, Up matches the trailing entry at index 4
                        // and steps back past rdMap4 to rdMap3.
                        RadioButton[] rb = { rdMap1, rdMap2, rdMap3, rdMap4, rdMap1 };  //ver1_0_3_3 RDmap1をループ用としてその次に追加した

                        if ((keyData & Keys.KeyCode) == Keys.Down || (keyData & Keys.KeyCode) == Keys.Right)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                if (rb[i].Focused)
                                {
                                    for (int n = i + 1; n < rb.Length; n++) //ver1_0_3_3 ブロック変更  4→5(rb.lenth変わるから)
                                    {
                                        if (rb[n].Visible) //Ivisible = False判定 ver1_0_3_3 ブロック変更
                                        {
                                            rb[n].Focus();
                                            rb[n].Checked = true;
                                            break;
                                        }
                                    }
                                    // The key counts as handled even when no visible button was
                                    // found to move to.
                                    return true;
                                }
                            }
                        }
                        if ((keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Left)
                        {
                            for (int i = 1; i < 5; i++) //ver1_0_3_3 最大4変わらないので一つ追加 4→5
                            {
                                if (rb[i].Focused)
                                {
                                    for (int n = i - 1; n >= 0; n--)
                                    {
                                        if (rb[n].Visible) //Ivisible = False判定 ver1_0_3_3 ブロック変更
                                        {
                                            rb[n].Focus();
                                            rb[n].Checked = true;
                                            break;
                                        }
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                    // Reached when no map button had focus or only one map exists; the key is
                    // dropped unless the grid has focus, in which case the base handler moves the
                    // current cell.
                    if (!DgvMapData.Focused)//どれも当てはまらなかったら何もキーを捨てる
                        return true;
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Custom message numbers drive edits from outside this form. WParam carries the AreaSet
        /// type and LParam the value for the set messages. Handled messages are not passed to the
        /// base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            DataGridMapCustom dgrMap = this.DgvMapData;
            switch (m.Msg)
            {
                case 1281://Copy要求受け取り
				   CopyPaste.SwitchKey(Keys.C, dgrMap, bForCompare, 0);
                   break;

                case 1282://Paste要求受け取り
				    CopyPaste.SwitchKey(Keys.V, dgrMap, bForCompare, 0);
                    break;

                case 1283://エリア入力要求受け取り
                    // WParam selects the AreaSet mode: 1 writes the value, 2 adds it and any other
                    // number changes nothing.
                    AreaSet((int)m.WParam, (int)m.LParam);
                    break;

                case 1286://SingleCellSet
                    SingleSet((int)m.LParam);
                    break;

                case 1284://XGridCellSet
                    XGridSet((int)m.LParam);
                    break;

                case 1285://YGridCellSet
                    YGridSet((int)m.LParam);
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// The interface members map straight onto the form's own Show, TopLevel and Parent.
        /// </summary>
        void Form_Interface.Show()
        {
            this.Show();
        }

        bool Form_Interface.TopLevel
        {
            get
            {
                return TopLevel;
            }
            set
            {
                TopLevel = value;
            }
        }

        Control Form_Interface.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Parent = value;
            }
        }
        #endregion

        #region (9) 呼出し元メソッド
        /// <summary>
        /// Runs the Load handler directly, so the full setup, grid initialisation and parent lookup
        /// included, happens now; if the Load event also fires, the setup runs again.
        /// </summary>
        public void Init()
        {
            this.Form2_IgMap_Load(null, null);
        }

		/// <summary>
		/// Switches to map 1 to 4 by calling the radio handlers directly, which rebinds the grid
		/// and recolours the frame without changing which radio button is checked. Other numbers do
		/// nothing.
		/// </summary>
		public void SetTbData(int num)
		{
            switch (num)
            {
                case 1:
                    rdMap1_CheckedChanged(null, null);
                    break;

                case 2:
                    rdMap2_CheckedChanged(null, null);
                    break;

                case 3:
                    rdMap3_CheckedChanged(null, null);
                    break;

                case 4:
                    rdMap4_CheckedChanged(null, null);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Redraws every X and Y axis cell from the stored break points; map cells are redrawn one
        /// at a time by the callers.
        /// </summary>
        private void UpdateGridData()
        {
            DgvMapData.SetXGridData();
            DgvMapData.SetYGridData();
        }

        /// <summary>
        /// Returns true when any map in use has a value outside its warning band. Map 1 is always
        /// checked, and maps 2 to 4 only when the map count reaches them.
        /// </summary>
        public bool WarningCheck()
        {           
            Template2Data tp2Data = m_editData.m_User.m_Tp2;

            if (WarningCheck(tp2Data.m_arMap1Data)) return true;

            if (m_editData.m_Info.m_Tp2.m_nMapNum > 1 && WarningCheck(tp2Data.m_arMap2Data)) return true;

            if (m_editData.m_Info.m_Tp2.m_nMapNum > 2 && WarningCheck(tp2Data.m_arMap3Data)) return true;

            if (m_editData.m_Info.m_Tp2.m_nMapNum > 3 && WarningCheck(tp2Data.m_arMap4Data)) return true;

            return false;
        }

        /// <summary>
        /// Walks every grid point, the edge points at the axis limits included. rw is the row width
        /// (NeNum + 2) and cl the number of Th rows (ThNum + 2), so with 14 Ne and 10 Th points 16
        /// × 12 = 192 values are checked. Column 3 of row 2 is index 35, the same layout as
        /// CellValueChanged. Stops at the first value outside the band.
        /// </summary>
        public bool WarningCheck(sbyte[] arrMapData)
        {
            int rw = m_editData.m_Info.m_Com.m_nNeNum + 2;
            int cl = m_editData.m_Info.m_Com.m_nThNum + 2;

            int index = 0;
            sbyte lowWarning = 0;
            sbyte upWarning = 0;

            byte neData = 0;
            byte thData = 0;

            for (int c = 0; c < rw; c++)
            {
                // 回転数を取得
                neData = GetNeGridData(c);

                for (int r = 0; r < cl; r++)
                {
                    // トルクを取得
                    thData = GetThGridData(r);

                    GetWarningSingle(neData, thData, ref lowWarning, ref upWarning);

                    index = (r * rw) + c;

                    if (arrMapData[index] < lowWarning || arrMapData[index] > upWarning)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        //ver1_0_8 limit & warningの仕様変更に伴い、メソッド（GetLimitMulti、GetWarningSingle、GetLimitSingle）を変更

        private bool GetLimitMulti(int stCol, int stRow, int edCol, int edRow, ref sbyte lowLimit, ref sbyte upLimit)
        {
            lowLimit = sbyte.MaxValue;
            upLimit = sbyte.MinValue;

            sbyte lolimit = 0;
            sbyte uplimit = 0;

            //入力選択全てのマップ上下限対象マップデータを探す（最小下限、最大上限）
            for (int col = stCol; col <= edCol; col++)
            {
                int colgriddata = this.DgvMapData.GetXGridData(col);

                for (int row = stRow; row <= edRow; row++)
                {
                    int rowgriddata = this.DgvMapData.GetYGridData(row);
                    
                    this.GetLimitSingle(colgriddata, rowgriddata, ref lolimit, ref uplimit);

                    if (lowLimit > lolimit)  lowLimit = lolimit;
                    if (upLimit < uplimit)  upLimit = uplimit;
                }
            }
            return true;
        }

        /// <summary>
        /// Splits the map into a 3×3 grid of warning areas. The Ne thresholds choose a band of 0, 1
        /// or 2 and the Th thresholds add 0, 3 or 6, giving indices 0 to 8. For example, ne above
        /// m_nWarningChgNe2 with th between m_nWarningChgTh1 and m_nWarningChgTh2 uses entry 5.
        /// Always returns true.
        /// </summary>
        private bool GetWarningSingle(int ne, int th, ref sbyte lowWarning, ref sbyte upWarning)
        {
            Template2Info tp2Info = m_editData.m_Info.m_Tp2;

            if (tp2Info.m_nWarningChgNe2 > 0 && ne >= tp2Info.m_nWarningChgNe2)
            {
                //対象セルはマップ上設定警報値№３エリアにある

                if (tp2Info.m_nWarningChgTh2 > 0 && th >= tp2Info.m_nWarningChgTh2)
                {
                    //対象セルはマップ上設定警報値№９エリアにある

                    //警報値-9
                    lowWarning = tp2Info.m_nLowerWarning[8];
                    upWarning = tp2Info.m_nUpperWarning[8];
                }
                else if (tp2Info.m_nWarningChgTh1 > 0 && th >= tp2Info.m_nWarningChgTh1)
                {
                    //対象セルはマップ上設定警報値№６エリアにある

                    //警報値-6
                    lowWarning = tp2Info.m_nLowerWarning[5];
                    upWarning = tp2Info.m_nUpperWarning[5];
                }
                else
                {
                    //警報値-3
                    lowWarning = tp2Info.m_nLowerWarning[2];
                    upWarning = tp2Info.m_nUpperWarning[2];
                }
            }
            else if (ne >= tp2Info.m_nWarningChgNe1)
            {
                //対象セルはマップ上設定警報値№２エリアにある

                if (tp2Info.m_nWarningChgTh2 > 0 && th >= tp2Info.m_nWarningChgTh2)
                {
                    //対象セルはマップ上設定警報値№８エリアにある

                    //警報値-8
                    lowWarning = tp2Info.m_nLowerWarning[7];
                    upWarning = tp2Info.m_nUpperWarning[7];
                }
                else if (tp2Info.m_nWarningChgTh1 > 0 && th >= tp2Info.m_nWarningChgTh1)
                {
                    //対象セルはマップ上設定警報値№５エリアにある

                    //警報値-5
                    lowWarning = tp2Info.m_nLowerWarning[4];
                    upWarning = tp2Info.m_nUpperWarning[4];
                }
                else
                {
                    //警報値-2
                    lowWarning = tp2Info.m_nLowerWarning[1];
                    upWarning = tp2Info.m_nUpperWarning[1];
                }
            }
            else if (tp2Info.m_nWarningChgTh2 > 0 && th >= tp2Info.m_nWarningChgTh2)
            {
                //対象セルはマップ上設定警報値№７エリアにある

                //警報値-7
                lowWarning = tp2Info.m_nLowerWarning[6];
                upWarning = tp2Info.m_nUpperWarning[6];
            }
            else if (tp2Info.m_nWarningChgTh1 > 0 && th >= tp2Info.m_nWarningChgTh1)
            {
                //対象セルはマップ上設定警報値№４エリアにある

                //警報値-4
                lowWarning = tp2Info.m_nLowerWarning[3];
                upWarning = tp2Info.m_nUpperWarning[3];
            }
            else
            {
                //警報値-1
                lowWarning = tp2Info.m_nLowerWarning[0];
                upWarning = tp2Info.m_nUpperWarning[0];
            }
            return true;
        }

        /// <summary>
        /// Chooses the limit entry with the same 3×3 layout as GetWarningSingle, using the limit
        /// thresholds, each applied only when it is above zero. When all four thresholds are zero
        /// or below, every cell uses entry 0 and the method returns at once.
        /// </summary>
        private bool GetLimitSingle(int ne, int th, ref sbyte lolimit, ref sbyte upLimit)
        {
            Template2Info tp2Info = m_editData.m_Info.m_Tp2;

            //対象セルはマップ上設定警報値１エリアにある
            //内部制限値１の値

            lolimit = tp2Info.m_nLowerLimit[0];
            upLimit = tp2Info.m_nUpperLimit[0];

            //内部制限値変更点Neが未設定の場合、【回転数による内部制限値変更点】が無い事になる
            //Thが未設定の場合、【負荷による内部制限値変更点】が無い事になる

            if (tp2Info.m_nLimitChgNe1 <= 0 && tp2Info.m_nLimitChgTh1 <= 0 &&
                tp2Info.m_nLimitChgNe2 <= 0 && tp2Info.m_nLimitChgTh2 <= 0)
            {
                return true;
            }

            if (tp2Info.m_nLimitChgNe2 > 0 && ne >= tp2Info.m_nLimitChgNe2)
            {
                //対象セルはマップ上設定警報値３エリアにある

                if (tp2Info.m_nLimitChgTh2 > 0 && th >= tp2Info.m_nLimitChgTh2)
                {
                    //対象セルはマップ上設定警報値９エリアにある

                    //マップ上設定内部制限値９の値
                    lolimit = tp2Info.m_nLowerLimit[8];
                    upLimit = tp2Info.m_nUpperLimit[8];
                }
                else if (tp2Info.m_nLimitChgTh1 > 0 && th >= tp2Info.m_nLimitChgTh1)
                {
                    //対象セルはマップ上設定警報値６エリアにある

                    //マップ上設定内部制限値６の値
                    lolimit = tp2Info.m_nLowerLimit[5];
                    upLimit = tp2Info.m_nUpperLimit[5];
                }
                else
                {
                    //マップ上設定内部制限値３の値
                    lolimit = tp2Info.m_nLowerLimit[2];
                    upLimit = tp2Info.m_nUpperLimit[2];
                }
            }
            else if (tp2Info.m_nLimitChgNe1 > 0 && ne >= tp2Info.m_nLimitChgNe1)
            {
                //対象セルはマップ上設定警報値２エリアにある

                if (tp2Info.m_nLimitChgTh2 > 0 && th >= tp2Info.m_nLimitChgTh2)
                {
                    //対象セルはマップ上設定警報値８エリアにある

                    //マップ上設定内部制限値８の値
                    lolimit = tp2Info.m_nLowerLimit[7];
                    upLimit = tp2Info.m_nUpperLimit[7];
                }
                else if (tp2Info.m_nLimitChgTh1 > 0 && th >= tp2Info.m_nLimitChgTh1)
                {
                    //対象セルはマップ上設定警報値５エリアにある

                    //マップ上設定内部制限値５の値
                    lolimit = tp2Info.m_nLowerLimit[4];
                    upLimit = tp2Info.m_nUpperLimit[4];
                }
                else
                {
                    //マップ上設定内部制限値２の値
                    lolimit = tp2Info.m_nLowerLimit[1];
                    upLimit = tp2Info.m_nUpperLimit[1];
                }
            }
            else if (tp2Info.m_nLimitChgTh2 > 0 && th >= tp2Info.m_nLimitChgTh2)
            {
                //対象セルはマップ上設定警報値７エリアにある

                //マップ上設定内部制限値７の値
                lolimit = tp2Info.m_nLowerLimit[6];
                upLimit = tp2Info.m_nUpperLimit[6];
            }
            else if (tp2Info.m_nLimitChgTh1 > 0 && th >= tp2Info.m_nLimitChgTh1)
            {
                //対象セルはマップ上設定警報値４エリアにある

                //マップ上設定内部制限値４の値
                lolimit = tp2Info.m_nLowerLimit[3];
                upLimit = tp2Info.m_nUpperLimit[3];
            }
            else
            {
                //マップ上設定内部制限値１の値
                lolimit = tp2Info.m_nLowerLimit[0];
                upLimit = tp2Info.m_nUpperLimit[0];
            }
            return true;
        }

        #endregion

    }
}
