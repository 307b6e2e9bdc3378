namespace UltraWave_Suite.Base_Classes.License
{
    /// <summary>
    /// The licence flags as the rest of the program reads them. They are the flags that
    /// LicenseLogicReCheck.CheckForValidLicence sets; the MINENOR licences are its KMUS ones and
    /// the dealer licence its demo flag.
    /// </summary>
    class LicenseLogic : LicenseLogicReCheck
    {
        public static bool p_DealerLicence
        {
            get { return p_DemoLicence; }
        }

        public static bool p_StaticMINENORLicence
        {
            get { return p_StaticKMUSLicence; }
        }

        public static bool p_DynamicMINENORLicence
        {
            get { return p_DynamicKMUSLicence; }
        }

        public static bool p_StaticNetworkMINENORLicence
        {
            get { return p_StaticNetworkKMUSLicence; }
        }

        public static bool p_DynamicNetworkMINENORLicence
        {
            get { return p_DynamicNetworkKMUSLicence; }
        }

        public static string p_SerialNumber
        {
            get { return p_Serial.ToString(); }
        }
    }
}
