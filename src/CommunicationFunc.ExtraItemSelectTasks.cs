/*
 * Decodes reply payloads for two kinds of per-template setting data, a list of numeric items (Tp3)
 * and a selection among named options (Tp4), into the FST_Data tables, and builds the outgoing
 * payload that writes them back. Each template is fetched in stages. A management task first
 * stores every text length as a string of that many spaces, and the later name tasks read those
 * Length values to know how many bytes to decode for each field. The Enable methods gate the later
 * name stages on the item or option count, so the stages must run in order for the same
 * m_TemplateSet, which every method uses as a 1-based slot index. Received values go into m_Base
 * or m_User, writes are taken from m_User, and the remaining methods gate the extra-tool query and
 * check for ECU shutdown by an exchange chosen from m_arUnitID[0].
 */
namespace TorsaRo
{
    public partial class CommunicationFunc : CommunicationCommFunc
    {
        /// <summary>
        /// Parses the Tp3 management reply. FuncData[0] is the item count, [1] and [2] are the byte
        /// lengths of the two tab names, and from index 3 each item takes a fixed 13-byte record,
        /// so item i starts at 3 + 13 * i. Only text lengths are stored here; the text itself
        /// arrives later through the ItemName tasks.
        /// </summary>
        private void GetExTp3ManageInfTask(FST_Data data)
        {
            // m_TemplateSet is 1-based here and in every method below: template 1 maps to slot 0,
            // and a value of 0 would index -1.
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            info.m_nItemNum = m_ReceptionBuf.FuncData[0];
            // The string of spaces carries nothing but its Length, which GetExTp3ItemName1Task
            // reads back as the number of bytes to decode for this name.
            info.m_strTabName_J = new string(' ', m_ReceptionBuf.FuncData[1]);
            info.m_strTabName_E = new string(' ', m_ReceptionBuf.FuncData[2]);
            // Only the first m_nItemNum entries are touched; entries past the count keep whatever
            // they held before.
            for (short i = 0; i < info.m_nItemNum; i++)
            {
                ItemInfo item = info.m_arItemInfo[i];
                // Each case reads the same record at its own base offset: type, LSB, offset,
                // decimal places, unit length, lower limit, upper limit, J-name length and E-name
                // length. Indexes above 9 match no case and set nothing.
                switch (i)
                {
                    case 0:                        
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[3];
                        // The LSB is built from the bytes starting at index 4, and the next field
                        // read is at 8, so the record reserves indexes 4 to 7 for it.
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 4);
                        // ConvertToOffset combines the offset from two consecutive bytes, 8 and 9.
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[8], m_ReceptionBuf.FuncData[9]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[10];
                        // Unit and name texts are recorded as lengths only, like the tab names,
                        // and the ItemName task covering this item fills them in later.
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[11]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[12];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[13];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[14]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[15]);
                        break;

                    // Item 1 starts at 3 + 13 * 1 = 16, so its LSB begins at 17 and its offset
                    // uses 21 and 22; each later case shifts every index by another 13.
                    case 1:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[16];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 17);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[21], m_ReceptionBuf.FuncData[22]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[23];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[24]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[25];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[26];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[27]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[28]);
                        break;

