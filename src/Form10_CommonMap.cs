/*
 * Shows and edits a two-axis byte map for the definition chosen by m_nOrderId, plus further maps
 * picked by up to six radio buttons, which may come from other definitions listed in
 * InsertOrderID. Load copies the Info, User and Base entries for the current definition into
 * ComTp1Info, ComTp1Data and ComTp1Base. It then builds RadioOrderPair and the radio labels,
 * chooses the active data and base arrays, and fills the DgvMapData grid. Edits arrive through
 * cell-value changes, context-menu pop-ups and window messages, and each accepted change writes
 * into the shared FST_Data arrays and raises the modified flag on _editMain. m_bInitFinished is
 * false while the grid is being refilled, so those refills are not stored or flagged as edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace TorsaRo
{
    /// <summary>
    /// 共通規格の2軸マップ表示画面
    /// </summary>
    public partial class Form10_CommonMap : Form, Form_Interface
    {
        /// <summary>
        /// Bundle returned by DataView. It holds the grid control, the three unit labels and the X
        /// caption label. For lblY it holds the Y caption string, not the label control, because
        /// that caption is drawn in lblY_Paint rather than kept in the label's Text.
        /// </summary>
        public class InputData
        {
            public Object lblMapunit;
            public Object lblYunit;
            public Object lblXunit;
            public Object lblY;
            public Object lblX;
            public Object dv;
        }
        /// <summary>
        /// Index of the main definition in m_ComTp1 of the Info, User and Base sections. It is set
        /// through Order_ID and read by Load, and InitRadioButtonString gives it to the first radio
        /// slots of RadioOrderPair.
        /// </summary>
        private int m_nOrderId;

        /// <summary>
        /// SelectionChanged sets this once loading is done, outside compare mode. It is cleared
        /// after an input pop-up is shown. ReOpenScrollForm uses it to choose between reopening a
        /// pop-up for the new selection and resetting the scroll form state.
        /// </summary>
        bool _selectionchanged;

        /// <summary>
        /// 初期化完了フラグ
        /// </summary>
        private bool m_bInitFinished;

        /// <summary>
        /// マップエリアの幅
        /// </summary>
        private const int SPREAD_WIDTH = 900;
        /// <summary>
        /// マップエリアの高さ
        /// </summary>
        private const int SPREAD_HEIGHT = 280;
        /// <summary>
        /// ラジオボタンの最大数
        /// </summary>
        private const int MAX_RADIOBUTTON_COUNT = 6;

        /// <summary>
        /// 共通テーブルUI定義型情報
        /// </summary>
        private CommonTemplate1Info ComTp1Info { get; set; } = new CommonTemplate1Info();
        /// <summary>
        /// 共通テーブルユーザー定義情報
        /// </summary>
        private CommonTemplate1Data ComTp1Data { get; set; } = new CommonTemplate1Data();
        /// <summary>
        /// 共通テーブルベース定義情報
        /// </summary>
        private CommonTemplate1Data ComTp1Base { get; set; } = new CommonTemplate1Data();
        /** 編集データ */
        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// アクティブマップのデータ
        /// </summary>
        private byte[] m_arActiveData = new byte[] { };
        /// <summary>
        /// アクティブマップのベースデータ
        /// </summary>
        private byte[] m_arActiveBase = new byte[] { };
        /// <summary>
        /// Y軸ラベルボックスの文言
        /// </summary>
        private String m_strYlabel = "";


        /// <summary>
        /// Starts as a new Form_EditMain instance, so SetModifiedFlg and ScrollForm access have an
        /// object to work on. Load replaces it with the Form_EditMain found among the parent
        /// controls, when there is one.
        /// </summary>
        private Form_EditMain _editMain = new Form_EditMain();

        /// <summary>
        /// カーソル表示位置のタブ順と定義IDの紐付け格納
        /// </summary>
        private Dictionary<int, int> RadioOrderPair { get; set; } = new Dictionary<int, int>()
        {
            { 0, -1 },
            { 1, -1 },
            { 2, -1 },
            { 3, -1 },
            { 4, -1 },
            { 5, -1 }
        };
        //基本の2つラジオボタンの後に表示する用のラジオボタン追加部分
        private List<System.Windows.Forms.RadioButton> _radioButtons = new List<RadioButton>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Form10_CommonMap()
        {
            // Load reads both properties, so callers have to set them through their public setters
            // after construction and before the form loads.
            bForCompare = false;
            IsHeaderDiff = false;
            InitializeComponent();

            // List position i stands for rdMap(i+1). RadioOrderPair keys, SetDgvMapData,
            // SetTbData, bDiffList and the arrow-key handling all index the radio buttons by this
            // position.
            _radioButtons = new List<RadioButton>()
            {
                this.rdMap1,
                this.rdMap2,
                this.rdMap3,
                this.rdMap4,
                this.rdMap5,
                this.rdMap6
            };

        }
        /// <summary>
        /// ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form10_CommonMap_Load(object sender, System.EventArgs e)
        {

            // If Edit_Data was assigned null, a new FST_Data is created so the m_ComTp1 lookups
            // below have an object to read.
            if (this.m_editData == null)
            {
                this.m_editData = new FST_Data();
            }

            // The three sections are indexed by the same order id, so Info, User and Base stay
            // aligned for one definition. SwitchMapDataByRadioButton replaces all three when
            // another radio is chosen.
            ComTp1Info = m_editData.m_Info.m_ComTp1[m_nOrderId];
            ComTp1Data = m_editData.m_User.m_ComTp1[m_nOrderId];
            ComTp1Base = m_editData.m_Base.m_ComTp1[m_nOrderId];

            // Order matters here. InitRadioButtonString fills RadioOrderPair, which
            // SetDgvMapData(0) and InitMapData(0) then read. SetDgvMapData must run before
            // InitMapData because it picks the m_arActiveData and m_arActiveBase arrays that
            // InitMapData hands to the grid.
            InitRadioButtonString();
            Init_Control_String();
            this.InitMapString();
            SetDgvMapData(0);

            // 比較画面の場合
            if (bForCompare)
            {
                // In compare mode the grid is prepared for comparison, and the changed-data legend
                // switches to yellow with compare wording.
                DgvMapData.PrepareViewForCompare(true);
                this.lblClrVald.BackColor = Color.Yellow;
                this.lblValdData.Text = Language.GetString(StringID.STR_FORM_2_VALID_DATA_COMPARE);
                // Entry i of bDiffList belongs to _radioButtons[i]. A false entry marks that map
                // as differing, and its radio button is shaded yellow.
                if (bDiffList != null)
                {
                    for (int i = 0; i < bDiffList.Count; i++)
                    {
                        if (!bDiffList[i])
                        {
                            _radioButtons[i].BackColor = Color.Yellow;
                        }
                    }
                }
            }

            // Runs after the compare setup because InitMapData copies the legend swatch colours
            // into the grid. In compare mode this includes the yellow set just above as the
            // effective colour.
            this.InitMapData(0);
            // The outer frame takes the selected radio's text colour, so the border shows which
            // map is active. rdMap_CheckedChanged does the same when the map is switched.
            this.pnlOuter.BackColor = this.rdMap1.ForeColor;

            // Layout runs after InitMapData because it resizes the grid cells and then reads their
            // positions to place the axis captions and unit labels.
            this.InitialLayout();
            // Until the main window is found, _editMain is a placeholder instance. m_bInitFinished is
            // set only after this, so nothing before this point is flagged as modified.
            var parentCtrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            // If no Form_EditMain parent is found, the instance created at construction is kept,
            // and the modified flag and scroll-form state go to that object.
            if (parentCtrl != null)
            {
                this._editMain = parentCtrl as Form_EditMain;
            }
            this.m_bInitFinished = true;
        }


        /// <summary>
        /// Mapデータの値確定時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvMapData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Grid column indices are shifted down by one into the coordinates that the DgvMapData
            // helpers take (IsXGridCell, GetCellValue, SetCellValue and the rest). CellMouseDown
            // applies the same shift, and the row index is used unchanged.
            int x = e.ColumnIndex - 1;
            int y = e.RowIndex;
            int gridIndex = 0;

            // The cell is tested in order: X breakpoint, then Y breakpoint, then map cell. Each
            // axis branch returns on its own. IsXGridCell reports the breakpoint position through
            // gridIndex.
            if (DgvMapData.IsXGridCell(x, y, ref gridIndex))
            {
                // The grid raises CellValueChanged while it is being filled during load and map
                // switching. m_bInitFinished is false then, so those writes are neither stored nor
                // flagged as edits.
                if (!this.m_bInitFinished)
                {
                    return;
                }
                try
                {
                    double num = Convert.ToDouble(DgvMapData.GetCellValue(x, y));
                    byte upperLimit = 0;
                    byte lowerLimit = 0;
                    // The bounds keep the X breakpoints strictly increasing. A breakpoint must be
                    // at least one raw step above its left neighbour and one below its right
                    // neighbour. The first one is floored one step above the axis lower limit. The
                    // last one is capped at the axis upper limit, or one step below it when
                    // GetMaxColVisable returns true. With neighbours 0x20 and 0x30, the allowed
                    // raw range is 0x21 to 0x2F.
                    if (gridIndex == this.ComTp1Info.m_X.m_nNum - 1)
                    {
                        if (DgvMapData.GetMaxColVisable() == false)
                        {
                            upperLimit = this.ComTp1Info.m_X.m_nUpperLimit;
                        }
                        else
                        {
                            upperLimit = (byte)(ComTp1Info.m_X.m_nUpperLimit - 1);
                        }
                    }
                    else
                    {
                        upperLimit = (byte)(this.ComTp1Data.m_arXGridData[gridIndex + 1] - 1);
                    }
                    if (gridIndex == 0)
                    {
                        lowerLimit = (byte)(ComTp1Info.m_X.m_nLowerLimit + 1);
                    }
                    else
                    {
                        lowerLimit = (byte)(this.ComTp1Data.m_arXGridData[gridIndex - 1] + 1);
                    }
                    // The bounds are converted with Hex2Phy because the typed value is in physical
                    // units, and the comparison and limiting happen in those units.
                    double dbllowerlimit = this.ComTp1Info.m_X.Hex2Phy(lowerLimit);
                    double dblupperlimit = this.ComTp1Info.m_X.Hex2Phy(upperLimit);
                    // When the neighbours leave no room (the lower bound is above the upper one),
                    // the cell is reset to the text of the stored breakpoint and nothing is
                    // written.
                    if (dbllowerlimit > dblupperlimit)
                    {
                        string str = this.ComTp1Info.m_X.Hex2PhyStr(this.ComTp1Data.m_arXGridData[gridIndex]);
                        DgvMapData.SetCellValue(x, y, str);
                        return;
                    }
                    // CommonFunc.GetLimit is given the physical bounds and the typed value. Its
                    // result, not the raw entry, goes to Phy2Hex and becomes the stored byte.
                    num = CommonFunc.GetLimit(dbllowerlimit, dblupperlimit, num);
                    byte data = this.ComTp1Info.m_X.Phy2Hex(num);
                    // The modified flag is raised only when the resulting byte differs from the
                    // stored one. Retyping the same value, or one that converts to the same byte,
                    // leaves the data unmarked.
                    if (this.ComTp1Data.m_arXGridData[gridIndex] != data)
                    {
                        this.ComTp1Data.m_arXGridData[gridIndex] = data;
                        this.SettingDataChanged();
                    }
                    // SetXGridData(x) runs whether or not the byte changed, so the axis cells are
                    // refreshed from the stored breakpoints after every accepted entry.
                    DgvMapData.SetXGridData(x);
                    return;
                }
                catch (Exception)
                {
                    DgvMapData.SetXGridData(x);
                    return;
                }

            }

            // This branch mirrors the X branch, using the Y definition and m_arYGridData. Unlike
            // X, the last Y breakpoint is always capped one step below the axis upper limit, with
            // no check of a visible extra row.
            if (DgvMapData.IsYGridCell(x, y, ref gridIndex))
            {
                if (!this.m_bInitFinished)
                {
                    return;
                }
                try
                {
                    double num = Convert.ToDouble(DgvMapData.GetCellValue(x, y));
                    byte upperLimit = 0;
                    byte lowerLimit = 0;
                    if (gridIndex == this.ComTp1Info.m_Y.m_nNum - 1)
                    {
                        upperLimit = (byte)(this.ComTp1Info.m_Y.m_nUpperLimit - 1);
                    }
                    else
                    {
                        upperLimit = (byte)(this.ComTp1Data.m_arYGridData[gridIndex + 1] - 1);
                    }
                    if (gridIndex == 0)
                    {
                        lowerLimit = (byte)(this.ComTp1Info.m_Y.m_nLowerLimit + 1);
                    }
                    else
                    {
                        lowerLimit = (byte)(this.ComTp1Data.m_arYGridData[gridIndex - 1] + 1);
                    }
                    double dbllowerlimit = this.ComTp1Info.m_Y.Hex2Phy(lowerLimit);
                    double dblupperlimit = this.ComTp1Info.m_Y.Hex2Phy(upperLimit);
                    if (dbllowerlimit > dblupperlimit)
                    {
                        string str = this.ComTp1Info.m_Y.Hex2PhyStr(this.ComTp1Data.m_arYGridData[gridIndex]);
                        DgvMapData.SetCellValue(x, y, str);
                        return;
                    }
                    num = CommonFunc.GetLimit(dbllowerlimit, dblupperlimit, num);
                    byte data = this.ComTp1Info.m_Y.Phy2Hex(num);
                    if (this.ComTp1Data.m_arYGridData[gridIndex] != data)
                    {
                        this.ComTp1Data.m_arYGridData[gridIndex] = data;
                        this.SettingDataChanged();
                    }
                    DgvMapData.SetYGridData(y);
                    return;
                }
                catch (Exception)
                {
                    DgvMapData.SetYGridData(y);
                    return;
                }

            }
            // Reached only by cells that are not axis cells, because both axis branches return.
            // Map writes are skipped while the grid is being filled.
            if (!this.m_bInitFinished)
            {
                return;
            }
            if (DgvMapData.IsMapCell(x, y))
            {
                try
                {
                    int cellX = 0;
                    int cellY = 0;
                    DgvMapData.CellToGrid(x, y, ref cellX, ref cellY);
                    // Map bytes are stored row by row, with m_X.m_nNum + 2 entries per row. Those
                    // are the breakpoints plus one position each for the axis lower and upper
                    // limit, as in GetXGridData. With 6 X breakpoints a row holds 8 entries, so
                    // grid cell (5, 1) is index 1*8+5 = 13.
                    gridIndex = cellY * (this.ComTp1Info.m_X.m_nNum + 2) + cellX;
                    double num = Convert.ToDouble(DgvMapData.GetCellValue(x, y));
                    // Map entries are bounded by the map definition's own lower and upper limits,
                    // converted to physical units. The four warning ranges are not applied here.
                    num = CommonFunc.GetLimit(this.ComTp1Info.m_Map.Hex2Phy(this.ComTp1Info.m_Map.m_nLowerLimit), this.ComTp1Info.m_Map.Hex2Phy(this.ComTp1Info.m_Map.m_nUpperLimit), num);
                    byte data = this.ComTp1Info.m_Map.Phy2Hex(num);
                    if (this.m_arActiveData[gridIndex] != data)
                    {
                        this.m_arActiveData[gridIndex] = data;
                        SettingDataChanged();
                    }
                    DgvMapData.SetMapGridData(x, y);

                }
                catch (Exception)
                {
                    DgvMapData.SetMapGridData(x, y);
                }
            }
        }
        /// <summary>
        /// Mapデータセルをクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvMapData_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            int selBlockRow = 0;
            int selBlockCol = 0;
            int grid = 0;
            selBlockRow = e.RowIndex;
            selBlockCol = e.ColumnIndex - 1;
            // Only a right click is handled. It selects the clicked cell where needed and opens
            // either the single-cell menu or the area menu, depending on the kind of cell.
            if (e.Button == MouseButtons.Right)
            {
                if (DgvMapData.IsXGridCell(selBlockCol, selBlockRow, ref grid))
                {
                    // Axis cells get no menu when the X definition's m_nDataFix is positive.
                    // IsXYDataFixed reads only that value, and it governs both axes.
                    if (IsXYDataFixed())
                    {
                        return;
                    }
                    // The selection collapses to the clicked axis cell and that cell becomes
                    // current. The menu handlers read SelBlockCol and SelBlockRow, so they then
                    // point at this cell.
                    DgvMapData.SetSelection(selBlockCol, selBlockRow, selBlockCol, selBlockRow);
                    DgvMapData.SetActiveCell(selBlockCol, selBlockRow);
                    this.menuPopup_SingleSet.Show(Control.MousePosition);
                }
                else if (DgvMapData.IsYGridCell(selBlockCol, selBlockRow, ref grid))
                {
                    if (IsXYDataFixed())
                    {
                        return;
                    }
                    DgvMapData.SetSelection(selBlockCol, selBlockRow, selBlockCol, selBlockRow);
                    DgvMapData.SetActiveCell(selBlockCol, selBlockRow);
                    this.menuPopup_SingleSet.Show(Control.MousePosition);
                }
                else if (DgvMapData.IsMapCell(selBlockCol, selBlockRow))
                {
                    // If the selection is a single block, the current cell moves to the clicked
                    // map cell. A multi-cell selection is left as it is, so a right click inside
                    // it can open the area menu.
                    if (DgvMapData.SelBlockCol == DgvMapData.SelBlockCol2
                        && DgvMapData.SelBlockRow == DgvMapData.SelBlockRow2)
                    {
                        DgvMapData.SetActiveCell(selBlockCol, selBlockRow);
                    }

                    // AdjustSelectArea runs before the count check. The number of selected cells
                    // then decides between the single menu and the area menu.
                    DgvMapData.AdjustSelectArea();
                    if (DgvMapData.SelectedCells.Count == 1)
                    {
                        this.menuPopup_SingleSet.Show(Control.MousePosition);
                    }
                    else
                    {
                        this.menuPopup_AreaSet.Show(Control.MousePosition);
                    }
                }
                // In compare mode, every menu entry that writes data is disabled: scroll input,
                // area and offset setting, both interpolations, both pastes and both restores. The
                // copy entries stay enabled.
                if (bForCompare)
                {
                    menuItem_SclInput.Enabled = false;
                    paste1.Enabled = false;
                    menuItem_AreaSet.Enabled = false;
                    paste2.Enabled = false;
                    menuItem_InterpolationX.Enabled = false;
                    menuItem_InterpolationY.Enabled = false;
                    this.menuItem_OffsetSet.Enabled = false;
                    this.menuItem_InitialValueMultiple.Enabled = false;
                    this.menuItem_InitialValueSingle.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Reads from the grid the values of row 0 and of the first and last selected columns, and
        /// passes them to DgvMapData.InterpolationX.
        /// </summary>
        public void X_Interpolation_Map()
        {
            //polationを行う
            int gridCol1 = DgvMapData.SelBlockCol;
            int gridCol2 = DgvMapData.SelBlockCol2;
            int gridRow = 0;

            double[] values_y = DgvMapData.GetRowValue(gridRow);
            double[] values_x1 = DgvMapData.GetColValue(gridCol1);
            double[] values_x2 = DgvMapData.GetColValue(gridCol2);

            DgvMapData.InterpolationX(values_y, values_x1, values_x2);
        }
        /// <summary>
        /// Reads from the grid the values of the first selected row, of column 0 and of the last
        /// selected row, and passes them to DgvMapData.InterpolationY in the order column, first
        /// row, last row.
        /// </summary>
        public void Y_Interpolation_Map()
        {
            //polationを行う
            int gridRow1 = DgvMapData.SelBlockRow;
            int gridRow2 = DgvMapData.SelBlockRow2;
            int gridCol = 0;

            double[] values_x = DgvMapData.GetRowValue(gridRow1);
            double[] values_y1 = DgvMapData.GetColValue(gridCol);
            double[] values_y2 = DgvMapData.GetRowValue(gridRow2);

            DgvMapData.InterpolationY(values_y1, values_x, values_y2);
        }

        /// <summary>
        /// 範囲選択エリアのX方向の値を補完する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_AreaSet_InterpolationX_Click(object sender, System.EventArgs e)
        {
            X_Interpolation_Map();
        }
        /// <summary>
        /// 範囲選択エリアのY方向の値を補完する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_AreaSet_InterpolationY_Click(object sender, System.EventArgs e)
        {
            Y_Interpolation_Map();
        }


        /// <summary>
        /// スクロール入力処理呼出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">イベント引数<</param>
        private void menuItem_SclInput_Click(object sender, System.EventArgs e)
        {
            // Exceptions from building or showing the pop-up are swallowed. In that case no pop-up
            // appears and _selectionchanged keeps its value.
            try
            {
                this.ShowInputSingle();
                this._selectionchanged = false;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// スクロール入力処理
        /// </summary>
        private bool ShowInputSingle()
        {
            // Opens a modeless pop-up for the current selected block. X and Y breakpoints get a
            // Form_LimitInput, and map cells get a Form_ScrollInputMap. Each pop-up is registered
            // in _editMain.ScrollForm and owned by this form. Returns false without opening
            // anything when the cell is none of these.
            int col = DgvMapData.SelBlockCol;
            int row = DgvMapData.SelBlockRow;
            int gridIndex = 0;
            // Bounds of the editing window, passed to GetPopupLocationH and GetPopupLocationV when
            // the axis pop-ups are placed.
            Rectangle rec = GetEditMainRectangle();

            if (DgvMapData.IsXGridCell(col, row, ref gridIndex))
            {
                Form_LimitInput iForm = new Form_LimitInput();
                _editMain.ScrollForm.LimitInputForm = iForm;
                int upperIntLimit;
                int lowerIntLimit;
                // The same neighbour rule as in the cell edit handler, here in Hex2Int units.
                // Max_Value and Min_Value receive the whole axis range, while Upper_Limit and
                // Lower_Limit narrow it to one step inside the neighbouring breakpoints or the
                // axis limits.
                if (gridIndex == this.ComTp1Info.m_X.m_nNum - 1)
                {
                    if (DgvMapData.GetMaxColVisable() == false)
                    {
                        upperIntLimit = this.ComTp1Info.m_X.m_nUpperLimit;
                    }
                    else
                    {
                        upperIntLimit = this.ComTp1Info.m_X.GetUpLimitInt() - 1;
                    }
                }
                else
                {
                    upperIntLimit = this.ComTp1Info.m_X.Hex2Int(this.ComTp1Data.m_arXGridData[gridIndex + 1]) - 1;
                }
                if (gridIndex == 0)
                {
                    lowerIntLimit = this.ComTp1Info.m_X.GetLoLimitInt() + 1;
                }
                else
                {
                    lowerIntLimit = this.ComTp1Info.m_X.Hex2Int(this.ComTp1Data.m_arXGridData[gridIndex - 1]) + 1;
                }

                int x = 0;
                int y = 0;
                int width = 0;
                int height = 0;
                // X pop-ups are anchored at row 1 of the middle column, (ColumnCount - 1) / 2 + 1,
                // whichever breakpoint was clicked. With 11 columns that is column 6.
                DgvMapData.GetCellPos((DgvMapData.ColumnCount - 1) / 2 + 1, 1, ref x, ref y, ref width, ref height);
                Point p = DgvMapData.PointToScreen(new Point(x, y));
                p = CommonFunc.GetPopupLocationH(p, iForm.Size, rec);
                int hexseldata = this.ComTp1Info.m_X.Hex2Int(this.ComTp1Data.m_arXGridData[gridIndex]);
                iForm.StartPosition = FormStartPosition.Manual;
                iForm.Location = p;
                iForm.ShowInTaskbar = false;
                iForm.CallBack_StringConver = new Hex2PhyStr(this.ComTp1Info.m_X.Hex2PhyStr);
                iForm.Max_Value = this.ComTp1Info.m_X.GetUpLimitInt();
                iForm.Min_Value = this.ComTp1Info.m_X.GetLoLimitInt();
                iForm.Current_Value = hexseldata;
                iForm.Upper_Limit = upperIntLimit;
                iForm.Lower_Limit = lowerIntLimit;
                // Axis labels number from gridIndex + 2, so breakpoint 0 shows as X2. Map cells,
                // by contrast, are labelled from the CellToGrid coordinates plus one.
                iForm.Grid_Label = "X" + (gridIndex + 2).ToString();
                // Tag records which axis the pop-up edits: X here, Y in the next branch.
                iForm.Tag = "X";
                iForm.Owner = this;
                iForm.Show();
                return true;
            }
            if (DgvMapData.IsYGridCell(col, row, ref gridIndex))
            {
                Form_LimitInput iForm = new Form_LimitInput();
                _editMain.ScrollForm.LimitInputForm = iForm;
                int upperIntLimit;
                int lowerIntLimit;
                if (gridIndex == this.ComTp1Info.m_Y.m_nNum - 1)
                {
                    upperIntLimit = this.ComTp1Info.m_Y.GetUpLimitInt() - 1;
                }
                else
                {
                    upperIntLimit = this.ComTp1Info.m_Y.Hex2Int(this.ComTp1Data.m_arYGridData[gridIndex + 1]) - 1;
                }
                if (gridIndex == 0)
                {
                    lowerIntLimit = this.ComTp1Info.m_Y.GetLoLimitInt() + 1;
                }
                else
                {
                    lowerIntLimit = this.ComTp1Info.m_Y.Hex2Int(this.ComTp1Data.m_arYGridData[gridIndex - 1]) + 1;
                }
                int x = 0;
                int y = 0;
                int width = 0;
                int height = 0;
                // Y pop-ups are anchored at column 1 of the clicked row and placed with the
                // vertical variant GetPopupLocationV.
                DgvMapData.GetCellPos(1, row, ref x, ref y, ref width, ref height);
                Point p = DgvMapData.PointToScreen(new Point(x, y));
                p = CommonFunc.GetPopupLocationV(p, iForm.Size, rec);
                int hexseldata = this.ComTp1Info.m_Y.Hex2Int(this.ComTp1Data.m_arYGridData[gridIndex]);
                iForm.StartPosition = FormStartPosition.Manual;
                iForm.Location = p;
                iForm.ShowInTaskbar = false;
                iForm.CallBack_StringConver = new Hex2PhyStr(this.ComTp1Info.m_Y.Hex2PhyStr);
                iForm.Max_Value = this.ComTp1Info.m_Y.GetUpLimitInt();
                iForm.Min_Value = this.ComTp1Info.m_Y.GetLoLimitInt();
                iForm.Current_Value = hexseldata;
                iForm.Upper_Limit = upperIntLimit;
                iForm.Lower_Limit = lowerIntLimit;
                iForm.Grid_Label = "Y" + (gridIndex + 2).ToString();
                iForm.Tag = "Y";
                iForm.Owner = this;
                iForm.Show();
                return true;
            }
            if (DgvMapData.IsMapCell(col, row))
            {
                // The map pop-up opens to the left of the clicked cell, because its width is
                // subtracted from the cell's x. Its vertical position is set so its bottom edge is
                // 10 pixels below the bottom of the current tab control rectangle.
                Rectangle rRecCurTab = CommonFunc.GetCurTabControlRectangle(this);
                Form_ScrollInputMap iForm = new Form_ScrollInputMap();
                _editMain.ScrollForm.ScrollInputMapForm = iForm;
                ConversionMapData mapData = this.ComTp1Info.m_Map;
                gridIndex = DgvMapData.CellToIndex(col, row);
                int x = 0;
                int y = 0;
                int width = 0;
                int height = 0;
                DgvMapData.GetCellPos(col, row, ref x, ref y, ref width, ref height);
                x -= iForm.Width;
                Point p = DgvMapData.PointToScreen(new Point(x, y));
                p.Y = rRecCurTab.Bottom - iForm.Height + 10;
                int gridX = 0;
                int gridY = 0;
                DgvMapData.CellToGrid(col, row, ref gridX, ref gridY);
                // The warning range depends on whether the cell's X and Y axis values reach each
                // axis's GetWarningChg value. Below both selects range 1, X only selects range 2,
                // Y only selects range 3, and both select range 4. For example, an X value at or
                // above the switch with a Y value below it uses m_nLowerWarning2 and
                // m_nUpperWarning2.
                int x_Grid_Value = this.ComTp1Info.m_X.Hex2Int(DgvMapData.GetXGridData(col));
                int y_Grid_Value = this.ComTp1Info.m_Y.Hex2Int(DgvMapData.GetYGridData(row));
                int iLower = 0;
                int iUpper = 0;
                if (y_Grid_Value >= this.ComTp1Info.m_Y.GetWarningChg())
                {
                    if (x_Grid_Value >= this.ComTp1Info.m_X.GetWarningChg())
                    {
                        iLower = mapData.Hex2Int(mapData.m_nLowerWarning4);
                        iUpper = mapData.Hex2Int(mapData.m_nUpperWarning4);
                    }
                    else
                    {
                        iLower = mapData.Hex2Int(mapData.m_nLowerWarning3);
                        iUpper = mapData.Hex2Int(mapData.m_nUpperWarning3);
                    }
                }
                else
                {
                    if (x_Grid_Value >= this.ComTp1Info.m_X.GetWarningChg())
                    {
                        iLower = mapData.Hex2Int(mapData.m_nLowerWarning2);
                        iUpper = mapData.Hex2Int(mapData.m_nUpperWarning2);
                    }
                    else
                    {
                        iLower = mapData.Hex2Int(mapData.m_nLowerWarning1);
                        iUpper = mapData.Hex2Int(mapData.m_nUpperWarning1);
                    }
                }
                // CellToIndex gives this cell's position in m_arActiveData, and the stored byte is
                // converted with Hex2Int to the pop-up's starting value.
                int num = mapData.Hex2Int(this.m_arActiveData[gridIndex]);
                iForm.StartPosition = FormStartPosition.Manual;
                iForm.Location = p;
                iForm.ShowInTaskbar = false;
                iForm.CB_StringConvert = new Hex2PhyStr(mapData.Hex2PhyStr);
                iForm.Max_Value = mapData.GetUpLimitInt();
                iForm.Min_Value = mapData.GetLoLimitInt();
                iForm.Upper_Warning_Value = iUpper;
                iForm.Lower_Warning_Value = iLower;
                iForm.Current_Value = num;
                iForm.Map_Base_Color = lblClrBase2.BackColor;
                iForm.Warning_Color = lblClrWarn.BackColor;
                // Map pop-up labels number both axes from the CellToGrid coordinates plus one.
                iForm.Grid_Label = "X" + (gridX + 1).ToString() + ":Y" + (gridY + 1).ToString();
                iForm.Owner = this;
                iForm.Show();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 範囲設定メニュークリック時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_AreaSet_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Value);
                _selectionchanged = false;
            }
            catch (Exception) { }
        }

        private void menuItem_OffsetSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the area setting entry, but the area pop-up is opened in Offset mode.
                this.ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Offset);
                _selectionchanged = false;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// スクロール選択処理
        /// </summary>
        /// <returns>処理結果</returns>
        private bool ShowInputArea(Form_ScrollInputArea.DataSettingTypes type = Form_ScrollInputArea.DataSettingTypes.None)
        {
            // Opens the area pop-up for the current block selection. DataSettingType tells the
            // pop-up how its value is meant to be applied, and ReOpenScrollForm calls this with
            // the default None. The starting value is the midpoint of the map limits in integer
            // units, so limits 0 and 255 give 127 by integer division.
            ConversionMapData mapData = this.ComTp1Info.m_Map;
            Form_ScrollInputArea iForm = new Form_ScrollInputArea();
            this._editMain.ScrollForm.ScrollInputAreaForm = iForm;
            Rectangle rRecCurTab = CommonFunc.GetCurTabControlRectangle(this);
            int X = 0;
            int x = 0;
            int y = 0;
            int wh = 0;
            // The out arguments are named X, x, y and wh here. X receives the cell's left edge and
            // x its top, matching the x, y pair elsewhere. The anchor is row 2 of the first
            // selected column.
            DgvMapData.GetCellPos(DgvMapData.SelBlockCol, 2, ref X, ref x, ref y, ref wh);
            X -= iForm.Width;
            Point p = DgvMapData.PointToScreen(new Point(X, x));
            p.Y = rRecCurTab.Bottom - iForm.Height + 10;
            iForm.StartPosition = FormStartPosition.Manual;
            iForm.Location = p;
            iForm.ShowInTaskbar = false;
            iForm.DataSettingType = type;
            iForm.Max_Value = mapData.GetUpLimitInt();
            iForm.Min_Value = mapData.GetLoLimitInt();
            iForm.Current_Value = (mapData.GetUpLimitInt() + mapData.GetLoLimitInt()) / 2;
            iForm.CB_StringConvert = new Hex2PhyStr(mapData.Hex2PhyStr);
            iForm.CB_HexConvertEx = new Phy2HexEx(mapData.Phy2HexEx);
            iForm.CB_PhyConvertEx = new Hex2PhyEX(mapData.Hex2PhyStrEX);
            // The text shows the raw SelBlock coordinates of the two block corners on separate
            // lines. It does not use the +1 numbering of the single map pop-up.
            iForm.Setting_Area = "X" + DgvMapData.SelBlockCol.ToString() + ":Y" + DgvMapData.SelBlockRow.ToString() + "\r\n|\r\nX" + DgvMapData.SelBlockCol2.ToString() + ":Y" + DgvMapData.SelBlockRow2.ToString();
            iForm.Owner = this;
            iForm.Show();
            return true;
        }
        /// <summary>
        /// 選択エリアへの値設定
        /// </summary>
        /// <param name="type">設定方法1:普通に設定 2:値足しで設定</param>
        /// <param name="value">設定値</param>
        /// <returns></returns>
        private bool AreaSet(int type, int value)
        {
            // Writes the area pop-up's value into every cell of the selected block, column by
            // column. Type 1 stores the value as the raw byte, and only when it differs in Hex2Int
            // units. Type 2 adds an offset in physical units. Other types change nothing. Every
            // path returns true.
            ConversionMapData mapData = this.ComTp1Info.m_Map;
            switch (type)
            {
                case 1:
                    for (int x = DgvMapData.SelBlockCol; x <= DgvMapData.SelBlockCol2; x++)
                    {
                        for (int y = DgvMapData.SelBlockRow; y <= DgvMapData.SelBlockRow2; y++)
                        {
                            int idx = DgvMapData.CellToIndex(x, y);
                            if(mapData.Hex2Int(m_arActiveData[idx]) != value)
                            {
                                this.m_arActiveData[idx] = (byte)value;
                                SettingDataChanged();

                            }
                            DgvMapData.SetMapGridData(x, y);
                        }
                    }
                    break;
                case 2:
                    for (int x = DgvMapData.SelBlockCol; x <= DgvMapData.SelBlockCol2; x++)
                    {
                        for (int y = DgvMapData.SelBlockRow; y <= DgvMapData.SelBlockRow2; y++)
                        {
                            int idx = DgvMapData.CellToIndex(x, y);
                            double realvalue = mapData.Hex2Phy(this.m_arActiveData[idx]);
                            // The offset is converted with CommonFunc.Hex2PhyStrEX, using the
                            // SByte data type, bounds 127 and -128 and the map's m_fLsb. It is
                            // added to the cell's physical value, and Phy2Hex turns the sum back
                            // into the stored byte.
                            double changevalue = CommonFunc.Hex2PhyStrEX(value, 127, -128, CommonFunc.DataType.SByte, 0, this.ComTp1Info.m_Map.m_fLsb);
                            this.m_arActiveData[idx] = mapData.Phy2Hex(realvalue + changevalue);
                            // In the offset branch the modified flag is raised for every cell,
                            // whether or not the byte changed.
                            SettingDataChanged();
                            DgvMapData.SetMapGridData(x, y);
                        }
                    }
                    break;
                default:
                    break;

            }

            return true;
        }
        /// <summary>
        /// 単一セルへの値設定
        /// </summary>
        /// <param name="value">設定値</param>
        /// <returns></returns>
        private bool SingleSet(int value)
        {
            // Stores a raw value into the current map cell. The comparison uses Hex2Int, so the
            // flag is raised only on a real change, and the cell is redrawn in either case.
            int col = DgvMapData.SelBlockCol;
            int row = DgvMapData.SelBlockRow;
            int idx = DgvMapData.CellToIndex(col, row);
            ConversionMapData mapData = this.ComTp1Info.m_Map;
            if (mapData.Hex2Int(m_arActiveData[idx]) != value)
            {
                this.m_arActiveData[idx] = (byte)value;
                SettingDataChanged();
            }

            DgvMapData.SetMapGridData(col, row);
            return true;
        }
        /// <summary>
        /// X軸グリッドへの値設定
        /// </summary>
        /// <param name="value">設定値</param>
        /// <returns></returns>
        private bool XGridSet(int value)
        {
            // Writes a raw value to the X breakpoint at the current cell. Returns false without
            // writing when the current block is not an X axis cell. The value is not checked
            // against the neighbouring breakpoints here.
            int col = DgvMapData.SelBlockCol;
            int row = DgvMapData.SelBlockRow;

            int gridIdx = 0;
            if (!DgvMapData.IsXGridCell(col, row, ref gridIdx))
            {
                return false;
            }

            if (this.ComTp1Info.m_X.Hex2Int(this.ComTp1Data.m_arXGridData[gridIdx]) != value)
            {
                this.ComTp1Data.m_arXGridData[gridIdx] = (byte)value;
                SettingDataChanged();
            }
            DgvMapData.SetXGridData(col);
            return true;
        }
        /// <summary>
        /// Y軸グリッドへの値設定
        /// </summary>
        /// <param name="value">設定値</param>
        /// <returns></returns>
        private bool YGridSet(int value)
        {
            // Y counterpart of XGridSet. It writes to m_arYGridData and redraws the Y axis through
            // SetYGridData(row).
            int col = DgvMapData.SelBlockCol;
            int row = DgvMapData.SelBlockRow;

            int gridIdx = 0;
            if (!DgvMapData.IsYGridCell(col, row, ref gridIdx))
            {
                return false;
            }

            if (this.ComTp1Info.m_Y.Hex2Int(this.ComTp1Data.m_arYGridData[gridIdx]) != value)
            {
                this.ComTp1Data.m_arYGridData[gridIdx] = (byte)value;
                SettingDataChanged();
            }
            DgvMapData.SetYGridData(row);
            return true;
        }

        /// <summary>
        /// ラジオ選択でマップデータを切り替え
        /// </summary>
        /// <param name="radioIdx">ラジオのインデックス</param>
        private bool SwitchMapDataByRadioButton(int radioIdx)
        {
            // RadioOrderPair turns a radio index into a definition id, and several slots share one
            // id when a definition has several maps. Only the three template references change
            // here. SetDgvMapData then picks which map of that definition is active.
            ComTp1Info = m_editData.m_Info.m_ComTp1[RadioOrderPair[radioIdx]];
            ComTp1Data = m_editData.m_User.m_ComTp1[RadioOrderPair[radioIdx]];
            ComTp1Base = m_editData.m_Base.m_ComTp1[RadioOrderPair[radioIdx]];
            return true;
        }



        /// <summary>
        /// Mapのラジオボタン選択処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdMap_CheckedChanged(object sender, EventArgs e)
        {
            // The sender is matched to its list position by Name. If no button matches, i ends at
            // the list count, the RadioOrderPair lookup throws, and the catch reloads through
            // Init. SetTbData also calls this directly with a null event argument.
            int i = 0;
            try
            {
                for (i = 0; i < _radioButtons.Count; i++)
                {
                    if (_radioButtons[i].Name == (sender as RadioButton).Name)
                        break;
                }
                // m_bInitFinished is cleared for the whole reload so the refill of the grid is not
                // taken as user edits. The finally block restores it even when the reload fails.
                this.m_bInitFinished = false;
                // The same order as Load: switch the templates, choose the active arrays, refresh
                // the captions, rebuild the grid, then lay out.
                SwitchMapDataByRadioButton(i);
                this.SetDgvMapData(i);
                this.InitMapString();
                this.InitMapData(i);
                this.InitialLayout();
                this.pnlOuter.BackColor = _radioButtons[i].ForeColor;
            }
            catch
            {
                // On failure the whole Load sequence runs again. That resets the templates to
                // m_nOrderId, shows the data of radio index 0, and sets m_bInitFinished itself.
                Init();
            }
            finally
            {
                this.m_bInitFinished = true;
            }
        }


        /// <summary>
        /// 3Dグラフボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">イベント引数</param>
        private void btn3DGrh_Click(object sender, EventArgs e)
        {
            // Opens a modal 3D graph of the active map. The X and Y titles combine label and unit.
            // The Z title and the graph title use the parent control's text.
            Form_3Dgrh f3DGraph = new Form_3Dgrh();
            f3DGraph.ShowInTaskbar = false;
            f3DGraph.Edit_Data = this.m_editData;
            f3DGraph.Order_ID = this.m_nOrderId;
            f3DGraph.X_Axis_Title = ComTp1Info.m_X.m_strLabel + "(" + ComTp1Info.m_X.m_strUnit + ")";
            f3DGraph.Y_Axis_Title = ComTp1Info.m_Y.m_strLabel + "(" + ComTp1Info.m_Y.m_strUnit + ")";
            f3DGraph.Z_Axis_Title = this.Parent.Text + "(" + ComTp1Info.m_Map.m_strUnit + ")";
            f3DGraph.Graph3DTitle = this.Parent.Text;
            // RadioOrderPair[1] >= 0 means at least two slots are in use. In that case the checked
            // radio's text is appended to the title and its definition id replaces Order_ID. With
            // a single map the title stays the parent's text and m_nOrderId is kept.
            if (RadioOrderPair[1] >= 0)
            {
                for (int i = 0; i < _radioButtons.Count; i++)
                {
                    if (_radioButtons[i].Checked == true)
                    {
                        f3DGraph.Graph3DTitle += _radioButtons[i].Text;
                        f3DGraph.Order_ID = this.RadioOrderPair[i];
                        break;
                    }
                }
            }
            f3DGraph.SetMapData(m_arActiveData);
            f3DGraph.ShowDialog();
        }
        /// <summary>
        /// Y軸ラベルの塗りつぶし
        /// </summary>
        /// <param name="sender">ラベル</param>
        /// <param name="e">ペイントイベント引数</param>
        private void lblY_Paint(object sender, PaintEventArgs e)
        {

            // Draws the Y caption rotated 90 degrees counter-clockwise and centred in the label.
            // The origin moves to the label centre, the drawing is rotated, and the text is drawn
            // offset by half its measured size. The caption comes from m_strYlabel, because the
            // label's own Text is not set.
            Graphics g = e.Graphics;
            string sBoxString = m_strYlabel;
            SizeF size = g.MeasureString(sBoxString, this.lblY.Font);
            g.TranslateTransform(lblY.ClientRectangle.Width / 2, lblY.ClientRectangle.Height / 2);
            g.RotateTransform(-90);
            g.DrawString(sBoxString, lblY.Font, new SolidBrush(lblY.ForeColor), -size.Width / 2, -size.Height / 2);
            // ResetTransform undoes the rotation, so the closing line is drawn in label
            // coordinates: 3 pixels above the bottom, in the grid's line colour.
            g.ResetTransform();

            g.DrawLine(new Pen(this.DgvMapData.GridColor), 0, lblY.Height - 3, lblY.Width, lblY.Height - 3);
        }
        /// <summary>
        /// コピーボタン押下時
        /// </summary>
        private void menuItem_Copy_Click(object sender, System.EventArgs e)
        {
            // Menu copy and paste go through the same CopyPaste.SwitchKey call as Ctrl+C and
            // Ctrl+V in ProcessCmdKey and the copy and paste messages in WndProc, and bForCompare
            // is passed along.
            CustomControl.DataGridMapComTmp dgv = DgvMapData;
            CopyPaste.SwitchKey(Keys.C, dgv, bForCompare);
        }

        /// <summary>
        /// ペーストボタン押下時
        /// </summary>
        private void menuItem_Paste_Click(object sender, System.EventArgs e)
        {
            CustomControl.DataGridMapComTmp dgv = DgvMapData;
            CopyPaste.SwitchKey(Keys.V, dgv, bForCompare);
        }
        /// <summary>
        /// データをベースのデータに戻す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_InitialValue_Click(object sender, EventArgs e)
        {
            // Restores values from the base arrays. For an axis cell only the breakpoint at the
            // current cell is restored. For a map selection every cell of the selected block is
            // restored from m_arActiveBase. The modified flag is raised without checking whether
            // the value already matched the base.
            int row = DgvMapData.SelBlockRow;
            int col = DgvMapData.SelBlockCol;

            int gridIdx = 0;
            if (DgvMapData.IsXGridCell(col, row, ref gridIdx))
            {
                this.ComTp1Data.m_arXGridData[gridIdx] = this.ComTp1Base.m_arXGridData[gridIdx];
                SettingDataChanged();
                // The parameterless SetXGridData and SetYGridData overloads are used here, instead
                // of the column or row versions called elsewhere.
                DgvMapData.SetXGridData();
            }
            else if (DgvMapData.IsYGridCell(col, row, ref gridIdx))
            {
                this.ComTp1Data.m_arYGridData[gridIdx] = this.ComTp1Base.m_arYGridData[gridIdx];
                SettingDataChanged();
                DgvMapData.SetYGridData();
            }
            else
            {      //Mapの場合

                for (col = DgvMapData.SelBlockCol; col <= DgvMapData.SelBlockCol2; col++)
                {
                    for (row = DgvMapData.SelBlockRow; row <= DgvMapData.SelBlockRow2; row++)
                    {
                        gridIdx = DgvMapData.CellToIndex(col, row);
                        this.m_arActiveData[gridIdx] = this.m_arActiveBase[gridIdx];
                        SettingDataChanged();
                        DgvMapData.SetMapGridData(col, row);

                    }
                }
            }
        }

        /// <summary>
        /// ラジオボタンに表示する文言の設定
        /// </summary>
        /// <returns></returns>
        private bool InitRadioButtonString()
        {
            // Fills RadioOrderPair and the radio labels. The first slots, as many as the main
            // definition has maps, take m_nOrderId. Each inserted definition then takes one
            // further slot per map, until the total would exceed six. Example: a main definition
            // with 2 maps and inserts A with 3 and B with 2 gives ids main, main, A, A, A, -1. B
            // would make 7 and is dropped.
            string radioButtonStr = "----";
            int radioMapNum = ComTp1Info.m_Map.m_nNum;
            int idx = 0;
            //ラジオボタンと定義の最初の紐付け
            for (idx = 0; idx < radioMapNum; idx++)
            {
                RadioOrderPair[idx] = m_nOrderId;
            }

            ///元テーブルに次に続けて挿入する（同一IDを複数設定しても同じタブにテーブルが複数追加されるのみ）
            //挿入する定義のインデックスリストを作る
            if (InsertOrderID.Count > 0)
            {
                ///タブにマップがおさまるように切り上げ（同じ定義IDが連続で続いている時はループで-5しないと条件で正しく挿入されない）
                for (int i = 0; i < InsertOrderID.Count; i++)
                {
                    //挿入するIDのマップラジオ数
                    int num = m_editData.m_Info.m_ComTp1[InsertOrderID[i]].m_Map.m_nNum;
                    //挿入するラジオボタン数が6個を超えるなら
                    if (radioMapNum + num > MAX_RADIOBUTTON_COUNT)
                    {
                        // Dropped definitions, and all after them, are removed from InsertOrderID
                        // itself. WarningCheck walks the same list, so it skips them too, and a
                        // later Load sees the shortened list.
                        InsertOrderID.RemoveRange(i, InsertOrderID.Count - i);
                        break;
                    }
                    radioMapNum += num;
                    for (; idx < radioMapNum; idx++)
                    {
                        RadioOrderPair[idx] = InsertOrderID[i];
                    }
                }
            }
            // With fewer than two maps, every radio is hidden and the labels keep their designer
            // text. Tab1Text then returns an empty string.
            if (radioMapNum < 2)
            {
                //ラジオボタン語呂子がいして非表示
                foreach (RadioButton radioButton in this._radioButtons)
                {
                    radioButton.Visible = false;
                }
                return true;
            }
            ///リストの値からラジオボタン表示文言を確定する
            int orderPair = -1;
            int mapOrder = -1;
            // mapOrder counts consecutive slots with the same id, giving the map number within
            // that definition: 0 selects the Map1 names, up to 3 for Map4. A slot with id -1 is
            // hidden. A fifth map of one definition keeps the "----" text.
            for (int i = 0; i < _radioButtons.Count; i++)
            {
                if (orderPair != RadioOrderPair[i])
                {
                    orderPair = RadioOrderPair[i];
                    mapOrder = 0;
                }
                else
                {
                    mapOrder++;
                }
                if (orderPair < 0)
                {
                    _radioButtons[i].Visible = false;
                    continue;
                }
                _radioButtons[i].Text = radioButtonStr;
                switch (mapOrder)
                {
                    case 0:
                        // Language.JudgeStr is given the Japanese name, the English name and
                        // "----", and its result becomes the radio text.
                        _radioButtons[i].Text = Language.JudgeStr(this.m_editData.m_Info.m_ComTp1[orderPair].m_strMap1Name_J
                                    , this.m_editData.m_Info.m_ComTp1[orderPair].m_strMap1Name_E, radioButtonStr);
                        break;
                    case 1:
                        _radioButtons[i].Text = Language.JudgeStr(this.m_editData.m_Info.m_ComTp1[orderPair].m_strMap2Name_J
                                    , this.m_editData.m_Info.m_ComTp1[orderPair].m_strMap2Name_E, radioButtonStr);

                        break;
                    case 2:
                        _radioButtons[i].Text = Language.JudgeStr(this.m_editData.m_Info.m_ComTp1[orderPair].m_strMap3Name_J
                                    , this.m_editData.m_Info.m_ComTp1[orderPair].m_strMap3Name_E, radioButtonStr);

                        break;
                    case 3:
                        _radioButtons[i].Text = Language.JudgeStr(this.m_editData.m_Info.m_ComTp1[orderPair].m_strMap4Name_J
                                    , this.m_editData.m_Info.m_ComTp1[orderPair].m_strMap4Name_E, radioButtonStr);

                        break;
                    default:
                        break;
                }
            }
            return true;


        }
        /// <summary>
        /// マップデータの書式初期化処理
        /// </summary>
        /// <returns>処理結果</returns>
        private bool InitMapData(int radioIdx)
        {
            // Gives the grid its colours from the legend swatches, the fixed-axis flag, and the
            // data: the definition id for this radio, the active data and base arrays, and
            // IsHeaderDiff. It then makes grid position (0, 0) the current cell. Decimal input is
            // enabled per axis when that axis's LSB text contains CommonFunc's decimal-point
            // character, so an LSB shown as 0.1 allows decimals and one shown as 1 does not.
            int col = 0;
            int row = 0;

            this.DgvMapData.Grid_Fix_Color = System.Drawing.SystemColors.Control;
            this.DgvMapData.Grid_Base_Color = this.lblClrBase1.BackColor;
            this.DgvMapData.Map_Base_Color = this.lblClrBase2.BackColor;
            this.DgvMapData.Effective_Color = this.lblClrVald.BackColor;
            this.DgvMapData.Warning_Color = this.lblClrWarn.BackColor;
            DgvMapData.XYDataFix = IsXYDataFixed();

            // マップ値確定時のコントロール初期化
            DgvMapData.Init(m_editData, RadioOrderPair[radioIdx], this.m_arActiveData, this.m_arActiveBase, this.IsHeaderDiff);
            DgvMapData.GridToCell(0, 0, ref col, ref row);
            DgvMapData.SetActiveCell(col, row);
            string lsbStr = this.ComTp1Info.m_X.GetLsbStr();
            DgvMapData.DecimalPointEnable_X = lsbStr.Contains(CommonFunc.GetDecimalPointChar());

            lsbStr = this.ComTp1Info.m_Y.GetLsbStr();
            DgvMapData.DecimalPointEnable_Y = lsbStr.Contains(CommonFunc.GetDecimalPointChar());

            lsbStr = this.ComTp1Info.m_Map.GetLsbStr();
            DgvMapData.DecimalPointEnable_Map = lsbStr.Contains(CommonFunc.GetDecimalPointChar());
            return true;
        }

        /// <summary>
        /// マップの文言の設定
        /// </summary>
        /// <returns></returns>
        private bool InitMapString()
        {

            // Refreshes the captions from the current ComTp1Info. The X and map unit labels put
            // the LSB and the unit on two lines, and the Y unit label joins them with a space. The
            // Y caption is stored for lblY_Paint rather than set on a label.
            this.lblX.Text = this.ComTp1Info.m_X.m_strLabel;
            this.m_strYlabel = ComTp1Info.m_Y.m_strLabel;
            this.lblXunit.Text = this.ComTp1Info.m_X.GetLsbStr() + Environment.NewLine + this.ComTp1Info.m_X.m_strUnit;
            this.lblYunit.Text = this.ComTp1Info.m_Y.GetLsbStr() + " " + this.ComTp1Info.m_Y.m_strUnit;
            this.lblMapunit.Text = this.ComTp1Info.m_Map.GetLsbStr() + Environment.NewLine + this.ComTp1Info.m_Map.m_strUnit;
            return true;
        }

        private bool Init_Control_String()
        {
            // Replaces the designer texts with localized strings from Language.GetString. The
            // copy, paste and restore entries exist in both menus, and each copy gets its own
            // text.
            this.btn3DGrh.Text = Language.GetString(StringID.STR_FORM_2_3D_INDICATION);
            this.lblBaseData.Text = Language.GetString(StringID.STR_FORM_2_BASE_DATA);
            this.lblValdData.Text = Language.GetString(StringID.STR_FORM_2_VALID_DATA);
            this.lblWarnData.Text = Language.GetString(StringID.STR_FORM_2_WARN_DATA);
            this.menuItem_SclInput.Text = Language.GetString(StringID.STR_POPUP_SCROLL_INPUT);
            this.copy1.Text = Language.GetString(StringID.STR_POPUP_COPY);
            this.paste1.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            this.menuItem_InitialValueSingle.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            this.menuItem_AreaSet.Text = Language.GetString(StringID.STR_POPUP_AREA_SETTING);
            this.copy2.Text = Language.GetString(StringID.STR_POPUP_COPY);
            this.paste2.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            this.menuItem_InterpolationX.Text = Language.GetString(StringID.STR_POPUP_XINTER);
            this.menuItem_InterpolationY.Text = Language.GetString(StringID.STR_POPUP_YINTER);
            this.menuItem_OffsetSet.Text = Language.GetString(StringID.STR_POPUP_OFFSET_SETTING);
            this.menuItem_InitialValueMultiple.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            return true;
        }

        /// <summary>
        /// 初期レイアウトを行う。
        /// </summary>
        private void InitialLayout()
        {
            // The base-grid legend swatch is hidden when the axis breakpoints are fixed.
            if (this.IsXYDataFixed() == true)
            {
                this.lblClrBase1.Visible = false;
            }
            else
            {
                this.lblClrBase1.Visible = true;
            }

            //マップグリッドサイズ変更
            this.pnlMapArea.Size = new Size(SPREAD_WIDTH, SPREAD_HEIGHT);
            // The grid fills the map area from its own offset, plus 2 pixels. With the designer
            // offset (30, 18), that gives 900 - 30 + 2 = 872 by 280 - 18 + 2 = 264.
            // AdjustCellsSize must run before the GetCellPos calls below, which read the resized
            // cells.
            this.DgvMapData.Size = new Size(SPREAD_WIDTH - this.DgvMapData.Left + 2, SPREAD_HEIGHT - this.DgvMapData.Top + 2);
            this.DgvMapData.AdjustCellsSize();

            //マップY範囲(IndexX=1・IndexY=1)を基準に、方眼紙ヘッダーを調整する。
            int IndexY0X = 0;
            int IndexY0Y = 0;
            int IndexY0Width = 0;
            int IndexY0Height = 0;
            // Cell (1, 1) is the first breakpoint cell. The X caption runs from its left edge to
            // the panel's right edge, above the grid. The Y caption runs from its top edge to the
            // panel bottom, left of the grid.
            DgvMapData.GetCellPos(1, 1, ref IndexY0X, ref IndexY0Y, ref IndexY0Width, ref IndexY0Height);

            this.lblX.Top = 0;
            this.lblX.Left = this.DgvMapData.Left + IndexY0X - 1;
            this.lblX.Height = this.DgvMapData.Top;
            this.lblX.Width = this.pnlMapArea.Width - this.lblX.Left;

            this.lblY.Top = this.DgvMapData.Top + IndexY0Y - 1;
            this.lblY.Left = 0;
            this.lblY.Height = this.pnlMapArea.Height - this.lblY.Top + 1;
            this.lblY.Width = this.DgvMapData.Left;

            //マップXY範囲(IndexX=0・IndexY=0)を基準に、ヘッダー単位を調整する。
            int IndexY1X = 0;
            int IndexY1Y = 0;
            int IndexY1Width = 0;
            int IndexY1Height = 0;
            // Cell (0, 0) places the unit headers. lblXunit sits above it, lblYunit to its left,
            // and lblMapunit fills the corner above lblYunit and left of lblXunit.
            DgvMapData.GetCellPos(0, 0, ref IndexY1X, ref IndexY1Y, ref IndexY1Width, ref IndexY1Height);

            this.lblXunit.Top = 0;
            this.lblXunit.Left = this.DgvMapData.Left + IndexY1X - 1;
            this.lblXunit.Height = this.DgvMapData.Top + IndexY1Y - 1;
            this.lblXunit.Width = IndexY1Width;

            this.lblYunit.Top = this.DgvMapData.Top + IndexY1Y - 1;
            this.lblYunit.Left = 0;
            this.lblYunit.Height = IndexY1Height;
            this.lblYunit.Width = this.DgvMapData.Left + IndexY1X - 1;

            this.lblMapunit.Top = 0;
            this.lblMapunit.Left = 0;
            this.lblMapunit.Height = this.lblYunit.Top;
            this.lblMapunit.Width = this.lblXunit.Left;

            //ラベルのレイアウト設定
            int posTop = this.pnlMapArea.Bottom + 10;
            // The legend captions sit 10 pixels below the map area. The swatches sit 2 pixels
            // higher and the 3D button 6 pixels higher than the captions. Each keeps its designer
            // X position.
            this.lblBaseData.Location = new Point(this.lblBaseData.Location.X, posTop);
            this.lblValdData.Location = new Point(this.lblValdData.Location.X, posTop);
            this.lblWarnData.Location = new Point(this.lblWarnData.Location.X, posTop);

            posTop = posTop - 2;
            this.lblClrBase1.Location = new Point(this.lblClrBase1.Location.X, posTop);
            this.lblClrBase2.Location = new Point(this.lblClrBase2.Location.X, posTop);
            this.lblClrVald.Location = new Point(this.lblClrVald.Location.X, posTop);
            this.lblClrWarn.Location = new Point(this.lblClrWarn.Location.X, posTop);

            this.btn3DGrh.Location = new Point(this.btn3DGrh.Location.X, posTop - 4);
            // When a fifth slot is used, the first four radios are narrowed to 160 pixels and
            // repacked from x = 10. rdMap4 then ends at 650, where the designer places rdMap5, and
            // rdMap6 follows at 810.
            if(RadioOrderPair[4] >= 0)
            {
                rdMap1.Location = new System.Drawing.Point(10, 11);
                rdMap1.Size = new Size(160,20);
                rdMap2.Location = new System.Drawing.Point(170, 11);
                rdMap2.Size = new Size(160, 20);
                rdMap3.Location = new System.Drawing.Point(330, 11);
                rdMap3.Size = new Size(160, 20);
                rdMap4.Location = new System.Drawing.Point(490, 11);
                rdMap4.Size = new Size(160, 20);
            }
        }

        private void SetDgvMapData(int radioIdx)
        {
            // Counts how many slots up to radioIdx share that slot's definition id, which gives
            // the map number within the definition. With ids 5, 5, 7, 7, 7, -1 and radioIdx 4,
            // slots 2 to 4 match, so ordercount is 2 and Map3 of definition 7 becomes active. A
            // count above 3 leaves the previous arrays in place.
            int ordercount = -1;
            for(int i=0; i<= radioIdx;i++)
            {
                if(RadioOrderPair[i] == RadioOrderPair[radioIdx])
                {
                    ordercount++;
                }
            }
            switch (ordercount)
            {
                case 0:
                    // Arrays are reference types, so the active fields point at the template
                    // arrays themselves. Writes through m_arActiveData change ComTp1Data's map
                    // directly.
                    m_arActiveData = ComTp1Data.m_arMap1Data;
                    m_arActiveBase = ComTp1Base.m_arMap1Data;
                    break;
                case 1:
                    m_arActiveData = ComTp1Data.m_arMap2Data;
                    m_arActiveBase = ComTp1Base.m_arMap2Data;
                    break;
                case 2:
                    m_arActiveData = ComTp1Data.m_arMap3Data;
                    m_arActiveBase = ComTp1Base.m_arMap3Data;
                    break;
                case 3:
                    m_arActiveData = ComTp1Data.m_arMap4Data;
                    m_arActiveBase = ComTp1Base.m_arMap4Data;
                    break;
                default:
                    break;
            }

            DgvMapData.SetMapData(m_arActiveData, m_arActiveBase);
        }

        /// <summary>
        /// Index 0 is the axis lower limit, index m_nNum + 1 the upper limit, and 1 to m_nNum the
        /// stored breakpoints shifted down by one. With 8 breakpoints, 0 gives the lower limit, 1
        /// to 8 give breakpoints 0 to 7, and 9 gives the upper limit. It reads the given
        /// definition.
        /// </summary>
        private Byte GetXGridData(CommonTemplate1Info tabInfo, CommonTemplate1Data tabData, int mXIdx)
        {
            ConversionGridData xunit = tabInfo.m_X;
            if (mXIdx <= 0)
            {
                return xunit.m_nLowerLimit;
            }
            if (mXIdx >= xunit.m_nNum + 1)
            {
                return xunit.m_nUpperLimit;
            }
            return tabData.m_arXGridData[mXIdx - 1];
        }

        /// <summary>
        /// Same index mapping as GetXGridData, applied to the Y definition and m_arYGridData.
        /// </summary>
        private Byte GetYGridData(CommonTemplate1Info tabInfo, CommonTemplate1Data tabData, int mYIdx)
        {
            ConversionGridData yunit = tabInfo.m_Y;
            if (mYIdx <= 0)
            {
                return yunit.m_nLowerLimit;
            }
            if (mYIdx >= yunit.m_nNum + 1)
            {
                return yunit.m_nUpperLimit;
            }
            return tabData.m_arYGridData[mYIdx - 1];
        }
        /// <summary>
        /// 変更フラグON
        /// </summary>
        private void SettingDataChanged()
        {
            // The edit paths in this form raise the flag through here. It goes to whichever
            // Form_EditMain _editMain holds at the time.
            this._editMain.SetModifiedFlg(true);
        }

        #region スクロール入力画面処理

        /// <summary>
        /// 編集メイン画面の矩形取得
        /// </summary>
        /// <returns></returns>
        private Rectangle GetEditMainRectangle()
        {
            // Rectangle of the editing window, built from its Location and Size.
            Size dfSize = this._editMain.Size;
            return new Rectangle(_editMain.Location, dfSize);
        }


        /// <summary>
        /// XYのデータが書き換え可能な状態かのチェック
        /// </summary>
        /// <returns>処理結果</returns>
        private bool IsXYDataFixed()
        {
            // Only the X definition's m_nDataFix is read, and a positive value locks editing of
            // both axes in this form.
            if (ComTp1Info.m_X.m_nDataFix > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// スクロールフォームを表示の可視性が変更したときに発火
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form10_CommonMap_VisibleChanged(object sender, EventArgs e)
        {
            // When the form becomes visible, the enclosing TabCtrol is told to update its scroll
            // status, and this form's window handle is stored in that control's Tag.
            if (this.Visible)
            {
                var parentCtrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (parentCtrl == null)
                {

                }
                else
                {
                    (parentCtrl as TabCtrol).SetScrollStatus();
                    parentCtrl.Tag = this.Handle;
                }
            }
        }

        /// <summary>
        /// マウスカーソルがエリアから外れたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvMapData_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the grid clears IsOverReOpenArea before ReOpenScrollForm runs. That call can
            // still reopen a pop-up for a changed selection, but it will not reset the scroll form
            // state.
            try
            {
                this._editMain.ScrollForm.IsOverReOpenArea = false;
                this.ReOpenScrollForm();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// マウスカーソルがエリアに入った時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvMapData_MouseEnter(object sender, EventArgs e)
        {
            // Marks the pointer as over the grid. With an unchanged selection, this lets
            // ReOpenScrollForm reset the scroll form state. Skipped in compare mode.
            try
            {
                if (this.bForCompare)
                {
                    return;
                }
                this._editMain.ScrollForm.IsOverReOpenArea = true;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// セルの選択状態が変わった時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvMapData_SelectionChanged(object sender, EventArgs e)
        {
            // Selection changes during loading and in compare mode are ignored. Otherwise they
            // mark that ReOpenScrollForm should open a pop-up for the new selection.
            try
            {
                if (!this.m_bInitFinished)
                {
                    return;
                }
                if (this.bForCompare)
                {
                    return;
                }
                this._selectionchanged = true;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// マウスアップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvMapData_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right button release replaces _editMain.ScrollForm with a new ScrollForms and
            // returns, so ReOpenScrollForm is not called for it. Other button releases go to
            // ReOpenScrollForm.
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    //一時的にグローバル変数を開放する
                    this._editMain.ScrollForm = new Form_EditMain.ScrollForms();
                    return;
                }
                this.ReOpenScrollForm();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// スクロールフォーム再表示
        /// </summary>
        /// <returns></returns>
        private bool ReOpenScrollForm()
        {
            // Acts only while a scroll pop-up exists that was not closed normally. A changed
            // selection reopens the matching pop-up: single for one selected cell, otherwise the
            // area pop-up with type None. An unchanged selection with the pointer over the grid
            // resets the scroll form state and returns false. Compare mode returns false at once,
            // and every other path returns true.
            if (bForCompare)
            {
                return false;
            }
            if (_editMain.ScrollForm.HasScroll
                && !_editMain.ScrollForm.IsClosedNomally)
            {

                if (_selectionchanged)
                {
                    if (this.DgvMapData.SelectedCells.Count == 1)
                    {
                        this.ShowInputSingle();
                        _selectionchanged = false;
                    }
                    else
                    {
                        this.ShowInputArea();
                        _selectionchanged = false;
                    }
                }
                else if (this._editMain.ScrollForm.IsOverReOpenArea)
                {
                    //これはコントロールの移動
                    this._editMain.ScrollForm = new Form_EditMain.ScrollForms();
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// セル編集が始まった時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvMapData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                //セル編集に入ったら、スクロールフォームのグローバル変数を開放する
                this._editMain.ScrollForm = new Form_EditMain.ScrollForms();
                return;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// セル編集が終わった時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgvMapData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // With several cells selected, the edited value is copied into every selected cell,
            // including the current one. Each assignment raises CellValueChanged, which checks and
            // stores that cell on its own. With one cell nothing more is done.
            if(this.DgvMapData.SelectedCells.Count <= 1)
            {
                return;
            }
            foreach (DataGridViewCell cell in DgvMapData.SelectedCells)
            {
                cell.Value = DgvMapData.CurrentCell.Value;
            }
        }


        //また選択してるセルの最後のをTabで次のタブに移る
        /// <summary>
        /// コントロールキー入力
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab from the grid, or from a cell being edited, moves focus to the first control of
            // the edit main form instead of moving between cells.
            if (keyData == Keys.Tab)
            {
                if (DgvMapData.Focused || DgvMapData.IsCurrentCellInEditMode)
                {
                    _editMain.FouceFirstControl();
                    return true;
                }
            }
            // コピー処理
            else if (keyData == (Keys.Control | Keys.C))
            {
                // Ctrl+C and Ctrl+V are handled and consumed for the whole form, not only when the
                // grid has focus.
                CustomControl.DataGridMapComTmp dgv = DgvMapData;
                CopyPaste.SwitchKey(Keys.C, dgv, bForCompare);
                return true;
            }
            // ペースト処理
            else if (keyData == (Keys.Control | Keys.V))
            {
                CustomControl.DataGridMapComTmp dgv = DgvMapData;
                CopyPaste.SwitchKey(Keys.V, dgv, bForCompare);
                return true;
            }
            // 特定キー制御
            else if (keyData == (Keys.Control | Keys.Space | Keys.LButton | Keys.MButton)
              || keyData == (Keys.Control | Keys.Space | Keys.LButton | Keys.RButton | Keys.MButton))
            {
                // 処理は何もしない。
                return base.ProcessCmdKey(ref msg, keyData);
            }
            // Arrow keys: when a radio has focus and the radios are shown, the keys move the
            // checked state through the visible radios and wrap at both ends. Checking a radio
            // raises rdMap_CheckedChanged, which switches the map. If the grid does not have
            // focus, arrows are consumed.
            Keys keyCode = (keyData & Keys.KeyCode);
            switch (keyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:

                    bool ret = false;
                    foreach (RadioButton rdb in _radioButtons)
                    {
                        if (rdb.Focused)
                        {
                            ret = true;
                            break;
                        }
                    }
                    //ラジオボタンの表示によって制御を変える
                    if (_radioButtons[0].Visible & ret)
                    {
                        // Looks for the checked radio. The first radio's visibility is the test
                        // because InitRadioButtonString hides every radio when fewer than two maps
                        // exist.
                        for (int i = 0; i < _radioButtons.Count; i++)
                        {
                            if (_radioButtons[i].Checked)
                            {
                                switch (keyCode)
                                {
                                    case Keys.Up:
                                    case Keys.Left:
                                        // Moving back from the first radio jumps to the last
                                        // visible one. The search stops at index 1, so it never
                                        // picks the first radio again.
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
                                    case Keys.Down:
                                    case Keys.Right:
                                        // Moving forward past the last radio, or onto a hidden
                                        // one, wraps to the first radio.
                                        if (i + 1 == _radioButtons.Count || !_radioButtons[i + 1].Visible)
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
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    if(!DgvMapData.Focused)
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 特定イベント制御
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Handles custom message numbers. 1281 and 1282 run copy and paste. 1283 applies an
            // area value, with the type in WParam and the value in LParam. 1286, 1284 and 1285
            // write a single map cell, an X breakpoint and a Y breakpoint, with the value in
            // LParam. These messages are not passed to base.WndProc, and every other message is.
            CustomControl.DataGridMapComTmp dgv = DgvMapData;
            switch (m.Msg)
            {
                case 1281:
                    CopyPaste.SwitchKey(Keys.C, dgv, bForCompare);
                    break;

                case 1282:
                    CopyPaste.SwitchKey(Keys.V, dgv, bForCompare);
                    break;
                case 1283:
                    this.AreaSet((int)m.WParam, (int)m.LParam);
                    break;
                case 1286:
                    this.SingleSet((int)m.LParam);
                    break;
                case 1284:
                    this.XGridSet((int)m.LParam);
                    break;
                case 1285:
                    this.YGridSet((int)m.LParam);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        #endregion


        #region フォームへのパブリックメソッド
        /// <summary>
        /// 再起動要求
        /// </summary>
        public void Init()
        {
            // Re-runs the whole Load sequence with null arguments, which Load does not read. It
            // ends by setting m_bInitFinished.
            this.Form10_CommonMap_Load(null, null);
        }

        /// <summary>
        /// タブを選択させる
        /// </summary>
        /// <param name="num">選択するインデックス</param>
        public void SetTbData(int num)
        {
            // num counts from 1, and values outside 1 to the radio count are ignored. The radio
            // handler is called directly with that button as sender, so the map switches without
            // the button's Checked state being changed here.
            if (num <= 0 || num > _radioButtons.Count)
            {
                return;
            }
            this.rdMap_CheckedChanged(_radioButtons[num - 1], null);
        }

        /// <summary>
        /// Checks the main definition and the ids left in InsertOrderID. For each, it checks their
        /// maps in order and returns true at the first map with a cell outside its warning range.
        /// If a definition reports more than four maps, the check ends with false at map index 4
        /// and the remaining definitions are not checked.
        /// </summary>
        public bool WarningCheck()
        {
            List<int> InputOrderIDs = new List<int>() { m_nOrderId };
            foreach(int insertID in InsertOrderID)
            {
                InputOrderIDs.Add(insertID);
            }
            foreach (int InputOrderID in InputOrderIDs)
            {
                CommonTemplate1Info info = m_editData.m_Info.m_ComTp1[InputOrderID];
                CommonTemplate1Data data = m_editData.m_User.m_ComTp1[InputOrderID];
                for (int i = 0; i < info.m_Map.m_nNum; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if(WarningCheck(info, data, data.m_arMap1Data))
                            {
                                return true;
                            }
                            break;
                        case 1:
                            if (WarningCheck(info, data, data.m_arMap2Data))
                            {
                                return true;
                            }
                            break;

                        case 2:
                            if (WarningCheck(info, data, data.m_arMap3Data))
                            {
                                return true;
                            }
                            break;
                        case 3:
                            if (WarningCheck(info, data, data.m_arMap4Data))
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
        /// 警告範囲外のデータがあるかをチェックする
        /// </summary>
        public bool WarningCheck(CommonTemplate1Info tabInfo, CommonTemplate1Data tabData, Byte[] arrMapData)
        {
            // Walks every map position, including the axis-limit rows and columns, and gets the
            // axis values through GetXGridData and GetYGridData. The warning range is chosen with
            // the same four-way rule as ShowInputSingle, and the first value outside it returns
            // true.
            ConversionMapData MData = tabInfo.m_Map;
            // Each axis has m_nNum + 2 positions. With 6 X and 4 Y breakpoints the loops cover 8 ×
            // 6 = 48 cells, so arrMapData must hold at least 48 entries.
            int colCount = tabInfo.m_X.m_nNum + 2;
            int rowCount = tabInfo.m_Y.m_nNum + 2;
            int mCount = 0;
            int iLower = 0;
            int iUpper = 0;
            int x_Grid_Value = 0;

            for (int i = 0; i < colCount; i++)
            {
                x_Grid_Value = tabInfo.m_X.Hex2Int(this.GetXGridData(tabInfo, tabData, i));
                for (int j = 0; j < rowCount; j++)
                {
                    if (tabInfo.m_Y.Hex2Int(this.GetYGridData(tabInfo, tabData, j)) >= tabInfo.m_Y.GetWarningChg())
                    {
                        if (x_Grid_Value >= tabInfo.m_X.GetWarningChg())
                        {
                            iLower = MData.Hex2Int(MData.m_nLowerWarning4);
                            iUpper = MData.Hex2Int(MData.m_nUpperWarning4);
                        }
                        else
                        {
                            iLower = MData.Hex2Int(MData.m_nLowerWarning3);
                            iUpper = MData.Hex2Int(MData.m_nUpperWarning3);
                        }
                    }
                    else
                    {
                        if (x_Grid_Value >= tabInfo.m_X.GetWarningChg())
                        {
                            iLower = MData.Hex2Int(MData.m_nLowerWarning2);
                            iUpper = MData.Hex2Int(MData.m_nUpperWarning2);
                        }
                        else
                        {
                            iLower = MData.Hex2Int(MData.m_nLowerWarning1);
                            iUpper = MData.Hex2Int(MData.m_nUpperWarning1);
                        }
                    }
                    // This is the same row-major layout as the cell edit handler, with row width
                    // colCount. With 10 X entries, i 3 and j 2 give index 23.
                    mCount = j * colCount + i;

                    int mapvalue = MData.Hex2Int(arrMapData[mCount]);
                    if (mapvalue < iLower || mapvalue > iUpper)
                    {
                        return true;
                    }


                }

            }
            return false;
        }


        #endregion

        #region IForm
        /// <summary>
        /// These explicit interface members forward Show, TopLevel and Parent to the Form's own
        /// members.
        /// </summary>
        void Form_Interface.Show()
        {
            base.Show();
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
                return base.Parent;
            }
            set
            {
                base.Parent = value;
            }

        }
        #endregion


        /// <summary>
        /// Each read builds a new InputData, holding references to the current controls and the
        /// current Y caption text.
        /// </summary>
        public object DataView
        {
            get
            {
                return new InputData()
                {
                    dv = this.DgvMapData,
                    lblMapunit = this.lblMapunit,
                    lblYunit = this.lblYunit,
                    lblXunit = this.lblXunit,
                    lblY = this.m_strYlabel,
                    lblX = this.lblX
                };
            }
        }
        /// <summary>
        /// 編集データ
        /// </summary>
        public FST_Data Edit_Data
        {
            // Load, SwitchMapDataByRadioButton, WarningCheck and the 3D graph read this object, so
            // a value assigned after loading is picked up by the map lookups at the next Init.
            get
            {
                return this.m_editData;
            }
            set
            {
                this.m_editData = value;
            }
        }
        /// <summary>
        /// Write-only. The value is read from m_nOrderId at the next Load or Init.
        /// </summary>
        public int Order_ID
        {
            set
            {
                this.m_nOrderId = value;
            }
        }
        /// <summary>
        /// Definitions appended as extra radios. It must be set before Load or WarningCheck runs,
        /// using an empty list when there are none, because both read it without checking for null.
        /// InitRadioButtonString may shorten it.
        /// </summary>
        public List<int> InsertOrderID { private get; set; }

        /// <summary>
        /// 比較画面として表示する場合true
        /// </summary>
        public bool bForCompare { get; set; }
        /// <summary>
        /// ラジオボタンごとの比較結果（falseは差異あり）
        /// </summary>
        public List<bool> bDiffList { get; set; }
        /// <summary>
        /// 該当UI定義が内容に更新ありのときtrue
        /// </summary>
        public bool IsHeaderDiff { get; set; }
        /// <summary>
        /// Tab1の文言
        /// </summary>
        public string Tab1Text
        {
            // Returns rdMap1's text when at least two slots are used. Returns an empty string when
            // only slot 0 is used, and null when no slot is used.
            get
            {
                if (RadioOrderPair[1] >= 0)
                {//１つ目と２つ目のボタンは表示上強制的に値が入るから
                    return this.rdMap1.Text;
                }
                else if (RadioOrderPair[0] >= 0)
                {
                    return "";
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Tab2の文言
        /// </summary>
        public string Tab2Text
        {
            // Tab2Text to Tab6Text each return their radio's text when the matching RadioOrderPair
            // slot holds a definition id, and null when it holds -1.
            get
            {
                if (RadioOrderPair[1] >= 0)
                {
                    return this.rdMap2.Text;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Tab3の文言
        /// </summary>
        public string Tab3Text
        {
            get
            {
                if (RadioOrderPair[2] >= 0)
                {
                    return this.rdMap3.Text;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Tab4の文言
        /// </summary>
        public string Tab4Text
        {
            get
            {
                if (RadioOrderPair[3] >= 0)
                {
                    return this.rdMap4.Text;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Tab5の文言
        /// </summary>
        public string Tab5Text
        {
            get
            {
                if (RadioOrderPair[4] >= 0)
                {
                    return this.rdMap5.Text;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Tab6の文言
        /// </summary>
        public string Tab6Text
        {
            get
            {
                if (RadioOrderPair[5] >= 0)
                {
                    return this.rdMap6.Text;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
