using System;

namespace UltraWave_Suite.Measurement
{
    /// <summary>
    /// A basic accelerometer reading: peak acceleration (the prime value), RMS (real peak),
    /// crest factor and velocity, with the settings it was taken with.
    /// </summary>
    public class AcceleroStaticMeasurement : MeasurementBase
    {
        public AcceleroStaticMeasurement()
            : base()
        {
        }

        public double? RealPeakValue { get; set; }

        public double? CrestFactor { get; set; }

        public double? Speed { get; set; }

        public double? Sensitivity { get; set; }

        public double? ResonantFrequency { get; set; }

        public double? MixerFrequency { get; set; }

        public double? RecordTime { get; set; }

        public int? Samplerate { get; set; }

        public override string ToString()
        {
            string extra_information = base.ToString();
            if (RealPeakValue.HasValue)
                extra_information += " Real Peak - " + RealPeakValue.ToString() + "\n";
            if (Speed.HasValue)
                extra_information += " Speed - " + Speed.ToString() + "\n";
            return extra_information;
        }
    }
}
