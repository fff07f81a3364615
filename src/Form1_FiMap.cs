/*
 * Lets the user edit a two-dimensional map of signed byte values laid over an Ne (X) by TH (Y)
 * grid, and the byte breakpoints of both axes, all held in an FST_Data instance. Load binds the
 * grid control to the user and base arrays of the first map. The radio buttons or SetTbData swap
 * m_arActiveData and m_arActiveBase to the second map, and every edit path writes through those
 * two array references into m_editData. Edits come from typing in cells, from context-menu
 * commands, from pop-up scroll input forms, and from window messages that WndProc routes to
 * AreaSet, SingleSet, XGridSet and YGridSet, and each edit path calls SettingDataChanged so the
 * owning Form_EditMain flags the data as modified. In compare mode (bForCompare), editing menu
 * items, pop-up reopening and selection tracking are switched off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomControl;

namespace TorsaRo
{
    /// <summary>
    /// 燃料噴射量MAP
    /// </summary>
    public partial class Form1_FiMap : Form, Form_Interface
    {
        /// <summary>
        /// Fixed size applied to the grid control by InitialLayout before its cells are sized; the
        /// legend labels and the 3D button are then placed relative to the grid's new bottom edge.
        /// </summary>
        private const int SPREAD_WIDTH = 940;
        private const int SPREAD_HEIGHT = 284;

        /// <summary>
        /// Whole edit model, replaced through Edit_Data before Load runs. Load creates an empty
        /// instance only when it has been set to null.
        /// </summary>
        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// Alias of the user map array currently shown, either m_arMap1Data or m_arMap2Data of
        /// m_User.m_Tp1. Because arrays are reference types, writes here change m_editData
        /// directly. The empty initial array is replaced in Load.
        /// </summary>
        private sbyte[] m_arActiveData = new sbyte[0];
        /// <summary>
        /// Alias of the matching base map array, read by the restore command so that map cells
        /// return to the values they had before editing.
        /// </summary>
        private sbyte[] m_arActiveBase = new sbyte[0];

        /// <summary>
        /// Set at the end of the first Load. Until then, header cell changes and selection changes
        /// are ignored, so values the grid writes while it is being set up are not treated as user
        /// edits.
        /// </summary>
        private bool m_bInitFinished;

        /// <summary>
        /// Starts as a separate, unshown instance so calls through it never meet null. Load swaps
        /// it for the real parent Form_EditMain when one is found, and from then on modified flags
        /// and scroll-form state go to that parent.
        /// </summary>
        private Form_EditMain _editMain = new Form_EditMain();
        /// <summary>
        /// True after the grid selection has changed and before an input pop-up was opened for it.
        /// ReOpenScrollForm uses this flag to decide whether an open pop-up must be rebuilt for the
        /// new selection.
        /// </summary>
        private bool _selectionchanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Form1_FiMap()
        {
            // Compare mode and the header-difference flag default to false here, and callers may
            // override them between construction and Load.
            bForCompare = false;
            IsHeaderDiff = false;
            InitializeComponent();
        }

        /// <summary>
        /// 編集データのプロパティ(コンストラクタ用)
        /// </summary>
        public FST_Data Edit_Data
        {
            // Hands out the same instance that the form edits, so the caller sees every change
            // without copying.
            get { return m_editData; }
            set { m_editData = value; }
        }

        /// <summary>
        /// 比較画面用フラグ
        /// </summary>
        public bool bForCompare { get; set; }

        /// <summary>
        /// 比較結果リスト
        /// </summary>
        public List<bool> bDiffList { get; set; }

        /// <summary>
        /// ヘッダ比較結果
        /// </summary>
        public bool IsHeaderDiff { get; set; }

        /// <summary>
        /// タブ1表示文字列
        /// </summary>
        public string Tab1Text
        {
            get
            {
                // Two or more maps gives the first tab the first radio button's text, a single map
                // gives an empty string, and zero maps gives null. With one map the radio buttons
                // are hidden by Init_Control_String.
                if (m_editData.m_Info.m_Tp1.m_nMapNum >= 2)
                {
                    return rdMap1.Text;
                }
                if (m_editData.m_Info.m_Tp1.m_nMapNum >= 1)
                {
                    return "";
                }
                return null;
            }
        }

        /// <summary>
        /// タブ2表示文字列
        /// </summary>
        public string Tab2Text
        {
            get
            {
                // A second tab is offered only when the template defines at least two maps;
                // otherwise null is returned.
                if (m_editData.m_Info.m_Tp1.m_nMapNum >= 2)
                {
                    return rdMap2.Text;
                }
                return null;
            }
        }

        /// <summary>
        /// タブ3表示文字列
        /// </summary>
        public string Tab3Text
        {
            // This screen never uses tabs three to six, so these properties always return null.
            get { return null; }
        }

        /// <summary>
        /// タブ4表示文字列
        /// </summary>
        public string Tab4Text
        {
            get { return null; }
        }

        /// <summary>
        /// タブ5表示文字列
        /// </summary>
        public string Tab5Text
        {
            get { return null; }
        }

        /// <summary>
        /// タブ6表示文字列
        /// </summary>
        public string Tab6Text
        {
            get { return null; }
        }

        /// <summary>
        /// 表示用グリッド
        /// </summary>
        public object DataView
        {
            // Returns the custom grid control itself as an object, not a copy of its data.
            get { return DgvMapData; }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Form1_FiMap_Load(object sender, EventArgs e)
        {

            // 初期化完了
            if (m_editData == null)
            {
                // Load also runs through Init, so every step below must tolerate running more than
                // once on the same form.
                m_editData = new FST_Data();
            }

            // 表示用ラベルデータ取得処理
            Init_Control_String();

            // 運用範囲データ
            m_arActiveData = m_editData.m_User.m_Tp1.m_arMap1Data;
            // Map 1 is always shown first, so the outer frame below is coloured with rdMap1's text
            // colour to match.
            m_arActiveBase = m_editData.m_Base.m_Tp1.m_arMap1Data;
            // Compare mode switches the grid into its comparison view and recolours the valid-data
            // legend yellow. In bDiffList, a false entry at index 0 or 1 marks rdMap1 or rdMap2 in
            // yellow; a shorter list simply skips the missing entries.
            if (bForCompare)
            {
                DgvMapData.PrepareViewForCompare(true);
                lblClrVald.BackColor = Color.Yellow;
                lblValdData.Text = Language.GetString(StringID.STR_FORM_2_VALID_DATA_COMPARE);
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
                }
            }

            // 表示する範囲を測る
            int row = 0;
            int col = 0;

            // ---------------------------------
            // カラーの設定
            // ---------------------------------
            DgvMapData.Grid_Fix_Color = SystemColors.Control;
            // The grid takes its colours from the legend boxes, so the legend and the cells always
            // match. In compare mode lblClrVald has already been turned yellow above, and that
            // yellow is what the grid receives as Effective_Color.
            DgvMapData.Grid_Base_Color = lblClrBase1.BackColor;
            DgvMapData.Map_Base_Color = lblClrBase2.BackColor;
            DgvMapData.Effective_Color = lblClrVald.BackColor;
            DgvMapData.Warning_Color = lblClrWarn.BackColor;
            DgvMapData.X_Grid_Label = "NE";
            DgvMapData.Y_Grid_Label = "TH";
            DgvMapData.X_Grid_Lsb = "r/m";
            DgvMapData.Y_Grid_Lsb = "%";
            DgvMapData.Map_Grid_Lsb = "%";
            // The grid receives the whole Template1Info record, which also holds the warning
            // limits that WarningCheck uses.
            DgvMapData.Limit_Warning = m_editData.m_Info.m_Tp1;
            // Parent is pnlInner, as set up in the designer, so the empty area of the grid blends
            // into the panel.
            DgvMapData.BackgroundColor = DgvMapData.Parent.BackColor;

            // 描画初期化
            DgvMapData.Init(m_editData, m_arActiveData, m_arActiveBase, IsHeaderDiff);

            // 初期位置にカレントセルをセット
            DgvMapData.GridToCell(0, 0, ref row, ref col);
            // GridToCell turns grid position (0, 0) into control row and column through ref
            // parameters, and the active cell is then placed there.
            DgvMapData.SetActiveCell(row, col);

            // 枠をMAP-Aの色
            pnlOuter.BackColor = rdMap1.ForeColor;

            // セルサイズの調整
            InitialLayout();

            // 各種ボタン インスタンス化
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

            // Walks up the parent chain looking for a Form_EditMain. If none is found, _editMain
            // keeps its field-initialised instance.
            Control ParentControl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (ParentControl != null)
            {
                _editMain = ParentControl as Form_EditMain;
            }

            // Set last, after every setup step that can raise CellValueChanged or
            // SelectionChanged, so those events are ignored until now.
            m_bInitFinished = true;
        }

        /// <summary>
        /// マウスボタン押下時に有効期間調整用の
        /// ラジオボタンを制御する
        /// </summary>
        private void DgvMapData_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {

            // Only right-clicks are handled. A header cell is selected alone and gets the
            // single-cell menu, while a map cell picks the single or area menu according to how
            // many cells end up selected. Clicks on other cells open no menu.
            int nRow = 0;
            int nCol = 0;
            int nGridIdx = 0;

            // 右クリック
            nRow = e.RowIndex;
            // The grid column index is shifted down by one before every IsXGridCell, IsYGridCell
            // and IsMapCell test, and CellValueChanged applies the same shift.
            nCol = e.ColumnIndex - 1;
            if (e.Button == MouseButtons.Right)
            {
                // IsXGridCell also writes the axis index of the header cell into nGridIdx; this
                // handler does not use it further.
                if (DgvMapData.IsXGridCell(nCol, nRow, ref nGridIdx))
                {
                    DgvMapData.SetSelection(nCol, nRow, nCol, nRow);
                    DgvMapData.SetActiveCell(nCol, nRow);
                    menuPopup_SingleSet.Show(Control.MousePosition);
                }
                else if (DgvMapData.IsYGridCell(nCol, nRow, ref nGridIdx))
                {
                    DgvMapData.SetSelection(nCol, nRow, nCol, nRow);
                    DgvMapData.SetActiveCell(nCol, nRow);
                    menuPopup_SingleSet.Show(Control.MousePosition);
                }
                //Mapのセル上でのクリックのとき
                else if (DgvMapData.IsMapCell(nCol, nRow))
                {
                    // If the current selection block is a single cell, the active cell follows the
                    // click. A multi-cell block is left alone, so right-clicking inside it keeps
                    // the area selection for the area menu.
                    if ((DgvMapData.SelBlockCol == DgvMapData.SelBlockCol2) && (DgvMapData.SelBlockRow == DgvMapData.SelBlockRow2))
                    {
                        DgvMapData.SetActiveCell(nCol, nRow);
                    }
                    // AdjustSelectArea runs before SelectedCells is counted, so the count reflects
                    // the adjusted area.
                    DgvMapData.AdjustSelectArea();
                    // Exactly one selected cell gets the single-cell menu; any larger selection
                    // gets the area menu.
                    if (DgvMapData.SelectedCells.Count == 1)
                    {
                        menuPopup_SingleSet.Show(Control.MousePosition);
                    }
                    else
                    {
                        menuPopup_AreaSet.Show(Control.MousePosition);
                    }
                }

                //比較画面用フラグ == TRUE(比較用データを表示)
                if (bForCompare)
                {
                    //メニュー項目無効化
                    this.menuItem_SclInput.Enabled = false;
                    // In compare mode, every editing item in both menus is disabled, including the
                    // scroll input item on the line above, and only copy1 and copy2 stay usable.
                    // The menu is already showing at this point, but Show does not block, so the
                    // items are disabled while it is open.
                    this.paste1.Enabled = false;
                    this.menuItem_AreaSet.Enabled = false;
                    this.paste2.Enabled = false;
                    this.menuItem_InterpolationX.Enabled = false;
                    this.menuItem_InterpolationY.Enabled = false;
                    this.menuItem_OffsetSet.Enabled = false;
                    this.menuItem_InitialValueMultiple.Enabled = false;
                    this.menuItem_InitialValueSingle.Enabled = false;
                }
            }
        }

        /// <summary>
        /// X方向手動入力による補完
        /// </summary>
        private void X_Interpolation_Map()
        {
            // Passes the axis values of row 0 and the columns at both ends of the selection block
            // to InterpolationX. The interpolation itself happens in the grid control.
            int nY = DgvMapData.SelBlockCol;
            int nY2 = DgvMapData.SelBlockCol2;
            int nTh = 0;

            // Grid row 0 is read as the X axis values, per the fixed nTh of 0.
            double[] dX = DgvMapData.GetRowValue(nTh);
            double[] dY = DgvMapData.GetColValue(nY);
            double[] dY2 = DgvMapData.GetColValue(nY2);

            DgvMapData.InterpolationX(dX, dY, dY2);
        }

        /// <summary>
        /// X方向手動入力による補完
        /// </summary>
        private void menuItem_AreaSet_InterpolationX_Click(object sender, EventArgs e)
        {
            X_Interpolation_Map();
        }

        /// <summary>
        /// Y方向手動入力による補完
        /// </summary>
        private void Y_Interpolation_Map()
        {
            // Mirrors X_Interpolation_Map on the other axis: the rows at the top and bottom of the
            // block are passed together with the axis values of grid column 0.
            int nX = DgvMapData.SelBlockRow;
            int nX2 = DgvMapData.SelBlockRow2;
            int nNe = 0;

            double[] dX = DgvMapData.GetRowValue(nX);
            double[] dX2 = DgvMapData.GetRowValue(nX2);
            double[] dY = DgvMapData.GetColValue(nNe);
            DgvMapData.InterpolationY(dY, dX, dX2);
        }

        /// <summary>
        /// Y方向手動入力による補完
        /// </summary>
        private void menuItem_AreaSet_InterpolationY_Click(object sender, EventArgs e)
        {
            Y_Interpolation_Map();
        }

        /// <summary>
        /// データ補正処理
        /// </summary>
        private void DgvMapData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Validates a value typed into any grid cell and stores it in the model. Header cells
            // are kept strictly between their neighbouring breakpoints, map cells are kept within
            // the template limits, and the display is corrected afterwards in every case.
            CommonInfo infoCom = m_editData.m_Info.m_Com;
            CommonData userCom = m_editData.m_User.m_Com;
            Template1Info infoTp1 = m_editData.m_Info.m_Tp1;
            Template1Data userTp1 = m_editData.m_User.m_Tp1;

            // Same one-column shift as in DgvMapData_CellMouseDown, so the grid control's helpers
            // receive their own column numbering.
            int col = e.ColumnIndex - 1;
            int row = e.RowIndex;
            int nGridIdx = 0;
            double value = 0;
            double dValue = 0;
            byte bMinHex = 0;
            byte bMaxHex = 0;
            double dMin = 0;
            double dMax = 0;
            byte bHex = 0;
            int nIdx = 0;

            // ヘッダ行の変更?
            if (DgvMapData.IsXGridCell(col, row, ref nGridIdx) && m_bInitFinished)
            {
                try
                {
                    // Text is read as a physical value, so the range below is converted from hex
                    // to physical units before comparing.
                    value = Convert.ToDouble(DgvMapData.GetCellValue(col, row));
                    // The last breakpoint is limited by the template's upper limit; every other
                    // breakpoint is limited by the next stored breakpoint. Both bounds are
                    // exclusive, hence the minus one.
                    if (nGridIdx == infoCom.m_nNeNum - 1)
                    {
                        bMaxHex = (byte)(infoCom.m_nNeUpperLimit - 1);
                    }
                    else
                    {
                        bMaxHex = (byte)(userCom.m_arNeGridData[nGridIdx + 1] - 1);
                    }

                    // Lower bound, worked: neighbours 0x20 and 0x30 give an allowed hex range of
                    // 0x21 to 0x2F, so breakpoints stay strictly increasing.
                    if (nGridIdx == 0)
                    {
                        bMinHex = (byte)(infoCom.m_nNeLowerLimit + 1);
                    }
                    else
                    {
                        bMinHex = (byte)(userCom.m_arNeGridData[nGridIdx - 1] + 1);
                    }

                    dMin = LsbControl.Hex2Phy_Ne(bMinHex);
                    dMax = LsbControl.Hex2Phy_Ne(bMaxHex);

                    // When the neighbours leave no room, for example 0x20 and 0x21 giving a
                    // minimum of 0x21 and a maximum of 0x20, the cell is reset to the stored value
                    // and nothing changes.
                    if (dMin > dMax)
                    {
                        dValue = LsbControl.Hex2Phy_Ne(userCom.m_arNeGridData[nGridIdx]);
                        DgvMapData.SetCellValue(col, row, dValue);
                        return;
                    }

                    // The typed value is bounded to dMin..dMax by CommonFunc.GetLimit and
                    // converted back to hex. Only a hex value that really differs is written and
                    // flags the data as modified.
                    value = CommonFunc.GetLimit(dMin, dMax, value);
                                
                    bHex = LsbControl.Phy2Hex_Ne(value);
                    // Comparing after the hex conversion means a typed value that rounds to the
                    // same byte does not count as an edit.
                    if (userCom.m_arNeGridData[nGridIdx] != bHex)
                    {
                        userCom.m_arNeGridData[nGridIdx] = bHex;
                        SettingDataChanged();
                    }

                    //表示用補正
                    UpdateGridData();
                }
                catch (Exception)
                {
                    // Rebuilds the display of the X header column from the model, which undoes the
                    // rejected text.
                    DgvMapData.SetXGridData(col);
                }
            }
            else if (DgvMapData.IsYGridCell(col, row, ref nGridIdx) && m_bInitFinished)
            {
                // Same steps as the X branch, applied to m_arThGridData and the TH conversions. On
                // failure the Y header row is redrawn instead.
                try
                {
                    value = Convert.ToDouble(DgvMapData.GetCellValue(col, row));
                    if (nGridIdx == infoCom.m_nThNum - 1)
                    {
                        bMaxHex = (byte)(infoCom.m_nThUpperLimit - 1);
                    }
                    else
                    {
                        bMaxHex = (byte)(userCom.m_arThGridData[nGridIdx + 1] - 1);
                    }

                    if (nGridIdx == 0)
                    {
                        bMinHex = (byte)(infoCom.m_nThLowerLimit + 1);
                    }
                    else
                    {
                        bMinHex = (byte)(userCom.m_arThGridData[nGridIdx - 1] + 1);
                    }

                    dMin = LsbControl.Hex2Phy_Th(bMinHex);
                    dMax = LsbControl.Hex2Phy_Th(bMaxHex);

                    if (dMin > dMax)
                    {
                        dValue = LsbControl.Hex2Phy_Th(userCom.m_arThGridData[nGridIdx]);
                        DgvMapData.SetCellValue(col, row, dValue);
                        return;
                    }

                    value = CommonFunc.GetLimit(dMin, dMax, value);

                    bHex = LsbControl.Phy2Hex_Th(value);
                    if (userCom.m_arThGridData[nGridIdx] != bHex)
                    {
                        userCom.m_arThGridData[nGridIdx] = bHex;
                        SettingDataChanged();
                    }

                    //表示用補正
                    UpdateGridData();
                }
                catch (Exception)
                {
                    DgvMapData.SetYGridData(row);
                }
            }
            else if (DgvMapData.IsMapCell(col, row))
            {
                try
                {
                    // Map cells are handled even before m_bInitFinished is set, unlike the header
                    // branches.
                    int nX = 0;
                    int nY = 0;
                    DgvMapData.CellToGrid(col, row, ref nX, ref nY);
                    // Row-major index with NeNum + 2 columns, which is the inner breakpoints plus
                    // the two limit columns. Worked: NeNum 14 and grid position (nX 5, nY 3) give
                    // 3 × 16 + 5 = 53.
                    nIdx = nY * (m_editData.m_Info.m_Com.m_nNeNum + 2) + nX;

                    value = Convert.ToDouble(DgvMapData.GetCellValue(col, row));
                    // The template limits are hex values, so both are converted to physical units
                    // before bounding and the result is converted back to a signed byte.
                    value = CommonFunc.GetLimit(LsbControl.Hex2Phy_Map(infoTp1.m_nLowerLimit),
                                        LsbControl.Hex2Phy_Map(infoTp1.m_nUpperLimit), value);
                    sbyte sbHex = LsbControl.Phy2Hex_Map(value);
                    // Writing through m_arActiveData updates whichever map is currently selected
                    // inside m_editData.
                    if (m_arActiveData[nIdx] != sbHex)
                    {
                        m_arActiveData[nIdx] = sbHex;
                        SettingDataChanged();
                    }
                    //表示用補正
                    DgvMapData.SetMapGridData(col, row);
                }
                catch (Exception)
                {
                    // Redraws the cell from the model, which replaces text that could not be
                    // parsed.
                    DgvMapData.SetMapGridData(col, row);
                }
            }
        }

        /// <summary>
        /// 単一のデータ補正処理
        /// </summary>
        private void menuItem_SclInput_Click(object sender, EventArgs e)
        {
            // Any exception from building the pop-up is swallowed, and _selectionchanged is then
            // left unchanged.
            try
            {
                ShowInputSingle();
                // Cleared so that ReOpenScrollForm does not open a second pop-up for this same
                // selection.
                _selectionchanged = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 単数用のスクロールバー表示関数
        /// </summary>
        private bool ShowInputSingle()
        {
            // Opens the non-modal input pop-up that matches the kind of the block's top-left cell.
            // It returns false and opens nothing when that cell is not a header or map cell.
            int CellX = DgvMapData.SelBlockCol;
            int CellY = DgvMapData.SelBlockRow;
            int GridIdx = 0;
            // The outer bounds of the edit window are used to place the header pop-ups.
            Rectangle rect = GetEditMainRectangle();

            // 回転数ヘッダの変更
            if (DgvMapData.IsXGridCell(CellX, CellY, ref GridIdx))
            {
                CommonInfo info = m_editData.m_Info.m_Com;
                CommonData user = m_editData.m_User.m_Com;
                Form_LimitInput myForm = new Form_LimitInput();
                // The new pop-up is registered in the parent's ScrollForm record, which HasScroll
                // and IsClosedNomally are later read from.
                _editMain.ScrollForm.LimitInputForm = myForm;

                byte OldMaxDisplayHex = 0;
                byte OldMinDisplayHex = 0;
                // Same neighbour bounds as in DgvMapData_CellValueChanged, but kept in hex: the
                // slider's Upper_Limit and Lower_Limit are the values the breakpoint may take,
                // while Max_Value and Min_Value give the full scale.
                if (GridIdx == info.m_nNeNum - 1)
                {
                    OldMaxDisplayHex = (byte)(info.m_nNeUpperLimit - 1);
                }
                else
                {
                    OldMaxDisplayHex = (byte)(user.m_arNeGridData[GridIdx + 1] - 1);
                }

                if (GridIdx == 0)
                {
                    OldMinDisplayHex = (byte)(info.m_nNeLowerLimit + 1);
                }
                else
                {
                    OldMinDisplayHex = (byte)(user.m_arNeGridData[GridIdx - 1] + 1);
                }

                int OutputX = 0;
                int OutputY = 0;
                int CellWidth = 0;
                int CellHeigth = 0;
                // The pop-up is anchored to the middle column of header row 1 and then moved by
                // GetPopupLocationH so that it fits inside the edit window rectangle.
                DgvMapData.GetCellPos((DgvMapData.ColumnCount - 1) / 2 + 1, 1, ref OutputX, ref OutputY,
                                        ref CellWidth, ref CellHeigth);
                Point point = DgvMapData.PointToScreen(new Point(OutputX, OutputY));
                point = CommonFunc.GetPopupLocationH(point, myForm.Size, rect);
                myForm.StartPosition = FormStartPosition.Manual;
                myForm.Location = point;
                myForm.ShowInTaskbar = false;
                // The slider works in hex and shows physical values through this conversion
                // callback.
                myForm.CallBack_ValueConver = new Hex2Phy(LsbControl.Hex2Phy_Ne);
                myForm.Max_Value = Convert.ToInt32(info.m_nNeUpperLimit);
                myForm.Min_Value = Convert.ToInt32(info.m_nNeLowerLimit);
                myForm.Current_Value = Convert.ToInt32(user.m_arNeGridData[GridIdx]);
                myForm.Upper_Limit = Convert.ToInt32(OldMaxDisplayHex);
                myForm.Lower_Limit = Convert.ToInt32(OldMinDisplayHex);
                myForm.Tick_Frequency = 25;
                // Header index 0 is labelled Ne2 because grid column 1 holds the first stored
                // breakpoint and column 0 holds the lower limit, as in GetNeGridData.
                myForm.Grid_Label = "Ne" + (GridIdx + 2);
                myForm.Tag = "X";
                myForm.Owner = this;

                myForm.Show();

                return true;
            }
            // 負荷ヘッダの変更
            else if (DgvMapData.IsYGridCell(CellX, CellY, ref GridIdx))
            {
                // TH header version of the X branch: the same bound rules apply to m_arThGridData.
                // It is anchored beside column 1 of the clicked row and placed with
                // GetPopupLocationV.
                CommonInfo info = m_editData.m_Info.m_Com;
                CommonData user = m_editData.m_User.m_Com;
                Form_LimitInput myForm = new Form_LimitInput();
                _editMain.ScrollForm.LimitInputForm = myForm;

                byte OldMaxDisplayHex = 0;
                byte OldMinDisplayHex = 0;
                if (GridIdx == info.m_nThNum - 1)
                {
                    OldMaxDisplayHex = (byte)(info.m_nThUpperLimit - 1);
                }
                else
                {
                    OldMaxDisplayHex = (byte)(user.m_arThGridData[GridIdx + 1] - 1);
                }

                if (GridIdx == 0)
                {
                    OldMinDisplayHex = (byte)(info.m_nThLowerLimit + 1);
                }
                else
                {
                    OldMinDisplayHex = (byte)(user.m_arThGridData[GridIdx - 1] + 1);
                }

                int OutputX = 0;
                int OutputY = 0;
                int CellWidth = 0;
                int CellHeigth = 0;
                DgvMapData.GetCellPos(1, CellY, ref OutputX, ref OutputY,
                                        ref CellWidth, ref CellHeigth);
                Point point = DgvMapData.PointToScreen(new Point(OutputX, OutputY));
                point = CommonFunc.GetPopupLocationV(point, myForm.Size, rect);
                myForm.StartPosition = FormStartPosition.Manual;
                myForm.Location = point;
                myForm.ShowInTaskbar = false;
                myForm.CallBack_ValueConver = new Hex2Phy(LsbControl.Hex2Phy_Th);
                myForm.Max_Value = Convert.ToInt32(info.m_nThUpperLimit);
                myForm.Min_Value = Convert.ToInt32(info.m_nThLowerLimit);
                myForm.Current_Value = Convert.ToInt32(user.m_arThGridData[GridIdx]);
                myForm.Upper_Limit = Convert.ToInt32(OldMaxDisplayHex);
                myForm.Lower_Limit = Convert.ToInt32(OldMinDisplayHex);
                // Tick spacing of the TH slider, against 25 for Ne.
                myForm.Tick_Frequency = 10;
                myForm.Grid_Label = "Th" + (GridIdx + 2);
                myForm.Tag = "Y";
                myForm.Owner = this;

                myForm.Show();

                return true;
            }
            // マップデータ変更
            else if (DgvMapData.IsMapCell(CellX, CellY))
            {
                // Map pop-ups are placed against the current tab control rather than the edit
                // window.
                Rectangle rect2 = CommonFunc.GetCurTabControlRectangle(this);
                Form_ScrollInputMap myForm = new Form_ScrollInputMap();
                _editMain.ScrollForm.ScrollInputMapForm = myForm;

                Template1Info infoTp1 = m_editData.m_Info.m_Tp1;

                // CellToIndex gives the position in m_arActiveData, which is a different value
                // from a header's GridIdx.
                GridIdx = DgvMapData.CellToIndex(CellX, CellY);
                int OutputX = 0;
                int OutputY = 0;
                int CellWidth = 0;
                int CellHeigth = 0;

                DgvMapData.GetCellPos(CellX, CellY, ref OutputX, ref OutputY,
                                        ref CellWidth, ref CellHeigth);
                // The pop-up sits left of the cell, with its bottom 10 pixels below the bottom of
                // the tab area.
                OutputX -= myForm.Width;
                Point point = DgvMapData.PointToScreen(new Point(OutputX, OutputY));
                point.Y = rect2.Bottom - myForm.Height + 10;

                int mapX = 0;
                int mapY = 0;
                DgvMapData.CellToGrid(CellX, CellY, ref mapX, ref mapY);

                myForm.StartPosition = FormStartPosition.Manual;
                myForm.Location = point;
                myForm.ShowInTaskbar = false;
                myForm.Max_Value = Convert.ToDouble(infoTp1.m_nUpperLimit);
                myForm.Min_Value = Convert.ToDouble(infoTp1.m_nLowerLimit);
                // Starts the slider at the stored hex value of the active map.
                myForm.Current_Value = Convert.ToDouble(m_arActiveData[GridIdx]);
                myForm.Tick_Frequency = 5;
                myForm.Map_Base_Color = lblClrBase2.BackColor;
                myForm.Warning_Color = lblClrWarn.BackColor;
                myForm.Lsb_String = "%";
                // The label is one-based, so grid position (0, 0) reads Ne1:Th1.
                myForm.Grid_Label = "Ne" + (mapX + 1) + ":Th" + (mapY + 1);
                // Columns whose Ne value is at or above m_nWarningChgNe use warning band 2 and the
                // rest use band 1, the same rule WarningCheck applies.
                if (DgvMapData.GetXGridData(CellX) >= infoTp1.m_nWarningChgNe)
                {
                    myForm.Lower_Warning_Value = infoTp1.m_nLowerWarning2;
                    myForm.Upper_Warning_Value = infoTp1.m_nUpperWarning2;
                }
                else
                {
                    myForm.Lower_Warning_Value = infoTp1.m_nLowerWarning1;
                    myForm.Upper_Warning_Value = infoTp1.m_nUpperWarning1;
                }

                myForm.Owner = this;
                myForm.Show();
                return true;
            }

            // Reached when the cell is neither header nor map cell.
            return false;
        }

        /// <summary>
        /// 範囲指定のデータ補正処理
        /// </summary>
        private void menuItem_AreaSet_Click(object sender, EventArgs e)
        {
            try
            {
                // The area pop-up in Value mode; the offset item opens the same pop-up in Offset
                // mode.
                ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Value);
                _selectionchanged = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// オフセット編集
        /// </summary>        
        private void menuItem_OffsetSet_Click(object sender, EventArgs e)
        {
            try
            {
                ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Offset);
                _selectionchanged = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 範囲用のスクロールバー表示関数
        /// </summary>
        private bool ShowInputArea(Form_ScrollInputArea.DataSettingTypes type = Form_ScrollInputArea.DataSettingTypes.None)
        {
            // Opens the non-modal area pop-up for the current selection block. Default type None
            // is used when ReOpenScrollForm rebuilds the pop-up after the selection changes.
            Template1Info infoTp1 = m_editData.m_Info.m_Tp1;
            Form_ScrollInputArea myForm = new Form_ScrollInputArea();
            // Replaces the area form registered in the parent's ScrollForm record.
            _editMain.ScrollForm.ScrollInputAreaForm = myForm;

            Rectangle rect = CommonFunc.GetCurTabControlRectangle(this);

            int OutputX = 0;
            int OutputY = 0;
            int CellWidth = 0;
            int CellHeigth = 0;

            // Only the horizontal position depends on the block, taken from row 2 at its first
            // column. The vertical position is then set from the tab area's bottom.
            DgvMapData.GetCellPos(DgvMapData.SelBlockCol, 2, ref OutputX, ref OutputY,
                                    ref CellWidth, ref CellHeigth);
            OutputX -= myForm.Width;
            Point point = DgvMapData.PointToScreen(new Point(OutputX, OutputY));
            point.Y = rect.Bottom - myForm.Height + 10;

            myForm.StartPosition = FormStartPosition.Manual;
            myForm.Location = point;
            myForm.ShowInTaskbar = false;
            myForm.DataSettingType = type;
            myForm.Max_Value = Convert.ToInt32(infoTp1.m_nUpperLimit);
            myForm.Min_Value = Convert.ToInt32(infoTp1.m_nLowerLimit);
            // Starts at 0 rather than at any cell value, since the block can hold many different
            // values.
            myForm.Current_Value = 0;
            myForm.Tick_Frequency = 5;
            myForm.Lsb_String = "%";
            // Shows the block corners on two lines. Worked: columns 3 to 5 and rows 2 to 4 give
            // "Ne3:Th2", a line with "|", then "Ne5:Th4".
            myForm.Setting_Area = "Ne" + DgvMapData.SelBlockCol.ToString() +
                                  ":Th" + DgvMapData.SelBlockRow.ToString() + "\r\n|\r\n" +
                                  "Ne" + DgvMapData.SelBlockCol2.ToString() +
                                  ":Th" + DgvMapData.SelBlockRow2.ToString();

            myForm.Owner = this;
            myForm.Show();
            return true;
        }

        /// <summary>
        /// Type 1 writes value into every cell of the selected block, bounds inclusive. Type 2 adds
        /// value to every cell, clamped to the template limits, and sets the modified flag for
        /// each cell, even when the result is unchanged. Any other type changes nothing and still
        /// returns true.
        /// </summary>
        private bool AreaSet(int type, int value)
        {
            switch (type)
            {
                case 1:
                    for (int col = DgvMapData.SelBlockCol; col <= DgvMapData.SelBlockCol2; col++)
                    {
                        for (int row = DgvMapData.SelBlockRow; row <= DgvMapData.SelBlockRow2; row++)
                        {
                            int idx = DgvMapData.CellToIndex(col, row);
                            // Compares sbyte with int, so a value that would change after the
                            // sbyte cast is always treated as different.
                            if (m_arActiveData[idx] != value)
                            {
                                m_arActiveData[idx] = (sbyte)value;
                                SettingDataChanged();
                            }
                            //表示用補正
                            DgvMapData.SetMapGridData(col, row);
                        }
                    }
                    break;
                case 2:
                    for (int col = DgvMapData.SelBlockCol; col <= DgvMapData.SelBlockCol2; col++)
                    {
                        for (int row = DgvMapData.SelBlockRow; row <= DgvMapData.SelBlockRow2; row++)
                        {
                            int idx = DgvMapData.CellToIndex(col, row);
                            // Adds to the stored signed value before bounding. Worked: stored 10
                            // plus value 3 gives 13, which then goes through GetLimit with the
                            // template's lower and upper limits before being cast back to sbyte.
                            m_arActiveData[idx] = (sbyte)CommonFunc.GetLimit(m_editData.m_Info.m_Tp1.m_nLowerLimit,
                                m_editData.m_Info.m_Tp1.m_nUpperLimit, m_arActiveData[idx] + value);
                            SettingDataChanged();

                            //表示用補正
                            DgvMapData.SetMapGridData(col, row);
                        }
                    }
                    break;
            }
            return true;
        }
        /// <summary>
        /// Writes value to the block's top-left map cell, flags a change only when the stored byte
        /// differs, and redraws that cell.
        /// </summary>
        private bool SingleSet(int value)
        {
            int col = DgvMapData.SelBlockCol;
            int row = DgvMapData.SelBlockRow;
            int idx = DgvMapData.CellToIndex(col, row);
            if (m_arActiveData[idx] != value)
            {
                m_arActiveData[idx] = (sbyte)value;
                SettingDataChanged();
            }
            //表示用補正
            DgvMapData.SetMapGridData(col, row);
            return true;
        }
        /// <summary>
        /// X
        /// </summary>
        private bool XGridSet(int value)
        {
            // Applies value to the X header breakpoint under the block's top-left cell. It returns
            // false and changes nothing when that cell is not an X header cell; both header rows
            // are redrawn afterwards.
            int col = DgvMapData.SelBlockCol;
            int row = DgvMapData.SelBlockRow;
            int idx = 0;
            if (!DgvMapData.IsXGridCell(col, row, ref idx))
            {
                return false;
            }
            CommonData user = m_editData.m_User.m_Com;
            if (user.m_arNeGridData[idx] != value)
            {
                // Unlike typed input, this value is not checked against the neighbouring
                // breakpoints here.
                user.m_arNeGridData[idx] = (byte)value;
                this.SettingDataChanged();
            }
            //表示用補正
            UpdateGridData();
            return true;
        }
        /// <summary>
        /// Y
        /// </summary>
        private bool YGridSet(int value)
        {
            // TH counterpart of XGridSet, writing m_arThGridData.
            int col = DgvMapData.SelBlockCol;
            int row = DgvMapData.SelBlockRow;
            int idx = 0;
            if (!DgvMapData.IsYGridCell(col, row, ref idx))
            {
                return false;
            }
            CommonData user = m_editData.m_User.m_Com;
            if (user.m_arThGridData[idx] != value)
            {
                user.m_arThGridData[idx] = (byte)value;
                this.SettingDataChanged();
            }
            //表示用補正
            UpdateGridData();
            return true;
        }

        /// <summary>
        /// マップ設定変更時のイベント
        /// </summary>
        private void rdMap1_CheckedChanged(object sender, EventArgs e)
        {

            // The handler does not test Checked, so it switches to map 1 whenever it fires,
            // whether rdMap1 was checked or unchecked. SetTbData also calls it directly with null
            // arguments.
            SetDgvMapData(1);
            pnlOuter.BackColor = rdMap1.ForeColor;
        }

        /// <summary>
        /// マップ設定変更時のイベント
        /// </summary>
        private void rdMap2_CheckedChanged(object sender, EventArgs e)
        {

            // Map 2 counterpart; the outer frame takes rdMap2's text colour.
            SetDgvMapData(2);
            pnlOuter.BackColor = rdMap2.ForeColor;
        }


        /// <summary>
        /// 「３D表示」ボタン押下時のイベント
        /// </summary>
        private void btn3DGrh_Click(object sender, EventArgs e)
        {
            // Opens a modal 3D view of the active map. The view receives the whole edit model and
            // the template limits for the Z range.
            Form_3Dgrh myForm = new Form_3Dgrh();
            myForm.ShowInTaskbar = false;
            myForm.Edit_Data = m_editData;
            myForm.Map_Lower_Limit = m_editData.m_Info.m_Tp1.m_nLowerLimit;
            myForm.Map_Upper_Limit = m_editData.m_Info.m_Tp1.m_nUpperLimit;
            myForm.X_Axis_Title = "Ne(r/min)";
            myForm.Y_Axis_Title = "TH(%)";
            myForm.Z_Axis_Title = "Fi(%)";
            // Requires the form to have a parent. With more than one map, the name of the checked
            // map is appended after a colon.
            myForm.Graph3DTitle = this.Parent.Text;
            if (m_editData.m_Info.m_Tp1.m_nMapNum > 1)
            {
                myForm.Graph3DTitle += ": ";
                if (rdMap1.Checked)
                {
                    myForm.Graph3DTitle += rdMap1.Text;
                }
                else if (rdMap2.Checked)
                {
                    myForm.Graph3DTitle += rdMap2.Text;
                }
            }
            // Passes the active array itself, and ShowDialog blocks until the view is closed.
            myForm.SetMapData(this.m_arActiveData);
            myForm.ShowDialog();
        }

        /// <summary>
        /// メニューの「コピー」が選択された時のイベント
        /// </summary>
        /// <param name="sender">イベントを送り出したオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void menuItem_Copy_Click(object sender, EventArgs e)
        {

            // Shares one handler between copy1 and copy2; compare mode is passed on so that
            // CopyPaste can decide what is allowed.
            DataGridMapCustom dgv = DgvMapData;
            CopyPaste.SwitchKey(Keys.C, dgv, bForCompare);
        }

        /// <summary>
        /// メニューの「貼り付け」選択された時のイベント処理
        /// </summary>
        /// <param name="sender">イベントを送り出したオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void menuItem_Paste_Click(object sender, EventArgs e)
        {

            // Shares one handler between paste1 and paste2.
            DataGridMapCustom dgv = DgvMapData;
            CopyPaste.SwitchKey(Keys.V, dgv, bForCompare);
        }

        /// <summary>
        /// A header cell is restored from m_Base.m_Com. Otherwise every cell of the selected block
        /// is restored from the active base map. Either is marked modified.
        /// </summary>
        private void menuItem_InitialValue_Click(object sender, EventArgs e)
        {
            // Only the top-left corner of the block decides the header case, so a selection that
            // starts on a header restores just that single breakpoint.
            int row = DgvMapData.SelBlockRow;
            int col = DgvMapData.SelBlockCol;
            int idx = 0;

            CommonData user = m_editData.m_User.m_Com;
            CommonData userBase = m_editData.m_Base.m_Com;

            if (DgvMapData.IsXGridCell(col, row, ref idx))
            {
                // Restores from the base copy at the same index. Breakpoint order against the
                // neighbours is not re-checked.
                user.m_arNeGridData[idx] = userBase.m_arNeGridData[idx];
                SettingDataChanged();
                UpdateGridData();
            }
            else if (DgvMapData.IsYGridCell(col, row, ref idx))
            {
                user.m_arThGridData[idx] = userBase.m_arThGridData[idx];
                SettingDataChanged();
                UpdateGridData();
            }
            else
            {
                for (col = DgvMapData.SelBlockCol; col <= DgvMapData.SelBlockCol2; col++)
                {
                    for (row = DgvMapData.SelBlockRow; row <= DgvMapData.SelBlockRow2; row++)
                    {
                        idx = DgvMapData.CellToIndex(col, row);
                        // Flags a change for every cell, even one already equal to its base value.
                        m_arActiveData[idx] = m_arActiveBase[idx];
                        SettingDataChanged();
                        //表示用補正
                        DgvMapData.SetMapGridData(col, row);
                    }
                }
            }
        }
        #region "レイアウト・表示パターン処理"

        /// <summary>
        /// 表示用ラベルデータ取得処理
        /// </summary>
        private void Init_Control_String()
        {
            // テンプレート・エディットクラス
            Template1Info temp = m_editData.m_Info.m_Tp1;

            // ラジオボタン表示
            if (temp.m_nMapNum < 2)
            {
                // With fewer than two maps neither radio button is shown, and Tab1Text and
                // Tab2Text agree with this.
                rdMap1.Visible = false;
                rdMap2.Visible = false;
            }
            else
            {
                // JudgeStr picks between the Japanese and English map names, with the string ID as
                // a third argument.
                rdMap1.Text = Language.JudgeStr(temp.m_strMap1Name_J, temp.m_strMap1Name_E,
                                       StringID.STR_FORM_1_MODE_A);
                rdMap2.Text = Language.JudgeStr(temp.m_strMap2Name_J, temp.m_strMap2Name_E,
                                        StringID.STR_FORM_1_MODE_B);
            }

            // 3D表示ボタン表示
            btn3DGrh.Text = Language.GetString(StringID.STR_FORM_1_3D_INDICATION);

            // 凡例文字列
            lblBaseData.Text = Language.GetString(StringID.STR_FORM_1_BASE_DATA);
            lblValdData.Text = Language.GetString(StringID.STR_FORM_1_VALID_DATA);
            lblWarnData.Text = Language.GetString(StringID.STR_FORM_1_WARN_DATA);
        }

        /// <summary>
        /// フォームのレイアウトの最終調整
        /// </summary>
        private void InitialLayout()
        {
            // セルサイズの調整
            DgvMapData.Size = new Size(SPREAD_WIDTH, SPREAD_HEIGHT);
            // AdjustCellsSize runs after the resize so that the cells fit the new size.
            DgvMapData.AdjustCellsSize();

            // 下にある文字の開始Y座標を入れる
            int posY = DgvMapData.Bottom + 6;
            // Legend text sits 6 pixels under the grid, the colour boxes 2 pixels higher, and the
            // 3D button 6 pixels higher than the text.
            lblBaseData.Location = new Point(lblBaseData.Location.X, posY);
            lblValdData.Location = new Point(lblValdData.Location.X, posY);
            lblWarnData.Location = new Point(lblWarnData.Location.X, posY);

            // カラーボタンの開始Y座標を入れる
            int posLY = posY - 2;
            lblClrBase1.Location = new Point(lblClrBase1.Location.X, posLY);
            lblClrBase2.Location = new Point(lblClrBase2.Location.X, posLY);
            lblClrVald.Location = new Point(lblClrVald.Location.X, posLY);
            lblClrWarn.Location = new Point(lblClrWarn.Location.X, posLY);

            // ボタン類のY座標調整
            btn3DGrh.Location = new Point(btn3DGrh.Location.X, posLY - 4);
        }


        /// <summary>
        /// テンプレート１表示切替処理
        /// </summary>
        private void SetDgvMapData(int nMap)
        {

            // Any number other than 1 or 2 leaves the aliases as they were but still pushes them
            // to the grid.
            switch (nMap)
            {
                case 1: // マップ１
                    m_arActiveData = m_editData.m_User.m_Tp1.m_arMap1Data;
                    m_arActiveBase = m_editData.m_Base.m_Tp1.m_arMap1Data;
                    break;
                case 2: // マップ２
                    m_arActiveData = m_editData.m_User.m_Tp1.m_arMap2Data;
                    m_arActiveBase = m_editData.m_Base.m_Tp1.m_arMap2Data;
                    break;
            }

            // 描画用
            DgvMapData.SetMapData(m_arActiveData, m_arActiveBase);
        }

        /// <summary>
        /// 新ネ数取得
        /// </summary>
        private byte GetNeGridData(int mNeIdx)
        {
            // Maps a full grid column, 0 to NeNum + 1, to its Ne hex value: column 0 is the lower
            // limit, the last column is the upper limit, and column i in between is stored
            // breakpoint i - 1.
            CommonInfo info = m_editData.m_Info.m_Com;
            CommonData user = m_editData.m_User.m_Com;
            // Worked with NeNum 14: column 0 gives the lower limit, column 15 gives the upper
            // limit, and column 7 gives m_arNeGridData[6].
            if (mNeIdx <= 0)
            {
                return info.m_nNeLowerLimit;
            }
            else if (mNeIdx >= info.m_nNeNum + 1)
            {
                return info.m_nNeUpperLimit;
            }
            return user.m_arNeGridData[mNeIdx - 1];
        }

        /// <summary>
        /// 変更フラグを通知させる用
        /// </summary>
        private void SettingDataChanged()
        {
            // Every edit path ends here, and the parent edit window holds the only modified flag.
            _editMain.SetModifiedFlg(true);
        }

        /// <summary>
        /// 編集画面の位置座標とサイズを取得
        /// </summary>
        private Rectangle GetEditMainRectangle()
        {
            // Built from the parent's Location and Size; ShowInputSingle uses it to place the
            // header pop-ups.
            Size size = _editMain.Size;
            Rectangle rect = new Rectangle(_editMain.Location, size);

            return rect;
        }


        #endregion

        #region "表示切替処理"

        /// <summary>
        /// 表示切替時のイベント(再描画用)
        /// </summary>
        private void Form1_FiMap_VisibleChanged(object sender, EventArgs e)
        {

            // Becoming visible redraws both header rows from the model, which can pick up header
            // breakpoints changed while the form was hidden.
            if (this.Visible)
            {
                UpdateGridData();

                // When a TabCtrol parent exists, its scroll status is refreshed and this form's
                // window handle is stored in its Tag.
                Control ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (ctrl == null)
                {
                    return;
                }
                ((TabCtrol)ctrl).SetScrollStatus();
                ctrl.Tag = Handle;
            }
        }

        #endregion

        #region "画面移動処理"

        /// <summary>
        /// Leaving the grid clears IsOverReOpenArea before the reopen check, so a pop-up with a
        /// pending selection change is rebuilt instead of discarded.
        /// </summary>
        private void DgvMapData_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                _editMain.ScrollForm.IsOverReOpenArea = false;

                ReOpenScrollForm();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Marks the pointer as over the grid, except in compare mode. While this is true,
        /// ReOpenScrollForm discards pop-up state when no selection change is pending.
        /// </summary>
        private void DgvMapData_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (bForCompare)//比較画面フラグ == TRUE(比較用データを表示)
                {
                    return;
                }

                _editMain.ScrollForm.IsOverReOpenArea = true;
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Only records that the selection moved; the pop-up is rebuilt later by ReOpenScrollForm
        /// on mouse up or mouse leave.
        /// </summary>
        private void DgvMapData_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (!m_bInitFinished)
                {
                    return;
                }

                //比較画面フラグ == TRUE(比較用データを表示)
                if (this.bForCompare)
                {
                    return;
                }

                _selectionchanged = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Releasing the right button resets the ScrollForm record without reopening, so the
        /// context menu is not covered by a pop-up. Any other button goes through the reopen check.
        /// </summary>
        private void DgvMapData_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                //直接右クリックではスクロールバー開かせない
                if (e.Button == MouseButtons.Right)
                {
                    // A fresh ScrollForms instance drops the registered pop-ups from the record.
                    _editMain.ScrollForm = new Form_EditMain.ScrollForms();
                    return;
                }

                ReOpenScrollForm();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 範囲とインプットフォームを再度作る処理
        /// </summary>
        private bool ReOpenScrollForm()
        {
            // 比較画面
            if (bForCompare)
            {
                // Compare mode never reopens pop-ups.
                return false;
            }

            // Acts only while a pop-up is registered and has not been closed normally.
            if (_editMain.ScrollForm.HasScroll && !_editMain.ScrollForm.IsClosedNomally)
            {
                // A pending selection change rebuilds the pop-up to match the new selection: the
                // single form for one cell, otherwise the area form in None mode.
                if (_selectionchanged)
                {
                    if (DgvMapData.SelectedCells.Count == 1)
                    {
                        ShowInputSingle();
                        _selectionchanged = false;
                    }
                    else
                    {
                        ShowInputArea();
                        _selectionchanged = false;
                    }
                }
                else if (_editMain.ScrollForm.IsOverReOpenArea)
                {
                    // No pending change while the pointer is over the grid resets the record;
                    // false signals that nothing was reopened.
                    _editMain.ScrollForm = new Form_EditMain.ScrollForms();

                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Starting to type in a cell resets the ScrollForm record, so no pop-up reopens while
        /// in-cell editing is active.
        /// </summary>
        private void DgvMapData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                _editMain.ScrollForm = new Form_EditMain.ScrollForms();
            }
            catch { }
        }

        /// <summary>
        /// After an edit with several cells selected, the edited value is copied into every
        /// selected cell. Each Value assignment raises CellValueChanged, so every cell passes
        /// through the same validation.
        /// </summary>
        private void DgvMapData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // 複数テキスト編集
            if (DgvMapData.SelectedCells.Count <= 1)
            {
                return;
            }

            // The current cell is itself among the selected cells and receives its own value
            // again.
            foreach (var selectCell in DgvMapData.SelectedCells)
            {
                ((DataGridViewCell)selectCell).Value = DgvMapData.CurrentCell.Value;
            }
        }

        #endregion

        #region "各種グリッドのインデックスに置き換えた数値を設定する"

        /// <summary>
        /// ヘッダ項目データ表示補正
        /// </summary>
        private void UpdateGridData()
        {

            // ヘッダー項目データ
            DgvMapData.SetXGridData();
            // Redraws the TH header row; the line above redraws the Ne header column.
            DgvMapData.SetYGridData();
        }

        #endregion


        #region "キー入力処理(オーバーライドメソッド)"
        /// <summary>
        /// キー押下処理
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // タブオーダーで抜けさせる処理を追加
            if (keyData == Keys.Tab)
            {
                // Tab moves focus out of the grid, even during in-cell editing, to the parent's
                // first control instead of the next cell.
                if (DgvMapData.Focused || DgvMapData.IsCurrentCellInEditMode)
                {
                    _editMain.FouceFirstControl();
                    return true;
                }
            }

            // コピー
            if (keyData == (Keys.C | Keys.Control))
            {

                // Ctrl+C and Ctrl+V always report the key as handled, so the grid's own clipboard
                // handling never runs.
                DataGridMapCustom dgv = DgvMapData;
                CopyPaste.SwitchKey(Keys.C, dgv, bForCompare);
                return true;
            }

            // 貼り付け
            if (keyData == (Keys.V | Keys.Control))
            {

                DataGridMapCustom dgv = DgvMapData;
                CopyPaste.SwitchKey(Keys.V, dgv, bForCompare);
                return true;
            }


            // マップ A-B 切替
            if ((keyData == (Keys.Space | Keys.Control | Keys.LButton | Keys.MButton)) ||
                (keyData == (Keys.Space | Keys.Control | Keys.LButton | Keys.MButton | Keys.RButton)))
            {
                // By Keys values (Space 0x20, LButton 0x01, MButton 0x04, RButton 0x02), these two
                // combinations equal Ctrl+Left and Ctrl+Right. They are handed to the default
                // handling before the arrow-key switch can catch them.
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // Modifier bits are masked off here, so Shift+arrow also reaches the cases below.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:

                    // マップ A-B 切替
                    if (m_editData.m_Info.m_Tp1.m_nMapNum > 1)
                    {
                        // With two maps, any arrow key on a focused radio button moves focus to
                        // the other button and checks it, which switches the displayed map.
                        if (rdMap1.Focused)
                        {
                            rdMap2.Focus();
                            rdMap2.Checked = true;
                            return true;
                        }
                        else if (rdMap2.Focused)
                        {
                            rdMap1.Focus();
                            rdMap1.Checked = true;
                            return true;
                        }
                    }

                    // DataGrid以外にフォーカスがある場合は矢印キーを処理済みとする
                    if (!DgvMapData.Focused)
                    {
                        // Arrow keys are swallowed unless the grid has focus, so they never move
                        // focus between other controls.
                        return true;
                    }

                    break;
            }
            //規定のキー割り当て処理
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region "WndProc処理"

        /// <summary>
        ///WndProcオーバーライド
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Private messages carry commands into this form: copy, paste, area set with the type
            // in WParam and the value in LParam, and single, X header or Y header set with the
            // value in LParam. These messages never reach base.WndProc.
            DataGridMapCustom dgv = DgvMapData;

            switch (m.Msg)
            {
                case 1281: // MENU_COPY
                    CopyPaste.SwitchKey(Keys.C, dgv, bForCompare);
                    return;
                case 1282: // MENU_PASTE
                    CopyPaste.SwitchKey(Keys.V, dgv, bForCompare);
                    return;
                case 1283: // AreaSet
                    // The type comes from WParam; AreaSet treats 1 as setting a value and 2 as
                    // adding an offset.
                    this.AreaSet((int)m.WParam, (int)m.LParam);
                    return;
                case 1286: // SingleSet
                    this.SingleSet((int)m.LParam);
                    return;
                case 1284: // XGridSet
                    this.XGridSet((int)m.LParam);
                    return;
                case 1285: // YGridSet
                    this.YGridSet((int)m.LParam);
                    return;
                default: // Else
                    base.WndProc(ref m);
                    break;
            }
        }
        #endregion

        #region "メインフォーム用メソッド"

        /// <summary>
        /// 画面用初期化メソッド
        /// </summary>
        public void Init()
        {
            // The Load handler is called directly, so it runs again on every Init. m_bInitFinished
            // stays true after the first run.
            Form1_FiMap_Load(null, null);
        }

        /// <summary>
        /// 画面用タブ選択切替
        /// </summary>
        /// <param name="num">マップ選択 1:Map1・2:Map2</param>
        public void SetTbData(int num)
        {
            // Calls the radio handlers directly, so the map shown changes but the Checked state of
            // the radio buttons is left as it was.
            switch (num)
            {
                case 1:
                    rdMap1_CheckedChanged(null, null);
                    break;
                case 2:
                    rdMap2_CheckedChanged(null, null);
                    break;
            }
        }

        /// <summary>
        /// 警告チェック処理
        /// </summary>
        public bool WarningCheck()
        {
            // Checks map 1 always and map 2 only when the template has more than one map. It
            // returns true as soon as either map has a value outside its warning band.
            Template1Data userTp1 = m_editData.m_User.m_Tp1;
            if (WarningCheck(userTp1.m_arMap1Data))
            {
                return true;
            }

            if (m_editData.m_Info.m_Tp1.m_nMapNum > 1)
            {
                if (WarningCheck(userTp1.m_arMap2Data))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 警告チェック処理
        /// </summary>
        public bool WarningCheck(sbyte[] arrMapData)
        {
            // Scans column by column over NeNum + 2 columns and ThNum + 2 rows. Each column takes
            // band 2 or band 1 from its Ne value through GetNeGridData, and the scan stops at the
            // first value outside its band.
            int colmax = m_editData.m_Info.m_Com.m_nNeNum + 2;
            int rowmax = m_editData.m_Info.m_Com.m_nThNum + 2;
            int idx = 0;
            sbyte limitMin = 0;
            sbyte limitMax = 0;

            // --------------------------
            // X,Y 警告2
            // ------------------------
            Template1Info infoTp1 = m_editData.m_Info.m_Tp1;
            for (int col = 0; col < colmax; col++)
            {

                if (GetNeGridData(col) >= infoTp1.m_nWarningChgNe)
                {
                    limitMin = infoTp1.m_nLowerWarning2;
                    limitMax = infoTp1.m_nUpperWarning2;
                }
                else
                {
                    limitMin = infoTp1.m_nLowerWarning1;
                    limitMax = infoTp1.m_nUpperWarning1;
                }

                for (int row = 0; row < rowmax; row++)
                {
                    // Same row-major layout as DgvMapData_CellValueChanged. Worked: colmax 16, row
                    // 2 and col 4 give index 36.
                    idx = (row * colmax) + col;
                    if (arrMapData[idx] < limitMin ||
                        arrMapData[idx] > limitMax)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
