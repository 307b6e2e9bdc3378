#region Using Directives

using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using UltraWave_Suite.Base_Classes;

#endregion

namespace UltraWave_Suite.Narration
{
    /// <summary>
    /// The event types (narratives) that can be noted on a node. A message is unique among them.
    /// </summary>
    public class NarrativeBusinessLogic
    {
        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Narration.EventTypeStrings", Assembly.GetExecutingAssembly());
        private NarrativeDataAccess _DataAccess = new NarrativeDataAccess();

        /// <summary>
        /// The event type with the id, or null.
        /// </summary>
        public EventType RetrieveEventType(int ID)
        {
            return _DataAccess.GetEventType(ID);
        }

        /// <summary>
        /// Stores a new event type and returns it with its id. An empty message, or one another
        /// type already has, is refused with a message and the type comes back without an id;
        /// when that other type is inactive, the user may activate it instead, which is returned.
        /// </summary>
        public EventType AddEventType(EventType NewEventType)
        {
            try
            {
                if (!IsMessageValid(NewEventType))
                {
                    return NewEventType;
                }
                EventType same = _DataAccess.GetEventTypes().Find(t => string.Equals(t.Message, NewEventType.Message, StringComparison.OrdinalIgnoreCase));
                if (same != null)
                {
                    if (!same.Active && MessageBox.Show(_ResManager.GetString("EventTypeAlreadyExistsButInactive", BLShared.CurrentUICulture),
                        _ResManager.GetString("capConfirm", BLShared.CurrentUICulture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        same.Active = true;
                        _DataAccess.UpdateEventType(same);
                        return same;
                    }
                    if (same.Active)
                    {
                        ShowInputError("EventTypeMessageAlreadyExists");
                    }
                    return NewEventType;
                }
                NewEventType.ID = _DataAccess.InsertEventType(NewEventType);
                return NewEventType;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NarrativeBusinessLogic", "AddEventType(EventType NewEventType)");
            }
        }

        /// <summary>
        /// Stores the message and active flag of an existing event type; false (after a message)
        /// when the message is empty or another type has it.
        /// </summary>
        public bool UpdateEventType(EventType CurrentEventType)
        {
            try
            {
                if (!IsMessageValid(CurrentEventType))
                {
                    return false;
                }
                if (_DataAccess.GetEventTypes().Exists(t => t.ID != CurrentEventType.ID && string.Equals(t.Message, CurrentEventType.Message, StringComparison.OrdinalIgnoreCase)))
                {
                    ShowInputError("EventTypeMessageAlreadyExists");
                    return false;
                }
                return _DataAccess.UpdateEventType(CurrentEventType);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NarrativeBusinessLogic", "UpdateEventType(EventType CurrentEventType)");
            }
        }

        private bool IsMessageValid(EventType Current)
        {
            if (string.IsNullOrEmpty(Current.Message))
            {
                ShowInputError("EventTypeMessageMissing");
                return false;
            }
            return true;
        }

        private void ShowInputError(string Key)
        {
            MessageBox.Show(_ResManager.GetString(Key, BLShared.CurrentUICulture), _ResManager.GetString("capInputError", BLShared.CurrentUICulture),
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
