/*
 * Creates, lists and inserts rows of tbl_mast_grease in PostgreSQL syntax through the DataAccess
 * base. GreaseBusinessLogic uses GetGreases for its cache and for name matching on restore.
 * SaveGrease either copies a row with its own id or lets the sequence assign a new one.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.Grease
{
    /// <summary>
    /// Reads and writes tbl_mast_grease, on the PC's database or a handheld's.
    /// </summary>
    public class GreaseDataAccess : DataAccess
    {
        public void CreateDatabaseObjects()
        {
            // grease_type is limited to 12 characters and grease_order may be NULL; IF NOT EXISTS
            // makes repeated runs harmless.
            ExecuteSQL("CREATE SEQUENCE IF NOT EXISTS seq_grease;" +
                "CREATE TABLE IF NOT EXISTS tbl_mast_grease (grease_id integer NOT NULL DEFAULT nextval('seq_grease'::regclass), " +
                "grease_type varchar(12) NOT NULL, grease_order integer, CONSTRAINT pk_mast_grease PRIMARY KEY (grease_id));");
        }

        public List<Grease> GetGreases()
        {
            List<Grease> greases = new List<Grease>();
            IDataReader reader = null;
            try
            {
                // Sorted by grease_order and then grease_id; in PostgreSQL, rows with a NULL
                // grease_order come after all ordered ones.
                reader = ExecuteReader("select grease_id, grease_type, grease_order from tbl_mast_grease order by grease_order, grease_id;");
                while (reader.Read())
                {
                    greases.Add(new Grease(reader));
                }
                return greases;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "GreaseDataAccess", "GetGreases()");
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Inserts the grease type and returns its id: the one it has with KeepID (a copy to the
        /// handheld), else a new one.
        /// </summary>
        public int SaveGrease(Grease CurrentGrease, bool KeepID, IDbTransaction Trans)
        {
            try
            {
                // Only the KeepID form names grease_id; the other form leaves it to the column
                // default, the sequence.
                IDbCommand command = PrepareCommand(KeepID
                    ? "insert into tbl_mast_grease (grease_id, grease_type, grease_order) values (" + P("grease_id") + ", " + P("grease_type") + ", " + P("grease_order") + ");"
                    : "insert into tbl_mast_grease (grease_type, grease_order) values (" + P("grease_type") + ", " + P("grease_order") + ");");
                if (Trans != null) command.Transaction = Trans;
                // grease_id is bound only when the statement has a placeholder for it.
                if (KeepID) _Database.SetParameter(command, DbType.Int32, "grease_id", CurrentGrease.GreaseID);
                _Database.SetParameter(command, DbType.String, "grease_type", CurrentGrease.GreaseType);
                _Database.SetParameter(command, DbType.Int32, "grease_order", CurrentGrease.GreaseOrder);
                command.ExecuteNonQuery();
                // With KeepID the id is already known, so no second query runs; otherwise the last
                // inserted id is read on the same transaction.
                if (KeepID) return Convert.ToInt32(CurrentGrease.GreaseID);
                command = PrepareCommand(_Database.LastInsertID(string.Empty));
                if (Trans != null) command.Transaction = Trans;
                return Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "GreaseDataAccess", "SaveGrease(Grease CurrentGrease, bool KeepID, IDbTransaction Trans)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Shortens _Database.FormatParameterName, which turns a parameter name into the form used
        /// in the SQL text.
        /// </summary>
        private string P(string Name)
        {
            return _Database.FormatParameterName(Name);
        }
    }
}
