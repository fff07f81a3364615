/*
 * Stores per-record template rows in a SQL Server Compact database through the partial class's
 * shared static command and adapter. ItemTemplateData, ItemTemplateDataEx and SelTemplateData hold
 * numbered rows keyed by Data_ID and Order_ID, while TabOrderInfo, TabLocationInfo, TabExportInfo
 * and ToolCommonInfo are keyed by Mac_ID. The template routines take their row count from an entry
 * of info.m_Mac.m_arExtraSetting and move values between those rows and the matching array in
 * SettingData, with Order_ID equal to the array index plus one. Tables that may be absent are
 * probed by running a SELECT on them and treating any exception as absence. Every method rewrites
 * CommandText and the parameters of the one shared command, so a probe must run before the
 * statement it guards is set, and calls must not be interleaved.
 */
using System;
using System.Linq;
using System.Text;


using System.Data;
using System.Data.SqlServerCe;
using System.Drawing.Design;

namespace TorsaRo
{
    public partial class DbControl
    {

        //*********************************************
        //▽ ：テーブル挿入描画設定情報  nDocIdx == 14
        //*********************************************
        //ItemTemplateData
        static bool InsertItemTemplateData(SettingData sData, Information info)
        {
            //データ作成
            if (info.m_Mac.m_arExtraSetting[2] == 0) return true;

            // Entry 2 of m_arExtraSetting is the number of rows to write, allowed 0 to 10. Zero
            // has already returned true with nothing written, and any other value outside that
            // range returns false before the database is touched.
            if ((info.m_Mac.m_arExtraSetting[2] < 0) || (info.m_Mac.m_arExtraSetting[2] > 10)) return false;

            for (short order = 0; order < info.m_Mac.m_arExtraSetting[2]; order++)
            {
                CommonTemplate3Data comTp3 = sData.m_ComTp3[order];

                // Order_ID is 1-based. With a count of 3, the rows get Order_ID 1, 2 and 3 from
                // m_ComTp3[0], [1] and [2], and SelectItemTemplateData reads them back in that
                // order.
                short orderId = (short)(order + 1);

                //SQL文作成
                string strInsert = "INSERT ItemTemplateData( Data_ID,Order_ID,Item1_Data,Item2_Data,Item3_Data,Item4_Data,Item5_Data,Item6_Data,Item7_Data,Item8_Data,Item9_Data,Item10_Data";
                string strValues = "VALUES( @Data_ID, @Order_ID, @Item1_Data, @Item2_Data, @Item3_Data, @Item4_Data, @Item5_Data, @Item6_Data, @Item7_Data, @Item8_Data, @Item9_Data, @Item10_Data";

                strInsert = strInsert + ") ";
                strValues = strValues + ");";

                //-----------------------
                command.Parameters.Clear();

                // The clear just above is needed because the shared command still holds the
                // previous row's parameters. Without it, those parameters would stay on the
                // command alongside these.
                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", orderId);

                // Items 1 to 10 come from m_arItemData[0] to [9]. If the array is shorter,
                // indexing throws outside the try below, so the exception leaves this method.
                command.Parameters.AddWithValue("@Item1_Data", comTp3.m_arItemData[0]);
                command.Parameters.AddWithValue("@Item2_Data", comTp3.m_arItemData[1]);
                command.Parameters.AddWithValue("@Item3_Data", comTp3.m_arItemData[2]);
                command.Parameters.AddWithValue("@Item4_Data", comTp3.m_arItemData[3]);
                command.Parameters.AddWithValue("@Item5_Data", comTp3.m_arItemData[4]);
                command.Parameters.AddWithValue("@Item6_Data", comTp3.m_arItemData[5]);
                command.Parameters.AddWithValue("@Item7_Data", comTp3.m_arItemData[6]);
                command.Parameters.AddWithValue("@Item8_Data", comTp3.m_arItemData[7]);
                command.Parameters.AddWithValue("@Item9_Data", comTp3.m_arItemData[8]);
                command.Parameters.AddWithValue("@Item10_Data", comTp3.m_arItemData[9]);

                //-----------------------
                command.CommandText = strInsert + strValues;
                // A failing row ends the method with false, and the exception is discarded. Rows
                // inserted in earlier passes remain, so false can follow a partial write.
                try { command.ExecuteNonQuery(); }
                catch (Exception ex) { return false; }
            }
            return true;
        }

