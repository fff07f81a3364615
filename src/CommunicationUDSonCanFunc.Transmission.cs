using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using static TorsaRo.Constant;
using static TorsaRo.CommunicationUDSonCan;

namespace TorsaRo
{
    /// <summary>
    /// CAN通信(UDS on CAN)の通信処理本体
    /// </summary>
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        /// <summary>
        /// ユニットセッションの要求(FSTCommUnitのCommandIndex)。値はK-lineの同じ要求と同じ
        /// 0:ユニット確認(シード要求) 1:通信停止 2:拡張セッション 3:開始(セキュリティ解除) 4:終了(標準セッション)
        /// </summary>
        private enum FSTComm_Option
        {
            /// <summary>
            /// These values index the request table in FSTCommUnit, so they must stay 1 and 4.
            /// </summary>
            FSTCOMM_OPT_COffice = 1,
            FSTCOMM_OPT_Sequence = 4,
        }

        private const ushort DID_UNIT_INFO = 0x0508;        // ユニット情報(接続ユニットの有無)
        private const int TESTER_PRESENT_CYCLE = 2000;      // TesterPresent送信周期[ms]

        /// <summary>
        /// 物理IDとCID情報取得
        /// </summary>
        public bool GetMachineInfo(List<FST_Data> fst_List)
        {
            return CommEnd(TransmissionMain(TransmissionStateCase.ROMRead, fst_List), CommMsg.COMM_MSG_GET_Complete_Info, "");
        }

        /// <summary>
        /// ユーザーデータ読出し
        /// </summary>
        public bool ReadUserData(FST_Data fst_Data)
        {
            bool ret = TransmissionMain(TransmissionStateCase.E2PRead, new List<FST_Data> { fst_Data });
            // A failed read callback counts as failure even when the transfer itself worked.
            if (ret && m_ReadCompleteTask != null && m_ReadCompleteTask(fst_Data) == false)
            {
                FSTCommMsgBox(CommMsg.COMM_MSG_ECU_Shut_Warn);
                // Wait_ECU_Shut closes the channel, so it is not closed here.
                Wait_ECU_Shut();
                return false;
            }
            return CommEnd(ret, CommMsg.COMM_MSG_Read_Complete_Info, fst_Data.m_User.m_Com.DataName);
        }

        /// <summary>
        /// ユーザーデータ書込み
        /// </summary>
        public bool WriteUserData(FST_Data fst_Data)
        {
            bool ret = TransmissionMain(TransmissionStateCase.E2PWrite, new List<FST_Data> { fst_Data });
            return CommEnd(ret, CommMsg.COMM_MSG_Write_Complete_Info, fst_Data.m_User.m_Com.DataName);
        }

        /// <summary>
        /// 通信の後始末。失敗ならCANを閉じて電源OFFを促し、成功なら完了を知らせて電源OFFを待つ
        /// </summary>
        private bool CommEnd(bool ret, CommMsg msgComplete, string dataName)
        {
            if (ret == false)
            {
                // The channel is closed before the power-off prompt, because no ECU shutdown wait
                // follows on failure.
                m_UDSonCan.CloseCanChannel();
                FSTCommMsgBox(CommMsg.COMM_MSG_ECU_Shut_Warn);
                return false;
            }
            FSTCommMsgBox(msgComplete, dataName);
            Wait_ECU_Shut();
            return true;
        }

        /// <summary>
        /// パワースライド消灯待ち: ECUが応答しなくなるまで警告を出し続け、その後CANを閉じる
        /// </summary>
        private void Wait_ECU_Shut()
        {
            // This blocks until the ECU stops answering. DoEvents keeps the UI responsive between
            // the repeated warnings.
            while (!ECU_Shut_Check())
            {
                FSTCommMsgBox(CommMsg.COMM_MSG_ECU_Shut_Warn);
                Application.DoEvents();
            }
            m_UDSonCan.CloseCanChannel();
        }

