/*
 * Writes a minimal mono 16-bit PCM wave file in memory and checks that FLAC compression and
 * decoding give back the same bytes, and that a short array that is no wave file fails validation.
 */
using System;
using System.IO;
using UltraWave_Suite.Measurement;
using Xunit;

namespace Suite.Tests.Measurement
{
    public class WaveFileTests
    {
        /// <summary>
        /// A mono 16-bit PCM wave file of a sine.
        /// </summary>
        internal static byte[] SineWave(double Frequency, int SampleRate, int Count)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // The 44-byte header: RIFF size is the 36 header bytes after it plus the data, so
            // 10000 samples give 20036; byte rate is two bytes per sample times the rate.
            w.Write("RIFF".ToCharArray()); w.Write(36 + Count * 2);
            w.Write("WAVEfmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
            w.Write(SampleRate); w.Write(SampleRate * 2); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(Count * 2);
            for (int i = 0; i < Count; i++)
                w.Write((short)Math.Round(20000 * Math.Sin(2 * Math.PI * Frequency * i / SampleRate)));
            return ms.ToArray();
        }

        [Fact]
        public void CompressedRecordingLoadsBackWithTheSameSamples()
        {
            byte[] wav = SineWave(440, 8000, 10000);
            WaveFile original = new WaveFile(wav, "sine.wav", 1);
            Assert.True(original.IsValid());
            original.Compress();

            // Compressed data must begin with the FLAC stream marker.
            Assert.Equal("fLaC", System.Text.Encoding.ASCII.GetString(original.FlacData, 0, 4));
            WaveFile loaded = new WaveFile(original.FlacData, 16, 8000, 1, true);
            Assert.Equal(10000, loaded.NumberOfSamples);
            Assert.Equal(8000, loaded.SampleRate);
            Assert.Equal(wav, loaded.WaveData);
        }

        [Fact]
        public void AFileThatIsNoWaveIsNotValid()
        {
            Assert.False(new WaveFile(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 }, "x.wav", 1).IsValid());
        }
    }
}