        //対象データの更新
        static bool UpdateItemTemplateData(SettingData sData, Information info)
        {
            //データ作成
            if (info.m_Mac.m_arExtraSetting[2] == 0) return true;

            // These are the same 0 to 10 bounds as the insert. Zero returns true with nothing
            // changed, and a negative value or one above 10 returns false.
            if ((info.m_Mac.m_arExtraSetting[2] < 0) || (info.m_Mac.m_arExtraSetting[2] > 10)) return false;

            for (short order = 0; order < info.m_Mac.m_arExtraSetting[2]; order++)
            {
                CommonTemplate3Data comTp3 = sData.m_ComTp3[order];

                short orderId = (short)(order + 1);

                //SQL文作成
                string strUpdate = "UPDATE ItemTemplateData SET " +
                    "Item1_Data = @Item1_Data " +
                    ",Item2_Data = @Item2_Data " +
                    ",Item3_Data = @Item3_Data " +
                    ",Item4_Data = @Item4_Data " +
                    ",Item5_Data = @Item5_Data " +
                    ",Item6_Data = @Item6_Data " +
                    ",Item7_Data = @Item7_Data " +
                    ",Item8_Data = @Item8_Data " +
                    ",Item9_Data = @Item9_Data " +
                    ",Item10_Data =@Item10_Data ";

                // The WHERE clause means the update never adds rows. A row missing for this
                // Data_ID and Order_ID shows up in the affected count below instead.
                strUpdate += " WHERE Data_ID = @Data_ID " +
                    "  AND Order_ID = @Order_ID  ";

                //-----------------------
                command.Parameters.Clear();

                command.Parameters.AddWithValue("@Item1_Data", comTp3.m_arItemData[0]);
                command.Parameters.AddWithValue("@Item2_Data", comTp3.m_arItemData[1]);
                command.Parameters.AddWithValue("@Item3_Data", comTp3.m_arItemData[2]);
                command.Parameters.AddWithValue("@Item4_Data", comTp3.m_arItemData[3]);
                command.Parameters.AddWithValue("@Item5_Data", comTp3.m_arItemData[4]);
                command.Parameters.AddWithValue("@Item6_Data", comTp3.m_arItemData[5]);
                command.Parameters.AddWithValue("@Item7_Data", comTp3.m_arItemData[6]);
                command.Parameters.AddWithValue("@Item8_Data", comTp3.m_arItemData[7]);
                command.Parameters.AddWithValue("@Item9_Data", comTp3.m_arItemData[8]);
                command.Parameters.AddWithValue("@Item10_Data", comTp3.m_arItemData[9]);

                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", orderId);

                //-----------------------
                command.CommandText = strUpdate;

                try
                {
                    // ExecuteNonQuery returns the number of rows changed, and 0 makes the whole
                    // method fail at that row. For example, a count of 4 with only Order_ID 1 to 3
                    // stored updates three rows and then returns false.
                    int cnt = command.ExecuteNonQuery();
                    if (cnt == 0)
                    {
                        return false;
                    }
                }
                catch (Exception ex) { return false; }
            }
            return true;
        }

        //対象データのSELECT
        static bool SelectItemTemplateData(SettingData sData, Information info)
        {
            // When no rows are expected, no query runs and m_ComTp3 is left as it is.
            if (info.m_Mac.m_arExtraSetting[2] == 0) return true;
            //SQL文作成
            string strSelect = "SELECT * FROM ItemTemplateData WHERE Data_ID = @Data_ID " +
                " ORDER BY Order_ID ";

            //-----------------------
            command.CommandText = strSelect;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);

            DataSet ds = new DataSet();
            // Fill is not inside a try, so a missing table or database error propagates to the
            // caller. ORDER BY Order_ID puts the Order_ID 1 row at index 0, which is what lets the
            // loop copy rows by index.
            adapter.Fill(ds);

            if (ds.Tables[0].Rows.Count == 0) return false;

            if (info.m_Mac.m_arExtraSetting[2] < 0 || info.m_Mac.m_arExtraSetting[2] > 10) return false;

            // The range test runs only after the query. The stored row count must then equal the
            // expected count exactly: expected 3 with 4 stored rows returns false and copies
            // nothing.
            if (info.m_Mac.m_arExtraSetting[2] != ds.Tables[0].Rows.Count) return false;

            for (short order = 0; order < info.m_Mac.m_arExtraSetting[2]; order++)
            {
                DataRow dr = ds.Tables[0].Rows[order];
                CommonTemplate3Data comTp3 = sData.m_ComTp3[order];

                // Unboxing to byte requires each item to come back as a byte value, such as from a
                // tinyint column. A NULL or another stored type throws InvalidCastException
                // uncaught, and rows copied before the throw stay in m_ComTp3.
                comTp3.m_arItemData[0] = (byte)dr["Item1_Data"];
                comTp3.m_arItemData[1] = (byte)dr["Item2_Data"];
                comTp3.m_arItemData[2] = (byte)dr["Item3_Data"];
                comTp3.m_arItemData[3] = (byte)dr["Item4_Data"];
                comTp3.m_arItemData[4] = (byte)dr["Item5_Data"];
                comTp3.m_arItemData[5] = (byte)dr["Item6_Data"];
                comTp3.m_arItemData[6] = (byte)dr["Item7_Data"];
                comTp3.m_arItemData[7] = (byte)dr["Item8_Data"];
                comTp3.m_arItemData[8] = (byte)dr["Item9_Data"];
                comTp3.m_arItemData[9] = (byte)dr["Item10_Data"];
            }
            return true;
        }

