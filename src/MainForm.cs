/*
 * Runs the main window's startup and menu handling. The form load event prepares the databases and
 * settings, builds the menus, shows the default database tree, applies the saved layout and starts
 * a background update check. The order of these steps matters: settings are reloaded after the
 * trial-mode changes, and the database is loaded into cache before the tree is drawn from it. The
 * language menu items store an enum value in their Tag, and the click handler reads it back to
 * pick a culture before the application exits. The database-selection handler compares the
 * connection schema from before and after its dialog to decide whether cached sensors, alarms,
 * images and the rescue tree must be rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinStatusBar;
using ZedGraph;
using CrystalDecisions;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.SystemConfig;

namespace UltraWave_Suite
{
    public partial class MainForm : Form
    {
        #region Events

        /// <summary>
        /// Main Form load event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // An exception at any step skips every later step, including maximizing the window and
            // starting the update thread, and is then reported through DisplayException.
            try
            {
                // to double buffer display for smooth display with less flickering.
                this.SetDoubleBuffered(this);

                // Add menu for changing display language manually
                AddUILanguageMenu();

                // arrange the menus
                ArrangeMenus();

                // This one settings object serves the trial-mode reads and writes below and the
                // final ReloadDefaultSettings call, so every write is made before the cache is
                // refreshed.
                SystemConfig.SysConfigBusinessLogic SCBL = new SystemConfig.SysConfigBusinessLogic();

                // check for new version updates
                Log.Instance.LogMsg(_ResManager.GetString("z_msgsplashnewversion", BLShared.CurrentUICulture), Log.Level.SplashMessage);
                // Version updates are applied before any trial or default-database check reads the
                // settings or the database.
                DatabaseSetup.DbSetupBusinessLogic.NewVersionUpdates();

                // The trial steps run only in trial mode and finish before the settings are
                // reloaded, so the reloaded values include the new launch count and init date.
                if (BLShared.IsTrialMode)
                {
                    // An expired or invalid trial rebuilds the trial database and resets the
                    // launch counter. The increment below then starts from the reset value.
                    if (!(BLShared.IsTrialModeValid()))
                    {
                        // This plain text is sent at the splash level, so it appears on the splash
                        // screen during a rebuild.
                        Log.Instance.LogMsg("Re-initializing Trial Mode Database.", Log.Level.SplashMessage);
                        BLShared.CreateTrialModeDatabase();

                        BLShared.ResetLaunchCounter();
                    }

                    // The launch count is stored as text and read back with Convert.ToInt32. For
                    // example, a stored "4" is written back as "5" on this launch.
                    int TrialLaunches = Convert.ToInt32(SCBL.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TrialLaunches));
                    TrialLaunches = TrialLaunches + 1;
                    // The new count goes back into the Default_Settings group under the
                    // TrialLaunches key.
                    SystemConfig.SysConfig Config = new SystemConfig.SysConfig(SystemConfig.SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.TrialLaunches, TrialLaunches.ToString());
                    SCBL.UpdateSystemSetting(Config);

                    // Checks whether the demo database exists by name. A null result means it has
                    // to be created.
                    Node.NodeBusinessLogic NBL = new Node.NodeBusinessLogic();
                    if (NBL.RetrieveDatabase(BLShared.DemoDatabaseName) == null)
                    {
                        // Recreating a missing demo database here does not reset the launch
                        // counter, unlike the invalid-trial case above.
                        Log.Instance.LogMsg("DEMO DATA not exists for the trial version. Re-initialize DEMO DATA", Log.Level.Verbose);
                        Log.Instance.LogMsg("Initializing Trial Mode Database.", Log.Level.SplashMessage);
                        BLShared.CreateTrialModeDatabase();
                    }
                    else if (SCBL.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.DemoDataInitDate) == string.Empty)
                    {
                        // The date is written as day, abbreviated month and four-digit year,
                        // formatted with the current thread culture.
                        string InitDate = DateTime.Now.ToString("dd/MMM/yyyy");
                        SystemConfig.SysConfig InitConfig = new SystemConfig.SysConfig(SystemConfig.SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.DemoDataInitDate, InitDate);
                        SCBL.UpdateSystemSetting(InitConfig);
                    }
                }

                // Important : Load the SysConfig value into this code to make sure it is the top most code, to ensure only 1 type of settings in this assembly!
                SCBL.ReloadDefaultSettings();

                // check and loads the default database
                Node.NodeBusinessLogic NL = new Node.NodeBusinessLogic();
                // The grease list cache is refreshed before the default database loads, so later
                // steps can use it.
                Log.Instance.LogMsg(_ResManager.GetString("z_msgsplashloaddefault", BLShared.CurrentUICulture), Log.Level.SplashMessage);
                UltraWave_Suite.Grease.GreaseBusinessLogic.RefreshGreaseListCache();

                // load default database
                DateTime TimeStartDDB = DateTime.Now;
                // The default database is loaded into cache here. DisplayDefaultDatabaseTree later
                // draws the tree from that cache, so this call must come first.
                NL.LoadDefaultDatabase(null);
                double TimeEndDDB = DateTime.Now.Subtract(TimeStartDDB).TotalSeconds;
                // The elapsed time is logged in seconds only at verbose level. For example, a load
                // taking 1.25 seconds is logged as "1.25 sec".
                Log.Instance.LogMsg("Time spent to LoadDefaultDatabase(): " + TimeEndDDB + " sec", Log.Level.Verbose);

                // load surveys for surveytype (SD9170/GARRALIA270)
                LoadUploadedSurveys();

                // When no user has logged in by this point, a fixed login user is fetched so that
                // later rights checks have a user to test.
                if (BLShared.CurrentUser == null)
                {
                    BLShared.CurrentUser = Login.LoginUserManager.RetrieveLoginUser("garralia", "garralia");
                }

                //Set Display Format for kDate(Display date) and kTime(Display time) in the Status Bar
                usStateBar.Panels["kDate"].FormatInfo = BLShared.PCCulture;
                // The date panel uses the PC culture's long date pattern. The time panel gets only
                // the culture and keeps its own format.
                usStateBar.Panels["kDate"].DateTimeFormat = BLShared.PCCulture.DateTimeFormat.LongDatePattern;
                usStateBar.Panels["kTime"].FormatInfo = BLShared.PCCulture;
                // The host panel shows a localized label, " : ", then the host name returned by
                // the data layer.
                usStateBar.Panels["kDBHost"].Text = _ResManager.GetString("z_txtdbserver", BLShared.CurrentUICulture) + " : " + DAShared.GetDBHostName();

                // load layout
                Log.Instance.LogMsg(_ResManager.GetString("z_msgsplashloadlayout", BLShared.CurrentUICulture), Log.Level.SplashMessage);
                // Layout settings are read from storage only if nothing has loaded them yet.
                if (BLShared.LayoutSettings == null)
                {
                    BLShared.ReadLayoutSettings();
                }

                // set layout variables
                SetLayoutVariables();

                // display default database from cache
                Log.Instance.LogMsg(_ResManager.GetString("z_msgsplashloadinterface", BLShared.CurrentUICulture), Log.Level.SplashMessage);
                // Times the tree display for the verbose log, in the same way as the database load
                // above.
                DateTime TimeStart3 = DateTime.Now;
                DisplayDefaultDatabaseTree();
                double Total3 = DateTime.Now.Subtract(TimeStart3).TotalSeconds;
                Log.Instance.LogMsg("Time spent to DisplayDefaultDatabaseTree(): " + Total3 + " sec", Log.Level.Verbose);

                // use layout if exists
                Log.Instance.LogMsg(_ResManager.GetString("z_msgsplashapplayout", BLShared.CurrentUICulture), Log.Level.SplashMessage);
                // The layout is applied after the tree exists, so any saved layout acts on the
                // nodes just drawn.
                ApplyLayoutSettings();

                // Once the splash logger is unregistered, later SplashMessage logs no longer reach
                // the splash screen.
                Log.Instance.UnregisterObserver(Log.Instance.GetSplashLogger());
                WindowState = FormWindowState.Maximized;

                // The grid headers are localized after the layout is applied, so the captions come
                // from resources for the current UI culture.
                SetMeasurementGridColumnHeaders();

                // If an update-check thread is already running, no second one is started. This
                // return is the last step of the load, so nothing else is skipped.
                if (m_StartupCheckUpdatesThread != null && m_StartupCheckUpdatesThread.IsAlive)
                    return;

                // Both handshake events are reset before the thread starts, so a signal left over
                // from an earlier run cannot look like a stop request or a finished thread.
                m_StartupCheckUpdatesThread = new Thread(new ThreadStart(CheckUASUpdate));
                stopThread_StartupCheckUpdates.Reset();
                thread_StartupCheckUpdates_Stopped.Reset();
                m_StartupCheckUpdatesThread.Start();
            }
            catch (Exception Ex)
            {
                // The method name passed here labels where the exception came from.
                DisplayException(Ex, "MainForm_Load(object sender, EventArgs e)");
            }
        }

        /// <summary>
        /// Sets each grid column caption from resources. The key is built from the prefix, the band
        /// key and the column key, so band "Band0" and column "Value" give
        /// "ugMeasurementList_ColHdr_Band0_Value".
        /// </summary>
        private void SetMeasurementGridColumnHeaders()
        {
            const string ColumnHeaderKey = "ugMeasurementList_ColHdr_";
            foreach (UltraGridBand band in this.ugMeasurementList.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn column in band.Columns)
                {
                    // ResourceManager.GetString returns null when no resource matches the key, and
                    // that null becomes the caption.
                    column.Header.Caption = _ResManager.GetString(ColumnHeaderKey + band.Key + "_" + column.Key, BLShared.CurrentUICulture);
                }
            }
        }

        /// <summary>
        /// Stops the update-check thread and blocks until it has ended. It does nothing if the
        /// thread was never created or has already finished.
        /// </summary>
        public void StopThread_StartupCheckUpdates()
        {
            if (m_StartupCheckUpdatesThread != null)
            {
                if (m_StartupCheckUpdatesThread.IsAlive == true)
                {
                    // The stop event is set before Abort so the thread can see that a stop was
                    // requested.
                    stopThread_StartupCheckUpdates.Set();
                    m_StartupCheckUpdatesThread.Abort();
                    // The loop ends when the thread is no longer alive, or when the thread sets
                    // the stopped event within a 100 ms wait.
                    while (m_StartupCheckUpdatesThread.IsAlive)
                    {
                        // wait 100 ms and check if the thread has finished work
                        if (true == WaitHandle.WaitAll(new ManualResetEvent[] { thread_StartupCheckUpdates_Stopped }, 100, true))
                        {
                            // A signaled stopped event ends the wait even if IsAlive has not yet
                            // turned false.
                            break;
                        }
                        // If you don't wait for all threads running will process all remaining messages
                        Application.DoEvents();
                    }
                }
            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Display menus
        /// </summary>
        private void ArrangeMenus()
        {
            // Failures here are reported but do not stop the form load, which goes on with
            // whatever menu state was reached.
            try
            {
                // Read once so that every Enabled flag below uses the same trial value.
                bool IsTrialMode = BLShared.IsTrialMode;

                // Add upload key menu
                ToolStripMenuItem tsmUploadKey = new ToolStripMenuItem();
                // The upload-key item is added whenever this method runs, whatever the licence.
                // Its parent's visibility, set below, decides whether it can be reached.
                tsmUploadKey.Text = _ResManager.GetString("z_uploadkeytxt", BLShared.CurrentUICulture);
                tsmUploadKey.Name = "Upload key";
                tsmUploadKey.Click += new EventHandler(CreateGARRALIA270KeyUploadForm);
                toolStripMenuItemGARRALIA270.DropDownItems.Add(tsmUploadKey);

                // These five items start hidden. Any one of the licence groups below makes all
                // five visible again, so the three blocks act as a single OR over their flags.
                garraLia270SurveysToolStripMenuItem.Visible = false;
                toolStripMenuItemGARRALIA270.Visible = false;
                updateFirmwareToolStripMenuItem.Visible = false;
                mnuToGARRALIA270.Visible = false;
                cntAddToGARRALIA270.Visible = false;

                // check these licences
                if (Base_Classes.License.LicenseLogic.p_StaticLicence || Base_Classes.License.LicenseLogic.p_StaticNetworkLicence || Base_Classes.License.LicenseLogic.p_StaticMINENORLicence || Base_Classes.License.LicenseLogic.p_StaticNetworkMINENORLicence)
                {
                    // Any one of the four static licence flags shows the five items.
                    garraLia270SurveysToolStripMenuItem.Visible = true;
                    toolStripMenuItemGARRALIA270.Visible = true;
                    updateFirmwareToolStripMenuItem.Visible = true;
                    mnuToGARRALIA270.Visible = true;
                    cntAddToGARRALIA270.Visible = true;
                }

                // check these licences
                if (Base_Classes.License.LicenseLogic.p_DynamicLicence || Base_Classes.License.LicenseLogic.p_DynamicNetworkLicence || Base_Classes.License.LicenseLogic.p_DynamicMINENORLicence || Base_Classes.License.LicenseLogic.p_DynamicNetworkMINENORLicence)
                {
                    // Any one of the four dynamic licence flags shows the same five items.
                    garraLia270SurveysToolStripMenuItem.Visible = true;
                    toolStripMenuItemGARRALIA270.Visible = true;
                    updateFirmwareToolStripMenuItem.Visible = true;
                    mnuToGARRALIA270.Visible = true;
                    cntAddToGARRALIA270.Visible = true;
                }

                // check these licences
                if (Base_Classes.License.LicenseLogic.p_DealerLicence)
                {
                    // The dealer licence alone is also enough to show them.
                    garraLia270SurveysToolStripMenuItem.Visible = true;
                    toolStripMenuItemGARRALIA270.Visible = true;
                    updateFirmwareToolStripMenuItem.Visible = true;
                    mnuToGARRALIA270.Visible = true;
                    cntAddToGARRALIA270.Visible = true;
                }

                // The sensors menu is shown only with the development licence flag, whatever the
                // other licences are.
                toolStripMenuIntellSensors.Visible = Base_Classes.License.LicenseLogic.p_DevelopmentLicence;

                // Edit || Create database , need to ensure that is not running on trial mode
                mnuDbNew.Enabled = !IsTrialMode;
                // Each item that creates, imports or restructures data, and the update items, is
                // disabled in trial mode. An item made visible above can therefore still be
                // visible but disabled.
                importDataManagerDataToolStripMenuItem.Enabled = !IsTrialMode;
                treeStructureToolStripMenuItem.Enabled = !IsTrialMode;
                toolStripMenuItem29.Enabled = !IsTrialMode;
                databaseToolStripMenuItem.Enabled = !IsTrialMode;
                treeStructureToolStripMenuItem1.Enabled = !IsTrialMode;
                toolStripMenuItem39.Enabled = !IsTrialMode;
                databaseToolStripMenuItem1.Enabled = !IsTrialMode;
                mnuDatabaseSettings.Enabled = !IsTrialMode;
                updateFirmwareToolStripMenuItem.Enabled = !IsTrialMode;
                checkForUpdatesToolStripMenuItem.Enabled = !IsTrialMode;
                
            }
            catch (Exception Ex)
            {
                // The text passed here labels the error source for DisplayException.
                DisplayException(Ex, "rrangeTrialModeMenus(bool IsTrialMode)");
            }
        }

        /// <summary>
        /// Adds seven language items to the language menu, each wired to UILanguage_Click. An item
        /// is checked only when the current UI culture name equals the culture that
        /// UILanguage_Click maps to it.
        /// </summary>
        private void AddUILanguageMenu()
        {
            try
            {
                ToolStripMenuItem tsmItem = null;

                tsmItem = new ToolStripMenuItem(BLShared.UILanguages.English.ToString());
                // The Tag holds the enum's hash code. UILanguage_Click turns it back into the enum
                // with Convert.ToInt32 and a cast, which relies on an int-based enum's hash code
                // equalling its value.
                tsmItem.Tag = BLShared.UILanguages.English.GetHashCode(); 
                // The comparison is an exact string match, so a UI culture such as "en-GB" leaves
                // the English item unchecked.
                if (BLShared.CurrentUICulture.Name == "en-US")
                {
                    tsmItem.Checked = true;
                }
                tsmItem.Click += new EventHandler(UILanguage_Click);
                tsmLanguage.DropDownItems.Add(tsmItem);

                tsmItem = new ToolStripMenuItem(BLShared.UILanguages.Français.ToString());
                tsmItem.Tag = BLShared.UILanguages.Français.GetHashCode(); 
                if (BLShared.CurrentUICulture.Name == "fr-BE")
                {
                    tsmItem.Checked = true;
                }
                tsmItem.Click += new EventHandler(UILanguage_Click);
                tsmLanguage.DropDownItems.Add(tsmItem);

                tsmItem = new ToolStripMenuItem(BLShared.UILanguages.Nederlands.ToString());
                tsmItem.Tag = BLShared.UILanguages.Nederlands.GetHashCode(); 
                if (BLShared.CurrentUICulture.Name == "nl-BE")
                {
                    tsmItem.Checked = true;
                }
                tsmItem.Click += new EventHandler(UILanguage_Click);
                tsmLanguage.DropDownItems.Add(tsmItem);

                tsmItem = new ToolStripMenuItem(BLShared.UILanguages.German.ToString());
                tsmItem.Tag = BLShared.UILanguages.German.GetHashCode(); 
                if (BLShared.CurrentUICulture.Name == "de-DE")
                {
                    tsmItem.Checked = true;
                }
                tsmItem.Click += new EventHandler(UILanguage_Click);
                tsmLanguage.DropDownItems.Add(tsmItem);

                tsmItem = new ToolStripMenuItem(BLShared.UILanguages.Italian.ToString());
                tsmItem.Tag = BLShared.UILanguages.Italian.GetHashCode(); 
                if (BLShared.CurrentUICulture.Name == "it-IT")
                {
                    tsmItem.Checked = true;
                }
                tsmItem.Click += new EventHandler(UILanguage_Click);
                tsmLanguage.DropDownItems.Add(tsmItem);

                tsmItem = new ToolStripMenuItem(BLShared.UILanguages.Spanish.ToString());
                tsmItem.Tag = BLShared.UILanguages.Spanish.GetHashCode(); 
                if (BLShared.CurrentUICulture.Name == "es-ES")
                {
                    tsmItem.Checked = true;
                }
                tsmItem.Click += new EventHandler(UILanguage_Click);
                tsmLanguage.DropDownItems.Add(tsmItem);

                tsmItem = new ToolStripMenuItem(BLShared.UILanguages.Russian.ToString());
                tsmItem.Tag = BLShared.UILanguages.Russian.GetHashCode();
                if (BLShared.CurrentUICulture.Name == "ru-RU")
                {
                    tsmItem.Checked = true;
                }
                tsmItem.Click += new EventHandler(UILanguage_Click);
                tsmLanguage.DropDownItems.Add(tsmItem);
            }
            catch (Exception Ex)
            {
                DisplayException(Ex, "AddUILanguageMenu()");
            }
        }

        /// <summary>
        /// Asks for confirmation and, on Yes, stores the chosen culture and exits the application.
        /// The running form is not translated again.
        /// </summary>
        private void UILanguage_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmItem = sender as ToolStripMenuItem;

            if (tsmItem != null)
            {
                // A literal backslash-n in the resource text becomes a real line break, so the
                // message can span several lines.
                string sMsg = _ResManager.GetString("z_msgconfchglan", BLShared.CurrentUICulture).Replace(@"\n", "\n");
                string sCaption = _ResManager.GetString("z_capconfchglan", BLShared.CurrentUICulture);

                DialogResult A;
                A = MessageBox.Show(sMsg, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (A == DialogResult.Yes)
                {
                    // Undoes the Tag encoding from AddUILanguageMenu. A Tag outside the enum's
                    // defined values falls through to the default English culture.
                    BLShared.UILanguages selectedLanguage = (UltraWave_Suite.Base_Classes.BLShared.UILanguages)Convert.ToInt32(tsmItem.Tag.ToString());

                    System.Globalization.CultureInfo ci;

                    switch (selectedLanguage)
                    {
                        case BLShared.UILanguages.Français:
                            ci = new System.Globalization.CultureInfo("fr-BE");
                            break;
                        case BLShared.UILanguages.Nederlands:
                            ci = new System.Globalization.CultureInfo("nl-BE");
                            break;
                        case BLShared.UILanguages.English:
                            ci = new System.Globalization.CultureInfo("en-US");
                            break;
                        case BLShared.UILanguages.German:
                            ci = new System.Globalization.CultureInfo("de-DE");
                            break;
                        case BLShared.UILanguages.Italian:
                            ci = new System.Globalization.CultureInfo("it-IT");
                            break;
                        case BLShared.UILanguages.Spanish:
                            ci = new System.Globalization.CultureInfo("es-ES");
                            break;
                        // This enum value has no menu item in AddUILanguageMenu, so this case runs
                        // only if a Tag carries that value by some other route.
                        case BLShared.UILanguages.EnglishMINENOR:
                            ci = new System.Globalization.CultureInfo("yo-NG");
                            break;
                        case BLShared.UILanguages.Russian:
                            ci = new System.Globalization.CultureInfo("ru-RU");
                            break;
                        default:
                            ci = new System.Globalization.CultureInfo("en-US");
                            break;
                    }

                    // The new culture is stored before Exit, so Exit runs only after the store
                    // returns. An exception from the store would leave the application running.
                    BLShared.CurrentCulture = ci;

                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Update the menu items on the screen as per the specified language
        /// </summary>
        /// <param name="lst">List of ToolStripItemCollection</param>
        /// <param name="cName">Menu Item name</param>
        /// <param name="cProperty">Text property of the menu item, which is to be changes to the language specified</param>
        /// <param name="id">Dictionary item collection containing the value for the lang</param>
        /// <remarks>This method works when ToolStripMenuItem is sent as parameter. However as ToolStripItemCollection is generic version of MenuItems,
        /// MenuItems would also be updated!</remarks>
        private void LoadForMenu(ToolStripItemCollection lst, string cName, string cProperty, IDictionaryEnumerator id)
        {
            // Walks the item tree depth first. Every item at any depth whose Name equals cName
            // gets the property set, and a matching item's own sub-items are not searched.
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].Name == cName)
                {
                    // cProperty must name a public property of the item's runtime type. If it does
                    // not, GetProperty returns null and the SetValue call throws. The value comes
                    // from the enumerator's current entry, so the caller must position the
                    // enumerator first.
                    lst[i].GetType().GetProperty(cProperty).SetValue(lst[i], id.Value, null);
                }
                else
                {
                    // Only drop-down menu items have children to search. Separators and other item
                    // types are skipped.
                    ToolStripMenuItem ts = lst[i] as ToolStripMenuItem;
                    if (ts != null)
                    {
                        LoadForMenu(ts.DropDownItems, cName, cProperty, id);
                    }
                }
            }
        }

        /// <summary>
        /// Handles two hotkeys before normal dialog-key processing, and then passes every key to
        /// the base class as well.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // If keyData is CTRL+L, the Log Form would pop up
            if (keyData == (Keys.Control | Keys.L))
            {
                // Only the exact Ctrl+L combination matches, so Ctrl+Shift+L does not open the
                // log.
                Log.Instance.ViewLog();
            }
            else if (keyData == Keys.F12)//GenerateDemoData
            {
                GenerateDemoData();
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// After confirmation, restores the demo tree structure from backup and rebuilds the
        /// display. If the restore returns false, nothing changes and no message appears.
        /// </summary>
        private void GenerateDemoData()
        {
            try
            {
                string sMsg = _ResManager.GetString("z_msgrestoredemodata", BLShared.CurrentUICulture);
                string sCaption = _ResManager.GetString("z_caprestoredemodata", BLShared.CurrentUICulture);
                DialogResult Result = MessageBox.Show(sMsg, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (Result == DialogResult.Yes)
                {
                    BackupRestore.BacResBusinessLogic oBacRes = new BackupRestore.BacResBusinessLogic();
                    Node.NodeBusinessLogic nBL = new Node.NodeBusinessLogic();
                    // The existing demo database is looked up before the restore, so it is known
                    // afterwards whether the demo data was new.
                    Node.DatabaseNode OldDemodata = nBL.RetrieveDatabase(BLShared.DemoDatabaseName);
                    if (oBacRes.RestoreDemodataTreeStructureBackup())
                    {
                        // The init date is recorded only for newly created demo data, then the
                        // settings cache is reloaded so the new value is visible at once.
                        if (OldDemodata == null)
                        {
                            SystemConfig.SysConfigBusinessLogic SCBL = new SystemConfig.SysConfigBusinessLogic();
                            string InitDate = DateTime.Now.ToString("dd/MMM/yyyy");
                            SystemConfig.SysConfig Config = new SystemConfig.SysConfig(SystemConfig.SysConfigBusinessLogic.SysConfigTypes.Default_Settings,
                                SysConfigBusinessLogic.DefaultSettings.DemoDataInitDate, InitDate);
                            SCBL.UpdateSystemSetting(Config);
                            SCBL.ReloadDefaultSettings();
                        }

                        // Cached variables and the environment are cleared before the tree is
                        // redrawn, so the view shows the restored data and not the previous state.
                        ClearVariables();
                        ClearEnvironment();
                        DisplayDefaultDatabaseTree();

                        string LMsg = _ResManager.GetString("z_msgdemodatadone", BLShared.CurrentUICulture);
                        string LMsgCaption = _ResManager.GetString("z_capdemodatadone", BLShared.CurrentUICulture);
                        MessageBox.Show(LMsg, LMsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }

                }
            }
            catch (Exception Ex)
            {
                DisplayException(Ex, "GenerateDemoData()");
            }

        }

        #endregion Methods

        #region Create New

       /// <summary>
       /// Show Create / Edit database Form
       /// </summary>
       /// <param name="sender">object</param>
       /// <param name="e">EventArgs</param>
       private void mnuCreateNew_Click(object sender, EventArgs e)
       {
           // Opens the database list dialog and, depending on how it closed, switches, renames or
           // clears the current database.
           try
           {
               // Users without write rights leave before the dialog is shown.
               if (!Login.LoginUserManager.AllowToProceed(BLShared.CurrentUser, Login.LoginUserManager.UserRights.Write))
               {
                   return;
               }

               // The schema is captured before the dialog because the dialog can change the
               // connection. A difference afterwards means a different database server schema was
               // chosen.
               string dbSchema = DAShared.ConnectionSettings.Schema;
               UltraWave_Suite.Node.frmNodeList frmList = new Node.frmNodeList(Node.NodeBusinessLogic.TreeNodeTypes.Database, this);
               frmList.ShowDialog();
               // A completed dialog in Browse mode means a database was chosen as the new default.
               if (frmList.CurrentStatus == BLShared.UIStatus.Completted && frmList.CurrentMode == BLShared.UIModes.Browse)
               {
                   Infragistics.Win.UltraWinTree.UltraTreeNode tNode = null;

                   // After a schema change, the cached sensors, alarms and images belong to the
                   // old schema and are cleared. The rescue database node is removed and marked as
                   // not loaded.
                   if (dbSchema != DAShared.ConnectionSettings.Schema)
                   {
                       Sensor.SensorBusinessLogic sbl = new Sensor.SensorBusinessLogic();
                       sbl.ClearAllSensors();
                       Alarm.AlarmBusinessLogic.AlarmList.Clear();
                       SystemImage.ImageBusinessLogic ibl = new SystemImage.ImageBusinessLogic();
                       ibl.ClearImageCache();

                       if (BLShared.RescueDatabaseID != null)
                       {
                           tNode = utMainTree.GetNodeByKey(BLShared.RescueDatabaseID.ToString());
                           if (tNode != null)
                           {
                               tNode.Remove();
                           }
                           // The local node reference is cleared here but can be set again below
                           // when a rescue ID is still present.
                           tNode = null;
                       }

                       Node.NodeBusinessLogic.IsRescueDBLoaded = false;
                   }

                   Node.NodeBusinessLogic LBL = new Node.NodeBusinessLogic();
                   // The selected database becomes the default for the current schema. This is
                   // expected to update CurrentDatabaseID, which the steps below use.
                   LBL.SetDefaultDatabase(Convert.ToInt32(frmList.SelectedNodeID), DAShared.ConnectionSettings.Schema);

                   if (BLShared.RescueDatabaseID != null)
                   {
                       // Any rescue node still in the tree is removed. The reference is kept so
                       // the rescue tree can be reloaded in place below.
                       tNode = utMainTree.GetNodeByKey(BLShared.RescueDatabaseID.ToString());
                       if (tNode != null)
                       {
                           tNode.Remove();
                       }
                   }

                   ClearEnvironment();
                   ClearVariables();

                   // The current database key is added to the expanded list only if missing, so
                   // that key is never added twice.
                   if (!_ExpandedList.Contains(BLShared.CurrentDatabaseID.ToString()))
                   {
                       _ExpandedList.Add(BLShared.CurrentDatabaseID.ToString());
                   }

                   // The tree is redrawn from the current database ID with the flags passed here.
                   this.DisplayDefaultDatabaseTree(Convert.ToInt32(BLShared.CurrentDatabaseID), true, false);
                   // only check for rescue database once, if already had to be loaded
                   if (dbSchema != DAShared.ConnectionSettings.Schema)
                   {
                       // After a schema change the rescue tree is loaded fresh, with no existing
                       // node passed.
                       this.LoadRescueTree(Node.NodeBusinessLogic.TreeNodes, true, null);
                   }
                   else if (tNode != null)// if rescue data base is not shown, but it was not selected (we dont want an error when they label does not exists in tree)
                   {
                       // With the same schema, the rescue tree is reloaded only if a rescue node
                       // existed and was removed above. A tree with no rescue node skips this
                       // call.
                       this.LoadRescueTree(Node.NodeBusinessLogic.TreeNodes, false, tNode);
                   }

               }
               else if (frmList.CurrentStatus == BLShared.UIStatus.Completted && frmList.CurrentMode == BLShared.UIModes.EditEntry)
               {
                   // In edit mode, only a change to the current database needs a visible update.
                   // Its tree node takes the name held in the cached database view.
                   if (frmList.SelectedNodeID == BLShared.CurrentDatabaseID)
                   {
                       UltraWave_Suite.Views.TreeView.DatabaseView db = UltraWave_Suite.Node.NodeBusinessLogic.TreeNodes[BLShared.CurrentDatabaseID.Value] as UltraWave_Suite.Views.TreeView.DatabaseView;
                       Infragistics.Win.UltraWinTree.UltraTreeNode tn = utMainTree.GetNodeByKey(BLShared.CurrentDatabaseID.ToString());
                       if (tn != null)
                       {
                           tn.Text = db.NodeName;
                       }
                   }
               }
               else
               {
                   // A cancelled or other close changes nothing unless no database is current. In
                   // that case the variables and environment are cleared.
                   if (BLShared.CurrentDatabaseID == null)
                   {
                       ClearVariables();
                       ClearEnvironment();
                   }
               }
           }
           catch (Exception Ex)
           {
               // The method name passed here identifies this handler in the error display.
               DisplayException(Ex, "mnuCreateNew_Click(object sender, EventArgs e)");
           }
       }
       #endregion Create New
   }
}
