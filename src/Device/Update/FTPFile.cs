namespace UltraWave_Suite.Device
{
    /// <summary>
    /// A file of a device update: the folder it is in (on the FTP server, or locally with a
    /// trailing separator) and its name.
    /// </summary>
    public class FTPFile
    {
        private string m_filePath;
        private string m_fileName;

        public FTPFile()
        {
        }

        public FTPFile(string filePath, string fileName)
        {
            m_filePath = filePath;
            m_fileName = fileName;
        }

        public string p_filePath { get { return m_filePath; } set { m_filePath = value; } }
        public string p_fileName { get { return m_fileName; } set { m_fileName = value; } }
    }
}

namespace UltraWave_Suite.Device.Update
{
    /// <summary>The update service's environment that a request names.</summary>
    public enum Environment
    {
        PROD
    }

    /// <summary>Sets the download bar to a percentage.</summary>
    public delegate void DelegateUpdateProgressBar(int percent);

    /// <summary>Sets the download bar's range and value.</summary>
    public delegate void DelegateSetupProgressBar(int min, int max, int value);
}
