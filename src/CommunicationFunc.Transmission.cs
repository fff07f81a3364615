/*
 * Sends fixed-layout request packets over a serial port and checks the replies from connected
 * units. SerialTransmission(ml, ti, fc) fills m_TransmissionBuf and writes it with a timeout and a
 * minimum duration, both scaled from the message length. TransmissionMain is the entry point: it
 * shows a start warning, then for ROMRead scans the unit slots and builds the FST_Data list, and
 * for other states reuses the list's first entry. UnitCheck probes five units through the
 * FSTCommUnit overloads, which layer retry and error messages over one send/receive with checksum
 * and echo checks. The error counters m_ErrCntA to m_ErrCntD are shared across calls and decide
 * which message appears.
 */
using Kvaser.CanLib;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;

namespace TorsaRo
{  
    public partial class CommunicationFunc : CommunicationCommFunc
    {
        #region メソッド
        private bool SerialTransmission()
        {
            try
            {
                // The write timeout in milliseconds is MsgLen scaled by 0.62, with a floor of 20;
                // for example MsgLen 6 gives 3, which is raised to 20, and MsgLen 100 gives 62.
                int nWriteTimeout = (int)(m_TransmissionBuf.MsgLen * 0.62);
                if (nWriteTimeout < 20)
                {
                    nWriteTimeout = 20;
                }
                m_Com.WriteTimeout = nWriteTimeout; // タイムアウトを設定
                // シリアルポートに送信
                uint uiStart = CommonFunc.timeGetTime();
                // If the write does not finish within WriteTimeout, SerialPort throws, and the
                // catch below turns that into a false return.
                m_Com.Write(m_TransmissionBuf.All, 0, m_TransmissionBuf.MsgLen);
                uint uiElapsed = CommonFunc.timeGetTime() - uiStart;
                // 送信完了までの待ち時間を増やさないために待ち時間を減らす↓
                uint uiWaitTime = (uint)(m_TransmissionBuf.MsgLen * 0.62);
                // Sleeps away the rest of the length-based budget so the call never returns sooner
                // than it; for example MsgLen 100 gives 62, so a write that took 10 ms is followed
                // by a 52 ms sleep. The 20 ms floor is not applied to this budget.
                if (uiElapsed < uiWaitTime)
                {
                    CommonFunc.Sleep((int)(uiWaitTime - uiElapsed));
                }
            }
            catch(Exception)
            {
                // Any exception, such as a timeout or a closed port, is reported only as false;
                // callers decide which error counter to raise.
                return false;
            }

            return true;
        }
        /// <summary>
        /// 送信処理(msgLen,tempId,funcCodeのみ可変)
        /// </summary>
        /// <param name="ml">サイズ</param>
        /// <param name="ti">テンプレートID</param>
        /// <param name="fc">ファンクションコード</param>
        /// <returns></returns>
        private bool SerialTransmission(byte ml, byte ti, byte fc)
        {
            // Fixed header bytes written into every packet.
            m_TransmissionBuf.HeaderH = 77;
            m_TransmissionBuf.HeaderL = 75;
            m_TransmissionBuf.MsgLen = ml;        // Product dependent
            m_TransmissionBuf.TempId = ti;         // Product dependent
            m_TransmissionBuf.FuncCode = fc;          // Product dependent
            // CombineData must run after the fields are set, because SerialTransmission() sends
            // m_TransmissionBuf.All rather than the individual fields.
            m_TransmissionBuf.CombineData();

            // 送信処理
            if (!SerialTransmission())
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// シリアル通信処理の起点<br/> 
        /// 1:読出処理(全部) 2:計測処理(ボード単位)  3:調整処理(項目単位) 4:調整処理(一括書込) 5:調整処理(EEPROM書込)<br/>
        /// 6:調整処理(機種別調整モード) 7:EEPROM初期化(ボード単位) 8:開始狭調整項目の読出し 9:一括調整 10:調整終了時動作<br/>
        /// 連絡(英語)→進捗状況表示→送信(テンプレートID送信)→２秒以内応答→それ以上前パケットからの時間経過状況(2秒)<br/>
        /// →送信(ファンクションコード送信)→３秒以内応答→応答された受信データを処理<br/>
        /// 送信と受信について<br/>
        /// 送信と受信、テンプレートIDとファンクションコードをセットで行う。(tempID→funcCode送信)→(tempID→funcCode受信)<br/>
        /// テンプレートID送受信で失敗したらファンクションコード送受信を行わない<br/>
        /// </summary>
        /// <param name="state">シリアル通信処理</param>
        /// <param name="fst_List">FSTデータリスト</param>
        /// <returns>処理成功=true,処理失敗=false</returns>
        private bool TransmissionMain(TransmissionStateCase state, List<FST_Data> fst_List)
        {
            //テンプレートIDの初期化を行う(Adjustでは全て0が送信される)
            m_TemplateSet = 0;
            // The stage is stored before CheckPort and SerialTransmissionStage receive it.
            m_TransmissionStage = state;

            // With an empty list the warning gets tool option 0; otherwise it uses the first
            // entry's tool option.
            if (fst_List.Count == 0)
            {
                if (CommStartWarning(0) == DialogResult.Cancel)
                {
                    return false;
                }
            }
            else
            {
                if (CommStartWarning(fst_List[0].m_Info.m_Mac.m_nToolOption) == DialogResult.Cancel)
                {
                    return false;
                }
            }

            int nRet;
            FST_Data fstTmp;
            int nConnectedUnitCnt;
            int nTmp;
            FST_Data fstData;
            string strTmp;

            // ROMRead builds fst_List from scratch; every other state expects fst_List to already
            // hold at least one entry.
            if (m_TransmissionStage == TransmissionStateCase.ROMRead)
            {
                //① IF-Boxの接続確認
                if (CheckPort(m_TransmissionStage, 0) <= 0)
                {
                    return false;
                }

                // m_arUnitID is read right after this callback: index 0 selects the IG path and
                // indices 1 to 5 mark the unit slots.
                if (m_CbFunc != null){ m_CbFunc( null, m_arUnitID);}

                // On the IG path a single entry with category 0 is sent without a slot index, and
                // it is added to the list only if that exchange succeeds.
                if (m_arUnitID[0]) //IGの場合はUnit接続しない
                {
                    fstTmp = new FST_Data();
                    fstTmp.m_Info.m_Mac.m_nUnitCategory = 0;
                    fstTmp.m_Info.m_Mac.m_strUnitName = "PGM-FI/IG";
                    SetUnitId(fstTmp, m_arUnitID);
                    if (SerialTransmissionStage(state, fstTmp))
                    {
                        fst_List.Add(fstTmp);
                        return true;
                    }
                    return false;
                }

                FSTCommMsgBox(CommMsg.COMM_MSG_UNIT_Start_Info);
                m_dtModelYear = new DateTime();
                // Clears the model year and model code before any unit is read.
                for (nTmp = 0; nTmp < m_arModelCode.Length; nTmp++)
                {
                    m_arModelCode[nTmp]=0x00;
                }

                nConnectedUnitCnt = 0;
                // Slot nTmp corresponds to m_arUnitID[nTmp + 1], and the counter counts only
                // flagged slots; for example, with slots 1 and 3 flagged, their units are reported
                // as numbers 1 and 2.
                for (nTmp = 0; nTmp < 5; nTmp++)
                {
                    if (!m_arUnitID[nTmp + 1])
                    {
                        continue; //接続していなければ飛ばす
                    }
                    nConnectedUnitCnt ++;

                    fstData = new FST_Data();
                    SetUnitId(fstData, m_arUnitID);

                    //テンプレートIDの初期化を行う(Adjustでは全て0が送信される)
                    m_bIsAddList = true;
                    // Template index, template set, state and progress are reset before each unit,
                    // so each exchange starts from the initial state.
                    m_nTemplateIdx = 0;
                    m_TemplateSet = 0;
                    m_State = CommState.COMM_STATE_INIT;
                    m_nProgressValue = 0;
                    UpdateProgress(m_nProgressTbl[0] + m_nProgressTbl[1]);
                    // A return of 0 adds the unit to the list, 1 means no unit and the slot is
                    // skipped, and -1 aborts the whole read; other values are ignored.
                    nRet = SerialTransmissionStage(state, fstData, nTmp);
                    if (nRet == 0)
                    {
                        strTmp = Language.GetString(StringID.STR_FORM_COMMON_UNIT_INFO);
                        strTmp = strTmp.Replace("%s1", nConnectedUnitCnt.ToString());
                        strTmp = strTmp.Replace("%s2", fstData.m_Info.m_Mac.m_strUnitName);

                        FSTCommMsgBox(CommMsg.COMM_MSG_UNIT_Complete_Info, strTmp);
                        fst_List.Add(fstData);
                    }
                    else if (nRet == 1) //ユニット接続無し
                    {

                    }
                    else if (nRet == -1) //通信エラー
                    {
                        return false;
                    }

                }

                // Succeeds only if at least one unit was read.
                if (fst_List.Count > 0)
                {
                    UpdateProgress(PROGRESS_MAX_VALUE);
                    return true;
                }

                return false;

            }
            else
            {
                fstTmp = fst_List[0];
                // A unit category n greater than 0 selects slot n - 1; category 0 uses the
                // overload without a slot index.
                nTmp = fstTmp.m_Info.m_Mac.m_nUnitCategory;
                GetUnitId(fstTmp, m_arUnitID);
                if (CheckPort(m_TransmissionStage, nTmp) <= 0)
                {
                    return false;
                }

                if (nTmp > 0)
                {
                    // Only -1 counts as failure here, so a return of 1 (no unit) still yields
                    // true.
                    nRet = SerialTransmissionStage(state, fstTmp, nTmp - 1);
                    if (nRet == -1)
                    {
                        return false;
                    }
                    return true;
                }
                return SerialTransmissionStage(state, fstTmp);
            }
        }

        private bool UnitCheck(ref int err_No)
        {
            err_No = 4;
            int i;

            // All flags are cleared first, so flags from an earlier check cannot carry over.
            for (i = 0; i < m_arUnitID.Length; i++)
            {
                m_arUnitID[i] = false;
            }

            //診断パスワードを入力する(FST_01_xx_KXXX_AA_MMDD_HHMM_DG.exeでやっていること)
            //たまに失敗するのでリトライは3回行う
            for (i = 0; i < 5; i++)
            {
                // The check sends command 0 with up to three tries and no message; a reply from
                // slot i sets m_arUnitID[i + 1].
                if (FSTCommUnitCheck(i))
                {
                    m_arUnitID[i + 1] = true;
                    //診断パスワードを解除する(FST_01_xx_KXXX_AA_MMDD_HHMM_DG.exeでやっていること)
                    //NGでも動作に支障無しなのでリトライ無し
                    if (!FSTCommUnit(i, 1, true, false))
                    {
                        CommonFunc.ErrorLogging("Failed to Unit" + (i + 1) + " Disable");
                        return false;
                    }
                    
                }
            }


            // The engine-state query runs only when no unit answered, with up to three tries;
            // success marks index 0.
            if (!m_arUnitID[1] &&
                !m_arUnitID[2] &&
                !m_arUnitID[3] &&
                !m_arUnitID[4] &&
                !m_arUnitID[5])
            {
                for (i = 0; i < 3; i ++)
                {
                    if (FSTCommEngState())
                    {
                        m_arUnitID[0] = true;
                        break;
                    }
                }
                // Fails only when neither a unit nor the engine responded.
                if (!m_arUnitID[0])
                {
                    return false;
                }
            }

            return true;
        }



        /// <summary>
        /// [01H]ユニット診断のIDをチェックする
        /// </summary>
        /// <returns></returns>
        private bool FSTCommUnitCheck(int UnitIndex)
        {
            return FSTCommUnit(UnitIndex, 0, true);
        }

        /// <summary>
        ///[01H]ユニット診断の無効化を行う
        /// </summary>
        /// <returns></returns>
        private bool FSTCommUnitDisable(int UnitIndex)
        {
            // Disable, Enable, Start and End select command columns 1 to 4 of the function-code
            // table, with retry and error messages.
            return FSTCommUnit(UnitIndex, 1, true, true);
        }

        /// <summary>
        ///[01H]ユニット診断の有効化を行う
        /// </summary>
        /// <returns></returns>
        private bool FSTCommUnitEnable(int UnitIndex)
        {
            return FSTCommUnit(UnitIndex, 2, true, true);
        }
        
        /// <summary>
        ///[01H]ユニット診断の開始を行う
        /// </summary>
        /// <returns></returns>
        private bool FSTCommUnitStart(int UnitIndex)
        {
            return FSTCommUnit(UnitIndex, 3, true, true);
        }

        /// <summary>
        ///[01H]ユニット診断の終了を行う
        /// </summary>
        /// <returns></returns>
        private bool FSTCommUnitEnd(int UnitIndex)
        {
            return FSTCommUnit(UnitIndex, 4, true, true);
        }


        private bool FSTCommUnit(int UnitIndex, int CommandIndex, bool bRetry, bool bMsg)
        {
            // With bMsg false the result is returned as is; otherwise a failure shows a single
            // message, chosen from the first counter among A, B, C and D that has reached 3.
            if (!bMsg)
            {
                return FSTCommUnit(UnitIndex, CommandIndex, bRetry);
            }

            if (!FSTCommUnit(UnitIndex, CommandIndex, bRetry))
            {
                if (m_ErrCntA >= 3)
                {                                //[C]エラーメッセージ 
                    FSTCommMsgBox(CommMsg.COMM_MSG_IFBox_Err);
                }
                else if (m_ErrCntB >= 3)
                {
                    //[E]エラーメッセージ
                    FSTCommMsgBox(CommMsg.COMM_MSG_Response_Err);
                }
                else if (m_ErrCntC >= 3)
                {
                    //[G]エラーメッセージ
                    FSTCommMsgBox(CommMsg.COMM_MSG_SUMcheck_Err);
                }
                else if (m_ErrCntD >= 3)
                {
                    // The D path calls DriverErrorAvoid, skips the message while the application
                    // is exiting, and resets only counter D.
                    DriverErrorAvoid();
                    if (!m_bAppExiting)
                    {
                        //[O]エラーメッセージ
                        FSTCommMsgBox(CommMsg.COMM_MSG_System_Err);
                    }
                    m_ErrCntD = 0;
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// [01H]ユニット診断の実行を行う
        /// </summary>
        /// <param name="UnitIndex">ユニットインデックス(0:UNIT1,1:UNIT2,2:UNIT3,3:UNIT4,4:UNIT5)</param>
        /// <param name="CommandIndex">コマンドインデックス(0:ユニット診断のコマンド１、 1:ユニット診断の無効化コマンド ,2:ユニット診断の有効化2コマンド</param>
        /// <param name="bRetry">リトライ回数</param>
        /// <returns></returns>
        private bool FSTCommUnit(int UnitIndex, int CommandIndex, bool bRetry)
        {
            bool bRet = false;
            // Without retry the single attempt's result is returned; with retry up to three
            // attempts are made, and bRet stays false, so three failures return false.
            if (!bRetry)
            {
                bRet = FSTCommUnit(UnitIndex, CommandIndex);
            }
            else
            {
                for (int nIt = 0; nIt < 3; nIt++)
                {
                    if (FSTCommUnit(UnitIndex, CommandIndex))
                    {
                        return true;
                    }
                }
            }

            return bRet;
        }


        private bool FSTCommUnit(int UnitIndex, int CommandIndex)
        {
            //ユニットの中に含まれるサブユニットの種類、、、(UnitIndex)
            byte[][] byteTemplateData = {
                                        new byte[]{26,27,28,29,30},
                                        new byte[]{42,43,44,45,46},
                                        new byte[]{58,59,60,61,62},
                                        new byte[]{74,75,76,77,78},
                                        new byte[]{90,91,92,93,94},
                                    };
  
            // The row is the unit index and the column is the command index; for example unit
            // index 1 with command 1 gives function code 43. An index outside 0 to 4 throws.
            byte byteFncCode = byteTemplateData[UnitIndex][CommandIndex];


            // 送信処理へ、、、転送
            uint uiStart = CommonFunc.timeGetTime();
            byte byteMsgLen = 6;
            byte byteTempId = 10;
            if (!SerialTransmission(byteMsgLen, byteTempId, byteFncCode))
            {
                // A failed send counts toward counter D, which leads to the system error path.
                m_ErrCntD++;
                return false;
            }

            //受信処理へ、、、
            bool bRet = false;
            byte byteRcvMsgLen = 7;
            // A 7-byte reply is expected for the 6-byte request.
            if (ReceivedEndWait(uiStart, byteMsgLen, byteRcvMsgLen))
            {
                m_ReceptionBuf.AnalyzeData();
                // The reply must pass the checksum, then the length and the echoed template ID and
                // function code, then FunctionCodeReverseCheck on the first data byte; any failure
                // raises counter C, and success clears the counters.
                if (m_ReceptionBuf.CalcSum() == m_ReceptionBuf.ChkSum)
                {
                    if (m_ReceptionBuf.MsgLen == 7 &&
                        m_ReceptionBuf.TempId == byteTempId &&
                        m_ReceptionBuf.FuncCode == byteFncCode)
                    {
                        if (FunctionCodeReverseCheck(
                            m_ReceptionBuf.FuncCode, m_ReceptionBuf.FuncData[0]))
                        {
                            //検査終了
                            bRet = true;
                            ErrorCountClear();
                        }
                        else
                        {
                            m_ErrCntC++;
                        }
                    }
                    else
                    {
                        m_ErrCntC++;
                    }
                }
                else
                {
                    m_ErrCntC++;
                }
            }

            return bRet;
        }

        /// <summary>
        /// FMエンジンの状態はIGNかどうか
        /// </summary>
        /// <returns></returns>
        private bool FSTCommEngState()
        {
            // 送信処理へ
            uint uiStart = CommonFunc.timeGetTime();
            byte byteMsgLen = 6;
            byte byteTempId = 15;
            byte byteFncCode = 0x00;
            if (!SerialTransmission(byteMsgLen, byteTempId, byteFncCode))
            {
                return false;
            }

            //受信処理へ
            bool bRet = false;
            byte byteRcvMsgLen = 7;
            if (ReceivedEndWait(uiStart, byteMsgLen, byteRcvMsgLen))
            {
                m_ReceptionBuf.AnalyzeData();
                if (m_ReceptionBuf.CalcSum() == m_ReceptionBuf.ChkSum && 
                    m_ReceptionBuf.MsgLen == 7 && 
                    m_ReceptionBuf.TempId == byteTempId && 
                    m_ReceptionBuf.FuncCode == byteFncCode)
                {
                    // The first data byte is stored as the engine state; unlike FSTCommUnit, this
                    // query changes no error counter on either outcome.
                    m_EngState = m_ReceptionBuf.FuncData[0];
                    bRet = true;
                }
            }
            return bRet;
        }
        #endregion

    }
}