        //対象データ1件のDELETE
        static bool DeleteItemTemplateData(int nDataId)
        {
            //SQL文作成
            string strDelete = "DELETE FROM ItemTemplateData WHERE Data_ID = @Data_ID " +
                " ";

            //-----------------------
            command.CommandText = strDelete;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", nDataId);

            // Every Order_ID under the Data_ID is removed in one statement. The affected count is
            // not checked, so a Data_ID with no rows still returns true.
            try { command.ExecuteNonQuery(); }
            catch (Exception ex) { return false; }

            return true;
        }


        //*********************************************
        //▽ ：テーブル挿入描画設定情報  nDocIDx == 15 ver3.2.0
        //*********************************************
        static bool CreateItemTemplateData3_2()
        {
            //テーブルを作成
            if (DbControl.CheckDbFromExist("ItemTemplateDataEx")) return true;

            // The CREATE runs only when the probe above could not read ItemTemplateDataEx. Its
            // item columns are int rather than tinyint, which is why SelectItemTemplateData3_2
            // unboxes them as int.
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE TABLE ItemTemplateDataEx (")
                .Append(" Data_ID int NOT NULL,")
                .Append(" Order_ID tinyint NOT NULL,")

                .Append(" Item1_Data int,")
                .Append(" Item2_Data int,")
                .Append(" Item3_Data int,")
                .Append(" Item4_Data int,")
                .Append(" Item5_Data int,")
                .Append(" Item6_Data int,")
                .Append(" Item7_Data int,")
                .Append(" Item8_Data int,")
                .Append(" Item9_Data int,")
                .Append(" Item10_Data int")
               .Append(" );");

            command.CommandText = sb.ToString();
            try { command.ExecuteNonQuery(); }
            catch (Exception ex)
            {
                // A failure is logged with the exception message and returns false, which makes
                // InsertItemTemplateData3_2 stop before writing any row.
                CommonFunc.ErrorLogging(ex.Message);
                return false;
            }

            return true;
        }

        //ItemTemplateData3_2
        static bool InsertItemTemplateData3_2(SettingData sData, Information info)
        {
            //データ作成
            if (info.m_Mac.m_arExtraSetting[5] == 0) return true;

            // Entry 5 holds the ItemTemplateDataEx row count, allowed 0 to 20. The table is
            // created on first use only after the count passes. This happens before the INSERT
            // text is placed on the command, because the probe and the CREATE overwrite
            // CommandText.
            if ((info.m_Mac.m_arExtraSetting[5] < 0) || (info.m_Mac.m_arExtraSetting[5] > 20)) return false;
            if (!CreateItemTemplateData3_2()) return false;

            //SQL文作成

            StringBuilder sbInsert = new StringBuilder();
            // The statement is built once outside the loop and reused for every row, and only the
            // parameter values change per pass.
            sbInsert.Append("INSERT ItemTemplateDataEx( Data_ID,Order_ID,")
                .Append("Item1_Data,Item2_Data,")
                .Append("Item3_Data,Item4_Data,")
                .Append("Item5_Data,Item6_Data,")
                .Append("Item7_Data,Item8_Data,")
                .Append("Item9_Data,Item10_Data");

            StringBuilder sbValues = new StringBuilder();
            sbValues.Append("VALUES( @Data_ID, @Order_ID,")
                .Append(" @Item1_Data, @Item2_Data,")
                .Append(" @Item3_Data, @Item4_Data,")
                .Append(" @Item5_Data, @Item6_Data,")
                .Append(" @Item7_Data, @Item8_Data,")
                .Append(" @Item9_Data, @Item10_Data");

            sbInsert.Append(") ");
            sbValues.Append(");");

            // A count of 12 writes Order_ID 1 to 12 from m_ComTp3_2[0] to [11]. The range check
            // keeps Order_ID within 20, which fits the tinyint column.
            for (short order = 0; order < info.m_Mac.m_arExtraSetting[5]; order++)
            {
                CommonTemplate3_2Data comTp3 = sData.m_ComTp3_2[order];

                short orderId = (short)(order + 1);

                //-----------------------
                command.Parameters.Clear();

                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", orderId);

                command.Parameters.AddWithValue("@Item1_Data", comTp3.m_arItemData[0]);
                command.Parameters.AddWithValue("@Item2_Data", comTp3.m_arItemData[1]);
                command.Parameters.AddWithValue("@Item3_Data", comTp3.m_arItemData[2]);
                command.Parameters.AddWithValue("@Item4_Data", comTp3.m_arItemData[3]);
                command.Parameters.AddWithValue("@Item5_Data", comTp3.m_arItemData[4]);
                command.Parameters.AddWithValue("@Item6_Data", comTp3.m_arItemData[5]);
                command.Parameters.AddWithValue("@Item7_Data", comTp3.m_arItemData[6]);
                command.Parameters.AddWithValue("@Item8_Data", comTp3.m_arItemData[7]);
                command.Parameters.AddWithValue("@Item9_Data", comTp3.m_arItemData[8]);
                command.Parameters.AddWithValue("@Item10_Data", comTp3.m_arItemData[9]);

                //-----------------------
                command.CommandText = sbInsert.ToString() + sbValues.ToString();
                // A failed row is logged and returns false, while rows already inserted in this
                // call remain.
                try { command.ExecuteNonQuery(); }
                catch (Exception ex)
                {
                    CommonFunc.ErrorLogging(ex.Message);
                    return false;
                }
            }
            return true;
        }

        //対象データの更新
        static bool UpdateItemTemplateData3_2(SettingData sData, Information info)
        {
            //データ作成
            if (info.m_Mac.m_arExtraSetting[5] == 0) return true;

            if ((info.m_Mac.m_arExtraSetting[5] < 0) || (info.m_Mac.m_arExtraSetting[5] > 20)) return false;
            // An absent table is not created here. The method returns true with nothing written.
            if (!DbControl.CheckDbFromExist("ItemTemplateDataEx")) return true;

            //SQL文作成
            StringBuilder sb = new StringBuilder();
            sb.Append(" UPDATE ItemTemplateDataEx SET ")
            .Append(" Item1_Data = @Item1_Data,")
                .Append(" Item2_Data = @Item2_Data,")
                .Append(" Item3_Data = @Item3_Data,")
                .Append(" Item4_Data = @Item4_Data,")
                .Append(" Item5_Data = @Item5_Data,")
                .Append(" Item6_Data = @Item6_Data,")
                .Append(" Item7_Data = @Item7_Data,")
                .Append(" Item8_Data = @Item8_Data,")
                .Append(" Item9_Data = @Item9_Data,")
                .Append(" Item10_Data =@Item10_Data");

            // Each pass matches one Data_ID and Order_ID pair, and the same text is reassigned to
            // the command on every pass.
            sb.Append(" WHERE Data_ID = @Data_ID  ")
            .Append(" AND Order_ID = @Order_ID  ");


            for (short order = 0; order < info.m_Mac.m_arExtraSetting[5]; order++)
            {
                CommonTemplate3_2Data comTp3 = sData.m_ComTp3_2[order];

                short orderId = (short)(order + 1);

                //-----------------------
                command.Parameters.Clear();

                command.Parameters.AddWithValue("@Item1_Data", comTp3.m_arItemData[0]);
                command.Parameters.AddWithValue("@Item2_Data", comTp3.m_arItemData[1]);
                command.Parameters.AddWithValue("@Item3_Data", comTp3.m_arItemData[2]);
                command.Parameters.AddWithValue("@Item4_Data", comTp3.m_arItemData[3]);
                command.Parameters.AddWithValue("@Item5_Data", comTp3.m_arItemData[4]);
                command.Parameters.AddWithValue("@Item6_Data", comTp3.m_arItemData[5]);
                command.Parameters.AddWithValue("@Item7_Data", comTp3.m_arItemData[6]);
                command.Parameters.AddWithValue("@Item8_Data", comTp3.m_arItemData[7]);
                command.Parameters.AddWithValue("@Item9_Data", comTp3.m_arItemData[8]);
                command.Parameters.AddWithValue("@Item10_Data", comTp3.m_arItemData[9]);

                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", orderId);

                //-----------------------
                command.CommandText = sb.ToString();

                try
                {
                    // A zero affected count means that Order_ID has no stored row, so the method
                    // returns false without logging. A thrown exception, by contrast, is logged.
                    int cnt = command.ExecuteNonQuery();
                    if (cnt == 0)
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    CommonFunc.ErrorLogging(ex.Message);
                    return false;
                }
            }
            return true;
        }

        //対象データのSELECT
        static bool SelectItemTemplateData3_2(SettingData sData, Information info)
        {
            // The Length test stops the index 5 read from throwing when m_arExtraSetting has fewer
            // than six entries. That case, a zero count and an unreadable ItemTemplateDataEx all
            // return true and leave m_ComTp3_2 unchanged.
            if (info.m_Mac.m_arExtraSetting.Length < 6 || info.m_Mac.m_arExtraSetting[5] == 0) return true;
            if (!DbControl.CheckDbFromExist("ItemTemplateDataEx")) return true;

            //SQL文作成
            string strSelect = "SELECT * FROM ItemTemplateDataEx WHERE Data_ID = @Data_ID " +
                " ORDER BY Order_ID ";

            //-----------------------
            command.CommandText = strSelect;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);

            DataSet ds = new DataSet();
            // Fill is not inside a try, so database errors propagate. Rows are sorted by Order_ID,
            // so index i holds Order_ID i + 1.
            adapter.Fill(ds);

            if (ds.Tables[0].Rows.Count == 0) return false;

            // For example, expected 5 with 5 stored rows copies all five, while expected 5 with 3
            // rows returns false and copies none.
            if ((info.m_Mac.m_arExtraSetting[5] < 0) || (info.m_Mac.m_arExtraSetting[5] > 20) ||
                (info.m_Mac.m_arExtraSetting[5] != ds.Tables[0].Rows.Count)) return false;

            for (short order = 0; order < info.m_Mac.m_arExtraSetting[5]; order++)
            {
                DataRow dr = ds.Tables[0].Rows[order];
                CommonTemplate3_2Data comTp3 = sData.m_ComTp3_2[order];

                // Each item is unboxed as int, matching the int columns, then narrowed to ushort.
                // In an unchecked context only the low 16 bits survive: a stored 65537 becomes 1,
                // and -1 becomes 65535. A NULL throws InvalidCastException, which is not caught.
                comTp3.m_arItemData[0] = (ushort)(int)dr["Item1_Data"];
                comTp3.m_arItemData[1] = (ushort)(int)dr["Item2_Data"];
                comTp3.m_arItemData[2] = (ushort)(int)dr["Item3_Data"];
                comTp3.m_arItemData[3] = (ushort)(int)dr["Item4_Data"];
                comTp3.m_arItemData[4] = (ushort)(int)dr["Item5_Data"];
                comTp3.m_arItemData[5] = (ushort)(int)dr["Item6_Data"];
                comTp3.m_arItemData[6] = (ushort)(int)dr["Item7_Data"];
                comTp3.m_arItemData[7] = (ushort)(int)dr["Item8_Data"];
                comTp3.m_arItemData[8] = (ushort)(int)dr["Item9_Data"];
                comTp3.m_arItemData[9] = (ushort)(int)dr["Item10_Data"];
            }
            return true;
        }

