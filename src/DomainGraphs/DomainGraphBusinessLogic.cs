using System;
using System.Collections.Generic;
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;
using UltraWave_Suite.Measurement;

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
        /// The point's readings, oldest first, with their values in the user's units.
        /// </summary>
        public List<MeasurementBase> RetrieveTrend(int CategoryID)
        {
            try
            {
                return new MeasurementBusinessLogic(CategoryID).RetrieveMeasurements(false, false, false, true);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DomainGraphBusinessLogic", "RetrieveTrend(int CategoryID)");
            }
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
