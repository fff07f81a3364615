/*
 * Moves data between received function payloads and an FST_Data object, for a common block and
 * five three-way groups. Each group follows one pattern: an Inf task stores counts, limits and
 * name lengths, and Enable methods use those values to decide whether a step applies. Get tasks
 * store received data in m_Base, Read tasks store it in m_User, and Write...Init methods copy
 * m_User data into m_TransmissionBuf.FuncData, returning false to skip the step. Name lengths are
 * kept as strings of spaces whose Length the name tasks read later, and the Ne and Th counts from
 * GetCmnInfTask size every grid, map and table copy, so each info task must run before the steps
 * that rely on it. GetWriteCtrlTask and GetE2PStateTask store device state in the shared
 * m_WriteState and m_E2PState fields, and the E2P task can set m_State to stop.
 */
using System.Windows.Forms;
using static TorsaRo.CommunicationCommFunc;

namespace TorsaRo {
    public partial class CommunicationFunc : CommunicationCommFunc {

        /*============================================================================================*/
        /*   Gets Initial Setting Infomation                                                          */
        /*============================================================================================*/
        void GetToolInfTask(FST_Data data) {
            // The number of setting-type entries taken from the payload is the length of the
            // existing m_arSettingType array, so that array must already be allocated at its final
            // size. The Enable and Write...Init checks below read its first three entries.
            CopyArray(m_ReceptionBuf.FuncData, data.m_Info.m_Mac.m_arSettingType, data.m_Info.m_Mac.m_arSettingType.Length);

            // The tool option is read from fixed payload index 9, independent of how many
            // setting-type entries were copied above.
            data.m_Info.m_Mac.m_nToolOption = m_ReceptionBuf.FuncData[9];
        }


        /*============================================================================================*/
        /*   Get Common Data 1 : Ne Grid Data                                                         */
        /*============================================================================================*/
        bool GetCmnData1Enable(FST_Data data) {
            // The Ne grid step applies when the sum of setting-type entries 0 to 2 is positive.
            // For example, {0,0,1} enables it with a sum of 1, while {0,0,0} skips it.
            if((data.m_Info.m_Mac.m_arSettingType[0] + data.m_Info.m_Mac.m_arSettingType[1] + data.m_Info.m_Mac.m_arSettingType[2]) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the Ne and Th grid counts and their limits from payload bytes 0 to 5. The two
        /// counts set the element counts of every later grid, map and table transfer, so this task
        /// must finish before any of them runs.
        /// </summary>
        void GetCmnInfTask(FST_Data data) {
            data.m_Info.m_Com.m_nNeNum = m_ReceptionBuf.FuncData[0];
            data.m_Info.m_Com.m_nNeLowerLimit = m_ReceptionBuf.FuncData[1];
            data.m_Info.m_Com.m_nNeUpperLimit = m_ReceptionBuf.FuncData[2];
            data.m_Info.m_Com.m_nThNum = m_ReceptionBuf.FuncData[3];
            data.m_Info.m_Com.m_nThLowerLimit = m_ReceptionBuf.FuncData[4];
            data.m_Info.m_Com.m_nThUpperLimit = m_ReceptionBuf.FuncData[5];
        }


        /// <summary>
        /// Fills the m_Base copy of the Ne grid, with exactly m_nNeNum elements. The Read task
        /// below fills the m_User copy from the same payload layout.
        /// </summary>
        void GetCmnData1Task(FST_Data data) {
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Com.m_arNeGridData, data.m_Info.m_Com.m_nNeNum);
        }

        /// <summary>
        /// Fills the m_User copy, the one that WriteCmnData1Init later sends back, so a read
        /// followed by a write returns the same values.
        /// </summary>
        void ReadCmnData1Task(FST_Data data) {
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Com.m_arNeGridData, data.m_Info.m_Com.m_nNeNum);
        }


        /// <summary>
        /// Uses the same three-entry setting-type check as GetCmnData1Enable. When the check fails
        /// it returns false and nothing is placed in the transmission buffer.
        /// </summary>
        bool WriteCmnData1Init(FST_Data data) {
            if((data.m_Info.m_Mac.m_arSettingType[0] + data.m_Info.m_Mac.m_arSettingType[1] + data.m_Info.m_Mac.m_arSettingType[2]) <= 0) {
                return false;
            }

            // Exactly m_nNeNum user grid values go to the start of the outgoing payload. The count
            // matches the one used when the grid was received.
            CopyArray(data.m_User.m_Com.m_arNeGridData, m_TransmissionBuf.FuncData, data.m_Info.m_Com.m_nNeNum);
            return true;
        }


