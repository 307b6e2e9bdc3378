/*
 * Builds SQL for the operator tables and runs it through the inherited command and connection
 * helpers, adapting to two database kinds. The handheld's SQLite file has no op_active column, so
 * the column list, the inserts and the active filter depend on the database type. Every read goes
 * through Read, which turns each row into an Operator. Writes take an optional transaction and
 * close the connection when done. SaveOperator and AttachOperator are what the business layer
 * combines when restoring operators.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.Operator
{
    /// <summary>
    /// Reads and writes tbl_mast_operators and, on the PC, the operators attached to each
    /// database (tbl_mast_operatorindb). A handheld's file has the operators only.
    /// </summary>
    public class OperatorDataAccess : DataAccess
    {
        /// <summary>
        /// Operator id 1 is the row CreateDatabaseObjects inserts as the system user.
        /// </summary>
        public const int DefaultOperatorID = 1;

        /// <summary>
        /// Creates the tables and the default operator (the system user, op_id 1). The logbook holds
        /// the handheld's login sessions (session start, operator).
        /// </summary>
        public void CreateDatabaseObjects()
        {
            // Every statement is guarded with IF NOT EXISTS or WHERE NOT EXISTS, so this can run
            // repeatedly without error or duplicates. The system user is inserted with an explicit
            // op_id, which bypasses the sequence; setval then moves the sequence to the largest
            // op_id, e.g. 1 on a new database, so the next generated id is 2 rather than a
            // collision with 1. Deleting an operator cascades to its database attachments, and the
            // unique constraint allows each operator once per node.
            ExecuteSQL("CREATE SEQUENCE IF NOT EXISTS seq_operators;" +
                "CREATE TABLE IF NOT EXISTS tbl_mast_operators (op_id integer NOT NULL DEFAULT nextval('seq_operators'::regclass), " +
                "op_name varchar(30), op_active boolean DEFAULT true, CONSTRAINT pk_mast_operators PRIMARY KEY (op_id));" +
                "CREATE SEQUENCE IF NOT EXISTS seq_operatorindb;" +
                "CREATE TABLE IF NOT EXISTS tbl_mast_operatorindb (oi_id integer NOT NULL DEFAULT nextval('seq_operatorindb'::regclass), " +
                "op_id integer NOT NULL, node_id integer NOT NULL, CONSTRAINT pk_mast_operatorindb PRIMARY KEY (oi_id), " +
                "CONSTRAINT uq_operatorindb UNIQUE (op_id, node_id), CONSTRAINT fk_operators FOREIGN KEY (op_id) " +
                "REFERENCES tbl_mast_operators (op_id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE);" +
                "CREATE TABLE IF NOT EXISTS tbl_mast_logbook (session timestamp without time zone NOT NULL, op_id integer, " +
                "CONSTRAINT pk_mast_logbook PRIMARY KEY (session));" +
                "INSERT INTO tbl_mast_operators (op_id, op_name, op_active) SELECT 1, 'System', true " +
                "WHERE NOT EXISTS (SELECT 1 FROM tbl_mast_operators WHERE op_id = 1);" +
                "SELECT setval('seq_operators', (SELECT max(op_id) FROM tbl_mast_operators));");
        }

        private string Columns
        {
            // On SQLite op_active is left out of the select, so the Operator constructor finds no
            // such column and keeps IsActive true.
            get { return _Database.DbType == DAShared.DbTypes.SQLite ? "o.op_id, o.op_name" : "o.op_id, o.op_name, o.op_active"; }
        }

        /// <summary>
        /// All operators; with ActiveOnly only the active ones (on the PC).
        /// </summary>
        public List<Operator> GetOperators(bool ActiveOnly)
        {
            string sql = "select " + Columns + " from tbl_mast_operators o";
            // On SQLite the active filter is skipped, as there is no column to test, so every
            // operator is returned.
            if (ActiveOnly && _Database.DbType != DAShared.DbTypes.SQLite) sql += " where o.op_active = true";
            return Read(sql + " order by o.op_id;", null, 0);
        }

        public Operator GetOperator(int OperatorID)
        {
            // The id is sent as a parameter; no match gives null.
            List<Operator> list = Read("select " + Columns + " from tbl_mast_operators o where o.op_id = " + P("op_id") + ";", "op_id", OperatorID);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// The operators attached to the database node.
        /// </summary>
        public List<Operator> GetAttachedOperators(int DatabaseID, bool ActiveOnly)
        {
            string sql = "select " + Columns + " from tbl_mast_operators o inner join tbl_mast_operatorindb d on d.op_id = o.op_id where d.node_id = " + P("node_id");
            if (ActiveOnly) sql += " and o.op_active = true";
            return Read(sql + " order by o.op_id;", "node_id", DatabaseID);
        }

        /// <summary>
        /// Inserts the operator and returns its id: the one it has with KeepID (a copy to the
        /// handheld), else a new one.
        /// </summary>
        public int SaveOperator(Operator CurrentOperator, bool KeepID, IDbTransaction Trans)
        {
            try
            {
                string columns = _Database.DbType == DAShared.DbTypes.SQLite ? "op_name" : "op_name, op_active";
                string values = _Database.DbType == DAShared.DbTypes.SQLite ? P("op_name") : P("op_name") + ", " + P("op_active");
                // With KeepID the caller's id is written into op_id instead of letting the
                // sequence pick one.
                IDbCommand command = PrepareCommand(KeepID
                    ? "insert into tbl_mast_operators (op_id, " + columns + ") values (" + P("op_id") + ", " + values + ");"
                    : "insert into tbl_mast_operators (" + columns + ") values (" + values + ");");
                if (Trans != null) command.Transaction = Trans;
                if (KeepID) _Database.SetParameter(command, DbType.Int32, "op_id", CurrentOperator.OperatorID);
                _Database.SetParameter(command, DbType.String, "op_name", CurrentOperator.OperatorName);
                if (_Database.DbType != DAShared.DbTypes.SQLite) _Database.SetParameter(command, DbType.Boolean, "op_active", CurrentOperator.IsActive);
                command.ExecuteNonQuery();
                // With KeepID the id is already known, so no second query is needed.
                if (KeepID) return Convert.ToInt32(CurrentOperator.OperatorID);
                // Otherwise the generated id is read by a second command built from the database's
                // last-insert-id query, enlisted in the same transaction as the insert.
                command = PrepareCommand(_Database.LastInsertID(string.Empty));
                if (Trans != null) command.Transaction = Trans;
                return Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "OperatorDataAccess", "SaveOperator(Operator CurrentOperator, bool KeepID, IDbTransaction Trans)");
            }
            finally
            {
                // The connection is closed on every path, including a failure, which surfaces as
                // an SDTException carrying the original message.
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Attaches the operator to the database node unless it is attached already.
        /// </summary>
        public void AttachOperator(int OperatorID, int DatabaseID, IDbTransaction Trans)
        {
            try
            {
                // The insert-select with NOT EXISTS makes attaching idempotent: attaching an
                // operator twice to one node still adds only one row, so restores can call it for
                // every operator.
                IDbCommand command = PrepareCommand("insert into tbl_mast_operatorindb (op_id, node_id) select " + P("op_id") + ", " + P("node_id") +
                    " where not exists (select 1 from tbl_mast_operatorindb where op_id = " + P("op_id") + " and node_id = " + P("node_id") + ");");
                if (Trans != null) command.Transaction = Trans;
                _Database.SetParameter(command, DbType.Int32, "op_id", OperatorID);
                _Database.SetParameter(command, DbType.Int32, "node_id", DatabaseID);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "OperatorDataAccess", "AttachOperator(int OperatorID, int DatabaseID, IDbTransaction Trans)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        private List<Operator> Read(string SQL, string Parameter, int Value)
        {
            List<Operator> operators = new List<Operator>();
            IDataReader reader = null;
            try
            {
                IDbCommand command = PrepareCommand(SQL);
                // A null Parameter sends no parameter and Value is ignored, as in GetOperators.
                if (Parameter != null) _Database.SetParameter(command, DbType.Int32, Parameter, Value);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Rows are read with no column prefix, so the select must yield columns named
                    // op_id, op_name and, where present, op_active.
                    operators.Add(new Operator(reader));
                }
                return operators;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "OperatorDataAccess", "Read(string SQL, string Parameter, int Value)");
            }
            finally
            {
                // The reader is closed before the connection it uses.
                if (reader != null) reader.Close();
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Turns a bare name into the placeholder syntax the current database expects; the same
        /// bare name is used when the value is set.
        /// </summary>
        private string P(string Name)
        {
            return _Database.FormatParameterName(Name);
        }
    }
}