        /// <summary>
        /// CANチャンネルを開く。開けないときはメッセージを出してfalse
        /// </summary>
        private bool CanOpen()
        {
            UDSonCan.CAN_ERROR err = m_UDSonCan.OpenCanChannel();
            if (err == UDSonCan.CAN_ERROR.CAN_NOT_FIND_CHANNEL)
            {
                FSTCommMsgBox(CommMsg.COMM_MSG_NoConnect_Err);
                return false;
            }
            if (err != UDSonCan.CAN_ERROR.CAN_NO_ERROR)
            {
                FSTCommMsgBox(CommMsg.COMM_MSG_CanOpen_Err);
                return false;
            }
            return true;
        }

        /// <summary>
        /// CAN通信処理の起点。ROM読出しではユニットごとに読み、それ以外はリストの先頭を送受信する
        /// </summary>
        private bool TransmissionMain(TransmissionStateCase state, List<FST_Data> fst_List)
        {
            m_TemplateSet = 0;
            m_TransmissionStage = state;
            // An empty list passes option 0. Other states still need one entry, since they read
            // fst_List[0].
            if (CommStartWarning(fst_List.Count == 0 ? (byte)0 : fst_List[0].m_Info.m_Mac.m_nToolOption) == DialogResult.Cancel)
            {
                return false;
            }
            m_nProgressValue = 0;
            UpdateProgress(0);
            if (!CanOpen())
            {
                return false;
            }

            if (state != TransmissionStateCase.ROMRead)
            {
                // The data set belongs to the unit of its category (0 and 1 are both the first).
                FST_Data fstTmp = fst_List[0];
                GetUnitId(fstTmp, m_arUnitID);
                // Category 3 gives unit index 2.
                int nUnitIdx = Math.Max(fstTmp.m_Info.m_Mac.m_nUnitCategory - 1, 0);
                if (!FSTCommUnitEnable(nUnitIdx) || !FSTCommUnitStart(nUnitIdx))
                {
                    return false;
                }
                // The argument is an increment (as at 270), so subtracting the current value lands
                // the bar at table[0]+table[1] whatever the session steps added.
                UpdateProgress(m_nProgressTbl[0] + m_nProgressTbl[1] - m_nProgressValue);
                return UDSonCanTransmissionStage(state, fstTmp, nUnitIdx) != -1;
            }

            if (!UnitCheck())
            {
                FSTCommMsgBox(CommMsg.COMM_MSG_Response_Err);
                return false;
            }
            if (m_CbFunc != null) { m_CbFunc(null, m_arUnitID); }

            // m_arUnitID[0] is a single unit; flags 1 to 5 are units 0 to 4.
            if (!m_arUnitID[0])
            {
                FSTCommMsgBox(CommMsg.COMM_MSG_UNIT_Start_Info);
            }
            // Model year and codes are reset for each ROM read so values from an earlier read do
            // not carry over.
            m_dtModelYear = new DateTime(1, 1, 1);
            Array.Clear(m_arModelCode, 0, m_arModelCode.Length);
            int nConnectedUnitCnt = 0;
            for (int nTmp = 0; nTmp < m_arUnitID.Length; nTmp++)
            {
                if (!m_arUnitID[nTmp])
                {
                    continue;
                }
                nConnectedUnitCnt++;
                FST_Data fstData = new FST_Data();
                SetUnitId(fstData, m_arUnitID);

                m_bIsAddList = true;
                m_nTemplateIdx = 0;
                m_TemplateSet = 0;
                m_nProgressValue = 0;
                UpdateProgress(m_nProgressTbl[0] + m_nProgressTbl[1]);
                // Flag 0 (single unit) and flag 1 both use unit 0, and flag 5 uses unit 4.
                int nRet = UDSonCanTransmissionStage(state, fstData, Math.Max(nTmp - 1, 0));
                if (nRet == -1)
                {
                    return false;
                }
                if (nRet == 0)
                {
                    if (!m_arUnitID[0])
                    {
                        string strTmp = Language.GetString(StringID.STR_FORM_COMMON_UNIT_INFO);
                        strTmp = strTmp.Replace("%s1", nConnectedUnitCnt.ToString());
                        strTmp = strTmp.Replace("%s2", fstData.m_Info.m_Mac.m_strUnitName);
                        FSTCommMsgBox(CommMsg.COMM_MSG_UNIT_Complete_Info, strTmp);
                    }
                    // Only a result of 0 adds the unit. Other non-negative results skip it and go
                    // on to the next flag.
                    fst_List.Add(fstData);
                }
            }
            // This is true when the list holds any entry, including entries the caller put there.
            return fst_List.Count > 0;
        }

