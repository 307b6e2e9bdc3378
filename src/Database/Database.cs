#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using System.Transactions;

#endregion

namespace UltraWave_Suite.Database
{
    /// <summary>
    /// One database the program talks to: the PC's PostgreSQL database or a handheld's SQLite
    /// file. The provider keeps one connection and at most one open transaction; every
    /// DataAccess object made while the provider is registered in DAShared shares them.
    /// </summary>
    public interface IDatabase
    {
        DAShared.DbTypes DbType { get; }

        /// <summary>
        /// The transaction begun by BeginTransaction or GetTransaction while it is still open;
        /// null otherwise.
        /// </summary>
        IDbTransaction CurrentTransaction { get; }

        /// <summary>
        /// When true, OpenConnection enlists the connection in the ambient TransactionScope, and
        /// the connection stays open until that scope ends.
        /// </summary>
        bool TransactionScopeEnabled { get; set; }

        void OpenConnection();
        void CloseConnection();
        IDbConnection GetConnection();
        IDbCommand GetCommand();

        void BeginTransaction();
        void CommitTransaction();
        void RollBackTransaction();
        IDbTransaction GetTransaction();

        string LastInsertID();
        string LastInsertID(string SequenceName);
        string FormatParameterName(string Name);
        void SetParameter(IDbCommand Command, DbType Type, string Name, object Value);
    }

    /// <summary>
    /// What both providers share: the one connection, the transaction rules and the parameters.
    /// </summary>
    public abstract class DatabaseProvider : IDatabase
    {
        #region Private Fields

        private IDbConnection _Connection = null;
        private IDbTransaction _Transaction = null;
        private Transaction _EnlistedTransaction = null;
        private bool _TransactionScopeEnabled = false;

        #endregion

        #region Provider Specific

        public abstract DAShared.DbTypes DbType { get; }

        protected abstract IDbConnection CreateConnection();

        protected abstract IDbCommand CreateCommand();

        public abstract string LastInsertID(string SequenceName);

        public abstract string FormatParameterName(string Name);

        /// <summary>
        /// Called before a closed connection is opened; a provider can refresh its settings here.
        /// </summary>
        protected virtual void PrepareToOpen(IDbConnection Connection)
        {
        }

        #endregion

        #region Properties

        public IDbTransaction CurrentTransaction
        {
            get
            {
                return IsTransactionOpen() ? _Transaction : null;
            }
        }

        public bool TransactionScopeEnabled
        {
            get { return _TransactionScopeEnabled; }
            set { _TransactionScopeEnabled = value; }
        }

        #endregion

        #region Connection

        public IDbConnection GetConnection()
        {
            if (_Connection == null)
            {
                _Connection = CreateConnection();
            }
            return _Connection;
        }

        public IDbCommand GetCommand()
        {
            return CreateCommand();
        }

