using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace UltraWave_Suite.Alarm
{
    /// <summary>
    /// Absolute mode (tbl_mast_absolutealarm): up to one threshold per level (Alert, Warning,
    /// Danger); a reading above a threshold raises the point to that level.
    /// </summary>
    [Serializable]
    public class AbsoluteModeAlarm
    {
        private List<AbsoluteLevel> _AbsoluteLevels = new List<AbsoluteLevel>();

        public List<AbsoluteLevel> AbsoluteLevels
        {
            get { return _AbsoluteLevels; }
            set { _AbsoluteLevels = value ?? new List<AbsoluteLevel>(); }
        }

        [XmlIgnore]
        public AbsoluteLevel AbsoluteAlertLevel
        {
            get { return FindLevel(AlarmBusinessLogic.AlarmLevels.Alert); }
        }

        [XmlIgnore]
        public AbsoluteLevel AbsoluteWarningLevel
        {
            get { return FindLevel(AlarmBusinessLogic.AlarmLevels.Warning); }
        }

        [XmlIgnore]
        public AbsoluteLevel AbsoluteDangerLevel
        {
            get { return FindLevel(AlarmBusinessLogic.AlarmLevels.Danger); }
        }

        private AbsoluteLevel FindLevel(AlarmBusinessLogic.AlarmLevels Level)
        {
            return _AbsoluteLevels.Find(delegate(AbsoluteLevel L)
            {
                return L.AbsoluteAlarmLevel != null && L.AbsoluteAlarmLevel.LevelID == (int)Level;
            });
        }
    }

    /// <summary>
    /// One threshold of an absolute alarm, checked against the maximum of the last one, five, ten
    /// or all readings (ValidOn).
    /// </summary>
    [Serializable]
    public class AbsoluteLevel
    {
        public int? AbsoluteLevelID { get; set; }
        public AlarmLevel AbsoluteAlarmLevel { get; set; }
        public double? ThresholdValue { get; set; }
        public AlarmBusinessLogic.ValidOn ValidOn { get; set; }
    }
}
