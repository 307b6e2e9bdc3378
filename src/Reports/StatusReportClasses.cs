/*
 * Defines the settings and the fixed column layout for a status report, plus the item type whose
 * rows fill it. StatusReportColumnMap builds everything in its constructor. It links each column
 * to a column set and each set to a group. Then it fills three header dictionaries from localized
 * resources, adding units to measurement value columns. Its lookup methods walk both maps in
 * either direction, and GetColRange turns a set or group into numeric start and end bounds.
 * StatusReportItem pairs a node path with a measurement or visual inspection response and takes
 * its timestamp from whichever one it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;
using System.Resources;

using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Node;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.VisualInspection;
using UltraWave_Suite.Sensor;

namespace UltraWave_Suite.Reports
{
    /// <summary>
    /// Holds the user's choices for a report: the period scope, which columns or whole column sets
    /// to hide, and alias text per column. The collections start empty, so callers can add to them
    /// without a null check. The setters replace them without any guard against null.
    /// </summary>
    public class StatusReportConfig
    {
        private StatusReportPeriodScope _PeriodScope;
        private List<StatusReportColumn> _ColsToHide = new List<StatusReportColumn>();
        private List<StatusReportColSet> _ColSetsToHide = new List<StatusReportColSet>();
        private SerializableDictionary<StatusReportColumn, string> _ColAliases = new SerializableDictionary<StatusReportColumn, string>();

        public StatusReportConfig()
        {
        }

        public StatusReportPeriodScope PeriodScope
        {
            get { return _PeriodScope; }
            set { _PeriodScope = value; }
        }

        public List<StatusReportColumn> ColsToHide
        {
            get { return _ColsToHide; }
            set { _ColsToHide = value; }
        }

        public List<StatusReportColSet> ColSetsToHide
        {
            get { return _ColSetsToHide; }
            set { _ColSetsToHide = value; }
        }

        public SerializableDictionary<StatusReportColumn, string> ColAliases
        {
            get { return _ColAliases; }
            set { _ColAliases = value; }
        }

    }

    /// <summary>
    /// Start and End hold the int values of StatusReportColumn members. End is the value of the
    /// last column itself, not one past it, so the range is inclusive at both ends.
    /// </summary>
    public class ColRange
    {
        public int Start;
        public int End;

        public ColRange()
        {
        }
    }

    /// <summary>
    /// One report row source: the tree node it belongs to and a data object whose type decides
    /// where the row's timestamp comes from.
    /// </summary>
    public class StatusReportItem
    {
        private NodePath _NodePath;
        private object _Data;
        private DateTime _Timestamp;

        public NodePath NodePath
        {
            get { return _NodePath; }
            set { _NodePath = value; }
        }

        public object Data
        {
            get { return _Data; }
            // The timestamp is picked by runtime type: MeasuredDateTime for any MeasurementBase,
            // RespondedOn for a VisualInspectionResponse. Any other type, including null, throws
            // NotImplementedException. _Data is assigned before the check, so after a throw it
            // keeps the rejected value while _Timestamp keeps its previous one.
            set
            {
                _Data = value;
                if (Data is MeasurementBase) _Timestamp = ((MeasurementBase)Data).MeasuredDateTime;
                else if (Data is VisualInspectionResponse) _Timestamp = ((VisualInspectionResponse)Data).RespondedOn;
                else throw new NotImplementedException("Report item type not supported!");
            }
        }
        /// <summary>
        /// Read-only and set only through Data, so it stays DateTime's default until Data is
        /// assigned.
        /// </summary>
        public DateTime Timestamp
        {
            get { return _Timestamp; }
        }
    }

    /// <summary>
    /// The base map pairs column sets (first side) with columns (second side). Each column is added
    /// under exactly one set in the constructor, so the set for a column is unique. The instance is
    /// complete once the constructor returns.
    /// </summary>
    public class StatusReportColumnMap : BiDictionary<StatusReportColSet, StatusReportColumn>
    {
        /// <summary>
        /// Second mapping, from groups to sets; every set here is assigned to exactly one group.
        /// </summary>
        public BiDictionary<StatusReportColSetGroup, StatusReportColSet> ColSetGroupMap = new BiDictionary<StatusReportColSetGroup, StatusReportColSet>();
        public Dictionary<StatusReportColSetGroup, string> ColSetGroupHeaders = new Dictionary<StatusReportColSetGroup, string>();
        public Dictionary<StatusReportColSet, string> ColSetHeaders = new Dictionary<StatusReportColSet, string>();
        public Dictionary<StatusReportColumn, string> ColHeaders = new Dictionary<StatusReportColumn, string>();
        /// <summary>
        /// IgnoreCase is turned on in the constructor, so resource names built from enum names
        /// match regardless of letter case.
        /// </summary>
        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Reports.ReportStrings", Assembly.GetExecutingAssembly());

        public StatusReportColumnMap()
        {
            _ResManager.IgnoreCase = true;

            // The columns of each set are registered together. GetColRange reads its bounds from
            // the first and last column the map returns for a set, so reordering or splitting
            // these calls can shift those bounds.
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_Level);
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_FullPath);
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_RootName);
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_Level1Name);
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_Level2Name);
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_Level3Name);
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_Level4Name);
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_Level5Name);
            Add(StatusReportColSet.TreeNode, StatusReportColumn.TreeNode_Level6Name);

            Add(StatusReportColSet.Status, StatusReportColumn.Status_AlarmLevel);
            Add(StatusReportColSet.Status, StatusReportColumn.Status_Timestamp);

            Add(StatusReportColSet.Measurement, StatusReportColumn.Measurement_DeviceEquipmentNo);
            Add(StatusReportColSet.Measurement, StatusReportColumn.Measurement_DeviceCalibratedOn);
            Add(StatusReportColSet.Measurement, StatusReportColumn.Measurement_OperatorName);
            Add(StatusReportColSet.Measurement, StatusReportColumn.Measurement_SensorName);
            Add(StatusReportColSet.Measurement, StatusReportColumn.Measurement_SensorSerialNo);
            
            Add(StatusReportColSet.Measurement_US, StatusReportColumn.Measurement_US_RMS);
            Add(StatusReportColSet.Measurement_US, StatusReportColumn.Measurement_US_MaxRMS);
            Add(StatusReportColSet.Measurement_US, StatusReportColumn.Measurement_US_Peak);
            Add(StatusReportColSet.Measurement_US, StatusReportColumn.Measurement_US_CrestFactor);
            Add(StatusReportColSet.Measurement_US, StatusReportColumn.Measurement_US_Sensitivity);

            Add(StatusReportColSet.Measurement_ACC, StatusReportColumn.Measurement_ACC_RMS);
            Add(StatusReportColSet.Measurement_ACC, StatusReportColumn.Measurement_ACC_Peak);
            Add(StatusReportColSet.Measurement_ACC, StatusReportColumn.Measurement_ACC_Speed);

            Add(StatusReportColSet.Measurement_RPM, StatusReportColumn.Measurement_RPM_Value);

            Add(StatusReportColSet.Measurement_TEMP, StatusReportColumn.Measurement_TEMP_Value);
            Add(StatusReportColSet.Measurement_TEMP, StatusReportColumn.Measurement_TEMP_Emissitivity);

            Add(StatusReportColSet.Measurement_HUM, StatusReportColumn.Measurement_HUM_Value);
            Add(StatusReportColSet.Measurement_HUM, StatusReportColumn.Measurement_HUM_DewPoint);
            Add(StatusReportColSet.Measurement_HUM, StatusReportColumn.Measurement_HUM_RelHumidity);
            
            Add(StatusReportColSet.Measurement_MF, StatusReportColumn.Measurement_MF_Value);

            Add(StatusReportColSet.VisualInspection, StatusReportColumn.VisualInspection_Name);
            Add(StatusReportColSet.VisualInspection, StatusReportColumn.VisualInspection_Issue);
            Add(StatusReportColSet.VisualInspection, StatusReportColumn.VisualInspection_ResolvedOn);

            // This must come before the header loops below, because they call GetColSetGroup to
            // decide which headers get names and units.
            ColSetGroupMap.Add(StatusReportColSetGroup.TreeNode, StatusReportColSet.TreeNode);

            ColSetGroupMap.Add(StatusReportColSetGroup.Status, StatusReportColSet.Status);

            ColSetGroupMap.Add(StatusReportColSetGroup.Measurement, StatusReportColSet.Measurement);
            ColSetGroupMap.Add(StatusReportColSetGroup.Measurement, StatusReportColSet.Measurement_US);
            ColSetGroupMap.Add(StatusReportColSetGroup.Measurement, StatusReportColSet.Measurement_ACC);
            ColSetGroupMap.Add(StatusReportColSetGroup.Measurement, StatusReportColSet.Measurement_RPM);
            ColSetGroupMap.Add(StatusReportColSetGroup.Measurement, StatusReportColSet.Measurement_TEMP);
            ColSetGroupMap.Add(StatusReportColSetGroup.Measurement, StatusReportColSet.Measurement_HUM);
            ColSetGroupMap.Add(StatusReportColSetGroup.Measurement, StatusReportColSet.Measurement_MF);

            ColSetGroupMap.Add(StatusReportColSetGroup.VisualInspection, StatusReportColSet.VisualInspection);

            string ResName;

            // Builds names such as "StatusReportColSetGroup_Measurement" and looks each one up in
            // the current culture from BLShared.
            foreach (StatusReportColSetGroup GroupEnum in GetColSetGroups())
            {
                ResName = "StatusReportColSetGroup_" + GroupEnum.ToString();
                ColSetGroupHeaders.Add(GroupEnum, _ResManager.GetString(ResName, BLShared.CurrentCulture));
            }

            foreach (StatusReportColSet SetEnum in GetColSets())
            {
                // Only the measurement subtype sets get a resource name, for example
                // "StatusReportColSet_Measurement_US". The generic Measurement set and the sets of
                // other groups are given an empty name.
                if (GetColSetGroup(SetEnum) == StatusReportColSetGroup.Measurement &&
                    SetEnum != StatusReportColSet.Measurement)
                    ResName = "StatusReportColSet_" + SetEnum.ToString();
                else
                    ResName = "";

                ColSetHeaders.Add(SetEnum, _ResManager.GetString(ResName, BLShared.CurrentCulture));
            }

            foreach (StatusReportColumn ColEnum in GetColumns())
            {
                ResName = "StatusReportColumn_" + ColEnum.ToString();
                string ColHeader = "";
                StatusReportColSet ColSetEnum = GetColSet(ColEnum);

                // Example: Measurement_US_Peak is looked up as
                // "StatusReportColumn_Measurement_US_Peak".
                ColHeader = _ResManager.GetString(ResName, BLShared.CurrentCulture);

                // add unit to measurement column headers
                if (GetColSetGroup(ColSetEnum) == StatusReportColSetGroup.Measurement &&
                    ColSetEnum != StatusReportColSet.Measurement)
                {
                    string Unit;
                    // Ultrasound levels get a fixed unit; temperature, acceleration and velocity
                    // units come from SensorBusinessLogic. Headers therefore show those units as
                    // they were when this map was built. For example, Measurement_US_Peak becomes
                    // its text plus a new line and "[dBµV]". Measurement_RPM_Value,
                    // Measurement_MF_Value, Measurement_US_CrestFactor, Measurement_US_Sensitivity
                    // and Measurement_TEMP_Emissitivity fall to the default case and get no
                    // suffix.
                    switch (ColEnum)
                    {
                        case StatusReportColumn.Measurement_US_RMS:
                        case StatusReportColumn.Measurement_US_MaxRMS:
                        case StatusReportColumn.Measurement_US_Peak:
                            Unit = "dBµV"; break;
                        case StatusReportColumn.Measurement_HUM_RelHumidity:
                            Unit = "%"; break;
                        case StatusReportColumn.Measurement_TEMP_Value:
                        case StatusReportColumn.Measurement_HUM_Value:
                        case StatusReportColumn.Measurement_HUM_DewPoint:
                            Unit = SensorBusinessLogic.TemperatureMeasureUnit(); break;
                        case StatusReportColumn.Measurement_ACC_RMS:
                        case StatusReportColumn.Measurement_ACC_Peak:
                            Unit = SensorBusinessLogic.AccelerationMeasureUnit(); break;
                        case StatusReportColumn.Measurement_ACC_Speed:
                            Unit = SensorBusinessLogic.VelocityMeasureUnit(); break;
                        default:
                            Unit = ""; break;
                    }

                    // An empty unit leaves the localized text unchanged, with no brackets or line
                    // break.
                    if (Unit != string.Empty)
                        ColHeader += Environment.NewLine + "[" + Unit + "]";
                }

                // Dictionary.Add throws ArgumentException on a repeated key, so each column must
                // appear only once in GetColumns().
                ColHeaders.Add(ColEnum, ColHeader);
            }
        }

        public IList<StatusReportColumn> GetColumns() { return GetItemsOfSecond(); }
        public IList<StatusReportColumn> GetColumns(StatusReportColSet _ColSet) { return GetByFirst(_ColSet); }
        /// <summary>
        /// Concatenates the columns of every set in the group, set by set, in the order GetColSets
        /// returns them.
        /// </summary>
        public List<StatusReportColumn> GetColumns(StatusReportColSetGroup _ColSetGroup)
        {
            List<StatusReportColumn> Cols = new List<StatusReportColumn>();
            IList<StatusReportColSet> ColSets = GetColSets(_ColSetGroup);

            foreach (StatusReportColSet ColSet in ColSets)
            {
                Cols.AddRange(GetColumns(ColSet));
            }

            return Cols;
        }
        public IList<StatusReportColSet> GetColSets() { return GetItemsOfFirst(); }
        /// <summary>
        /// FirstOrDefault means a column missing from the map yields the enum's default value
        /// instead of throwing.
        /// </summary>
        public StatusReportColSet GetColSet(StatusReportColumn _Column) { return GetBySecond(_Column).FirstOrDefault(); }
        public StatusReportColSetGroup GetColSetGroup(StatusReportColumn _Column)
        {
            StatusReportColSet ColSet = GetColSet(_Column);
            return GetColSetGroup(ColSet);
        }
        /// <summary>
        /// As with GetColSet, a set with no group returns the enum's default value.
        /// </summary>
        public StatusReportColSetGroup GetColSetGroup(StatusReportColSet _ColSet) { return ColSetGroupMap.GetBySecond(_ColSet).FirstOrDefault(); }
        public IList<StatusReportColSet> GetColSets(StatusReportColSetGroup _ColSetGroup) { return ColSetGroupMap.GetByFirst(_ColSetGroup); }
        public IList<StatusReportColSetGroup> GetColSetGroups() { return ColSetGroupMap.GetItemsOfFirst(); }

        /// <summary>
        /// First and Last throw InvalidOperationException when the set has no columns. Example: for
        /// Measurement_ACC, if the columns come back in registration order, Start is
        /// (int)Measurement_ACC_RMS and End is (int)Measurement_ACC_Speed.
        /// </summary>
        public ColRange GetColRange(StatusReportColSet _ColSet)
        {
            ColRange ColR = new ColRange();
            IList<StatusReportColumn> Cols = GetColumns(_ColSet);

            ColR.Start = (int)Cols.First();
            ColR.End = (int)Cols.Last();

            return ColR;
        }
        /// <summary>
        /// Bounds run from the first column of the group's first set to the last column of its last
        /// set. With registration order, the Measurement group spans Measurement_DeviceEquipmentNo
        /// through Measurement_MF_Value.
        /// </summary>
        public ColRange GetColRange(StatusReportColSetGroup _ColSetGroup)
        {
            ColRange ColR = new ColRange();
            IList<StatusReportColumn> Cols = GetColumns(_ColSetGroup);

            ColR.Start = (int)Cols.First();
            ColR.End = (int)Cols.Last();

            return ColR;
        }
    }
}
