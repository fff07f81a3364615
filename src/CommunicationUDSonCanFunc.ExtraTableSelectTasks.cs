/*
 * Decodes received function-data frames into the template 3_2, 4 and 2_2 settings of a project,
 * and encodes user values back into transmission frames, always for the slot m_TemplateSet - 1, so
 * m_TemplateSet must be at least 1. Readers share m_ReceptionBuf.funcData, where byte 4 carries a
 * payload byte count and the payload starts at byte 5. Writers fill the shared m_TransmissionBuf
 * the same way: zeros in bytes 0–1, bytes 2–3 left untouched, the byte count in byte 4 and the
 * values from byte 5. The management-info readers store each string's byte length as a run of that
 * many spaces, and the later name readers use those Lengths as byte counts, so the management
 * frame must be decoded before the name frames. Get methods fill m_Info or m_Base, Read methods
 * fill m_User, Write methods serialise m_User, and the Enable methods decide from a count or flag
 * whether an optional frame applies.
 */
using System;
using Kvaser.CanLib;

namespace TorsaRo
{
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        #region **********メンバー定義[テンプレート3_2 共通情報]**********

        /// <summary>
        /// ・テンプレート3_2 設定情報を取得して反映させる(リスト、項目名4＆5)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp3_2ItemName4Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/

            // テンプレート
            CommonTemplate3_2Info template = data.m_Info.m_ComTp3_2[m_TemplateSet - 1];
            
            // 項目名4
            int itemUnitBytesCnt4   = template.m_arItemInfo[5].m_ItmData.m_strUnit.Length;
            // The current Length of each string is used as the number of bytes to read for it. All
            // counts for item indices 5 and 6 are therefore captured before any of those strings
            // is replaced below.
            int itemJNameBytesCnt4  = template.m_arItemInfo[5].m_strItemName_J.Length;
            int itemENameBytesCnt4  = template.m_arItemInfo[5].m_strItemName_E.Length;

            // 項目名5
            int itemUnitBytesCnt5   = template.m_arItemInfo[6].m_ItmData.m_strUnit.Length;
            // Counts for item index 6 are taken even when the item count is 6 or less. In that
            // case they are simply left unused.
            int itemJNameBytesCnt5  = template.m_arItemInfo[6].m_strItemName_J.Length;
            int itemENameBytesCnt5  = template.m_arItemInfo[6].m_strItemName_E.Length;

            string  stringBuf   = "";
            // Payload bytes start at offset 5. Item index 5's unit, Japanese name and English name
            // follow back to back in that order, and the order here must match the frame.
            int     index       = 5;

