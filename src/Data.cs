/*
 * Holds the raw setting values for each template and the metadata that describes them, compares
 * two setting sets, and converts raw bytes to and from physical values. Each TemplateNData class
 * has CopyFrom, Compare and DataCompare methods. SettingData groups one of each, plus fixed arrays
 * of extended-template data. Information supplies the sizes, enable flags and limits that every
 * comparison reads. Compare returns a single bool and stops at the first mismatch; the DataCompare
 * variants append pass/fail flags to a list supplied by the caller. SettingData.DataCompare files
 * those lists into two dictionaries keyed by table id. ConversionData clamps, offsets and scales a
 * raw byte by its LSB, and formats the result as text of at most five characters, or six for
 * negatives.
 */
using System;
using System.Linq;

namespace TorsaRo
{
    /// <summary>
    /// Raw values for up to four maps of signed bytes. Only the leading (NeNum+2)*(ThNum+2)
    /// elements of each map are compared, and m_nMapNum in Template2Info decides how many of the
    /// four maps are compared at all.
    /// </summary>
    public class Template2Data
    {
        /// <summary>
        /// All four maps have the same fixed size of 255, and CopyFrom copies that full length
        /// whatever the compared size is.
        /// </summary>
        public sbyte[] m_arMap1Data = new sbyte[255];
        public sbyte[] m_arMap2Data = new sbyte[255];
        public sbyte[] m_arMap3Data = new sbyte[255];
        public sbyte[] m_arMap4Data = new sbyte[255];

        /// <summary>
        /// Copies into the arrays this object already owns rather than replacing them, so anything
        /// holding a reference to them sees the new values. It copies all 255 elements, including
        /// those beyond the compared region, so src's arrays must be at least that long.
        /// </summary>
        public void CopyFrom(Template2Data src)
        {
            Array.Copy(src.m_arMap1Data, m_arMap1Data, m_arMap1Data.Length);
            Array.Copy(src.m_arMap2Data, m_arMap2Data, m_arMap2Data.Length);
            Array.Copy(src.m_arMap3Data, m_arMap3Data, m_arMap3Data.Length);
            Array.Copy(src.m_arMap4Data, m_arMap4Data, m_arMap4Data.Length);
        }

