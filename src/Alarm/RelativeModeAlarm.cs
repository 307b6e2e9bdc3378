using System;
using System.Collections.Generic;

namespace UltraWave_Suite.Alarm
{
    /// <summary>
    /// Relative mode (tbl_mast_relativealarm): the last reading is compared with the previous
    /// reading, a reference measurement or the first reading (Mode); the difference, in percent,
    /// is checked against the warning and danger values of each direction (RelativeLevels).
    /// </summary>
    [Serializable]
    public class RelativeModeAlarm
    {
        private List<RelativeLevel> _RelativeLevels = new List<RelativeLevel>();

        public int? RelativeModeID { get; set; }
        public AlarmBusinessLogic.RelativeModes Mode { get; set; }
        /// <summary>The reference measurement when Mode is ReferenceValue, else null.</summary>
        public AlarmReference Reference { get; set; }

        public List<RelativeLevel> RelativeLevels
        {
            get { return _RelativeLevels; }
            set { _RelativeLevels = value ?? new List<RelativeLevel>(); }
        }
    }

    /// <summary>
    /// The warning and danger differences (percent) for one direction (tbl_mast_relativelevels).
    /// </summary>
    [Serializable]
    public class RelativeLevel
    {
        public int? RelativeLevelID { get; set; }
        public AlarmBusinessLogic.RelativeLevelTypes LevelType { get; set; }
        public double? WarningDifference { get; set; }
        public double? DangerDifference { get; set; }
    }

    /// <summary>
    /// A measurement marked as the reference of relative alarms (tbl_mast_mesreference), with
    /// the value of the alarm's field in it.
    /// </summary>
    [Serializable]
    public class AlarmReference
    {
        public int? ReferenceID { get; set; }
        public int? MeasurementID { get; set; }
        public int? NodeID { get; set; }
        public string SoftID { get; set; }
        public DateTime MeasuredDateTime { get; set; }
        public double? ReferenceValue { get; set; }
    }

    /// <summary>
    /// The value a relative alarm compares with on one point (tbl_mast_relative_values), as
    /// handed to the handheld.
    /// </summary>
    [Serializable]
    public class RelativeValues
    {
        public int NodeID { get; set; }
        public int AlarmID { get; set; }
        public double LatestValue { get; set; }
    }
}
