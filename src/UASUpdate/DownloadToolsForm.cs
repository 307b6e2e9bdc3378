/*
 * Shows a small fixed dialog that downloads one file asynchronously into the Downloads folder
 * under the user's profile, with a progress bar and a status line. The static _Instance holds the
 * one open window: GetInstance creates it, and the FormClosed handler cancels any running download
 * and clears it. The download begins only when the window is first shown. The completion handler
 * reports success, logs and shows an error, or ignores a cancelled transfer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace UltraWave_Suite.UASUpdate
{
    /// <summary>
    /// Downloads a tool the program needs (an installer named by the caller, from the caller's
    /// address) into the user's download folder, showing its progress. One window at a time:
    /// GetInstance hands out the open one.
    /// </summary>
    public class DownloadToolsForm : Form
    {
        /// <summary>
        /// Set by GetInstance and cleared when the window closes, so the next call builds a fresh
        /// window.
        /// </summary>
        private static DownloadToolsForm _Instance;

        private readonly string _FileName;
        private readonly Uri _Address;
        private readonly string _Target;
        private readonly Label _Status = new Label();
        private readonly ProgressBar _Progress = new ProgressBar();
        private readonly Button _Close = new Button();
        private WebClient _Client;

        private DownloadToolsForm(string FileName, string Url)
        {
            _FileName = FileName;
            // Resolves FileName against Url: a base ending in a slash keeps its last path segment,
            // while any other base has that segment replaced by FileName.
            _Address = new Uri(new Uri(Url), FileName);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            _Target = Path.Combine(folder, FileName);

            Text = "Download " + FileName;
            ClientSize = new Size(460, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            _Status.SetBounds(12, 12, 436, 36);
            _Progress.SetBounds(12, 52, 436, 20);
            _Close.SetBounds(348, 84, 100, 26);
            _Close.Text = "Close";
            _Close.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { _Status, _Progress, _Close });
            // Starting on Shown, not in the constructor, means GetInstance alone downloads
            // nothing.
            Shown += delegate { Start(); };
            FormClosed += delegate
            {
                // Cancelling makes the completion handler run with Cancelled set, so it leaves the
                // file and the closed window alone.
                if (_Client != null) _Client.CancelAsync();
                _Instance = null;
            };
        }

        public static DownloadToolsForm GetInstance(string FileName, string Url)
        {
            // An open window is returned as it is, with the file and address it was built with;
            // the new arguments are used only when a window is created.
            if (_Instance == null || _Instance.IsDisposed)
            {
                _Instance = new DownloadToolsForm(FileName, Url);
            }
            return _Instance;
        }

        private void Start()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_Target));
                _Status.Text = "Downloading " + _Address + " ...";
                _Client = new WebClient();
                // WebClient raises these events through the synchronization context of the thread
                // that started the download, here the UI thread, so the controls can be set
                // directly.
                _Client.DownloadProgressChanged += delegate(object sender, DownloadProgressChangedEventArgs e) { _Progress.Value = e.ProgressPercentage; };
                _Client.DownloadFileCompleted += Client_DownloadFileCompleted;
                _Client.DownloadFileAsync(_Address, _Target);
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Download of " + _FileName + " failed: " + ex.Message, Log.Level.Error);
                _Status.Text = ex.Message;
            }
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The handler can run after the window is gone, and touching its disposed controls
            // would throw.
            if (IsDisposed) return;
            if (e.Cancelled) return;
            if (e.Error != null)
            {
                Log.Instance.LogMsg("Download of " + _FileName + " failed: " + e.Error.Message, Log.Level.Error);
                _Status.Text = e.Error.Message;
                // Removes the partial file, so a failed download leaves nothing behind to run.
                File.Delete(_Target);
                return;
            }
            _Progress.Value = 100;
            _Status.Text = "Saved as " + _Target + ". Run it to install the tool.";
        }
    }
}
