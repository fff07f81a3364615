/*
 * Decodes the reply frames in m_ReceptionBuf for extended template 3, in both the 3_1 and 3_2
 * layouts, into the shared FST_Data structure, and encodes 3_1 item values back into
 * m_TransmissionBuf. Reception happens in stages. A management-info task reads the item count, the
 * per-item scaling fields and the byte length of every text field, and stores each length as a
 * space-filled placeholder string. The item-name tasks then read those placeholder lengths to know
 * how many bytes each text field takes, and replace the placeholders with the real text. Each
 * item-name task after the first has an Enable check that returns false when the item count leaves
 * no items for it. Every method picks its slot as m_TemplateSet - 1 and reads payload from
 * funcData starting at offset 5.
 */
namespace TorsaRo
{
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        /// <summary>
        /// Parses the management reply for the selected 3_1 slot. From funcData[5] the layout is
        /// the item count, then the tab-name J length and the tab-name E length. After that come 13
        /// bytes per item: type 1, LSB 4, offset 2, decimal places 1, unit length 1, lower limit 1,
        /// upper limit 1, name J length 1, name E length 1. Example: with two items, item 0
        /// occupies funcData[8..20] and item 1 occupies funcData[21..33].
        /// </summary>
        private void GetExTp3ManageInfTask(FST_Data data)
        {
            // This method never reads the bytes before offset 5.
            int index = 5;

            // m_TemplateSet is one-based, so a value of 1 selects element 0 and a value of 0 would
            // index -1 and throw.
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            // This count drives the loop below and all the later Enable checks for this slot.
            info.m_nItemNum = m_ReceptionBuf.funcData[index++];

            // Only the length is known at this stage, so the tab name is stored as that many
            // spaces. GetExTp3ItemName1Task later reads the Length back as the byte count to
            // decode, then overwrites the placeholder with the real text.
            info.m_strTabName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
            info.m_strTabName_E = new string(' ', m_ReceptionBuf.funcData[index++]);

            // Loops over the announced count. Items 0 to 9 are parsed. Any index past 9 falls to
            // the default case, which reads nothing and leaves index where it is.
            for (short i = 0; i < info.m_nItemNum; ++i)
            {

                // The element is fetched for every i before the switch, so m_arItemInfo must be at
                // least as long as the item count, even for indices that the default case ignores.
                ItemInfo itemInfo = info.m_arItemInfo[i];
                // Every case from 0 to 9 performs the same reads in the same order. The case
                // labels only limit parsing to the first ten items.
                switch (i)
                {
                    case 0:
                        // The data type is the first byte of each item block, for example
                        // funcData[8] for item 0 and funcData[21] for item 1.
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        // ConvertToLsb receives the current index by value and does not move it,
                        // so the next line steps past the four LSB bytes by hand. Dropping that
                        // step would shift every later field of every item.
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        // C# evaluates arguments left to right, so the first argument is the byte
                        // at the lower offset. For item 0 that is funcData[13], followed by
                        // funcData[14].
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        // The unit, and the two item names below, are stored as space placeholders
                        // whose Length carries their byte counts to the later item-name tasks.
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        // In the 3_1 layout the lower and upper limits are one byte each, unlike
                        // the two-byte limits of the 3_2 layout.
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        // Both name lengths are the last two bytes of the item block, so the next
                        // item begins right after the E name length.
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 1:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 2:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 3:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 4:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 5:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 6:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 7:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 8:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    case 9:
                        itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                        index += 4;
                        itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_ItmData.m_nLowerLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_ItmData.m_nUpperLimit = m_ReceptionBuf.funcData[index++];
                        itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);
                        itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);
                        break;
                    // Items beyond the tenth are skipped without moving index, so any bytes they
                    // occupy stay unread.
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// 拡張テンプレート3_1 アイテム名１受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3ItemName1Task(FST_Data data)
        {
            // Reads the real text for the tab names and for item 0's unit and names. The lengths
            // come from the placeholders set by GetExTp3ManageInfTask, so that task must already
            // have run on this slot. Otherwise the lengths describe an older reply.
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int tabNameJLength = info.m_strTabName_J.Length;
            int tabNameELength = info.m_strTabName_E.Length;
            // All five lengths are captured before any assignment, because each assignment below
            // replaces the placeholder that holds a length.
            int unitLength = info.m_arItemInfo[0].m_ItmData.m_strUnit.Length;
            int nameJLength = info.m_arItemInfo[0].m_strItemName_J.Length;
            int nameELength = info.m_arItemInfo[0].m_strItemName_E.Length;

            string wkStr = "";
            // Text starts again at funcData[5] in this reply. Index is passed by ref so each
            // ConvertToString call can continue where the previous one stopped. The fields must
            // therefore be read in packing order: tab J, tab E, unit, name J, name E.
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, tabNameJLength, ref index);
            info.m_strTabName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, tabNameELength, ref index);
            info.m_strTabName_E = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, unitLength, ref index);
            info.m_arItemInfo[0].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, nameJLength, ref index);
            info.m_arItemInfo[0].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, nameELength, ref index);
            info.m_arItemInfo[0].m_strItemName_E = wkStr;
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名２受信処理有効判定
        /// </summary>
        /// <param name="data">各種情報構造体</param>
        private bool GetExTp3ItemName2Enable(FST_Data data)
        {
            // Items 1 and 2 travel in the second name reply, which is needed only when there is
            // more than one item. A count of 0 or 1 returns false.
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum <= 1)
            {
                return false; // アイテム１が限度数
            }
            return true;
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名２受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3ItemName2Task(FST_Data data)
        {
            // Handles the text for items 1 and 2 from one reply. Item 2's lengths are read before
            // the count check below, so m_arItemInfo[2] and its strings must exist even when only
            // two items are in use.
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int unit1Length = info.m_arItemInfo[1].m_ItmData.m_strUnit.Length;
            int name1JLength = info.m_arItemInfo[1].m_strItemName_J.Length;
            int name1ELength = info.m_arItemInfo[1].m_strItemName_E.Length;
            int unit2Length = info.m_arItemInfo[2].m_ItmData.m_strUnit.Length;
            int name2JLength = info.m_arItemInfo[2].m_strItemName_J.Length;
            int name2ELength = info.m_arItemInfo[2].m_strItemName_E.Length;

            string wkStr = "";
            // Offset restarts at 5 for this reply, and item 1's unit is the first field.
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, unit1Length, ref index);
            info.m_arItemInfo[1].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1JLength, ref index);
            info.m_arItemInfo[1].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1ELength, ref index);
            info.m_arItemInfo[1].m_strItemName_E = wkStr;
            // With exactly two items the reply carries only item 1's text. With three or more,
            // item 2's unit and names follow right after item 1's, with index already advanced
            // past them.
            if (info.m_nItemNum > 2) // アイテム数が２なら終了
            {
                wkStr = ConvertToString(m_ReceptionBuf.funcData, unit2Length, ref index);
                info.m_arItemInfo[2].m_ItmData.m_strUnit = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2JLength, ref index);
                info.m_arItemInfo[2].m_strItemName_J = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2ELength, ref index);
                info.m_arItemInfo[2].m_strItemName_E = wkStr;
            }
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名３受信処理有効判定
        /// </summary>
        /// <param name="data">各種情報構造体</param>
        private bool GetExTp3ItemName3Enable(FST_Data data)
        {
            // Items 3 and 4 are needed only when the count exceeds 3. Example: a count of 4
            // returns true and GetExTp3ItemName3Task reads item 3 only. A count of 3 returns false
            // because items 0 to 2 were covered by the first two replies.
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum <= 3)
            {
                return false; // アイテム２が限度数
            }
            return true;
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名３受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3ItemName3Task(FST_Data data)
        {
            // Handles the text for items 3 and 4. As in the item-2 task, item 4's lengths are read
            // unconditionally, so m_arItemInfo[4] must exist even when the count is 4.
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int unit1Length = info.m_arItemInfo[3].m_ItmData.m_strUnit.Length;
            int name1JLength = info.m_arItemInfo[3].m_strItemName_J.Length;
            int name1ELength = info.m_arItemInfo[3].m_strItemName_E.Length;
            int unit2Length = info.m_arItemInfo[4].m_ItmData.m_strUnit.Length;
            int name2JLength = info.m_arItemInfo[4].m_strItemName_J.Length;
            int name2ELength = info.m_arItemInfo[4].m_strItemName_E.Length;

            string wkStr = "";
            // Each reply has its own offset, so index restarts at 5 rather than continuing from
            // the previous reply.
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, unit1Length, ref index);
            info.m_arItemInfo[3].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1JLength, ref index);
            info.m_arItemInfo[3].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1ELength, ref index);
            info.m_arItemInfo[3].m_strItemName_E = wkStr;
            // Item 4's text is present and read only when a fifth item exists, that is, when the
            // count is above 4.
            if (info.m_nItemNum > 4) //アイテム数が４なら終了
            {
                wkStr = ConvertToString(m_ReceptionBuf.funcData, unit2Length, ref index);
                info.m_arItemInfo[4].m_ItmData.m_strUnit = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2JLength, ref index);
                info.m_arItemInfo[4].m_strItemName_J = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2ELength, ref index);
                info.m_arItemInfo[4].m_strItemName_E = wkStr;
            }
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名４受信処理有効判定
        /// </summary>
        /// <param name="data">各種情報構造体</param>
        private bool GetExTp3ItemName4Enable(FST_Data data)
        {
            // Items 5 and 6 ride in this reply, so this returns true only for counts of 6 or more.
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum <= 5)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名４受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3ItemName4Task(FST_Data data)
        {
            // Handles the text for items 5 and 6. Item 6's lengths are read before the count
            // check, so that entry must exist even when the count is 6.
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int unit1Length = info.m_arItemInfo[5].m_ItmData.m_strUnit.Length;
            int name1JLength = info.m_arItemInfo[5].m_strItemName_J.Length;
            int name1ELength = info.m_arItemInfo[5].m_strItemName_E.Length;
            int unit2Length = info.m_arItemInfo[6].m_ItmData.m_strUnit.Length;
            int name2JLength = info.m_arItemInfo[6].m_strItemName_J.Length;
            int name2ELength = info.m_arItemInfo[6].m_strItemName_E.Length;

            string wkStr = "";
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, unit1Length, ref index);
            info.m_arItemInfo[5].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1JLength, ref index);
            info.m_arItemInfo[5].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1ELength, ref index);
            info.m_arItemInfo[5].m_strItemName_E = wkStr;
            // A count of 6 ends with item 5. A count of 7 or more also reads item 6 from the bytes
            // right after item 5's names.
            if (info.m_nItemNum > 6) //アイテム数が６なら終了
            {
                wkStr = ConvertToString(m_ReceptionBuf.funcData, unit2Length, ref index);
                info.m_arItemInfo[6].m_ItmData.m_strUnit = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2JLength, ref index);
                info.m_arItemInfo[6].m_strItemName_J = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2ELength, ref index);
                info.m_arItemInfo[6].m_strItemName_E = wkStr;
            }
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名５受信処理有効判定
        /// </summary>
        /// <param name="data">各種情報構造体</param>
        private bool GetExTp3ItemName5Enable(FST_Data data)
        {
            // Items 7 and 8 ride in this reply, so this returns true only for counts of 8 or more.
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum <= 7)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名５受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3ItemName5Task(FST_Data data)
        {
            // Handles the text for items 7 and 8. Item 8's lengths are read unconditionally, so
            // that entry must exist even when the count is 8.
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int unit1Length = info.m_arItemInfo[7].m_ItmData.m_strUnit.Length;
            int name1JLength = info.m_arItemInfo[7].m_strItemName_J.Length;
            int name1ELength = info.m_arItemInfo[7].m_strItemName_E.Length;
            int unit2Length = info.m_arItemInfo[8].m_ItmData.m_strUnit.Length;
            int name2JLength = info.m_arItemInfo[8].m_strItemName_J.Length;
            int name2ELength = info.m_arItemInfo[8].m_strItemName_E.Length;

            string wkStr = "";
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, unit1Length, ref index);
            info.m_arItemInfo[7].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1JLength, ref index);
            info.m_arItemInfo[7].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1ELength, ref index);
            info.m_arItemInfo[7].m_strItemName_E = wkStr;
            // A count of 8 stops after item 7. A count of 9 or more continues with item 8's unit
            // and names.
            if (info.m_nItemNum > 8) //アイテム数が８なら終了
            {
                wkStr = ConvertToString(m_ReceptionBuf.funcData, unit2Length, ref index);
                info.m_arItemInfo[8].m_ItmData.m_strUnit = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2JLength, ref index);
                info.m_arItemInfo[8].m_strItemName_J = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2ELength, ref index);
                info.m_arItemInfo[8].m_strItemName_E = wkStr;
            }
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名６受信処理有効判定
        /// </summary>
        /// <param name="data">各種情報構造体</param>
        private bool GetExTp3ItemName6Enable(FST_Data data)
        {
            // Item 9 is the tenth and last item the 3_1 management parser fills in, so this
            // returns true only for counts of 10 or more.
            if (data.m_Info.m_ComTp3[m_TemplateSet - 1].m_nItemNum <= 9)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 拡張テンプレート3_1 アイテム名６受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3ItemName6Task(FST_Data data)
        {
            // Only item 9 is left for this reply, so there is no second block and no count check.
            CommonTemplate3Info info = data.m_Info.m_ComTp3[m_TemplateSet - 1];
            int unit1Length = info.m_arItemInfo[9].m_ItmData.m_strUnit.Length;
            int name1JLength = info.m_arItemInfo[9].m_strItemName_J.Length;
            int name1ELength = info.m_arItemInfo[9].m_strItemName_E.Length;

            string wkStr = "";
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, unit1Length, ref index);
            info.m_arItemInfo[9].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1JLength, ref index);
            info.m_arItemInfo[9].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1ELength, ref index);
            info.m_arItemInfo[9].m_strItemName_E = wkStr;
        }

        /// <summary>
        /// 拡張テンプレート3_1 値設定受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3DataTask(FST_Data data)
        {
            // Stores the received values in the m_Base copy of the slot, while ReadExTp3DataTask
            // fills the m_User copy from the same layout.
            CommonTemplate3Data setVal = data.m_Base.m_ComTp3[m_TemplateSet - 1];
            // The value count sits at funcData[4], ahead of the values, which start at funcData[5]
            // with one byte each.
            int itemNum = m_ReceptionBuf.funcData[4];

            // Copies at most ten values. Example: a count of 3 fills elements 0 to 2 from
            // funcData[5..7] and leaves elements 3 to 9 as they were. A count of 0 copies nothing.
            for (int i = 0; i < 10 && i < itemNum; ++i)
            {
                setVal.m_arItemData[i] = m_ReceptionBuf.funcData[5 + i];
            }
        }

        /// <summary>
        /// 拡張テンプレート3_1 点検時のデータ受信処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp3DataTask(FST_Data data)
        {
            // Uses the same layout as GetExTp3DataTask, but the values land in m_User, the copy
            // that WriteExTp3DataInit later sends.
            CommonTemplate3Data readVal = data.m_User.m_ComTp3[m_TemplateSet - 1];
            int itemNum = m_ReceptionBuf.funcData[4];

            // The loop stops at ten whatever the received count. Example: a count of 12 copies
            // only funcData[5..14].
            for (int i = 0; i < 10 && i < itemNum; ++i)
            {
                readVal.m_arItemData[i] = m_ReceptionBuf.funcData[5 + i];
            }
        }

        /// <summary>
        /// 拡張テンプレート3_1 書き込み(FST_Data->送信バッファ)処理
        /// </summary>
        /// <param name="data"></param>
        private bool WriteExTp3DataInit(FST_Data data)
        {
            // Builds the outgoing frame from the m_User values in the layout the read tasks parse:
            // the count at byte 4 and the values from byte 5.
            CommonTemplate3Data setVal = data.m_User.m_ComTp3[m_TemplateSet - 1];
            // Ten values are sent every time, whatever m_nItemNum says for this slot.
            int itemNum = 10;
            int iIndex = 0;

            // The command and subcommand bytes are written as zero.
            m_TransmissionBuf.funcData[iIndex++] = 0;   // M:コマンド
            m_TransmissionBuf.funcData[iIndex++] = 0;   // L:サブコマンド
            // Bytes 2 and 3 are stepped over without being written, so whatever they already hold
            // stays in the frame.
            iIndex++;   // コマンド固有番号(タイマ)
            iIndex++;   // コマンド固有番号(シーケンス番号)
            // Byte 4 carries the count of 10, matching the funcData[4] position the read tasks
            // take their count from.
            m_TransmissionBuf.funcData[iIndex++] = (byte)itemNum;    // コマンド固有番号(補助データ)
            // dataLength counts only the ten value bytes, not the five header bytes before them.
            m_TransmissionBuf.dataLength = itemNum;   // コマンド固有番号(後続できたデータ数)
            for (int i = 0; i < itemNum; ++i)
            {
                // Values are written to funcData[5..14], one byte each, in element order.
                m_TransmissionBuf.funcData[iIndex++] = setVal.m_arItemData[i];
            }
            // Returns true on every path.
            return true;
        }

        /// <summary>
        /// 拡張テンプレート3_2 管理情報受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3_2ManageInfTask(FST_Data data)
        {
            // Parses the management reply for the selected 3_2 slot with the same header as the
            // 3_1 parser. Each item block here is 15 bytes because the lower and upper limits take
            // two bytes each. Example: with two items, item 0 spans funcData[8..22] and item 1
            // spans funcData[23..37].
            int index = 5;

            // Reads from the separate m_ComTp3_2 array, using the same one-based m_TemplateSet
            // index.
            CommonTemplate3_2Info info = data.m_Info.m_ComTp3_2[m_TemplateSet - 1];
            // This count drives the loop below and the later 3_2 Enable checks.
            info.m_nItemNum = m_ReceptionBuf.funcData[index++];

            // These space placeholders carry the tab-name byte counts to GetExTp3_2ItemName1Task,
            // which reads their Length before replacing them.
            info.m_strTabName_J = new string(' ', m_ReceptionBuf.funcData[index++]);    // タブ名_J
            info.m_strTabName_E = new string(' ', m_ReceptionBuf.funcData[index++]);    // タブ名_E

            // Unlike the 3_1 parser there is no ten-item switch. The array length is the only cap.
            for (short i = 0; i < info.m_nItemNum; ++i)
            {
                // When the count exceeds the array size, parsing stops instead of indexing past
                // the end, and the remaining bytes stay unread.
                if (i >= info.m_arItemInfo.Length) break;
                ItemInfoEx itemInfo = info.m_arItemInfo[i];
                itemInfo.m_ItmData.m_nDataType = m_ReceptionBuf.funcData[index++];      // データ種類
                // The LSB takes the next four bytes. Index is advanced separately on the following
                // line because the call does not move it.
                itemInfo.m_ItmData.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, index);
                index += 4;
                // Arguments are evaluated left to right, so the lower-offset byte comes first. For
                // item 0 those are funcData[13] and funcData[14].
                itemInfo.m_ItmData.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
                itemInfo.m_ItmData.m_nDecimalPlaces = m_ReceptionBuf.funcData[index++];  // 小数点部表示桁
                // The unit length is stored as a placeholder string for the later name tasks.
                itemInfo.m_ItmData.m_strUnit = new string(' ', m_ReceptionBuf.funcData[index++]);     // 単位
                // These limits are two bytes each, passed in buffer order. For item 0 the lower
                // limit uses funcData[17..18] and the upper limit uses funcData[19..20].
                itemInfo.m_ItmData.m_nLowerLimit = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);  // 設定値下限値
                itemInfo.m_ItmData.m_nUpperLimit = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);  // 設定値上限値
                // The two name lengths close the 15-byte block, so the next item starts right
                // after the E length.
                itemInfo.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[index++]);           // 各アイテム名_J
                itemInfo.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[index++]);           // 各アイテム名_E
            };
        }

        /// <summary>
        /// 拡張テンプレート3_2 アイテム名１受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3_2ItemName1Task(FST_Data data)
        {
            // Mirrors the 3_1 first name task on the 3_2 slot. It reads the tab names and item 0's
            // unit and names, using lengths left by GetExTp3_2ManageInfTask, which must have run
            // first.
            CommonTemplate3_2Info info = data.m_Info.m_ComTp3_2[m_TemplateSet - 1];
            int tabNameJLength = info.m_strTabName_J.Length;
            int tabNameELength = info.m_strTabName_E.Length;
            // All lengths are captured before the assignments below overwrite the placeholders
            // that hold them.
            int unitLength = info.m_arItemInfo[0].m_ItmData.m_strUnit.Length;
            int nameJLength = info.m_arItemInfo[0].m_strItemName_J.Length;
            int nameELength = info.m_arItemInfo[0].m_strItemName_E.Length;

            string wkStr = "";
            // This reply's text starts at funcData[5]. Each by-ref call continues from where the
            // previous field ended, so the read order must match the packing order.
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, tabNameJLength, ref index);
            info.m_strTabName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, tabNameELength, ref index);
            info.m_strTabName_E = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, unitLength, ref index);
            info.m_arItemInfo[0].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, nameJLength, ref index);
            info.m_arItemInfo[0].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, nameELength, ref index);
            info.m_arItemInfo[0].m_strItemName_E = wkStr;
        }

        /// <summary>
        /// 拡張テンプレート3_2 アイテム名２受信処理有効判定
        /// </summary>
        /// <param name="data">各種情報構造体</param>
        private bool GetExTp3_2ItemName2Enable(FST_Data data)
        {
            // The second 3_2 name reply holds items 1 and 2, so it is needed only for counts above
            // 1.
            if (data.m_Info.m_ComTp3_2[m_TemplateSet - 1].m_nItemNum <= 1)
            {
                return false; // アイテム１が限度数
            }
            return true;
        }

        /// <summary>
        /// 拡張テンプレート3_2 アイテム名２受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3_2ItemName2Task(FST_Data data)
        {
            // Handles the text for items 1 and 2 of the 3_2 slot. Item 2's lengths are read before
            // the count check, so m_arItemInfo[2] must exist even when the count is 2.
            CommonTemplate3_2Info info = data.m_Info.m_ComTp3_2[m_TemplateSet - 1];
            int unit1Length = info.m_arItemInfo[1].m_ItmData.m_strUnit.Length;
            int name1JLength = info.m_arItemInfo[1].m_strItemName_J.Length;
            int name1ELength = info.m_arItemInfo[1].m_strItemName_E.Length;
            int unit2Length = info.m_arItemInfo[2].m_ItmData.m_strUnit.Length;
            int name2JLength = info.m_arItemInfo[2].m_strItemName_J.Length;
            int name2ELength = info.m_arItemInfo[2].m_strItemName_E.Length;

            string wkStr = "";
            // The offset restarts at 5 for this reply.
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, unit1Length, ref index);
            info.m_arItemInfo[1].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1JLength, ref index);
            info.m_arItemInfo[1].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1ELength, ref index);
            info.m_arItemInfo[1].m_strItemName_E = wkStr;
            // Item 2's fields follow item 1's directly and are read only when the count is above
            // 2.
            if (info.m_nItemNum > 2) //アイテム数が２なら終了
            {
                wkStr = ConvertToString(m_ReceptionBuf.funcData, unit2Length, ref index);
                info.m_arItemInfo[2].m_ItmData.m_strUnit = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2JLength, ref index);
                info.m_arItemInfo[2].m_strItemName_J = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2ELength, ref index);
                info.m_arItemInfo[2].m_strItemName_E = wkStr;
            }
        }

        /// <summary>
        /// 拡張テンプレート3_2 アイテム名３受信処理有効判定
        /// </summary>
        /// <param name="data">各種情報構造体</param>
        private bool GetExTp3_2ItemName3Enable(FST_Data data)
        {
            // Items 3 and 4 are needed only for counts above 3. Example: a count of 4 returns true
            // and only item 3 is read.
            if (data.m_Info.m_ComTp3_2[m_TemplateSet - 1].m_nItemNum <= 3)
            {
                return false; // アイテム２が限度数
            }
            return true;
        }

        /// <summary>
        /// 拡張テンプレート3_2 アイテム名３受信処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp3_2ItemName3Task(FST_Data data)
        {
            // Handles the text for items 3 and 4 of the 3_2 slot. Item 4's lengths are read
            // unconditionally, so that entry must exist even when the count is 4.
            CommonTemplate3_2Info info = data.m_Info.m_ComTp3_2[m_TemplateSet - 1];
            int unit1Length = info.m_arItemInfo[3].m_ItmData.m_strUnit.Length;
            int name1JLength = info.m_arItemInfo[3].m_strItemName_J.Length;
            int name1ELength = info.m_arItemInfo[3].m_strItemName_E.Length;
            int unit2Length = info.m_arItemInfo[4].m_ItmData.m_strUnit.Length;
            int name2JLength = info.m_arItemInfo[4].m_strItemName_J.Length;
            int name2ELength = info.m_arItemInfo[4].m_strItemName_E.Length;

            string wkStr = "";
            // Each reply is parsed from its own offset 5, independent of the previous reply.
            int index = 5;

            wkStr = ConvertToString(m_ReceptionBuf.funcData, unit1Length, ref index);
            info.m_arItemInfo[3].m_ItmData.m_strUnit = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1JLength, ref index);
            info.m_arItemInfo[3].m_strItemName_J = wkStr;
            wkStr = ConvertToString(m_ReceptionBuf.funcData, name1ELength, ref index);
            info.m_arItemInfo[3].m_strItemName_E = wkStr;
            // Item 4's text follows item 3's and is read only when a fifth item exists.
            if (info.m_nItemNum > 4) //アイテム数が４なら終了
            {
                wkStr = ConvertToString(m_ReceptionBuf.funcData, unit2Length, ref index);
                info.m_arItemInfo[4].m_ItmData.m_strUnit = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2JLength, ref index);
                info.m_arItemInfo[4].m_strItemName_J = wkStr;
                wkStr = ConvertToString(m_ReceptionBuf.funcData, name2ELength, ref index);
                info.m_arItemInfo[4].m_strItemName_E = wkStr;
            }
        }

        /// <summary>
        /// 拡張テンプレート3_2 アイテム名４受信処理有効判定
        /// </summary>
        /// <param name="data">各種情報構造体</param>
        private bool GetExTp3_2ItemName4Enable(FST_Data data)
        {
            // Items 5 and 6 of the 3_2 slot are needed only for counts of 6 or more, so lower
            // counts return false.
            if (data.m_Info.m_ComTp3_2[m_TemplateSet - 1].m_nItemNum <= 5)
            {
                return false;
            }
            return true;
        }
    }
}
