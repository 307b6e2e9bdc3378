using System;
using System.Xml.Serialization;

namespace UltraWave_Suite.Measurement
{
    /// <summary>
    /// One reading of a measurement point: when, by whom, with which sensor and instrument, and
    /// its prime value (the value alarms are checked on). The sensor groups add their own values
    /// in the classes derived from it.
    /// </summary>
    [XmlInclude(typeof(BasicMeasurement))]
    [XmlInclude(typeof(ExtendedMeasurement))]
    [XmlInclude(typeof(AcceleroStaticMeasurement))]
    [XmlInclude(typeof(AcceleroDynamicMeasurement))]
    [XmlInclude(typeof(HumidityMeasurement))]
    [XmlInclude(typeof(TemperatureMeasurement))]
    [XmlInclude(typeof(RPMMeasurement))]
    [XmlInclude(typeof(MFLMeasurement))]
    public class MeasurementBase
    {
        public MeasurementBase()
        {
        }

        public int? MeasurementID { get; set; }

        /// <summary>
        /// The measurement point (category node) the reading belongs to.
        /// </summary>
        public int? CategoryID { get; set; }

        /// <summary>
        /// The alarm level the reading reaches; worked out when it is read, not stored.
        /// </summary>
        [XmlIgnore]
        public Alarm.AlarmLevel MeasurementAlarmLevel { get; set; }

        public Sensor.Sensor Sensor { get; set; }

        public bool IsManuallyEntered { get; set; }

        public DateTime MeasuredDateTime { get; set; }

        public double? MeasuredPrimeValue { get; set; }

        public int? SensorSerial { get; set; }

        public int? InstrumentSerial { get; set; }

        /// <summary>
        /// Last calibration of the sensor; DateTime.MinValue when unknown.
        /// </summary>
        public DateTime SensorLCDateTime { get; set; }

        /// <summary>
        /// Last calibration of the instrument; DateTime.MinValue when unknown.
        /// </summary>
        public DateTime InstrumentLCDateTime { get; set; }

        public Operator.Operator Operator { get; set; }

        /// <summary>
        /// False for the speed, temperature and mass-flow sensors, whose prime value is the plain
        /// reading; true where it is an RMS (or, for humidity, the dry temperature beside the
        /// humidity).
        /// </summary>
        public bool PrimeValueIsRMS
        {
            get
            {
                return Sensor == null || (Sensor.SensorGroupType != UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.RPM
                    && Sensor.SensorGroupType != UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Tempreture
                    && Sensor.SensorGroupType != UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.MassFlow);
            }
        }

        public override string ToString()
        {
            string information = "Measurement ID - " + Convert.ToString(MeasurementID) + "\n";
            information += " Category ID - " + Convert.ToString(CategoryID) + "\n";
            if (Sensor != null)
                information += " Sensor - " + Sensor.SoftID + " " + Sensor.SensorName + "\n";
            information += " Date Time - " + MeasuredDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\n";
            if (MeasuredPrimeValue.HasValue)
                information += " Primary Reading - " + MeasuredPrimeValue.ToString() + "\n";
            return information;
        }
    }
}
