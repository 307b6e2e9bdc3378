/*
 * Business entity linking a node to a visual inspection, holding the link's overdue and active
 * flags plus an attention level and inspection built from the same data row. The reader
 * constructor writes backing fields directly, so a freshly loaded node is not dirty. Setters for
 * the IDs and flags go through SetPropertyValue. It marks the entity dirty, records the property
 * name and raises PropertyChanged only when the value differs. The AttentionLevel and
 * VisualInspection setters assign directly and do none of that.
 */
using System;
using System.Data;
using System.Text;
using UltraWave_Suite.DataReaderExtensions;
using UltraWave_Suite.Persistency.BindingHelpers;

namespace UltraWave_Suite.VisualInspection
{
    /// <summary>
    /// VisualInspectionNode BusinessEntity class
    /// </summary>
    public class VisualInspectionNode : BusinessEntityBase
    {
        #region Private members

        private int? _NodeID;
        private int? _VisualInspectionID;
        private bool _IsOverdue;
        private AttentionLevel _AttentionLevel = new AttentionLevel();
        /// <summary>
        /// New links start active, so they count in the binding list's active checks.
        /// </summary>
        private bool _Active = true;
        /// <summary>
        /// Both nested objects start non-null because VisualInspectionNodeBindingList dereferences
        /// them on active nodes.
        /// </summary>
        private VisualInspection _VisualInspection = new VisualInspection();

        #endregion

        #region Constructors

        /// <summary>
        /// Explicit constructor, required prior to automatic DataReader resolving logic by BusinessRepositoryBase class.
        /// </summary>
        public VisualInspectionNode() { }

        /// <summary>
        /// Instantiate self by a DataReader
        /// </summary>
        /// <param name="_Reader">IDataReader Interface instance</param>
        public VisualInspectionNode(IDataReader _Reader)
        {
            // vin_id, node_id and vi_id must be present and non-null; a DBNull becomes an empty
            // string, and Convert.ToInt32 then throws.
            _ID = Convert.ToInt32(_Reader["vin_id"].ToString());
            _NodeID = Convert.ToInt32(_Reader["node_id"].ToString());
            _VisualInspectionID = Convert.ToInt32(_Reader["vi_id"].ToString());
            // is_overdue is optional: with no such column or a null value, _IsOverdue keeps false.
            if (_Reader.HasColumn("is_overdue") && _Reader["is_overdue"] != DBNull.Value)
            {
                _IsOverdue = Convert.ToBoolean(_Reader["is_overdue"]);
            }
            _Active = Convert.ToBoolean(_Reader["vin_active"]);

            // Both nested objects are built from the same row and replace the defaults.
            _AttentionLevel = new AttentionLevel(_Reader);
            _VisualInspection = new VisualInspection(_Reader);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Node ID
        /// </summary>
        public int? NodeID
        {
            get
            {
                return _NodeID;
            }
            set
            {
                // Setting an equal value does nothing; a different one marks the node dirty and
                // adds "NodeID" to ChangedProperties only once.
                SetPropertyValue<int?>("NodeID", ref _NodeID, value);
            }
        }
        /// <summary>
        /// VisualInspection ID
        /// </summary>
        public int? VisualInspectionID
        {
            get
            {
                return _VisualInspectionID;
            }
            set
            {
                SetPropertyValue<int?>("VisualInspectionID", ref _VisualInspectionID, value);
            }
        }

        /// <summary>
        /// Attention Level
        /// </summary>
        public AttentionLevel AttentionLevel
        {
            get
            {
                return _AttentionLevel;
            }
            set
            {
                // Direct assignment raises no PropertyChanged and sets no dirty flag; a null here
                // would throw in MaxAttentionLevel for an active node.
                _AttentionLevel = value;
            }
        }
        /// <summary>
        /// Is overdue flag
        /// </summary>
        public bool IsOverdue
        {
            get { return _IsOverdue; }
            set { SetPropertyValue<bool>("IsOverdue", ref _IsOverdue, value); }
        }

        /// <summary>
        /// Active state of the relationship 
        /// </summary>
        public bool Active
        {
            get { return _Active; }
            set { SetPropertyValue<bool>("Active", ref _Active, value); }
        }

        /// <summary>
        /// VisualInspection
        /// </summary>
        public VisualInspection VisualInspection
        {
            get
            {
                return _VisualInspection;
            }
            set
            {
                _VisualInspection = value;
            }
        }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            StringBuilder _sb = new StringBuilder();
            // With ID 5 and NodeID 12 the output starts " ID: 5" and then ", NodeID: 12", each on
            // its own line because AppendLine is used.
            _sb.AppendLine(string.Format(" ID: {0}", ID.HasValue ? ID.ToString() : "null"));
            if (NodeID.HasValue) _sb.AppendLine(string.Format(", NodeID: {0}", NodeID));
            if (VisualInspection != null) _sb.AppendLine(string.Format(", VisualInspection - {0}", VisualInspection.ToString()));

            return _sb.ToString();

        }

        #endregion
    }
}
