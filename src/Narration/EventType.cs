/*
 * Holds one narration event type (numeric id, unique identifier, message text and active flag),
 * filled through its properties or straight from a data reader positioned on a row; ToString gives
 * a short text dump and Clone a copy.
 */
using System;
using System.Data;
using UltraWave_Suite.Base_Classes;

namespace UltraWave_Suite.Narration
{

    #region Event Type

    public class EventType : ICloneable
    {
        #region internal variables

        private int? _ID;
        private Guid _Guid;
        private string _Message;
        private Boolean _Active = true;

        #endregion

        #region Constructors

        public EventType() {
            //Default Constructor
        }

        /// <summary>
        /// Reads nar_id, uid, nar_message and active from the current row only when nar_id is not
        /// DBNull; otherwise nothing is read, so ID and Message stay null and Active stays true.
        /// </summary>
        public EventType(IDataReader _Reader) {
            if (_Reader["nar_id"] != DBNull.Value) {
                _ID = Convert.ToInt32(_Reader["nar_id"].ToString());
                _Guid = (Guid)_Reader["uid"];
                _Message = _Reader["nar_message"].ToString();
                _Active = BLShared.ToBoolean(_Reader["active"]);
            }
        }

        #endregion

        #region Properties

        public int? ID {
            get { return _ID; }
            set { _ID = value; }
        }

        public Guid Guid {
            get { return _Guid; }
            set { _Guid = value; }
        }

        public string Message {
            get { return _Message; }
            set { _Message = value; }
        }

        public Boolean Active {
            get { return _Active; }
            set { _Active = value; }
        }

        #endregion

        #region Overrides

        public override string ToString() {
            string RetVal = string.Empty;

            // A null ID leaves its line out, while a null Message still adds the label followed by
            // empty text.
            if (ID != null)
                RetVal += " ID - " + ID.ToString() + "\n";

            RetVal += " Message - " + Message + "\n";

            return RetVal;
        }

        #endregion

        #region ICloneable implementation

        /// <summary>
        /// Every field is a value type or a string, so the memberwise copy shares no mutable state
        /// with this instance.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }

        #endregion
    }

    #endregion
}
