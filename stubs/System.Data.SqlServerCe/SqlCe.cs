// Stand-in for SQL Server Compact's System.Data.SqlServerCe, whose engine runs on Windows only.
// It holds just the members SqlCeHelper calls and hands the work on to SQLite (Mono.Data.Sqlite),
// so a .sdf file here is an SQLite database.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : IDisposable
    {
        private readonly string path;
        private readonly SqliteConnection connection = new SqliteConnection();

        public SqlCeConnection(string connectionString)
        {
            // Data Source may use '\' as its separator; Password is not used.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            this.path = builder["Data Source"].ToString().Replace('\\', Path.DirectorySeparatorChar);
        }

        public void Open()
        {
            // As SQL Server Compact does, a missing file is an error rather than a new database.
            if (!File.Exists(this.path))
            {
                throw new FileNotFoundException("The database file cannot be found.", this.path);
            }
            this.connection.ConnectionString = new SqliteConnectionStringBuilder { DataSource = this.path }.ConnectionString;
            this.connection.Open();
        }

        public SqlCeCommand CreateCommand()
        {
            SqlCeCommand command = new SqlCeCommand();
            command.command.Connection = this.connection;
            return command;
        }

        public void Close()
        {
            this.connection.Close();
        }

        public void Dispose()
        {
            this.connection.Dispose();
        }
    }

    public sealed class SqlCeCommand
    {
        internal readonly SqliteCommand command = new SqliteCommand();

        public string CommandText
        {
            get { return this.command.CommandText; }
            set { this.command.CommandText = value; }
        }

        public int ExecuteNonQuery()
        {
            return this.command.ExecuteNonQuery();
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(this.command.ExecuteReader());
        }
    }

    public sealed class SqlCeDataReader : IDisposable
    {
        private readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public object this[string name]
        {
            get { return this.reader[name]; }
        }

        public bool Read()
        {
            return this.reader.Read();
        }

        public void Close()
        {
            this.reader.Close();
        }

        public void Dispose()
        {
            this.reader.Dispose();
        }
    }
}
