/*
 * Shows one row of signed values as vertical sliders, one per Ne column, with a one-row grid above
 * them, and keeps both views in step with the user table m_editData.m_User.m_Tp3.m_arTableData.
 * Load sizes the screen from the edited data and builds the sliders and labels through
 * CreateControls. Shown fills the grid, positions every slider and only then sets m_bInitFinished;
 * after that, slider changes are written back and the edit main form's modified flag is raised. A
 * slider move goes through trackBar_ValueChanged and UpdateControlData to its grid cell, while a
 * grid edit goes through dataTbl_CellValueChanged, which clamps and quantizes the value and moves
 * the slider. Context menus, shortcut keys and custom window messages apply copy, paste, range
 * setting, offset, interpolation and restore-to-base to the current grid selection; in compare
 * mode the sliders and the data-changing menu items are disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControl;


namespace TorsaRo
{
    /// <summary>
    /// Form3_2InjRatio 噴射量補正率
    /// </summary>
    public class Form3_2InjRatio : Form, Form_Interface
    {
        /// <summary>
        /// 定数
        /// </summary>
        private const int MAX_DATA_NUM = 18;  // 最大Ne本数


        /// <summary>
        /// スライダバー
        /// </summary>
        private TrackBarCustom[] trackBar = new TrackBarCustom[MAX_DATA_NUM];
        /// <summary>
        /// Set when Shown arrives before Load has created the sliders (trackBar[0] still null);
        /// Load then clears it and runs the Shown work itself, so the setup happens after the
        /// controls exist.
        /// </summary>
        private bool m_bShownEarly;


        /// <summary>
        /// 前面に置くcontrol(ラベルを表示したくない場所に描画しないため)
        /// </summary>
        private PictureBox picForeground = new PictureBox();


        /// <summary>
        /// ネ本数
        /// </summary>
        private int m_nDataNum = 12;

        /// <summary>
        /// // スライダバーの最大
        /// </summary>
        private sbyte m_nMax = 15;


        /// <summary>
        /// スライダバーの最小
        /// </summary>
        private sbyte m_nMin = -15;


        /// <summary>
        /// ラベル
        /// </summary>
        private Label lblMax = new Label();
        private Label lblMin = new Label();
        private Label lblCenter = new Label();
        private Label lblZero = new Label();


        /// <summary>
        /// 編集データ
        /// </summary>
        private FST_Data m_editData = new FST_Data();


        /// <summary>
        /// Form_EditMain
        /// </summary>
        private Form_EditMain _editMain = new Form_EditMain();

        // ///////////////////////////////////////////////////////////////////////////
        //  コンストラクタ
        // ///////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Form3_2InjRatio()
        {
            //「比較用」画面ではない

            bForCompare = false;
            // With this false, UpdateGridData runs the per-cell difference highlighting whenever
            // bForCompare is true.
            IsHeaderDiff = false;
            // The designer setup creates dataTbl and the context menus only; sliders and labels
            // are built later in CreateControls during Load.
            InitializeComponent();
        }


        /// <summary>
        /// プロパティ
        /// </summary>
        public FST_Data Edit_Data
        {
            // Load and Shown read this object for the column count, the slider limits and the
            // values, so replacing it afterwards only takes effect when Init runs again; a null
            // value is replaced by a new FST_Data in Load.
            get { return m_editData; }
            set { m_editData = value; }
        }


        /// <summary>
        /// 比較用画面
        /// </summary>
        public bool bForCompare { get; set; }

        /// <summary>
        /// 差異リスト
        /// </summary>
        public List<bool> bDiffList { get; set; }

        /// <summary>
        /// ヘッダ差異あり
        /// </summary>
        public bool IsHeaderDiff { get; set; }

        /// <summary>
        /// Every tab caption is null for this screen.
        /// </summary>
        public string Tab1Text { get { return null; } }
        public string Tab2Text { get { return null; } }
        public string Tab3Text { get { return null; } }
        public string Tab4Text { get { return null; } }
        public string Tab5Text { get { return null; } }
        public string Tab6Text { get { return null; } }


        /// <summary>
        /// False until Shown finishes; while false, slider changes update the grid but are not
        /// written to the user table, selection changes do not arm _selectionchanged, and
        /// VisibleChanged does nothing.
        /// </summary>
        private bool m_bInitFinished = false;


        /// <summary>
        /// Exposes the grid control itself, not a copy of its values.
        /// </summary>
        public object DataView
        {
            get
            {
                return this.dataTbl;
            }
        }


        /// <summary>
        /// 「_selectionChanged」
        /// </summary>
        bool _selectionchanged = false;


        // ///////////////////////////////////////////////////////////////////////////
        //  プロシージャ
        // ///////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Load処理
        /// </summary>
        private void Form3_2InjRatio_Load(object sender, EventArgs e)
        {
            if (m_editData == null)
            {
                m_editData = new FST_Data();
            }

            // Two columns are added to the Ne count, matching UpdateGridData, which labels the
            // first and last columns with the Ne lower and upper limits; an Ne count of 10 gives
            // 12 sliders.
            m_nDataNum = m_editData.m_Info.m_Com.m_nNeNum + 2;

            // Ne本数が多いとき
            if (m_nDataNum > MAX_DATA_NUM)
            {
                // Only MAX_DATA_NUM sliders exist, so an Ne count of 20 (22 columns) is cut to 18
                // and the extra columns are never shown.
                m_nDataNum = MAX_DATA_NUM;
            }

            // 上下限値を設定
            Template3Info tp3 = m_editData.m_Info.m_Tp3;
            // The limits must be read before CreateControls, which uses them for every slider's
            // Maximum and Minimum and for the label texts.
            m_nMax = tp3.m_nUpperLimit;
            m_nMin = tp3.m_nLowerLimit;

            CreateControls();


            // In compare mode all MAX_DATA_NUM sliders are disabled, including the hidden ones
            // beyond m_nDataNum.
            if (bForCompare == true)
            {
                // 比較用データビュー
                this.dataTbl.PrepareViewForCompare(true);

                //各スライダの操作を遮断に
                for (int i = 0; i < this.trackBar.Length; i++)
                {
                    this.trackBar[i].Enabled = false;
                }
            }

            //言語修正
            this.copy1.Text = Language.GetString(StringID.STR_POPUP_COPY);
            this.paste1.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            this.menuItem_AreaSet.Text = Language.GetString(StringID.STR_POPUP_AREA_SETTING);
            this.copy2.Text = Language.GetString(StringID.STR_POPUP_COPY);
            this.paste2.Text = Language.GetString(StringID.STR_POPUP_PASTE);
            this.menuItem_InterpolationX.Text = Language.GetString(StringID.STR_POPUP_LINTER);
            this.menuItem_OffsetSet.Text = Language.GetString(StringID.STR_POPUP_OFFSET_SETTING);
            this.menuItem_InitialValueMultiple.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);
            this.menuItem_InitialValueSingle.Text = Language.GetString(StringID.STR_POPUP_RESTORE_TO_UNEDITED_VALUE);

            // If no edit main parent is found, _editMain keeps the instance created with the
            // field, so later calls on it still have an object.
            var Parent_Ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (Parent_Ctrl != null)
            {
                _editMain = Parent_Ctrl as Form_EditMain;
            }
            // Clears the flag and replays the deferred Shown work now that trackBar[0] exists.
            if (m_bShownEarly) { m_bShownEarly = false; Form3_2InjRatio_Shown(sender, e); }
        }


        /// <summary>
        /// Shown処理
        /// </summary>
        private void Form3_2InjRatio_Shown(object sender, EventArgs e)
        {
            // Mono raises Shown at Show() even while Load waits for the tab page to be created
            // (.NET raises it after Load), so Load runs it then.
            if (trackBar[0] == null) { m_bShownEarly = true; return; }
            if (this.Parent != null)
            {
                this.Parent.Select();
            }

            Template3Info tp3 = m_editData.m_Info.m_Tp3;
            Template3Data data = m_editData.m_User.m_Tp3;

            // The foreground picture box fills the form while the grid and sliders are sized and
            // filled, and is hidden at the end of this method.
            this.picForeground.BringToFront();

            // スライダバーDataGridView
            // ROW -> 1行( 比率(% ) のみ)
            // COL -> ネ本数と同じ
            this.dataTbl.RowCount = 1;
            // The grid is one data row by m_nDataNum columns, data column i matching trackBar[i].
            this.dataTbl.ColumnCount = this.m_nDataNum;

            // Each grid column takes the slider width so every cell lines up above its own slider;
            // CreateControls gives all sliders the same width.
            int nColWidth = this.trackBar[0].Width;
            // Splits the grid height between the header row and the data row: with the 50-pixel
            // height set in CreateControls, 50 / 2 - 1 = 24 pixels each.
            int nRowHeight = this.dataTbl.Height / (this.dataTbl.RowCount + 1) - 1;

            this.dataTbl.SetRowHeight(0, nRowHeight);
            this.dataTbl.SetRowHeight(-1, nRowHeight);

            for (int i = 0; i < this.dataTbl.ColumnCount; i++)
            {
                this.dataTbl.SetColWidth(i, nColWidth);
            }

            // The header column gets what remains of the grid width; CreateControls sets that
            // width to slider width * m_nDataNum + 42, so the margin comes to 42 - 3 = 39 pixels.
            int nMarginWidth = this.dataTbl.Width - this.dataTbl.ColumnCount * nColWidth - 3;
            this.dataTbl.SetColWidth(-1, nMarginWidth);

            this.dataTbl.DefaultCellStyle.BackColor = Color.LemonChiffon;
            this.dataTbl.BackgroundColor = this.dataTbl.Parent.BackColor;


            this.dataTbl.SetTopLeftHeader("Ne");
            this.dataTbl.SetRowHeader(0, "%");

            // Fills the Ne column headers before the slider values are set.
            UpdateGridData();

            // 上限値が0以上かつ下限値が0以下なら0ラインを描画する
            bool bDrawZeroLine = false;
            // A zero line is drawn only when 0 lies within the limits: upper 15 and lower -15 draw
            // it, upper 10 and lower 2 do not, and then lblZero is hidden.
            if (tp3.m_nUpperLimit >= 0 && tp3.m_nLowerLimit <= 0)
            {
                bDrawZeroLine = true;
            }

            // 各スライダバーの値を書く
            for (int i = 0; i < this.m_nDataNum; i++)
            {
                // Only the first m_nDataNum of the MAX_DATA_NUM sliders are made visible; the rest
                // stay hidden as created.
                trackBar[i].Visible = true;
                if (bDrawZeroLine)
                {
                    // スライダ
                    trackBar[i].ZeroData = 0;
                    // Each slider's zero-line ends are joined to its left neighbour's zero point,
                    // giving one continuous line across the visible sliders.
                    if (i > 0)
                    {
                        trackBar[i - 1].ZeroLineTo = trackBar[i].ZeroCenter;
                        trackBar[i].ZeroLineFrom = trackBar[i - 1].ZeroCenter;
                    }
                }

                // Stored values are clamped into the slider range before assignment. This also
                // raises ValueChanged, but m_bInitFinished is still false here, so nothing is written
                // back to the data and the modified flag is not set.
                trackBar[i].Value = CommonFunc.GetLimit(this.m_nMin, this.m_nMax, data.m_arTableData[i]);
            }

            if (bDrawZeroLine)
            {
                // 0%ラベルを0ラインの左に配置
                Point pt = this.trackBar[0].ZeroCenter;

                // Places lblZero 5 pixels left of the first slider's zero point and centres it
                // vertically on that point.
                pt.X -= this.lblZero.Width + 5;
                pt.Y -= this.lblZero.Height / 2;
                this.lblZero.Location = pt;
                this.lblZero.BringToFront();
            }
            else
            {
                lblZero.Visible = false;
            }

            // グリッドを表示
            this.dataTbl.Visible = true;

            trackBar[0].Focus();

            // Highlights only slider 0 as selected.
            SetSelection(0, 0);

            // 中央の値のラベルは表示しない
            this.lblCenter.Visible = false;

            this.picForeground.Hide();
            // From here on, each slider change that differs from the user table is written back
            // and marks the data modified.
            m_bInitFinished = true;

            // マップテーブル一覧の強調表示を更新
            Form3_2InjRatio_VisibleChanged(null, null);
        }


        /// <summary>
        /// trackbarValue変更
        /// </summary>
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            // Finds the slider that raised the event by a linear search over all MAX_DATA_NUM
            // sliders; a sender not in the array is ignored.
            for (int i = 0; i < Form3_2InjRatio.MAX_DATA_NUM; ++i)
            {
                if (true == sender.Equals(trackBar[i]))
                {
                    this.UpdateControlData(i);
                    break;
                }
            }
        }


        /// <summary>
        /// スライダGetFocus
        /// </summary>
        private void trackBar_GotFocus(object sender, EventArgs e)
        {
            int nRow = -1;

            for (int i = 0; i < Form3_2InjRatio.MAX_DATA_NUM; ++i)
            {
                if (true == sender.Equals(trackBar[i]))
                {
                    nRow = i;
                    break;
                }
            }

            // A sender that is not one of the sliders is ignored.
            if (nRow == -1)
            {
                return;
            }

            int nCol = nRow;

            // If the focused slider's column already lies in the grid's selected block, the block
            // is kept, so a multi-column selection survives clicking one of its sliders.
            if (nCol >= this.dataTbl.SelBlockCol && nCol <= this.dataTbl.SelBlockCol2)
            {
                return;
            }

            // Otherwise the grid selection, the active cell and the slider highlights are reduced
            // to that single column.
            this.dataTbl.SetSelection(nCol, 0, nCol, 0);
            this.dataTbl.SetActiveCell(nCol, 0);
            this.SetSelection(nCol, nCol);
        }


        /// <summary>
        /// GridCell値変更
        /// </summary>
        private void dataTbl_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The wrapper's data column is the grid column index minus one and doubles as the
            // slider index; header cells give a negative index and are ignored below.
            int nCol = e.ColumnIndex - 1;
            int nRow = e.RowIndex;
            int trackBarNo = nCol;

            if (nRow < 0 || nCol < 0)
            {
                return;
            }

            try
            {
                Template3Info info = m_editData.m_Info.m_Tp3;
                Template3Data data = m_editData.m_User.m_Tp3;

                // A value that cannot be converted to a number throws here, and the catch block
                // puts back the slider's current value.
                double dEditVal = Convert.ToDouble(this.dataTbl.GetCellValue(nCol, nRow));

                // 上限値の確認が必要
                sbyte nTmpUpp = m_nMax;
                sbyte nTmpLow = m_nMin;
                // A slider's own UpLimit or LoLimit, when set, narrows the m_nMax..m_nMin range
                // for this column.
                if (this.trackBar[trackBarNo].IsUpLimited)
                {
                    nTmpUpp = (sbyte)this.trackBar[trackBarNo].UpLimit;
                }

                if (this.trackBar[trackBarNo].IsDownLimited)
                {
                    nTmpLow = (sbyte)this.trackBar[trackBarNo].LoLimit;
                }

                // 範囲内に収める
                dEditVal = CommonFunc.GetLimit(LsbControl.Hex2Phy_2Inj(nTmpLow), LsbControl.Hex2Phy_2Inj(nTmpUpp), dEditVal);

                // The clamped physical value is converted to the stored sbyte form and back again,
                // so the cell shows exactly the value the slider and the data will hold.
                sbyte nEditVal = LsbControl.Phy2Hex_2Inj(dEditVal);

                sbyte tmpNewData = nEditVal;

                dEditVal = LsbControl.Hex2Phy_2Inj(tmpNewData);
                this.dataTbl.SetCellValue(nCol, nRow, dEditVal);

                // The slider is only assigned when it differs, so a repeated pass with an
                // unchanged value does not move it again; a real change runs UpdateControlData,
                // which writes this cell once more.
                if (this.trackBar[trackBarNo].Value != tmpNewData)
                {
                    this.trackBar[trackBarNo].Value = tmpNewData;
                }
            }
            catch (Exception)
            {

                // Restores the cell from the slider, which still holds the last accepted value.
                sbyte nOrgVal = (sbyte)trackBar[trackBarNo].Value;
                dataTbl.SetCellValue(nCol, nRow, LsbControl.Hex2Phy_2Inj(nOrgVal));
                return;
            }
        }


        /// <summary>
        /// マウスキー押下制御
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dataTbl_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only the right button opens a menu; other buttons are left to the grid.
            if (e.Button == MouseButtons.Right)
            {
                int nCol = e.ColumnIndex - 1;
                int nRow = e.RowIndex;
                this.dataTbl.Focus();

                // Clicks on header cells open no menu.
                if (this.dataTbl.IsHeaderCell(nCol, nRow))
                {
                    return;
                }

                // When only one cell is selected, the right-clicked cell becomes active so the
                // menu acts on it; a multi-cell selection is kept as is.
                if (this.dataTbl.SelBlockCol == this.dataTbl.SelBlockCol2)
                {
                    if (this.dataTbl.SelBlockRow == this.dataTbl.SelBlockRow2)
                    {
                        this.dataTbl.SetActiveCell(nCol, nRow);
                    }
                }

                Point ptPos = Control.MousePosition;
                // A selection within one column shows the single-cell menu; a range across columns
                // shows the area menu with set, offset and interpolation.
                if (this.dataTbl.SelBlockCol == this.dataTbl.SelBlockCol2)
                {
                    menuPopup_SingleSet.Show(ptPos);
                }
                else
                {
                    menuPopup_AreaSet.Show(ptPos);
                }

                // Compare mode leaves copy enabled and disables every item that would change data.
                if (bForCompare == true)
                {
                    //比較用データビュー時操作を遮断
                    menuItem_AreaSet.Enabled = false;
                    paste1.Enabled = false;
                    paste2.Enabled = false;
                    menuItem_InterpolationX.Enabled = false;
                    menuItem_OffsetSet.Enabled = false;
                    menuItem_InitialValueMultiple.Enabled = false;
                    menuItem_InitialValueSingle.Enabled = false;
                }
            }
        }


        /// <summary>
        /// 「SelectionChanged」
        /// </summary>
        private void dataTbl_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Nothing is done while the grid reports it is still selecting.
                if (this.dataTbl.IsSelecting)
                {
                    //マウスを押す場合は入らないの
                    return;
                }

                // Slider highlights follow the grid's selected column range, even before init has
                // finished.
                SetSelection(this.dataTbl.SelBlockCol, this.dataTbl.SelBlockCol2);

                // 初期化完了前は何もしない
                if (!m_bInitFinished)
                {
                    return;
                }
                if (bForCompare == true)
                {
                    //比較用データビュー時出現を遮断
                    return;
                }

                // Arms ReOpenScrollForm to reopen or close the range input form on the next
                // mouse-up or mouse-leave.
                _selectionchanged = true;
            }
            catch (Exception)
            {
            }
        }

        
        /// <summary>
        /// 「menuPopup_AreaSet_Click」
        /// </summary>
        private void menuPopup_AreaSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the range input form in value mode; resetting the flag afterwards keeps
                // ReOpenScrollForm from replacing it straight away.
                this.ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Value);
                // 区間入力を行ったので_selectionChanged初始化
                _selectionchanged = false;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 「menuPopup_OffsetSet_Click」
        /// </summary>
        private void menuPopup_OffsetSet_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowInputArea(Form_ScrollInputArea.DataSettingTypes.Offset);
                // 区間入力を行ったので_selectionChanged初始化
                _selectionchanged = false;
            }
            catch (Exception)
            {
            }
        }

        
        /// <summary>
        /// 「区間入力Form」制御
        /// </summary>
        /// <param name="type">入力種別</param>
        private bool ShowInputArea(Form_ScrollInputArea.DataSettingTypes type = Form_ScrollInputArea.DataSettingTypes.None)
        {
            // The input form's range comes from the template limits, not from any per-slider
            // limit.
            Template3Info tp3Info = m_editData.m_Info.m_Tp3;

            // 区間入力Form
            Form_ScrollInputArea scrollInputAreaForm = new Form_ScrollInputArea();
            // A new form is created on every call and registered with the edit main form,
            // replacing the one it held.
            _editMain.ScrollForm.ScrollInputAreaForm = scrollInputAreaForm;

            //　Show位置のWidth・高さを取得
            Rectangle windowSize = CommonFunc.GetCurTabControlRectangle(this);
            // Positions the form so its right edge meets the left edge of the first selected
            // column's cell and its bottom sits 10 pixels below the bottom of the current tab
            // area.
            Rectangle cellRect = this.dataTbl.GetCellDisplayRectangle(this.dataTbl.SelBlockCol, 0);
            cellRect = this.dataTbl.RectangleToScreen(cellRect);
            Point LocationSt = new Point(cellRect.X - scrollInputAreaForm.Width, windowSize.Bottom - scrollInputAreaForm.Height + 10);
            scrollInputAreaForm.StartPosition = FormStartPosition.Manual;
            scrollInputAreaForm.Location = LocationSt;

            // タスクバーShowしない
            scrollInputAreaForm.ShowInTaskbar = false;

            // FormProperty Set
            scrollInputAreaForm.DataSettingType = type;
            scrollInputAreaForm.Max_Value = tp3Info.m_nUpperLimit;
            scrollInputAreaForm.Min_Value = tp3Info.m_nLowerLimit;
            scrollInputAreaForm.Current_Value = 0;
            scrollInputAreaForm.Tick_Frequency = 5;
            scrollInputAreaForm.Lsb_String = "%";
            // The range label is 1-based: selected columns 2 to 5 read "Ne3", a bar and "Ne6" on
            // three lines.
            scrollInputAreaForm.Setting_Area = "Ne" + (dataTbl.SelBlockCol + 1).ToString() + "\r\n|\r\nNe" + (dataTbl.SelBlockCol2 + 1).ToString();

            //「OwnerプロパティをSet」Formの親オブジェクトが閉じるときに自動後部オブジェクトは閉じます。
            scrollInputAreaForm.Owner = this;
            // non-modal Form Show
            scrollInputAreaForm.Show();

            // Always returns true; the form is non-modal, so nothing entered there is applied in
            // this method.
            return true;
        }




        /// <summary>
        /// 設定制御
        /// </summary>
        /// <param name="type">1：値設定、2：オフセット</param>
        /// <param name="value">設定値</param>
        private bool AreaSet(int type, int value)
        {
            // Type 1 sets every selected slider to value and type 2 adds value to each; any other
            // type changes nothing. Each slider change flows through UpdateControlData into the
            // grid and, after init, into the user table.
            switch (type)
            {
                case 1:
                    {
                        for (int ncol = this.dataTbl.SelBlockCol; ncol <= this.dataTbl.SelBlockCol2; ++ncol)
                        {
                            int trackBarNo = ncol;
                            if (this.trackBar[trackBarNo].Value != (int)value)
                            {
                                this.trackBar[trackBarNo].Value = (int)value;
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        for (int ncol = this.dataTbl.SelBlockCol; ncol <= this.dataTbl.SelBlockCol2; ++ncol)
                        {
                            int trackBarNo = ncol;
                            // The offset is cast to sbyte before it is added, so for example 3
                            // raises each selected slider by 3 and -2 lowers it by 2.
                            trackBar[trackBarNo].Value += (sbyte)value;
                        }
                    }
                    break;
            }
            // Always returns true, whatever the type.
            return true;
        }

  
        /// <summary>
        /// 線性補間
        /// </summary>
        private void X_Interpolation_Tbl()
        {
            // Delegates to the grid's Interpolation, passing 0 and the current column header
            // values.
            this.dataTbl.Interpolation(0, dataTbl.GetHeaderValue());
        }



        /// <summary>
        /// 　　「menuItem_AreaSet_InterpolationX_Click」
        /// </summary>
        private void menuItem_AreaSet_InterpolationX_Click(object sender, EventArgs e)
        {
            X_Interpolation_Tbl();
        }


        /// <summary>
        /// メニューCopy
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void menuItem_Copy_Click(object sender, System.EventArgs e)
        {
            // copy
            DataGridTblCustom grdCustomTbl = this.dataTbl;
            // Same call as Ctrl+C and the copy window message: the grid, the key and the compare
            // flag go to CopyPaste.SwitchKey.
            CopyPaste.SwitchKey(Keys.C, grdCustomTbl, this.bForCompare, 0);
        }


        /// <summary>
        /// メニューPaste
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void menuItem_Paste_Click(object sender, System.EventArgs e)
        {
            //paste
            DataGridTblCustom grdCustomTbl = this.dataTbl;
            // Same call as Ctrl+V and the paste window message.
            CopyPaste.SwitchKey(Keys.V, grdCustomTbl, this.bForCompare, 0);
        }


        /// <summary>
        /// 「menuItem_InitialValue_Click」
        /// </summary>
        private void menuItem_InitialValue_Click(object sender, EventArgs e)
        {
            // Values come from the base table m_Base rather than the user table.
            Template3Data data = m_editData.m_Base.m_Tp3;
            sbyte[] nBaseTable = data.m_arTableData;
            for (int ncol = this.dataTbl.SelBlockCol; ncol <= this.dataTbl.SelBlockCol2; ++ncol)
            {
                int trackBarNo = ncol;
                // Each change reaches the grid and, after init, the user table through
                // UpdateControlData.
                trackBar[trackBarNo].Value = nBaseTable[trackBarNo];
            }
        }


        /// <summary>
        /// trackBar、各Viewをロードする時のラベルのControl生成制御
        /// </summary>
        private void CreateControls()
        {
            // Splits the form width less 150 pixels evenly: a width of 880 with 12 columns gives
            // 730 / 12 = 60 pixels, integer division dropping the rest.
            int width = (this.Width - 150) / this.m_nDataNum;
            // For a height of 399 this leaves sliders 239 pixels tall.
            int height = this.Height - 160;    //lblMinの位置を決められる
            int top = 100;                      //グラフの上を余裕作成
            int left = 75;                      //グラフの左を 余裕作成　+ ラベルWidth

            Point controlLocation = new Point(left, top);

            Font BaseFont = new Font("MS UI Gothic", 9f);

            // Layout is suspended while all controls are added and resumed at the end without
            // forcing a layout pass.
            this.SuspendLayout();

            // スライダバーを作る
            for (int i = 0; i < MAX_DATA_NUM; i++)
            {
                // All MAX_DATA_NUM sliders are created regardless of m_nDataNum, so every index
                // the handlers search exists; they stay hidden until Shown shows the first
                // m_nDataNum.
                this.trackBar[i] = new CustomControl.TrackBarCustom();
                ((System.ComponentModel.ISupportInitialize)(this.trackBar[i])).BeginInit();

                this.trackBar[i].AutoSize = false;
                this.trackBar[i].BackColor = System.Drawing.SystemColors.Control;
                this.trackBar[i].LargeChange = 0;
                this.trackBar[i].Name = "trackBar" + i;
                this.trackBar[i].Orientation = System.Windows.Forms.Orientation.Vertical;
                // Tab indices start after MAX_DATA_NUM, and TabStop is off so Tab does not move
                // between sliders.
                this.trackBar[i].TabIndex = Form3_2InjRatio.MAX_DATA_NUM + i;
                this.trackBar[i].TabStop = false;
                this.trackBar[i].TickStyle = System.Windows.Forms.TickStyle.None;
                this.trackBar[i].Visible = false;

                this.trackBar[i].Location = controlLocation;
                // The range is fixed to the limits read in Load; values are clamped before
                // assignment in Shown and in dataTbl_CellValueChanged.
                this.trackBar[i].Maximum = this.m_nMax;
                this.trackBar[i].Minimum = this.m_nMin;
                this.trackBar[i].IsDrawThumb = true;
                this.trackBar[i].Size = new System.Drawing.Size(width, height);
                // Both handlers identify the slider by comparing the sender with this array, so
                // they rely on the array holding the instances added here.
                this.trackBar[i].ValueChanged += this.trackBar_ValueChanged;
                this.trackBar[i].GotFocus += this.trackBar_GotFocus;

                ((System.ComponentModel.ISupportInitialize)(this.trackBar[i])).EndInit();
                this.Controls.Add(this.trackBar[i]);

                // Sliders are placed side by side with no gap.
                controlLocation.X += width;
            }


            //位置dataGridViewを調整
            this.dataTbl.Location = new Point(this.trackBar[0].Left - width / 2 - 30, this.trackBar[0].Top - 50);

            // サイズを調整
            this.dataTbl.Size = new Size(width * this.m_nDataNum + 42, 50);
            this.dataTbl.CellMouseDown += this.dataTbl_CellMouseDown;
            this.dataTbl.SelectionChanged += this.dataTbl_SelectionChanged;
            this.dataTbl.Font = BaseFont;
            this.Controls.Add(this.dataTbl);
 


            // ラベル
            controlLocation.X = this.dataTbl.Left + 20;
            // Labels sit 20 pixels right of the grid's left edge; lblMax is 8 pixels below the
            // slider top.
            controlLocation.Y = this.trackBar[0].Top + 8;


            // 上のラベル
            lblMax.AutoSize = true;
            lblMax.Font = BaseFont;
            lblMax.Location = controlLocation;
            lblMax.Name = "lblMax";
            lblMax.Size = new System.Drawing.Size(24, 12);
            lblMax.TabIndex = 0;
            lblMax.Text = LsbControl.Hex2Phy_2Inj(this.m_nMax) + "%";
            this.Controls.Add(lblMax);


            // 中間のラベル
            controlLocation.Y = this.trackBar[0].Top + this.trackBar[0].Height / 2 - 6;
            // The centre label is the mean of the physical limits; when twice that mean differs
            // from the raw sum of the limits, ".5" is appended, and a zero mean with a lower limit
            // larger in magnitude than the upper limit gets a leading minus.
            double dCenter = (LsbControl.Hex2Phy_2Inj(this.m_nMax) + LsbControl.Hex2Phy_2Inj(this.m_nMin)) / 2d;
            string strCenter = dCenter.ToString();

            // 0.5が必要
            if (dCenter * 2 != (this.m_nMax + this.m_nMin))
            {
                strCenter += ".5";

                // 0のの場合は特に-0.5に表示
                if (dCenter == 0 && this.m_nMax < this.m_nMin * -1)
                {
                    strCenter = "-" + strCenter;
                }
            }

            lblCenter.AutoSize = true;
            lblCenter.Font = BaseFont;
            lblCenter.Location = controlLocation;
            lblCenter.Name = "lblCenter";
            lblCenter.Size = new Size(24, 12);
            lblCenter.TabIndex = 0;
            lblCenter.Text = strCenter + "%";
            this.Controls.Add(lblCenter);


            // 下のラベル
            controlLocation.Y = this.trackBar[0].Bottom - 20;
            // lblMin sits 20 pixels above the slider bottom.
            lblMin.AutoSize = true;
            lblMin.Font = BaseFont;
            lblMin.Location = controlLocation;
            lblMin.Name = "lblMin";
            lblMin.Size = new System.Drawing.Size(24, 12);
            lblMin.TabIndex = 0;
            lblMin.Text = LsbControl.Hex2Phy_2Inj(this.m_nMin) + "%";
            this.Controls.Add(lblMin);


            // 0%ラベル
            lblZero.AutoSize = true;
            lblZero.Font = BaseFont;
            lblZero.Name = "lblZero";
            lblZero.Size = new System.Drawing.Size(24, 12);
            lblZero.TabIndex = 0;
            // lblZero gets no location here; Shown places it beside the zero line or hides it.
            lblZero.Text = "0%";
            this.Controls.Add(lblZero);


            // 前面パネルControl
            ((System.ComponentModel.ISupportInitialize)(this.picForeground)).BeginInit();
            // The cover matches the form colour and fills the client area, hiding the controls
            // until Shown calls Hide.
            this.picForeground.BackColor = this.BackColor;
            this.picForeground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picForeground.Location = new System.Drawing.Point(0, 0);
            this.picForeground.Name = "Foreground";
            this.picForeground.Size = this.ClientSize;
            this.picForeground.SizeMode = PictureBoxSizeMode.Zoom;
            this.picForeground.TabStop = false;

            ((System.ComponentModel.ISupportInitialize)(this.picForeground)).EndInit();

            // Added last; Shown brings it to the front before laying out.
            this.Controls.Add(this.picForeground);
            this.ResumeLayout(false);
        }

        #region CustomProcedure

        /// <summary>
        /// パラメータ更新時、関連する値等もChangeする必要があります.
        /// </summary>
        /// <param name="nIdx">trackBarの座標値</param>
        private void UpdateControlData(int nIdx)
        {
            // The left neighbour's current-value line now ends at this slider's point and this
            // slider's line starts at the neighbour's; the right side is handled the same way
            // below.
            if (nIdx > 0)
            {
                this.trackBar[nIdx - 1].CurrentLineTo = this.trackBar[nIdx].CurrentCenter;
                this.trackBar[nIdx - 1].Refresh();
                this.trackBar[nIdx].CurrentLineFrom = this.trackBar[nIdx - 1].CurrentCenter;
            }

            // The right neighbour is linked only up to m_nDataNum - 1, so hidden sliders take no
            // part.
            if (nIdx < this.m_nDataNum - 1)
            {
                this.trackBar[nIdx + 1].CurrentLineFrom = this.trackBar[nIdx].CurrentCenter;
                this.trackBar[nIdx + 1].Refresh();
                this.trackBar[nIdx].CurrentLineTo = this.trackBar[nIdx + 1].CurrentCenter;
            }

            // The grid cell always shows the new value, even before init.
            this.dataTbl.SetCellValue(nIdx, 0, LsbControl.Hex2Phy_2Inj((sbyte)this.trackBar[nIdx].Value));

            // The user table is written only after Shown has finished and only when the value
            // really changed, so loading and repeated events do not mark the data modified.
            if (m_bInitFinished && (m_editData.m_User.m_Tp3.m_arTableData[nIdx] != (sbyte)this.trackBar[nIdx].Value))
            {
                m_editData.m_User.m_Tp3.m_arTableData[nIdx] = (sbyte)this.trackBar[nIdx].Value;
                SettingDataChanged();
            }

            this.trackBar[nIdx].Refresh();
        }


        /// <summary>
        /// 対象を定義するControlを選択したControlにChange
        /// </summary>
        /// <param name="nStCol">開始Column</param>
        /// <param name="nEdCol">終了Column</param>
        private void SetSelection(int nStCol, int nEdCol)
        {
            // Either end outside 0..m_nDataNum - 1 leaves all highlights as they are.
            if (nStCol < 0 || nStCol >= m_nDataNum)
            {
                return;
            }

            if (nEdCol < 0 || nEdCol >= m_nDataNum)
            {
                return;
            }

            int nSt = nStCol;
            int nEd = nEdCol;

            for (int i = 0; i < m_nDataNum; i++)
            {
                bool bSelected;

                if (i >= nSt && i <= nEd)
                {
                    bSelected = true;
                }
                else
                {
                    bSelected = false;
                }

                // Only sliders whose selected state changes are redrawn.
                if (this.trackBar[i].IsSelected != bSelected)
                {
                    this.trackBar[i].IsSelected = bSelected;
                    this.trackBar[i].Refresh();
                }
            }
        }


        /// <summary>
        /// 設定値データ変更
        /// </summary>
        private void SettingDataChanged()
        {
            // Marks the edit as modified through the edit main form.
            _editMain.SetModifiedFlg(true);
        }
        #endregion


        /// <summary>
        /// 「VisibleChanged」
        /// </summary>
        private void Form3_2InjRatio_VisibleChanged(object sender, EventArgs e)
        {
            // Acts only when the form is visible after init; Shown calls this directly at its end.
            if ((this.Visible == true) && (m_bInitFinished == true))
            {
                // Refreshes the Ne headers and, in compare mode, the difference highlighting each
                // time the form is shown again.
                UpdateGridData();

                // Without a tab control parent, scroll status and Tag are left untouched.
                var Parent_Ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (Parent_Ctrl == null)
                {
                    return;
                }

                ((TabCtrol)Parent_Ctrl).SetScrollStatus();
                // The tab control's Tag holds this form's window handle; reading Handle creates it
                // if it does not exist yet.
                Parent_Ctrl.Tag = this.Handle;
            }
        }


        /// <summary>
        /// 「MouseLeave」
        /// </summary>
        private void dataTbl_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Leaving the grid clears the over-area flag before ReOpenScrollForm decides
                // whether to reopen the input form.
                this._editMain.ScrollForm.IsOverReOpenArea = false;
                this.ReOpenScrollForm();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 「MouseEnter」
        /// </summary>
        private void dataTbl_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (bForCompare == true)
                {
                    //比較用データビュー時飛び出さない
                    return;
                }
                // Entering the grid sets the flag, which makes ReOpenScrollForm close the input
                // form when no selection change is pending.
                this._editMain.ScrollForm.IsOverReOpenArea = true;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 「CellMouseUp」
        /// </summary>
        private void dataTbl_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // A right-button release resets the edit main form's scroll form state to its
                    // default and does not reopen anything.
                    this._editMain.ScrollForm = default(Form_EditMain.ScrollForms);
                    return;
                }
                // Other buttons let ReOpenScrollForm act on any pending selection change.
                this.ReOpenScrollForm();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 「ScrollInputAreaForm」再開催
        /// </summary>
        private bool ReOpenScrollForm()
        {
            // Returns false in compare mode or when the input form is closed while the pointer is
            // over the grid; otherwise true.
            if (bForCompare == true)
            {
                //比較用データビュー時飛び出さない
                return false;
            }

            // <<出現している場合>>
            if (_editMain.ScrollForm.HasScroll && !_editMain.ScrollForm.IsClosedNomally)
            {
                // 「_selectionChanged」trueの場合、区間を判定して新しいウィンドを出現
                if (_selectionchanged)
                {
                    // 1つセルのSelect　→　非表示
                    if (this.dataTbl.SelectedCells.Count == 1)
                    {
                        // A single selected cell closes the input form instead of reopening it.
                        this._editMain.ScrollForm = default(Form_EditMain.ScrollForms);
                        _selectionchanged = false;
                    }
                    else
                    {
                        // 2つ以上のSelect 区間
                        ShowInputArea();
                        // A multi-cell selection opens a fresh input form, in the default None
                        // mode, for the new range.
                        _selectionchanged = false;
                    }
                }
                else if (_editMain.ScrollForm.IsOverReOpenArea)
                {
                    //表示しない
                    this._editMain.ScrollForm = default(Form_EditMain.ScrollForms);
                    // With no pending selection change and the pointer over the grid, the input
                    // form is closed.
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Starting an in-cell edit resets the edit main form's scroll form state to its default.
        /// </summary>
        private void dataTbl_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                this._editMain.ScrollForm = default(Form_EditMain.ScrollForms);
            }
            catch
            {
            }
        }


        /// <summary>
        /// After typing into one cell of a multi-cell selection, the same value is copied to every
        /// selected cell; each assignment raises CellValueChanged, so each column is clamped and
        /// moves its own slider.
        /// </summary>
        private void dataTbl_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //複数のCellを選択した場合はCurrentCellのValueを全設定します。
            if (this.dataTbl.SelectedCells.Count > 1)
            {
                foreach (DataGridViewCell cell in this.dataTbl.SelectedCells)
                {
                    cell.Value = this.dataTbl.CurrentCell.Value;
                }
            }
        }


        // ///////////////////////////////////////////////////////////////////////////
        //  ファンクション
        // ///////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// キーロック
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab inside the grid, focused or editing, moves focus to the edit main form's first
            // control and is consumed; elsewhere Tab is handled normally.
            if (keyData == Keys.Tab)
            {
                if (dataTbl.Focused == true || dataTbl.IsCurrentCellInEditMode == true)
                {
                    _editMain.FouceFirstControl();
                    return true;
                }
            }
            // Ctrl + c
            else if (keyData == (Keys.C | Keys.Control))
            {
                // Ctrl+C and Ctrl+V are consumed here for every child control, so copy and paste
                // always go through CopyPaste.SwitchKey.
                DataGridTblCustom grdCustomTbl = this.dataTbl;
                CopyPaste.SwitchKey(Keys.C, grdCustomTbl, this.bForCompare, 0);
                return true;
            }
            // Ctrl + v
            else if (keyData == (Keys.V | Keys.Control))
            {
                DataGridTblCustom grdCustomTbl = this.dataTbl;
                CopyPaste.SwitchKey(Keys.V, grdCustomTbl, this.bForCompare, 0);
                return true;
            }
            // Other keys take the normal path.
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// WndProc
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            DataGridTblCustom grdCustomTbl = this.dataTbl;
            // Private message numbers handled by this form; each is dispatched below and not
            // passed to base.WndProc.
            const int WM_ID_COPY = 0x0501;                     //　copy IDは未定義
            const int WM_ID_PASTE = 0x0502;                    //　paste IDは未定義
            const int WM_ID_AREA_SETTING = 0x0503;             //　GridViewAreaSetting　IDは未定義

            switch (m.Msg)
            {
                case WM_ID_COPY:
                    {
                        // copy
                        CopyPaste.SwitchKey(Keys.C, grdCustomTbl, this.bForCompare, 0);
                        break;
                    }
                case WM_ID_PASTE:
                    {
                        //paste
                        CopyPaste.SwitchKey(Keys.V, grdCustomTbl, this.bForCompare, 0);
                        break;
                    }
                // WParam carries the AreaSet type (1 value, 2 offset) and LParam the value, both
                // cast to int.
                case WM_ID_AREA_SETTING:
                    {
                        // 設定
                        AreaSet((int)m.WParam, (int)m.LParam);
                        break;
                    }
                default:
                    {
                        // Every other message gets default processing.
                        base.WndProc(ref m);
                        break;
                    }
            }
        }

        /// <summary>
        /// Init
        /// </summary>
        public void Init()
        {
            // Runs the Load and Shown work directly in that order; each call builds a new set of
            // sliders and labels through CreateControls.
            Form3_2InjRatio_Load(null, null);
            Form3_2InjRatio_Shown(null, null);
        }


        /// <summary>
        /// データ設定
        /// </summary>
        public void SetTbData(int num)
        {
        }

        /// <summary>
        /// ネ本数Change時にグリッド表示内容を更新
        /// </summary>
        private void UpdateGridData()
        {
            // The first column header gets the Ne lower limit and the last gets the upper limit.
            CommonInfo info = m_editData.m_Info.m_Com;
            CommonData data = m_editData.m_User.m_Com;

            //ネ本数更新
            dataTbl.SetColHeader(0, LsbControl.Hex2Phy_Ne(info.m_nNeLowerLimit).ToString());
            dataTbl.SetColHeader(m_nDataNum - 1, LsbControl.Hex2Phy_Ne(info.m_nNeUpperLimit).ToString());

            // Middle columns take the Ne grid points in order, stopping at whichever runs out
            // first: with 12 columns, headers 1 to 10 come from m_arNeGridData[0..9].
            for (int ncol = 2; (ncol < m_nDataNum) && (ncol < data.m_arNeGridData.Length + 2); ncol++)
            {
                dataTbl.SetColHeader(ncol - 1, LsbControl.Hex2Phy_Ne(data.m_arNeGridData[ncol - 2]).ToString());
            }


            // 比較用
            if (bForCompare && IsHeaderDiff == false)
            {
                // Both tables are clamped to the slider range before comparison, so values that
                // differ only outside the range are not highlighted.
                sbyte[] data1 = m_editData.m_User.m_Tp3.m_arTableData;
                sbyte[] data2 = m_editData.m_Base.m_Tp3.m_arTableData;
                for (int i = 0; i < m_nDataNum; i++)
                {
                    sbyte htData1 = CommonFunc.GetLimit(m_nMin, m_nMax, data1[i]);
                    sbyte htData2 = CommonFunc.GetLimit(m_nMin, m_nMax, data2[i]);
                    
                    // Only differing cells are painted; matching cells are not set to another
                    // colour here.
                    if (htData1 != htData2)
                    {
                        dataTbl.SetCellBackColor(i, 0, Color.Yellow);
                    }
                }
            }
        }

        /// 必須そんけどDesigner用プロシージャ。内容は変えない。
        /// <summary>
        /// 使用中のリソースを解放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// 必須そんけどDesigner用プロシージャ。内容は変えない。
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataTbl = new CustomControl.DataGridTblCustom();
            this.menuPopup_AreaSet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItem_AreaSet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_OffsetSet = new System.Windows.Forms.ToolStripMenuItem();
            this.copy2 = new System.Windows.Forms.ToolStripMenuItem();
            this.paste2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_InterpolationX = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_InitialValueMultiple = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPopup_SingleSet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copy1 = new System.Windows.Forms.ToolStripMenuItem();
            this.paste1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_InitialValueSingle = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataTbl)).BeginInit();
            this.menuPopup_AreaSet.SuspendLayout();
            this.menuPopup_SingleSet.SuspendLayout();
            this.SuspendLayout();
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
            this.dataTbl.Location = new System.Drawing.Point(188, 96);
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
            this.dataTbl.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataTbl.Size = new System.Drawing.Size(571, 62);
            this.dataTbl.TabIndex = 0;
            this.dataTbl.Visible = false;
            this.dataTbl.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataTbl_CellBeginEdit);
            this.dataTbl.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataTbl_CellEndEdit);
            this.dataTbl.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataTbl_CellMouseUp);
            this.dataTbl.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataTbl_CellValueChanged);
            this.dataTbl.MouseEnter += new System.EventHandler(this.dataTbl_MouseEnter);
            this.dataTbl.MouseLeave += new System.EventHandler(this.dataTbl_MouseLeave);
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
            this.menuPopup_AreaSet.Size = new System.Drawing.Size(156, 164);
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
            // menuItem_InterpolationX
            // 
            this.menuItem_InterpolationX.Name = "menuItem_InterpolationX";
            this.menuItem_InterpolationX.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InterpolationX.Text = "interpolationX";
            this.menuItem_InterpolationX.Click += new System.EventHandler(this.menuItem_AreaSet_InterpolationX_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(155, 6);
            // 
            // menuItem_InitialValueMultiple
            // 
            this.menuItem_InitialValueMultiple.Name = "menuItem_InitialValueMultiple";
            this.menuItem_InitialValueMultiple.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueMultiple.Text = "編集前の値に戻す";
            this.menuItem_InitialValueMultiple.Click += new System.EventHandler(this.menuItem_InitialValue_Click);
            // 
            // menuPopup_SingleSet
            // 
            this.menuPopup_SingleSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copy1,
            this.paste1,
            this.toolStripSeparator1,
            this.menuItem_InitialValueSingle});
            this.menuPopup_SingleSet.Name = "menuPopup_AreaSet";
            this.menuPopup_SingleSet.ShowImageMargin = false;
            this.menuPopup_SingleSet.Size = new System.Drawing.Size(156, 76);
            this.menuPopup_SingleSet.Text = "menuPopup_AreaSet";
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(155, 6);
            // 
            // menuItem_InitialValueSingle
            // 
            this.menuItem_InitialValueSingle.Name = "menuItem_InitialValueSingle";
            this.menuItem_InitialValueSingle.Size = new System.Drawing.Size(155, 22);
            this.menuItem_InitialValueSingle.Text = "編集前の値に戻す";
            this.menuItem_InitialValueSingle.Click += new System.EventHandler(this.menuItem_InitialValue_Click);
            // 
            // Form3_2InjRatio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(880, 399);
            this.Controls.Add(this.dataTbl);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form3_2InjRatio";
            this.Text = "Form3_2InjRatio";
            this.Load += new System.EventHandler(this.Form3_2InjRatio_Load);
            this.Shown += new System.EventHandler(this.Form3_2InjRatio_Shown);
            this.VisibleChanged += new System.EventHandler(this.Form3_2InjRatio_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataTbl)).EndInit();
            this.menuPopup_AreaSet.ResumeLayout(false);
            this.menuPopup_SingleSet.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Single-row grid whose data column i matches trackBar[i].
        /// </summary>
        private CustomControl.DataGridTblCustom dataTbl;
        private System.Windows.Forms.ContextMenuStrip menuPopup_AreaSet;
        private System.Windows.Forms.ToolStripMenuItem menuItem_AreaSet;
        private System.Windows.Forms.ToolStripMenuItem copy2;
        private System.Windows.Forms.ToolStripMenuItem paste2;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InterpolationX;
        private System.Windows.Forms.ContextMenuStrip menuPopup_SingleSet;
        private System.Windows.Forms.ToolStripMenuItem copy1;
        private System.Windows.Forms.ToolStripMenuItem paste1;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InitialValueMultiple;
        private System.Windows.Forms.ToolStripMenuItem menuItem_InitialValueSingle;
        private System.Windows.Forms.ToolStripMenuItem menuItem_OffsetSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        #region [Form_Interface]
        /// <summary>
        /// Explicit interface members forward to the Form's own Show, TopLevel and Parent.
        /// </summary>
        void Form_Interface.Show()
        {
            base.Show();
        }
        bool Form_Interface.TopLevel
        {
            get { return this.TopLevel; }
            set { this.TopLevel = value; }
        }
        Control Form_Interface.Parent
        {
            get { return this.Parent; }
            set { this.Parent = value; }
        }
        #endregion
    }
}
