using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.SystemConfig;
using SensorGroups = UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups;
using StaticTrendingDefaults = UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.StaticTrendingDefaults;
using StaticTrendingGraphSettings = UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.StaticTrendingGraphSettings;
using SysConfigTypes = UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.SysConfigTypes;

namespace UltraWave_Suite.DomainGraphs
{
    /// <summary>
    /// The data of the graph window: the trend of a point's readings, and the time signal and
    /// spectrum of a reading's recording.
    /// </summary>
    public class DomainGraphBusinessLogic
    {
        #region Enums

        public enum DomainGraphs
        {
            None,
            TimeDomain,
            FreqDomain
        }

        #endregion

        #region Methods

        /// <summary>
        /// The point's readings, oldest first, with their values in the user's units, in the
        /// measurement range of the trending defaults: the most recent MostRecentCount, the days
        /// from DateFrom to DateTo, or all (when none is saved, and for the range from an event,
        /// whose date nothing here reads).
        /// </summary>
        public List<MeasurementBase> RetrieveTrend(int CategoryID)
        {
            try
            {
                List<MeasurementBase> Trend = new MeasurementBusinessLogic(CategoryID).RetrieveMeasurements(false, false, false, true);
                Dictionary<int, string> Defaults = new SysConfigBusinessLogic().RetrieveSystemSettings(SysConfigTypes.Static_Trending_Defaults);
                string Range, From, To;
                Defaults.TryGetValue((int)StaticTrendingDefaults.MeasurementRange, out Range);
                if (Range == "1" && Defaults.TryGetValue((int)StaticTrendingDefaults.MostRecentCount, out From))
                    Trend.RemoveRange(0, Math.Max(0, Trend.Count - int.Parse(From, CultureInfo.InvariantCulture)));
                else if (Range == "2" && Defaults.TryGetValue((int)StaticTrendingDefaults.DateFrom, out From) && Defaults.TryGetValue((int)StaticTrendingDefaults.DateTo, out To))
                    Trend.RemoveAll(m => m.MeasuredDateTime < DateTime.ParseExact(From, "yyyy-MM-dd", CultureInfo.InvariantCulture)
                        || m.MeasuredDateTime >= DateTime.ParseExact(To, "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(1));
                return Trend;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DomainGraphBusinessLogic", "RetrieveTrend(int CategoryID)");
            }
        }

        /// <summary>
        /// The saved line (trending defaults, main graph) of the value the trend plots for the
        /// sensor: the RMS of ultrasound, acoustic, LUBEsense and vibration sensors, the dry
        /// temperature of humidity sensors, the reading of the others; null when none is saved.
        /// </summary>
        public TrendingLineSetting RetrieveTrendLine(Sensor.Sensor TrendSensor)
        {
            if (TrendSensor == null)
                return null;
            StaticTrendingGraphSettings Line;
            switch (TrendSensor.SensorGroupType)
            {
                case SensorGroups.Accelerometer_Basic:
                case SensorGroups.Accelerometer_Extended:
                    Line = StaticTrendingGraphSettings.VibAccRMS;
                    break;
                case SensorGroups.Humidity_Temperature:
                    Line = StaticTrendingGraphSettings.HumDryTemp;
                    break;
                case SensorGroups.RPM:
                    Line = StaticTrendingGraphSettings.RPMValue;
                    break;
                case SensorGroups.Tempreture:
                    Line = StaticTrendingGraphSettings.TempValue;
                    break;
                case SensorGroups.MassFlow:
                    Line = StaticTrendingGraphSettings.MFLValue;
                    break;
                default:
                    Line = TrendSensor.IsLubeSense ? StaticTrendingGraphSettings.LubeSenseRMS : StaticTrendingGraphSettings.USRMS;
                    break;
            }
            string Value;
            return new SysConfigBusinessLogic().RetrieveSystemSettings(SysConfigTypes.Static_Trending_Graph_Settings).TryGetValue((int)Line, out Value)
                ? TrendingLineSetting.Parse(Value) : null;
        }

        /// <summary>
        /// The recording of the reading, or of the point's last reading when MeasurementID is
        /// null; null when there is none.
        /// </summary>
        public WaveFile RetrieveWaveFile(int CategoryID, int? MeasurementID)
        {
            try
            {
                MeasurementBusinessLogic Logic = new MeasurementBusinessLogic(CategoryID);
                return MeasurementID.HasValue ? Logic.RetrieveMeasurementWaveFile(MeasurementID.Value) : Logic.RetrieveLastMeasurementWaveFile();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DomainGraphBusinessLogic", "RetrieveWaveFile(int CategoryID, int? MeasurementID)");
            }
        }

        /// <summary>
        /// The time signal: seconds and the samples scaled to -1..1.
        /// </summary>
        public static void GetTimeSignal(WaveFile Wave, out double[] Seconds, out double[] Values)
        {
            Values = Wave.GetSamples();
            Seconds = new double[Values.Length];
            for (int i = 0; i < Values.Length; i++)
                Seconds[i] = i / (double)Wave.SampleRate;
        }

        /// <summary>
        /// The amplitude spectrum of the recording (Hann window, one-sided, amplitude of a sine
        /// at its frequency ~ its peak), from 0 Hz to half the sample rate.
        /// </summary>
        public static void GetSpectrum(WaveFile Wave, out double[] Frequencies, out double[] Amplitudes)
        {
            double[] Samples = Wave.GetSamples();
            Complex[] Buffer = new Complex[Samples.Length];
            double WindowSum = 0;
            for (int i = 0; i < Samples.Length; i++)
            {
                double w = Samples.Length > 1 ? 0.5 - 0.5 * Math.Cos(2 * Math.PI * i / (Samples.Length - 1)) : 1;
                WindowSum += w;
                Buffer[i] = new Complex(Samples[i] * w, 0);
            }
            Fourier.Forward(Buffer, FourierOptions.NoScaling);
            int Count = Samples.Length / 2 + 1;
            Frequencies = new double[Count];
            Amplitudes = new double[Count];
            for (int i = 0; i < Count; i++)
            {
                Frequencies[i] = i * Wave.SampleRate / (double)Samples.Length;
                Amplitudes[i] = (i == 0 ? 1 : 2) * Buffer[i].Magnitude / WindowSum;
            }
        }

        #endregion
    }
}
