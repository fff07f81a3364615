/*
 * A DataGridView that shows a numeric table: grid column 0 is a read-only row-header column, and
 * when column headers are hidden, row 0 acts as the column header row. Public methods take table
 * columns, so table column n is grid column n+1, while rows keep grid indices.
 * Custom_SelectionChanged and SetSelectionIn keep the selection as a rectangle in the m_nSel*
 * fields, and m_bSelecting stops the two from re-entering each other. Mouse and key overrides use
 * CellEnableCheck to keep movement and editing off column 0, out-of-range cells and read-only
 * cells. GetHeaderValue, GetRowValue and Interpolation read the selected block as doubles and
 * rewrite the interior cells of one row from its two end cells.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using TorsaRo;

namespace CustomControl
{
    [ToolboxBitmap(typeof(System.Windows.Forms.DataGridView))]
    public class DataGridTblCustom : DataGridView
    {
        /// <summary>
        /// Passing this row index to SetRowHeight sets the column header height instead of a data
        /// row's height; it matches the -1 DataGridView uses for header cells.
        /// </summary>
        private const int HEADER_IDX = -1;
        /// <summary>
        /// The last selected rectangle, inclusive, in grid coordinates: Col values are one more
        /// than table columns. Col1/Row1 are the minimums when Custom_SelectionChanged sets them.
        /// </summary>
        private int m_nSelCol1, m_nSelRow1, m_nSelCol2, m_nSelRow2;
        /// <summary>
        /// True while SetSelectionIn changes the selection, so that Custom_SelectionChanged returns
        /// at once instead of measuring a half-built selection.
        /// </summary>
        private bool m_bSelecting;
        /// <summary>
        /// Written through DecimalPointEnable_X and DecimalPointEnable_Tbl; cell_KeyPress lets the
        /// decimal point through in header cells (X) or in table cells (Tbl).
        /// </summary>
        private bool m_bDpEnbX, m_bDpEnbTbl;
        /// <summary>
        /// When true, OnCellMouseDown skips its CellEnableCheck test, so presses on read-only cells
        /// still reach the selection logic.
        /// </summary>
        protected bool m_bForCompare;    // 比較用かどうか
        // Set while a key message that may not start a cell edit is processed.
        private bool m_bNoKeyEdit;

        /// <summary>
        /// Table column of the current cell, so grid column 0 gives -1; a current cell must exist
        /// or this throws.
        /// </summary>
        public int ActiveCol
        {
            get
            {
                return CurrentCell.ColumnIndex - 1;
            }
        }

        /// <summary>
        /// Grid row index, unchanged; with column headers hidden, row 0 is the header row.
        /// </summary>
        public int ActiveRow
        {
            get
            {
                return CurrentCell.RowIndex;
            }
        }

        public bool IsSelecting
        {
            get
            {
                // 未選択の時だけ確実にTrueにしたい
                // 何度も別メソッドを常時チェックするくらいなら
                // 未選択の時だけ無条件にTrue…これでダメならダメで良いのでは。
                if (SelectedCells.Count == 0)
                    return true;
                return m_bSelecting;
            }
        }

        /// <summary>
        /// Left column of the recorded block in table coordinates; SelBlockCol2 is the right
        /// column, and the row properties return grid rows as they are.
        /// </summary>
        public int SelBlockCol
        {
            get
            {
                return m_nSelCol1 - 1;
            }
        }
        public int SelBlockCol2
        {
            get
            {
                return m_nSelCol2 - 1;
            }
        }

        public int SelBlockRow
        {
            get
            {
                return m_nSelRow1;
            }
        }
        public int SelBlockRow2
        {
            get
            {
                return m_nSelRow2;
            }
        }

        /// <summary>
        /// Hides DataGridView.ColumnCount without overriding it, so code that goes through the base
        /// type still sees the count with column 0 included. Example: setting 5 creates 6 grid
        /// columns, and the getter returns 5.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return base.ColumnCount - 1;  // 左上セルを差し引いて、ユーザに示す
            }
            set
            {
                base.ColumnCount = value + 1;  // Rainbow上の列数(2次データが無くても)
            }
        }

        /// <summary>
        /// Write-only; cell_KeyPress is the only reader of the backing field.
        /// </summary>
        public bool DecimalPointEnable_X
        {
            set { m_bDpEnbX = value; }
        }

        public bool DecimalPointEnable_Tbl
        {
            set { m_bDpEnbTbl = value; }
        }


        /// <summary>
        /// Row headers are turned off because grid column 0 plays that role. Adding, deleting,
        /// reordering and resizing are locked, so cell positions and the cached m_ptTblCell stay in
        /// step with the layout.
        /// </summary>
        public DataGridTblCustom()
        {
            RowHeadersVisible = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = false;
            AllowUserToResizeColumns = false;
            AllowUserToResizeRows = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            ScrollBars = ScrollBars.None;
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

            // Handlers are added once here and run alongside the On* overrides below.
            CellDoubleClick += new DataGridViewCellEventHandler(Custom_CellDoubleClick);
            CellMouseDown += new DataGridViewCellMouseEventHandler(Custom_CellMouseDown);
            ColumnAdded += new DataGridViewColumnEventHandler(Custom_ColumnAdded);
            EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(Custom_EditingControlShowing);
            SelectionChanged += new EventHandler(Custom_SelectionChanged);
            DoubleBuffered = true; //ダブルバッファリングを有効にする
        }

        /// <summary>
        /// Writes into grid column 0 and paints it in the row-header colour. Marking it ReadOnly is
        /// what makes CellEnableCheck and the Home/End keys skip it.
        /// </summary>
        public void SetRowHeader(int nRow, string strVal)
        {
            DataGridViewCell cell = Rows[nRow].Cells[0];
            cell.ReadOnly = true;
            cell.Style.BackColor = RowHeadersDefaultCellStyle.BackColor;
            cell.Value = strVal;
        }

        /// <summary>
        /// Out-of-range columns and an empty grid return silently. The Rows.Count test also applies
        /// when column headers are visible.
        /// </summary>
        public void SetColHeader(int nCol, string strVal)
        {
            // 先頭から数えて
            if ((nCol+1 < 0) || (nCol+1 >= Columns.Count) || (Rows.Count <= 0) || (Columns.Count <= 0))
                return;

            if (ColumnHeadersVisible)
            {
                Columns[nCol+1].HeaderCell.Value = strVal;
                // NotSortable keeps a header click from sorting the rows and moving them away from
                // their header values.
                Columns[nCol+1].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            else if (!Equals(Rows[0].Cells[nCol+1].Value, strVal))
            {
                // An equal value is left in place, as in SetCellValue.
                Rows[0].Cells[nCol+1].Value = strVal;
            }
        }

        /// <summary>
        /// Only changes anything when column headers are hidden, and then only row 0; there is no
        /// bounds check.
        /// </summary>
        public void SetColHeaderReadOnly(int nCol, bool bReadOnly)
        {
            if (!ColumnHeadersVisible)
            {
                Rows[0].Cells[nCol + 1].ReadOnly = bReadOnly;
            }
        }

        public void SetTopLeftHeader(string strVal)
        {
            Columns[0].HeaderCell.Value = strVal;
            Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// nCol is a table column and nRow a grid row.
        /// </summary>
        public void SetCellValue(int nCol, int nRow, string strVal)
        {
            // Mono raises CellValueChanged for an equal value too (.NET does not), and the owners'
            // handlers set the cell again from it, so an equal value is left in place.
            if (!Equals(Rows[nRow].Cells[nCol+1].Value, strVal))
                Rows[nRow].Cells[nCol+1].Value = strVal;
        }

        //int型のデータをストリング型に変換
        public void SetCellValue(int nCol, int nRow, int nVal)
        {
            // ToString uses the current culture.
            SetCellValue(nCol, nRow, nVal.ToString());
        }

        //double型のデータをストリング型に変換
        public void SetCellValue(int nCol, int nRow, double nVal)
        {
            SetCellValue(nCol, nRow, nVal.ToString());
        }

        public string GetCellValue(int nCol, int nRow)
        {
            // A cell whose Value is null throws here.
            return Rows[nRow].Cells[nCol + 1].Value.ToString();
        }

        public void SetActiveCell(int nCol, int nRow)
        {
            // 老婆心ながら。列（Col）＝横向きの長さ＝Width、行＝高さ＝Height
            CurrentCell = Rows[nRow].Cells[nCol + 1];
        }

        /// <summary>
        /// HEADER_IDX selects the column header row height; any other value indexes Rows directly.
        /// </summary>
        public void SetRowHeight(int nRow, int nHeight)
        {
            if (nRow == HEADER_IDX)
                ColumnHeadersHeight = nHeight;
            else
            {
                Rows[nRow].Height = nHeight;
            }
        }

        public void SetColWidth(int nCol, int nWidth)
        {
            Columns[nCol+1].Width = nWidth;
        }

        public void SetCellBackColor(int nCol, int nRow, Color clr)
        {
            Rows[nRow].Cells[nCol + 1].Style.BackColor = clr;
        }

        /// <summary>
        /// Converts table columns to grid columns, clears the current selection and selects the
        /// inclusive rectangle.
        /// </summary>
        public void SetSelection(int nCol1, int nRow1, int nCol2, int nRow2)
        {
            SetSelectionIn(nCol1 + 1, nRow1, nCol2 + 1, nRow2, true);
        }

        /// <summary>
        /// Takes a table column and a grid row. Example with headers hidden: (2,0) is a header
        /// cell, (-1,3) is a row header, and (2,3) is a table cell.
        /// </summary>
        public bool IsHeaderCell(int nCol, int nRow)
        {
            if (ColumnHeadersVisible)
            {
                if (nRow < 0)
                    return true;
            }
            else
            {
                if (nRow < 1)
                    return true;
            }

            if (nCol < 0)
                return true;

            return false;
        }

        public bool IsTableCell(int nCol, int nRow)
        {
            return (!IsHeaderCell(nCol, nRow));
        }

        /// <summary>
        /// A new two-argument overload over the base's three-argument one; cutOverflow false
        /// returns the whole cell rectangle even when part of it is out of view.
        /// </summary>
        public Rectangle GetCellDisplayRectangle(int nCol, int nRow) // ヘッダ部を考慮済み
        {
            return base.GetCellDisplayRectangle(nCol+1,nRow,false);
        }

        /// <summary>
        /// Values of the block's left and right end columns in the given row; these become the
        /// interpolation end points. Non-numeric text throws FormatException.
        /// </summary>
        private double[] GetHeadLast(int row)
        {
            double[] dAx = { Convert.ToDouble(GetCellValue(SelBlockCol, row)), Convert.ToDouble(GetCellValue(SelBlockCol2, row)) };
            return dAx;
        }

        /// <summary>
        /// The array has one slot per block column. nColIdx begins at grid column 1 whatever
        /// SelBlockCol is, and nCnt only bounds the loop. So a block over table columns 2..4 yields
        /// the header texts of grid columns 1, 2 and 3.
        /// </summary>
        public double[] GetHeaderValue()
        {
            // 既に確認済みだが、指す先はrainbow上の配置ではなく、画面上の配置
            double[] dAy = new double[SelBlockCol2 - SelBlockCol + 1];
            int nCnt = SelBlockCol;
            int nColIdx = 1;
            int nIdx = 0;
            while (nCnt <= SelBlockCol2)
            {
                // ここはヘッダを読むのでColumns自体を考慮しなければない
                // そういう意味ではColumnsはアクセス対象のみなら正常な値を持ち、
                // CurrColumnを呼ぶなら Rainbow値が手に入る仕様。
                dAy[nIdx] = Convert.ToDouble(Columns[nColIdx].HeaderText);
                nCnt++;
                nColIdx++;
                nIdx++;
            }
            return dAy;
        }

        /// <summary>
        /// Example: SelBlockCol 2 and SelBlockCol2 4 give three doubles, read from table columns 2,
        /// 3 and 4 of the row.
        /// </summary>
        public double[] GetRowValue(int row)
        {
            // 取得する側が同じ値を何度も読む理由が無いので、処理回数を抑えた実装をする。
            double[] dAx = new double[SelBlockCol2 - SelBlockCol + 1];
            int nCnt = SelBlockCol;
            int nIdx = 0;
            while (nCnt <= SelBlockCol2)
            {
                dAx[nIdx] = Convert.ToDouble(GetCellValue(nCnt, row));
                nCnt++;
                nIdx++;
            }
            return dAx;
        }

        /// <summary>
        /// header holds one x value per block column. The end points are (header[0], left block
        /// cell) and (header[last], right block cell), and interpol.GetGradSeg fills dblSection and
        /// dblInter from them.
        /// </summary>
        public void Interpolation(int row, double[] header)
        {
            double dblSection = 0.0;
            double dblInter = 0.0;
            TorsaRo.Interpolation interpol = new TorsaRo.Interpolation();
            double[] dAx = GetHeadLast(row);
            int stIdx = 0, endIdx = header.Length - 1; // 両端の値
            CDoublePoint start = new CDoublePoint(header[stIdx], dAx[0]);
            CDoublePoint end = new CDoublePoint(header[endIdx], dAx[1]);

            interpol.GetGradSeg(start, end, ref dblSection, ref dblInter);
            // The length of header is tested, not the block width. With fewer than three values
            // there are no interior columns, so a warning is shown instead.
            if (header.Length >= 3)
            {
                // nBlkc walks the interior columns SelBlockCol+1 to SelBlockCol2-1, and nOfset is
                // the matching header index. Example: block 1..4 with header {10,20,30,40} gives
                // Inter at 20 for column 2 and at 30 for column 3.
                int nBlkc = SelBlockCol + 1;
                int nOfset = 1; // 一番左は補間対象外
                double d;
                while (nBlkc < SelBlockCol2)
                {
                    d = interpol.Inter(dblSection, dblInter, header[nOfset]);
                    // The test is exact double equality against the re-parsed cell text.
                    if (Convert.ToDouble(GetCellValue(nBlkc, row)) != d)  // 値に変化があったら更新する方針
                        SetCellValue(nBlkc, row, d.ToString());
                    nBlkc++;
                    nOfset++;
                }
            }
            else
            {
                // Localized message, with the application's product name as caption.
                string strMsg = Language.GetString(TorsaRo.StringID.STR_FORM_INTERPOLATION_ERR);
                string strCaption = Application.ProductName;
                MessageBox.Show(strMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // for Display Compare
        public void PrepareViewForCompare(bool bReadOnly)
        {
            // Only ever turns ReadOnly on; passing false leaves ReadOnly as it is but clears
            // m_bForCompare.
            if (bReadOnly)
                this.ReadOnly = true;
            m_bForCompare = bReadOnly;  // ヘッダが編集出来るかどうか
        }

        /// <summary>
        /// A press on a cell that fails CellEnableCheck is swallowed, and so is a press on a column
        /// header (row -1). Because base.OnCellMouseDown is skipped, the selection does not move
        /// and Custom_CellMouseDown is not raised.
        /// </summary>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (!m_bForCompare)
            {
                if (!CellEnableCheck(e.ColumnIndex, e.RowIndex))
                {
                    if (CurrentCell.IsInEditMode)
                    {
                        EndEdit();
                        CurrentCell.Selected = true;  // EndEditで解除されてしまうので…
                    }
                    return;
                }
            }

            // Needs exactly Shift with the left button, so Ctrl+Shift clicks go to the base class.
            // The extension stays on the current cell's row and spans only columns.
            if ((e.Button == MouseButtons.Left) && (ModifierKeys == Keys.Shift))
            {
                if (!ColumnHeadersVisible)
                {
                    if (e.RowIndex == 0)  return;
                    if (CurrentCell.RowIndex == 0)  return;
                }
                int minCol, maxCol;
                if (e.ColumnIndex < CurrentCell.ColumnIndex)
                {
                    minCol = e.ColumnIndex;
                    maxCol = CurrentCell.ColumnIndex;
                }
                else
                {
                    minCol = CurrentCell.ColumnIndex;
                    maxCol = e.ColumnIndex;
                }
                if (CurrentCell.IsInEditMode)
                {
                    EndEdit();
                }
                // Rows are the current row on both ends; SetSelectionIn clears the old selection
                // first.
                SetSelectionIn(minCol, CurrentCell.RowIndex, maxCol, CurrentCell.RowIndex);
            }
            else
                base.OnCellMouseDown(e);
        }

        /// <summary>
        /// A right button press on a cell only raises CellMouseDown, as on Windows (see
        /// DataGridMapCustom.OnMouseDown: Mono also moves the selection there and starts an edit).
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // When the helper returns cell arguments, only OnCellMouseDown runs, so the base
            // mouse-down handling is skipped for that press.
            DataGridViewCellMouseEventArgs cell = DataGridMapCustom.RightPressOnCell(this, e);
            if (cell == null)
                base.OnMouseDown(e);
            else
                OnCellMouseDown(cell);
        }

        /// <summary>
        /// Only a key press without Ctrl or Alt starts a cell edit, as on Windows (see
        /// DataGridMapCustom.ProcessKeyEventArgs: Mono also starts one on a key's release).
        /// </summary>
        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            // The flag covers only this message. finally resets it even if the base throws, so
            // later BeginEdit calls such as a double click are not blocked.
            m_bNoKeyEdit = DataGridMapCustom.NoKeyEdit(m);
            try
            {
                return base.ProcessKeyEventArgs(ref m);
            }
            finally
            {
                m_bNoKeyEdit = false;
            }
        }

        public override bool BeginEdit(bool selectAll)
        {
            // Returns false without calling the base while the current key message is marked.
            return !m_bNoKeyEdit && base.BeginEdit(selectAll);
        }

        /// <summary>
        /// Unlike OnCellMouseDown, this check also applies in compare mode.
        /// </summary>
        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            if (!CellEnableCheck(e.ColumnIndex, e.RowIndex))
            {
                if (CurrentCell.IsInEditMode)
                {
                    EndEdit();
                    CurrentCell.Selected = true;  // EndEditで解除されてしまうので…
                }
                return;
            }
            base.OnCellMouseDoubleClick(e);
        }

        /// <summary>
        /// With headers hidden, a left-button drag is clamped to the top-left of grid cell (1,1),
        /// so drag selection cannot reach row 0 or column 0. Example: cell (1,1) at (60,22) and a
        /// move at (10,50) turn into (60,50).
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!ColumnHeadersVisible)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // (0,0) means not measured yet; the location is measured on the first drag and
                    // kept after that.
                    if (m_ptTblCell.X == 0 && m_ptTblCell.Y == 0)
                    {
                        Rectangle rectCellLook = base.GetCellDisplayRectangle(1, 1, false);
                        m_ptTblCell = rectCellLook.Location;
                    }
                    // ドラッグ操作のテーブル内座標補正処理
                    if (CurrentCell.ColumnIndex == 0 || CurrentCell.RowIndex == 0)
                        return;
                    if (e.X < m_ptTblCell.X || e.Y < m_ptTblCell.Y)
                    {
                        int x = e.X, y = e.Y;
                        if (x < m_ptTblCell.X) x = m_ptTblCell.X;
                        if (y < m_ptTblCell.Y) y = m_ptTblCell.Y;

                        e = new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta);
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Cached client location of grid cell (1,1); it is filled lazily by OnMouseMove.
        /// </summary>
        protected Point m_ptTblCell = new Point(0, 0);

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+A and every Ctrl+Shift combination are consumed and do nothing.
            if (keyData == (Keys.A | Keys.Control))
                return true;

            if ((keyData & Keys.Modifiers) == (Keys.Shift | Keys.Control))
                return true;

            // 右クリックの移動問題はbase.ProcessCmdKeyが内部で行う移動処理で何とかしてもらう。
            if (keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control)
                || keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // 独自の制御たち
            int nCol = CurrentCell.ColumnIndex;
            int nRow = CurrentCell.RowIndex;

            // 行頭へ移動
            if (keyData == Keys.Home
                || keyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                for (int i = 0; i < Columns.Count; i++)  // ReadOnlyかどうかマメにチェックと思ったが、描画は済んでいるわな
                {
                    if (!Rows[nRow].Cells[i].ReadOnly)
                    {
                        SetSelectionIn(i, nRow, i, nRow);
                        CurrentCell = Rows[nRow].Cells[i];
                        // Raised by hand so that Custom_SelectionChanged records the new
                        // single-cell block.
                        OnSelectionChanged(new EventArgs());  // 非編集セルは移動しない修正でもそれで上手く行かん
                        break;
                    }
                }
                return true;
            }

            // 行末へ移動
            if (keyData == Keys.End
                || keyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                for (int i = Columns.Count - 1; i >= 0; i--)
                {
                    if (!Rows[nRow].Cells[i].ReadOnly)
                    {
                        SetSelectionIn(i, nRow, i, nRow);
                        CurrentCell = Rows[nRow].Cells[i];
                        OnSelectionChanged(new EventArgs());
                        break;
                    }
                }
                return true;
            }

            // 列先頭へ移動
            if (keyData == Keys.Prior
                || keyData == (Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                for (int i = 0; i < Rows.Count; i++)
                {
                    if (!Rows[i].Cells[nCol].ReadOnly)
                    {
                        SetSelectionIn(nCol, i, nCol, i);
                        CurrentCell = Rows[i].Cells[nCol];
                        OnSelectionChanged(new EventArgs());
                        break;
                    }
                }
                return true;
            }

            // 列末へ移動
            if (keyData == Keys.Next
                || keyData == (Keys.Back | Keys.Space | Keys.Control))
            {
                for (int i = Rows.Count - 1; i >= 0; i--)
                {
                    if (!Rows[i].Cells[nCol].ReadOnly)
                    {
                        SetSelectionIn(nCol, i, nCol, i);
                        CurrentCell = Rows[i].Cells[nCol];
                        OnSelectionChanged(new EventArgs());
                        break;
                    }
                }
                return true;
            }

            Keys mod = (keyData & Keys.Modifiers);
            Keys key = (keyData & Keys.KeyCode);

            // An arrow key whose target fails CellEnableCheck is consumed, so arrows never land on
            // column 0, read-only cells or outside the grid. Example: Up on row 0 targets row -1
            // and is consumed. Otherwise the base class moves.
            if (key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right)
            {
                int nColNew = nCol;
                int nRowNew = nRow;

                switch (key)  // 行列のみの増減
                {
                    case Keys.Up: nRowNew--; break;
                    case Keys.Down: nRowNew++; break;
                    case Keys.Left: nColNew--; break;
                    case Keys.Right: nColNew++; break;
                }

                if (!CellEnableCheck(nColNew, nRowNew))  // 先をチェックする(17/6/6修正)
                    return true;

                // With headers hidden, Shift+arrow may not extend from or into row 0.
                if (mod == Keys.Shift && !ColumnHeadersVisible)
                {
                    if (nRow == 0)  return true;
                    if (nRowNew == 0)  return true;
                }
            }

            // After the edit is committed, Return is consumed when the cell below cannot be
            // entered, for example on the last row; otherwise the base moves down.
            if (key == Keys.Return)
            {
                if (CurrentCell.IsInEditMode)
                {
                    EndEdit();
                    CurrentCell.Selected = true;  // EndEditで解除されてしまうので…
                }
                if (!CellEnableCheck(nCol, nRow + 1)) return true;  // EndEditの後でないと判定出来ない。
            }

            // 右クリック縦移動
            if (keyData == (Keys.MButton | Keys.Space | Keys.Control))
            {
                if (ColumnHeadersVisible)
                    nRow = 0;
                else
                    nRow = 1;
                SetSelectionIn(1, nRow, 1, nRow);
                CurrentCell = Rows[nRow].Cells[1];
                OnSelectionChanged(new EventArgs());
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Edits start only on enabled cells and without Shift, so a Shift double click keeps the
        /// range selection.
        /// </summary>
        private void Custom_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!CellEnableCheck(e.ColumnIndex, e.RowIndex))
                return;

            if (ModifierKeys == Keys.Shift)
                return;
            BeginEdit(true); // textbox内カーソル末尾位置化
        }

        /// <summary>
        /// The editing control can be reused between cells, so removing the handler before adding
        /// it keeps a single cell_KeyPress subscription.
        /// </summary>
        private void Custom_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            Control cont = e.Control;
            cont.ContextMenuStrip = new ContextMenuStrip();  // 右クリックで遷移しないコントロールを指定する（メニューを無いに拘らず）
            cont.KeyPress -= new KeyPressEventHandler(cell_KeyPress);  // CellKeyPress類を壊さない様にKeyPresslを転用する。
            cont.KeyPress += new KeyPressEventHandler(cell_KeyPress);
        }

        /// <summary>
        /// The checks run in order and later ones override earlier ones. Any non-digit is blocked;
        /// '-' is allowed anywhere in the text; the culture's decimal point is allowed only where
        /// its flag is on for that kind of cell; backspace is allowed. Other control characters
        /// stay blocked. ActiveCol converts the current cell to table coordinates for IsHeaderCell.
        /// </summary>
        void cell_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                e.Handled = true;
            }
            if (e.KeyChar == '-')
            {
                e.Handled = false;
            }
            if ((IsHeaderCell(ActiveCol, ActiveRow) && m_bDpEnbX)
                || (IsTableCell(ActiveCol, ActiveRow) && m_bDpEnbTbl)
                )
            {
                if (e.KeyChar == (CommonFunc.GetDecimalPointChar()))
                {
                    e.Handled = false;
                }
            }
            if (e.KeyChar == 0x08) // BS
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Only left presses on data rows clear the selection; Shift+Left presses never raise this
        /// event, because OnCellMouseDown handles them without calling the base.
        /// </summary>
        private void Custom_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (e.RowIndex >= 0) // ヘッダセル以外
                {
                    // セルの部分選択を直す
                    ClearSelection();
                }
            }
        }

        /// <summary>
        /// When the only selected cell is in column 0, it moves to column 1 on the same row once a
        /// data column exists.
        /// </summary>
        private void Custom_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // 左上を含む場合は実質ヘッダだけを含む選択。追加時に移動する。
            // 選択が多重のときは移動しない
            if (SelectedCells.Count != 1)  return;

            if (base.ColumnCount < 2) return; // 未だ列追加出来ない。

            if (SelectedCells[0].ColumnIndex == 0)
            {
                int nRow = SelectedCells[0].RowIndex;
                SetSelectionIn(1, nRow, 1, nRow);
            }
        }

        /// <summary>
        /// Records the selection's bounding box in grid coordinates and keeps column 0 out of it.
        /// </summary>
        private void Custom_SelectionChanged(object sender, EventArgs e)
        {
            if (m_bSelecting)  return;

            // SelectionChangedではきっと左上セルが含まれる場合も全選択されない・・・
            int nMaxCol = -1, nMinCol = 1000, nMaxRow = -1, nMinRow = 1000;
            if (SelectedCells.Count == 0)  return;
            if (SelectedCells.Count == 1) // このパスは勿論左上も含まない。
            {
                // A single selected cell in column 0 brings back the previous block instead of
                // being recorded.
                if (SelectedCells[0].ColumnIndex == 0)
                {
                    SetSelectionIn(m_nSelCol1, m_nSelRow1, m_nSelCol2, m_nSelRow2);
                }
                else
                {
                    m_nSelCol1 = SelectedCells[0].ColumnIndex;
                    m_nSelCol2 = SelectedCells[0].ColumnIndex;
                    m_nSelRow1 = SelectedCells[0].RowIndex;
                    m_nSelRow2 = SelectedCells[0].RowIndex;
                }
                return;
            }

            // 選択セルの中に左上を含んでいたら強制的に全選択する。
            foreach (DataGridViewCell cell in SelectedCells)
            {
                if (cell.ColumnIndex > nMaxCol)
                {
                    nMaxCol = cell.ColumnIndex;
                }
                if (cell.ColumnIndex < nMinCol)
                {
                    nMinCol = cell.ColumnIndex;
                }
                if (cell.RowIndex > nMaxRow)
                {
                    nMaxRow = cell.RowIndex;
                }
                if (cell.RowIndex < nMinRow)
                {
                    nMinRow = cell.RowIndex;
                }
            }
            // Column 0 cells in the row range are deselected (bSelect false leaves other cells
            // selected), and the block then starts at column 1. Example: a drag from (0,2) to
            // (3,4) records columns 1..3, rows 2..4.
            if (nMinCol == 0)
            {
                SetSelectionIn(0, nMinRow, 0, nMaxRow, false); // 0引数は無視してメソッドを安全化
                nMinCol = 1;
            }
            m_nSelCol1 = nMinCol;
            m_nSelCol2 = nMaxCol;
            m_nSelRow1 = nMinRow;
            m_nSelRow2 = nMaxRow;
            // Only when the current cell is still in column 0 is the block reselected; that also
            // moves the current cell to its top-left.
            if (ActiveCol == -1)
            {
                SetSelectionIn(nMinCol, nMinRow, nMaxCol, nMaxRow); // 引数列番はオフセット無し
            }
        }

        /// <summary>
        /// Coordinates are grid coordinates and inclusive. bSelect true clears the selection and
        /// then selects the rectangle; false only deselects the rectangle. The rectangle is
        /// recorded in both cases. With nCol1 greater than nCol2 nothing is selected, but the
        /// fields are still written.
        /// </summary>
        private void SetSelectionIn(int nCol1, int nRow1, int nCol2, int nRow2, bool bSelect)
        {
            // bSelectは選択内容をクリアしたい時だけ処理をスキップする。
            m_bSelecting = true;
            if (bSelect)
            {
                ClearSelection();
            }
            // If the current cell is in column 0, the block's top-left becomes the current cell
            // before the block is selected. SetActiveCell adds the column offset back, hence the
            // -1.
            if (ActiveCol == -1)
            {
                if (bSelect)
                {
                    SetActiveCell(nCol1 - 1, nRow1);
                }
            }
            for (int i = nCol1; i <= nCol2; i++)
            {
                for (int j = nRow1; j <= nRow2; j++)
                {
                    // SetSelectedCellCore is DataGridView's protected per-cell select call; it is
                    // used here because the cells do not have to be contiguous.
                    SetSelectedCellCore(i, j, bSelect);
                }
            }
            m_nSelCol1 = nCol1;
            m_nSelCol2 = nCol2;
            m_nSelRow1 = nRow1;
            m_nSelRow2 = nRow2;
            m_bSelecting = false;
        }

        private void SetSelectionIn(int nCol1, int nRow1, int nCol2, int nRow2)
        {
            SetSelectionIn(nCol1, nRow1, nCol2, nRow2, true);
        }

        /// <summary>
        /// Takes grid coordinates. It rejects column 0, indices outside the grid including header
        /// row -1, and read-only cells. Example: with 6 grid columns and 4 rows, only columns 1..5
        /// and rows 0..3 pass.
        /// </summary>
        private bool CellEnableCheck(int nCol, int nRow)
        {
            // 範囲外選択無効 (列)
            if ((nCol < 1) || (nCol >= base.ColumnCount))
            {
                return false;
            }

            // 範囲外選択無効 (行)
            if ((nRow < 0) || (nRow >= base.RowCount))
            {
                return false;
            }

            if (Rows[nRow].Cells[nCol].ReadOnly)
            {
                return false;
            }

            return true;
        }
    }
}
