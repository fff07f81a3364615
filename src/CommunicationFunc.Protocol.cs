/*
 * Runs one request/response exchange per communication state and handles the replies that identify
 * the connected machine. CommunicationProcess looks up the command-table entry for the current
 * m_State and sizes the frame, either from the table or from GetMessageLength. It then sends the
 * frame, checks the reply's checksum, length, template id and function code, and passes the
 * payload in m_ReceptionBuf to the entry's receive task. GetMacInfTask reads or verifies the model
 * code, model year and unit category, and can store a blank machine-name string whose length later
 * drives GetMacNameEnable, GetMessageLength and GetMacNameTask. Authentication failures pass from
 * GetMacInfTask to GetMacNameTask through m_bMacAuthent_Err, so the info task has to run before
 * the name task.
 */
using System;
using System.Management; // Need to add references

namespace TorsaRo
{
    /// <summary>
    /// CommunicationFunc Class
    /// </summary>
    public partial class CommunicationFunc : CommunicationCommFunc
    {
        #region Protocol functions

        /// <summary>
        /// Get Respons Message Length
        /// </summary>
        /// <param name="data">Data format instance</param>
        /// <returns>Respons Message Length</returns>
        private byte GetMessageLength(FST_Data data)
        {
            // Text cases add up character counts here and then count two bytes per character.
            // Every case, and the default, adds the same fixed 6 on top of its payload size. The
            // byte casts keep only the low 8 bits, so any total above 255 wraps around modulo 256.
            int nSum = 0;
            byte byRet = 0;

            // The size depends only on m_State and on what data currently holds, so the fields
            // read below must already be filled in before the matching command runs.
            switch (m_State)
            {
                // Example: a 10-character machine name with a nonzero unit category gives (10 +
                // 15) * 2 + 6 = 56.
                case CommState.COMM_STATE_MachineName:
                    // In the ROM read stage GetMacInfTask stores this name as blank spaces of the
                    // announced length, so Length here is the length the device reported.
                    nSum += data.m_Info.m_Mac.m_strMacName.Length;
                    // The extra 15 characters match the fixed-width unit name that GetMacNameTask
                    // reads only when the unit category is nonzero, so the two conditions must
                    // stay in step.
                    if (data.m_Info.m_Mac.m_nUnitCategory != 0)
                    {
                        nSum += 15;
                    }
                    return (byte)(nSum * 2 + 6);

                // One payload byte per NeNum entry; for example, NeNum 8 gives 14.
                case CommState.COMM_STATE_TempCommonData1Get:
                case CommState.COMM_STATE_TempCommonData1Read:
                case CommState.COMM_STATE_TempCommonData1Write:
                    return (byte)(data.m_Info.m_Com.m_nNeNum + 6);

                // Same shape as the NeNum case, but sized by ThNum.
                case CommState.COMM_STATE_TempCommonData2Get:
                case CommState.COMM_STATE_TempCommonData2Read:
                case CommState.COMM_STATE_TempCommonData2Write:
                    return (byte)(data.m_Info.m_Com.m_nThNum + 6);

                case CommState.COMM_STATE_Temp1TabName:
                    // Tab-name cases add the lengths of both name strings; for example, 6 and 10
                    // characters give 16 * 2 + 6 = 38.
                    nSum += data.m_Info.m_Tp1.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp1.m_strTabName_E.Length;
                    return (byte)(nSum * 2 + 6);

                // This case packs four names into one message, so their combined length has to
                // keep the total within a byte.
                case CommState.COMM_STATE_Temp1MapName:
                    nSum += data.m_Info.m_Tp1.m_strMap1Name_J.Length;
                    nSum += data.m_Info.m_Tp1.m_strMap1Name_E.Length;
                    nSum += data.m_Info.m_Tp1.m_strMap2Name_J.Length;
                    nSum += data.m_Info.m_Tp1.m_strMap2Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                // Every map state, for both templates and for Get, Read and Write alike, carries a
                // grid of (NeNum + 2) by (ThNum + 2) bytes.
                case CommState.COMM_STATE_Temp1Map1Get:
                case CommState.COMM_STATE_Temp1Map1Read:
                case CommState.COMM_STATE_Temp1Map1Write:
                case CommState.COMM_STATE_Temp1Map2Get:
                case CommState.COMM_STATE_Temp1Map2Read:
                case CommState.COMM_STATE_Temp1Map2Write:
                case CommState.COMM_STATE_Temp2Map1Get:
                case CommState.COMM_STATE_Temp2Map1Read:
                case CommState.COMM_STATE_Temp2Map1Write:
                case CommState.COMM_STATE_Temp2Map2Get:
                case CommState.COMM_STATE_Temp2Map2Read:
                case CommState.COMM_STATE_Temp2Map2Write:
                case CommState.COMM_STATE_Temp2Map3Get:
                case CommState.COMM_STATE_Temp2Map3Read:
                case CommState.COMM_STATE_Temp2Map3Write:
                case CommState.COMM_STATE_Temp2Map4Get:
                case CommState.COMM_STATE_Temp2Map4Read:
                case CommState.COMM_STATE_Temp2Map4Write:
                    // Example: NeNum 8 and ThNum 8 give 10 * 10 = 100, so 106. With 16 and 16, the
                    // product 324 is cut to 68 by the byte cast before the 6 is added.
                    byRet = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
                    return (byte)(byRet + 6);

                case CommState.COMM_STATE_Temp2TabName:
                    nSum += data.m_Info.m_Tp2.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp2.m_strTabName_E.Length;
                    return (byte)(nSum * 2 + 6);

                // Template-2 map names are split over two messages: maps 1 and 2 here, maps 3 and
                // 4 in the next case.
                case CommState.COMM_STATE_Temp2Map1Name:
                    nSum += data.m_Info.m_Tp2.m_strMap1Name_J.Length;
                    nSum += data.m_Info.m_Tp2.m_strMap1Name_E.Length;
                    nSum += data.m_Info.m_Tp2.m_strMap2Name_J.Length;
                    nSum += data.m_Info.m_Tp2.m_strMap2Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp2Map2Name:
                    nSum += data.m_Info.m_Tp2.m_strMap3Name_J.Length;
                    nSum += data.m_Info.m_Tp2.m_strMap3Name_E.Length;
                    nSum += data.m_Info.m_Tp2.m_strMap4Name_J.Length;
                    nSum += data.m_Info.m_Tp2.m_strMap4Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp3TabName:
                    nSum += data.m_Info.m_Tp3.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp3.m_strTabName_E.Length;
                    return (byte)(nSum * 2 + 6);

                // One row of NeNum + 2 bytes; for example, NeNum 8 gives 16.
                case CommState.COMM_STATE_Temp3TabGet:
                case CommState.COMM_STATE_Temp3TabRead:
                case CommState.COMM_STATE_Temp3TabWrite:
                    return (byte)(data.m_Info.m_Com.m_nNeNum + 2 + 6);

                case CommState.COMM_STATE_Temp4DataName:
                    nSum += data.m_Info.m_Tp4.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp4.m_strTabName_E.Length;
                    nSum += data.m_Info.m_Tp4.m_strItemName_J.Length;
                    nSum += data.m_Info.m_Tp4.m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp5DataName:
                    nSum += data.m_Info.m_Tp5.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp5.m_strTabName_E.Length;
                    nSum += data.m_Info.m_Tp5.m_strItemName_J.Length;
                    nSum += data.m_Info.m_Tp5.m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp5DataRead:
                    nSum += data.m_Info.m_Tp6.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp6.m_strTabName_E.Length;
                    nSum += data.m_Info.m_Tp6.m_strSelName_J.Length;
                    nSum += data.m_Info.m_Tp6.m_strSelName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp6DataName:
                    nSum += data.m_Info.m_Tp6.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp6.m_strTabName_E.Length;
                    nSum += data.m_Info.m_Tp6.m_strSelName_J.Length;
                    nSum += data.m_Info.m_Tp6.m_strSelName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp6OptionBtn:
                    nSum += data.m_Info.m_Tp6.m_strSelOpt1_J.Length;
                    nSum += data.m_Info.m_Tp6.m_strSelOpt1_E.Length;
                    nSum += data.m_Info.m_Tp6.m_strSelOpt2_J.Length;
                    nSum += data.m_Info.m_Tp6.m_strSelOpt2_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp7DataName:
                    nSum += data.m_Info.m_Tp7.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp7.m_strTabName_E.Length;
                    nSum += data.m_Info.m_Tp7.m_strItemName_J.Length;
                    nSum += data.m_Info.m_Tp7.m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                // Template-8 names are split over two messages: the tab and table names here, the
                // two index names in the next case.
                case CommState.COMM_STATE_Temp8TabName1:
                    nSum += data.m_Info.m_Tp8.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp8.m_strTabName_E.Length;
                    nSum += data.m_Info.m_Tp8.m_strTableName_J.Length;
                    nSum += data.m_Info.m_Tp8.m_strTableName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp8TabName2:
                    nSum += data.m_Info.m_Tp8.m_strIdx1Name_J.Length;
                    nSum += data.m_Info.m_Tp8.m_strIdx1Name_E.Length;
                    nSum += data.m_Info.m_Tp8.m_strIdx2Name_J.Length;
                    nSum += data.m_Info.m_Tp8.m_strIdx2Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                // Three bytes per NeDivNum entry; for example, 10 entries give 36.
                case CommState.COMM_STATE_Temp8TabManageInf:
                    return (byte)(data.m_Info.m_Tp8.m_nNeDivNum * 3 + 6);

                // Get, Read and Write use one byte per NeDivNum entry, so 10 entries give 16.
                case CommState.COMM_STATE_Temp8TabGet:
                    return (byte)(data.m_Info.m_Tp8.m_nNeDivNum + 6);

                case CommState.COMM_STATE_Temp8TabRead:
                    return (byte)(data.m_Info.m_Tp8.m_nNeDivNum + 6);

                case CommState.COMM_STATE_Temp8TabWrite:
                    return (byte)(data.m_Info.m_Tp8.m_nNeDivNum + 6);

                // Template-9 names are spread over three messages: the tab name with item 1, then
                // items 2 and 3, then items 4 and 5.
                case CommState.COMM_STATE_Temp9TabName:
                    nSum += data.m_Info.m_Tp9.m_strTabName_J.Length;
                    nSum += data.m_Info.m_Tp9.m_strTabName_E.Length;
                    nSum += data.m_Info.m_Tp9.m_strItemName1_J.Length;
                    nSum += data.m_Info.m_Tp9.m_strItemName1_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp9IndexName1:
                    nSum += data.m_Info.m_Tp9.m_strItemName2_J.Length;
                    nSum += data.m_Info.m_Tp9.m_strItemName2_E.Length;
                    nSum += data.m_Info.m_Tp9.m_strItemName3_J.Length;
                    nSum += data.m_Info.m_Tp9.m_strItemName3_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_Temp9IndexName2:
                    nSum += data.m_Info.m_Tp9.m_strItemName4_J.Length;
                    nSum += data.m_Info.m_Tp9.m_strItemName4_E.Length;
                    nSum += data.m_Info.m_Tp9.m_strItemName5_J.Length;
                    nSum += data.m_Info.m_Tp9.m_strItemName5_E.Length;
                    return (byte)(nSum * 2 + 6);

                // The Extra cases index the template arrays with m_TemplateSet - 1, so
                // m_TemplateSet is one-based. It has to be between 1 and the array size before
                // these states run, because 0 would produce index -1.
                case CommState.COMM_STATE_ExtraTemp1TabName:
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_X.m_strLabel.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_X.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Y.m_strLabel.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Y.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strTabName_J.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strTabName_E.Length;
                    return (byte)(nSum * 2 + 6);

                // Map names for the selected extra template come two per message: maps 1 and 2,
                // then maps 3 and 4.
                case CommState.COMM_STATE_ExtraTemp1MapName1:
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strMap1Name_J.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strMap1Name_E.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strMap2Name_J.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strMap2Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp1MapName2:
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strMap3Name_J.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strMap3Name_E.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strMap4Name_J.Length;
                    nSum += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_strMap4Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp1MapComGet:
                case CommState.COMM_STATE_ExtraTemp1MapComRead:
                case CommState.COMM_STATE_ExtraTemp1MapComWrite:
                    // The payload is one byte per X entry plus one per Y entry; for example, 5 and
                    // 7 give 12 + 6 = 18.
                    byRet += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_X.m_nNum;
                    byRet += data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Y.m_nNum;
                    return (byte)(byRet + 6);

                case CommState.COMM_STATE_ExtraTemp1Map1Get:
                case CommState.COMM_STATE_ExtraTemp1Map1Read:
                case CommState.COMM_STATE_ExtraTemp1Map1Write:
                case CommState.COMM_STATE_ExtraTemp1Map2Get:
                case CommState.COMM_STATE_ExtraTemp1Map2Read:
                case CommState.COMM_STATE_ExtraTemp1Map2Write:
                case CommState.COMM_STATE_ExtraTemp1Map3Get:
                case CommState.COMM_STATE_ExtraTemp1Map3Read:
                case CommState.COMM_STATE_ExtraTemp1Map3Write:
                case CommState.COMM_STATE_ExtraTemp1Map4Get:
                case CommState.COMM_STATE_ExtraTemp1Map4Read:
                case CommState.COMM_STATE_ExtraTemp1Map4Write:
                    // Same grid rule as the template-1 map cases, using this template's X and Y
                    // counts: 5 and 7 give 7 * 9 = 63, so 69.
                    byRet = (byte)((data.m_Info.m_ComTp1[m_TemplateSet - 1].m_X.m_nNum + 2) * (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Y.m_nNum + 2));
                    return (byte)(byRet + 6);

                // The first table-name message also carries the table unit, the X label and the X
                // unit; table names 1 to 4 follow two per message.
                case CommState.COMM_STATE_ExtraTemp2TblName1:
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_Tbl.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_X.m_strLabel.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_X.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTabName_J.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTabName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp2TblName2:
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTbl1Name_J.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTbl1Name_E.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTbl2Name_J.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTbl2Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp2TblName3:
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTbl3Name_J.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTbl3Name_E.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTbl4Name_J.Length;
                    nSum += data.m_Info.m_ComTp2[m_TemplateSet - 1].m_strTbl4Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp2TblComGet:
                case CommState.COMM_STATE_ExtraTemp2TblComRead:
                case CommState.COMM_STATE_ExtraTemp2TblComWrite:
                    // One byte per X entry; the ComGet2 case below uses a different size.
                    return (byte)(data.m_Info.m_ComTp2[m_TemplateSet - 1].m_X.m_nNum + 6);

                case CommState.COMM_STATE_ExtraTemp2TblComGet2:
                    // Example: an X count of 10 gives 12 * 2 + 6 = 30, twice the 12-byte row that
                    // the Tbl cases below use.
                    byRet = (byte)(data.m_Info.m_ComTp2[m_TemplateSet - 1].m_X.m_nNum + 2);
                    return (byte)(byRet * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp2Tbl1Get:
                case CommState.COMM_STATE_ExtraTemp2Tbl1Read:
                case CommState.COMM_STATE_ExtraTemp2Tbl1Write:
                case CommState.COMM_STATE_ExtraTemp2Tbl2Get:
                case CommState.COMM_STATE_ExtraTemp2Tbl2Read:
                case CommState.COMM_STATE_ExtraTemp2Tbl2Write:
                case CommState.COMM_STATE_ExtraTemp2Tbl3Get:
                case CommState.COMM_STATE_ExtraTemp2Tbl3Read:
                case CommState.COMM_STATE_ExtraTemp2Tbl3Write:
                case CommState.COMM_STATE_ExtraTemp2Tbl4Get:
                case CommState.COMM_STATE_ExtraTemp2Tbl4Read:
                case CommState.COMM_STATE_ExtraTemp2Tbl4Write:
                    // One row of X count + 2 bytes; an X count of 10 gives 18.
                    return (byte)(data.m_Info.m_ComTp2[m_TemplateSet - 1].m_X.m_nNum + 2 + 6);

                // Item names are split so that item 0 travels with the tab name and the later
                // items go two per message. Items 0 to 9 are read, so m_arItemInfo needs at least
                // ten entries by the ItemName6 state.
                case CommState.COMM_STATE_ExtraTemp3ItemName1:
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_strTabName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_strTabName_E.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[0].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[0].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[0].m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp3ItemName2:
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[1].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[1].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[1].m_strItemName_E.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[2].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[2].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[2].m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp3ItemName3:
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[3].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[3].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[3].m_strItemName_E.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[4].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[4].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[4].m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp3ItemName4:
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[5].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[5].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[5].m_strItemName_E.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[6].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[6].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[6].m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp3ItemName5:
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[7].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[7].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[7].m_strItemName_E.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[8].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[8].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[8].m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp3ItemName6:
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[9].m_ItmData.m_strUnit.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[9].m_strItemName_J.Length;
                    nSum += data.m_Info.m_ComTp3[m_TemplateSet - 1].m_arItemInfo[9].m_strItemName_E.Length;
                    return (byte)(nSum * 2 + 6);

                // Option names are sent in pairs: the tab name with option 1, then options 2 and
                // 3, then options 4 and 5.
                case CommState.COMM_STATE_ExtraTemp4SelName1:
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strTabName_J.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strTabName_E.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt1Name_J.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt1Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp4SelName2:
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt2Name_J.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt2Name_E.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt3Name_J.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt3Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                case CommState.COMM_STATE_ExtraTemp4SelName3:
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt4Name_J.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt4Name_E.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt5Name_J.Length;
                    nSum += data.m_Info.m_ComTp4[m_TemplateSet - 1].m_strOpt5Name_E.Length;
                    return (byte)(nSum * 2 + 6);

                // Any state not listed has no variable payload and gets the fixed 6.
                // CommunicationProcess only asks for a size when the table gives a length of 0.
                default:
                    return 6;
            }
        }

        /// <summary>
        /// Communication Process
        /// </summary>
        /// <param name="data">Data format instance</param>
        private void CommunicationProcess(FST_Data data)
        {
            // Taken before the enable check and the send, so the time passed to ReceivedEndWait
            // counts from before transmission.
            uint dwSttTime = CommonFunc.timeGetTime();
            // The table is indexed by the numeric value of m_State, so it needs an entry at every
            // state's position. A command whose enable check returns false exits just below,
            // sending nothing, touching no error counter and leaving the progress bar unchanged.
            CommandInfo cmdInfo = m_CmdInfo[(int)m_State];

            // Processing that check whether the processing of the command in the commands information table is executed
            if (cmdInfo.fEnable_Init != null && !cmdInfo.fEnable_Init(data))
                return;

            // A table length of 0 means the length is computed from the data. If both directions
            // are variable, they get the same GetMessageLength value for this state, so the reply
            // is expected to be the same size as the request.
            byte send_ml = cmdInfo.send_ml;
            byte recv_ml = cmdInfo.recv_ml;
            if (send_ml == 0)
            {
                // When the Transmission length is a variable
                send_ml = GetMessageLength(data);
            }
            if (recv_ml == 0)
            {
                // When the Respons length is a variable
                recv_ml = GetMessageLength(data);
            }

            // The reply check below compares against this converted code, not against cmdInfo.fc.
            byte byFC = GetFunctionCode(cmdInfo.fc);
            if (!SerialTransmission(send_ml, cmdInfo.ti, byFC))
            {
                // A failed send is counted in m_ErrCntD and returns early, which skips the
                // reception wait and the progress update.
                m_ErrCntD++;
                return;
            }

            // If return packet is received
            if (ReceivedEndWait(dwSttTime, send_ml, recv_ml))
            {
                // AnalyzeData is called before any of the buffer's header fields, the checksum or
                // CalcSum is read by the checks below.
                m_ReceptionBuf.AnalyzeData();
                // If the computed sum differs from the received one, nothing is logged and the
                // receive task is not called.
                if (m_ReceptionBuf.CalcSum() == m_ReceptionBuf.ChkSum)
                {
                    // When the Respons length, a template-id and function code received is normal
                    if (    m_ReceptionBuf.MsgLen == recv_ml
                        && m_ReceptionBuf.TempId == cmdInfo.ti
                        && m_ReceptionBuf.FuncCode == byFC)
                    {
                        // When reception data top-priority-process, processing of the pew data is called
                        if (cmdInfo.fRcvTask != null)
                        {
                            // Runs only after the checksum and all three header fields have
                            // passed. The receive tasks in this file read m_ReceptionBuf.FuncData
                            // and may change m_State or the command queue.
                            cmdInfo.fRcvTask(data);
                        }

                        // Only a reply that passed every check resets the error counters.
                        ErrorCountClear();
                    }
                    else
                    {
                        // All three fields were compared above, but only the first mismatch is
                        // logged, in the order length, template id, function code. Each case adds
                        // one to m_ErrCntC.
                        if (m_ReceptionBuf.MsgLen != recv_ml)
                        {
                            CommonFunc.ErrorLogging("Message Length Not Match");
                        }
                        else if (m_ReceptionBuf.TempId != cmdInfo.ti)
                        {
                            CommonFunc.ErrorLogging("Template Id Not Match");
                        }
                        else
                        {
                            CommonFunc.ErrorLogging("Function Code Not Match");
                        }
                        m_ErrCntC++;
                    }
                }
                else
                {
                    // Checksum failures share the m_ErrCntC counter with header mismatches.
                    m_ErrCntC++;
                }
            }

            // Progress bar updates
            int nTemplateId_H = (cmdInfo.ti & 0xF0) >> 4;
            // Runs whether or not a reply arrived or passed its checks. The high nibble of the
            // template id is compared with the last one seen, so the bar only moves forward.
            if (nTemplateId_H > m_nTemplateIdx)
            {
                // Integer division runs after the multiply. For example, moving from 2 to 5 with a
                // table value of 140 adds 3 * 140 / 14 = 30.
                UpdateProgress((nTemplateId_H - m_nTemplateIdx) * m_nProgressTbl[2] / 14);
                // Storing the new nibble stops later commands in the same template group from
                // adding progress again.
                m_nTemplateIdx = nTemplateId_H;
            }
        }

        #endregion

        #region Get information functions

        /// <summary>
        /// 'Get MAC Information' Task Processing
        /// </summary>
        /// <param name="data">Data format instance</param>
        private void GetMacInfTask(FST_Data data)
        {
            // Cleared on every info reply; GetMacNameTask reads this flag later to decide whether
            // to show the authentication message.
            m_bMacAuthent_Err = false;

            // In the ROM read stage the reply sets the machine identity in data; in every other
            // stage it is checked against the identity data already holds.
            if (m_TransmissionStage == TransmissionStateCase.ROMRead)
            {
                // Copy model code
                CopyArray(m_ReceptionBuf.FuncData, data.m_Info.m_Mac.m_arModelCode, data.m_Info.m_Mac.m_arModelCode.Length);

                // Form to Model Year date information
                byte byYear = m_ReceptionBuf.FuncData[4];
                // Byte 4 is a year offset from 2000, so 0 to 255 map to January 1 of the years
                // 2000 to 2255. Bytes 5 and 6 give the unit category and the name length, and the
                // name is stored as that many spaces so that GetMacNameEnable, GetMessageLength
                // and GetMacNameTask can size the follow-up name request.
                data.m_Info.m_Mac.m_dtModelYear = new DateTime(2000 + byYear, 1, 1);

                // Get Unit Category
                data.m_Info.m_Mac.m_nUnitCategory = m_ReceptionBuf.FuncData[5];

                // Get MAC Name Length
                data.m_Info.m_Mac.m_strMacName = new string(' ', m_ReceptionBuf.FuncData[6]);

                // Check Unit information and model code
                if (!m_arUnitID[0])
                {
                    // Applies only while m_arUnitID[0] is false. A default model year together
                    // with four zero model-code bytes counts as no machine remembered yet, so this
                    // reply becomes the reference; otherwise the reply must match the remembered
                    // year and all four code bytes.
                    if (m_dtModelYear == new DateTime(1, 1, 1) && (m_arModelCode[0] == (byte)0 && m_arModelCode[1] == (byte)0 && m_arModelCode[2] == (byte)0 && m_arModelCode[3] == (byte)0))
                    {
                        // Memory of the 1st unit
                        m_dtModelYear = data.m_Info.m_Mac.m_dtModelYear;
                        // Copied into the instance fields so that later replies are compared
                        // against this first one.
                        CopyArray(data.m_Info.m_Mac.m_arModelCode, m_arModelCode, m_arModelCode.Length);
                    }
                    else if (   m_dtModelYear != data.m_Info.m_Mac.m_dtModelYear
                             || m_arModelCode[0] != data.m_Info.m_Mac.m_arModelCode[0]
                             || m_arModelCode[1] != data.m_Info.m_Mac.m_arModelCode[1]
                             || m_arModelCode[2] != data.m_Info.m_Mac.m_arModelCode[2]
                             || m_arModelCode[3] != data.m_Info.m_Mac.m_arModelCode[3])
                    {
                        // A mismatch shows the unit authentication message and stops by setting
                        // m_State directly, before the duplicate check can run.
                        CommunicationCommFunc.FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_UNIT_Authent_Err);

                        // Error stop operation instructions
                        m_State = CommState.COMM_STATE_STOP;
                        return;
                    }
                }

                // Check whether there are duplicates in MAC Information
                if (DbControl.CheckMacExist(data.m_Info.m_Mac.m_arModelCode, data.m_Info.m_Mac.m_dtModelYear, data.m_Info.m_Mac.m_nUnitCategory))
                {
                    // Error MAC registration: There is a duplicate MAC information
                    CommunicationCommFunc.FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_MacRegist_Err);

                    // When m_arUnitID[0] is set, a duplicate machine stops the whole operation;
                    // otherwise the run moves on to the next unit. In both cases the rest of this
                    // task is skipped.
                    if (m_arUnitID[0])
                    {
                        // Error stop operation instructions
                        m_State = CommState.COMM_STATE_STOP;
                        return;
                    }
                    else
                    {
                        //Instructions to move to the next unit
                        m_State = CommState.COMM_STATE_NEXT_UNIT;
                        return;
                    }
                }
            }
            else
            {
                // Verify MAC Information

                for (int i = 0; i < 4; i++)
                {
                    // Compares reply bytes 0 to 3 with the stored model code; the first difference
                    // sets the flag and ends the loop.
                    if (m_ReceptionBuf.FuncData[i] != data.m_Info.m_Mac.m_arModelCode[i])
                    {
                        m_bMacAuthent_Err = true;
                        break;
                    }
                }
                byte byYear = m_ReceptionBuf.FuncData[4];
                // On a year mismatch the stored year is replaced with the received one, so the
                // message built in GetMacNameTask shows the connected machine's year.
                if (data.m_Info.m_Mac.m_dtModelYear != new DateTime(2000 + byYear, 1, 1))
                {
                    data.m_Info.m_Mac.m_dtModelYear = new DateTime(2000 + byYear, 1, 1);
                    m_bMacAuthent_Err = true;
                }
                // Byte 5, the unit category, is compared but not stored.
                if (data.m_Info.m_Mac.m_nUnitCategory != m_ReceptionBuf.FuncData[5])
                {
                    m_bMacAuthent_Err = true;
                }
                // All three checks run before this point, so one flag covers a mismatch in any of
                // them.
                if (m_bMacAuthent_Err)
                {
                    // communication retry
                    CommStateClear();
                    // The queue is emptied and refilled with only a name request and a stop. The
                    // name reply, with the flag still set, can therefore report the error as the
                    // last exchange before stopping.
                    CommStateEnqueue(CommState.COMM_STATE_MachineName);
                    CommStateEnqueue(CommState.COMM_STATE_STOP);
                }
            }
        }

