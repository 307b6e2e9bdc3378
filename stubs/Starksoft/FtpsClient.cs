// Stand-in for the Starksoft FTP client (namespaces Starksoft.Aspen.Ftps and Starksoft.Aspen.Proxy),
// written for this project: only the members the project calls. It hands the work on to
// System.Net.FtpWebRequest (one request per command, binary, active or passive data connection).
// A Host of the form "host:port" names the server's port (the update service answers so).
using System;
using System.IO;
using System.Net;

namespace Starksoft.Aspen.Proxy
{
    /// <summary>
    /// Imitates the Starksoft FTP client by running each command as its own
    /// System.Net.FtpWebRequest with KeepAlive off, so no control connection stays open between
    /// calls as it does in Starksoft; Open only checks that the server answers one request.
    /// </summary>
    public enum ProxyType
    {
        None,
        Http
    }

    /// <summary>A proxy for the FTP requests; here the .NET web proxy that FtpWebRequest takes.</summary>
    public interface IProxyClient
    {
        IWebProxy WebProxy { get; }
    }

    public class ProxyClientFactory
    {
        private class HttpProxyClient : IProxyClient
        {
            public IWebProxy WebProxy { get; set; }
        }

        /// <summary>
        /// The type argument is ignored in this stub: both overloads always build an HTTP WebProxy,
        /// where Starksoft's factory builds a client of the type asked for.
        /// </summary>
        public IProxyClient CreateProxyClient(ProxyType type, string proxyHost, int proxyPort)
        {
            return new HttpProxyClient { WebProxy = new WebProxy(proxyHost, proxyPort) };
        }

        public IProxyClient CreateProxyClient(ProxyType type, string proxyHost, int proxyPort, string proxyUserName, string proxyPassword)
        {
            WebProxy proxy = new WebProxy(proxyHost, proxyPort);
            proxy.Credentials = new NetworkCredential(proxyUserName, proxyPassword);
            return new HttpProxyClient { WebProxy = proxy };
        }
    }
}

namespace Starksoft.Aspen.Ftps
{
    using Starksoft.Aspen.Proxy;

    public enum TransferType
    {
        Binary,
        Ascii
    }

    public enum TransferMode
    {
        Active,
        Passive
    }

    public class FtpsException : Exception
    {
        public FtpsException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(long totalBytesTransferred, int percentComplete)
        {
            TotalBytesTransferred = totalBytesTransferred;
            PercentComplete = percentComplete;
        }

        public long TotalBytesTransferred { get; private set; }
        public int PercentComplete { get; private set; }
    }

    public class TransferCompleteEventArgs : EventArgs
    {
        public TransferCompleteEventArgs(long bytesTransferred)
        {
            BytesTransferred = bytesTransferred;
        }

        public long BytesTransferred { get; private set; }
    }

    public class FtpsClient
    {
        private NetworkCredential _credentials;
        private string _directory = "/";
        private FtpWebRequest _request;
        private volatile bool _aborted;

        public string Host { get; set; }
        public int Port { get; set; } = 21;
        public TransferType FileTransferType { get; set; }
        public TransferMode DataTransferMode { get; set; }
        public IProxyClient Proxy { get; set; }
        public int TcpTimeout { get; set; } = 30000;
        public bool IsConnected { get; private set; }

        public event EventHandler<TransferProgressEventArgs> TransferProgress;
        public event EventHandler<TransferCompleteEventArgs> TransferComplete;

        /// <summary>Logs in: the server's listing of the root must answer.</summary>
        public void Open(string user, string password)
        {
            _credentials = new NetworkCredential(user, password);
            _directory = "/";
            _aborted = false;
            Run(WebRequestMethods.Ftp.PrintWorkingDirectory, "", r => 0L);
            IsConnected = true;
        }

        public void ChangeDirectory(string path)
        {
            string directory = path.StartsWith("/") ? path : _directory + path;
            if (!directory.EndsWith("/"))
                directory += "/";
            Run(WebRequestMethods.Ftp.ListDirectory, directory, r => 0L);
            _directory = directory;
        }

        public long GetFileSize(string path)
        {
            return Run(WebRequestMethods.Ftp.GetFileSize, path, r => r.ContentLength);
        }

        /// <summary>Downloads the file into the stream, reporting progress, then completion.</summary>
        public void GetFile(string remotePath, Stream outStream, bool restart)
        {
            // The restart argument is ignored here, so every download starts from the first byte
            // instead of resuming as Starksoft can.
            long size = GetFileSize(remotePath);
            long total = Run(WebRequestMethods.Ftp.DownloadFile, remotePath, response =>
            {
                long count = 0;
                byte[] buffer = new byte[32768];
                using (Stream input = response.GetResponseStream())
                {
                    int read;
                    while (!_aborted && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outStream.Write(buffer, 0, read);
                        count += read;
                        if (TransferProgress != null)
                            TransferProgress(this, new TransferProgressEventArgs(count, size > 0 ? (int)(count * 100 / size) : 100));
                    }
                }
                return count;
            });
            if (_aborted)
                throw new FtpsException("The transfer was aborted.", null);
            if (TransferComplete != null)
                TransferComplete(this, new TransferCompleteEventArgs(total));
        }

        public void Close()
        {
            // Only clears the flag, since each request here has already ended; Starksoft closes
            // its open connection to the server.
            IsConnected = false;
        }

        public void Abort()
        {
            _aborted = true;
            FtpWebRequest request = _request;
            if (request != null)
                request.Abort();
        }

        private long Run(string method, string path, Func<FtpWebResponse, long> read)
        {
            string target = path.StartsWith("/") ? path : _directory + path;
            string host = Host;
            int port = Port;
            int colon = host.LastIndexOf(':');
            if (colon > 0 && int.TryParse(host.Substring(colon + 1), out port))
                host = host.Substring(0, colon);
            else
                port = Port;
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new UriBuilder("ftp", host, port, target).Uri);
            request.Method = method;
            request.Credentials = _credentials;
            request.UseBinary = FileTransferType == TransferType.Binary;
            request.UsePassive = DataTransferMode == TransferMode.Passive;
            request.Timeout = TcpTimeout;
            request.KeepAlive = false;
            request.Proxy = Proxy == null ? null : Proxy.WebProxy;
            _request = request;
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    return read(response);
                }
            }
            catch (WebException ex)
            {
                throw new FtpsException(method + " " + target + ": " + ex.Message, ex);
            }
            finally
            {
                _request = null;
            }
        }
    }
}
