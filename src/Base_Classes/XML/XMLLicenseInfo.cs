/*
 * Reads licence values from an XML file under the all-users public folder into a LicenseInfo
 * object. OpenDocument loads the file, and each Load method then copies one or more values from
 * the root's child elements. The identity values are read together, while each licence type has
 * its own method, so a caller reads only the types it needs.
 */
using System.IO;
using System.Xml;
using UltraWave_Suite.Base_Classes.License;

namespace UltraWave_Suite.Base_Classes.XML
{
    /// <summary>
    /// Reads the licence file: an XML document whose root holds one element per value
    /// (SerialNr, HardwareCode, Username, Company and one &lt;Type&gt;LicenseNr per licence type).
    /// A value that the file lacks is left null.
    /// </summary>
    class XMLLicenseInfo
    {
        /// <summary>
        /// Stays null until OpenDocument runs, so any Load call made before it fails inside
        /// ReadValue.
        /// </summary>
        private XmlDocument m_Document = null;

        public static string LicenceFile
        {
            // For a public folder P, the path is P\Documents\UAS\license.xml. It is rebuilt on
            // every read.
            get { return Path.Combine(Path.Combine(Path.Combine(BLShared.GetAllUsersPublicFolder(), "Documents"), "UAS"), "license.xml"); }
        }

        public void OpenDocument()
        {
            m_Document = new XmlDocument();
            // If Load throws because the file is missing or the XML is invalid, the field keeps
            // the new empty document, not the one loaded before.
            m_Document.Load(LicenceFile);
        }

        private string ReadValue(string ElementName)
        {
            // The name is used as an XPath relative to the root, so only direct children match.
            // Where names repeat, the first one wins.
            XmlNode node = m_Document.DocumentElement.SelectSingleNode(ElementName);
            // An element that is present but empty gives "", not null.
            return node == null ? null : node.InnerText.Trim();
        }

        public void LoadLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            // These four identity values are read in one call. Each licence number below needs its
            // own call.
            Info.p_SerialNr = ReadValue("SerialNr");
            Info.p_HardwareCode = ReadValue("HardwareCode");
            Info.p_Username = ReadValue("Username");
            Info.p_Company = ReadValue("Company");
        }

        public void LoadDealerLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_DealerLicenseNr = ReadValue("DealerLicenseNr");
        }

        public void LoadStaticLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_StaticLicenseNr = ReadValue("StaticLicenseNr");
        }

        public void LoadStaticKMUSLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_StaticKMUSLicenseNr = ReadValue("StaticKMUSLicenseNr");
        }

        public void LoadDynamicLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_DynamicLicenseNr = ReadValue("DynamicLicenseNr");
        }

        public void LoadDynamicKMUSLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_DynamicKMUSLicenseNr = ReadValue("DynamicKMUSLicenseNr");
        }

        public void LoadDevelopmentLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_DevelopmentLicenseNr = ReadValue("DevelopmentLicenseNr");
        }

        public void LoadStaticNetworkLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_StaticNetworkLicenseNr = ReadValue("StaticNetworkLicenseNr");
        }

        public void LoadStaticNetworkKMUSLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_StaticNetworkKMUSLicenseNr = ReadValue("StaticNetworkKMUSLicenseNr");
        }

        public void LoadDynamicNetworkLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_DynamicNetworkLicenseNr = ReadValue("DynamicNetworkLicenseNr");
        }

        public void LoadDynamicNetworkKMUSLicenceParameters<T>(ref T Info) where T : LicenseInfo
        {
            Info.p_DynamicNetworkKMUSLicenseNr = ReadValue("DynamicNetworkKMUSLicenseNr");
        }
    }

    /// <summary>
    /// The licence re-check's name for the same reader.
    /// </summary>
    class XMLLicenseInfoRecheck : XMLLicenseInfo
    {
    }
}
