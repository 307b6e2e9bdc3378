/*
 * Display rows for the measurement grid, one class per sensor family, arranged as an inheritance
 * chain so that shared columns sit in the base classes. MeasureViewBase holds the reading's
 * identity, date, sensor and instrument details, and AlarmedMeasureView adds the measured value
 * and its alarm level. The family classes add their own columns. BasicMeasureView is a point's row
 * and carries one list per family for the point's full readings. ExtMeasureView and its subclass
 * derive straight from MeasureViewBase, so recording rows have no alarm columns. Measured values
 * are held as display strings, while sensor parameters stay nullable numbers.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UltraWave_Suite.Views.Measurement
{
    /// <summary>
    /// What every row of the measurement grid shows of a reading.
    /// </summary>
    public class MeasureViewBase
    {
        public int? MeasurementID { get; set; }
        public int? CategoryID { get; set; }
        public string SoftID { get; set; }
        public string SensorName { get; set; }
        public bool IsMannual { get; set; }
        public string MeasurementDate { get; set; }
        public string MeasurementTime { get; set; }
        public double? SensorSerial { get; set; }
        public double? InstrumentSerial { get; set; }
        public string SensorLCDateTime { get; set; }
        public string InstrumentLCDateTime { get; set; }
        public string OperatorName { get; set; }
    }

    /// <summary>
    /// A row that shows the reading's value and the alarm level it reaches.
    /// </summary>
    public class AlarmedMeasureView : MeasureViewBase
    {
        public Image AlarmIcon { get; set; }
        public string AlarmLevelName { get; set; }
        /// <summary>
        /// The reading's value as text; AlarmLevelName and AlarmIcon describe the level it reaches.
        /// </summary>
        public string MeasuredPrimeValue { get; set; }
    }

    /// <summary>
    /// The row of a measurement point in the grid: its last reading. Its lists hold all the
    /// point's readings, one list (band) per sensor family; the list names are the band keys.
    /// </summary>
    public class BasicMeasureView : AlarmedMeasureView
    {
        /// <summary>
        /// All nine lists start empty, so code filling a point's row can call Add on any band
        /// without a null check; a setter can still replace a list with null.
        /// </summary>
        public BasicMeasureView()
        {
            BasicFullMeasureViewList = new List<BasicFullMeasureView>();
            LubeStaticFullMeasureViewList = new List<LubeStaticFullMeasureView>();
            AcceleroStaticFullMeasureViewList = new List<AcceleroStaticFullMeasureView>();
            RPMFullMeasureViewList = new List<RPMFullMeasureView>();
            MFLFullMeasureViewList = new List<MFLFullMeasureView>();
            TemperatureFullMeasureViewList = new List<TemperatureFullMeasureView>();
            HumidityFullMeasureViewList = new List<HumidityFullMeasureView>();
            ExtMeasureViewList = new List<ExtMeasureView>();
            AcceleroDynamicMeasureViewList = new List<AcceleroDynamicMeasureView>();
        }

        public List<BasicFullMeasureView> BasicFullMeasureViewList { get; set; }
        public List<LubeStaticFullMeasureView> LubeStaticFullMeasureViewList { get; set; }
        public List<AcceleroStaticFullMeasureView> AcceleroStaticFullMeasureViewList { get; set; }
        public List<RPMFullMeasureView> RPMFullMeasureViewList { get; set; }
        public List<MFLFullMeasureView> MFLFullMeasureViewList { get; set; }
        public List<TemperatureFullMeasureView> TemperatureFullMeasureViewList { get; set; }
        public List<HumidityFullMeasureView> HumidityFullMeasureViewList { get; set; }
        public List<ExtMeasureView> ExtMeasureViewList { get; set; }
        public List<AcceleroDynamicMeasureView> AcceleroDynamicMeasureViewList { get; set; }
    }

    /// <summary>
    /// Full rows of the basic family: peak, real peak and crest factor as text, and the sensor's
    /// sensitivity, resonant and mixer frequencies, record time and sample rate as nullable
    /// numbers.
    /// </summary>
    public class BasicFullMeasureView : AlarmedMeasureView
    {
        public string MeasuredPeak { get; set; }
        public string MeasuredRealPeak { get; set; }
        public string CrestFactor { get; set; }
        public double? Sensitivity { get; set; }
        public double? ResonantFrequency { get; set; }
        public double? MixerFrequency { get; set; }
        public double? Recordtime { get; set; }
        public int? Samplerate { get; set; }
    }

    /// <summary>
    /// Inherits the basic full row and adds grease details; LubeAlarmIcon and LubeAlarmLevelName
    /// hold a second alarm level beside the inherited AlarmIcon and AlarmLevelName.
    /// </summary>
    public class LubeStaticFullMeasureView : BasicFullMeasureView
    {
        public int? NbGreaseShot { get; set; }
        public double? GreaseQty { get; set; }
        public string GreaseType { get; set; }
        public Image LubeAlarmIcon { get; set; }
        public string LubeAlarmLevelName { get; set; }
    }

    /// <summary>
    /// Has the same sensor fields as BasicFullMeasureView but does not derive from it: there is no
    /// MeasuredPeak, and Speed is added instead.
    /// </summary>
    public class AcceleroStaticFullMeasureView : AlarmedMeasureView
    {
        public string MeasuredRealPeak { get; set; }
        public string CrestFactor { get; set; }
        public string Speed { get; set; }
        public double? Sensitivity { get; set; }
        public double? ResonantFrequency { get; set; }
        public double? MixerFrequency { get; set; }
        public double? Recordtime { get; set; }
        public int? Samplerate { get; set; }
    }

    /// <summary>
    /// Adds no columns; only the type marks the family, and rows show the inherited value and alarm
    /// columns.
    /// </summary>
    public class RPMFullMeasureView : AlarmedMeasureView
    {
    }

    /// <summary>
    /// Like RPMFullMeasureView, this has only the inherited columns.
    /// </summary>
    public class MFLFullMeasureView : AlarmedMeasureView
    {
    }

    public class TemperatureFullMeasureView : AlarmedMeasureView
    {
        public string Emissivity { get; set; }
    }

    public class HumidityFullMeasureView : AlarmedMeasureView
    {
        public string MeasuredRelativeHumidityValue { get; set; }
        /// <summary>
        /// Relative humidity and dew point are separate strings, alongside the inherited
        /// MeasuredPrimeValue.
        /// </summary>
        public string DewPointValue { get; set; }
    }

    /// <summary>
    /// A reading with a recording: the recording's name and format.
    /// </summary>
    public class ExtMeasureView : MeasureViewBase
    {
        /// <summary>
        /// The recording format fields are non-nullable numbers, so they read 0 when unset, unlike
        /// the nullable sensor fields below.
        /// </summary>
        public string WaveFileName { get; set; }
        public double LengthInSeconds { get; set; }
        public int NoOfSamples { get; set; }
        public int SampleRate { get; set; }
        public int BitsPerSample { get; set; }
        public double? Sensitivity { get; set; }
        public double? ResonantFrequency { get; set; }
        public double? MixerFrequency { get; set; }
    }

    /// <summary>
    /// Adds nothing to ExtMeasureView; its rows go into AcceleroDynamicMeasureViewList.
    /// </summary>
    public class AcceleroDynamicMeasureView : ExtMeasureView
    {
    }
}
