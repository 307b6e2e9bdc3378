using System;

namespace UltraWave_Suite.Alarm
{
    /// <summary>
    /// An alarm's header: its ID and name (tbl_mast_alarmheader), as listed by GetAlarmNameList.
    /// </summary>
    [Serializable]
    public class AlarmBase
    {
        public int? AlarmID { get; set; }
        public string AlarmName { get; set; }

        public override string ToString()
        {
            return AlarmName;
        }
    }

    /// <summary>
    /// An alarm set: the field it watches on one sensor, and its safe, absolute and relative modes
    /// (a mode that is not used is null).
    /// </summary>
    [Serializable]
    public class Alarm : AlarmBase
    {
        public AlarmBusinessLogic.FieldsOnTrigger TriggerField { get; set; }
        public Sensor.Sensor AlarmSensor { get; set; }
        public SafeModeAlarm SafeModeAlarm { get; set; }
        public AbsoluteModeAlarm AbsoluteModeAlarm { get; set; }
        public RelativeModeAlarm RelativeModeAlarm { get; set; }
    }
}
