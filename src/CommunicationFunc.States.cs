/*
 * Runs one serial exchange as a state machine fed by a queue. SerialTransmissionStage takes the
 * first state from GetFirstState, then repeatedly calls TransmissionLoopFunc for m_State and asks
 * StateCheck whether to stop, move to the next unit, retry or advance. On advance it takes the
 * next state from GetNextState, which appends whole runs of follow-on states to CommStateQueue
 * when certain states complete, guided by the template flags in data.m_Info.m_Mac, and then
 * returns the front of the queue. m_State, CommStateQueue, the four error counters and
 * m_bIsAddList are shared between these methods. ReceivedEndWait collects one reply from m_Com,
 * splits it into the feedback and reception buffers, and counts failures in m_ErrCntA or
 * m_ErrCntB, which StateCheck turns into retries or an abort.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;

namespace TorsaRo
{
    public partial class CommunicationFunc : CommunicationCommFunc
    {
        /// <summary>
        /// Decides which state follows m_State. Only a few states act as planning points: when one
        /// of them completes, its branch appends follow-on states to CommStateQueue. Every other
        /// state adds nothing and simply lets the queue advance. The result is the dequeued front
        /// of the queue, or COMM_STATE_FINISH once the queue is empty, so after the first state the
        /// queue alone sets the order of the run.
        /// </summary>
        private CommunicationFunc.CommState GetNextState(TransmissionStateCase StateCase, FST_Data data)
        {
            if (m_State == CommunicationFunc.CommState.COMM_STATE_FINISH ||
                m_State == CommunicationFunc.CommState.COMM_STATE_STOP ||
                m_State == CommunicationFunc.CommState.COMM_STATE_NEXT_UNIT ||
                m_State == CommunicationFunc.CommState.COMM_STATE_WriteCtrl)
            {
                // Returning FINISH here leaves anything still queued unused;
                // SerialTransmissionStage clears the queue before the next run starts.
                return CommunicationFunc.CommState.COMM_STATE_FINISH;
            }

            //MachineInfo next state
            if (StateCase == TransmissionStateCase.ROMRead)
            {
                // In ROMRead the plan is built in steps. After MachineInf this fixed list is
                // queued, so MachineName is returned next, and ToolInf, ExtraToolInf and the
                // common data states follow in this order.
                if (m_State == CommunicationFunc.CommState.COMM_STATE_MachineInf)
                {
                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_MachineName,
                    										 CommunicationFunc.CommState.COMM_STATE_ToolInf,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraToolInf,
                    										 CommunicationFunc.CommState.COMM_STATE_TempCommonDataInf,
                    										 CommunicationFunc.CommState.COMM_STATE_TempCommonData1Get,
                    										 CommunicationFunc.CommState.COMM_STATE_TempCommonData2Get};
                    CommStateEnqueue(csNext);
                }

                // ToolInfo next state
                else if (m_State == CommunicationFunc.CommState.COMM_STATE_ToolInf)
                {
                	// When ToolInf completes, each nonzero m_arSettingType entry, checked in index
                	// order 0 to 8, appends its template's states behind the states already
                	// queued, so they run after TempCommonData2Get. For example, flags
                	// {1,0,1,0,0,0,0,0,0} add the five Temp1 states and then the three Temp3
                	// states; all zeros add nothing.
                	if(data.m_Info.m_Mac.m_arSettingType[0] != 0)
                	{
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp1ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp1TabName,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp1MapName,
                                                             CommunicationFunc.CommState.COMM_STATE_Temp1Map1Get,
                                                             CommunicationFunc.CommState.COMM_STATE_Temp1Map2Get};
	                    CommStateEnqueue(csNext);
                	}
	                // Each flag appends to the end of the queue, so template 2's states always
	                // follow template 1's when both are set.
	                if(data.m_Info.m_Mac.m_arSettingType[1] != 0)
	                {
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp2ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp2TabName,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp2Map1Name,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp2Map2Name,
                                                             CommunicationFunc.CommState.COMM_STATE_Temp2Map1Get,
                                                             CommunicationFunc.CommState.COMM_STATE_Temp2Map2Get,
                                                             CommunicationFunc.CommState.COMM_STATE_Temp2Map3Get,
                                                             CommunicationFunc.CommState.COMM_STATE_Temp2Map4Get};
	                    CommStateEnqueue(csNext);
	                }
	                if(data.m_Info.m_Mac.m_arSettingType[2] != 0)
	                {
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp3ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp3TabName,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp3TabGet };
	                    CommStateEnqueue(csNext);
	                }
	                if(data.m_Info.m_Mac.m_arSettingType[3] != 0)
	                {
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp4ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp4DataName,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp4DataGet };
	                    CommStateEnqueue(csNext);
	                }
	                if(data.m_Info.m_Mac.m_arSettingType[4] != 0)
	                {
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp5ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp5DataName,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp5DataGet };
	                    CommStateEnqueue(csNext);
	                }
	                if(data.m_Info.m_Mac.m_arSettingType[5] != 0)
	                {
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp6ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp6DataName,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp6OptionBtn,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp6DataGet };
	                    CommStateEnqueue(csNext);
	                }
	                if(data.m_Info.m_Mac.m_arSettingType[6] != 0)
	                {
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp7ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp7DataName,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp7DataGet };
	                    CommStateEnqueue(csNext);
	                }
	                if(data.m_Info.m_Mac.m_arSettingType[7] != 0)
	                {
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp8ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp8TabName1,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp8TabName2,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp8TabManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp8TabGet};
	                    CommStateEnqueue(csNext);
	                }
	                if(data.m_Info.m_Mac.m_arSettingType[8] != 0)
	                {
	                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_Temp9ManageInf,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp9TabName,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp9IndexName1,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp9IndexName2,
	                    										 CommunicationFunc.CommState.COMM_STATE_Temp9DataGet};
	                    CommStateEnqueue(csNext);
	                }

                }
                // ExtraToolInfo next state
                else if( (m_State==CommunicationFunc.CommState.COMM_STATE_ExtraToolInf) && ( m_arUnitID[0]==false ) ) {
                	// When ExtraToolInf completes and m_arUnitID[0] is false, only the entry pair
                	// of the first configured extra template is queued, behind the per-template
                	// states. That template's repeated blocks are planned later, when its
                	// ManageInf state itself completes. When m_arUnitID[0] is true, nothing is
                	// queued at this point.
                	CommStateNextTempEnqueue(data, 0);
                }
                else if(m_State==CommunicationFunc.CommState.COMM_STATE_ExtraTemp1ManageInf && m_TemplateSet==1)
                {
                	// Taken only when the machine has just completed ExtraTemp1ManageInf and
                	// m_TemplateSet equals 1. On any other visit, including visits to the copies
                	// queued below, this branch is skipped and no states are added. The repeat
                	// count comes from m_arExtraSetting[0] and is capped at 10.
                	byte count = data.m_Info.m_Mac.m_arExtraSetting[0];
                	if( count>10 ) count=10;

                	// The queue is emptied and rebuilt, so whatever was still queued behind this
                	// state is discarded.
                	CommStateClear();

                    // One block per repetition, each ending in COMM_STATE_ExtraTempSetNext; with
                    // count 2 the queue holds 20 states.
                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp1ManageInf,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp1TabName,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp1MapName1,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp1MapName2,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp1MapComGet,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map1Get,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map2Get,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map3Get,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map4Get,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
                    for(int i=0; i<count; i++)
                    	CommStateEnqueue(csNext);

                    // The block's leading ExtraTemp1ManageInf stands for the state that has just
                    // completed, so its first queued copy is dropped. With count 2 this leaves 19
                    // states, starting at ExtraTemp1TabName.
                    CommStateDequeue();

                    // Appends the entry pair for the next configured extra template, searching
                    // from index 1. For m_arExtraSetting {2,0,3,0}, index 1 is zero, so
                    // ExtraTempSetFirst and ExtraTemp3ManageInf follow the 19 queued states.
                    CommStateNextTempEnqueue(data, 1);
                }
                else if(m_State==CommunicationFunc.CommState.COMM_STATE_ExtraTemp2ManageInf && m_TemplateSet==1)
                {
                	// Same pattern as the first extra template, but the repeat count comes from
                	// m_arExtraSetting[1], is capped at 20, and each block has 11 states.
                	byte count = data.m_Info.m_Mac.m_arExtraSetting[1];
                	if( count>20 ) count=20;

                	CommStateClear();

                	CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp2ManageInf,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp2TblName1,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp2TblName2,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp2TblName3,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp2TblComGet,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp2TblComGet2,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl1Get,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl2Get,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl3Get,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl4Get,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
                    for(int i=0; i<count; i++)
                    	CommStateEnqueue(csNext);

                    // Drops the copy of ExtraTemp2ManageInf that stands for the state that has
                    // just completed.
                    CommStateDequeue();

                    // Searches from index 2 for the next configured extra template.
                    CommStateNextTempEnqueue(data, 2);
                }
                else if(m_State==CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ManageInf && m_TemplateSet==1)
                {
                	// Third extra template: the count from m_arExtraSetting[2] is capped at 10,
                	// and each block has 9 states.
                	byte count = data.m_Info.m_Mac.m_arExtraSetting[2];
                	if( count>10 ) count=10;

                	CommStateClear();

                	CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ManageInf,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemName1,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemName2,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemName3,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemName4,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemName5,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemName6,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemDataGet,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
                    for(int i=0; i<count; i++)
                    	CommStateEnqueue(csNext);

                    CommStateDequeue();

                    // Only index 3 remains to be searched after this template.
                    CommStateNextTempEnqueue(data, 3);
                }
                else if(m_State==CommunicationFunc.CommState.COMM_STATE_ExtraTemp4ManageInf && m_TemplateSet==1)
                {
                	// Fourth and last extra template: the count is capped at 10, and no further
                	// template entry is appended after its blocks.
                	byte count = data.m_Info.m_Mac.m_arExtraSetting[3];
                	if( count>10 ) count=10;

                	CommStateClear();

                	CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp4ManageInf,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp4SelName1,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp4SelName2,
                    										 CommunicationFunc.CommState.COMM_STATE_ExtraTemp4SelName3,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTemp4DataGet,
                                                             CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
                    for(int i=0; i<count; i++)
                    	CommStateEnqueue(csNext);

                    CommStateDequeue();
                }
            }

            //E2PRead next state
            else if (StateCase == TransmissionStateCase.E2PRead)
            {
                // E2PRead plans the whole run at once when MachineInf completes. No other state in
                // this case adds anything, so every later state comes from this single plan.
                if (m_State == CommunicationFunc.CommState.COMM_STATE_MachineInf)
                {
                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_E2PState,
															 CommunicationFunc.CommState.COMM_STATE_TempCommonData1Read,
    														 CommunicationFunc.CommState.COMM_STATE_TempCommonData2Read };
                    CommStateEnqueue(csNext);

                    // Each nonzero m_arSettingType entry, in index order, adds its template's read
                    // states after the two common data reads.
                    if (data.m_Info.m_Mac.m_arSettingType[0] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_Temp1Map1Read,
                        									      CommunicationFunc.CommState.COMM_STATE_Temp1Map2Read};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[1] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_Temp2Map1Read,
                        									      CommunicationFunc.CommState.COMM_STATE_Temp2Map2Read,
                        									      CommunicationFunc.CommState.COMM_STATE_Temp2Map3Read,
                        									      CommunicationFunc.CommState.COMM_STATE_Temp2Map4Read};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[2] != 0)
                    {
                        CommStateEnqueue(CommunicationFunc.CommState.COMM_STATE_Temp3TabRead);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[3] != 0)
                    {
                        CommStateEnqueue(CommunicationFunc.CommState.COMM_STATE_Temp4DataRead);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[4] != 0)
                    {
                        CommStateEnqueue(CommunicationFunc.CommState.COMM_STATE_Temp5DataRead);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[5] != 0)
                    {
                        CommStateEnqueue(CommunicationFunc.CommState.COMM_STATE_Temp6DataRead);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[6] != 0)
                    {
                        CommStateEnqueue(CommunicationFunc.CommState.COMM_STATE_Temp7DataRead);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[7] != 0)
                    {
                        CommStateEnqueue(CommunicationFunc.CommState.COMM_STATE_Temp8TabRead);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[8] != 0)
                    {
                        CommStateEnqueue(CommunicationFunc.CommState.COMM_STATE_Temp9DataRead);
                    }

                    // Each nonzero m_arExtraSetting entry adds one ExtraTempSetFirst followed by
                    // that many repeats of its block, capped at 10 (20 for index 1). Unlike
                    // ROMRead, the repeats have no management or name states. For example,
                    // m_arExtraSetting[0] = 12 adds 1 + 10 * 6 = 61 states.
                    if( data.m_Info.m_Mac.m_arExtraSetting[0] > 0 ) {
                    	CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst );

                    	byte nCount = data.m_Info.m_Mac.m_arExtraSetting[0];
                    	if( nCount>10 ) nCount=10;

	                    CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp1MapComRead,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map1Read,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map2Read,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map3Read,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map4Read,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
	                    for(int i=0; i<nCount; i++)
	                    	CommStateEnqueue(csNext2);
                    }

                    if( data.m_Info.m_Mac.m_arExtraSetting[1] > 0 ) {
                    	CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst );

                    	byte nCount = data.m_Info.m_Mac.m_arExtraSetting[1];
                    	// The second extra template allows up to 20 repeats, the same cap as in
                    	// ROMRead.
                    	if( nCount>20 ) nCount=20;

	                    CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp2TblComRead,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl1Read,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl2Read,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl3Read,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl4Read,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
	                    for(int i=0; i<nCount; i++)
	                    	CommStateEnqueue(csNext2);
                    }

                    if( data.m_Info.m_Mac.m_arExtraSetting[2] > 0 ) {
                    	CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst );

                    	byte nCount = data.m_Info.m_Mac.m_arExtraSetting[2];
                    	if( nCount>10 ) nCount=10;

	                    // The third and fourth extra templates need only one data read plus
	                    // ExtraTempSetNext per repeat.
	                    CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemDataRead,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
	                    for(int i=0; i<nCount; i++)
	                    	CommStateEnqueue(csNext2);
                    }

                    if( data.m_Info.m_Mac.m_arExtraSetting[3] > 0 ) {
                    	CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst );

                    	byte nCount = data.m_Info.m_Mac.m_arExtraSetting[3];
                    	if( nCount>10 ) nCount=10;

	                    CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp4DataRead,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
	                    for(int i=0; i<nCount; i++)
	                    	CommStateEnqueue(csNext2);
                    }
                }
            }

            //E2PWrite next state
            else if (StateCase == TransmissionStateCase.E2PWrite)
            {
                // E2PWrite mirrors the E2PRead plan, with write states in the same order and the
                // same caps, and then ends with COMM_STATE_WriteCtrl.
                if (m_State == CommunicationFunc.CommState.COMM_STATE_MachineInf)
                {
                    CommunicationFunc.CommState[] csNext = { CommunicationFunc.CommState.COMM_STATE_E2PState,
															 CommunicationFunc.CommState.COMM_STATE_TempCommonData1Write,
    														 CommunicationFunc.CommState.COMM_STATE_TempCommonData2Write };
                    CommStateEnqueue(csNext);

                    if (data.m_Info.m_Mac.m_arSettingType[0] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_Temp1Map1Write,
                        										  CommunicationFunc.CommState.COMM_STATE_Temp1Map2Write};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[1] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_Temp2Map1Write,
                        										  CommunicationFunc.CommState.COMM_STATE_Temp2Map2Write,
                        										  CommunicationFunc.CommState.COMM_STATE_Temp2Map3Write,
                        										  CommunicationFunc.CommState.COMM_STATE_Temp2Map4Write};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[2] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = {CommunicationFunc.CommState.COMM_STATE_Temp3TabWrite};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[3] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_Temp4DataWrite};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[4] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = {CommunicationFunc.CommState.COMM_STATE_Temp5DataWrite};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[5] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = {CommunicationFunc.CommState.COMM_STATE_Temp6DataWrite};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[6] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_Temp7DataWrite};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[7] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_Temp8TabWrite};
                        CommStateEnqueue(csNext2);
                    }
                    if (data.m_Info.m_Mac.m_arSettingType[8] != 0)
                    {
                        CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_Temp9DataWrite};
                        CommStateEnqueue(csNext2);
                    }

                    if( data.m_Info.m_Mac.m_arExtraSetting[0] > 0 ) {
                    	CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst );

                    	byte nCount = data.m_Info.m_Mac.m_arExtraSetting[0];
                    	if( nCount>10 ) nCount=10;

	                    CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp1MapComWrite,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map1Write,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map2Write,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map3Write,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp1Map4Write,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
	                    for(int i=0; i<nCount; i++)
	                    	CommStateEnqueue(csNext2);
                    }

                    if( data.m_Info.m_Mac.m_arExtraSetting[1] > 0 ) {
                    	CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst );

                    	byte nCount = data.m_Info.m_Mac.m_arExtraSetting[1];
                    	if( nCount>20 ) nCount=20;

	                    CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp2TblComWrite,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl1Write,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl2Write,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl3Write,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTemp2Tbl4Write,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
	                    for(int i=0; i<nCount; i++)
	                    	CommStateEnqueue(csNext2);
                    }

                    if( data.m_Info.m_Mac.m_arExtraSetting[2] > 0 ) {
                    	CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst );

                    	byte nCount = data.m_Info.m_Mac.m_arExtraSetting[2];
                    	if( nCount>10 ) nCount=10;
	                    CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ItemDataWrite,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
	                    for(int i=0; i<nCount; i++)
	                    	CommStateEnqueue(csNext2);
                    }

                    if( data.m_Info.m_Mac.m_arExtraSetting[3] > 0 ) {
                    	CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst );

                    	byte nCount = data.m_Info.m_Mac.m_arExtraSetting[3];
                    	if( nCount>10 ) nCount=10;

	                    CommunicationFunc.CommState[] csNext2 = { CommunicationFunc.CommState.COMM_STATE_ExtraTemp4DataWrite,
	                                                              CommunicationFunc.CommState.COMM_STATE_ExtraTempSetNext};
	                    for(int i=0; i<nCount; i++)
	                    	CommStateEnqueue(csNext2);
                    }

                    // WriteCtrl is queued last. Once it completes, the first test of this method
                    // returns COMM_STATE_FINISH directly.
                    CommStateEnqueue( CommunicationFunc.CommState.COMM_STATE_WriteCtrl );
                }
            }

	        // When the queue is empty, FINISH ends the loop in SerialTransmissionStage. The Count
	        // check keeps CommStateDequeue from being called on an empty queue.
	        CommunicationFunc.CommState curState = CommunicationFunc.CommState.COMM_STATE_FINISH;
			if(CommStateQueue.Count>0)
				curState = CommStateDequeue();
            return curState;
        }

        /// <summary>
        /// Queues the entry pair, COMM_STATE_ExtraTempSetFirst then a ManageInf state, for the
        /// first extra template at or after idx whose m_arExtraSetting entry is nonzero; indices 0
        /// to 3 map to ExtraTemp1 to ExtraTemp4. The loop stops at the first match, so at most one
        /// pair is queued. If every entry from idx on is zero, csNext stays null and nothing is
        /// added. For idx 1 and entries {5,0,0,4}, indices 1 and 2 are skipped and the pair for
        /// ExtraTemp4 is queued.
        /// </summary>
        private void CommStateNextTempEnqueue(FST_Data data, int idx)
        {
        	CommunicationFunc.CommState[] csNext = null;

        	for(int i=idx; i<4; i++)
        	{
        		if( data.m_Info.m_Mac.m_arExtraSetting[i] != 0 )
        		{
        			// The array starts with the ExtraTemp1 entry, and the switch overwrites slot 1
        			// for the index that was found.
        			csNext = new CommunicationFunc.CommState[]{CommunicationFunc.CommState.COMM_STATE_ExtraTempSetFirst, CommunicationFunc.CommState.COMM_STATE_ExtraTemp1ManageInf};
                    switch(i) {
                    	case 0:
                            csNext[1] = CommunicationFunc.CommState.COMM_STATE_ExtraTemp1ManageInf;
                            break;
                    	case 1:
                            csNext[1] = CommunicationFunc.CommState.COMM_STATE_ExtraTemp2ManageInf;
                            break;
                    	case 2:
                            csNext[1] = CommunicationFunc.CommState.COMM_STATE_ExtraTemp3ManageInf;
                            break;
                    	case 3:
                            csNext[1] = CommunicationFunc.CommState.COMM_STATE_ExtraTemp4ManageInf;
                            break;
                    }
        			break;
        		}
        	}
        	CommStateEnqueue(csNext);
        }

        private void CommStateClear()
        {
        	CommStateQueue.Clear();
        }
        private CommunicationFunc.CommState CommStateDequeue()
        {
        	// Removes and returns the front state, cast back to CommState. GetNextState checks
        	// CommStateQueue.Count before it calls this.
        	return (CommunicationFunc.CommState)CommStateQueue.Dequeue();
        }
        private CommunicationFunc.CommState CommStatePeek()
        {
			return (CommunicationFunc.CommState)CommStateQueue.Peek();
        }
        private void CommStateEnqueue(CommunicationFunc.CommState State)
        {
			CommStateQueue.Enqueue(State);
        }
        private void CommStateEnqueue(CommunicationFunc.CommState[] arState)
        {
        	// Adds the array's states in order. A null array is ignored, which
        	// CommStateNextTempEnqueue relies on when no extra template is left.
        	if(arState!=null) {
        		for(int i=0; i<arState.Length; i++)
        			CommStateEnqueue(arState[i]);
        	}
        }


		//ファーストステートを設定
		private CommState GetFirstState(TransmissionStateCase StateCase)
		{
			//エラーカウンタの初期化
	        ErrorCountClear();

	        // The error counters are initialized before anything else, so StateCheck's limit of 3
	        // applies per run. Any StateCase other than the three below leaves FINISH, so
	        // SerialTransmissionStage skips its loop and only fills the progress.
	        CommState firstState = CommState.COMM_STATE_FINISH;
	     	
	        //ファーストステートをマシン情報取得に設定
			switch(StateCase)
			{
				// All three cases begin with COMM_STATE_MachineInf, the state whose completion
				// triggers the first planning step in GetNextState.
				case TransmissionStateCase.ROMRead:
			        firstState = CommState.COMM_STATE_MachineInf;
					break;

				case TransmissionStateCase.E2PRead:
			        firstState = CommState.COMM_STATE_MachineInf;
					break;

				case TransmissionStateCase.E2PWrite:
			        firstState = CommState.COMM_STATE_MachineInf;
					break;
			}
			
			//現在のステートを初期ステートに設定
	        return firstState;
		}

		/// <summary>
		/// Runs one unit through a full stage and reports -1 on any failure, 1 for ROMRead when
		/// m_bIsAddList is false, and 0 otherwise. Only ROMRead enables and starts the unit here,
		/// but every stage that succeeds ends and disables it. The inner stage clears m_bIsAddList
		/// when the state machine reaches COMM_STATE_NEXT_UNIT, which is one way a ROMRead ends
		/// with 1.
		/// </summary>
		private Int32 SerialTransmissionStage(TransmissionStateCase StateCase, FST_Data data, int nUnitIdx)
		{
			if(StateCase == TransmissionStateCase.ROMRead)
			{
				if (FSTCommUnitEnable(nUnitIdx) == false) {
					return -1; //not use
				}
				if (FSTCommUnitStart(nUnitIdx) == false) {
					return -1; //not use
				}
			}

			// When the stage fails, FSTCommUnitEnd and FSTCommUnitDisable are not reached; the two
			// FSTCommUnit calls with codes 4 and 1 are made instead, before returning -1.
			if (SerialTransmissionStage(StateCase, data) == false)
			{
				FSTCommUnit(nUnitIdx, 4, true, false);
				FSTCommUnit(nUnitIdx, 1, true, false);
				return -1;
			}
			if (FSTCommUnitEnd(nUnitIdx) == false) {
				return -1;
			}
			if (FSTCommUnitDisable(nUnitIdx) == false) {
				return -1;
			}

			if (!m_bIsAddList && StateCase == TransmissionStateCase.ROMRead)
				return 1;

			return 0;
		}

        //シリアル設定ステージ
        private bool SerialTransmissionStage(TransmissionStateCase StateCase, FST_Data data)
        {
        	// Emptying the queue keeps states left over from an earlier run, including one that
        	// ended early, out of this one.
        	CommStateQueue.Clear();
      		CommonFunc.timeBeginPeriod(1);			// timeGetTime通知用
      				  
            //対象ケースから、ファーストステートを取得
           	m_State = GetFirstState(StateCase);

            // 受信処理が終了するまでループ
            while (m_State != CommunicationFunc.CommState.COMM_STATE_FINISH)
            {
				//送信処理ループ、データ受信
                TransmissionLoopFunc(m_State, data);
                
                // リトライ有無のチェックを行う
                Int32 nRet = StateCheck(StateCase, data);
                // -1 ends the stage as failed, whether it came from COMM_STATE_STOP or from too
                // many retries. A return of 1 means retry: m_State is left unchanged, so the next
                // pass calls TransmissionLoopFunc for the same state again.
                if (nRet == -1)
                {
                    return false;
                }
                else if (nRet == -2)
                {
                    // COMM_STATE_NEXT_UNIT ends the stage as a success but skips the final
                    // progress update. It also clears m_bIsAddList, which the unit-level overload
                    // turns into a return of 1 for ROMRead.
                    m_bIsAddList = false;
                    CommonFunc.timeEndPeriod(1);
                    return true;
                }
                else if (nRet != 1)
                {
                    //次ステートを取得
                	m_State = GetNextState(StateCase, data);
                }
            }

            // プログレスバーを100％にする
            CommonFunc.timeEndPeriod(1);			// timeGetTime通知
            // The argument is the gap still left to PROGRESS_MAX_VALUE. For example, with a
            // maximum of 100 and m_nProgressValue at 87, 13 is passed.
            UpdateProgress(PROGRESS_MAX_VALUE - m_nProgressValue);

            return true;
        }

        /// <summary>
        /// Classifies the state that has just run: -1 to stop, -2 to move to the next unit, 1 to
        /// retry the same state, and 0 to advance. STOP and NEXT_UNIT are tested before the error
        /// counters, so they take priority even when errors are pending. Any nonzero counter means
        /// a retry until one of them reaches 3, which aborts the run.
        /// </summary>
        private Int32 StateCheck(TransmissionStateCase StateCase, FST_Data data)
        {
            if (m_State == CommunicationFunc.CommState.COMM_STATE_STOP)
            {
                return -1;
            }

            if (m_State == CommunicationFunc.CommState.COMM_STATE_NEXT_UNIT)
            {
                return -2;
            }

            // リトライ有りの場合
            if (m_ErrCntA != 0 || m_ErrCntB != 0 || m_ErrCntC != 0 || m_ErrCntD != 0)
            {
                // リトライ回数オーバーの場合は中断
                if (m_ErrCntA >= 3 || m_ErrCntB >= 3 ||
                    m_ErrCntC >= 3 || m_ErrCntD >= 3)
                {
                    // If several counters have reached 3, only the first in the order A, B, C, D
                    // produces a message.
                    if (m_ErrCntA >= 3)
                    {
                        CommunicationFunc.FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_IFBox_Err);
                    }
                    else if (m_ErrCntB >= 3)
                    {
                        CommunicationFunc.FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_Response_Err);
                    }
                    else if (m_ErrCntC >= 3)
                    {
                        CommunicationFunc.FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_SUMcheck_Err);
                    }
                    else if (m_ErrCntD >= 3)
                    {
                        // Counter D also triggers DriverErrorAvoid, shows no message while
                        // m_bAppExiting is set, and is the only counter reset here.
                        DriverErrorAvoid();
                        if ( !m_bAppExiting ) {
                            CommunicationFunc.FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_System_Err);
                        }

                        m_ErrCntD = 0;
                    }

                    // After an abort m_State is left at COMM_STATE_FINISH, the same value a
                    // completed run leaves.
                    m_State = CommunicationFunc.CommState.COMM_STATE_FINISH;
                    CommonFunc.timeEndPeriod(1);			// timeGetTime通知。
                    return -1;
                }

                // At least one counter is above zero but none has reached 3, so the caller repeats
                // the current state.
                return 1;
            }

            return 0;
        }

        private bool ReceivedEndWait(uint StTime, byte FeedbackBufSize, byte nResponseSize)
        {
        	// Waits for a reply that carries both feedback and reception data.
        	return ReceivedEndWait(StTime, FeedbackBufSize, nResponseSize, true);
        }
        /// <summary>
        /// Reads one reply from m_Com in two phases. The first loop waits until the feedback length
        /// byte at dataBuf[2] is at least 6, no more than the bytes received so far, and equal to
        /// FeedbackBufSize. With bReception false, only the feedback is checked. Otherwise the byte
        /// at feedbackSize + 2 gives the reception length, and the reply is complete once
        /// feedbackSize plus that length have arrived. Failures in the first phase add to m_ErrCntA
        /// and those in the second to m_ErrCntB; a failed CompareFeedback returns false without
        /// touching either counter here.
        /// </summary>
        private bool ReceivedEndWait(uint StTime, byte FeedbackBufSize, byte nResponseSize, bool bReception)
        {
        	//160ms通信時間監視

			byte[] dataBuf = new byte[512];
            int    readSize = 0;
            int    allSize = 0;
            int    feedbackSize;
            int    receptionSize;
            int    readAllSize;
            
            // The read timeout is set to 160. A Read that throws, for a timeout or any other
            // reason, is counted as an error in the loops below.
            try { m_Com.ReadTimeout = 160*1; } catch(Exception ){}	 // タイムアウトチェック

            // The StTime argument is replaced here, so timing always starts when this method
            // begins waiting.
            StTime = CommonFunc.timeGetTime();
            while (true)
            {
               // Each Read writes at offset allSize, so bytes from successive reads collect in
               // order in dataBuf.
               try { readSize = m_Com.Read(dataBuf, allSize, dataBuf.Length-allSize); allSize+=readSize;
                    } catch (Exception)
                {
                	m_ErrCntA++;
                	return false;
                }

                    // Until at least three bytes have arrived, dataBuf[2] is still 0 from the new
                    // array and the length test fails, so the loop keeps reading.
                    feedbackSize = dataBuf[2];	
                    if ( (6<=feedbackSize)&&(feedbackSize<=allSize)) {
                   		if ( FeedbackBufSize == feedbackSize) {
                   			// For feedbackSize 8, readAllSize is 11, so dataBuf[10] is later read
                   			// as the reception length.
                   			readAllSize = feedbackSize+3;
                   			break;
                   		} else {
                   			// A length in the accepted range that differs from FeedbackBufSize is
                   			// a size error, and no further bytes are read.
                   			m_ErrCntA++;
                   			return false;// SERIAL_SIZE_ERR;  // phase1 size
                   		}
                  	}
                    // StTime is refreshed after every pass, so this test measures time only from
                    // the start of the current pass, not the whole wait.
                    if (CommonFunc.Timeout(StTime, 160)) {
                    	m_ErrCntA++;
                    	return false;
                    } 
					StTime = CommonFunc.timeGetTime();
			}// read

			//feedback only
			if (!bReception) {
				// Feedback-only replies are copied and compared but never passed to AnalyzeData.
				CommunicationFunc.CopyArray(dataBuf, m_FeedbackBuf.All, feedbackSize);
				if (!CompareFeedback(feedbackSize)) {
					return false;
				}
				return true;
			}
		                	
	        // The reception length byte may already be present after the first phase. If the full
	        // reply is already in, it is handled at once and the sleep below is skipped.
	        if(dataBuf[readAllSize-1] > 0) // 送信結果総数
	        {
	            receptionSize = dataBuf[readAllSize-1];
	            // For feedbackSize 8 and a length byte of 20, at least 28 bytes must have arrived;
	            // the reception copy then takes dataBuf[8] through dataBuf[27].
	            if (allSize >= (receptionSize + feedbackSize)) {
	                CommunicationFunc.CopyArray(dataBuf, m_FeedbackBuf.All, feedbackSize);

                	if (!CompareFeedback(feedbackSize)) { return false; }
                	
                	// Feedback is analyzed only after CompareFeedback accepts it, and the
                	// reception data is copied only after that.
                	m_FeedbackBuf.AnalyzeData();

	                CommunicationFunc.CopyArray(dataBuf, feedbackSize, m_ReceptionBuf.All, (int)0, receptionSize);
	                m_ReceptionBuf.AnalyzeData();

                    return true;//SERIAL_END;  // 受信終了
              	}
	        }
            // 受信待機
            CommonFunc.Sleep((int)(nResponseSize * 0.62));
     		StTime = CommonFunc.timeGetTime();
	        while(true)
	        {
                try { readSize = m_Com.Read(dataBuf, allSize, dataBuf.Length-allSize); allSize+=readSize;
                    } catch(Exception){
                	m_ErrCntB++;
                	return false;
                }
	            // A length byte of 0 is treated as not yet received, so the loop keeps reading
	            // until the timeout test fires.
	            if(dataBuf[readAllSize-1] > 0) // 送信結果総数
	            {
	                receptionSize = dataBuf[readAllSize-1];
	                
	                if (allSize >= (receptionSize + feedbackSize)) {
	                    CommunicationFunc.CopyArray(dataBuf, m_FeedbackBuf.All, feedbackSize);

	                	if (!CompareFeedback(feedbackSize)) { return false; }

                		m_FeedbackBuf.AnalyzeData();

		                CommunicationFunc.CopyArray(dataBuf, feedbackSize, m_ReceptionBuf.All, (int)0, receptionSize);
		                m_ReceptionBuf.AnalyzeData();

	                    return true;//SERIAL_END;  // 受信終了
	              	}
	            }
                // Timeouts in this phase count against m_ErrCntB, not m_ErrCntA.
                if (CommonFunc.Timeout(StTime, 160)) {
                	m_ErrCntB++;
                	return false;
                } 
				StTime = CommonFunc.timeGetTime();
	        } // while
		}

    } //end class
} // end namespace