        /// <summary>
        /// ユニット情報(DID 0x508)を読み、接続されているユニットをm_arUnitIDに得る
        /// </summary>
        private bool UnitCheck()
        {
            // Length 3 is the SID plus the 2-byte DID.
            SetTransmissionPciInfo(CommunicationUDSonCanBuf.FRAME_TYPE.SF, 3, 0, 0, 0, 0);
            m_Mutex.WaitOne();
            if (!UDSonCanTransmission(UDS_SI_RDBI, DID_UNIT_INFO, 0))
            {
                m_Mutex.ReleaseMutex();
                return false;
            }
            if (!ReceivedEndWait())
            {
                return false;
            }
            for (int i = 0; i < m_arUnitID.Length; i++)
            {
                // A non-zero byte marks a connected unit.
                m_arUnitID[i] = m_ReceptionBuf.funcData[RECV_OFFSET + i] != 0;
            }
            // No flag set counts as no response.
            return Array.IndexOf(m_arUnitID, true) >= 0;
        }

        /// <summary>
        /// 現在の状態のコマンドを送信し、応答を受信タスクに渡す
        /// </summary>
        private void CommunicationProcess(FST_Data data)
        {
            CommandInfo cmdInfo = m_CmdInfo[(int)m_State];

            // The enable check skips the command; for a write it also fills the send data.
            if (cmdInfo.fEnable_Init != null && !cmdInfo.fEnable_Init(data))
            {
                return;
            }

            // A read is SID and DID in one single frame; a write sends SID, DID, the 5 header
            // bytes and the data from a first frame on.
            if (cmdInfo.sid == UDS_SI_WDBI)
            {
                // Byte 2 carries the structure number. Byte 3 (the function code) is filled when
                // the frame is sent.
                m_TransmissionBuf.funcData[2] = cmdInfo.ti;     // Structure No
                SetTransmissionPciInfo(CommunicationUDSonCanBuf.FRAME_TYPE.FF, CommunicationUDSonCanBuf.SID_ADD_DID_LENGTH + RECV_OFFSET + m_TransmissionBuf.dataLength, 0, 0, 0, 0);
            }
            else
            {
                SetTransmissionPciInfo(CommunicationUDSonCanBuf.FRAME_TYPE.SF, CommunicationUDSonCanBuf.SID_ADD_DID_LENGTH, 0, 0, 0, 0);
            }

            m_Mutex.WaitOne();
            if (!UDSonCanTransmission(cmdInfo.sid, GetFunctionDID(cmdInfo), GetFunctionCode(cmdInfo.fc)))
            {
                m_Mutex.ReleaseMutex();
                // A send failure counts toward the system error; a wrong SID counts toward the
                // check error.
                m_ErrCntD++;
                return;
            }

            if (ReceivedEndWait())
            {
                if (m_ReceptionBuf.sid == (byte)(cmdInfo.sid + UDS_POSITIVE_RESPONSE))
                {
                    // The receive task may change m_State or the state queue.
                    if (cmdInfo.fRcvTask != null)
                    {
                        cmdInfo.fRcvTask(data);
                    }
                    ErrorCountClear();
                }
                else
                {
                    CommonFunc.ErrorLogging("Service Id Not Match");
                    m_ErrCntC++;
                }
            }

            // The progress bar moves once per new template group.
            int nTemplateId_H = (cmdInfo.ti & 0xF0) >> 4;
            if (nTemplateId_H > m_nTemplateIdx)
            {
                // This uses integer division. With table[2]=100 and a jump from group 1 to ti 0x35
                // (group 3), it adds 2*100/14 = 14.
                UpdateProgress((nTemplateId_H - m_nTemplateIdx) * m_nProgressTbl[2] / 14);
                m_nTemplateIdx = nTemplateId_H;
            }
        }

