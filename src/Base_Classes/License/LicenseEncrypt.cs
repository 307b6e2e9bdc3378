/*
 * Derives a numeric hardware code from WMI data and checks licence numbers against a serial number
 * and that code. GenerateHardwareCode tries several machine identifiers in turn until one yields
 * text. It combines seven hex digits of that text with seven of the C: volume serial and returns
 * the result through an out parameter. Each Verify method copies the serial, scrambles it with its
 * own private Shake variant keyed by the hardware code, and compares the result modulo
 * 1,000,000,000 with the licence number. The class keeps no state between calls, so the methods
 * can be called in any order.
 */
using System;
using System.Management;

namespace UltraWave_Suite.Base_Classes.License
{
    class LicenseEncrypt
    {
        public LicenseEncrypt()
        {
        }

        // hardware code generation
        public void GenerateHardwareCode(out int hwc)
        {
            // cpuInfo collects the first identifier found, and each later fallback runs only while
            // it is still empty. The order of the blocks below therefore sets the priority:
            // processor ID, then system product UUID, then baseboard serial numbers, then a
            // network adapter MAC address.
            string cpuInfo = string.Empty;
            string hddInfo = string.Empty;

            // Only the first processor instance is read, because the loop breaks after it either
            // way; a null ProcessorID leaves cpuInfo empty for the next fallback.
            ManagementClass managClass = new ManagementClass("win32_processor");
            ManagementObjectCollection managCollection = managClass.GetInstances();

            foreach (ManagementObject managObj in managCollection)
            {
                if (managObj.Properties["processorID"].Value == null)
                    break;

                cpuInfo = managObj.Properties["processorID"].Value.ToString();

                break;
            }

            // The WMI class and collection are disposed here because the same variables are
            // reassigned by the UUID fallback below.
            if (managClass != null)
                managClass.Dispose();
            if (managCollection != null)
                managCollection.Dispose();

            
            if (cpuInfo == string.Empty)
            {
                // In case of Multiple Cores its possible that the ProcessorId is not found, so we do a second try
                managClass = new ManagementClass("Win32_ComputerSystemProduct");
                managCollection = managClass.GetInstances();

                foreach (ManagementObject managObj in managCollection)
                {
                    // Same rule as the processor step: only the first instance counts, and a null
                    // UUID leaves cpuInfo empty.
                    if (managObj.Properties["UUID"].Value == null)
                        break;

                    cpuInfo = managObj.Properties["UUID"].Value.ToString();
                    break;
                }
                if (managClass != null)
                    managClass.Dispose();
                if (managCollection != null)
                    managCollection.Dispose();
            }


            if (cpuInfo == string.Empty)
            {
                // In case of problems with processorID, then as second the Mainboardserial number will be checked
                ManagementObjectSearcher mo = new ManagementObjectSearcher("Select * From Win32_BaseBoard");

                // Unlike the earlier steps, the serial numbers of all baseboard instances are
                // appended, so several boards give one concatenated string.
                foreach (ManagementObject managObj in mo.Get())
                {
                    cpuInfo += managObj["SerialNumber"].ToString();
                }
            }

            if (cpuInfo == string.Empty)
            {
                // In case of problems with processorID and Mainboardserial number, then as 3nd the macadress will be checked

                cpuInfo = identifier("Win32_NetworkAdapterConfiguration", "MACAddress");
                // Colons are removed so the string starts with hex digits that the base-16
                // conversion below can parse; identifier returns an empty string when no adapter
                // reports a MAC address.
                cpuInfo = cpuInfo.Replace(":", "");
            }

            // The volume serial is taken from drive C: whichever identifier ended up in cpuInfo,
            // and only its first seven characters are used.
            string drive = "C";
            ManagementObject dsk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + drive + @":""");
            dsk.Get();
            hddInfo = dsk["VolumeSerialNumber"].ToString();

