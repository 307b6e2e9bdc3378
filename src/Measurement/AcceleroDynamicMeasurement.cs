using System;

namespace UltraWave_Suite.Measurement
{
    /// <summary>
    /// An accelerometer reading with a recording: the values of the static reading plus the
    /// wave file and the average speed.
    /// </summary>
    public class AcceleroDynamicMeasurement : MeasurementBase
    {
        public AcceleroDynamicMeasurement()
            : base()
        {
        }

        public double? RealPeakValue { get; set; }

        public double? Speed { get; set; }

        public int? AverageRPM { get; set; }

        public double? Sensitivity { get; set; }

        public double? ResonantFrequency { get; set; }

        public double? MixerFrequency { get; set; }

        public double? RecordTime { get; set; }

        public WaveFile AttachedWaveFile { get; set; }

        public override string ToString()
        {
            string extra_information = base.ToString();
            if (AttachedWaveFile != null)
                extra_information = extra_information + AttachedWaveFile.ToString() + "\n";
            return extra_information;
        }
    }
}
