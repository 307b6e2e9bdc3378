/*
 * Periodically re-verifies the stored licence and asks the application to exit when no licence
 * type is valid. The licence flags, the serial and the timer are static, so every instance and the
 * static properties share one result. Each call to CheckForValidLicence clears the flags and sets
 * them again from stored data. The constructor schedules the first check ten minutes ahead on a
 * one-shot timer, and each check replaces that timer with a new one-shot timer, so checks repeat
 * until the timer is disposed.
 */
using System;
using System.Security.Cryptography;
using System.Threading;


namespace UltraWave_Suite.Base_Classes.License
{
    class LicenseLogicReCheck
    {
        /// <summary>
        /// Holds the serial from the last check that parsed one, and is set even when the hardware
        /// code then fails to match.
        /// </summary>
        private static int          m_serial = 0;
        /// <summary>
        /// Each flag holds the result of one Verify method from the last check; trending flags pair
        /// with the Static licence numbers and analysis flags with the Dynamic ones.
        /// </summary>
        private static bool         m_dealerLicence = false;
        private static bool         m_analysisLicence = false;
        private static bool         m_analysisKMUSLicence = false;
        private static bool         m_trendingLicence = false;
        private static bool         m_trendingKMUSLicence = false;
        private static bool         m_developmentLicence = false;
        private static bool         m_staticNetworkLicense = false;
        private static bool         m_staticNetworkKMUSLicense = false;
        private static bool         m_dynamicNetworkLicense = false;
        private static bool         m_dynamicNetworkKMUSLicense = false;

        /// <summary>
        /// Shared one-shot timer; CheckEvent disposes it and stores a replacement after every
        /// check.
        /// </summary>
        private static System.Threading.Timer   timer = null;

