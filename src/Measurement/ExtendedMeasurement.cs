/*
 * Extends BasicMeasurement with an optional average RPM and an attached WaveFile, and adds the
 * wave file's own text to the base description when one is attached.
 */
namespace UltraWave_Suite.Measurement
{
    public class ExtendedMeasurement : BasicMeasurement
    {
        private int? _AverageRpm;
        private WaveFile _AttachedWaveFile;
        public ExtendedMeasurement()
        {

        }

        public int? AverageRPM
        {
            get { return _AverageRpm; }
            set { _AverageRpm = value; }
        }

        public WaveFile AttachedWaveFile
        {
            get { return _AttachedWaveFile; }
            set { _AttachedWaveFile = value; }
        }

        public override string ToString()
        {
            string extra_information = string.Empty;

            extra_information = base.ToString();

            // Without a wave file the result is exactly the base text; AverageRPM is never printed
            // here.
            if (AttachedWaveFile != null)
                extra_information = extra_information + AttachedWaveFile.ToString() + "\n";

            return extra_information;
        }
    }
}
