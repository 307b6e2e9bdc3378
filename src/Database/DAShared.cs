#region Using Directives

using System;
using System.Configuration;

using UltraWave_Suite.Base_Classes.License;

#endregion

namespace UltraWave_Suite.Database
{
    /// <summary>
    /// The PostgreSQL connection settings from App.config.
    /// </summary>
    public class DBConnection
    {
        private string _Schema = string.Empty;

        public string ServerHost { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Database { get; set; }

        /// <summary>
        /// The schema that holds the program's tables. When none is set, it is the licence
        /// serial number followed by "_default".
        /// </summary>
        public string Schema
        {
            get
            {
                if (string.IsNullOrEmpty(_Schema))
                {
                    return LicenseLogic.p_SerialNumber + "_default";
                }
                return _Schema;
            }
            set { _Schema = value; }
        }
    }

    /// <summary>
    /// The database the data access objects use. It is the PC's PostgreSQL database, except
    /// while the device transfer has a handheld's SQLite file registered in its place.
    /// </summary>
    public static class DAShared
    {
        #region Types

        public enum DbTypes
        {
            SQLite,
            PostGreSQL
        }

        #endregion

        #region Private Fields

        private static DBConnection _ConnectionSettings = null;
        private static IDatabase _Database = null;
        private static IDatabase _OriginalDatabase = null;

        #endregion

        #region Properties

        public static DBConnection ConnectionSettings
        {
            get
            {
                if (_ConnectionSettings == null)
                {
                    _ConnectionSettings = ReadConnectionSettings();
                }
                return _ConnectionSettings;
            }
        }

        public static string SessionSchema
        {
            get { return ConnectionSettings.Schema; }
        }

        #endregion

        #region Registration

        /// <summary>
        /// The registered database. The first call registers the PostgreSQL database named in
        /// App.config.
        /// </summary>
        public static IDatabase GetDatabase()
        {
            if (_Database == null)
            {
                RegisterDatabase(new PostgreSQLDatabase(ConnectionSettings), false);
            }
            return _Database;
        }

        /// <summary>
        /// Makes Database the one that data access objects made from now on use. A temporary one
        /// (the device's) stays until RegisterOriginalDatabase; otherwise it also becomes the
        /// original, and a PostgreSQL one gets its schema created when missing.
        /// </summary>
        public static void RegisterDatabase(IDatabase Database, bool Temporary)
        {
            try
            {
                if (!Temporary)
                {
                    PostgreSQLDatabase postgreSQL = Database as PostgreSQLDatabase;
                    if (postgreSQL != null)
                    {
                        postgreSQL.CreateSchemaIfMissing();
                    }
                    _OriginalDatabase = Database;
                }
                _Database = Database;
                Log.Instance.LogMsg("Registered database: " + Database.ToString() + (Temporary ? " (temporary)" : string.Empty), Log.Level.Verbose);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DAShared", "RegisterDatabase(IDatabase Database, bool Temporary)");
            }
        }

        /// <summary>
        /// Goes back to the original database after a temporary one.
        /// </summary>
        public static void RegisterOriginalDatabase()
        {
            if (_Database != _OriginalDatabase)
            {
                _Database = _OriginalDatabase;
                Log.Instance.LogMsg("Registered the original database again.", Log.Level.Verbose);
            }
        }

        public static string GetDBHostName()
        {
            return ConnectionSettings.ServerHost;
        }

        #endregion

        #region Settings

        private static DBConnection ReadConnectionSettings()
        {
            try
            {
                DBConnection settings = new DBConnection();
                settings.ServerHost = AppSetting("DBHost", "127.0.0.1");
                int port;
                settings.Port = int.TryParse(AppSetting("DBPort", "5432"), out port) ? port : 5432;
                settings.UserName = AppSetting("DBUser", "postgres");
                settings.Password = AppSetting("DBPassword", "postgres");
                settings.Database = AppSetting("DBName", "suite");
                settings.Schema = AppSetting("DBSchema", string.Empty);
                return settings;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DAShared", "ReadConnectionSettings()");
            }
        }

        private static string AppSetting(string Key, string DefaultValue)
        {
            string value = ConfigurationManager.AppSettings[Key];
            return string.IsNullOrEmpty(value) ? DefaultValue : value;
        }

        #endregion
    }
}