            // バイト数分の文字列取り出し(項目単位[4])
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemUnitBytesCnt4, ref index);
            // Replaces the placeholder with the decoded text. index is passed by ref, so the next
            // read continues from wherever this call left it.
            template.m_arItemInfo[5].m_ItmData.m_strUnit = stringBuf;

            // バイト数分の文字列取り出し(項目名J[4])
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemJNameBytesCnt4, ref index);
            template.m_arItemInfo[5].m_strItemName_J = stringBuf;

            // バイト数分の文字列取り出し(項目名E[4])
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemENameBytesCnt4, ref index);
            template.m_arItemInfo[5].m_strItemName_E = stringBuf;

            // 項目数が7以上のとき
            if (template.m_nItemNum > 6)
            {
                // バイト数分の文字列取り出し(項目単位[5])
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemUnitBytesCnt5, ref index);
                // Item index 6 exists only when the item count is at least 7. For example, with
                // m_nItemNum = 6 only index 5's three strings are read, and index 6 keeps its
                // previous values.
                template.m_arItemInfo[6].m_ItmData.m_strUnit = stringBuf;

                // バイト数分の文字列取り出し(項目名J[5])
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemJNameBytesCnt5, ref index);
                template.m_arItemInfo[6].m_strItemName_J = stringBuf;

                // バイト数分の文字列取り出し(項目名E[5])
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemENameBytesCnt5, ref index);
                template.m_arItemInfo[6].m_strItemName_E = stringBuf;
            }
        }

        /// <summary>
        /// ・テンプレート3_2 設定情報を取得して反映させる(リスト、項目名5)の有効無効判定
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        /// <returns>「ajustFlag = true : 修正が適用された、ajustFlag = false : 修正が適用されていない」情報を返す</returns>
        private bool GetExTp3_2ItemName5Enable(FST_Data data)
        {
            // Returns true only for item counts of 8 or more (7 gives false, 8 gives true). That
            // is exactly when item index 7, which GetExTp3_2ItemName5Task reads without a check,
            // exists.
            if (data.m_Info.m_ComTp3_2[m_TemplateSet - 1].m_nItemNum <= 7)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ・テンプレート3_2 設定情報を取得して反映させる(リスト、項目名5)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp3_2ItemName5Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/

            // テンプレート
            CommonTemplate3_2Info template = data.m_Info.m_ComTp3_2[m_TemplateSet - 1];
            // 項目名7
            int itemUnitBytesCnt7   = template.m_arItemInfo[7].m_ItmData.m_strUnit.Length;
            // As in the item-4 reader, the current Lengths serve as byte counts, here for item
            // indices 7 and 8.
            int itemJNameBytesCnt7  = template.m_arItemInfo[7].m_strItemName_J.Length;
            int itemENameBytesCnt7  = template.m_arItemInfo[7].m_strItemName_E.Length;

            // 項目名8
            int itemUnitBytesCnt8   = template.m_arItemInfo[8].m_ItmData.m_strUnit.Length;
            int itemJNameBytesCnt8  = template.m_arItemInfo[8].m_strItemName_J.Length;
            int itemENameBytesCnt8  = template.m_arItemInfo[8].m_strItemName_E.Length;

            string  stringBuf   = "";
            // Reading restarts at byte 5 because this is a separate frame whose payload again
            // begins there.
            int     index       = 5;

            // バイト数分の文字列取り出し(項目単位[7])
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemUnitBytesCnt7, ref index);
            template.m_arItemInfo[7].m_ItmData.m_strUnit = stringBuf;

            // バイト数分の文字列取り出し(項目名J[7])
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemJNameBytesCnt7, ref index);
            template.m_arItemInfo[7].m_strItemName_J = stringBuf;

            // バイト数分の文字列取り出し(項目名E[7])
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemENameBytesCnt7, ref index);
            template.m_arItemInfo[7].m_strItemName_E = stringBuf;

            // 項目数が9以上のとき
            if (template.m_nItemNum > 8)
            {
                // バイト数分の文字列取り出し(項目単位[8])
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemUnitBytesCnt8, ref index);
                // Index 8 is read only for counts of 9 or more. With exactly 8 items the frame
                // holds only index 7's unit and names.
                template.m_arItemInfo[8].m_ItmData.m_strUnit = stringBuf;

                // バイト数分の文字列取り出し(項目名J[8])
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemJNameBytesCnt8, ref index);
                template.m_arItemInfo[8].m_strItemName_J = stringBuf;

                // バイト数分の文字列取り出し(項目名E[8])
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemENameBytesCnt8, ref index);
                template.m_arItemInfo[8].m_strItemName_E = stringBuf;
            }
        }
        
        /// <summary>
        /// ・テンプレート3_2 設定情報を取得して反映させる(リスト、項目名6)の有効無効判定
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        /// <returns>「ajustFlag = true : 修正が適用された、ajustFlag = false : 修正が適用されていない」情報を返す</returns>
        private bool GetExTp3_2ItemName6Enable(FST_Data data)
        {
            // True only when m_nItemNum is 10 or more. That is when item index 9, which
            // GetExTp3_2ItemName6Task reads unconditionally, exists.
            if (data.m_Info.m_ComTp3_2[m_TemplateSet - 1].m_nItemNum <= 9)
            {
                return false;
            }
            return true;
        }   
        
        /// <summary>
        /// ・テンプレート3_2 設定情報を取得して反映させる(リスト、項目名6)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp3_2ItemName6Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate3_2Info template  = data.m_Info.m_ComTp3_2[m_TemplateSet - 1];
            // Only item index 9 is decoded from this frame, so its three byte counts define the
            // whole layout.
            int itemUnitBytesCnt            = template.m_arItemInfo[9].m_ItmData.m_strUnit.Length;
            int itemJNameBytesCnt           = template.m_arItemInfo[9].m_strItemName_J.Length;
            int itemENameBytesCnt           = template.m_arItemInfo[9].m_strItemName_E.Length;

            /**********/
            string  stringBuf   = "";
            int     index       = 5;
            // Unit, Japanese name and English name are read in that order from byte 5. Each read
            // starts where the previous ConvertToString call left index.
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemUnitBytesCnt, ref index);
            template.m_arItemInfo[9].m_ItmData.m_strUnit = stringBuf;
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemJNameBytesCnt, ref index);
            template.m_arItemInfo[9].m_strItemName_J = stringBuf;
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, itemENameBytesCnt, ref index);
            template.m_arItemInfo[9].m_strItemName_E = stringBuf;
        }

        /// <summary>
        /// ・テンプレート3_2 設定情報を取得して反映させる(データ、データ配列)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp3_2DataTask(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate3_2Data baseStaTemplate   = data.m_Base.m_ComTp3_2[m_TemplateSet - 1];
            // Byte 4 gives the number of payload bytes, and each value takes two of them. For
            // example, a count of 6 yields three values, from bytes 5–6, 7–8 and 9–10.
            int                   numBytesCnt       = m_ReceptionBuf.funcData[4];
            int                   index             = 0;

            /**********/
            for (int inPos = 0; inPos < numBytesCnt; inPos += 2)
            {
                // Filling stops once m_arItemData is full. A frame carrying more pairs than the
                // array holds has only its leading pairs stored, and the rest are ignored.
                if (index >= baseStaTemplate.m_arItemData.Length)
                {
                    break;
                }
                // The byte at 5 + inPos is passed first and the byte after it second. An odd count
                // still reads a full final pair, which reaches one byte past the stated count.
                baseStaTemplate.m_arItemData[index] = ConvertToUInt16(m_ReceptionBuf.funcData[5 + inPos], m_ReceptionBuf.funcData[5 + inPos + 1]);
                index++;
            }
        }

        /// <summary>
        /// ・テンプレート3_2 設定情報を取得して反映させる(データ、データ配列)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void ReadExTp3_2DataTask(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate3_2Data userStaTemplate   = data.m_User.m_ComTp3_2[m_TemplateSet - 1];
            // Same decoding as GetExTp3_2DataTask, but the values go into the m_User copy of the
            // template instead of m_Base.
            int                   numBytesCnt       = m_ReceptionBuf.funcData[4];
            int                   index             = 0;

            /**********/
            for (int inPos = 0; inPos < numBytesCnt; inPos += 2)
            {
                // The m_User array is guarded the same way: pairs beyond its Length are dropped.
                if (index >= userStaTemplate.m_arItemData.Length)
                {
                    break;
                }
                // Values are stored in order from element 0. Elements beyond the received count
                // keep whatever they held before.
                userStaTemplate.m_arItemData[index] = ConvertToUInt16(m_ReceptionBuf.funcData[5 + inPos], m_ReceptionBuf.funcData[5 + inPos + 1]);
                index++;
            }
        }

        /// <summary>
        /// ・テンプレート3_2 ユーザデータを送信フレーム形式にして保存する(データ、データ配列)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private bool WriteExTp3_2DataInit(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate3_2Data userStaTemplate   = data.m_User.m_ComTp3_2[m_TemplateSet - 1];

            // Every element of m_arItemData is sent, so the frame size follows the array length
            // rather than any item count.
            int dataArraySize   = userStaTemplate.m_arItemData.Length; // サイズ数
            int sendIndex       = 0; // 送信配列番号

            /**********/
            m_TransmissionBuf.funcData[sendIndex ++] = (Byte)0; // 項目開始番号
            // Bytes 0 and 1 are written as zero: the start item number and the fixed field.
            m_TransmissionBuf.funcData[sendIndex ++] = (Byte)0; // 0固定
              
            /**********/
            sendIndex++;
            // Bytes 2 and 3 are skipped without being written, so they keep whatever the
            // transmission buffer already held. This places the byte count at offset 4, matching
            // where readers find it in received frames.
            sendIndex++;

            /**********/
            m_TransmissionBuf.funcData[sendIndex ++] = (Byte)(dataArraySize * 2);
            // Each value takes two bytes, so 10 elements give 20 in both byte 4 and dataLength.
            // The (Byte) cast keeps only the low 8 bits, so byte 4 and dataLength agree only while
            // the array has at most 127 elements.
            m_TransmissionBuf.dataLength             = dataArraySize * 2;

            /**********/
            CopyArray(userStaTemplate.m_arItemData, 0,m_TransmissionBuf.funcData, sendIndex , dataArraySize);
            // Always returns true; there is no condition under which this frame is skipped.
            return true;
        }
        #endregion

        #region **********メンバー定義[テンプレート4 共通情報]**********

        /// <summary>
        /// ・テンプレート4 設定情報を取得して反映させる(共通情報)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp4ManageInfTask(FST_Data data)
        {
            /**********/
            int index = 5;

            /*** テンプレートデータの取得 ***/
            CommonTemplate4Info template    = data.m_Info.m_ComTp4[m_TemplateSet - 1];
            // Byte 5 holds the number of selection entries. The name readers compare against it to
            // decide whether options 3 and 5 are present.
            template.m_nSelNum              = m_ReceptionBuf.funcData[index++];
            // Each following byte is a string length, stored as that many spaces so the string's
            // Length carries the byte count to the name readers. Twelve length bytes at offsets
            // 6–17 cover the tab name and five option names, Japanese before English for each.
            template.m_strTabName_J         = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTabName_E         = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt1Name_J        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt1Name_E        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt2Name_J        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt2Name_E        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt3Name_J        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt3Name_E        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt4Name_J        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt4Name_E        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt5Name_J        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strOpt5Name_E        = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
        }

        /// <summary>
        /// ・テンプレート4 設定情報を取得して反映させる(休止詳細、詳細名1)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp4SelName1Task(FST_Data data)
        {
            CommonTemplate4Info template = data.m_Info.m_ComTp4[m_TemplateSet - 1];
            // These Lengths are the space-run placeholders from GetExTp4ManageInfTask, so that
            // method must run first on the same template. Otherwise, whatever strings happen to be
            // present decide how many bytes are consumed.
            int tabNameJBytesCnt    = template.m_strTabName_J.Length;
            int tabNameEBytesCnt    = template.m_strTabName_E.Length;
            int selName1JBytesCnt   = template.m_strOpt1Name_J.Length;
            int selName1EBytesCnt   = template.m_strOpt1Name_E.Length;

            /**********/
            string  stringBuf   = "";
            // Tab name and option 1 name, each Japanese then English, follow one another from byte
            // 5 with no separators. Only the recorded byte counts mark where one ends and the next
            // begins.
            int     index       = 5;

            // バイト数分の文字列取り出し(タブ名_日本語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tabNameJBytesCnt, ref index);
            // Assigning replaces the placeholder, which is why every count was captured
            // beforehand.
            template.m_strTabName_J = stringBuf;

            // バイト数分の文字列取り出し(タブ名_英語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tabNameEBytesCnt, ref index);
            template.m_strTabName_E = stringBuf;
            
            // バイト数分の文字列取り出し(休止詳細名1_日本語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, selName1JBytesCnt, ref index);
            template.m_strOpt1Name_J = stringBuf;
                              
            // バイト数分の文字列取り出し(休止詳細名1_英語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, selName1EBytesCnt, ref index);
            template.m_strOpt1Name_E = stringBuf;
        }

        /// <summary>
        /// ・テンプレート4 設定情報を取得して反映させる(休止詳細、詳細名2)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp4SelName2Task(FST_Data data)
        {
            CommonTemplate4Info template    = data.m_Info.m_ComTp4[m_TemplateSet - 1];
            // Option 2 and option 3 names share one frame. Counts for option 3 are taken even when
            // that option will not be read.
            int selName2JBytesCnt           = template.m_strOpt2Name_J.Length;
            int selName2EBytesCnt           = template.m_strOpt2Name_E.Length;
            int selNum3JBytesCnt            = template.m_strOpt3Name_J.Length;
            int selNum3EBytesCnt            = template.m_strOpt3Name_E.Length;

            /**********/
            string  stringBuf   = "";
            // The payload of this frame also starts at byte 5.
            int     index       = 5;

            // バイト数分の文字列取り出し(休止詳細名2_日本語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, selName2JBytesCnt, ref index);
            template.m_strOpt2Name_J = stringBuf;
                                                  
            // バイト数分の文字列取り出し(休止詳細名2_英語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, selName2EBytesCnt, ref index);
            template.m_strOpt2Name_E = stringBuf;

            // 休止詳細設定数が3以上のとき
            if (template.m_nSelNum > 2)
            {
                // バイト数分の文字列取り出し(休止詳細名3_日本語)
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, selNum3JBytesCnt, ref index);
                // Option 3 is read only when m_nSelNum is 3 or more. With 2 selections the frame
                // ends after option 2's English name.
                template.m_strOpt3Name_J = stringBuf;
                              
                // バイト数分の文字列取り出し(休止詳細名3_英語)
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, selNum3EBytesCnt, ref index);
                template.m_strOpt3Name_E = stringBuf;
            }
        }

        /// <summary>
        /// ・テンプレート4 設定情報を取得して反映させる(休止詳細、詳細名1)の有効無効判定
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        /// <returns>「ajustFlag = true : 修正が適用された、ajustFlag = false : 修正が適用されていない」情報を返す</returns>
        private bool GetExTp4SelName1Enable(FST_Data data)
        {
            // Returns false for m_nSelNum of 0 or 1, and true for 2 or more.
            if (data.m_Info.m_ComTp4[m_TemplateSet - 1].m_nSelNum <= 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ・テンプレート4 設定情報を取得して反映させる(休止詳細、詳細名3)の有効無効判定
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        /// <returns>「ajustFlag = true : 修正が適用された、ajustFlag = false : 修正が適用されていない」情報を返す</returns>
        private bool GetExTp4SelName3Enble(FST_Data data)
        {
            // Returns false for 3 or fewer selections and true from 4. That is when option 4,
            // which GetExTp4SelName3Task reads unconditionally, exists.
            if (data.m_Info.m_ComTp4[m_TemplateSet - 1].m_nSelNum <= 3)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ・テンプレート4 設定情報を取得して反映させる(休止詳細、詳細名3)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp4SelName3Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate4Info template    = data.m_Info.m_ComTp4[m_TemplateSet - 1];
            // Option 4 and option 5 names share this frame. Their lengths come from the
            // placeholders set by GetExTp4ManageInfTask.
            int selNum4JBytesCnt            = template.m_strOpt4Name_J.Length;
            int selNum4EBytesCnt            = template.m_strOpt4Name_E.Length;

            /**********/
            int selNum5JBytesCnt    = template.m_strOpt5Name_J.Length;
            int selNum5EBytesCnt    = template.m_strOpt5Name_E.Length;

            /**********/
            string  stringBuf   = "";
            // Reading starts at payload byte 5.
            int     index       = 5;

            // バイト数分の文字列取り出し(休止詳細名4_日本語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, selNum4JBytesCnt, ref index);
            template.m_strOpt4Name_J = stringBuf;

            // バイト数分の文字列取り出し(休止詳細名4_英語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, selNum4EBytesCnt, ref index);
            template.m_strOpt4Name_E = stringBuf;
                               
            // 休止詳細設定数が5以上のとき
            if (template.m_nSelNum > 4)
            {
            	// バイト数分の文字列取り出し(休止詳細名5_日本語)
            	stringBuf = ConvertToString(m_ReceptionBuf.funcData, selNum5JBytesCnt, ref index);
	            // Option 5 is present only when m_nSelNum is 5 or more. With exactly 4 selections,
	            // the option 5 strings keep their previous values.
	            template.m_strOpt5Name_J = stringBuf;
	         
            	// バイト数分の文字列取り出し(休止詳細名5_英語)
	            stringBuf = ConvertToString(m_ReceptionBuf.funcData, selNum5EBytesCnt, ref index);
	            template.m_strOpt5Name_E = stringBuf;
            }
        }

        /// <summary>
        /// ・テンプレート4 設定情報を取得して反映させる(休止詳細設定)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp4SelDataTask(FST_Data data)
        {
            CommonTemplate4Data baseStaTemplate = data.m_Base.m_ComTp4[m_TemplateSet - 1];
            // The selection value is the single payload byte at offset 5, stored in the m_Base
            // copy.
            baseStaTemplate.m_nSelData = m_ReceptionBuf.funcData[5];
        }

        /// <summary>
        /// ・テンプレート4 設定情報を取得して反映させる(休止詳細設定)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void ReadExTp4SelDataTask(FST_Data data)
        {
            CommonTemplate4Data userStaTemplate = data.m_User.m_ComTp4[m_TemplateSet - 1];
            // Reads the same byte as GetExTp4SelDataTask, but stores it in the m_User copy
            // instead.
            userStaTemplate.m_nSelData = m_ReceptionBuf.funcData[5];
        }

        /// <summary>
        /// ・テンプレート4 ユーザデータを送信フレーム形式にして保存する(休止詳細設定)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private bool WriteExTp4SelDataInit(FST_Data data)
        {
            /**********/
            int i = 0;

            // Uses the same header as the other writers: a zero start number and a zero fixed byte
            // in bytes 0 and 1.
            m_TransmissionBuf.funcData[i++] = (Byte)0; // 項目開始番号
            m_TransmissionBuf.funcData[i++] = (Byte)0; // 0固定
              
            /**********/
            i++;
            // Bytes 2 and 3 are skipped without writing, which leaves the length byte at offset 4.
            i++;

            /**********/
            m_TransmissionBuf.funcData[i++] = (Byte)1;
            // Exactly one payload byte follows, so byte 4 and dataLength are both 1.
            m_TransmissionBuf.dataLength = 1;

            // テンプレートデータの取得
            CommonTemplate4Data userStaTemplate = data.m_User.m_ComTp4[m_TemplateSet - 1];
            // The user selection goes to byte 5, the same offset ReadExTp4SelDataTask takes it
            // from in a received frame.
            m_TransmissionBuf.funcData[i] = userStaTemplate.m_nSelData;
            return true;
        }
        #endregion

        #region *********メンバー定義[テンプレート2_2 共通情報]**********

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(特殊)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2ManageInfTask(FST_Data data)
        {
            /**********/
            int index = 5;

            /*** テンプレートデータの取得 ***/
            CommonTemplate2_2Info template              = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // Fields are decoded at fixed positions from byte 5, with index stepping past each
            // one. The table count is at 5, the adjoint line at 6 and the X fix flag at 7,
            // followed by limit mode, warning disable, multi-line mode and data type at 8–11.
            template.m_Tbl.m_nNum                       = m_ReceptionBuf.funcData[index++];
            template.m_Tbl.m_nAdjointLine                = m_ReceptionBuf.funcData[index++];

            template.m_X.m_nDataFix                     = m_ReceptionBuf.funcData[index++];
            template.m_Tbl.m_nLimitMode                 = m_ReceptionBuf.funcData[index++];
            template.m_Tbl.m_nWarnDisable               = m_ReceptionBuf.funcData[index++];
            template.m_Tbl.m_nMultiLineMode             = m_ReceptionBuf.funcData[index++];
            template.m_Tbl.m_nDataType                  = m_ReceptionBuf.funcData[index++];
            // ConvertToLsb receives index by value and does not move it. The four bytes it covers
            // (12–15 for the table) are skipped by the explicit += 4 that follows; without that
            // step, every later field would shift by four bytes.
            template.m_Tbl.m_fLsb                       = ConvertToLsb(m_ReceptionBuf.funcData,index);
            index += 4;

            // C# evaluates arguments left to right, so the first argument is the lower-indexed
            // byte. For the table, the offset therefore comes from bytes 16 and then 17.
            template.m_Tbl.m_nOffset                    = ConvertToOffset(m_ReceptionBuf.funcData[index++],m_ReceptionBuf.funcData[index++]);

            template.m_Tbl.m_nDecimalPlaces             = m_ReceptionBuf.funcData[index++];

            // The unit length byte (offset 19 for the table) becomes a placeholder of that many
            // spaces. GetExTp2_2TblName1Task later reads the unit using that Length.
            template.m_Tbl.m_strUnit                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);

            // Limits are two-byte values read with the same left-to-right argument order: lower at
            // 20–21, upper at 22–23.
            template.m_Tbl.m_nLowerLimit                = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
            template.m_Tbl.m_nUpperLimit                = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);

            // The X-axis block starts at byte 24 with the label length. It is followed by the data
            // type at 25, a four-byte LSB at 26–29, and the offset at 30–31.
            template.m_X.m_strLabel                     = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_X.m_nDataType                    = m_ReceptionBuf.funcData[index++];
            template.m_X.m_fLsb                         = ConvertToLsb(m_ReceptionBuf.funcData,index);
            index += 4;

            template.m_X.m_nOffset                      = ConvertToOffset(m_ReceptionBuf.funcData[index++],m_ReceptionBuf.funcData[index++]);
            template.m_X.m_nDecimalPlaces               = m_ReceptionBuf.funcData[index++];
            template.m_X.m_strUnit                      = new string(' ', (int)m_ReceptionBuf.funcData[index++]);
            // The X point count is at byte 34. It sets how many X grid values the later frames
            // carry; the table arrays carry two more than this.
            template.m_X.m_nNum                         = m_ReceptionBuf.funcData[index++];

            // The X limits occupy bytes 35–38, and the X warning change value follows at 39–40.
            template.m_X.m_nLowerLimit                  = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
            template.m_X.m_nUpperLimit                  = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);

            template.m_X.m_nWarningChg                  = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);

            // Four two-byte table warning bounds fill bytes 41–48, followed by the adjoint data
            // byte at 49.
            template.m_Tbl.m_nLowerWarning1             = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
            template.m_Tbl.m_nUpperWarning1             = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
            template.m_Tbl.m_nLowerWarning2             = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
            template.m_Tbl.m_nUpperWarning2             = ConvertToUInt16(m_ReceptionBuf.funcData[index++], m_ReceptionBuf.funcData[index++]);
            template.m_Tbl.m_nAdjointData               = m_ReceptionBuf.funcData[index++];

            // The visibility bytes are at 50 and 51. A zero at 50 makes GetExTp2_2TblInfo6Enable
            // return false.
            template.m_Tbl.isBaseLineVisable            = m_ReceptionBuf.funcData[index++];
            template.m_Tbl.isTblGraphVisable            = m_ReceptionBuf.funcData[index++];

            // A payload count above 69 marks the extended layout. Without it, the 18 name-length
            // bytes sit at 52–69. With it, tableDataOrder is read at 52, bytes 53–58 are passed
            // over, and the lengths move to 59–76.
            if (m_ReceptionBuf.funcData[4] > 69)
            {
	            // In the shorter layout this branch is skipped, so tableDataOrder keeps its
	            // previous value.
	            template.m_Tbl.tableDataOrder               = m_ReceptionBuf.funcData[index++];
	            // The six bytes after tableDataOrder are skipped without being stored.
	            index += 6;
            }

            // Eighteen length bytes become space placeholders here: the tab name, table names 1–8,
            // the legend description and the base-line description, each Japanese then English.
            // The Tbl name and Info6 readers take their byte counts from these.
            template.m_strTabName_J                     = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTabName_E                     = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl1Name_J                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl1Name_E                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl2Name_J                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl2Name_E                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);

            template.m_strTbl3Name_J                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl3Name_E                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl4Name_J                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl4Name_E                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);

            template.m_strTbl5Name_J                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl5Name_E                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl6Name_J                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl6Name_E                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl7Name_J                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl7Name_E                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);

            template.m_strTbl8Name_J                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strTbl8Name_E                    = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strLegendDesc_J                  = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strLegendDesc_E                  = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strBaseLineDesc_J                = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
            template.m_strBaseLineDesc_E                = new string(' ',(int)m_ReceptionBuf.funcData[index++]);
        }
        #endregion

        #region *********メンバー定義[テンプレート2_2 Tbl情報]**********

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、タブ1,X2名_日本語)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblName1Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate2_2Info template  = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // Byte counts come from placeholders set by GetExTp2_2ManageInfTask: table unit, X
            // label, X unit and the two tab names, in the order they appear in this frame.
            int tbl1UnitBytesCnt            = template.m_Tbl.m_strUnit.Length;
            int xDataLabelBytesCnt          = template.m_X.m_strLabel.Length;
            int xDataUnitBytesCnt           = template.m_X.m_strUnit.Length;
            int tabNameJBytesCnt            = template.m_strTabName_J.Length;
            int tabNameEBytesCnt            = template.m_strTabName_E.Length;

            /**********/
            string  stringBuf   = "";
            // The payload starts at byte 5, and the five strings follow back to back with no
            // separators.
            int     index       = 5;

            // 単位
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tbl1UnitBytesCnt, ref index);
            template.m_Tbl.m_strUnit = stringBuf;

            // ラベル
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, xDataLabelBytesCnt, ref index);
            template.m_X.m_strLabel = stringBuf;

            // 単位
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, xDataUnitBytesCnt, ref index);
            template.m_X.m_strUnit = stringBuf;

            // タブ名_日本語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tabNameJBytesCnt, ref index);
            template.m_strTabName_J = stringBuf;
                              
            // タブ名_英語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tabNameEBytesCnt, ref index);
            template.m_strTabName_E = stringBuf;
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(特殊)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblName2Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate2_2Info template  = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // Table 1 and 2 names share this frame. Table 2's counts are taken even when only one
            // table exists.
            int tblName1JBytesCnt           = template.m_strTbl1Name_J.Length;
            int tblName1EBytesCnt           = template.m_strTbl1Name_E.Length;
            int tblName2JBytesCnt           = template.m_strTbl2Name_J.Length;
            int tblName2EBytesCnt           = template.m_strTbl2Name_E.Length;

            /**********/
            string  stringBuf   = "";
            int     index       = 5;

            // Tbl1名_日本語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName1JBytesCnt, ref index);
            template.m_strTbl1Name_J = stringBuf;

            // Tbl1名_英語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName1EBytesCnt, ref index);
            template.m_strTbl1Name_E = stringBuf;

            // Tbl数が2以上のとき
            if (template.m_Tbl.m_nNum > 1)
            {
	            // Tbl2名_日本語
	            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName2JBytesCnt, ref index);
	            // Table 2 names are present only when m_Tbl.m_nNum is 2 or more. With a single
	            // table, only table 1's two strings are read.
	            template.m_strTbl2Name_J = stringBuf;
	                              
	            // Tbl2名_英語
	            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName2EBytesCnt, ref index);
	            template.m_strTbl2Name_E = stringBuf;
            }
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、タブ3,X4名_日本語)の有効無効判定
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        /// <returns>「ajustFlag = true : 修正が適用された、ajustFlag = false : 修正が適用されていない」情報を返す</returns>
        private bool GetExTp2_2TblName3Enable(FST_Data data)
        {
            // True only when there are at least 3 tables, which is when table 3, read
            // unconditionally by GetExTp2_2TblName3Task, exists. For example, m_nNum = 2 gives
            // false.
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、タブ3,X4名_日本語)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblName3Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate2_2Info template  = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // Table 3 and 4 names share this frame; table 4 is read only when the count reaches 4.
            int tblName3JBytesCnt           = template.m_strTbl3Name_J.Length;
            int tblName3EBytesCnt           = template.m_strTbl3Name_E.Length;
            int tblName4JBytesCnt           = template.m_strTbl4Name_J.Length;
            int tblName4EBytesCnt           = template.m_strTbl4Name_E.Length;

            /**********/
            string  stringBuf   = "";
            int     index       = 5;

            // タブ3_日本語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName3JBytesCnt, ref index);
            template.m_strTbl3Name_J = stringBuf;

            // タブ3_英語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName3EBytesCnt, ref index);
            template.m_strTbl3Name_E = stringBuf;

            // Tbl数が4以上のとき
            if (template.m_Tbl.m_nNum > 3)
            {
                // バイト数分の文字列取り出し(タブ名4+X4_日本語)
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName4JBytesCnt, ref index);
                // With exactly 3 tables, the table 4 strings keep their previous values.
                template.m_strTbl4Name_J = stringBuf;

                // バイト数分の文字列取り出し(タブ名4+X4_英語)
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName4EBytesCnt, ref index);
                template.m_strTbl4Name_E = stringBuf;
            }
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、タブ5,X6名_日本語)の有効無効判定
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        /// <returns>「ajustFlag = true : 修正が適用された、ajustFlag = false : 修正が適用されていない」情報を返す</returns>
        private bool GetExTp2_2TblName4Enable(FST_Data data)
        {
            // True from 5 tables, matching table 5 being read unconditionally by
            // GetExTp2_2TblName4Task.
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 4)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、タブ5,X6名_日本語)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblName4Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate2_2Info template  = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // Counts for tables 5 and 6 are captured before either string is replaced.
            int tblName5JBytesCnt           = template.m_strTbl5Name_J.Length;
            int tblName5EBytesCnt           = template.m_strTbl5Name_E.Length;
            int tblName6JBytesCnt           = template.m_strTbl6Name_J.Length;
            int tblName6EBytesCnt           = template.m_strTbl6Name_E.Length;

            /**********/
            string  stringBuf   = "";
            int     index       = 5;

            // バイト数分の文字列取り出し(タブ5日本語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName5JBytesCnt, ref index);
            template.m_strTbl5Name_J = stringBuf;

            // バイト数分の文字列取り出し(タブ5英語)
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName5EBytesCnt, ref index);
            template.m_strTbl5Name_E = stringBuf;

            // Tbl数が6以上のとき
            if (template.m_Tbl.m_nNum > 5)
            {
                // バイト数分の文字列取り出し(タブ6日本語)
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName6JBytesCnt, ref index);
                // Table 6 is read only when m_nNum is at least 6.
                template.m_strTbl6Name_J = stringBuf;
                              
                // バイト数分の文字列取り出し(タブ6英語)
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName6EBytesCnt, ref index);
                template.m_strTbl6Name_E = stringBuf;
            }
        }


        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、タブ7,X8名_日本語)の有効無効判定
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        /// <returns>「ajustFlag = true : 修正が適用された、ajustFlag = false : 修正が適用されていない」情報を返す</returns>
        private bool GetExTp2_2TblName5Enable(FST_Data data)
        {
            // True from 7 tables, the count at which table 7, read unconditionally by
            // GetExTp2_2TblName5Task, exists.
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 6)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、タブ7,X8名_日本語)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblName5Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate2_2Info template  = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // Tables 7 and 8 share this frame. Table 8 is the last table name whose placeholder
            // GetExTp2_2ManageInfTask sets up.
            int tblName7JBytesCnt           = template.m_strTbl7Name_J.Length;
            int tblName7EBytesCnt           = template.m_strTbl7Name_E.Length;
            int tblName8JBytesCnt           = template.m_strTbl8Name_J.Length;
            int tblName8EBytesCnt           = template.m_strTbl8Name_E.Length;

            /**********/
            string  stringBuf   = "";
            int     index       = 5;

            // タブ7_日本語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName7JBytesCnt, ref index);
            template.m_strTbl7Name_J = stringBuf;

            // タブ7_英語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName7EBytesCnt, ref index);
            template.m_strTbl7Name_E = stringBuf;

            // Tbl数が8以上のとき
            if (template.m_Tbl.m_nNum > 7)
            {
                // バイト数分の文字列取り出し(タブ8名_日本語)
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName8JBytesCnt, ref index);
                // Table 8 is read only when m_nNum is 8 or more. With 7 tables, the frame ends
                // after table 7's English name.
                template.m_strTbl8Name_J = stringBuf;

                // バイト数分の文字列取り出し(タブ8名_英語)
                stringBuf = ConvertToString(m_ReceptionBuf.funcData, tblName8EBytesCnt, ref index);
                template.m_strTbl8Name_E = stringBuf;
            }
        }        
        
        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、凡例説明・基準線説明)の有効無効判定
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        /// <returns>「ajustFlag = true : 修正が適用された、ajustFlag = false : 修正が適用されていない」情報を返す</returns>
        private bool GetExTp2_2TblInfo6Enable(FST_Data data)
        {
            // Only a zero value gives false; any nonzero value, not just 1, gives true.
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.isBaseLineVisable == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(Tbl、凡例説明・基準線説明)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblInfo6Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            CommonTemplate2_2Info template  = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // The legend and base-line descriptions, each Japanese then English, use the
            // placeholder lengths recorded at the end of the management frame.
            int legendJNameCnt              = template.m_strLegendDesc_J.Length;
            int legendENameCnt              = template.m_strLegendDesc_E.Length;
            int baseLineDataJNameCnt        = template.m_strBaseLineDesc_J.Length;
            int baseLineDataENameCnt        = template.m_strBaseLineDesc_E.Length;

            /**********/
            string  stringBuf   = "";
            // Reading starts at byte 5, and the four strings follow without separators.
            int     index       = 5;

            // 名称_日本語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, legendJNameCnt, ref index);
            template.m_strLegendDesc_J = stringBuf;

            // 英語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, legendENameCnt, ref index);
            template.m_strLegendDesc_E = stringBuf;

            // 日本語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, baseLineDataJNameCnt, ref index);
            template.m_strBaseLineDesc_J = stringBuf;

            // 英語
            stringBuf = ConvertToString(m_ReceptionBuf.funcData, baseLineDataENameCnt, ref index);
            template.m_strBaseLineDesc_E = stringBuf;
        }
        #endregion

        #region *********メンバー定義[テンプレート2_2 共通データ]**********

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(テーブル/X軸共通データ)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblComTask(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/

            // Tbl情報
            CommonTemplate2_2Info template = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];

            // 出力配列
            CommonTemplate2_2Data baseStaTemplate = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            
            /**********/
            CopyArray(m_ReceptionBuf.funcData, 5, baseStaTemplate.m_arXGridData, 0, template.m_X.m_nNum);

        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(テーブル/X軸共通データ)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private bool ReadExTp2_2TblComEnable(FST_Data data)
        {
            // Tbl情報
            CommonTemplate2_2Info template = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // A nonzero X fix flag means the m_Base grid is copied into m_User and false is
            // returned. A zero flag returns true and leaves m_User unchanged.
            if (template.m_X.m_nDataFix != 0)
            {
                // X軸共通配列にデフォルト値をコピーする
                CommonTemplate2_2Data userStaTemplate       = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
                CommonTemplate2_2Data defStaTemplate        = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
                // Copies m_X.m_nNum elements, the same count the grid readers and the grid writer
                // use.
                CopyArray(defStaTemplate.m_arXGridData, userStaTemplate.m_arXGridData, template.m_X.m_nNum);
                return false;
            }
            return true;
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(テーブル/X軸共通データ)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void ReadExTp2_2TblComTask(FST_Data data)
        {
            // Tbl情報
            CommonTemplate2_2Info template = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // 出力配列
            CommonTemplate2_2Data userStaTemplate = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            // コピー
            CopyArray(m_ReceptionBuf.funcData, 5, userStaTemplate.m_arXGridData, 0, template.m_X.m_nNum);
        }

        /// <summary>
        /// ・テンプレート2_2 ユーザデータを送信フレーム形式にして保存する(テーブル/X軸共通データ)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private bool WriteExTp2_2TblComInit(FST_Data data)
        {
            // X軸情報
            CommonTemplate2_2Info template = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            // A fixed X grid produces no frame: the method returns false before touching
            // m_TransmissionBuf.
            if (template.m_X.m_nDataFix != 0)
            {
                return false;
            }
            CommonTemplate2_2Data userStaTemplate   = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            int     i = 0;

            // Header bytes 0 and 1 are zero, and bytes 2–3 are then skipped, as in the other
            // writers.
            m_TransmissionBuf.funcData[i++] = (Byte)0; // 項目開始番号
            m_TransmissionBuf.funcData[i++] = (Byte)0; // 0固定

            i++;
            i++;

            // Each grid point takes two bytes, so with m_nNum = 10 both byte 4 and dataLength are
            // 20.
            m_TransmissionBuf.funcData[i++] = (Byte)(template.m_X.m_nNum * 2);
            m_TransmissionBuf.dataLength = template.m_X.m_nNum * 2;

            // The m_nNum grid values are copied into the frame from byte 5 onward.
            CopyArray(userStaTemplate.m_arXGridData, 0, m_TransmissionBuf.funcData, i, template.m_X.m_nNum);
            return true;
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(テーブル共通データ2)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblComTask2(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            int index = 5;

            // Tbl情報
            CommonTemplate2_2Info template = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];

            /**********/
            CopyArray(m_ReceptionBuf.funcData, index, template.m_Tbl.m_arLowerLimit, 0, template.m_X.m_nNum + 2 );
            // Moves past the lower limits, since each of the m_nNum + 2 elements takes two bytes.
            // With m_nNum = 10, the 12 lower limits fill bytes 5–28 and the upper limits start at
            // 29.
            index += (template.m_X.m_nNum + 2) * 2;

            /**********/
            CopyArray(m_ReceptionBuf.funcData, index, template.m_Tbl.m_arUpperLimit, 0, template.m_X.m_nNum + 2);
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(テーブル共通データ3)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2TblComTask3(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            int index = 5;

            // Tbl情報
            CommonTemplate2_2Info template= data.m_Info.m_ComTp2_2[m_TemplateSet - 1];

            /**********/
            CopyArray(m_ReceptionBuf.funcData, index, template.m_Tbl.m_BaseLineData, 0, template.m_X.m_nNum + 2);
        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(テーブル1共通データ)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void GetExTp2_2Tbl1Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/

            // Tbl情報
            CommonTemplate2_2Info template= data.m_Info.m_ComTp2_2[m_TemplateSet - 1];

            // 出力配列
            CommonTemplate2_2Data baseStaTemplate = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            
            /**********/
            CopyArray(m_ReceptionBuf.funcData, 5, baseStaTemplate.m_arTbl1Data, 0, template.m_X.m_nNum + 2);

        }

        /// <summary>
        /// ・テンプレート2_2 設定情報を取得して反映させる(テーブル1共通データ)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private void ReadExTp2_2Tbl1Task(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/
            // Tbl情報
            CommonTemplate2_2Info template= data.m_Info.m_ComTp2_2[m_TemplateSet - 1];

            // 出力配列
            CommonTemplate2_2Data userStaTemplate = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            
            /**********/
            CopyArray(m_ReceptionBuf.funcData, 5, userStaTemplate.m_arTbl1Data, 0, template.m_X.m_nNum + 2);
        }

        /// <summary>
        /// ・テンプレート2_2 ユーザデータを送信フレーム形式にして保存する(テーブル1共通データ)
        /// </summary>
        /// <param name="data">プロジェクトデータ (!= nullの場合はそのデータに反映、==nullの場合はカレントのプロジェクトデータ に反映)</param>
        private bool WriteExTp2_2Tbl1Init(FST_Data data)
        {
            /*** テンプレートデータの取得 ***/

            // Tbl情報
            CommonTemplate2_2Info template= data.m_Info.m_ComTp2_2[m_TemplateSet - 1];

            // ユーザ情報
            CommonTemplate2_2Data userStaTemplate   = data.m_User.m_ComTp2_2[m_TemplateSet - 1];

            // Table arrays hold two more entries than the X grid, for example 12 entries for 10
            // grid points. This matches the count used by the table readers.
            int dataNum     = template.m_X.m_nNum + 2; // サイズ数
            int sendIndex   = 0; // 送信配列番号

            /**********/
            m_TransmissionBuf.funcData[sendIndex++] = (Byte)0; // 項目開始番号
            // Bytes 0 and 1 are zero, and bytes 2–3 are skipped so that the count lands at offset
            // 4.
            m_TransmissionBuf.funcData[sendIndex++] = (Byte)0; // 0固定
            sendIndex++;
            sendIndex++;

            /**********/
            m_TransmissionBuf.funcData[sendIndex++] = (Byte)(dataNum * 2);
            // A dataNum of 12 gives 24 in both byte 4 and dataLength. The byte field holds this
            // exactly only while dataNum is at most 127.
            m_TransmissionBuf.dataLength = dataNum * 2;

            /**********/
            CopyArray(userStaTemplate.m_arTbl1Data, 0, m_TransmissionBuf.funcData, sendIndex, dataNum);
            // Unlike the X-grid writer, this has no fixed-data check and always returns true.
            return true;
        }
        #endregion
    }
}
