using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinTree;
using UltraWave_Suite.Base_Classes.License;
using UltraWave_Suite.Device;
using UltraWave_Suite.Login;
using UltraWave_Suite.SystemConfig;

namespace UltraWave_Suite.Base_Classes
{
    /// <summary>
    /// What all parts of the program share: the cultures, the trial state and the common enums.
    /// </summary>
    public class BLShared
    {
        #region Enums

        public enum UIModes
        {
            NewEntry,
            EditEntry,
            Browse,
            DeleteEntry
        }

        public enum UIStatus
        {
            None,
            ModifyInProgress,
            Completted,
            UserCanceled
        }

        public enum UILanguages
        {
            English,
            Français,
            Nederlands,
            German,
            Italian,
            Spanish,
            EnglishMINENOR,
            Russian
        }

        /// <summary>
        /// The handheld connected for a transfer. The GARRALIA names are the same instruments.
        /// </summary>
        public enum DeviceType
        {
            unknown,
            SDT270_mk1,
            SDT270_mk2,
            GARRALIA270_mk1 = SDT270_mk1,
            GARRALIA270_mk2 = SDT270_mk2
        }

        /// <summary>
        /// The database upgrade steps, oldest first. Each value is the database version the step
        /// brings (see InstallationVersion); DbSetupBusinessLogic.NewVersionUpdates runs the steps
        /// above the version a database has reached, in this order.
        /// </summary>
        public enum UASVersions
        {
            Include_Root_Parent_2009Apr10 = 40,
            Validate_TreeNode_Names_2009Sept16 = 41,
            Add_and_Change_Columns_for_Accelero_Temp_Humidity_US_CategoryDetail_2012January17 = 42,
            Update_MeasurementNodes_names_and_Add_speed_for_vib_dyn_2012November16 = 43,
            Add_VisualInspectionsPlugin_and_EffectiveStatusReport_2012December11 = 44,
            Update_root_parent_id_2013February15 = 45,
            Add_SpecialFFTFunction_Column_To_FFTComments_2014May06 = 46,
            Update_ParaDish1_Default_Mixer_2014December12 = 47,
            Update_CategoryDetails_Columns_2014December12 = 48,
            Add_Indexes_2016January11 = 49,
            Add_FlexID2_RS2NL_RS2T_sensors = 50,
            Modify_Paradish1_Mixer_Filter_2016March21 = 51,
            Add_LubeCheckerPro_Management_2016May24 = 52,
            Modify_Graph_Settings_For_LubeSense_2016July07 = 53,
            Update_CategoryDetails_Recordtime_2016November04 = 54,
            Add_LUBExpert_Mode_SystemSetting_2016December08 = 55,
            Add_Column_stop_at_max_grease_2017February14 = 56,
            Rename_LubeSense1_2017February14 = 57
        }

        #endregion

        #region Names

        /// <summary>
        /// The database that holds the demo data in trial mode.
        /// </summary>
        public const string DemoDatabaseName = "DEMO DATA";

        /// <summary>
        /// The database that receives the nodes a handheld brings that the PC does not know.
        /// </summary>
        public const string RescueDatabaseName = "RESCUE";

        /// <summary>
        /// The branch of the rescue database for the nodes of a 270 handheld.
        /// </summary>
        public const string SDT270BranchNodeName = "GARRALIA270";

        #endregion

        #region Session State

        /// <summary>
        /// The database (tree root) shown in the main window; null when none is selected.
        /// </summary>
        public static int? CurrentDatabaseID { get; set; }

        /// <summary>
        /// The rescue database of the current schema, once it is loaded or created.
        /// </summary>
        public static int? RescueDatabaseID { get; set; }

        /// <summary>
        /// The user logged in; the rights checks read it.
        /// </summary>
        public static LoginUser CurrentUser { get; set; }

        /// <summary>
        /// The handheld of the transfer in progress and the information read from its database.
        /// </summary>
        public static DeviceType DeviceTypeConnected { get; set; }

        public static PcInformation PcInformationFromDeviceDB { get; set; }

