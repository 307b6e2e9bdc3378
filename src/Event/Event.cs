/*
 * Holds one row of tbl_mast_events: the reader constructor fills the properties from the reader's
 * current row, and ToString prints them on one line.
 */
#region Using Directives

using System;
using System.Data;

#endregion

namespace UltraWave_Suite.Event
{
    /// <summary>
    /// An event noted on a tree node (tbl_mast_events: event_id, node_id, event_date, event_desc).
    /// </summary>
    public class Event
    {
        public Event()
        {
        }

        public Event(IDataReader Reader)
        {
            try
            {
                EventID = Convert.ToInt32(Reader["event_id"]);
                NodeID = Convert.ToInt32(Reader["node_id"]);
                // A NULL event_date leaves EventDateTime at DateTime.MinValue.
                if (Reader["event_date"] != DBNull.Value)
                    EventDateTime = Convert.ToDateTime(Reader["event_date"]);
                EventDescription = Reader["event_desc"].ToString();
            }
            catch (Exception ex)
            {
                // Any conversion or column error is rethrown as SDTException, carrying the message
                // and the class and constructor names.
                throw new SDTException(ex.Message, "Event", "Event(IDataReader Reader)");
            }
        }

        public int EventID { get; set; }
        public int NodeID { get; set; }
        public DateTime EventDateTime { get; set; }
        public string EventDescription { get; set; }

        public override string ToString()
        {
            return string.Format("Event id={0}, node={1}, date={2}, text={3}", EventID, NodeID, EventDateTime, EventDescription);
        }
    }
}