        //対象データ1件のDELETE
        static bool DeleteItemTemplateData3_2(int nDataId)
        {
            // An unreadable table counts as nothing to delete and returns true. Otherwise every
            // row for the Data_ID is removed, and a failure is logged.
            if (!DbControl.CheckDbFromExist("ItemTemplateDataEx")) return true;
            //SQL文作成
            string strDelete = "DELETE FROM ItemTemplateDataEx WHERE Data_ID = @Data_ID " +
                " ";

            //-----------------------
            command.CommandText = strDelete;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", nDataId);

            try { command.ExecuteNonQuery(); }
            catch (Exception ex)
            {
                CommonFunc.ErrorLogging(ex.Message);
                return false;
            }
            return true;
        }

        //*********************************************
        //▽ ：テーブル挿入描画設定情報  nDocIdx == 28    ver3.4.0
        //*********************************************
        //SelTemplateData
        static bool InsertSelTemplateData(SettingData sData, Information info)
        {
            //データ作成
            if (info.m_Mac.m_arExtraSetting[3] == 0) return true;

            // Entry 3 holds the SelTemplateData row count, allowed 0 to 20. A value out of range
            // is rejected before any write.
            if ((info.m_Mac.m_arExtraSetting[3] < 0) || (info.m_Mac.m_arExtraSetting[3] > 20)) return false;

            for (short order = 0; order < info.m_Mac.m_arExtraSetting[3]; order++)
            {
                CommonTemplate4Data comTp4 = sData.m_ComTp4[order];

                // Each row carries one Sel_Data value, taken from m_ComTp4[order] and stored under
                // Order_ID order + 1.
                short orderId = (short)(order + 1);

                //SQL文作成
                string strInsert = "INSERT SelTemplateData(Data_ID,Order_ID,Sel_Data";
                string strValues = "VALUES( @Data_ID, @Order_ID, @Sel_Data";

                strInsert = strInsert + ") ";
                strValues = strValues + ");";

                //-----------------------
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", orderId);
                command.Parameters.AddWithValue("@Sel_Data", comTp4.m_nSelData);

                //-----------------------
                command.CommandText = strInsert + strValues;
                // A failure returns false without logging, and rows inserted earlier in this call
                // remain.
                try { command.ExecuteNonQuery(); }
                catch (Exception ex) { return false; }
            }
            return true;
        }

