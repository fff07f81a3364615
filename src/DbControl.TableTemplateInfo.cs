/*
 * Stores and restores one machine's chart-template settings in two database tables,
 * TblTemplateInfo and TblTemplate5Info, through the command and adapter shared by these methods.
 * Each insert method walks the templates held in the Information object and writes one row per
 * template with Order_ID starting at 1, clearing and rebinding the shared command's parameters
 * before each execution. Each select method queries that machine's rows ordered by Order_ID and
 * copies them back, by position, into template objects that already exist in the Information
 * object. The template count comes from m_arExtraSetting: slot 1 for TblTemplateInfo, slot 4 for
 * TblTemplate5Info; zero means nothing to do, and counts outside 0 to 20 are refused. Only the
 * TblTemplate5Info insert creates its table or adds the HasTableDataOrder column, and only its
 * select accepts that column being absent or NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TorsaRo
{
    public partial class DbControl
    {
        /// <summary>
        /// 写入 TblTemplate信息
        /// </summary>
        /// <param name="info">写入的数据</param>
        /// <returns></returns>
        private static bool InsertTblTpInformation(Information info)
        {
            // Slot 1 of m_arExtraSetting holds the number of TblTemplateInfo templates. With zero
            // the method succeeds without touching the database. This check runs before the
            // machine ID check, so a machine with ID -1 and no templates still returns true. The
            // slot is indexed without a length check, unlike the 2-2 variant.
            if (info.m_Mac.m_arExtraSetting[1] == 0)
            {
                return true;
            }

            int nMacId = info.m_Mac.m_nMacId;
            // A machine ID of -1 is refused, so no row is ever written under that ID.
            if (nMacId == -1)
            {
                return false;
            }

            // Counts outside 0 to 20 are refused before any insert, so a bad setting writes
            // nothing. For example, 21 returns false here, while 20 inserts twenty rows with
            // Order_ID 1 through 20.
            if ((info.m_Mac.m_arExtraSetting[1] < 0) || (info.m_Mac.m_arExtraSetting[1] > 20))
            {
                return false;
            }

            // One row per template, for indexes 0 to count-1 of m_ComTp2. Each row is stored with
            // the 1-based Order_ID computed below, which the select method relies on when it sorts
            // by Order_ID.
            for (short nIdx = 0; nIdx < (info.m_Mac.m_arExtraSetting[1]); nIdx += 1)
            {
                CommonTemplate2Info tp = info.m_ComTp2[nIdx];
                short nOrderId = (short)(nIdx + 1);
                // A missing template stops the loop with false. This method does not remove rows
                // it already inserted for lower indexes.
                if (tp == null)
                {
                    return false;
                }

                // The per-point limit arrays are cut to X_Num + 2 entries; for X_Num 7 that is 9
                // bytes. The sum is cast to byte, so in an unchecked context it wraps when X_Num
                // is above 253.
                byte nTotalTabNum = (byte)((tp.m_X.m_nNum) + 2);   //总计图形个数
                byte[] arIndLowerLimit = SliceArray(tp.m_Tbl.m_arLowerLimit, nTotalTabNum);
                byte[] arIndUpperLimit = SliceArray(tp.m_Tbl.m_arUpperLimit, nTotalTabNum);

                // The column list and the VALUES list below are paired by position, not by name
                // (Tbl_Ind_Lower_Limit takes @IndLowerLimit). A column that is added or moved must
                // be changed at the same place in both strings. Both strings are left open here
                // and closed after the parameters are bound.
                string strInsert = "INSERT TblTemplateInfo(Mac_ID, Order_ID, Tbl_Num, Tbl_DataType, Tbl_Lsb, Tbl_DecimalPlaces, Tbl_Unit, X_Label, X_DataType, X_Lsb, X_DecimalPlaces, X_Unit, X_Num, X_Lower_Limit, X_Upper_Limit, Tbl_Warning_Chg_X, Tbl_Lower_Limit, Tbl_Upper_Limit, Tbl_Lower_Warning1, Tbl_Upper_Warning1, Tbl_Lower_Warning2, Tbl_Upper_Warning2, Tbl_Adjoint_Line, Tbl_Adjoint_Data, X_Data_Fix, Tbl_Limit_Mode, Tbl_Warning_Disable, Tbl_MultiLine_Mode, Tab_Name_J, Tab_Name_E, Tbl1_Name_J, Tbl1_Name_E, Tbl2_Name_J, Tbl2_Name_E, Tbl3_Name_J, Tbl3_Name_E, Tbl4_Name_J, Tbl4_Name_E, Tbl_Offset, X_Offset, Tbl_Ind_Lower_Limit, Tbl_Ind_Upper_Limit ";
                string strValues = "VALUES(@Mac_ID, @Order_ID, @Tbl_Num, @Tbl_DataType, @Tbl_Lsb, @Tbl_DecimalPlaces, @Tbl_Unit, @X_Label, @X_DataType, @X_Lsb, @X_DecimalPlaces, @X_Unit, @X_Num, @X_Lower_Limit, @X_Upper_Limit, @Tbl_Warning_Chg_X, @Tbl_Lower_Limit, @Tbl_Upper_Limit, @Tbl_Lower_Warning1, @Tbl_Upper_Warning1, @Tbl_Lower_Warning2, @Tbl_Upper_Warning2, @Tbl_Adjoint_Line, @Tbl_Adjoint_Data, @X_Data_Fix, @Tbl_Limit_Mode, @Tbl_Warning_Disable, @Tbl_MultiLine_Mode, @Tab_Name_J, @Tab_Name_E, @Tbl1_Name_J, @Tbl1_Name_E, @Tbl2_Name_J, @Tbl2_Name_E, @Tbl3_Name_J, @Tbl3_Name_E, @Tbl4_Name_J, @Tbl4_Name_E, @Tbl_Offset, @X_Offset,   @IndLowerLimit, @IndUpperLimit";

                // The command is shared across loop iterations and across methods. Clearing it
                // drops the previous row's parameters before every name is added again.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Mac_ID", nMacId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                command.Parameters.AddWithValue("@Tbl_Num", tp.m_Tbl.m_nNum);
                command.Parameters.AddWithValue("@Tbl_DataType", tp.m_Tbl.m_nDataType);
                // The float Lsb is sent as text in the invariant culture, so the decimal separator
                // is always a dot: 0.25 becomes "0.25" even where the current culture would write
                // "0,25". The select method reads this column back as a double.
                command.Parameters.AddWithValue("@Tbl_Lsb", tp.m_Tbl.m_fLsb.ToString(CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@Tbl_DecimalPlaces", tp.m_Tbl.m_nDecimalPlaces);
                command.Parameters.AddWithValue("@Tbl_Unit", tp.m_Tbl.m_strUnit);
                command.Parameters.AddWithValue("@X_Label", tp.m_X.m_strLabel);
                command.Parameters.AddWithValue("@X_DataType", tp.m_X.m_nDataType);
                command.Parameters.AddWithValue("@X_Lsb", tp.m_X.m_fLsb.ToString(CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@X_DecimalPlaces", tp.m_X.m_nDecimalPlaces);
                command.Parameters.AddWithValue("@X_Unit", tp.m_X.m_strUnit);
                command.Parameters.AddWithValue("@X_Num", tp.m_X.m_nNum);
                command.Parameters.AddWithValue("@X_Lower_Limit", tp.m_X.m_nLowerLimit);
                command.Parameters.AddWithValue("@X_Upper_Limit", tp.m_X.m_nUpperLimit);
                command.Parameters.AddWithValue("@Tbl_Warning_Chg_X", tp.m_X.m_nWarningChg);
                command.Parameters.AddWithValue("@Tbl_Lower_Limit", tp.m_Tbl.m_nLowerLimit);
                command.Parameters.AddWithValue("@Tbl_Upper_Limit", tp.m_Tbl.m_nUpperLimit);
                command.Parameters.AddWithValue("@Tbl_Lower_Warning1", tp.m_Tbl.m_nLowerWarning1);
                command.Parameters.AddWithValue("@Tbl_Upper_Warning1", tp.m_Tbl.m_nUpperWarning1);
                command.Parameters.AddWithValue("@Tbl_Lower_Warning2", tp.m_Tbl.m_nLowerWarning2);
                command.Parameters.AddWithValue("@Tbl_Upper_Warning2", tp.m_Tbl.m_nUpperWarning2);
                command.Parameters.AddWithValue("@Tbl_Adjoint_Line", tp.m_Tbl.m_nAdjointLine);
                command.Parameters.AddWithValue("@Tbl_Adjoint_Data", tp.m_Tbl.m_nAdjointData);
                command.Parameters.AddWithValue("@X_Data_Fix", tp.m_X.m_nDataFix);
                command.Parameters.AddWithValue("@Tbl_Limit_Mode", tp.m_Tbl.m_nLimitMode);
                command.Parameters.AddWithValue("@Tbl_Warning_Disable", tp.m_Tbl.m_nWarnDisable);
                command.Parameters.AddWithValue("@Tbl_MultiLine_Mode", tp.m_Tbl.m_nMultiLineMode);
                command.Parameters.AddWithValue("@Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@Tbl1_Name_J", tp.m_strTbl1Name_J);
                command.Parameters.AddWithValue("@Tbl1_Name_E", tp.m_strTbl1Name_E);
                command.Parameters.AddWithValue("@Tbl2_Name_J", tp.m_strTbl2Name_J);
                command.Parameters.AddWithValue("@Tbl2_Name_E", tp.m_strTbl2Name_E);
                command.Parameters.AddWithValue("@Tbl3_Name_J", tp.m_strTbl3Name_J);
                command.Parameters.AddWithValue("@Tbl3_Name_E", tp.m_strTbl3Name_E);
                command.Parameters.AddWithValue("@Tbl4_Name_J", tp.m_strTbl4Name_J);
                command.Parameters.AddWithValue("@Tbl4_Name_E", tp.m_strTbl4Name_E);
                command.Parameters.AddWithValue("@Tbl_Offset", tp.m_Tbl.m_nOffset);
                command.Parameters.AddWithValue("@X_Offset", tp.m_X.m_nOffset);
                // Both limit arrays are bound as VarBinary parameters with declared size 18,
                // holding the sliced bytes from above. The select method copies them back with
                // CopyArray.
                command.Parameters.Add("@IndLowerLimit", SqlDbType.VarBinary, 18);
                command.Parameters["@IndLowerLimit"].Value = arIndLowerLimit;
                command.Parameters.Add("@IndUpperLimit", SqlDbType.VarBinary, 18);
                command.Parameters["@IndUpperLimit"].Value = arIndUpperLimit;

                // Closes the column list and the VALUES list opened in the two strings above.
                strInsert += ") ";
                strValues += ");";

                // The finished statement replaces the shared command's text; the select methods
                // later overwrite it with their own query.
                command.CommandText = strInsert + strValues;

                // Any database error ends the method with false and is not logged here, unlike the
                // 2-2 insert. Templates after the failing one are not attempted.
                try
                {
                    command.ExecuteNonQuery();

                }
                catch (Exception)
                {
                    return false;
                }



            }

            // Reached only after every template up to the count was inserted.
            return true;
        }
        /// <summary>
        /// 写入通用模板2-2 信息
        /// </summary>
        /// <param name="info">写入的数据</param>
        /// <returns></returns>
        private static bool InsertTblTpInformation2_2(Information info)
        {
            // Slot 4 holds the number of 2-2 templates. The length test comes first, so a settings
            // array shorter than five short-circuits to true before index 4 is read. A count of
            // zero also means there is nothing to write.
            if (info.m_Mac.m_arExtraSetting.Length < 5 || info.m_Mac.m_arExtraSetting[4] == 0)
            {
                return true;
            }

            // 取出当前机器ID
            int nMacId = info.m_Mac.m_nMacId;
            // Same machine-ID check and 0 to 20 count check as the TblTemplateInfo insert. Both
            // run before any table is created, so rejected input changes no schema.
            if (nMacId == -1)
            {
                return false;
            }

            if ((info.m_Mac.m_arExtraSetting[4] < 0) || (info.m_Mac.m_arExtraSetting[4] > 20))
            {
                return false;
            }

            // TblTemplate5Info is created on demand. If it is missing and creation fails, nothing
            // is inserted.
            if (!CheckDbFromExist("TblTemplate5Info"))
            {
                if (!CreatTblTemplate2_2InfoTable())
                {
                    return false;
                }
            }
            //创建添加新字段
            if (AddColumnToTable("TblTemplate5Info", "HasTableDataOrder", "tinyint NULL"))
            {
                // When AddColumnToTable returns true, the HasTableDataOrder column's type is then
                // set to the same tinyint NULL definition. This runs once per call, before the
                // loop, because every insert below names that column.
                AlterColumnTypeToTable("TblTemplate5Info", "HasTableDataOrder", "tinyint NULL");
            }
            // Same per-template loop as the TblTemplateInfo insert, here over m_ComTp2_2, with
            // Order_ID = index + 1.
            for (short nIdx = 0; nIdx < (info.m_Mac.m_arExtraSetting[4]); nIdx += 1)
            {
                CommonTemplate2_2Info tp = info.m_ComTp2_2[nIdx];
                short nOrderId = (short)(nIdx + 1);
                // A null template stops with false after any earlier rows for this machine were
                // already sent.
                if (tp == null)
                {
                    return false;
                }

                // The entry count is X_Num + 2, as in the TblTemplateInfo insert. Here, though,
                // the baseline and limit arrays hold ushort values and are converted to bytes
                // before binding.
                byte nTotalTabNum = (byte)((tp.m_X.m_nNum) + 2);   //总计图形个数
                ushort[] arIndLowerLimit = SliceArray(tp.m_Tbl.m_arLowerLimit, nTotalTabNum);
                ushort[] arIndUpperLimit = SliceArray(tp.m_Tbl.m_arUpperLimit, nTotalTabNum);
                ushort[] arBaseLineData = SliceArray(tp.m_Tbl.m_BaseLineData, nTotalTabNum);

                StringBuilder sbInsert = new StringBuilder();
                // Compared with TblTemplateInfo, this row adds graph visibility flags, tab names 5
                // to 8, legend and baseline descriptions, baseline data and HasTableDataOrder.
                // Columns and placeholders in the two builders are still paired by position, so an
                // edit must touch the same spot in both.
                sbInsert.Append("INSERT TblTemplate5Info(Mac_ID, Order_ID, ")
                    .Append("Tbl_Num, Tbl_DataType, Tbl_Lsb, Tbl_DecimalPlaces, Tbl_Unit, ")
                    .Append("X_Label, X_DataType, X_Lsb, X_DecimalPlaces, X_Unit, X_Num, ")
                    .Append("X_Lower_Limit, X_Upper_Limit, Tbl_Warning_Chg_X, ")
                    .Append("Tbl_Lower_Limit, Tbl_Upper_Limit, ")
                    .Append("Tbl_Lower_Warning1, Tbl_Upper_Warning1, ")
                    .Append("Tbl_Lower_Warning2, Tbl_Upper_Warning2, ")
                    .Append("Tbl_Adjoint_Line, Tbl_Adjoint_Data, ")
                    .Append("X_Data_Fix, Tbl_Limit_Mode, Tbl_Warning_Disable, Tbl_MultiLine_Mode, ")
                    .Append("BaseLine_Graph, Tbl_Graph, ")
                    .Append("Tab_Name_J, Tab_Name_E, ")
                    .Append("Tbl1_Name_J, Tbl1_Name_E, Tbl2_Name_J, Tbl2_Name_E, ")
                    .Append("Tbl3_Name_J, Tbl3_Name_E, Tbl4_Name_J, Tbl4_Name_E, ")
                    .Append("Tbl5_Name_J, Tbl5_Name_E, Tbl6_Name_J, Tbl6_Name_E, ")
                    .Append("Tbl7_Name_J, Tbl7_Name_E, Tbl8_Name_J, Tbl8_Name_E, ")
                    .Append("Legend_Desc_J, Legend_Desc_E, BaseLine_Desc_J, BaseLine_Desc_E, ")
                    .Append("Tbl_Offset, X_Offset, BaseLine_Data, Tbl_Ind_Lower_Limit, Tbl_Ind_Upper_Limit, ")
                    .Append("HasTableDataOrder ");

                StringBuilder sbValues = new StringBuilder();
                sbValues.Append("VALUES(@Mac_ID, @Order_ID, ")
                    .Append("@Tbl_Num, @Tbl_DataType, @Tbl_Lsb, @Tbl_DecimalPlaces, @Tbl_Unit, ")
                    .Append("@X_Label, @X_DataType, @X_Lsb, @X_DecimalPlaces, @X_Unit, @X_Num, ")
                    .Append("@X_Lower_Limit, @X_Upper_Limit, @Tbl_Warning_Chg_X, ")
                    .Append("@Tbl_Lower_Limit, @Tbl_Upper_Limit, ")
                    .Append("@Tbl_Lower_Warning1, @Tbl_Upper_Warning1, ")
                    .Append("@Tbl_Lower_Warning2, @Tbl_Upper_Warning2, ")
                    .Append("@Tbl_Adjoint_Line, @Tbl_Adjoint_Data, ")
                    .Append("@X_Data_Fix, @Tbl_Limit_Mode, @Tbl_Warning_Disable, @Tbl_MultiLine_Mode, ")
                    .Append("@BaseLine_Graph, @Tbl_Graph, ")
                    .Append("@Tab_Name_J, @Tab_Name_E, ")
                    .Append("@Tbl1_Name_J, @Tbl1_Name_E, @Tbl2_Name_J, @Tbl2_Name_E, ")
                    .Append("@Tbl3_Name_J, @Tbl3_Name_E, @Tbl4_Name_J, @Tbl4_Name_E, ")
                    .Append("@Tbl5_Name_J, @Tbl5_Name_E, @Tbl6_Name_J, @Tbl6_Name_E, ")
                    .Append("@Tbl7_Name_J, @Tbl7_Name_E, @Tbl8_Name_J, @Tbl8_Name_E, ")
                    .Append("@Legend_Desc_J, @Legend_Desc_E, @BaseLine_Desc_J, @BaseLine_Desc_E, ")
                    .Append("@Tbl_Offset, @X_Offset, @BaseLine_Data, ")
                    .Append("@IndLowerLimit, @IndUpperLimit, ")
                    .Append("@HasTableDataOrder");


                // Cleared for each row for the same reason as in the TblTemplateInfo insert, since
                // the command is reused.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Mac_ID", nMacId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                command.Parameters.AddWithValue("@Tbl_Num", tp.m_Tbl.m_nNum);
                command.Parameters.AddWithValue("@Tbl_DataType", tp.m_Tbl.m_nDataType);
                // Lsb values go in as invariant-culture text, as in the TblTemplateInfo insert,
                // and are read back as double.
                command.Parameters.AddWithValue("@Tbl_Lsb", tp.m_Tbl.m_fLsb.ToString(CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@Tbl_DecimalPlaces", tp.m_Tbl.m_nDecimalPlaces);
                command.Parameters.AddWithValue("@Tbl_Unit", tp.m_Tbl.m_strUnit);
                command.Parameters.AddWithValue("@X_Label", tp.m_X.m_strLabel);
                command.Parameters.AddWithValue("@X_DataType", tp.m_X.m_nDataType);
                command.Parameters.AddWithValue("@X_Lsb", tp.m_X.m_fLsb.ToString(CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@X_DecimalPlaces", tp.m_X.m_nDecimalPlaces);
                command.Parameters.AddWithValue("@X_Unit", tp.m_X.m_strUnit);
                command.Parameters.AddWithValue("@X_Num", tp.m_X.m_nNum);
                command.Parameters.AddWithValue("@X_Lower_Limit", tp.m_X.m_nLowerLimit);
                command.Parameters.AddWithValue("@X_Upper_Limit", tp.m_X.m_nUpperLimit);
                command.Parameters.AddWithValue("@Tbl_Warning_Chg_X", tp.m_X.m_nWarningChg);
                command.Parameters.AddWithValue("@Tbl_Lower_Limit", tp.m_Tbl.m_nLowerLimit);
                command.Parameters.AddWithValue("@Tbl_Upper_Limit", tp.m_Tbl.m_nUpperLimit);
                command.Parameters.AddWithValue("@Tbl_Lower_Warning1", tp.m_Tbl.m_nLowerWarning1);
                command.Parameters.AddWithValue("@Tbl_Upper_Warning1", tp.m_Tbl.m_nUpperWarning1);
                command.Parameters.AddWithValue("@Tbl_Lower_Warning2", tp.m_Tbl.m_nLowerWarning2);
                command.Parameters.AddWithValue("@Tbl_Upper_Warning2", tp.m_Tbl.m_nUpperWarning2);
                command.Parameters.AddWithValue("@Tbl_Adjoint_Line", tp.m_Tbl.m_nAdjointLine);
                command.Parameters.AddWithValue("@Tbl_Adjoint_Data", tp.m_Tbl.m_nAdjointData);
                command.Parameters.AddWithValue("@X_Data_Fix", tp.m_X.m_nDataFix);
                command.Parameters.AddWithValue("@Tbl_Limit_Mode", tp.m_Tbl.m_nLimitMode);
                command.Parameters.AddWithValue("@Tbl_Warning_Disable", tp.m_Tbl.m_nWarnDisable);
                command.Parameters.AddWithValue("@Tbl_MultiLine_Mode", tp.m_Tbl.m_nMultiLineMode);
                // The visibility values are stored in BaseLine_Graph and Tbl_Graph; the select
                // method unboxes both as byte.
                command.Parameters.AddWithValue("@BaseLine_Graph", tp.m_Tbl.isBaseLineVisable);
                command.Parameters.AddWithValue("@Tbl_Graph", tp.m_Tbl.isTblGraphVisable);
                command.Parameters.AddWithValue("@Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@Tbl1_Name_J", tp.m_strTbl1Name_J);
                command.Parameters.AddWithValue("@Tbl1_Name_E", tp.m_strTbl1Name_E);
                command.Parameters.AddWithValue("@Tbl2_Name_J", tp.m_strTbl2Name_J);
                command.Parameters.AddWithValue("@Tbl2_Name_E", tp.m_strTbl2Name_E);
                command.Parameters.AddWithValue("@Tbl3_Name_J", tp.m_strTbl3Name_J);
                command.Parameters.AddWithValue("@Tbl3_Name_E", tp.m_strTbl3Name_E);
                command.Parameters.AddWithValue("@Tbl4_Name_J", tp.m_strTbl4Name_J);
                command.Parameters.AddWithValue("@Tbl4_Name_E", tp.m_strTbl4Name_E);
                command.Parameters.AddWithValue("@Tbl5_Name_J", tp.m_strTbl5Name_J);
                command.Parameters.AddWithValue("@Tbl5_Name_E", tp.m_strTbl5Name_E);
                command.Parameters.AddWithValue("@Tbl6_Name_J", tp.m_strTbl6Name_J);
                command.Parameters.AddWithValue("@Tbl6_Name_E", tp.m_strTbl6Name_E);
                command.Parameters.AddWithValue("@Tbl7_Name_J", tp.m_strTbl7Name_J);
                command.Parameters.AddWithValue("@Tbl7_Name_E", tp.m_strTbl7Name_E);
                command.Parameters.AddWithValue("@Tbl8_Name_J", tp.m_strTbl8Name_J);
                command.Parameters.AddWithValue("@Tbl8_Name_E", tp.m_strTbl8Name_E);
                command.Parameters.AddWithValue("@Legend_Desc_J", tp.m_strLegendDesc_J);
                command.Parameters.AddWithValue("@Legend_Desc_E", tp.m_strLegendDesc_E);
                command.Parameters.AddWithValue("@BaseLine_Desc_J", tp.m_strBaseLineDesc_J);
                command.Parameters.AddWithValue("@BaseLine_Desc_E", tp.m_strBaseLineDesc_E);
                command.Parameters.AddWithValue("@Tbl_Offset", tp.m_Tbl.m_nOffset);
                command.Parameters.AddWithValue("@X_Offset", tp.m_X.m_nOffset);
                // Each ushort array is turned into bytes by CommonFunc.ToByteArray and bound as
                // VarBinary with declared size 60.
                command.Parameters.Add("@BaseLine_Data", SqlDbType.VarBinary, 60);
                command.Parameters["@BaseLine_Data"].Value = CommonFunc.ToByteArray(arBaseLineData);
                command.Parameters.Add("@IndLowerLimit", SqlDbType.VarBinary, 60);
                command.Parameters["@IndLowerLimit"].Value = CommonFunc.ToByteArray(arIndLowerLimit);
                command.Parameters.Add("@IndUpperLimit", SqlDbType.VarBinary, 60);
                command.Parameters["@IndUpperLimit"].Value = CommonFunc.ToByteArray(arIndUpperLimit);
                // HasTableDataOrder is always written here, because the column was ensured before
                // the loop.
                command.Parameters.AddWithValue("@HasTableDataOrder", tp.m_Tbl.tableDataOrder);

                sbInsert.Append(") ");
                sbValues.Append(");");

                command.CommandText = sbInsert.ToString() + sbValues.ToString();

                // Unlike the TblTemplateInfo insert, a failure is logged through
                // CommonFunc.ErrorLogging with the exception message before returning false.
                try
                {
                    command.ExecuteNonQuery();

                }
                catch (Exception eq)
                {
                    CommonFunc.ErrorLogging(eq.Message);
                    return false;
                }



            }

            // True only when every template up to the count was written.
            return true;
        }

        /// <summary>
        /// 获取 TblTemplate 信息
        /// </summary>
        /// <param name="Info">机器Info</param>
        /// <returns></returns>
        private static bool SelectTblTpInformation(Information Info)
        {
            // Zero TblTemplateInfo templates means nothing to load, which counts as success. Slot
            // 1 is read without a length check.
            if (Info.m_Mac.m_arExtraSetting[1] == 0)
            {
                return true;
            }

            // Rows are ordered by Order_ID so that row i lines up with template index i, matching
            // the index + 1 numbering the insert uses.
            string strsql = "SELECT * FROM TblTemplateInfo WHERE Mac_ID = @Mac_ID " + " ORDER BY Order_ID";
            command.CommandText = strsql;

            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", Info.m_Mac.m_nMacId);

            DataSet ds = new DataSet();
            // adapter.Fill is called right after the shared command gets this query and the
            // machine parameter. The first table of the DataSet holds the result.
            adapter.Fill(ds);

            // No stored rows for a nonzero count is a failure, and nothing in Info is changed.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            // The count must lie in 0 to 20 and equal the number of rows returned. For example, a
            // count of 3 with 4 stored rows returns false before any field is copied.
            if ((Info.m_Mac.m_arExtraSetting[1] < 0) || (Info.m_Mac.m_arExtraSetting[1] > 20)
                    || (Info.m_Mac.m_arExtraSetting[1] != ds.Tables[0].Rows.Count))
            {
                return false;
            }



            for (short nIdx = 0; nIdx < (Info.m_Mac.m_arExtraSetting[1]); nIdx += 1)
            {
                // Templates are not null-checked here. Each m_ComTp2 entry must already exist,
                // because its fields are overwritten in place.
                DataRow row = ds.Tables[0].Rows[nIdx];

                CommonTemplate2Info tp = Info.m_ComTp2[nIdx];
                // Each cast unboxes, so the stored value must be exactly that CLR type: tinyint
                // for byte, smallint for the short offsets, float for double. A NULL in any of
                // these columns throws InvalidCastException, which this method does not catch.
                tp.m_Tbl.m_nNum = (byte)row["Tbl_Num"];
                tp.m_Tbl.m_nDataType = (byte)row["Tbl_DataType"];
                // Lsb is read as double and narrowed to float.
                tp.m_Tbl.m_fLsb = (float)((double)row["Tbl_Lsb"]);
                tp.m_Tbl.m_nOffset = (short)row["Tbl_Offset"];
                tp.m_Tbl.m_nDecimalPlaces = (byte)row["Tbl_DecimalPlaces"];
                tp.m_Tbl.m_strUnit = (string)row["Tbl_Unit"];
                tp.m_X.m_strLabel = (string)row["X_Label"];
                tp.m_X.m_nDataType = (byte)row["X_DataType"];
                tp.m_X.m_fLsb = (float)((double)row["X_Lsb"]);
                tp.m_X.m_nOffset = (short)row["X_Offset"];
                tp.m_X.m_nDecimalPlaces = (byte)row["X_DecimalPlaces"];
                tp.m_X.m_strUnit = (string)row["X_Unit"];
                tp.m_X.m_nNum = (byte)row["X_Num"];
                tp.m_X.m_nLowerLimit = (byte)row["X_Lower_Limit"];
                tp.m_X.m_nUpperLimit = (byte)row["X_Upper_Limit"];
                tp.m_X.m_nWarningChg = (byte)row["Tbl_Warning_Chg_X"];
                tp.m_Tbl.m_nLowerLimit = (byte)row["Tbl_Lower_Limit"];
                tp.m_Tbl.m_nUpperLimit = (byte)row["Tbl_Upper_Limit"];
                tp.m_Tbl.m_nLowerWarning1 = (byte)row["Tbl_Lower_Warning1"];
                tp.m_Tbl.m_nUpperWarning1 = (byte)row["Tbl_Upper_Warning1"];
                tp.m_Tbl.m_nLowerWarning2 = (byte)row["Tbl_Lower_Warning2"];
                tp.m_Tbl.m_nUpperWarning2 = (byte)row["Tbl_Upper_Warning2"];
                tp.m_Tbl.m_nAdjointLine = (byte)row["Tbl_Adjoint_Line"];
                tp.m_Tbl.m_nAdjointData = (byte)row["Tbl_Adjoint_Data"];
                tp.m_X.m_nDataFix = (byte)row["X_Data_Fix"];
                tp.m_Tbl.m_nLimitMode = (byte)row["Tbl_Limit_Mode"];
                tp.m_Tbl.m_nWarnDisable = (byte)row["Tbl_Warning_Disable"];
                tp.m_Tbl.m_nMultiLineMode = (byte)row["Tbl_MultiLine_Mode"];
                tp.m_strTabName_J = (string)row["Tab_Name_J"];
                tp.m_strTabName_E = (string)row["Tab_Name_E"];
                tp.m_strTbl1Name_J = (string)row["Tbl1_Name_J"];
                tp.m_strTbl1Name_E = (string)row["Tbl1_Name_E"];
                tp.m_strTbl2Name_J = (string)row["Tbl2_Name_J"];
                tp.m_strTbl2Name_E = (string)row["Tbl2_Name_E"];
                tp.m_strTbl3Name_J = (string)row["Tbl3_Name_J"];
                tp.m_strTbl3Name_E = (string)row["Tbl3_Name_E"];
                tp.m_strTbl4Name_J = (string)row["Tbl4_Name_J"];
                tp.m_strTbl4Name_E = (string)row["Tbl4_Name_E"];
                // The stored limit bytes are copied into the template's existing arrays by
                // CopyArray.
                CopyArray((byte[])row["Tbl_Ind_Lower_Limit"], tp.m_Tbl.m_arLowerLimit);
                CopyArray((byte[])row["Tbl_Ind_Upper_Limit"], tp.m_Tbl.m_arUpperLimit);

            }

            // True once rows matching the count have all been copied into Info.
            return true;
        }

        /// <summary>
        /// 获取 通用模板2-2 信息
        /// </summary>
        /// <param name="info">机器Info</param>
        /// <returns></returns>
        private static bool SelectTblTpInformation2_2(Information info)
        {
            // Slot 4 is read only after confirming the settings array has at least five entries. A
            // short array or a zero count returns true without querying.
            if (info.m_Mac.m_arExtraSetting.Length < 5 || info.m_Mac.m_arExtraSetting[4] == 0)
            {
                return true;
            }

            // Same ordering rule as the TblTemplateInfo select: row i goes to m_ComTp2_2[i].
            string strsql = "SELECT * FROM TblTemplate5Info WHERE Mac_ID = @Mac_ID " + " ORDER BY Order_ID";
            command.CommandText = strsql;

            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", info.m_Mac.m_nMacId);

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            // An empty result, or a count that is out of range or differs from the row count,
            // returns false before anything is copied.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            if ((info.m_Mac.m_arExtraSetting[4] < 0) || (info.m_Mac.m_arExtraSetting[4] > 20)
                    || (info.m_Mac.m_arExtraSetting[4] != ds.Tables[0].Rows.Count))
            {
                return false;
            }



            for (short nIdx = 0; nIdx < (info.m_Mac.m_arExtraSetting[4]); nIdx += 1)
            {
                DataRow row = ds.Tables[0].Rows[nIdx];

                // m_ComTp2_2 entries must already exist, because they are filled in place.
                CommonTemplate2_2Info tp = info.m_ComTp2_2[nIdx];
                tp.m_Tbl.m_nNum = (byte)row["Tbl_Num"];
                tp.m_Tbl.m_nDataType = (byte)row["Tbl_DataType"];
                tp.m_Tbl.m_fLsb = (float)((double)row["Tbl_Lsb"]);
                tp.m_Tbl.m_nOffset = (short)row["Tbl_Offset"];
                tp.m_Tbl.m_nDecimalPlaces = (byte)row["Tbl_DecimalPlaces"];
                tp.m_Tbl.m_strUnit = (string)row["Tbl_Unit"];
                tp.m_X.m_strLabel = (string)row["X_Label"];
                tp.m_X.m_nDataType = (byte)row["X_DataType"];
                tp.m_X.m_fLsb = (float)((double)row["X_Lsb"]);
                tp.m_X.m_nOffset = (short)row["X_Offset"];
                tp.m_X.m_nDecimalPlaces = (byte)row["X_DecimalPlaces"];
                tp.m_X.m_strUnit = (string)row["X_Unit"];
                tp.m_X.m_nNum = (byte)row["X_Num"];
                // These limit and warning columns are unboxed as int and then narrowed to ushort;
                // casting the boxed int straight to ushort would throw. In an unchecked context,
                // values outside 0 to 65535 wrap.
                tp.m_X.m_nLowerLimit = (ushort)((int)row["X_Lower_Limit"]);
                tp.m_X.m_nUpperLimit = (ushort)((int)row["X_Upper_Limit"]);
                tp.m_X.m_nWarningChg = (ushort)((int)row["Tbl_Warning_Chg_X"]);
                tp.m_Tbl.m_nLowerLimit = (ushort)((int)row["Tbl_Lower_Limit"]);
                tp.m_Tbl.m_nUpperLimit = (ushort)((int)row["Tbl_Upper_Limit"]);
                tp.m_Tbl.m_nLowerWarning1 = (ushort)((int)row["Tbl_Lower_Warning1"]);
                tp.m_Tbl.m_nUpperWarning1 = (ushort)((int)row["Tbl_Upper_Warning1"]);
                tp.m_Tbl.m_nLowerWarning2 = (ushort)((int)row["Tbl_Lower_Warning2"]);
                tp.m_Tbl.m_nUpperWarning2 = (ushort)((int)row["Tbl_Upper_Warning2"]);
                tp.m_Tbl.m_nAdjointLine = (byte)row["Tbl_Adjoint_Line"];
                tp.m_Tbl.m_nAdjointData = (byte)row["Tbl_Adjoint_Data"];
                tp.m_X.m_nDataFix = (byte)row["X_Data_Fix"];
                tp.m_Tbl.m_nLimitMode = (byte)row["Tbl_Limit_Mode"];
                tp.m_Tbl.m_nWarnDisable = (byte)row["Tbl_Warning_Disable"];
                tp.m_Tbl.m_nMultiLineMode = (byte)row["Tbl_MultiLine_Mode"];
                // The visibility flags come back as byte, matching the values the insert wrote.
                tp.m_Tbl.isBaseLineVisable = (byte)row["BaseLine_Graph"];
                tp.m_Tbl.isTblGraphVisable = (byte)row["Tbl_Graph"];
                // HasTableDataOrder is read only when the result has that column and the value is
                // not NULL. Otherwise tableDataOrder keeps whatever value the template already
                // held.
                if (ds.Tables[0].Columns.Contains("HasTableDataOrder") && !DBNull.Value.Equals(row["HasTableDataOrder"]))
                {
                    tp.m_Tbl.tableDataOrder = (byte)row["HasTableDataOrder"];
                }
                tp.m_strTabName_J = (string)row["Tab_Name_J"];
                tp.m_strTabName_E = (string)row["Tab_Name_E"];
                tp.m_strTbl1Name_J = (string)row["Tbl1_Name_J"];
                tp.m_strTbl1Name_E = (string)row["Tbl1_Name_E"];
                tp.m_strTbl2Name_J = (string)row["Tbl2_Name_J"];
                tp.m_strTbl2Name_E = (string)row["Tbl2_Name_E"];
                tp.m_strTbl3Name_J = (string)row["Tbl3_Name_J"];
                tp.m_strTbl3Name_E = (string)row["Tbl3_Name_E"];
                tp.m_strTbl4Name_J = (string)row["Tbl4_Name_J"];
                tp.m_strTbl4Name_E = (string)row["Tbl4_Name_E"];
                tp.m_strTbl5Name_J = (string)row["Tbl5_Name_J"];
                tp.m_strTbl5Name_E = (string)row["Tbl5_Name_E"];
                tp.m_strTbl6Name_J = (string)row["Tbl6_Name_J"];
                tp.m_strTbl6Name_E = (string)row["Tbl6_Name_E"];
                tp.m_strTbl7Name_J = (string)row["Tbl7_Name_J"];
                tp.m_strTbl7Name_E = (string)row["Tbl7_Name_E"];
                tp.m_strTbl8Name_J = (string)row["Tbl8_Name_J"];
                tp.m_strTbl8Name_E = (string)row["Tbl8_Name_E"];
                tp.m_strLegendDesc_J = (string)row["Legend_Desc_J"];
                tp.m_strLegendDesc_E = (string)row["Legend_Desc_E"];
                tp.m_strBaseLineDesc_J = (string)row["BaseLine_Desc_J"];
                tp.m_strBaseLineDesc_E = (string)row["BaseLine_Desc_E"];
                // Baseline and limit arrays are copied from the stored bytes into the template's
                // existing arrays.
                CopyArray((byte[])row["BaseLine_Data"], tp.m_Tbl.m_BaseLineData);
                CopyArray((byte[])row["Tbl_Ind_Lower_Limit"], tp.m_Tbl.m_arLowerLimit);
                CopyArray((byte[])row["Tbl_Ind_Upper_Limit"], tp.m_Tbl.m_arUpperLimit);

            }

            // True once every row has been copied.
            return true;

        }
    }
}
