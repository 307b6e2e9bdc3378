using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.XML;

namespace UltraWave_Suite.Device.Update
{
    /// <summary>
    /// The check for updates and the download of a device update: both ask the update service
    /// (WebConnection) with this PC's licence, the program's version and the last device read
    /// (device.xml); the download then fetches the files its answer names (FtpConnection).
    /// </summary>
    public class DeviceUpdate
    {
        public string p_Firmware;
        public string p_Fpga;
        public string p_Kernel;
        public string p_Uboot;
        public List<FTPFile> p_Programs = new List<FTPFile>();
        public List<FTPFile> p_Libs = new List<FTPFile>();
        public List<FTPFile> p_Archives = new List<FTPFile>();
        public string p_Message;

        /// <summary>
        /// The folder the update files are downloaded to.
        /// </summary>
        public static string DownloadFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(XMLDeviceInfo.DeviceInfoFile), "Update"); }
        }

        /// <summary>
        /// The start's and the Help menu's check: returns the service's message (empty when there
        /// is nothing new), or null when Stop is set before the service answers.
        /// </summary>
        public static string CheckUASUpdate(WaitHandle Stop)
        {
            WebConnection web = new WebConnection(LoadDeviceInfo(false));
            Exception error = null;
            Thread request = new Thread(delegate()
            {
                try
                {
                    web.GetXMLFile();
                    web.ParseXMLParameters();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            request.IsBackground = true;
            request.Start();
            while (!request.Join(100))
            {
                if (Stop != null && Stop.WaitOne(0))
                {
                    Log.Instance.LogMsg("Update check stopped.", Log.Level.Verbose);
                    return null;
                }
            }
            if (error != null)
            {
                throw new SDTException(error.Message, "DeviceUpdate", "CheckUASUpdate(WaitHandle Stop)");
            }
            Log.Instance.LogMsg("Update check: " + web.p_customerMsg, Log.Level.Verbose);
            return web.p_customerMsg ?? string.Empty;
        }

        /// <summary>
        /// The device read last (device.xml); empty values when none was read and Required is false.
        /// </summary>
        public static XMLDeviceInfo LoadDeviceInfo(bool Required)
        {
            XMLDeviceInfo deviceInfo = new XMLDeviceInfo();
            if (Required || File.Exists(XMLDeviceInfo.DeviceInfoFile))
            {
                deviceInfo.OpenDocument();
                deviceInfo.LoadDeviceInfo();
            }
            return deviceInfo;
        }

        /// <summary>
        /// Asks the service for the update of the device and downloads every file it names into
        /// Folder. Throws when a download fails.
        /// </summary>
        public static DeviceUpdate Download(XMLDeviceInfo DeviceInfo, string Folder, DelegateUpdateProgressBar UpdateProgressBar, DelegateSetupProgressBar SetupProgressBar)
        {
            try
            {
                WebConnection web = new WebConnection(DeviceInfo);
                web.GetXMLFile();
                web.ParseXMLParameters();
                Directory.CreateDirectory(Folder);
                string local = Folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                FtpConnection ftp = new FtpConnection(UpdateProgressBar, SetupProgressBar);
                ftp.SetupFTPParameters(web.p_Server, web.p_Username, web.p_Password);

                DeviceUpdate update = new DeviceUpdate();
                update.p_Message = web.p_customerMsg;
                update.p_Firmware = Fetch(ftp, web.p_FirmwarePath, web.p_FirmwareFilename, local);
                update.p_Fpga = Fetch(ftp, web.p_FpgaPath, web.p_FpgaFilename, local);
                update.p_Kernel = Fetch(ftp, web.p_KernelPath, web.p_KernelFilename, local);
                update.p_Uboot = Fetch(ftp, web.p_UbootPath, web.p_UbootFilename, local);
                FetchAll(ftp, web.p_programImageList, update.p_Programs, local);
                FetchAll(ftp, web.p_libImageList, update.p_Libs, local);
                FetchAll(ftp, web.p_tarImageList, update.p_Archives, local);
                return update;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceUpdate", "Download(...)");
            }
        }

        private static string Fetch(FtpConnection Ftp, string RemotePath, string FileName, string LocalFolder)
        {
            if (string.IsNullOrEmpty(FileName))
                return null;
            Ftp.DownloadFile(RemotePath, LocalFolder + FileName, FileName);
            if (!Ftp.p_Success)
                throw new IOException("Could not download " + RemotePath + "/" + FileName + ".");
            return LocalFolder + FileName;
        }

        private static void FetchAll(FtpConnection Ftp, List<FTPFile> Remote, List<FTPFile> Local, string LocalFolder)
        {
            foreach (FTPFile file in Remote)
            {
                Fetch(Ftp, file.p_filePath, file.p_fileName, LocalFolder);
                Local.Add(new FTPFile(LocalFolder, file.p_fileName));
            }
        }
    }
}
