/*
 * Asks an update web service which files a device should fetch and holds the answer for a later
 * FTP download. A constructor gathers the license, serial and hardware numbers together with board
 * identifiers and installed versions. GetXMLFile posts them as a form to the URL in the
 * UpdateServiceUrl app setting and stores the raw reply; ParseXMLParameters must run after it to
 * read the server, credentials, per-component paths and file names, a customer message and three
 * lists of image files from that reply. Callers then read everything through the p_ properties,
 * and both request methods throw when they fail.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.License;
using UltraWave_Suite.Base_Classes.XML;
using UltraWave_Suite.SystemConfig;

namespace UltraWave_Suite.Device.Update
{
    /// <summary>
    /// Filled in three stages that must run in order: a constructor sets the request fields,
    /// GetXMLFile sets m_xml, and ParseXMLParameters sets the reply fields.
    /// </summary>
    class WebConnection
    {
        /// <summary>
        /// Read once when the instance is created; a missing setting leaves it null, and
        /// WebRequest.Create then throws inside GetXMLFile, which logs and rethrows it.
        /// </summary>
        private string m_url = ConfigurationManager.AppSettings["UpdateServiceUrl"];

        private string m_licenseNr;
        private string m_serialNr;
        private string m_hardwareNr;
        private string m_pcbNr;
        private string m_pcbId;
        private string m_eqNr;
        private string m_pcbIssue;
        private string m_kernelVersion;
        private string m_fpgaVersion;
        private string m_ubootVersion;

        private string m_firmwareVersion;
        /// <summary>
        /// Raw reply text from GetXMLFile or from p_XMLResponse; the only input to
        /// ParseXMLParameters.
        /// </summary>
        private string m_xml;

        /// <summary>
        /// Taken from the reply's message element; ClearParameters does not reset it.
        /// </summary>
        private string m_customerMsg;

        /// <summary>
        /// Licence number echoed in the reply; ToString logs it, while requests send m_licenseNr
        /// instead.
        /// </summary>
        private string m_license;
        /// <summary>
        /// These fields through m_ubootFilename are filled only by ParseXMLParameters or the p_
        /// setters, and the parse clears them first.
        /// </summary>
        private string m_server;
        private string m_username;
        private string m_passwd;
        private string m_firmwarePath;
        private string m_firmwareFilename;
        private string m_kernelPath;
        private string m_kernelFilename;
        private string m_fpgaPath;
        private string m_fpgaFilename;
        private string m_ubootPath;
        private string m_ubootFilename; 

        private  string m_updaterVersion;

        /// <summary>
        /// Sent as the environment form field in every request.
        /// </summary>
        private string m_environment = Environment.PROD.ToString();
        /// <summary>
        /// All three lists are null until ParseXMLParameters, which replaces them with new lists on
        /// each run.
        /// </summary>
        private System.Collections.Generic.List<FTPFile> m_libImagesList;
        private System.Collections.Generic.List<FTPFile> m_programImagesList;
        private System.Collections.Generic.List<FTPFile> m_tarImagesList;

        /// <summary>
        /// Uses fixed license, serial and hardware values instead of reading the license file;
        /// m_ubootVersion stays null here, so GetXMLFile sends an empty ubootVersion field.
        /// </summary>
        public WebConnection(string pcbId, string pcbNr, string eqNr, string pcbIssue,
                                string firmwareVersion, string fpgaVersion, string kernelVersion)
        {
            string msg = "";
            msg = "WebConnection:";
            msg += " pcbNr " + pcbNr;
            msg += " pcbId " + pcbId;
            msg += " eqNr " + eqNr;
            msg += " pcbIssue " + pcbIssue;
            msg += " firmwareVersion " + firmwareVersion;
            msg += " fpgaVersion " + fpgaVersion;
            msg += " kernelVersion " + kernelVersion;
            Log.Instance.LogMsg(msg, Log.Level.Verbose);
            
            m_licenseNr = "1234";
            m_serialNr = "4567";
            m_hardwareNr = "98765";

            m_pcbNr = pcbNr;
            m_pcbId = pcbId;
            m_eqNr = eqNr;

            m_kernelVersion = kernelVersion;
            m_firmwareVersion = firmwareVersion; //The purpose is to avoid downloading
                //the firmware if it is already the same version as the one actually installed.
            m_fpgaVersion = fpgaVersion;
            // Sent as updaterVersion in each request; the other constructor sets the same value.
            m_updaterVersion = "5";
        }

        /// <summary>
        /// Takes license identifiers from the license file and board identifiers and versions from
        /// di; a license failure is logged and does not stop construction, but a null di throws out
        /// of the constructor.
        /// </summary>
        public WebConnection(XMLDeviceInfo di)
        {
            try
            {
                XMLLicenseInfo xli = new XMLLicenseInfo();
                LicenseInfo licInfo = new LicenseInfo();
                xli.OpenDocument();
                // This first load is what fills p_SerialNr and p_HardwareCode, read on the next
                // two lines.
                xli.LoadLicenceParameters(ref licInfo);
                m_serialNr = licInfo.p_SerialNr;
                m_hardwareNr = licInfo.p_HardwareCode;
                // Stays as the license number when none of the license types below yields one.
                m_licenseNr = "1234";
                // 
                // Read the license keys so as to get a license number
                // for transactions with the web server.
                // The serialNr and hardwareCode are the same for all of them.
                // Each license type found below overrides the previous one.
                //
                xli.LoadDealerLicenceParameters(ref licInfo);
                xli.LoadStaticLicenceParameters(ref licInfo);
                xli.LoadStaticKMUSLicenceParameters(ref licInfo);
                xli.LoadDynamicLicenceParameters(ref licInfo);
                xli.LoadDynamicKMUSLicenceParameters(ref licInfo);
                xli.LoadStaticNetworkLicenceParameters(ref licInfo);
                xli.LoadStaticNetworkKMUSLicenceParameters(ref licInfo);
                xli.LoadDynamicNetworkLicenceParameters(ref licInfo);
                xli.LoadDynamicNetworkKMUSLicenceParameters(ref licInfo);
                // Checked in a fixed order, so the last non-null type decides: for example, with
                // both a dealer and a static network number present, m_licenseNr ends as the
                // static network number.
                if (licInfo.p_DealerLicenseNr != null) 
                {
                    m_licenseNr = licInfo.p_DealerLicenseNr;
                }
                if (licInfo.p_StaticLicenseNr != null)
                {
                    xli.LoadStaticLicenceParameters(ref licInfo);
                    m_licenseNr = licInfo.p_StaticLicenseNr;
                }
                if (licInfo.p_StaticKMUSLicenseNr != null)
                {
                    xli.LoadStaticKMUSLicenceParameters(ref licInfo);
                    m_licenseNr = licInfo.p_StaticKMUSLicenseNr;
                }
                if (licInfo.p_DynamicLicenseNr != null)
                {
                    xli.LoadDynamicLicenceParameters(ref licInfo);
                    m_licenseNr = licInfo.p_DynamicLicenseNr;
                }
                if (licInfo.p_DynamicKMUSLicenseNr != null)
                {
                    xli.LoadDynamicKMUSLicenceParameters(ref licInfo);
                    m_licenseNr = licInfo.p_DynamicKMUSLicenseNr;
                }
                if (licInfo.p_StaticNetworkLicenseNr != null)
                {
                    xli.LoadStaticNetworkLicenceParameters(ref licInfo);
                    m_licenseNr = licInfo.p_StaticNetworkLicenseNr;
                }
                if (licInfo.p_StaticNetworkKMUSLicenseNr != null)
                {
                    xli.LoadStaticNetworkKMUSLicenceParameters(ref licInfo);
                    m_licenseNr = licInfo.p_StaticNetworkKMUSLicenseNr;
                }
                if (licInfo.p_DynamicNetworkLicenseNr != null)
                {
                    xli.LoadDynamicNetworkLicenceParameters(ref licInfo);
                    m_licenseNr = licInfo.p_DynamicNetworkLicenseNr;
                }
                if (licInfo.p_DynamicNetworkKMUSLicenseNr != null)
                {
                    xli.LoadDynamicNetworkKMUSLicenceParameters(ref licInfo);
                    m_licenseNr = licInfo.p_DynamicNetworkKMUSLicenseNr;
                }
            }
            catch(Exception e)
            {
                // If LoadLicenceParameters itself fails, all three fields are still null and all
                // take the fallback values; a failure after that keeps the serial and hardware
                // codes already read, and the license number already set.
                Log.Instance.LogMsg("Could not load correct license parameters: " + e.Message, Log.Level.Error);
                // Only what could not be read is replaced by the placeholder numbers.
                m_licenseNr = m_licenseNr ?? "1234";
                m_serialNr = m_serialNr ?? "4567";
                m_hardwareNr = m_hardwareNr ?? "98765";
            }

            // Device fields are copied after the license block whatever its outcome.
            m_pcbNr = di.p_PCBNr;
            m_pcbId = di.p_PCBId;
            m_pcbIssue = di.p_PCBIssue;
            m_eqNr = di.p_eqNr;

            m_kernelVersion = di.p_kernelVersion;

            m_firmwareVersion = di.p_firmwareVersion; //The purpose is to avoid downloading
            //the firmware if it is already the same version as the one actually installed.
            m_fpgaVersion = di.p_fpgaVersion;
            m_ubootVersion = di.p_ubootVersion;
            m_updaterVersion = "5";

            // The log line names environment, board and versions but leaves out the license,
            // serial and hardware numbers.
            string msg = "";
            msg = "WebConnection:";
            msg += "environment " + m_environment;
            msg += " pcbNr " + m_pcbNr;
            msg += " pcbId " + m_pcbId;
            msg += " eqNr " + m_eqNr;
            msg += " pcbIssue " + m_pcbIssue;
            msg += " firmwareVersion " + m_firmwareVersion;
            msg += " fpgaVersion " + m_fpgaVersion;
            msg += " kernelVersion " + m_kernelVersion;
            msg += " ubootVersion " + m_ubootVersion;
            Log.Instance.LogMsg(msg, Log.Level.Verbose);
        }

        /// <summary>
        /// Sends the request fields as an application/x-www-form-urlencoded POST to m_url, through
        /// the configured proxy if one is enabled, and stores the whole reply text in m_xml for
        /// ParseXMLParameters.
        /// </summary>
        public void GetXMLFile()
        {
            try
            {
                ASCIIEncoding encoding = new ASCIIEncoding();

                // Values are inserted as they are; a null field becomes an empty value, so with
                // m_ubootVersion null the body ends in &ubootVersion=.
                string postData = string.Format("licenseNr={0}", m_licenseNr);
                postData += string.Format("&updaterVersion={0}", m_updaterVersion);
                // softwareVersion is the four-part version of the running assembly, for example
                // 1.2.0.0.
                postData += string.Format("&softwareVersion={0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                postData += string.Format("&serialNr={0}", m_serialNr);
                postData += string.Format("&hardwareNr={0}", m_hardwareNr);
                postData += string.Format("&pcbId={0}", m_pcbId);
                postData += string.Format("&pcbNr={0}", m_pcbNr);
                postData += string.Format("&eqNr={0}", m_eqNr);
                postData += string.Format("&pcbIssue={0}", m_pcbIssue);
                postData += string.Format("&kernelVersion={0}", m_kernelVersion);
                postData += string.Format("&firmwareVersion={0}", m_firmwareVersion);
                postData += string.Format("&fpgaVersion={0}", m_fpgaVersion);
                postData += string.Format("&environment={0}", m_environment);
                postData += string.Format("&ubootVersion={0}", m_ubootVersion); // used to retrieve custom designed uboot files

                // ASCII encoding turns each character outside ASCII into '?', so the byte count
                // equals the character count and the ContentLength below matches the body.
                byte[] postDataByte = encoding.GetBytes(postData);

                //open Webpost connection
                Log.Instance.LogMsg("Trying to connect to " + m_url, Log.Level.Verbose);
                // Prepare web request...
                HttpWebRequest objRequest = (HttpWebRequest)WebRequest.Create(m_url);

                // Apply Proxy parameters, if any.
                SysConfigBusinessLogic SysConfig = new SysConfigBusinessLogic();
                // Same proxy rules as FtpConnection.setProperties: used only when enabled, with
                // 8080 when the port cannot be converted; here the credentials also carry the
                // configured domain.
                if (SysConfig.ProxySetting != null && SysConfig.ProxySetting.ProxySettingsEnabled)
                {
                    int temp;
                    try
                    {
                        temp = Convert.ToInt32(SysConfig.ProxySetting.Port);
                    }
                    catch
                    {
                        temp = 8080;
                    }

                    WebProxy proxy = new WebProxy(SysConfig.ProxySetting.Address, temp);
                    objRequest.Proxy = proxy;
                    if (SysConfig.ProxySetting.AuthenticationEnabled)
                    {
                        objRequest.Proxy.Credentials = new NetworkCredential(SysConfig.ProxySetting.UserName, 
                        SysConfig.ProxySetting.Password, SysConfig.ProxySetting.Domain);
                    }
                }

                objRequest.Method = "POST";
                objRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must be set before GetRequestStream and must equal the number of
                // bytes written next.
                objRequest.ContentLength = postDataByte.Length;
                // The body is written and closed before GetResponse is called; GetResponse throws
                // a WebException for error status codes as well as network failures, so both reach
                // the first catch.
                Stream requestStream = objRequest.GetRequestStream();
                requestStream.Write(postDataByte, 0, postDataByte.Length);
                requestStream.Close();

                // ...get the response.
                HttpWebResponse objResponse = (HttpWebResponse)objRequest.GetResponse();
                Stream responseStream = objResponse.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                // Reads 256 characters at a time until Read returns 0; for example, a
                // 600-character reply arrives as 256, 256 and 88.
                char[] buffer = new char[256];
                int charsRead = reader.Read(buffer, 0, 256);
                string respString = "";
                Log.Instance.LogMsg("WebConnection gathering data", Log.Level.Verbose);
                while (charsRead > 0)
                {
                    respString += new string(buffer, 0, charsRead);
                    charsRead = reader.Read(buffer, 0, 256);
                }
                //close Webpost connection
                reader.Close();
                responseStream.Close();
                objResponse.Close();
                // Stored unchecked; whether it is well-formed XML comes out only in
                // ParseXMLParameters.
                m_xml = respString;
                Log.Instance.LogMsg("WebConnection response received (" + m_xml.Length + " characters).", Log.Level.Verbose);
            }
            catch (System.Net.WebException e1)
            {
                // Network errors are rethrown with a hint about connection or proxy settings and
                // are not logged here; the new exception keeps only the message, not the original
                // type.
                throw new Exception(e1.Message + "\n\n\nIt seems you have a connection problem,\nor maybe should define Proxy parameters under UAS options.");
            }
            catch(Exception e)
            {
                Log.Instance.LogMsg("WebConnection transfer error: " + e.Message, Log.Level.Error);
                // Other failures are logged first and then rethrown with the message only.
                throw new Exception(e.Message);
            }
        }

        // Parse server's XML response
        public void ParseXMLParameters()
        {
            // Rebuilds all reply fields from m_xml, so call it after GetXMLFile or after setting
            // p_XMLResponse; any parse failure is logged and rethrown with the message only.
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities that the
                // reply might reference.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(m_xml);

                // Get elements
                XmlNodeList node = xmldoc.SelectNodes("/FTPInfo");
                // Runs before reading so values from an earlier reply do not survive; m_license
                // and m_customerMsg are not part of this reset and keep earlier values when the
                // new reply lacks them.
                ClearParameters();
                m_libImagesList = new System.Collections.Generic.List<FTPFile>();
                m_programImagesList = new System.Collections.Generic.List<FTPFile>();
                m_tarImagesList = new System.Collections.Generic.List<FTPFile>();

                // Matches only a root element named FTPInfo, so this runs at most once; with any
                // other root it never runs, the fields stay cleared and all three lists stay
                // empty.
                foreach (XmlNode element in node)
                {
                    // element[name] finds the first direct child with that name; a missing child
                    // leaves the matching field unchanged.
                    if (element["licence_nr"] != null)
                    {
                        m_license = element["licence_nr"].InnerText;
                    }

                    if (element["server"] != null)
                    {
                        m_server = element["server"].InnerText;
                    }

                    if (element["username"] != null)
                    {
                        m_username = element["username"].InnerText;
                    }

                    if (element["passwd"] != null)
                    {
                        m_passwd = element["passwd"].InnerText;
                    }

                    if (element["fpgaPath"] != null)
                    {
                        m_fpgaPath = element["fpgaPath"].InnerText;
                    }

                    if (element["fpgaFileName"] != null)
                    {
                        m_fpgaFilename = element["fpgaFileName"].InnerText;
                    }

                    if (element["kernelPath"] != null)
                    {
                        m_kernelPath = element["kernelPath"].InnerText;
                    }

                    if (element["kernelFileName"] != null)
                    {
                        m_kernelFilename = element["kernelFileName"].InnerText;
                    }

                    if (element["firmwarePath"] != null)
                    {
                        m_firmwarePath = element["firmwarePath"].InnerText;
                    }

                    if (element["firmwareFileName"] != null)
                    {
                        m_firmwareFilename = element["firmwareFileName"].InnerText;
                    }

                    if (element["ubootPath"] != null)
                    {
                        m_ubootPath = element["ubootPath"].InnerText;
                    }

                    if (element["ubootFileName"] != null)
                    {
                        m_ubootFilename = element["ubootFileName"].InnerText;
                    }

                    if (element["message"] != null)
                    {
                        m_customerMsg = element["message"].InnerText;
                    }

                    // On the document, "*" selects the root element, here FTPInfo itself, so the
                    // nested loops walk its children looking for the three image groups.
                    XmlNodeList nodes = xmldoc.SelectNodes("*");
                    foreach (XmlNode node1 in nodes)
                    {
                        for (int i = 0; i < node1.ChildNodes.Count; i++)
                        {
                            // Example:
                            // <libImages><libImage><libPath>a</libPath><libFileName>b</libFileName></libImage></libImages>
                            // adds one FTPFile with p_filePath a and p_fileName b; children with
                            // other names are ignored.
                            if (node1.ChildNodes[i].Name == "libImages")
                            {
                                for (int j = 0; j < node1.ChildNodes[i].ChildNodes.Count; j++)
                                {
                                    if (node1.ChildNodes[i].ChildNodes[j].Name == "libImage")
                                    {
                                        // One FTPFile is added per entry even when its path or
                                        // file-name child is missing, in which case that property
                                        // is not set.
                                        FTPFile ftpF = new FTPFile();
                                        for (int k = 0; k < node1.ChildNodes[i].ChildNodes[j].ChildNodes.Count; k++)
                                        {
                                            if (node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].Name == "libPath")
                                            {
                                                ftpF.p_filePath = node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].InnerText;
                                            }

                                            if (node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].Name == "libFileName")
                                            {
                                                ftpF.p_fileName = node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].InnerText;
                                            }
                                        }
                                        m_libImagesList.Add(ftpF);
                                    }

                                }
                            }

                            if (node1.ChildNodes[i].Name == "programImages")
                            {
                                for (int j = 0; j < node1.ChildNodes[i].ChildNodes.Count; j++)
                                {
                                    if (node1.ChildNodes[i].ChildNodes[j].Name == "programImage")
                                    {
                                        FTPFile ftpF = new FTPFile();
                                        for (int k = 0; k < node1.ChildNodes[i].ChildNodes[j].ChildNodes.Count; k++)
                                        {
                                            if (node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].Name == "programPath")
                                            {
                                                ftpF.p_filePath = node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].InnerText;
                                            }

                                            if (node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].Name == "programFileName")
                                            {
                                                ftpF.p_fileName = node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].InnerText;
                                            }
                                        }
                                        m_programImagesList.Add(ftpF);
                                    }

                                }
                            }

                            if (node1.ChildNodes[i].Name == "tarImages")
                            {
                                for (int j = 0; j < node1.ChildNodes[i].ChildNodes.Count; j++)
                                {
                                    if (node1.ChildNodes[i].ChildNodes[j].Name == "tarImage")
                                    {
                                        FTPFile ftpF = new FTPFile();
                                        for (int k = 0; k < node1.ChildNodes[i].ChildNodes[j].ChildNodes.Count; k++)
                                        {
                                            if (node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].Name == "tarPath")
                                            {
                                                ftpF.p_filePath = node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].InnerText;
                                            }

                                            if (node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].Name == "tarFileName")
                                            {
                                                ftpF.p_fileName = node1.ChildNodes[i].ChildNodes[j].ChildNodes[k].InnerText;
                                            }
                                        }
                                        m_tarImagesList.Add(ftpF);
                                    }

                                }
                            }

                        }
                    }
                }
                Log.Instance.LogMsg("WebConnection xml parameters: " + this.ToString(), Log.Level.Verbose);
            }
            catch(Exception e)
            {
                Log.Instance.LogMsg("WebConnection XML parse error: " + e.Message, Log.Level.Error);
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// Lists the reply fields with username and password replaced by asterisks, so the parse
        /// log line never shows the credentials.
        /// </summary>
        public override string ToString()
        {
            return "m_license = " + m_license +
                   " m_server = " + m_server +
                   " m_username = " + "******" +
                   " m_passwd = " + "*******" +
                   " m_fpgaPath = " + m_fpgaPath +
                   " m_fpgaFilename = " + m_fpgaFilename +
                   " m_kernelPath = " + m_kernelPath +
                   " m_kernelFilename = " + m_kernelFilename +
                   " m_firmwarePath = " + m_firmwarePath +
                   " m_firmwareFilename = " + m_firmwareFilename +
                   " m_ubootPath = " + m_ubootPath +
                   " m_ubootFilename = " + m_ubootFilename;
        }
        /// <summary>
        /// Uses the property setters to null the server, the credentials and every per-component
        /// path and file name.
        /// </summary>
        private void ClearParameters()
        {
            this.p_FirmwareFilename = null;
            this.p_FirmwarePath = null;
            this.p_KernelFilename = null;
            this.p_KernelPath = null;
            this.p_FpgaFilename = null;
            this.p_FpgaPath = null;
            this.p_UbootFilename = null;
            this.p_UbootPath = null;
            this.p_Server = null;
            this.p_Username = null;
            this.p_Password = null;
        }

        /// <summary>
        /// Setters let a caller replace any reply value, such as the server, after
        /// ParseXMLParameters; a later parse overwrites them again.
        /// </summary>
        public string p_Server { get { return m_server; } set { m_server = value; } }
        public string p_Password { get { return m_passwd; } set { m_passwd = value; } }
        public string p_Username { get { return m_username; } set { m_username = value; } }
        public string p_FirmwarePath { get { return m_firmwarePath; } set { m_firmwarePath = value; } }
        public string p_FirmwareFilename { get { return m_firmwareFilename; } set { m_firmwareFilename = value; } }
        public string p_KernelPath { get { return m_kernelPath; } set { m_kernelPath = value; } }
        public string p_KernelFilename { get { return m_kernelFilename; } set { m_kernelFilename = value; } }
        public string p_FpgaPath { get { return m_fpgaPath; } set { m_fpgaPath = value; } }
        public string p_FpgaFilename { get { return m_fpgaFilename; } set { m_fpgaFilename = value; } }
        public string p_UbootPath { get { return m_ubootPath; } set { m_ubootPath = value; } }
        public string p_UbootFilename { get { return m_ubootFilename; } set { m_ubootFilename = value; } }
        /// <summary>
        /// Setting this replaces the text that ParseXMLParameters reads, so a reply obtained
        /// elsewhere can be parsed without GetXMLFile.
        /// </summary>
        public string p_XMLResponse { get { return m_xml; } set { m_xml = value; } }
        public string p_customerMsg { get { return m_customerMsg; } set { m_customerMsg = value; } }
        /// <summary>
        /// Null before the first ParseXMLParameters; each parse assigns new list objects, so a list
        /// obtained earlier is not updated.
        /// </summary>
        public System.Collections.Generic.List<FTPFile> p_libImageList { get { return m_libImagesList; } set { m_libImagesList = value; } }
        public System.Collections.Generic.List<FTPFile> p_programImageList { get { return m_programImagesList; } set { m_programImagesList = value; } }
        public System.Collections.Generic.List<FTPFile> p_tarImageList { get { return m_tarImagesList; } set { m_tarImagesList = value; } }
    }

}