        public bool Compare(Template2Data src, Information info)
        {
            // The compared count is the product of both axes plus two each. With NeNum 10 and
            // ThNum 8, the first 12*10 = 120 elements are compared and the other 135 are ignored.
            int nLen = (info.m_Com.m_nNeNum + 2) * (info.m_Com.m_nThNum + 2);
            if(!CommonFunc.ArrayCompare(m_arMap1Data, src.m_arMap1Data, nLen))
            {
                return false;
            }
            // Map 1 is always compared; maps 2, 3 and 4 are compared only when m_nMapNum exceeds
            // 1, 2 and 3. So with m_nMapNum 2, differences in maps 3 and 4 never make this return
            // false.
            if(info.m_Tp2.m_nMapNum > 1)
            {
                if(!CommonFunc.ArrayCompare(m_arMap2Data, src.m_arMap2Data, nLen))
                {
                    return false;
                }
            }
            if(info.m_Tp2.m_nMapNum > 2)
            {
                if(!CommonFunc.ArrayCompare(m_arMap3Data, src.m_arMap3Data, nLen))
                {
                    return false;
                }
            }

            if (info.m_Tp2.m_nMapNum > 3)
            {
                if (!CommonFunc.ArrayCompare(m_arMap4Data, src.m_arMap4Data, nLen))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks every enabled map without stopping early and appends exactly four flags to
        /// lstDiff, in map order 1 to 4. A flag is true for a match, and also for a map beyond
        /// m_nMapNum, since such a map is never checked.
        /// </summary>
        public bool DataCompare(Template2Data src, Information info, System.Collections.Generic.List<bool> lstDiff)
        {
            int nLen = (info.m_Com.m_nNeNum + 2) * (info.m_Com.m_nThNum + 2);

            bool bComp = true;
            if (!CommonFunc.ArrayCompare(m_arMap1Data, src.m_arMap1Data, nLen))
            {
                bComp = false;
            }
            lstDiff.Add(bComp);

            bComp = true;
            if (info.m_Tp2.m_nMapNum > 1)
            {
                if (!CommonFunc.ArrayCompare(m_arMap2Data, src.m_arMap2Data, nLen))
                {
                    bComp = false;
                }
            }
            lstDiff.Add(bComp);

            bComp = true;
            if (info.m_Tp2.m_nMapNum > 2)
            {
                if (!CommonFunc.ArrayCompare(m_arMap3Data, src.m_arMap3Data, nLen))
                {
                    bComp = false;
                }
            }
            lstDiff.Add(bComp);

            bComp = true;
            if (info.m_Tp2.m_nMapNum > 3)
            {
                if (!CommonFunc.ArrayCompare(m_arMap4Data, src.m_arMap4Data, nLen))
                {
                    bComp = false;
                }
            }
            lstDiff.Add(bComp);

            // The result is taken over the whole of lstDiff, not only the four flags added here,
            // so a false entry already in the list also makes this return false.
            // SettingData.DataCompare passes a new list for each table.
            var flgs = lstDiff.Where(flg => !flg);
            if(flgs != null)
            {
                if(flgs.Count() > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Signed lower and upper limits and a pair of tab names for template 3.
    /// </summary>
    public class Template3Info
    {
        public sbyte m_nLowerLimit;
        public sbyte m_nUpperLimit;
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
    }

    /// <summary>
    /// One table of 18 signed bytes. Its compared length depends only on NeNum, which is why
    /// SettingData.DataCompare treats it as a header conflict only for the Ne-related CommonDiff
    /// values.
    /// </summary>
    public class Template3Data
    {
        public sbyte[] m_arTableData = new sbyte[18];

        public void CopyFrom(Template3Data src)
        {
            Array.Copy(src.m_arTableData, this.m_arTableData, m_arTableData.Length);
        }

        public bool Compare(Template3Data src, Information info)
        {
            // NeNum 10 gives 12 compared elements. The other 6 of the 18 are copied by CopyFrom
            // but never compared.
            int nLen = info.m_Com.m_nNeNum + 2;

            return CommonFunc.ArrayCompare(this.m_arTableData, src.m_arTableData, nLen);
        }

        /// <summary>
        /// Adds one flag for the whole table rather than one per element, and returns that same
        /// flag. Earlier entries in lstDiff therefore do not affect the result here.
        /// </summary>
        public bool DataCompare(Template3Data src, Information info, System.Collections.Generic.List<bool> lstDiff)
        {
            int nLen = info.m_Com.m_nNeNum + 2;
            bool bComp = CommonFunc.ArrayCompare(m_arTableData, src.m_arTableData, nLen);
            lstDiff.Add(bComp);
            return bComp;
        }
    }

    /// <summary>
    /// Byte limits plus tab and item names for template 4. Template5Info inherits all of them
    /// unchanged.
    /// </summary>
    public class Template4Info
    {
        public byte m_nLowerLimit;
        public byte m_nUpperLimit;
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public string m_strItemName_J = "";
        public string m_strItemName_E = "";
    }

    /// <summary>
    /// A single byte value. Neither comparison reads info; both test plain equality.
    /// </summary>
    public class Template4Data
    {
        public byte m_nItemData;
        public void CopyFrom(Template4Data src)
        {
            this.m_nItemData = src.m_nItemData;
        }

        public bool Compare(Template4Data src, Information info)
        {
            return this.m_nItemData == src.m_nItemData;
        }

        /// <summary>
        /// Appends exactly one flag and returns it.
        /// </summary>
        public bool DataCompare(Template4Data src, Information info, System.Collections.Generic.List<bool> lstDiff)
        {
            bool bComp = this.m_nItemData == src.m_nItemData;
            lstDiff.Add(bComp);
            return bComp;
        }
    }

    /// <summary>
    /// Template 5 reuses template 4's metadata and data shapes with no additions, so Template5Data
    /// copies and compares exactly like Template4Data.
    /// </summary>
    public class Template5Info : Template4Info
    {
    }

    public class Template5Data : Template4Data
    {
    }

    /// <summary>
    /// Names for a tab, a selection and two options. No limits are stored for template 6.
    /// </summary>
    public class Template6Info
    {
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public string m_strSelName_J = "";
        public string m_strSelName_E = "";
        public string m_strSelOpt1_J = "";
        public string m_strSelOpt1_E = "";
        public string m_strSelOpt2_J = "";
        public string m_strSelOpt2_E = "";
    }

    /// <summary>
    /// Same single-byte shape as Template4Data. m_nSelData is copied and compared as a plain byte.
    /// </summary>
    public class Template6Data
    {
        public byte m_nSelData;
        public void CopyFrom(Template6Data src)
        {
            this.m_nSelData = src.m_nSelData;
        }

        public bool Compare(Template6Data src, Information info)
        {
            return this.m_nSelData == src.m_nSelData;
        }

        public bool DataCompare(Template6Data src, Information info, System.Collections.Generic.List<bool> lstDiff)
        {
            bool bComp = this.m_nSelData == src.m_nSelData;
            lstDiff.Add(bComp);
            return bComp;
        }
    }

    /// <summary>
    /// A point count, a lower limit and tab and item names for template 7.
    /// </summary>
    public class Template7Info
    {
        public byte m_nPointNum;
        public byte m_nLowerLimit;
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public string m_strItemName_J = "";
        public string m_strItemName_E = "";
    }

    /// <summary>
    /// Same single-byte shape as Template4Data: CopyFrom copies the byte, Compare tests equality,
    /// and DataCompare appends one flag and returns it. info is not read.
    /// </summary>
    public class Template7Data
    {
        public byte m_nItemData;
        public void CopyFrom(Template7Data src)
        {
            this.m_nItemData = src.m_nItemData;
        }

        public bool Compare(Template7Data src, Information info)
        {
            return this.m_nItemData == src.m_nItemData;
        }

        public bool DataCompare(Template7Data src, Information info, System.Collections.Generic.List<bool> lstDiff)
        {
            bool bComp = this.m_nItemData == src.m_nItemData;
            lstDiff.Add(bComp);
            return bComp;
        }
    }

    /// <summary>
    /// m_nNeDivNum is the element count that Template8Data compares. The three 4-element arrays
    /// have the same length as Template8Data's table.
    /// </summary>
    public class Template8Info
    {
        public byte m_nNeDivNum;
        public byte m_nSettingLimit;
        public byte m_nNeMin;
        public byte m_nNeMax;
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public string m_strTableName_J = "";
        public string m_strTableName_E = "";
        public string m_strIdx1Name_J = "";
        public string m_strIdx1Name_E = "";
        public string m_strIdx2Name_J = "";
        public string m_strIdx2Name_E = "";
        public byte[] m_arNeDivData = new byte[4];
        public sbyte[] m_arUpperLimit = new sbyte[4];
        public sbyte[] m_arLowerLimit = new sbyte[4];
    }

    /// <summary>
    /// Four signed values. The compared count comes from Template8Info.m_nNeDivNum rather than from
    /// the common sizes, so a count of 3 compares only the first three.
    /// </summary>
    public class Template8Data
    {
        public sbyte[] m_arTableData = new sbyte[4];
        public void CopyFrom(Template8Data src)
        {
            Array.Copy(src.m_arTableData, this.m_arTableData, m_arTableData.Length);
        }

        public bool Compare(Template8Data src, Information info)
        {
            int nLen = info.m_Tp8.m_nNeDivNum;
            return CommonFunc.ArrayCompare(this.m_arTableData, src.m_arTableData, nLen);
        }

        /// <summary>
        /// Per-element flag handling is delegated to CommonFunc.ArrayDataCompare with the same
        /// count, so that call decides how many flags are added to lstDiff.
        /// </summary>
        public bool DataCompare(Template8Data src, Information info, System.Collections.Generic.List<bool> lstDiff)
        {
            int nLen = info.m_Tp8.m_nNeDivNum;
            return CommonFunc.ArrayDataCompare(m_arTableData, src.m_arTableData, nLen, lstDiff);
        }
    }

    /// <summary>
    /// Byte limits for the Ne, time and gear values, and names for a tab and five items.
    /// </summary>
    public class Template9Info
    {
        public byte m_nNeLowerLimit;
        public byte m_nNeUpperLimit;
        public byte m_nTimeLowerLimit;
        public byte m_nTimeUpperLimit;
        public byte m_nGearLowerLimit;
        public byte m_nGearUpperLimit;
        public string m_strTabName_J = "";
        public string m_strTabName_E = "";
        public string m_strItemName1_J = "";
        public string m_strItemName1_E = "";
        public string m_strItemName2_J = "";
        public string m_strItemName2_E = "";
        public string m_strItemName3_J = "";
        public string m_strItemName3_E = "";
        public string m_strItemName4_J = "";
        public string m_strItemName4_E = "";
        public string m_strItemName5_J = "";
        public string m_strItemName5_E = "";
    }

    /// <summary>
    /// Five independent byte values. Compare returns false at the first difference, checking in the
    /// order LowerNe, UpperNe, Time, UpperGear, LowerGear.
    /// </summary>
    public class Template9Data
    {
        public byte m_nSTM_LowerNe;
        public byte m_nSTM_UpperNe;
        public byte m_nSTM_Time;
        public byte m_nSTM_UpperGear;
        public byte m_nSTM_LowerGear;
        public void CopyFrom(Template9Data src)
        {
            this.m_nSTM_LowerNe = src.m_nSTM_LowerNe;
            this.m_nSTM_UpperNe = src.m_nSTM_UpperNe;
            this.m_nSTM_Time = src.m_nSTM_Time;
            this.m_nSTM_UpperGear = src.m_nSTM_UpperGear;
            this.m_nSTM_LowerGear = src.m_nSTM_LowerGear;
        }

        public bool Compare(Template9Data src, Information info)
        {
            if(this.m_nSTM_LowerNe != src.m_nSTM_LowerNe)
            {
                return false;
            }

            if (this.m_nSTM_UpperNe != src.m_nSTM_UpperNe)
            {
                return false;
            }

            if (this.m_nSTM_Time != src.m_nSTM_Time)
            {
                return false;
            }

            if (this.m_nSTM_UpperGear != src.m_nSTM_UpperGear)
            {
                return false;
            }

            if (this.m_nSTM_LowerGear != src.m_nSTM_LowerGear)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends five flags in the fixed order LowerNe, UpperNe, Time, UpperGear, LowerGear, and
        /// anything that indexes these flags depends on that order. Note that the gear flags come
        /// upper first, unlike the lower-then-upper order of the gear limits in Template9Info.
        /// </summary>
        public bool DataCompare(Template9Data src, Information info, System.Collections.Generic.List<bool> lstDiff)
        {
            bool bComp = true;
            if (this.m_nSTM_LowerNe != src.m_nSTM_LowerNe)
            {
                bComp = false;
            }
            lstDiff.Add(bComp);

            bComp = true;
            if (this.m_nSTM_UpperNe != src.m_nSTM_UpperNe)
            {
                bComp = false;
            }
            lstDiff.Add(bComp);

            bComp = true;
            if (this.m_nSTM_Time != src.m_nSTM_Time)
            {
                bComp = false;
            }
            lstDiff.Add(bComp);

            bComp = true;
            if (this.m_nSTM_UpperGear != src.m_nSTM_UpperGear)
            {
                bComp = false;
            }
            lstDiff.Add(bComp);

            bComp = true;
            if (this.m_nSTM_LowerGear != src.m_nSTM_LowerGear)
            {
                bComp = false;
            }
            lstDiff.Add(bComp);

            // As in Template2Data, the result covers the whole list, including entries that were
            // there before this call.
            var flgs = lstDiff.Where(flg => !flg);
            if (flgs != null)
            {
                if (flgs.Count() > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// The metadata read by every Compare and DataCompare: machine flags in m_Mac, shared sizes in
    /// m_Com, one Info object per standard template, and arrays for the extended templates.
    /// </summary>
    public class Information
    {
        public MachineInfo m_Mac = new MachineInfo();
        public CommonInfo m_Com = new CommonInfo();
        public Template1Info m_Tp1 = new Template1Info();
        public Template2Info m_Tp2 = new Template2Info();
        public Template3Info m_Tp3 = new Template3Info();
        public Template4Info m_Tp4 = new Template4Info();
        public Template5Info m_Tp5 = new Template5Info();
        public Template6Info m_Tp6 = new Template6Info();
        public Template7Info m_Tp7 = new Template7Info();
        public Template8Info m_Tp8 = new Template8Info();
        public Template9Info m_Tp9 = new Template9Info();
        /// <summary>
        /// These array sizes (50, 20, 10, 20, 20 and 20) match SettingData's, because comparisons
        /// index both with the same counter. The same sizes also set the id offsets used by
        /// SettingData.DataCompare.
        /// </summary>
        public CommonTemplate1Info[] m_ComTp1 = new CommonTemplate1Info[50];
        public CommonTemplate2Info[] m_ComTp2 = new CommonTemplate2Info[20];
        public CommonTemplate3Info[] m_ComTp3 = new CommonTemplate3Info[10];
        public CommonTemplate4Info[] m_ComTp4 = new CommonTemplate4Info[20];
        public CommonTemplate2_2Info[] m_ComTp2_2 = new CommonTemplate2_2Info[20];
        public CommonTemplate3_2Info[] m_ComTp3_2 = new CommonTemplate3_2Info[20];

        /// <summary>
        /// Fills every array slot with a new object so no element is null. The loop counts repeat
        /// the array sizes above and must change together with them.
        /// </summary>
        public Information()
        {
            for (int nCnt = 0; nCnt < 50; nCnt++)
            {
                m_ComTp1[nCnt] = new CommonTemplate1Info();
            }

            for (int nCnt = 0; nCnt < 20; nCnt++)
            {
                m_ComTp2[nCnt] = new CommonTemplate2Info();
            }

            for (int nCnt = 0; nCnt < 10; nCnt++)
            {
                m_ComTp3[nCnt] = new CommonTemplate3Info();
            }

            for (int nCnt = 0; nCnt < 20; nCnt++)
            {
                m_ComTp4[nCnt] = new CommonTemplate4Info();
            }

            for (int nCnt = 0; nCnt < 20; nCnt++)
            {
                m_ComTp2_2[nCnt] = new CommonTemplate2_2Info();
            }

            for (int nCnt = 0; nCnt < 20; nCnt++)
            {
                m_ComTp3_2[nCnt] = new CommonTemplate3_2Info();
            }
        }
    }

    /// <summary>
    /// One complete set of setting values: the common part, one data object per standard template 1
    /// to 9, and the extended-template arrays.
    /// </summary>
    public class SettingData
    {
        public CommonData m_Com = new CommonData();
        public Template1Data m_Tp1 = new Template1Data();
        public Template2Data m_Tp2 = new Template2Data();
        public Template3Data m_Tp3 = new Template3Data();
        public Template4Data m_Tp4 = new Template4Data();
        public Template5Data m_Tp5 = new Template5Data();
        public Template6Data m_Tp6 = new Template6Data();
        public Template7Data m_Tp7 = new Template7Data();
        public Template8Data m_Tp8 = new Template8Data();
        public Template9Data m_Tp9 = new Template9Data();
        /// <summary>
        /// These sizes bound the loops in CopyFrom. Through the counts in m_arExtraSetting, they
        /// also bound the loops in Compare and DataCompare.
        /// </summary>
        public CommonTemplate1Data[] m_ComTp1 = new CommonTemplate1Data[50];
        public CommonTemplate2Data[] m_ComTp2 = new CommonTemplate2Data[20];
        public CommonTemplate3Data[] m_ComTp3 = new CommonTemplate3Data[10];
        public CommonTemplate4Data[] m_ComTp4 = new CommonTemplate4Data[20];
        public CommonTemplate2_2Data[] m_ComTp2_2 = new CommonTemplate2_2Data[20];
        public CommonTemplate3_2Data[] m_ComTp3_2 = new CommonTemplate3_2Data[20];

        /// <summary>
        /// As in Information, every slot is created here, because CopyFrom, Compare and DataCompare
        /// call methods on the elements directly.
        /// </summary>
        public SettingData()
        {
            for (int nCnt = 0; nCnt < 50; nCnt++)
            {
                m_ComTp1[nCnt] = new CommonTemplate1Data();
            }

            for (int nCnt = 0; nCnt < 20; nCnt++)
            {
                m_ComTp2[nCnt] = new CommonTemplate2Data();
            }

            for (int nCnt = 0; nCnt < 10; nCnt++)
            {
                m_ComTp3[nCnt] = new CommonTemplate3Data();
            }

            for (int nCnt = 0; nCnt < 20; nCnt++)
            {
                m_ComTp4[nCnt] = new CommonTemplate4Data();
            }

            for (int nCnt = 0; nCnt < 20; nCnt++)
            {
                m_ComTp2_2[nCnt] = new CommonTemplate2_2Data();
            }

            for (int nCnt = 0; nCnt < 20; nCnt++)
            {
                m_ComTp3_2[nCnt] = new CommonTemplate3_2Data();
            }
        }

        /// <summary>
        /// Copies element by element into the objects this instance already holds rather than
        /// replacing them. The loops run over this instance's array lengths, so src's arrays must
        /// be at least as long, which two constructor-built instances always satisfy.
        /// </summary>
        public void CopyFrom(SettingData src)
        {
            this.m_Com.CopyFrom(src.m_Com);
            this.m_Tp1.CopyFrom(src.m_Tp1);
            this.m_Tp2.CopyFrom(src.m_Tp2);
            this.m_Tp3.CopyFrom(src.m_Tp3);
            this.m_Tp4.CopyFrom(src.m_Tp4);
            this.m_Tp5.CopyFrom(src.m_Tp5);
            this.m_Tp6.CopyFrom(src.m_Tp6);
            this.m_Tp7.CopyFrom(src.m_Tp7);
            this.m_Tp8.CopyFrom(src.m_Tp8);
            this.m_Tp9.CopyFrom(src.m_Tp9);

            for (short sCnt = 0; sCnt < this.m_ComTp1.Length; sCnt++)
            {
                this.m_ComTp1[sCnt].CopyFrom(src.m_ComTp1[sCnt]);
            }

            for (short sCnt = 0; sCnt < this.m_ComTp2.Length; sCnt++)
            {
                this.m_ComTp2[sCnt].CopyFrom(src.m_ComTp2[sCnt]);
            }

            for (short sCnt = 0; sCnt < this.m_ComTp3.Length; sCnt++)
            {
                this.m_ComTp3[sCnt].CopyFrom(src.m_ComTp3[sCnt]);
            }

            for (short sCnt = 0; sCnt < this.m_ComTp4.Length; sCnt++)
            {
                this.m_ComTp4[sCnt].CopyFrom(src.m_ComTp4[sCnt]);
            }

            for (short sCnt = 0; sCnt < this.m_ComTp2_2.Length; sCnt++)
            {
                this.m_ComTp2_2[sCnt].CopyFrom(src.m_ComTp2_2[sCnt]);
            }

            for (short sCnt = 0; sCnt < this.m_ComTp3_2.Length; sCnt++)
            {
                this.m_ComTp3_2[sCnt].CopyFrom(src.m_ComTp3_2[sCnt]);
            }
        }

        /// <summary>
        /// Returns a yes/no answer with early exit. The common part must be exactly
        /// CommonDiff.Same. Each standard template is then checked only when its setting type is
        /// non-zero, and each extended array only up to its in-use count.
        /// </summary>
        public bool Compare(SettingData src, Information info)
        {
            if (this.m_Com.Compare(src.m_Com, info) != CommonDiff.Same)
            {
                return false;
            }

            // Index i of m_arSettingType enables template i+1, so index 0 guards m_Tp1 and index 8
            // guards m_Tp9. A zero there means differences in that template are ignored.
            if (info.m_Mac.m_arSettingType[0] != 0)
            {
                if (!this.m_Tp1.Compare(src.m_Tp1, info))
                {
                    return false;
                }
            }

            if (info.m_Mac.m_arSettingType[1] != 0)
            {
                if (!this.m_Tp2.Compare(src.m_Tp2, info))
                {
                    return false;
                }
            }

            if (info.m_Mac.m_arSettingType[2] != 0)
            {
                if (!this.m_Tp3.Compare(src.m_Tp3, info))
                {
                    return false;
                }
            }

            if (info.m_Mac.m_arSettingType[3] != 0)
            {
                if (!this.m_Tp4.Compare(src.m_Tp4, info))
                {
                    return false;
                }
            }

            if (info.m_Mac.m_arSettingType[4] != 0)
            {
                if (!this.m_Tp5.Compare(src.m_Tp5, info))
                {
                    return false;
                }
            }

            if (info.m_Mac.m_arSettingType[5] != 0)
            {
                if (!this.m_Tp6.Compare(src.m_Tp6, info))
                {
                    return false;
                }
            }

            if (info.m_Mac.m_arSettingType[6] != 0)
            {
                if (!this.m_Tp7.Compare(src.m_Tp7, info))
                {
                    return false;
                }
            }

            if (info.m_Mac.m_arSettingType[7] != 0)
            {
                if (!this.m_Tp8.Compare(src.m_Tp8, info))
                {
                    return false;
                }
            }

            if (info.m_Mac.m_arSettingType[8] != 0)
            {
                if (!this.m_Tp9.Compare(src.m_Tp9, info))
                {
                    return false;
                }
            }

            // m_arExtraSetting holds the in-use counts of the extended arrays in the order ComTp1,
            // ComTp2, ComTp3, ComTp4, ComTp2_2, ComTp3_2. A count larger than the array sizes 50,
            // 20, 10, 20, 20 or 20 would index past the end and throw IndexOutOfRangeException.
            for (short sCnt = 0; sCnt < info.m_Mac.m_arExtraSetting[0]; sCnt++)
            {
                if(!this.m_ComTp1[sCnt].Compare(src.m_ComTp1[sCnt], info, sCnt))
                {
                    return false;
                }
            }

            for (short sCnt = 0; sCnt < info.m_Mac.m_arExtraSetting[1]; sCnt++)
            {
                if (!this.m_ComTp2[sCnt].Compare(src.m_ComTp2[sCnt], info, sCnt))
                {
                    return false;
                }
            }

            for (short sCnt = 0; sCnt < info.m_Mac.m_arExtraSetting[2]; sCnt++)
            {
                if (!this.m_ComTp3[sCnt].Compare(src.m_ComTp3[sCnt], info, sCnt))
                {
                    return false;
                }
            }

            for (short sCnt = 0; sCnt < info.m_Mac.m_arExtraSetting[3]; sCnt++)
            {
                // ComTp4 elements are compared without info or an index, unlike the other extended
                // types.
                if (!this.m_ComTp4[sCnt].Compare(src.m_ComTp4[sCnt]))
                {
                    return false;
                }
            }

            for (short sCnt = 0; sCnt < info.m_Mac.m_arExtraSetting[4]; sCnt++)
            {
                if (!this.m_ComTp2_2[sCnt].Compare(src.m_ComTp2_2[sCnt], info, sCnt))
                {
                    return false;
                }
            }

            for (short sCnt = 0; sCnt < info.m_Mac.m_arExtraSetting[5]; sCnt++)
            {
                if (!this.m_ComTp3_2[sCnt].Compare(src.m_ComTp3_2[sCnt], info, sCnt))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Visits every relevant table, where Compare stops early. Each differing table's flag list
        /// goes into lstDiffId under its table id, or into lstDiffHdId when the table's headers
        /// differ. Returns true only when there is neither a header conflict nor a data difference.
        /// Neither dictionary may already hold an id this call adds, because Dictionary.Add throws
        /// on a duplicate key.
        /// </summary>
        public bool DataCompare(TabInitInfo tabInfo, SettingData src, Information info, 
            ref System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<bool>> lstDiffId,
            ref System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<bool>> lstDiffHdId)
        {
            bool bResult = true;
            bool bCmpHd = true;
            // Standard templates use their index 0 to 8 as the id; extended arrays use offsets
            // placed after them.
            int nId = -1;
            System.Collections.Generic.List<bool> lstDiff = null;

            // 共通部
            CommonDiff cd = this.m_Com.Compare(src.m_Com, info);
            // CommonDiff.Same is the only value treated as matching common headers. Any other
            // value means the map axes differ, so the affected tables are reported as header
            // conflicts and their data is not compared.
            if(cd != CommonDiff.Same)
            {
                // A non-Same common part makes the whole call return false, even when no enabled
                // table is affected by it.
                bCmpHd = false;
            }

            // 標準テンプレート
            for (int nCnt = 0; nCnt < tabInfo.m_arEXCType.Length; nCnt++)
            {
                // Entries of m_arEXCType that are 0 or 255 are skipped. m_arSettingType is indexed
                // with the same counter, so it must be at least as long as m_arEXCType.
                if (tabInfo.m_arEXCType[nCnt] == 0 || tabInfo.m_arEXCType[nCnt] == 255)
                {
                    // 未使用テーブル
                    continue;
                }

                if (info.m_Mac.m_arSettingType[nCnt] == 0)
                {
                    // 機種別セットアップで未設定
                    // データ種別設定ではexc入替でデータが置き換わるため、User Dataに差があっても「衝突有り」にはしない。
                    continue;
                }

                // Only counters 0 to 8 have a case; any larger index matches nothing and is passed
                // over.
                switch (nCnt)
                {
                    case 0:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        // For templates 1 and 2, any non-Same result files the still-empty list as
                        // a header conflict and skips the data comparison. Template 2's compared
                        // length uses both NeNum and ThNum.
                        if (cd != CommonDiff.Same)
                        {
                            lstDiffHdId.Add(nCnt, lstDiff);
                            break;
                        }

                        if (!this.m_Tp1.DataCompare(src.m_Tp1, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                    case 1:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        if (cd != CommonDiff.Same)
                        {
                            lstDiffHdId.Add(nCnt, lstDiff);
                            break;
                        }

                        if (!this.m_Tp2.DataCompare(src.m_Tp2, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                    case 2:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        // Template 3's length uses only NeNum, so only DiffNe and DiffNeTh count
                        // as a header conflict. Any other non-Same value still lets its data be
                        // compared.
                        if(cd == CommonDiff.DiffNe || cd == CommonDiff.DiffNeTh)
                        {
                            lstDiffHdId.Add(nCnt, lstDiff);
                            break;
                        }

                        if (!this.m_Tp3.DataCompare(src.m_Tp3, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                    case 3:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        // None of cases 3 to 8 reads cd, so templates 4 to 9 are always
                        // data-compared once enabled.
                        if (!this.m_Tp4.DataCompare(src.m_Tp4, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                    case 4:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        if (!this.m_Tp5.DataCompare(src.m_Tp5, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                    case 5:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        if (!this.m_Tp6.DataCompare(src.m_Tp6, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                    case 6:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        if (!this.m_Tp7.DataCompare(src.m_Tp7, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                    case 7:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        if (!this.m_Tp8.DataCompare(src.m_Tp8, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                    case 8:
                        lstDiff = new System.Collections.Generic.List<bool>();
                        if (!this.m_Tp9.DataCompare(src.m_Tp9, info, lstDiff))
                        {
                            bResult = false;
                            lstDiffId.Add(nCnt, lstDiff);
                        }
                        break;
                }
            }

            // 拡張テンプレート
            for (short sCnt = 0; sCnt < tabInfo.m_arGENMAP.Length && sCnt < info.m_Mac.m_arExtraSetting[0]; sCnt++)
            {
                if (tabInfo.m_arGENMAP[sCnt] == 0 || tabInfo.m_arGENMAP[sCnt] == 255)
                {
                    continue;
                }
                lstDiff = new System.Collections.Generic.List<bool>();
                nId = sCnt + 9;
                var dType = this.m_ComTp1[sCnt].DataCompare(src.m_ComTp1[sCnt], info, sCnt, lstDiff);
                // A header difference clears bCmpHd and files the list as a header conflict; a
                // data difference clears bResult and files it as a data difference. Any other
                // DiffType adds nothing.
                if(dType == DiffType.DiffHeader)
                {
                    bCmpHd = false;
                    lstDiffHdId.Add(nId, lstDiff);
                }
                if (dType == DiffType.DiffData)
                {
                    bResult = false;
                    lstDiffId.Add(nId, lstDiff);
                }
            }

            for (short sCnt = 0; sCnt < tabInfo.m_arGENTable.Length && sCnt < info.m_Mac.m_arExtraSetting[1]; sCnt++)
            {
                if (tabInfo.m_arGENTable[sCnt] == 0 || tabInfo.m_arGENTable[sCnt] == 255)
                {
                    continue;
                }
                lstDiff = new System.Collections.Generic.List<bool>();
                // ComTp2 ids start after the 50 ComTp1 ids: index sCnt becomes sCnt + 59, so
                // indices 0 to 19 map to ids 59 to 78.
                nId = sCnt + 9 + 50;
                var dType = this.m_ComTp2[sCnt].DataCompare(src.m_ComTp2[sCnt], info, sCnt, lstDiff);
                if (dType == DiffType.DiffHeader)
                {
                    bCmpHd = false;
                    lstDiffHdId.Add(nId, lstDiff);
                }
                if (dType == DiffType.DiffData)
                {
                    bResult = false;
                    lstDiffId.Add(nId, lstDiff);
                }
            }

            for (short sCnt = 0; sCnt < tabInfo.m_arGENSing.Length && sCnt < info.m_Mac.m_arExtraSetting[2]; sCnt++)
            {
                if (tabInfo.m_arGENSing[sCnt] == 0 || tabInfo.m_arGENSing[sCnt] == 255)
                {
                    continue;
                }
                lstDiff = new System.Collections.Generic.List<bool>();
                // ComTp3 reports only a bool, so it never produces a header conflict. Its ids are
                // sCnt + 79, covering 79 to 88 for its 10 slots.
                if (!this.m_ComTp3[sCnt].DataCompare(src.m_ComTp3[sCnt], info, sCnt, lstDiff))
                {
                    bResult = false;
                    nId = sCnt + 9 + 50 + 20;
                    lstDiffId.Add(nId, lstDiff);
                }
            }

            for (short sCnt = 0; sCnt < tabInfo.m_arGENRadio.Length && sCnt < info.m_Mac.m_arExtraSetting[3]; sCnt++)
            {
                if (tabInfo.m_arGENRadio[sCnt] == 0 || tabInfo.m_arGENRadio[sCnt] == 255)
                {
                    continue;
                }
                lstDiff = new System.Collections.Generic.List<bool>();
                // One flag for the whole element is recorded, then the element is compared a
                // second time to decide whether to file the list. Ids are sCnt + 89, covering 89
                // to 108.
                lstDiff.Add(this.m_ComTp4[sCnt].Compare(src.m_ComTp4[sCnt]));
                if (!this.m_ComTp4[sCnt].Compare(src.m_ComTp4[sCnt]))
                {
                    bResult = false;
                    nId = sCnt + 9 + 50 + 20 + 10;
                    lstDiffId.Add(nId, lstDiff);
                }
            }

            for (short sCnt = 0; sCnt < tabInfo.m_arGENTableEx.Length && sCnt < info.m_Mac.m_arExtraSetting[4]; sCnt++)
            {
                if (tabInfo.m_arGENTableEx[sCnt] == 0 || tabInfo.m_arGENTableEx[sCnt] == 255)
                {
                    continue;
                }
                lstDiff = new System.Collections.Generic.List<bool>();

                // ComTp2_2 ids are sCnt + 109, so index 3 becomes 112. The offsets are sums of the
                // earlier array sizes, so resizing any array in SettingData means changing every
                // later offset to keep ids unique.
                nId = sCnt + 9 + 50 + 20 + 10 + 20;
                var dType = this.m_ComTp2_2[sCnt].DataCompare(src.m_ComTp2_2[sCnt], info, sCnt, lstDiff);
                if (dType == DiffType.DiffHeader)
                {
                    bCmpHd = false;
                    lstDiffHdId.Add(nId, lstDiff);
                }
                if (dType == DiffType.DiffData)
                {
                    bResult = false;
                    lstDiffId.Add(nId, lstDiff);
                }
            }

            for (short sCnt = 0; sCnt < tabInfo.m_arGENSingEx.Length && sCnt < info.m_Mac.m_arExtraSetting[5]; sCnt++)
            {
                if (tabInfo.m_arGENSingEx[sCnt] == 0 || tabInfo.m_arGENSingEx[sCnt] == 255)
                {
                    continue;
                }
                lstDiff = new System.Collections.Generic.List<bool>();
                // Like ComTp3, ComTp3_2 reports only data differences. Its ids are sCnt + 129,
                // reaching 148 for index 19.
                if (!this.m_ComTp3_2[sCnt].DataCompare(src.m_ComTp3_2[sCnt], info, sCnt, lstDiff))
                {
                    bResult = false;
                    nId = sCnt + 9 + 50 + 20 + 10 + 20 + 20;
                    lstDiffId.Add(nId, lstDiff);
                }
            }

            // Both flags must hold. bCmpHd is false after any header conflict, whether from the
            // common part or an extended table, and bResult is false after any data difference.
            if(bCmpHd & bResult)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Describes how one raw byte maps to a physical value. m_nDataType 0 reads the byte as
    /// unsigned (0 to 255) and any other value reads it as signed (-128 to 127); the stored limits
    /// are reinterpreted the same way. The physical value is (clamped raw + m_nOffset) * m_fLsb,
    /// and its display precision comes from m_nDecimalPlaces.
    /// </summary>
    public class ConversionData
    {
        public string m_strUnit = "";
        public byte m_nDataType;
        public float m_fLsb;
        public short m_nOffset;
        public byte m_nDecimalPlaces;
        public byte m_nLowerLimit;
        public byte m_nUpperLimit;

        /// <summary>
        /// Reinterprets the byte with no clamping or scaling: 240 stays 240 when unsigned but
        /// becomes -16 when signed.
        /// </summary>
        public int Hex2Int(byte hex)
        {
            if(this.m_nDataType == 0)
            {
                return hex;
            }
            else
            {
                return (sbyte)hex;
            }
        }

        /// <summary>
        /// Clamps the raw value to the limits before adding the offset, so the offset can carry the
        /// result outside the limits. Example with the signed type, limits stored as 128 and 127
        /// (read as -128 and 127), offset 10 and LSB 0.5: raw 254 reads as -2, which is inside the
        /// limits, then -2 + 10 = 8 and 8 * 0.5 = 4.0.
        /// </summary>
        public double Hex2Phy(byte hex)
        {
            int nVal = 0;
            int nUp;
            int nLow;
            if (this.m_nDataType == 0)
            {
                nVal = hex;
                nUp = this.m_nUpperLimit;
                nLow = this.m_nLowerLimit;
            }
            else
            {
                nVal = (sbyte)hex;
                nUp = (sbyte)this.m_nUpperLimit;
                nLow = (sbyte)this.m_nLowerLimit;
            }

            if (nVal > nUp)
            {
                nVal = nUp;
            }
            if (nVal < nLow)
            {
                nVal = nLow;
            }
            nVal += this.m_nOffset;
            return this.m_fLsb * nVal;
        }

        /// <summary>
        /// Reverses Hex2Phy: divide by the LSB, round, remove the offset, then clamp in the same
        /// signedness. With the Hex2Phy example, 4.0 / 0.5 = 8 and 8 - 10 = -2, which lies within
        /// -128..127.
        /// </summary>
        public byte Phy2Hex(double phy)
        {
            // Math.Round without a mode rounds a midpoint to the even integer, so 2.5 steps become
            // 2 and 3.5 become 4.
            int nVal = (int)System.Math.Round(phy / this.m_fLsb);
            nVal -= this.m_nOffset;
            int nUp;
            int nLow;
            if (this.m_nDataType == 0)
            {
                nUp = this.m_nUpperLimit;
                nLow = this.m_nLowerLimit;
            }
            else
            {
                nUp = (sbyte)this.m_nUpperLimit;
                nLow = (sbyte)this.m_nLowerLimit;
            }

            if (nVal > nUp)
            {
                nVal = nUp;
            }
            if (nVal < nLow)
            {
                nVal = nLow;
            }

            // For the signed type the byte cast keeps a negative result as its two's-complement
            // pattern: -2 is stored as 254, which Hex2Int and Hex2Phy read back as -2.
            return (byte)nVal;
        }

        /// <summary>
        /// dataSettingType 1 uses this object's limits and offset, and 2 uses the fixed range -128
        /// to 127 with no offset. 0 or any other value returns 0 without converting. Rounding and
        /// clamping happen in CommonFunc.Phy2HexEx, and the result is an int rather than a byte.
        /// </summary>
        public int Phy2HexEx(double phy, int dataSettingType)
        {
            CommonFunc.DataType eDt = CommonFunc.DataType.SByte;
            if(this.m_nDataType == 0)
            {
                eDt = CommonFunc.DataType.Byte;
            }

            int nVal = 0;
            switch (dataSettingType)
            {
                case 1:
                    nVal = CommonFunc.Phy2HexEx(phy, this.m_nUpperLimit, this.m_nLowerLimit, eDt, this.m_nOffset, this.m_fLsb);
                    break;
                case 2:
                    nVal = CommonFunc.Phy2HexEx(phy, 127, -128, eDt, 0, this.m_fLsb);
                    break;
                case 0:
                    break;
            }

            return nVal;
        }

        /// <summary>
        /// Unlike Hex2PhyStr, this always uses the signed type whatever m_nDataType says, and the
        /// limits come from the caller. Only the LSB and the decimal places are taken from this
        /// object.
        /// </summary>
        public string Hex2PhyStrEX(int hex, int upperlimit, int lowerlimit)
        {
            double dVal = 0;

            // Template 8 to disable offset
            dVal = CommonFunc.Hex2PhyStrEX(hex, upperlimit, lowerlimit, CommonFunc.DataType.SByte, 0, this.m_fLsb);

            return Phy2Str(dVal);
        }

        /// <summary>
        /// m_nDecimalPlaces 0, or any unlisted value, gives a whole number. 1 gives four digits
        /// after the point with no forced leading zero (0.5 becomes .5000), 2 gives three, 3 gives
        /// two and 4 gives one. The text is then cut, not rounded, to five characters: 123.456 with
        /// 3 formats as 123.46 and is cut to 123.4.
        /// </summary>
        public string Phy2Str(double phy)
        {
            string sFmt = "####0";
            switch (this.m_nDecimalPlaces)
            {
                case 0:
                    sFmt = "####0";
                    break;
                case 1:
                    sFmt = ".0000";
                    break;
                case 2:
                    sFmt = "0.000";
                    break;
                case 3:
                    sFmt = "#0.00";
                    break;
                case 4:
                    sFmt = "##0.0";
                    break;
            }

            // A custom format string follows the current culture, so the decimal separator can
            // differ between machines; the character limit below counts it.
            string sConv = phy.ToString(sFmt);

            int nLmt = 5;
            if(phy < 0)
            {
                nLmt = 6;   // マイナス記号分増加
            }

            // -1.5 with decimal places 3 formats as -1.50, five characters, which fits the limit
            // of six and is returned whole.
            if (sConv.Length <= nLmt)
            {
                return sConv;
            }
            else
            {
                return sConv.Substring(0, nLmt);
            }
        }

        /// <summary>
        /// Clamps, offsets and scales through Hex2Phy, then formats and truncates through Phy2Str.
        /// </summary>
        public string Hex2PhyStr(byte hex)
        {
            return Phy2Str(Hex2Phy(hex));
        }

        /// <summary>
        /// The limit getters pass a stored limit through the same conversions as a data byte. In
        /// the Hex2Phy example, the lower limit 128 gives -128 here, and GetLoLimitPhy gives (-128
        /// + 10) * 0.5 = -59.
        /// </summary>
        public int GetLoLimitInt()
        {
            return Hex2Int(this.m_nLowerLimit);
        }

        public double GetLoLimitPhy()
        {
            return Hex2Phy(this.m_nLowerLimit);
        }

        public int GetUpLimitInt()
        {
            return Hex2Int(this.m_nUpperLimit);
        }

        public double GetUpLimitPhy()
        {
            return Hex2Phy(this.m_nUpperLimit);
        }

        /// <summary>
        /// The LSB is formatted like any physical value, so it is also held to five characters: an
        /// LSB of 0.0125 with decimal places 4 shows as 0.0.
        /// </summary>
        public string GetLsbStr()
        {
            return Phy2Str(this.m_fLsb);
        }
    }
}