        /// <summary>
        /// 送信フレームのPCI情報(フレーム種別、メッセージ長、SN、FS、BS、STmin)をセットする
        /// </summary>
        private void SetTransmissionPciInfo(CommunicationUDSonCanBuf.FRAME_TYPE frameType, int msgLen, byte sn, byte fs, byte bs, byte sTmin)
        {
            m_TransmissionBuf.frameType = frameType;
            m_TransmissionBuf.msgLen = (ushort)msgLen;
            m_TransmissionBuf.sn = sn;
            m_TransmissionBuf.fs = fs;
            m_TransmissionBuf.bs = bs;
            m_TransmissionBuf.sTmin = sTmin;
        }

        /// <summary>
        /// SID、DID、ファンクションコード(書込みの格納位置Index)で送信フレームを作って送る
        /// </summary>
        private bool UDSonCanTransmission(byte sid, ushort did, byte fc)
        {
            m_TransmissionBuf.sid = sid;
            m_TransmissionBuf.did = did;
            m_TransmissionBuf.funcData[3] = fc;
            return m_TransmissionBuf.CombineData() && UDSonCanTransmission();
        }

        /// <summary>
        /// 送信バッファのCANデータをECUへ送る
        /// </summary>
        private bool UDSonCanTransmission()
        {
            return m_UDSonCan.WriteData(CANID_TOECU, m_TransmissionBuf.canData);
        }

        /// <summary>
        /// Command 2 is the extended session, which must come before the unlock.
        /// </summary>
        private bool FSTCommUnitEnable(int UnitIndex)
        {
            return FSTCommUnit(UnitIndex, 2, true, true);
        }

        /// <summary>
        /// Command 3 is the seed-and-key unlock.
        /// </summary>
        private bool FSTCommUnitStart(int UnitIndex)
        {
            return FSTCommUnit(UnitIndex, 3, true, true);
        }

        private bool FSTCommUnitEnd(int UnitIndex)
        {
            return FSTCommUnit(UnitIndex, (int)FSTComm_Option.FSTCOMM_OPT_Sequence, true, true);
        }

        private bool FSTCommUnitDisable(int UnitIndex)
        {
            return FSTCommUnit(UnitIndex, (int)FSTComm_Option.FSTCOMM_OPT_COffice, true, true);
        }

