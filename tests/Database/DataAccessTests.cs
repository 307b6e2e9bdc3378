/*
 * Exercises the database layer through TestDataAccess, a subclass that exposes the protected SQL
 * helpers of DataAccess and adds two helpers of its own: an insert that returns the new id, and a
 * row dump. The PostgreSQL tests create a uniquely named table, use it and drop it in a finally
 * block. The SQLite tests work the same way on a temporary database file, which they delete at the
 * end. Between steps the tests assert connection state and CurrentTransaction, so the order of the
 * open, begin, commit, rollback and close calls is itself what is being checked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Transactions;
using UltraWave_Suite.Database;
using Xunit;

namespace Suite.Tests.Database
{
    /// <summary>
    /// The database layer against the local PostgreSQL server and a temporary SQLite file.
    /// </summary>
    [Collection("Database")]
    public class DataAccessTests
    {
        /// <summary>
        /// Opens the protected members of DataAccess to the tests.
        /// </summary>
        private class TestDataAccess : DataAccess
        {
            /// <summary>
            /// Keeps whatever database the DataAccess constructor chose; the first test asserts
            /// that this is PostgreSQL.
            /// </summary>
            public TestDataAccess() { }

            public TestDataAccess(IDatabase Database)
            {
                // Replaces the base class's database so the protected helpers run against the
                // PostgreSQL or SQLite instance a test passes in.
                _Database = Database;
            }

            public IDatabase Db { get { return _Database; } }
            public bool Run(string SQL) { return ExecuteSQL(SQL); }
            public IDataReader Read(string SQL) { return ExecuteReader(SQL); }
            public bool RunAttached(string SQL) { return AttachAndExecuteSQL(SQL); }

            /// <summary>
            /// Inserts a row the way the data access classes do: a parameter, the LastInsertID
            /// fragment, and the new id from column 0 of the same reader.
            /// </summary>
            public int Insert(string Table, string Name)
            {
                IDbCommand command = _Database.GetCommand();
                // One command text holds both the insert and the LastInsertID fragment, so a
                // single ExecuteReader runs both and its first row carries the new id. The name
                // goes in as a parameter, which lets a null name reach the table; it is read back
                // as 3=null.
                command.CommandText = "insert into " + Table + " (name) values (" + _Database.FormatParameterName("name") + ");" + _Database.LastInsertID("");
                command.Connection = _Database.GetConnection();
                _Database.SetParameter(command, DbType.String, "name", Name);
                _Database.OpenConnection();
                // Set after OpenConnection so the command joins whatever transaction is open at
                // that moment. When none is open this is null and the insert stands on its own.
                // Disposing the reader leaves the connection open, which is why callers close it
                // afterwards.
                command.Transaction = _Database.CurrentTransaction;
                using (IDataReader reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    return Convert.ToInt32(reader[0]);
                }
            }

            /// <summary>
            /// Renders each row as id=name in id order, writing DBNull as null, so whole tables can
            /// be compared with one expected list.
            /// </summary>
            public List<string> Rows(string Table)
            {
                List<string> rows = new List<string>();
                using (IDataReader reader = Read("select id, name from " + Table + " order by id;"))
                {
                    while (reader.Read())
                        rows.Add(reader["id"] + "=" + (reader["name"] == DBNull.Value ? "null" : reader["name"].ToString()));
                }
                return rows;
            }
        }

        private static string NewTableName()
        {
            // A Guid in N format is 32 lowercase hex digits, so this yields a 20-character
            // lowercase name. Lowercase matters because PostgreSQL folds the unquoted name in
            // create table, and the information_schema lookup then compares it literally.
            return "test_da_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        [Fact]
        public void PostgreSQL_RunsSqlInTheSessionSchemaAndReturnsTheInsertedId()
        {
            TestDataAccess da = new TestDataAccess();
            string table = NewTableName();
            Assert.Equal(DAShared.DbTypes.PostGreSQL, da.Db.DbType);
            // The seed row takes serial id 1, so the two Insert calls below must return 2 and 3.
            da.Run("create table " + table + " (id serial primary key, name text); insert into " + table + " (name) values ('first');");
            try
            {
                // Shows that the unqualified create table went into DAShared.SessionSchema.
                using (IDataReader reader = da.Read("select table_schema from information_schema.tables where table_name = '" + table + "';"))
                {
                    Assert.True(reader.Read());
                    Assert.Equal(DAShared.SessionSchema, reader.GetString(0));
                }

                Assert.Equal(2, da.Insert(table, "second"));
                Assert.Equal(3, da.Insert(table, null));
                // Insert leaves the connection open; closing it here means the state checked below
                // is the one Rows alone leaves.
                da.Db.CloseConnection();

                Assert.Equal(new List<string> { "1=first", "2=second", "3=null" }, da.Rows(table));
                // Closing the reader of ExecuteReader(sql) closed the connection.
                Assert.Equal(ConnectionState.Closed, da.Db.GetConnection().State);
            }
            finally
            {
                // Drops the table even after a failed assert.
                da.Run("drop table " + table + ";");
            }
        }

        [Fact]
        public void PostgreSQL_NestedBeginTransactionJoinsAndRollbackUndoesTheWork()
        {
            // A fresh database object, so this test's transaction state starts empty.
            TestDataAccess da = new TestDataAccess(new PostgreSQLDatabase(DAShared.ConnectionSettings));
            IDatabase db = da.Db;
            string table = NewTableName();
            da.Run("create table " + table + " (id serial primary key, name text);");
            try
            {
                db.BeginTransaction();
                IDbTransaction outer = db.CurrentTransaction;
                Assert.NotNull(outer);
                // The attach helper runs this insert inside the outer transaction, so the rollback
                // below undoes it too.
                da.RunAttached("insert into " + table + " (name) values ('outer');");

                // A nested save begins again and never commits.
                db.OpenConnection();
                db.BeginTransaction();
                Assert.Same(outer, db.CurrentTransaction);
                da.Insert(table, "inner");

                // Neither a closed reader nor CloseConnection drops the open transaction.
                Assert.Equal(2, da.Rows(table).Count);
                db.CloseConnection();
                Assert.Same(outer, db.CurrentTransaction);

                // A single rollback ends the joined transaction, even though BeginTransaction ran
                // twice.
                db.RollBackTransaction();
                Assert.Null(db.CurrentTransaction);
                // A rollback with nothing open must pass quietly; the finally block relies on the
                // same behaviour.
                db.RollBackTransaction();
                Assert.Empty(da.Rows(table));

                // Two begins followed by one commit: the commit alone finishes the transaction, as
                // the read after closing shows.
                db.BeginTransaction();
                db.BeginTransaction();
                da.Insert(table, "kept");
                db.CommitTransaction();
                db.CloseConnection();
                Assert.Equal(ConnectionState.Closed, db.GetConnection().State);
                // PostgreSQL sequences are not rolled back, so ids 1 and 2 stay used and the kept
                // row gets id 3.
                Assert.Equal(new List<string> { "3=kept" }, da.Rows(table));
            }
            finally
            {
                // Ends any transaction a failed assert left open, so the drop runs outside it.
                db.RollBackTransaction();
                da.Run("drop table " + table + ";");
            }
        }

        [Fact]
        public void SQLite_FromDatabaseFactoryWorksOnAFile()
        {
            string file = Path.Combine(Path.GetTempPath(), NewTableName() + ".db");
            try
            {
                // SQLite creates the missing file on first open.
                IDatabase db = DatabaseFactory.GetDatabase("SQLite", "Data Source=" + file);
                Assert.Equal(DAShared.DbTypes.SQLite, db.DbType);
                TestDataAccess da = new TestDataAccess(db);
                da.Run("create table items (id integer primary key autoincrement, name text); insert into items (name) values ('first');");

                // GetTransaction also records the transaction as CurrentTransaction, so Insert
                // attaches its command to it.
                IDbTransaction transaction = db.GetTransaction();
                Assert.Same(transaction, db.CurrentTransaction);
                Assert.Equal(2, da.Insert("items", "second"));
                // Committing the object directly, not through CommitTransaction, still clears
                // CurrentTransaction.
                transaction.Commit();
                Assert.Null(db.CurrentTransaction);

                db.BeginTransaction();
                da.Insert("items", "dropped");
                db.RollBackTransaction();
                db.CloseConnection();

                Assert.Equal(new List<string> { "1=first", "2=second" }, da.Rows("items"));
                Assert.Equal(ConnectionState.Closed, db.GetConnection().State);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The device export writes the SQLite file inside a TransactionScope with
        /// TransactionScopeEnabled: the writes, its own transactions included, last only when
        /// the scope completes.
        /// </summary>
        [Fact]
        public void SQLite_TransactionScopeEnabledJoinsTheAmbientScope()
        {
            string file = Path.Combine(Path.GetTempPath(), NewTableName() + ".db");
            try
            {
                IDatabase db = DatabaseFactory.GetDatabase("SQLite", "Data Source=" + file);
                TestDataAccess da = new TestDataAccess(db);
                da.Run("create table items (id integer primary key autoincrement, name text);");

                // With the flag on, both the plain insert and the database's own transaction are
                // held by the scope opened below.
                db.TransactionScopeEnabled = true;
                foreach (bool complete in new[] { false, true })
                {
                    // RequiresNew gives each pass its own scope. The false pass disposes its scope
                    // without completing it, which drops both of its rows even though
                    // CommitTransaction ran.
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        // bool.ToString gives True or False, so the surviving rows are named scope
                        // True and own True.
                        da.Run("insert into items (name) values ('scope " + complete + "');");
                        db.BeginTransaction();
                        da.Insert("items", "own " + complete);
                        db.CommitTransaction();
                        if (complete)
                            scope.Complete();
                    }
                }
                db.TransactionScopeEnabled = false;
                db.CloseConnection();

                // The uncompleted pass also lost its autoincrement counter, so the completed pass
                // gets ids 1 and 2.
                Assert.Equal(new List<string> { "1=scope True", "2=own True" }, da.Rows("items"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
