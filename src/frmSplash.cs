/*
 * Builds a fixed, centred start window that shows the product name and a status line, and, as a
 * log observer, puts each splash-level message into that line while all other levels are ignored.
 * Messages may arrive on any thread and are passed to the form's own thread before the label is
 * changed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UltraWave_Suite
{
    /// <summary>
    /// The start window: shows the splash messages logged while the program starts.
    /// </summary>
    public class frmSplash : Form, ILogObserver
    {
        private Label lblMessage;

        public frmSplash()
        {
            lblMessage = new Label();
            lblMessage.Dock = DockStyle.Bottom;
            lblMessage.Height = 30;
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            Label lblTitle = new Label();
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.Font = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold);
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            lblTitle.Text = Application.ProductName;
            // The fill label is added before the bottom one because WinForms docks controls from
            // the end of the collection first; in the other order the title would take the whole
            // form and cover the status line.
            Controls.Add(lblTitle);
            Controls.Add(lblMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(420, 200);
        }

        public void LogMessage(string Message, Log.Level MessageLevel)
        {
            // A message that arrives after the window is closed is dropped, since a disposed form
            // can neither be invoked nor drawn.
            if (MessageLevel != Log.Level.SplashMessage || IsDisposed)
                return;
            // Controls may be changed only on the thread that created them; BeginInvoke queues
            // this same call there without waiting, so a logging thread is not held up.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { LogMessage(Message, MessageLevel); }));
                return;
            }
            lblMessage.Text = Message;
            // Refresh redraws the label at once, so the new text shows even while the form's
            // thread is busy and not yet back in its message loop.
            lblMessage.Refresh();
        }
    }
}
