using System;

namespace UltraWave_Suite.Measurement
{
    /// <summary>
    /// An ultrasound or acoustic reading: RMS (the prime value), peak, real peak and crest factor,
    /// the settings it was taken with and, for a lubrication sensor, the grease given.
    /// </summary>
    public class BasicMeasurement : MeasurementBase
    {
        public BasicMeasurement()
            : base()
        {
        }

        public double? MeasuredPeakValue { get; set; }

        public double? RealPeakValue { get; set; }

        public double? CrestFactor { get; set; }

        public double? Sensitivity { get; set; }

        public double? ResonantFrequency { get; set; }

        public double? MixerFrequency { get; set; }

        public double? RecordTime { get; set; }

        public int? Samplerate { get; set; }

        public int? NbGreaseShot { get; set; }

        public double? GreaseQty { get; set; }

        /// <summary>
        /// A Lube.LubeTools.LubeAlarmStatus value; null when the sensor gave none.
        /// </summary>
        public int? LubeAlarmStatus { get; set; }

        public Grease.Grease Grease { get; set; }

        public override string ToString()
        {
            string extra_information = base.ToString();
            if (MeasuredPeakValue.HasValue)
                extra_information += " Peak - " + MeasuredPeakValue.ToString() + "\n";
            if (RealPeakValue.HasValue)
                extra_information += " Real Peak - " + RealPeakValue.ToString() + "\n";
            return extra_information;
        }
    }
}