        public LicenseLogicReCheck()
        {
            // 600000 ms is ten minutes, and Timeout.Infinite as the period makes the timer fire
            // only once.
            timer = new System.Threading.Timer(new System.Threading.TimerCallback(CheckEvent), null, 600000, Timeout.Infinite);
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread. A failed check logs a message and calls
        /// Application.Exit, and the next check is scheduled in either case.
        /// </summary>
        public void CheckEvent(Object obj)
        {
            if (CheckForValidLicence() == false)
            {
                Log.Instance.LogMsg("!!! Invalid license !!!", Log.Level.Verbose);
                System.Windows.Forms.Application.Exit();
            }

            Random ran = new Random();
            // Next(10) gives 0 to 9, so the next delay is 60000 to 600000 ms, one to ten minutes;
            // for example, 3 gives 60000 + 180000 = 240000 ms.
            int delay = ran.Next(10);

            System.Threading.TimerCallback tcb = new System.Threading.TimerCallback(CheckEvent);
            // The finished timer is disposed before the static field is overwritten with the new
            // one.
            timer.Dispose();
            timer = new System.Threading.Timer(tcb, null, 60000 + 60000 * delay, Timeout.Infinite);
        }

        /// <summary>
        /// Disposes the current timer so that it does not fire again.
        /// </summary>
        public void DisposeTimer()
        {
            if (timer != null)
                timer.Dispose();
        }

        // method for checking if there is any valid active licence
        public bool CheckActiveLicence()
        {
            // Reads the flags from the last check without re-verifying; the result stays false
            // until CheckForValidLicence or the p_DemoLicence setter sets a flag.
            return m_dealerLicence || m_trendingLicence || m_trendingKMUSLicence || m_analysisLicence || m_analysisKMUSLicence || m_staticNetworkLicense || m_staticNetworkKMUSLicense || m_dynamicNetworkLicense || m_dynamicNetworkKMUSLicense || m_developmentLicence;
        }

        // method for checking if there is any valid licence
        public bool CheckForValidLicence()
        {
            // Clearing every flag first means an early return or an exception leaves all licences
            // inactive instead of keeping results from an earlier check.
            m_dealerLicence = false;
            m_trendingLicence = false;
            m_trendingKMUSLicence = false;
            m_analysisLicence = false;
            m_analysisKMUSLicence = false;
            m_developmentLicence = false;
            m_staticNetworkLicense = false;
            m_staticNetworkKMUSLicense = false;
            m_dynamicNetworkLicense = false;
            m_dynamicNetworkKMUSLicense = false;


            try
            {
                int s = 0, h = 0, l, hw;
                LicenseEncryptRecheck licenseEncipher = new LicenseEncryptRecheck();
                LicenseInfoRecheck licenseInfo = new LicenseInfoRecheck();
                XML.XMLLicenseInfoRecheck xmlLicenseInfo = new XML.XMLLicenseInfoRecheck();
                
                // OpenDocument runs before any Load call, and LoadLicenceParameters supplies the
                // serial and hardware code used below.
                xmlLicenseInfo.OpenDocument();
                xmlLicenseInfo.LoadLicenceParameters(ref licenseInfo);

                if ((licenseInfo.p_HardwareCode.Length < 6) && (licenseInfo.p_HardwareCode.Length <= 9))
                    return false;
                if ((licenseInfo.p_SerialNr.Length < 6) && (licenseInfo.p_SerialNr.Length <= 9))
                    return false;

                // Non-numeric or out-of-range text makes Convert.ToInt32 throw; the outer catch
                // logs it, and all flags stay false.
                s = Convert.ToInt32(licenseInfo.p_SerialNr);
                m_serial = s;
                h = Convert.ToInt32(licenseInfo.p_HardwareCode);

                LicenseEncryptRecheck sl = new LicenseEncryptRecheck();
                // The hardware code is recomputed from this machine on every check, so a stored
                // code that differs from it leaves every flag false.
                sl.GenerateHardwareCode(out hw);

                if (h == hw)
                {

                    // Each licence type is loaded, parsed and verified in its own try block, so an
                    // exception for one type leaves only that flag false while the others are
                    // still checked.
                    try {
                        xmlLicenseInfo.LoadDealerLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_DealerLicenseNr);
                        m_dealerLicence = licenseEncipher.VerifyDealerLicenceCode(s, h, l);
                    }
                    catch { }

                    try
                    {
                        xmlLicenseInfo.LoadStaticLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_StaticLicenseNr);
                        m_trendingLicence = licenseEncipher.VerifyStaticLicenceCode(s, h, l);
                    }
                    catch { }
                    try
                    {
                        xmlLicenseInfo.LoadStaticKMUSLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_StaticKMUSLicenseNr);
                        m_trendingKMUSLicence = licenseEncipher.VerifyStaticKMUSLicenceCode(s, h, l);
                    }
                    catch { }
                    try
                    {
                        xmlLicenseInfo.LoadDynamicLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_DynamicLicenseNr);
                        m_analysisLicence = licenseEncipher.VerifyDynamicLicenceCode(s, h, l);
                    }
                    catch { }
                    try
                    {
                        xmlLicenseInfo.LoadDynamicKMUSLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_DynamicKMUSLicenseNr);
                        m_analysisKMUSLicence = licenseEncipher.VerifyDynamicKMUSLicenceCode(s, h, l);
                    }
                    catch { }
                    try
                    {
                        xmlLicenseInfo.LoadDevelopmentLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_DevelopmentLicenseNr);
                        m_developmentLicence = licenseEncipher.VerifyDevelopmentLicenceCode(s, h, l);
                    }
                    catch { }
                    try
                    {
                        xmlLicenseInfo.LoadStaticNetworkLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_StaticNetworkLicenseNr);
                        m_staticNetworkLicense = licenseEncipher.VerifyStaticNetworkLicenceCode(s, h, l);
                    }
                    catch { }
                    try
                    {
                        xmlLicenseInfo.LoadStaticNetworkKMUSLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_StaticNetworkKMUSLicenseNr);
                        m_staticNetworkKMUSLicense = licenseEncipher.VerifyStaticNetworkKMUSLicenceCode(s, h, l);
                    }
                    catch { }
                    try
                    {
                        xmlLicenseInfo.LoadDynamicNetworkLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_DynamicNetworkLicenseNr);
                        m_dynamicNetworkLicense = licenseEncipher.VerifyDynamicNetworkLicenceCode(s, h, l);
                    }
                    catch { }
                    try
                    {
                        xmlLicenseInfo.LoadDynamicNetworkKMUSLicenceParameters(ref licenseInfo);
                        l = Convert.ToInt32(licenseInfo.p_DynamicNetworkKMUSLicenseNr);
                        m_dynamicNetworkKMUSLicense = licenseEncipher.VerifyDynamicNetworkKMUSLicenceCode(s, h, l);
                    }
                    catch { }
                    
                }
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Error during licence check: " + ex.Message, Log.Level.Error);
            }

            // Returns true when at least one licence type verified, the same condition
            // CheckActiveLicence tests.
            if (m_dealerLicence == false && m_trendingLicence == false && m_trendingKMUSLicence == false && m_analysisLicence == false && m_analysisKMUSLicence == false && m_developmentLicence == false && m_staticNetworkLicense == false && m_staticNetworkKMUSLicense == false && m_dynamicNetworkLicense == false && m_dynamicNetworkKMUSLicense == false)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Unlike the other loaders in this class, this method lets exceptions from opening or
        /// reading storage propagate to the caller.
        /// </summary>
        public void LoadUserInfo(ref string username, ref string company)
        {
            XML.XMLLicenseInfoRecheck xmlLicenseInfo = new XML.XMLLicenseInfoRecheck();
            LicenseInfoRecheck licenseInfo = new LicenseInfoRecheck();

            xmlLicenseInfo.OpenDocument();
            xmlLicenseInfo.LoadLicenceParameters(ref licenseInfo);
            username = licenseInfo.p_Username;
            company = licenseInfo.p_Company;
        }

        public string LoadUserLicenceString()
        {
            string ret = string.Empty;

            try
            {
                // load user info
                XML.XMLLicenseInfoRecheck xmlLicenseInfo = new XML.XMLLicenseInfoRecheck();
                LicenseInfoRecheck licenseInfo = new LicenseInfoRecheck();

                xmlLicenseInfo.OpenDocument();
                xmlLicenseInfo.LoadLicenceParameters(ref licenseInfo);
                // Company takes precedence over the user name, and when both are empty the empty
                // ret is returned.
                if (licenseInfo.p_Company.Length > 0)
                {
                    return licenseInfo.p_Company;
                }
                if (licenseInfo.p_Username.Length > 0)
                {
                    return licenseInfo.p_Username;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning, and the empty string is returned.
                Log.Instance.LogMsg("Could not load user licence information: " + ex.Message, Log.Level.Warning);
            }

            return ret;
        }


        #region Properties

        /// <summary>
        /// This is the only flag property with a setter, and it reads and writes the dealer flag.
        /// Writing it changes CheckActiveLicence until the next CheckForValidLicence clears it.
        /// </summary>
        public static bool p_DemoLicence
        {
            get
            {
                return m_dealerLicence;
            }
            set
            {
                m_dealerLicence = value;
            }
        }

        public static bool p_StaticLicence
        {
            get
            {
                return m_trendingLicence;
            }
        }

        public static bool p_StaticKMUSLicence
        {
            get
            {
                return m_trendingKMUSLicence;
            }
        }

        public static bool p_DynamicLicence
        {
            get
            {
                return m_analysisLicence;
            }
        }

        public static bool p_DynamicKMUSLicence
        {
            get
            {
                return m_analysisKMUSLicence;
            }
        }

        public static bool p_DevelopmentLicence
        {
            get
            {
                return m_developmentLicence;
            }
        }

        public static bool p_StaticNetworkLicence
        {
            get
            {
                return m_staticNetworkLicense;
            }
        }

        public static bool p_StaticNetworkKMUSLicence
        {
            get
            {
                return m_staticNetworkKMUSLicense;
            }
        }

        public static bool p_DynamicNetworkLicence
        {
            get
            {
                return m_dynamicNetworkLicense;
            }
        }

        public static bool p_DynamicNetworkKMUSLicence
        {
            get
            {
                return m_dynamicNetworkKMUSLicense;
            }
        }

        /// <summary>
        /// Stays 0 until a check parses a serial.
        /// </summary>
        public static int p_Serial
        {
            get
            {
                return m_serial;
            }
        }

        #endregion
    }
}
