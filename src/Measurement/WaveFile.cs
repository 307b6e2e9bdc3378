/*
 * Holds a recording as RIFF/PCM wave bytes and converts it to and from FLAC. The constructors that
 * take data all end in the WaveData setter. Bare samples and decoded FLAC are first wrapped in a
 * 44-byte header by BuildWave. The setter's ReadHeader fills SampleRate, BitsPerSample,
 * NumberOfSamples, the channel count and the data offset. GetSamples, Compress and IsValid then
 * read samples through that offset, so they depend on WaveData having been set with a readable PCM
 * header. Compress builds FlacData with a BitWriter, and DecodeFlac reads such a stream back with
 * a BitReader.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace UltraWave_Suite.Measurement
{
    /// <summary>
    /// The sound recording of an extended reading: a PCM wave file. The database keeps it either
    /// as the wave file itself or, once compressed, as FLAC (FlacData). The FLAC written here is
    /// the format's plainest valid form: a STREAMINFO block and frames of verbatim subframes.
    /// </summary>
    public class WaveFile
    {
        #region Private Fields

        /// <summary>
        /// Samples per channel in each FLAC frame, written as both the minimum and the maximum
        /// block size; the last frame holds the remainder, e.g. 10000 samples give frames of 4096,
        /// 4096 and 1808.
        /// </summary>
        private const int FlacBlockSize = 4096;

        private byte[] _WaveData = null;
        private byte[] _FlacData = null;
        /// <summary>
        /// Created on demand by WaveFileStream over _WaveData and set to null whenever WaveData is
        /// replaced or cleared, so a new array gets a new stream.
        /// </summary>
        private MemoryStream _WaveFileStream = null;
        /// <summary>
        /// Channel count from the fmt chunk or from STREAMINFO; GetSamples, Compress and
        /// ReadHeader's sample count use it to step over interleaved samples.
        /// </summary>
        private int _Channels = 1;

        #endregion

        #region Constructors

        public WaveFile()
        {
        }

        /// <summary>
        /// A recording read from a file on disk.
        /// </summary>
        public WaveFile(string FilePath, int CategoryID)
            : this(File.ReadAllBytes(FilePath), Path.GetFileName(FilePath), CategoryID)
        {
        }

        /// <summary>
        /// A recording from the bytes of a wave file.
        /// </summary>
        public WaveFile(byte[] Data, string Name, int CategoryID)
        {
            this.WaveFileName = Name;
            this.CategoryID = CategoryID;
            // Set last: the setter parses the header and replaces SampleRate and BitsPerSample
            // when it finds a PCM fmt chunk.
            this.WaveData = Data;
        }

        /// <summary>
        /// A recording as the database keeps it: FLAC when Compressed, else the wave file (or its
        /// bare samples, of the given bits and rate).
        /// </summary>
        public WaveFile(byte[] Data, int BitsPerSample, int SampleRate, int CategoryID, bool Compressed)
        {
            this.CategoryID = CategoryID;
            // These two values only shape the header for bare samples; on the FLAC and RIFF paths
            // they are replaced by the values read from the stream's own header.
            this.BitsPerSample = BitsPerSample;
            this.SampleRate = SampleRate;
            if (Compressed)
            {
                _FlacData = Data;
                // DecodeFlac throws InvalidDataException on streams it cannot read, so this
                // constructor can throw for compressed data.
                DecodeFlac(Data);
            }
            else if (Data.Length >= 12 && Encoding.ASCII.GetString(Data, 0, 4) == "RIFF")
            {
                this.WaveData = Data;
            }
            else
            {
                // Headerless data is taken as mono, and the sample count rounds down: 1001 bytes
                // at 16 bits give 500 samples and 1000 bytes of data.
                int bytesPerSample = (BitsPerSample + 7) / 8;
                BuildWave(Data, 1, SampleRate, BitsPerSample, bytesPerSample > 0 ? Data.Length / bytesPerSample : 0);
            }
        }

        #endregion

        #region Properties

        public int? WaveFileID { get; set; }

        public int? MeasurementID { get; set; }

        public int? CategoryID { get; set; }

        public string WaveFileName { get; set; }

        public int SampleRate { get; set; }

        /// <summary>
        /// Samples per channel.
        /// </summary>
        public int NumberOfSamples { get; set; }

        public int BitsPerSample { get; set; }

        /// <summary>
        /// The bytes of the wave file (RIFF). Setting them reads the format from the header.
        /// </summary>
        public byte[] WaveData
        {
            get { return _WaveData; }
            set
            {
                _WaveData = value;
                _WaveFileStream = null;
                // ReadHeader first resets the data offset to 0, so a non-RIFF or non-PCM array
                // makes IsValid false rather than leaving an offset into the old data.
                if (value != null) ReadHeader();
            }
        }

        /// <summary>
        /// The recording as FLAC: set by Compress, or by loading a compressed recording.
        /// </summary>
        [XmlIgnore]
        public byte[] FlacData
        {
            get { return _FlacData; }
        }

        /// <summary>
        /// The wave file as a stream, to copy it out.
        /// </summary>
        [XmlIgnore]
        public Stream WaveFileStream
        {
            get
            {
                // MemoryStream(byte[], false) wraps the same array read-only; it is cached until
                // WaveData changes or the data is cleared.
                if (_WaveFileStream == null && _WaveData != null)
                    _WaveFileStream = new MemoryStream(_WaveData, false);
                return _WaveFileStream;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A recording is valid when it is a PCM wave file with samples in it.
        /// </summary>
        public bool IsValid()
        {
            try
            {
                // A data offset above zero is set only when ReadHeader found a PCM fmt chunk
                // followed by a data chunk.
                return _WaveData != null && _DataOffset > 0 && SampleRate > 0 && BitsPerSample > 0 && NumberOfSamples > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Drops the samples and keeps the description (name, format, ids).
        /// </summary>
        public void ClearWaveData()
        {
            // The stream reference is dropped without disposing it; Close disposes it first. The
            // format properties and ids stay.
            _WaveData = null;
            _FlacData = null;
            _WaveFileStream = null;
        }

        /// <summary>
        /// Releases the stream and the samples.
        /// </summary>
        public void Close()
        {
            if (_WaveFileStream != null) _WaveFileStream.Dispose();
            ClearWaveData();
        }

        /// <summary>
        /// The samples of the first channel, scaled to -1..1.
        /// </summary>
        public double[] GetSamples()
        {
            // NumberOfSamples counts samples per channel, so the result has one value per
            // interleaved frame.
            double[] samples = new double[NumberOfSamples];
            int bytesPerSample = (BitsPerSample + 7) / 8;
            // The divisor is half the range of the stored byte width: 16-bit gives 32768, so
            // -32768 maps to -1.0 and 32767 to just under 1.
            double full = Math.Pow(2, bytesPerSample * 8 - 1);
            for (int i = 0; i < NumberOfSamples; i++)
                samples[i] = ReadSample(_DataOffset + i * _Channels * bytesPerSample, bytesPerSample) / full;
            return samples;
        }

        /// <summary>
        /// Encodes the samples as FLAC into FlacData.
        /// </summary>
        public void Compress()
        {
            try
            {
                // Samples are encoded at their stored byte width, so 12-bit audio held in 2 bytes
                // is written as 16-bit FLAC.
                int bytesPerSample = (BitsPerSample + 7) / 8;
                int bits = bytesPerSample * 8;
                BitWriter w = new BitWriter();
                w.WriteBytes(Encoding.ASCII.GetBytes("fLaC"));
                // STREAMINFO, the only (so last) metadata block; frame sizes and MD5 unknown (0).
                w.Write(1, 1); w.Write(0, 7); w.Write(34, 24);
                w.Write(FlacBlockSize, 16); w.Write(FlacBlockSize, 16);
                w.Write(0, 24); w.Write(0, 24);
                // The sample rate takes 20 bits, channels-1 takes 3 bits (up to 8 channels), and
                // bits-1 takes 5 bits.
                w.Write(SampleRate, 20); w.Write(_Channels - 1, 3); w.Write(bits - 1, 5);
                // Total samples per channel in 36 bits; with zero samples the loop below writes no
                // frames, only this header.
                w.Write((ulong)NumberOfSamples, 36);
                for (int i = 0; i < 16; i++) w.Write(0, 8);

                long frameNumber = 0;
                for (int start = 0; start < NumberOfSamples; start += FlacBlockSize, frameNumber++)
                {
                    int count = Math.Min(FlacBlockSize, NumberOfSamples - start);
                    // Byte offset of the frame start. Every earlier frame ends with Align and a
                    // 16-bit CRC, so this header begins on a byte boundary and both CRCs can cover
                    // whole bytes from here.
                    int frameStart = w.Length;
                    // Sync code, a reserved bit, and a fixed-blocksize strategy bit.
                    w.Write(0x3FFE, 14); w.Write(0, 1); w.Write(0, 1);
                    // block size: 16 bits at the end of the header; sample rate: from STREAMINFO
                    w.Write(7, 4); w.Write(0, 4);
                    // Channel assignment channels-1 means independent channels; then the sample
                    // size code and a reserved bit.
                    w.Write(_Channels - 1, 4); w.Write(SampleSizeCode(bits), 3); w.Write(0, 1);
                    // With fixed block sizes the header carries the frame number rather than a
                    // sample number.
                    WriteUtf8Number(w, frameNumber);
                    // Written as count-1 because block size code 7 announces a 16-bit value here,
                    // so the short final frame needs no special case.
                    w.Write(count - 1, 16);
                    // CRC-8 over the header from the sync code through the block size. The fields
                    // add up to 32 bits, plus 8 per coded-number byte, plus 16, so the header is
                    // whole bytes at this point.
                    w.Write(Crc8(w.Bytes, frameStart, w.Length - frameStart), 8);
                    for (int c = 0; c < _Channels; c++)
                    {
                        // verbatim subframe
                        w.Write(0, 1); w.Write(1, 6); w.Write(0, 1);
                        // Each channel's samples go out in turn, gathered from the interleaved
                        // wave data.
                        for (int i = 0; i < count; i++)
                        {
                            long s = ReadSample(_DataOffset + ((start + i) * _Channels + c) * bytesPerSample, bytesPerSample);
                            // The mask keeps the low bits of the two's complement value, e.g. -1
                            // at 16 bits is written as 0xFFFF; DecodeFlac sign-extends it back.
                            w.Write((ulong)s & ((1UL << bits) - 1), bits);
                        }
                    }
                    // Pads the frame to a byte boundary; the CRC-16 then covers everything from
                    // the sync code through the padding.
                    w.Align();
                    w.Write(Crc16(w.Bytes, frameStart, w.Length - frameStart), 16);
                }
                _FlacData = w.ToArray();
            }
            catch (Exception ex)
            {
                // Any exception is rethrown as SDTException with the original message and the
                // class and method names.
                throw new SDTException(ex.Message, "WaveFile", "Compress()");
            }
        }

        public override string ToString()
        {
            return " Wave File - " + WaveFileName + " (" + NumberOfSamples.ToString() + " samples, " + SampleRate.ToString() + " Hz, " + BitsPerSample.ToString() + " bits)";
        }

        #endregion

        #region Wave

        /// <summary>
        /// Byte offset of the first sample in _WaveData; 0 means no PCM data chunk was found.
        /// </summary>
        private int _DataOffset = 0;

        private void ReadHeader()
        {
            _DataOffset = 0;
            // An early return keeps the offset at 0 and leaves the format properties as they were.
            if (_WaveData.Length < 12 || Encoding.ASCII.GetString(_WaveData, 0, 4) != "RIFF" || Encoding.ASCII.GetString(_WaveData, 8, 4) != "WAVE")
                return;
            int pos = 12;
            bool hasFormat = false;
            // Chunks are walked in order. A data chunk counts only after fmt, since the sample
            // count needs the channel and bit values.
            while (pos + 8 <= _WaveData.Length)
            {
                string id = Encoding.ASCII.GetString(_WaveData, pos, 4);
                int size = BitConverter.ToInt32(_WaveData, pos + 4);
                if (id == "fmt ")
                {
                    // Format tag 1 is PCM; any other tag ends the parse with no data offset.
                    if (BitConverter.ToInt16(_WaveData, pos + 8) != 1) return;
                    _Channels = BitConverter.ToInt16(_WaveData, pos + 10);
                    SampleRate = BitConverter.ToInt32(_WaveData, pos + 12);
                    BitsPerSample = BitConverter.ToInt16(_WaveData, pos + 22);
                    hasFormat = true;
                }
                else if (id == "data" && hasFormat)
                {
                    // The declared size is clamped to the bytes actually present, so a truncated
                    // file yields the samples it holds.
                    size = Math.Min(size, _WaveData.Length - pos - 8);
                    _DataOffset = pos + 8;
                    // E.g. 8000 bytes of stereo 16-bit data give 8000 / (2 * 2) = 2000 samples per
                    // channel.
                    NumberOfSamples = size / (_Channels * ((BitsPerSample + 7) / 8));
                    return;
                }
                // Chunks are padded to even length, so an odd size skips one extra byte.
                pos += 8 + size + (size & 1);
            }
        }

        /// <summary>
        /// A signed sample (8-bit wave samples are unsigned and are centred here).
        /// </summary>
        private long ReadSample(int offset, int bytesPerSample)
        {
            // 8-bit wave samples 0..255 become -128..127.
            if (bytesPerSample == 1) return _WaveData[offset] - 128;
            long v = 0;
            // Bytes are little-endian, so the loop starts at the highest byte: 0x34, 0x12 gives
            // 0x1234.
            for (int b = bytesPerSample - 1; b >= 0; b--) v = (v << 8) | _WaveData[offset + b];
            int shift = 64 - bytesPerSample * 8;
            // Shifting up and arithmetically back sign-extends from the sample's top bit: 24-bit
            // 0xFFFFFF becomes -1.
            return (v << shift) >> shift;
        }

        /// <summary>
        /// Writes the 44-byte canonical header: the RIFF size is 36 plus the data length, and the
        /// fmt chunk is 16 bytes of PCM format whose byte rate and block align follow from rate,
        /// channels and width. Assigning WaveData at the end parses this header again, which sets
        /// the properties and the data offset.
        /// </summary>
        private void BuildWave(byte[] samples, int channels, int sampleRate, int bitsPerSample, int numberOfSamples)
        {
            int bytesPerSample = (bitsPerSample + 7) / 8;
            int dataLength = numberOfSamples * channels * bytesPerSample;
            MemoryStream ms = new MemoryStream(44 + dataLength);
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(Encoding.ASCII.GetBytes("RIFF")); bw.Write(36 + dataLength);
            bw.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); bw.Write(16);
            bw.Write((short)1); bw.Write((short)channels); bw.Write(sampleRate);
            bw.Write(sampleRate * channels * bytesPerSample); bw.Write((short)(channels * bytesPerSample)); bw.Write((short)bitsPerSample);
            bw.Write(Encoding.ASCII.GetBytes("data")); bw.Write(dataLength);
            // Copies exactly dataLength bytes, so trailing bytes short of a whole sample are left
            // out.
            bw.Write(samples, 0, dataLength);
            bw.Flush();
            this.WaveData = ms.ToArray();
        }

        #endregion

        #region FLAC

        private void DecodeFlac(byte[] flac)
        {
            // 42 bytes are the marker, the metadata block header (4) and the STREAMINFO body (34).
            if (flac.Length < 42 || Encoding.ASCII.GetString(flac, 0, 4) != "fLaC")
                throw new InvalidDataException("Not a FLAC stream.");
            BitReader r = new BitReader(flac, 4);
            int channels = 1, bits = 16, sampleRate = 0;
            long total = 0;
            bool last = false;
            // Metadata blocks are visited until one carries the last-block flag; only STREAMINFO
            // (type 0) is read, and the others are skipped by their length.
            while (!last)
            {
                last = r.Read(1) == 1;
                int type = (int)r.Read(7);
                int length = (int)r.Read(24);
                int next = r.Position + length;
                if (type == 0)
                {
                    // Block and frame size bounds are skipped, since each frame states its own
                    // size.
                    r.Read(16); r.Read(16); r.Read(24); r.Read(24);
                    sampleRate = (int)r.Read(20);
                    channels = (int)r.Read(3) + 1;
                    bits = (int)r.Read(5) + 1;
                    total = (long)r.Read(36);
                }
                // Jumps to the block end, which also skips the MD5 signature.
                r.Position = next;
            }
            int bytesPerSample = (bits + 7) / 8;
            // Interleaved little-endian samples at byte width: 2000 samples, 2 channels and 16
            // bits give 8000 bytes.
            byte[] pcm = new byte[total * channels * bytesPerSample];
            long written = 0;
            // Stops at the announced total or at the end of the data, whichever comes first.
            while (written < total && r.Position < flac.Length)
            {
                if (r.Read(14) != 0x3FFE) throw new InvalidDataException("FLAC frame sync not found.");
                // Reserved bit and blocking strategy bit.
                r.Read(2);
                int blockCode = (int)r.Read(4);
                int rateCode = (int)r.Read(4);
                int channelCode = (int)r.Read(4);
                r.Read(3); r.Read(1);
                // The frame or sample number is skipped; frames are placed in stream order.
                ReadUtf8Number(r);
                // For codes 6 and 7 this reads the extra block size bits, which come before the
                // extra rate bits in the header.
                int count = BlockSize(blockCode, r);
                // Rate codes 12 to 14 carry the rate at the end of the header; it is read past,
                // and the STREAMINFO rate is used.
                if (rateCode == 12) r.Read(8); else if (rateCode == 13 || rateCode == 14) r.Read(16);
                r.Read(8);
                // Only independent channel assignment, code channels-1, is decoded.
                if (channelCode + 1 != channels) throw new InvalidDataException("FLAC channel coding not supported.");
                for (int c = 0; c < channels; c++)
                {
                    r.Read(1);
                    // Type 0 is a constant subframe and type 1 verbatim; these are the two this
                    // reader handles, and they cover what Compress writes.
                    int subType = (int)r.Read(6);
                    if (r.Read(1) == 1) throw new InvalidDataException("FLAC wasted bits not supported.");
                    if (subType != 0 && subType != 1) throw new InvalidDataException("FLAC subframe type not supported.");
                    // A constant subframe stores one sample that repeats for the whole block.
                    long constant = subType == 0 ? SignExtend(r.Read(bits), bits) : 0;
                    for (int i = 0; i < count; i++)
                    {
                        long s = subType == 0 ? constant : SignExtend(r.Read(bits), bits);
                        // 8-bit output goes back to unsigned wave form, the reverse of ReadSample.
                        if (bytesPerSample == 1) s += 128;
                        long offset = ((written + i) * channels + c) * bytesPerSample;
                        for (int b = 0; b < bytesPerSample; b++) pcm[offset + b] = (byte)(s >> (8 * b));
                    }
                }
                // Skips the frame padding, then the CRC-16 footer.
                r.Align();
                r.Read(16);
                written += count;
            }
            _Channels = channels;
            BuildWave(pcm, channels, sampleRate, bits, (int)total);
        }

        /// <summary>
        /// Codes follow the FLAC block size table: 3 gives 576 &lt;&lt; 1 = 1152 and 12 gives 256
        /// &lt;&lt; 4 = 4096, while 6 and 7 read count-1 from the header. Code 0 throws.
        /// </summary>
        private static int BlockSize(int code, BitReader r)
        {
            if (code == 1) return 192;
            if (code >= 2 && code <= 5) return 576 << (code - 2);
            if (code == 6) return (int)r.Read(8) + 1;
            if (code == 7) return (int)r.Read(16) + 1;
            if (code >= 8) return 256 << (code - 8);
            throw new InvalidDataException("FLAC block size not supported.");
        }

        /// <summary>
        /// FLAC frame sample size codes for 8, 16 and 24 bits; code 0 tells a decoder to take the
        /// size from STREAMINFO.
        /// </summary>
        private static int SampleSizeCode(int bits)
        {
            switch (bits)
            {
                case 8: return 1;
                case 16: return 4;
                case 24: return 6;
                default: return 0;
            }
        }

        /// <summary>
        /// E.g. 16-bit 0xFFFF moved to the top and shifted back arithmetically becomes -1.
        /// </summary>
        private static long SignExtend(ulong v, int bits)
        {
            int shift = 64 - bits;
            return ((long)(v << shift)) >> shift;
        }

        /// <summary>
        /// UTF-8 style coding: below 128 is one byte; otherwise a lead byte with extra+1 high bits
        /// set, then extra continuation bytes of 6 bits each. E.g. 200 is below 1 &lt;&lt; 11, so
        /// extra is 1; the lead byte is 0xC0 | 3 = 0xC3, then 0x80 | 8 = 0x88.
        /// </summary>
        private static void WriteUtf8Number(BitWriter w, long n)
        {
            if (n < 0x80) { w.Write((ulong)n, 8); return; }
            int extra = 1;
            while (n >= (1L << (5 * extra + 6))) extra++;
            w.Write((ulong)((0xFF00 >> (extra + 1)) & 0xFF) | (ulong)(n >> (6 * extra)), 8);
            for (int i = extra - 1; i >= 0; i--) w.Write(0x80 | (ulong)((n >> (6 * i)) & 0x3F), 8);
        }

        /// <summary>
        /// Counts the lead byte's high one bits to learn the coded length and skips the
        /// continuation bytes: 0xC3 gives 2, so one more byte is read, and a byte below 0x80 gives
        /// 0.
        /// </summary>
        private static void ReadUtf8Number(BitReader r)
        {
            ulong first = r.Read(8);
            int extra = 0;
            while ((first & (0x80UL >> extra)) != 0) extra++;
            for (int i = 1; i < extra; i++) r.Read(8);
        }

        /// <summary>
        /// CRC-8 with polynomial 0x07 and a zero start, MSB first, as FLAC frame headers use.
        /// </summary>
        private static int Crc8(byte[] data, int start, int length)
        {
            int crc = 0;
            for (int i = start; i < start + length; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++) crc = ((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1) & 0xFF;
            }
            return crc;
        }

        /// <summary>
        /// CRC-16 with polynomial 0x8005 and a zero start, MSB first, the FLAC frame footer
        /// checksum.
        /// </summary>
        private static int Crc16(byte[] data, int start, int length)
        {
            int crc = 0;
            for (int i = start; i < start + length; i++)
            {
                crc ^= data[i] << 8;
                for (int b = 0; b < 8; b++) crc = ((crc & 0x8000) != 0 ? (crc << 1) ^ 0x8005 : crc << 1) & 0xFFFF;
            }
            return crc;
        }

        /// <summary>
        /// Writes bits, most significant first.
        /// </summary>
        private class BitWriter
        {
            /// <summary>
            /// Starts at 1 KB and doubles as needed. Unwritten bits stay zero, which Write relies
            /// on because it only ORs in ones.
            /// </summary>
            private byte[] _Bytes = new byte[1024];
            private long _BitCount = 0;

            /// <summary>
            /// The whole internal buffer, longer than the data, so callers pass explicit ranges as
            /// the CRC calls do.
            /// </summary>
            public byte[] Bytes { get { return _Bytes; } }

            /// <summary>
            /// Whole bytes written so far.
            /// </summary>
            public int Length { get { return (int)(_BitCount / 8); } }

            /// <summary>
            /// Writes the low `bits` bits of value, highest first; higher bits of value are
            /// ignored.
            /// </summary>
            public void Write(ulong value, int bits)
            {
                for (int i = bits - 1; i >= 0; i--)
                {
                    int index = (int)(_BitCount >> 3);
                    // One doubling is enough, since each step adds a single bit.
                    if (index >= _Bytes.Length) Array.Resize(ref _Bytes, _Bytes.Length * 2);
                    if (((value >> i) & 1) != 0) _Bytes[index] |= (byte)(0x80 >> (int)(_BitCount & 7));
                    _BitCount++;
                }
            }

            public void Write(int value, int bits)
            {
                // Casting through uint keeps a negative int as its 32-bit pattern instead of
                // sign-extending it to 64 bits.
                Write((ulong)(uint)value, bits);
            }

            public void WriteBytes(byte[] bytes)
            {
                foreach (byte b in bytes) Write(b, 8);
            }

            public void Align()
            {
                while ((_BitCount & 7) != 0) Write(0, 1);
            }

            public byte[] ToArray()
            {
                // Rounds up so a partly filled last byte is kept.
                byte[] result = new byte[(_BitCount + 7) / 8];
                Array.Copy(_Bytes, result, result.Length);
                return result;
            }
        }

        /// <summary>
        /// Reads bits, most significant first.
        /// </summary>
        private class BitReader
        {
            private readonly byte[] _Bytes;
            private long _Bit;

            public BitReader(byte[] bytes, int bytePosition)
            {
                _Bytes = bytes;
                // Reading past the array end throws IndexOutOfRangeException, which DecodeFlac
                // lets pass.
                _Bit = bytePosition * 8L;
            }

            /// <summary>
            /// Whole bytes: the getter drops a partial byte, and the setter lands on a byte
            /// boundary.
            /// </summary>
            public int Position
            {
                get { return (int)(_Bit / 8); }
                set { _Bit = value * 8L; }
            }

            public ulong Read(int bits)
            {
                ulong v = 0;
                for (int i = 0; i < bits; i++, _Bit++)
                    v = (v << 1) | (ulong)((_Bytes[_Bit >> 3] >> (7 - (int)(_Bit & 7))) & 1);
                return v;
            }

            public void Align()
            {
                // Rounds up to the next multiple of 8 bits; an aligned position stays as it is.
                _Bit = (_Bit + 7) & ~7L;
            }
        }

        #endregion
    }
}
