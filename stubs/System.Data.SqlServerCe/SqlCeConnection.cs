// Stand-in for SQL Server Compact (System.Data.SqlServerCe), handing the work to SQLite through
// Mono.Data.Sqlite: the connection to a database file and the exception every failure arrives as.
using System;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>A connection to one database file, named by "Data Source=..." in the string.</summary>
    public sealed class SqlCeConnection
    {
        private readonly string m_strFile;

        public SqlCeConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // |DataDirectory| is the application's folder unless the domain names another one;
            // the path may be written with Windows' backslashes.
            string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            m_strFile = ((string)builder["Data Source"]).Replace('\\', Path.DirectorySeparatorChar)
                .Replace("|DataDirectory|", dir.TrimEnd(Path.DirectorySeparatorChar));
        }

        internal SqliteConnection Sqlite { get; private set; }

        internal bool IsOpen
        {
            get { return Sqlite != null && Sqlite.State == ConnectionState.Open; }
        }

        /// <summary>Opens the file; a missing file or one that is no database fails as SqlCeException.</summary>
        public void Open()
        {
            if (IsOpen)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            var builder = new SqliteConnectionStringBuilder();
            builder.DataSource = m_strFile;
            builder.FailIfMissing = true;
            // No pooling: a closed file is really closed, so it can be deleted and replaced.
            builder.Pooling = false;
            var conn = new SqliteConnection(builder.ConnectionString);
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                conn.Dispose();
                throw new SqlCeException(e.Message, e);
            }
            Sqlite = conn;
        }

        public void Close()
        {
            if (Sqlite != null)
            {
                Sqlite.Dispose();
                Sqlite = null;
            }
        }
    }

    /// <summary>Any failure of the database: opening a file, or a statement it cannot run.</summary>
    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
