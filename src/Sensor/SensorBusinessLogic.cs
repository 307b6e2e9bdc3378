#region Using Directives

using System.Collections.Generic;
using System;

using UltraWave_Suite.SystemConfig;

#endregion

namespace UltraWave_Suite.Sensor
{
    /// <summary>
    /// Called with the number of sensors saved so far.
    /// </summary>
    public delegate void SensorInsertConuterDelegate(int count);

    /// <summary>
    /// The sensors the measurement points use. The sensors are read once into a cache that
    /// ClearAllSensors empties (when another database is opened).
    /// </summary>
    public class SensorBusinessLogic
    {
        #region Enums

        /// <summary>
        /// The sensor group (st_key of tbl_mast_sensortypes).
        /// </summary>
        public enum SensorGroups
        {
            Ultrasound = 0,
            Ultrasound_Basic = 1,
            Ultrasound_Extended = 2,
            Acoustic_Basic = 3,
            Acoustic_Extended = 4,
            Accelerometer_Basic = 5,
            Accelerometer_Extended = 6,
            Humidity_Temperature = 7,
            RPM = 8,
            Tempreture = 9,
            MassFlow = 10,
            Tribometer_Basic = 11
        }

        /// <summary>
        /// Values of the TemperatureUnit setting.
        /// </summary>
        public enum TemparetureUnits
        {
            Celcius = 0,
            Fahrenheit = 1
        }

        /// <summary>
        /// Values of the GreaseUnit setting.
        /// </summary>
        public enum GreaseUnits
        {
            g = 0
        }

        #endregion

        #region Private Fields

        private static Dictionary<string, Sensor> _Sensors = null;
        private SensorDataAccess _DataAccess = new SensorDataAccess();

        #endregion

        public SensorInsertConuterDelegate SensorCounterDelegate { get; set; }

        #region Retrieve

        /// <summary>
        /// Reads all sensors into the cache and returns them.
        /// </summary>
        public List<Sensor> RetrieveAllSensors()
        {
            List<Sensor> sensors = _DataAccess.GetAllSensors();
            Dictionary<string, Sensor> cache = new Dictionary<string, Sensor>();
            foreach (Sensor sensor in sensors)
            {
                cache[sensor.SoftID] = sensor;
            }
            _Sensors = cache;
            return sensors;
        }

        /// <summary>
        /// The sensor with the soft id, or null when there is none.
        /// </summary>
        public Sensor RetrieveSensor(string SoftID)
        {
            if (_Sensors == null)
            {
                RetrieveAllSensors();
            }
            Sensor sensor;
            if (SoftID != null && _Sensors.TryGetValue(SoftID, out sensor))
            {
                return sensor;
            }
            return null;
        }

        public SensorGroups RetrieveSensorGroupType(string SoftID)
        {
            Sensor sensor = RetrieveSensor(SoftID);
            if (sensor == null)
            {
                throw new SDTException("Unknown sensor " + SoftID, "SensorBusinessLogic", "RetrieveSensorGroupType(string SoftID)");
            }
            return sensor.SensorGroupType;
        }

        /// <summary>
        /// The sensor type with the id (st_id), without its sensors; null when there is none.
        /// </summary>
        public SensorGroup RetrieveSensorGroup(int SensorGroupID)
        {
            foreach (SensorGroup group in _DataAccess.GetSensorGroups())
            {
                if (group.SensorGroupID == SensorGroupID)
                {
                    return group;
                }
            }
            return null;
        }

        public List<SensorGroup> RetrieveAllSensorGroupsWithSensors()
        {
            List<SensorGroup> groups = _DataAccess.GetSensorGroups();
            List<Sensor> sensors = _DataAccess.GetAllSensors();
            foreach (SensorGroup group in groups)
            {
                group.Sensors = sensors.FindAll(s => s.SensorGroupID == group.SensorGroupID);
            }
            return groups;
        }

        public void ClearAllSensors()
        {
            _Sensors = null;
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes the sensor types with their sensors (the handheld's copy keeps their ids);
        /// SensorCounterDelegate follows the count.
        /// </summary>
        public void SaveSensorsWithGroups(List<SensorGroup> Groups, bool KeepIDs)
        {
            _DataAccess.SaveSensorsWithGroups(Groups, KeepIDs, SensorCounterDelegate);
        }

        #endregion

        #region Units

        /// <summary>
        /// The acceleration unit: the unit of the vibration sensor type up to its '-' ("g-RMS"
        /// gives "g").
        /// </summary>
        public static string AccelerationMeasureUnit()
        {
            foreach (SensorGroup group in new SensorDataAccess().GetSensorGroups())
            {
                if (group.SensorGroupType == SensorGroups.Accelerometer_Basic)
                {
                    return group.SensorGroupUnit.Split('-')[0];
                }
            }
            return string.Empty;
        }

        public static string VelocityMeasureUnit()
        {
            return "mm/s";
        }

        /// <summary>
        /// The temperature unit of the TemperatureUnit setting: "°F" for Fahrenheit, else "°C".
        /// </summary>
        public static string TemperatureMeasureUnit()
        {
            string setting = new SysConfigBusinessLogic().RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            if (setting != string.Empty && (TemparetureUnits)System.Convert.ToInt32(setting) == TemparetureUnits.Fahrenheit)
            {
                return "°F";
            }
            return "°C";
        }

        #endregion
    }
}