        #endregion

        #region 'Get MAC name' functions

        /// <summary>
        /// 'Get MAC Name' Enable Judgment
        /// </summary>
        /// <param name="data">Data format instance</param>
        /// <returns></returns>
        private bool GetMacNameEnable(FST_Data data)
        {
            // Returns false only for an empty name, meaning the info reply announced a length of
            // 0; a string's Length is never negative, so this test matches only zero.
            if (data.m_Info.m_Mac.m_strMacName.Length <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// 'Get MAC Name' Task Processing
        /// </summary>
        /// <param name="data">Data format instance</param>
        private void GetMacNameTask(FST_Data data)
        {
            // The placeholder length set in GetMacInfTask gives the number of characters to read,
            // the same count GetMessageLength used to size this reply.
            int nLength = data.m_Info.m_Mac.m_strMacName.Length;
            // Offset into FuncData. ConvertToString advances it by reference, so the unit name
            // below is read starting right after the machine name.
            int nFuncByte = 0;

            CommunicationCommFunc.CheckReverse(m_ReceptionBuf.FuncData, nFuncByte);
            string strGet = CommunicationCommFunc.ConvertToString(m_ReceptionBuf.FuncData, nLength, ref nFuncByte);
            data.m_Info.m_Mac.m_strMacName = strGet;

            // Unit name search
            if (data.m_Info.m_Mac.m_nUnitCategory != 0)
            {
                // A fixed 15-character field, matching the 15 added in GetMessageLength. Trim
                // strips padding from both ends. When the category is 0, the unit name keeps
                // whatever value it had before.
                strGet = CommunicationCommFunc.ConvertToString(m_ReceptionBuf.FuncData, 15, ref nFuncByte);
                data.m_Info.m_Mac.m_strUnitName = strGet.Trim();
            }

            // MAC information is updated to the display form
            if (m_CbFunc != null)
            {
                // The callback receives the machine info after both names are filled in, together
                // with m_arUnitID.
                m_CbFunc(data.m_Info.m_Mac, m_arUnitID);
            }

            // The flag comes from the verification branch of GetMacInfTask.
            if (m_bMacAuthent_Err)
            {
                string strErrMsg;

                // The text is the year, the machine name and the unit name joined by " --- "; with
                // an empty unit name it ends in " --- ".
                strErrMsg = data.m_Info.m_Mac.m_dtModelYear.Year.ToString() + " --- ";
                strErrMsg += data.m_Info.m_Mac.m_strMacName + " --- ";
                strErrMsg += data.m_Info.m_Mac.m_strUnitName;

                // Read and write stages each show their own message id; any other stage shows
                // nothing, even with the flag set.
                if (m_TransmissionStage == TransmissionStateCase.E2PRead)
                {
                    CommunicationCommFunc.FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_MacAuthent_Err, strErrMsg);
                    return;
                }
                if (m_TransmissionStage == TransmissionStateCase.E2PWrite)
                {
                    CommunicationCommFunc.FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_MacAuthent_Err2, strErrMsg);
                    return;
                }
            }
        }

        #endregion
    }
}
