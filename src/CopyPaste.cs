/*
 * Handles Ctrl+C and Ctrl+V for a DataGridView: copy puts the selected cells on the clipboard, and
 * paste writes numeric clipboard text into the grid. Paste runs in a fixed order. GetClipboardData
 * parses the text into ClipboardDataList, and GetPasteStartLocation picks the top-left target
 * cell. SortPasteDataOrder and AjuestPasteData then rewrite the parsed values for the chosen order
 * mode, and UpdateDataGrid writes them into the cells. These steps pass data only through static
 * properties, so each step reads what the step before it stored, and every paste overwrites the
 * previous one's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace TorsaRo
{
    /// <summary>
    /// Holds no per-grid state: all grids that call it share the same static paste properties at
    /// the bottom of the class.
    /// </summary>
    public static class CopyPaste
    {
        /// 
        /// Handles the key down.
        /// 
        /// The key.
        /// The dgv.
        /// if set to true [b is compare].
        /// Grid data order  / 0: Read Order, 1: Value Order ,2:Reverse Value Order
        public static void SwitchKey(Keys key, DataGridView dgv, bool bIsCompare, byte gridDataOrder = 0)
        {
            dgv.Focus();

            switch (key)
            {
                // Any exception thrown while building or placing the clipboard data is caught here
                // and shown as a localized warning box instead of propagating.
                case Keys.C:
                    try
                    {
                        CopyData(dgv);
                    }
                    catch
                    {
                        string msgTxt = Language.GetString(StringID.STR_FORM_DATACOPY_ERR);
                        string msgCap = Application.ProductName;
                        MessageBox.Show(msgTxt, msgCap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;
                case Keys.V:
                    // In compare mode a paste key is ignored. Keys other than C and V fall through
                    // the switch with no action.
                    if (!bIsCompare)
                    {
                        PasteData(dgv, gridDataOrder);
                    }
                    break;
            }
        }

        private static void CopyData(DataGridView dgv)
        {
            // A null result means there is nothing to copy, and the clipboard is then left as it
            // was.
            object temp = dgv.GetClipboardContent();
            if (temp == null)
            {
                return;
            }

            // The arguments keep the data after the application exits and retry up to 15 times, 20
            // ms apart, if the clipboard is busy. An exception after the last retry reaches the
            // catch in SwitchKey.
            Clipboard.SetDataObject(temp, true, 15, 20);
        }

        /// 
        /// Pastes the data.
        /// 
        /// The DGV.
        /// 
        /// Grid data order  / 0: Read Order, 1: Value Order ,2:Reverse Value Order
        /// 
        private static void PasteData(DataGridView dgv, byte gridDataOrder)
        {
            // if not Clipboard data, out here
            if (!GetClipboardData())
            {
                return;
            }

            // Requires a current cell; with no cell selected there is nothing to paste into.
            if (dgv.CurrentCell == null)
            {
                return;
            }

            // Must follow GetClipboardData because it reads the row and column counts from the
            // freshly parsed ClipboardDataList.
            GetPasteStartLocation(dgv);

            // In mode 1 the clipboard rows are made non-decreasing on their own before
            // AjuestPasteData compares them with the neighbouring grid cells.
            SortPasteDataOrder(gridDataOrder);


            // A false result leaves the grid untouched, because UpdateDataGrid is never reached.
            if (!AjuestPasteData(dgv, gridDataOrder))
            {
                return;
            }

            UpdateDataGrid(dgv);
        }

        /// 
        /// Gets the data from Clipboard.
        /// 
        private static bool GetClipboardData()
        {
            string temp = Clipboard.GetText();
            // Text that is empty or only whitespace counts as no clipboard data, so the paste
            // stops silently without a warning.
            if (string.IsNullOrWhiteSpace(temp))
            {
                return false;
            }

            // to separate until row data
            string[] strRow = temp.Split('\n');
            ClipboardDataList = new List<List<string>>();

            // to separate copied data in row unit.
            for (int i = 0; i < strRow.Length; i++)
            {
                // Parsing stops at the first empty piece. A trailing newline is therefore ignored,
                // and any rows after a blank line in the middle are dropped as well.
                if (strRow[i] == "")
                {//last data is empty. so break here.
                    break;
                }

                ClipboardDataList.Add(new List<string>());

                // to separate column data in row.
                string[] strCol = strRow[i].Split('\t');
                for (int j = 0; j < strCol.Length; j++)
                {
                    // Index i is still valid for ClipboardDataList here, because rows are added
                    // one per loop pass and the loop ends at the first skip.
                    ClipboardDataList[i].Add(strCol[j].Trim());
                }
            }

            // A whole paste is rejected with a warning if any non-blank cell fails to parse as a
            // double. Blank cells are allowed and later mean "leave this grid cell unchanged".
            if (!IsNumber(ClipboardDataList))
            {
                string msgTxt = Language.GetString(StringID.STR_FORM_DATAPASTE_ERR);
                string msgCap = Application.ProductName;
                MessageBox.Show(msgTxt, msgCap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// 
        /// Gets the location of the paste start.
        /// 
        /// The DGV.
        private static bool GetPasteStartLocation(DataGridView dgv)
        {
            // Rows longer than the first row keep their extra cells, but those cells are never
            // read, because every later loop stops at ClipboardDataColCount.
            ClipboardDataRowCount = ClipboardDataList.Count;
            // Column count comes from the first row only; a later row with fewer columns is
            // padded with blank entries, which are skipped when pasting.
            ClipboardDataColCount = ClipboardDataList[0].Count;
            foreach (List<string> rowData in ClipboardDataList)
            {
                while (rowData.Count < ClipboardDataColCount)
                {
                    rowData.Add("");
                }
            }

            // The start is the smallest row and the smallest column among the current cell and all
            // selected cells, taken separately. For example, selected cells at (2,3) and (4,1)
            // give a start of (2,1), even though that cell itself may not be selected.
            PasteStartRowIndex = dgv.CurrentCell.RowIndex;
            PasteStartColIndex = dgv.CurrentCell.ColumnIndex;

            // if there are some cells selected, the first cell would be start line to paste
            int cellCnt = dgv.GetCellCount(DataGridViewElementStates.Selected);
            if (cellCnt > 0)
            {
                for (int i = 0; i < cellCnt; i++)
                {
                    if (PasteStartRowIndex > dgv.SelectedCells[i].RowIndex)
                    {
                        PasteStartRowIndex = dgv.SelectedCells[i].RowIndex;
                    }

                    if (PasteStartColIndex > dgv.SelectedCells[i].ColumnIndex)
                    {
                        PasteStartColIndex = dgv.SelectedCells[i].ColumnIndex;
                    }
                }
            }
            return true;
        }

        /// 
        /// Updates the DataGrid.
        /// 
        /// The DGV.
        private static bool UpdateDataGrid(DataGridView dgv)
        {
            // Clipboard rows that would fall below the last grid row are dropped. The same bound
            // applies to columns in the inner loop.
            for (int i = PasteStartRowIndex;
                    i < PasteStartRowIndex + ClipboardDataRowCount
                    && i < dgv.RowCount;
                    i++)
            {
                // Row 0 is never written when the grid has more than one row. The clipboard row
                // aimed at it is discarded rather than shifted down: a paste starting at row 0
                // with three rows puts clipboard rows 1 and 2 into grid rows 1 and 2.
                if (i == 0 && dgv.RowCount > 1)
                {//unable to Paste here.
                    continue;
                }

                for (int j = PasteStartColIndex;
                     j < PasteStartColIndex + ClipboardDataColCount
                     && j < dgv.ColumnCount;
                     j++)
                {
                    // Columns 0 and 1 are skipped once the grid has more than two rows, in the
                    // same way as the header row above.
                    if ((j == 0 || j == 1) && dgv.RowCount > 2 && dgv.RowCount > 1)
                    {//unable to Paste here.
                        continue;
                    }

                    // The offsets i - PasteStartRowIndex and j - PasteStartColIndex map a grid
                    // cell back to its clipboard cell. Blank clipboard cells and hidden grid cells
                    // keep their current value.
                    if (!string.IsNullOrWhiteSpace(ClipboardDataList[i - PasteStartRowIndex][j - PasteStartColIndex])
                        && dgv.Rows[i].Cells[j].Visible)
                    {
                        dgv.Rows[i].Cells[j].Value =
                            ClipboardDataList[i - PasteStartRowIndex][j - PasteStartColIndex];
                    }
                }
            }
            return true;
        }

        /// 
        /// grid Data Order 
        /// 0: Read Order, 
        /// 1: Value Order ,
        /// 2:Comp Value Order 
        /// 
        /// 
        /// True
        private static bool SortPasteDataOrder(byte gridDataOrder)
        {
            switch (gridDataOrder)
            {
                case 0:
                    return true;
                case 1://change datalist,bigger than left data.
                    // Each row is processed on its own: any number smaller than the one to its
                    // left is raised to that value, so the row becomes non-decreasing. Parsed
                    // numbers are also rewritten through ToString, which for example turns "1.50"
                    // into "1.5".
                    foreach (List<string> dList in ClipboardDataList)
                    {
                        int nNumber = 0;
                        for (int i = 0; i < dList.Count; i++)
                        {
                            double item;
                            if (double.TryParse(dList[i], out item))
                            {
                                dList[i] = item.ToString();
                            }
                            else
                            {
                                // Blank cells before the first number move nNumber forward, so the
                                // comparison on the last line of this loop only begins at the
                                // first numeric cell.
                                if (nNumber == i)
                                {//if there is no string, plus; 
                                    nNumber++;
                                }
                                else
                                {
                                    // A blank cell between numbers copies the value on its left,
                                    // but only if some later cell in the row is numeric. If none
                                    // is, the row ends here. For example, "100 50 (blank) 300"
                                    // becomes 100 100 100 300.
                                    int k;
                                    for (k = i + 1; k < dList.Count; k++)
                                    {
                                        if (double.TryParse(dList[k], out item))
                                        {
                                            dList[i] = dList[i - 1];
                                            break;
                                        }
                                    }

                                    if (k == dList.Count)
                                    {//to last, break;
                                        break;
                                    }
                                    continue;
                                }
                            }

                            if (i > nNumber && Convert.ToDouble(dList[i]) < Convert.ToDouble(dList[i - 1]))
                            {
                                dList[i] = dList[i - 1];
                                continue;
                            }
                        }
                    }
                    return true;

                case 2://change comparer datalist,bigger than left data.null.
                // Mode 2 and any other value leave the parsed data unchanged.
                default:
                    return true;
            }
        }

        /// 
        /// Ajusts the clipboard data dependent on the grid data order.
        /// 
        /// The DGV.
        ///
        /// Grid data order  / 0: Read Order, 1: Value Order ,2:Reverse Value Order
        /// 
        private static bool AjuestPasteData(DataGridView dgv, byte gridDataOrder)
        {
            switch (gridDataOrder)
            {
                case 0:
                    return true;
                // The first pass finds the block of cells that UpdateDataGrid will actually write.
                // nStartPaste skips the header row, nStartColPaste skips columns 0 and 1 (counted
                // on the first used row only), and nEndColPaste ends at the last visible column.
                case 1://changed order, left data is bigger than right. ( 300 150 )
                    int nStartPaste = PasteStartRowIndex;
                    int nEndPaste = PasteStartRowIndex;
                    int nStartColPaste = PasteStartColIndex;
                    int nEndColPaste = PasteStartColIndex;

                    for (int i = PasteStartRowIndex;
                        i < PasteStartRowIndex + ClipboardDataRowCount
                        && i < dgv.RowCount;
                        i++)
                    {
                        if (i == 0 && dgv.RowCount > 1)
                        {//Col header is unable to Change
                            nStartPaste++;
                            continue;
                        }

                        nEndPaste = i;

                        for (int j = PasteStartColIndex;
                             j < PasteStartColIndex + ClipboardDataColCount
                             && j < dgv.ColumnCount;
                             j++)
                        {
                            if ((j == 0 || j == 1) && dgv.RowCount > 2 && dgv.RowCount > 1)
                            {//Row header is unable to Change
                                if (i == nStartPaste)
                                {
                                    nStartColPaste++;
                                }
                                continue;
                            }

                            if (dgv.Rows[i].Cells[j].Visible)
                            {
                                nEndColPaste = j;
                            }
                        }
                    }
                    //begin to Change right clibboarddata.
                    for (int i = nStartPaste; i <= nEndPaste; i++)
                    {
                        double tmpLeft = 0;
                        double tmpRight = 0;
                        bool isFristSet = false;

                        for (int j = nStartColPaste; j <= nEndColPaste; j++)
                        {
                            double item=0;
                            if (double.TryParse(ClipboardDataList[i - PasteStartRowIndex][j - PasteStartColIndex], out item))
                            {
                                // In the first editable column there is no left neighbour to read.
                                // The floor is that cell's own current value, capped at the pasted
                                // number, so that number is never raised.
                                if ((j == 2 && dgv.RowCount > 2) || j == 1)
                                {
                                    double.TryParse(dgv.Rows[i].Cells[j].Value.ToString(), out tmpLeft);

                                    if (tmpLeft > item)
                                    {//left value could be less than clipboardData.
                                        tmpLeft = item;
                                    }

                                    isFristSet = true;
                                }
                                else
                                {
                                    if (!isFristSet)
                                    {
                                        // Otherwise the floor is read once per row, from the grid
                                        // cell left of the first numeric pasted cell. With grid
                                        // cells 10 and 40 around a paste of "5 35", the 5 becomes
                                        // 10.
                                        double.TryParse(dgv.Rows[i].Cells[j - 1].Value.ToString(), out tmpLeft);
                                        isFristSet = true;
                                    }

                                    if (item < tmpLeft)
                                    {//currentDatalist is smaller than 
                                        ClipboardDataList[i - PasteStartRowIndex][j - PasteStartColIndex] = tmpLeft.ToString();
                                    }
                                }
                            }
                        }

                        // Cleared so that the backward pass reads its own ceiling instead of
                        // reusing the floor's flag.
                        isFristSet = false;

                        for (int j = nEndColPaste; j >= nStartColPaste; j--)
                        {
                            double item = 0;
                            if (double.TryParse(ClipboardDataList[i - PasteStartRowIndex][j - PasteStartColIndex], out item))
                            {
                                // When the pasted block reaches the last grid column there is no
                                // right neighbour, so the pasted value itself becomes the ceiling.
                                if (j == dgv.ColumnCount - 1)
                                {//right Value could be less than clipboardData.
                                    tmpRight = item;
                                    isFristSet = true;
                                }
                                else
                                {
                                    if (!isFristSet)
                                    {
                                        double.TryParse(dgv.Rows[i].Cells[j + 1].Value.ToString(), out tmpRight);
                                        isFristSet = true;
                                    }

                                    if (item > tmpRight)
                                    {//currentDatalist is larger than right
                                        ClipboardDataList[i - PasteStartRowIndex][j - PasteStartColIndex] = tmpRight.ToString();
                                    }
                                }
                            }
                        }

                        // A floor above the ceiling means the row cannot fit between its
                        // neighbours, so the whole paste is refused. Rows already clamped stay
                        // changed only in ClipboardDataList, not in the grid.
                        if (tmpLeft > tmpRight)
                        {
                            return false;
                        }
                    }

                    break;
                case 2: //Disallow changes to values
                    break;
            }
            return true;
        }

        /// 
        /// Determines whether the specified ClipboardDataList is number.
        /// 
        /// The temporary.
        /// bool
        private static bool IsNumber(List<List<string>> temp)
        {
            // An empty list, or one that holds only blank cells, counts as numeric and returns
            // true.
            foreach (List<string> dataList in temp)
            {
                foreach (string item in dataList)
                {
                    double temp2;
                    if (string.IsNullOrWhiteSpace(item))
                    {
                        continue;
                    }

                    if (!double.TryParse(item, out temp2))
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// 
        /// Copy Text.
        /// 
        /// The txt data.
        public static void TextCopy(TextBox txtData)
        {
            // Focus has to move first, because SendKeys delivers the keystroke to whichever
            // control has focus. The text box's own Ctrl+C handling then does the copy.
            txtData.Focus();
            SendKeys.Send("^C");
        }

        /// 
        /// Paste Text.
        /// 
        /// The button.
        public static void TextPaste(TextBox txtData)
        {
            // Works like TextCopy, sending Ctrl+V to the focused text box.
            txtData.Focus();
            SendKeys.Send("^V");
        }
        /// 
        /// If not Number, return false
        /// 
        /// The text.
        /// if text parse to Double, return True
        public static bool IsText(string text)
        {
            double temp = 0;
            // Empty or whitespace text returns false with no message. Only text that fails to
            // parse as a double shows the warning box.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            if (double.TryParse(text, out temp))
            {
                return true;
            }

            string msgTxt = Language.GetString(StringID.STR_FORM_DATAPASTE_ERR);
            string msgCap = Application.ProductName;
            MessageBox.Show(msgTxt, msgCap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Replaced on every paste by GetClipboardData. Each row is a list of trimmed cell strings,
        /// padded to the first row's width by GetPasteStartLocation.
        /// </summary>
        private static List<List<string>> ClipboardDataList { get; set; } = new List<List<string>>();

        private static int ClipboardDataRowCount { get; set; } = 0;

        private static int ClipboardDataColCount { get; set; } = 0;

        /// <summary>
        /// Top-left grid cell of the current paste. UpdateDataGrid and AjuestPasteData subtract it
        /// from grid indices to find the matching clipboard cell.
        /// </summary>
        private static int PasteStartRowIndex { get; set; } = 0;

        /// 
        /// Gets or sets index of the paste start col.
        /// 
        private static int PasteStartColIndex { get; set; } = 0;

    }

}
