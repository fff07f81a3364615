/*
 * Builds and runs schema-change SQL through the class's shared static command: one method creates
 * a fixed table, and the other two add a column to a named table or change a column's type. Each
 * method catches every exception and reports the outcome only as a bool, so callers never see the
 * database error itself.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.IO.Compression;

namespace TorsaRo
{
    public partial class DbControl
    {
        #region DB DataTable Create

        /// <summary>
        /// DataTable 2_2用テーブル(座標プロット用)を作成
        /// </summary>
        /// <returns></returns>
        private static bool CreatTblTemplate2_2DataTable()
        {
            try
            {
                // The table created is TblTemplate5Data, with two NOT NULL key columns, one
                // varbinary(56) grid column and eight varbinary(60) table columns. Each appended
                // fragment carries its own trailing comma, except the last column before the
                // closing parenthesis.
                StringBuilder strBuilder = new StringBuilder();

                //テーブル名 : TblTemplate5Data
                strBuilder.Append(" CREATE TABLE TblTemplate5Data (")
                    .Append(" Data_ID int NOT NULL,")
                    .Append(" Order_ID tinyint NOT NULL,")
                    .AppendFormat("X_Grid_Data varbinary({0}),", 56)
                    .AppendFormat("Tbl1_Data varbinary({0}),", 60)
                    .AppendFormat("Tbl2_Data varbinary({0}),", 60)
                    .AppendFormat("Tbl3_Data varbinary({0}),", 60)
                    .AppendFormat("Tbl4_Data varbinary({0}),", 60)
                    .AppendFormat("Tbl5_Data varbinary({0}),", 60)
                    .AppendFormat("Tbl6_Data varbinary({0}),", 60)
                    .AppendFormat("Tbl7_Data varbinary({0}),", 60)
                    .AppendFormat("Tbl8_Data varbinary({0})", 60)
                    .Append(");");

                // Runs on the shared static command. Any failure, including a table of that name
                // already existing, is caught below and turned into false.
                command.CommandText = strBuilder.ToString();
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// テーブル情報を更新する(列追加)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colName"></param>
        /// <param name="typeInfo"></param>
        /// <returns></returns>
        private static bool AddColumnToTable(string tableName, string colName, string typeInfo)
        {
            string strCommand = string.Empty;

            //col existの確認
            try
            {
                // This is an existence test. The SELECT succeeds only when the column exists, and
                // then the method returns true without changing the table. An exception sends
                // control on to the ALTER TABLE ADD below.
                strCommand = string.Format("SELECT {0} FROM {1}", colName, tableName);
                command.CommandText = strCommand;
                command.ExecuteNonQuery();

                //columnがある場合はここで正常に終了
                return true;
            }
            catch (Exception)
            {
                //2013/9/14 Columnがない場合に発生する例外。Columnを追加する処理へ
            }

            //Column追加
            strCommand = string.Format("ALTER TABLE {0} ADD {1} {2};", tableName, colName, typeInfo);
            try
            {
                // typeInfo is inserted verbatim after the column name, so it must be a complete
                // SQL type clause. A failing ADD gives false.
                command.CommandText = strCommand;
                command.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// テーブル情報を更新する(列のデータ型の変更)
        /// 実行結果 SQL Server ではデータベースが空でない限り、列のデータ型を小さくしたり、整数型を文字型に変換することはできません。
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colName"></param>
        /// <param name="typeInfo"></param>
        /// <returns></returns>
        private static bool AlterColumnTypeToTable(string tableName, string colName, string typeInfo)
        {
            string strCommand = string.Empty;

            //col existの確認
            try
            {
                // Unlike AddColumnToTable, a missing column is not added here. The failing SELECT
                // falls into the catch, and the method returns false before any ALTER runs.
                strCommand = string.Format("SELECT {0} FROM {1}", colName, tableName);
                command.CommandText = strCommand;
                command.ExecuteNonQuery();

                //colの列属性を変更
                strCommand = string.Format("ALTER TABLE {0} ALTER COLUMN {1} {2}", tableName, colName, typeInfo);
                // ALTER COLUMN replaces the column's type with typeInfo. If the engine rejects the
                // change, the catch turns it into false.
                command.CommandText = strCommand;
                command.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