                    case 2:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[29];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 30);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[34], m_ReceptionBuf.FuncData[35]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[36];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[37]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[38];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[39];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[40]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[41]);
                        break;

                    case 3:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[42];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 43);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[47], m_ReceptionBuf.FuncData[48]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[49];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[50]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[51];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[52];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[53]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[54]);
                        break;

                    case 4:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[55];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 56);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[60], m_ReceptionBuf.FuncData[61]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[62];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[63]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[64];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[65];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[66]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[67]);
                        break;

                    case 5:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[68];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 69);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[73], m_ReceptionBuf.FuncData[74]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[75];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[76]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[77];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[78];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[79]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[80]);
                        break;

                    case 6:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[81];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 82);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[86], m_ReceptionBuf.FuncData[87]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[88];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[89]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[90];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[91];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[92]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[93]);
                        break; 

                    case 7:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[94];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 95);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[99], m_ReceptionBuf.FuncData[100]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[101];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[102]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[103];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[104];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[105]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[106]);
                        break;

                    case 8:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[107];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 108);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[112], m_ReceptionBuf.FuncData[113]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[114];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[115]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[116];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[117];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[118]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[119]);
                        break;

                    // Item 9 is the last record: it starts at 3 + 13 * 9 = 120 and ends with its
                    // E-name length at 132.
                    case 9:
                        item.m_ItmData.m_nDataType = m_ReceptionBuf.FuncData[120];
                        item.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 121);
                        item.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[125], m_ReceptionBuf.FuncData[126]);
                        item.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.FuncData[127];
                        item.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.FuncData[128]);
                        item.m_ItmData.m_nLowerLimit = m_ReceptionBuf.FuncData[129];
                        item.m_ItmData.m_nUpperLimit = m_ReceptionBuf.FuncData[130];
                        item.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[131]);
                        item.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[132]);
                        break;                    
                }
            }  
        }        
    
        /// <summary>
        /// Decodes the first text reply: J tab name, E tab name, then item 0's unit, J name and E
        /// name, packed back to back in that order. It must run after GetExTp3ManageInfTask,
        /// because each field's byte count comes from the placeholder lengths that task stored.
        /// </summary>
        private void GetExTp3ItemName1Task(FST_Data data)
        {
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            // All lengths are read before any placeholder is replaced by decoded text, so each
            // count still comes from the management reply.
            int iTabJSize = info.m_strTabName_J.Length;
            int iTabESize = info.m_strTabName_E.Length;
            int iUnitSize0 = info.m_arItemInfo[0].m_ItmData.m_strUnit.Length;
            int iNameJSize0 = info.m_arItemInfo[0].m_strItemName_J.Length;
            int iNameESize0 = info.m_arItemInfo[0].m_strItemName_E.Length;
            string strTemp;
            // iIdx is passed by reference to every ConvertToString call, so the read position
            // carries from one field to the next; reordering the calls would shift every later
            // field.
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iTabJSize, ref iIdx);
                info.m_strTabName_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iTabESize, ref iIdx);
                info.m_strTabName_E = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize0, ref iIdx);
                info.m_arItemInfo[0].m_ItmData.m_strUnit = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize0, ref iIdx);
                info.m_arItemInfo[0].m_strItemName_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize0, ref iIdx);
                info.m_arItemInfo[0].m_strItemName_E = strTemp;
            }
        }

        /// <summary>
        /// Allows the second text stage only when item 1 exists. With an m_nItemNum of 1, all item
        /// text came with the first stage.
        /// </summary>
        private bool GetExTp3ItemName2Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum > 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decodes unit, J name and E name for item 1, then for item 2 if it exists, from one
        /// payload starting at index 0. Example: with m_nItemNum = 2 the check below fails, and
        /// only item 1's three fields are read.
        /// </summary>
        private void GetExTp3ItemName2Task(FST_Data data)
        {
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            // Item 2's lengths are read even when item 2 is absent; in that case they are simply
            // not used.
            int iUnitSize1 = info.m_arItemInfo[1].m_ItmData.m_strUnit.Length;
            int iNameJSize1 = info.m_arItemInfo[1].m_strItemName_J.Length;
            int iNameESize1 = info.m_arItemInfo[1].m_strItemName_E.Length;
            int iUnitSize2 = info.m_arItemInfo[2].m_ItmData.m_strUnit.Length;
            int iNameJSize2 = info.m_arItemInfo[2].m_strItemName_J.Length;
            int iNameESize2 = info.m_arItemInfo[2].m_strItemName_E.Length;
            string strTemp;
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize1, ref iIdx);
                info.m_arItemInfo[1].m_ItmData.m_strUnit = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize1, ref iIdx);
                info.m_arItemInfo[1].m_strItemName_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize1, ref iIdx);
                info.m_arItemInfo[1].m_strItemName_E = strTemp;

                // Item 2 is index 2, so it exists only when the count is at least 3.
                if (info.m_nItemNum > 2)
                {
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize2, ref iIdx);
                    info.m_arItemInfo[2].m_ItmData.m_strUnit = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize2, ref iIdx);
                    info.m_arItemInfo[2].m_strItemName_J = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize2, ref iIdx);
                    info.m_arItemInfo[2].m_strItemName_E = strTemp;
                }
            }
        }

        /// <summary>
        /// Items are carried two per stage as pairs (1,2), (3,4), (5,6), (7,8), then item 9 alone,
        /// so each Enable checks whether the first item of its pair exists. Example: m_nItemNum = 4
        /// enables stages 2 and 3, stage 3 reads item 3 but skips item 4, and stage 4, which needs
        /// more than 5, stays off.
        /// </summary>
        private bool GetExTp3ItemName3Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum > 3)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same layout as stage 2, shifted to items 3 and 4; the payload index restarts at 0 for
        /// each stage.
        /// </summary>
        private void GetExTp3ItemName3Task(FST_Data data)
        {
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int iUnitSize3 = info.m_arItemInfo[3].m_ItmData.m_strUnit.Length;
            int iNameJSize3 = info.m_arItemInfo[3].m_strItemName_J.Length;
            int iNameESize3 = info.m_arItemInfo[3].m_strItemName_E.Length;
            int iUnitSize4 = info.m_arItemInfo[4].m_ItmData.m_strUnit.Length;
            int iNameJSize4 = info.m_arItemInfo[4].m_strItemName_J.Length;
            int iNameESize4 = info.m_arItemInfo[4].m_strItemName_E.Length;
            string strTemp;
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize3, ref iIdx);
                info.m_arItemInfo[3].m_ItmData.m_strUnit = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize3, ref iIdx);
                info.m_arItemInfo[3].m_strItemName_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize3, ref iIdx);
                info.m_arItemInfo[3].m_strItemName_E = strTemp;


                // Item 4 exists only when the count is at least 5.
                if (info.m_nItemNum > 4)
                {
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize4, ref iIdx);
                    info.m_arItemInfo[4].m_ItmData.m_strUnit = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize4, ref iIdx);
                    info.m_arItemInfo[4].m_strItemName_J = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize4, ref iIdx);
                    info.m_arItemInfo[4].m_strItemName_E = strTemp;
                }
            }            
        }

        /// <summary>
        /// Stage 4 covers items 5 and 6 and needs item 5, that is, a count of 6 or more.
        /// </summary>
        private bool GetExTp3ItemName4Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum > 5)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decodes items 5 and 6 in the same back-to-back order as the earlier stages, each field's
        /// byte count taken from its placeholder.
        /// </summary>
        private void GetExTp3ItemName4Task(FST_Data data)
        {
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int iUnitSize5 = info.m_arItemInfo[5].m_ItmData.m_strUnit.Length;
            int iNameJSize5 = info.m_arItemInfo[5].m_strItemName_J.Length;
            int iNameESize5 = info.m_arItemInfo[5].m_strItemName_E.Length;
            int iUnitSize6 = info.m_arItemInfo[6].m_ItmData.m_strUnit.Length;
            int iNameJSize6 = info.m_arItemInfo[6].m_strItemName_J.Length;
            int iNameESize6 = info.m_arItemInfo[6].m_strItemName_E.Length;
            string strTemp;
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize5, ref iIdx);
                info.m_arItemInfo[5].m_ItmData.m_strUnit = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize5, ref iIdx);
                info.m_arItemInfo[5].m_strItemName_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize5, ref iIdx);
                info.m_arItemInfo[5].m_strItemName_E = strTemp;

                if (info.m_nItemNum > 6)
                {
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize6, ref iIdx);
                    info.m_arItemInfo[6].m_ItmData.m_strUnit = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize6, ref iIdx);
                    info.m_arItemInfo[6].m_strItemName_J = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize6, ref iIdx);
                    info.m_arItemInfo[6].m_strItemName_E = strTemp;
                }
            }            
        }

        /// <summary>
        /// Stage 5 covers items 7 and 8 and needs a count of at least 8.
        /// </summary>
        private bool GetExTp3ItemName5Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum > 7)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decodes items 7 and 8; item 8 is read only when the count reaches 9.
        /// </summary>
        private void GetExTp3ItemName5Task(FST_Data data)
        {
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int iUnitSize7 = info.m_arItemInfo[7].m_ItmData.m_strUnit.Length;
            int iNameJSize7 = info.m_arItemInfo[7].m_strItemName_J.Length;
            int iNameESize7 = info.m_arItemInfo[7].m_strItemName_E.Length;
            int iUnitSize8 = info.m_arItemInfo[8].m_ItmData.m_strUnit.Length;
            int iNameJSize8 = info.m_arItemInfo[8].m_strItemName_J.Length;
            int iNameESize8 = info.m_arItemInfo[8].m_strItemName_E.Length;
            string strTemp;
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize7, ref iIdx);
                info.m_arItemInfo[7].m_ItmData.m_strUnit = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize7, ref iIdx);
                info.m_arItemInfo[7].m_strItemName_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize7, ref iIdx);
                info.m_arItemInfo[7].m_strItemName_E = strTemp;


                if (info.m_nItemNum > 8)
                {
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize8, ref iIdx);
                    info.m_arItemInfo[8].m_ItmData.m_strUnit = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize8, ref iIdx);
                    info.m_arItemInfo[8].m_strItemName_J = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize8, ref iIdx);
                    info.m_arItemInfo[8].m_strItemName_E = strTemp;
                }                
            }
        }

        /// <summary>
        /// The last stage covers item 9 alone, so it needs the full count of 10.
        /// </summary>
        private bool GetExTp3ItemName6Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum > 9)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decodes only item 9's three texts; it has no partner, since the management records stop
        /// at index 9.
        /// </summary>
        private void GetExTp3ItemName6Task(FST_Data data)
        {
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int iUnitSize9 = info.m_arItemInfo[9].m_ItmData.m_strUnit.Length;
            int iNameJSize9 = info.m_arItemInfo[9].m_strItemName_J.Length;
            int iNameESize9 = info.m_arItemInfo[9].m_strItemName_E.Length;
            string strTemp;
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iUnitSize9, ref iIdx);
                info.m_arItemInfo[9].m_ItmData.m_strUnit = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameJSize9, ref iIdx);
                info.m_arItemInfo[9].m_strItemName_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iNameESize9, ref iIdx);
                info.m_arItemInfo[9].m_strItemName_E = strTemp;
            }
        }

        /// <summary>
        /// Stores the received item values into the m_Base copy; ReadExTp3DataTask fills the m_User
        /// copy from the same layout.
        /// </summary>
        private void GetExTp3DataTask(FST_Data data)
        {
            CommonTemplate3Data fstData = data.m_Base.m_ComTp3[m_TemplateSet - 1];
            // Exactly ten values are copied whatever m_nItemNum is, one per item slot by position.
            for (int i = 0; i < 10; i++)
            {
                fstData.m_arItemData[i] = m_ReceptionBuf.FuncData[i];
            }
        }

        /// <summary>
        /// Fills the m_User copy, which WriteExTp3DataInit later sends back.
        /// </summary>
        private void ReadExTp3DataTask(FST_Data data)
        {
            CommonTemplate3Data fstData = data.m_User.m_ComTp3[m_TemplateSet - 1];
            for (int i = 0; i < 10; i++)
            {
                fstData.m_arItemData[i] = m_ReceptionBuf.FuncData[i];
            }
        }

        /// <summary>
        /// Builds the write payload from the m_User copy using the same ten positions the read
        /// tasks fill, so a value read into slot i goes back out at index i.
        /// </summary>
        private bool WriteExTp3DataInit(FST_Data data)
        {
            CommonTemplate3Data fstData = data.m_User.m_ComTp3[m_TemplateSet - 1];
            for (int i = 0; i < 10; i++)
            {
                m_TransmissionBuf.FuncData[i] = fstData.m_arItemData[i];
            }
            // Always reports success; nothing here can reject the payload.
            return true;
        }

        /// <summary>
        /// Parses the Tp4 management reply. FuncData[0] is the option count, and indexes 1 to 12
        /// are byte lengths of the J and E tab names and of options 1 to 5. The lengths are stored
        /// as space strings for the SelName tasks to read back.
        /// </summary>
        private void GetExTp4ManageInfTask(FST_Data data)
        {
            CommonTemplate4Info info = data.m_Info.m_ComTp4[m_TemplateSet - 1];
            info.m_nSelNum = m_ReceptionBuf.FuncData[0];
            // Length bytes come in J-then-E pairs: the tab at 1 and 2, and option n at 2n + 1 and
            // 2n + 2, so option 5 uses 11 and 12.
            info.m_strTabName_J = new string(' ', m_ReceptionBuf.FuncData[1]);
            info.m_strTabName_E = new string(' ', m_ReceptionBuf.FuncData[2]);
            info.m_strOpt1Name_J = new string(' ', m_ReceptionBuf.FuncData[3]);
            info.m_strOpt1Name_E = new string(' ', m_ReceptionBuf.FuncData[4]);
            info.m_strOpt2Name_J = new string(' ', m_ReceptionBuf.FuncData[5]);
            info.m_strOpt2Name_E = new string(' ', m_ReceptionBuf.FuncData[6]);
            info.m_strOpt3Name_J = new string(' ', m_ReceptionBuf.FuncData[7]);
            info.m_strOpt3Name_E = new string(' ', m_ReceptionBuf.FuncData[8]);
            info.m_strOpt4Name_J = new string(' ', m_ReceptionBuf.FuncData[9]);
            info.m_strOpt4Name_E = new string(' ', m_ReceptionBuf.FuncData[10]);
            info.m_strOpt5Name_J = new string(' ', m_ReceptionBuf.FuncData[11]);
            info.m_strOpt5Name_E = new string(' ', m_ReceptionBuf.FuncData[12]);
        }

        /// <summary>
        /// Decodes the tab names and then option 1's names from one payload, in that order. It
        /// needs GetExTp4ManageInfTask to have run first for the byte counts.
        /// </summary>
        private void GetExTp4SelName1Task(FST_Data data)
        {
            CommonTemplate4Info info = data.m_Info.m_ComTp4[m_TemplateSet - 1];
            int iTabJSize = info.m_strTabName_J.Length;
            int iTabESize = info.m_strTabName_E.Length;
            int iOpt1JSize = info.m_strOpt1Name_J.Length;
            int iOpt1ESize = info.m_strOpt1Name_E.Length;
            string strTemp;
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iTabJSize, ref iIdx);
                info.m_strTabName_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iTabESize, ref iIdx);
                info.m_strTabName_E = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt1JSize, ref iIdx);
                info.m_strOpt1Name_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt1ESize, ref iIdx);
                info.m_strOpt1Name_E = strTemp;
            }
        }

        /// <summary>
        /// Decodes option 2's names always, and option 3's only when the count exceeds 2. This
        /// stage itself has no count check for option 2.
        /// </summary>
        private void GetExTp4SelName2Task(FST_Data data)
        {
            CommonTemplate4Info info = data.m_Info.m_ComTp4[m_TemplateSet - 1];
            int iOpt2JSize = info.m_strOpt2Name_J.Length;
            int iOpt2ESize = info.m_strOpt2Name_E.Length;
            int iOpt3JSize = info.m_strOpt3Name_J.Length;
            int iOpt3ESize = info.m_strOpt3Name_E.Length;
            string strTemp;
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt2JSize, ref iIdx);
                info.m_strOpt2Name_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt2ESize, ref iIdx);
                info.m_strOpt2Name_E = strTemp;

                // Example: with m_nSelNum = 3, options 2 and 3 are both read here, and
                // GetExTp4SelName3Enble returns false, so no later stage runs.
                if (info.m_nSelNum > 2)
                {
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt3JSize, ref iIdx);
                    info.m_strOpt3Name_J = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt3ESize, ref iIdx);
                    info.m_strOpt3Name_E = strTemp;
                }
            }
        }

        /// <summary>
        /// After option 1, options are paired as (2,3) and (4,5), so the third stage runs only when
        /// option 4 exists, that is, a count above 3.
        /// </summary>
        private bool GetExTp4SelName3Enble(FST_Data data)
        {
            if (data.m_Info.m_ComTp4[m_TemplateSet - 1].m_nSelNum > 3)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decodes option 4's names, then option 5's when the count exceeds 4, with the read index
        /// restarting at 0.
        /// </summary>
        private void GetExTp4SelName3Task(FST_Data data)
        {
            CommonTemplate4Info info = data.m_Info.m_ComTp4[m_TemplateSet - 1];
            int iOpt4JSize = info.m_strOpt4Name_J.Length;
            int iOpt4ESize = info.m_strOpt4Name_E.Length;
            int iOpt5JSize = info.m_strOpt5Name_J.Length;
            int iOpt5ESize = info.m_strOpt5Name_E.Length;
            string strTemp;
            int iIdx = 0;

            {
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt4JSize, ref iIdx);
                info.m_strOpt4Name_J = strTemp;
                strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt4ESize, ref iIdx);
                info.m_strOpt4Name_E = strTemp;

                if (info.m_nSelNum > 4)
                {
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt5JSize, ref iIdx);
                    info.m_strOpt5Name_J = strTemp;
                    strTemp = ConvertToString(m_ReceptionBuf.FuncData, iOpt5ESize, ref iIdx);
                    info.m_strOpt5Name_E = strTemp;
                }
            }
        }

        /// <summary>
        /// The current choice is a single value at index 0; this fills the m_Base copy.
        /// </summary>
        private void GetExTp4SelDataTask(FST_Data data)
        {
            data.m_Base.m_ComTp4[m_TemplateSet - 1].m_nSelData = m_ReceptionBuf.FuncData[0];
        }

        /// <summary>
        /// Fills the m_User copy, which WriteExTp4SelDataInit sends.
        /// </summary>
        private void ReadExTp4SelDataTask(FST_Data data)
        {
            data.m_User.m_ComTp4[m_TemplateSet - 1].m_nSelData = m_ReceptionBuf.FuncData[0];
        }

        /// <summary>
        /// Places the user's choice at index 0, matching where the read tasks take it from; always
        /// returns true.
        /// </summary>
        private bool WriteExTp4SelDataInit(FST_Data data)
        {
            CommonTemplate4Data ComTempData = data.m_User.m_ComTp4[m_TemplateSet - 1];
            m_TransmissionBuf.FuncData[0] = ComTempData.m_nSelData;
            return true;
        }

        /// <summary>
        /// Blocks the extra-tool query when unit flag 0 is set, the same flag ECU_Shut_Check uses
        /// to choose the single-unit exchange.
        /// </summary>
        private bool GetExtraToolInfEnable(FST_Data data)
        {
            // DFS101以下は実装しない
            if(m_arUnitID[0])
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hands the reception data, the m_arExtraSetting array and a count of 4 to CopyArray.
        /// </summary>
        private void GetExtraToolInfTask(FST_Data data)
        {
            CopyArray(m_ReceptionBuf.FuncData, data.m_Info.m_Mac.m_arExtraSetting,
                4);
        }

        /// <summary>
        /// Picks the shutdown check by unit flag 0: set means the single-unit serial exchange, and
        /// clear means probing the highest selected unit. The initial true is overwritten on both
        /// paths.
        /// </summary>
        private bool ECU_Shut_Check()
        {
            bool bRet = true;

            if (m_arUnitID[0])
            {
                // DFS101までは昔の仕様
                bRet = ECU_Shut_SingleUnit_Check();
            }
            else
            {
                // DFS201以後は新しくした仕様
                bRet = ECU_Shut_MultiUnit_Check();
            }
            return bRet;
        }
        
        ///<summary>
        ///Stu21指定以上のECU通信停止通知
        ///<returns>送信成功判定値(有効データ：true、無効データ：false)</returns>
        ///</summary>
        private bool ECU_Shut_MultiUnit_Check()
        {
            int iEcuIdx = 0;
            // Scans flags 5 down to 1 for the highest set one, and index 0 is never checked, so
            // m_arUnitID must hold at least six entries. Example: with flags set at 0 and 2, the
            // loop stops at i = 2 and gives iEcuIdx 2.
            for( int i = 5 ; i > 0 ; i-- )
            {
                if (m_arUnitID[i])
                {
                    iEcuIdx = i;
                    break;
                }
            }

            // Error counts are cleared before the probe, and also on the early-return path below.
            ErrorCountClear();

            // No flag from 1 to 5 is set, so there is no other unit to probe and the check passes.
            if (iEcuIdx <= 0)
            {
                // DFS101のみ選択している場合
                return true;
            }

            // The unit index is one below the flag index, so flag 2 probes unit 1. A false result
            // from FSTCommUnit makes this return true, while a reply makes it return false.
            if (!FSTCommUnit(iEcuIdx - 1, 0, false) )
            {
                // ECUはShutDown中で通信に応答がない
                return true;
            }

            return false;
        }

        ///<summary>
        ///Stu21指定以下のECU通信停止通知(DFS101)
        ///<returns>送信成功判定値(有効データ：true、無効データ：false)</returns>
        ///</summary>
        private bool ECU_Shut_SingleUnit_Check()
        {
            // bRet stays false unless the wait fails with an error count raised, so a normal reply
            // leaves the shutdown unconfirmed.
            bool bRet = false;

            {
                // The time is taken before sending, so ReceivedEndWait measures its timeout from
                // the moment of transmission.
                uint iTime = CommonFunc.timeGetTime();
                byte byTbl = 6;
                byte byCmd = 15;
                byte byInf = 0;

                // 送信
                if (!SerialTransmission(byTbl, byCmd, byInf))
                {
                    // Shut_Down通信中
                    return true;
                }

                // The reply is expected under the next table number, byTbl + 1, which is 7 here.
                if (!ReceivedEndWait(iTime, byTbl, (byte)(byTbl + 1)))
                {
                    // 応答なしタイムオーバー
                    if (m_ErrCntA > 0 || m_ErrCntB > 0)
                    {
                        ErrorCountClear();  // ECUが返すNoresponseは無視する;

                        // DFS101が通信を返さないから、ECUがシャットダウン中だと判断する
                        bRet = true;
                    }
                }
            }
            // Outcomes: a failed send gives true; a timeout with counter A or B raised gives true
            // after the counts are cleared; a timeout with neither raised, or a received reply,
            // gives false.
            return bRet;
        }
    }
}
