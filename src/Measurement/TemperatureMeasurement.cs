/*
 * Adds an optional emissivity value to a MeasurementBase and appends it to the base text when it
 * is set.
 */
namespace UltraWave_Suite.Measurement
{
    public  class TemperatureMeasurement : MeasurementBase
    {
        private double? _Emissivity;

        public TemperatureMeasurement()
            : base()
        { } 




        public double? Emissivity
        {
            get { return _Emissivity; }
            set { _Emissivity = value; }
        }



        public override string ToString()
        {
            string extra_information = string.Empty;

            extra_information = base.ToString();
            // A null emissivity leaves the text identical to the base description; otherwise the
            // value follows with its own trailing newline.
            if (Emissivity.HasValue)
                extra_information = extra_information + " Emissivity - " + Emissivity.ToString() + "\n";

            return extra_information;
        }




    }
}
