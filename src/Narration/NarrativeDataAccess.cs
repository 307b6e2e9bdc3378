/*
 * Keeps the event types in one table of the PC's database, which CreateDatabaseObjects sets up in
 * PostgreSQL syntax. Reads go through Read, which turns each row into an EventType. Writes build a
 * parameterized command from P placeholders and let SetValues bind the row values. Every public
 * call closes the database connection in a finally block, whether it succeeded or threw, and wraps
 * any error in an SDTException naming the class and method.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.Narration
{
    /// <summary>
    /// Reads and writes the event types (narratives) of tbl_mast_event_narratives on the PC's
    /// database: nar_id, uid, nar_message, active.
    /// </summary>
    public class NarrativeDataAccess : DataAccess
    {
        /// <summary>
        /// Shared select list, so every read hands EventType the same columns in the same order.
        /// </summary>
        private const string Columns = "nar_id, uid, nar_message, active";

        public void CreateDatabaseObjects()
        {
            // Both statements use IF NOT EXISTS, so running this again on a database that already
            // has them changes nothing; nar_id takes its default from the sequence, which is why
            // inserts leave it out.
            ExecuteSQL("CREATE SEQUENCE IF NOT EXISTS seq_eventnarratives;" +
                "CREATE TABLE IF NOT EXISTS tbl_mast_event_narratives (nar_id integer NOT NULL DEFAULT nextval('seq_eventnarratives'::regclass), " +
                "uid uuid, nar_message varchar(50) NOT NULL, active boolean DEFAULT true, CONSTRAINT pk_mast_event_narratives PRIMARY KEY (nar_id));");
        }

        public List<EventType> GetEventTypes()
        {
            // Ordered by nar_id, so a caller that takes the first match, such as a
            // case-insensitive search by message, sees the lowest id first. The 0 is ignored
            // because no parameter name is passed.
            return Read("select " + Columns + " from tbl_mast_event_narratives order by nar_id;", null, 0);
        }

        public EventType GetEventType(int ID)
        {
            List<EventType> list = Read("select " + Columns + " from tbl_mast_event_narratives where nar_id = " + P("nar_id") + ";", "nar_id", ID);
            // nar_id is the primary key, so at most one row comes back; an empty result gives
            // null.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// Inserts the event type and returns its new id.
        /// </summary>
        public int InsertEventType(EventType Current)
        {
            try
            {
                IDbCommand command = PrepareCommand("insert into tbl_mast_event_narratives (uid, nar_message, active) values (" +
                    P("uid") + ", " + P("nar_message") + ", " + P("active") + ");");
                SetValues(command, Current);
                command.ExecuteNonQuery();
                // A second command reads the id just generated, and its scalar result is converted
                // to int and returned.
                command = PrepareCommand(_Database.LastInsertID(string.Empty));
                return Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NarrativeDataAccess", "InsertEventType(EventType Current)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Writes the message and the active flag of the event type; true when its row exists.
        /// </summary>
        public bool UpdateEventType(EventType Current)
        {
            try
            {
                IDbCommand command = PrepareCommand("update tbl_mast_event_narratives set uid = " + P("uid") + ", nar_message = " + P("nar_message") +
                    ", active = " + P("active") + " where nar_id = " + P("nar_id") + ";");
                SetValues(command, Current);
                // SetValues binds only uid, message and active, so the key for the where clause is
                // added here; zero affected rows means no row had that id and gives false.
                _Database.SetParameter(command, DbType.Int32, "nar_id", Current.ID);
                return command.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NarrativeDataAccess", "UpdateEventType(EventType Current)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        private void SetValues(IDbCommand Command, EventType Current)
        {
            // These parameter names must match the ones passed to P when the SQL text is built.
            _Database.SetParameter(Command, DbType.Guid, "uid", Current.Guid);
            _Database.SetParameter(Command, DbType.String, "nar_message", Current.Message);
            _Database.SetParameter(Command, DbType.Boolean, "active", Current.Active);
        }

        private List<EventType> Read(string SQL, string Parameter, int Value)
        {
            List<EventType> list = new List<EventType>();
            IDataReader reader = null;
            try
            {
                IDbCommand command = PrepareCommand(SQL);
                // Only GetEventType passes a name; with null, Value is not bound.
                if (Parameter != null) _Database.SetParameter(command, DbType.Int32, Parameter, Value);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    list.Add(new EventType(reader));
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NarrativeDataAccess", "Read(string SQL, string Parameter, int Value)");
            }
            finally
            {
                // The reader is closed before the connection, also when the read threw.
                if (reader != null) reader.Close();
                _Database.CloseConnection();
            }
        }

        private string P(string Name)
        {
            return _Database.FormatParameterName(Name);
        }
    }
}
