// Stand-in for FSM.DotNetSSH (SSH and SCP to the handheld), written for this project. The handheld
// is a device and is not rebuilt: its file system is the local folder that the setting
// "DeviceFolder" names (relative to the program's folder when not rooted), so a remote path such
// as /home/predmain.db is that folder's home/predmain.db. Commands sent to the device are written
// to commands.log in that folder and never run on this machine. Only an address of this machine
// reaches the stand-in device.
using System;
using System.Configuration;
using System.IO;
using System.Net;

namespace FSM.DotNetSSH
{
    /// <summary>Progress of one file transfer: source, destination, bytes so far, total bytes, message.</summary>
    public delegate void FileTransferEvent(string src, string dst, int transferredBytes, int totalBytes, string message);

    /// <summary>What an SCP and an SSH session share: the connection to the device stand-in.</summary>
    public abstract class SshBase
    {
        protected SshBase(string host, string user, string password)
        {
            Host = host;
            User = user;
            Password = password;
        }

        public string Host { get; private set; }
        public string User { get; private set; }
        public string Password { get; set; }
        public bool Connected { get; private set; }

        /// <summary>The device's root folder.</summary>
        public static string DeviceRoot
        {
            get
            {
                string folder = ConfigurationManager.AppSettings["DeviceFolder"];
                if (string.IsNullOrEmpty(folder))
                    folder = "Device";
                return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));
            }
        }

        public void Connect()
        {
            IPAddress[] addresses;
            try
            {
                addresses = Dns.GetHostAddresses(Host);
            }
            catch (Exception ex)
            {
                throw new IOException("Unknown host " + Host + ": " + ex.Message, ex);
            }
            if (Array.Find(addresses, IPAddress.IsLoopback) == null)
                throw new IOException("No device answers at " + Host + ".");
            if (!Directory.Exists(DeviceRoot))
                throw new IOException("The device folder " + DeviceRoot + " does not exist.");
            Connected = true;
        }

        public void Close()
        {
            Connected = false;
        }

        protected string LocalPath(string remotePath)
        {
            if (!Connected)
                throw new InvalidOperationException("Not connected to " + Host + ".");
            return Path.Combine(DeviceRoot, remotePath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }
    }

    /// <summary>Copies files to and from the device.</summary>
    public class Scp : SshBase
    {
        public Scp(string host, string user, string password) : base(host, user, password) { }

        public event FileTransferEvent OnTransferStart;
        public event FileTransferEvent OnTransferProgress;
        public event FileTransferEvent OnTransferEnd;

        public void To(string localPath, string remotePath)
        {
            string target = LocalPath(remotePath);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            Copy(localPath, target, localPath, remotePath);
        }

        public void From(string remotePath, string localPath)
        {
            string source = LocalPath(remotePath);
            if (!File.Exists(source))
                throw new IOException("scp: " + remotePath + ": No such file or directory");
            string folder = Path.GetDirectoryName(Path.GetFullPath(localPath));
            Directory.CreateDirectory(folder);
            Copy(source, localPath, remotePath, localPath);
        }

        private void Copy(string from, string to, string src, string dst)
        {
            using (FileStream input = File.OpenRead(from))
            using (FileStream output = File.Create(to))
            {
                int total = (int)input.Length;
                int done = 0;
                if (OnTransferStart != null) OnTransferStart(src, dst, 0, total, "start");
                byte[] buffer = new byte[16384];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    done += read;
                    if (OnTransferProgress != null) OnTransferProgress(src, dst, done, total, "progress");
                }
                if (OnTransferEnd != null) OnTransferEnd(src, dst, done, total, "end");
            }
        }
    }

    /// <summary>Runs commands on the device: here each one is written to the device's commands.log.</summary>
    public class SshExec : SshBase
    {
        public SshExec(string host, string user, string password) : base(host, user, password) { }

        public string RunCommand(string command)
        {
            string log = LocalPath("/commands.log");
            File.AppendAllText(log, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + command + Environment.NewLine);
            return string.Empty;
        }
    }
}