        private static InstallationVersion _CurrentVersion = InstallationVersion.Latest;

        /// <summary>
        /// The version the PC database has reached, set by NewVersionUpdates.
        /// </summary>
        public static InstallationVersion CurrentVersion
        {
            get { return _CurrentVersion; }
            set { _CurrentVersion = value; }
        }

        private static UltraTree _MainTree = null;

        /// <summary>
        /// The main window's tree, which the node logic reads paths from. The main window
        /// registers it with SetRefutMaintTree when it is built.
        /// </summary>
        public static UltraTree GetRefutMaintTree()
        {
            return _MainTree;
        }

        public static void SetRefutMaintTree(UltraTree MainTree)
        {
            _MainTree = MainTree;
        }

        #endregion

        #region Cultures

        private static CultureInfo _PCCulture = CultureInfo.CurrentCulture;
        private static CultureInfo _CurrentCulture = null;

        /// <summary>
        /// The culture of the PC as the program found it at start, used for dates shown to the user.
        /// </summary>
        public static CultureInfo PCCulture
        {
            get { return _PCCulture; }
        }

        /// <summary>
        /// The display language. Set, it is kept for the next start.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get
            {
                if (_CurrentCulture == null)
                {
                    _CurrentCulture = new CultureInfo("en-US");
                    try
                    {
                        if (File.Exists(LanguageFile))
                            _CurrentCulture = new CultureInfo(File.ReadAllText(LanguageFile).Trim());
                    }
                    catch (Exception ex)
                    {
                        Log.Instance.LogMsg("Could not read the display language: " + ex.Message, Log.Level.Warning);
                    }
                }
                return _CurrentCulture;
            }
            set
            {
                _CurrentCulture = value;
                Directory.CreateDirectory(Path.GetDirectoryName(LanguageFile));
                File.WriteAllText(LanguageFile, value.Name);
            }
        }

        public static CultureInfo CurrentUICulture
        {
            get { return CurrentCulture; }
        }

        private static string LanguageFile
        {
            get { return Path.Combine(Path.GetDirectoryName(Log.Instance.LogFile), "Language.txt"); }
        }

        #endregion

        #region Trial

        /// <summary>
        /// The program runs in trial mode while no licence type is valid.
        /// </summary>
        public static bool IsTrialMode
        {
            get
            {
                return !(LicenseLogic.p_DealerLicence || LicenseLogic.p_StaticLicence || LicenseLogic.p_StaticMINENORLicence
                    || LicenseLogic.p_DynamicLicence || LicenseLogic.p_DynamicMINENORLicence || LicenseLogic.p_DevelopmentLicence
                    || LicenseLogic.p_StaticNetworkLicence || LicenseLogic.p_StaticNetworkMINENORLicence
                    || LicenseLogic.p_DynamicNetworkLicence || LicenseLogic.p_DynamicNetworkMINENORLicence);
            }
        }

