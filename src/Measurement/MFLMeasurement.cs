/*
 * A MeasurementBase subtype that adds no data, so its text form is exactly the base description.
 */
namespace UltraWave_Suite.Measurement
{
    public class MFLMeasurement : MeasurementBase
    {
        public MFLMeasurement()
            : base()
        {}

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