            int cor, des, mer;
            // Only the first seven characters of each identifier are parsed as hex, so each value
            // lies between 0 and 0x0FFFFFFF and fits a positive int. Text shorter than seven
            // characters makes Substring throw, and a non-hex character makes Convert.ToInt32
            // throw; either exception leaves this method.
            cor = Convert.ToInt32(cpuInfo.Substring(0, 7), 16);
            des = Convert.ToInt32(hddInfo.Substring(0, 7), 16);
            // Example: cpuInfo starting "0000010" gives 16 and hddInfo starting "0000011" gives
            // 17, so Shake returns 16 ^ 17 = 1 and hwc becomes 1 % 1000000000 = 1. Both inputs are
            // below 2^28, so their XOR is too, and the modulo leaves the value unchanged here.
            mer = Shake(cor, des);
            hwc = mer % 1000000000;
        }

        /// <summary>
        /// Returns the property of the first instance whose value converts to text. An instance
        /// whose ToString throws, for example on a null value, is skipped by the empty catch, and
        /// an empty string is returned when no instance succeeds.
        /// </summary>
        static string identifier(string wmiClass, string wmiProperty)
        {
            string result = "";
            System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementObject mo in moc)
            {
                if (result == "")
                {
                    // Only get the first one
                    try
                    {
                        result = mo[wmiProperty].ToString();

                        break;
                    }
                    catch
                    {
                    }
                }

            }

