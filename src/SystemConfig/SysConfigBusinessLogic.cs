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
            Default_Settings = 1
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
            DemoDataInitDate
        }

        public enum PaperSizes
        {
            A4,
            Letter
        }

        /// <summary>
        /// Setting kinds of the trending defaults; their members come with the trending settings.
        /// </summary>
        public enum StaticTrendingDefaults
        {
        }

        public enum StaticTrendingGraphSettings
        {
        }

        public enum StaticTrendingOverlaySettings
        {
        }

        #endregion
    }
}
