/*
 * Works out, one step at a time, which UDS-on-CAN communication state comes next. It keeps a queue
 * of pending states (CommStateQueue) and refills it only at a few key states. GetNextState reads
 * the current state m_State and the kind of transfer: template fetch from ROM, machine-data read
 * or machine-data write. It appends whole state sequences, chosen from the per-template flags in
 * m_arSettingType and the per-extra-template counts in m_arExtraSetting, then returns the head of
 * the queue. The queue is shared with the rest of the partial class through CommStateEnqueue,
 * CommStateDequeue, CommStateClear and CommStateNextTempEnqueue, so states run in the order they
 * were appended. When the queue is empty the run ends with COMM_STATE_FINISH.
 */
namespace TorsaRo
{
    /// <summary>
    /// CAN通信(UDS on CAN)機能個別クラス
    /// </summary>
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        /// <summary>
        /// CAN通信状態を取得
        /// </summary>
        /// <param name="StateCase">通信状態</param>
        /// <param name="data">全データ</param>
        /// <returns>次の状態</returns>
        private CanCommState GetNextState(TransmissionStateCase StateCase, FST_Data data)
        {
            //終了・停止・次ユニット・書込制御は、常に終了へ
            if (m_State == CanCommState.COMM_STATE_FINISH ||
                m_State == CanCommState.COMM_STATE_STOP ||
                m_State == CanCommState.COMM_STATE_NEXT_UNIT ||
                m_State == CanCommState.COMM_STATE_WriteCtrl)
            {
                // These four states end the run. The method returns FINISH without looking at
                // StateCase and without dequeuing, so anything still queued stays in
                // CommStateQueue. WriteCtrl is the last state the E2PWrite branch queues, so
                // reaching it closes a write run.
                return CanCommState.COMM_STATE_FINISH;
            }

            // The switch only adds to the queue and never returns. Each branch fires for one
            // specific current state. For any other state, and for any StateCase not listed here,
            // control goes straight to the dequeue at the end, and the run moves on to the next
            // state already queued.
            switch (StateCase)
            {
                //テンプレート取得
                case TransmissionStateCase.ROMRead:
                    // MachineInf starts a template fetch. It queues the machine name, tool
                    // information, extra tool information and the common-data steps, in that
                    // order. ExtraToolInf is handled further down: it hands off to
                    // CommStateNextTempEnqueue with index 0, but only while m_arUnitID[0] is
                    // false. Otherwise it just advances.
                    if (m_State == CanCommState.COMM_STATE_MachineInf)
                    {
                        //機械、工具情報取得要求
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_MachineName,
                            CanCommState.COMM_STATE_ToolInf,
                            CanCommState.COMM_STATE_ExtraToolInf,
                            CanCommState.COMM_STATE_TempCommonDataInf,
                            CanCommState.COMM_STATE_TempCommonData1Get,
                            CanCommState.COMM_STATE_TempCommonData2Get,
                        };
                        // These states are appended, so the common-data fetches run before any
                        // template sequences that ToolInf adds behind them. If the queue was empty
                        // beforehand, the state returned by this call is MachineName.
                        CommStateEnqueue(state);
                    }
                    else if (m_State == CanCommState.COMM_STATE_ToolInf)
                    {
                        //工具ごとテンプレート取得
                        if (data.m_Info.m_Mac.m_arSettingType[0] != 0)
                        {
                            //テンプレート1
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp1ManageInf,
                                CanCommState.COMM_STATE_Temp1TabName,
                                CanCommState.COMM_STATE_Temp1MapName,
                                CanCommState.COMM_STATE_Temp1Map1Get,
                                CanCommState.COMM_STATE_Temp1Map2Get,
                            };
                            // Each of the nine entries of m_arSettingType, indexes 0 to 8, turns
                            // on one template sequence when it is non-zero. The sequences are
                            // appended in index order after the states still pending from
                            // MachineInf, so they run after TempCommonData2Get. Template 1 has
                            // five states: management information, tab name, map name and two map
                            // fetches.
                            CommStateEnqueue(state);
                        }
                        // A zero entry leaves the queue unchanged and skips the template. Template
                        // 2 has two map names and four map fetches, eight states in all, the
                        // longest of the nine fixed sequences.
                        if (data.m_Info.m_Mac.m_arSettingType[1] != 0)
                        {
                            //テンプレート2
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp2ManageInf,
                                CanCommState.COMM_STATE_Temp2TabName,
                                CanCommState.COMM_STATE_Temp2Map1Name,
                                CanCommState.COMM_STATE_Temp2Map2Name,
                                CanCommState.COMM_STATE_Temp2Map1Get,
                                CanCommState.COMM_STATE_Temp2Map2Get,
                                CanCommState.COMM_STATE_Temp2Map3Get,
                                CanCommState.COMM_STATE_Temp2Map4Get,
                            };
                            // The queue grows by the full array length. For example, flags set
                            // only at indexes 0 and 1 add 5 + 8 = 13 states.
                            CommStateEnqueue(state);
                        }
                        // Templates 3, 4, 5 and 7 each use a three-state sequence: management
                        // information, one name fetch and one tab or data fetch.
                        if (data.m_Info.m_Mac.m_arSettingType[2] != 0)
                        {
                            //テンプレート3
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp3ManageInf,
                                CanCommState.COMM_STATE_Temp3TabName,
                                CanCommState.COMM_STATE_Temp3TabGet,
                            };
                            CommStateEnqueue(state);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[3] != 0)
                        {
                            //テンプレート4
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp4ManageInf,
                                CanCommState.COMM_STATE_Temp4DataName,
                                CanCommState.COMM_STATE_Temp4DataGet,
                            };
                            CommStateEnqueue(state);
                        }
                        // Template 5 has the same shape as template 4: management information,
                        // data name, data fetch.
                        if (data.m_Info.m_Mac.m_arSettingType[4] != 0)
                        {
                            //テンプレート5
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp5ManageInf,
                                CanCommState.COMM_STATE_Temp5DataName,
                                CanCommState.COMM_STATE_Temp5DataGet,
                            };
                            CommStateEnqueue(state);
                        }
                        // Template 6 adds an option-button step before its data fetch, giving four
                        // states.
                        if (data.m_Info.m_Mac.m_arSettingType[5] != 0)
                        {
                            //テンプレート6
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp6ManageInf,
                                CanCommState.COMM_STATE_Temp6DataName,
                                CanCommState.COMM_STATE_Temp6OptionBtn,
                                CanCommState.COMM_STATE_Temp6DataGet,
                            };
                            CommStateEnqueue(state);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[6] != 0)
                        {
                            //テンプレート7
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp7ManageInf,
                                CanCommState.COMM_STATE_Temp7DataName,
                                CanCommState.COMM_STATE_Temp7DataGet,
                            };
                            CommStateEnqueue(state);
                        }
                        // Template 8 fetches two tab names and a separate tab management step
                        // before the tab itself, five states in all.
                        if (data.m_Info.m_Mac.m_arSettingType[7] != 0)
                        {
                            //テンプレート8
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp8ManageInf,
                                CanCommState.COMM_STATE_Temp8TabName1,
                                CanCommState.COMM_STATE_Temp8TabName2,
                                CanCommState.COMM_STATE_Temp8TabManageInf,
                                CanCommState.COMM_STATE_Temp8TabGet,
                            };
                            CommStateEnqueue(state);
                        }
                        // Template 9 fetches two index names before its data. It is the last fixed
                        // template, so with all nine flags set, ToolInf appends 5+8+3+3+3+4+3+5+5
                        // = 39 states.
                        if (data.m_Info.m_Mac.m_arSettingType[8] != 0)
                        {
                            //テンプレート9
                            CanCommState[] state = {
                                CanCommState.COMM_STATE_Temp9ManageInf,
                                CanCommState.COMM_STATE_Temp9TabName,
                                CanCommState.COMM_STATE_Temp9IndexName1,
                                CanCommState.COMM_STATE_Temp9IndexName2,
                                CanCommState.COMM_STATE_Temp9DataGet,
                            };
                            CommStateEnqueue(state);
                        }
                    }
                    else if (m_State == CanCommState.COMM_STATE_ExtraToolInf && m_arUnitID[0] == false)
                    {
                        //ユニット情報が未取得なら次に進む
                        CommStateNextTempEnqueue(data, 0);
                    }
                    else if (m_State == CanCommState.COMM_STATE_ExtraTemp1ManageInf &&
                             m_TemplateSet == 1)
                    {
                        //特別テンプレート1
                        byte num = data.m_Info.m_Mac.m_arExtraSetting[0];
                        // Extra template 1 is expanded only when the current state is its
                        // management step and m_TemplateSet equals 1. With any other
                        // m_TemplateSet, this state just advances through whatever is queued. The
                        // repeat count comes from m_arExtraSetting[0] and is capped at 50, so this
                        // block adds at most 50 × 10 = 500 states.
                        if (num > 50)
                        {
                            // A count above the cap, such as 200, becomes 50. Counts up to 50 pass
                            // unchanged.
                            num = 50;
                        }
                        // Clearing drops every state still pending. After this, the queue holds
                        // only the repetitions built here and whatever CommStateNextTempEnqueue
                        // appends. Earlier queued work does not run unless that call adds it
                        // again.
                        CommStateClear();
                        // Each repetition starts with the management state and ends with
                        // ExtraTempSetNext, so every set is followed by that state before the next
                        // set's management step.
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_ExtraTemp1ManageInf,
                            CanCommState.COMM_STATE_ExtraTemp1TabName,
                            CanCommState.COMM_STATE_ExtraTemp1MapName1,
                            CanCommState.COMM_STATE_ExtraTemp1MapName2,
                            CanCommState.COMM_STATE_ExtraTemp1MapComGet,
                            CanCommState.COMM_STATE_ExtraTemp1Map1Get,
                            CanCommState.COMM_STATE_ExtraTemp1Map2Get,
                            CanCommState.COMM_STATE_ExtraTemp1Map3Get,
                            CanCommState.COMM_STATE_ExtraTemp1Map4Get,
                            CanCommState.COMM_STATE_ExtraTempSetNext,
                        };
                        // num copies of the ten-state block are appended back to back. For num = 3
                        // that is 30 states.
                        for(int i = 0;i < num; i++)
                        {
                            CommStateEnqueue(state);
                        }
                        // The current state is already ExtraTemp1ManageInf, so the first queued
                        // state, that same management step, is removed. For num = 3, the 29 states
                        // left start with ExtraTemp1TabName, which is the state this call returns.
                        // With num zero the queue is empty when this dequeue runs.
                        CommStateDequeue();
                        // The index is one more than the m_arExtraSetting index read above. The
                        // states this call adds go behind all repetitions, so they run only after
                        // the last ExtraTempSetNext.
                        CommStateNextTempEnqueue(data, 1);
                    }
                    else if (m_State == CanCommState.COMM_STATE_ExtraTemp2ManageInf &&
                             m_TemplateSet == 1)
                    {
                        //特別テンプレート2
                        byte num = data.m_Info.m_Mac.m_arExtraSetting[1];
                        // Extra template 2 follows the same pattern. It reads m_arExtraSetting[1],
                        // caps it at 20, and uses an eleven-state block with three table names,
                        // two common fetches and four table fetches.
                        if (num > 20)
                        {
                            num = 20;
                        }
                        // Pending states are discarded here too, so the queue is rebuilt starting
                        // from extra template 2.
                        CommStateClear();
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_ExtraTemp2ManageInf,
                            CanCommState.COMM_STATE_ExtraTemp2TblName1,
                            CanCommState.COMM_STATE_ExtraTemp2TblName2,
                            CanCommState.COMM_STATE_ExtraTemp2TblName3,
                            CanCommState.COMM_STATE_ExtraTemp2TblComGet,
                            CanCommState.COMM_STATE_ExtraTemp2TblComGet2,
                            CanCommState.COMM_STATE_ExtraTemp2Tbl1Get,
                            CanCommState.COMM_STATE_ExtraTemp2Tbl2Get,
                            CanCommState.COMM_STATE_ExtraTemp2Tbl3Get,
                            CanCommState.COMM_STATE_ExtraTemp2Tbl4Get,
                            CanCommState.COMM_STATE_ExtraTempSetNext,
                        };
                        // At the cap of 20 this appends 220 states. The dequeue below drops one,
                        // leaving 219 before CommStateNextTempEnqueue adds more.
                        for (int i = 0; i < num; i++)
                        {
                            CommStateEnqueue(state);
                        }
                        // The leading ExtraTemp2ManageInf is removed because it is the state being
                        // handled now, so the next state returned is ExtraTemp2TblName1.
                        CommStateDequeue();
                        CommStateNextTempEnqueue(data, 2);
                    }
                    else if (m_State == CanCommState.COMM_STATE_ExtraTemp3ManageInf && 
                             m_TemplateSet == 1)
                    {
                        //特別テンプレート3
                        byte num = data.m_Info.m_Mac.m_arExtraSetting[2];
                        // Extra template 3 reads m_arExtraSetting[2] and has the smallest cap, 10.
                        // Its nine-state block has six item names and one item-data fetch.
                        if (num > 10)
                        {
                            num = 10;
                        }
                        // The clear again means only this template's sets and the follow-up states
                        // remain queued.
                        CommStateClear();
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_ExtraTemp3ManageInf,
                            CanCommState.COMM_STATE_ExtraTemp3ItemName1,
                            CanCommState.COMM_STATE_ExtraTemp3ItemName2,
                            CanCommState.COMM_STATE_ExtraTemp3ItemName3,
                            CanCommState.COMM_STATE_ExtraTemp3ItemName4,
                            CanCommState.COMM_STATE_ExtraTemp3ItemName5,
                            CanCommState.COMM_STATE_ExtraTemp3ItemName6,
                            CanCommState.COMM_STATE_ExtraTemp3ItemDataGet,
                            CanCommState.COMM_STATE_ExtraTempSetNext,
                        };
                        // A count of 12 is capped to 10 above, so this appends 10 × 9 = 90 states,
                        // and 89 remain after the dequeue.
                        for (int i = 0; i < num; i++)
                        {
                            CommStateEnqueue(state);
                        }
                        CommStateDequeue();
                        // Index 3, one past m_arExtraSetting[2], follows the same offset as the
                        // other extra-template branches.
                        CommStateNextTempEnqueue(data, 3);
                    }
                    else if (m_State == CanCommState.COMM_STATE_ExtraTemp4ManageInf && 
                             m_TemplateSet == 1)
                    {
                        //特別テンプレート4
                        byte num = data.m_Info.m_Mac.m_arExtraSetting[3];
                        // Extra template 4 reads m_arExtraSetting[3], capped at 20. Its six-state
                        // block is management, three selection names, one data fetch and
                        // ExtraTempSetNext.
                        if (num > 20)
                        {
                            num = 20;
                        }
                        CommStateClear();
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_ExtraTemp4ManageInf,
                            CanCommState.COMM_STATE_ExtraTemp4SelName1,
                            CanCommState.COMM_STATE_ExtraTemp4SelName2,
                            CanCommState.COMM_STATE_ExtraTemp4SelName3,
                            CanCommState.COMM_STATE_ExtraTemp4DataGet,
                            CanCommState.COMM_STATE_ExtraTempSetNext,
                        };
                        // For a count of 5 this appends 30 states, and 29 remain after the
                        // dequeue.
                        for (int i = 0; i < num; i++)
                        {
                            CommStateEnqueue(state);
                        }
                        CommStateDequeue();
                        // Index 4 is one more than the m_arExtraSetting index read above.
                        CommStateNextTempEnqueue(data, 4);
                    }
                    else if (m_State == CanCommState.COMM_STATE_ExtraTemp2_2ManageInf && 
                             m_TemplateSet == 1)
                    {
                        //特別テンプレート5
                        byte num = data.m_Info.m_Mac.m_arExtraSetting[4];
                        // The fifth extra template is keyed on ExtraTemp2_2ManageInf and reads
                        // m_arExtraSetting[4], capped at 20. Its block is the longest, nineteen
                        // states: six table names, three common fetches, eight table fetches and
                        // ExtraTempSetNext. A full count queues 380 states.
                        if (num > 20)
                        {
                            num = 20;
                        }
                        // As in the other extra branches, the queue is emptied before the sets are
                        // built, so the state order is exactly the repeated block followed by the
                        // follow-up states.
                        CommStateClear();
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_ExtraTemp2_2ManageInf,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblName1,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblName2,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblName3,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblName4,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblName5,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblName6,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblComGet,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblComGet2,
                            CanCommState.COMM_STATE_ExtraTemp2_2TblComGet3,
                            CanCommState.COMM_STATE_ExtraTemp2_2Tbl1Get,
                            CanCommState.COMM_STATE_ExtraTemp2_2Tbl2Get,
                            CanCommState.COMM_STATE_ExtraTemp2_2Tbl3Get,
                            CanCommState.COMM_STATE_ExtraTemp2_2Tbl4Get,
                            CanCommState.COMM_STATE_ExtraTemp2_2Tbl5Get,
                            CanCommState.COMM_STATE_ExtraTemp2_2Tbl6Get,
                            CanCommState.COMM_STATE_ExtraTemp2_2Tbl7Get,
                            CanCommState.COMM_STATE_ExtraTemp2_2Tbl8Get,
                            CanCommState.COMM_STATE_ExtraTempSetNext,
                        };
                        for (int i = 0; i < num; i++)
                        {
                            CommStateEnqueue(state);
                        }
                        // The dequeue removes the duplicate ExtraTemp2_2ManageInf at the head, so
                        // ExtraTemp2_2TblName1 is returned next.
                        CommStateDequeue();
                        CommStateNextTempEnqueue(data, 5);
                    }
                    else if (m_State == CanCommState.COMM_STATE_ExtraTemp3_2ManageInf && 
                             m_TemplateSet == 1)
                    {
                        //特別テンプレート6
                        byte num = data.m_Info.m_Mac.m_arExtraSetting[5];
                        // The sixth extra template is keyed on ExtraTemp3_2ManageInf and reads
                        // m_arExtraSetting[5], capped at 20. It has the same nine-state item shape
                        // as extra template 3, but twice the cap.
                        if (num > 20)
                        {
                            num = 20;
                        }
                        CommStateClear();
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_ExtraTemp3_2ManageInf,
                            CanCommState.COMM_STATE_ExtraTemp3_2ItemName1,
                            CanCommState.COMM_STATE_ExtraTemp3_2ItemName2,
                            CanCommState.COMM_STATE_ExtraTemp3_2ItemName3,
                            CanCommState.COMM_STATE_ExtraTemp3_2ItemName4,
                            CanCommState.COMM_STATE_ExtraTemp3_2ItemName5,
                            CanCommState.COMM_STATE_ExtraTemp3_2ItemName6,
                            CanCommState.COMM_STATE_ExtraTemp3_2ItemDataGet,
                            CanCommState.COMM_STATE_ExtraTempSetNext,
                        };
                        for (int i = 0; i < num; i++)
                        {
                            CommStateEnqueue(state);
                        }
                        CommStateDequeue();
                        // This value does not follow the index-plus-one pattern of the earlier
                        // branches.
                        CommStateNextTempEnqueue(data, 255); //特別テンプレート終了
                    }
                    // There is no else branch. Any other ROMRead state, or an extra-template
                    // management state seen while m_TemplateSet is not 1, adds nothing and just
                    // advances.
                    break;

                //機械データ取得
                case TransmissionStateCase.E2PRead:
                    // A machine-data read is planned all at once at MachineInf: E2PState and
                    // common data first, then the enabled fixed templates, then the extra
                    // templates. No branch handles later states.
                    if (m_State == CanCommState.COMM_STATE_MachineInf)
                    {
                        //2項目の機械データ
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_E2PState,
                            CanCommState.COMM_STATE_TempCommonData1Read,
                            CanCommState.COMM_STATE_TempCommonData2Read,
                        };
                        // E2PState is queued ahead of the two common-data reads, so it runs first
                        // in the read run.
                        CommStateEnqueue(state);

                        //ユニットごとに工具数分実行
                        if (data.m_Info.m_Mac.m_arSettingType[0] != 0)
                        {
                            //テンプレート1
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_Temp1Map1Read,
                                CanCommState.COMM_STATE_Temp1Map2Read,
                            };
                            // Fixed templates use the same m_arSettingType flags as the template
                            // fetch, but only their data states are queued, with no name or
                            // management steps. Template 1 needs two reads and template 2 needs
                            // four.
                            CommStateEnqueue(state1);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[1] != 0)
                        {
                            //テンプレート2
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_Temp2Map1Read,
                                CanCommState.COMM_STATE_Temp2Map2Read,
                                CanCommState.COMM_STATE_Temp2Map3Read,
                                CanCommState.COMM_STATE_Temp2Map4Read,
                            };
                            CommStateEnqueue(state1);
                        }
                        // Templates 3 to 9 each need a single read state.
                        if (data.m_Info.m_Mac.m_arSettingType[2] != 0)
                        {
                            //テンプレート3
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp3TabRead);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[3] != 0)
                        {
                            //テンプレート4
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp4DataRead);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[4] != 0)
                        {
                            //テンプレート5
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp5DataRead);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[5] != 0)
                        {
                            //テンプレート6
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp6DataRead);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[6] != 0)
                        {
                            //テンプレート7
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp7DataRead);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[7] != 0)
                        {
                            //テンプレート8
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp8TabRead);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[8] != 0)
                        {
                            //テンプレート9
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp9DataRead);
                        }

                        //特別テンプレート1
                        if (data.m_Info.m_Mac.m_arExtraSetting[0] > 0)
                        {
                            // Unlike the ROMRead branch, an extra template is entered only when
                            // its count is above zero, and the queue is neither cleared nor
                            // trimmed. Each template starts with one ExtraTempSetFirst followed by
                            // its repeated blocks.
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[0];
                            // The caps match the ROMRead branch (50, 20, 10, 20, 20, 20), so a
                            // given count expands to the same number of sets in both.
                            if (num > 50)
                            {
                                num = 50;
                            }
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp1MapComRead,
                                CanCommState.COMM_STATE_ExtraTemp1Map1Read,
                                CanCommState.COMM_STATE_ExtraTemp1Map2Read,
                                CanCommState.COMM_STATE_ExtraTemp1Map3Read,
                                CanCommState.COMM_STATE_ExtraTemp1Map4Read,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            // For a count of 4 this appends 4 × 6 = 24 states after
                            // ExtraTempSetFirst, 25 in all for extra template 1.
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート2
                        if (data.m_Info.m_Mac.m_arExtraSetting[1] > 0)
                        {
                            // Extra template 2 reads one common table and four tables per set, six
                            // states including ExtraTempSetNext.
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[1];
                            if (num > 20)
                            {
                                num = 20;
                            }
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp2TblComRead,
                                CanCommState.COMM_STATE_ExtraTemp2Tbl1Read,
                                CanCommState.COMM_STATE_ExtraTemp2Tbl2Read,
                                CanCommState.COMM_STATE_ExtraTemp2Tbl3Read,
                                CanCommState.COMM_STATE_ExtraTemp2Tbl4Read,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート3
                        if (data.m_Info.m_Mac.m_arExtraSetting[2] > 0)
                        {
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[2];
                            if (num > 10)
                            {
                                num = 10;
                            }
                            // Extra template 3 reads one data state per set. A count of 12 is
                            // capped to 10 and queues 1 + 10 × 2 = 21 states.
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp3ItemDataRead,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート4
                        if (data.m_Info.m_Mac.m_arExtraSetting[3] > 0)
                        {
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[3];
                            if (num > 20)
                            {
                                num = 20;
                            }
                            // Extra template 4 also needs only one read plus ExtraTempSetNext per
                            // set.
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp4DataRead,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート5
                        if (data.m_Info.m_Mac.m_arExtraSetting[4] > 0)
                        {
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[4];
                            if (num > 20)
                            {
                                num = 20;
                            }
                            // Extra template 5 reads a common table and eight tables per set, ten
                            // states per repetition.
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp2_2TblComRead,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl1Read,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl2Read,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl3Read,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl4Read,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl5Read,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl6Read,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl7Read,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl8Read,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート6
                        if (data.m_Info.m_Mac.m_arExtraSetting[5] > 0)
                        {
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[5];
                            if (num > 20)
                            {
                                num = 20;
                            }
                            // Extra template 6 reads one item-data state per set, capped at 20
                            // sets.
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp3_2ItemDataRead,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                    }
                    // Any other state under E2PRead adds nothing, so the run walks through the
                    // queue built above until it is empty and FINISH is returned.
                    break;

                //機械データ送信
                case TransmissionStateCase.E2PWrite:
                    // A write run is built like the read run above, state for state, with Write
                    // states in place of Read states and a closing WriteCtrl.
                    if (m_State == CanCommState.COMM_STATE_MachineInf)
                    {
                        //2項目の機械データ
                        CanCommState[] state = {
                            CanCommState.COMM_STATE_E2PState,
                            CanCommState.COMM_STATE_TempCommonData1Write,
                            CanCommState.COMM_STATE_TempCommonData2Write,
                        };
                        // E2PState comes before the common-data writes, just as it does before the
                        // reads.
                        CommStateEnqueue(state);

                        //ユニットごとに工具数分実行
                        if (data.m_Info.m_Mac.m_arSettingType[0] != 0)
                        {
                            //テンプレート1
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_Temp1Map1Write,
                                CanCommState.COMM_STATE_Temp1Map2Write,
                            };
                            // The per-template writes go in the same index order as the reads, so
                            // templates 1 to 9 are written in ascending order.
                            CommStateEnqueue(state1);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[1] != 0)
                        {
                            //テンプレート2
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_Temp2Map1Write,
                                CanCommState.COMM_STATE_Temp2Map2Write,
                                CanCommState.COMM_STATE_Temp2Map3Write,
                                CanCommState.COMM_STATE_Temp2Map4Write,
                            };
                            CommStateEnqueue(state1);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[2] != 0)
                        {
                            //テンプレート3
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp3TabWrite);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[3] != 0)
                        {
                            //テンプレート4
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp4DataWrite);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[4] != 0)
                        {
                            //テンプレート5
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp5DataWrite);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[5] != 0)
                        {
                            //テンプレート6
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp6DataWrite);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[6] != 0)
                        {
                            //テンプレート7
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp7DataWrite);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[7] != 0)
                        {
                            //テンプレート8
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp8TabWrite);
                        }
                        if (data.m_Info.m_Mac.m_arSettingType[8] != 0)
                        {
                            //テンプレート9
                            CommStateEnqueue(CanCommState.COMM_STATE_Temp9DataWrite);
                        }

                        //特別テンプレート1
                        if (data.m_Info.m_Mac.m_arExtraSetting[0] > 0)
                        {
                            // Each extra template with a non-zero count is again preceded by one
                            // ExtraTempSetFirst.
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[0];
                            if (num > 50)
                            {
                                num = 50;
                            }
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp1MapComWrite,
                                CanCommState.COMM_STATE_ExtraTemp1Map1Write,
                                CanCommState.COMM_STATE_ExtraTemp1Map2Write,
                                CanCommState.COMM_STATE_ExtraTemp1Map3Write,
                                CanCommState.COMM_STATE_ExtraTemp1Map4Write,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            // With the count capped at 50, extra template 1 can queue up to 1 + 50
                            // × 6 = 301 write states.
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート2
                        if (data.m_Info.m_Mac.m_arExtraSetting[1] > 0)
                        {
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[1];
                            if (num > 20)
                            {
                                num = 20;
                            }
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp2TblComWrite,
                                CanCommState.COMM_STATE_ExtraTemp2Tbl1Write,
                                CanCommState.COMM_STATE_ExtraTemp2Tbl2Write,
                                CanCommState.COMM_STATE_ExtraTemp2Tbl3Write,
                                CanCommState.COMM_STATE_ExtraTemp2Tbl4Write,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート3
                        if (data.m_Info.m_Mac.m_arExtraSetting[2] > 0)
                        {
                            // Extra template 3 keeps its cap of 10 here too, so at most 21 states
                            // are added.
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[2];
                            if (num > 10)
                            {
                                num = 10;
                            }
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp3ItemDataWrite,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート4
                        if (data.m_Info.m_Mac.m_arExtraSetting[3] > 0)
                        {
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[3];
                            if (num > 20)
                            {
                                num = 20;
                            }
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp4DataWrite,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート5
                        if (data.m_Info.m_Mac.m_arExtraSetting[4] > 0)
                        {
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[4];
                            if (num > 20)
                            {
                                num = 20;
                            }
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp2_2TblComWrite,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl1Write,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl2Write,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl3Write,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl4Write,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl5Write,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl6Write,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl7Write,
                                CanCommState.COMM_STATE_ExtraTemp2_2Tbl8Write,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        //特別テンプレート6
                        if (data.m_Info.m_Mac.m_arExtraSetting[5] > 0)
                        {
                            // Extra template 6 is the last extra block queued before WriteCtrl.
                            CommStateEnqueue(CanCommState.COMM_STATE_ExtraTempSetFirst);
                            byte num = data.m_Info.m_Mac.m_arExtraSetting[5];
                            if (num > 20)
                            {
                                num = 20;
                            }
                            CanCommState[] state1 = {
                                CanCommState.COMM_STATE_ExtraTemp3_2ItemDataWrite,
                                CanCommState.COMM_STATE_ExtraTempSetNext,
                            };
                            for (int i = 0; i < num; i++)
                            {
                                CommStateEnqueue(state1);
                            }
                        }
                        // WriteCtrl is queued after every data write. When it becomes the current
                        // state, the guard at the top returns FINISH, which ends the write run.
                        CommStateEnqueue(CanCommState.COMM_STATE_WriteCtrl);
                    }
                    // Other states during E2PWrite add nothing and just step through the queue.
                    break;
            }

            // FINISH is the default, so an empty queue after the switch ends the run.
            CanCommState state_ret = CanCommState.COMM_STATE_FINISH;
            if (CommStateQueue.Count > 0)
            {
                // Only one state is taken per call. The rest stay queued for later calls, which is
                // why the branches above can plan a whole run in a single step.
                state_ret = CommStateDequeue();
            }
            // The returned value is the next state. This method never assigns m_State itself.
            return state_ret;
        }
    }
}
