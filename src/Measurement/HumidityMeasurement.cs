/*
 * Adds a relative humidity reading to a MeasurementBase and derives a dew point from it together
 * with the inherited MeasuredPrimeValue. The text form appends the humidity reading after the base
 * description when it is set.
 */
using System;

namespace UltraWave_Suite.Measurement
{
    public class HumidityMeasurement : MeasurementBase
    {


        private double? _MeasuredRelativeHumidityValue;

        public HumidityMeasurement()
            : base()
        { }


        public double? DewPointValue
        {
            get
            {
                double? returnValue = null;

                // Both readings are required, and if either is null the property stays null. The
                // humidity is divided by 100, so it is read as a percentage.
                if ((MeasuredPrimeValue != null) && (MeasuredRelativeHumidityValue != null))
                {
                    double c = 243.12;
                    double d = 17.62;
                    double e = 272.62;
                    double f = 22.46;

                    try
                    {
                        double numerator = Math.Log((MeasuredRelativeHumidityValue.Value) / 100) + ((f * MeasuredPrimeValue.Value) / (e + MeasuredPrimeValue.Value));
                        double denominator = (f - Math.Log((MeasuredRelativeHumidityValue.Value) / 100)) - (f * MeasuredPrimeValue.Value) / (e + MeasuredPrimeValue.Value);
                        // The first pass uses the e/f pair. At 100 percent humidity the log term
                        // is zero and the result reduces to MeasuredPrimeValue itself, so 20 and
                        // 100 give 20.
                        returnValue = e * numerator / denominator;
                        // A non-negative first result is recomputed with the c/d pair and clamped
                        // at zero, while a negative one is returned as it is.
                        if (returnValue >= 0.0)
                        {

                            numerator = Math.Log((MeasuredRelativeHumidityValue.Value) / 100) + ((d * MeasuredPrimeValue.Value) / (c + MeasuredPrimeValue.Value));
                            denominator = (d - Math.Log((MeasuredRelativeHumidityValue.Value) / 100)) - (d * MeasuredPrimeValue.Value) / (c + MeasuredPrimeValue.Value);
                            returnValue = c * numerator / denominator;


                            if (returnValue < 0.0) returnValue = 0.0;
                        }
                    }
                    catch (Exception) { returnValue = null; }
                }

                return returnValue;
            }
        } 

        public double? MeasuredRelativeHumidityValue
        {
            get { return _MeasuredRelativeHumidityValue; }
            set { _MeasuredRelativeHumidityValue = value; }
        } 


        public override string ToString()
        {
            string extra_information = string.Empty;

            extra_information = base.ToString();
            if (MeasuredRelativeHumidityValue.HasValue)
                extra_information = extra_information + " Secondary Reading - " + MeasuredRelativeHumidityValue.ToString() + "\n";

            return extra_information;
        }

    }
}
