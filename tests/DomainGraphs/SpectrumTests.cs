/*
 * Builds a wave from a 440 Hz sine, takes its spectrum and checks the top bin, the peak frequency
 * and the peak amplitude.
 */
using System;
using UltraWave_Suite.DomainGraphs;
using UltraWave_Suite.Measurement;
using Suite.Tests.Measurement;
using Xunit;

namespace Suite.Tests.DomainGraphs
{
    public class SpectrumTests
    {
        [Fact]
        public void TheSpectrumOfASineRecordingPeaksAtItsFrequency()
        {
            WaveFile wave = new WaveFile(WaveFileTests.SineWave(440, 8000, 8000), "sine.wav", 1);
            double[] frequencies, amplitudes;
            DomainGraphBusinessLogic.GetSpectrum(wave, out frequencies, out amplitudes);

            int peak = 0;
            // Keeps the first largest amplitude.
            for (int i = 1; i < amplitudes.Length; i++)
                if (amplitudes[i] > amplitudes[peak]) peak = i;
            Assert.Equal(4000, frequencies[frequencies.Length - 1], 6);
            Assert.Equal(440, frequencies[peak], 6);
            // 20000/32768 is about 0.6104, checked to two decimals.
            Assert.Equal(20000 / 32768.0, amplitudes[peak], 2);
        }
    }
}