        /// <summary>
        /// The trial database is valid while its launch counter holds a count. Without one
        /// (a new database, or a counter that was lost) MainForm rebuilds the demo data and
        /// starts counting again.
        /// </summary>
        public static bool IsTrialModeValid()
        {
            int launches;
            string value = new SysConfigBusinessLogic().RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TrialLaunches);
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out launches) && launches >= 0;
        }

        /// <summary>
        /// Builds the demo database of trial mode from the demo data the program carries.
        /// </summary>
        public static void CreateTrialModeDatabase()
        {
            try
            {
                new BackupRestore.BacResBusinessLogic().RestoreDemodataTreeStructureBackup();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BLShared", "CreateTrialModeDatabase()");
            }
        }

        /// <summary>
        /// Sets the trial launch counter back to zero, in the database and in the settings cache.
        /// </summary>
        public static void ResetLaunchCounter()
        {
            try
            {
                SysConfigBusinessLogic SCBL = new SysConfigBusinessLogic();
                SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.TrialLaunches, "0"));
                SCBL.ReloadDefaultSettings();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BLShared", "ResetLaunchCounter()");
            }
        }

        #endregion

        #region Layout

        private static LayoutSettings _LayoutSettings = null;

        /// <summary>
        /// The main window's layout of the last session; null until ReadLayoutSettings.
        /// </summary>
        public static LayoutSettings LayoutSettings
        {
            get { return _LayoutSettings; }
            set { _LayoutSettings = value; }
        }

        /// <summary>
        /// Reads the layout the last session saved; a missing or unreadable file gives the
        /// default layout.
        /// </summary>
        public static void ReadLayoutSettings()
        {
            _LayoutSettings = new LayoutSettings();
            try
            {
                if (File.Exists(LayoutFile))
                {
                    using (FileStream stream = File.OpenRead(LayoutFile))
                    {
                        _LayoutSettings = (LayoutSettings)new XmlSerializer(typeof(LayoutSettings)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Could not read the layout: " + ex.Message, Log.Level.Warning);
            }
        }

        /// <summary>
        /// Keeps LayoutSettings for the next start.
        /// </summary>
        public static void SaveLayoutSettings()
        {
            try
            {
                if (_LayoutSettings == null)
                    return;
                Directory.CreateDirectory(Path.GetDirectoryName(LayoutFile));
                using (FileStream stream = File.Create(LayoutFile))
                {
                    new XmlSerializer(typeof(LayoutSettings)).Serialize(stream, _LayoutSettings);
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BLShared", "SaveLayoutSettings()");
            }
        }

        private static string LayoutFile
        {
            get { return Path.Combine(Path.GetDirectoryName(Log.Instance.LogFile), "Layout.xml"); }
        }

        #endregion

        #region Helpers

        private static readonly Random _Random = new Random();

        /// <summary>
        /// A database flag (bool, number or text) as a bool; null and DBNull are false.
        /// </summary>
        public static bool ToBoolean(object Value)
        {
            if (Value == null || Value == DBNull.Value)
                return false;
            string text = Value.ToString().Trim();
            int number;
            if (int.TryParse(text, out number))
                return number != 0;
            return text.Equals("t", StringComparison.OrdinalIgnoreCase) || text.Equals("y", StringComparison.OrdinalIgnoreCase)
                || Convert.ToBoolean(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Size random letters A-Z, in lower case when LowerCase.
        /// </summary>
        public static string RandomString(int Size, bool LowerCase)
        {
            StringBuilder builder = new StringBuilder(Size);
            lock (_Random)
            {
                for (int i = 0; i < Size; i++)
                    builder.Append((char)('A' + _Random.Next(26)));
            }
            return LowerCase ? builder.ToString().ToLowerInvariant() : builder.ToString();
        }

        /// <summary>
        /// A random node name for the given tree level, at most MaxLength characters.
        /// </summary>
        public static string GenerateNodeName(int Level, int MaxLength)
        {
            string name = "Level" + Level + " " + RandomString(Math.Max(1, MaxLength - 8), false);
            return name.Length > MaxLength ? name.Substring(0, MaxLength) : name;
        }

        public static double ConvertFahrenheitToCelcius(double Fahrenheit)
        {
            return (Fahrenheit - 32.0) * 5.0 / 9.0;
        }

        public static double ConvertCelciusToFahrenheit(double Celcius)
        {
            return Celcius * 9.0 / 5.0 + 32.0;
        }

        /// <summary>
        /// Whether the report engine can be loaded.
        /// </summary>
        public static bool CheckIfCrystalReportForVS2015IsInstalled()
        {
            try
            {
                return ReportEngineAssembly() != null;
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("The report engine is not available: " + ex.Message, Log.Level.Warning);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static System.Reflection.Assembly ReportEngineAssembly()
        {
            return typeof(CrystalDecisions.CrystalReports.Engine.ReportDocument).Assembly;
        }

        /// <summary>
        /// The folder shared by all users of the PC (Windows: %PUBLIC%; elsewhere the user's home).
        /// </summary>
        public static string GetAllUsersPublicFolder()
        {
            string folder = Environment.GetEnvironmentVariable("PUBLIC");
            if (string.IsNullOrEmpty(folder))
                folder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            return folder;
        }

        #endregion
    }
}
