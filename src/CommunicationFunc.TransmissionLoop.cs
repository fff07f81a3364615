/*
 * Runs the work for one communication state after emptying the transmission, feedback and
 * reception buffers. For the write-control state it polls CommunicationProcess in a loop, pumping
 * the UI between passes. That loop watches m_WriteState and the sum of the four error counters,
 * with a restartable timeout and a limit of three retry results. Each listed read, write, name and
 * info state makes a single CommunicationProcess pass, two states call the template-set helpers,
 * and the last two states do nothing. The returned flag is false on every path shown.
 */
using System.Windows.Forms;
using System.Threading;

namespace TorsaRo
{
    public partial class CommunicationFunc : CommunicationCommFunc
    {
        /// <summary>
        /// Takes the state to run and the data passed on to CommunicationProcess; on write failure
        /// or timeout it sets m_State to COMM_STATE_STOP and shows a message box.
        /// </summary>
        private bool TransmissionLoopFunc(CommState StateId, FST_Data data)
        {
            // Nothing below assigns this flag, so the method returns false for every state.
            bool bOtherCommFunc = false;
            CommMsg MessageID;
            // ulStartTime is the tick when the current write attempt started; DataSize is used
            // here as the timeout length passed to CommonFunc.Timeout, not as a byte count.
            uint ulStartTime, DataSize;
            // Holds the error-counter sum taken before each CommunicationProcess pass.
            int CmdCount;
            // Counts how many times m_WriteState was seen as 0x20 during this write.
            int SendCount = 0;

            // Clearing happens before the switch, so even states that do nothing else leave all
            // three buffers empty.
            m_TransmissionBuf.ClearData();
            m_FeedbackBuf.ClearData();
            m_ReceptionBuf.ClearData();

            switch (StateId)
            {
                case CommState.COMM_STATE_WriteCtrl:
                    // The timer starts once here and is restarted only after a 0x20 result, so
                    // each retry gets the full window again.
                    ulStartTime = CommonFunc.timeGetTime();
                    DataSize = 180000;          // Time out 3 Minute
                    SendCount = 0;

                    // The value passed is the gap between the progress maximum and the current
                    // progress, less 50; it is zero or negative when that gap is 50 or less.
                    UpdateProgress(PROGRESS_MAX_VALUE - m_nProgressValue - 50);

                    do
                    {
                        /* TemplateSet 초기화 */
                        m_TemplateSet = (byte)0;
                        // The snapshot is taken before the pass so that any error counted during
                        // that pass can be detected right after it.
                        CmdCount = m_ErrCntA + m_ErrCntB + m_ErrCntC + m_ErrCntD;

                        /* Monitoring */
                        CommunicationProcess(data);

                        // If the sum grows, for example from 2 before the pass to 3 after it, the
                        // loop ends at once, with no message box and no change to m_State here.
                        if ((m_ErrCntA + m_ErrCntB + m_ErrCntC + m_ErrCntD) > CmdCount)
                        {
                            break;
                        }

                        // Lets the form process pending messages between polls, so the window
                        // keeps redrawing and handling input while this loop runs on the UI
                        // thread.
                        System.Windows.Forms.Application.DoEvents();

                        // 0x00 is treated as no result yet: polling continues until
                        // CommonFunc.Timeout reports that DataSize has passed since ulStartTime.
                        if (m_WriteState == 0x00)
                        {
                            if (CommonFunc.Timeout(ulStartTime, DataSize))
                            {
                                MessageID = CommMsg.COMM_MSG_ECU_TimeOver_Err;
                                // m_State is set to STOP before the message box is shown, so the
                                // stop state is already set while the box is open.
                                m_State = CommState.COMM_STATE_STOP;
                                FSTCommMsgBox(MessageID);

                                break;
                            }
                            else
                            {
                                // continue goes to the always-true condition, so this just starts
                                // the next poll.
                                continue;
                            }
                        }

                        // 0x10 ends the loop with no message and no state change.
                        if (m_WriteState == 0x10)
                        {
                            break;
                        }

                        // Values other than 0x00, 0x10 and 0x20 fall through and loop again, and
                        // the timeout is checked only while the value is 0x00.
                        if (m_WriteState == 0x20)
                        {
                            SendCount++;
                            // The third 0x20 result stops the write: after the first and second,
                            // the timer is restarted and polling goes on.
                            if (SendCount >= 3)
                            {
                                MessageID = CommMsg.COMM_MSG_ECU_DataWrite_Err;
                                m_State = CommState.COMM_STATE_STOP;
                                FSTCommMsgBox(MessageID);

                                break;
                            }

                            // Restarting the timer here means a later 0x00 wait is measured from
                            // this retry, not from the start of the write.
                            ulStartTime = CommonFunc.timeGetTime();
                        }

                    } while (true);

                    // Every way out of the loop reaches this break, so the method then returns
                    // false.
                    break;

                // Each of these states gets exactly one CommunicationProcess pass with no loop,
                // timeout or retry here; the work done for each state is decided inside
                // CommunicationProcess.
                case CommState.COMM_STATE_MachineInf:
                case CommState.COMM_STATE_MachineName:
                case CommState.COMM_STATE_ToolInf:
                case CommState.COMM_STATE_TempCommonDataInf:
                case CommState.COMM_STATE_TempCommonData1Get:
                case CommState.COMM_STATE_TempCommonData1Read:
                case CommState.COMM_STATE_TempCommonData1Write:
                case CommState.COMM_STATE_TempCommonData2Get:
                case CommState.COMM_STATE_TempCommonData2Read:
                case CommState.COMM_STATE_TempCommonData2Write:
                case CommState.COMM_STATE_E2PState:
                case CommState.COMM_STATE_Temp1ManageInf:
                case CommState.COMM_STATE_Temp1TabName:
                case CommState.COMM_STATE_Temp1MapName:
                case CommState.COMM_STATE_Temp1Map1Get:
                case CommState.COMM_STATE_Temp1Map1Read:
                case CommState.COMM_STATE_Temp1Map1Write:
                case CommState.COMM_STATE_Temp1Map2Get:
                case CommState.COMM_STATE_Temp1Map2Read:
                case CommState.COMM_STATE_Temp1Map2Write:
                case CommState.COMM_STATE_Temp2ManageInf:
                case CommState.COMM_STATE_Temp2TabName:
                case CommState.COMM_STATE_Temp2Map1Name:
                case CommState.COMM_STATE_Temp2Map2Name:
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
                case CommState.COMM_STATE_Temp3ManageInf:
                case CommState.COMM_STATE_Temp3TabName:
                case CommState.COMM_STATE_Temp3TabGet:
                case CommState.COMM_STATE_Temp3TabRead:
                case CommState.COMM_STATE_Temp3TabWrite:
                case CommState.COMM_STATE_Temp4ManageInf:
                case CommState.COMM_STATE_Temp4DataName:
                case CommState.COMM_STATE_Temp4DataGet:
                case CommState.COMM_STATE_Temp4DataRead:
                case CommState.COMM_STATE_Temp4DataWrite:
                case CommState.COMM_STATE_Temp5ManageInf:
                case CommState.COMM_STATE_Temp5DataName:
                case CommState.COMM_STATE_Temp5DataGet:
                case CommState.COMM_STATE_Temp5DataRead:
                case CommState.COMM_STATE_Temp5DataWrite:
                case CommState.COMM_STATE_Temp6ManageInf:
                case CommState.COMM_STATE_Temp6DataName:
                case CommState.COMM_STATE_Temp6OptionBtn:
                case CommState.COMM_STATE_Temp6DataGet:
                case CommState.COMM_STATE_Temp6DataRead:
                case CommState.COMM_STATE_Temp6DataWrite:
                case CommState.COMM_STATE_Temp7ManageInf:
                case CommState.COMM_STATE_Temp7DataName:
                case CommState.COMM_STATE_Temp7DataGet:
                case CommState.COMM_STATE_Temp7DataRead:
                case CommState.COMM_STATE_Temp7DataWrite:
                case CommState.COMM_STATE_Temp8ManageInf:
                case CommState.COMM_STATE_Temp8TabName1:
                case CommState.COMM_STATE_Temp8TabName2:
                case CommState.COMM_STATE_Temp8TabManageInf:
                case CommState.COMM_STATE_Temp8TabGet:
                case CommState.COMM_STATE_Temp8TabRead:
                case CommState.COMM_STATE_Temp8TabWrite:
                case CommState.COMM_STATE_Temp9ManageInf:
                case CommState.COMM_STATE_Temp9TabName:
                case CommState.COMM_STATE_Temp9IndexName1:
                case CommState.COMM_STATE_Temp9IndexName2:
                case CommState.COMM_STATE_Temp9DataGet:
                case CommState.COMM_STATE_Temp9DataRead:
                case CommState.COMM_STATE_Temp9DataWrite:
                case CommState.COMM_STATE_ExtraTemp1ManageInf:
                case CommState.COMM_STATE_ExtraTemp1TabName:
                case CommState.COMM_STATE_ExtraTemp1MapName1:
                case CommState.COMM_STATE_ExtraTemp1MapName2:
                case CommState.COMM_STATE_ExtraTemp1MapComGet:
                case CommState.COMM_STATE_ExtraTemp1MapComRead:
                case CommState.COMM_STATE_ExtraTemp1MapComWrite:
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
                case CommState.COMM_STATE_ExtraTemp2ManageInf:
                case CommState.COMM_STATE_ExtraTemp2TblName1:
                case CommState.COMM_STATE_ExtraTemp2TblName2:
                case CommState.COMM_STATE_ExtraTemp2TblName3:
                case CommState.COMM_STATE_ExtraTemp2TblComGet:
                case CommState.COMM_STATE_ExtraTemp2TblComRead:
                case CommState.COMM_STATE_ExtraTemp2TblComWrite:
                case CommState.COMM_STATE_ExtraTemp2TblComGet2:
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
                case CommState.COMM_STATE_ExtraTemp3ManageInf:
                case CommState.COMM_STATE_ExtraTemp3ItemName1:
                case CommState.COMM_STATE_ExtraTemp3ItemName2:
                case CommState.COMM_STATE_ExtraTemp3ItemName3:
                case CommState.COMM_STATE_ExtraTemp3ItemName4:
                case CommState.COMM_STATE_ExtraTemp3ItemName5:
                case CommState.COMM_STATE_ExtraTemp3ItemName6:
                case CommState.COMM_STATE_ExtraTemp3ItemDataGet:
                case CommState.COMM_STATE_ExtraTemp3ItemDataRead:
                case CommState.COMM_STATE_ExtraTemp3ItemDataWrite:
                case CommState.COMM_STATE_ExtraTemp4ManageInf:
                case CommState.COMM_STATE_ExtraTemp4SelName1:
                case CommState.COMM_STATE_ExtraTemp4SelName2:
                case CommState.COMM_STATE_ExtraTemp4SelName3:
                case CommState.COMM_STATE_ExtraTemp4DataGet:
                case CommState.COMM_STATE_ExtraTemp4DataRead:
                case CommState.COMM_STATE_ExtraTemp4DataWrite:
                case CommState.COMM_STATE_ExtraToolInf:
                    // Unlike the write-control case, no error snapshot or m_WriteState check
                    // follows this pass.
                    CommunicationProcess(data);
                    break;

                // Only the template-set helper runs for this state; CommunicationProcess is not
                // called.
                case CommState.COMM_STATE_ExtraTempSetFirst:
                    TemplateSetFirst();
                    break;

                // Like the first-set case, this runs only its helper, with no communication pass
                // here.
                case CommState.COMM_STATE_ExtraTempSetNext:
                    TemplateSetNext();
                    break;

                // Does no work beyond the buffer clearing done above.
                case CommState.COMM_STATE_NEXT_UNIT:
                    break;

                // Also does no work; any state not listed in the switch behaves the same way.
                case CommState.COMM_STATE_FINISH:
                    break;
            }
            // Returns the flag set at the start of the method, which is still false.
            return bOtherCommFunc;
        }
    }
}
