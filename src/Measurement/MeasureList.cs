/*
 * Holds the readings of one backup as ten typed lists, one per sensor group, so code reading or
 * writing a backup can place each reading by its group without inspecting its type. The two basic
 * groups share one reading class, as do the two extended groups, and they are told apart only by
 * the list they sit in.
 */
using System.Collections.Generic;

namespace UltraWave_Suite.Measurement
{
    /// <summary>
    /// The readings of a backup, one list per sensor group (written to and read from XML).
    /// </summary>
    public class MeasureList
    {
        public MeasureList()
        {
            // Every list starts empty rather than null, so code filling or walking a backup can
            // call Add or iterate at once. A list that stays empty means the backup held no
            // reading of that group.
            UltrasoundBasicMeasurements = new List<BasicMeasurement>();
            AcousticBasicMeasurements = new List<BasicMeasurement>();
            UltrasoundExtendedMeasurements = new List<ExtendedMeasurement>();
            AcousticExtendedMeasurements = new List<ExtendedMeasurement>();
            AccelerometerStaticMeasurements = new List<AcceleroStaticMeasurement>();
            AccelerometerDynamicMeasurements = new List<AcceleroDynamicMeasurement>();
            HumidityMeasurements = new List<HumidityMeasurement>();
            TempretureMeasurements = new List<TemperatureMeasurement>();
            RPMMeasurements = new List<RPMMeasurement>();
            MassFlowMeasurements = new List<MFLMeasurement>();
        }

        public List<BasicMeasurement> UltrasoundBasicMeasurements { get; set; }
        public List<BasicMeasurement> AcousticBasicMeasurements { get; set; }
        public List<ExtendedMeasurement> UltrasoundExtendedMeasurements { get; set; }
        public List<ExtendedMeasurement> AcousticExtendedMeasurements { get; set; }
        public List<AcceleroStaticMeasurement> AccelerometerStaticMeasurements { get; set; }
        public List<AcceleroDynamicMeasurement> AccelerometerDynamicMeasurements { get; set; }
        public List<HumidityMeasurement> HumidityMeasurements { get; set; }
        public List<TemperatureMeasurement> TempretureMeasurements { get; set; }
        public List<RPMMeasurement> RPMMeasurements { get; set; }
        public List<MFLMeasurement> MassFlowMeasurements { get; set; }
    }
}
