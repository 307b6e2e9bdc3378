/*
 * Models one recorded response to a visual inspection issue at a node, built either empty or from
 * a single data reader row. The reader constructor fills scalar fields and then hands the same row
 * to the operator, inspection, node, issue and path constructors. Read-only properties derive
 * display values from that state. IsResolved feeds CurrentLevel and Status, and the responded rank
 * gates both IsOverdue and ActivityLevel. Localized strings come from a resource manager using the
 * shared UI culture.
 */
#pragma warning disable 1591

using System;
using System.Text;
using System.Drawing;
using System.Data;
using UltraWave_Suite.Persistency.BindingHelpers;
using UltraWave_Suite.DataReaderExtensions;
using UltraWave_Suite.Operator;
using UltraWave_Suite.VisualInspection.Enums;
using System.Resources;
using UltraWave_Suite.Base_Classes;
using System.Reflection;
using UltraWave_Suite.Node;
using System.Collections.Generic;

namespace UltraWave_Suite.VisualInspection
{
    [Serializable]
    public class VisualInspectionResponse : BusinessEntityBase
    {
        #region Private Members

        private int? _IssueID;
        private int? _NodeID;
        private int? _InstrumentSerial;
        private DateTime _RespondedOn = DateTime.MinValue;
        private DateTime? _ResolvedOn;
        /// <summary>
        /// The nested entity fields start as new instances rather than null, so name and status
        /// getters on a default-constructed response dereference real objects.
        /// </summary>
        private Operator.Operator _RespondedBy = new Operator.Operator();
        private Operator.Operator _ResolvedBy = new Operator.Operator();
        private VisualInspection _VisualInspection = new VisualInspection();
        private VisualInspectionNode _VisualInspectionNode = new VisualInspectionNode();
        private Issue _Issue = new Issue();
        private NodePath _NodePath = new NodePath();
        private Boolean _IsOverdue;
        private int? _RespondedRank;
        /// <summary>
        /// This names the resource set that every text property below reads from, always with
        /// BLShared.CurrentUICulture.
        /// </summary>
        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.VisualInspection.Strings", Assembly.GetExecutingAssembly());

        #endregion // private Members

        #region Constructors

        public VisualInspectionResponse()
        {
        }

        public VisualInspectionResponse(IDataReader _Reader)
        {
            // vir_id is optional, so a row without that column or with a null value leaves the ID
            // unset.
            if (_Reader.HasColumn("vir_id") && _Reader["vir_id"] != DBNull.Value)
                _ID = Convert.ToInt32(_Reader["vir_id"].ToString());
            
            // node_id, vii_id, instserial and created_on have no null guard. DBNull converts to an
            // empty string, which makes Convert.ToInt32 or DateTime.Parse throw, so these columns
            // must hold values.
            _NodeID = Convert.ToInt32(_Reader["node_id"].ToString());
            _IssueID = Convert.ToInt32(_Reader["vii_id"].ToString());
            _InstrumentSerial = Convert.ToInt32(_Reader["instserial"].ToString());
            _RespondedOn = DateTime.Parse(_Reader["created_on"].ToString());
            // The check on resolved_on only tests for DBNull, which implies the column must exist
            // in the row.
            if (_Reader["resolved_on"]!=DBNull.Value)
                _ResolvedOn = DateTime.Parse(_Reader["resolved_on"].ToString());

            // Both operators read the same row, told apart by their column prefixes.
            _RespondedBy = new Operator.Operator(_Reader, "respondedby_");
            _ResolvedBy = new Operator.Operator(_Reader, "resolvedby_");

            // The rank is read only when the reader has a path_level column and responded_rank is
            // not null. Otherwise it stays null, and IsOverdue and ActivityLevel then treat the
            // response as not pending.
            if (_Reader.HasColumn("path_level") && _Reader["responded_rank"] != DBNull.Value)
                _RespondedRank = Convert.ToInt32(_Reader["responded_rank"].ToString());
            if (_Reader.HasColumn("is_overdue") && _Reader["is_overdue"] != DBNull.Value)
                _IsOverdue = Convert.ToBoolean(_Reader["is_overdue"]);
            
            // All four nested objects are built from this same row, so the query has to supply
            // their columns alongside the response columns.
            _VisualInspection = new VisualInspection(_Reader);
            _VisualInspectionNode = new VisualInspectionNode(_Reader);
            _Issue = new Issue(_Reader);
            _NodePath = new NodePath(_Reader);
        } // ctor

