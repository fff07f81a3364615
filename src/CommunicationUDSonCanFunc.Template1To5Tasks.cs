using System;

namespace TorsaRo
{
    /// <summary>
    /// CAN通信の受信タスク・送信データ作成(機種情報、共通データ、テンプレート1～5)
    /// 応答の機能データはRECV_OFFSET(5)から、送信データもヘッダ5バイトの後に置く
    /// </summary>
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        #region 共通処理

        /// <summary>
        /// 応答データのidx番目(ヘッダを除く)
        /// </summary>
        private byte RecvByte(int idx)
        {
            // idx counts from the start of the payload, so RecvByte(0) is funcData[RECV_OFFSET].
            return m_ReceptionBuf.funcData[RECV_OFFSET + idx];
        }

        /// <summary>
        /// 書込みヘッダ(0,0,Structure No,格納位置Index,データ長)のデータ長をセットし、データ位置を返す
        /// Structure Noと格納位置IndexはCommunicationProcessがセットする
        /// </summary>
        private int SetWriteHeader(int len)
        {
            m_TransmissionBuf.funcData[0] = 0;
            m_TransmissionBuf.funcData[1] = 0;
            // The length byte sits at header index 4 and counts only the payload, not the 5 header
            // bytes. dataLength is set to the same payload length. len is cast to byte, so a
            // payload over 255 keeps only its low 8 bits in this byte.
            m_TransmissionBuf.funcData[4] = (byte)len;
            m_TransmissionBuf.dataLength = len;
            // Sent data starts at the same offset as received data, so RECV_OFFSET also marks the
            // end of the write header.
            return RECV_OFFSET;
        }

        /// <summary>
        /// マップのバイト数 (Ne + 2) * (Th + 2)。byteに切り詰める
        /// </summary>
        private byte GetMapLength(FST_Data data)
        {
            // The product is cast to byte, so only its low 8 bits are kept. Example: Ne 10 and Th
            // 8 give (10 + 2) * (8 + 2) = 120 bytes, and that length is used for every template 1
            // and 2 map, both received and sent.
            return (byte)((data.m_Info.m_Com.m_nNeNum + 2) * (data.m_Info.m_Com.m_nThNum + 2));
        }

        /// <summary>
        /// len bytes are copied from the reply into the signed map array starting at index 0.
        /// </summary>
        private void RecvMap(sbyte[] map, int len)
        {
            CopyArray(m_ReceptionBuf.funcData, RECV_OFFSET, map, 0, len);
        }

        private bool SendMap(sbyte[] map, int len)
        {
            // SendMap always returns true, so in the callers' && the result depends only on the
            // enable check.
            CopyArray(map, 0, m_TransmissionBuf.funcData, SetWriteHeader(len), len);
            return true;
        }

        #endregion

        #region 機種情報

