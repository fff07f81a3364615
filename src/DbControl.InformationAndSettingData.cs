/*
 * Reads and writes machine configuration and setting records in a SQL Server Compact database
 * through a shared command object. SelectInformation loads one MachineInfo row into an Information
 * object and reads each template section only when that template's Setting_Type byte is nonzero.
 * InsertSettingData and UpdateSettingData use the same Information to choose which SettingData
 * template columns to write and how many entries each array holds. The select, delete, insert and
 * update methods each clear and refill the shared command's parameters, so their calls must not
 * overlap. AddColumnForTemplate2Extra adds the optional template 2 columns to MachineInfo, and
 * SelectInformation reads them only when they are present.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace TorsaRo
{
    public partial class DbControl
    {
        //TP2追加列を追加
        static bool AddColumnForTemplate2Extra()
        {
            //TP2詳細設定１(ネ上限ガード値)	1byte
            if (AddColumnToTable("MachineInfo", "[TP2_Limit_Chg_Ne1]", "tinyint NULL"))
                AlterColumnTypeToTable("MachineInfo", "[TP2_Limit_Chg_Ne1]", "tinyint NULL");

            //TP2詳細設定２(ネ上限ガード値)	1byte
            if (AddColumnToTable("MachineInfo", "[TP2_Limit_Chg_Ne2]", "tinyint NULL"))
                AlterColumnTypeToTable("MachineInfo", "[TP2_Limit_Chg_Ne2]", "tinyint NULL");

            //TP2詳細設定７(水温1上限ガード値)	1byte
            if (AddColumnToTable("MachineInfo", "[TP2_Limit_Chg_Th1]", "tinyint NULL"))
                AlterColumnTypeToTable("MachineInfo", "[TP2_Limit_Chg_Th1]", "tinyint NULL");

            //TP2詳細設定９(水温2上限ガード値)	1byte
            if (AddColumnToTable("MachineInfo", "[TP2_Limit_Chg_Th2]", "tinyint NULL"))
                AlterColumnTypeToTable("MachineInfo", "[TP2_Limit_Chg_Th2]", "tinyint NULL");
            /*-------------------------------------------------------------------------------------------*/
            //詳細２ 補正係数 上下限（下限・上限）
            for (int i = 1; i < 9; i++)
            {
                // The loop runs i = 1..8, so the suffixes run 2..9. For example, i = 1 gives
                // TP2_Lower_Limit2 and TP2_Upper_Limit2, and i = 8 gives the 9 columns.
                // SelectInformation reads array index 0 from the unsuffixed TP2_Lower_Limit and
                // TP2_Upper_Limit, and index i from suffix i + 1, so these names must keep that
                // offset.
                string colName1 = "TP2_Lower_Limit" + (i + 1).ToString();
                string colName2 = "TP2_Upper_Limit" + (i + 1).ToString();
                // Each one-byte binary column holds a value that SelectInformation reads back as a
                // signed byte. AlterColumnTypeToTable runs only when AddColumnToTable returns
                // true, and it applies the same type text again.
                if (AddColumnToTable("MachineInfo", colName1, "binary(1) NULL"))
                    AlterColumnTypeToTable("MachineInfo", colName1, "binary(1) NULL");
                if (AddColumnToTable("MachineInfo", colName2, "binary(1) NULL"))
                    AlterColumnTypeToTable("MachineInfo", colName2, "binary(1) NULL");
            }
            /*-------------------------------------------------------------------------------------------*/
            //TP2詳細設定　警告テキスト表示回数ネ２（１行目警告テキスト表示ON/OFF回数）
            if (AddColumnToTable("MachineInfo", "[TP2_Warning_Chg_Ne2]", "tinyint NULL"))
                AlterColumnTypeToTable("MachineInfo", "[TP2_Warning_Chg_Ne2]", "tinyint NULL");

            //TP2詳細設定７（２行目警告テキスト表示ON/OFF回数）
            if (AddColumnToTable("MachineInfo", "[TP2_Warning_Chg_Th1]", "tinyint NULL"))
                AlterColumnTypeToTable("MachineInfo", "[TP2_Warning_Chg_Th1]", "tinyint NULL");

            //TP2詳細設定９（３行目警告テキスト表示ON/OFF回数）
            if (AddColumnToTable("MachineInfo", "[TP2_Warning_Chg_Th2]", "tinyint NULL"))
                AlterColumnTypeToTable("MachineInfo", "[TP2_Warning_Chg_Th2]", "tinyint NULL");
            /*-------------------------------------------------------------------------------------------*/
            //詳細２ 警告テキスト値 上下限（下限・上限）
            for (int i = 2; i < 9; i++)
            {
                // The loop starts at i = 2, so it creates TP2_Lower_Warning3 through
                // TP2_Upper_Warning9. Warning indexes 0 and 1 come from the existing Warning1 and
                // Warning2 columns, and index i maps to suffix i + 1, as for the limits.
                string colName1 = "TP2_Lower_Warning" + (i + 1).ToString();
                string colName2 = "TP2_Upper_Warning" + (i + 1).ToString();
                if (AddColumnToTable("MachineInfo", colName1, "binary(1) NULL"))
                    AlterColumnTypeToTable("MachineInfo", colName1, "binary(1) NULL");
                if (AddColumnToTable("MachineInfo", colName2, "binary(1) NULL"))
                    AlterColumnTypeToTable("MachineInfo", colName2, "binary(1) NULL");
            }
            /*-------------------------------------------------------------------------------------------*/
            return true;
        }
        //Information 取得
        static bool SelectInformation(Information info)
        {
            // Finds the MachineInfo row for the machine ID in info.m_Mac and copies its columns
            // into the machine, common and template parts of info. It returns false before
            // assigning anything when no row matches.
            MachineInfo mInfo = info.m_Mac;
            // Information 取得    
            string sql = "SELECT * FROM MachineInfo WHERE Mac_ID = @Mac_ID ";
            // command and adapter are shared class members. The query text and @Mac_ID must be set
            // before adapter.Fill runs, so that the fill uses this lookup rather than the previous
            // statement.
            command.CommandText = sql;
            // Removes parameters left on the shared command by the previous call; otherwise their
            // names would stay attached to this query.
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", info.m_Mac.m_nMacId);     //MAC-ID
            DataSet dataSet = new DataSet();
            adapter.Fill(dataSet);

            // A missing machine gives an empty table and a false result. If several rows share the
            // ID, only the first one is read.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            DataRow dr = dataSet.Tables[0].Rows[0];
            // The direct casts throw if a column holds DBNull or a different type. Nothing in this
            // method catches that except the block around the template 2 extras, so these columns
            // must hold values.
            mInfo.m_dtModelYear     = (DateTime)dr["Model_Year"];           //適用年式
            mInfo.m_nUnitCategory   = (byte)dr["Mac_Category"];             //ユニットカテゴリ
            mInfo.m_strUnitName     = (string)dr["Unit_Name"];              //ユニット名
            mInfo.m_strMacName      = (string)dr["Mac_Name"];               //適用機種名
            mInfo.m_nToolOption     = (byte)dr["Tool_Option"];              //ツールオプション
            CopyArray((Byte [])dr["Model_Code"],        mInfo.m_arModelCode);   //モデルコード
            // Every template block below tests m_arSettingType, so Setting_Type has to be copied
            // before those checks.
            CopyArray((Byte[])dr["Setting_Type"],       mInfo.m_arSettingType); //セッティング個数
            CopyArray((Byte[])dr["Extra_Setting"],      mInfo.m_arExtraSetting); //エキストラ設定
            CopyArray((Byte[])dr["Unit_Id"],            mInfo.m_arUnitId);      //ユニットID比較データ

            //----- 共通設定 ------
            CommonInfo cInfo = info.m_Com;
            // Ne_Num and Th_Num set the grid and map lengths that InsertSettingData and
            // UpdateSettingData use when saving SettingData for this machine.
            cInfo.m_nNeNum          = (byte)dr["Ne_Num"];
            cInfo.m_nNeLowerLimit   = (byte)dr["Ne_Lower_Limit"];
            cInfo.m_nNeUpperLimit   = (byte)dr["Ne_Upper_Limit"];
            cInfo.m_nThNum          = (byte)dr["Th_Num"];
            cInfo.m_nThLowerLimit   = (byte)dr["Th_Lower_Limit"];
            cInfo.m_nThUpperLimit   = (byte)dr["Th_Upper_Limit"];
            //---テンプレート1------
            if (mInfo.m_arSettingType[0] != 0)
            {
                // This block runs only when m_arSettingType[0] is nonzero; otherwise info.m_Tp1
                // keeps whatever it already held. Each limit and warning is a one-byte binary
                // column read as sbyte, so a stored 0xFF becomes -1 and 0x7F becomes 127.
                Template1Info tInfo = info.m_Tp1;
                tInfo.m_nMapNum         = (byte)dr["TP1_Map_Num"];
                tInfo.m_nLowerLimit = ((sbyte[])dr["TP1_Lower_Limit"])[0];
                tInfo.m_nUpperLimit = ((sbyte[])dr["TP1_Upper_Limit"])[0];
                tInfo.m_nWarningChgNe   = (byte)dr["TP1_Warning_Chg_Ne"];
                tInfo.m_nLowerWarning1 = ((sbyte[])dr["TP1_Lower_Warning1"])[0];
                tInfo.m_nUpperWarning1 = ((sbyte[])dr["TP1_Upper_Warning1"])[0];
                tInfo.m_nLowerWarning2 = ((sbyte[])dr["TP1_Lower_Warning2"])[0];
                tInfo.m_nUpperWarning2 = ((sbyte[])dr["TP1_Upper_Warning2"])[0];
                tInfo.m_strTabName_J    = (string)dr["TP1_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP1_Tab_Name_E"];
                tInfo.m_strMap1Name_J   = (string)dr["TP1_Map1_Name_J"];
                tInfo.m_strMap1Name_E   = (string)dr["TP1_Map1_Name_E"];
                tInfo.m_strMap2Name_J   = (string)dr["TP1_Map2_Name_J"];
                tInfo.m_strMap2Name_E   = (string)dr["TP1_Map2_Name_E"];
            }
            //---テンプレート2------
            if (mInfo.m_arSettingType[1] != 0)
            {
                // Index 0 of the limit arrays and indexes 0 and 1 of the warning arrays come from
                // the base template 2 columns. The remaining indexes are filled below only when
                // the extra columns exist.
                Template2Info tInfo = info.m_Tp2;
                tInfo.m_nMapNum         = (byte)dr["TP2_Map_Num"];
                tInfo.m_nLowerLimit[0] = ((sbyte[])dr["TP2_Lower_Limit"])[0];
                tInfo.m_nUpperLimit[0] = ((sbyte[])dr["TP2_Upper_Limit"])[0];
                tInfo.m_nWarningChgNe1  = (byte)dr["TP2_Warning_Chg_Ne"];
                tInfo.m_nLowerWarning[0] = ((sbyte[])dr["TP2_Lower_Warning1"])[0];
                tInfo.m_nUpperWarning[0] = ((sbyte[])dr["TP2_Upper_Warning1"])[0];
                tInfo.m_nLowerWarning[1] = ((sbyte[])dr["TP2_Lower_Warning2"])[0];
                tInfo.m_nUpperWarning[1] = ((sbyte[])dr["TP2_Upper_Warning2"])[0];
                tInfo.m_strTabName_J    = (string)dr["TP2_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP2_Tab_Name_E"];
                tInfo.m_strMap1Name_J   = (string)dr["TP2_Map1_Name_J"];
                tInfo.m_strMap1Name_E   = (string)dr["TP2_Map1_Name_E"];
                tInfo.m_strMap2Name_J   = (string)dr["TP2_Map2_Name_J"];
                tInfo.m_strMap2Name_E   = (string)dr["TP2_Map2_Name_E"];
                tInfo.m_strMap3Name_J   = (string)dr["TP2_Map3_Name_J"];
                tInfo.m_strMap3Name_E   = (string)dr["TP2_Map3_Name_E"];
                tInfo.m_strMap4Name_J   = (string)dr["TP2_Map4_Name_J"];
                tInfo.m_strMap4Name_E   = (string)dr["TP2_Map4_Name_E"];
                // When the table lacks the extra columns, as before AddColumnForTemplate2Extra has
                // run, this block is skipped. The Chg fields and the higher array indexes then
                // keep their previous values.
                if (dataSet.Tables[0].Columns.Contains("TP2_Limit_Chg_Ne1"))
                {
                    // Only TP2_Limit_Chg_Ne1 is tested for DBNull. If it holds a value, every
                    // other extra column is read with a direct cast.
                    if (!DBNull.Value.Equals(dr["TP2_Limit_Chg_Ne1"]))
                    {
                        // Any failed cast in this block is swallowed by the empty catch. Fields
                        // assigned before the failure keep their new values, and the later ones
                        // stay unchanged.
                        try
                        {
                            tInfo.m_nLimitChgNe1 = (byte)dr["TP2_Limit_Chg_Ne1"];
                            tInfo.m_nLimitChgNe2 = (byte)dr["TP2_Limit_Chg_Ne2"];
                            tInfo.m_nLimitChgTh1 = (byte)dr["TP2_Limit_Chg_Th1"];
                            tInfo.m_nLimitChgTh2 = (byte)dr["TP2_Limit_Chg_Th2"];
                            // i = 1..8 reads TP2_Lower_Limit2..9 and TP2_Upper_Limit2..9 into
                            // indexes 1..8, matching the columns AddColumnForTemplate2Extra
                            // creates.
                            for (int i = 1; i < 9; i++)
                            {
                                string colName1 = "TP2_Lower_Limit" + (i + 1).ToString();
                                tInfo.m_nLowerLimit[i] = ((sbyte[])dr[colName1])[0];
                                string colName2 = "TP2_Upper_Limit" + (i + 1).ToString();
                                tInfo.m_nUpperLimit[i] = ((sbyte[])dr[colName2])[0];
                            }
                            tInfo.m_nWarningChgNe2 = (byte)dr["TP2_Warning_Chg_Ne2"];
                            tInfo.m_nWarningChgTh1 = (byte)dr["TP2_Warning_Chg_Th1"];
                            tInfo.m_nWarningChgTh2 = (byte)dr["TP2_Warning_Chg_Th2"];
                            // i = 2..8 reads the Warning3..9 columns into indexes 2..8; indexes 0
                            // and 1 were set above from Warning1 and Warning2.
                            for (int i = 2; i < 9; i++)
                            {
                                string colName1 = "TP2_Lower_Warning" + (i + 1).ToString();
                                tInfo.m_nLowerWarning[i] = ((sbyte[])dr[colName1])[0];
                                string colName2 = "TP2_Upper_Warning" + (i + 1).ToString();
                                tInfo.m_nUpperWarning[i] = ((sbyte[])dr[colName2])[0];
                            }
                        }
                        catch { }
                    }
                }
            }
            //---テンプレート3------
            if (mInfo.m_arSettingType[2] != 0)
            {
                // Template 3 limits are signed single bytes, like those of templates 1 and 2.
                // Templates 4, 5, 7 and 9 below read their limits as unsigned byte, and template 8
                // copies byte arrays.
                Template3Info tInfo = info.m_Tp3;
                tInfo.m_nLowerLimit = ((sbyte[])dr["TP3_Lower_Limit"])[0];
                tInfo.m_nUpperLimit = ((sbyte[])dr["TP3_Upper_Limit"])[0];
                tInfo.m_strTabName_J    = (string)dr["TP3_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP3_Tab_Name_E"];
            }
            //---テンプレート4------
            if (mInfo.m_arSettingType[3] != 0)
            {
                Template4Info tInfo = info.m_Tp4;
                tInfo.m_nLowerLimit     = (byte)dr["TP4_Lower_Limit"];
                tInfo.m_nUpperLimit     = (byte)dr["TP4_Upper_Limit"];
                tInfo.m_strTabName_J    = (string)dr["TP4_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP4_Tab_Name_E"];
                tInfo.m_strItemName_J   = (string)dr["TP4_Item_Name_J"];
                tInfo.m_strItemName_E   = (string)dr["TP4_Item_Name_E"];
            }
            //---テンプレート5------
            if (mInfo.m_arSettingType[4] != 0)
            {
                Template5Info tInfo = info.m_Tp5;
                tInfo.m_nLowerLimit     = (byte)dr["TP5_Lower_Limit"];
                tInfo.m_nUpperLimit     = (byte)dr["TP5_Upper_Limit"];
                tInfo.m_strTabName_J    = (string)dr["TP5_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP5_Tab_Name_E"];
                tInfo.m_strItemName_J   = (string)dr["TP5_Item_Name_J"];
                tInfo.m_strItemName_E   = (string)dr["TP5_Item_Name_E"];
            }
            //---テンプレート6------
            if (mInfo.m_arSettingType[5] != 0)
            {
                Template6Info tInfo = info.m_Tp6;
                tInfo.m_strTabName_J    = (string)dr["TP6_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP6_Tab_Name_E"];
                tInfo.m_strSelName_J    = (string)dr["TP6_Sel_Name_J"];
                tInfo.m_strSelName_E    = (string)dr["TP6_Sel_Name_E"];
                tInfo.m_strSelOpt1_J    = (string)dr["TP6_Sel_Opt1_J"];
                tInfo.m_strSelOpt1_E    = (string)dr["TP6_Sel_Opt1_E"];
                tInfo.m_strSelOpt2_J    = (string)dr["TP6_Sel_Opt2_J"];
                tInfo.m_strSelOpt2_E    = (string)dr["TP6_Sel_Opt2_E"];
            }
            //---テンプレート7------
            if (mInfo.m_arSettingType[6] != 0)
            {
                // Template 7 reads a point count and a lower limit only; no upper limit column is
                // read for it.
                Template7Info tInfo = info.m_Tp7;
                tInfo.m_nPointNum       = (byte)dr["TP7_Point_Num"];
                tInfo.m_nLowerLimit     = (byte)dr["TP7_Lower_Limit"];
                tInfo.m_strTabName_J    = (string)dr["TP7_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP7_Tab_Name_E"];
                tInfo.m_strItemName_J   = (string)dr["TP7_Item_Name_J"];
                tInfo.m_strItemName_E   = (string)dr["TP7_Item_Name_E"];
            }
            //---テンプレート8------
            if (mInfo.m_arSettingType[7] != 0)
            {
                Template8Info tInfo = info.m_Tp8;
                // This division count is also the length that InsertSettingData and
                // UpdateSettingData pass to SliceArray for TP8_Table_Data, so it must be loaded
                // before template 8 data is saved.
                tInfo.m_nNeDivNum       = (byte)dr["TP8_Ne_Div_Num"];
                tInfo.m_nNeMin          = (byte)dr["TP8_Ne_Min"];
                tInfo.m_nNeMax          = (byte)dr["TP8_Ne_Max"];
                tInfo.m_nSettingLimit   = (byte)dr["TP8_Setting_Limit"];
                tInfo.m_strTabName_J    = (string)dr["TP8_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP8_Tab_Name_E"];
                tInfo.m_strTableName_J  = (string)dr["TP8_Table_Name_J"];
                tInfo.m_strTableName_E  = (string)dr["TP8_Table_Name_E"];
                tInfo.m_strIdx1Name_J   = (string)dr["TP8_Index1_Name_J"];
                tInfo.m_strIdx1Name_E   = (string)dr["TP8_Index1_Name_E"];
                tInfo.m_strIdx2Name_J   = (string)dr["TP8_Index2_Name_J"];
                tInfo.m_strIdx2Name_E   = (string)dr["TP8_Index2_Name_E"];
                // The division data and both limit sets for template 8 are copied as whole byte
                // arrays rather than read as single values.
                CopyArray((Byte [])dr["TP8_Ne_Div_Data"],   tInfo.m_arNeDivData);   //TP8_Ne_Div_Data
                CopyArray((Byte [])dr["TP8_Upper_Limit"],   tInfo.m_arUpperLimit);  //TP8_Upper_Limit
                CopyArray((Byte [])dr["TP8_Lower_Limit"],   tInfo.m_arLowerLimit ); //TP8_Lower_Limit
            }
            //---テンプレート9------
            if (mInfo.m_arSettingType[8] != 0)
            {
                // Template 9 reads each Ne, time and gear range as an unsigned byte pair, followed
                // by five Japanese and English item names.
                Template9Info tInfo = info.m_Tp9;
                tInfo.m_nNeLowerLimit   = (byte)dr["TP9_Ne_Lower_Limit"];
                tInfo.m_nNeUpperLimit   = (byte)dr["TP9_Ne_Upper_Limit"];
                tInfo.m_nTimeLowerLimit = (byte)dr["TP9_Time_Lower_Limit"];
                tInfo.m_nTimeUpperLimit = (byte)dr["TP9_Time_Upper_Limit"];
                tInfo.m_nGearLowerLimit = (byte)dr["TP9_Gear_Lower_Limit"];
                tInfo.m_nGearUpperLimit = (byte)dr["TP9_Gear_Upper_Limit"];
                tInfo.m_strTabName_J    = (string)dr["TP9_Tab_Name_J"];
                tInfo.m_strTabName_E    = (string)dr["TP9_Tab_Name_E"];
                tInfo.m_strItemName1_J  = (string)dr["TP9_Item1_Name_J"];
                tInfo.m_strItemName1_E  = (string)dr["TP9_Item1_Name_E"];
                tInfo.m_strItemName2_J  = (string)dr["TP9_Item2_Name_J"];
                tInfo.m_strItemName2_E  = (string)dr["TP9_Item2_Name_E"];
                tInfo.m_strItemName3_J  = (string)dr["TP9_Item3_Name_J"];
                tInfo.m_strItemName3_E  = (string)dr["TP9_Item3_Name_E"];
                tInfo.m_strItemName4_J  = (string)dr["TP9_Item4_Name_J"];
                tInfo.m_strItemName4_E  = (string)dr["TP9_Item4_Name_E"];
                tInfo.m_strItemName5_J  = (string)dr["TP9_Item5_Name_J"];
                tInfo.m_strItemName5_E  = (string)dr["TP9_Item5_Name_E"];
            }
            // Reaching this point means the row was found and every enabled template was read
            // without a cast failure outside the template 2 extras block.
            return true;
        }

        //Information ディリート
        static bool DeleteInformation(int nMacId)
        {
            // Deletes every MachineInfo row with the given ID. It returns true only when at least
            // one row was removed.
            string sql = "DELETE FROM MachineInfo WHERE Mac_ID = @Mac_ID ";
            command.CommandText = sql;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", nMacId);     //MAC-ID
            try
            {
                // ExecuteNonQuery returns the affected row count, so 0 means no row had this ID.
                if (command.ExecuteNonQuery() == 0)
                {
                    return false;
                }
            } 
            catch (Exception)
            {
                // Any database error is reduced to a false result, and the exception detail is
                // discarded.
                return false;
            }

            return true;
        }
        //データインサート
        static bool InsertSettingData(SettingData sData, Information info)
        {
            //--- std->byte 整形
            Byte[] seting = info.m_Mac.m_arSettingType;
            // Builds one INSERT whose column list (sql) and VALUES list (val) grow side by side.
            // Each enabled template appends the same number of names, in the same order, to both
            // strings and adds a matching parameter, so a new column must be added in all three
            // places. info supplies the counts and enabled flags, so it must describe the same
            // machine as sData.
            byte nNeNum = info.m_Com.m_nNeNum;
            byte nThNum = info.m_Com.m_nThNum;
            // The map size is (Ne count + 2) × (Th count + 2); with nNeNum 14 and nThNum 8 that is
            // 16 × 10 = 160. The product is cast to byte, so in the default unchecked context a
            // result above 255 wraps; for example, 16 × 16 = 256 becomes 0.
            byte nTableNum = (byte)((nNeNum + 2) * (nThNum + 2));
            byte nNeDivNum = info.m_Tp8.m_nNeDivNum;

            //--- 共通テンプレート追加部分
            CommonData cData = sData.m_Com;
            Byte[] nNeGridData = SliceArray(cData.m_arNeGridData, nNeNum);
            Byte[] nThGridData = SliceArray(cData.m_arThGridData, nThNum);
            string sql =   "INSERT SettingData(Mac_ID, Set_ID, Data_Name, Comment, Data_Date, Ne_Grid_Data, Th_Grid_Data";
            string val =   "VALUES( @Mac_ID, @Set_ID, @DataName, @Comment, @Date, @NeGrid, @ThGrid";

            // Clears parameters from whichever statement last used the shared command before this
            // insert's parameters are added.
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", cData.m_nMacId);             //MAC-ID
            command.Parameters.AddWithValue("@Set_ID", cData.m_nSetId);             //Setting-ID
            command.Parameters.AddWithValue("@DataName", cData.DataName);           //Data Name
            command.Parameters.AddWithValue("@Comment", cData.Comment);             //Comment
            // The date and binary parameters get explicit types and maximum sizes: 16 bytes for
            // the NE grid, 10 for the TH grid, 255 for each map, 18 for the template 3 table and 4
            // for the template 8 table.
            command.Parameters.Add("@Date", System.Data.SqlDbType.DateTime);
            command.Parameters["@Date"].Value = cData.m_dtDataDate;                 //Date
            command.Parameters.Add("@NeGrid", System.Data.SqlDbType.VarBinary, 16); 
            command.Parameters["@NeGrid"].Value = nNeGridData;       //NE Grid Data
            command.Parameters.Add("@ThGrid", System.Data.SqlDbType.VarBinary, 10);
            command.Parameters["@ThGrid"].Value = nThGridData;       //TH GridData
            //--- テンプレート1追加分
            if (seting[0] != 0)
            {
                // Only templates flagged nonzero in m_arSettingType add columns. A disabled
                // template's columns are not supplied in this INSERT at all.
                Template1Data t1Data = sData.m_Tp1;
                sbyte[] nMap1Data = SliceArray(t1Data.m_arMap1Data, nTableNum);
                sbyte[] nMap2Data = SliceArray(t1Data.m_arMap2Data, nTableNum);
                sql += ", TP1_Map1_Data, TP1_Map2_Data";
                val += ", @Tp1Map1, @Tp1Map2";
                command.Parameters.Add("@Tp1Map1", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp1Map1"].Value = nMap1Data;       //TP1 Map Data
                command.Parameters.Add("@Tp1Map2", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp1Map2"].Value = nMap2Data;       //TP1 Map Data
            }
            //--- テンプレート2追加分
            if (seting[1] != 0)
            {
                Template2Data t2Data = sData.m_Tp2;
                sbyte[] nMap1Data = SliceArray(t2Data.m_arMap1Data, nTableNum);
                sbyte[] nMap2Data = SliceArray(t2Data.m_arMap2Data, nTableNum);
                sbyte[] nMap3Data = SliceArray(t2Data.m_arMap3Data, nTableNum);
                sbyte[] nMap4Data = SliceArray(t2Data.m_arMap4Data, nTableNum);
                sql += ", TP2_Map1_Data, TP2_Map2_Data, TP2_Map3_Data, TP2_Map4_Data";
                val += ", @Tp2Map1, @Tp2Map2, @Tp2Map3, @Tp2Map4";
                command.Parameters.Add("@Tp2Map1", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp2Map1"].Value = nMap1Data;       //TP2 Map1 Data
                command.Parameters.Add("@Tp2Map2", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp2Map2"].Value = nMap2Data;       //TP2 Map2 Data
                command.Parameters.Add("@Tp2Map3", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp2Map3"].Value = nMap3Data;       //TP2 Map3 Data
                command.Parameters.Add("@Tp2Map4", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp2Map4"].Value = nMap4Data;       //TP2 Map4 Data
            }
            //--- テンプレート3追加分
            if (seting[2] != 0)
            {
                Template3Data t3Data = sData.m_Tp3;

                // Template 3 stores one row of nNeNum + 2 entries, for example 16 when nNeNum is
                // 14. The sum is cast to byte before it is passed to SliceArray.
                sbyte[] nTableData = SliceArray(t3Data.m_arTableData, (byte)(nNeNum+2));
                sql += ", TP3_Table_Data";
                val += ", @Tp3Tbl" ;
                command.Parameters.Add("@Tp3Tbl", System.Data.SqlDbType.VarBinary, 18);
                command.Parameters["@Tp3Tbl"].Value = nTableData;       //TP3 Table Data
            }
            //--- テンプレート4追加分
            if (seting[3] != 0)
            {
                // Templates 4 to 7 each store one scalar through AddWithValue, so the parameter's
                // database type is inferred from the field's runtime type.
                Template4Data t4Data = sData.m_Tp4;
                sql += ", TP4_Item_Data";
                val += ", @TP4_Item_Data ";
                command.Parameters.AddWithValue("@TP4_Item_Data", t4Data.m_nItemData);
            }
            //--- テンプレート5追加分
            if (seting[4] != 0)
            {
                Template5Data t5Data = sData.m_Tp5;
                sql += ", TP5_Item_Data";
                val += ", @TP5_Item_Data ";
                command.Parameters.AddWithValue("@TP5_Item_Data", t5Data.m_nItemData);
            }
            //--- テンプレート6追加分
            if (seting[5] != 0)
            {
                Template6Data t6Data = sData.m_Tp6;
                sql += ", TP6_Sel_Data";
                val += ", @TP6_Sel_Data ";
                command.Parameters.AddWithValue("@TP6_Sel_Data", t6Data.m_nSelData);
            }
            //--- テンプレート7追加分
            if (seting[6] != 0)
            {
                Template7Data t7Data = sData.m_Tp7;
                sql += ", TP7_Item_Data";
                val += ", @TP7_Item_Data ";
                command.Parameters.AddWithValue("@TP7_Item_Data", t7Data.m_nItemData);
            }
            //--- テンプレート8追加分
            if (seting[7] != 0)
            {
                Template8Data t8Data = sData.m_Tp8;
                // The template 8 table length is the division count that SelectInformation loaded
                // into info.m_Tp8, not the Ne grid count.
                sbyte[] nTableData = SliceArray(t8Data.m_arTableData, nNeDivNum);
                sql += ", TP8_Table_Data";
                val += ", @Tp8Tbl";
                command.Parameters.Add("@Tp8Tbl", System.Data.SqlDbType.VarBinary, 4);
                command.Parameters["@Tp8Tbl"].Value = nTableData;       //TP8 Table Data
            }
            //--- テンプレート9追加分
            if (seting[8] != 0)
            {
                Template9Data t9Data = sData.m_Tp9;
                // Column names and placeholders match one for one, including Upper_Gear before
                // Lower_Gear.
                sql +=  ", TP9_STM_Lower_Ne, TP9_STM_Upper_Ne, TP9_STM_Time, TP9_STM_Upper_Gear, TP9_STM_Lower_Gear";
                val +=  ", @TP9_STM_Lower_Ne, @TP9_STM_Upper_Ne, @TP9_STM_Time, @TP9_STM_Upper_Gear, @TP9_STM_Lower_Gear";
                // The template 9 values are bound as their ToString text here, while
                // UpdateSettingData binds the same fields as raw values.
                command.Parameters.AddWithValue("@TP9_STM_Lower_Ne",    t9Data.m_nSTM_LowerNe.ToString());
                command.Parameters.AddWithValue("@TP9_STM_Upper_Ne",    t9Data.m_nSTM_UpperNe.ToString());
                command.Parameters.AddWithValue("@TP9_STM_Time",        t9Data.m_nSTM_Time.ToString());
                command.Parameters.AddWithValue("@TP9_STM_Upper_Gear",  t9Data.m_nSTM_UpperGear.ToString());
                command.Parameters.AddWithValue("@TP9_STM_Lower_Gear",  t9Data.m_nSTM_LowerGear.ToString());
            }
            // Both lists are closed only after every optional template has appended to them. The
            // final text is the column list followed by the VALUES list.
            sql += ") ";
            val += ");";
            command.CommandText = sql + val;
            try
            {
                // If the insert throws, the method returns false before any identity is fetched.
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }
            // GetAutoIdentity supplies the new Data_ID, which is stored back into sData so that
            // UpdateSettingData can later target this row. A result of -1 is treated as failure
            // even though the insert itself has already run.
            sData.m_Com.m_nDataId = GetAutoIdentity();
            if (sData.m_Com.m_nDataId == -1)
            {
                return false;
            }
            return true;
        }
        //データUPDATE
        static bool UpdateSettingData(SettingData sData, Information info)
        {
            //--- std->byte 整形
            Byte[] seting   = info.m_Mac.m_arSettingType;
            // Rewrites the variable columns of the one SettingData row whose Data_ID equals
            // sData.m_Com.m_nDataId; Mac_ID and Set_ID are left unchanged. The enabled templates
            // and array lengths come from info exactly as in InsertSettingData, so the two methods
            // must stay in step on columns and sizes.
            byte nNeNum = info.m_Com.m_nNeNum;
            byte nThNum = info.m_Com.m_nThNum;
            // Uses the same byte-cast map size as the insert; for example, 4 Ne and 4 Th points
            // give 6 × 6 = 36 entries.
            byte nTableNum = (byte)((nNeNum + 2) * (nThNum + 2));
            byte nNeDivNum = info.m_Tp8.m_nNeDivNum;

            //--- 共通テンプレート追加部分
            CommonData cData = sData.m_Com;
            Byte[] nNeGridData = SliceArray(cData.m_arNeGridData, nNeNum);
            Byte[] nThGridData = SliceArray(cData.m_arThGridData, nThNum);
            // Each enabled template appends ", column = @param" pairs to this SET list. A template
            // whose flag byte is zero leaves its stored columns untouched.
            string sql = "UPDATE SettingData SET Data_Name = @DataName , Data_Date = @Date , Comment = @Comment , Ne_Grid_Data = @NeGrid, Th_Grid_Data = @ThGrid";

            // The shared command still holds the previous statement's parameters, so they are
            // cleared before this update's parameters are added.
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@DataName", cData.DataName);           //Data Name
            command.Parameters.Add("@Date", System.Data.SqlDbType.DateTime);
            command.Parameters["@Date"].Value = cData.m_dtDataDate;                 //Date
            command.Parameters.AddWithValue("@Comment", cData.Comment);             //Comment
            command.Parameters.Add("@NeGrid", System.Data.SqlDbType.VarBinary, 16);
            command.Parameters["@NeGrid"].Value = nNeGridData;       //NE Grid Data
            command.Parameters.Add("@ThGrid", System.Data.SqlDbType.VarBinary, 10);
            command.Parameters["@ThGrid"].Value = nThGridData;       //TH GridData
            //--- テンプレート1追加分
            if (seting[0] != 0)
            {
                Template1Data t1Data = sData.m_Tp1;
                sbyte[] nMap1Data = SliceArray(t1Data.m_arMap1Data, nTableNum);
                sbyte[] nMap2Data = SliceArray(t1Data.m_arMap2Data, nTableNum);
                sql += ", TP1_Map1_Data = @Tp1Map1, TP1_Map2_Data = @Tp1Map2";
                command.Parameters.Add("@Tp1Map1", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp1Map1"].Value = nMap1Data;       //TP1 Map1 Data
                command.Parameters.Add("@Tp1Map2", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp1Map2"].Value = nMap2Data;       //Tp1 Map2 Data
            }
            //--- テンプレート2追加分
            if (seting[1] != 0)
            {
                Template2Data t2Data = sData.m_Tp2;
                sbyte[] nMap1Data = SliceArray(t2Data.m_arMap1Data, nTableNum);
                sbyte[] nMap2Data = SliceArray(t2Data.m_arMap2Data, nTableNum);
                sbyte[] nMap3Data = SliceArray(t2Data.m_arMap3Data, nTableNum);
                sbyte[] nMap4Data = SliceArray(t2Data.m_arMap4Data, nTableNum);
                sql += ", TP2_Map1_Data = @Tp2Map1, TP2_Map2_Data = @Tp2Map2, TP2_Map3_Data = @Tp2Map3, TP2_Map4_Data = @Tp2Map4";
                command.Parameters.Add("@Tp2Map1", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp2Map1"].Value = nMap1Data;       //TP2 Map1 Data
                command.Parameters.Add("@Tp2Map2", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp2Map2"].Value = nMap2Data;       //TP2 Map2 Data
                command.Parameters.Add("@Tp2Map3", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp2Map3"].Value = nMap3Data;       //TP2 Map3 Data
                command.Parameters.Add("@Tp2Map4", System.Data.SqlDbType.VarBinary, 255);
                command.Parameters["@Tp2Map4"].Value = nMap4Data;       //TP2 Map4 Data
            }
            //--- テンプレート3追加分
            if (seting[2] != 0)
            {
                Template3Data t3Data = sData.m_Tp3;

                // The template 3 length is nNeNum + 2, as in the insert, and is bound with the
                // same 18-byte parameter size.
                sbyte[] nTableData = SliceArray(t3Data.m_arTableData, (byte)(nNeNum + 2));
                sql += ", TP3_Table_Data = @Tp3Tbl";
                command.Parameters.Add("@Tp3Tbl", System.Data.SqlDbType.VarBinary, 18);
                command.Parameters["@Tp3Tbl"].Value = nTableData;       //TP3 Table Data
            }
            //--- テンプレート4追加分
            if (seting[3] != 0)
            {
                Template4Data t4Data = sData.m_Tp4;
                sql += ", TP4_Item_Data = @TP4_Item_Data ";
                command.Parameters.AddWithValue("@TP4_Item_Data", t4Data.m_nItemData);
            }
            //--- テンプレート5追加分
            if (seting[4] != 0)
            {
                Template5Data t5Data = sData.m_Tp5;
                sql += ", TP5_Item_Data = @TP5_Item_Data ";
                command.Parameters.AddWithValue("@TP5_Item_Data", t5Data.m_nItemData);
            }
            //--- テンプレート6追加分
            if (seting[5] != 0)
            {
                Template6Data t6Data = sData.m_Tp6;
                sql += ", TP6_Sel_Data = @TP6_Sel_Data ";
                command.Parameters.AddWithValue("@TP6_Sel_Data", t6Data.m_nSelData);
            }
            //--- テンプレート7追加分
            if (seting[6] != 0)
            {
                Template7Data t7Data = sData.m_Tp7;
                sql += ", TP7_Item_Data = @TP7_Item_Data ";
                command.Parameters.AddWithValue("@TP7_Item_Data", t7Data.m_nItemData);
            }
            //--- テンプレート8追加分
            if (seting[7] != 0)
            {
                Template8Data t8Data = sData.m_Tp8;
                // As in the insert, the template 8 table length is the division count from
                // info.m_Tp8, bound with a 4-byte parameter size.
                sbyte[] nTableData = SliceArray(t8Data.m_arTableData, nNeDivNum);
                sql += ", TP8_Table_Data = @Tp8Tbl";
                command.Parameters.Add("@Tp8Tbl", System.Data.SqlDbType.VarBinary, 4);
                command.Parameters["@Tp8Tbl"].Value = nTableData;       //TP8 Table Data
            }
            //--- テンプレート9追加分
            if (seting[8] != 0)
            {
                Template9Data t9Data = sData.m_Tp9;
                sql += ", TP9_STM_Lower_Ne = @TP9_STM_Lower_Ne , TP9_STM_Upper_Ne = @TP9_STM_Upper_Ne , TP9_STM_Time = @TP9_STM_Time , TP9_STM_Upper_Gear = @TP9_STM_Upper_Gear , TP9_STM_Lower_Gear = @TP9_STM_Lower_Gear ";
                // The template 9 values are bound here with their own runtime types, unlike the
                // string text the insert uses.
                command.Parameters.AddWithValue("@TP9_STM_Lower_Ne", t9Data.m_nSTM_LowerNe);
                command.Parameters.AddWithValue("@TP9_STM_Upper_Ne", t9Data.m_nSTM_UpperNe);
                command.Parameters.AddWithValue("@TP9_STM_Time", t9Data.m_nSTM_Time);
                command.Parameters.AddWithValue("@TP9_STM_Upper_Gear", t9Data.m_nSTM_UpperGear);
                command.Parameters.AddWithValue("@TP9_STM_Lower_Gear", t9Data.m_nSTM_LowerGear);
            }
            // The WHERE clause is appended last so that it follows every SET item. @Data_ID is
            // whatever ID sData carries, normally the one GetAutoIdentity stored after the insert.
            sql += " WHERE Data_ID = @Data_ID  ";
            command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
            command.CommandText = sql;
            try
            {
                // Zero affected rows means no row had that Data_ID, and this is reported as false,
                // the same as a thrown exception.
                if (command.ExecuteNonQuery() == 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
