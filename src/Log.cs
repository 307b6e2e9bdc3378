/*
 * Keeps one process-wide log that appends lines to Suite.log under the local application data
 * folder and passes each message to registered observers. A single lock guards both the observer
 * list and file access. LogMsg writes the file and copies the observer list while holding the
 * lock, then calls the observers after releasing it. One observer can also be marked as the splash
 * logger, which can be fetched later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace UltraWave_Suite
{
    /// <summary>
    /// Receives every message that is logged, e.g. the splash screen at start.
    /// </summary>
    public interface ILogObserver
    {
        void LogMessage(string Message, Log.Level MessageLevel);
    }

    /// <summary>
    /// The program's log: each message goes to the log file and to the registered observers.
    /// Splash messages only go to the observers.
    /// </summary>
    public class Log
    {
        public enum Level
        {
            Verbose,
            Warning,
            Error,
            SplashMessage
        }

        /// <summary>
        /// Created once, when the class is first used; the private constructor keeps other
        /// instances from being made.
        /// </summary>
        private static readonly Log _Instance = new Log();
        private readonly object _Lock = new object();
        private readonly List<ILogObserver> _Observers = new List<ILogObserver>();
        private ILogObserver _SplashLogger = null;
        private string _LogFile;

        private Log()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UAS");
            _LogFile = Path.Combine(folder, "Suite.log");
        }

        public static Log Instance
        {
            get { return _Instance; }
        }

        public string LogFile
        {
            get { return _LogFile; }
        }

        /// <summary>
        /// Each line holds the local time as yyyy-MM-dd HH:mm:ss, the level in brackets such as
        /// [Error], then the message. The folder is created on each write in case it is missing. IO
        /// and access errors are swallowed, so a locked or read-only file does not fail the caller.
        /// </summary>
        public void LogMsg(string Message, Level MessageLevel)
        {
            ILogObserver[] observers;
            lock (_Lock)
            {
                if (MessageLevel != Level.SplashMessage)
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(_LogFile));
                        File.AppendAllText(_LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + MessageLevel + "] " + Message + Environment.NewLine);
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
                // Observers are called on a copy taken under the lock. A callback therefore runs
                // without the lock and may register or unregister observers without breaking the
                // loop.
                observers = _Observers.ToArray();
            }
            foreach (ILogObserver observer in observers)
                observer.LogMessage(Message, MessageLevel);
        }

        public void RegisterObserver(ILogObserver Observer)
        {
            lock (_Lock)
            {
                // Registering the same observer twice has no effect.
                if (!_Observers.Contains(Observer))
                    _Observers.Add(Observer);
            }
        }

        /// <summary>
        /// The splash logger is an observer like the others; it is the one GetSplashLogger hands back.
        /// </summary>
        public void RegisterSplashLogger(ILogObserver Observer)
        {
            _SplashLogger = Observer;
            RegisterObserver(Observer);
        }

        public ILogObserver GetSplashLogger()
        {
            return _SplashLogger;
        }

        public void UnregisterObserver(ILogObserver Observer)
        {
            lock (_Lock)
            {
                // A null observer is ignored. Removing the splash logger also clears it, so
                // GetSplashLogger returns null afterwards.
                if (Observer == null)
                    return;
                _Observers.Remove(Observer);
                if (Observer == _SplashLogger)
                    _SplashLogger = null;
            }
        }

        /// <summary>
        /// Shows the log file in a window.
        /// </summary>
        public void ViewLog()
        {
            string text;
            lock (_Lock)
            {
                // Read under the lock, so no append runs while the file is being read; a missing
                // file shows an empty window.
                text = File.Exists(_LogFile) ? File.ReadAllText(_LogFile) : string.Empty;
            }
            using (Form frmLog = new Form())
            {
                TextBox txtLog = new TextBox();
                txtLog.Multiline = true;
                txtLog.ReadOnly = true;
                txtLog.ScrollBars = ScrollBars.Both;
                txtLog.WordWrap = false;
                txtLog.Dock = DockStyle.Fill;
                txtLog.Text = text;
                frmLog.Text = "Log - " + _LogFile;
                frmLog.Size = new System.Drawing.Size(800, 500);
                frmLog.StartPosition = FormStartPosition.CenterParent;
                frmLog.Controls.Add(txtLog);
                frmLog.ShowDialog();
            }
        }
    }
}