        #endregion // Constructors

        #region Properties

        public int? IssueID
        {
            get { return _IssueID; }
            set { SetPropertyValue("IssueID", ref _IssueID, value); }
        }

        public int? NodeID
        {
            get { return _NodeID; }
            set { SetPropertyValue("NodeID", ref _NodeID, value); }
        }

        public int? InstrumentSerial
        {
            get { return _InstrumentSerial; }
            set { SetPropertyValue("InstrumentSerial", ref _InstrumentSerial, value); }
        }

        public DateTime RespondedOn
        {
            get { return _RespondedOn; }
            set
            {
                SetPropertyValue("RespondedOn", ref _RespondedOn, value);
            }
        }

        public DateTime? ResolvedOn
        {
            get { return _ResolvedOn; }
            set { SetPropertyValue("ResolvedOn", ref _ResolvedOn, value); }
        }

        public Operator.Operator RespondedBy
        {
            get { return _RespondedBy; }
            set { SetPropertyValue("RespondedBy", ref _RespondedBy, value); }
        }

        public Operator.Operator ResolvedBy
        {
            get { return _ResolvedBy; }
            set { SetPropertyValue("ResolvedBy", ref _ResolvedBy, value); }
        }

        public bool IsOverdue
        {
            get
            {
                // The stored flag only counts for rank 1. For example, a row with is_overdue true
                // and rank 2 reports false here. The setter still stores the value unchanged.
                if (_RespondedRank == 1 && _RespondedRank != null)
                    return _IsOverdue;
                else
                    return false;
            }
            set { SetPropertyValue("IsOverdue", ref _IsOverdue, value); }
        }
               

        public Issue Issue
        {
            get { return _Issue; }
            set { SetPropertyValue("Issue", ref _Issue, value); }
        }
        public VisualInspection VisualInspection
        {
            get { return _VisualInspection; }
            set { SetPropertyValue("VisualInspection", ref _VisualInspection, value); }
        }
        public VisualInspectionNode VisualInspectionNode
        {
            get { return _VisualInspectionNode; }
            set { SetPropertyValue("VisualInspectionNode", ref _VisualInspectionNode, value); }
        }
        public NodePath NodePath
        {
            get { return _NodePath; }
            set { SetPropertyValue("NodePath", ref _NodePath, value); }
        }
       
        public Image AttentionLevelIcon
        {
            get
            {
                // The icon follows CurrentLevel, so a resolved response shows the OK icon,
                // together with the rank-gated overdue flag.
                return AttentionLevel.GetSmallIcon(CurrentLevel.EnumValue, IsOverdue);
            }
        }

        public string AttentionLevelName
        {
            get { return CurrentLevel.Name; }
        }

        public string VisualInspectionName
        {
            get { return _VisualInspection.Name; }
        }

        public string IssueName
        {
            get { return _Issue.Name; } 
        }

        public string RespondedByName
        { 
            get { return _RespondedBy.OperatorName; } 
        }

        public string ResolvedByName
        { 
            get { return _ResolvedBy.OperatorName; } 
        }

        public string StatusText
        {
            get
            {
                // This maps the prioritized Status result to a localized string, and any unmapped
                // value falls back to the open text.
                switch (Status)
                {
                    case ResponseStatus.Open:
                        return _ResManager.GetString("z_responseStatusOpen", BLShared.CurrentUICulture);
                    case ResponseStatus.Resolved:
                        return _ResManager.GetString("z_responseStatusResolved", BLShared.CurrentUICulture);
                    case ResponseStatus.UnassignedInspection:
                        return _ResManager.GetString("z_responseStatusUnassignedInspection", BLShared.CurrentUICulture);
                    case ResponseStatus.InactiveInspection:
                        return _ResManager.GetString("z_responseStatusInactiveInspection", BLShared.CurrentUICulture);
                    case ResponseStatus.InactiveIssue:
                        return _ResManager.GetString("z_responseStatusInactiveIssue", BLShared.CurrentUICulture);
                    default:
                        return _ResManager.GetString("z_responseStatusOpen", BLShared.CurrentUICulture);
                }
            }
        }

