/*
 * Paired holders for four kinds of settings tab: each Info class carries conversion rules, counts
 * and _J/_E name strings, and each Data class holds the raw bytes or words edited on that tab. A
 * Data object's CopyFrom duplicates its whole fixed-size buffers. Compare and DataCompare instead
 * look up the matching Info entry in Information by nOrderId, and its counts decide how many slots
 * each comparison covers. Compare stops at the first mismatch with a bool, while DataCompare
 * reports a grid mismatch as DiffHeader and otherwise appends per-map or per-table flags to the
 * caller's list. The _2 variants repeat this pattern with ushort storage and the Ex conversion
 * types.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorsaRo
{
    /// <summary>
    /// Layout of a two-axis map tab. m_Map.m_nNum says how many of the four maps are in use, and
    /// the m_nNum of m_X and m_Y give the used grid counts. It also holds the tab and map names in
    /// _J and _E forms.
    /// </summary>
    public class CommonTemplate1Info
    {
        public ConversionMapData m_Map = new ConversionMapData();
        public ConversionGridData m_X = new ConversionGridData();
        public ConversionGridData m_Y = new ConversionGridData();
        public string m_strTabName_J = "";
        public string m_strTabName_E = ""; 
        public string m_strMap1Name_J = ""; 
        public string m_strMap1Name_E = ""; 
        public string m_strMap2Name_J = ""; 
        public string m_strMap2Name_E = ""; 
        public string m_strMap3Name_J = ""; 
        public string m_strMap3Name_E = ""; 
        public string m_strMap4Name_J = ""; 
        public string m_strMap4Name_E = ""; 
    }
    /// <summary>
    /// Raw bytes for a map tab: X and Y grid values and four map buffers, each sized for the
    /// largest layout, so only part of each is significant as set by the Info counts.
    /// </summary>
    public class CommonTemplate1Data
    {
        public byte[] m_arXGridData = new byte[15];
        public byte[] m_arYGridData = new byte[9];
        public byte[] m_arMap1Data = new byte[255];//選択肢切り替え毎にこのサイズで
        public byte[] m_arMap2Data = new byte[255];
        public byte[] m_arMap3Data = new byte[255];
        public byte[] m_arMap4Data = new byte[255];
        /// <summary>
        /// CopyFrom, Compare and DataCompare never touch isFinalColVisible, so copying a template
        /// keeps the destination's own value, which starts at 0xFF.
        /// </summary>
        public byte isFinalColVisible = 0XFF;//struc内の座標にvarを持たせるのは
        //問題あるかもだが、本来の仕様ではstrucの内容は
        //一致してるだけで良いと思われるから
        //問題ないはず

        public void CopyFrom(CommonTemplate1Data src)
        {
            // Every element of each buffer is copied, unused slots included, using this object's
            // lengths; Array.Copy throws if a source array is shorter, so src must keep the
            // default sizes.
            Array.Copy(src.m_arXGridData, this.m_arXGridData, this.m_arXGridData.Length);
            Array.Copy(src.m_arYGridData, this.m_arYGridData, this.m_arYGridData.Length);
            Array.Copy(src.m_arMap1Data, this.m_arMap1Data, this.m_arMap1Data.Length);
            Array.Copy(src.m_arMap2Data, this.m_arMap2Data, this.m_arMap2Data.Length);
            Array.Copy(src.m_arMap3Data, this.m_arMap3Data, this.m_arMap3Data.Length);
            Array.Copy(src.m_arMap4Data, this.m_arMap4Data, this.m_arMap4Data.Length);
        }

        /// <summary>
        /// Returns true only when the X grid, the Y grid and every map in use match, checked in
        /// that order and stopping at the first difference; map 1 is always checked, even when
        /// m_nNum is 0.
        /// </summary>
        public bool Compare(CommonTemplate1Data src, Information info, int nOrderId)
        {
            bool flg;
            // nOrderId must be a valid index into info.m_ComTp1; the counts read here decide how
            // much of each buffer takes part in the comparison.
            int arXSize = info.m_ComTp1[nOrderId].m_X.m_nNum;//使用されていない領域数算出のため
            int arYSize = info.m_ComTp1[nOrderId].m_Y.m_nNum;
            int arMapSize = info.m_ComTp1[nOrderId].m_Map.m_nNum;//表示中で無いタブのデータサイズが1byte時残るエラー対策による追加
            // Map cells span two more entries than the grid count on each axis: 4 X and 3 Y grid
            // entries give (4+2)*(3+2) = 30 bytes, the same size used for every map.
            int arSubSize = (arXSize + 2) * (arYSize + 2);

            flg = CommonFunc.ArrayCompare(this.m_arXGridData, src.m_arXGridData, arXSize);
            if (!flg)
            {
                return false;
            }

            flg = CommonFunc.ArrayCompare(this.m_arYGridData, src.m_arYGridData, arYSize);
            if (!flg)
            {
                return false;
            }

            flg = CommonFunc.ArrayCompare(this.m_arMap1Data, src.m_arMap1Data, arSubSize);
            if (!flg)
            {
                return false;
            }

            // Maps 2 to 4 are gated in turn: m_nNum 1 compares only map 1, while 4 compares all
            // four.
            if (arMapSize > 1)
            {
                flg = CommonFunc.ArrayCompare(this.m_arMap2Data, src.m_arMap2Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arMapSize > 2)
            {
                flg = CommonFunc.ArrayCompare(this.m_arMap3Data, src.m_arMap3Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arMapSize > 3)
            {
                flg = CommonFunc.ArrayCompare(this.m_arMap4Data, src.m_arMap4Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns DiffHeader as soon as either grid differs, leaving lstDiff untouched. Otherwise
        /// it appends exactly four flags in map order, where false marks a differing map and maps
        /// beyond arMapSize are always recorded as true.
        /// </summary>
        public DiffType DataCompare(CommonTemplate1Data src, Information info, int nOrderId, List<bool> lstDiff)
        {
            bool diffFlg = true;

            int arXSize = info.m_ComTp1[nOrderId].m_X.m_nNum;//使用されていない領域数算出のため
            int arYSize = info.m_ComTp1[nOrderId].m_Y.m_nNum;
            int arMapSize = info.m_ComTp1[nOrderId].m_Map.m_nNum;//表示中で無いタブのデータサイズが1byte時残るエラー対策による追加
            int arSubSize = (arXSize + 2) * (arYSize + 2);

            if (!CommonFunc.ArrayCompare(this.m_arXGridData, src.m_arXGridData, arXSize))
            {
                return DiffType.DiffHeader;
            }

            if (!CommonFunc.ArrayCompare(this.m_arYGridData, src.m_arYGridData, arYSize))
            {
                return DiffType.DiffHeader;
            }

            diffFlg = true;
            if (!CommonFunc.ArrayCompare(this.m_arMap1Data, src.m_arMap1Data, arSubSize))
            {
                diffFlg = false;
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arMapSize > 1)
            {
                if (!CommonFunc.ArrayCompare(this.m_arMap2Data, src.m_arMap2Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arMapSize > 2)
            {
                if (!CommonFunc.ArrayCompare(this.m_arMap3Data, src.m_arMap3Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arMapSize > 3)
            {
                if (!CommonFunc.ArrayCompare(this.m_arMap4Data, src.m_arMap4Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);
            
            // The result is decided from the whole list, so a false already in lstDiff before the
            // call also makes this return DiffData; Same requires every entry to be true.
            var flags = from flg in lstDiff
                        where flg == false
                        select flg;
            if ((flags != null) && (flags.Count() > 0))
            {
                return DiffType.DiffData;
            }

            return DiffType.Same;
        }
    }
    /// <summary>
    /// Layout of a one-axis table tab. m_Tbl.m_nNum says how many of the four tables are in use and
    /// m_X.m_nNum gives the used X grid count, next to the tab and table names in _J and _E forms.
    /// </summary>
    public class CommonTemplate2Info
    {
        public ConversionTblData m_Tbl = new ConversionTblData();
        public ConversionGridData m_X = new ConversionGridData();
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public string m_strTbl1Name_J = "";
        public string m_strTbl1Name_E = "";
        public string m_strTbl2Name_J = "";
        public string m_strTbl2Name_E = "";
        public string m_strTbl3Name_J = "";
        public string m_strTbl3Name_E = "";
        public string m_strTbl4Name_J = "";
        public string m_strTbl4Name_E = "";
    }
    /// <summary>
    /// Ex counterpart of CommonTemplate2Info for up to eight ushort tables, adding legend and base
    /// line description strings in _J and _E forms.
    /// </summary>
    public class CommonTemplate2_2Info
    {
        public ConversionTblDataEx m_Tbl = new ConversionTblDataEx();
        public ConversionGridDataEx m_X = new ConversionGridDataEx();
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public string m_strTbl1Name_J = "";
        public string m_strTbl1Name_E = "";
        public string m_strTbl2Name_J = "";
        public string m_strTbl2Name_E = "";
        public string m_strTbl3Name_J = "";
        public string m_strTbl3Name_E = "";
        public string m_strTbl4Name_J = "";
        public string m_strTbl4Name_E = "";
        public string m_strTbl5Name_J = "";
        public string m_strTbl5Name_E = "";
        public string m_strTbl6Name_J = "";
        public string m_strTbl6Name_E = "";
        public string m_strTbl7Name_J = "";
        public string m_strTbl7Name_E = "";
        public string m_strTbl8Name_J = "";
        public string m_strTbl8Name_E = "";
        public string m_strLegendDesc_J = "";
        public string m_strLegendDesc_E = "";
        public string m_strBaseLineDesc_J = "";
        public string m_strBaseLineDesc_E = "";
    }
    /// <summary>
    /// Table conversion built on ConversionDataEx. Its 30-entry lower limit, upper limit and base
    /// line arrays match the 30-word tables of CommonTemplate2_2Data, and its warning bounds are
    /// ushort.
    /// </summary>
    public class ConversionTblDataEx : ConversionDataEx
    {
        public byte m_nNum;
        public ushort[] m_arLowerLimit = new ushort[30];
        public ushort[] m_arUpperLimit = new ushort[30];
        public ushort m_nLowerWarning1;
        public ushort m_nUpperWarning1;
        public ushort m_nLowerWarning2;
        public ushort m_nUpperWarning2;
        public byte m_nAdjointLine;
        public byte m_nAdjointData;
        public byte m_nLimitMode;
        public byte m_nWarnDisable;
        public byte m_nMultiLineMode;
        public byte isBaseLineVisable;
        public byte isTblGraphVisable;
        public byte tableDataOrder;
        public ushort[] m_BaseLineData = new ushort[30];
    }
    /// <summary>
    /// Byte-sized table conversion built on ConversionData, with 18-entry limit arrays, the same
    /// length as each table buffer in CommonTemplate2Data.
    /// </summary>
    public class ConversionTblData : ConversionData
    {
        public byte m_nNum;
        public byte[] m_arLowerLimit = new byte[18];
        public byte[] m_arUpperLimit = new byte[18];
        public byte m_nLowerWarning1;
        public byte m_nUpperWarning1;
        public byte m_nLowerWarning2;
        public byte m_nUpperWarning2;
        public byte m_nAdjointLine;
        public byte m_nAdjointData;
        public byte m_nLimitMode;
        public byte m_nWarnDisable;
        public byte m_nMultiLineMode;
    }
    /// <summary>
    /// Raw bytes for a one-axis tab: a 16-byte X grid and four 18-byte tables.
    /// </summary>
    public class CommonTemplate2Data
    {
        public byte[] m_arXGridData = new byte[16];
        public byte[] m_arTbl1Data = new byte[18];
        public byte[] m_arTbl2Data = new byte[18];
        public byte[] m_arTbl3Data = new byte[18];
        public byte[] m_arTbl4Data = new byte[18];

        public void CopyFrom(CommonTemplate2Data src)
        {
            // All five buffers are copied in full by this object's lengths, so unused slots follow
            // src too.
            Array.Copy(src.m_arXGridData, this.m_arXGridData, this.m_arXGridData.Length);
            Array.Copy(src.m_arTbl1Data, this.m_arTbl1Data, this.m_arTbl1Data.Length);
            Array.Copy(src.m_arTbl2Data, this.m_arTbl2Data, this.m_arTbl2Data.Length);
            Array.Copy(src.m_arTbl3Data, this.m_arTbl3Data, this.m_arTbl3Data.Length);
            Array.Copy(src.m_arTbl4Data, this.m_arTbl4Data, this.m_arTbl4Data.Length);
        }

        /// <summary>
        /// Checks the X grid, then table 1, then tables 2 to 4 only while arTblSize exceeds 1, 2
        /// and 3; returns false at the first mismatch.
        /// </summary>
        public bool Compare(CommonTemplate2Data src, Information info, int nOrderId)
        {
            bool flg;
            int arXSize = info.m_ComTp2[nOrderId].m_X.m_nNum;//使用されていない領域数算出のため
            int arTblSize = info.m_ComTp2[nOrderId].m_Tbl.m_nNum;//使用されていない領域数算出のため
            // Tables hold two more entries than the X grid count, so 10 grid entries give 12 bytes
            // compared in each table.
            int arSubSize = (arXSize + 2);

            flg = CommonFunc.ArrayCompare(this.m_arXGridData, src.m_arXGridData, arXSize);
            if (!flg)
            {
                return false;
            }

            flg = CommonFunc.ArrayCompare(this.m_arTbl1Data, src.m_arTbl1Data, arSubSize);
            if (!flg)
            {
                return false;
            }

            if (arTblSize > 1)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl2Data, src.m_arTbl2Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arTblSize > 2)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl3Data, src.m_arTbl3Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arTblSize > 3)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl4Data, src.m_arTbl4Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns DiffHeader at once when the X grid differs and adds nothing to lstDiff;
        /// otherwise appends four flags in table order, true for tables not in use.
        /// </summary>
        public DiffType DataCompare(CommonTemplate2Data src, Information info, int nOrderId, List<bool> lstDiff)
        {
            bool diffFlg = true;

            int arXSize = info.m_ComTp2[nOrderId].m_X.m_nNum;
            int arTblSize = info.m_ComTp2[nOrderId].m_Tbl.m_nNum;
            int arSubSize = (arXSize + 2);

            if (!CommonFunc.ArrayCompare(this.m_arXGridData, src.m_arXGridData, arXSize))
            {
                return DiffType.DiffHeader;
            }

            diffFlg = true;
            if (!CommonFunc.ArrayCompare(this.m_arTbl1Data, src.m_arTbl1Data, arSubSize))
            {
                diffFlg = false;
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 1)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl2Data, src.m_arTbl2Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 2)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl3Data, src.m_arTbl3Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 3)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl4Data, src.m_arTbl4Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            // Counts false entries across the whole list, including any added before this call, so
            // earlier entries can turn the result into DiffData.
            var flags = from flg in lstDiff
                        where flg == false
                        select flg;
            if ((flags != null) && (flags.Count() > 0))
            {
                return DiffType.DiffData;
            }

            return DiffType.Same;
        }
    }
    /// <summary>
    /// ushort values for the Ex one-axis tab: a 28-word X grid and eight 30-word tables.
    /// </summary>
    public class CommonTemplate2_2Data
    {
        public ushort[] m_arXGridData = new ushort[28];
        public ushort[] m_arTbl1Data = new ushort[30];
        public ushort[] m_arTbl2Data = new ushort[30];
        public ushort[] m_arTbl3Data = new ushort[30];
        public ushort[] m_arTbl4Data = new ushort[30];
        public ushort[] m_arTbl5Data = new ushort[30];
        public ushort[] m_arTbl6Data = new ushort[30];
        public ushort[] m_arTbl7Data = new ushort[30];
        public ushort[] m_arTbl8Data = new ushort[30];

        public void CopyFrom(CommonTemplate2_2Data src)
        {
            // All nine buffers are copied in full by this object's lengths.
            Array.Copy(src.m_arXGridData, this.m_arXGridData, this.m_arXGridData.Length);
            Array.Copy(src.m_arTbl1Data, this.m_arTbl1Data, this.m_arTbl1Data.Length);
            Array.Copy(src.m_arTbl2Data, this.m_arTbl2Data, this.m_arTbl2Data.Length);
            Array.Copy(src.m_arTbl3Data, this.m_arTbl3Data, this.m_arTbl3Data.Length);
            Array.Copy(src.m_arTbl4Data, this.m_arTbl4Data, this.m_arTbl4Data.Length);
            Array.Copy(src.m_arTbl5Data, this.m_arTbl5Data, this.m_arTbl5Data.Length);
            Array.Copy(src.m_arTbl6Data, this.m_arTbl6Data, this.m_arTbl6Data.Length);
            Array.Copy(src.m_arTbl7Data, this.m_arTbl7Data, this.m_arTbl7Data.Length);
            Array.Copy(src.m_arTbl8Data, this.m_arTbl8Data, this.m_arTbl8Data.Length);
        }

        /// <summary>
        /// Same checks as CommonTemplate2Data.Compare extended to eight tables, each gated by
        /// arTblSize in turn; arTblSize 5, for example, checks tables 1 to 5 and ignores 6 to 8.
        /// </summary>
        public bool Compare(CommonTemplate2_2Data src, Information info, int nOrderId)
        {
            bool flg;
            int arXSize = info.m_ComTp2_2[nOrderId].m_X.m_nNum;//使用されていない領域数算出のため
            int arTblSize = info.m_ComTp2_2[nOrderId].m_Tbl.m_nNum;//使用されていない領域数算出のため
            // With 20 grid entries, 22 words of each table take part in the comparison.
            int arSubSize = (arXSize + 2);

            flg = CommonFunc.ArrayCompare(this.m_arXGridData, src.m_arXGridData, arXSize);
            if (!flg)
            {
                return false;
            }

            flg = CommonFunc.ArrayCompare(this.m_arTbl1Data, src.m_arTbl1Data, arSubSize);
            if (!flg)
            {
                return false;
            }

            if (arTblSize > 1)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl2Data, src.m_arTbl2Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arTblSize > 2)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl3Data, src.m_arTbl3Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arTblSize > 3)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl4Data, src.m_arTbl4Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arTblSize > 4)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl5Data, src.m_arTbl5Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arTblSize > 5)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl6Data, src.m_arTbl6Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arTblSize > 6)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl7Data, src.m_arTbl7Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            if (arTblSize > 7)
            {
                flg = CommonFunc.ArrayCompare(this.m_arTbl8Data, src.m_arTbl8Data, arSubSize);
                if (!flg)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns DiffHeader before adding any flag when the X grid differs. Otherwise it appends
        /// eight flags, one per table in order, and tables beyond arTblSize count as matching.
        /// </summary>
        public DiffType DataCompare(CommonTemplate2_2Data src, Information info, int nOrderId, List<bool> lstDiff)
        {
            bool diffFlg = true;

            int arXSize = info.m_ComTp2_2[nOrderId].m_X.m_nNum;
            int arTblSize = info.m_ComTp2_2[nOrderId].m_Tbl.m_nNum;
            int arSubSize = (arXSize + 2);

            if (!CommonFunc.ArrayCompare(this.m_arXGridData, src.m_arXGridData, arXSize))
            {
                return DiffType.DiffHeader;
            }

            diffFlg = true;
            if (!CommonFunc.ArrayCompare(this.m_arTbl1Data, src.m_arTbl1Data, arSubSize))
            {
                diffFlg = false;
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 1)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl2Data, src.m_arTbl2Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 2)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl3Data, src.m_arTbl3Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 3)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl4Data, src.m_arTbl4Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 4)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl5Data, src.m_arTbl5Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 5)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl6Data, src.m_arTbl6Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 6)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl7Data, src.m_arTbl7Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            diffFlg = true;
            if (arTblSize > 7)
            {
                if (!CommonFunc.ArrayCompare(this.m_arTbl8Data, src.m_arTbl8Data, arSubSize))
                {
                    diffFlg = false;
                }
            }
            lstDiff.Add(diffFlg);

            // The query runs over the whole list, not just the eight flags appended here.
            var flags = from flg in lstDiff
                        where flg == false
                        select flg;
            if ((flags != null) && (flags.Count() > 0))
            {
                return DiffType.DiffData;
            }

            return DiffType.Same;
        }
    }

    /// <summary>
    /// Layout of an item-list tab with ten item slots, where m_nItemNum gives how many are used.
    /// The constructor fills all ten slots, so none is null even when fewer are used.
    /// </summary>
    public class CommonTemplate3Info
    {
        public byte m_nItemNum;
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public ItemInfo[] m_arItemInfo = new ItemInfo[10];
        public CommonTemplate3Info()
        {
            for (int i = 0; i < 10; i++)
            {
                m_arItemInfo[i] = new ItemInfo();
            }
        }
    }
    /// <summary>
    /// Ex version holding ItemInfoEx entries; the constructor fills every slot by the array length.
    /// </summary>
    public class CommonTemplate3_2Info
    {
        public byte m_nItemNum;
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public ItemInfoEx[] m_arItemInfo = new ItemInfoEx[10];
        public CommonTemplate3_2Info()
        {
            for (int i = 0; i < m_arItemInfo.Length; i++)
            {
                m_arItemInfo[i] = new ItemInfoEx();
            }
        }
    }
    /// <summary>
    /// Pairs one item's conversion rule with its _J and _E names.
    /// </summary>
    public class ItemInfo
    {
        public ConversionData m_ItmData = new ConversionData();
        public string m_strItemName_J = "";
        public string m_strItemName_E = "";
    }

    public class ItemInfoEx
    {
        public ConversionDataEx m_ItmData = new ConversionDataEx();
        public string m_strItemName_J = "";
        public string m_strItemName_E = "";
    }

    /// <summary>
    /// One raw byte per item, in ten slots.
    /// </summary>
    public class CommonTemplate3Data
    {
        public byte[] m_arItemData = new byte[10];

        public void CopyFrom(CommonTemplate3Data src)
        {
            // Copies element by element over this object's ten slots; an index error follows if
            // src holds fewer.
            for (int i = 0; i < this.m_arItemData.Length; i++)
            {
                this.m_arItemData[i] = src.m_arItemData[i];
            }
        }

        /// <summary>
        /// Only the leading count of items taken from m_nItemNum of the matching
        /// CommonTemplate3Info takes part; the remaining slots are left out.
        /// </summary>
        public bool Compare(CommonTemplate3Data src, Information info, int nOrderId)
        {
            int arItemSize = info.m_ComTp3[nOrderId].m_nItemNum;//使用されていない領域数算出のため
            return CommonFunc.ArrayCompare(this.m_arItemData, src.m_arItemData, arItemSize);
        }

        /// <summary>
        /// Unlike the grid templates, this returns a bool and leaves the per-item flagging to
        /// CommonFunc.ArrayDataCompare, passing lstDiff along.
        /// </summary>
        public bool DataCompare(CommonTemplate3Data src, Information info, int nOrderId, List<bool> lstDiff)
        {
            int arItemSize = info.m_ComTp3[nOrderId].m_nItemNum;//使用されていない領域数算出のため
            return CommonFunc.ArrayDataCompare(this.m_arItemData, src.m_arItemData, arItemSize, lstDiff);
        }
    }
    /// <summary>
    /// ushort counterpart of CommonTemplate3Data whose counts come from info.m_ComTp3_2.
    /// </summary>
    public class CommonTemplate3_2Data
    {
        public ushort[] m_arItemData = new ushort[10];

        public void CopyFrom(CommonTemplate3_2Data src)
        {
            for (int i = 0; i < this.m_arItemData.Length; i++)
            {
                this.m_arItemData[i] = src.m_arItemData[i];
            }
        }

        public bool Compare(CommonTemplate3_2Data src, Information info, int nOrderId)
        {
            int arItemSize = info.m_ComTp3_2[nOrderId].m_nItemNum;//使用されていない領域数算出のため
            return CommonFunc.ArrayCompare(this.m_arItemData, src.m_arItemData, arItemSize);
        }

        public bool DataCompare(CommonTemplate3_2Data src, Information info, int nOrderId, List<bool> lstDiff)
        {
            int arItemSize = info.m_ComTp3_2[nOrderId].m_nItemNum;//使用されていない領域数算出のため
            return CommonFunc.ArrayDataCompare(this.m_arItemData, src.m_arItemData, arItemSize, lstDiff);
        }
    }


    /// <summary>
    /// Layout of a selection tab: a count in m_nSelNum plus five option name pairs in _J and _E
    /// forms.
    /// </summary>
    public class CommonTemplate4Info
    {
        public byte m_nSelNum;
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public string m_strOpt1Name_J = "";
        public string m_strOpt1Name_E = "";
        public string m_strOpt2Name_J = "";
        public string m_strOpt2Name_E = "";
        public string m_strOpt3Name_J = "";
        public string m_strOpt3Name_E = "";
        public string m_strOpt4Name_J = "";
        public string m_strOpt4Name_E = "";
        public string m_strOpt5Name_J = "";
        public string m_strOpt5Name_E = "";
    }
    /// <summary>
    /// Holds a single selected value, so Compare needs no Information lookup.
    /// </summary>
    public class CommonTemplate4Data
    {
        public byte m_nSelData;

        public void CopyFrom(CommonTemplate4Data src)
        {
            this.m_nSelData = src.m_nSelData;
        }

        public bool Compare(CommonTemplate4Data src)
        {
            return (this.m_nSelData == src.m_nSelData);
        }
    }
}
