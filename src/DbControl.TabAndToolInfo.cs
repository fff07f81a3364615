using System;
using System.Data;
using System.Data.SqlServerCe;

namespace TorsaRo
{
    /// <summary>
    /// DB操作系コントロールクラス
    /// </summary>
    public partial class DbControl
    {
        /// <summary>
        /// TabInsert情報をDBに保存
        /// </summary>
        /// <param name="newMac">変更されたマシン情報</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool InsertTabInsertInfo(FST_Data newMac)
        {
            try
            {
                int macID = newMac.m_Info.m_Mac.m_nMacId;
                TabInsertInfo newTabOrder = newMac.tabInsertInfo;

                // テーブルが無かった場合は作成する
                if (!CheckDbFromExist(DB_TABINSERT))
                {
                    DbControl.command.CommandText = String.Format("CREATE TABLE {0}(Mac_ID int NOT NULL, EXCType binary({1}), GENMAP binary({2}), GENTable binary({3}), GENSing binary({4}), GENRadio binary({5}),GENTableEx binary({6}),GENSingEx binary({7}))",
                                                                  DB_TABINSERT, 9, 50, 20, 10, 20, 20, 20);
                }
                DbControl.command.ExecuteNonQuery();
                // テーブルにデータを挿入
                String sql_tabOrder = String.Format("INSERT {0}(Mac_ID, EXCType, GENMAP, GENTable, GENSing, GENRadio, GENTableEx, GENSingEx) ", DB_TABINSERT);
                String sql_valueTabOrder = "VALUES(@macID, @excType, @genMap, @genTable, @genSing, @genRadio, @genTableEx, @genSingEx)";

                // SQLパラメータ生成
                DbControl.command.Parameters.Clear();

                DbControl.command.Parameters.Add("@macID", SqlDbType.Int, 4);
                DbControl.command.Parameters["@macID"].Value = macID;

                DbControl.command.Parameters.Add("@excType", SqlDbType.Binary, 9);
                DbControl.command.Parameters["@excType"].Value = newTabOrder.istEXCType;



                DbControl.command.Parameters.Add("@genMap", SqlDbType.Binary, 50);
                DbControl.command.Parameters["@genMap"].Value = newTabOrder.istGENMAP;

                DbControl.command.Parameters.Add("@genTable", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genTable"].Value = newTabOrder.istGENTable;

                DbControl.command.Parameters.Add("@genSing", SqlDbType.Binary, 10);
                DbControl.command.Parameters["@genSing"].Value = newTabOrder.istGENSing;

                DbControl.command.Parameters.Add("@genRadio", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genRadio"].Value = newTabOrder.istGENRadio;


                DbControl.command.Parameters.Add("@genTableEx", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genTableEx"].Value = newTabOrder.istGENTableEx;

                DbControl.command.Parameters.Add("@genSingEx", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genSingEx"].Value = newTabOrder.istGENSingEx;

                DbControl.command.CommandText = sql_tabOrder + sql_valueTabOrder;
                DbControl.command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #if (DEBUG)
                {
                    MessageBox.Instance.MsgInfo("InsertTabInsertInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace  + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return true;
        }

        /// <summary>
        /// TabOrder情報をDBから取得
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SelectTabOrderInfo(FST_Data selectMac)
        {
            try
            {
                // テーブルが無かったらfalseを返す
                if (!CheckDbFromExist(DB_TABORDER))
                {
                    return false;
                }
                // Macデータ取得
                int macID = selectMac.m_Info.m_Mac.m_nMacId;
                TabInitInfo newTabOrder = selectMac.m_TabOrder;
                string command_string = "SELECT * FROM TabOrderInfo WHERE Mac_ID = @Mac_ID ";
                DbControl.command.CommandText = command_string;
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);
                DataSet originalDS = new DataSet();
                DbControl.adapter.Fill(originalDS);
                if (originalDS.Tables[0].Rows.Count > 0)
                {
                    DataRow selectDataRow = originalDS.Tables[0].Rows[0];
                    // テーブルの情報を返す
                    newTabOrder.m_arEXCType = (byte[])((byte[])selectDataRow["EXCType"]).Clone();
                    newTabOrder.m_arGENMAP = (byte[])((byte[])selectDataRow["GENMAP"]).Clone();
                    newTabOrder.m_arGENTable = (byte[])((byte[])selectDataRow["GENTable"]).Clone();
                    newTabOrder.m_arGENSing = (byte[])((byte[])selectDataRow["GENSing"]).Clone();
                    newTabOrder.m_arGENRadio = (byte[])((byte[])selectDataRow["GENRadio"]).Clone();

                    if (originalDS.Tables[0].Columns.Contains("GENTableEx") && System.DBNull.Value.Equals(selectDataRow["GENTableEx"]) == false)
                        newTabOrder.m_arGENTableEx = (byte[])((byte[])selectDataRow["GENTableEx"]).Clone();

                    if (originalDS.Tables[0].Columns.Contains("GENSingEx") && System.DBNull.Value.Equals(selectDataRow["GENSingEx"]) == false)
                        newTabOrder.m_arGENSingEx = (byte[])((byte[])selectDataRow["GENSingEx"]).Clone();

                    return true;
                }
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("SelectTabOrderInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return false;
        }

        /// <summary>
        /// TabInsertInfo情報をDBから取得
        /// </summary>
        /// <param name="selectMac">変更されたマシン情報</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SelectTabInsertInfo(FST_Data selectMac)
        {
            try
            {
                // テーブルが無かったらfalseを返す
                if (!CheckDbFromExist(DB_TABINSERT))
                {
                    return false;
                }
                // Macデータ取得
                int macID      = selectMac.m_Info.m_Mac.m_nMacId;
                TabInsertInfo newTabOrder = selectMac.tabInsertInfo;
                DataSet originalDS = new DataSet();
                string command_string = string.Format("SELECT * FROM {0} WHERE Mac_ID = @Mac_ID ", DbControl.DB_TABINSERT);
                DbControl.command.CommandText = command_string;
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);
                DbControl.adapter.Fill(originalDS);
                if (originalDS.Tables[0].Rows.Count > 0)
                {
                    DataRow selectDataRow = originalDS.Tables[0].Rows[0];
                    // 現データとして返す
                    newTabOrder.istEXCType = (byte[])((byte[])selectDataRow["EXCType"]).Clone();
                    newTabOrder.istGENMAP = (byte[])((byte[])selectDataRow["GENMAP"]).Clone();
                    newTabOrder.istGENTable = (byte[])((byte[])selectDataRow["GENTable"]).Clone();
                    newTabOrder.istGENSing = (byte[])((byte[])selectDataRow["GENSing"]).Clone();
                    newTabOrder.istGENRadio = (byte[])((byte[])selectDataRow["GENRadio"]).Clone();
                    newTabOrder.istGENTableEx = (byte[])((byte[])selectDataRow["GENTableEx"]).Clone();
                    newTabOrder.istGENSingEx = (byte[])((byte[])selectDataRow["GENSingEx"]).Clone();

                    return true;
                }
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("SelectTabInsertInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return false;
        }


        /// <summary>
        /// TabOrder情報が存在するかチェック
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        private static bool CheckTabOrderInfoIsExist(FST_Data selectMac)
        {
            try
            {
                // Macデータ取得
                int macID = selectMac.m_Info.m_Mac.m_nMacId;
                // 検索文
                string command_string = "SELECT * FROM TabOrderInfo WHERE Mac_ID = @Mac_ID";
                DbControl.command.CommandText = command_string;
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);
                DataSet originalDS = new DataSet();
                DbControl.adapter.Fill(originalDS);

                // 検索結果があった場合はtrueを返す
                if (originalDS.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("CheckTabOrderInfoIsExist failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
        }

        /// <summary>
        /// TabOrder情報を更新
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        /// <returns>true:成功false:失敗</returns>
        private static bool UpdateTabOrderInfo(FST_Data selectMac)
        {
            try
            {
                // データ取得
                TabInitInfo newTabOrder = selectMac.m_TabOrder;
                int macID = selectMac.m_Info.m_Mac.m_nMacId;

                // TabExに関して後から追加された場合はカラム追加する
                if (AddColumnToTable(DB_TABORDER, "GENTableEx", String.Format("binary({0})", 20)))
                {
                    AlterColumnTypeToTable(DB_TABORDER, "GENTableEx", String.Format("binary({0})", 20));
                }

                // SingExに関して後から追加された場合はカラム追加する
                if (AddColumnToTable(DB_TABORDER, "GENSingEx", String.Format("binary({0})", 20)))
                {
                    AlterColumnTypeToTable(DB_TABORDER, "GENSingEx", String.Format("binary({0})", 20));
                }

                // TabOrder情報更新
                String sql_tabOrder = "UPDATE TabOrderInfo SET EXCType = @ExcType, GENMAP = @GenMap, GENTable = @GenTable, GENSing = @GenSing, GENRadio = @GenRadio, GENTableEx = @GenTableEx, GENSingEx = @GENSingEx WHERE Mac_ID = @Mac_ID ";
                DbControl.command.CommandText = sql_tabOrder;
                // SQLパラメータ生成
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@ExcType", newTabOrder.m_arEXCType);
                DbControl.command.Parameters.AddWithValue("@GenMap", newTabOrder.m_arGENMAP);
                DbControl.command.Parameters.AddWithValue("@GenTable", newTabOrder.m_arGENTable);
                DbControl.command.Parameters.AddWithValue("@GenSing", newTabOrder.m_arGENSing);
                DbControl.command.Parameters.AddWithValue("@GenRadio", newTabOrder.m_arGENRadio);
                DbControl.command.Parameters.AddWithValue("@GenTableEx", newTabOrder.m_arGENTableEx);
                DbControl.command.Parameters.AddWithValue("@GenSingEx", newTabOrder.m_arGENSingEx);
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);

                DbControl.command.CommandText = sql_tabOrder;
                DbControl.command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("UpdateTabOrderInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return true;
        }


        /// <summary>
        /// TabOrder情報をDBに保存
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SetTabOrderToDb(FST_Data selectMac)
        {
            // テーブルが無かった場合は新規作成する
            if (!CheckDbFromExist(DB_TABORDER))
            {
                return InsertTabOrderInfo(selectMac);
            }

            // 新規作成
            if (!CheckTabOrderInfoIsExist(selectMac))
            {
                return InsertTabOrderInfo(selectMac);
            }
            // 更新
            else
            {
                return UpdateTabOrderInfo(selectMac);
            }
        }

        /// <summary>
        /// テーブル情報をDBに保存
        /// </summary>
        /// <param name="newMac">変更されたマシン情報</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool InsertTabLocationInfo(FST_Data newMac)
        {
            try
            {
                int macID = newMac.m_Info.m_Mac.m_nMacId;
                TabInitInfo newTabOrder = newMac.m_TabLocation;

                // テーブルが無かった場合は作成する
                if (!CheckTabLocationInfoFromDb())
                {
                    DbControl.command.CommandText = String.Format("CREATE TABLE TabLocationInfo(Mac_ID int NOT NULL, EXCType binary({0}), GENMAP binary({1}), GENTable binary({2}), GENSing binary({3}), GENRadio binary({4}),GENTableEx binary({5}),GENSingEx binary({6}) )",
                                                                  9, 50, 20, 10, 20, 20, 20);
                    DbControl.command.ExecuteNonQuery();
                }
                else
                {
                    if (AddColumnToTable("TabLocationInfo", "GENMAP", String.Format("binary({0})", 50)))
                    {
                        AlterColumnTypeToTable("TabLocationInfo", "GENMAP", String.Format("binary({0})", 50));
                    }

                    if (AddColumnToTable("TabLocationInfo", "GENRadio", String.Format("binary({0})", 20)))
                    {
                        AlterColumnTypeToTable("TabLocationInfo", "GENRadio", String.Format("binary({0})", 20));
                    }

                    // TabExに関して後から追加された場合はカラム追加する
                    if (AddColumnToTable("TabLocationInfo", "GENTableEx", String.Format("binary({0})", 20)))
                    {
                        AlterColumnTypeToTable("TabLocationInfo", "GENTableEx", String.Format("binary({0})", 20));
                    }

                    // SingExに関して後から追加された場合はカラム追加する
                    if (AddColumnToTable("TabLocationInfo", "GENSingEx", String.Format("binary({0})", 20)))
                    {
                        AlterColumnTypeToTable("TabLocationInfo", "GENSingEx", String.Format("binary({0})", 20));
                    }
                }

                // テーブルにデータを挿入
                String sql_Location = "INSERT TabLocationInfo(Mac_ID, EXCType, GENMAP, GENTable, GENSing, GENRadio, GENTableEx, GENSingEx) ";
                String sql_valueLocation = "VALUES(@macID, @excType, @genMap, @genTable, @genSing, @genRadio, @genTableEx, @genSingEx)";
                // SQLパラメータ生成
                DbControl.command.Parameters.Clear();

                DbControl.command.Parameters.Add("@macID", SqlDbType.Int, 4);
                DbControl.command.Parameters["@macID"].Value = macID;

                DbControl.command.Parameters.Add("@excType", SqlDbType.Binary, 9);
                DbControl.command.Parameters["@excType"].Value = newTabOrder.m_arEXCType;



                DbControl.command.Parameters.Add("@genMap", SqlDbType.Binary, 50);
                DbControl.command.Parameters["@genMap"].Value = newTabOrder.m_arGENMAP;

                DbControl.command.Parameters.Add("@genTable", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genTable"].Value = newTabOrder.m_arGENTable;

                DbControl.command.Parameters.Add("@genSing", SqlDbType.Binary, 10);
                DbControl.command.Parameters["@genSing"].Value = newTabOrder.m_arGENSing;

                DbControl.command.Parameters.Add("@genRadio", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genRadio"].Value = newTabOrder.m_arGENRadio;


                DbControl.command.Parameters.Add("@genTableEx", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genTableEx"].Value = newTabOrder.m_arGENTableEx;

                DbControl.command.Parameters.Add("@genSingEx", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genSingEx"].Value = newTabOrder.m_arGENSingEx;

                DbControl.command.CommandText = sql_Location + sql_valueLocation;
                DbControl.command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("InsertTabLocationInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return true;
        }

        /// <summary>
        /// TabLocationInfo情報をDBから取得
        /// </summary>
        /// <param name="selectMac">変更されたマシン情報</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SelectTabLocationInfo(FST_Data selectMac)
        {
            try
            {
                // テーブルが無かったらfalseを返す
                if (!CheckTabLocationInfoFromDb())
                {
                    return false;
                }
                // Macデータ取得
                int macID = selectMac.m_Info.m_Mac.m_nMacId;
                TabInitInfo newTabLocation = selectMac.m_TabLocation;
                DataSet originalDS = new DataSet();
                string command_string = "SELECT * FROM TabLocationInfo WHERE Mac_ID = @Mac_ID ";
                DbControl.command.CommandText = command_string;
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);
                DbControl.adapter.Fill(originalDS);
                if (originalDS.Tables[0].Rows.Count > 0)
                {
                    DataRow selectDataRow = originalDS.Tables[0].Rows[0];
                    // テーブルの情報を返す
                    newTabLocation.m_arEXCType = (byte[])((byte[])selectDataRow["EXCType"]).Clone();
                    newTabLocation.m_arGENMAP = (byte[])((byte[])selectDataRow["GENMAP"]).Clone();
                    newTabLocation.m_arGENTable = (byte[])((byte[])selectDataRow["GENTable"]).Clone();
                    newTabLocation.m_arGENSing = (byte[])((byte[])selectDataRow["GENSing"]).Clone();
                    newTabLocation.m_arGENRadio = (byte[])((byte[])selectDataRow["GENRadio"]).Clone();

                    if (originalDS.Tables[0].Columns.Contains("GENTableEx") && System.DBNull.Value.Equals(selectDataRow["GENTableEx"]) == false)
                        newTabLocation.m_arGENTableEx = (byte[])((byte[])selectDataRow["GENTableEx"]).Clone();

                    if (originalDS.Tables[0].Columns.Contains("GENSingEx") && System.DBNull.Value.Equals(selectDataRow["GENSingEx"]) == false)
                        newTabLocation.m_arGENSingEx = (byte[])((byte[])selectDataRow["GENSingEx"]).Clone();

                    return true;
                }
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("SelectTabLocationInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return false;
        }


        /// <summary>
        /// Location情報が存在するかチェック
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        private static bool CheckTabLocationInfoIsExist(FST_Data selectMac)
        {
            try
            {
                // Macデータ取得
                int macID = selectMac.m_Info.m_Mac.m_nMacId;
                // 検索文
                string command_string = "SELECT * FROM TabLocationInfo WHERE Mac_ID = @Mac_ID";
                DbControl.command.CommandText = command_string;
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);
                DataSet originalDS = new DataSet();
                DbControl.adapter.Fill(originalDS);

                // 検索結果があった場合はtrueを返す
                if (originalDS.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("CheckTabLocationInfoIsExist failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
        }

        /// <summary>
        /// Location情報を更新
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        /// <returns>true:成功false:失敗</returns>
        private static bool UpdateTabLocationInfo(FST_Data selectMac)
        {
            try
            {
                // データ取得
                TabInitInfo newTabLocation = selectMac.m_TabLocation;
                int macID = selectMac.m_Info.m_Mac.m_nMacId;

                // TabExに関して後から追加された場合はカラム追加する
                if (AddColumnToTable("TabLocationInfo", "GENTableEx", String.Format("binary({0})", 20)))
                {
                    AlterColumnTypeToTable("TabLocationInfo", "GENTableEx", String.Format("binary({0})", 20));
                }

                // SingExに関して後から追加された場合はカラム追加する
                if (AddColumnToTable("TabLocationInfo", "GENSingEx", String.Format("binary({0})", 20)))
                {
                    AlterColumnTypeToTable("TabLocationInfo", "GENSingEx", String.Format("binary({0})", 20));
                }

                // Location情報更新
                String sql_Location = "UPDATE TabLocationInfo SET EXCType = @ExcType, GENMAP = @GenMap, GENTable = @GenTable, GENSing = @GenSing, GENRadio = @GenRadio, GENTableEx = @GenTableEx, GENSingEx = @GenSingEx WHERE Mac_ID = @Mac_ID ";
                DbControl.command.CommandText = sql_Location;
                // SQLパラメータ生成
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@ExcType", newTabLocation.m_arEXCType);
                DbControl.command.Parameters.AddWithValue("@GenMap", newTabLocation.m_arGENMAP);
                DbControl.command.Parameters.AddWithValue("@GenTable", newTabLocation.m_arGENTable);
                DbControl.command.Parameters.AddWithValue("@GenSing", newTabLocation.m_arGENSing);
                DbControl.command.Parameters.AddWithValue("@GenRadio", newTabLocation.m_arGENRadio);
                DbControl.command.Parameters.AddWithValue("@GenTableEx", newTabLocation.m_arGENTableEx);
                DbControl.command.Parameters.AddWithValue("@GenSingEx", newTabLocation.m_arGENSingEx);
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);

                DbControl.command.CommandText = sql_Location;
                DbControl.command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("UpdateTabLocationInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return true;
        }


        /// <summary>
        /// TabLocation情報をDBに保存
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SetTabLocationToDb(FST_Data selectMac)
        {
            // テーブルが無かった場合は新規作成する
            if (!CheckTabLocationInfoFromDb())
            {
                return InsertTabLocationInfo(selectMac);
            }

            // 新規作成
            if (!CheckTabLocationInfoIsExist(selectMac))
            {
                return InsertTabLocationInfo(selectMac);
            }
            // 更新
            else
            {
                return UpdateTabLocationInfo(selectMac);
            }
        }

        /// <summary>
        /// TabExport情報をDBに保存
        /// </summary>
        /// <param name="newMac">変更されたマシン情報</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool InsertTabExportInfo(FST_Data newMac)
        {
            try
            {
                int macID = newMac.m_Info.m_Mac.m_nMacId;
                TabInitInfo newTabOrder = newMac.m_TabExport;

                // テーブルが無かった場合は作成する
                if (!CheckTabExportInfoFromDb())
                {
                    DbControl.command.CommandText = String.Format("CREATE TABLE TabExportInfo(Mac_ID int NOT NULL, EXCType binary({0}), GENMAP binary({1}), GENTable binary({2}), GENSing binary({3}), GENRadio binary({4}),GENTableEx binary({5}),GENSingEx binary({6}) )",
                                                                  9, 50, 20, 10, 20, 20, 20);
                    DbControl.command.ExecuteNonQuery();
                }
                else
                {
                    if (AddColumnToTable("TabExportInfo", "GENMAP", String.Format("binary({0})", 50)))
                    {
                        AlterColumnTypeToTable("TabExportInfo", "GENMAP", String.Format("binary({0})", 50));
                    }

                    if (AddColumnToTable("TabExportInfo", "GENRadio", String.Format("binary({0})", 20)))
                    {
                        AlterColumnTypeToTable("TabExportInfo", "GENRadio", String.Format("binary({0})", 20));
                    }

                    // TabExに関して後から追加された場合はカラム追加する
                    if (AddColumnToTable("TabExportInfo", "GENTableEx", String.Format("binary({0})", 20)))
                    {
                        AlterColumnTypeToTable("TabExportInfo", "GENTableEx", String.Format("binary({0})", 20));
                    }

                    // SingExに関して後から追加された場合はカラム追加する
                    if (AddColumnToTable("TabExportInfo", "GENSingEx", String.Format("binary({0})", 20)))
                    {
                        AlterColumnTypeToTable("TabExportInfo", "GENSingEx", String.Format("binary({0})", 20));
                    }
                }

                // テーブルにデータを挿入
                String sql_Export = "INSERT TabExportInfo(Mac_ID, EXCType, GENMAP, GENTable, GENSing, GENRadio, GENTableEx, GENSingEx) ";
                String sql_valueExport = "VALUES(@macID, @excType, @genMap, @genTable, @genSing, @genRadio, @genTableEx, @genSingEx)";
                // SQLパラメータ生成
                DbControl.command.Parameters.Clear();

                DbControl.command.Parameters.Add("@macID", SqlDbType.Int, 4);
                DbControl.command.Parameters["@macID"].Value = macID;

                DbControl.command.Parameters.Add("@excType", SqlDbType.Binary, 9);
                DbControl.command.Parameters["@excType"].Value = newTabOrder.m_arEXCType;



                DbControl.command.Parameters.Add("@genMap", SqlDbType.Binary, 50);
                DbControl.command.Parameters["@genMap"].Value = newTabOrder.m_arGENMAP;

                DbControl.command.Parameters.Add("@genTable", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genTable"].Value = newTabOrder.m_arGENTable;

                DbControl.command.Parameters.Add("@genSing", SqlDbType.Binary, 10);
                DbControl.command.Parameters["@genSing"].Value = newTabOrder.m_arGENSing;

                DbControl.command.Parameters.Add("@genRadio", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genRadio"].Value = newTabOrder.m_arGENRadio;


                DbControl.command.Parameters.Add("@genTableEx", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genTableEx"].Value = newTabOrder.m_arGENTableEx;

                DbControl.command.Parameters.Add("@genSingEx", SqlDbType.Binary, 20);
                DbControl.command.Parameters["@genSingEx"].Value = newTabOrder.m_arGENSingEx;

                DbControl.command.CommandText = sql_Export + sql_valueExport;
                DbControl.command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("InsertTabExportInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return true;
        }

        /// <summary>
        /// TabExportInfo情報をDBから取得
        /// </summary>
        /// <param name="selectMac">変更されたマシン情報</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SelectTabExportInfo(FST_Data selectMac)
        {
            try
            {
                // テーブルが無かったらfalseを返す
                if (!CheckTabExportInfoFromDb())
                {
                    return false;
                }
                // Macデータ取得
                int macID = selectMac.m_Info.m_Mac.m_nMacId;
                TabInitInfo newTabExport = selectMac.m_TabExport;
                DataSet originalDS = new DataSet();
                string command_string = "SELECT * FROM TabExportInfo WHERE Mac_ID = @Mac_ID ";
                DbControl.command.CommandText = command_string;
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);
                DbControl.adapter.Fill(originalDS);
                if (originalDS.Tables[0].Rows.Count > 0)
                {
                    DataRow selectDataRow = originalDS.Tables[0].Rows[0];
                    // テーブルの情報を返す
                    newTabExport.m_arEXCType = (byte[])((byte[])selectDataRow["EXCType"]).Clone();
                    newTabExport.m_arGENMAP = (byte[])((byte[])selectDataRow["GENMAP"]).Clone();
                    newTabExport.m_arGENTable = (byte[])((byte[])selectDataRow["GENTable"]).Clone();
                    newTabExport.m_arGENSing = (byte[])((byte[])selectDataRow["GENSing"]).Clone();
                    newTabExport.m_arGENRadio = (byte[])((byte[])selectDataRow["GENRadio"]).Clone();

                    if (originalDS.Tables[0].Columns.Contains("GENTableEx") && System.DBNull.Value.Equals(selectDataRow["GENTableEx"]) == false)
                        newTabExport.m_arGENTableEx = (byte[])((byte[])selectDataRow["GENTableEx"]).Clone();

                    if (originalDS.Tables[0].Columns.Contains("GENSingEx") && System.DBNull.Value.Equals(selectDataRow["GENSingEx"]) == false)
                        newTabExport.m_arGENSingEx = (byte[])((byte[])selectDataRow["GENSingEx"]).Clone();

                    return true;
                }
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("SelectTabExportInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return false;
        }


        /// <summary>
        /// TabExport情報が存在するかチェック
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        private static bool CheckTabExportInfoIsExist(FST_Data selectMac)
        {
            try
            {
                // Macデータ取得
                int macID = selectMac.m_Info.m_Mac.m_nMacId;
                // 検索文
                string command_string = "SELECT * FROM TabExportInfo WHERE Mac_ID = @Mac_ID";
                DbControl.command.CommandText = command_string;
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);
                DataSet originalDS = new DataSet();
                DbControl.adapter.Fill(originalDS);

                // 検索結果があった場合はtrueを返す
                if (originalDS.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("CheckTabExportInfoIsExist failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
        }


        /// <summary>
        /// TabExportInfo情報を更新
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        /// <returns>true:成功false:失敗</returns>
        private static bool UpdateTabExportInfo(FST_Data selectMac)
        {
            try
            {
                // データ取得
                TabInitInfo newTabOrder = selectMac.m_TabExport;
                int macID = selectMac.m_Info.m_Mac.m_nMacId;

                // TabExに関して後から追加された場合はカラム追加する
                if (AddColumnToTable("TabExportInfo", "GENTableEx", String.Format("binary({0})", 20)))
                {
                    AlterColumnTypeToTable("TabExportInfo", "GENTableEx", String.Format("binary({0})", 20));
                }

                // SingExに関して後から追加された場合はカラム追加する
                if (AddColumnToTable("TabExportInfo", "GENSingEx", String.Format("binary({0})", 20)))
                {
                    AlterColumnTypeToTable("TabExportInfo", "GENSingEx", String.Format("binary({0})", 20));
                }

                // Export情報更新
                String sql_Export = "UPDATE TabExportInfo SET EXCType = @ExcType, GENMAP = @GenMap, GENTable = @GenTable, GENSing = @GenSing, GENRadio = @GenRadio, GENTableEx = @GenTableEx, GENSingEx = @GenSingEx WHERE Mac_ID = @Mac_ID ";
                DbControl.command.CommandText = sql_Export;
                // SQLパラメータ生成
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@ExcType", newTabOrder.m_arEXCType);
                DbControl.command.Parameters.AddWithValue("@GenMap", newTabOrder.m_arGENMAP);
                DbControl.command.Parameters.AddWithValue("@GenTable", newTabOrder.m_arGENTable);
                DbControl.command.Parameters.AddWithValue("@GenSing", newTabOrder.m_arGENSing);
                DbControl.command.Parameters.AddWithValue("@GenRadio", newTabOrder.m_arGENRadio);
                DbControl.command.Parameters.AddWithValue("@GenTableEx", newTabOrder.m_arGENTableEx);
                DbControl.command.Parameters.AddWithValue("@GenSingEx", newTabOrder.m_arGENSingEx);
                DbControl.command.Parameters.AddWithValue("@Mac_ID", macID);

                DbControl.command.CommandText = sql_Export;
                DbControl.command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("UpdateTabExportInfo failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return true;
        }


        /// <summary>
        /// TabExport情報をDBに保存
        /// </summary>
        /// <param name="selectMac">選択されたマシン</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SetTabExportToDb(FST_Data selectMac)
        {
            // テーブルが無かった場合は新規作成する
            if (!CheckTabExportInfoFromDb())
            {
                return InsertTabExportInfo(selectMac);
            }

            // 新規作成
            if (!CheckTabExportInfoIsExist(selectMac))
            {
                return InsertTabExportInfo(selectMac);
            }
            // 更新
            else
            {
                return UpdateTabExportInfo(selectMac);
            }
        }

        /// <summary>
        /// 文字列情報をDBに保存
        /// </summary>
        /// <returns>true:成功false:失敗</returns>
        public static bool DStringInfoToDataBase()
        {
            string dbVer = "";
            Open();

            // DBに保存したバージョンの取得
            if (!GetToolVerFromDb(ref dbVer))
            {
                if (!AddToolVerToDb())
                {
                    Close();
                    return false;
                }
            }

            // DB保存したバージョンが不明な場合は基準バージョンを保持する
            if (string.IsNullOrEmpty(dbVer))
            {
                dbVer = BASE_VER;
            }

            // 文字列情報ファイルを取得
            DStringInfoCtrl dStringInfoCtrl = new DStringInfoCtrl();
            if (!dStringInfoCtrl.ReadStrInfoFile())
            {
                Close();
                return true;
            }

            // 文言IDから文字列を取得する
            string[] strInfo = null;
            string strUS = "";
            string strEH = "";
            for (int importVer = 0; importVer < dStringInfoCtrl.DStringInfoList.Count; importVer++)
            {
                // DBに保持しているバージョンより後の情報か疑似情報(β)の場合は更新なので追加する
                if (string.Compare(dbVer.ToUpper(), dStringInfoCtrl.DStringInfoList[importVer].VerInfo.ToUpper()) < 0 ||
                    dStringInfoCtrl.DStringInfoList[importVer].VerInfo.Contains("β"))
                {
                    for (int strID = 0; strID < dStringInfoCtrl.DStringInfoList[importVer].StrIdList.Count; strID++)
                    {
                        strInfo = dStringInfoCtrl.DStringInfoList[importVer].GetStringInfo(dStringInfoCtrl.DStringInfoList[importVer].StrIdList[strID]);
                        if (strInfo != null)
                        {
                            strUS = strInfo[0];
                            strEH = "";
                            if (strInfo.Length > 1)
                            {
                                strEH = strInfo[1];
                            }

                            // 文言IDがDBに保持されていない場合は追加する
                            if (!CheckStringIsExist(dStringInfoCtrl.DStringInfoList[importVer].StrIdList[strID]))
                            {
                                if (false == InsertStringToDb(dStringInfoCtrl.DStringInfoList[importVer].StrIdList[strID], strUS, strEH))
                                {
                                    Close();
                                    return false;
                                }
                            }
                            // 文言IDがDBに保持されている場合は上書きする
                            else
                            {
                                if (false == UpdateStringToDb(dStringInfoCtrl.DStringInfoList[importVer].StrIdList[strID], strUS, strEH))
                                {
                                    Close();
                                    return false;
                                }
                            }
                        }
                    }
                    // 上書きを行ったら工具の最新バージョンを更新する
                    if (false == UpdateToolVerToDb(dStringInfoCtrl.DStringInfoList[importVer].VerInfo))
                    {
                        Close();
                        return false;
                    }
                }
            }

            Close();
            return true;
        }

        /// <summary>
        /// 工具専用情報をDBに保存
        /// </summary>
        /// <param name="macId">選択しているマシンID</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SetToolCommonInfoToDb(int macId, int allTab, int twoStage)
        {
            int tempAllTab = 0;
            int tempTwoStage = 0;

            if (false == CheckToolCommonInfoFromDb() || false == GetToolCommonInfoFromDb(macId, ref tempAllTab, ref tempTwoStage))
            {
                return InsertToolCommonInfoToDb(macId, allTab, twoStage);
            }
            else
            {
                return UpdateToolCommonInfoToDb(macId, allTab, twoStage);
            }
        }

        /// <summary>
        /// 工具専用情報（選択しているマシン依存情報）をDBから取得
        /// </summary>
        /// <param name="macId">選択しているマシンID</param>
        /// <param name="allTab">データ保存可能タブ情報</param>
        /// <param name="twoStage">2段階設定</param>
        /// <returns>true:成功false:失敗</returns>
        public static bool SelectToolCommonInfoFromDb(int macId, ref int allTab, ref int twoStage)
        {
            if (false == CheckToolCommonInfoFromDb())
            {
                return false;
            }
            else
            {
                return GetToolCommonInfoFromDb(macId, ref allTab, ref twoStage);
            }
        }

        #region バージョン確認用

        /// <summary>
        /// 工具使用バージョンを新規作成
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddToolVerToDb()
        {
            try
            {
                string sql = "CREATE TABLE ToolVer(Ver NVARCHAR(10) NOT NULL)";
                DbControl.command.CommandText = sql;
                DbControl.command.ExecuteNonQuery();

                // 基準バージョンを登録
                return InsertToolVerToDb(BASE_VER);
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgFatal("AddToolVerToDb failed."
                                                 + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace
                                                 + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
        }

        /// <summary>
        /// 工具使用バージョンをDBに保存
        /// </summary>
        /// <returns>true:成功false:失敗</returns>
        private static bool InsertToolVerToDb(string ver)
        {
            try
            {
                String sql = "INSERT INTO ToolVer VALUES (@NewVer)";
                DbControl.command.CommandText = sql;
                // SQLパラメータ生成
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@NewVer", ver);

                DbControl.command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("InsertToolVerToDb failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return true;
        }

        /// <summary>
        /// 工具使用バージョンをDBから取得
        /// </summary>
        /// <returns>true:成功false:失敗</returns>
        private static bool GetToolVerFromDb(ref string ver)
        {
            try
            {
                String sql = "SELECT * FROM ToolVer";
                DbControl.command.CommandText = sql;

                DataSet originalDS = new DataSet();
                DbControl.adapter.Fill(originalDS);
                if (originalDS.Tables[0].Rows.Count > 0)
                {
                    DataRow selectDataRow = originalDS.Tables[0].Rows[0];
                    ver = (string)selectDataRow["Ver"];
                }
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("GetToolVerFromDb failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }

            return true;
        }

        /// <summary>
        /// 工具使用バージョンを更新
        /// </summary>
        /// <param name="newVer">新規工具使用バージョン</param>
        /// <returns>true:成功false:失敗</returns>
        private static bool UpdateToolVerToDb(string newVer)
        {
            try
            {
                // 前工具使用バージョンを取得
                string tempVer = "";
                if (!GetToolVerFromDb(ref tempVer))
                {
                    return false;
                }

                // 工具使用バージョンが保存されていなかったら追加する
                if (string.IsNullOrEmpty(tempVer))
                {
                    return InsertToolVerToDb(newVer);
                }
                // 工具使用バージョン情報更新
                String sql = "UPDATE ToolVer SET Ver = @NewVer WHERE Ver = @OldVer";
                DbControl.command.CommandText = sql;
                DbControl.command.Parameters.Clear();
                DbControl.command.Parameters.AddWithValue("@NewVer", newVer);
                DbControl.command.Parameters.AddWithValue("@OldVer", tempVer);

                DbControl.command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                #if ( DEBUG )
                {
                    MessageBox.Instance.MsgInfo("UpdateToolVerToDb failed." + Environment.NewLine + "ex.StackTrace=" + ex.StackTrace + Environment.NewLine + "ex.ToString()=" + ex.ToString());
                }
                #endif
                return false;
            }
            return true;
        }

        #endregion

#if DEBUG
        /// <summary>
        /// The debug build's report of a failed database step.
        /// </summary>
        private sealed class MessageBox
        {
            public static readonly MessageBox Instance = new MessageBox();

            public void MsgInfo(string text)
            {
                System.Windows.Forms.MessageBox.Show(text, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }

            public void MsgFatal(string text)
            {
                System.Windows.Forms.MessageBox.Show(text, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
#endif
    }
}