        /// <summary>
        /// ユニットセッションの要求を送り、失敗が規定回数に達していればメッセージを出す
        /// </summary>
        private bool FSTCommUnit(int UnitIndex, int CommandIndex, bool bRetry, bool bMsg)
        {
            if (FSTCommUnit(UnitIndex, CommandIndex, bRetry))
            {
                return true;
            }
            if (bMsg)
            {
                // The counters are checked in this order. Only the D counter is reset here, so A
                // and C stay as they are for the next call.
                if (m_ErrCntA >= 3)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_Response_Err);
                }
                else if (m_ErrCntC >= 3)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_SUMcheck_Err);
                }
                else if (m_ErrCntD >= 3)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_System_Err);
                    m_ErrCntD = 0;
                }
            }
            return false;
        }

        /// <summary>
        /// ユニットセッションの要求(リトライ有りは3回まで)。ユニットはセキュリティレベル(2*UnitIndex+1)で区別する
        /// </summary>
        private bool FSTCommUnit(int UnitIndex, int CommandIndex, bool bRetry)
        {
            // Odd levels ask for a seed, one per unit. UnitIndex 0 gives level 1 and UnitIndex 4
            // gives level 9, so the key levels are 2 to 10.
            byte level = (byte)(UnitIndex * 2 + 1);
            byte[][] arRequest = {
                new byte[] { UDS_SI_SA, level },        // 0: ユニット確認(シード要求)
                new byte[] { UDS_SI_CC, 0x03 },         // 1: 通信停止(送受信禁止)
                new byte[] { UDS_SI_DSC, 0x03 },        // 2: 拡張セッション
                new byte[] { UDS_SI_SA, level },        // 3: 開始(シード要求、鍵送信)
                new byte[] { UDS_SI_DSC, 0x01 },        // 4: 終了(標準セッション)
            };
            if (CommandIndex == (int)FSTComm_Option.FSTCOMM_OPT_Sequence)
            {
                // TesterPresent must stop before the default session is requested, or its periodic
                // frames would keep the extended session alive.
                StopTesterPresent();
            }

            // If the key is rejected, the next try starts again from a fresh seed request, so
            // there are at most 3 seed-and-key pairs.
            for (int nIt = 0; nIt < (bRetry ? 3 : 1); nIt++)
            {
                if (!FSTCommUnitRequest(arRequest[CommandIndex][0], arRequest[CommandIndex][1], -1))
                {
                    continue;
                }
                // Command 0 also asks for a seed but stops there; only command 3 sends the key and
                // starts TesterPresent.
                if (CommandIndex != 3)
                {
                    return true;
                }
                // The key is the 3-byte seed inverted; the session is kept alive by TesterPresent.
                uint seed = (uint)((m_ReceptionBuf.canData[3] << 16) | (m_ReceptionBuf.canData[4] << 8) | m_ReceptionBuf.canData[5]);
                // Sub-function level+1 sends the key for the seed asked with level. For seed
                // 0x123456 the key is 0xEDCBA9; the mask keeps it to the 3 bytes the frame
                // carries.
                if (FSTCommUnitRequest(UDS_SI_SA, (byte)(level + 1), ~seed & 0xFFFFFF))
                {
                    StartTesterPresent();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 単一フレームの要求(SID、サブファンクション[、鍵])を送り、肯定応答を確かめる
        /// 否定応答はm_ReceptionBuf.bIsNResponseに残る
        /// </summary>
        private bool FSTCommUnitRequest(byte sid, byte sub, long key)
        {
            if (key < 0)
            {
                m_TransmissionBuf.MakeTransmissionData(sid, sub);
            }
            else
            {
                m_TransmissionBuf.MakeTransmissionData(sid, sub, (uint)key);
            }
            // Clearing first means a timed-out wait never shows an earlier reply, including a
            // stale 0x7F in the negative-response flag.
            m_ReceptionBuf.ClearCanData();
            m_Mutex.WaitOne();
            if (!UDSonCanTransmission())
            {
                m_Mutex.ReleaseMutex();
                m_ErrCntD++;
                return false;
            }
            bool bRet = ReceivedEndWaitEx();
            m_Mutex.ReleaseMutex();
            // This is set even when the wait failed, so callers can read it after any false
            // result.
            m_ReceptionBuf.bIsNResponse = m_ReceptionBuf.canData[1] == 0x7F;
            if (!bRet)
            {
                return false;
            }
            // Both the response SID and the echoed sub-function must match. A reply to another
            // level counts as a check error.
            if (m_ReceptionBuf.canData[1] != (byte)(sid + UDS_POSITIVE_RESPONSE) || m_ReceptionBuf.canData[2] != sub)
            {
                m_ErrCntC++;
                return false;
            }
            ErrorCountClear();
            return true;
        }

        private void StartTesterPresent()
        {
            m_TesterPresentThread = new Thread(new ThreadStart(TesterPresentMain));
            // A background thread does not keep the process alive if the session is never ended.
            m_TesterPresentThread.IsBackground = true;
            m_TesterPresentThread.Name = "TesterPresentThread";
            m_TesterPresentThread.Start();
        }

        private void StopTesterPresent()
        {
            if (m_TesterPresentThread != null)
            {
                // Interrupt breaks the Sleep or the mutex wait. If the thread holds the mutex, its
                // finally block releases it before Join returns.
                m_TesterPresentThread.Interrupt();
                m_TesterPresentThread.Join();
                m_TesterPresentThread = null;
            }
        }

        /// <summary>
        /// セッション中、TesterPresent(応答抑制)を周期送信する。m_Mutexで要求・応答の間には割り込まない
        /// </summary>
        private void TesterPresentMain()
        {
            CommunicationUDSonCanBuf buf = new CommunicationUDSonCanBuf();
            // 0x80 suppresses the positive response, so no reply from it can be taken as the
            // answer to a request in progress.
            buf.MakeTransmissionData(UDS_SI_TP, 0x80);
            try
            {
                while (true)
                {
                    // Sleeping first means the first TesterPresent goes out 2000 ms after the
                    // unlock.
                    Thread.Sleep(TESTER_PRESENT_CYCLE);
                    m_Mutex.WaitOne();
                    try
                    {
                        // This uses its own buffer, so it never overwrites m_TransmissionBuf while
                        // a request is being built.
                        m_UDSonCan.WriteData(CANID_TOECU, buf.canData);
                    }
                    finally
                    {
                        m_Mutex.ReleaseMutex();
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }
}
