using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;

namespace UltraWave_Suite.SystemConfig
{
    /// <summary>
    /// The system settings kept in the database. SysConfig stores each enum value's number as the
    /// setting's ID.
    /// </summary>
    public partial class SysConfigBusinessLogic
    {
        #region Enums

        public enum SysConfigTypes
        {
            Default_Settings = 1,
            Static_Trending_Defaults,
            Static_Trending_Graph_Settings,
            Static_Trending_Overlay_Settings
        }

        public enum DefaultSettings
        {
            DatabaseID = 1,
            DatabaseIconID,
            TemperatureUnit,
            GreaseUnit,
            AmountGreaseHalfStroke,
            ReportPaperSize,
            TrialLaunches,
            DemoDataInitDate,
            // The version of the last upgrade step run on the database (DbSetupBusinessLogic).
            DatabaseVersion
        }

        public enum PaperSizes
        {
            A4,
            Letter
        }

        /// <summary>
        /// The trend graph's general settings (frmBasicTrendingDefaults, tab "general").
        /// MeasurementRange: 0 all measurements, 1 the most recent MostRecentCount, 2 from
        /// DateFrom to DateTo (yyyy-MM-dd), 3 from the event EventID. Colours are ARGB numbers.
        /// </summary>
        public enum StaticTrendingDefaults
        {
            MeasurementRange = 1,
            MostRecentCount,
            DateFrom,
            DateTo,
            EventID,
            ShowTime,
            ShowDate,
            ShowCursors,
            EventColor,
            BackColor
        }

        /// <summary>
        /// The main trend graph: one TrendingLineSetting per line, the X axis line, and whether
        /// alarms and events are drawn.
        /// </summary>
        public enum StaticTrendingGraphSettings
        {
            LubeSensePeak = 1,
            LubeSenseCrest,
            LubeSenseMaxRMS,
            LubeSenseRMS,
            LubeSenseGreaseQty,
            USPeak,
            USCrest,
            USMaxRMS,
            USRMS,
            VibAccPeak,
            VibAccCrest,
            VibVeloRMS,
            VibAccRMS,
            HumDryTemp,
            HumRelHum,
            TempValue,
            RPMValue,
            MFLValue,
            XAxis,
            ShowAlarm,
            ShowEvents
        }

        /// <summary>
        /// The overlay graph: the same lines, whether alarms and events are drawn, and the number
        /// of measurements overlaid.
        /// </summary>
        public enum StaticTrendingOverlaySettings
        {
            LubeSensePeak = 1,
            LubeSenseCrest,
            LubeSenseMaxRMS,
            LubeSenseRMS,
            LubeSenseGreaseQty,
            USPeak,
            USCrest,
            USMaxRMS,
            USRMS,
            VibAccPeak,
            VibAccCrest,
            VibVeloRMS,
            VibAccRMS,
            HumDryTemp,
            HumRelHum,
            TempValue,
            RPMValue,
            MFLValue,
            ShowAlarm,
            ShowEvents,
            OverlayCount
        }

        #endregion

        #region Fields

        // The default settings as loaded from the database, shared by every instance.
        private static Dictionary<DefaultSettings, string> _DefaultSettings = null;
        private static readonly object _Lock = new object();

        private SysConfigDataAccess _DataAccess = new SysConfigDataAccess();

        #endregion

        public SysConfigBusinessLogic()
        {
        }

        #region Methods

        /// <summary>
        /// Creates the settings table.
        /// </summary>
        public bool InitializeSysConfig()
        {
            return _DataAccess.CreateDatabaseObjects();
        }

        public bool IsSysConfigInitialized()
        {
            return _DataAccess.IsSysConfigCreated();
        }

        /// <summary>
        /// The value of a default setting from the cache (loaded at the first call); empty when
        /// the setting is not stored.
        /// </summary>
        public string RetrieveDefaultSetting(DefaultSettings Setting)
        {
            try
            {
                lock (_Lock)
                {
                    if (_DefaultSettings == null)
                        ReloadDefaultSettings();
                    string value;
                    return _DefaultSettings.TryGetValue(Setting, out value) ? value : string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SysConfigBusinessLogic", "RetrieveDefaultSetting(DefaultSettings Setting)");
            }
        }

        /// <summary>
        /// Changes a default setting in the cache only, for this session (the database keeps
        /// its value until UpdateSystemSetting).
        /// </summary>
        public void UpdateDefaultSetting(DefaultSettings Setting, string Value)
        {
            lock (_Lock)
            {
                if (_DefaultSettings == null)
                    ReloadDefaultSettings();
                _DefaultSettings[Setting] = Value;
            }
        }

        /// <summary>
        /// Stores the setting in the database. The cache keeps its values until
        /// ReloadDefaultSettings.
        /// </summary>
        public bool UpdateSystemSetting(SysConfig Config)
        {
            return UpdateSystemSetting(Config, null);
        }

        public bool UpdateSystemSetting(SysConfig Config, IDbTransaction Trans)
        {
            try
            {
                return _DataAccess.SaveSystemSetting(Config, Trans);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SysConfigBusinessLogic", "UpdateSystemSetting(SysConfig Config, IDbTransaction Trans)");
            }
        }

        /// <summary>
        /// Loads the default settings from the database into the cache.
        /// </summary>
        public void ReloadDefaultSettings()
        {
            try
            {
                Dictionary<DefaultSettings, string> settings = new Dictionary<DefaultSettings, string>();
                foreach (KeyValuePair<int, string> stored in RetrieveSystemSettings(SysConfigTypes.Default_Settings))
                    settings[(DefaultSettings)stored.Key] = stored.Value;
                lock (_Lock)
                {
                    _DefaultSettings = settings;
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SysConfigBusinessLogic", "ReloadDefaultSettings()");
            }
        }

        /// <summary>
        /// The stored settings of one type, by setting ID (the member's number).
        /// </summary>
        public Dictionary<int, string> RetrieveSystemSettings(SysConfigTypes SysConfigType)
        {
            return _DataAccess.GetSystemSettings((int)SysConfigType);
        }

        /// <summary>
        /// The proxy for the update connections, from App.config (ProxyAddress, ProxyPort,
        /// ProxyUserName, ProxyPassword, ProxyDomain); null when no address is set.
        /// </summary>
        public ProxySettings ProxySetting
        {
            get
            {
                string address = ConfigurationManager.AppSettings["ProxyAddress"];
                if (string.IsNullOrEmpty(address))
                    return null;
                ProxySettings proxy = new ProxySettings();
                proxy.ProxySettingsEnabled = true;
                proxy.Address = address;
                proxy.Port = ConfigurationManager.AppSettings["ProxyPort"] ?? string.Empty;
                proxy.UserName = ConfigurationManager.AppSettings["ProxyUserName"] ?? string.Empty;
                proxy.Password = ConfigurationManager.AppSettings["ProxyPassword"] ?? string.Empty;
                proxy.Domain = ConfigurationManager.AppSettings["ProxyDomain"] ?? string.Empty;
                proxy.AuthenticationEnabled = proxy.UserName != string.Empty;
                return proxy;
            }
        }

        #endregion
    }

    /// <summary>
    /// The proxy the update connections go through.
    /// </summary>
    public class ProxySettings
    {
        public bool ProxySettingsEnabled { get; set; }
        public string Address { get; set; }
        public string Port { get; set; }
        public bool AuthenticationEnabled { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
    }
}
