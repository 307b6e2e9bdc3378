/*
 * A MeasurementBase subtype with no extra fields, whose text is exactly the base description.
 */
namespace UltraWave_Suite.Measurement
{
    public class RPMMeasurement : MeasurementBase
    {
        public RPMMeasurement()
            : base()
        {}

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
