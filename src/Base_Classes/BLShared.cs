using System;
using System.Globalization;
using System.IO;
using UltraWave_Suite.Base_Classes.License;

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

        #region Licence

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

        #endregion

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
    }
}
