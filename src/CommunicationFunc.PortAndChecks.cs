/*
 * Collects helpers shared by the communication sequence. They check a received echo against the
 * transmitted buffer and count mismatches, show start warnings, build function codes from the
 * current template set, advance a progress callback, and convert unit-id flags between bool arrays
 * and the data model's byte array. Other helpers detect a serial port that has become inaccessible
 * and close the application, and query Windows Management Instrumentation for the K-line device.
 * The CommState enum lists the transfer steps in order, and CommandInfo bundles a TI index and FC
 * code with two lengths and two callbacks. The error counters, m_TemplateSet and m_nProgressValue
 * are instance fields shared by these helpers.
 */
using System;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class CommunicationFunc : CommunicationCommFunc
    {
        /// <summary>
        /// Starts at -1, a value outside PortNameId's range of 1 to 16. It is static, so every
        /// instance shares it.
        /// </summary>
        private static short m_UesdPort = -1; //사용중인 com port 번호._wait

        /// <summary>
        /// CompareArray is run on the whole feedback and transmission buffers with feedbackMl as
        /// its third argument. Each failed comparison adds one to m_ErrCntA, and the count keeps
        /// growing across calls until ErrorCountClear runs.
        /// </summary>
        private bool CompareFeedback(int feedbackMl)
        {
            bool result = CompareArray(m_FeedbackBuf.All, m_TransmissionBuf.All, feedbackMl);

            if (!result)
            {
                m_ErrCntA++;
            }

            return result;
        }

        /// <summary>
        /// Resets all four counters together, so a new transfer does not inherit mismatches counted
        /// in an earlier one.
        /// </summary>
        private void ErrorCountClear()
        {
            m_ErrCntA = 0;
            m_ErrCntB = 0;
            m_ErrCntC = 0;
            m_ErrCntD = 0;
        }

        /// <summary>
        /// The kill-switch warning is shown whenever the stage is a ROM read, and otherwise only when
        /// ToolOption is nonzero. The start prompt always follows, and its result is what the
        /// caller acts on.
        /// </summary>
        private DialogResult CommStartWarning(byte ToolOption)
        {
            if (m_TransmissionStage != CommunicationCommFunc.TransmissionStateCase.ROMRead)
            {
                if (ToolOption != 0)
                {
                    FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_KillSw_Warn);
                }
            }
            else
            {
                FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_KillSw_Warn);
            }

            return FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_Start_Info);
        }

        /// <summary>
        /// The template set is shifted into the bits above the low three, and fc fills those low
        /// bits. After TemplateSetFirst, E2PRead gives (1 &lt;&lt; 3) + 1 = 9. The cast keeps only
        /// eight bits, so a template set of 32 or more gives 32 &lt;&lt; 3 = 256, which becomes 0.
        /// </summary>
        private byte GetFunctionCode(byte fc)
        {
            return (byte)((m_TemplateSet << 3) + fc);
        }

        /// <summary>
        /// Each call raises the set by one with no upper bound, so the result of GetFunctionCode
        /// depends on how many times this has run since TemplateSetFirst.
        /// </summary>
        private void TemplateSetNext()
        {
            this.m_TemplateSet++;
        }

        /// <summary>
        /// Restarts numbering at 1, not 0, so the first function code already has bit 3 set.
        /// </summary>
        private void TemplateSetFirst()
        {
            this.m_TemplateSet = 1;
        }

        /// <summary>
        /// The running total is capped at PROGRESS_MAX_VALUE before it is reported, so repeated
        /// additions never show more than full. For example, with a maximum of 100, 95 plus 10
        /// reports 100. The callback is optional and is skipped when it is null.
        /// </summary>
        private void UpdateProgress(int nAddValue)
        {
            m_nProgressValue += nAddValue;
            if (m_nProgressValue > PROGRESS_MAX_VALUE) m_nProgressValue = PROGRESS_MAX_VALUE;
            if (m_UpdatePbFunc != null)
                m_UpdatePbFunc(PROGRESS_MAX_VALUE, m_nProgressValue);
        }

        /// <summary>
        /// The loop bound is m_arUnitID.Length, so both unitId and the model's m_arUnitId must be
        /// at least that long or indexing throws. Each true becomes 1 and each false becomes 0.
        /// </summary>
        private void SetUnitId(FST_Data fstData, bool[] unitId)
        {
            for (int i = 0; i < m_arUnitID.Length; i++)
            {
                if (unitId[i] == true)
                {
                    fstData.m_Info.m_Mac.m_arUnitId[i] = 1;
                }
                else
                {
                    fstData.m_Info.m_Mac.m_arUnitId[i] = 0;
                }
            }
        }

        /// <summary>
        /// Any nonzero byte reads back as true, so values other than 1 written elsewhere still
        /// count as set.
        /// </summary>
        private void GetUnitId(FST_Data fstData, bool[] unitId)
        {
            for (int i = 0; i < m_arUnitID.Length; i++)
            {
                if (fstData.m_Info.m_Mac.m_arUnitId[i] == 0)
                {
                    unitId[i] = false;
                }
                else
                {
                    unitId[i] = true;
                }
            }
        }

        /// <summary>
        /// The m_bAppExiting guard makes the driver-error message appear once. Application.Exit
        /// returns to the caller, and the flag set afterwards stops later calls from repeating the
        /// box.
        /// </summary>
        private void DriverErrorAvoid()
        {
            if (m_bAppExiting) return;

            if (CheckSerialPortSysErr())
            {
                FSTCommMsgBox(CommunicationCommFunc.CommMsg.COMM_MSG_Driver_Err);

                Application.Exit();
                m_bAppExiting = true;
                Console.WriteLine("App Exit");
            }
        }

        /// <summary>
        /// Assigning ReadTimeout is used as a probe. Only an UnauthorizedAccessException on all
        /// three attempts counts as a system error, and any other exception is swallowed without
        /// counting. A null port reports no error. The assignment also leaves the port's
        /// ReadTimeout at 160.
        /// </summary>
        private bool CheckSerialPortSysErr()
        {
            if (m_Com == null)
            {
                return false;
            }

            int nErrCnt = 0;

            for (int i = 0; i < 3; i++)
            {
                try
                {
                    m_Com.ReadTimeout = 160;
                }
                catch (UnauthorizedAccessException e)
                {
                    Console.WriteLine(e.Message);

                    nErrCnt++;
                }
                catch
                {

                }
            }

            if (nErrCnt == 3)
            {
                return true;
            }

            return false;
        }

        #region Check K-line Port

        /// <summary>
        /// Searches Plug and Play entities whose name contains "(COM" and sets KLineConnect to true
        /// when a name also contains KLINE_DEVICE_NAME. If the query throws, it returns false.
        /// </summary>
        public bool CheckPort()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("select * from Win32_PnPEntity where Name like '%(COM%'"))
                {
                    foreach (var port in searcher.Get())
                    {
                        if (port.Properties["Name"].Value != null && port.Properties["Name"].Value.ToString().Contains(KLINE_DEVICE_NAME))
                        {
                            this.KLineConnect = true;
                            return true;
                        }
                    }
                }
            }
            catch
            {
                this.KLineConnect = false;
                return false;
            }

            // If no match is found, KLineConnect is cleared but true is still returned, so device
            // presence is reported only through KLineConnect.
            this.KLineConnect = false;

            return true;
        }
        #endregion

        /// <summary>
        /// Values count up from 0, so inserting a member shifts the number of every later state.
        /// Most data items follow a Get, Read, Write triple, preceded by their management and name
        /// states.
        /// </summary>
        public enum CommState : int
        {
            COMM_STATE_INIT = 0,
            COMM_STATE_MachineInf,
            COMM_STATE_MachineName,

            COMM_STATE_ToolInf,

            COMM_STATE_TempCommonDataInf,
            COMM_STATE_TempCommonData1Get,
            COMM_STATE_TempCommonData1Read,
            COMM_STATE_TempCommonData1Write,
            COMM_STATE_TempCommonData2Get,
            COMM_STATE_TempCommonData2Read,
            COMM_STATE_TempCommonData2Write,

            COMM_STATE_WriteCtrl,
            COMM_STATE_E2PState,

            COMM_STATE_Temp1ManageInf,
            COMM_STATE_Temp1TabName,
            COMM_STATE_Temp1MapName,
            COMM_STATE_Temp1Map1Get,
            COMM_STATE_Temp1Map1Read,
            COMM_STATE_Temp1Map1Write,
            COMM_STATE_Temp1Map2Get,
            COMM_STATE_Temp1Map2Read,
            COMM_STATE_Temp1Map2Write,

            COMM_STATE_Temp2ManageInf,
            COMM_STATE_Temp2TabName,
            COMM_STATE_Temp2Map1Name,
            COMM_STATE_Temp2Map2Name,
            COMM_STATE_Temp2Map1Get,
            COMM_STATE_Temp2Map1Read,
            COMM_STATE_Temp2Map1Write,
            COMM_STATE_Temp2Map2Get,
            COMM_STATE_Temp2Map2Read,
            COMM_STATE_Temp2Map2Write,
            COMM_STATE_Temp2Map3Get,
            COMM_STATE_Temp2Map3Read,
            COMM_STATE_Temp2Map3Write,
            COMM_STATE_Temp2Map4Get,
            COMM_STATE_Temp2Map4Read,
            COMM_STATE_Temp2Map4Write,

            COMM_STATE_Temp3ManageInf,
            COMM_STATE_Temp3TabName,
            COMM_STATE_Temp3TabGet,
            COMM_STATE_Temp3TabRead,
            COMM_STATE_Temp3TabWrite,

            COMM_STATE_Temp4ManageInf,
            COMM_STATE_Temp4DataName,
            COMM_STATE_Temp4DataGet,
            COMM_STATE_Temp4DataRead,
            COMM_STATE_Temp4DataWrite,


            COMM_STATE_Temp5ManageInf,
            COMM_STATE_Temp5DataName,
            COMM_STATE_Temp5DataGet,
            COMM_STATE_Temp5DataRead,
            COMM_STATE_Temp5DataWrite,


            COMM_STATE_Temp6ManageInf,
            COMM_STATE_Temp6DataName,
            COMM_STATE_Temp6OptionBtn,
            COMM_STATE_Temp6DataGet,
            COMM_STATE_Temp6DataRead,
            COMM_STATE_Temp6DataWrite,

            COMM_STATE_Temp7ManageInf,
            COMM_STATE_Temp7DataName,
            COMM_STATE_Temp7DataGet,
            COMM_STATE_Temp7DataRead,
            COMM_STATE_Temp7DataWrite,

            COMM_STATE_Temp8ManageInf,
            COMM_STATE_Temp8TabName1,
            COMM_STATE_Temp8TabName2,
            COMM_STATE_Temp8TabManageInf,
            COMM_STATE_Temp8TabGet,
            COMM_STATE_Temp8TabRead,
            COMM_STATE_Temp8TabWrite,

            COMM_STATE_Temp9ManageInf,
            COMM_STATE_Temp9TabName,
            COMM_STATE_Temp9IndexName1,
            COMM_STATE_Temp9IndexName2,
            COMM_STATE_Temp9DataGet,
            COMM_STATE_Temp9DataRead,
            COMM_STATE_Temp9DataWrite,

            COMM_STATE_ExtraTemp1ManageInf,
            COMM_STATE_ExtraTemp1TabName,
            COMM_STATE_ExtraTemp1MapName1,
            COMM_STATE_ExtraTemp1MapName2,
            COMM_STATE_ExtraTemp1MapComGet,
            COMM_STATE_ExtraTemp1MapComRead,
            COMM_STATE_ExtraTemp1MapComWrite,
            COMM_STATE_ExtraTemp1Map1Get,
            COMM_STATE_ExtraTemp1Map1Read,
            COMM_STATE_ExtraTemp1Map1Write,
            COMM_STATE_ExtraTemp1Map2Get,
            COMM_STATE_ExtraTemp1Map2Read,
            COMM_STATE_ExtraTemp1Map2Write,
            COMM_STATE_ExtraTemp1Map3Get,
            COMM_STATE_ExtraTemp1Map3Read,
            COMM_STATE_ExtraTemp1Map3Write,
            COMM_STATE_ExtraTemp1Map4Get,
            COMM_STATE_ExtraTemp1Map4Read,
            COMM_STATE_ExtraTemp1Map4Write,

            COMM_STATE_ExtraTemp2ManageInf,
            COMM_STATE_ExtraTemp2TblName1,
            COMM_STATE_ExtraTemp2TblName2,
            COMM_STATE_ExtraTemp2TblName3,
            COMM_STATE_ExtraTemp2TblComGet,
            COMM_STATE_ExtraTemp2TblComRead,
            COMM_STATE_ExtraTemp2TblComWrite,
            COMM_STATE_ExtraTemp2TblComGet2,
            COMM_STATE_ExtraTemp2Tbl1Get,
            COMM_STATE_ExtraTemp2Tbl1Read,
            COMM_STATE_ExtraTemp2Tbl1Write,
            COMM_STATE_ExtraTemp2Tbl2Get,
            COMM_STATE_ExtraTemp2Tbl2Read,
            COMM_STATE_ExtraTemp2Tbl2Write,
            COMM_STATE_ExtraTemp2Tbl3Get,
            COMM_STATE_ExtraTemp2Tbl3Read,
            COMM_STATE_ExtraTemp2Tbl3Write,
            COMM_STATE_ExtraTemp2Tbl4Get,
            COMM_STATE_ExtraTemp2Tbl4Read,
            COMM_STATE_ExtraTemp2Tbl4Write,

            COMM_STATE_ExtraTemp3ManageInf,
            COMM_STATE_ExtraTemp3ItemName1,
            COMM_STATE_ExtraTemp3ItemName2,
            COMM_STATE_ExtraTemp3ItemName3,
            COMM_STATE_ExtraTemp3ItemName4,
            COMM_STATE_ExtraTemp3ItemName5,
            COMM_STATE_ExtraTemp3ItemName6,
            COMM_STATE_ExtraTemp3ItemDataGet,
            COMM_STATE_ExtraTemp3ItemDataRead,
            COMM_STATE_ExtraTemp3ItemDataWrite,

            COMM_STATE_ExtraTemp4ManageInf,
            COMM_STATE_ExtraTemp4SelName1,
            COMM_STATE_ExtraTemp4SelName2,
            COMM_STATE_ExtraTemp4SelName3,
            COMM_STATE_ExtraTemp4DataGet,
            COMM_STATE_ExtraTemp4DataRead,
            COMM_STATE_ExtraTemp4DataWrite,

            COMM_STATE_ExtraToolInf,

            COMM_STATE_ExtraTempSetFirst,

            COMM_STATE_ExtraTempSetNext,

            COMM_STATE_NEXT_UNIT,

            COMM_STATE_FINISH,
            COMM_STATE_STOP
        }

        /// <summary>
        /// Each member's value equals its COM port number, so casting gives the number directly.
        /// </summary>
        public enum PortNameId : int
        {
            COM1 = 1,
            COM2 = 2,
            COM3 = 3,
            COM4 = 4,
            COM5 = 5,
            COM6 = 6,
            COM7 = 7,
            COM8 = 8,
            COM9 = 9,
            COM10 = 10,
            COM11 = 11,
            COM12 = 12,
            COM13 = 13,
            COM14 = 14,
            COM15 = 15,
            COM16 = 16
        }

        /// <summary>
        /// The constructor takes ti and fc before send_ml and recv_ml, which differs from the field
        /// declaration order. ti and fc are bytes, the same type as the CCmd.TI and CCmd.FC
        /// constants.
        /// </summary>
        private class CommandInfo
        {
            public byte send_ml, recv_ml, ti, fc;
            public EnableCheckFunc fEnable_Init;
            public RcvTaskFunc fRcvTask;

            public CommandInfo(byte ti, byte fc, byte send_ml, byte recv_ml, EnableCheckFunc fEn, RcvTaskFunc fTask)
            {
                this.ti = ti;
                this.fc = fc;
                this.send_ml = send_ml;
                this.recv_ml = recv_ml;
                this.fEnable_Init = fEn;
                this.fRcvTask = fTask;
            }
        }
    }
}
