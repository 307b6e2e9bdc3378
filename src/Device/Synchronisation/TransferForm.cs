/*
 * Queues named operations for the handheld and runs them in order over one SCP client and one SSH
 * session, showing each operation's description in a label and file transfers in a progress bar.
 * Each Add method wraps its operation in a closure stored with that description in _Tasks.
 * RunTasks connects both clients, runs the queue and sets _Result only when every task returns
 * without throwing. ShowDialog runs the queue once the window appears, while SetTimeDate runs a
 * single command without showing it. Queued tasks stay until ClearFiles, so a second run repeats
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FSM.DotNetSSH;

namespace UltraWave_Suite.Device.Synchronisation
{
    /// <summary>
    /// Runs queued transfers and commands on the handheld over SCP/SSH while it shows their
    /// progress. The tasks run when the window is shown (ShowDialog); p_result then tells whether
    /// all of them succeeded, and ClearFiles empties the queue for the next step.
    /// </summary>
    public class TransferForm : Form
    {
        private const string DeviceUser = "root";
        private const string DevicePassword = "";

        private readonly string _Address;
        private readonly bool _KeepOpen;
        private readonly FileTransferEvent _OnStart;
        private readonly FileTransferEvent _OnProgress;
        private readonly FileTransferEvent _OnEnd;
        /// <summary>
        /// Run in the order added; each key is the text shown in the label and written to the log.
        /// </summary>
        private readonly List<KeyValuePair<string, Action<Scp, SshExec>>> _Tasks = new List<KeyValuePair<string, Action<Scp, SshExec>>>();
        private readonly Label _Label = new Label();
        private readonly ProgressBar _Progress = new ProgressBar();
        /// <summary>
        /// Reset to false at the start of every run, so it never reports an earlier run's success.
        /// </summary>
        private bool _Result;

        /// <summary>
        /// KeepOpen leaves the window open after the tasks until the user closes it. The three
        /// events (each may be null) report every file transfer.
        /// </summary>
        public TransferForm(string Address, bool KeepOpen, FileTransferEvent OnTransferStart, FileTransferEvent OnTransferProgress, FileTransferEvent OnTransferEnd)
        {
            _Address = Address;
            _KeepOpen = KeepOpen;
            _OnStart = OnTransferStart;
            _OnProgress = OnTransferProgress;
            _OnEnd = OnTransferEnd;

            Text = "Device " + Address;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 70);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            _Label.SetBounds(12, 10, 356, 18);
            _Progress.SetBounds(12, 34, 356, 20);
            Controls.Add(_Label);
            Controls.Add(_Progress);
        }

        public bool p_result
        {
            get { return _Result; }
        }

        public void AddDownloadScpFile(string LocalFile, string RemoteFile)
        {
            // The closure captures both paths, so nothing is transferred until RunTasks reaches
            // this task.
            AddTask("Downloading " + RemoteFile, delegate(Scp scp, SshExec ssh) { scp.From(RemoteFile, LocalFile); });
        }

        public void AddUploadScpFile(string LocalFile, string RemoteFile)
        {
            AddTask("Uploading " + RemoteFile, delegate(Scp scp, SshExec ssh) { scp.To(LocalFile, RemoteFile); });
        }

        /// <summary>
        /// Stops the named process on the device.
        /// </summary>
        public void AddProcessScp(string Process)
        {
            // Stops every process with that name through the SSH session.
            AddTask("Stopping " + Process, delegate(Scp scp, SshExec ssh) { ssh.RunCommand("killall " + Process); });
        }

        /// <summary>
        /// Starts the named program of /sbin, in the background when asked.
        /// </summary>
        public void AddCommandScp(string Program, bool Background)
        {
            // With Background, output goes to /dev/null and a trailing "&" lets the command return
            // without waiting. For example, Program "x" with Background runs "/sbin/x > /dev/null
            // 2>&1 &".
            AddTask("Starting " + Program, delegate(Scp scp, SshExec ssh) { ssh.RunCommand("/sbin/" + Program + (Background ? " > /dev/null 2>&1 &" : "")); });
        }

        public void AddSystemCommandScp(string Command, bool Background)
        {
            AddTask("Running " + Command, delegate(Scp scp, SshExec ssh) { ssh.RunCommand(Command + (Background ? " &" : "")); });
        }

        public void AddCopyScpTask(string Source, string Target)
        {
            // The "&& sync" runs only after a successful copy, so the data is flushed to storage
            // before the next task starts.
            AddTask("Copying " + Source, delegate(Scp scp, SshExec ssh) { ssh.RunCommand("cp " + Source + " " + Target + " && sync"); });
        }

        public void ClearFiles()
        {
            _Tasks.Clear();
        }

        /// <summary>
        /// Sets the device's clock at once (no window).
        /// </summary>
        public void SetTimeDate(DateTime Now)
        {
            // Discards anything already queued so only the clock command runs, and clears again
            // afterwards so a later run does not repeat it.
            ClearFiles();
            AddSystemCommandScp("date -s \"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"", false);
            RunTasks();
            ClearFiles();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // BeginInvoke posts the run to the message queue, so the window is painted before the
            // blocking transfers start on the UI thread.
            BeginInvoke(new MethodInvoker(delegate()
            {
                RunTasks();
                // ShowDialog returns OK when every task succeeded and Abort otherwise.
                DialogResult = _Result ? DialogResult.OK : DialogResult.Abort;
                if (!_KeepOpen)
                    Close();
            }));
        }

        private void AddTask(string Description, Action<Scp, SshExec> Task)
        {
            _Tasks.Add(new KeyValuePair<string, Action<Scp, SshExec>>(Description, Task));
        }

        private void RunTasks()
        {
            Scp scp = new Scp(_Address, DeviceUser, DevicePassword);
            SshExec ssh = new SshExec(_Address, DeviceUser, DevicePassword);
            // A total of 0 still gives a maximum of 1, so the bar keeps a usable range.
            scp.OnTransferStart += delegate(string src, string dst, int done, int total, string msg) { _Progress.Maximum = Math.Max(total, 1); Report(_OnStart, src, dst, done, total, msg); };
            // Clamped because a Value above Maximum throws; for example, done 5000 with a maximum
            // of 4096 sets 4096.
            scp.OnTransferProgress += delegate(string src, string dst, int done, int total, string msg) { _Progress.Value = Math.Min(done, _Progress.Maximum); Report(_OnProgress, src, dst, done, total, msg); };
            scp.OnTransferEnd += delegate(string src, string dst, int done, int total, string msg) { Report(_OnEnd, src, dst, done, total, msg); };
            _Result = false;
            try
            {
                scp.Connect();
                ssh.Connect();
                foreach (KeyValuePair<string, Action<Scp, SshExec>> task in _Tasks)
                {
                    _Label.Text = task.Key;
                    Log.Instance.LogMsg("Device " + _Address + ": " + task.Key, Log.Level.Verbose);
                    // The tasks block the UI thread, so pending messages are processed here to
                    // repaint the new label text.
                    Application.DoEvents();
                    task.Value(scp, ssh);
                }
                // Reached only when both connections opened and no task threw; the first exception
                // skips all remaining tasks.
                _Result = true;
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Device " + _Address + ": " + ex.Message, Log.Level.Error);
                // The error replaces the task text, so it stays visible while the window is open.
                _Label.Text = ex.Message;
            }
            finally
            {
                // Both clients are closed even when connecting failed part way.
                scp.Close();
                ssh.Close();
            }
        }

        /// <summary>
        /// A null handler is skipped, so callers may pass null for any of the three events.
        /// </summary>
        private static void Report(FileTransferEvent Handler, string src, string dst, int done, int total, string msg)
        {
            if (Handler != null)
                Handler(src, dst, done, total, msg);
        }
    }
}