        //対象データの更新
        static bool UpdateSelTemplateData(SettingData sData, Information info)
        {
            //データ作成
            if (info.m_Mac.m_arExtraSetting[3] == 0) return true;

            if ((info.m_Mac.m_arExtraSetting[3] < 0) || (info.m_Mac.m_arExtraSetting[3] > 20)) return false;

            for (short order = 0; order < info.m_Mac.m_arExtraSetting[3]; order++)
            {
                CommonTemplate4Data comTp4 = sData.m_ComTp4[order];

                short orderId = (short)(order + 1);

                //SQL文作成
                string strUpdate = "UPDATE SelTemplateData SET Sel_Data = @Sel_Data  ";

                // Each row is matched by Data_ID and 1-based Order_ID, so a missing row is
                // reported by the count test below rather than inserted.
                strUpdate += " WHERE Data_ID = @Data_ID " +
                    "  AND Order_ID = @Order_ID  ";

                //-----------------------
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Sel_Data", comTp4.m_nSelData);

                command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
                command.Parameters.AddWithValue("@Order_ID", orderId);

                //-----------------------
                command.CommandText = strUpdate;

                try
                {
                    int cnt = command.ExecuteNonQuery();
                    // Zero rows changed returns false at that Order_ID, and rows updated before it
                    // keep their new Sel_Data.
                    if (cnt == 0)
                    {
                        return false;
                    }
                }
                catch (Exception ex) { return false; }
            }
            return true;
        }

