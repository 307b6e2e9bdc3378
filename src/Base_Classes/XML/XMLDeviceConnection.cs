using System.Configuration;
using System.IO;
using System.Xml;

namespace UltraWave_Suite.Base_Classes.XML
{
    /// <summary>
    /// The handheld's addresses: the USB link's address (the setting DeviceAddress) and the last
    /// custom address used, kept in Documents/SDT/UAS/deviceconnection.xml under the public folder.
    /// </summary>
    public class XMLDeviceConnection
    {
        public static string DeviceConnectionFile
        {
            get { return Path.Combine(Path.GetDirectoryName(XMLDeviceInfo.DeviceInfoFile), "deviceconnection.xml"); }
        }

        /// <summary>
        /// The address the handheld has on its USB network link.
        /// </summary>
        public static string USBAddress
        {
            get { return ConfigurationManager.AppSettings["DeviceAddress"] ?? "127.0.0.1"; }
        }

        /// <summary>
        /// Reads the stored custom address; false when none is stored.
        /// </summary>
        public bool LoadSDT270IP(ref string IP)
        {
            if (!File.Exists(DeviceConnectionFile))
                return false;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(DeviceConnectionFile);
            XmlNode node = document.DocumentElement.SelectSingleNode("SDT270IP");
            if (node == null || node.InnerText.Trim() == string.Empty)
                return false;
            IP = node.InnerText.Trim();
            return true;
        }

        public void StoreSDT270IP(string IP)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("DeviceConnection");
            XmlElement address = document.CreateElement("SDT270IP");
            address.InnerText = IP;
            root.AppendChild(address);
            document.AppendChild(root);
            Directory.CreateDirectory(Path.GetDirectoryName(DeviceConnectionFile));
            document.Save(DeviceConnectionFile);
        }
    }
}
