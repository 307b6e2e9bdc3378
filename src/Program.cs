/*
 * Starts the program: it sets up error handling and display cultures, shows a splash window that
 * receives log messages, checks the licence, and tests the database connection before the main
 * window runs. A failed connection ends the program with a message before any main window exists.
 * The licence check's timer is disposed on every exit path: after a failed check, after a failed
 * connection and after the main window closes.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.License;
using UltraWave_Suite.Database;

namespace UltraWave_Suite
{
    static class Program
    {
        /// <summary>
        /// The start: cultures, log and splash, the licence check, the database connection, then
        /// the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // SetCompatibleTextRenderingDefault must run before any window is created, so both
            // calls come first.
            Application.SetCompatibleTextRenderingDefault(false);
            // Exceptions on the UI thread are logged and shown here instead of ending the program.
            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
            {
                Log.Instance.LogMsg("Unhandled exception: " + e.Exception, Log.Level.Error);
                MessageBox.Show(e.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            };

            // The PC's own culture is kept before the display language replaces it.
            System.Globalization.CultureInfo pcCulture = BLShared.PCCulture;
            // Set before any window is built, so the splash and main window are created under
            // these cultures.
            Thread.CurrentThread.CurrentCulture = BLShared.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = BLShared.CurrentUICulture;

            Log.Instance.LogMsg("Starting (PC culture " + pcCulture.Name + ", display language " + BLShared.CurrentUICulture.Name + ").", Log.Level.Verbose);
            frmSplash splash = new frmSplash();
            splash.Show();
            Log.Instance.RegisterSplashLogger(splash);

            // Without a valid licence the program runs in trial mode; with one, the licence is
            // checked again while the program runs.
            Log.Instance.LogMsg("Checking licence.", Log.Level.SplashMessage);
            LicenseLogicReCheck licenceCheck = new LicenseLogicReCheck();
            if (!licenceCheck.CheckForValidLicence())
            {
                licenceCheck.DisposeTimer();
                Log.Instance.LogMsg("No valid licence: trial mode.", Log.Level.Verbose);
            }

            Log.Instance.LogMsg("Connecting to the database.", Log.Level.SplashMessage);
            try
            {
                // Opening and closing at once only tests that the server can be reached.
                DAShared.GetDatabase().OpenConnection();
                DAShared.GetDatabase().CloseConnection();
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Cannot connect to the database " + DAShared.GetDBHostName() + ": " + ex.Message, Log.Level.Error);
                splash.Close();
                MessageBox.Show("Cannot connect to the database server " + DAShared.GetDBHostName() + ":\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                licenceCheck.DisposeTimer();
                return;
            }

            MainForm mainForm = new MainForm();
            // The splash stays open, still receiving log messages, until the main window first
            // appears.
            mainForm.Shown += delegate
            {
                Log.Instance.UnregisterObserver(splash);
                splash.Close();
            };
            Application.Run(mainForm);
            // Application.Run returns only when the main window closes.
            licenceCheck.DisposeTimer();
        }
    }
}
