/*
 * Downloads one file from an FTP server into a local file while feeding a progress bar through the
 * two delegates given to the constructor. SetupFTPParameters must run first: it stores host and
 * credentials, and setProperties copies them onto the shared FtpsClient along with port 21, binary
 * type, active mode and any HTTP proxy from system configuration. DownloadFile then connects,
 * enters the directory, reads the remote size, opens the local stream and pumps the Windows Forms
 * message loop until ftp_TransferComplete sets m_complete or Abort sets m_Aborted. Errors are
 * logged rather than thrown, so callers read p_Success afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Starksoft.Aspen.Ftps;
using Starksoft.Aspen.Proxy;
using UltraWave_Suite;
using UltraWave_Suite.SystemConfig;

namespace UltraWave_Suite.Device.Update
{
    /// <summary>
    /// Holds one FtpsClient for its whole life, so settings applied by setProperties carry over to
    /// every DownloadFile call on the same instance.
    /// </summary>
    class FtpConnection
    {
        public DelegateUpdateProgressBar m_DelegateUpdateProgressBar;
        public DelegateSetupProgressBar m_DelegateSetupProgressBar;
        private FtpsClient ftp = null;
        private FileStream localFileStream = null;
        /// <summary>
        /// When true, DownloadFile appends to the existing local file instead of recreating it, and
        /// fails if that file already holds at least the remote size.
        /// </summary>
        private bool chkRestart;

        private const Int32 BUFFERSIZE = 32768;

        /// <summary>
        /// Set by Abort and read by the wait loop, the progress handler and the FtpsException
        /// catch, so an abort ends the download without logging an error.
        /// </summary>
        bool m_Aborted;
        bool m_Success;
        long m_filesize;
        bool m_complete;
        Int64 m_BytesTransferred;

        string m_server;
        string m_username;
        string m_passwd;
        string m_remoteFile;
        string m_localFile;

        public FtpConnection(DelegateUpdateProgressBar upb, DelegateSetupProgressBar spb)
        {
            ftp = new FtpsClient();
            m_DelegateUpdateProgressBar = upb;
            m_DelegateSetupProgressBar = spb;
        }
        private void SetupFTPParameters()
        {
            m_username = "<FTP_USERNAME>";
            m_passwd = "<FTP_PASSWORD>";
            m_server = "ftp.updates.example";

            setProperties();
        }
        /// <summary>
        /// Must be called before DownloadFile, because only setProperties puts the host onto the
        /// client; each call also rebuilds the proxy from the current system configuration.
        /// </summary>
        public void SetupFTPParameters(string server, string username, string password)
        {
            m_server = server;
            m_username = username;
            m_passwd = password;

            setProperties();
        }
        /// <summary>
        /// path names a directory under the server root and is wrapped as /path/ before the change;
        /// remotefile is then looked up inside it and written to localfile.
        /// </summary>
        public void DownloadFile(string path, string localfile, string remotefile)
        {
            // Initialize variables.
            m_filesize = 0;
            localFileStream = null;
            m_Success = false;
            m_Aborted = false;
            m_remoteFile = remotefile;
            m_localFile = localfile;

            Log.Instance.LogMsg("Connecting to " + ftp.Host, Log.Level.Verbose);
            // Set on every call, so a value assigned through p_Timeout before DownloadFile does
            // not apply to the download.
            ftp.TcpTimeout = 10000;

            try
            {
                // Establish FTP connection.
                ftp.Open(m_username, m_passwd);
                try
                {
                     ftp.ChangeDirectory("/" + path + "/");
                }
                catch (Exception e)
                {
                    throw new Exception("Error Changing Directory Transfer: An error has occured: " + e.Message);
                }
                Log.Instance.LogMsg("Changed directory.", Log.Level.Verbose);

                // Get filesize of remote file so that we can track download progress.
                try
                {
                    m_filesize = ftp.GetFileSize(m_remoteFile);
                    m_DelegateSetupProgressBar(0, 100, 0);
                }
                catch (Exception e)
                {
                    throw new Exception("Error Initializing Transfer: An error has occured: " + e.Message);
                }
                Log.Instance.LogMsg("Got remote filesize.", Log.Level.Verbose);

                if (this.chkRestart == true)
                {
                    // If we're restarting a transfer, then open the streams in append mode.
                    localFileStream = new FileStream(m_localFile, FileMode.Append, FileAccess.Write);
                    Log.Instance.LogMsg("restart, opened local filestream.", Log.Level.Verbose);

                    // Check to see if local file is larger than the remote file (i.e. there is nothing to download).
                    if (localFileStream.Length >= m_filesize)
                    {
                        // If so, then abort the download.
                        Log.Instance.LogMsg(m_localFile + " is larger than the file on the server. No data was transferred...", Log.Level.Error);
                        // Example: local 5000 bytes and remote 5000 bytes leaves nothing to fetch;
                        // the throw goes to the outer catch, which only logs it, and p_Success
                        // stays false.
                        throw new Exception("Locale file is larger than the file on the server. No data was transferred.");
                    }
                    Log.Instance.LogMsg("Restarting at " + localFileStream.Length + "...", Log.Level.Warning);
                }
                else
                {
                    // ...otherwise we're creating a new transfer.
                    localFileStream = new FileStream(m_localFile, FileMode.Create, FileAccess.Write);
                    Log.Instance.LogMsg("Opened local filestream.", Log.Level.Verbose);
                }

                Log.Instance.LogMsg("Downloading file " + m_remoteFile + "...", Log.Level.Verbose);
                // Attached for each download and removed again by ftp_TransferComplete or Abort,
                // so that after a completed download the next one on the shared client does not
                // receive each event twice.
                ftp.TransferProgress += new EventHandler<TransferProgressEventArgs>(ftp_TransferProgress);
                ftp.TransferComplete += new EventHandler<TransferCompleteEventArgs>(ftp_TransferComplete);
                m_BytesTransferred = 0;
                m_complete = false;
                try
                {
                    ftp.GetFile(m_remoteFile, localFileStream, false);
                }
                catch (FtpsException)
                {
                    // An FtpsException raised after Abort set m_Aborted is expected and swallowed;
                    // any other FtpsException goes on to the outer catch and is logged.
                    if (m_Aborted == false)
                    {
                        throw;
                    }
                }
                // Lets queued UI messages, including a call to Abort, run while waiting; the loop
                // also covers a completion event that arrives after GetFile has returned.
                while (m_complete == false && m_Aborted == false)
                {
                    Application.DoEvents();
                }

                // Success needs the local length to equal the reported remote size exactly; a
                // shorter file leaves p_Success false without logging an error.
                if (localFileStream.Length == m_filesize && m_Aborted == false)
                {                    
                    Log.Instance.LogMsg(m_remoteFile + " downloaded successfully.", Log.Level.Verbose);
                    m_Success = true;
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try, including the rethrown FtpsException, ends here
                // and is not passed on to the caller.
                Log.Instance.LogMsg("ERROR:" + e.Message, Log.Level.Error);
            }
            finally
            {
                // Clean up the streams and the FTP connection.
                if (localFileStream != null)
                {
                    localFileStream.Close();
                }                
                try
                {
                    // Checked because Open may have failed, leaving nothing to close; a failing
                    // Close is only logged.
                    if (ftp != null && ftp.IsConnected == true)
                    {
                        ftp.Close();
                    }
                }
                catch (Exception err)
                {
                    Log.Instance.LogMsg("Could not succesfully close the FTP connection: " + err.Message, Log.Level.Error);
                }
            }
        }
        /// <summary>
        /// Ignores events after an abort; otherwise it records the running byte total, passes the
        /// library's percent to the progress bar and pumps UI messages so the bar repaints while
        /// GetFile runs.
        /// </summary>
        private void ftp_TransferProgress(object sender, TransferProgressEventArgs e)
        {
            if (m_Aborted == true)
            {
                return ;
            }

            m_BytesTransferred = e.TotalBytesTransferred;

            // Example: 16384 of 65536 bytes gives 25; a remote size of 0 gives 100 instead of
            // dividing by zero.
            int percentComplete = m_filesize > 0 ? (int)(m_BytesTransferred * 100 / m_filesize) : 100;
            DownloadProgressChangedArgs ea = new DownloadProgressChangedArgs(m_BytesTransferred, Convert.ToInt64(m_filesize));            

            m_DelegateUpdateProgressBar(e.PercentComplete);

            Application.DoEvents();
        }
        /// <summary>
        /// Setting m_complete ends the wait loop in DownloadFile; removing both handlers lets the
        /// next DownloadFile attach them afresh.
        /// </summary>
        private void ftp_TransferComplete(object sender, TransferCompleteEventArgs e)
        {
            m_complete = true;

            ftp.TransferProgress -= ftp_TransferProgress;
            ftp.TransferComplete -= ftp_TransferComplete;
        }

        /// <summary>
        /// Copies the host and fixed connection settings onto the client; a proxy is set only when
        /// system configuration enables one, and a proxy port that cannot be converted falls back
        /// to 8080.
        /// </summary>
        void setProperties()
        {
            ftp.Host = m_server;
            ftp.Port = Convert.ToInt32("21");
            ftp.FileTransferType = TransferType.Binary;
            ftp.DataTransferMode = TransferMode.Active;

            // Apply Proxy parameters, if any.
            SysConfigBusinessLogic SysConfig = new SysConfigBusinessLogic();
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
                ProxyClientFactory factory = new ProxyClientFactory();
                IProxyClient proxy;
                if (SysConfig.ProxySetting.AuthenticationEnabled)
                {
                    proxy = factory.CreateProxyClient(ProxyType.Http, SysConfig.ProxySetting.Address, temp, SysConfig.ProxySetting.UserName, SysConfig.ProxySetting.Password);
                }
                else
                {
                    proxy = factory.CreateProxyClient(ProxyType.Http, SysConfig.ProxySetting.Address, temp);
                }
                ftp.Proxy = proxy;
            }
        }
        /// <summary>
        /// m_Aborted is set before ftp.Abort so that the FtpsException catch and the progress
        /// handler already see the abort when the transfer is interrupted.
        /// </summary>
        public void Abort()
        {
            m_Aborted = true;
            ftp.Abort();
            ftp.TransferProgress -= ftp_TransferProgress;
            ftp.TransferComplete -= ftp_TransferComplete;
        }
        public bool p_Abort { get { return m_Aborted; } }
        public bool p_Connected { get { return ftp.IsConnected; } }
        public bool p_Complete { get { return m_complete; } }
        public bool p_Success { get { return m_Success; } }
        public int p_Timeout { get { return ftp.TcpTimeout; } set { ftp.TcpTimeout = value; } }
        public override string ToString()
        {
            return "Host " + ftp.Host;
        }
    }
    /// <summary>
    /// Pairs bytes downloaded with the total size; ftp_TransferProgress creates one per progress
    /// event from m_BytesTransferred and m_filesize.
    /// </summary>
    public class DownloadProgressChangedArgs : EventArgs
    {
        private Int64 _BytesDownload;
        private Int64 _TotalBytes;
        public DownloadProgressChangedArgs(Int64 BytesDownload, Int64 TotleBytes)
        {
            _BytesDownload = BytesDownload;
            _TotalBytes = TotleBytes;

        }
        public Int64 BytesDownloaded { get { return _BytesDownload; } }
        public Int64 TotleBytes { get { return _TotalBytes; } }
    }
}
