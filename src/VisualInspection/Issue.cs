/*
 * Models a visual-inspection issue and the attention level graded on it, plus a binding list that
 * reports which issues changed. An Issue read from a data reader builds its AttentionLevel from
 * the same row. The level's stored integer is cast to an enum that drives its localized name,
 * report colour and icons. Setters go through SetPropertyValue of the shared base. The list's
 * changed-items check looks at both the issue and its nested level, since each keeps its own
 * IsDirty.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Reflection;
using System.Data;

using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Persistency.BindingHelpers;

namespace UltraWave_Suite.VisualInspection
{
    public class Issue : BusinessEntityBase
    {

        #region internal variables

        private String _Name;
        private Int32 _Order;
        private Int32? _VisualInspectionID = null;
        private AttentionLevel _AttentionLevel = new AttentionLevel();
        private Boolean _Active = true;

        private static ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.VisualInspection.Strings", Assembly.GetExecutingAssembly());

        #endregion
        #region Constructors

        public Issue() { }

        /// <summary>
        /// Each of vii_id, vi_id, vii_name, vii_order and vii_active is converted directly, so a
        /// DBNull in any of them makes the conversion throw.
        /// </summary>
        public Issue(IDataReader _Reader) {
            _ID = Convert.ToInt32(_Reader["vii_id"].ToString());
            _VisualInspectionID = Convert.ToInt32(_Reader["vi_id"]);
            _Name = _Reader["vii_name"].ToString();
            _Order = Convert.ToInt32(_Reader["vii_order"].ToString());
            _Active = Convert.ToBoolean(_Reader["vii_active"]);

            // The level is read from the vil_id column of this same row and keeps its initial 0
            // when that column is DBNull.
            _AttentionLevel = new AttentionLevel(_Reader);
          
        }

        #endregion
        #region Properties

        public Int32? VisualInspectionID {
            get { return _VisualInspectionID; }
            set { SetPropertyValue("VisualInspectionID", ref _VisualInspectionID, value); }
        }

        public String Name {
            get { return _Name; }
            set { SetPropertyValue("Name", ref _Name, value); }
        }

        public AttentionLevel AttentionLevel {
            get { return _AttentionLevel; }
            set { SetPropertyValue("AttentionLevel", ref _AttentionLevel, value); }
        }

        public Int32 Order {
            get { return _Order; }
            set { SetPropertyValue("Order", ref _Order, value); }
        }

        public Boolean Active {
            get { return _Active; }
            set { SetPropertyValue("Active", ref _Active, value); }
        }

        #endregion
        #region Convenience Properties

        public Image AttentionLevelIcon {
            get { return _AttentionLevel.SmallIcon; }
        }

        /// <summary>
        /// Setting builds a fresh AttentionLevel rather than changing the current one, so the
        /// change reaches the AttentionLevel setter and this issue's SetPropertyValue. For example,
        /// setting 2 assigns a new level whose Value is 2.
        /// </summary>
        public Int32? AttentionLevelID {
            get {
                return _AttentionLevel.Value;
            }
            set {
                AttentionLevel _al = new AttentionLevel();
                _al.Value = value;
                AttentionLevel = _al;
            }
        }

        /// <summary>Only for Common OK values</summary>
        public Boolean ReadOnly {
            get { 
                // Goes through EnumValue, so it throws when the level's Value is null.
                return AttentionLevel.EnumValue == Enums.AttentionLevel.OK; 
            }
        }

        #endregion

        #region Overrides

        public override string ToString() {
            string RetVal = string.Empty;

            // A null ID is written as the text null, while a null Name leaves its line out
            // entirely.
            RetVal += " ID - " + (ID == null ? "null" : ID.ToString()) + "\n";

            if (Name != null)
                RetVal += " Name - " + Name + "\n";
            
            return RetVal;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns an issue with the localized default OK name for the current UI culture and an OK
        /// level, so ReadOnly is true. ID, VisualInspectionID and Order keep their defaults.
        /// </summary>
        public static Issue GetNewDefault() {
            Issue _tmp = new Issue();
            _tmp.Name = _ResManager.GetString("z_issueDefaultOkName", BLShared.CurrentUICulture);
            _tmp.AttentionLevel = new AttentionLevel(Enums.AttentionLevel.OK);

            return _tmp;
        }

        #endregion
    }

    public class IssueBindingList : ChangeTrackingBindingList<Issue>
    {
        public IssueBindingList() : base() { }

        public IssueBindingList(System.Collections.Generic.List<Issue> list) : base(list) { }

        /// <summary>
        /// An issue counts as changed when either it or its AttentionLevel is dirty, because
        /// setting Value on the nested level directly passes through no Issue setter.
        /// </summary>
        public override System.Collections.Generic.List<Issue> GetChangedItems() {
            return this.Where(i => i.IsDirty || i.AttentionLevel.IsDirty).ToList<Issue>();
        }
    }

    /// <summary>Attention Level assigned to each Issue</summary>
    public class AttentionLevel : BusinessEntityBase
    {
        #region internal variables

        /// <summary>
        /// Starts at 0, so a level from the default constructor, or from a row whose vil_id is
        /// DBNull, still casts in EnumValue; only a null value makes that cast throw.
        /// </summary>
        private Int32? _Value = 0;


        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.VisualInspection.Strings", Assembly.GetExecutingAssembly());
        #endregion
        #region Constructors

        public AttentionLevel() { }

        /// <summary>
        /// When vil_id is DBNull, Value is left at 0.
        /// </summary>
        public AttentionLevel(IDataReader _Reader) {
            if (_Reader["vil_id"] != DBNull.Value) {
                _Value = Convert.ToInt32(_Reader["vil_id"].ToString());
            }
        }

        /// <summary>
        /// Stores the enum's underlying integer, so EnumValue on the new level returns the same
        /// member that was passed in.
        /// </summary>
        public AttentionLevel(Enums.AttentionLevel _EnumValue) {
            _Value = Convert.ToInt32(_EnumValue);
        }
        #endregion
        #region Properties

        public Int32? Value {
            get { return _Value; }
            set {
                SetPropertyValue("Value", ref _Value, value); 
            }
        }

        public Enums.AttentionLevel EnumValue {
            get {
                // Casts without a range check: an integer matching no member still casts, and a
                // null Value throws InvalidOperationException.
                return (Enums.AttentionLevel)_Value.Value; 
            }
        }

        public String Name {
            get {
                // Any value other than the four listed members yields the fixed text Undefined
                // instead of a resource lookup.
                switch (EnumValue) {
                    case Enums.AttentionLevel.OK:
                        return _ResManager.GetString("z_issueLevelOK", BLShared.CurrentUICulture);
                    case Enums.AttentionLevel.Info:
                        return _ResManager.GetString("z_issueLevelInfo", BLShared.CurrentUICulture);
                    case Enums.AttentionLevel.Warning:
                        return _ResManager.GetString("z_issueLevelWarning", BLShared.CurrentUICulture);
                    case Enums.AttentionLevel.Danger:
                        return _ResManager.GetString("z_issueLevelDanger", BLShared.CurrentUICulture);
                    default:
                        return "Undefined";
                }
            }
        }

        public Image SmallIcon {
            // Always picks from the non-overdue small icon set.
            get { return AttentionLevel.GetSmallIcon(this.EnumValue, false); }
        }

        /// <summary>Color of the text in reports</summary>
        public Color ReportFontColor {
            get { return GetReportFontColor(EnumValue); }
        }
        #endregion

        #region Overrides

        public override string ToString() {
            string RetVal = string.Empty;
            RetVal += " Name: " + (Name == null ? "null" : Name) + "\n";
            return RetVal;
        }

        #endregion
        #region Static Methods

        /// <summary>Color of the text in reports</summary>
        public static Color GetReportFontColor(Enums.AttentionLevel _attentionLevel) {
            // Example: Warning gives Orange. OK and every value not listed fall through to Green.
            switch (_attentionLevel) {
                case Enums.AttentionLevel.Info:
                    return Color.DodgerBlue;

                case Enums.AttentionLevel.Warning:
                    return Color.Orange;

                case Enums.AttentionLevel.Danger:
                    return Color.Red;

                default: //(AttentionLevel.OK)
                    return Color.Green;
            }
        }

        public static Image GetSmallIcon(Enums.AttentionLevel _attentionLevel, Boolean _isOverdue) {
            // The overdue flag picks between two icon sets. Within each set, Info, Warning and
            // Danger have their own images and every other value, OK included, gets the OK image.
            if (!_isOverdue) {
                switch (_attentionLevel) {
                    case Enums.AttentionLevel.Info:
                        return Properties.Resources.alarm_vi_info_small;

                    case Enums.AttentionLevel.Warning:
                        return Properties.Resources.alarm_vi_warning_small;

                    case Enums.AttentionLevel.Danger:
                        return Properties.Resources.alarm_vi_danger_small;

                    default: //(AttentionLevel.OK)
                        return Properties.Resources.alarm_vi_ok_small;
                }
            } else {
                switch (_attentionLevel) {
                    case Enums.AttentionLevel.Info:
                        return Properties.Resources.alarm_vi_info_overdue_small;

                    case Enums.AttentionLevel.Warning:
                        return Properties.Resources.alarm_vi_warning_overdue_small;

                    case Enums.AttentionLevel.Danger:
                        return Properties.Resources.alarm_vi_danger_overdue_small;

                    default: //(AttentionLevel.OK)
                        return Properties.Resources.alarm_vi_ok_overdue_small;
                }
            }
        }

        public static Image GetTreeIcon(Enums.AttentionLevel _attentionLevel, Boolean _isOverdue) {
            // Uses the same mapping as GetSmallIcon but with tree-sized images. In the overdue set
            // Undefined has its own image, while in the normal set it falls through to the OK
            // image.
            if (!_isOverdue) {
                switch (_attentionLevel) {
                    case Enums.AttentionLevel.Info:
                        return Properties.Resources.alarm_vi_info_tree;

                    case Enums.AttentionLevel.Warning:
                        return Properties.Resources.alarm_vi_warning_tree;

                    case Enums.AttentionLevel.Danger:
                        return Properties.Resources.alarm_vi_danger_tree;

                    default: //(AttentionLevel.OK)
                        return Properties.Resources.alarm_vi_ok_tree;
                }
            } else {
                switch (_attentionLevel) {
                    case Enums.AttentionLevel.Info:
                        return Properties.Resources.alarm_vi_info_overdue_tree;

                    case Enums.AttentionLevel.Warning:
                        return Properties.Resources.alarm_vi_warning_overdue_tree;

                    case Enums.AttentionLevel.Danger:
                        return Properties.Resources.alarm_vi_danger_overdue_tree;

                    case Enums.AttentionLevel.Undefined:
                        return Properties.Resources.alarm_vi_undefined_overdue_tree;

                    default: //(AttentionLevel.OK)
                        return Properties.Resources.alarm_vi_ok_overdue_tree;
                }
            }
        }
        #endregion
    }
}
