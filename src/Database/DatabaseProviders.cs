#region Using Directives

using System;
using System.Data;
using System.Data.SQLite;

using Npgsql;

#endregion

namespace UltraWave_Suite.Database
{
    /// <summary>
    /// The PC database: PostgreSQL through Npgsql, with the session schema as search path. The
    /// connection settings are read each time a closed connection opens, so a changed schema is
    /// used from the next connection on.
    /// </summary>
    public class PostgreSQLDatabase : DatabaseProvider
    {
        private readonly DBConnection _Settings;

        public PostgreSQLDatabase(DBConnection Settings)
        {
            _Settings = Settings;
        }

        public override DAShared.DbTypes DbType
        {
            get { return DAShared.DbTypes.PostGreSQL; }
        }

        protected override IDbConnection CreateConnection()
        {
            return new NpgsqlConnection(BuildConnectionString());
        }

        protected override IDbCommand CreateCommand()
        {
            return new NpgsqlCommand();
        }

        protected override void PrepareToOpen(IDbConnection Connection)
        {
            string connectionString = BuildConnectionString();
            if (Connection.ConnectionString != connectionString)
            {
                Connection.ConnectionString = connectionString;
            }
        }

        /// <summary>
        /// The new id of the last INSERT in the session, or the current value of the named
        /// sequence.
        /// </summary>
        public override string LastInsertID(string SequenceName)
        {
            if (string.IsNullOrEmpty(SequenceName))
            {
                return "select lastval();";
            }
            return "select currval('" + SequenceName.Replace("'", "''") + "');";
        }

        public override string FormatParameterName(string Name)
        {
            return ":" + Name;
        }

        /// <summary>
        /// Creates the session schema when the database has none of that name.
        /// </summary>
        internal void CreateSchemaIfMissing()
        {
            try
            {
                using (NpgsqlConnection connection = new NpgsqlConnection(BuildConnectionString()))
                using (NpgsqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE SCHEMA IF NOT EXISTS " + QuoteIdentifier(_Settings.Schema) + ";";
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                Log.Instance.LogMsg("Schema " + _Settings.Schema + " is ready on " + ToString(), Log.Level.Verbose);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "PostgreSQLDatabase", "CreateSchemaIfMissing()");
            }
        }

        private string BuildConnectionString()
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            builder.Host = _Settings.ServerHost;
            builder.Port = _Settings.Port;
            builder.Username = _Settings.UserName;
            builder.Password = _Settings.Password;
            builder.Database = _Settings.Database;
            builder.SearchPath = QuoteIdentifier(_Settings.Schema);
            // The connection joins a TransactionScope only when TransactionScopeEnabled asks.
            builder.Enlist = false;
            return builder.ConnectionString;
        }

        private static string QuoteIdentifier(string Name)
        {
            return "\"" + (Name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        public override string ToString()
        {
            return "PostgreSQL " + _Settings.UserName + "@" + _Settings.ServerHost + ":" + _Settings.Port + "/" + _Settings.Database + " schema " + _Settings.Schema;
        }
    }

    /// <summary>
    /// A handheld's database file, through System.Data.SQLite.
    /// </summary>
    public class SQLiteDatabase : DatabaseProvider
    {
        private readonly string _ConnectionString;

        public SQLiteDatabase(string ConnectionString)
        {
            SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder(ConnectionString);
            // The connection joins a TransactionScope only when TransactionScopeEnabled asks.
            builder.Enlist = false;
            _ConnectionString = builder.ConnectionString;
        }

        public override DAShared.DbTypes DbType
        {
            get { return DAShared.DbTypes.SQLite; }
        }

        protected override IDbConnection CreateConnection()
        {
            return new SQLiteConnection(_ConnectionString);
        }

        protected override IDbCommand CreateCommand()
        {
            return new SQLiteCommand();
        }

        /// <summary>
        /// SQLite has no sequences; the name is not used.
        /// </summary>
        public override string LastInsertID(string SequenceName)
        {
            return "select last_insert_rowid();";
        }

        public override string FormatParameterName(string Name)
        {
            return "@" + Name;
        }

        public override string ToString()
        {
            return "SQLite " + new SQLiteConnectionStringBuilder(_ConnectionString).DataSource;
        }
    }
}
