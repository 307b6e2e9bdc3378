namespace UltraWave_Suite.Alarm
{
    // The alarm's link to the sensor it is defined for (soft_id in tbl_mast_alarmheader).
    public partial class Alarm
    {
        public Sensor.Sensor AlarmSensor { get; set; }
    }
}
