/*
 * Holds the licence data read from storage: one text licence number per licence type, plus serial
 * number, hardware code, user name and company. Each property reads or writes its backing field
 * without checks, so a value stays null until a loader sets it. The XML loader fills an instance
 * through ref parameters. LicenseLogicReCheck then parses the numeric fields with Convert.ToInt32
 * and passes them to the LicenseEncrypt verifiers.
 */
namespace UltraWave_Suite.Base_Classes.License
{
    class LicenseInfo
    {
        /// <summary>
        /// After parsing, this value is checked by VerifyDealerLicenceCode; its result is the
        /// dealer flag that LicenseLogicReCheck exposes as p_DemoLicence.
        /// </summary>
        private string m_DealerLicenseNr;
        /// <summary>
        /// Static licence numbers feed the trending flags in LicenseLogicReCheck, and Dynamic
        /// numbers feed the analysis flags, so the names differ between the two classes.
        /// </summary>
        private string m_StaticLicenseNr;
        private string m_StaticKMUSLicenseNr;
        private string m_DynamicLicenseNr;
        private string m_DynamicKMUSLicenseNr;
        private string m_DevelopmentLicenseNr;
        /// <summary>
        /// The four network numbers keep the same names in the re-check flags, each paired with the
        /// Verify method of the same name.
        /// </summary>
        private string m_StaticNetworkLicenseNr;
        private string m_StaticNetworkKMUSLicenseNr;
        private string m_DynamicNetworkLicenseNr;
        private string m_DynamicNetworkKMUSLicenseNr;
        /// <summary>
        /// The parsed serial is the seed of every licence check, and LicenseLogicReCheck stores it
        /// for p_Serial.
        /// </summary>
        private string m_SerialNr;
        /// <summary>
        /// Compared after parsing with the code GenerateHardwareCode computes on this machine.
        /// Licence numbers are verified only when the two match, and the parsed value is the key
        /// for every Shake variant.
        /// </summary>
        private string m_HardwareCode;
        /// <summary>
        /// User name and company are not used in verification; LoadUserLicenceString returns the
        /// company when it is non-empty and otherwise the user name.
        /// </summary>
        private string m_Username;
        private string m_Company;

        #region properties

        /// <summary>
        /// The properties do no validation, so an empty or non-numeric string is only rejected when
        /// a caller parses it.
        /// </summary>
        public string p_DealerLicenseNr
        {
            get
            {
                return m_DealerLicenseNr;
            }
            set
            {
                m_DealerLicenseNr = value;
            }
        }

        public string p_StaticLicenseNr
        {
            get
            {
                return m_StaticLicenseNr;
            }
            set
            {
                m_StaticLicenseNr = value;
            }
        }

        public string p_StaticKMUSLicenseNr
        {
            get
            {
                return m_StaticKMUSLicenseNr;
            }
            set
            {
                m_StaticKMUSLicenseNr = value;
            }
        }

        public string p_DynamicLicenseNr
        {
            get
            {
                return m_DynamicLicenseNr;
            }
            set
            {
                m_DynamicLicenseNr = value;
            }
        }

        public string p_DynamicKMUSLicenseNr
        {
            get
            {
                return m_DynamicKMUSLicenseNr;
            }
            set
            {
                m_DynamicKMUSLicenseNr = value;
            }
        }

        public string p_DevelopmentLicenseNr
        {
            get
            {
                return m_DevelopmentLicenseNr;
            }
            set
            {
                m_DevelopmentLicenseNr = value;
            }
        }

        public string p_StaticNetworkLicenseNr
        {
            get
            {
                return m_StaticNetworkLicenseNr;
            }
            set
            {
                m_StaticNetworkLicenseNr = value;
            }
        }
        
        public string p_StaticNetworkKMUSLicenseNr
        {
            get
            {
                return m_StaticNetworkKMUSLicenseNr;
            }
            set
            {
                m_StaticNetworkKMUSLicenseNr = value;
            }
        }

        public string p_DynamicNetworkLicenseNr
        {
            get
            {
                return m_DynamicNetworkLicenseNr;
            }
            set
            {
                m_DynamicNetworkLicenseNr = value;
            }
        }

        public string p_DynamicNetworkKMUSLicenseNr
        {
            get
            {
                return m_DynamicNetworkKMUSLicenseNr;
            }
            set
            {
                m_DynamicNetworkKMUSLicenseNr = value;
            }
        }

        public string p_SerialNr
        {
            get
            {
                return m_SerialNr;
            }
            set
            {
                m_SerialNr = value;
            }
        }

        public string p_HardwareCode
        {
            get
            {
                return m_HardwareCode;
            }
            set
            {
                m_HardwareCode = value;
            }
        }

        public string p_Username
        {
            get
            {
                return m_Username;
            }
            set
            {
                m_Username = value;
            }
        }

        public string p_Company
        {
            get
            {
                return m_Company;
            }
            set
            {
                m_Company = value;
            }
        }

        #endregion
    }
}

namespace UltraWave_Suite.Base_Classes.License
{
    /// <summary>
    /// The licence re-check's name for the same licence data.
    /// </summary>
    class LicenseInfoRecheck : LicenseInfo
    {
    }
}
