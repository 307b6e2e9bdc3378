/*
 * Creates, lists and inserts rows of tbl_mast_events in PostgreSQL syntax through the DataAccess
 * base and its _Database helper. GetEvents serves both the node's event list and the duplicate
 * check before a restore, and SaveEvent can run inside a caller's transaction.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.Event
{
    /// <summary>
    /// Reads and writes tbl_mast_events, on the PC's database or a handheld's.
    /// </summary>
    public class EventDataAccess : DataAccess
    {
        /// <summary>
        /// IF NOT EXISTS lets this run repeatedly without error. event_id takes the sequence's next
        /// value, and event_desc is limited to 50 characters, so longer text fails the insert.
        /// </summary>
        public void CreateDatabaseObjects()
        {
            ExecuteSQL("CREATE SEQUENCE IF NOT EXISTS seq_events;" +
                "CREATE TABLE IF NOT EXISTS tbl_mast_events (event_id integer NOT NULL DEFAULT nextval('seq_events'::regclass), " +
                "node_id integer NOT NULL, event_desc varchar(50) NOT NULL, event_date timestamp without time zone, " +
                "CONSTRAINT pk_mast_events PRIMARY KEY (event_id));");
        }

        public List<Event> GetEvents(int NodeID)
        {
            List<Event> events = new List<Event>();
            IDataReader reader = null;
            try
            {
                // Ordering by event_date and then event_id keeps events with equal dates in insert
                // order; rows with a NULL date sort last in PostgreSQL's ascending order.
                IDbCommand command = PrepareCommand("select event_id, node_id, event_date, event_desc from tbl_mast_events where node_id = " +
                    _Database.FormatParameterName("node_id") + " order by event_date, event_id;");
                _Database.SetParameter(command, DbType.Int32, "node_id", NodeID);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    events.Add(new Event(reader));
                }
                return events;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "EventDataAccess", "GetEvents(int NodeID)");
            }
            finally
            {
                if (reader != null) reader.Close();
                // The reader and the connection are closed even when reading fails.
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Inserts the event for the node (within Trans) and returns its id.
        /// </summary>
        public int SaveEvent(int NodeID, Event CurrentEvent, IDbTransaction Trans)
        {
            try
            {
                IDbCommand command = PrepareCommand("insert into tbl_mast_events (node_id, event_desc, event_date) values (" +
                    _Database.FormatParameterName("node_id") + ", " + _Database.FormatParameterName("event_desc") + ", " + _Database.FormatParameterName("event_date") + ");");
                // With Trans, the insert runs inside the caller's transaction; without it, each
                // statement stands alone.
                if (Trans != null) command.Transaction = Trans;
                _Database.SetParameter(command, DbType.Int32, "node_id", NodeID);
                _Database.SetParameter(command, DbType.String, "event_desc", CurrentEvent.EventDescription);
                _Database.SetParameter(command, DbType.DateTime, "event_date", CurrentEvent.EventDateTime);
                command.ExecuteNonQuery();
                // The new id is read by a second statement built by _Database.LastInsertID, on the
                // same transaction, so it sees the row just inserted.
                command = PrepareCommand(_Database.LastInsertID(string.Empty));
                if (Trans != null) command.Transaction = Trans;
                return Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "EventDataAccess", "SaveEvent(int NodeID, Event CurrentEvent, IDbTransaction Trans)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }
    }
}
