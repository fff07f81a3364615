/*
 * Edits each tab's display, location and CSV-export settings held in Edit_Data. On load,
 * GetAllTabInfo gathers the listed tabs from the setting arrays into m_TabInfoDic, and the grid
 * shows one row per entry with its key kept in the row's Tag. SaveTempTabInfo copies the
 * checkboxes back into the dictionary and renumbers display orders. It runs before the tab order
 * dialog, which is handed this same dictionary, and before OK. OK writes every entry back into the
 * arrays by key range and saves them through DbControl; read-only view mode disables OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class Form_EditOptions : Form
    {
        /// <summary>
        /// Column indexes in dgvTab, which must match the designer's column order: name, display,
        /// location, export. COL_TAB_ORDER is the display checkbox column.
        /// </summary>
        private const int COL_TAB_NAME = 0;
        private const int COL_TAB_ORDER = 1;
        private const int COL_TAB_LOCATION = 2;
        private const int COL_TAB_EXPORT = 3;
        /// <summary>
        /// Equals 59. On save, keys from EXC_TP9 + 1 up to this bound map to GENMAP, and the later
        /// sections are bounded from it. A newly displayed tab also gets this value plus its row
        /// index as a provisional order, so it sorts after tabs already numbered below it.
        /// </summary>
        private const byte TAB_MAX_COUNT = 9 + 50;
        /// <summary>
        /// Must be set before the form loads, because GetAllTabInfo reads it; btnOk_Click writes
        /// into its tab arrays.
        /// </summary>
        public FST_Data Edit_Data { get; set; }
        /// <summary>
        /// Keyed by tab key in ascending order, which is also the grid row order. Each value holds
        /// the tab name, the order byte (0 means hidden), the location byte (1 means the box is
        /// unchecked) and the export byte (0 means no CSV).
        /// </summary>
        private SortedDictionary<int, Tuple<string, byte, byte, byte>> m_TabInfoDic = new SortedDictionary<int, Tuple<string, byte, byte, byte>>();
        public Form_EditOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the grid from the dictionary, one row per entry, deriving each checkbox from its
        /// stored byte.
        /// </summary>
        private void EditOptions_Load(object sender, EventArgs e)
        {
            Init_Control_String();

            GetAllTabInfo();

            // The row count equals the entry count, and TryGetValue on the dictionary's own keys
            // succeeds, so the loop fills each row exactly once.
            this.dgvTab.RowCount = this.m_TabInfoDic.Count;

            SortedDictionary<int, Tuple<string, byte, byte, byte>>.KeyCollection iDic = this.m_TabInfoDic.Keys;
            int iRow = 0;
            bool bChecked = false;
            foreach (int iKey in iDic)
            {
                Tuple<string, byte, byte, byte> tRow = null;
                if (this.m_TabInfoDic.TryGetValue(iKey, out tRow))
                {
                    // The key is kept in Tag so SaveTempTabInfo can find this row's dictionary
                    // entry; it is read back with an int cast.
                    this.dgvTab.Rows[iRow].Tag = iKey;

                    this.dgvTab[(int)COL_TAB_NAME, iRow].Value = tRow.Item1;

                    // Any nonzero order shows as displayed; for example, order 3 is checked and 0
                    // is unchecked.
                    if (tRow.Item2 == 0)
                    {
                        bChecked = false;
                    }
                    else
                    {
                        bChecked = true;
                    }
                    this.dgvTab[(int)COL_TAB_ORDER, iRow].Value = bChecked;

                    // The location box is inverted against its byte: 1 shows unchecked, and any
                    // other value such as 2 shows checked. This matches the 1 and 2 written by
                    // SaveTempTabInfo.
                    if (tRow.Item3 == 1)
                    {
                        bChecked = false;
                    }
                    else
                    {
                        bChecked = true;
                    }
                    this.dgvTab[(int)COL_TAB_LOCATION, iRow].Value = bChecked;
                    // Export is checked for any nonzero byte.
                    if (tRow.Item4 == 0)
                    {
                        bChecked = false;
                    }
                    else
                    {
                        bChecked = true;
                    }
                    this.dgvTab[(int)COL_TAB_EXPORT, iRow].Value = bChecked;

                    iRow++;
                }
            }

            // In view mode the grid stays editable but OK is disabled, so nothing reaches the
            // database; the order dialog can still be opened.
            if (CommonFunc.GetViewMode() == true)
            {
                btnOk.Enabled = false;
            }

        }

        /// <summary>
        /// Replaces the designer's fixed texts with localized captions and sets the title.
        /// </summary>
        private void Init_Control_String()
        {
            if (CommonFunc.GetViewMode() == true)
            {
                // View mode adds the read-only marker and the view number between the product name
                // and the version text.
                this.Text = Application.ProductName + Language.GetString(StringID.STR_FORM_READ_ONLY_MODE) + "---" + CommonFunc.GetViewNum().ToString() + CommonFunc.GetVerInfo();
            }
            else
            {
                this.Text = Application.ProductName + CommonFunc.GetVerInfo();
            }

            this.grpTabSet.Text = Language.GetString(StringID.STR_EDIT_OPTION_SET_TAB);
            this.dgvTab.Columns[COL_TAB_NAME].HeaderText = Language.GetString(StringID.STR_EDIT_OPTION_TAB_NAME);
            this.dgvTab.Columns[COL_TAB_ORDER].HeaderText = Language.GetString(StringID.STR_EDIT_OPTION_TAB_DISPLAY);
            this.dgvTab.Columns[COL_TAB_LOCATION].HeaderText = Language.GetString(StringID.STR_EDIT_OPTION_TAB_LOCATION);
            this.dgvTab.Columns[COL_TAB_EXPORT].HeaderText = Language.GetString(StringID.STR_EDIT_OPTION_TAB_EXPORT);

            this.grpTabOrder.Text = Language.GetString(StringID.STR_EDIT_OPTION_TAB_ORDER);
            this.btnTabOrder.Text = Language.GetString(StringID.STR_EDIT_OPTION_SET_TAB_ORDER);

            this.btnOk.Text = Language.GetString(StringID.STR_EDIT_OPTION_OK);
            this.btnCancel.Text = Language.GetString(StringID.STR_EDIT_OPTION_CANCEL);
        }

        /// <summary>
        /// Fills m_TabInfoDic from the three TabInitInfo objects, whose arrays share one layout:
        /// index ii in each describes the same tab. Each section gets its own key range, so
        /// btnOk_Click can map the keys back.
        /// </summary>
        private void GetAllTabInfo()
        {
            TabInitInfo tabInitOrder = this.Edit_Data.m_TabOrder;
            TabInitInfo tabInitLocation = this.Edit_Data.m_TabLocation;
            TabInitInfo tabInitExport = this.Edit_Data.m_TabExport;
            // A zero entry here leaves the matching EXC type out of the list even when it has an
            // order value.
            byte[] arSetting = this.Edit_Data.m_Info.m_Mac.m_arSettingType;
           
            Information Info = this.Edit_Data.m_Info;
            TabInsertInfo tabInsertInfo = this.Edit_Data.tabInsertInfo;

            string szTabName = "";
            int iKey = 0;

            // These keys equal the array index, so they occupy the lowest range.
            for (int ii = 0; ii < tabInitOrder.m_arEXCType.Length; ii++)
            {
                // 0xFF in the order array marks a slot that gets no row.
                if ((tabInitOrder.m_arEXCType[ii] != 0xFF)
                    && (arSetting[ii] != 0)
                    )
                {
                    // For an index that matches no case, szTabName keeps its value from the
                    // previous pass.
                    switch (ii)
                    {
                        case (int)EXCType.EXC_TP1:
                            szTabName = Language.JudgeStr(Info.m_Tp1.m_strTabName_J, Info.m_Tp1.m_strTabName_E, StringID.STR_FORM_1_TP_TITLE);
                            break;
                        case (int)EXCType.EXC_TP2:
                            szTabName = Language.JudgeStr(Info.m_Tp2.m_strTabName_J, Info.m_Tp2.m_strTabName_E, StringID.STR_FORM_2_TP_TITLE);
                            break;
                        case (int)EXCType.EXC_TP3:
                            szTabName = Language.JudgeStr(Info.m_Tp3.m_strTabName_J, Info.m_Tp3.m_strTabName_E, StringID.STR_FORM_3_TP_TITLE);
                            break;
                        case (int)EXCType.EXC_TP4:
                            szTabName = Language.JudgeStr(Info.m_Tp4.m_strTabName_J, Info.m_Tp4.m_strTabName_E, StringID.STR_FORM_4_TP_TITLE);
                            break;
                        case (int)EXCType.EXC_TP5:
                            szTabName = Language.JudgeStr(Info.m_Tp5.m_strTabName_J, Info.m_Tp5.m_strTabName_E, StringID.STR_FORM_5_TP_TITLE);
                            break;
                        case (int)EXCType.EXC_TP6:
                            szTabName = Language.JudgeStr(Info.m_Tp6.m_strTabName_J, Info.m_Tp6.m_strTabName_E, StringID.STR_FORM_6_TP_TITLE);
                            break;
                        case (int)EXCType.EXC_TP7:
                            szTabName = Language.JudgeStr(Info.m_Tp7.m_strTabName_J, Info.m_Tp7.m_strTabName_E, StringID.STR_FORM_7_TP_TITLE);
                            break;
                        case (int)EXCType.EXC_TP8:
                            szTabName = Language.JudgeStr(Info.m_Tp8.m_strTabName_J, Info.m_Tp8.m_strTabName_E, StringID.STR_FORM_8_TP_TITLE);
                            break;
                        case (int)EXCType.EXC_TP9:
                            szTabName = Language.JudgeStr(Info.m_Tp9.m_strTabName_J, Info.m_Tp9.m_strTabName_E, StringID.STR_FORM_9_TP_TITLE);
                            break;
                    }
                
                    // Add throws if the key is already present; the keys here are distinct because
                    // each index is visited once.
                    Tuple<string, byte, byte, byte> tRow = new Tuple<string, byte, byte, byte>(szTabName, tabInitOrder.m_arEXCType[ii], tabInitLocation.m_arEXCType[ii], tabInitExport.m_arEXCType[ii]);
                    this.m_TabInfoDic.Add(ii, tRow);
                }
            }

            // The loop stops at whichever is smaller, the array length or the count in
            // m_arExtraSetting[0]. The later sections use entries 1 to 5 in the same way.
            for (int ii = 0; (ii < tabInitOrder.m_arGENMAP.Length) && (ii < Info.m_Mac.m_arExtraSetting[0]); ii++)
            {
                if (tabInitOrder.m_arGENMAP[ii] != 0xFF)
                {
                    // A nonzero insert entry means this slot gets no row. Instead, its order byte
                    // is overwritten with the order of the 1-based slot it points at; for example,
                    // 3 copies from index 2. This writes into the array that Edit_Data holds.
                    if (tabInsertInfo.istGENMAP[ii] != 0)
                    {
                        tabInitOrder.m_arGENMAP[ii] = tabInitOrder.m_arGENMAP[tabInsertInfo.istGENMAP[ii] - 1];
                    }
                    else
                    {
                        // GENMAP keys start right after the EXC keys, as EXC_TP9 + 1 + ii, with 50
                        // slots before the GENTable range.
                        iKey = ii + (int)EXCType.EXC_TP9 + 1;
                        szTabName = Language.JudgeStr(Info.m_ComTp1[ii].m_strTabName_J, Info.m_ComTp1[ii].m_strTabName_E, "----");
                        Tuple<string, byte, byte, byte> tRow = new Tuple<string, byte, byte, byte>(szTabName,
                                                                                                    tabInitOrder.m_arGENMAP[ii],
                                                                                                    tabInitLocation.m_arGENMAP[ii],
                                                                                                    tabInitExport.m_arGENMAP[ii]);
                        this.m_TabInfoDic.Add(iKey, tRow);
                    }
                }
            }

            for (int ii = 0; (ii < tabInitOrder.m_arGENTable.Length) && (ii < Info.m_Mac.m_arExtraSetting[1]); ii++)
            {
                if (tabInitOrder.m_arGENTable[ii] != 0xFF)
                {
                    if (tabInsertInfo.istGENTable[ii] != 0)
                    {
                        tabInitOrder.m_arGENTable[ii] = tabInitOrder.m_arGENTable[tabInsertInfo.istGENTable[ii] - 1];
                    }
                    else
                    {
                        // GENTable keys start 50 above the GENMAP base; for example, ii = 4 gives
                        // EXC_TP9 + 1 + 54.
                        iKey = ii + (int)EXCType.EXC_TP9 + 1 + 50;
                        szTabName = Language.JudgeStr(Info.m_ComTp2[ii].m_strTabName_J, Info.m_ComTp2[ii].m_strTabName_E, "----");
                        Tuple<string, byte, byte, byte> tRow = new Tuple<string, byte, byte, byte>(szTabName,
                                                                                                    tabInitOrder.m_arGENTable[ii],
                                                                                                    tabInitLocation.m_arGENTable[ii],
                                                                                                    tabInitExport.m_arGENTable[ii]);
                        this.m_TabInfoDic.Add(iKey, tRow);
                    }
                }
            }

            // GENSing and GENRadio have no insert check, so every counted slot not marked 0xFF
            // gets a row.
            for (int ii = 0; (ii < tabInitOrder.m_arGENSing.Length) && (ii < Info.m_Mac.m_arExtraSetting[2]); ii++)
            {
                if (tabInitOrder.m_arGENSing[ii] != 0xFF)
                {
                    // GENSing keys start 20 above the GENTable base.
                    iKey = ii + (int)EXCType.EXC_TP9 + 1 + 50 + 20;
                    szTabName = Language.JudgeStr(Info.m_ComTp3[ii].m_strTabName_J, Info.m_ComTp3[ii].m_strTabName_E, "----");
                    Tuple<string, byte, byte, byte> tRow = new Tuple<string, byte, byte, byte>(szTabName,
                                                                                                tabInitOrder.m_arGENSing[ii],
                                                                                                tabInitLocation.m_arGENSing[ii],
                                                                                                tabInitExport.m_arGENSing[ii]);
                    this.m_TabInfoDic.Add(iKey, tRow);
                }
            }

            for (int ii = 0; (ii < tabInitOrder.m_arGENRadio.Length) && (ii < Info.m_Mac.m_arExtraSetting[3]); ii++)
            {
                if (tabInitOrder.m_arGENRadio[ii] != 0xFF)
                {
                    // GENRadio keys start 10 above the GENSing base.
                    iKey = ii + (int)EXCType.EXC_TP9 + 1 + 50 + 20 + 10;
                    szTabName = Language.JudgeStr(Info.m_ComTp4[ii].m_strTabName_J, Info.m_ComTp4[ii].m_strTabName_E, "----");
                    Tuple<string, byte, byte, byte> tRow = new Tuple<string, byte, byte, byte>(szTabName,
                                                                                                tabInitOrder.m_arGENRadio[ii],
                                                                                                tabInitLocation.m_arGENRadio[ii],
                                                                                                tabInitExport.m_arGENRadio[ii]);
                    this.m_TabInfoDic.Add(iKey, tRow);
                }
            }

            for (int ii = 0; (ii < tabInitOrder.m_arGENTableEx.Length) && (ii < Info.m_Mac.m_arExtraSetting[4]); ii++)
            {
                if (tabInitOrder.m_arGENTableEx[ii] != 0xFF)
                {
                    if (tabInsertInfo.istGENTableEx[ii] != 0)
                    {
                        tabInitOrder.m_arGENTableEx[ii] = tabInitOrder.m_arGENTableEx[tabInsertInfo.istGENTableEx[ii] - 1];
                    }
                    else
                    {
                        // GENTableEx keys start 20 above the GENRadio base; its insert handling
                        // matches GENMAP and GENTable.
                        iKey = ii + (int)EXCType.EXC_TP9 + 1 + 50 + 20 + 10 + 20;
                        szTabName = Language.JudgeStr(Info.m_ComTp2_2[ii].m_strTabName_J, Info.m_ComTp2_2[ii].m_strTabName_E, "----");
                        Tuple<string, byte, byte, byte> tRow = new Tuple<string, byte, byte, byte>(szTabName,
                                                                                                    tabInitOrder.m_arGENTableEx[ii],
                                                                                                    tabInitLocation.m_arGENTableEx[ii],
                                                                                                    tabInitExport.m_arGENTableEx[ii]);
                        this.m_TabInfoDic.Add(iKey, tRow);
                    }
                }
            }

            for (int ii = 0; (ii < tabInitOrder.m_arGENSingEx.Length) && (ii < Info.m_Mac.m_arExtraSetting[5]); ii++)
            {
                if (tabInitOrder.m_arGENSingEx[ii] != 0xFF)
                {
                    // GENSingEx keys start 20 above the GENTableEx base and form the highest
                    // range; btnOk_Click sends every key at or above it to this array.
                    iKey = ii + (int)EXCType.EXC_TP9 + 1 + 50 + 20 + 10 + 20 + 20;
                    szTabName = Language.JudgeStr(Info.m_ComTp3_2[ii].m_strTabName_J, Info.m_ComTp3_2[ii].m_strTabName_E, "----");
                    Tuple<string, byte, byte, byte> tRow = new Tuple<string, byte, byte, byte>(szTabName,
                                                                                                tabInitOrder.m_arGENSingEx[ii],
                                                                                                tabInitLocation.m_arGENSingEx[ii],
                                                                                                tabInitExport.m_arGENSingEx[ii]);
                    this.m_TabInfoDic.Add(iKey, tRow);
                }
            }

        }

        /// <summary>
        /// Stores the current checkbox states first, so the order dialog starts from them.
        /// </summary>
        private void btnTabOrder_Click(object sender, EventArgs e)
        {
            SaveTempTabInfo();
            Form_TabOrder Nextform = new Form_TabOrder();
            // The dialog receives this form's dictionary object itself, not a copy.
            Nextform.m_TabInfoDic = this.m_TabInfoDic;
            Nextform.ShowDialog();

        }
      
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes every dictionary entry back into the Edit_Data arrays by key range, then saves
        /// order, location and export and closes the form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Runs first so the arrays receive the grid's current checkbox states and the
            // renumbered orders.
            SaveTempTabInfo();

            SortedDictionary<int, Tuple<string, byte, byte, byte>>.KeyCollection iDic = this.m_TabInfoDic.Keys;

            TabInitInfo tabInitOrider = this.Edit_Data.m_TabOrder;
            TabInitInfo tabInitLocation = this.Edit_Data.m_TabLocation;
            TabInitInfo tabInitExport = this.Edit_Data.m_TabExport;
            int iDiff = 0;
            
            foreach (int iKey in iDic)
            {
                Tuple<string, byte, byte, byte> tRow = null;
                if (this.m_TabInfoDic.TryGetValue(iKey, out tRow))
                {
                    // Each range reverses the offsets used in GetAllTabInfo, and subtracting the
                    // section base gives the array index. For example, a GENTable key of EXC_TP9 +
                    // 1 + 50 + 4 maps back to m_arGENTable[4].
                    if (iKey < (int)EXCType.EXC_TP9 + 1)
                    {
                        tabInitOrider.m_arEXCType[iKey] = tRow.Item2;
                        tabInitLocation.m_arEXCType[iKey] = tRow.Item3;
                        tabInitExport.m_arEXCType[iKey] = tRow.Item4;
                    }
                    else if (iKey < TAB_MAX_COUNT)
                    {
                        iDiff = (int)EXCType.EXC_TP9 + 1;
                        tabInitOrider.m_arGENMAP[iKey - iDiff] = tRow.Item2;
                        tabInitLocation.m_arGENMAP[iKey - iDiff] = tRow.Item3;
                        tabInitExport.m_arGENMAP[iKey - iDiff] = tRow.Item4;
                    }
                    else if (iKey < (TAB_MAX_COUNT + 20))
                    {
                        iDiff = (int)EXCType.EXC_TP9 + 1 + 50;
                        tabInitOrider.m_arGENTable[iKey - iDiff] = tRow.Item2;
                        tabInitLocation.m_arGENTable[iKey - iDiff] = tRow.Item3;
                        tabInitExport.m_arGENTable[iKey - iDiff] = tRow.Item4;
                    }
                    else if (iKey < (TAB_MAX_COUNT + 20 + 10))
                    {
                        iDiff = (int)EXCType.EXC_TP9 + 1 + 50 + 20;
                        tabInitOrider.m_arGENSing[iKey - iDiff] = tRow.Item2;
                        tabInitLocation.m_arGENSing[iKey - iDiff] = tRow.Item3;
                        tabInitExport.m_arGENSing[iKey - iDiff] = tRow.Item4;
                    }
                    else if (iKey < (TAB_MAX_COUNT + 20 + 10 + 20))
                    {
                        iDiff = (int)EXCType.EXC_TP9 + 1 + 50 + 20 + 10;
                        tabInitOrider.m_arGENRadio[iKey - iDiff] = tRow.Item2;
                        tabInitLocation.m_arGENRadio[iKey - iDiff] = tRow.Item3;
                        tabInitExport.m_arGENRadio[iKey - iDiff] = tRow.Item4;
                    }
                    else if (iKey < (TAB_MAX_COUNT + 20 + 10 + 20 + 20))
                    {
                        iDiff = (int)EXCType.EXC_TP9 + 1 + 50 + 20 + 10 + 20;
                        tabInitOrider.m_arGENTableEx[iKey - iDiff] = tRow.Item2;
                        tabInitLocation.m_arGENTableEx[iKey - iDiff] = tRow.Item3;
                        tabInitExport.m_arGENTableEx[iKey - iDiff] = tRow.Item4;
                    }
                    else 
                    {
                        iDiff = (int)EXCType.EXC_TP9 + 1 + 50 + 20 + 10 + 20 + 20;
                        // A GENSingEx index past the array end ends the whole loop. Keys ascend,
                        // so every later key would be out of range too.
                        if ((iKey - iDiff) >= tabInitOrider.m_arGENSingEx.Length)
                        {
                            break;
                        }
                        
                        tabInitOrider.m_arGENSingEx[iKey - iDiff] = tRow.Item2;
                        tabInitLocation.m_arGENSingEx[iKey - iDiff] = tRow.Item3;
                        tabInitExport.m_arGENSingEx[iKey - iDiff] = tRow.Item4;
                    }
                }
            }

            // The three settings are saved by separate calls, and only after all the arrays have
            // been updated.
            DbControl.SetTabOrderToDb(this.Edit_Data);
            DbControl.SetTabLocationToDb(this.Edit_Data);
            DbControl.SetTabExportToDb(this.Edit_Data);

            this.Close();
        }


        /// <summary>
        /// Reads each grid row back into m_TabInfoDic under the key in its Tag, turning checkboxes
        /// into bytes, then renumbers the display orders.
        /// </summary>
        private void SaveTempTabInfo()
        {
            DataGridViewRowCollection rows = this.dgvTab.Rows;
            for (int ii = 0; ii < rows.Count; ii++)
            {
                DataGridViewRow RowInfo = rows[ii];
                DataGridViewCellCollection RowValue = RowInfo.Cells;
                // Tag holds the int key set in EditOptions_Load.
                int iRow = (int)RowInfo.Tag;
                Tuple<string, byte, byte, byte> tRow = this.m_TabInfoDic[iRow];

                string strName = (string)RowValue[(int)(COL_TAB_NAME)].Value;
                byte orderType = 0;
                // These are the values for unchecked boxes: order 0 (hidden), location 1 and
                // export 0.
                byte locationType = 1;
                byte exportType = 0;
                if ((bool)RowValue[(int)COL_TAB_ORDER].Value == true)
                {
                    // A tab that was already displayed keeps its old order for now. A newly
                    // checked tab gets TAB_MAX_COUNT plus its row index; for example, row 2
                    // becomes 61, which TabOrderUpdate then folds into the sequence.
                    if (tRow.Item2 == 0)
                    {
                        orderType = (byte)(TAB_MAX_COUNT + ii);
                    }
                    else
                    {
                        orderType = tRow.Item2;
                    }
                }

                // A checked location is stored as 2, which TabOrderUpdate places in its second
                // group.
                if ((bool)RowValue[(int)COL_TAB_LOCATION].Value == true)
                {
                    locationType = 2;
                }

                if ((bool)RowValue[(int)COL_TAB_EXPORT].Value == true)
                {
                    exportType = 1;
                }

                // The name comes from the read-only grid cell, so it is the text loaded earlier.
                this.m_TabInfoDic[iRow] = new Tuple<string, byte, byte, byte>(strName, orderType, locationType, exportType);

            }
            // Renumbering runs only after all rows are stored, so provisional orders from this
            // pass are ranked together with the rest.
            TabOrderUpdate();
        }

        /// <summary>
        /// Renumbers the nonzero orders into a gapless sequence from 1. Tabs with location byte 1
        /// come first, ranked by their old order, then the others in the same way; hidden tabs stay
        /// at 0. For example, A (order 5, location 1), B (order 3, location 2) and C (order 7,
        /// location 1) become A 1, C 2 and B 3.
        /// </summary>
        private void TabOrderUpdate()
        {
            SortedDictionary<byte, int> sdicDisp = new SortedDictionary<byte, int>();
            SortedDictionary<byte, int> sdicNoDisp = new SortedDictionary<byte, int>();

            foreach (int iKey in this.m_TabInfoDic.Keys)
            {
                Tuple<string, byte, byte, byte> tRow = null;
                if (this.m_TabInfoDic.TryGetValue(iKey, out tRow))
                {
                    if (tRow.Item2 != 0)
                    {
                        // Add throws if two tabs in the same group share an order value, so orders
                        // must be distinct within each group before this runs.
                        if (tRow.Item3 == 1)
                        {
                            sdicDisp.Add(tRow.Item2, iKey);
                        }
                        else
                        {
                            sdicNoDisp.Add(tRow.Item2, iKey);
                        }
                    }
                }
            }

            // orderNo is not reset between the two loops, so the second group continues numbering
            // after the first.
            byte orderNo = 1;
            foreach (byte bKey in sdicDisp.Keys)
            {
                Tuple<string, byte, byte, byte> tRow = null;
                int iRow = sdicDisp[bKey];
                if (this.m_TabInfoDic.TryGetValue(iRow, out tRow))
                {
                    if (orderNo != tRow.Item2)
                    {
                        // Tuples are immutable, so a changed order replaces the whole entry; only
                        // tabs whose number differs are rewritten.
                        this.m_TabInfoDic[iRow] = new Tuple<string, byte, byte, byte>(tRow.Item1, orderNo, tRow.Item3, tRow.Item4);
                    }
                    orderNo++;
                }
            }

            foreach (byte bKey in sdicNoDisp.Keys)
            {
                Tuple<string, byte, byte, byte> tRow = null;
                int iRow = sdicNoDisp[bKey];
                if (this.m_TabInfoDic.TryGetValue(iRow, out tRow))
                {
                    if (orderNo != tRow.Item2)
                    {
                        this.m_TabInfoDic[iRow] = new Tuple<string, byte, byte, byte>(tRow.Item1, orderNo, tRow.Item3, tRow.Item4);
                    }
                    orderNo++;
                }
            }
        }
    }
}
