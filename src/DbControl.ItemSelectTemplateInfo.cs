/*
 * Stores, loads and deletes per-machine template data in a SQL Server Compact database. There are
 * three groups: common template 3 (ItemTemplateInfo header rows plus ItemInfo item rows), common
 * template 3_2 (the same layout in ItemTemplateInfoEx and ItemInfoEx, created on demand), and
 * selection templates in SelTemplateInfo. How many tabs each group has comes from m_arExtraSetting
 * at index 2, 5 or 3. Writers add one header row per tab, keyed by a 1-based Order_ID, and one
 * item row per item, keyed by Order_ID and a 1-based Item_ID; readers use those keys to fill
 * objects the caller has already allocated. Every method reuses the static command, clearing its
 * parameters and replacing its text, and reports failure only through its bool result.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Globalization;
using System.Data.SqlServerCe;

namespace TorsaRo
{
    public partial class DbControl
    {
        /// <summary>
        /// Mac_IDに対応する共通テンプレート情報を削除する関数
        /// </summary>
        /// <param name="nMacId">
        /// Mac_ID
        /// </param>
        /// <returns>
        /// 成功の場合: true
        /// 失敗の場合: false
        /// </returns>
        static bool DeleteTblTpInformation(int nMacId)
        {
            // Removes every TblTemplateInfo row for the machine. A delete that matches no rows
            // still reaches the true return, because ExecuteNonQuery does not throw when nothing
            // matches.
            string strSql = "DELETE FROM TblTemplateInfo " +
                            "WHERE Mac_ID = @Mac_ID ";

            // The command is shared by every method in the class, so the text and parameters set
            // here replace whatever the previous call left on it.
            command.CommandText = strSql;
			// Without Clear, parameters added by the previous statement would stay attached to
			// this one.
			command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);

			// 実行
			try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                // The exception is discarded and only false reaches the caller. The 3_2 methods
                // further down log the message first.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mac_IDに対応する共通テンプレート情報を削除する関数
        /// </summary>
        /// <param name="nMacId">
        /// Mac_ID
        /// </param>
        /// <returns>
        /// 成功の場合: true
        /// 失敗の場合: false
        /// </returns>
        static bool DeleteTblTpInformation2_2(int nMacId)
        {
            // A database without TblTemplate5Info has nothing to delete, so a missing table counts
            // as success rather than as an error.
            if (CheckDbFromExist("TblTemplate5Info") == false)
            {
                return true;
            }
            string strSql = "DELETE FROM TblTemplate5Info " +
                            "WHERE Mac_ID = @Mac_ID ";

            command.CommandText = strSql;
            command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);

			// 実行
			try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ItemTemplateInfoテーブルに共通テンプレート３データを書き込む関数
        /// </summary>
        static bool InsertItmTpInformation(Information info)
        {
            // Index 2 of m_arExtraSetting is the number of common template 3 tabs. Zero means none
            // are configured, so the method succeeds without touching the database.
            if (info.m_Mac.m_arExtraSetting[2] == 0)
            {
                return true;
            }
            int nMacId = info.m_Mac.m_nMacId;
            // An id of -1 means the machine has no id yet, and none of the rows below could be
            // keyed.
            if (nMacId == -1)
            {
                return false;
            }
            // Only counts from 1 to 10 get past here. Anything else is rejected before a single
            // row is written.
            if ((info.m_Mac.m_arExtraSetting[2] < 0) || (info.m_Mac.m_arExtraSetting[2] > 10))
            {
                return false;
            }
            short icnt;
            // Writes one header row per tab. For example, a count of 3 inserts rows with Order_ID
            // 1, 2 and 3 in that order.
            for (icnt = 0; icnt < (info.m_Mac.m_arExtraSetting[2]); icnt++)
            {
                CommonTemplate3Info temp = info.m_ComTp3[icnt];
                // Order_ID is 1-based and matches the numbering InsertSubItmTpInformation gives
                // that tab's ItemInfo rows. SelectSubItmTpInformation relies on this match to find
                // a tab's items.
                short nOrderId = (short)(icnt + 1);

                // クエリー文
                string strSql = "INSERT ItemTemplateInfo" + "(Mac_ID,Order_ID,Item_Num,Tab_Name_J,Tab_Name_E";
                string strValues = "VALUES" + "(@Mac_ID, @Order_ID, @Item_Num, @Tab_Name_J, @Tab_Name_E ";
                strSql += ") ";
                strValues += ");";

                // パースメータ設定文
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Mac_ID", nMacId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                command.Parameters.AddWithValue("@Item_Num", temp.m_nItemNum);
                command.Parameters.AddWithValue("@Tab_Name_J", temp.m_strTabName_J);
                command.Parameters.AddWithValue("@Tab_Name_E", temp.m_strTabName_E);

                // Parameters and text are both set before execution, so their order within one
                // iteration does not matter.
                command.CommandText = strSql + strValues;

                // 実行
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                    // Stops at the first failed insert. Rows written in earlier iterations stay in
                    // the table, because no transaction is used here.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ItemTemplateInfoテーブルに共通テンプレート３データを読み込む関数
        /// </summary>
        static bool SelectItmTpInformation(Information Info)
        {
            // With no tabs configured there is nothing to load, and Info is left as it is.
            if (Info.m_Mac.m_arExtraSetting[2] == 0)
            {
                return true;
            }

            // クエリー文
            string strSql = "SELECT * FROM ItemTemplateInfo WHERE Mac_ID = @Mac_ID " + " ORDER BY Order_ID";
            command.CommandText = strSql;

            // パースメータ設定文
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", Info.m_Mac.m_nMacId);

            DataSet ds = new DataSet();
            // The fill runs after the shared command has been given the SELECT and its Mac_ID
            // parameter. The result lands in ds.Tables[0].
            adapter.Fill(ds);

            // A nonzero configured count with no stored rows means the data is missing, so this is
            // a failure rather than an empty success.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }


            // The stored row count must equal the configured count exactly. For example, a setting
            // of 3 with only 2 rows fails here before any object is filled.
            if ((Info.m_Mac.m_arExtraSetting[2] < 0) || (Info.m_Mac.m_arExtraSetting[2] > 10) || (Info.m_Mac.m_arExtraSetting[2] != ds.Tables[0].Rows.Count))
            {
                return false;
            }

            short icnt;
            for (icnt = 0; icnt < (Info.m_Mac.m_arExtraSetting[2]); icnt++)
            {
                // Rows are sorted by Order_ID, so row i fills m_ComTp3[i]. The template objects
                // already exist and are overwritten in place.
                DataRow dr = ds.Tables[0].Rows[icnt];
                CommonTemplate3Info temp = Info.m_ComTp3[icnt];

                // These casts unbox, so each one must name the exact type the column returns:
                // tinyint comes back as byte. A NULL column would arrive as DBNull and make the
                // cast throw.
                temp.m_nItemNum = (byte)dr["Item_Num"];
                temp.m_strTabName_J = (string)dr["Tab_Name_J"];
                temp.m_strTabName_E = (string)dr["Tab_Name_E"];
                // The tab's own stored Order_ID is used for the item query, rather than one
                // recomputed from icnt.
                int nOrder_ID = (byte)dr["Order_ID"];

                // A tab with zero items has no ItemInfo rows, so no detail query is run for it.
                if (temp.m_nItemNum != 0)
                {
                    if ((temp.m_nItemNum < 0) || (temp.m_nItemNum > 10))
                    {
                        return false;
                    }
                    // The nested call overwrites the shared command's text and parameters. That is
                    // harmless because the header rows are already held in ds. If it fails, the
                    // load stops with earlier tabs already filled.
                    if (SelectSubItmTpInformation(Info.m_Mac.m_nMacId, nOrder_ID, temp.m_arItemInfo, temp.m_nItemNum) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Mac_IDに対応する共通テンプレート３データを削除する関数
        /// </summary>
        /// <param name="nMacId">
        /// Mac_ID
        /// </param>
        /// <returns>
        /// 成功の場合: true
        /// 失敗の場合: false
        /// </returns>
        static bool DeleteItmTpInformation(int nMacId)
        {
            // Deletes all template 3 header rows for the machine. The matching ItemInfo rows are
            // removed separately by DeleteSubItmTpInformation.
            string strSql = "DELETE FROM ItemTemplateInfo " +
                            "WHERE Mac_ID = @Mac_ID ";

            command.CommandText = strSql;
            command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);

			try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ItemInfoTableに共通テンプレート３のデータを書き込む関数
        /// </summary>
        static bool InsertSubItmTpInformation(Information info)
        {
            // The count and machine-id guards are the same as in InsertItmTpInformation, so both
            // writers accept exactly the same inputs.
            if (info.m_Mac.m_arExtraSetting[2] == 0)
            {
                return true;
            }
            int nMacId = info.m_Mac.m_nMacId;
            if (nMacId == -1)
            {
                return false;
            }
            if ((info.m_Mac.m_arExtraSetting[2] < 0) || (info.m_Mac.m_arExtraSetting[2] > 10))
            {
                return false;
            }
            short icnt, jcnt;
            for (icnt = 0; icnt < (info.m_Mac.m_arExtraSetting[2]); icnt++)
            {
                CommonTemplate3Info temp = info.m_ComTp3[icnt];

                // A tab whose item count is zero gets no ItemInfo rows. Its header row alone
                // records the zero.
                if (temp.m_nItemNum != 0)
                {
                    if (temp.m_nItemNum < 0 || temp.m_nItemNum > 10)
                    {
                        return false;
                    }
                    // Writes one row per item, keyed by Mac_ID, Order_ID and Item_ID, all 1-based.
                    // For example, the third item of the second tab gets Order_ID 2 and Item_ID 3.
                    for (jcnt = 0; jcnt < temp.m_nItemNum; jcnt++)
                    {
                        // This indexes through info.m_ComTp3[icnt] again, which is the same object
                        // as temp.
                        ItemInfo item = info.m_ComTp3[icnt].m_arItemInfo[jcnt];
                        // クエリー文
                        string strSql = "INSERT ItemInfo" + "(Mac_ID,Order_ID,Item_ID,Item_DataType,Item_Lsb,Item_DecimalPlaces,Item_Unit,Item_Lower_Limit,Item_Upper_Limit,Item_Name_J,Item_Name_E,Item_Offset";
                        string strValues = "VALUES" + "( @Mac_ID, @Order_ID, @Item_ID, @Item_DataType, @Item_Lsb, @Item_DecimalPlaces, @Item_Unit, @Item_Lower_Limit, @Item_Upper_Limit, @Item_Name_J, @Item_Name_E, @Item_Offset";
                        strSql += ") ";
                        strValues += ");";

                        // パースメータ設定文
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@Mac_ID", nMacId);
                        // icnt + 1 is promoted to int here, while the header insert passes a
                        // short, but both carry the same number.
                        command.Parameters.AddWithValue("@Order_ID", icnt + 1);
                        command.Parameters.AddWithValue("@Item_ID", jcnt + 1);
                        command.Parameters.AddWithValue("@Item_DataType", item.m_ItmData.m_nDataType);
                        // The LSB is passed as text in the invariant culture, so the database
                        // parses it on every locale (for example 0.1 becomes "0.1").
                        command.Parameters.AddWithValue("@Item_Lsb", item.m_ItmData.m_fLsb.ToString(CultureInfo.InvariantCulture));
                        command.Parameters.AddWithValue("@Item_DecimalPlaces", item.m_ItmData.m_nDecimalPlaces);
                        command.Parameters.AddWithValue("@Item_Unit", item.m_ItmData.m_strUnit);
                        command.Parameters.AddWithValue("@Item_Lower_Limit", item.m_ItmData.m_nLowerLimit);
                        command.Parameters.AddWithValue("@Item_Upper_Limit", item.m_ItmData.m_nUpperLimit);
                        command.Parameters.AddWithValue("@Item_Name_J", item.m_strItemName_J);
                        command.Parameters.AddWithValue("@Item_Name_E", item.m_strItemName_E);
                        command.Parameters.AddWithValue("@Item_Offset", item.m_ItmData.m_nOffset);
                        // The statement text is the same for every item; only the parameter values
                        // differ between executions.
                        command.CommandText = strSql + strValues;

                        // 実行
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (System.Exception)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// ItemInfoTableに共通テンプレート３のデータを読み込む関数
        /// </summary>
        static bool SelectSubItmTpInformation(int macId, int orderID, ItemInfo[] arItmInfo, byte itemNum)
        {
            // クエリー文
            string strSql = "SELECT * FROM ItemInfo WHERE Mac_ID = @Mac_ID " + " AND Order_ID = @OrderId " + " ORDER BY Item_ID";
            // Filters to one tab's items with Mac_ID and Order_ID, sorted by Item_ID so that row
            // order matches array order.
            command.CommandText = strSql;

            // パースメータ設定文
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", macId);
            command.Parameters.AddWithValue("@OrderId", orderID);

            DataSet ds = new DataSet();
            // The fill uses the shared command as it was configured just above. The nested call
            // from SelectItmTpInformation therefore replaces the header query only after the
            // header rows have been read.
            adapter.Fill(ds);

            // The caller only asks for tabs with a nonzero item count, so an empty result means
            // the item rows are missing.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            // The row count must match itemNum exactly. Extra or missing rows fail the whole tab.
            if (ds.Tables[0].Rows.Count != itemNum)
            {
                return false;
            }

            short icnt;
            // Row i fills arItmInfo[i]. The array must hold at least itemNum objects, and they are
            // updated in place.
            for (icnt = 0; icnt < itemNum; icnt++)
            {
                DataRow dr = ds.Tables[0].Rows[icnt];

                ItemInfo item = arItmInfo[icnt];

                item.m_ItmData.m_nDataType = (byte)dr["Item_DataType"];
                // The float column is returned as a boxed double. Unboxing it straight to float
                // would throw, so it is unboxed as double first and then narrowed to float.
                item.m_ItmData.m_fLsb = (float)(double)dr["Item_Lsb"];
                item.m_ItmData.m_nDecimalPlaces = (byte)dr["Item_DecimalPlaces"];
                item.m_ItmData.m_nOffset = (short)dr["Item_Offset"];
                item.m_ItmData.m_strUnit = (string)dr["Item_Unit"];
                // The limits are unboxed as byte, which succeeds only if these ItemInfo columns
                // are tinyint. The ItemInfoEx reader unboxes int instead.
                item.m_ItmData.m_nLowerLimit = (byte)dr["Item_Lower_Limit"];
                item.m_ItmData.m_nUpperLimit = (byte)dr["Item_Upper_Limit"];
                item.m_strItemName_E = (string)dr["Item_Name_E"];
                item.m_strItemName_J = (string)dr["Item_Name_J"];
            }
            return true;
        }

        /// <summary>
        /// Mac_IDに対応する共通テンプレート情報を削除する関数
        /// </summary>
        /// <param name="nMacId">
        /// Mac_ID
        /// </param>
        /// <returns>
        /// 成功の場合: true
        /// 失敗の場合: false
        /// </returns>
        static bool DeleteSubItmTpInformation(int nMacId)
        {
            // Removes the item rows of every tab of the machine at once, since only Mac_ID is
            // filtered.
            string strSql = "DELETE FROM ItemInfo " +
                            "WHERE Mac_ID = @Mac_ID ";

            command.CommandText = strSql;
            command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);

			try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ItemTemplateInfoExテーブル（共通テンプレート３_2用）を作成
        /// </summary>
        static bool CreateItmTpInformation3_2()
        {
            // Creates the table only when it is absent, so repeated calls after the first do
            // nothing and return true.
            if (CheckDbFromExist("ItemTemplateInfoEx") == true)
            {
                return true;
            }

            StringBuilder str = new StringBuilder();
            // The columns match the ones that InsertItmTpInformation3_2 writes and
            // SelectItmTpInformation3_2 reads back by name.
            str.Append(" CREATE TABLE ItemTemplateInfoEx( ")
                .Append(" Mac_ID int NOT NULL,")
                .Append(" Order_ID tinyint NOT NULL,")
                .Append(" Item_Num tinyint,")
                .Append(" Tab_Name_J nvarchar(50),")
                .Append(" Tab_Name_E nvarchar(50)")
                .Append(" );");
            command.CommandText = str.ToString();

            // 実行
            try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                // The 3_2 methods log the exception message before returning false.
                CommonFunc.ErrorLogging(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// ItemTemplateInfoExテーブルに共通テンプレート３_2データを書き込む関数
        /// </summary>
        static bool InsertItmTpInformation3_2(Information info)
        {
            // The length check comes first, so the || short-circuit avoids indexing past arrays
            // with fewer than six entries. Such arrays count as having no 3_2 templates.
            if (info.m_Mac.m_arExtraSetting.Length < 6 || info.m_Mac.m_arExtraSetting[5] == 0)
            {
                return true;
            }
            int nMacId = info.m_Mac.m_nMacId;
            if (nMacId == -1)
            {
                return false;
            }
            // The 3_2 group allows up to 20 tabs, against 10 for template 3.
            if ((info.m_Mac.m_arExtraSetting[5] < 0) || (info.m_Mac.m_arExtraSetting[5] > 20))
            {
                return false;
            }
            // Makes sure the table exists before the first insert. An older database gains it the
            // first time 3_2 data is saved.
            if (CreateItmTpInformation3_2() == false)
            {
                return false;
            }
            short icnt;
            for (icnt = 0; icnt < (info.m_Mac.m_arExtraSetting[5]); icnt++)
            {
                CommonTemplate3_2Info temp = info.m_ComTp3_2[icnt];
                short nOrderId = (short)(icnt + 1);

                // クエリー文
                string strSql = "INSERT ItemTemplateInfoEx" +
                    "(Mac_ID, Order_ID, Item_Num, Tab_Name_J, Tab_Name_E ";
                string strValues = " VALUES " +
                    "(@Mac_ID, @Order_ID, @Item_Num, @Tab_Name_J, @Tab_Name_E ";
                strSql += ") ";
                strValues += ");";

                // パースメータ設定文
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Mac_ID", nMacId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                command.Parameters.AddWithValue("@Item_Num", temp.m_nItemNum);
                command.Parameters.AddWithValue("@Tab_Name_J", temp.m_strTabName_J);
                command.Parameters.AddWithValue("@Tab_Name_E", temp.m_strTabName_E);

                command.CommandText = strSql + strValues;

                // 実行
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (System.Exception e)
                {
                    CommonFunc.ErrorLogging(e.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ItemTemplateInfoExテーブルから共通テンプレート３_2データを読み込む関数
        /// </summary>
        static bool SelectItmTpInformation3_2(Information info)
        {
            // If the table was never created, no 3_2 data was ever stored, so there is nothing to
            // load and the result is success.
            if (!CheckDbFromExist("ItemTemplateInfoEx"))
            {
                return true;
            }
            if (info.m_Mac.m_arExtraSetting.Length < 6 || info.m_Mac.m_arExtraSetting[5] == 0)
            {
                return true;
            }

            // クエリー文
            string strSql = "SELECT * FROM ItemTemplateInfoEx WHERE Mac_ID = @Mac_ID ORDER BY Order_ID";
            command.CommandText = strSql;

            // パースメータ設定文
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", info.m_Mac.m_nMacId);

            DataSet ds = new DataSet();
            // The fill runs after the shared command holds this SELECT and its Mac_ID.
            adapter.Fill(ds);

            if (ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            // Uses the same exact-count rule as template 3, with an upper bound of 20.
            if ((info.m_Mac.m_arExtraSetting[5] < 0) || (info.m_Mac.m_arExtraSetting[5] > 20) || (info.m_Mac.m_arExtraSetting[5] != ds.Tables[0].Rows.Count))
            {
                return false;
            }

            short icnt;
            for (icnt = 0; icnt < (info.m_Mac.m_arExtraSetting[5]); icnt++)
            {
                DataRow dr = ds.Tables[0].Rows[icnt];
                CommonTemplate3_2Info temp = info.m_ComTp3_2[icnt];

                temp.m_nItemNum = (byte)dr["Item_Num"];
                temp.m_strTabName_J = (string)dr["Tab_Name_J"];
                temp.m_strTabName_E = (string)dr["Tab_Name_E"];
                int nOrder_ID = (byte)dr["Order_ID"];

                if (temp.m_nItemNum != 0)
                {
                    // The item count is bounded by the preallocated array's length rather than a
                    // constant, so it can never index past the slots.
                    if ((temp.m_nItemNum < 0) || (temp.m_nItemNum > temp.m_arItemInfo.Length))
                    {
                        return false;
                    }
                    // This nested call also rewrites the shared command. That is safe because all
                    // the header rows are already in ds.
                    if (SelectSubItmTpInformation3_2(info.m_Mac.m_nMacId, nOrder_ID, temp.m_arItemInfo, temp.m_nItemNum) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Mac_IDに対応する共通テンプレート３_2データを削除する関数
        /// </summary>
        /// <param name="nMacId">
        /// Mac_ID
        /// </param>
        /// <returns>
        /// 成功の場合: true
        /// 失敗の場合: false
        /// </returns>
        static bool DeleteItmTpInformation3_2(int nMacId)
        {
            // A missing ItemTemplateInfoEx table means there is nothing to delete, which counts as
            // success.
            if (!CheckDbFromExist("ItemTemplateInfoEx"))
            {
                return true;
            }
            string strSql = "DELETE FROM ItemTemplateInfoEx " +
                            "WHERE Mac_ID = @Mac_ID ";

            command.CommandText = strSql;
            command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);

			try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                CommonFunc.ErrorLogging(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// ItemInfoExテーブル（共通テンプレート３_2用）を作成
        /// </summary>
        static bool CreateSubItmTpInformation3_2()
        {
            // Created only when absent. InsertSubItmTpInformation3_2 calls this before writing any
            // item rows.
            if (CheckDbFromExist("ItemInfoEx") == true)
            {
                return true;
            }

            StringBuilder str = new StringBuilder();
            // Unlike the reads from ItemInfo, the limits here are int columns, and
            // SelectSubItmTpInformation3_2 narrows them to ushort when loading.
            str.Append(" CREATE TABLE ItemInfoEx (")
                .Append(" Mac_ID int NOT NULL,")
                .Append(" Order_ID tinyint NOT NULL,")
                .Append(" Item_ID tinyint NOT NULL,")
                .Append(" Item_DataType tinyint,")
                .Append(" Item_Lsb float,")
                .Append(" Item_Offset smallint,")
                .Append(" Item_DecimalPlaces tinyint,")
                .Append(" Item_Unit nvarchar(10),")
                .Append(" Item_Lower_Limit int,")
                .Append(" Item_Upper_Limit int,")
                .Append(" Item_Name_J nvarchar(50),")
                .Append(" Item_Name_E nvarchar(50)")
                .Append(" );");
            command.CommandText = str.ToString();

            // 実行
            try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                CommonFunc.ErrorLogging(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// ItemInfoExテーブルに共通テンプレート３_2のデータを書き込む関数
        /// </summary>
        static bool InsertSubItmTpInformation3_2(Information info)
        {
            // These guards are the same as in InsertItmTpInformation3_2, including the length
            // check that protects index 5.
            if (info.m_Mac.m_arExtraSetting.Length < 6 || info.m_Mac.m_arExtraSetting[5] == 0)
            {
                return true;
            }
            int nMacId = info.m_Mac.m_nMacId;
            if (nMacId == -1)
            {
                return false;
            }
            if ((info.m_Mac.m_arExtraSetting[5] < 0) || (info.m_Mac.m_arExtraSetting[5] > 20))
            {
                return false;
            }
            // Ensures ItemInfoEx exists before any item row is written.
            if (CreateSubItmTpInformation3_2() == false)
            {
                return false;
            }

            // The INSERT text is built once, outside the loops, because it is the same for every
            // row; only the parameters change per item.
            StringBuilder strSql = new StringBuilder();
            StringBuilder strValues = new StringBuilder();
            // クエリー文
            strSql.Append("INSERT ItemInfoEx(")
                .Append("Mac_ID,Order_ID,Item_ID,")
                .Append("Item_DataType,Item_Lsb,Item_DecimalPlaces,Item_Unit,")
                .Append("Item_Lower_Limit,Item_Upper_Limit,")
                .Append("Item_Name_J,Item_Name_E,Item_Offset");
            // パースメータ設定文
            strValues.Append("VALUES( @Mac_ID, @Order_ID, @Item_ID,")
                .Append(" @Item_DataType, @Item_Lsb, @Item_DecimalPlaces, @Item_Unit,")
                .Append(" @Item_Lower_Limit, @Item_Upper_Limit,")
                .Append(" @Item_Name_J, @Item_Name_E, @Item_Offset");
            strSql.Append(") ");
            strValues.Append(");");

            short icnt, jcnt;
            for (icnt = 0; icnt < (info.m_Mac.m_arExtraSetting[5]); icnt++)
            {
                CommonTemplate3_2Info temp = info.m_ComTp3_2[icnt];

                if (temp.m_nItemNum != 0)
                {
                    // As in the reader, the item count may not exceed the length of the tab's item
                    // array.
                    if (temp.m_nItemNum < 0 || temp.m_nItemNum > temp.m_arItemInfo.Length)
                    {
                        return false;
                    }
                    for (jcnt = 0; jcnt < temp.m_nItemNum; jcnt++)
                    {
                        ItemInfoEx item = temp.m_arItemInfo[jcnt];
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@Mac_ID", nMacId);
                        // Order_ID is icnt + 1, the same value InsertItmTpInformation3_2 gives
                        // this tab's header row.
                        command.Parameters.AddWithValue("@Order_ID", icnt + 1);
                        command.Parameters.AddWithValue("@Item_ID", jcnt + 1);
                        command.Parameters.AddWithValue("@Item_DataType", item.m_ItmData.m_nDataType);
                        command.Parameters.AddWithValue("@Item_Lsb", item.m_ItmData.m_fLsb.ToString(CultureInfo.InvariantCulture));
                        command.Parameters.AddWithValue("@Item_DecimalPlaces", item.m_ItmData.m_nDecimalPlaces);
                        command.Parameters.AddWithValue("@Item_Unit", item.m_ItmData.m_strUnit);
                        command.Parameters.AddWithValue("@Item_Lower_Limit", item.m_ItmData.m_nLowerLimit);
                        command.Parameters.AddWithValue("@Item_Upper_Limit", item.m_ItmData.m_nUpperLimit);
                        command.Parameters.AddWithValue("@Item_Name_J", item.m_strItemName_J);
                        command.Parameters.AddWithValue("@Item_Name_E", item.m_strItemName_E);
                        command.Parameters.AddWithValue("@Item_Offset", item.m_ItmData.m_nOffset);
                        // The column list and the VALUES list are joined into one statement, which
                        // is assigned again on each iteration.
                        command.CommandText = strSql.ToString() + strValues.ToString();

                        // 実行
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (System.Exception e)
                        {
                            CommonFunc.ErrorLogging(e.Message);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// ItemInfoExテーブルから共通テンプレート３_2のデータを読み込む関数
        /// </summary>
        static bool SelectSubItmTpInformation3_2(int macId, int orderID, ItemInfoEx[] arItmInfo, byte itemNum)
        {
            // The caller asks for items only when a header says the tab has some, so a missing
            // detail table means the stored data does not match and the result is false.
            if (!CheckDbFromExist("ItemInfoEx"))
            {
                return false;
            }
            // クエリー文
            string strSql = "SELECT * FROM ItemInfoEx WHERE Mac_ID = @Mac_ID " +
                    " AND Order_ID = @OrderId " + " ORDER BY Item_ID";
            command.CommandText = strSql;

            // パースメータ設定文
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", macId);
            command.Parameters.AddWithValue("@OrderId", orderID);

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            // An empty result fails, for the same reason as in SelectSubItmTpInformation.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            // The row count must equal itemNum exactly.
            if (ds.Tables[0].Rows.Count != itemNum)
            {
                return false;
            }

            short icnt;
            for (icnt = 0; icnt < itemNum; icnt++)
            {
                DataRow dr = ds.Tables[0].Rows[icnt];

                ItemInfoEx item = arItmInfo[icnt];

                item.m_ItmData.m_nDataType = (byte)dr["Item_DataType"];
                // Unboxed as double, then narrowed to float, as in the ItemInfo reader.
                item.m_ItmData.m_fLsb = (float)(double)dr["Item_Lsb"];
                item.m_ItmData.m_nDecimalPlaces = (byte)dr["Item_DecimalPlaces"];
                item.m_ItmData.m_nOffset = (short)dr["Item_Offset"];
                item.m_ItmData.m_strUnit = (string)dr["Item_Unit"];
                // The int columns are unboxed as int and then cast to ushort. In the default
                // unchecked context, an out-of-range value wraps; for example, -1 becomes 65535.
                item.m_ItmData.m_nLowerLimit = (ushort)(int)dr["Item_Lower_Limit"];
                item.m_ItmData.m_nUpperLimit = (ushort)(int)dr["Item_Upper_Limit"];
                item.m_strItemName_E = (string)dr["Item_Name_E"];
                item.m_strItemName_J = (string)dr["Item_Name_J"];
            }
            return true;
        }

        /// <summary>
        /// Mac_IDに対応する共通テンプレート情報を削除する関数
        /// </summary>
        /// <param name="nMacId">
        /// Mac_ID
        /// </param>
        /// <returns>
        /// 成功の場合: true
        /// 失敗の場合: false
        /// </returns>
        static bool DeleteSubItmTpInformation3_2(int nMacId)
        {
            // A missing ItemInfoEx table means there is nothing to delete, which counts as
            // success.
            if (!CheckDbFromExist("ItemInfoEx"))
            {
                return true;
            }
            string strSql = "DELETE FROM ItemInfoEx " +
                            "WHERE Mac_ID = @Mac_ID ";

            command.CommandText = strSql;
            command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);

			try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                CommonFunc.ErrorLogging(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// SelTemplateInfoテーブルに選択肢テンプレートデータを書き込む関数
        /// </summary>
        static bool InsertSelTpInformation(Information info)
        {
            // Index 3 of m_arExtraSetting is the number of selection-template tabs. Zero means
            // none are configured.
            if (info.m_Mac.m_arExtraSetting[3] == 0)
            {
                return true;
            }
            int nMacId = info.m_Mac.m_nMacId;
            if (nMacId == -1)
            {
                return false;
            }
            // Selection templates allow from 1 to 20 tabs.
            if ((info.m_Mac.m_arExtraSetting[3] < 0) || (info.m_Mac.m_arExtraSetting[3] > 20))
            {
                return false;
            }
            short icnt;
            // Writes one row per tab with a 1-based Order_ID. Each row carries the tab names and
            // all five option name pairs.
            for (icnt = 0; icnt < (info.m_Mac.m_arExtraSetting[3]); icnt++)
            {
                CommonTemplate4Info temp = info.m_ComTp4[icnt];
                short nOrderId = (short)(icnt + 1);

                // クエリー文
                string strSql = "INSERT SelTemplateInfo" + "(Mac_ID,Order_ID,Sel_Num,Tab_Name_J,Tab_Name_E,Opt1_Name_J,Opt1_Name_E,Opt2_Name_J,Opt2_Name_E,Opt3_Name_J,Opt3_Name_E,Opt4_Name_J,Opt4_Name_E,Opt5_Name_J,Opt5_Name_E";
                // All five option pairs are always written, whatever Sel_Num is. Nothing here ties
                // the number of stored names to Sel_Num.
                string strValues = "VALUES" + "( @Mac_ID, @Order_ID, @Sel_Num, @Tab_Name_J, @Tab_Name_E, @Opt1_Name_J, @Opt1_Name_E, @Opt2_Name_J, @Opt2_Name_E, @Opt3_Name_J, @Opt3_Name_E, @Opt4_Name_J, @Opt4_Name_E, @Opt5_Name_J, @Opt5_Name_E";
                strSql += ") ";
                strValues += ");";


                // パースメータ設定文
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Mac_ID", nMacId);
                command.Parameters.AddWithValue("@Order_ID", nOrderId);
                // Sel_Num is stored as given, with no range check in this method.
                command.Parameters.AddWithValue("@Sel_Num", temp.m_nSelNum);
                command.Parameters.AddWithValue("@Tab_Name_J", temp.m_strTabName_J);
                command.Parameters.AddWithValue("@Tab_Name_E", temp.m_strTabName_E);
                command.Parameters.AddWithValue("@Opt1_Name_J", temp.m_strOpt1Name_J);
                command.Parameters.AddWithValue("@Opt1_Name_E", temp.m_strOpt1Name_E);
                command.Parameters.AddWithValue("@Opt2_Name_J", temp.m_strOpt2Name_J);
                command.Parameters.AddWithValue("@Opt2_Name_E", temp.m_strOpt2Name_E);
                command.Parameters.AddWithValue("@Opt3_Name_J", temp.m_strOpt3Name_J);
                command.Parameters.AddWithValue("@Opt3_Name_E", temp.m_strOpt3Name_E);
                command.Parameters.AddWithValue("@Opt4_Name_J", temp.m_strOpt4Name_J);
                command.Parameters.AddWithValue("@Opt4_Name_E", temp.m_strOpt4Name_E);
                command.Parameters.AddWithValue("@Opt5_Name_J", temp.m_strOpt5Name_J);
                command.Parameters.AddWithValue("@Opt5_Name_E", temp.m_strOpt5Name_E);

                command.CommandText = strSql + strValues;

                // 実行
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (System.Exception)
                {
                    // Returns on the first failure without logging. Rows already inserted for
                    // earlier tabs remain.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// SelTemplateInfoテーブルから選択肢テンプレートデータを読み込む関数
        /// </summary>
        static bool SelectSelTpInformation(Information Info)
        {
            // With no selection tabs configured there is nothing to load, and Info is unchanged.
            if (Info.m_Mac.m_arExtraSetting[3] == 0)
            {
                return true;
            }

            // クエリー文
            string strSql = "SELECT * FROM SelTemplateInfo WHERE Mac_ID = @Mac_ID " + " ORDER BY Order_ID";
            command.CommandText = strSql;

            // パースメータ設定文
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", Info.m_Mac.m_nMacId);

            DataSet ds = new DataSet();
            // The fill runs after the shared command is given this SELECT and its Mac_ID.
            adapter.Fill(ds);

            if (ds.Tables[0].Rows.Count == 0)
            {
                // A nonzero configured count with no rows means the data is missing, so this
                // fails.
                return false;
            }

            // The row count must equal the configured count exactly, within 1 to 20.
            if ((Info.m_Mac.m_arExtraSetting[3] < 0) || (Info.m_Mac.m_arExtraSetting[3] > 20) || (Info.m_Mac.m_arExtraSetting[3] != ds.Tables[0].Rows.Count))
            {
                return false;
            }

            short icnt;
            for (icnt = 0; icnt < (Info.m_Mac.m_arExtraSetting[3]); icnt++)
            {
                // Rows are sorted by Order_ID, so row i fills m_ComTp4[i] in place.
                DataRow dr = ds.Tables[0].Rows[icnt];
                CommonTemplate4Info temp = Info.m_ComTp4[icnt];

                // Sel_Num is unboxed as byte. Each option name cast fails with an exception if its
                // column holds NULL.
                temp.m_nSelNum = (byte)dr["Sel_Num"];
                temp.m_strTabName_J = (string)dr["Tab_Name_J"];
                temp.m_strTabName_E = (string)dr["Tab_Name_E"];
                temp.m_strOpt1Name_J = (string)dr["Opt1_Name_J"];
                temp.m_strOpt1Name_E = (string)dr["Opt1_Name_E"];
                temp.m_strOpt2Name_J = (string)dr["Opt2_Name_J"];
                temp.m_strOpt2Name_E = (string)dr["Opt2_Name_E"];
                temp.m_strOpt3Name_J = (string)dr["Opt3_Name_J"];
                temp.m_strOpt3Name_E = (string)dr["Opt3_Name_E"];
                temp.m_strOpt4Name_J = (string)dr["Opt4_Name_J"];
                temp.m_strOpt4Name_E = (string)dr["Opt4_Name_E"];
                temp.m_strOpt5Name_J = (string)dr["Opt5_Name_J"];
                temp.m_strOpt5Name_E = (string)dr["Opt5_Name_E"];
            }
            return true;
        }

        /// <summary>
        /// SelTemplateInfoテーブルの指定行を削除する関数
        /// </summary>
        /// <param name="nMacId">
        /// Mac_ID
        /// </param>
        /// <returns>
        /// 成功の場合: true
        /// 失敗の場合: false
        /// </returns>
        static bool DeleteSelTpInformation(int nMacId)
        {
            // Removes every SelTemplateInfo row for the machine, whatever its Order_ID.
            string strSql = "DELETE FROM SelTemplateInfo " +
                            "WHERE Mac_ID = @Mac_ID ";
            command.CommandText = strSql;
            command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);

			try
            {
                command.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
                // Any exception becomes false without logging, as in the other older delete
                // methods.
                return false;
            }

            return true;
        }
    }
}