            return result;
        }


        // licence verifikation
        public bool VerifyDealerLicenceCode(int serialNr, int hwc, int licence)
        {
            // Every Verify method follows this pattern and differs only in the Shake variant it
            // calls. The serial is the seed and the hardware code the key; because the Shake
            // result is made non-negative, the modulo keeps its last nine decimal digits. Example:
            // a Shake result of 1234567890 gives 234567890, which the licence must equal exactly.
            int hw = serialNr;
            ShakeDealer(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyStaticLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            // Static licence numbers are checked with ShakeTrending.
            ShakeTrending(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyStaticKMUSLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            // Static KMUS licence numbers are checked with ShakeTrendingKMUS.
            ShakeTrendingKMUS(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyDynamicLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            // Dynamic licence numbers are checked with ShakeAnalysis.
            ShakeAnalysis(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyDynamicKMUSLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            // Dynamic KMUS licence numbers are checked with ShakeAnalysisKMUS.
            ShakeAnalysisKMUS(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyDevelopmentLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            ShakeDevelopment(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyStaticNetworkLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            ShakeStaticNetwork(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyStaticNetworkKMUSLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            ShakeStaticNetworkKMUS(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyDynamicNetworkLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            ShakeDynamicNetwork(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        public bool VerifyDynamicNetworkKMUSLicenceCode(int serialNr, int hwc, int licence)
        {
            int hw = serialNr;
            ShakeDynamicNetworkKMUS(ref hw, hwc);
            if ((hw % 1000000000) == licence)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Runs a feedback shift register over the seed. Each round XORs six tap bits (5, 9, 7, 20,
        /// 11, 17), shifts left one place and puts the XOR into bit 0. The bit leaving bit 31 is
        /// lost, and bit 0 is zero after the shift, so adding k7 never carries.
        /// </summary>
        private void ShakeDealer(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4, k5, k6, k7;
            for (int i = 0; i < 10; i++)
            {
                k1 = (tmp >> 5) & 0x01;
                k2 = (tmp >> 9) & 0x01;
                k3 = (tmp >> 7) & 0x01;
                k4 = (tmp >> 20) & 0x01;
                k5 = (tmp >> 11) & 0x01;
                k6 = (tmp >> 17) & 0x01;
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            // The second ten rounds XOR each tap with the same bit of key1. Because key1 never
            // changes, the parity of its six tap bits is the same in every round, so these rounds
            // equal the plain rounds with the feedback bit inverted whenever that parity is odd.
            for (int i = 0; i < 10; i++)
            {
                k1 = ((tmp >> 5) & 0x01) ^ ((key1 >> 5) & 0x01);
                k2 = ((tmp >> 9) & 0x01) ^ ((key1 >> 9) & 0x01);
                k3 = ((tmp >> 7) & 0x01) ^ ((key1 >> 7) & 0x01);
                k4 = ((tmp >> 20) & 0x01) ^ ((key1 >> 20) & 0x01);
                k5 = ((tmp >> 11) & 0x01) ^ ((key1 >> 11) & 0x01);
                k6 = ((tmp >> 17) & 0x01) ^ ((key1 >> 17) & 0x01);
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            // After 20 single-bit shifts, bits 20 to 31 hold the seed's original bits 0 to 11 and
            // the low 20 bits are feedback. Math.Abs makes the value non-negative for the caller's
            // modulo.
            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// Same two-phase scheme as ShakeDealer with taps 25, 2, 16, 11, 7 and 20 and twelve rounds
        /// per phase. That makes 24 shifts in all, so only the seed's low 8 bits survive in place,
        /// at bits 24 to 31.
        /// </summary>
        private void ShakeTrending(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4, k5, k6, k7;
            for (int i = 0; i < 12; i++)
            {
                k1 = (tmp >> 25) & 0x01;
                k2 = (tmp >> 2) & 0x01;
                k3 = (tmp >> 16) & 0x01;
                k4 = (tmp >> 11) & 0x01;
                k5 = (tmp >> 7) & 0x01;
                k6 = (tmp >> 20) & 0x01;
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            for (int i = 0; i < 12; i++)
            {
                k1 = ((tmp >> 25) & 0x01) ^ ((key1 >> 25) & 0x01);
                k2 = ((tmp >> 2) & 0x01) ^ ((key1 >> 2) & 0x01);
                k3 = ((tmp >> 16) & 0x01) ^ ((key1 >> 16) & 0x01);
                k4 = ((tmp >> 11) & 0x01) ^ ((key1 >> 11) & 0x01);
                k5 = ((tmp >> 7) & 0x01) ^ ((key1 >> 7) & 0x01);
                k6 = ((tmp >> 20) & 0x01) ^ ((key1 >> 20) & 0x01);
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// Seven plain rounds with seven taps (28, 12, 23, 14, 7, 5, 22) are followed by seven
        /// keyed rounds, each of which appends six bits instead of one.
        /// </summary>
        private void ShakeTrendingKMUS(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4, k5, k6, k7;

            for (int i = 0; i < 7; i++)
            {
                k1 = (tmp >> 28) & 0x01;
                k2 = (tmp >> 12) & 0x01;
                k3 = (tmp >> 23) & 0x01;
                k4 = (tmp >> 14) & 0x01;
                k5 = (tmp >> 7) & 0x01;
                k6 = (tmp >> 5) & 0x01;
                k7 = (tmp >> 22) & 0x01;
                // k7 first holds tap bit 22 and is then overwritten with the parity of all seven
                // taps.
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6 ^ k7;

                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            // permutation 
            for (int i = 0; i < 7; i++)
            {
                // In round i the key bits are read i places above the matching tmp taps, so the
                // key's influence moves each round. C# masks an int shift count to its low five
                // bits, so 28 + 4 = 32 reads key bit 0 and 28 + 6 = 34 reads key bit 2.
                k1 = ((tmp >> 28) & 0x01) ^ ((key1 >> (28 + i)) & 0x01);
                k2 = ((tmp >> 12) & 0x01) ^ ((key1 >> (12 + i)) & 0x01);
                k3 = ((tmp >> 23) & 0x01) ^ ((key1 >> (23 + i)) & 0x01);
                k4 = ((tmp >> 14) & 0x01) ^ ((key1 >> (14 + i)) & 0x01);
                k5 = ((tmp >> 7) & 0x01) ^ ((key1 >> (7 + i)) & 0x01);
                k6 = ((tmp >> 5) & 0x01) ^ ((key1 >> (5 + i)) & 0x01);

                // All six bits are computed from tmp before any of these shifts and are then
                // appended in order k1 to k6, moving tmp six places per round. With 7 + 42 = 49
                // shifts in total, none of the seed's original bits remain in place, and the seed
                // affects the result only through the bits generated from it.
                tmp <<= 0x01;
                tmp = tmp + k1;
                tmp <<= 0x01;
                tmp = tmp + k2;
                tmp <<= 0x01;
                tmp = tmp + k3;
                tmp <<= 0x01;
                tmp = tmp + k4;
                tmp <<= 0x01;
                tmp = tmp + k5;
                tmp <<= 0x01;
                tmp = tmp + k6;
            }

            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// Same two-phase scheme as ShakeDealer with taps 13, 4, 20, 8, 7 and 15 and fifteen rounds
        /// per phase. After 30 shifts only seed bits 0 and 1 remain, at bits 30 and 31.
        /// </summary>
        private void ShakeAnalysis(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4, k5, k6, k7;
            for (int i = 0; i < 15; i++)
            {
                k1 = (tmp >> 13) & 0x01;
                k2 = (tmp >> 4) & 0x01;
                k3 = (tmp >> 20) & 0x01;
                k4 = (tmp >> 8) & 0x01;
                k5 = (tmp >> 7) & 0x01;
                k6 = (tmp >> 15) & 0x01;
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            for (int i = 0; i < 15; i++)
            {
                k1 = ((tmp >> 13) & 0x01) ^ ((key1 >> 13) & 0x01);
                k2 = ((tmp >> 4) & 0x01) ^ ((key1 >> 4) & 0x01);
                k3 = ((tmp >> 20) & 0x01) ^ ((key1 >> 20) & 0x01);
                k4 = ((tmp >> 8) & 0x01) ^ ((key1 >> 8) & 0x01);
                k5 = ((tmp >> 7) & 0x01) ^ ((key1 >> 7) & 0x01);
                k6 = ((tmp >> 15) & 0x01) ^ ((key1 >> 15) & 0x01);
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// Five plain rounds with seven taps (12, 4, 20, 8, 7, 15, 13) are followed by five keyed
        /// rounds of six appended bits each, 35 shifts in all.
        /// </summary>
        private void ShakeAnalysisKMUS(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4, k5, k6, k7;

            for (int i = 0; i < 5; i++)
            {
                k1 = (tmp >> 12) & 0x01;
                k2 = (tmp >> 4) & 0x01;
                k3 = (tmp >> 20) & 0x01;
                k4 = (tmp >> 8) & 0x01;
                k5 = (tmp >> 7) & 0x01;
                k6 = (tmp >> 15) & 0x01;
                // As in ShakeTrendingKMUS, k7 briefly holds tap bit 13 before it becomes the
                // parity of all seven taps.
                k7 = (tmp >> 13) & 0x01;
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6 ^ k7;

                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            // permutation 
            for (int i = 0; i < 5; i++)
            {
                // Key bits are offset by i as in ShakeTrendingKMUS; the highest position used here
                // is 20 + 4 = 24, so no shift count is masked.
                k1 = ((tmp >> 12) & 0x01) ^ ((key1 >> (12 + i)) & 0x01);
                k2 = ((tmp >> 4) & 0x01) ^ ((key1 >> (4 + i)) & 0x01);
                k3 = ((tmp >> 20) & 0x01) ^ ((key1 >> (20 + i)) & 0x01);
                k4 = ((tmp >> 8) & 0x01) ^ ((key1 >> (8 + i)) & 0x01);
                k5 = ((tmp >> 7) & 0x01) ^ ((key1 >> (7 + i)) & 0x01);
                k6 = ((tmp >> 15) & 0x01) ^ ((key1 >> (15 + i)) & 0x01);

                tmp <<= 0x01;
                tmp = tmp + k1;
                tmp <<= 0x01;
                tmp = tmp + k2;
                tmp <<= 0x01;
                tmp = tmp + k3;
                tmp <<= 0x01;
                tmp = tmp + k4;
                tmp <<= 0x01;
                tmp = tmp + k5;
                tmp <<= 0x01;
                tmp = tmp + k6;
            }

            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// A lighter variant with three taps (18, 12, 7) and seven rounds per phase. After 14
        /// shifts, bits 14 to 31 still hold seed bits 0 to 17.
        /// </summary>
        private void ShakeDevelopment(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4;
            for (int i = 0; i < 7; i++)
            {
                k1 = (tmp >> 18) & 0x01;
                k2 = (tmp >> 12) & 0x01;
                k3 = (tmp >> 7) & 0x01;
                k4 = k1 ^ k2 ^ k3;
                tmp <<= 0x01;
                tmp = tmp + k4;
            }

            for (int i = 0; i < 7; i++)
            {
                k1 = ((tmp >> 18) & 0x01) ^ ((key1 >> 18) & 0x01);
                k2 = ((tmp >> 12) & 0x01) ^ ((key1 >> 12) & 0x01);
                k3 = ((tmp >> 7) & 0x01) ^ ((key1 >> 7) & 0x01);
                k4 = k1 ^ k2 ^ k3;
                tmp <<= 0x01;
                tmp = tmp + k4;
            }

            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// Same two-phase scheme as ShakeDealer with taps 24, 3, 15, 12, 6 and 21 and eight rounds
        /// per phase. After 16 shifts, bits 16 to 31 hold seed bits 0 to 15.
        /// </summary>
        private void ShakeStaticNetwork(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4, k5, k6, k7;
            for (int i = 0; i < 8; i++)
            {
                k1 = (tmp >> 24) & 0x01;
                k2 = (tmp >> 3) & 0x01;
                k3 = (tmp >> 15) & 0x01;
                k4 = (tmp >> 12) & 0x01;
                k5 = (tmp >> 6) & 0x01;
                k6 = (tmp >> 21) & 0x01;
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            for (int i = 0; i < 8; i++)
            {
                k1 = ((tmp >> 24) & 0x01) ^ ((key1 >> 24) & 0x01);
                k2 = ((tmp >> 3) & 0x01) ^ ((key1 >> 3) & 0x01);
                k3 = ((tmp >> 15) & 0x01) ^ ((key1 >> 15) & 0x01);
                k4 = ((tmp >> 12) & 0x01) ^ ((key1 >> 12) & 0x01);
                k5 = ((tmp >> 6) & 0x01) ^ ((key1 >> 6) & 0x01);
                k6 = ((tmp >> 21) & 0x01) ^ ((key1 >> 21) & 0x01);
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// Six plain rounds over six taps (7, 1, 4, 13, 5, 22) are followed by six keyed rounds of
        /// six appended bits each, 42 shifts in all. Here k7 is only the parity, not a seventh tap.
        /// </summary>
        private void ShakeStaticNetworkKMUS(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4, k5, k6, k7;

            for (int i = 0; i < 6; i++)
            {
                k1 = (tmp >> 7) & 0x01;
                k2 = (tmp >> 1) & 0x01;
                k3 = (tmp >> 4) & 0x01;
                k4 = (tmp >> 13) & 0x01;
                k5 = (tmp >> 5) & 0x01;
                k6 = (tmp >> 22) & 0x01;
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6 ;

                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            // permutation 
            for (int i = 0; i < 6; i++)
            {
                // Key positions run up to 22 + 5 = 27, so every shift count stays below 32.
                k1 = ((tmp >> 7) & 0x01) ^ ((key1 >> (7 + i)) & 0x01);
                k2 = ((tmp >> 1) & 0x01) ^ ((key1 >> (1 + i)) & 0x01);
                k3 = ((tmp >> 4) & 0x01) ^ ((key1 >> (4 + i)) & 0x01);
                k4 = ((tmp >> 13) & 0x01) ^ ((key1 >> (13 + i)) & 0x01);
                k5 = ((tmp >> 5) & 0x01) ^ ((key1 >> (5 + i)) & 0x01);
                k6 = ((tmp >> 22) & 0x01) ^ ((key1 >> (22 + i)) & 0x01);

                tmp <<= 0x01;
                tmp = tmp + k1;
                tmp <<= 0x01;
                tmp = tmp + k2;
                tmp <<= 0x01;
                tmp = tmp + k3;
                tmp <<= 0x01;
                tmp = tmp + k4;
                tmp <<= 0x01;
                tmp = tmp + k5;
                tmp <<= 0x01;
                tmp = tmp + k6;
            }

            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// Same two-phase scheme as ShakeDealer with taps 23, 4, 14, 13, 5 and 22 and nine rounds
        /// per phase. After 18 shifts, bits 18 to 31 hold seed bits 0 to 13.
        /// </summary>
        private void ShakeDynamicNetwork(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4,k5,k6,k7;
            for (int i = 0; i < 9; i++)
            {
                k1 = (tmp >> 23) & 0x01;
                k2 = (tmp >> 4) & 0x01;
                k3 = (tmp >> 14) & 0x01;
                k4 = (tmp >> 13) & 0x01;
                k5 = (tmp >> 5) & 0x01;
                k6 = (tmp >> 22) & 0x01;
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            for (int i = 0; i < 9; i++)
            {
                k1 = ((tmp >> 23) & 0x01) ^ ((key1 >> 23) & 0x01);
                k2 = ((tmp >> 4) & 0x01) ^ ((key1 >> 4) & 0x01);
                k3 = ((tmp >> 14) & 0x01) ^ ((key1 >> 14) & 0x01);
                k4 = ((tmp >> 13) & 0x01) ^ ((key1 >> 13) & 0x01);
                k5 = ((tmp >> 5) & 0x01) ^ ((key1 >> 5) & 0x01);
                k6 = ((tmp >> 22) & 0x01) ^ ((key1 >> 22) & 0x01);
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;
                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            seed = Math.Abs(tmp);
        }

        /// <summary>
        /// Uses the same six taps as ShakeDynamicNetwork, but with six plain rounds and then six
        /// keyed rounds of six appended bits each.
        /// </summary>
        private void ShakeDynamicNetworkKMUS(ref int seed, int key1)
        {
            int tmp = seed;
            int k1, k2, k3, k4, k5, k6, k7;

            for (int i = 0; i < 6; i++)
            {
                k1 = (tmp >> 23) & 0x01;
                k2 = (tmp >> 4) & 0x01;
                k3 = (tmp >> 14) & 0x01;
                k4 = (tmp >> 13) & 0x01;
                k5 = (tmp >> 5) & 0x01;
                k6 = (tmp >> 22) & 0x01;
                k7 = k1 ^ k2 ^ k3 ^ k4 ^ k5 ^ k6;

                tmp <<= 0x01;
                tmp = tmp + k7;
            }

            // permutation 
            for (int i = 0; i < 6; i++)
            {
                // Key positions run up to 23 + 5 = 28, so every shift count stays below 32.
                k1 = ((tmp >> 23) & 0x01) ^ ((key1 >> (23 + i)) & 0x01);
                k2 = ((tmp >> 4) & 0x01) ^ ((key1 >> (4 + i)) & 0x01);
                k3 = ((tmp >> 14) & 0x01) ^ ((key1 >> (14 + i)) & 0x01);
                k4 = ((tmp >> 13) & 0x01) ^ ((key1 >> (13 + i)) & 0x01);
                k5 = ((tmp >> 5) & 0x01) ^ ((key1 >> (5 + i)) & 0x01);
                k6 = ((tmp >> 22) & 0x01) ^ ((key1 >> (22 + i)) & 0x01);

                tmp <<= 0x01;
                tmp = tmp + k1;
                tmp <<= 0x01;
                tmp = tmp + k2;
                tmp <<= 0x01;
                tmp = tmp + k3;
                tmp <<= 0x01;
                tmp = tmp + k4;
                tmp <<= 0x01;
                tmp = tmp + k5;
                tmp <<= 0x01;
                tmp = tmp + k6;
            }

            seed = Math.Abs(tmp);
        }

        // 32 bit shake method
        private int Shake(int key1, int key2)
        {
            // Math.Abs leaves the non-negative values passed by GenerateHardwareCode unchanged, so
            // there the result is a plain XOR.
            return Math.Abs(key1 ^ key2);
        }
    }
}

namespace UltraWave_Suite.Base_Classes.License
{
    /// <summary>
    /// The licence re-check's name for the same hardware code and licence-code verifiers.
    /// </summary>
    class LicenseEncryptRecheck : LicenseEncrypt
    {
    }
}
