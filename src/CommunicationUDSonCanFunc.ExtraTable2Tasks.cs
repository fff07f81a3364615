/*
 * For tables 2 to 8 of the active Template 2_2 set, each table has an enable test on the set's
 * table count, two receive tasks that copy m_X.m_nNum + 2 response bytes into either the base or
 * the user copy, and a write-init that puts a header and the user table bytes into the
 * transmission buffer. GetTabOrderTask and GetRadioInsertTask read a layout selector from
 * reception byte 4 and set the shared CommonFunc.tabCountDetail segment counts from it. They then
 * validate the response entries and, only if these pass, split them segment by segment into target
 * arrays. ECU_Shut_Check uses m_arUnitID[0] to choose a single-unit or multi-unit exchange and
 * turns its outcome into a bool. Every receive copy starts at UDSONCAN_RESPONSE_DATA_POS of
 * m_ReceptionBuf, and every table access uses index m_TemplateSet - 1.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace TorsaRo
{
    /// <summary>
    /// CAN通信制御クラス
    /// </summary>
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        /// <summary>
        /// Table 2 is usable only when the active set declares at least two tables, so m_Tbl.m_nNum
        /// of 0 or 1 gives false and WriteExTp2_2Tbl2Init builds nothing. For example, m_nNum = 3
        /// enables tables 2 and 3 but not 4.
        /// </summary>
        private bool ExTp2_2Tbl2Enable(FST_Data data)
        {
            // m_TemplateSet is used as a 1-based number here and in every method below, so a value
            // of 0 gives index -1.
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 1)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Stores a table 2 response in the base copy of the set (m_Base) and leaves the user copy
        /// untouched. ReadExTp2_2Tbl2Task makes the same copy into m_User.
        /// </summary>
        private void GetExTp2_2Tbl2Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            // The length m_X.m_nNum + 2 matches the value count used by the write-init, so reading
            // and writing one table cover the same bytes. With m_X.m_nNum = 8, ten bytes from
            // UDSONCAN_RESPONSE_DATA_POS land in m_arTbl2Data[0..9].
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl2Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Makes the same copy as the get task, but into the user copy (m_User), which is the array
        /// WriteExTp2_2Tbl2Init reads from.
        /// </summary>
        private void ReadExTp2_2Tbl2Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl2Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Fills the transmission buffer to write table 2 from the user copy and returns true. When
        /// the table is not enabled, it returns false before any byte of the buffer is touched.
        /// </summary>
        private bool WriteExTp2_2Tbl2Init(FST_Data data)
        {
            int funcDataCnt = 0;
            if (!ExTp2_2Tbl2Enable(data))
            {
                return false;
            }

            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];

            // Example: m_X.m_nNum = 8 gives 10 values, so header byte 4 is 20, dataLength is 20,
            // and the ten table bytes go to funcData[5..14].
            var numOfValues = tp2_2Info.m_X.m_nNum + 2;

            // Bytes 0 and 1 are cleared, but bytes 2 and 3 are only stepped over, so they keep
            // whatever the buffer already holds.
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            funcDataCnt++;
            funcDataCnt++;
            // The byte cast keeps only the low 8 bits: 130 values give 260, which is written as 4,
            // while dataLength is set to 260.
            m_TransmissionBuf.funcData[funcDataCnt++] = (byte)(numOfValues * 2);
            m_TransmissionBuf.dataLength = numOfValues * 2;

            // After the five header steps funcDataCnt is 5, so the table bytes follow directly
            // after the length byte.
            CommunicationCommFunc.CopyArray(
                tp2_2Data.m_arTbl2Data,
                0,
                m_TransmissionBuf.funcData,
                funcDataCnt,
                numOfValues);

            return true;
        }
        /// <summary>
        /// Table 3 needs m_Tbl.m_nNum of at least 3. The threshold rises by one for each table, up
        /// to table 8.
        /// </summary>
        private bool ExTp2_2Tbl3Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 2)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Base-copy receive for table 3, using the same m_X.m_nNum + 2 byte length as table 2.
        /// </summary>
        private void GetExTp2_2Tbl3Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl3Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// User-copy receive for table 3, filling the array that WriteExTp2_2Tbl3Init sends.
        /// </summary>
        private void ReadExTp2_2Tbl3Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl3Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Uses the same header layout, length byte and disabled-table behaviour as
        /// WriteExTp2_2Tbl2Init, with m_arTbl3Data as the payload.
        /// </summary>
        private bool WriteExTp2_2Tbl3Init(FST_Data data)
        {
            int funcDataCnt = 0;
            if (!ExTp2_2Tbl3Enable(data))
            {
                return false;
            }

            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];

            // Every table in this file takes its size from the set's single m_X.m_nNum, so tables
            // 2 to 8 of one set all have the same length.
            var numOfValues = tp2_2Info.m_X.m_nNum + 2;

            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            funcDataCnt++;
            funcDataCnt++;
            m_TransmissionBuf.funcData[funcDataCnt++] = (byte)(numOfValues * 2);
            m_TransmissionBuf.dataLength = numOfValues * 2;

            CommunicationCommFunc.CopyArray(
                tp2_2Data.m_arTbl3Data,
                0,
                m_TransmissionBuf.funcData,
                funcDataCnt,
                numOfValues);

            return true;
        }
        /// <summary>
        /// Enabled for m_Tbl.m_nNum of 4 or more, so a set with 3 tables stops at table 3.
        /// </summary>
        private bool ExTp2_2Tbl4Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 3)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills the base copy's m_arTbl4Data from the response.
        /// </summary>
        private void GetExTp2_2Tbl4Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl4Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Fills the user copy's m_arTbl4Data from the response.
        /// </summary>
        private void ReadExTp2_2Tbl4Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl4Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Builds the table 4 write request from m_User.m_arTbl4Data, or returns false when table 4
        /// is disabled.
        /// </summary>
        private bool WriteExTp2_2Tbl4Init(FST_Data data)
        {
            int funcDataCnt = 0;
            if (!ExTp2_2Tbl4Enable(data))
            {
                return false;
            }

            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];

            var numOfValues = tp2_2Info.m_X.m_nNum + 2;

            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            funcDataCnt++;
            funcDataCnt++;
            m_TransmissionBuf.funcData[funcDataCnt++] = (byte)(numOfValues * 2);
            m_TransmissionBuf.dataLength = numOfValues * 2;

            CommunicationCommFunc.CopyArray(
                tp2_2Data.m_arTbl4Data,
                0,
                m_TransmissionBuf.funcData,
                funcDataCnt,
                numOfValues);

            return true;
        }
        /// <summary>
        /// Enabled for m_Tbl.m_nNum of 5 or more.
        /// </summary>
        private bool ExTp2_2Tbl5Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 4)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Base-copy receive for table 5.
        /// </summary>
        private void GetExTp2_2Tbl5Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl5Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// User-copy receive for table 5.
        /// </summary>
        private void ReadExTp2_2Tbl5Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl5Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Builds the table 5 write request with the same five-byte header ahead of m_arTbl5Data.
        /// </summary>
        private bool WriteExTp2_2Tbl5Init(FST_Data data)
        {
            int funcDataCnt = 0;
            if (!ExTp2_2Tbl5Enable(data))
            {
                return false;
            }

            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];

            var numOfValues = tp2_2Info.m_X.m_nNum + 2;

            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            funcDataCnt++;
            funcDataCnt++;
            m_TransmissionBuf.funcData[funcDataCnt++] = (byte)(numOfValues * 2);
            m_TransmissionBuf.dataLength = numOfValues * 2;

            CommunicationCommFunc.CopyArray(
                tp2_2Data.m_arTbl5Data,
                0,
                m_TransmissionBuf.funcData,
                funcDataCnt,
                numOfValues);

            return true;
        }
        /// <summary>
        /// Enabled for m_Tbl.m_nNum of 6 or more.
        /// </summary>
        private bool ExTp2_2Tbl6Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 5)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Base-copy receive for table 6.
        /// </summary>
        private void GetExTp2_2Tbl6Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl6Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// User-copy receive for table 6.
        /// </summary>
        private void ReadExTp2_2Tbl6Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl6Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Builds the table 6 write request from m_arTbl6Data, or returns false when table 6 is
        /// disabled.
        /// </summary>
        private bool WriteExTp2_2Tbl6Init(FST_Data data)
        {
            int funcDataCnt = 0;
            if (!ExTp2_2Tbl6Enable(data))
            {
                return false;
            }

            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];

            var numOfValues = tp2_2Info.m_X.m_nNum + 2;
            
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            funcDataCnt++;
            funcDataCnt++;
            m_TransmissionBuf.funcData[funcDataCnt++] = (byte)(numOfValues * 2);
            m_TransmissionBuf.dataLength = numOfValues * 2;

            CommunicationCommFunc.CopyArray(
                tp2_2Data.m_arTbl6Data,
                0,
                m_TransmissionBuf.funcData,
                funcDataCnt,
                numOfValues);

            return true;
        }
        /// <summary>
        /// Enabled for m_Tbl.m_nNum of 7 or more.
        /// </summary>
        private bool ExTp2_2Tbl7Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 6)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Base-copy receive for table 7.
        /// </summary>
        private void GetExTp2_2Tbl7Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl7Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// User-copy receive for table 7.
        /// </summary>
        private void ReadExTp2_2Tbl7Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl7Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Builds the table 7 write request from m_arTbl7Data.
        /// </summary>
        private bool WriteExTp2_2Tbl7Init(FST_Data data)
        {
            int funcDataCnt = 0;
            if (!ExTp2_2Tbl7Enable(data))
            {
                return false;
            }

            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];

            var numOfValues = tp2_2Info.m_X.m_nNum + 2;

            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            funcDataCnt++;
            funcDataCnt++;
            m_TransmissionBuf.funcData[funcDataCnt++] = (byte)(numOfValues * 2);
            m_TransmissionBuf.dataLength = numOfValues * 2;

            CommunicationCommFunc.CopyArray(
                tp2_2Data.m_arTbl7Data,
                0,
                m_TransmissionBuf.funcData,
                funcDataCnt,
                numOfValues);

            return true;
        }
        /// <summary>
        /// Table 8 is the highest handled here and is enabled only when m_Tbl.m_nNum is 8 or more.
        /// </summary>
        private bool ExTp2_2Tbl8Enable(FST_Data data)
        {
            if (data.m_Info.m_ComTp2_2[m_TemplateSet - 1].m_Tbl.m_nNum <= 7)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Base-copy receive for table 8.
        /// </summary>
        private void GetExTp2_2Tbl8Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_Base.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl8Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// User-copy receive for table 8.
        /// </summary>
        private void ReadExTp2_2Tbl8Task(FST_Data data)
        {
            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                tp2_2Data.m_arTbl8Data,
                0,
                tp2_2Info.m_X.m_nNum + 2);
        }
        /// <summary>
        /// Builds the table 8 write request from m_arTbl8Data, or returns false when table 8 is
        /// disabled.
        /// </summary>
        private bool WriteExTp2_2Tbl8Init(FST_Data data)
        {
            int funcDataCnt = 0;
            if (!ExTp2_2Tbl8Enable(data))
            {
                return false;
            }

            CommonTemplate2_2Info tp2_2Info = data.m_Info.m_ComTp2_2[m_TemplateSet - 1];
            CommonTemplate2_2Data tp2_2Data = data.m_User.m_ComTp2_2[m_TemplateSet - 1];

            var numOfValues = tp2_2Info.m_X.m_nNum + 2;

            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            m_TransmissionBuf.funcData[funcDataCnt++] = 0;
            funcDataCnt++;
            funcDataCnt++;
            m_TransmissionBuf.funcData[funcDataCnt++] = (byte)(numOfValues * 2);
            m_TransmissionBuf.dataLength = numOfValues * 2;

            CommunicationCommFunc.CopyArray(
                tp2_2Data.m_arTbl8Data,
                0,
                m_TransmissionBuf.funcData,
                funcDataCnt,
                numOfValues);

            return true;
        }
        /// <summary>
        /// Returns false when slot 0 of m_arUnitID is set, which is the same flag that sends
        /// ECU_Shut_Check down the single-unit path.
        /// </summary>
        private bool GetExtraToolInfEnable(FST_Data data)
        {
            if (m_arUnitID[0] == true)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The block length comes from the response itself: funcData[4] gives the byte count, and
        /// that many bytes from UDSONCAN_RESPONSE_DATA_POS go into m_Mac.m_arExtraSetting.
        /// </summary>
        private void GetExtraToolInfTask(FST_Data data)
        {
            CommunicationCommFunc.CopyArray(
                m_ReceptionBuf.funcData,
                UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                data.m_Info.m_Mac.m_arExtraSetting,
                0,
                m_ReceptionBuf.funcData[4]);
        }
        /// <summary>
        /// Byte 4 of the response both selects the layout and gives the number of entries to
        /// validate. Results go to data.m_TabOrder, and problems are reported only by setting
        /// _tabDataError to true; this method never clears the flag.
        /// </summary>
        private void GetTabOrderTask(FST_Data data)
        {
            int offset = 0;
            int lenType = m_ReceptionBuf.funcData[4];
            // Each known layout writes the segment counts into the shared
            // CommonFunc.tabCountDetail before any validation. These counts therefore change even
            // when the response is later rejected, and GetRadioInsertTask uses the same fields.
            // The counts add up to 59 for extendTypeAll, 99 for extendTypeB and 169 for
            // extendTypeC.
            switch (lenType)
            {
                case (int)ExtendTypeFlash.extendTypeAll:
                    {
                        CommonFunc.tabCountDetail.ExcType = 9;
                        CommonFunc.tabCountDetail.GenMap = 10;
                        CommonFunc.tabCountDetail.GenTable = 20;
                        CommonFunc.tabCountDetail.GenSing = 10;
                        CommonFunc.tabCountDetail.GenRadio = 10;
                        CommonFunc.tabCountDetail.GenTableEx = 0;
                        CommonFunc.tabCountDetail.GenSingEx = 0;
                    }
                    break;
                case (int)ExtendTypeFlash.extendTypeB:
                    {
                        CommonFunc.tabCountDetail.ExcType = 9;
                        CommonFunc.tabCountDetail.GenMap = 50;
                        CommonFunc.tabCountDetail.GenTable = 20;
                        CommonFunc.tabCountDetail.GenSing = 10;
                        CommonFunc.tabCountDetail.GenRadio = 10;
                        CommonFunc.tabCountDetail.GenTableEx = 0;
                        CommonFunc.tabCountDetail.GenSingEx = 0;
                    }
                    break;
                case (int)ExtendTypeFlash.extendTypeC:
                    {
                        CommonFunc.tabCountDetail.ExcType = 9;
                        CommonFunc.tabCountDetail.GenMap = 50;
                        CommonFunc.tabCountDetail.GenTable = 20;
                        CommonFunc.tabCountDetail.GenSing = 10;
                        CommonFunc.tabCountDetail.GenRadio = 20;
                        CommonFunc.tabCountDetail.GenTableEx = 20;
                        CommonFunc.tabCountDetail.GenSingEx = 20;
                        break;
                    }
                // An unknown layout sets the error flag and leaves the tab order arrays unchanged.
                default:
                    _tabDataError = true;
                    return;
            }
            // tempSet gathers entries that are neither 0 nor 0xFF. Duplicates collapse into one
            // set element, so a repeated value makes set size plus empty count fall short of the
            // entry count.
            ISet<byte> tempSet = new HashSet<byte>();
            int nCountTable = lenType;
            int nCountEmpty = 0;
            for (int i = 0; i < nCountTable; i++)
            {
                // Zero entries are rewritten to 0xFF in the reception buffer itself, so the later
                // copies see 0xFF for empty slots. This rewrite stays even if validation then
                // fails.
                if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] == 0)
                {
                    m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] = byte.MaxValue;
                    nCountEmpty++;
                }
                else if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] == byte.MaxValue)
                {
                    nCountEmpty++;
                    continue;
                }
                else
                {
                    tempSet.Add(m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS]);
                }
            }
            // Example: entries 3, 0, 3, 255 give the set {3} and two empties, and 3 is not 4, so
            // the repeated 3 rejects the response. For extendTypeAll the rejection returns without
            // setting the error flag, while the other layouts set it.
            if (tempSet.Count + nCountEmpty != nCountTable)
            {
                if (lenType != (int)ExtendTypeFlash.extendTypeAll)
                {
                    _tabDataError = true;
                }
                return;
            }

            // Every target is first reset to 0xFF, so positions beyond a segment's count stay
            // empty. For extendTypeAll and extendTypeB, GENTableEx and GENSingEx copy 0 bytes, so
            // their arrays stay all 0xFF.
            CommonFunc.Fill(data.m_TabOrder.m_arEXCType, byte.MaxValue);
            CommonFunc.Fill(data.m_TabOrder.m_arGENMAP, byte.MaxValue);
            CommonFunc.Fill(data.m_TabOrder.m_arGENTable, byte.MaxValue);
            CommonFunc.Fill(data.m_TabOrder.m_arGENSing, byte.MaxValue);
            CommonFunc.Fill(data.m_TabOrder.m_arGENRadio, byte.MaxValue);
            CommonFunc.Fill(data.m_TabOrder.m_arGENTableEx, byte.MaxValue);
            CommonFunc.Fill(data.m_TabOrder.m_arGENSingEx, byte.MaxValue);

            switch (lenType)
            {
                case (int)ExtendTypeFlash.extendTypeAll:
                case (int)ExtendTypeFlash.extendTypeB:
                case (int)ExtendTypeFlash.extendTypeC:
                    {
                        // Segments are read back to back in a fixed order: EXC, GENMAP, GENTable,
                        // GENSing, GENRadio, GENTableEx, GENSingEx. offset is the running sum of
                        // earlier counts; for extendTypeC, GENRadio starts 9+50+20+10 = 89 entries
                        // in.
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.m_TabOrder.m_arEXCType,
                            0,
                            CommonFunc.tabCountDetail.ExcType);
                        offset += CommonFunc.tabCountDetail.ExcType;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.m_TabOrder.m_arGENMAP,
                            0,
                            CommonFunc.tabCountDetail.GenMap);
                        offset += CommonFunc.tabCountDetail.GenMap;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.m_TabOrder.m_arGENTable,
                            0,
                            CommonFunc.tabCountDetail.GenTable);
                        offset += CommonFunc.tabCountDetail.GenTable;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.m_TabOrder.m_arGENSing,
                            0,
                            CommonFunc.tabCountDetail.GenSing);
                        offset += CommonFunc.tabCountDetail.GenSing;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.m_TabOrder.m_arGENRadio,
                            0,
                            CommonFunc.tabCountDetail.GenRadio);
                        offset += CommonFunc.tabCountDetail.GenRadio;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.m_TabOrder.m_arGENTableEx,
                            0,
                            CommonFunc.tabCountDetail.GenTableEx);
                        offset += CommonFunc.tabCountDetail.GenTableEx;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.m_TabOrder.m_arGENSingEx,
                            0,
                            CommonFunc.tabCountDetail.GenSingEx);
                        return;
                    }
            }
            _tabDataError = true;
        }
        /// <summary>
        /// Reads per-segment insert values into data.tabInsertInfo, using the same byte 4 selector
        /// and segment counts as GetTabOrderTask. Unlike that method, an unknown layout or a failed
        /// check returns silently without setting _tabDataError.
        /// </summary>
        private void GetRadioInsertTask(FST_Data data)
        {
            int offset = 0;
            int lenType = m_ReceptionBuf.funcData[4];

            switch (lenType)
            {
                case (int)ExtendTypeFlash.extendTypeAll:
                    {
                        CommonFunc.tabCountDetail.ExcType = 9;
                        CommonFunc.tabCountDetail.GenMap = 10;
                        CommonFunc.tabCountDetail.GenTable = 20;
                        CommonFunc.tabCountDetail.GenSing = 10;
                        CommonFunc.tabCountDetail.GenRadio = 10;
                        CommonFunc.tabCountDetail.GenTableEx = 0;
                        CommonFunc.tabCountDetail.GenSingEx = 0;
                        break;
                    }
                case (int)ExtendTypeFlash.extendTypeB:
                    {
                        CommonFunc.tabCountDetail.ExcType = 9;
                        CommonFunc.tabCountDetail.GenMap = 50;
                        CommonFunc.tabCountDetail.GenTable = 20;
                        CommonFunc.tabCountDetail.GenSing = 10;
                        CommonFunc.tabCountDetail.GenRadio = 10;
                        CommonFunc.tabCountDetail.GenTableEx = 0;
                        CommonFunc.tabCountDetail.GenSingEx = 0;
                        break;
                    }
                case (int)ExtendTypeFlash.extendTypeC:
                    {
                        CommonFunc.tabCountDetail.ExcType = 9;
                        CommonFunc.tabCountDetail.GenMap = 50;
                        CommonFunc.tabCountDetail.GenTable = 20;
                        CommonFunc.tabCountDetail.GenSing = 10;
                        CommonFunc.tabCountDetail.GenRadio = 20;
                        CommonFunc.tabCountDetail.GenTableEx = 20;
                        CommonFunc.tabCountDetail.GenSingEx = 20;
                        break;
                    }
                default:
                    return;
            }

            // An entry passes only if it meets its segment's rule. EXC, GENSing, GENRadio and
            // GENSingEx entries must be 0xFF, while GENMAP, GENTable and GENTableEx entries must
            // not exceed that segment's count. Example for extendTypeB: indexes 9 to 58 are
            // GENMAP, where any value up to 50 passes.
            int nCountTable = lenType;
            int nCountInsertMatch = 0;
            for (int i = 0; i < nCountTable; i++)
            {
                if (i < CommonFunc.tabCountDetail.ExcType)
                {
                    // continue skips the increment, so one failing entry leaves nCountInsertMatch
                    // short and the check after the loop rejects the whole response.
                    if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] != byte.MaxValue) continue;
                }
                else if (i < (CommonFunc.tabCountDetail.ExcType + CommonFunc.tabCountDetail.GenMap))
                {
                    if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] > CommonFunc.tabCountDetail.GenMap) continue;
                }
                else if (i < (CommonFunc.tabCountDetail.ExcType + CommonFunc.tabCountDetail.GenMap + CommonFunc.tabCountDetail.GenTable))
                {
                    if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] > CommonFunc.tabCountDetail.GenTable) continue;
                }
                else if (i < (CommonFunc.tabCountDetail.ExcType + CommonFunc.tabCountDetail.GenMap + CommonFunc.tabCountDetail.GenTable +
                    CommonFunc.tabCountDetail.GenSing))
                {
                    if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] != byte.MaxValue) continue;
                }
                else if (i < (CommonFunc.tabCountDetail.ExcType + CommonFunc.tabCountDetail.GenMap + CommonFunc.tabCountDetail.GenTable +
                    CommonFunc.tabCountDetail.GenSing + CommonFunc.tabCountDetail.GenRadio))
                {
                    if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] != byte.MaxValue) continue;
                }
                else if (i < (CommonFunc.tabCountDetail.ExcType + CommonFunc.tabCountDetail.GenMap + CommonFunc.tabCountDetail.GenTable +
                    CommonFunc.tabCountDetail.GenSing + CommonFunc.tabCountDetail.GenRadio + CommonFunc.tabCountDetail.GenTableEx))
                {
                    if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] > CommonFunc.tabCountDetail.GenTableEx) continue;
                }
                else if (i < (CommonFunc.tabCountDetail.ExcType + CommonFunc.tabCountDetail.GenMap + CommonFunc.tabCountDetail.GenTable +
                    CommonFunc.tabCountDetail.GenSing + CommonFunc.tabCountDetail.GenRadio + CommonFunc.tabCountDetail.GenTableEx +
                    CommonFunc.tabCountDetail.GenSingEx))
                {
                    if (m_ReceptionBuf.funcData[i + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS] != byte.MaxValue) continue;
                }
                else
                {
                    // An index past all seven segments, which happens when lenType exceeds the
                    // summed counts, ends the method with nothing written.
                    return;
                }
                nCountInsertMatch++;
            }
            if (nCountInsertMatch != nCountTable)
            {
                return;
            }

            // Defaults are 0xFF for segments whose entries must be 0xFF and 0 for count-limited
            // segments. They are written before the layout switch, so for extendTypeAll they are
            // the final content.
            CommonFunc.Fill(data.tabInsertInfo.istEXCType, byte.MaxValue);
            CommonFunc.Fill(data.tabInsertInfo.istGENMAP, byte.MinValue);
            CommonFunc.Fill(data.tabInsertInfo.istGENTable, byte.MinValue);
            CommonFunc.Fill(data.tabInsertInfo.istGENSing, byte.MaxValue);
            CommonFunc.Fill(data.tabInsertInfo.istGENRadio, byte.MaxValue);
            CommonFunc.Fill(data.tabInsertInfo.istGENTableEx, byte.MinValue);
            CommonFunc.Fill(data.tabInsertInfo.istGENSingEx, byte.MaxValue);

            switch (lenType)
            {
                // extendTypeAll has no case here, so its arrays keep the defaults set just above.
                case (int)ExtendTypeFlash.extendTypeB:
                case (int)ExtendTypeFlash.extendTypeC:
                    {
                        // Offsets add up as in GetTabOrderTask; for extendTypeC, GENTableEx begins
                        // 9+50+20+10+20 = 109 entries in.
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.tabInsertInfo.istEXCType,
                            0,
                            CommonFunc.tabCountDetail.ExcType);
                        offset += CommonFunc.tabCountDetail.ExcType;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.tabInsertInfo.istGENMAP,
                            0,
                            CommonFunc.tabCountDetail.GenMap);
                        offset += CommonFunc.tabCountDetail.GenMap;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.tabInsertInfo.istGENTable,
                            0,
                            CommonFunc.tabCountDetail.GenTable);
                        offset += CommonFunc.tabCountDetail.GenTable;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.tabInsertInfo.istGENSing,
                            0,
                            CommonFunc.tabCountDetail.GenSing);
                        offset += CommonFunc.tabCountDetail.GenSing;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.tabInsertInfo.istGENRadio,
                            0,
                            CommonFunc.tabCountDetail.GenRadio);
                        offset += CommonFunc.tabCountDetail.GenRadio;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.tabInsertInfo.istGENTableEx,
                            0,
                            CommonFunc.tabCountDetail.GenTableEx);
                        offset += CommonFunc.tabCountDetail.GenTableEx;
                        CommunicationCommFunc.CopyArray(
                            m_ReceptionBuf.funcData,
                            offset + UDSonCanComm.UDSONCAN_RESPONSE_DATA_POS,
                            data.tabInsertInfo.istGENSingEx,
                            0,
                            CommonFunc.tabCountDetail.GenSingEx);

                        return;
                    }
            }
        }

        /// <summary>
        /// m_arUnitID[0] set runs the single-unit exchange, otherwise the multi-unit one runs, and
        /// its result is returned unchanged.
        /// </summary>
        private bool ECU_Shut_Check()
        {
            bool _ret = true;
            if (m_arUnitID[0] == true)
            {
                _ret = ECU_Shut_SingleUnit_Check();
            }
            else
            {
                _ret = ECU_Shut_MultiUnit_Check();
            }
            return _ret;
        }
        /// <summary>
        /// Finds the highest-index enabled unit among m_arUnitID[5] down to m_arUnitID[1]; slot 0
        /// is not examined. When no unit is found, it returns true.
        /// </summary>
        private bool ECU_Shut_MultiUnit_Check()
        {
            int nFirstEnableUnit = 0;
            // Example: with units 2 and 4 flagged, the loop stops at 4 and FSTCommUnit is called
            // with index 3.
            for (int i = 5; i > 0; --i)
            {
                if (m_arUnitID[i])
                {
                    nFirstEnableUnit = i;
                    break;
                }
            }
            // Error counters are cleared before the exchange in every case, including when no unit
            // was found.
            ErrorCountClear();
            if (nFirstEnableUnit <= 0)
            {
                return true;
            }
            // Outcome mapping: a true result from FSTCommUnit returns false, a false result with
            // the negative response flag set returns false, and any other false result returns
            // true.
            bool resOffline = FSTCommUnit(nFirstEnableUnit - 1, 0, false);
            if (!resOffline)
            {
                if (m_ReceptionBuf.bIsNResponse)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sends one single-frame request with service byte 0x22, value 0x0508 and one indicator
        /// byte while holding m_Mutex, then maps the result to a bool.
        /// </summary>
        private bool ECU_Shut_SingleUnit_Check()
        {
            bool bRet = false;
            ushort didNum = 0x0508;
            byte indicatorVal = 0;

            SetTransmissionPciInfo(
                CommunicationUDSonCanBuf.FRAME_TYPE.SF,
                3,
                0,
                0,
                0,
                0);
            m_Mutex.WaitOne();
            // If the transmission call fails, the mutex is released and true is returned without
            // waiting for a reply.
            if (!UDSonCanTransmission(
                (byte)0x22,
                didNum,
                indicatorVal))
            {
                m_Mutex.ReleaseMutex();
                return true;
            }
            else
            {
                // When ReceivedEndWait returns false, error counters are cleared if m_ErrCntA is
                // above zero; a negative response then gives false and anything else gives true.
                // When ReceivedEndWait returns true, the result stays false.
                if (!ReceivedEndWait())
                {
                    if (m_ErrCntA > 0)
                    {
                        ErrorCountClear();
                    }
                    if (m_ReceptionBuf.bIsNResponse)
                    {
                        return false;
                    }
                    bRet = true;
                }
                else
                {
                    return bRet;
                }

            }
            return bRet;
        }
    }
}