        public string ActivityLevelGridText
        {
            get
            {
                // A pending response shows the localized yes string, an overdue one gets its own
                // text, and everything else, including values outside the enum, shows no.
                switch (ActivityLevel)
                {
                    case ResponseActivityLevel.Pending:
                        return _ResManager.GetString("z_Yes", BLShared.CurrentUICulture);
                    case ResponseActivityLevel.Overdue:
                        return _ResManager.GetString("z_responseActivityLevelOverdue", BLShared.CurrentUICulture);                        
                    default:
                    case ResponseActivityLevel.NotPending:
                        return _ResManager.GetString("z_No", BLShared.CurrentUICulture);
                }
            }
        }

        


        public AttentionLevel CurrentLevel
        {
            get
            {
                // Resolution overrides the issue's own level. An unresolved response inherits
                // whatever attention level its issue carries.
                if (IsResolved)
                    return new AttentionLevel(Enums.AttentionLevel.OK);
                else
                    return this._Issue.AttentionLevel;
            }
        }

        public ResponseActivityLevel ActivityLevel
        {
            get
            {
                // Rank 1 splits on the overdue flag into Overdue or Pending, and any other or
                // missing rank gives NotPending.
                if (_RespondedRank == 1 && _RespondedRank != null)
                {
                    if (_IsOverdue == true)
                        return ResponseActivityLevel.Overdue;
                    else
                        return ResponseActivityLevel.Pending;
                }
                else
                    return ResponseActivityLevel.NotPending;
              }
        }

        public ResponseStatus Status
        {
            get
            {
                // The checks run in priority order and the first match wins. An inactive
                // inspection or issue, or an inactive node assignment, hides the resolved state.
                // For example, a resolved response whose issue is inactive reports InactiveIssue.
                if (!_VisualInspection.Active)
                    return ResponseStatus.InactiveInspection;
                if (!_Issue.Active)
                    return ResponseStatus.InactiveIssue;
                if (!_VisualInspectionNode.Active)
                    return ResponseStatus.UnassignedInspection;
                if (IsResolved)
                    return ResponseStatus.Resolved;

                return ResponseStatus.Open;

            }
        }

        /// <summary>
        /// DateTime.MinValue is treated the same as null, so a placeholder minimum date does not
        /// count as resolved.
        /// </summary>
        public bool IsResolved
        { get { return _ResolvedOn != null && _ResolvedOn != DateTime.MinValue; } }

        #endregion // Properties

        #region Methods

        public override string ToString()
        {
            string _Result = string.Empty;

            // A missing ID prints as the word null, while a missing NodeID line is left out
            // entirely.
            _Result += " ID: " + (!ID.HasValue ? "null" : ID.ToString()) + "\n";
            if (NodeID.HasValue)
                _Result += " NodeID: " + _NodeID + "\n";

            if (_VisualInspection != null)
                _Result += " Visual Inspection: " + _VisualInspection.ToString() + "\n";
            if (_Issue != null)
                _Result += " Issue: " + _Issue.ToString() + "\n";

            // The "s" format writes the sortable yyyy-MM-ddTHH:mm:ss pattern, so the output does
            // not depend on culture. An unpopulated response shows DateTime.MinValue.
            _Result += " Responded on: " + _RespondedOn.ToString("s");

            return _Result;
        }

        #endregion
    }

    #region BindingList

    [Serializable]
    public class VisualInspectionResponseBindingList : ChangeTrackingBindingList<VisualInspectionResponse>
    {
        public VisualInspectionResponseBindingList() : base() { }
        public VisualInspectionResponseBindingList(List<VisualInspectionResponse> list) : base(list) { }
    }
    #endregion
}
#pragma warning restore 1591
