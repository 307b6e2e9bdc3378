#region Using Directives

using System.Collections.Generic;
using System.Data;

using UltraWave_Suite.Base_Classes;

#endregion

namespace UltraWave_Suite.Event
{
    /// <summary>
    /// The events noted on tree nodes.
    /// </summary>
    public class EventBusinessLogic
    {
        private EventDataAccess _DataAccess = new EventDataAccess();

        /// <summary>
        /// The node's events, oldest first.
        /// </summary>
        public List<Event> RetrieveEvents(int NodeID)
        {
            return _DataAccess.GetEvents(NodeID);
        }

        /// <summary>
        /// The node's events among those read in advance for a whole tree (GetAllNodeEvents).
        /// </summary>
        public List<Event> RetrieveEvents(int NodeID, List<Event> AllNodeEvents)
        {
            return AllNodeEvents.FindAll(e => e.NodeID == NodeID);
        }

        /// <summary>
        /// Stores a node's events from a backup or a handheld under NodeID, within Trans, and
        /// counts them in NewEvents. With SkipExisting (a merge from the handheld) an event the
        /// node already has, with the same date and text, is not stored again.
        /// </summary>
        public void RestoreEvents(int NodeID, List<Event> Events, IDbTransaction Trans, Statistics Counter, bool SkipExisting)
        {
            if (Events == null) return;
            List<Event> existing = SkipExisting ? _DataAccess.GetEvents(NodeID) : new List<Event>();
            foreach (Event current in Events)
            {
                if (existing.Exists(e => e.EventDateTime == current.EventDateTime && e.EventDescription == current.EventDescription))
                    continue;
                current.EventID = _DataAccess.SaveEvent(NodeID, current, Trans);
                current.NodeID = NodeID;
                if (Counter != null) Counter.NewEvents++;
            }
        }
    }
}