        //対象データのSELECT
        static bool SelectSelTemplateData(SettingData sData, Information info)
        {
            // A zero expected count skips the query and leaves m_ComTp4 untouched. There is no
            // probe and no try, so a missing table surfaces as an exception from Fill.
            if (info.m_Mac.m_arExtraSetting[3] == 0) return true;
            //SQL文作成
            string strSelect = "SELECT * FROM SelTemplateData WHERE Data_ID = @Data_ID " +
                "  ORDER BY Order_ID ";

            //-----------------------
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
            // Setting CommandText does not clear parameters, so setting the parameter first works
            // as long as both are done before Fill.
            command.CommandText = strSelect;

            DataSet ds = new DataSet();
            adapter.Fill(ds);

            if (ds.Tables[0].Rows.Count == 0) return false;

            // Copying happens only if the count lies in 0 to 20 and equals the number of stored
            // rows.
            if ((info.m_Mac.m_arExtraSetting[3] < 0) || (info.m_Mac.m_arExtraSetting[3] > 20) ||
                (info.m_Mac.m_arExtraSetting[3] != ds.Tables[0].Rows.Count)) return false;

            for (short order = 0; order < info.m_Mac.m_arExtraSetting[3]; order++)
            {
                DataRow dr = ds.Tables[0].Rows[order];
                // Sel_Data is unboxed as byte, so a NULL or a value of another stored type throws
                // InvalidCastException here.
                sData.m_ComTp4[order].m_nSelData = (byte)dr["Sel_Data"];
            }
            return true;
        }

        //対象データ1件のDELETE
        static bool DeleteSelTemplateData(int nDataId)
        {
            //SQL文作成
            string strDelete = "DELETE FROM SelTemplateData WHERE Data_ID = @Data_ID " +
                " ";

            //-----------------------
            command.CommandText = strDelete;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Data_ID", nDataId);

            // Removing zero rows still counts as success.
            try { command.ExecuteNonQuery(); }
            catch (Exception ex) { return false; }

            return true;
        }

        //-------------------------------------------------
        //▽ ：2023.07.06
        //-------------------------------------------------
        static bool CheckDbFromExist(string formName)
        {
            try
            {
                // The table is probed by reading all its rows into a DataSet that is then
                // discarded. CommandText is overwritten while the parameter collection is left as
                // it was, so callers set their own statement only after calling this.
                String strSql = String.Format("SELECT * FROM {0}", formName);
                command.CommandText = strSql;

                //　データセットにデータを格納
                DataSet ds = new DataSet();
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                // Any exception gives false, not only a missing table, so guarded callers also
                // treat a database error as absence.
                return false;
            }
            return true;
        }

        //-------------------------------------------------
        //▽ ：2023.05.__
        //-------------------------------------------------
        static bool DeleteTabOrderInfo(int nMacId)
        {
            // When the probe fails, the method returns true without deleting. Otherwise every
            // TabOrderInfo row with this Mac_ID is removed.
            if (!CheckDbFromExist(DbControl.DB_TABORDER)) return true;

            //SQL文作成
            string strDelete = "DELETE FROM TabOrderInfo WHERE Mac_ID = @Mac_ID ";

            //-----------------------
            command.CommandText = strDelete;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", nMacId);

            try { command.ExecuteNonQuery(); }
            catch (Exception ex) { return false; }

            return true;
        }

