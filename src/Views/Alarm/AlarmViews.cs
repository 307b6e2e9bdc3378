using System.Collections.Generic;
using System.Drawing;

namespace UltraWave_Suite.Views.Alarm
{
    /// <summary>
    /// One alarm attached to a point, for display: its modes as lists of rows.
    /// </summary>
    public class AlarmHeaderView
    {
        public int? AlarmID { get; set; }
        public int CategoryID { get; set; }
        public string AlarmName { get; set; }
        public string TriggerOn { get; set; }
        public List<AlarmAbsoluteView> AbsoluteLevels { get; set; }
        public List<AlarmSafeView> SafeAlarm { get; set; }
        public List<AlarmRelativeHeaderView> RelativeAlarm { get; set; }
    }

    /// <summary>One threshold of an absolute alarm, in display units.</summary>
    public class AlarmAbsoluteView
    {
        public int? AbosuluteID { get; set; }
        public Image LevelIcon { get; set; }
        public string LevelName { get; set; }
        public string ThValue { get; set; }
        public string ValidOn { get; set; }
    }

    /// <summary>The range of a safe-mode alarm, in display units.</summary>
    public class AlarmSafeView
    {
        public int? SafeID { get; set; }
        public string SafeRange { get; set; }
        public bool InluedLowerBound { get; set; }
        public bool InluedUpperBound { get; set; }
    }

    /// <summary>A relative alarm: what it compares with and its four differences.</summary>
    public class AlarmRelativeHeaderView
    {
        public int? RelativeHeaderID { get; set; }
        public string CompareWith { get; set; }
        public string GrowUpWarningValue { get; set; }
        public string GrowUpDangerValue { get; set; }
        public string GrowDownWarningValue { get; set; }
        public string GrowDownDangerValue { get; set; }
    }

    /// <summary>
    /// How often each mode and level of one alarm fired on a point (the alarm-fired report).
    /// </summary>
    public class AlarmModeCountView
    {
        public UltraWave_Suite.Alarm.Alarm _Alarm;
        public int _SafeDangerCnt;
        public int _AbosluteDangerCnt;
        public int _AbosluteWarningCnt;
        public int _AbosluteAlertCnt;
        public int _RelateUpDangerCnt;
        public int _RelateUpWarningCnt;
        public int _RelateDownDangerCnt;
        public int _RelateDownWarningCnt;
    }

    /// <summary>
    /// The number of selected points at each alarm level, with the levels' icons.
    /// </summary>
    public class SelectedAlarmCountView
    {
        public Image AlertIcon { get; set; }
        public Image WarningIcon { get; set; }
        public Image DangerIcon { get; set; }
        public int AlertCount { get; set; }
        public int WarningCount { get; set; }
        public int DangerCount { get; set; }
    }

    /// <summary>
    /// A measurement that can be the reference of a relative alarm, as the alarm dialog lists it.
    /// </summary>
    public class AlarmReferenceView
    {
        public int? ReferenceID { get; set; }
        public int? MeasurementID { get; set; }
        public string PointName { get; set; }
        public string MeasurementDate { get; set; }
        public string ReferenceValue { get; set; }
    }

    /// <summary>
    /// One row of the alarm-fired report (rptAlarmModeCount): a point, one of its alarms, a mode
    /// and level, and how often it fired.
    /// </summary>
    public class AlarmModeCountList
    {
        public int NodeID { get; set; }
        public string NodePath { get; set; }
        public string NodeAlarmLevel { get; set; }
        public string Unit { get; set; }
        public string DateTime { get; set; }
        public string PrimeValue { get; set; }
        public string AlarmName { get; set; }
        public string AlarmMode { get; set; }
        public string LevelName { get; set; }
        public string ModeCount { get; set; }
        public string Narrative { get; set; }
    }
}
