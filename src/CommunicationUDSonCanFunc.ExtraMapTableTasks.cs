/*
 * Moves map templates (four maps over X and Y grids) and table templates (four tables over an X
 * grid) between the UDS payload buffers and FST_Data. Every method selects its template with
 * m_TemplateSet - 1, so m_TemplateSet must be 1 or more and within the template arrays. Received
 * values are read from m_ReceptionBuf.funcData starting at index 5. Get tasks fill data.m_Base,
 * Read tasks fill data.m_User, and names and management info go into data.m_Info. Write Init
 * methods build m_TransmissionBuf from data.m_User with a five-byte header. Name reads take their
 * byte counts from strings already held in data.m_Info, so those lengths must be in place before
 * the name tasks run.
 */
using System.Data.SqlServerCe;

namespace TorsaRo
{
    /// <summary>
    /// UDSonBus通信
    /// </summary>
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        /// <summary>
        /// Map1名称取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp1MapName1Task(FST_Data data)
        {
            // Reads the Japanese and English names of map 1, and of map 2 when there is more than
            // one map. Reading starts at payload index 5. Each byte count is the Length of the
            // name currently stored, so the stored strings must already have the lengths the
            // payload uses.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            int len11 = info.m_strMap1Name_J.Length;
            int len12 = info.m_strMap1Name_E.Length;
            int len21 = info.m_strMap2Name_J.Length;
            int len22 = info.m_strMap2Name_E.Length;
            string strBuf = "";
            int iBase = 5;
            // iBase is passed by reference, so each ConvertToString call continues where the
            // previous one stopped. The calls must keep this J-then-E order to match the payload.
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len11, ref iBase);
            info.m_strMap1Name_J = strBuf;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len12, ref iBase);
            info.m_strMap1Name_E = strBuf;
            // With a single map the payload ends after map 1's names. Map 2's stored names are
            // then left as they were.
            if (info.m_Map.m_nNum > 1)
            {
                strBuf = ConvertToString(m_ReceptionBuf.funcData, len21, ref iBase);
                info.m_strMap2Name_J = strBuf;
                strBuf = ConvertToString(m_ReceptionBuf.funcData, len22, ref iBase);
                info.m_strMap2Name_E = strBuf;
            }
        }

        /// <summary>
        /// Map2名称取得有効度チェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool GetExTp1MapName2Enable(FST_Data data)
        {
            // Returns true when there are at least three maps, which means the payload holds map
            // 3's names and possibly map 4's. Returns false otherwise.
            if (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_nNum > 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Map2名称取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp1MapName2Task(FST_Data data)
        {
            // Same layout as the map 1/2 name read, but for maps 3 and 4. Lengths again come from
            // the strings currently stored for those maps, and iBase moves through them by
            // reference.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            int len11 = info.m_strMap3Name_J.Length;
            int len12 = info.m_strMap3Name_E.Length;
            int len21 = info.m_strMap4Name_J.Length;
            int len22 = info.m_strMap4Name_E.Length;
            string strBuf = "";
            int iBase = 5;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len11, ref iBase);
            info.m_strMap3Name_J = strBuf;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len12, ref iBase);
            info.m_strMap3Name_E = strBuf;
            // Map 4's names follow only when there are four maps. With exactly three, reading
            // stops after map 3's English name.
            if (info.m_Map.m_nNum > 3)
            {
                strBuf = ConvertToString(m_ReceptionBuf.funcData, len21, ref iBase);
                info.m_strMap4Name_J = strBuf;
                strBuf = ConvertToString(m_ReceptionBuf.funcData, len22, ref iBase);
                info.m_strMap4Name_E = strBuf;
            }
        }

        /// <summary>
        /// マップ軸情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp1MapComTask(FST_Data data)
        {
            // Fills the base X and Y grids from one payload. X values start at index 5 and Y
            // values follow immediately. For example, with 8 X points and 6 Y points, X is read
            // from indexes 5 to 12 and Y from 13 to 18.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_Base.m_ComTp1[m_TemplateSet - 1];
            int iBase = 5;
            CopyArray(m_ReceptionBuf.funcData, iBase, user.m_arXGridData, 0, info.m_X.m_nNum);
            iBase += info.m_X.m_nNum;
            CopyArray(m_ReceptionBuf.funcData, iBase, user.m_arYGridData, 0, info.m_Y.m_nNum);
            // Stores the gap between the X upper limit and the last X grid value, narrowed to a
            // byte. For example, an upper limit of 200 and a last grid value of 180 give 20. The
            // gap is 0 when the last point equals the limit. At least one X point is required,
            // because index m_nNum - 1 is read.
            user.isFinalColVisible = (byte)(info.m_X.m_nUpperLimit - user.m_arXGridData[info.m_X.m_nNum - 1]);
        }

        /// <summary>
        /// マップ軸情報読み込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ReadExTp1MapComEnable(FST_Data data)
        {
            // When m_nDataFix for the X axis is nonzero, the X and Y grids are copied locally
            // between the base and user copies, m_nNum entries each, and false is returned.
            // Otherwise the method returns true and copies nothing.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            if (info.m_X.m_nDataFix != 0)
            {
                CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
                CommonTemplate1Data dest = data.m_Base.m_ComTp1[m_TemplateSet - 1];
                CopyArray(dest.m_arXGridData, user.m_arXGridData, info.m_X.m_nNum);
                CopyArray(dest.m_arYGridData, user.m_arYGridData, info.m_Y.m_nNum);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// マップ軸情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp1MapComTask(FST_Data data)
        {
            // Same layout as the base axis read (X from index 5, Y directly after), but it fills
            // the user copy.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            int iBase = 5;
            CopyArray(m_ReceptionBuf.funcData, iBase, user.m_arXGridData, 0, info.m_X.m_nNum);
            iBase += info.m_X.m_nNum;
            CopyArray(m_ReceptionBuf.funcData, iBase, user.m_arYGridData, 0, info.m_Y.m_nNum);
        }

        /// <summary>
        /// マップ軸情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp1MapComInit(FST_Data data)
        {
            // Returns false, and leaves the transmission buffer untouched, when the X axis data is
            // marked fixed. Fixed grids are therefore never written.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            if (info.m_X.m_nDataFix != 0)
            {
                return false;
            }
            int iBase = 0;
            // Header bytes 0 and 1 are cleared. Bytes 2 and 3, the Structure No and index areas,
            // are skipped and keep whatever the buffer already holds.
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Header byte 4 carries the total number of grid values, X plus Y, and dataLength gets
            // the same count. With 8 and 6 points it is 14. The sum must not exceed 255 to survive
            // the byte cast.
            byte len = (byte)(info.m_X.m_nNum + info.m_Y.m_nNum);
            m_TransmissionBuf.funcData[iBase++] = len;
            m_TransmissionBuf.dataLength = len;
            // Values start right after the header at index 5, X grid first and then Y grid. This
            // is the same order the receive side reads them.
            CopyArray(user.m_arXGridData, 0, m_TransmissionBuf.funcData, iBase, info.m_X.m_nNum);
            iBase += info.m_X.m_nNum;
            CopyArray(user.m_arYGridData, 0, m_TransmissionBuf.funcData, iBase, info.m_Y.m_nNum);
            return true;
        }

        /// <summary>
        /// データマップ1情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp1Map1Task(FST_Data data)
        {
            // Copies map 1 into the base copy. The count is (X points + 2) * (Y points + 2). For
            // example, 8 and 6 points give 10 * 8 = 80 bytes from index 5. The product is narrowed
            // to a byte, so it is exact only up to 255.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_Base.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arMap1Data, 0, len);
        }

        /// <summary>
        /// データマップ1情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp1Map1Task(FST_Data data)
        {
            // Same count and offset as the base map 1 read, but the values land in the user copy.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arMap1Data, 0, len);
        }

        /// <summary>
        /// データマップ1情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp1Map1Init(FST_Data data)
        {
            // Builds the map 1 write from the user copy with the same five-byte header as the axis
            // write. There is no map-count check here, so this method returns true in every case.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            int iBase = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Header byte 4 and dataLength both hold the (X+2)*(Y+2) value count, for example 80
            // for an 8 by 6 grid. Values follow from index 5.
            m_TransmissionBuf.funcData[iBase++] = len;
            m_TransmissionBuf.dataLength = len;
            CopyArray(user.m_arMap1Data, 0, m_TransmissionBuf.funcData, iBase, len);
            return true;
        }

        /// <summary>
        /// ExTp1Map2有効度チェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ExTp1Map2Enable(FST_Data data)
        {
            // Returns true when there are at least two maps. WriteExTp1Map2Init calls this to
            // decide whether map 2 is sent.
            if (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_nNum > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// データマップ2情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp1Map2Task(FST_Data data)
        {
            // Base copy of map 2, using the same (X+2)*(Y+2) count from index 5 as map 1.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_Base.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arMap2Data, 0, len);
        }

        /// <summary>
        /// データマップ2情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp1Map2Task(FST_Data data)
        {
            // User copy of map 2, using the same layout as the base read.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arMap2Data, 0, len);
        }

        /// <summary>
        /// データマップ2情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp1Map2Init(FST_Data data)
        {
            // With only one map this returns false before anything is written to the transmission
            // buffer.
            if (!ExTp1Map2Enable(data))
            {
                return false;
            }
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            int iBase = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Header byte 4 and dataLength get the map value count, and map 2's user values follow
            // from index 5.
            m_TransmissionBuf.funcData[iBase++] = len;
            m_TransmissionBuf.dataLength = len;
            CopyArray(user.m_arMap2Data, 0, m_TransmissionBuf.funcData, iBase, len);
            return true;
        }

        /// <summary>
        /// ExTp1Map3有効度チェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ExTp1Map3Enable(FST_Data data)
        {
            // Returns true when there are at least three maps. WriteExTp1Map3Init uses it as its
            // guard.
            if (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_nNum > 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// データマップ3情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp1Map3Task(FST_Data data)
        {
            // Base copy of map 3: (X+2)*(Y+2) values from index 5.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_Base.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arMap3Data, 0, len);
        }

        /// <summary>
        /// データマップ3情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp1Map3Task(FST_Data data)
        {
            // User copy of map 3, using the same count and offset as the base read.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arMap3Data, 0, len);
        }

        /// <summary>
        /// データマップ3情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp1Map3Init(FST_Data data)
        {
            // Fewer than three maps means false is returned with the buffer untouched.
            if (!ExTp1Map3Enable(data))
            {
                return false;
            }
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            int iBase = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Same header as the other map writes, followed by map 3's user values from index 5.
            m_TransmissionBuf.funcData[iBase++] = len;
            m_TransmissionBuf.dataLength = len;
            CopyArray(user.m_arMap3Data, 0, m_TransmissionBuf.funcData, iBase, len);
            return true;
        }

        /// <summary>
        /// ExTp1Map4有効度チェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ExTp1Map4Enable(FST_Data data)
        {
            // Returns true only when all four maps exist, that is, when the count is above 3.
            if (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_nNum > 3)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// データマップ4情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp1Map4Task(FST_Data data)
        {
            // Base copy of map 4: (X+2)*(Y+2) values from index 5.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_Base.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arMap4Data, 0, len);
        }

        /// <summary>
        /// データマップ4情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp1Map4Task(FST_Data data)
        {
            // User copy of map 4, using the same layout as the base read.
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arMap4Data, 0, len);
        }

        /// <summary>
        /// データマップ4情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp1Map4Init(FST_Data data)
        {
            // Without a fourth map this returns false and nothing is written.
            if (!ExTp1Map4Enable(data))
            {
                return false;
            }
            CommonTemplate1Info info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data user = data.m_User.m_ComTp1[m_TemplateSet - 1];
            byte len = (byte)((info.m_X.m_nNum + 2) * (info.m_Y.m_nNum + 2));
            int iBase = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Same header layout; map 4's user values follow from index 5.
            m_TransmissionBuf.funcData[iBase++] = len;
            m_TransmissionBuf.dataLength = len;
            CopyArray(user.m_arMap4Data, 0, m_TransmissionBuf.funcData, iBase, len);
            return true;
        }

        /// <summary>
        /// テーブル管理情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2ManageInfTask(FST_Data data)
        {
            // Parses the table template's management record, one field after another from index 5,
            // into data.m_Info. The read order is the payload layout, so moving a line here shifts
            // every later field.
            CommonTemplate2Info dest = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            int iBase = 5;
            dest.m_Tbl.m_nNum = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nAdjointLine = m_ReceptionBuf.funcData[iBase++];
            // The X axis fixed flag is the third byte, between table settings. It later decides
            // whether the table axis read and write steps copy locally or return early.
            dest.m_X.m_nDataFix = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nLimitMode = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nWarnDisable = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nMultiLineMode = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nDataType = m_ReceptionBuf.funcData[iBase++];
            // ConvertToLsb gets iBase by value, so the position must be moved past its four bytes
            // explicitly on the next line.
            dest.m_Tbl.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, iBase);
            iBase += 4;
            // C# evaluates arguments left to right, so the first argument always gets the
            // lower-index byte of the two offset bytes.
            dest.m_Tbl.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[iBase++], m_ReceptionBuf.funcData[iBase++]);
            dest.m_Tbl.m_nDecimalPlaces = m_ReceptionBuf.funcData[iBase++];
            // The record carries only a length byte for each text field. A string of that many
            // spaces is stored as a placeholder. For example, a length byte of 3 gives three
            // spaces. The later name tasks use the placeholder's Length as their byte count.
            dest.m_Tbl.m_strUnit = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_Tbl.m_nLowerLimit = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nUpperLimit = m_ReceptionBuf.funcData[iBase++];
            dest.m_X.m_strLabel = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_X.m_nDataType = m_ReceptionBuf.funcData[iBase++];
            dest.m_X.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, iBase);
            iBase += 4;
            dest.m_X.m_nOffset = ConvertToOffset(m_ReceptionBuf.funcData[iBase++], m_ReceptionBuf.funcData[iBase++]);
            dest.m_X.m_nDecimalPlaces = m_ReceptionBuf.funcData[iBase++];
            dest.m_X.m_strUnit = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            // Number of X points. It sizes the X grid, the limit arrays and every table transfer
            // for this template.
            dest.m_X.m_nNum = m_ReceptionBuf.funcData[iBase++];
            dest.m_X.m_nLowerLimit = m_ReceptionBuf.funcData[iBase++];
            dest.m_X.m_nUpperLimit = m_ReceptionBuf.funcData[iBase++];
            dest.m_X.m_nWarningChg = m_ReceptionBuf.funcData[iBase++];
            // Two warning band pairs and the adjoint data byte close the numeric part of the
            // record.
            dest.m_Tbl.m_nLowerWarning1 = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nUpperWarning1 = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nLowerWarning2 = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nUpperWarning2 = m_ReceptionBuf.funcData[iBase++];
            dest.m_Tbl.m_nAdjointData = m_ReceptionBuf.funcData[iBase++];
            // Ten length bytes end the record: the tab name and then tables 1 to 4, each as J then
            // E. The name tasks later consume these lengths in the same grouping.
            dest.m_strTabName_J = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTabName_E = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTbl1Name_J = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTbl1Name_E = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTbl2Name_J = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTbl2Name_E = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTbl3Name_J = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTbl3Name_E = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTbl4Name_J = new string(' ', m_ReceptionBuf.funcData[iBase++]);
            dest.m_strTbl4Name_E = new string(' ', m_ReceptionBuf.funcData[iBase++]);
        }

        /// <summary>
        /// テーブル名称1取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2TblName1Task(FST_Data data)
        {
            // Replaces the placeholders from the management record with real text. The fields are
            // the table unit, the X label, the X unit and the tab names J and E, read in that
            // order. Each is sized by its placeholder's Length.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            int lenUnit = info.m_Tbl.m_strUnit.Length;
            int lenLow = info.m_X.m_strLabel.Length;
            int lenUpper = info.m_X.m_strUnit.Length;
            int len11 = info.m_strTabName_J.Length;
            int len12 = info.m_strTabName_E.Length;
            string strBuf = "";
            int iBase = 5;
            // All five strings are read regardless of table count. iBase advances through them by
            // reference.
            strBuf = ConvertToString(m_ReceptionBuf.funcData, lenUnit, ref iBase);
            info.m_Tbl.m_strUnit = strBuf;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, lenLow, ref iBase);
            info.m_X.m_strLabel = strBuf;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, lenUpper, ref iBase);
            info.m_X.m_strUnit = strBuf;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len11, ref iBase);
            info.m_strTabName_J = strBuf;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len12, ref iBase);
            info.m_strTabName_E = strBuf;
        }

        /// <summary>
        /// テーブル名称2取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2TblName2Task(FST_Data data)
        {
            // Reads table 1's names, and table 2's names when there is more than one table. Each
            // is sized by the lengths taken from the management record.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            int len11 = info.m_strTbl1Name_J.Length;
            int len12 = info.m_strTbl1Name_E.Length;
            int len21 = info.m_strTbl2Name_J.Length;
            int len22 = info.m_strTbl2Name_E.Length;
            string strBuf = "";
            int iBase = 5;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len11, ref iBase);
            info.m_strTbl1Name_J = strBuf;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len12, ref iBase);
            info.m_strTbl1Name_E = strBuf;
            // With one table the payload stops after table 1's English name, and table 2's
            // placeholders stay as they are.
            if (info.m_Tbl.m_nNum > 1)
            {
                strBuf = ConvertToString(m_ReceptionBuf.funcData, len21, ref iBase);
                info.m_strTbl2Name_J = strBuf;
                strBuf = ConvertToString(m_ReceptionBuf.funcData, len22, ref iBase);
                info.m_strTbl2Name_E = strBuf;
            }
        }

        /// <summary>
        /// テーブル名称3取得有効度チェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool GetExTp2TblName3Enable(FST_Data data)
        {
            // Returns true when there are at least three tables, so the payload for tables 3 and 4
            // names exists.
            if (data.m_Info.m_ComTp2[m_TemplateSet - 1].m_Tbl.m_nNum > 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// テーブル名称3取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2TblName3Task(FST_Data data)
        {
            // Reads table 3's names, then table 4's only when there are four tables. Lengths again
            // come from the placeholders.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            int len31 = info.m_strTbl3Name_J.Length;
            int len32 = info.m_strTbl3Name_E.Length;
            int len41 = info.m_strTbl4Name_J.Length;
            int len42 = info.m_strTbl4Name_E.Length;
            int length = data.m_Info.m_ComTp2[m_TemplateSet - 1].m_Tbl.m_nNum;
            string strBuf = "";
            int iBase = 5;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len31, ref iBase);
            info.m_strTbl3Name_J = strBuf;
            strBuf = ConvertToString(m_ReceptionBuf.funcData, len32, ref iBase);
            info.m_strTbl3Name_E = strBuf;
            if (info.m_Tbl.m_nNum > 3)
            {
                strBuf = ConvertToString(m_ReceptionBuf.funcData, len41, ref iBase);
                info.m_strTbl4Name_J = strBuf;
                strBuf = ConvertToString(m_ReceptionBuf.funcData, len42, ref iBase);
                info.m_strTbl4Name_E = strBuf;
            }
        }

        /// <summary>
        /// テーブル軸情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2TblComTask(FST_Data data)
        {
            // Fills the base X grid with m_X.m_nNum values from index 5. The table template has
            // only an X axis, so nothing follows.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_Base.m_ComTp2[m_TemplateSet - 1];
            int iBase = 5;
            CopyArray(m_ReceptionBuf.funcData, iBase, user.m_arXGridData, 0, info.m_X.m_nNum);
        }

        /// <summary>
        /// テーブル軸情報読み込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ReadExTp2TblComEnable(FST_Data data)
        {
            // When the X data is fixed, the X grid is copied locally between the base and user
            // copies and false is returned. Otherwise it returns true.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            if (info.m_X.m_nDataFix != 0)
            {
                CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
                CopyArray(data.m_Base.m_ComTp2[m_TemplateSet - 1].m_arXGridData, user.m_arXGridData, info.m_X.m_nNum);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// テーブル軸情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp2TblComTask(FST_Data data)
        {
            // User copy of the table X grid, using the same count and offset as the base read.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            int iBase = 5;
            CopyArray(m_ReceptionBuf.funcData, iBase, user.m_arXGridData, 0, info.m_X.m_nNum);
        }

        /// <summary>
        /// テーブル軸情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp2TblComInit(FST_Data data)
        {
            // A fixed X axis returns false before the buffer is touched, so fixed grids are never
            // written.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            if (info.m_X.m_nDataFix != 0)
            {
                return false;
            }
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            int iBase = 0;
            // Same header as the map writes: bytes 0 and 1 cleared, bytes 2 and 3 skipped.
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Byte 4 and dataLength are simply the X point count, and the grid values follow from
            // index 5.
            m_TransmissionBuf.funcData[iBase++] = info.m_X.m_nNum;
            m_TransmissionBuf.dataLength = info.m_X.m_nNum;
            CopyArray(user.m_arXGridData, 0, m_TransmissionBuf.funcData, iBase, info.m_X.m_nNum);
            return true;
        }

        /// <summary>
        /// テーブル軸情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2TblComTask2(FST_Data data)
        {
            // Reads two limit arrays of X+2 entries each into data.m_Info: lower limits from index
            // 5, then upper limits. With 10 X points, lower limits use indexes 5 to 16 and upper
            // limits 17 to 28.
            int iBase = 5;
            CommonTemplate2Info dest = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, iBase, dest.m_Tbl.m_arLowerLimit, 0, (dest.m_X.m_nNum) + 2);
            iBase += (dest.m_X.m_nNum + 2);
            CopyArray(m_ReceptionBuf.funcData, iBase, dest.m_Tbl.m_arUpperLimit, 0, (dest.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表1情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2Tbl1Task(FST_Data data)
        {
            // Base copy of table 1: X+2 values from index 5, for example 12 values for 10 X
            // points.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_Base.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arTbl1Data, 0, (info.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表1情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp2Tbl1Task(FST_Data data)
        {
            // User copy of table 1, using the same count and offset as the base read.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arTbl1Data, 0, (info.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表1情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp2Tbl1Init(FST_Data data)
        {
            // Builds the table 1 write from the user copy. There is no table-count check, so it
            // returns true in every case.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            int num = (info.m_X.m_nNum) + 2;
            int iBase = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Header byte 4 gets X+2 narrowed to a byte, while dataLength keeps the int value.
            m_TransmissionBuf.funcData[iBase++] = (byte)num;
            m_TransmissionBuf.dataLength = num;
            CopyArray(user.m_arTbl1Data, 0, m_TransmissionBuf.funcData, iBase, num);
            return true;
        }

        /// <summary>
        /// ExTp2Tbl2有効度チェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ExTp2Tbl2Enable(FST_Data data)
        {
            // Returns true when there are at least two tables. WriteExTp2Tbl2Init uses it as its
            // guard.
            if (data.m_Info.m_ComTp2[m_TemplateSet - 1].m_Tbl.m_nNum > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// データ情報表2情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2Tbl2Task(FST_Data data)
        {
            // Base copy of table 2: X+2 values from index 5.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_Base.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arTbl2Data, 0, (info.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表2情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp2Tbl2Task(FST_Data data)
        {
            // User copy of table 2, using the same layout as the base read.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arTbl2Data, 0, (info.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表2情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp2Tbl2Init(FST_Data data)
        {
            // With one table this returns false and nothing is written.
            if (!ExTp2Tbl2Enable(data))
            {
                return false;
            }
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            int num = (info.m_X.m_nNum) + 2;
            int iBase = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Same header layout; table 2's user values follow from index 5.
            m_TransmissionBuf.funcData[iBase++] = (byte)num;
            m_TransmissionBuf.dataLength = num;
            CopyArray(user.m_arTbl2Data, 0, m_TransmissionBuf.funcData, iBase, num);
            return true;
        }

        /// <summary>
        /// ExTp2Tbl3有効度チェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ExTp2Tbl3Enable(FST_Data data)
        {
            // Returns true when there are at least three tables.
            if (data.m_Info.m_ComTp2[m_TemplateSet - 1].m_Tbl.m_nNum > 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// データ情報表3情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2Tbl3Task(FST_Data data)
        {
            // Base copy of table 3: X+2 values from index 5.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_Base.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arTbl3Data, 0, (info.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表3情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp2Tbl3Task(FST_Data data)
        {
            // User copy of table 3, using the same count and offset.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arTbl3Data, 0, (info.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表3情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp2Tbl3Init(FST_Data data)
        {
            // Fewer than three tables means false is returned with the buffer untouched.
            if (!ExTp2Tbl3Enable(data))
            {
                return false;
            }
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            int num = (info.m_X.m_nNum) + 2;
            int iBase = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Header byte 4 and dataLength are X+2, and table 3's user values follow.
            m_TransmissionBuf.funcData[iBase++] = (byte)num;
            m_TransmissionBuf.dataLength = num;
            CopyArray(user.m_arTbl3Data, 0, m_TransmissionBuf.funcData, iBase, num);
            return true;
        }

        /// <summary>
        /// ExTp2Tbl4有効度チェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ExTp2Tbl4Enable(FST_Data data)
        {
            // Returns true only when all four tables exist.
            if (data.m_Info.m_ComTp2[m_TemplateSet - 1].m_Tbl.m_nNum > 3)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// データ情報表4情報取得処理
        /// </summary>
        /// <param name="data"></param>
        private void GetExTp2Tbl4Task(FST_Data data)
        {
            // Base copy of table 4: X+2 values from index 5.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_Base.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arTbl4Data, 0, (info.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表4情報読み込み処理
        /// </summary>
        /// <param name="data"></param>
        private void ReadExTp2Tbl4Task(FST_Data data)
        {
            // User copy of table 4, using the same layout as the base read.
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            CopyArray(m_ReceptionBuf.funcData, 5, user.m_arTbl4Data, 0, (info.m_X.m_nNum) + 2);
        }

        /// <summary>
        /// データ情報表4情報書き込み開始処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool WriteExTp2Tbl4Init(FST_Data data)
        {
            // Without a fourth table this returns false and nothing is written.
            if (!ExTp2Tbl4Enable(data))
            {
                return false;
            }
            CommonTemplate2Info info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data user = data.m_User.m_ComTp2[m_TemplateSet - 1];
            int num = (info.m_X.m_nNum) + 2;
            int iBase = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            m_TransmissionBuf.funcData[iBase++] = 0;
            iBase++; //Structure No領域
            iBase++; //格納位置Index領域
            // Same header as the other table writes, followed by table 4's user values from index
            // 5.
            m_TransmissionBuf.funcData[iBase++] = (byte)num;
            m_TransmissionBuf.dataLength = num;
            CopyArray(user.m_arTbl4Data, 0, m_TransmissionBuf.funcData, iBase, num);
            return true;
        }
    }
}
