/*
 * Stores and loads per-record template data in three SQL Server Compact tables (MapTemplateData,
 * TblTemplateData and TblTemplate5Data), moving it between the SettingData arrays and binary
 * columns. Each Insert, Update and Select method reads its template count from a slot of
 * info.m_Mac.m_arExtraSetting. A count of zero returns true without touching the database, and a
 * count outside the table's limit is rejected. Rows are keyed by Data_ID plus a 1-based Order_ID
 * equal to the array index plus one, so insert, update and select agree on which row belongs to
 * which array entry. All methods reuse the class-level command object, clearing its parameters and
 * replacing its text before each statement, so one statement must finish before another method
 * reuses it. Insert, Update and Delete turn database exceptions into false, while the Select
 * methods catch nothing.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;

namespace TorsaRo
{
    public partial class DbControl
    {
        #region "MapTemplateData Table 부분"
        // v1.7 MapTemplateData Table 부분
        static bool InsertMapTemplateData(SettingData sData, Information info)
        {
            // Slot 0 of the extra settings is the number of map templates. The update and select
            // methods read the same slot, so all three agree on how many rows belong to a record.
            var nExtraCount = info.m_Mac.m_arExtraSetting[0];

            // A count of zero means there is nothing to store and counts as success, so callers
            // can invoke this without checking the count first.
            if (nExtraCount == 0)
            {
                return true;
            }
            else if (nExtraCount < 0 || nExtraCount > 50)
            {
                // Counts below zero or above 50 are rejected before any schema change or insert is
                // attempted.
                return false;
            }

            // 이전 설정에는 해당 Filed가 없기 때문에 체크해서 Field 추가
            if (AddColumnToTable("MapTemplateData", "IsFinalColVisible", "tinyint NULL"))
            {
                // The alter call runs only when the add call reports true. Both steps come before
                // the loop because every INSERT below names IsFinalColVisible and needs that
                // column to exist.
                AlterColumnTypeToTable("MapTemplateData", "IsFinalColVisible", "tinyint NULL");
            }

            // One INSERT is issued per template. If one fails, the method returns false at once,
            // and rows inserted in earlier iterations are not removed here.
            for (short i = 0; i < nExtraCount; ++i)
            {
                var com1 = sData.m_ComTp1[i];
                // Order_ID is 1-based, so array index 0 becomes row 1. The update method matches
                // rows by the same numbering, and the select method reads rows back ordered by it.
                short nOrderId = (short)(i + 1);

                // Grid sizes come from info rather than sData, so both objects must describe the
                // same templates, and info.m_ComTp1 must hold at least nExtraCount entries.
                byte arXNum = info.m_ComTp1[i].m_X.m_nNum;
                byte arYNum = info.m_ComTp1[i].m_Y.m_nNum;

                // The map cell count is the grid size plus two on each axis. For example, 13 X
                // points and 7 Y points give 15 * 9 = 135 bytes per map. The byte cast keeps only
                // the low eight bits, so (X+2)*(Y+2) must stay at or below 255 to be the real cell
                // count.
                byte arMapNum = (byte)((arXNum + 2) * (arYNum + 2));

                // v1.7 추가 부분
                byte isFinalColVisible = com1.isFinalColVisible;

                // SliceArray receives the used length for each buffer: the X count for the X grid,
                // the Y count for the Y grid, and the map cell count for all four maps.
                byte[] bXGridData = SliceArray(com1.m_arXGridData, arXNum);
                byte[] bYGridData = SliceArray(com1.m_arYGridData, arYNum);
                byte[] bMap1Data = SliceArray(com1.m_arMap1Data, arMapNum);
                byte[] bMap2Data = SliceArray(com1.m_arMap2Data, arMapNum);
                byte[] bMap3Data = SliceArray(com1.m_arMap3Data, arMapNum);
                byte[] bMap4Data = SliceArray(com1.m_arMap4Data, arMapNum);

                string strCmdDefine = "INSERT MapTemplateData(Data_ID,Order_ID,X_Grid_Data,Y_Grid_Data,Map1_Data,Map2_Data,Map3_Data,Map4_Data,IsFinalColVisible";
                string strCmdValue = "VALUES( @Data_ID, @Order_ID,@XGridData,@YGridData,@Map1Data,@Map2Data,@Map3Data,@Map4Data,@isFinalColVisible";

                // The command is shared by every method of this class, so parameters left from the
                // previous row or from another table's statement are dropped before binding.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                // The binary parameters get explicit VarBinary sizes: 15 bytes for the X grid, 9
                // for the Y grid and 255 for each of the four maps.
                command.Parameters.Add("@XGridData", SqlDbType.VarBinary, 15);
                command.Parameters["@XGridData"].Value = bXGridData;
                command.Parameters.Add("@YGridData", SqlDbType.VarBinary, 9);
                command.Parameters["@YGridData"].Value = bYGridData;
                command.Parameters.Add("@Map1Data", SqlDbType.VarBinary, 255);
                command.Parameters["@Map1Data"].Value = bMap1Data;
                command.Parameters.Add("@Map2Data", SqlDbType.VarBinary, 255);
                command.Parameters["@Map2Data"].Value = bMap2Data;
                command.Parameters.Add("@Map3Data", SqlDbType.VarBinary, 255);
                command.Parameters["@Map3Data"].Value = bMap3Data;
                command.Parameters.Add("@Map4Data", SqlDbType.VarBinary, 255);
                command.Parameters["@Map4Data"].Value = bMap4Data;
                command.Parameters.AddWithValue("@isFinalColVisible", isFinalColVisible);

                // Both halves of the statement are closed only after binding, so a new column
                // means extending both strings and adding its parameter before this point.
                strCmdDefine += ") ";
                strCmdValue += ");";
                command.CommandText = strCmdDefine + strCmdValue;

                try
                {
                    // The affected-row count is not checked on insert, and any exception becomes a
                    // false result.
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Reached only when every template row was inserted.
            return true;
        }

        static bool UpdateMapTemplateData(SettingData sData, Information info)
        {
            // Slot 0 again, read the same way as in the insert path.
            var nExtraCount = info.m_Mac.m_arExtraSetting[0];

            if (nExtraCount == 0)
            {
                return true;
            }
            else if (nExtraCount < 0 || nExtraCount > 50)
            {
                return false;
            }

            // Each template is updated in place. The row for this Data_ID and Order_ID must
            // already exist with the same 1-based numbering the insert path writes.
            for (short i = 0; i < nExtraCount; ++i)
            {
                var com1 = sData.m_ComTp1[i];
                short nOrderId = (short)(i + 1);

                byte arXNum = info.m_ComTp1[i].m_X.m_nNum;
                byte arYNum = info.m_ComTp1[i].m_Y.m_nNum;

                // This uses the same cell-count rule as the insert path. For example, 4 X points
                // and 3 Y points give 6 * 5 = 30 bytes per map.
                byte arMapNum = (byte)((arXNum + 2) * (arYNum + 2));

                byte[] bXGridData = SliceArray(com1.m_arXGridData, arXNum);
                byte[] bYGridData = SliceArray(com1.m_arYGridData, arYNum);
                byte[] bMap1Data = SliceArray(com1.m_arMap1Data, arMapNum);
                byte[] bMap2Data = SliceArray(com1.m_arMap2Data, arMapNum);
                byte[] bMap3Data = SliceArray(com1.m_arMap3Data, arMapNum);
                byte[] bMap4Data = SliceArray(com1.m_arMap4Data, arMapNum);

                // The SET list is built clause by clause, each next to the parameter it uses, so a
                // column and its value are edited together.
                string strCmd = "UPDATE MapTemplateData SET ";

                command.Parameters.Clear();

                strCmd += "X_Grid_Data = @XGridData";
                command.Parameters.Add("@XGridData", SqlDbType.VarBinary, 15);
                command.Parameters["@XGridData"].Value = bXGridData;

                strCmd += ",Y_Grid_Data = @YGridData";
                command.Parameters.Add("@YGridData", SqlDbType.VarBinary, 9);
                command.Parameters["@YGridData"].Value = bYGridData;

                strCmd += ",Map1_Data = @Map1Data";
                command.Parameters.Add("@Map1Data", SqlDbType.VarBinary, 255);
                command.Parameters["@Map1Data"].Value = bMap1Data;

                strCmd += ",Map2_Data = @Map2Data";
                command.Parameters.Add("@Map2Data", SqlDbType.VarBinary, 255);
                command.Parameters["@Map2Data"].Value = bMap2Data;

                strCmd += ",Map3_Data = @Map3Data";
                command.Parameters.Add("@Map3Data", SqlDbType.VarBinary, 255);
                command.Parameters["@Map3Data"].Value = bMap3Data;

                strCmd += ",Map4_Data = @Map4Data";
                command.Parameters.Add("@Map4Data", SqlDbType.VarBinary, 255);
                command.Parameters["@Map4Data"].Value = bMap4Data;

                // The WHERE clause names @OrderId, not @Order_ID as in the insert, so the
                // parameter bound below must keep this exact name.
                strCmd += " WHERE Data_ID = @Data_ID " +
                    " AND Order_ID = @OrderId ";

                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@OrderId", nOrderId);
                command.CommandText = strCmd;

                try
                {
                    // Zero affected rows means no stored row for this template and is reported as
                    // failure. Templates earlier in the loop keep their new values.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Reached only when every template row matched and was rewritten.
            return true;
        }

        static bool SelectMapTemplateData(SettingData sData, Information info)
        {
            // With a zero count, nothing is read and sData's map arrays are left as they are.
            var nExtraCount = info.m_Mac.m_arExtraSetting[0];

            if (nExtraCount == 0)
            {
                return true;
            }

            // Ordering by Order_ID lines up row position i with array index i, since Order_ID was
            // written as i + 1.
            string strCmd = "SELECT * FROM MapTemplateData WHERE Data_ID = @Data_ID " +
                " ORDER BY Order_ID";

            command.CommandText = strCmd;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);

            DataSet dataSet = new DataSet();
            // Fill is not inside a try block, so a database error here reaches the caller as an
            // exception instead of a false result.
            adapter.Fill(dataSet);

            // An empty result with a nonzero expected count is failure.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return false;
            }


            // The range check runs after the query, and the stored row count must equal the
            // expected count exactly. For example, 3 expected but 2 stored returns false before
            // anything is copied.
            if (nExtraCount < 0 || nExtraCount > 50 ||
                nExtraCount != dataSet.Tables[0].Rows.Count)
            {
                return false;
            }

            for (short i = 0; i < nExtraCount; ++i)
            {
                var row = dataSet.Tables[0].Rows[i];
                var pMap = sData.m_ComTp1[i];

                // These columns must hold non-null values, since each one is cast directly to
                // byte[] before CopyArray writes it into the template's arrays.
                CopyArray((byte[])row["X_Grid_Data"], pMap.m_arXGridData);
                CopyArray((byte[])row["Y_Grid_Data"], pMap.m_arYGridData);
                CopyArray((byte[])row["Map1_Data"], pMap.m_arMap1Data);
                CopyArray((byte[])row["Map2_Data"], pMap.m_arMap2Data);
                CopyArray((byte[])row["Map3_Data"], pMap.m_arMap3Data);
                CopyArray((byte[])row["Map4_Data"], pMap.m_arMap4Data);

                // v1.7 추가 부분
                if (dataSet.Tables[0].Columns.Contains("IsFinalColVisible") && !DBNull.Value.Equals(row["IsFinalColVisible"]))
                {
                    // The check above accepts both a table without the column and a row holding
                    // NULL in it. In either case, pMap.isFinalColVisible keeps whatever value it
                    // had before this call.
                    pMap.isFinalColVisible = (byte)row["IsFinalColVisible"];
                }
            }

            // All templates were filled from their matching rows.
            return true;
        }

        static bool DeleteMapTemplateData(int nDataId)
        {
            // This removes every map template row of the record regardless of the current count.
            // Zero matching rows still counts as success.
            string strCmd = "DELETE FROM MapTemplateData WHERE Data_ID = @Data_ID ";

            command.CommandText = strCmd;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", nDataId);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region "TblTemplateData Table 부분"
        // v1.7 TblTemplateData Table 부분
        static bool InsertTblTemplateData(SettingData sData, Information info)
        {
            // Slot 1 holds the number of table templates, limited to 20 rather than the 50 allowed
            // for maps.
            var nExtraCount2x1 = info.m_Mac.m_arExtraSetting[1];

            if (nExtraCount2x1 == 0)
            {
                return true;
            }
            else if (nExtraCount2x1 < 0 || nExtraCount2x1 > 20)
            {
                return false;
            }

            for (short i = 0; i < nExtraCount2x1; ++i)
            {
                var com2 = sData.m_ComTp2[i];
                short nOrderId = (short)(i + 1);

                byte arXNum = info.m_ComTp2[i].m_X.m_nNum;
                // Each table holds two more entries than the X grid. For example, 14 X points give
                // 16 entries per table.
                byte nTabNum = (byte)(arXNum + 2);

                // Only the X grid and four tables are stored; unlike the map templates, these have
                // no Y grid.
                byte[] bXGridData = SliceArray(com2.m_arXGridData, arXNum);
                byte[] bTbl1Data = SliceArray(com2.m_arTbl1Data, nTabNum);
                byte[] bTbl2Data = SliceArray(com2.m_arTbl2Data, nTabNum);
                byte[] bTbl3Data = SliceArray(com2.m_arTbl3Data, nTabNum);
                byte[] bTbl4Data = SliceArray(com2.m_arTbl4Data, nTabNum);
                
                string strCmdDefine = "INSERT TblTemplateData(Data_ID,Order_ID,X_Grid_Data,Tbl1_Data,Tbl2_Data,Tbl3_Data,Tbl4_Data";
                string strCmdValue = "VALUES(@Data_ID,@Order_ID,@XGridData,@Tbl1Data,@Tbl2Data,@Tbl3Data,@Tbl4Data";

                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                // The explicit sizes are 16 bytes for the X grid and 18 bytes for each of the four
                // tables.
                command.Parameters.Add("@XGridData", SqlDbType.VarBinary, 16);
                command.Parameters["@XGridData"].Value = bXGridData;
                command.Parameters.Add("@Tbl1Data", SqlDbType.VarBinary, 18);
                command.Parameters["@Tbl1Data"].Value = bTbl1Data;
                command.Parameters.Add("@Tbl2Data", SqlDbType.VarBinary, 18);
                command.Parameters["@Tbl2Data"].Value = bTbl2Data;
                command.Parameters.Add("@Tbl3Data", SqlDbType.VarBinary, 18);
                command.Parameters["@Tbl3Data"].Value = bTbl3Data;
                command.Parameters.Add("@Tbl4Data", SqlDbType.VarBinary, 18);
                command.Parameters["@Tbl4Data"].Value = bTbl4Data;

                strCmdDefine += ") ";
                strCmdValue += ");";
                command.CommandText = strCmdDefine + strCmdValue;

                try
                {
                    // As with the map insert, a failure returns false immediately without removing
                    // rows already inserted for this record.
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        static bool InsertTblTemplateData2_2(SettingData sData, Information info)
        {
            int nExtraCount = 0;
            // When the settings array has fewer than five slots, the count stays 0 and the method
            // succeeds without doing anything.
            if (info.m_Mac.m_arExtraSetting.Length >= 5)
                nExtraCount = info.m_Mac.m_arExtraSetting[4];

            if (nExtraCount == 0)
            {
                return true;
            }
            else if (nExtraCount < 0 || nExtraCount > 20)
            {
                return false;
            }

            // TblTemplate5Data is created on first use, before the loop. If creation fails, no row
            // is attempted and false is returned.
            if (!CheckDbFromExist("TblTemplate5Data"))
            {
                if(!CreatTblTemplate2_2DataTable())
                    return false;
            }

            for (short i = 0; i < nExtraCount; ++i)
            {
                var com2_2 = sData.m_ComTp2_2[i];
                short nOrderId = (short)(i + 1);

                byte arXNum = info.m_ComTp2_2[i].m_X.m_nNum;
                // The entry rule matches TblTemplateData (X count plus two), but the values here
                // are ushort arrays, which CommonFunc.ToByteArray turns into bytes when each
                // parameter is bound.
                byte nTabNum = (byte)(arXNum + 2);
                ushort[] arrXGridData = SliceArray(com2_2.m_arXGridData, arXNum);
                ushort[] arrTbl1Data = SliceArray(com2_2.m_arTbl1Data, nTabNum);
                ushort[] arrTbl2Data = SliceArray(com2_2.m_arTbl2Data, nTabNum);
                ushort[] arrTbl3Data = SliceArray(com2_2.m_arTbl3Data, nTabNum);
                ushort[] arrTbl4Data = SliceArray(com2_2.m_arTbl4Data, nTabNum);
                ushort[] arrTbl5Data = SliceArray(com2_2.m_arTbl5Data, nTabNum);
                ushort[] arrTbl6Data = SliceArray(com2_2.m_arTbl6Data, nTabNum);
                ushort[] arrTbl7Data = SliceArray(com2_2.m_arTbl7Data, nTabNum);
                ushort[] arrTbl8Data = SliceArray(com2_2.m_arTbl8Data, nTabNum);
                
                // The column list and value list are built separately, then closed with
                // parentheses after binding, as in the other insert methods.
                StringBuilder strCmdDefineSb = new StringBuilder();
                StringBuilder strCmdValueSb = new StringBuilder();

                strCmdDefineSb.Append("INSERT TblTemplate5Data(Data_ID,Order_ID,")
                    .Append("X_Grid_Data,")
                    .Append("Tbl1_Data,Tbl2_Data,")
                    .Append("Tbl3_Data,Tbl4_Data,")
                    .Append("Tbl5_Data,Tbl6_Data,")
                    .Append("Tbl7_Data,Tbl8_Data");
                strCmdValueSb.Append("VALUES(@Data_ID,@Order_ID,")
                    .Append("@XGridData,")
                    .Append("@Tbl1Data,@Tbl2Data,")
                    .Append("@Tbl3Data,@Tbl4Data,")
                    .Append("@Tbl5Data,@Tbl6Data,")
                    .Append("@Tbl7Data,@Tbl8Data");

                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                // The explicit sizes are 56 bytes for the X grid and 60 bytes for each of the
                // eight tables.
                command.Parameters.Add("@XGridData", SqlDbType.VarBinary, 56);
                command.Parameters["@XGridData"].Value = CommonFunc.ToByteArray(arrXGridData);
                command.Parameters.Add("@Tbl1Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl1Data"].Value = CommonFunc.ToByteArray(arrTbl1Data);
                command.Parameters.Add("@Tbl2Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl2Data"].Value = CommonFunc.ToByteArray(arrTbl2Data);
                command.Parameters.Add("@Tbl3Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl3Data"].Value = CommonFunc.ToByteArray(arrTbl3Data);
                command.Parameters.Add("@Tbl4Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl4Data"].Value = CommonFunc.ToByteArray(arrTbl4Data);
                command.Parameters.Add("@Tbl5Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl5Data"].Value = CommonFunc.ToByteArray(arrTbl5Data);
                command.Parameters.Add("@Tbl6Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl6Data"].Value = CommonFunc.ToByteArray(arrTbl6Data);
                command.Parameters.Add("@Tbl7Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl7Data"].Value = CommonFunc.ToByteArray(arrTbl7Data);
                command.Parameters.Add("@Tbl8Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl8Data"].Value = CommonFunc.ToByteArray(arrTbl8Data);

                strCmdDefineSb.Append(") ");
                strCmdValueSb.Append(");");
                command.CommandText = strCmdDefineSb.ToString() + strCmdValueSb.ToString();

                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Unlike the map and older table methods, the exception message is logged
                    // before false is returned.
                    CommonFunc.ErrorLogging(ex.Message);
                    return false;
                }
            }

            return true;
        }

        static bool UpdateTblTemplateData(SettingData sData, Information info)
        {
            // Slot 1 again, with the same 1 to 20 limit as the insert path.
            var nExtraCount2x1 = info.m_Mac.m_arExtraSetting[1];

            if (nExtraCount2x1 == 0)
            {
                return true;
            }
            else if (nExtraCount2x1 < 0 || nExtraCount2x1 > 20)
            {
                return false;
            }

            // Each iteration rewrites the X grid and all four tables of one existing row, found by
            // Data_ID and the 1-based Order_ID.
            for (short i = 0; i < nExtraCount2x1; ++i)
            {
                var com2 = sData.m_ComTp2[i];
                short nOrderId = (short)(i + 1);

                byte arXNum = info.m_ComTp2[i].m_X.m_nNum;
                byte nTabNum = (byte)(arXNum + 2);

                byte[] bXGridData = SliceArray(com2.m_arXGridData, arXNum);
                byte[] bTbl1Data = SliceArray(com2.m_arTbl1Data, nTabNum);
                byte[] bTbl2Data = SliceArray(com2.m_arTbl2Data, nTabNum);
                byte[] bTbl3Data = SliceArray(com2.m_arTbl3Data, nTabNum);
                byte[] bTbl4Data = SliceArray(com2.m_arTbl4Data, nTabNum);
                
                string strCmd = "UPDATE TblTemplateData SET ";

                command.Parameters.Clear();

                strCmd += "X_Grid_Data = @XGridData";
                command.Parameters.Add("@XGridData", SqlDbType.VarBinary, 16);
                command.Parameters["@XGridData"].Value = bXGridData;

                strCmd += ",Tbl1_Data = @Tbl1Data";
                command.Parameters.Add("@Tbl1Data", SqlDbType.VarBinary, 18);
                command.Parameters["@Tbl1Data"].Value = bTbl1Data;

                strCmd += ",Tbl2_Data = @Tbl2Data";
                command.Parameters.Add("@Tbl2Data", SqlDbType.VarBinary, 18);
                command.Parameters["@Tbl2Data"].Value = bTbl2Data;

                strCmd += ",Tbl3_Data = @Tbl3Data";
                command.Parameters.Add("@Tbl3Data", SqlDbType.VarBinary, 18);
                command.Parameters["@Tbl3Data"].Value = bTbl3Data;

                strCmd += ",Tbl4_Data = @Tbl4Data";
                command.Parameters.Add("@Tbl4Data", SqlDbType.VarBinary, 18);
                command.Parameters["@Tbl4Data"].Value = bTbl4Data;

                strCmd += " WHERE Data_ID = @Data_ID " +
                    " AND Order_ID = @Order_ID  ";

                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                command.CommandText = strCmd;

                try
                {
                    // Zero affected rows means no stored row for this Order_ID, and the loop stops
                    // with false.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        static bool UpdateTblTemplateData2_2(SettingData sData, Information info)
        {
            // Slot 4 is read with the same five-slot length guard used by the insert path.
            int nExtraCount = 0;
            if (info.m_Mac.m_arExtraSetting.Length >= 5)
                nExtraCount = info.m_Mac.m_arExtraSetting[4];

            if (nExtraCount == 0)
            {
                return true;
            }
            else if (nExtraCount < 0 || nExtraCount > 20)
            {
                return false;
            }

            // This path does not create TblTemplate5Data. If the table is absent, the statement
            // throws and the catch below returns false.
            for (short i = 0; i < nExtraCount; ++i)
            {
                var com2_2 = sData.m_ComTp2_2[i];
                short nOrderId = (short)(i + 1);

                byte arXNum = info.m_ComTp2_2[i].m_X.m_nNum;
                byte nTabNum = (byte)(arXNum + 2);

                ushort[] arrXGridData = SliceArray(com2_2.m_arXGridData, arXNum);
                ushort[] arrTbl1Data = SliceArray(com2_2.m_arTbl1Data, nTabNum);
                ushort[] arrTbl2Data = SliceArray(com2_2.m_arTbl2Data, nTabNum);
                ushort[] arrTbl3Data = SliceArray(com2_2.m_arTbl3Data, nTabNum);
                ushort[] arrTbl4Data = SliceArray(com2_2.m_arTbl4Data, nTabNum);
                ushort[] arrTbl5Data = SliceArray(com2_2.m_arTbl5Data, nTabNum);
                ushort[] arrTbl6Data = SliceArray(com2_2.m_arTbl6Data, nTabNum);
                ushort[] arrTbl7Data = SliceArray(com2_2.m_arTbl7Data, nTabNum);
                ushort[] arrTbl8Data = SliceArray(com2_2.m_arTbl8Data, nTabNum);

                // The UPDATE text is assembled in one builder, and the WHERE clause is appended
                // after the nine binary parameters are bound.
                StringBuilder sb = new StringBuilder();
                sb.Append("UPDATE TblTemplate5Data SET ")
                    .Append("X_Grid_Data = @XGridData,")
                    .Append("Tbl1_Data = @Tbl1Data,")
                    .Append("Tbl2_Data = @Tbl2Data,")
                    .Append("Tbl3_Data = @Tbl3Data,")
                    .Append("Tbl4_Data = @Tbl4Data,")
                    .Append("Tbl5_Data = @Tbl5Data,")
                    .Append("Tbl6_Data = @Tbl6Data,")
                    .Append("Tbl7_Data = @Tbl7Data,")
                    .Append("Tbl8_Data = @Tbl8Data");

                command.Parameters.Clear();
                command.Parameters.Add("@XGridData", SqlDbType.VarBinary, 56);
                command.Parameters["@XGridData"].Value = CommonFunc.ToByteArray(arrXGridData);
                command.Parameters.Add("@Tbl1Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl1Data"].Value = CommonFunc.ToByteArray(arrTbl1Data);
                command.Parameters.Add("@Tbl2Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl2Data"].Value = CommonFunc.ToByteArray(arrTbl2Data);
                command.Parameters.Add("@Tbl3Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl3Data"].Value = CommonFunc.ToByteArray(arrTbl3Data);
                command.Parameters.Add("@Tbl4Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl4Data"].Value = CommonFunc.ToByteArray(arrTbl4Data);
                command.Parameters.Add("@Tbl5Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl5Data"].Value = CommonFunc.ToByteArray(arrTbl5Data);
                command.Parameters.Add("@Tbl6Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl6Data"].Value = CommonFunc.ToByteArray(arrTbl6Data);
                command.Parameters.Add("@Tbl7Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl7Data"].Value = CommonFunc.ToByteArray(arrTbl7Data);
                command.Parameters.Add("@Tbl8Data", SqlDbType.VarBinary, 60);
                command.Parameters["@Tbl8Data"].Value = CommonFunc.ToByteArray(arrTbl8Data);

                sb.Append(" WHERE Data_ID = @Data_ID ")
                    .Append(" AND Order_ID = @Order_ID  ");

                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                command.CommandText = sb.ToString();

                try
                {
                    // A missing row counts as failure, as in the other update methods.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        static bool SelectTblTemplateData(SettingData sData, Information info)
        {
            // A zero count leaves sData's table arrays untouched and succeeds.
            var nExtraCount2x1 = info.m_Mac.m_arExtraSetting[1];

            if (nExtraCount2x1 == 0)
            {
                return true;
            }

            string strCmd = "SELECT * FROM TblTemplateData WHERE Data_ID = @Data_ID " +
                " ORDER BY Order_ID";

            command.CommandText = strCmd;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);

            DataSet dataSet = new DataSet();
            adapter.Fill(dataSet);

            // No stored rows with a nonzero expected count is failure.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            // The count must be within 1 to 20 and equal the number of rows returned. For example,
            // 2 expected and 2 found passes, while 2 expected and 3 found fails.
            if (nExtraCount2x1 < 0 || nExtraCount2x1 > 20 ||
                nExtraCount2x1 != dataSet.Tables[0].Rows.Count)
            {
                return false;
            }

            for (short i = 0; i < nExtraCount2x1; ++i)
            {
                DataRow row = dataSet.Tables[0].Rows[i];
                var pTbl = sData.m_ComTp2[i];

                // Row i pairs with array index i through the Order_ID ordering of the query.
                CopyArray((byte[])row["X_Grid_Data"], pTbl.m_arXGridData);
                CopyArray((byte[])row["Tbl1_Data"], pTbl.m_arTbl1Data);
                CopyArray((byte[])row["Tbl2_Data"], pTbl.m_arTbl2Data);
                CopyArray((byte[])row["Tbl3_Data"], pTbl.m_arTbl3Data);
                CopyArray((byte[])row["Tbl4_Data"], pTbl.m_arTbl4Data);
            }

            return true;
        }

        static bool SelectTblTemplatData2_2(SettingData sData, Information info)
        {
            int nExtraCount = 0;
            // The same five-slot guard as the other 2_2 methods keeps short settings arrays from
            // being indexed past their end.
            if (info.m_Mac.m_arExtraSetting.Length >= 5)
                nExtraCount = info.m_Mac.m_arExtraSetting[4];

            if (nExtraCount == 0)
            {
                return true;
            }

            // This select does not check whether TblTemplate5Data exists, and the Fill below is
            // not wrapped in try, so a missing table raises an exception to the caller.
            string strCmd = "SELECT * FROM TblTemplate5Data WHERE Data_ID = @Data_ID " +
                " ORDER BY Order_ID";

            command.CommandText = strCmd;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);

            DataSet dataSet = new DataSet();
            adapter.Fill(dataSet);

            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            if (nExtraCount < 0 || nExtraCount > 20 ||
                nExtraCount != dataSet.Tables[0].Rows.Count)
            {
                return false;
            }

            for (short i = 0; i < nExtraCount; ++i)
            {
                DataRow row = dataSet.Tables[0].Rows[i];
                var pTbl = sData.m_ComTp2_2[i];
                
                // Each of the nine columns is read as byte[] and handed to CopyArray with the
                // matching pTbl array, in the same column order the insert and update use.
                CopyArray((byte[])row["X_Grid_Data"], pTbl.m_arXGridData);
                CopyArray((byte[])row["Tbl1_Data"], pTbl.m_arTbl1Data);
                CopyArray((byte[])row["Tbl2_Data"], pTbl.m_arTbl2Data);
                CopyArray((byte[])row["Tbl3_Data"], pTbl.m_arTbl3Data);
                CopyArray((byte[])row["Tbl4_Data"], pTbl.m_arTbl4Data);
                CopyArray((byte[])row["Tbl5_Data"], pTbl.m_arTbl5Data);
                CopyArray((byte[])row["Tbl6_Data"], pTbl.m_arTbl6Data);
                CopyArray((byte[])row["Tbl7_Data"], pTbl.m_arTbl7Data);
                CopyArray((byte[])row["Tbl8_Data"], pTbl.m_arTbl8Data);
            }

            return true;
        }

        static bool DeleteTblTemplateData(int nDataId)
        {
            // This removes all table template rows for the record. An id with no rows still
            // succeeds.
            string strCmd = "DELETE FROM TblTemplateData WHERE Data_ID = @Data_ID ";

            command.CommandText = strCmd;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", nDataId);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        static bool DeleteTblTemplateData2_2(int nDataId)
        {
            // A database without TblTemplate5Data has nothing to delete, so this returns true
            // instead of issuing a DELETE that could not run.
            if (!CheckDbFromExist("TblTemplate5Data"))
            {
                return true;
            }

            string strCmd = "DELETE FROM TblTemplate5Data WHERE Data_ID = @Data_ID ";

            command.CommandText = strCmd;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", nDataId);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The message is logged before failure is reported, as in the 2_2 insert.
                CommonFunc.ErrorLogging(ex.Message);
                return false;
            }

            return true;
        }
        #endregion
    }
}