        /// <summary>
        /// 機種情報: モデルコード4、年式、ユニット区分、機種名の文字数
        /// ROM読出しでは取り込み(複数ユニットは1台目と一致するか確認)、それ以外は選択機種と照合する
        /// </summary>
        private void GetMacInfTask(FST_Data data)
        {
            // The flag is reset on every call, so a mismatch from an earlier session does not
            // carry into this one.
            m_bMacAuthent_Err = false;

            if (m_TransmissionStage == TransmissionStateCase.ROMRead)
            {
                CopyArray(m_ReceptionBuf.funcData, RECV_OFFSET, data.m_Info.m_Mac.m_arModelCode, 0, data.m_Info.m_Mac.m_arModelCode.Length);
                // The year byte is an offset from 2000, so the stored year ranges from 2000 to
                // 2255 with January 1 as the day.
                data.m_Info.m_Mac.m_dtModelYear = new DateTime(2000 + RecvByte(4), 1, 1);
                data.m_Info.m_Mac.m_nUnitCategory = RecvByte(5);
                // Only the length of this space-filled string matters. GetMacNameEnable skips the
                // name request when it is 0, and GetMacNameTask reads exactly this many
                // characters.
                data.m_Info.m_Mac.m_strMacName = new string(' ', RecvByte(6));

                if (!m_arUnitID[0])
                {
                    // The first unit becomes the reference; later units must match it.
                    if (m_dtModelYear == new DateTime(1, 1, 1) && m_arModelCode[0] == 0 && m_arModelCode[1] == 0 && m_arModelCode[2] == 0 && m_arModelCode[3] == 0)
                    {
                        m_dtModelYear = data.m_Info.m_Mac.m_dtModelYear;
                        CopyArray(data.m_Info.m_Mac.m_arModelCode, m_arModelCode, m_arModelCode.Length);
                    }
                    else if (m_dtModelYear != data.m_Info.m_Mac.m_dtModelYear || !CompareArray(m_arModelCode, data.m_Info.m_Mac.m_arModelCode, m_arModelCode.Length))
                    {
                        FSTCommMsgBox(CommMsg.COMM_MSG_UNIT_Authent_Err);
                        m_State = CanCommState.COMM_STATE_STOP;
                        // Returning here skips the duplicate-machine check, so a unit that fails
                        // authentication never reaches the DB lookup.
                        return;
                    }
                }

                // 重複する機種は登録しない(単一ユニットは中止、複数ユニットは次のユニットへ)
                if (DbControl.CheckMacExist(data.m_Info.m_Mac.m_arModelCode, data.m_Info.m_Mac.m_dtModelYear, data.m_Info.m_Mac.m_nUnitCategory))
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_MacRegist_Err);
                    m_State = m_arUnitID[0] ? CanCommState.COMM_STATE_STOP : CanCommState.COMM_STATE_NEXT_UNIT;
                }
            }
            else
            {
                // Only the first 4 model code bytes are compared here. The ROM read branch copies
                // the full m_arModelCode length.
                if (!CompareArray(m_ReceptionBuf.funcData, RECV_OFFSET, data.m_Info.m_Mac.m_arModelCode, 0, 4))
                {
                    m_bMacAuthent_Err = true;
                }
                if (data.m_Info.m_Mac.m_dtModelYear != new DateTime(2000 + RecvByte(4), 1, 1))
                {
                    // The unit's year is kept so the message in GetMacNameTask shows it.
                    data.m_Info.m_Mac.m_dtModelYear = new DateTime(2000 + RecvByte(4), 1, 1);
                    m_bMacAuthent_Err = true;
                }
                if (data.m_Info.m_Mac.m_nUnitCategory != RecvByte(5))
                {
                    // The unit's category is kept so GetMacNameTask reads the unit's own unit name.
                    data.m_Info.m_Mac.m_nUnitCategory = RecvByte(5);
                    m_bMacAuthent_Err = true;
                }
                // CommStateClear drops every queued state, so after a mismatch only the name read
                // and the stop run.
                if (m_bMacAuthent_Err)
                {
                    // 機種名を読んでメッセージを出し、中止する(名前の長さ・ユニット名はECUの機種のもの)
                    data.m_Info.m_Mac.m_strMacName = new string(' ', RecvByte(6));
                    // The unit name is cleared because GetMacNameTask reads it only when the
                    // unit's category is nonzero. Without this, the message could show the
                    // selected machine's unit name next to the ECU's machine name.
                    data.m_Info.m_Mac.m_strUnitName = "";
                    CommStateClear();
                    CommStateEnqueue(CanCommState.COMM_STATE_MachineName);
                    CommStateEnqueue(CanCommState.COMM_STATE_STOP);
                }
            }
        }

        private bool GetMacNameEnable(FST_Data data)
        {
            return data.m_Info.m_Mac.m_strMacName.Length > 0;
        }

        /// <summary>
        /// 機種名(GetMacInfTaskの文字数)と、ユニット区分があれば15文字のユニット名
        /// </summary>
        private void GetMacNameTask(FST_Data data)
        {
            int idx = RECV_OFFSET;
            // The name decode must run after CheckReverse on the same buffer and offset.
            CheckReverse(m_ReceptionBuf.funcData, idx);
            // ConvertToString advances idx, so the 15-character unit name is read directly after
            // the machine name, with no gap.
            data.m_Info.m_Mac.m_strMacName = ConvertToString(m_ReceptionBuf.funcData, data.m_Info.m_Mac.m_strMacName.Length, ref idx);
            if (data.m_Info.m_Mac.m_nUnitCategory != 0)
            {
                data.m_Info.m_Mac.m_strUnitName = ConvertToString(m_ReceptionBuf.funcData, 15, ref idx).Trim();
            }

            if (m_CbFunc != null)
            {
                // The callback receives the machine info before any authentication message is
                // shown.
                m_CbFunc(data.m_Info.m_Mac, m_arUnitID);
            }

            // The mismatch message is shown only in E2PRead and E2PWrite. In any other stage the
            // flag is set but nothing is displayed here.
            if (m_bMacAuthent_Err)
            {
                string strErrMsg = data.m_Info.m_Mac.m_dtModelYear.Year.ToString() + " --- " + data.m_Info.m_Mac.m_strMacName + " --- " + data.m_Info.m_Mac.m_strUnitName;
                if (m_TransmissionStage == TransmissionStateCase.E2PRead)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_MacAuthent_Err, strErrMsg);
                }
                else if (m_TransmissionStage == TransmissionStateCase.E2PWrite)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_MacAuthent_Err2, strErrMsg);
                }
            }
        }

        /// <summary>
        /// ツール情報: 表示ページ(設定タイプ)9バイト、ツールオプション
        /// </summary>
        private void GetToolInfTask(FST_Data data)
        {
            CopyArray(m_ReceptionBuf.funcData, RECV_OFFSET, data.m_Info.m_Mac.m_arSettingType, 0, data.m_Info.m_Mac.m_arSettingType.Length);
            // The tool option byte follows the setting-type bytes directly, which assumes
            // m_arSettingType holds 9 entries.
            data.m_Info.m_Mac.m_nToolOption = RecvByte(9);
        }

        #endregion

        #region 共通データ(回転数・スロットル開度グリッド)、書込み制御、EEP状態

        private bool GetCmnData1Enable(FST_Data data)
        {
            // The sum is tested, so the Ne grid is used when setting-type pages 0 to 2 add up
            // above zero. The Th grid in GetCmnData2Enable looks only at pages 0 and 1.
            return (data.m_Info.m_Mac.m_arSettingType[0] + data.m_Info.m_Mac.m_arSettingType[1] + data.m_Info.m_Mac.m_arSettingType[2]) > 0;
        }

        private void GetCmnInfTask(FST_Data data)
        {
            data.m_Info.m_Com.m_nNeNum = RecvByte(0);
            data.m_Info.m_Com.m_nNeLowerLimit = RecvByte(1);
            data.m_Info.m_Com.m_nNeUpperLimit = RecvByte(2);
            data.m_Info.m_Com.m_nThNum = RecvByte(3);
            data.m_Info.m_Com.m_nThLowerLimit = RecvByte(4);
            data.m_Info.m_Com.m_nThUpperLimit = RecvByte(5);
        }

        private void GetCmnData1Task(FST_Data data)
        {
            // Grid data has exactly NeNum entries, unlike maps and tables, which add 2.
            CopyArray(m_ReceptionBuf.funcData, RECV_OFFSET, data.m_Base.m_Com.m_arNeGridData, 0, data.m_Info.m_Com.m_nNeNum);
        }

        private void ReadCmnData1Task(FST_Data data)
        {
            CopyArray(m_ReceptionBuf.funcData, RECV_OFFSET, data.m_User.m_Com.m_arNeGridData, 0, data.m_Info.m_Com.m_nNeNum);
        }

        private bool WriteCmnData1Init(FST_Data data)
        {
            // When disabled, this returns false without touching the transmit buffer.
            if (!GetCmnData1Enable(data))
            {
                return false;
            }
            int len = data.m_Info.m_Com.m_nNeNum;
            CopyArray(data.m_User.m_Com.m_arNeGridData, 0, m_TransmissionBuf.funcData, SetWriteHeader(len), len);
            return true;
        }

        private bool GetCmnData2Enable(FST_Data data)
        {
            return (data.m_Info.m_Mac.m_arSettingType[0] + data.m_Info.m_Mac.m_arSettingType[1]) > 0;
        }

        private void GetCmnData2Task(FST_Data data)
        {
            CopyArray(m_ReceptionBuf.funcData, RECV_OFFSET, data.m_Base.m_Com.m_arThGridData, 0, data.m_Info.m_Com.m_nThNum);
        }

        private void ReadCmnData2Task(FST_Data data)
        {
            CopyArray(m_ReceptionBuf.funcData, RECV_OFFSET, data.m_User.m_Com.m_arThGridData, 0, data.m_Info.m_Com.m_nThNum);
        }

        private bool WriteCmnData2Init(FST_Data data)
        {
            if (!GetCmnData2Enable(data))
            {
                return false;
            }
            int len = data.m_Info.m_Com.m_nThNum;
            CopyArray(data.m_User.m_Com.m_arThGridData, 0, m_TransmissionBuf.funcData, SetWriteHeader(len), len);
            return true;
        }

        /// <summary>
        /// 書込み制御: 全データ送信後、書込み完了のBITをONにする
        /// </summary>
        private bool WriteCtrlTask(FST_Data data)
        {
            // The payload is a single byte. 0x01 sets the write-complete bit.
            m_TransmissionBuf.funcData[SetWriteHeader(1)] = 0x01;
            return true;
        }

        /// <summary>
        /// EEP状態: 1はECUの設定データ異常(読出しでは中止、それ以外は警告)
        /// </summary>
        private void GetE2PStateTask(FST_Data data)
        {
            m_E2PState = RecvByte(0);
            // Only state 1 triggers a message. Every other value is stored and passes silently.
            if (m_E2PState == 1)
            {
                if (m_TransmissionStage == TransmissionStateCase.E2PRead)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_SetDataNG_Err);
                    m_State = CanCommState.COMM_STATE_STOP;
                }
                else
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_SetDataNG_Warn);
                }
            }
        }

        #endregion

        #region テンプレート1

        /// <summary>
        /// マップ数、警告切替回転数、上下限・警告値(符号付)、名称の文字数(マップ2はマップ数2以上のとき)
        /// </summary>
        private void GetTp1InfTask(FST_Data data)
        {
            Template1Info tp1 = data.m_Info.m_Tp1;
            tp1.m_nMapNum = RecvByte(0);
            tp1.m_nWarningChgNe = RecvByte(1);
            // The limits and warnings are signed. Example: a received 0xF6 becomes -10.
            tp1.m_nLowerLimit = (sbyte)RecvByte(2);
            tp1.m_nUpperLimit = (sbyte)RecvByte(3);
            tp1.m_nLowerWarning1 = (sbyte)RecvByte(4);
            tp1.m_nUpperWarning1 = (sbyte)RecvByte(5);
            tp1.m_nLowerWarning2 = (sbyte)RecvByte(6);
            tp1.m_nUpperWarning2 = (sbyte)RecvByte(7);
            tp1.m_strTabName_J = new string(' ', RecvByte(8));
            tp1.m_strTabName_E = new string(' ', RecvByte(9));
            tp1.m_strMap1Name_J = new string(' ', RecvByte(10));
            tp1.m_strMap1Name_E = new string(' ', RecvByte(11));
            // With one map, the Map2 name lengths are not read and keep their earlier values.
            // GetTp1MapNmEnable still adds them into its sum.
            if (tp1.m_nMapNum > 1)
            {
                tp1.m_strMap2Name_J = new string(' ', RecvByte(12));
                tp1.m_strMap2Name_E = new string(' ', RecvByte(13));
            }
        }

        private bool GetTp1TabEnable(FST_Data data)
        {
            return (data.m_Info.m_Tp1.m_strTabName_J.Length + data.m_Info.m_Tp1.m_strTabName_E.Length) > 0;
        }

        private void GetTp1TabTask(FST_Data data)
        {
            int point = RECV_OFFSET;
            // The Japanese name comes first and the English name follows immediately. point is
            // advanced by each read.
            data.m_Info.m_Tp1.m_strTabName_J = ConvertToString(m_ReceptionBuf.funcData, data.m_Info.m_Tp1.m_strTabName_J.Length, ref point);
            data.m_Info.m_Tp1.m_strTabName_E = ConvertToString(m_ReceptionBuf.funcData, data.m_Info.m_Tp1.m_strTabName_E.Length, ref point);
        }

        private bool GetTp1MapNmEnable(FST_Data data)
        {
            Template1Info tp1 = data.m_Info.m_Tp1;
            return (tp1.m_strMap1Name_J.Length + tp1.m_strMap1Name_E.Length + tp1.m_strMap2Name_J.Length + tp1.m_strMap2Name_E.Length) > 0;
        }

        private void GetTp1MapNmTask(FST_Data data)
        {
            Template1Info tp1 = data.m_Info.m_Tp1;
            int point = RECV_OFFSET;
            tp1.m_strMap1Name_J = ConvertToString(m_ReceptionBuf.funcData, tp1.m_strMap1Name_J.Length, ref point);
            tp1.m_strMap1Name_E = ConvertToString(m_ReceptionBuf.funcData, tp1.m_strMap1Name_E.Length, ref point);
            // This uses the same condition as GetTp1InfTask, so the bytes consumed here match the
            // lengths set there.
            if (tp1.m_nMapNum > 1)
            {
                tp1.m_strMap2Name_J = ConvertToString(m_ReceptionBuf.funcData, tp1.m_strMap2Name_J.Length, ref point);
                tp1.m_strMap2Name_E = ConvertToString(m_ReceptionBuf.funcData, tp1.m_strMap2Name_E.Length, ref point);
            }
        }

        private void GetTp1Map1DataTask(FST_Data data)
        {
            RecvMap(data.m_Base.m_Tp1.m_arMap1Data, GetMapLength(data));
        }

        private void ReadTp1Map1DataTask(FST_Data data)
        {
            RecvMap(data.m_User.m_Tp1.m_arMap1Data, GetMapLength(data));
        }

        private bool WriteTp1Map1DataInit(FST_Data data)
        {
            return SendMap(data.m_User.m_Tp1.m_arMap1Data, GetMapLength(data));
        }

        private bool GetTp1Map2Enable(FST_Data data)
        {
            return data.m_Info.m_Tp1.m_nMapNum > 1;
        }

        private void GetTp1Map2DataTask(FST_Data data)
        {
            RecvMap(data.m_Base.m_Tp1.m_arMap2Data, GetMapLength(data));
        }

        private void ReadTp1Map2DataTask(FST_Data data)
        {
            RecvMap(data.m_User.m_Tp1.m_arMap2Data, GetMapLength(data));
        }

        private bool WriteTp1Map2DataInit(FST_Data data)
        {
            // The && short-circuits, so with one map nothing is written to the transmit buffer and
            // false is returned.
            return GetTp1Map2Enable(data) && SendMap(data.m_User.m_Tp1.m_arMap2Data, GetMapLength(data));
        }

        #endregion

        #region テンプレート2

        /// <summary>
        /// テンプレート1と同じ並び。上下限・警告値は配列、名称の文字数はマップ数分
        /// </summary>
        private void GetTp2InfTask(FST_Data data)
        {
            Template2Info tp2 = data.m_Info.m_Tp2;
            tp2.m_nMapNum = RecvByte(0);
            tp2.m_nWarningChgNe1 = RecvByte(1);
            // Only index 0 of the limits is filled here, while the warnings fill indexes 0 and 1.
            tp2.m_nLowerLimit[0] = (sbyte)RecvByte(2);
            tp2.m_nUpperLimit[0] = (sbyte)RecvByte(3);
            tp2.m_nLowerWarning[0] = (sbyte)RecvByte(4);
            tp2.m_nUpperWarning[0] = (sbyte)RecvByte(5);
            tp2.m_nLowerWarning[1] = (sbyte)RecvByte(6);
            tp2.m_nUpperWarning[1] = (sbyte)RecvByte(7);
            tp2.m_strTabName_J = new string(' ', RecvByte(8));
            tp2.m_strTabName_E = new string(' ', RecvByte(9));
            tp2.m_strMap1Name_J = new string(' ', RecvByte(10));
            tp2.m_strMap1Name_E = new string(' ', RecvByte(11));
            if (tp2.m_nMapNum > 1)
            {
                tp2.m_strMap2Name_J = new string(' ', RecvByte(12));
                tp2.m_strMap2Name_E = new string(' ', RecvByte(13));
            }
            // Each further pair of name lengths is read only when the map count reaches that map,
            // so the bytes for maps 3 and 4 are used only with 3 or 4 maps.
            if (tp2.m_nMapNum > 2)
            {
                tp2.m_strMap3Name_J = new string(' ', RecvByte(14));
                tp2.m_strMap3Name_E = new string(' ', RecvByte(15));
            }
            if (tp2.m_nMapNum > 3)
            {
                tp2.m_strMap4Name_J = new string(' ', RecvByte(16));
                tp2.m_strMap4Name_E = new string(' ', RecvByte(17));
            }
        }

        private bool GetTp2TabEnable(FST_Data data)
        {
            return (data.m_Info.m_Tp2.m_strTabName_J.Length + data.m_Info.m_Tp2.m_strTabName_E.Length) > 0;
        }

        private void GetTp2TabTask(FST_Data data)
        {
            int point = RECV_OFFSET;
            data.m_Info.m_Tp2.m_strTabName_J = ConvertToString(m_ReceptionBuf.funcData, data.m_Info.m_Tp2.m_strTabName_J.Length, ref point);
            data.m_Info.m_Tp2.m_strTabName_E = ConvertToString(m_ReceptionBuf.funcData, data.m_Info.m_Tp2.m_strTabName_E.Length, ref point);
        }

        private bool GetTp2MapNm1Enable(FST_Data data)
        {
            Template2Info tp2 = data.m_Info.m_Tp2;
            return (tp2.m_strMap1Name_J.Length + tp2.m_strMap1Name_E.Length + tp2.m_strMap2Name_J.Length + tp2.m_strMap2Name_E.Length) > 0;
        }

        private void GetTp2MapNm1Task(FST_Data data)
        {
            Template2Info tp2 = data.m_Info.m_Tp2;
            int point = RECV_OFFSET;
            tp2.m_strMap1Name_J = ConvertToString(m_ReceptionBuf.funcData, tp2.m_strMap1Name_J.Length, ref point);
            tp2.m_strMap1Name_E = ConvertToString(m_ReceptionBuf.funcData, tp2.m_strMap1Name_E.Length, ref point);
            if (tp2.m_nMapNum > 1)
            {
                tp2.m_strMap2Name_J = ConvertToString(m_ReceptionBuf.funcData, tp2.m_strMap2Name_J.Length, ref point);
                tp2.m_strMap2Name_E = ConvertToString(m_ReceptionBuf.funcData, tp2.m_strMap2Name_E.Length, ref point);
            }
        }

        private bool GetTp2MapNm2Enable(FST_Data data)
        {
            Template2Info tp2 = data.m_Info.m_Tp2;
            return (tp2.m_strMap3Name_J.Length + tp2.m_strMap3Name_E.Length + tp2.m_strMap4Name_J.Length + tp2.m_strMap4Name_E.Length) > 0;
        }

        private void GetTp2MapNm2Task(FST_Data data)
        {
            Template2Info tp2 = data.m_Info.m_Tp2;
            int point = RECV_OFFSET;
            // The names of maps 3 and 4 come in their own reply, so point starts again at
            // RECV_OFFSET. The map count decides which pairs are present.
            if (tp2.m_nMapNum > 2)
            {
                tp2.m_strMap3Name_J = ConvertToString(m_ReceptionBuf.funcData, tp2.m_strMap3Name_J.Length, ref point);
                tp2.m_strMap3Name_E = ConvertToString(m_ReceptionBuf.funcData, tp2.m_strMap3Name_E.Length, ref point);
            }
            if (tp2.m_nMapNum > 3)
            {
                tp2.m_strMap4Name_J = ConvertToString(m_ReceptionBuf.funcData, tp2.m_strMap4Name_J.Length, ref point);
                tp2.m_strMap4Name_E = ConvertToString(m_ReceptionBuf.funcData, tp2.m_strMap4Name_E.Length, ref point);
            }
        }

        private void GetTp2Map1DataTask(FST_Data data)
        {
            RecvMap(data.m_Base.m_Tp2.m_arMap1Data, GetMapLength(data));
        }

        private void ReadTp2Map1DataTask(FST_Data data)
        {
            RecvMap(data.m_User.m_Tp2.m_arMap1Data, GetMapLength(data));
        }

        private bool WriteTp2Map1DataInit(FST_Data data)
        {
            return SendMap(data.m_User.m_Tp2.m_arMap1Data, GetMapLength(data));
        }

        private bool GetTp2Map2Enable(FST_Data data)
        {
            return data.m_Info.m_Tp2.m_nMapNum > 1;
        }

        private void GetTp2Map2DataTask(FST_Data data)
        {
            RecvMap(data.m_Base.m_Tp2.m_arMap2Data, GetMapLength(data));
        }

        private void ReadTp2Map2DataTask(FST_Data data)
        {
            RecvMap(data.m_User.m_Tp2.m_arMap2Data, GetMapLength(data));
        }

        private bool WriteTp2Map2DataInit(FST_Data data)
        {
            return GetTp2Map2Enable(data) && SendMap(data.m_User.m_Tp2.m_arMap2Data, GetMapLength(data));
        }

        private bool GetTp2Map3Enable(FST_Data data)
        {
            return data.m_Info.m_Tp2.m_nMapNum > 2;
        }

        private void GetTp2Map3DataTask(FST_Data data)
        {
            RecvMap(data.m_Base.m_Tp2.m_arMap3Data, GetMapLength(data));
        }

        private void ReadTp2Map3DataTask(FST_Data data)
        {
            RecvMap(data.m_User.m_Tp2.m_arMap3Data, GetMapLength(data));
        }

        private bool WriteTp2Map3DataInit(FST_Data data)
        {
            return GetTp2Map3Enable(data) && SendMap(data.m_User.m_Tp2.m_arMap3Data, GetMapLength(data));
        }

        private bool GetTp2Map4Enable(FST_Data data)
        {
            return data.m_Info.m_Tp2.m_nMapNum > 3;
        }

        private void GetTp2Map4DataTask(FST_Data data)
        {
            RecvMap(data.m_Base.m_Tp2.m_arMap4Data, GetMapLength(data));
        }

        private void ReadTp2Map4DataTask(FST_Data data)
        {
            RecvMap(data.m_User.m_Tp2.m_arMap4Data, GetMapLength(data));
        }

        private bool WriteTp2Map4DataInit(FST_Data data)
        {
            return GetTp2Map4Enable(data) && SendMap(data.m_User.m_Tp2.m_arMap4Data, GetMapLength(data));
        }

        #endregion

        #region テンプレート3～5

        /// <summary>
        /// 上下限(符号付)、タブ名の文字数
        /// </summary>
        private void GetTp3InfTask(FST_Data data)
        {
            data.m_Info.m_Tp3.m_nLowerLimit = (sbyte)RecvByte(0);
            data.m_Info.m_Tp3.m_nUpperLimit = (sbyte)RecvByte(1);
            data.m_Info.m_Tp3.m_strTabName_J = new string(' ', RecvByte(2));
            data.m_Info.m_Tp3.m_strTabName_E = new string(' ', RecvByte(3));
        }

        private bool GetTp3TabEnable(FST_Data data)
        {
            return (data.m_Info.m_Tp3.m_strTabName_J.Length + data.m_Info.m_Tp3.m_strTabName_E.Length) > 0;
        }

        private void GetTp3TabTask(FST_Data data)
        {
            int point = RECV_OFFSET;
            data.m_Info.m_Tp3.m_strTabName_J = ConvertToString(m_ReceptionBuf.funcData, data.m_Info.m_Tp3.m_strTabName_J.Length, ref point);
            data.m_Info.m_Tp3.m_strTabName_E = ConvertToString(m_ReceptionBuf.funcData, data.m_Info.m_Tp3.m_strTabName_E.Length, ref point);
        }

        /// <summary>
        /// テーブルは回転数方向の1次元 (Ne + 2) バイト
        /// </summary>
        private void GetTp3TblDataTask(FST_Data data)
        {
            // The table is one-dimensional. Example: Ne 10 gives 12 bytes. The cast to byte
            // truncates the same way as GetMapLength.
            RecvMap(data.m_Base.m_Tp3.m_arTableData, (byte)(data.m_Info.m_Com.m_nNeNum + 2));
        }

        private void ReadTp3TblDataTask(FST_Data data)
        {
            RecvMap(data.m_User.m_Tp3.m_arTableData, (byte)(data.m_Info.m_Com.m_nNeNum + 2));
        }

        private bool WriteTp3TblDataInit(FST_Data data)
        {
            return SendMap(data.m_User.m_Tp3.m_arTableData, (byte)(data.m_Info.m_Com.m_nNeNum + 2));
        }

        private void GetTp4InfTask(FST_Data data)
        {
            GetItemInf(data.m_Info.m_Tp4);
        }

        private bool GetTp4DataNmEnable(FST_Data data)
        {
            return GetItemNamesEnable(data.m_Info.m_Tp4);
        }

        private void GetTp4DataNmTask(FST_Data data)
        {
            GetItemNames(data.m_Info.m_Tp4);
        }

        private void GetTp4DataTask(FST_Data data)
        {
            // Item data is a single byte, received at payload index 0.
            data.m_Base.m_Tp4.m_nItemData = RecvByte(0);
        }

        private void ReadTp4DataTask(FST_Data data)
        {
            data.m_User.m_Tp4.m_nItemData = RecvByte(0);
        }

        private bool WriteTp4DataInit(FST_Data data)
        {
            // The payload is this single item byte, written right after the header.
            m_TransmissionBuf.funcData[SetWriteHeader(1)] = data.m_User.m_Tp4.m_nItemData;
            return true;
        }

        private void GetTp5ManageInfTask(FST_Data data)
        {
            // m_Tp5 is passed as a Template4Info, so templates 4 and 5 share one info layout and
            // one name layout.
            GetItemInf(data.m_Info.m_Tp5);
        }

        private bool GetTp5DataNameEnable(FST_Data data)
        {
            return GetItemNamesEnable(data.m_Info.m_Tp5);
        }

        private void GetTp5DataNameTask(FST_Data data)
        {
            GetItemNames(data.m_Info.m_Tp5);
        }

        private void GetTp5DataTask(FST_Data data)
        {
            data.m_Base.m_Tp5.m_nItemData = RecvByte(0);
        }

        private void ReadTp5DataTask(FST_Data data)
        {
            data.m_User.m_Tp5.m_nItemData = RecvByte(0);
        }

        private bool WriteTp5DataInit(FST_Data data)
        {
            m_TransmissionBuf.funcData[SetWriteHeader(1)] = data.m_User.m_Tp5.m_nItemData;
            return true;
        }

        /// <summary>
        /// テンプレート4・5の管理情報: 上下限(符号無)、タブ名・項目名の文字数
        /// </summary>
        private void GetItemInf(Template4Info info)
        {
            // Limits are unsigned here, unlike template 3, which casts to sbyte.
            info.m_nLowerLimit = RecvByte(0);
            info.m_nUpperLimit = RecvByte(1);
            info.m_strTabName_J = new string(' ', RecvByte(2));
            info.m_strTabName_E = new string(' ', RecvByte(3));
            info.m_strItemName_J = new string(' ', RecvByte(4));
            info.m_strItemName_E = new string(' ', RecvByte(5));
        }

        private bool GetItemNamesEnable(Template4Info info)
        {
            return (info.m_strTabName_J.Length + info.m_strTabName_E.Length + info.m_strItemName_J.Length + info.m_strItemName_E.Length) > 0;
        }

        /// <summary>
        /// テンプレート4・5の名称: タブ名(日・英)、項目名(日・英)が続く
        /// </summary>
        private void GetItemNames(Template4Info info)
        {
            int point = RECV_OFFSET;
            // The names come in a fixed order: tab J, tab E, item J, item E. Each length was set
            // by GetItemInf.
            info.m_strTabName_J = ConvertToString(m_ReceptionBuf.funcData, info.m_strTabName_J.Length, ref point);
            info.m_strTabName_E = ConvertToString(m_ReceptionBuf.funcData, info.m_strTabName_E.Length, ref point);
            info.m_strItemName_J = ConvertToString(m_ReceptionBuf.funcData, info.m_strItemName_J.Length, ref point);
            info.m_strItemName_E = ConvertToString(m_ReceptionBuf.funcData, info.m_strItemName_E.Length, ref point);
        }

        #endregion
    }
}