        /*============================================================================================*/
        /*   Get Common Data 2 : Th Grid Data                                                         */
        /*============================================================================================*/
        bool GetCmnData2Enable(FST_Data data) {
            // The Th grid check sums only setting-type entries 0 and 1. With {0,0,1} the Ne grid
            // is enabled but the Th grid is not.
            if((data.m_Info.m_Mac.m_arSettingType[0] + data.m_Info.m_Mac.m_arSettingType[1]) <= 0) {
                return false;
            }

            return true;
        }


        void GetCmnData2Task(FST_Data data) {
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Com.m_arThGridData, data.m_Info.m_Com.m_nThNum);
        }

        void ReadCmnData2Task(FST_Data data) {
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Com.m_arThGridData, data.m_Info.m_Com.m_nThNum);
        }


        /// <summary>
        /// Repeats the two-entry check from GetCmnData2Enable, so the Th grid is written under the
        /// same conditions in which it is read.
        /// </summary>
        bool WriteCmnData2Init(FST_Data data) {
            if((data.m_Info.m_Mac.m_arSettingType[0] + data.m_Info.m_Mac.m_arSettingType[1]) <= 0) {
                return false;
            }

            CopyArray(data.m_User.m_Com.m_arThGridData, m_TransmissionBuf.FuncData, data.m_Info.m_Com.m_nThNum);
            return true;
        }


        /*============================================================================================*/
        /*   Gets Write Control Infomation                                                            */
        /*============================================================================================*/
        void GetWriteCtrlTask(FST_Data data) {
            // Only the first payload byte is stored. Code outside these tasks reads m_WriteState.
            m_WriteState = m_ReceptionBuf.FuncData[0];
        }


        /*============================================================================================*/
        /*   Gets E2P State Information                                                               */
        /*============================================================================================*/
        void GetE2PStateTask(FST_Data data) {
            // The state byte is kept in m_E2PState even when no message follows.
            m_E2PState = m_ReceptionBuf.FuncData[0];

            // Only the value 1 produces a message. Any other value is stored and nothing else
            // happens.
            if(m_E2PState == 1) {
                // During the E2PRead stage the state is handled as an error: the error box is
                // shown and m_State becomes COMM_STATE_STOP, which halts communication. In any
                // other stage only a warning is shown and m_State is left as it was.
                if(m_TransmissionStage == TransmissionStateCase.E2PRead) {
                    FSTCommMsgBox(CommMsg.COMM_MSG_SetDataNG_Err);
                    m_State = CommState.COMM_STATE_STOP;
                } else {
                    FSTCommMsgBox(CommMsg.COMM_MSG_SetDataNG_Warn);
                }
            }
        }


        /*============================================================================================*/
        /*   Gets Three Way 1 Info                                                                    */
        /*============================================================================================*/
        void GetTp1InfTask(FST_Data data) {
            // Payload layout: byte 0 is the map count, byte 1 the warning-change Ne, bytes 2 to 7
            // the limits and two warning pairs, and bytes 8 to 13 the lengths of the names.
            data.m_Info.m_Tp1.m_nMapNum = m_ReceptionBuf.FuncData[0];
            data.m_Info.m_Tp1.m_nWarningChgNe = m_ReceptionBuf.FuncData[1];
            // The sbyte casts read limits and warnings as signed values. A received byte of 250
            // becomes -6, and values from 0 to 127 keep their value.
            data.m_Info.m_Tp1.m_nLowerLimit = (sbyte)m_ReceptionBuf.FuncData[2];
            data.m_Info.m_Tp1.m_nUpperLimit = (sbyte)m_ReceptionBuf.FuncData[3];
            data.m_Info.m_Tp1.m_nLowerWarning1 = (sbyte)m_ReceptionBuf.FuncData[4];
            data.m_Info.m_Tp1.m_nUpperWarning1 = (sbyte)m_ReceptionBuf.FuncData[5];
            data.m_Info.m_Tp1.m_nLowerWarning2 = (sbyte)m_ReceptionBuf.FuncData[6];
            data.m_Info.m_Tp1.m_nUpperWarning2 = (sbyte)m_ReceptionBuf.FuncData[7];

            // Each name is set to a placeholder of spaces whose Length equals the received byte
            // count. GetTp1TabTask and GetTp1MapNmTask later read these lengths to know how many
            // bytes to decode, then overwrite the placeholders with the decoded text.
            data.m_Info.m_Tp1.m_strTabName_J = new string(' ', m_ReceptionBuf.FuncData[8]);
            data.m_Info.m_Tp1.m_strTabName_E = new string(' ', m_ReceptionBuf.FuncData[9]);
            data.m_Info.m_Tp1.m_strMap1Name_J = new string(' ', m_ReceptionBuf.FuncData[10]);
            data.m_Info.m_Tp1.m_strMap1Name_E = new string(' ', m_ReceptionBuf.FuncData[11]);
            // Map 2 name lengths are taken only when there are two or more maps. With a map count
            // of 1, bytes 12 and 13 are ignored and the Map2 name fields keep their earlier
            // values.
            if(data.m_Info.m_Tp1.m_nMapNum > 1) {
                data.m_Info.m_Tp1.m_strMap2Name_J = new string(' ', m_ReceptionBuf.FuncData[12]);
                data.m_Info.m_Tp1.m_strMap2Name_E = new string(' ', m_ReceptionBuf.FuncData[13]);
            } 
        }


        /// <summary>
        /// The tab-name step is skipped only when both placeholder lengths are 0, meaning no name
        /// bytes are expected.
        /// </summary>
        bool GetTp1TabEnable(FST_Data data) {
            int jlen = data.m_Info.m_Tp1.m_strTabName_J.Length;
            int elen = data.m_Info.m_Tp1.m_strTabName_E.Length;

            if((jlen + elen) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The Japanese and English tab names are packed back to back in one payload. The shared
        /// point starts at 0 and is passed by ref, so the second call works from the same cursor as
        /// the first.
        /// </summary>
        void GetTp1TabTask(FST_Data data) {
            int jlen = data.m_Info.m_Tp1.m_strTabName_J.Length;
            int elen = data.m_Info.m_Tp1.m_strTabName_E.Length;

            string str;
            int point = 0;

            // The order is fixed: the Japanese name first, then the English one. Swapping the two
            // calls would misread both names whenever their lengths differ.
            str = ConvertToString(m_ReceptionBuf.FuncData, jlen, ref point);
            data.m_Info.m_Tp1.m_strTabName_J = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, elen, ref point);
            data.m_Info.m_Tp1.m_strTabName_E = str;
        }

        /// <summary>
        /// All four map-name lengths count, including Map2 fields that keep earlier values when the
        /// map count is 1. The step runs if any of the lengths is positive.
        /// </summary>
        bool GetTp1MapNmEnable(FST_Data data) {
            int j1len = data.m_Info.m_Tp1.m_strMap1Name_J.Length;
            int e1len = data.m_Info.m_Tp1.m_strMap1Name_E.Length;
            int j2len = data.m_Info.m_Tp1.m_strMap2Name_J.Length;
            int e2len = data.m_Info.m_Tp1.m_strMap2Name_E.Length;

            if((j1len + e1len + j2len + e2len) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decodes up to four names in order: map 1 Japanese, map 1 English, then the map 2 pair.
        /// The shared point carries the byte position from one name to the next.
        /// </summary>
        void GetTp1MapNmTask(FST_Data data) {
            int j1len = data.m_Info.m_Tp1.m_strMap1Name_J.Length;
            int e1len = data.m_Info.m_Tp1.m_strMap1Name_E.Length;
            int j2len = data.m_Info.m_Tp1.m_strMap2Name_J.Length;
            int e2len = data.m_Info.m_Tp1.m_strMap2Name_E.Length;

            string str;
            int point = 0;

            str = ConvertToString(m_ReceptionBuf.FuncData, j1len, ref point);
            data.m_Info.m_Tp1.m_strMap1Name_J = str;
            str = ConvertToString(m_ReceptionBuf.FuncData, e1len, ref point);
            data.m_Info.m_Tp1.m_strMap1Name_E = str;

            // The map 2 names are decoded only when there are at least two maps, which is the same
            // condition under which GetTp1InfTask set their lengths.
            if(data.m_Info.m_Tp1.m_nMapNum > 1) {
                str = ConvertToString(m_ReceptionBuf.FuncData, j2len, ref point);
                data.m_Info.m_Tp1.m_strMap2Name_J = str;
                str = ConvertToString(m_ReceptionBuf.FuncData, e2len, ref point);
                data.m_Info.m_Tp1.m_strMap2Name_E = str;
            }
        }

        /// <summary>
        /// Each map has (NeNum+2) by (ThNum+2) elements, the grid counts plus two. With NeNum 10
        /// and ThNum 8 that is 12 × 10 = 120 elements copied into the m_Base map.
        /// </summary>
        void GetTp1Map1DataTask(FST_Data data) {
            byte len;

            // The byte cast keeps only the low eight bits of the product. For example, 16 × 16 =
            // 256 becomes 0, so the map size must stay at or below 255 elements.
            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Tp1.m_arMap1Data, len);
        }

        /// <summary>
        /// Same size formula as GetTp1Map1DataTask, but the target is the m_User map that
        /// WriteTp1Map1DataInit sends.
        /// </summary>
        void ReadTp1Map1DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Tp1.m_arMap1Data, len);
        }


        /// <summary>
        /// Map 1 is always written; no map-count check is needed because every Tp1 group has at
        /// least map 1. The method always returns true.
        /// </summary>
        bool WriteTp1Map1DataInit(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(data.m_User.m_Tp1.m_arMap1Data, m_TransmissionBuf.FuncData, len);
            return true;
        }


        /// <summary>
        /// Map 2 steps apply only when the map count is 2 or more. A count of 0 or 1 disables them.
        /// </summary>
        bool GetTp1Map2Enable(FST_Data data) {
            if(data.m_Info.m_Tp1.m_nMapNum <= 1) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Uses the same element count as map 1, because both maps share the Ne and Th grid counts.
        /// </summary>
        void GetTp1Map2DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Tp1.m_arMap2Data, len);
        }

        /// <summary>
        /// Fills the m_User map 2 from the payload, using the same (NeNum+2) × (ThNum+2) count.
        /// </summary>
        void ReadTp1Map2DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Tp1.m_arMap2Data, len);
        }

        /// <summary>
        /// When the map count is 1 or less, it returns false without touching the transmission
        /// buffer. Otherwise it sends the user map 2 with the same size formula.
        /// </summary>
        bool WriteTp1Map2DataInit(FST_Data data) {
            byte len;

            if(data.m_Info.m_Tp1.m_nMapNum <= 1) {
                return false;
            } else {
                len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
                CopyArray(data.m_User.m_Tp1.m_arMap2Data, m_TransmissionBuf.FuncData, len);
                return true;
            }
        }

        /*============================================================================================*/
        /*   Gets Three Way 2 Info                                                                    */
        /*============================================================================================*/
        void GetTp2InfTask(FST_Data data) {
            // Same layout as the Tp1 info message up to byte 13. Bytes 14 to 17 add the name
            // lengths for maps 3 and 4.
            data.m_Info.m_Tp2.m_nMapNum = m_ReceptionBuf.FuncData[0];
            data.m_Info.m_Tp2.m_nWarningChgNe1 = m_ReceptionBuf.FuncData[1];
            // Limits and warnings go into arrays: the limit pair at index 0 and the two warning
            // pairs at indexes 0 and 1. Each byte is read as signed, so 255 becomes -1.
            data.m_Info.m_Tp2.m_nLowerLimit[0] = (sbyte)m_ReceptionBuf.FuncData[2];
            data.m_Info.m_Tp2.m_nUpperLimit[0] = (sbyte)m_ReceptionBuf.FuncData[3];
            data.m_Info.m_Tp2.m_nLowerWarning[0] = (sbyte)m_ReceptionBuf.FuncData[4];
            data.m_Info.m_Tp2.m_nUpperWarning[0] = (sbyte)m_ReceptionBuf.FuncData[5];
            data.m_Info.m_Tp2.m_nLowerWarning[1] = (sbyte)m_ReceptionBuf.FuncData[6];
            data.m_Info.m_Tp2.m_nUpperWarning[1] = (sbyte)m_ReceptionBuf.FuncData[7];

            // The placeholder strings of spaces only carry name lengths. GetTp2TabTask,
            // GetTp2MapNm1Task and GetTp2MapNm2Task replace them with the decoded text.
            data.m_Info.m_Tp2.m_strTabName_J = new string(' ', m_ReceptionBuf.FuncData[8]);
            data.m_Info.m_Tp2.m_strTabName_E = new string(' ', m_ReceptionBuf.FuncData[9]);
            data.m_Info.m_Tp2.m_strMap1Name_J = new string(' ', m_ReceptionBuf.FuncData[10]);
            data.m_Info.m_Tp2.m_strMap1Name_E = new string(' ', m_ReceptionBuf.FuncData[11]);
            // Each extra pair of map-name lengths is read only when the map count reaches that
            // map. With a count of 3, maps 2 and 3 get lengths, and the map 4 fields keep their
            // earlier values.
            if(data.m_Info.m_Tp2.m_nMapNum > 1) {
                data.m_Info.m_Tp2.m_strMap2Name_J = new string(' ', m_ReceptionBuf.FuncData[12]);
                data.m_Info.m_Tp2.m_strMap2Name_E = new string(' ', m_ReceptionBuf.FuncData[13]);
            }
            if(data.m_Info.m_Tp2.m_nMapNum > 2) {
                data.m_Info.m_Tp2.m_strMap3Name_J = new string(' ', m_ReceptionBuf.FuncData[14]);
                data.m_Info.m_Tp2.m_strMap3Name_E = new string(' ', m_ReceptionBuf.FuncData[15]);
            }
            if(data.m_Info.m_Tp2.m_nMapNum > 3) {
                data.m_Info.m_Tp2.m_strMap4Name_J = new string(' ', m_ReceptionBuf.FuncData[16]);
                data.m_Info.m_Tp2.m_strMap4Name_E = new string(' ', m_ReceptionBuf.FuncData[17]);
            }
        }

        /// <summary>
        /// The step is skipped when both tab-name placeholders are empty, meaning a total length of
        /// 0.
        /// </summary>
        bool GetTp2TabEnable(FST_Data data) {
            int jlen = data.m_Info.m_Tp2.m_strTabName_J.Length;
            int elen = data.m_Info.m_Tp2.m_strTabName_E.Length;

            if((jlen + elen) <= 0) {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Decodes the Japanese tab name and then the English one from one payload, with a single
        /// cursor that starts at 0.
        /// </summary>
        void GetTp2TabTask(FST_Data data) {
            int jlen = data.m_Info.m_Tp2.m_strTabName_J.Length;
            int elen = data.m_Info.m_Tp2.m_strTabName_E.Length;

            string str;
            int point = 0;

            str = ConvertToString(m_ReceptionBuf.FuncData, jlen, ref point);
            data.m_Info.m_Tp2.m_strTabName_J = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, elen, ref point);
            data.m_Info.m_Tp2.m_strTabName_E = str;
        }


        /// <summary>
        /// Covers only maps 1 and 2. Maps 3 and 4 arrive in a separate payload, and
        /// GetTp2MapNm2Enable checks them.
        /// </summary>
        bool GetTp2MapNm1Enable(FST_Data data) {
            int j1len = data.m_Info.m_Tp2.m_strMap1Name_J.Length;
            int e1len = data.m_Info.m_Tp2.m_strMap1Name_E.Length;
            int j2len = data.m_Info.m_Tp2.m_strMap2Name_J.Length;
            int e2len = data.m_Info.m_Tp2.m_strMap2Name_E.Length;

            if((j1len + e1len + j2len + e2len) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The cursor starts at 0 because this payload holds only the map 1 and map 2 names, in the
        /// order J1, E1, J2, E2.
        /// </summary>
        void GetTp2MapNm1Task(FST_Data data) {
            int j1len = data.m_Info.m_Tp2.m_strMap1Name_J.Length;
            int e1len = data.m_Info.m_Tp2.m_strMap1Name_E.Length;
            int j2len = data.m_Info.m_Tp2.m_strMap2Name_J.Length;
            int e2len = data.m_Info.m_Tp2.m_strMap2Name_E.Length;

            string str;
            int point = 0;

            str = ConvertToString(m_ReceptionBuf.FuncData, j1len, ref point);
            data.m_Info.m_Tp2.m_strMap1Name_J = str;
            str = ConvertToString(m_ReceptionBuf.FuncData, e1len, ref point);
            data.m_Info.m_Tp2.m_strMap1Name_E = str;

            // The map 2 pair is decoded only when there are at least two maps, matching the
            // condition in GetTp2InfTask.
            if(data.m_Info.m_Tp2.m_nMapNum > 1) {
                str = ConvertToString(m_ReceptionBuf.FuncData, j2len, ref point);
                data.m_Info.m_Tp2.m_strMap2Name_J = str;
                str = ConvertToString(m_ReceptionBuf.FuncData, e2len, ref point);
                data.m_Info.m_Tp2.m_strMap2Name_E = str;
            }
        }

        /// <summary>
        /// Enables the second name step when any map 3 or map 4 length is positive. Those lengths
        /// may keep earlier values if GetTp2InfTask did not set them.
        /// </summary>
        bool GetTp2MapNm2Enable(FST_Data data) {
            int j3len = data.m_Info.m_Tp2.m_strMap3Name_J.Length;
            int e3len = data.m_Info.m_Tp2.m_strMap3Name_E.Length;
            int j4len = data.m_Info.m_Tp2.m_strMap4Name_J.Length;
            int e4len = data.m_Info.m_Tp2.m_strMap4Name_E.Length;

            if((j3len + e3len + j4len + e4len) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The point variable starts again at 0 because maps 3 and 4 arrive in their own payload,
        /// separate from the map 1 and map 2 names.
        /// </summary>
        void GetTp2MapNm2Task(FST_Data data) {
            int j3len = data.m_Info.m_Tp2.m_strMap3Name_J.Length;
            int e3len = data.m_Info.m_Tp2.m_strMap3Name_E.Length;
            int j4len = data.m_Info.m_Tp2.m_strMap4Name_J.Length;
            int e4len = data.m_Info.m_Tp2.m_strMap4Name_E.Length;

            string str;
            int point = 0;

            // If there are two or fewer maps, nothing is decoded and the map 3 and map 4 names
            // keep their current values.
            if(data.m_Info.m_Tp2.m_nMapNum > 2) {
                str = ConvertToString(m_ReceptionBuf.FuncData, j3len, ref point);
                data.m_Info.m_Tp2.m_strMap3Name_J = str;
                str = ConvertToString(m_ReceptionBuf.FuncData, e3len, ref point);
                data.m_Info.m_Tp2.m_strMap3Name_E = str;
            }

            // The map 4 pair follows the map 3 pair in the payload, so the cursor position left by
            // the map 3 calls is where the map 4 names start.
            if(data.m_Info.m_Tp2.m_nMapNum > 3) {
                str = ConvertToString(m_ReceptionBuf.FuncData, j4len, ref point);
                data.m_Info.m_Tp2.m_strMap4Name_J = str;
                str = ConvertToString(m_ReceptionBuf.FuncData, e4len, ref point);
                data.m_Info.m_Tp2.m_strMap4Name_E = str;
            }
        }

        /// <summary>
        /// All four Tp2 maps use the shared (NeNum+2) × (ThNum+2) element count. For example, NeNum
        /// 6 and ThNum 4 give 8 × 6 = 48 elements.
        /// </summary>
        void GetTp2Map1DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Tp2.m_arMap1Data, len);
        }

        void ReadTp2Map1DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Tp2.m_arMap1Data, len);
        }


        /// <summary>
        /// Map 1 is sent without a map-count check, and the method always returns true.
        /// </summary>
        bool WriteTp2Map1DataInit(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(data.m_User.m_Tp2.m_arMap1Data, m_TransmissionBuf.FuncData, len);

            return true;
        }


        /// <summary>
        /// Map 2 exists only when the map count is 2 or more.
        /// </summary>
        bool GetTp2Map2Enable(FST_Data data) {
            if(data.m_Info.m_Tp2.m_nMapNum <= 1) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Stores the received map 2 in m_Base, using the grid-derived count.
        /// </summary>
        void GetTp2Map2DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Tp2.m_arMap2Data, len);
        }

        /// <summary>
        /// Stores the received map 2 in m_User, the source for WriteTp2Map2DataInit.
        /// </summary>
        void ReadTp2Map2DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Tp2.m_arMap2Data, len);
        }

        /// <summary>
        /// Returns false when the map count is 1 or less, so the write step is skipped and nothing
        /// is copied.
        /// </summary>
        bool WriteTp2Map2DataInit(FST_Data data) {
            byte len;

            if(data.m_Info.m_Tp2.m_nMapNum <= 1) {
                return false;
            } else {
                len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
                CopyArray(data.m_User.m_Tp2.m_arMap2Data, m_TransmissionBuf.FuncData, len);

                return true;
            }
        }


        /// <summary>
        /// Map 3 exists only when the map count is 3 or more. Each map's threshold is one below its
        /// number.
        /// </summary>
        bool GetTp2Map3Enable(FST_Data data) {
            if(data.m_Info.m_Tp2.m_nMapNum <= 2) {
                return false;
            } else {
                return true;
            }
        }


        /// <summary>
        /// Same element count as the other maps. With the map count at 3 or more, this is the third
        /// map's receive step.
        /// </summary>
        void GetTp2Map3DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Tp2.m_arMap3Data, len);
        }

        /// <summary>
        /// Fills the m_User map 3 from the payload.
        /// </summary>
        void ReadTp2Map3DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Tp2.m_arMap3Data, len);
        }

        /// <summary>
        /// Skips the write when the map count is 2 or less. Otherwise it sends the user map 3.
        /// </summary>
        bool WriteTp2Map3DataInit(FST_Data data) {
            byte len;

            if(data.m_Info.m_Tp2.m_nMapNum <= 2) {
                return false;
            } else {
                len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
                CopyArray(data.m_User.m_Tp2.m_arMap3Data, m_TransmissionBuf.FuncData, len);

                return true;
            }
        }


        /// <summary>
        /// Map 4 needs a map count of 4 or more, since any count of 3 or less returns false.
        /// </summary>
        bool GetTp2Map4Enable(FST_Data data) {
            if(data.m_Info.m_Tp2.m_nMapNum <= 3) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Stores the fourth map in m_Base with the same grid-derived element count.
        /// </summary>
        void GetTp2Map4DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Tp2.m_arMap4Data, len);
        }

        /// <summary>
        /// Stores the fourth map in m_User with the same count.
        /// </summary>
        void ReadTp2Map4DataTask(FST_Data data) {
            byte len;

            len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Tp2.m_arMap4Data, len);
        }

        /// <summary>
        /// Skips the write when the map count is 3 or less, matching GetTp2Map4Enable.
        /// </summary>
        bool WriteTp2Map4DataInit(FST_Data data) {
            byte len;

            if(data.m_Info.m_Tp2.m_nMapNum <= 3) {
                return false;
            } else {
                len = (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
                CopyArray(data.m_User.m_Tp2.m_arMap4Data, m_TransmissionBuf.FuncData, len);

                return true;
            }
        }
        
        /*============================================================================================*/
        /*   Gets Three Way 3 Info                                                                    */
        /*============================================================================================*/
        void GetTp3InfTask(FST_Data data) {
            // Tp3 has a single signed limit pair in bytes 0 and 1, then the two tab-name lengths
            // in bytes 2 and 3. No map count is sent.
            data.m_Info.m_Tp3.m_nLowerLimit = (sbyte)m_ReceptionBuf.FuncData[0];
            data.m_Info.m_Tp3.m_nUpperLimit = (sbyte)m_ReceptionBuf.FuncData[1];

            // The lengths are stored as strings of spaces for GetTp3TabTask, which the Enable
            // check also reads.
            data.m_Info.m_Tp3.m_strTabName_J = new string(' ', m_ReceptionBuf.FuncData[2]);
            data.m_Info.m_Tp3.m_strTabName_E = new string(' ', m_ReceptionBuf.FuncData[3]);
        }

        /// <summary>
        /// The step is skipped when neither tab name has any length.
        /// </summary>
        bool GetTp3TabEnable(FST_Data data) {
            int jlen = data.m_Info.m_Tp3.m_strTabName_J.Length;
            int elen = data.m_Info.m_Tp3.m_strTabName_E.Length;

            if((jlen + elen) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decodes the Japanese and English tab names in order, with one shared cursor that starts
        /// at 0.
        /// </summary>
        void GetTp3TabTask(FST_Data data) {
            int jlen = data.m_Info.m_Tp3.m_strTabName_J.Length;
            int elen = data.m_Info.m_Tp3.m_strTabName_E.Length;

            string str;
            int point = 0;

            str = ConvertToString(m_ReceptionBuf.FuncData, jlen, ref point);
            data.m_Info.m_Tp3.m_strTabName_J = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, elen, ref point);
            data.m_Info.m_Tp3.m_strTabName_E = str;
        }

        /// <summary>
        /// The Tp3 table is one-dimensional: NeNum+2 elements. For example, NeNum 10 gives 12
        /// elements.
        /// </summary>
        void GetTp3TblDataTask(FST_Data data) {
            byte len;

            // The byte cast wraps only when NeNum exceeds 253, since 254 + 2 = 256 becomes 0.
            len = (byte)(data.m_Info.m_Com.m_nNeNum + 2);
            CopyArray(m_ReceptionBuf.FuncData, data.m_Base.m_Tp3.m_arTableData, len);
        }

        /// <summary>
        /// Fills the m_User table with the same NeNum+2 count.
        /// </summary>
        void ReadTp3TblDataTask(FST_Data data) {
            byte len;

            len = (byte)(data.m_Info.m_Com.m_nNeNum + 2);
            CopyArray(m_ReceptionBuf.FuncData, data.m_User.m_Tp3.m_arTableData, len);
        }

        /// <summary>
        /// The table is always sent. The method has no enable condition and returns true.
        /// </summary>
        bool WriteTp3TblDataInit(FST_Data data) {
            byte len;

            len = (byte)(data.m_Info.m_Com.m_nNeNum + 2);
            CopyArray(data.m_User.m_Tp3.m_arTableData, m_TransmissionBuf.FuncData, len);

            return true;
        }

        /*============================================================================================*/
        /*   Gets Three Way 4 Info                                                                    */
        /*============================================================================================*/
        void GetTp4InfTask(FST_Data data) {
            // Unlike the Tp1 to Tp3 groups, these limits are stored without a sbyte cast, so a
            // byte of 200 is kept as 200 if the field type can hold it.
            data.m_Info.m_Tp4.m_nLowerLimit = m_ReceptionBuf.FuncData[0];
            data.m_Info.m_Tp4.m_nUpperLimit = m_ReceptionBuf.FuncData[1];

            // Four name lengths (tab J, tab E, item J, item E) are kept as strings of spaces for
            // GetTp4DataNmTask.
            data.m_Info.m_Tp4.m_strTabName_J = new string(' ', m_ReceptionBuf.FuncData[2]);
            data.m_Info.m_Tp4.m_strTabName_E = new string(' ', m_ReceptionBuf.FuncData[3]);
            data.m_Info.m_Tp4.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[4]);
            data.m_Info.m_Tp4.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[5]);
        }

        /// <summary>
        /// The step is skipped only when all four name lengths are 0.
        /// </summary>
        bool GetTp4DataNmEnable(FST_Data data) {
            int tjlen = data.m_Info.m_Tp4.m_strTabName_J.Length;
            int telen = data.m_Info.m_Tp4.m_strTabName_E.Length;
            int ijlen = data.m_Info.m_Tp4.m_strItemName_J.Length;
            int ielen = data.m_Info.m_Tp4.m_strItemName_E.Length;

            if((tjlen + telen + ijlen + ielen) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decodes the four names in the fixed order tab J, tab E, item J, item E, all from one
        /// payload with a shared cursor.
        /// </summary>
        void GetTp4DataNmTask(FST_Data data) {
            int tjlen = data.m_Info.m_Tp4.m_strTabName_J.Length;
            int telen = data.m_Info.m_Tp4.m_strTabName_E.Length;
            int ijlen = data.m_Info.m_Tp4.m_strItemName_J.Length;
            int ielen = data.m_Info.m_Tp4.m_strItemName_E.Length;

            string str;
            int point = 0;

            str = ConvertToString(m_ReceptionBuf.FuncData, tjlen, ref point);
            data.m_Info.m_Tp4.m_strTabName_J = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, telen, ref point);
            data.m_Info.m_Tp4.m_strTabName_E = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, ijlen, ref point);
            data.m_Info.m_Tp4.m_strItemName_J = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, ielen, ref point);
            data.m_Info.m_Tp4.m_strItemName_E = str;
        }

        /// <summary>
        /// Tp4 holds a single data value, taken from payload byte 0 into m_Base.
        /// </summary>
        void GetTp4DataTask(FST_Data data) {
            data.m_Base.m_Tp4.m_nItemData= m_ReceptionBuf.FuncData[0];
        }

        /// <summary>
        /// The same single byte is stored in m_User, which WriteTp4DataInit sends back.
        /// </summary>
        void ReadTp4DataTask(FST_Data data) {
            data.m_User.m_Tp4.m_nItemData = m_ReceptionBuf.FuncData[0];
        }

        /// <summary>
        /// Only payload byte 0 is set. The method always returns true, so this write is never
        /// skipped.
        /// </summary>
        bool WriteTp4DataInit(FST_Data data) {
            m_TransmissionBuf.FuncData[0] = data.m_User.m_Tp4.m_nItemData;
            return true;
        }

        /*============================================================================================*/
        /*   Gets Three Way 5 Info                                                                    */
        /*============================================================================================*/
        void GetTp5ManageInfTask(FST_Data data) {
            // Limits are stored without a sign cast, like Tp4, followed by four name lengths in
            // bytes 2 to 5.
            data.m_Info.m_Tp5.m_nLowerLimit = m_ReceptionBuf.FuncData[0];
            data.m_Info.m_Tp5.m_nUpperLimit = m_ReceptionBuf.FuncData[1];

            data.m_Info.m_Tp5.m_strTabName_J = new string(' ', m_ReceptionBuf.FuncData[2]);
            data.m_Info.m_Tp5.m_strTabName_E = new string(' ', m_ReceptionBuf.FuncData[3]);
            data.m_Info.m_Tp5.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[4]);
            data.m_Info.m_Tp5.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[5]);
        }
        /// <summary>
        /// All four Tp5 name lengths count, and the step runs if any one of them is positive.
        /// </summary>
        bool GetTp5DataNameEnable(FST_Data data) {
            int tjlen = data.m_Info.m_Tp5.m_strTabName_J.Length;
            int telen = data.m_Info.m_Tp5.m_strTabName_E.Length;
            int ijlen = data.m_Info.m_Tp5.m_strItemName_J.Length;
            int ielen = data.m_Info.m_Tp5.m_strItemName_E.Length;

            if((tjlen + telen + ijlen + ielen) <= 0) {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The cursor starts at 0 and moves across the tab and item names in the order tab J, tab
        /// E, item J, item E.
        /// </summary>
        void GetTp5DataNameTask(FST_Data data) {
            string str;
            int point = 0;

            int tjlen = data.m_Info.m_Tp5.m_strTabName_J.Length;
            int telen = data.m_Info.m_Tp5.m_strTabName_E.Length;
            int ijlen = data.m_Info.m_Tp5.m_strItemName_J.Length;
            int ielen = data.m_Info.m_Tp5.m_strItemName_E.Length;

            str = ConvertToString(m_ReceptionBuf.FuncData, tjlen, ref point);
            data.m_Info.m_Tp5.m_strTabName_J = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, telen, ref point);
            data.m_Info.m_Tp5.m_strTabName_E = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, ijlen, ref point);
            data.m_Info.m_Tp5.m_strItemName_J = str;

            str = ConvertToString(m_ReceptionBuf.FuncData, ielen, ref point);
            data.m_Info.m_Tp5.m_strItemName_E = str;

        }

        /// <summary>
        /// Stores the single Tp5 data byte in m_Base.
        /// </summary>
        void GetTp5DataTask(FST_Data data) {
            data.m_Base.m_Tp5.m_nItemData = m_ReceptionBuf.FuncData[0];
        }

        /// <summary>
        /// Stores the same byte in m_User.
        /// </summary>
        void ReadTp5DataTask(FST_Data data) {
            data.m_User.m_Tp5.m_nItemData = m_ReceptionBuf.FuncData[0];
        }

        /// <summary>
        /// Sends the user value as the first payload byte. Always returns true.
        /// </summary>
        bool WriteTp5DataInit(FST_Data data) {
            m_TransmissionBuf.FuncData[0] = data.m_User.m_Tp5.m_nItemData;
            return true;
        }
    }

}
