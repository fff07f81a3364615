/*
 * Writes the current edit data to a CSV file the user picks. Export gets a path from a save
 * dialog, then ExportCsvFile builds every row in memory as a list of string lists. That list holds
 * a header block, then one section per tab entry kept by FilterTab, produced by ParseTab from the
 * entry's code range. Each section method sets the form's Edit_Data, calls Init, casts DataView to
 * the concrete view type, and appends rows. Multi-tab sections also call SetTbData for each inner
 * tab before reading the grid. ExportFile then writes the rows, escaping each cell through
 * ParseStr.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TorsaRo
{
    /// <summary>
    /// Keeps no per-export state: the row list and the filtered tab dictionary are locals created
    /// anew inside each ExportCsvFile call.
    /// </summary>
    class Csv_Control
    {
        /// <summary>
        /// A single display-text/pattern pair separated by '|', which is why the dialog's
        /// FilterIndex is set to 1.
        /// </summary>
        private const string CSV_EXPORT_FILTER = "CSV UTF-8 Files (*.csv)|*.csv";

        public Csv_Control()
        {

        }

        public bool Import()
        {
            return false;
        }
        /// <summary>
        /// Returns false when the dialog is cancelled or when anything in ExportCsvFile throws. In
        /// tabInfos, Item1 is a code whose range selects the section kind. Item2 is an index into
        /// the export and insert flag arrays, Item3 is the tab name written to the CSV, and Item4
        /// is passed to some forms as InsertOrderID. All rows are built before ExportFile opens the
        /// file. So an exception while reading forms leaves any existing file at the path
        /// untouched.
        /// </summary>
        public bool Export(FST_Data edit, SortedDictionary<int, Tuple<int, int, string, List<int>>> tabInfos)
        {
            string filepath = ShowMsgDialog();
            // Null means the user cancelled the dialog; nothing is written and no message is
            // shown.
            if (filepath == null)
            {
                return false;
            }

            try
            {
                ExportCsvFile(edit, tabInfos, filepath);
                // The chosen path is passed to the localized success text as its only format
                // argument.
                string message = string.Format(Language.GetString(StringID.STR_CSV_EXPORT_SUCCESS_MSG), filepath);
                string capTion = Application.ProductName;
                System.Windows.Forms.MessageBox.Show(message, capTion, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception)
            {
                string message = string.Format(Language.GetString(StringID.STR_CSV_EXPORT_ERROR_MSG));
                string capTion = Application.ProductName;
                System.Windows.Forms.MessageBox.Show(message, capTion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null only when the dialog result is Cancel; otherwise returns the selected
        /// FileName. The using block disposes the dialog on both return paths.
        /// </summary>
        public string ShowMsgDialog()
        {
            string FilePath = null;
            using (SaveFileDialog sfDlg = new SaveFileDialog() ) 
            {
                sfDlg.Filter = CSV_EXPORT_FILTER;
                sfDlg.FilterIndex = 1;           //設定預設選項
                // With RestoreDirectory set, the dialog puts the process's current directory back
                // after closing. Code relying on relative paths is therefore not affected by where
                // the user browsed.
                sfDlg.RestoreDirectory = true;  //記住上次的目錄
                if (sfDlg.ShowDialog() == DialogResult.Cancel)
                {
                    return null;
                }
                FilePath = sfDlg.FileName;
            }

            return FilePath;
        }

        /// <summary>
        /// The order matters: the header rows must be added first so they open the file. FilterTab
        /// must run before ParseTab so only selected tabs are parsed. Because FilterTab rebinds
        /// only this method's own parameter through ref, the dictionary owned by Export's caller is
        /// not modified.
        /// </summary>
        private bool ExportCsvFile(FST_Data edit, SortedDictionary<int, Tuple<int, int, string, List<int>>> tabInfos, string filepath)
        {
            List<List<string>> lst = new List<List<string>>();
            AddHeader(edit, lst);
            FilterTab(edit, ref tabInfos);
            ParseTab(edit, tabInfos, lst);
            ExportFile(lst, filepath);
            return true;
        }

        /// <summary>
        /// Adds a model row whose value joins the model year, machine name and unit name with "--".
        /// It then adds a data-name row and one empty row.
        /// </summary>
        private void AddHeader(FST_Data edit, List<List<string>> lst)
        {

            string modelName = edit.m_Info.m_Mac.m_dtModelYear.Year.ToString() + "--" + edit.m_Info.m_Mac.m_strMacName + "--" + edit.m_Info.m_Mac.m_strUnitName;
            AddModelName(modelName, lst);

            string dataName = edit.m_User.m_Com.DataName;
            AddDataName(dataName, lst);

            // An empty row becomes an empty line in the file, because joining zero cells yields an
            // empty string; the same trick separates every later section.
            lst.Add(new List<string>());
        }

        /// <summary>
        /// Builds a new dictionary with the same keys, keeping an entry only when the export flag
        /// array for its code range holds 1 at index Item2. The ranges are below 9, 9–58, 59–78,
        /// 79–88, 89–108, 109–128 and 129–148. Codes of 149 or more match no branch and are
        /// dropped. Negative codes fall into the first branch. Item2 must be a valid index into the
        /// chosen array; otherwise the exception reaches Export's catch.
        /// </summary>
        public static void FilterTab(FST_Data edit, ref SortedDictionary<int, Tuple<int, int, string, List<int>>> tabInfos)
        {
            SortedDictionary<int, Tuple<int, int, string, List<int>>> filterTabInfos = new SortedDictionary<int, Tuple<int, int, string, List<int>>>();

            //非選択TaB項目がある場合はCSV出力対象外とする。
            foreach (KeyValuePair<int, Tuple<int,int, string, List<int>>> temp in tabInfos)
            {
                int code = temp.Value.Item1;
                if (code < 9)
                {
                    if(edit.m_TabExport.m_arEXCType[temp.Value.Item2] == 1)
                    {
                        filterTabInfos[temp.Key] = temp.Value;
                    }
                }
                else if (code < 59)
                {
                    // Common maps need both the export flag set to 1 and their tabInsertInfo flag
                    // equal to 0. An entry with a non-zero insert flag is left out even when
                    // selected. The same double check applies to the two common-table ranges
                    // below.
                    if (edit.m_TabExport.m_arGENMAP[temp.Value.Item2] == 1 && edit.tabInsertInfo.istGENMAP[temp.Value.Item2] == 0)
                    {
                        filterTabInfos[temp.Key] = temp.Value;
                    }
                }
                else if (code < 79)
                {
                    if (edit.m_TabExport.m_arGENTable[temp.Value.Item2] == 1 && edit.tabInsertInfo.istGENTable[temp.Value.Item2] == 0)
                    {
                        filterTabInfos[temp.Key] = temp.Value;
                    }
                }
                else if (code < 89)
                {
                    if (edit.m_TabExport.m_arGENSing[temp.Value.Item2] == 1)
                    {
                        filterTabInfos[temp.Key] = temp.Value;
                    }
                }
                else if (code < 109)
                {
                    if (edit.m_TabExport.m_arGENRadio[temp.Value.Item2] == 1)
                    {
                        filterTabInfos[temp.Key] = temp.Value;
                    }
                }
                else if (code < 129)
                {
                    if (edit.m_TabExport.m_arGENTableEx[temp.Value.Item2] == 1 && edit.tabInsertInfo.istGENTableEx[temp.Value.Item2] == 0)
                    {
                        filterTabInfos[temp.Key] = temp.Value;
                    }
                }
                else if (code < 149)
                {
                    if (edit.m_TabExport.m_arGENSingEx[temp.Value.Item2] == 1)
                    {
                        filterTabInfos[temp.Key] = temp.Value;
                    }
                }
            }
            // Replaces the caller's variable with the filtered copy; the dictionary passed in is
            // left as it was.
            tabInfos = filterTabInfos;
        }

        /// <summary>
        /// SortedDictionary enumerates by ascending key, so CSV sections appear in key order, not
        /// in code order. The code ranges match those in FilterTab. Codes 0–8 each pick one fixed
        /// form by exact value, and a negative code hits the default case and writes nothing.
        /// tabInfos[temp.Key].Item3 is the same tab name as temp.Value.Item3.
        /// </summary>
        private void ParseTab(FST_Data edit, SortedDictionary<int, Tuple<int, int, string, List<int>>> tabInfos, List<List<string>> lst)
        {
            foreach (KeyValuePair<int, Tuple<int, int, string, List<int>>> temp in tabInfos)
            {
                int code = temp.Value.Item1;
                if (code < 9)   // 多段マップ
                {
                    switch(code)
                    {
                        // Codes 0 and 1 are grids with inner tabs; code 2 is a single grid; codes
                        // 3–8 each have a dedicated writer because their views expose different
                        // fields.
                        case 0: CaseMultiTabMap(new Form1_FiMap(), edit, tabInfos[temp.Key].Item3, lst); break;
                        case 1: CaseMultiTabMap(new Form2_IgMap(), edit, tabInfos[temp.Key].Item3, lst); break;
                        case 2: CaseSingleTabTable(new Form3_2InjRatio(), edit, tabInfos[temp.Key].Item3 ,lst); break;
                        case 3: CaseForm4(new Form4_SftInd(), edit, tabInfos[temp.Key].Item3, lst); break;
                        case 4: CaseForm5(new Form5_PitLmt(), edit, tabInfos[temp.Key].Item3, lst); break;
                        case 5: CaseForm6(new Form6_QsSel(), edit, tabInfos[temp.Key].Item3, lst); break;
                        case 6: CaseForm7(new Form7_IdleNe(), edit, tabInfos[temp.Key].Item3, lst); break;
                        case 7: CaseForm8(new Form8_EngBrakeFeel(), edit, tabInfos[temp.Key].Item3, lst); break;
                        case 8: CaseForm9(new Form9_StartMode(), edit, tabInfos[temp.Key].Item3, lst); break;
                        default: break;
                    }
                }
                else if (code < 59) // 共通マップ
                {
                    // Order_ID and InsertOrderID are assigned before CaseCommonMap calls Init on
                    // the form. The same assignment pattern is used for the common-table forms
                    // below.
                    Form10_CommonMap frm = new Form10_CommonMap();
                    frm.Order_ID = temp.Value.Item2;
                    frm.InsertOrderID = temp.Value.Item4;

                    CaseCommonMap(frm, edit, tabInfos[temp.Key].Item3, lst);
                }
                else if (code < 79) // 共通テーブル
                {
                    Form11_CommonTbl frm = new Form11_CommonTbl();
                    frm.Order_ID = temp.Value.Item2;
                    frm.InsertOrderID = temp.Value.Item4;

                    CaseMultiTabTable(frm, edit, tabInfos[temp.Key].Item3, lst);
                }
                else if (code < 89) // 共通ひとつで済むもの
                {
                    // Form12 here and Form15 below both go through CaseCommonItem, which casts
                    // DataView to GenSingInputData, so both forms must expose that view type.
                    Form12_CommonItem frm = new Form12_CommonItem();
                    frm.Order_ID = temp.Value.Item2;

                    CaseCommonItem(frm, edit, tabInfos[temp.Key].Item3, lst);
                }
                else if (code < 109) // 共通２択
                {
                    Form13_CommonSel frm = new Form13_CommonSel();
                    frm.Order_ID = temp.Value.Item2;

                    CaseCommonSel(frm, edit, tabInfos[temp.Key].Item3, lst);
                }
                else if (code < 129) // 共通テーブル拡張
                {
                    Form14_CommonTbl frm = new Form14_CommonTbl();
                    frm.Order_ID = temp.Value.Item2;
                    frm.InsertOrderID = temp.Value.Item4;

                    CaseMultiTabTable2(frm, edit, tabInfos[temp.Key].Item3, lst);
                }
                else if (code < 149) // 共通ひとつ＋選択式
                {
                    Form15_CommonItem frm = new Form15_CommonItem();
                    frm.Order_ID = temp.Value.Item2;

                    CaseCommonItem(frm, edit, tabInfos[temp.Key].Item3, lst);
                }
            }
        }

        /// <summary>
        /// Writes one row per item as blank, label, value, unit. The loop stops at the shortest of
        /// the three arrays: with 3 labels, 3 values and 2 units only 2 rows are written. A blank
        /// row closes the section.
        /// </summary>
        private bool CaseCommonItem(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            GenSingInputData dv = (GenSingInputData)frm.DataView;

            AddTabName(tabName, lst);
            for (int i = 0; i < dv.itemLabel.Length && i < dv.itemUnit.Length && i < dv.txtItems.Length; i++)
            {
                lst.Add(new List<string>() { "", dv.itemLabel[i], dv.txtItems[i], dv.itemUnit[i] });
            }
            lst.Add(new List<string>());

            return true;
        }
        /// <summary>
        /// Writes one row per option: ◎ when its flag is set and 〇 otherwise, followed by the
        /// label. Only as many options as the shorter of flgs and labels are written.
        /// </summary>
        private bool CaseCommonSel(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form13_CommonSel.InputData dv = (Form13_CommonSel.InputData)frm.DataView;

            AddTabName(tabName, lst);
            for (int i = 0; i < dv.flgs.Length && i < dv.labels.Length; i++)
            {
                List<string> item = new List<string>();
                item.Add("");
                if (dv.flgs[i])
                {
                    item.Add("◎");
                }
                else 
                { 
                    item.Add("〇"); 
                }
                item.Add(dv.labels[i]);
                lst.Add(item);
            }
            lst.Add(new List<string>());

            return true;
        }

        /// <summary>
        /// Writes the tab-name row, the grid with its column-header row, and a blank separator row.
        /// </summary>
        private bool CaseSingleTabTable(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            CustomControl.DataGridTblCustom dv = (CustomControl.DataGridTblCustom)frm.DataView;

            AddTabName(tabName, lst);
            AddDgvInnerData(dv, ref lst);
            lst.Add(new List<string>());

            return true;
        }
        /// <summary>
        /// The grid and the unit label are read from the view once after Init. Each inner tab then
        /// reloads that same grid through CaseTableInnerTab. Tabs are written in order 1 to 6 and
        /// the method stops at the first null tab text, so a later non-null tab is never exported.
        /// Passing false as Item4 makes the grid rows be written without a column-header row.
        /// </summary>
        private bool CaseMultiTabTable(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form11_CommonTbl.InputData dv = (Form11_CommonTbl.InputData)frm.DataView;
            CustomControl.DataGridTblCustom dgv = (CustomControl.DataGridTblCustom)dv.dv;
            string unitLabel = ((Label)dv.LabelX).Text;
            Tuple<int, string, string, bool> info = null;

            AddTabName(tabName, lst);
            // If Tab1Text is null only the tab-name row is written, with no blank separator after
            // it.
            if (frm.Tab1Text == null) { return true; }
            info = Tuple.Create(1, frm.Tab1Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab2Text == null) { return true; }
            info = Tuple.Create(2, frm.Tab2Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab3Text == null) { return true; }
            info = Tuple.Create(3, frm.Tab3Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab4Text == null) { return true; }
            info = Tuple.Create(4, frm.Tab4Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab5Text == null) { return true; }
            info = Tuple.Create(5, frm.Tab5Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab6Text == null) { return true; }
            info = Tuple.Create(6, frm.Tab6Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            return true;
        }
        /// <summary>
        /// Same flow as CaseMultiTabTable, but for the view type exposed by Form14_CommonTbl.
        /// </summary>
        private bool CaseMultiTabTable2(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form14_CommonTbl.InputData dv = (Form14_CommonTbl.InputData)frm.DataView;
            CustomControl.DataGridTblCustom dgv = (CustomControl.DataGridTblCustom)dv.dv;
            string unitLabel = ((Label)dv.LabelX).Text;
            Tuple<int, string, string, bool> info = null;

            AddTabName(tabName, lst);
            if (frm.Tab1Text == null) { return true; }
            info = Tuple.Create(1, frm.Tab1Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab2Text == null) { return true; }
            info = Tuple.Create(2, frm.Tab2Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab3Text == null) { return true; }
            info = Tuple.Create(3, frm.Tab3Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab4Text == null) { return true; }
            info = Tuple.Create(4, frm.Tab4Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab5Text == null) { return true; }
            info = Tuple.Create(5, frm.Tab5Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            if (frm.Tab6Text == null) { return true; }
            info = Tuple.Create(6, frm.Tab6Text, unitLabel, false);
            CaseTableInnerTab(frm, dgv, info, lst);

            return true;
        }
        /// <summary>
        /// SetTbData must run before the grid is read, since all inner tabs share one grid and only
        /// the last loaded tab's values are present. An empty inner tab name skips its name row,
        /// but the unit-label row is always written. Item4 decides whether the column-header row is
        /// included.
        /// </summary>
        private void CaseTableInnerTab(Form_Interface frm, CustomControl.DataGridTblCustom dgv, Tuple<int, string, string, bool> info, List<List<string>> lst)
        {
            int tab = info.Item1;
            string innerTabName = info.Item2;
            string lyName = info.Item3;
            bool hasYHeader = info.Item4;

            frm.SetTbData(tab);
            if (innerTabName.Length > 0)
            {
                List<string> innertabName = new List<string>(); 
                innertabName.Add("");
                innertabName.Add(innerTabName);
                lst.Add(innertabName);
            }


            lst.Add(new List<string>() { "", lyName }) ;
            AddDgvInnerData(dgv, ref lst, hasYHeader);

            lst.Add(new List<string>());
        }

        private bool CaseSingleTabMap(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            CustomControl.DataGridMapCustom dv = (CustomControl.DataGridMapCustom)frm.DataView;

            AddTabName(tabName, lst);
            AddDgvInnerData(dv, ref lst);
            lst.Add(new List<string>());

            return true;
        }

        /// <summary>
        /// Like the table variant but with no unit-label row, and each inner tab's grid is written
        /// with its column-header row. Export stops at the first null tab text among tabs 1 to 6.
        /// </summary>
        private bool CaseMultiTabMap(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            CustomControl.DataGridMapCustom dv = (CustomControl.DataGridMapCustom)frm.DataView;

            AddTabName(tabName, lst);
            if (frm.Tab1Text == null) { return true; }
            CaseMapInnerTab(frm, dv, 1, frm.Tab1Text, lst);

            if (frm.Tab2Text == null) { return true; }
            CaseMapInnerTab(frm, dv, 2, frm.Tab2Text, lst);

            if (frm.Tab3Text == null) { return true; }
            CaseMapInnerTab(frm, dv, 3, frm.Tab3Text, lst);

            if (frm.Tab4Text == null) { return true; }
            CaseMapInnerTab(frm, dv, 4, frm.Tab4Text, lst);

            if (frm.Tab5Text == null) { return true; }
            CaseMapInnerTab(frm, dv, 5, frm.Tab5Text, lst);

            if (frm.Tab6Text == null) { return true; }
            CaseMapInnerTab(frm, dv, 6, frm.Tab6Text, lst);

            return true;
        }
        /// <summary>
        /// Loads the given inner tab into the shared grid before copying its rows, then ends the
        /// block with a blank row.
        /// </summary>
        private void CaseMapInnerTab(Form_Interface frm, CustomControl.DataGridMapCustom dgv, int tab, string innerTabName, List<List<string>> lst)
        {
            frm.SetTbData(tab);
            if (innerTabName.Length > 0)
            {
                List<string> innertabName = new List<string>();
                innertabName.Add("");
                innertabName.Add(innerTabName);
                lst.Add(innertabName);
            }
            AddDgvInnerData(dgv, ref lst);
            lst.Add(new List<string>());
        }

        /// <summary>
        /// Every output row starts with an empty cell, so grid data begins in the second CSV
        /// column, under the tab-name value. Each column's header cell must have a non-null Value
        /// when hasHeader is true. All columns are copied, hidden ones included, and a null cell
        /// value becomes an empty string.
        /// </summary>
        private void AddDgvInnerData(DataGridView dgv, ref List<List<string>> lst, bool hasHeader = true)
        {
            if (hasHeader)  // ヘッダあり
            {
                List<string> header = new List<string>();
                header.Add("");
                foreach (DataGridViewColumn dgvc in dgv.Columns)
                {
                    header.Add(dgvc.HeaderCell.Value.ToString());
                }
                lst.Add(header);
            }

            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                List<string> row = new List<string>();
                //行ヘッダまたはy軸
                row.Add("");
                foreach (DataGridViewCell dgvc in dgvr.Cells)
                {
                    if (dgvc.Value == null)
                    {
                        row.Add("");
                    }
                    else
                    {
                        row.Add(dgvc.Value.ToString());
                    }
                }
                lst.Add(row);
            }
        }

        /// <summary>
        /// Same early-stop pattern over tabs 1 to 6 as the other multi-tab writers. Each tab's rows
        /// come from AddCommonMapDgvInnerData, which lays out axis labels and units around the
        /// grid.
        /// </summary>
        private bool CaseCommonMap(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form10_CommonMap.InputData dv = (Form10_CommonMap.InputData)frm.DataView;

            AddTabName(tabName, lst);
            if (frm.Tab1Text == null) { return true; }
            CaseCommonMapInnerTab(frm, dv, 1, frm.Tab1Text, lst);

            if (frm.Tab2Text == null) { return true; }
            CaseCommonMapInnerTab(frm, dv, 2, frm.Tab2Text, lst);

            if (frm.Tab3Text == null) { return true; }
            CaseCommonMapInnerTab(frm, dv, 3, frm.Tab3Text, lst);

            if (frm.Tab4Text == null) { return true; }
            CaseCommonMapInnerTab(frm, dv, 4, frm.Tab4Text, lst);

            if (frm.Tab5Text == null) { return true; }
            CaseCommonMapInnerTab(frm, dv, 5, frm.Tab5Text, lst);

            if (frm.Tab6Text == null) { return true; }
            CaseCommonMapInnerTab(frm, dv, 6, frm.Tab6Text, lst);

            return true;
        }
        /// <summary>
        /// SetTbData reloads the view's grid for this tab before its axis labels and cells are
        /// copied.
        /// </summary>
        private void CaseCommonMapInnerTab(Form_Interface frm, Form10_CommonMap.InputData dv, int tab, string innerTabName, List<List<string>> lst)
        {
            frm.SetTbData(tab);
            if (innerTabName.Length > 0)
            {
                List<string> innertabName = new List<string>();
                innertabName.Add("");
                innertabName.Add(innerTabName);
                lst.Add(innertabName);
            }
            AddCommonMapDgvInnerData(dv, ref lst);
            lst.Add(new List<string>());
        }
        /// <summary>
        /// Lays out a map with axis labels. The first row holds the x label in the fifth column.
        /// The second holds the map unit, the x unit and the visible column headers from column 2
        /// on. Grid row 0 follows, then the remaining rows, with the y label on the first of them.
        /// Line breaks inside labels become spaces so each row stays on one CSV line. Note lblY is
        /// read as a string, while the other labels are Label controls.
        /// </summary>
        private void AddCommonMapDgvInnerData(Form10_CommonMap.InputData dv, ref List<List<string>> lst)
        {
            DataGridView dgv = (DataGridView)dv.dv;
            string xLabel = ((Label)dv.lblX).Text.Replace(Environment.NewLine, " ");
            string yLabel = ((string)dv.lblY).Replace(Environment.NewLine, " ");
            string xLabelUnit = ((Label)dv.lblXunit).Text.Replace(Environment.NewLine, " ");
            string yLabelUnit = ((Label)dv.lblYunit).Text.Replace(Environment.NewLine, " ");
            string mapUnit = ((Label)dv.lblMapunit).Text.Replace(Environment.NewLine, " ");

            lst.Add(new List<string>() { "", "", "", "", xLabel });
            List<string> headerRow = new List<string>();
            headerRow.AddRange(new List<string>() { "", "", mapUnit, xLabelUnit });
            // Columns 0 and 1 are never in the header, visible or not. With both visible, a data
            // row starts "", "", col0, col1, col2. The header starts "", "", mapUnit, xLabelUnit,
            // col2 header, so column 2's header sits directly above column 2's cells.
            for (int i = 2; i < dgv.ColumnCount; i++)
            {
                if (dgv.Columns[i].Visible)
                {
                    headerRow.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                }
            }
            lst.Add(headerRow);

            if (dgv.Rows.Count > 0)
            {
                List<string> xUnitRow = new List<string>();
                xUnitRow.AddRange(new List<string>() { "", "" });
                foreach (DataGridViewCell dgvc in dgv.Rows[0].Cells)
                {
                    // Only cells of visible columns are copied. The first test keeps a cell whose
                    // index lies outside Columns instead of indexing past its end.
                    if (dgvc.ColumnIndex >= dgv.Columns.Count || dgv.Columns[dgvc.ColumnIndex].Visible)
                    {
                        if (dgvc.Value == null)
                        {
                            xUnitRow.Add("");
                        }
                        else
                        {
                            xUnitRow.Add(dgvc.Value.ToString());
                        }
                    }
                }
                // A count of at least 3 means one cell was added after the two leading blanks.
                // That first copied cell of row 0 is replaced by the y-axis unit label.
                if (xUnitRow.Count >= 3)
                {
                    xUnitRow[2] = yLabelUnit;
                }
                lst.Add(xUnitRow);
            }
            // Starts at 1 because row 0 was written above. The y label goes only into the second
            // CSV column of the first of these rows.
            for (int i = 1; i < dgv.RowCount; i++)
            {
                List<string> row = new List<string>();
                if (i == 1)
                {
                    row.AddRange(new List<string>() { "", yLabel });
                }
                else
                {
                    row.AddRange(new List<string>() { "", "" });
                }
                foreach (DataGridViewCell dgvc in dgv.Rows[i].Cells)
                {
                    if (dgvc.ColumnIndex >= dgv.Columns.Count || dgv.Columns[dgvc.ColumnIndex].Visible)
                    {
                        if (dgvc.Value == null)
                        {
                            row.Add("");
                        }
                        else
                        {
                            row.Add(dgvc.Value.ToString());
                        }
                    }
                }
                lst.Add(row);
            }
        }

        /// <summary>
        /// Each of these three helpers adds a two-cell row: a localized caption, then the given
        /// value.
        /// </summary>
        private void AddModelName(string modelName, List<List<string>> lst)
        {
            List<string> lstModel = new List<string>();
            lstModel.Add(Language.GetString(StringID.STR_CSV_EXPORT_MODEL_NAME));
            lstModel.Add(modelName);
            lst.Add(lstModel);
        }

        private void AddDataName(string dataName, List<List<string>> lst)
        {
            List<string> lstData = new List<string>();
            lstData.Add(Language.GetString(StringID.STR_CSV_EXPORT_DATA_NAME));
            lstData.Add(dataName);
            lst.Add(lstData);
        }

        private void AddTabName(string tabName, List<List<string>> lst)
        {
            List<string> lstData = new List<string>();
            lstData.Add(Language.GetString(StringID.STR_CSV_EXPORT_TAB_NAME));
            lstData.Add(tabName);
            lst.Add(lstData);
        }

        /// <summary>
        /// Writes a title row and one row holding the value and its label text. CaseForm5 and
        /// CaseForm7 produce the same three-row shape from their own view types.
        /// </summary>
        private bool CaseForm4(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form4_SftInd.InputData dv = (Form4_SftInd.InputData)frm.DataView;
            string data = dv.TextData;
            string title = dv.GrpTitle;
            string text = dv.TextLabel;

            AddTabName(tabName, lst);
            lst.Add(new List<string>() { "", title });
            lst.Add(new List<string>() { "", data, text });
            lst.Add(new List<string>());

            return true;
        }
        
        private bool CaseForm5(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form5_PitLmt.InputData dv = (Form5_PitLmt.InputData)frm.DataView;
            string data = dv.TextData;
            string title = dv.GrpTitle;
            string text = dv.TextLabel;

            AddTabName(tabName, lst);
            lst.Add(new List<string>() { "", title });
            lst.Add(new List<string>() { "", data, text });
            lst.Add(new List<string>());

            return true;
        }
        /// <summary>
        /// Writes the group title, then one row per option: ◎ for a set flag, 〇 otherwise, followed
        /// by the option label. Exactly two options are written.
        /// </summary>
        private bool CaseForm6(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form6_QsSel.InputData dv = (Form6_QsSel.InputData)frm.DataView;
            AddTabName(tabName, lst);
            lst.Add(new List<string>() { "", dv.GrpTitle });
            bool[] flags = new bool[] { dv.Option1Flg, dv.Option2Flg };
            string[] texts = new string[] { dv.Option1Label, dv.Option2Label };
            for (int i = 0; i < flags.Length && i < texts.Length;i++)
            {
                List<string> item = new List<string>();
                item.Add("");
                if (flags[i])
                {
                    item.Add("◎");
                }
                else
                {
                    item.Add("〇");
                }
                item.Add(texts[i]);
                lst.Add(item);
            }
            lst.Add(new List<string>());

            return true;
        }
        private bool CaseForm7(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form7_IdleNe.InputData dv = (Form7_IdleNe.InputData)frm.DataView;
            AddTabName(tabName, lst);
            lst.Add(new List<string>() { "", dv.GrpTitle });
            lst.Add(new List<string>() { "", dv.TextData, dv.TextLabel });
            lst.Add(new List<string>());

            return true;
        }
        /// <summary>
        /// Writes the group title, then an upper row and a lower row. Each starts with its label
        /// and continues with every entry of its number array, so the two rows can differ in
        /// length.
        /// </summary>
        private bool CaseForm8(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form8_EngBrakeFeel.InputData dv = (Form8_EngBrakeFeel.InputData)frm.DataView;
            AddTabName(tabName, lst);
            lst.Add(new List<string>() { "", dv.GrpTitle });

            List<string> upper = new List<string>();
            upper.Add("");
            upper.Add(dv.UpperLabel);
            foreach (string num in dv.UpperNumber)
            {
                upper.Add(num.ToString());
            }
            lst.Add(upper);

            {
                List<string> lower = new List<string>();
                lower.Add("");
                lower.Add(dv.LowerLabel);
                foreach (string num in dv.LowerNumber)
                {
                    lower.Add(num.ToString());
                }
                lst.Add(lower);
                lst.Add(new List<string>());
                return true;
            }
        }
        /// <summary>
        /// Writes three groups in fixed order: a title row for each, then two lines for groups 1
        /// and 3 and one line for group 2. Each line is the prefix text, the value, then the suffix
        /// text.
        /// </summary>
        private bool CaseForm9(Form_Interface frm, FST_Data edit, string tabName, List<List<string>> lst)
        {
            frm.Edit_Data = edit;
            frm.Init();
            Form9_StartMode.InputData dv = (Form9_StartMode.InputData)frm.DataView;
            AddTabName(tabName, lst);
            lst.Add(new List<string>() { "", dv.Grp1Title });
            lst.Add(new List<string>() { "", dv.PreGrp1Text1, dv.Grp1Text1, dv.PostGrp1Text1 });
            lst.Add(new List<string>() { "", dv.PreGrp1Text2, dv.Grp1Text2, dv.PostGrp1Text2 });
            lst.Add(new List<string>() { "", dv.Grp2Title });
            lst.Add(new List<string>() { "", dv.PreGrp2Text, dv.Grp2Text, dv.PostGrp2Text });
            lst.Add(new List<string>() { "", dv.Grp3Title });
            lst.Add(new List<string>() { "", dv.PreGrp3Text1, dv.Grp3Text1, dv.PostGrp3Text1 });
            lst.Add(new List<string>() { "", dv.PreGrp3Text2, dv.Grp3Text2, dv.PostGrp3Text2 });
            lst.Add(new List<string>());
            return true;
        }

        /// <summary>
        /// FileMode.Create replaces any existing file at the path. Encoding.UTF8 makes StreamWriter
        /// emit a byte-order mark first, matching the UTF-8 CSV filter. Rows are written as they
        /// are, so lines can have different cell counts. Each row becomes one comma-joined line.
        /// </summary>
        private bool ExportFile(List<List<string>> lst, string filepath)
        {
            // Fileオブジェクトを作成する
            using (FileStream fs = new FileStream(filepath, FileMode.Create))
            // StreamWriterオブジェクトを作成する
            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                foreach (List<string> item in lst)
                {
                    List<string> lstEx = new List<string>();
                    foreach (string str in item)
                    {
                        lstEx.Add(ParseStr(str));
                    }
                    sw.WriteLine(string.Join(",", lstEx));
                }
            }

            return true;
        }

        /// <summary>
        /// Null becomes an empty cell. Embedded quotes are always doubled, but the value is wrapped
        /// in quotes only when it contains a comma. For example, 5,0 is written as "5,0", and x"y
        /// is written as x""y with no enclosing quotes.
        /// </summary>
        private string ParseStr(string str)
        {
            if (str == null)
            {
                return "";
            }
            string rep = str.Replace("\"", "\"\"");
            if (rep.IndexOf(',') >= 0)
            {
                return String.Format("\"{0}\"", rep);
            }
            return rep;
        }
    }
}