        /// <summary>
        /// Opens the connection unless it is open already. With TransactionScopeEnabled the open
        /// connection also joins the ambient TransactionScope.
        /// </summary>
        public void OpenConnection()
        {
            try
            {
                IDbConnection connection = GetConnection();
                if (connection.State == ConnectionState.Broken)
                {
                    connection.Close();
                }
                if (connection.State == ConnectionState.Closed)
                {
                    PrepareToOpen(connection);
                    connection.Open();
                }

                if (_TransactionScopeEnabled)
                {
                    Transaction ambient = Transaction.Current;
                    if (ambient != null && !ambient.Equals(_EnlistedTransaction))
                    {
                        ((DbConnection)connection).EnlistTransaction(ambient);
                        _EnlistedTransaction = ambient;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.GetType().Name, "OpenConnection()");
            }
        }

        /// <summary>
        /// Closes the connection, except while a transaction or an enlisted TransactionScope is
        /// still open on it: their owner ends them, and the connection closes at the next call.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                if (_Connection == null || IsTransactionOpen() || IsEnlistedScopeActive())
                {
                    return;
                }

                if (_Transaction != null)
                {
                    _Transaction.Dispose();
                    _Transaction = null;
                }
                _EnlistedTransaction = null;
                _Connection.Close();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.GetType().Name, "CloseConnection()");
            }
        }

        #endregion

        #region Transactions

        /// <summary>
        /// Begins a transaction on the connection. A call while one is open joins it: only the
        /// first CommitTransaction or RollBackTransaction ends it, which in the program's nested
        /// saves (they begin but never commit) is the outermost caller's.
        /// </summary>
        public void BeginTransaction()
        {
            try
            {
                if (IsTransactionOpen())
                {
                    return;
                }

                OpenConnection();
                _Transaction = _Connection.BeginTransaction();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.GetType().Name, "BeginTransaction()");
            }
        }

        /// <summary>
        /// Commits the open transaction; does nothing when none is open.
        /// </summary>
        public void CommitTransaction()
        {
            if (!IsTransactionOpen())
            {
                return;
            }

            try
            {
                _Transaction.Commit();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.GetType().Name, "CommitTransaction()");
            }
            finally
            {
                _Transaction.Dispose();
                _Transaction = null;
            }
        }

        /// <summary>
        /// Rolls back the open transaction; does nothing when none is open. It runs on error
        /// paths, so a failing rollback (a lost connection, which ends the transaction on the
        /// server anyway) is logged, not thrown over the error being handled.
        /// </summary>
        public void RollBackTransaction()
        {
            if (!IsTransactionOpen())
            {
                return;
            }

            try
            {
                _Transaction.Rollback();
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Rollback failed on " + ToString() + ": " + ex.Message, Log.Level.Error);
            }
            finally
            {
                _Transaction.Dispose();
                _Transaction = null;
            }
        }

        /// <summary>
        /// Opens the connection and begins a transaction that the caller commits or rolls back
        /// itself. When no transaction is open it becomes the current one, so the connection is
        /// not closed under it and nested saves join it.
        /// </summary>
        public IDbTransaction GetTransaction()
        {
            try
            {
                OpenConnection();
                IDbTransaction transaction = _Connection.BeginTransaction();
                if (!IsTransactionOpen())
                {
                    _Transaction = transaction;
                }
                return transaction;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.GetType().Name, "GetTransaction()");
            }
        }

        /// <summary>
        /// A transaction is open until it is committed or rolled back, by this provider or by the
        /// caller that got it from GetTransaction; then it drops its connection.
        /// </summary>
        private bool IsTransactionOpen()
        {
            if (_Transaction == null)
            {
                return false;
            }
            try
            {
                return _Transaction.Connection != null;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        private bool IsEnlistedScopeActive()
        {
            if (_EnlistedTransaction == null)
            {
                return false;
            }
            try
            {
                return _EnlistedTransaction.TransactionInformation.Status == TransactionStatus.Active;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        #endregion

        #region SQL Helpers

        public string LastInsertID()
        {
            return LastInsertID(string.Empty);
        }

        /// <summary>
        /// Sets the named parameter of the command (adding it when missing); null is stored as
        /// DBNull.
        /// </summary>
        public void SetParameter(IDbCommand Command, DbType Type, string Name, object Value)
        {
            try
            {
                string parameterName = FormatParameterName(Name);
                IDbDataParameter parameter;
                if (Command.Parameters.Contains(parameterName))
                {
                    parameter = (IDbDataParameter)Command.Parameters[parameterName];
                }
                else
                {
                    parameter = Command.CreateParameter();
                    parameter.ParameterName = parameterName;
                    Command.Parameters.Add(parameter);
                }
                parameter.DbType = Type;
                parameter.Value = Value ?? DBNull.Value;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.GetType().Name, "SetParameter(IDbCommand Command, DbType Type, string Name, object Value)");
            }
        }

        #endregion
    }

    /// <summary>
    /// Makes the provider for a database named by its type.
    /// </summary>
    public static class DatabaseFactory
    {
        /// <summary>
        /// "SQLite" gives a provider for the SQLite file named by the connection string.
        /// </summary>
        public static IDatabase GetDatabase(string DatabaseType, string ConnectionString)
        {
            if (string.Equals(DatabaseType, DAShared.DbTypes.SQLite.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return new SQLiteDatabase(ConnectionString);
            }
            throw new SDTException("Unknown database type: " + DatabaseType, "DatabaseFactory", "GetDatabase(string DatabaseType, string ConnectionString)");
        }
    }
}
