#region Using Directives

using System;
using System.Data;

#endregion

namespace UltraWave_Suite.Database
{
    /// <summary>
    /// Base of the data access classes: runs SQL on the database registered in DAShared when
    /// the object was made. Inside an open transaction every statement joins it and the
    /// connection stays open for it.
    /// </summary>
    public class DataAccess
    {
        protected IDatabase _Database;

        public DataAccess()
        {
            _Database = DAShared.GetDatabase();
        }

        /// <summary>
        /// The database this object works on.
        /// </summary>
        public IDatabase p_Database
        {
            get { return _Database; }
        }

        #region Execute

        /// <summary>
        /// Runs one or more ';'-separated statements, opening the connection and closing it after.
        /// </summary>
        protected bool ExecuteSQL(string SQL)
        {
            try
            {
                IDbCommand dbCommand = PrepareCommand(SQL);
                try
                {
                    dbCommand.ExecuteNonQuery();
                    return true;
                }
                finally
                {
                    _Database.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DataAccess", "ExecuteSQL(string SQL)");
            }
        }

        /// <summary>
        /// Runs a query; closing the reader closes the connection.
        /// </summary>
        protected IDataReader ExecuteReader(string SQL)
        {
            return ExecuteReader(SQL, false);
        }

        /// <summary>
        /// Runs a query. With PreserveConnection the connection stays open after the reader is
        /// closed; without it, closing the reader closes the connection, unless a transaction or
        /// an enlisted TransactionScope still needs it.
        /// </summary>
        protected IDataReader ExecuteReader(string SQL, bool PreserveConnection)
        {
            try
            {
                IDbCommand dbCommand = PrepareCommand(SQL);
                if (PreserveConnection || IsConnectionHeld())
                {
                    return dbCommand.ExecuteReader();
                }
                return dbCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                if (!PreserveConnection)
                {
                    _Database.CloseConnection();
                }
                throw new SDTException(ex.Message, "DataAccess", "ExecuteReader(string SQL, bool PreserveConnection)");
            }
        }

        /// <summary>
        /// Runs statements on the current transaction and leaves the connection open.
        /// </summary>
        protected bool AttachAndExecuteSQL(string SQL)
        {
            try
            {
                PrepareCommand(SQL).ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DataAccess", "AttachAndExecuteSQL(string SQL)");
            }
        }

        /// <summary>
        /// Runs a query on the current transaction; closing the reader leaves the connection open.
        /// </summary>
        protected IDataReader AttachAndExecuteReader(string SQL)
        {
            try
            {
                return PrepareCommand(SQL).ExecuteReader();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DataAccess", "AttachAndExecuteReader(string SQL)");
            }
        }

        /// <summary>
        /// Runs statements and returns the number of rows they changed. With PreserveConnection
        /// the connection stays open afterwards (and with it a session setting such as a SET);
        /// without it the connection is closed as by ExecuteSQL.
        /// </summary>
        public int ExecuteNonQuery(string SQL, bool PreserveConnection)
        {
            try
            {
                IDbCommand dbCommand = PrepareCommand(SQL);
                try
                {
                    return dbCommand.ExecuteNonQuery();
                }
                finally
                {
                    if (!PreserveConnection)
                    {
                        _Database.CloseConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DataAccess", "ExecuteNonQuery(string SQL, bool PreserveConnection)");
            }
        }

        #endregion

        #region Transactions

        /// <summary>
        /// Begins (or joins) the transaction of the database and returns it.
        /// </summary>
        public IDbTransaction BeginTransaction()
        {
            _Database.BeginTransaction();
            return _Database.CurrentTransaction;
        }

        public void CommitTransaction()
        {
            _Database.CommitTransaction();
        }

        public void RollBackTransaction()
        {
            _Database.RollBackTransaction();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A command for the statements on the opened connection, in the current transaction.
        /// </summary>
        protected IDbCommand PrepareCommand(string SQL)
        {
            IDbCommand dbCommand = _Database.GetCommand();
            dbCommand.CommandText = SQL;
            dbCommand.Connection = _Database.GetConnection();
            _Database.OpenConnection();
            dbCommand.Transaction = _Database.CurrentTransaction;
            return dbCommand;
        }

        private bool IsConnectionHeld()
        {
            return _Database.CurrentTransaction != null
                || (_Database.TransactionScopeEnabled && System.Transactions.Transaction.Current != null);
        }

        #endregion
    }
}
