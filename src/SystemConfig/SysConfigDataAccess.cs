/*
 * Stores system settings in one PostgreSQL table keyed by a setting type and a setting ID, with
 * each value kept as text. CreateDatabaseObjects builds the table and seeds the report paper size,
 * IsSysConfigCreated checks that the table exists, GetSystemSettings reads the values of one type
 * and SaveSystemSetting upserts one value. Every command comes from PrepareCommand, which either
 * joins the caller's transaction or opens the shared connection. The connection is closed in a
 * finally block only when this class opened it, so a caller's transaction stays usable. Failures
 * are rethrown as SDTException carrying the message and the class and method names.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.SystemConfig
{
    /// <summary>
    /// The settings table tbl_mast_sysconfig: one row per setting type and setting, holding the
    /// value as text.
    /// </summary>
    public class SysConfigDataAccess : DataAccess
    {
        #region Create

        /// <summary>
        /// The unique (sct_id, scs_id) constraint is what the on conflict clauses below rely on, so
        /// each type and setting pair has at most one row.
        /// </summary>
        private string CreateSysConfig()
        {
            return @"CREATE TABLE IF NOT EXISTS tbl_mast_sysconfig
                    (
                      sc_id serial NOT NULL,
                      sct_id integer NOT NULL,
                      scs_id integer NOT NULL,
                      sc_value text NOT NULL DEFAULT '',
                      CONSTRAINT pk_mast_sysconfig PRIMARY KEY (sc_id),
                      CONSTRAINT uq_mast_sysconfig UNIQUE (sct_id, scs_id)
                    );";
        }

        /// <summary>
        /// Creates the settings table; the report paper size starts as A4.
        /// </summary>
        public bool CreateDatabaseObjects()
        {
            try
            {
                ExecuteSQL(CreateSysConfig());
                // On conflict do nothing keeps a paper size that was already saved, so running
                // this again on an existing database changes nothing.
                IDbCommand command = PrepareCommand("insert into tbl_mast_sysconfig (sct_id, scs_id, sc_value) values (:type, :setting, :value) on conflict (sct_id, scs_id) do nothing;", null);
                try
                {
                    _Database.SetParameter(command, DbType.Int32, "type", (int)SysConfigBusinessLogic.SysConfigTypes.Default_Settings);
                    _Database.SetParameter(command, DbType.Int32, "setting", (int)SysConfigBusinessLogic.DefaultSettings.ReportPaperSize);
                    // The paper size is stored as its enum's integer written as text, because
                    // sc_value is a text column.
                    _Database.SetParameter(command, DbType.String, "value", ((int)SysConfigBusinessLogic.PaperSizes.A4).ToString());
                    command.ExecuteNonQuery();
                }
                finally
                {
                    _Database.CloseConnection();
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SysConfigDataAccess", "CreateDatabaseObjects()");
            }
        }

        /// <summary>
        /// Whether the schema holds the settings table.
        /// </summary>
        public bool IsSysConfigCreated()
        {
            try
            {
                using (IDataReader reader = ExecuteReader("select to_regclass('tbl_mast_sysconfig') is not null;"))
                {
                    // to_regclass yields null for a name that is not a relation, so the query
                    // returns one boolean row; a reader with no row also counts as not created.
                    return reader.Read() && Convert.ToBoolean(reader[0]);
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SysConfigDataAccess", "IsSysConfigCreated()");
            }
        }

        #endregion

        #region Read / Write

        /// <summary>
        /// The stored settings of one type, by setting ID.
        /// </summary>
        public Dictionary<int, string> GetSystemSettings(int SysConfigTypeID)
        {
            Dictionary<int, string> settings = new Dictionary<int, string>();
            IDbCommand command = null;
            try
            {
                command = PrepareCommand("select scs_id, sc_value from tbl_mast_sysconfig where sct_id = :type;", null);
                _Database.SetParameter(command, DbType.Int32, "type", SysConfigTypeID);
                using (IDataReader reader = command.ExecuteReader())
                {
                    // The indexer overwrites instead of throwing on a repeated scs_id, though the
                    // unique constraint already keeps one row per setting within a type; an
                    // unknown type gives an empty dictionary.
                    while (reader.Read())
                        settings[Convert.ToInt32(reader["scs_id"])] = reader["sc_value"].ToString();
                }
                return settings;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SysConfigDataAccess", "GetSystemSettings(int SysConfigTypeID)");
            }
            finally
            {
                // Runs after the using block has disposed the reader, so the connection is closed
                // only once reading is done.
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Inserts the setting, or replaces the value of the stored one, in Trans when given.
        /// </summary>
        public bool SaveSystemSetting(SysConfig Config, IDbTransaction Trans)
        {
            try
            {
                // On conflict the existing row keeps its sc_id and only sc_value changes;
                // PostgreSQL reports one affected row for both the insert and the update, so the
                // result is true in either case.
                IDbCommand command = PrepareCommand("insert into tbl_mast_sysconfig (sct_id, scs_id, sc_value) values (:type, :setting, :value) "
                    + "on conflict (sct_id, scs_id) do update set sc_value = excluded.sc_value;", Trans);
                try
                {
                    _Database.SetParameter(command, DbType.Int32, "type", Config.SysConfigTypeID);
                    _Database.SetParameter(command, DbType.Int32, "setting", Config.SysConfigSettingID);
                    // A null value becomes an empty string because sc_value is NOT NULL.
                    _Database.SetParameter(command, DbType.String, "value", Config.ConfigValue ?? string.Empty);
                    return command.ExecuteNonQuery() > 0;
                }
                finally
                {
                    // With a caller's transaction the connection belongs to that transaction and
                    // must stay open until it is committed or rolled back.
                    if (Trans == null)
                        _Database.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SysConfigDataAccess", "SaveSystemSetting(SysConfig Config, IDbTransaction Trans)");
            }
        }

        /// <summary>
        /// A command on the open connection, in Trans or else in the database's current
        /// transaction.
        /// </summary>
        private IDbCommand PrepareCommand(string SQL, IDbTransaction Trans)
        {
            IDbCommand command = _Database.GetCommand();
            command.CommandText = SQL;
            // A command given Trans uses that transaction's connection; otherwise the shared
            // connection is opened and the command joins whatever transaction the database object
            // currently holds, which may be none.
            if (Trans != null)
            {
                command.Connection = Trans.Connection;
                command.Transaction = Trans;
            }
            else
            {
                command.Connection = _Database.GetConnection();
                _Database.OpenConnection();
                command.Transaction = _Database.CurrentTransaction;
            }
            return command;
        }

        #endregion
    }
}
