// Stand-in for SQL Server Compact (System.Data.SqlServerCe), handing the work to SQLite through
// Mono.Data.Sqlite: filling a DataSet from a query, with each column in the type SQL Server
// Compact gives it.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter
    {
        private static readonly Regex s_rxMaxMin = new Regex(@"^(?:MAX|MIN)\(\s*\[?(\w+)\]?\s*\)$", RegexOptions.IgnoreCase);
        private static readonly Regex s_rxFrom = new Regex(@"\bFROM\s+\[?(\w+)", RegexOptions.IgnoreCase);

        private readonly SqlCeCommand m_command;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            m_command = selectCommand;
        }

        /// <summary>Adds the query's result to the set as a table; a closed connection is opened for it and closed again.</summary>
        public int Fill(DataSet dataSet)
        {
            SqlCeConnection conn = m_command.Connection;
            bool bWasClosed = conn != null && !conn.IsOpen;
            if (bWasClosed)
            {
                conn.Open();
            }
            try
            {
                DataTable table = new DataTable("Table");
                using (SqliteCommand cmd = m_command.CreateSqlite())
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add(reader.GetName(i), ColumnType(reader, i, cmd));
                    }
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        for (int i = 0; i < values.Length; i++)
                        {
                            object value = reader.GetValue(i);
                            Type type = table.Columns[i].DataType;
                            values[i] = value is DBNull || type == typeof(object) || value.GetType() == type
                                ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                        }
                        table.Rows.Add(values);
                    }
                }
                table.AcceptChanges();
                dataSet.Tables.Add(table);
                return table.Rows.Count;
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e.Message, e);
            }
            finally
            {
                if (bWasClosed)
                {
                    conn.Close();
                }
            }
        }

        private static Type ColumnType(SqliteDataReader reader, int i, SqliteCommand cmd)
        {
            // A column declared integer (the identities) is an int, as in SQL Server Compact.
            if (string.Equals(reader.GetDataTypeName(i), "integer", StringComparison.OrdinalIgnoreCase))
            {
                return typeof(int);
            }
            string name = reader.GetName(i);
            // @@IDENTITY is numeric.
            if (name == "last_insert_rowid()")
            {
                return typeof(decimal);
            }
            // MAX and MIN of a column keep the column's type.
            Match col = s_rxMaxMin.Match(name);
            Match from = s_rxFrom.Match(cmd.CommandText);
            if (col.Success && from.Success)
            {
                using (SqliteCommand probe = cmd.Connection.CreateCommand())
                {
                    probe.CommandText = "SELECT " + col.Groups[1].Value + " FROM " + from.Groups[1].Value + " LIMIT 0";
                    using (SqliteDataReader r = probe.ExecuteReader())
                    {
                        return r.GetFieldType(0);
                    }
                }
            }
            return reader.GetFieldType(i);
        }
    }
}