        //-------------------------------------------------
        //▽ ：TAB位置情報　2023.07.30
        //-------------------------------------------------
        //テーブルが存在するかを確認
        static bool CheckTabLocationInfoFromDb()
        {
            try
            {
                // This is the same all-rows probe, fixed to TabLocationInfo, and any exception
                // maps to false.
                String strSql = "SELECT * FROM TabLocationInfo";
                command.CommandText = strSql;

                //　データセットにデータを格納
                DataSet ds = new DataSet();
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        //テーブル情報
        static bool DeleteTabLocationInfo(int nMacId)
        {
            // An unreadable table counts as nothing to delete and returns true. A delete that
            // matches zero rows also returns true.
            if (!CheckTabLocationInfoFromDb()) return true;

            //SQL文作成
            string strDelete = "DELETE FROM TabLocationInfo WHERE Mac_ID = @Mac_ID ";

            //-----------------------
            command.CommandText = strDelete;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", nMacId);

            try { command.ExecuteNonQuery(); }
            catch (Exception ex) { return false; }

            return true;
        }

        //-------------------------------------------------
        //▽ ：EXPORT情報　2023.07.27
        //-------------------------------------------------
        //テーブルが存在するかを確認
        static bool CheckTabExportInfoFromDb()
        {
            try
            {
                // This is the same probe for TabExportInfo: the result is true only if the full
                // SELECT runs without throwing.
                String strSql = "SELECT * FROM TabExportInfo";
                command.CommandText = strSql;

                //　データセットにデータを格納
                DataSet ds = new DataSet();
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        //テーブル情報
        static bool DeleteTabExportInfo(int nMacId)
        {
            // A missing or unreadable TabExportInfo returns true. Otherwise all rows with this
            // Mac_ID are removed.
            if (!CheckTabExportInfoFromDb()) return true;

            //SQL文作成
            string strDelete = "DELETE FROM TabExportInfo WHERE Mac_ID = @Mac_ID ";

            //-----------------------
            command.CommandText = strDelete;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", nMacId);

            try { command.ExecuteNonQuery(); }
            catch (Exception ex) { return false; }

            return true;
        }

        //-------------------------------------------------
        //▽ ：ToolCommonInfo 　2023.11.01
        //-------------------------------------------------
        static bool AddToolCommonInfoToDb()
        {
            try
            {
                // The column order Mac_ID, AllTab, TwoStage matters, because
                // InsertToolCommonInfoToDb uses VALUES with no column list. If the table already
                // exists, the CREATE throws and false is returned.
                String strSql = "CREATE TABLE ToolCommonInfo" +
                    "(" +
                    "Mac_ID int NOT NULL, " +
                    "AllTab int NOT NULL, " +
                    "TwoStage int NOT NULL" +
                    ")";

                command.CommandText = strSql;
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        //テーブル情報
        static bool InsertToolCommonInfoToDb(int macId, int allTab, int twoStage)
        {
            try
            {
                string strSql = "";
                // The table is created on demand, and the probe and CREATE both finish before the
                // INSERT text is set on the command. If the probe fails for another reason, the
                // CREATE fails as well and false is returned.
                if (!CheckToolCommonInfoFromDb()) {
                    if (!AddToolCommonInfoToDb()) return false;
                }

                // No existing row for macId is checked for, so calling twice with the same macId
                // adds a second row, and GetToolCommonInfoFromDb reads only the first row
                // returned.
                strSql = "INSERT INTO ToolCommonInfo " +
                    "VALUES (@Mac_ID, @AllTab, @TwoStage)";

                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Mac_ID", macId);
                command.Parameters.AddWithValue("@AllTab", allTab);
                command.Parameters.AddWithValue("@TwoStage", twoStage);

                command.ExecuteNonQuery();
            }
            catch (Exception ex) { return false; }

            return true;
        }

        //テーブル情報
        static bool GetToolCommonInfoFromDb(int macId, ref int allTab, ref int twoStage)
        {
            try
            {
                // The ref arguments are written only when a row exists. With no row or an error
                // they keep the caller's values, and the result is false.
                string strSql = "SELECT * FROM ToolCommonInfo WHERE Mac_ID = @Mac_ID ";

                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@Mac_ID", macId);

                //　データセットにデータを格納
                DataSet ds = new DataSet();
                adapter.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    // allTab is assigned before twoStage. If the second unboxing cast throws,
                    // allTab already holds the new value while false is returned.
                    allTab = (int)dr["AllTab"];
                    twoStage = (int)dr["TwoStage"];
                    return true;
                }
            }
            catch (Exception ex) { return false; }
            return false;
        }

        //テーブル情報
        static bool UpdateToolCommonInfoToDb(int macId, int allTab, int twoStage)
        {
            try
            {
                // There is no probe and no affected-count check. A missing table throws and
                // returns false, but a Mac_ID with no row changes nothing and still returns true.
                string strSql = "UPDATE ToolCommonInfo SET AllTab = @AllTab, TwoStage = @TwoStage WHERE Mac_ID = @Mac_ID";

                command.CommandText = strSql;
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@AllTab", allTab);
                command.Parameters.AddWithValue("@TwoStage", twoStage);
                command.Parameters.AddWithValue("@Mac_ID", macId);
                command.ExecuteNonQuery();
            }
            catch (Exception ex) { return false; }

            return true;
        }

        //テーブルが存在同かを確認
        static bool CheckToolCommonInfoFromDb()
        {
            try
            {
                // This is the same all-rows probe for ToolCommonInfo, and any exception means
                // false.
                String strSql = "SELECT * FROM ToolCommonInfo";
                command.CommandText = strSql;

                //　データセットにデータを格納
                DataSet ds = new DataSet();
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        //テーブル情報
        static bool DeleteToolCommonInfo(int nMacId)
        {
            // An absent or unreadable table returns true, so deleting for a Mac_ID that never
            // stored these values succeeds.
            if (!CheckToolCommonInfoFromDb()) return true;

            //SQL文作成
            string strDelete = "DELETE FROM ToolCommonInfo WHERE Mac_ID = @Mac_ID ";

            //-----------------------
            command.CommandText = strDelete;
            command.Parameters.Clear();
            command.Parameters.AddWithValue("@Mac_ID", nMacId);

            try { command.ExecuteNonQuery(); }
            catch (Exception ex) { return false; }

            return true;
        }

        static bool CreatTblTemplate2_2InfoTable()
        {
            try
            {
                // The CREATE for TblTemplate5Info runs without a prior probe. If the table exists,
                // the statement throws and false is returned with the exception discarded. The
                // three varbinary(60) columns each hold at most 60 bytes.
                StringBuilder sb = new StringBuilder();
                sb.Append("CREATE TABLE TblTemplate5Info (")
                .Append("Mac_ID int NOT NULL,")
                .Append("Order_ID tinyint NOT NULL,")

                .Append("Tbl_Num tinyint,")
                .Append("Tbl_DataType tinyint,")
                .Append("Tbl_Lsb float,")
                .Append("Tbl_Offset smallint,")
                .Append("Tbl_DecimalPlaces tinyint,")
                .Append("Tbl_Unit nvarchar(10),")
                .Append("X_Label nvarchar(30),")
                .Append("X_DataType tinyint,")
                .Append("X_Lsb float,")
                .Append("X_Offset smallint,")
                .Append("X_DecimalPlaces tinyint,")
                .Append("X_Unit nvarchar(10),")
                .Append("X_Num tinyint,")
                .Append("X_Lower_Limit int,")
                .Append("X_Upper_Limit int,")
                .Append("Tbl_Warning_Chg_X int,")
                .Append("Tbl_Lower_Limit int,")
                .Append("Tbl_Upper_Limit int,")
                .Append("Tbl_Lower_Warning1 int,")
                .Append("Tbl_Upper_Warning1 int,")
                .Append("Tbl_Lower_Warning2 int,")
                .Append("Tbl_Upper_Warning2 int,")
                .Append("Tbl_Adjoint_Line tinyint,")
                .Append("Tbl_Adjoint_Data tinyint,")
                .Append("X_Data_Fix tinyint,")
                .Append("Tbl_Limit_Mode tinyint,")
		        .Append("Tbl_Warning_Disable tinyint,")
		        .Append("Tbl_MultiLine_Mode tinyint,")
		        .Append("BaseLine_Graph tinyint,")
		        .Append("Tbl_Graph tinyint,")

                .Append("Tab_Name_J nvarchar(50),")
               .Append("Tab_Name_E nvarchar(50),")
               .Append("Tbl1_Name_J nvarchar(50),")
               .Append("Tbl1_Name_E nvarchar(50),")
               .Append("Tbl2_Name_J nvarchar(50),")
               .Append("Tbl2_Name_E nvarchar(50),")
               .Append("Tbl3_Name_J nvarchar(50),")
               .Append("Tbl3_Name_E nvarchar(50),")
               .Append("Tbl4_Name_J nvarchar(50),")
               .Append("Tbl4_Name_E nvarchar(50),")
               .Append("Tbl5_Name_J nvarchar(50),")
               .Append("Tbl5_Name_E nvarchar(50),")
               .Append("Tbl6_Name_J nvarchar(50),")
               .Append("Tbl6_Name_E nvarchar(50),")
               .Append("Tbl7_Name_J nvarchar(50),")
               .Append("Tbl7_Name_E nvarchar(50),")
               .Append("Tbl8_Name_J nvarchar(50),")
               .Append("Tbl8_Name_E nvarchar(50),")
               .Append("Legend_Desc_J nvarchar(50),")
               .Append("Legend_Desc_E nvarchar(50),")
               .Append("BaseLine_Desc_J nvarchar(50),")
               .Append("BaseLine_Desc_E nvarchar(50),")

                .AppendFormat("BaseLine_Data varbinary({0}),", 60)
                .AppendFormat("Tbl_Ind_Lower_Limit varbinary({0}),", 60)
                .AppendFormat("Tbl_Ind_Upper_Limit varbinary({0})", 60)
                .Append(");");
               
                command.CommandText = sb.ToString();
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

    }
}
