// Stand-in for SQL Server Compact (System.Data.SqlServerCe), handing the work to SQLite through
// Mono.Data.Sqlite: a command with its parameters. The SQL is written for SQL Server Compact; the
// few shapes SQLite reads differently are rewritten before it runs.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand
    {
        private static readonly Regex s_rxInsert = new Regex(@"^\s*INSERT\s+(?!INTO\b)", RegexOptions.IgnoreCase);
        private static readonly Regex s_rxAlterColumn = new Regex(@"^\s*ALTER\s+TABLE\s+(\S+)\s+ALTER\s+COLUMN\s+(\S+)", RegexOptions.IgnoreCase);

        public SqlCeCommand()
        {
            Parameters = new SqlCeParameterCollection();
            CommandType = CommandType.Text;
        }

        public SqlCeConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
        public string CommandText { get; set; }
        public SqlCeParameterCollection Parameters { get; private set; }

        /// <summary>Runs the statement and gives the number of rows it changed.</summary>
        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = CreateSqlite())
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw new SqlCeException(e.Message, e);
                }
            }
        }

        internal SqliteCommand CreateSqlite()
        {
            if (Connection == null || !Connection.IsOpen)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            SqliteCommand cmd = Connection.Sqlite.CreateCommand();
            cmd.CommandText = Translate(CommandText);
            foreach (SqlCeParameter p in Parameters.List)
            {
                cmd.Parameters.AddWithValue(p.ParameterName, p.SqliteValue());
            }
            return cmd;
        }

        private static string Translate(string sql)
        {
            // "INSERT t(...)": SQLite needs INTO.
            sql = s_rxInsert.Replace(sql, "INSERT INTO ");
            // SQLite keeps any type in any column, so changing a column's type only needs the
            // column to exist.
            Match m = s_rxAlterColumn.Match(sql);
            if (m.Success)
            {
                sql = "SELECT " + m.Groups[2].Value + " FROM " + m.Groups[1].Value + " LIMIT 0";
            }
            // The identity of the last insert is the rowid of the identity tables.
            return sql.Replace("@@IDENTITY", "last_insert_rowid()");
        }
    }

    public sealed class SqlCeParameter
    {
        private readonly int m_nSize;

        internal SqlCeParameter(string name, int size, object value)
        {
            ParameterName = name;
            m_nSize = size;
            Value = value;
        }

        internal string ParameterName { get; private set; }

        public object Value { get; set; }

        internal object SqliteValue()
        {
            object value = Value;
            // Signed bytes go in as the same bytes.
            sbyte[] signed = value as sbyte[];
            if (signed != null)
            {
                byte[] bytes = new byte[signed.Length];
                Buffer.BlockCopy(signed, 0, bytes, 0, bytes.Length);
                value = bytes;
            }
            // A binary parameter of a given size cuts a longer value to that size.
            byte[] binary = value as byte[];
            if (binary != null && m_nSize > 0 && binary.Length > m_nSize)
            {
                byte[] cut = new byte[m_nSize];
                Array.Copy(binary, cut, m_nSize);
                value = cut;
            }
            return value ?? DBNull.Value;
        }
    }

    public sealed class SqlCeParameterCollection
    {
        internal readonly List<SqlCeParameter> List = new List<SqlCeParameter>();

        public SqlCeParameter this[string name]
        {
            get
            {
                SqlCeParameter p = List.Find(x => string.Equals(x.ParameterName, name, StringComparison.OrdinalIgnoreCase));
                if (p == null)
                {
                    throw new IndexOutOfRangeException("No parameter named " + name + ".");
                }
                return p;
            }
        }

        public SqlCeParameter Add(string name, SqlDbType type)
        {
            return Add(name, type, 0);
        }

        public SqlCeParameter Add(string name, SqlDbType type, int size)
        {
            var p = new SqlCeParameter(name, size, null);
            List.Add(p);
            return p;
        }

        public SqlCeParameter AddWithValue(string name, object value)
        {
            var p = new SqlCeParameter(name, 0, value);
            List.Add(p);
            return p;
        }

        public void Clear()
        {
            List.Clear();
        }
    }
}
