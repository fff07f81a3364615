/*
 * Writes string rows and machine records into a SQL Server Compact database through a command
 * object and data adapter shared across the partial DbControl class. CheckStringIsExist,
 * UpdateStringToDb and InsertStringToDb each reset that shared command's text and parameters, run
 * one statement against StringTbl and turn any exception into a false result. InsertInformation
 * widens the MachineInfo binary column for extra settings. It then builds one INSERT whose column
 * list and value list grow in step: common machine and limit fields every time, plus one block for
 * each template whose flag in the nine-byte setting type is nonzero. After the insert succeeds it
 * reads the new identity into the machine info. Every method rewrites the same static command, so
 * calls must not overlap, and a connection must already be open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;

namespace TorsaRo
{
    /// <summary>
    /// DB制御クラス
    /// </summary>
    public partial class DbControl
    {
        /// <summary>
        /// 文字列データ存在チェック
        /// ※データベース接続済みであること
        /// </summary>
        private static bool CheckStringIsExist(int strID)
        {
            // Any exception, whether from a closed connection, a missing table or anything else,
            // lands in the empty catch, so false means either "no row" or "query failed" and
            // callers cannot tell the two apart.
            try
            {
                // Selects every column even though only the number of returned rows is used.
                string strCmd = "SELECT * FROM StringTbl WHERE Str_ID = @StrID";
                command.CommandText = strCmd;
                // Clear is needed because the command is shared; parameters left by an earlier
                // call on this class would otherwise still be attached.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@StrID", strID);
                DataSet ds = new DataSet();
                // The row count reflects strID only if the adapter executes the shared command
                // prepared just above; a fresh DataSet is filled on each call.
                adapter.Fill(ds);
                // Tables[0] is the single result set; one or more matching rows give true, so
                // duplicate Str_ID rows also count as existing.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception) { }
            // Reached both when no row matched and when the query threw.
            return false;
        }


        /// <summary>
        /// Overwrites Str_J and Str_E of the StringTbl row keyed by strID and returns true whenever
        /// the statement runs without throwing. The affected-row count is not checked, so an id
        /// with no row still returns true while changing nothing. CheckStringIsExist can tell
        /// beforehand whether the row exists.
        /// </summary>
        private static bool UpdateStringToDb(
                int strID,
                string strE,
                string strJ)
        {
            try
            {
                string strCmd = "UPDATE StringTbl " +
                        "SET Str_J = @StrJ, Str_E = @StrE " +
                        "WHERE Str_ID = @StrID";
                command.CommandText = strCmd;
                // Clears parameters left on the shared command by the previous statement before
                // binding this update's three values.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@StrE", strE);
                command.Parameters.AddWithValue("@StrJ", strJ);
                command.Parameters.AddWithValue("@StrID", strID);

                command.CommandText = strCmd;
                // The number of affected rows returned by ExecuteNonQuery is discarded.
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // Any failure, such as a closed connection or a value the column cannot hold,
                // yields false and the exception is dropped.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds one StringTbl row built from strID and the two strings. It returns false on any
        /// exception, for example a duplicate key if Str_ID is constrained to be unique.
        /// </summary>
        private static bool InsertStringToDb(
            int strID,
            string strE,
            string strJ)
        {
            try
            {
                // No column list is given, so the three values go to StringTbl's columns by
                // position: the table must have exactly three columns, in the order Str_ID, Str_J,
                // Str_E.
                string strCmd = "INSERT INTO StringTbl VALUES " +
                            "(@StrID,@StrJ,@StrE)";

                command.CommandText = strCmd;
                // Clears parameters left on the shared command before binding the three values for
                // this insert.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@StrE", strE);
                command.Parameters.AddWithValue("@StrJ", strJ);
                command.Parameters.AddWithValue("@StrID", strID);

                command.CommandText = strCmd;
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // Any failure becomes false with the exception discarded; the caller gets no
                // detail about the cause.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts one MachineInfo row from info and stores the new row's identity in
        /// info.m_Mac.m_nMacId. It returns false if the insert throws or the identity comes back as
        /// -1. The schema change and all parameter building run outside any try, so exceptions
        /// there reach the caller instead of becoming false.
        /// </summary>
        private static bool InsertInformation(Information info)
        {
            // m_arExtraSetting and m_arSettingType must be non-null, and m_arSettingType needs at
            // least nine entries since indexes 0 through 8 are read below.
            MachineInfo mac = info.m_Mac;

            // buffer length for extra setting field             
            string strCmdForSettingBufferLength = string.Format("ALTER TABLE MachineInfo " +
                                                        "ALTER COLUMN Extra_Setting binary({0});",
                                                         mac.m_arExtraSetting.Length);
            // The column is resized to exactly the array's length before each insert. A record
            // with a 12-byte extra setting therefore makes Extra_Setting binary(12) for the whole
            // table, and the @Extra_Setting parameter below is sized from the same length.
            command.CommandText = strCmdForSettingBufferLength;
            // Runs before the shared command's parameters are cleared, as a separate statement
            // from the insert.
            command.ExecuteNonQuery();

            // The column list and the value list are built as two separate strings and left open
            // until the end. Each later block appends the same number of names to both, in the
            // same order, because the insert pairs columns with values only by position.
            string strMachineInfoCmd = "INSERT MachineInfo" +
                        "(Model_Code, Model_Year, Mac_Category, " +
                        " Mac_Name, Setting_Type, Tool_Option, Unit_Name, Extra_Setting, Unit_Id";

            string strMachineInfoCmdVal = "VALUES" +
                        "(@Code, @Date, @Mac_Category, " +
                        " @Mac_Name, @SettingType, @Tool_Option, @Unit_Name, @Extra_Setting, @Unit_Id";

            // From here on the shared command carries only the parameters of this insert.
            command.Parameters.Clear();
            // Model Code
            command.Parameters.Add("@Code", SqlDbType.Binary, 4);
            // Binary parameters get fixed sizes: four bytes for the model code, nine for the
            // setting type and six for the unit id. The arrays assigned to them must fit those
            // sizes.
            command.Parameters["@Code"].Value = mac.m_arModelCode;

            // Model Year
            command.Parameters.Add("@Date", SqlDbType.DateTime);
            command.Parameters["@Date"].Value = mac.m_dtModelYear;

            // Unit Category
            command.Parameters.AddWithValue("@Mac_Category", mac.m_nUnitCategory);

            // Mac Name
            command.Parameters.AddWithValue("@Mac_Name", mac.m_strMacName);

            // Setting Type
            command.Parameters.Add("@SettingType", SqlDbType.Binary, 9);
            // The nine setting-type bytes also act as flags below: byte k nonzero pulls in the
            // block for template k+1. For example {1,0,0,0,0,0,0,1,0} adds only the TP1 and TP8
            // columns.
            command.Parameters["@SettingType"].Value = mac.m_arSettingType;

            // Tool Option
            command.Parameters.AddWithValue("@Tool_Option", mac.m_nToolOption);

            // Unit Name
            command.Parameters.AddWithValue("@Unit_Name", mac.m_strUnitName);

            // Extra setting
            command.Parameters.Add("@Extra_Setting", SqlDbType.Binary, mac.m_arExtraSetting.Length);
            // Its size matches the column width set by the ALTER TABLE above.
            command.Parameters["@Extra_Setting"].Value = mac.m_arExtraSetting;

            // Unit Id
            command.Parameters.Add("@Unit_Id", SqlDbType.Binary, 6);
            command.Parameters["@Unit_Id"].Value = mac.m_arUnitId;

            // The Ne and Th count and limit fields from the common info are part of every insert,
            // whatever the setting type.
            CommonInfo com = info.m_Com;
            // Ne Num
            strMachineInfoCmd += ", Ne_Num, Ne_Lower_Limit, Ne_Upper_Limit, Th_Num, Th_Lower_Limit, Th_Upper_Limit";
            strMachineInfoCmdVal += ", @Ne_Num, @Ne_Lower_Limit, @Ne_Upper_Limit, @Th_Num, @Th_Lower_Limit, @Th_Upper_Limit";

            command.Parameters.AddWithValue("@Ne_Num", com.m_nNeNum);
            command.Parameters.AddWithValue("@Ne_Lower_Limit", com.m_nNeLowerLimit);
            command.Parameters.AddWithValue("@Ne_Upper_Limit", com.m_nNeUpperLimit);
            command.Parameters.AddWithValue("@Th_Num", com.m_nThNum);
            command.Parameters.AddWithValue("@Th_Lower_Limit", com.m_nThLowerLimit);
            command.Parameters.AddWithValue("@Th_Upper_Limit", com.m_nThUpperLimit);

            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[0] != 0)
            {
                // Each TP1 limit and warning is narrowed to one signed byte and wrapped in a
                // one-element array to fill a Binary(1) parameter. A value must lie between -128
                // and 127 to survive the cast unchanged.
                Template1Info tp = info.m_Tp1;

                SByte[] lowerLimitSBtForQosw = new SByte[] { (SByte)tp.m_nLowerLimit };
                SByte[] upperLimitSBtForQosw = new SByte[] { (SByte)tp.m_nUpperLimit };
                SByte[] lowerWarning1SBtForQosw = new SByte[] { (SByte)tp.m_nLowerWarning1 };
                SByte[] upperWarning1SBtForQosw = new SByte[] { (SByte)tp.m_nUpperWarning1 };
                SByte[] lowerWarning2SBtForQosw = new SByte[] { (SByte)tp.m_nLowerWarning2 };
                SByte[] upperWarning2SBtForQosw = new SByte[] { (SByte)tp.m_nUpperWarning2 };

                // These fourteen columns line up with fourteen placeholders in the value list.
                // Placeholder names such as @Tp1LoLmt differ from the column names; only their
                // position links them.
                strMachineInfoCmd +=
                        ", TP1_Map_Num, TP1_Lower_Limit, TP1_Upper_Limit," +
                        "TP1_Warning_Chg_Ne, TP1_Lower_Warning1, TP1_Upper_Warning1, " +
                        "TP1_Lower_Warning2, TP1_Upper_Warning2, TP1_Tab_Name_J, " +
                        "TP1_Tab_Name_E, TP1_Map1_Name_J, TP1_Map1_Name_E, TP1_Map2_Name_J, TP1_Map2_Name_E";

                strMachineInfoCmdVal +=
                        ", @TP1_Map_Num,          @Tp1LoLmt,    @Tp1UpLmt,    " +
                        "@TP1_Warning_Chg_Ne, @Tp1LoWng1,            @Tp1UpWng1,   " +
                        "@Tp1LoWng2,   @Tp1UpWng2, @TP1_Tab_Name_J, @TP1_Tab_Name_E, " +
                        "@TP1_Map1_Name_J, @TP1_Map1_Name_E, @TP1_Map2_Name_J, @TP1_Map2_Name_E";

                // The map count and the change point for warnings are passed with AddWithValue, so
                // their SQL types come from the fields' .NET types.
                command.Parameters.AddWithValue("@TP1_Map_Num", tp.m_nMapNum);

                command.Parameters.Add("@Tp1LoLmt", SqlDbType.Binary, 1);
                command.Parameters["@Tp1LoLmt"].Value = lowerLimitSBtForQosw;

                command.Parameters.Add("@Tp1UpLmt", SqlDbType.Binary, 1);
                command.Parameters["@Tp1UpLmt"].Value = upperLimitSBtForQosw;

                command.Parameters.AddWithValue("@TP1_Warning_Chg_Ne", tp.m_nWarningChgNe);

                command.Parameters.Add("@Tp1LoWng1", SqlDbType.Binary, 1);
                command.Parameters["@Tp1LoWng1"].Value = lowerWarning1SBtForQosw;

                command.Parameters.Add("@Tp1UpWng1", SqlDbType.Binary, 1);
                command.Parameters["@Tp1UpWng1"].Value = upperWarning1SBtForQosw;

                command.Parameters.Add("@Tp1LoWng2", SqlDbType.Binary, 1);
                command.Parameters["@Tp1LoWng2"].Value = lowerWarning2SBtForQosw;

                command.Parameters.Add("@Tp1UpWng2", SqlDbType.Binary, 1);
                command.Parameters["@Tp1UpWng2"].Value = upperWarning2SBtForQosw;

                // The six name strings are stored as separate _J and _E columns in the same row.
                command.Parameters.AddWithValue("@TP1_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP1_Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@TP1_Map1_Name_J", tp.m_strMap1Name_J);
                command.Parameters.AddWithValue("@TP1_Map1_Name_E", tp.m_strMap1Name_E);
                command.Parameters.AddWithValue("@TP1_Map2_Name_J", tp.m_strMap2Name_J);
                command.Parameters.AddWithValue("@TP1_Map2_Name_E", tp.m_strMap2Name_E);
            }
            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[1] != 0)
            {
                // Runs before the TP2 columns are appended and before the insert executes, so any
                // schema change it makes is already in place when the statement runs.
                AddColumnForTemplate2Extra();
                Template2Info tp = info.m_Tp2;

                // tp.m_nLowerLimit and tp.m_nUpperLimit must each hold at least nine entries. Each
                // entry is narrowed to a one-byte signed array in the same way as the TP1 limits.
                List<SByte[]> lowerLimitSBt = new List<SByte[]>();
                List<SByte[]> upperLimitSBt = new List<SByte[]>();
                for (int i = 0; i < 9; i++)
                {
                    lowerLimitSBt.Add(new SByte[] { (SByte)tp.m_nLowerLimit[i] });
                    upperLimitSBt.Add(new SByte[] { (SByte)tp.m_nUpperLimit[i] });
                }

                // The warning arrays have the same nine-entry requirement.
                List<SByte[]> lowerWarningSBt = new List<SByte[]>();
                List<SByte[]> upperWarningSBt = new List<SByte[]>();
                for (int i = 0; i < 9; i++)
                {
                    lowerWarningSBt.Add(new SByte[] { (SByte)tp.m_nLowerWarning[i] });
                    upperWarningSBt.Add(new SByte[] { (SByte)tp.m_nUpperWarning[i] });
                }

                // The unsuffixed TP2 limit columns and the Warning1 and Warning2 columns take
                // array indexes 0, 0 and 1. The numbered Lower_Limit2..9 and Lower_Warning3..9
                // columns take the remaining indexes.
                strMachineInfoCmd +=
                        ", TP2_Map_Num, TP2_Lower_Limit, TP2_Upper_Limit," +
                        "TP2_Warning_Chg_Ne, TP2_Lower_Warning1, TP2_Upper_Warning1, TP2_Lower_Warning2, TP2_Upper_Warning2, " +
                        "TP2_Tab_Name_J, TP2_Tab_Name_E, TP2_Map1_Name_J, " +
                        "TP2_Map1_Name_E, TP2_Map2_Name_J, TP2_Map2_Name_E, TP2_Map3_Name_J, " +
                        "TP2_Map3_Name_E, TP2_Map4_Name_J, TP2_Map4_Name_E, TP2_Limit_Chg_Ne1," +
                        "TP2_Limit_Chg_Ne2, TP2_Limit_Chg_Th1," +
                        "TP2_Limit_Chg_Th2, TP2_Lower_Limit2," +
                        "TP2_Upper_Limit2, TP2_Lower_Limit3," +
                        "TP2_Upper_Limit3, TP2_Lower_Limit4," +
                        "TP2_Upper_Limit4, TP2_Lower_Limit5," +
                        "TP2_Upper_Limit5, TP2_Lower_Limit6," +
                        "TP2_Upper_Limit6, TP2_Lower_Limit7," +
                        "TP2_Upper_Limit7, TP2_Lower_Limit8," +
                        "TP2_Upper_Limit8, TP2_Lower_Limit9," +
                        "TP2_Upper_Limit9, " +
                        "TP2_Warning_Chg_Ne2, " +
                        "TP2_Warning_Chg_Th1, TP2_Warning_Chg_Th2, " +
                        "TP2_Lower_Warning3,TP2_Upper_Warning3, " +
                        "TP2_Lower_Warning4,TP2_Upper_Warning4, " +
                        "TP2_Lower_Warning5,TP2_Upper_Warning5, " +
                        "TP2_Lower_Warning6,TP2_Upper_Warning6, " +
                        "TP2_Lower_Warning7,TP2_Upper_Warning7, " +
                        "TP2_Lower_Warning8,TP2_Upper_Warning8, " +
                        "TP2_Lower_Warning9,TP2_Upper_Warning9";

                strMachineInfoCmdVal +=
                        ", @TP2_Map_Num , @Tp2LoLmt, @Tp2UpLmt , " +
                        "@TP2_Warning_Chg_Ne , @Tp2LoWng1, @Tp2UpWng1, @Tp2LoWng2, @Tp2UpWng2, @TP2_Tab_Name_J, @TP2_Tab_Name_E, @TP2_Map1_Name_J, " +
                        "@TP2_Map1_Name_E, " +
                        "@TP2_Map2_Name_J, " +
                        "@TP2_Map2_Name_E, " +
                        "@TP2_Map3_Name_J, " +
                        "@TP2_Map3_Name_E, " +
                        "@TP2_Map4_Name_J, @TP2_Map4_Name_E, @TP2_Limit_Chg_Ne1, @TP2_Limit_Chg_Ne2, @TP2_Limit_Chg_Th1, @TP2_Limit_Chg_Th2, " +
                        "@Tp2LoLmt2, @Tp2UpLmt2, " +
                        "@Tp2LoLmt3, @Tp2UpLmt3, " +
                        "@Tp2LoLmt4, @Tp2UpLmt4, " +
                        "@Tp2LoLmt5, @Tp2UpLmt5, " +
                        "@Tp2LoLmt6, @Tp2UpLmt6, " +
                        "@Tp2LoLmt7, @Tp2UpLmt7, " +
                        "@Tp2LoLmt8, @Tp2UpLmt8, " +
                        "@Tp2LoLmt9, @Tp2UpLmt9, " +
                        "@TP2_Warning_Chg_Ne2, " +
                        "@TP2_Warning_Chg_Th1, @TP2_Warning_Chg_Th2, " +
                        "@Tp2LoWng3, @Tp2UpWng3, " +
                        "@Tp2LoWng4, @Tp2UpWng4, " +
                        "@Tp2LoWng5, @Tp2UpWng5, " +
                        "@Tp2LoWng6, @Tp2UpWng6, " +
                        "@Tp2LoWng7, @Tp2UpWng7, " +
                        "@Tp2LoWng8, @Tp2UpWng8, " +
                        "@Tp2LoWng9, @Tp2UpWng9";

                // Limit index 0 goes to the unsuffixed @Tp2LoLmt and @Tp2UpLmt, and warning
                // indexes 0 and 1 go to the parameters suffixed 1 and 2.
                command.Parameters.AddWithValue("@TP2_Map_Num", tp.m_nMapNum);
                command.Parameters.Add("@Tp2LoLmt", SqlDbType.Binary, 1);
                command.Parameters["@Tp2LoLmt"].Value = lowerLimitSBt[0];
                command.Parameters.Add("@Tp2UpLmt", SqlDbType.Binary, 1);
                command.Parameters["@Tp2UpLmt"].Value = upperLimitSBt[0];
                // m_nWarningChgNe1 fills the column named TP2_Warning_Chg_Ne; m_nWarningChgNe2 is
                // bound later to TP2_Warning_Chg_Ne2.
                command.Parameters.AddWithValue("@TP2_Warning_Chg_Ne", tp.m_nWarningChgNe1);
                command.Parameters.Add("@Tp2LoWng1", SqlDbType.Binary, 1);
                command.Parameters["@Tp2LoWng1"].Value = lowerWarningSBt[0];
                command.Parameters.Add("@Tp2UpWng1", SqlDbType.Binary, 1);
                command.Parameters["@Tp2UpWng1"].Value = upperWarningSBt[0];
                command.Parameters.Add("@Tp2LoWng2", SqlDbType.Binary, 1);
                command.Parameters["@Tp2LoWng2"].Value = lowerWarningSBt[1];
                command.Parameters.Add("@Tp2UpWng2", SqlDbType.Binary, 1);
                command.Parameters["@Tp2UpWng2"].Value = upperWarningSBt[1];
                command.Parameters.AddWithValue("@TP2_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP2_Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@TP2_Map1_Name_J", tp.m_strMap1Name_J);
                command.Parameters.AddWithValue("@TP2_Map1_Name_E", tp.m_strMap1Name_E);
                command.Parameters.AddWithValue("@TP2_Map2_Name_J", tp.m_strMap2Name_J);
                command.Parameters.AddWithValue("@TP2_Map2_Name_E", tp.m_strMap2Name_E);
                command.Parameters.AddWithValue("@TP2_Map3_Name_J", tp.m_strMap3Name_J);
                command.Parameters.AddWithValue("@TP2_Map3_Name_E", tp.m_strMap3Name_E);
                command.Parameters.AddWithValue("@TP2_Map4_Name_J", tp.m_strMap4Name_J);
                command.Parameters.AddWithValue("@TP2_Map4_Name_E", tp.m_strMap4Name_E);
                command.Parameters.AddWithValue("@TP2_Limit_Chg_Ne1", tp.m_nLimitChgNe1);
                command.Parameters.AddWithValue("@TP2_Limit_Chg_Ne2", tp.m_nLimitChgNe2);
                command.Parameters.AddWithValue("@TP2_Limit_Chg_Th1", tp.m_nLimitChgTh1);
                command.Parameters.AddWithValue("@TP2_Limit_Chg_Th2", tp.m_nLimitChgTh2);
                // Limit index i is bound to suffix i+1, so indexes 1 to 8 become suffixes 2 to 9;
                // for i = 1 the names are @Tp2LoLmt2 and @Tp2UpLmt2. The generated names must
                // match the placeholders written out in the value list.
                for (int i = 1; i < 9; i++)
                {
                    string lowerLimitParam = "@Tp2LoLmt" + (i + 1);
                    command.Parameters.Add(lowerLimitParam, SqlDbType.Binary, 1);
                    command.Parameters[lowerLimitParam].Value = lowerLimitSBt[i];
                    string upperLimitParam = "@Tp2UpLmt" + (i + 1);
                    command.Parameters.Add(upperLimitParam, SqlDbType.Binary, 1);
                    command.Parameters[upperLimitParam].Value = upperLimitSBt[i];
                }
                command.Parameters.AddWithValue("@TP2_Warning_Chg_Ne2", tp.m_nWarningChgNe2);
                command.Parameters.AddWithValue("@TP2_Warning_Chg_Th1", tp.m_nWarningChgTh1);
                command.Parameters.AddWithValue("@TP2_Warning_Chg_Th2", tp.m_nWarningChgTh2);
                // Starts at index 2 because indexes 0 and 1 were already bound as the Wng1 and
                // Wng2 parameters. i = 2 gives @Tp2LoWng3, up to i = 8 giving @Tp2LoWng9.
                for (int i = 2; i < 9; i++)
                {
                    string lowerWarningParam = "@Tp2LoWng" + (i + 1);
                    command.Parameters.Add(lowerWarningParam, SqlDbType.Binary, 1);
                    command.Parameters[lowerWarningParam].Value = lowerWarningSBt[i];
                    string uperWarningParam = "@Tp2UpWng" + (i + 1);
                    command.Parameters.Add(uperWarningParam, SqlDbType.Binary, 1);
                    command.Parameters[uperWarningParam].Value = upperWarningSBt[i];
                }
            }
            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[2] != 0)
            {
                Template3Info tp = info.m_Tp3;

                // TP3 limits are narrowed to one-byte arrays for Binary(1) parameters, just like
                // the TP1 limits.
                SByte[] lowerLimitSBt = new SByte[] { (SByte)tp.m_nLowerLimit };
                SByte[] upperLimitSBt = new SByte[] { (SByte)tp.m_nUpperLimit };

                strMachineInfoCmd +=
                        ", TP3_Lower_Limit, TP3_Upper_Limit," +
                        "TP3_Tab_Name_J, TP3_Tab_Name_E";

                strMachineInfoCmdVal +=
                        ", @Tp3LoLmt, @Tp3UpLmt, " +
                        "@TP3_Tab_Name_J , @TP3_Tab_Name_E ";

                command.Parameters.Add("@Tp3LoLmt", SqlDbType.Binary, 1);
                command.Parameters["@Tp3LoLmt"].Value = lowerLimitSBt;
                command.Parameters.Add("@Tp3UpLmt", SqlDbType.Binary, 1);
                command.Parameters["@Tp3UpLmt"].Value = upperLimitSBt;
                command.Parameters.AddWithValue("@TP3_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP3_Tab_Name_E", tp.m_strTabName_E);
            }
            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[3] != 0)
            {
                // TP4 adds six columns: two limits and two name pairs.
                Template4Info tp = info.m_Tp4;

                strMachineInfoCmd +=
                        ", TP4_Lower_Limit, TP4_Upper_Limit, " +
                        "TP4_Tab_Name_J, TP4_Tab_Name_E, " +
                        "TP4_Item_Name_J, TP4_Item_Name_E";

                strMachineInfoCmdVal +=
                        ", @TP4_Lower_Limit, @TP4_Upper_Limit, " +
                        "@TP4_Tab_Name_J, @TP4_Tab_Name_E, " +
                        " @TP4_Item_Name_J, @TP4_Item_Name_E";

                // Unlike TP1 to TP3, TP4 limits are passed with AddWithValue, so their SQL type is
                // inferred from the field's .NET type rather than set to Binary(1).
                command.Parameters.AddWithValue("@TP4_Lower_Limit", tp.m_nLowerLimit);
                command.Parameters.AddWithValue("@TP4_Upper_Limit", tp.m_nUpperLimit);
                command.Parameters.AddWithValue("@TP4_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP4_Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@TP4_Item_Name_J", tp.m_strItemName_J);
                command.Parameters.AddWithValue("@TP4_Item_Name_E", tp.m_strItemName_E);
            }
            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[4] != 0)
            {
                // TP5 follows the same six-column layout as TP4, with limits typed by
                // AddWithValue.
                Template5Info tp = info.m_Tp5;

                strMachineInfoCmd +=
                        ", TP5_Lower_Limit, TP5_Upper_Limit, TP5_Tab_Name_J, " +
                        "TP5_Tab_Name_E, TP5_Item_Name_J, TP5_Item_Name_E";

                strMachineInfoCmdVal +=
                        ", @TP5_Lower_Limit, @TP5_Upper_Limit, " +
                        "@TP5_Tab_Name_J, @TP5_Tab_Name_E, " +
                        "@TP5_Item_Name_J, @TP5_Item_Name_E";

                command.Parameters.AddWithValue("@TP5_Lower_Limit", tp.m_nLowerLimit);
                command.Parameters.AddWithValue("@TP5_Upper_Limit", tp.m_nUpperLimit);
                command.Parameters.AddWithValue("@TP5_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP5_Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@TP5_Item_Name_J", tp.m_strItemName_J);
                command.Parameters.AddWithValue("@TP5_Item_Name_E", tp.m_strItemName_E);
            }
            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[5] != 0)
            {
                // TP6 contributes only paired _J and _E strings: eight columns and eight
                // placeholders.
                Template6Info tp = info.m_Tp6;

                strMachineInfoCmd +=
                        ", TP6_Tab_Name_J, TP6_Tab_Name_E, " +
                        "TP6_Sel_Name_J, TP6_Sel_Name_E, " +
                        "TP6_Sel_Opt1_J, TP6_Sel_Opt1_E, " +
                        "TP6_Sel_Opt2_J, TP6_Sel_Opt2_E";

                strMachineInfoCmdVal +=
                        ", @TP6_Tab_Name_J, @TP6_Tab_Name_E, " +
                        "@TP6_Sel_Name_J, @TP6_Sel_Name_E, " +
                        "@TP6_Sel_Opt1_J, @TP6_Sel_Opt1_E, " +
                        "@TP6_Sel_Opt2_J, @TP6_Sel_Opt2_E";

                command.Parameters.AddWithValue("@TP6_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP6_Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@TP6_Sel_Name_J", tp.m_strSelName_J);
                command.Parameters.AddWithValue("@TP6_Sel_Name_E", tp.m_strSelName_E);
                command.Parameters.AddWithValue("@TP6_Sel_Opt1_J", tp.m_strSelOpt1_J);
                command.Parameters.AddWithValue("@TP6_Sel_Opt1_E", tp.m_strSelOpt1_E);
                command.Parameters.AddWithValue("@TP6_Sel_Opt2_J", tp.m_strSelOpt2_J);
                command.Parameters.AddWithValue("@TP6_Sel_Opt2_E", tp.m_strSelOpt2_E);
            }
            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[6] != 0)
            {
                // TP7 stores a point count and a lower limit with no upper limit, plus two name
                // pairs.
                Template7Info tp = info.m_Tp7;

                strMachineInfoCmd +=
                        ", TP7_Point_Num, TP7_Lower_Limit, TP7_Tab_Name_J, " +
                        "TP7_Tab_Name_E, TP7_Item_Name_J, TP7_Item_Name_E";

                strMachineInfoCmdVal +=
                        ", @TP7_Point_Num,    @TP7_Lower_Limit, @TP7_Tab_Name_J, " +
                        "@TP7_Tab_Name_E, @TP7_Item_Name_J,  @TP7_Item_Name_E";

                command.Parameters.AddWithValue("@TP7_Point_Num", tp.m_nPointNum);
                command.Parameters.AddWithValue("@TP7_Lower_Limit", tp.m_nLowerLimit);
                command.Parameters.AddWithValue("@TP7_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP7_Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@TP7_Item_Name_J", tp.m_strItemName_J);
                command.Parameters.AddWithValue("@TP7_Item_Name_E", tp.m_strItemName_E);
            }
            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[7] != 0)
            {
                Template8Info tp = info.m_Tp8;

                // The three TP8 arrays are passed through SliceArray with m_nNeDivNum, the same
                // number stored in TP8_Ne_Div_Num, so the arrays sent and the stored division
                // count come from one value.
                byte[] neDivDataBt = SliceArray(tp.m_arNeDivData, tp.m_nNeDivNum);
                sbyte[] upperLimitSBt = SliceArray(tp.m_arUpperLimit, tp.m_nNeDivNum);
                sbyte[] lowerLimitSBt = SliceArray(tp.m_arLowerLimit, tp.m_nNeDivNum);

                strMachineInfoCmd +=
                        ", TP8_Ne_Div_Num, " +
                        "TP8_Ne_Min, " +
                        "TP8_Ne_Max, " +
                        "TP8_Setting_Limit," +
                        "TP8_Tab_Name_J, " +
                        "TP8_Tab_Name_E, " +
                        "TP8_Table_Name_J, " +
                        "TP8_Table_Name_E, " +
                        "TP8_Index1_Name_J, " +
                        "TP8_Index1_Name_E, " +
                        "TP8_Index2_Name_J, " +
                        "TP8_Index2_Name_E, " +
                        "TP8_Ne_Div_Data, " +
                        "TP8_Upper_Limit, " +
                        "TP8_Lower_Limit";

                strMachineInfoCmdVal +=
                        ", @TP8_Ne_Div_Num, " +
                        "@TP8_Ne_Min, " +
                        "@TP8_Ne_Max, " +
                        "@TP8_Setting_Limit, " +
                        "@TP8_Tab_Name_J, " +
                        "@TP8_Tab_Name_E, " +
                        "@TP8_Table_Name_J, " +
                        "@TP8_Table_Name_E, " +
                        "@TP8_Index1_Name_J, " +
                        "@TP8_Index1_Name_E, " +
                        "@TP8_Index2_Name_J, " +
                        "@TP8_Index2_Name_E, " +
                        "@Tp8DvDta, " +
                        "@Tp8UpLmt, " +
                        "@Tp8LoLmt";

                command.Parameters.AddWithValue("@TP8_Ne_Div_Num", tp.m_nNeDivNum);
                command.Parameters.AddWithValue("@TP8_Ne_Min", tp.m_nNeMin);
                command.Parameters.AddWithValue("@TP8_Ne_Max", tp.m_nNeMax);
                command.Parameters.AddWithValue("@TP8_Setting_Limit", tp.m_nSettingLimit);
                command.Parameters.AddWithValue("@TP8_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP8_Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@TP8_Table_Name_J", tp.m_strTableName_J);
                command.Parameters.AddWithValue("@TP8_Table_Name_E", tp.m_strTableName_E);
                command.Parameters.AddWithValue("@TP8_Index1_Name_J", tp.m_strIdx1Name_J);
                command.Parameters.AddWithValue("@TP8_Index1_Name_E", tp.m_strIdx1Name_E);
                command.Parameters.AddWithValue("@TP8_Index2_Name_J", tp.m_strIdx2Name_J);
                command.Parameters.AddWithValue("@TP8_Index2_Name_E", tp.m_strIdx2Name_E);

                // These three are declared VarBinary with size 4, unlike the fixed one-byte Binary
                // parameters used for the other templates' limits.
                command.Parameters.Add("@Tp8DvDta", SqlDbType.VarBinary, 4);
                command.Parameters["@Tp8DvDta"].Value = neDivDataBt;

                command.Parameters.Add("@Tp8UpLmt", SqlDbType.VarBinary, 4);
                command.Parameters["@Tp8UpLmt"].Value = upperLimitSBt;

                command.Parameters.Add("@Tp8LoLmt", SqlDbType.VarBinary, 4);
                command.Parameters["@Tp8LoLmt"].Value = lowerLimitSBt;
            }
            // 設定種別 0: 未設定、1: 設定完了
            if (mac.m_arSettingType[8] != 0)
            {
                // TP9 adds eighteen columns: six lower and upper limits, then six name pairs for
                // the tab and five items.
                Template9Info tp = info.m_Tp9;

                strMachineInfoCmd +=
                    ", TP9_Ne_Lower_Limit, " +
                    "TP9_Ne_Upper_Limit, " +
                    "TP9_Time_Lower_Limit, " +
                    "TP9_Time_Upper_Limit, " +
                    "TP9_Gear_Lower_Limit, " +
                    "TP9_Gear_Upper_Limit, " +
                    "TP9_Tab_Name_J, " +
                    "TP9_Tab_Name_E, " +
                    "TP9_Item1_Name_J, " +
                    "TP9_Item1_Name_E, " +
                    "TP9_Item2_Name_J, " +
                    "TP9_Item2_Name_E, " +
                    "TP9_Item3_Name_J, " +
                    "TP9_Item3_Name_E, " +
                    "TP9_Item4_Name_J, " +
                    "TP9_Item4_Name_E, " +
                    "TP9_Item5_Name_J, " +
                    "TP9_Item5_Name_E";

                strMachineInfoCmdVal +=
                    ", @TP9_Ne_Lower_Limit, " +
                    "@TP9_Ne_Upper_Limit, " +
                    "@TP9_Time_Lower_Limit, " +
                    "@TP9_Time_Upper_Limit, " +
                    "@TP9_Gear_Lower_Limit, " +
                    "@TP9_Gear_Upper_Limit, " +
                    "@TP9_Tab_Name_J, " +
                    "@TP9_Tab_Name_E, " +
                    "@TP9_Item1_Name_J, " +
                    "@TP9_Item1_Name_E, " +
                    "@TP9_Item2_Name_J, " +
                    "@TP9_Item2_Name_E, " +
                    "@TP9_Item3_Name_J, " +
                    "@TP9_Item3_Name_E, " +
                    "@TP9_Item4_Name_J, " +
                    "@TP9_Item4_Name_E, " +
                    "@TP9_Item5_Name_J, " +
                    "@TP9_Item5_Name_E";

                // The six TP9 limits are passed with AddWithValue, so their types come from the
                // fields rather than from fixed binary sizes.
                command.Parameters.AddWithValue("@TP9_Ne_Lower_Limit", tp.m_nNeLowerLimit);
                command.Parameters.AddWithValue("@TP9_Ne_Upper_Limit", tp.m_nNeUpperLimit);
                command.Parameters.AddWithValue("@TP9_Time_Lower_Limit", tp.m_nTimeLowerLimit);
                command.Parameters.AddWithValue("@TP9_Time_Upper_Limit", tp.m_nTimeUpperLimit);
                command.Parameters.AddWithValue("@TP9_Gear_Lower_Limit", tp.m_nGearLowerLimit);
                command.Parameters.AddWithValue("@TP9_Gear_Upper_Limit", tp.m_nGearUpperLimit);
                command.Parameters.AddWithValue("@TP9_Tab_Name_J", tp.m_strTabName_J);
                command.Parameters.AddWithValue("@TP9_Tab_Name_E", tp.m_strTabName_E);
                command.Parameters.AddWithValue("@TP9_Item1_Name_J", tp.m_strItemName1_J);
                command.Parameters.AddWithValue("@TP9_Item1_Name_E", tp.m_strItemName1_E);
                command.Parameters.AddWithValue("@TP9_Item2_Name_J", tp.m_strItemName2_J);
                command.Parameters.AddWithValue("@TP9_Item2_Name_E", tp.m_strItemName2_E);
                command.Parameters.AddWithValue("@TP9_Item3_Name_J", tp.m_strItemName3_J);
                command.Parameters.AddWithValue("@TP9_Item3_Name_E", tp.m_strItemName3_E);
                command.Parameters.AddWithValue("@TP9_Item4_Name_J", tp.m_strItemName4_J);
                command.Parameters.AddWithValue("@TP9_Item4_Name_E", tp.m_strItemName4_E);
                command.Parameters.AddWithValue("@TP9_Item5_Name_J", tp.m_strItemName5_J);
                command.Parameters.AddWithValue("@TP9_Item5_Name_E", tp.m_strItemName5_E);
            }

            // Both lists are closed only here, after all optional blocks, which gives text of the
            // form "INSERT MachineInfo(cols) VALUES(params);".
            strMachineInfoCmd += ") ";
            strMachineInfoCmdVal += ");";

            command.CommandText = strMachineInfoCmd + strMachineInfoCmdVal;

            // Only the insert itself is guarded; a failure here returns false and leaves m_nMacId
            // unchanged.
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }

            // GetAutoIdentity is called right after the insert, with no other statement in
            // between. A result of -1 is treated as failure, but the insert has already executed
            // by then, so false here does not mean that no row was written.
            info.m_Mac.m_nMacId = GetAutoIdentity();
            if (info.m_Mac.m_nMacId == -1)
            {
                return false;
            }

            return true;
        }
    }
}
