/*
 * Reads the handheld's information file into strings. OpenDocument loads the file into m_Document,
 * then LoadDeviceInfo fills each property from a child of the root through ReadValue, and ToString
 * joins the properties as label-value pairs. The calls must come in that order, because ReadValue
 * reads m_Document.
 */
using System.IO;
using System.Xml;

namespace UltraWave_Suite.Base_Classes.XML
{
    /// <summary>
    /// Reads the handheld's information file (its /var/lock/sdt270appInfo.xml, downloaded to
    /// Documents/SDT/UAS/device.xml under the public folder): an XML document whose root holds one
    /// element per value (PCBIssue, PCBNr, PCBId, eqNr, kernelVersion, firmwareVersion,
    /// fpgaVersion, ubootVersion). A value that the file lacks is empty.
    /// </summary>
    public class XMLDeviceInfo
    {
        /// <summary>
        /// Stays null until OpenDocument loads it, so OpenDocument must run before LoadDeviceInfo.
        /// </summary>
        private XmlDocument m_Document = null;

        public static string DeviceInfoFile
        {
            // Each Path.Combine joins two parts, so they are nested. With PUBLIC set to
            // C:\Users\Public, this gives C:\Users\Public\Documents\SDT\UAS\device.xml.
            get { return Path.Combine(Path.Combine(Path.Combine(Path.Combine(BLShared.GetAllUsersPublicFolder(), "Documents"), "SDT"), "UAS"), "device.xml"); }
        }

        public string p_PCBIssue { get; set; }
        public string p_PCBNr { get; set; }
        public string p_PCBId { get; set; }
        public string p_eqNr { get; set; }
        public string p_kernelVersion { get; set; }
        public string p_firmwareVersion { get; set; }
        public string p_fpgaVersion { get; set; }
        public string p_ubootVersion { get; set; }

        public void OpenDocument()
        {
            m_Document = new XmlDocument();
            // With no resolver, Load fetches no external DTD or entity that the file references.
            m_Document.XmlResolver = null;
            m_Document.Load(DeviceInfoFile);
        }

        public void LoadDeviceInfo()
        {
            p_PCBIssue = ReadValue("PCBIssue");
            p_PCBNr = ReadValue("PCBNr");
            p_PCBId = ReadValue("PCBId");
            p_eqNr = ReadValue("eqNr");
            p_kernelVersion = ReadValue("kernelVersion");
            p_firmwareVersion = ReadValue("firmwareVersion");
            p_fpgaVersion = ReadValue("fpgaVersion");
            p_ubootVersion = ReadValue("ubootVersion");
        }

        private string ReadValue(string ElementName)
        {
            // ElementName is used as an XPath relative to the root, so it matches only a direct
            // child. When a name repeats, the first match wins.
            XmlNode node = m_Document.DocumentElement.SelectSingleNode(ElementName);
            return node == null ? string.Empty : node.InnerText.Trim();
        }

        public override string ToString()
        {
            // A property not yet loaded is null and concatenates as nothing, so its label is
            // followed directly by the next label.
            return "PCBIssue " + p_PCBIssue + " PCBNr " + p_PCBNr + " PCBId " + p_PCBId + " eqNr " + p_eqNr
                + " kernelVersion " + p_kernelVersion + " firmwareVersion " + p_firmwareVersion
                + " fpgaVersion " + p_fpgaVersion + " ubootVersion " + p_ubootVersion;
        }
    }
}
