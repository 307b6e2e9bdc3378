/*
 * Shows and stores the default settings for static trending graphs: general options such as the
 * measurement range, dates, flags and colours, plus the look of each line on the main graph and on
 * the overlay graph. Each graph line's controls are bundled in a TrendingLineControls whose
 * Setting property copies a TrendingLineSetting into or out of them. The constructor builds
 * _Lines, and the Load handler fills the sensor-group combos before LoadSettings reads three
 * stored dictionaries into the controls. SaveMain writes the general settings and every
 * non-overlay line, and SaveOverlay writes the overlay lines. The sensor-group combos switch which
 * panel of line controls is visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using StaticTrendingDefaults = UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.StaticTrendingDefaults;
using StaticTrendingGraphSettings = UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.StaticTrendingGraphSettings;
using StaticTrendingOverlaySettings = UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.StaticTrendingOverlaySettings;
using SysConfigTypes = UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.SysConfigTypes;

namespace UltraWave_Suite.SystemConfig
{
    public partial class frmBasicTrendingDefaults : Form
    {
        /// <summary>
        /// The controls of one graph line: Show, colour, thickness, line style, major and minor
        /// grid, fixed Y and its value.
        /// </summary>
        private class TrendingLineControls
        {
            /// <summary>
            /// True for a line on the overlay graph. It decides whether SettingID is read as a
            /// StaticTrendingOverlaySettings or a StaticTrendingGraphSettings value, and which
            /// stored dictionary and config type the line uses.
            /// </summary>
            public readonly bool Overlay;
            /// <summary>
            /// Enum value stored as an int so both setting enums fit one field; the save methods
            /// cast it back to the enum that Overlay selects.
            /// </summary>
            public readonly int SettingID;
            /// <summary>
            /// Null for a line that has no Show checkbox, as the X-axis entry in the constructor
            /// does; the Setting property handles that case.
            /// </summary>
            public readonly UltraCheckEditor Show;
            public readonly UltraColorPicker Color;
            public readonly NumericUpDown Thickness;
            public readonly UltraComboEditor LineStyle;
            public readonly UltraCheckEditor Major;
            public readonly UltraCheckEditor Minor;
            /// <summary>
            /// FixedY and YValue are null for the X-axis entry, so both members of Setting check
            /// for null before using them.
            /// </summary>
            public readonly UltraCheckEditor FixedY;
            public readonly UltraNumericEditor YValue;

            public TrendingLineControls(bool Overlay, int SettingID, UltraCheckEditor Show, UltraColorPicker Color, NumericUpDown Thickness,
                UltraComboEditor LineStyle, UltraCheckEditor Major, UltraCheckEditor Minor, UltraCheckEditor FixedY, UltraNumericEditor YValue)
            {
                this.Overlay = Overlay;
                this.SettingID = SettingID;
                this.Show = Show;
                this.Color = Color;
                this.Thickness = Thickness;
                this.LineStyle = LineStyle;
                this.Major = Major;
                this.Minor = Minor;
                this.FixedY = FixedY;
                this.YValue = YValue;
            }

            public TrendingLineSetting Setting
            {
                get
                {
                    TrendingLineSetting setting = new TrendingLineSetting();
                    // A line without a Show checkbox is always reported as shown.
                    setting.Show = Show == null || Show.Checked;
                    setting.Color = Color.Color;
                    setting.Thickness = (int)Thickness.Value;
                    // SelectedIndex is -1 when nothing is selected; it is stored as 0, the first
                    // style.
                    setting.LineStyle = Math.Max(0, LineStyle.SelectedIndex);
                    setting.MajorGrid = Major.Checked;
                    setting.MinorGrid = Minor.Checked;
                    // Lines without fixed-Y controls report no fixed Y and a Y value of 0.
                    setting.FixedY = FixedY != null && FixedY.Checked;
                    setting.YValue = YValue == null ? 0 : (double)YValue.Value;
                    return setting;
                }
                set
                {
                    if (Show != null)
                        Show.Checked = value.Show;
                    Color.Color = value.Color;
                    // NumericUpDown rejects values outside its range, so the stored thickness is
                    // clamped first. With a range of 1 to 10, a stored 15 becomes 10 and a stored
                    // 0 becomes 1.
                    Thickness.Value = Math.Min(Thickness.Maximum, Math.Max(Thickness.Minimum, value.Thickness));
                    // A style index beyond the combo's items becomes -1, which clears the
                    // selection. With three items, a stored 5 shows no style.
                    LineStyle.SelectedIndex = value.LineStyle < LineStyle.Items.Count ? value.LineStyle : -1;
                    Major.Checked = value.MajorGrid;
                    Minor.Checked = value.MinorGrid;
                    if (FixedY != null)
                        FixedY.Checked = value.FixedY;
                    if (YValue != null)
                        YValue.Value = Math.Max(YValue.Minimum, (decimal)value.YValue);
                }
            }
        }

        /// <summary>
        /// One entry per graph line, in constructor order: main graph lines, then overlay lines,
        /// then the X axis. LoadSettings, SaveMain and SaveOverlay all walk this list.
        /// </summary>
        private readonly List<TrendingLineControls> _Lines;
        /// <summary>
        /// Reads and writes the system settings used by the load and save methods.
        /// </summary>
        private readonly SysConfigBusinessLogic _SysConfig = new SysConfigBusinessLogic();

        public frmBasicTrendingDefaults()
        {
            // The designer controls must exist before _Lines captures them, so InitializeComponent
            // has to run first.
            InitializeComponent();
            // Each entry pairs one setting ID with that line's controls. The X-axis entry is last,
            // has Overlay false and passes null for Show, FixedY and YValue, so it is saved with
            // the main graph.
            _Lines = new List<TrendingLineControls>
            {
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.LubeSensePeak, ucShowLubeSensePeak, ucpLubeSensePeakColor, nLubeSensePeakThikness, ucLubeSensePeakLineStyle, ucLubeSensePeakMajor, ucLubeSensePeakMinor, ucMainLubeSensePeakY, unMainLubeSensePeakY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.LubeSenseCrest, ucShowLubeSenseCrest, ucpLubeSenseCrestColor, nLubeSenseCrestThikness, ucLubeSenseCrestLineStyle, ucLubeSenseCrestMajor, ucLubeSenseCrestMinor, ucMainLubeSenseCrestY, unMainLubeSenseCrestY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.LubeSenseMaxRMS, ucShowLubeSenseMaxRMS, ucpLubeSenseMaxRMSColor, nLubeSenseMaxRMSThikness, ucLubeSenseMaxRMSLineStyle, ucLubeSenseMaxRMSMajor, ucLubeSenseMaxRMSMinor, ucMainLubeSenseMaxRMSY, unMainLubeSenseMaxRMSY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.LubeSenseRMS, ucShowLubeSenseRMS, ucpLubeSenseRMSColor, nLubeSenseRMSThikness, ucLubeSenseRMSLineStyle, ucLubeSenseRMSMajor, ucLubeSenseRMSMinor, ucMainLubeSenseRMSY, unMainLubeSenseRMSY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.LubeSenseGreaseQty, ucShowLubeSenseGreaseQty, ucpLubeSenseGreaseQtyColor, nLubeSenseGreaseQtyThikness, ucLubeSenseGreaseQtyLineStyle, ucLubeSenseGreaseQtyMajor, ucLubeSenseGreaseQtyMinor, ucMainLubeSenseGreaseQtyY, unMainLubeSenseGreaseQtyY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.USPeak, ucShowUSPeak, ucpUSPeakColor, nUSPeakThikness, ucUSPeakLineStyle, ucUSPeakMajor, ucUSPeakMinor, ucMainUSPeakY, unMainUSPeakY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.USCrest, ucShowUSCrest, ucpUSCrestColor, nUSCrestThikness, ucUSCrestLineStyle, ucUSCrestMajor, ucUSCrestMinor, ucMainUSCrestY, unMainUSCrestY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.USMaxRMS, ucShowUSMaxRMS, ucpUSMaxRMSColor, nUSMaxRMSThikness, ucUSMaxRMSLineStyle, ucUSMaxRMSMajor, ucUSMaxRMSMinor, ucMainUSMaxRMSY, unMainUSMaxRMSY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.USRMS, ucShowUSRMS, ucpUSRMSColor, nUSRMSThikness, ucUSRMSLineStyle, ucUSRmsMajor, ucUSRmsMinor, ucMainUSRMSY, unMainUSRmsY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.VibAccPeak, ucShowVibAccPeak, ucpVibAccPeakColor, nVibPeakAccThikness, ucVibPeakAccLineStyle, ucVibAccPeakMajor, ucVibAccPeakMinor, ucMainVibAccPeakY, unMainVibAccPeakY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.VibAccCrest, ucShowVibAccCrest, ucpVibAccCrestColor, nVibCFAccThikness, ucVibCFAccLineStyle, ucVibAccCrestMajor, ucVibAccCrestMinor, ucMainVibAccCrestY, unMainVibAccCrestY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.VibVeloRMS, ucShowVibVeloRMS, ucpVibVeloRMSColor, nVibRmsVeloThikness, ucVibRMSVeloLineStyle, ucVibVeloRMSMajor, ucVibVeloRMSMinor, ucMainVibVeloRMSY, unMainVibVeloRMSY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.VibAccRMS, ucShowVibAccRMS, ucpVibAccRMSColor, nVibRMSAccThikness, ucVibRMSAccLineStyle, ucVibAccRMSMajor, ucVibAccRMSMinor, ucMainVibAccRMSY, unMainVibAccRMSY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.HumDryTemp, ucShowHumDryTemp, ucpHumDryTempColor, nHumDryTempThikness, ucHumDryTempLineStyle, ucHumDryTempMajor, ucHumDryTempMinor, ucMainHumDryTempY, unMainHumDryTempY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.HumRelHum, ucShowHumRelHum, ucpHumRelHumColor, nHumRelHumThikness, ucHumRelHumLineStyle, ucHumRelHumMajor, ucHumRelHumMinor, ucMainHumRelHumY, unMainHumRelHumY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.TempValue, ucShowTempValue, ucpTempValueColor, nTempThikness, ucTempLineStyle, ucTempValueMajor, ucTempValueMinor, ucMainTempValueY, unMainTempValueY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.RPMValue, ucShowRPMValue, ucpRPMValueColor, nRPMThikness, ucRPMLineStyle, ucRPMValueMajor, ucRPMValueMinor, ucMainRPMValueY, unMainRPMValueY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.MFLValue, ucShowMFLValue, ucpMFLValueColor, nMFLThikness, ucMFLLineStyle, ucMFLValueMajor, ucMFLValueMinor, ucMainMFLValueY, unMainMFLValueY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.LubeSenseMaxRMS, ucShowOverLubeSenseMaxRMS, ucpOverLubeSenseMaxRMSColor, nOverLubeSenseMaxRMSThikness, ucOverLubeSenseMaxRMSLineStyle, ucOverLubeSenseMaxRMSMajor, ucOverLubeSenseMaxRMSMinor, ucOverLubeSenseMaxRMSY, unOverLubeSenseMaxRMSY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.LubeSenseCrest, ucShowOverLubeSenseCrest, ucpOverLubeSenseCrestColor, nOverLubeSenseCrestThikness, ucOverLubeSenseCrestLineStyle, ucOverLubeSenseCrestMajor, ucOverLubeSenseCrestMinor, ucOverLubeSenseCFY, unOverLubeSenseCFY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.LubeSensePeak, ucShowOverLubeSensePeak, ucpOverLubeSensePeakColor, nOverLubeSensePeakThikness, ucOverLubeSensePeakLineStyle, ucOverLubeSensePeakMajor, ucOverLubeSensePeakMinor, ucOverLubeSensePeakY, unOverLubeSensePeakY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.LubeSenseGreaseQty, ucShowOverLubeSenseGreaseQty, ucpOverLubeSenseGreaseQtyColor, nOverLubeSenseGreaseQtyThikness, ucOverLubeSenseGreaseQtyLineStyle, ucOverLubeSenseGreaseQtyMajor, ucOverLubeSenseGreaseQtyMinor, ucOverLubeSenseGreaseQtyY, unOverLubeSenseGreaseQtyY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.LubeSenseRMS, ucShowOverLubeSenseRMS, ucpOverLubeSenseRMSColor, nOverLubeSenseRMSThikness, ucOverLubeSenseRMSLineStyle, ucOverLubeSenseRMSMajor, ucOverLubeSenseRMSMinor, ucOverLubeSenseRMSY, unOverLubeSenseRMSY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.USMaxRMS, ucShowOverUSMaxRMS, ucpOverUSMaxRMSColor, nOverUSMaxRMSThikness, ucOverUSMaxRMSLineStyle, ucOverUSMaxRMSMajor, ucOverUSMaxRMSMinor, ucOverUSMaxRMSY, unOverUSMaxRMSY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.USCrest, ucShowOverUSCrest, ucpOverUSCrestColor, nOverUSCrestThikness, ucOverUSCrestLineStyle, ucOverUSCrestMajor, ucOverUSCrestMinor, ucOverUSCFY, unOverUSCFY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.USPeak, ucShowOverUSPeak, ucpOverUSPeakColor, nOverUSPeakThikness, ucOverUSPeakLineStyle, ucOverUSPeakMajor, ucOverUSPeakMinor, ucOverUSPeakY, unOverUSPeakY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.USRMS, ucShowOverUSRMS, ucpOverUSRMSColor, nOverUSRMSThikness, ucOverlayUSRMSLineStyle, ucOverUSRMSMajor, ucOverUSRMSMinor, ucOverUSRMSY, unOverUSRMSY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.VibAccPeak, ucShowOverVibAccPeak, ucpOverVibAccPeakColor, nOverVibAccPeakThikness, ucOverVibAccPeakLineStyle, ucOverVibAccPeakMajor, ucOverVibAccPeakMinor, ucOverVibAccPeakY, unOverVibAccPeakY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.VibAccCrest, ucShowOverVibAccCrest, ucpOverVibAccCrestColor, nOverVibAccCFThikness, ucOverVibAccCFLineStyle, ucOverVibAccCrestMajor, ucOverVibAccCrestMinor, ucOverVibAccCrestY, unOverVibAccCrestY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.VibVeloRMS, ucShowOverVibVeloRMS, ucpOverVibVeloRMSColor, nOverVibVeloRMSThikness, ucOverVibVeloRMSLineStyle, ucOverVibVeloRMSMajor, ucOverVibVeloRMSMinor, ucOverVibVeloRMSY, unOverVibVeloRMSY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.VibAccRMS, ucShowOverVibAccRMS, ucpOverVibAccRMSColor, nOverVibRMSAccThikness, ucOverVibRMSAccLineStyle, ucOverVibAccRMSMajor, ucOverVibAccRMSMinor, ucOverVibAccRMSY, unOverVibAccRMSY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.MFLValue, ucShowOverMFL, ucpOverMFLColor, nOverMFLThikness, ucOverMFLLineStyle, ucOverMFLMajor, ucOverMFLMinor, ucOverMFLY, unOverMFLY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.RPMValue, ucShowOverRPM, ucpOverRPMColor, nOverRPMThikness, ucOverRPMLineStyle, ucOverRPMMajor, ucOverRPMMinor, ucOverRPMY, unOverRPMY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.TempValue, ucShowOverTempValue, ucpOverTempValueColor, nOverTempThikness, ucOverTempLineStyle, ucOverTempValueMajor, ucOverTempValueMinor, ucOverTempValueY, unOverTempValueY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.HumDryTemp, ucShowOverHumDryTemp, ucpOverHumDryTempColor, nOverHumDryTempThikness, ucOverHumDryTempLineStyle, ucOverHumDryTempMajor, ucOverHumDryTempMinor, ucOverHumDryTempY, unOverHumDryTempY),
                new TrendingLineControls(true, (int)StaticTrendingOverlaySettings.HumRelHum, ucShowOverHumRelHum, ucpOverHumRelHumColor, nOverHumRelHumThikness, ucOverHumRelHumLineStyle, ucOverHumrelHumMajor, ucOverHumRelHumMinor, ucOverHumRelHumY, unOverHumRelHumY),
                new TrendingLineControls(false, (int)StaticTrendingGraphSettings.XAxis, null, ucpXLineColor, nXThikness, ucXLineStyle, ucXMajorGrid, ucXMinorGrid, null, null)
            };
        }

        #region Load / Save

        private void frmBasicTrendingDefaults_Load(object sender, EventArgs e)
        {
            try
            {
                // Both combos get the same seven groups in the same order. The DataValue strings
                // must match the case labels in the two selection handlers.
                foreach (string group in new string[] { "Ultrasound", "Temperature", "RPM", "MFL", "Humidity", "Vibration", "LUBEsense" })
                {
                    uceSensorGroup.Items.Add(NewItem(group));
                    uceOverSensorGroup.Items.Add(NewItem(group));
                }
                // "All" is added only to the main graph's combo; the overlay handler has no "All"
                // case and no matching panel.
                uceSensorGroup.Items.Add(NewItem("All"));
                // Index 0 selects "Ultrasound" in both combos.
                uceSensorGroup.SelectedIndex = 0;
                uceOverSensorGroup.SelectedIndex = 0;
                // Each line starts on the first style, so a line without a stored setting shows a
                // style rather than an empty combo.
                foreach (TrendingLineControls line in _Lines)
                    line.LineStyle.SelectedIndex = 0;

                // This must run after the combos are filled, because a stored line style is
                // applied as an index into LineStyle's items.
                LoadSettings();
                // LoadSettings may have set the overlay count, so the overlay save button is
                // enabled only once that is known.
                cmdSaveOlay.Enabled = ucOverlayList.SelectedItem != null;
            }
            catch (Exception ex)
            {
                // A parse failure inside LoadSettings lands here. It is logged, the form still
                // opens, and the settings after the failing one keep their previous values.
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
            }
        }

        /// <summary>
        /// The group name is kept in DataValue, which the selection handlers switch on.
        /// </summary>
        private static ValueListItem NewItem(string Value)
        {
            ValueListItem item = new ValueListItem();
            item.DataValue = Value;
            return item;
        }

        /// <summary>
        /// Puts the stored settings into the controls; a setting not stored keeps the designer's
        /// value.
        /// </summary>
        private void LoadSettings()
        {
            // Each dictionary maps a setting ID to its stored string. General options come from
            // the first dictionary, line settings from main or overlay.
            Dictionary<int, string> general = _SysConfig.RetrieveSystemSettings(SysConfigTypes.Static_Trending_Defaults);
            Dictionary<int, string> main = _SysConfig.RetrieveSystemSettings(SysConfigTypes.Static_Trending_Graph_Settings);
            Dictionary<int, string> overlay = _SysConfig.RetrieveSystemSettings(SysConfigTypes.Static_Trending_Overlay_Settings);
            string value;

            if (general.TryGetValue((int)StaticTrendingDefaults.MeasurementRange, out value))
            {
                // The array order must match the mapping in SaveMain: 0 all measurements, 1 most
                // recent, 2 date range, 3 event.
                RadioButton[] ranges = { optAllMes, optMostRecent, optDateRange, optMesEvent };
                int range;
                // A stored "2" checks optDateRange. A non-numeric or out-of-range value leaves the
                // radio buttons as designed.
                if (int.TryParse(value, out range) && range >= 0 && range < ranges.Length)
                    ranges[range].Checked = true;
            }
            if (general.TryGetValue((int)StaticTrendingDefaults.MostRecentCount, out value))
                txtMostResNumber.Value = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            if (general.TryGetValue((int)StaticTrendingDefaults.DateFrom, out value))
                dtpMesFrom.DateTime = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (general.TryGetValue((int)StaticTrendingDefaults.DateTo, out value))
                dtpMesTo.DateTime = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (general.TryGetValue((int)StaticTrendingDefaults.EventID, out value))
                ucEvents.Value = value;
            // bool.Parse accepts "True" and "False" in any case, which is what SaveMain stores
            // through bool.ToString.
            if (general.TryGetValue((int)StaticTrendingDefaults.ShowTime, out value))
                uchkShowTime.Checked = bool.Parse(value);
            if (general.TryGetValue((int)StaticTrendingDefaults.ShowDate, out value))
                uchkShowDate.Checked = bool.Parse(value);
            if (general.TryGetValue((int)StaticTrendingDefaults.ShowCursors, out value))
                uchkShowCursors.Checked = bool.Parse(value);
            if (general.TryGetValue((int)StaticTrendingDefaults.EventColor, out value))
                ucpEventColor.Color = Color.FromArgb(int.Parse(value, CultureInfo.InvariantCulture));
            if (general.TryGetValue((int)StaticTrendingDefaults.BackColor, out value))
                ucpBackColor.Color = Color.FromArgb(int.Parse(value, CultureInfo.InvariantCulture));

            foreach (TrendingLineControls line in _Lines)
            {
                TrendingLineSetting setting = null;
                // Overlay lines look in the overlay dictionary and all others, including the X
                // axis, in the main one.
                if ((line.Overlay ? overlay : main).TryGetValue(line.SettingID, out value))
                    setting = TrendingLineSetting.Parse(value);
                // When nothing is stored or Parse returns null, the line keeps the style set by
                // the Load handler and the designer's other values.
                if (setting != null)
                    line.Setting = setting;
            }

            // Show-alarm and show-events flags exist separately for each graph, under different
            // enums and config types.
            if (main.TryGetValue((int)StaticTrendingGraphSettings.ShowAlarm, out value))
                ucShowAlarm.Checked = bool.Parse(value);
            if (main.TryGetValue((int)StaticTrendingGraphSettings.ShowEvents, out value))
                ucShowEvents.Checked = bool.Parse(value);
            if (overlay.TryGetValue((int)StaticTrendingOverlaySettings.ShowAlarm, out value))
                ucOverShowAlarm.Checked = bool.Parse(value);
            if (overlay.TryGetValue((int)StaticTrendingOverlaySettings.ShowEvents, out value))
                ucOverShowEvents.Checked = bool.Parse(value);
            // The stored count is assigned as a string; whether it matches an item decides whether
            // the overlay save button becomes enabled.
            if (overlay.TryGetValue((int)StaticTrendingOverlaySettings.OverlayCount, out value))
                ucOverlayList.Value = value;
        }

        private void cmdSaveMain_Click(object sender, EventArgs e)
        {
            SaveMain();
        }

        private void cmdSaveOlay_Click(object sender, EventArgs e)
        {
            SaveOverlay();
        }

        /// <summary>
        /// The overlay settings can be saved once the number of overlaid measurements is chosen.
        /// </summary>
        private void ucOverlayList_ValueChanged(object sender, EventArgs e)
        {
            // While no overlay count is selected, both the button and the Ctrl+S shortcut are
            // unavailable.
            cmdSaveOlay.Enabled = ucOverlayList.SelectedItem != null;
        }

        /// <summary>
        /// Saves the general settings and the main graph's.
        /// </summary>
        internal void SaveMain()
        {
            try
            {
                // This is the inverse of the radio array in LoadSettings. If none of the three is
                // checked the range is 0, all measurements.
                int range = optMostRecent.Checked ? 1 : optDateRange.Checked ? 2 : optMesEvent.Checked ? 3 : 0;
                Save(StaticTrendingDefaults.MeasurementRange, range.ToString(CultureInfo.InvariantCulture));
                // The value is truncated to an int before storing, so 12.7 is saved as "12".
                Save(StaticTrendingDefaults.MostRecentCount, ((int)txtMostResNumber.Value).ToString(CultureInfo.InvariantCulture));
                Save(StaticTrendingDefaults.DateFrom, dtpMesFrom.DateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                Save(StaticTrendingDefaults.DateTo, dtpMesTo.DateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                // With no event selected, an empty string is stored.
                Save(StaticTrendingDefaults.EventID, ucEvents.Value == null ? string.Empty : ucEvents.Value.ToString());
                Save(StaticTrendingDefaults.ShowTime, uchkShowTime.Checked.ToString());
                Save(StaticTrendingDefaults.ShowDate, uchkShowDate.Checked.ToString());
                Save(StaticTrendingDefaults.ShowCursors, uchkShowCursors.Checked.ToString());
                // ToArgb gives the signed integer that LoadSettings turns back into a colour.
                Save(StaticTrendingDefaults.EventColor, ucpEventColor.Color.ToArgb().ToString(CultureInfo.InvariantCulture));
                Save(StaticTrendingDefaults.BackColor, ucpBackColor.Color.ToArgb().ToString(CultureInfo.InvariantCulture));

                // Only non-overlay entries are written here, which includes the X-axis line. Each
                // line is serialised through TrendingLineSetting.ToString.
                foreach (TrendingLineControls line in _Lines)
                {
                    if (!line.Overlay)
                        _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigTypes.Static_Trending_Graph_Settings, (StaticTrendingGraphSettings)line.SettingID, line.Setting.ToString()));
                }
                // Both graphs store their own show-alarm and show-events flags, so SaveOverlay
                // writes the overlay copies separately.
                _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigTypes.Static_Trending_Graph_Settings, StaticTrendingGraphSettings.ShowAlarm, ucShowAlarm.Checked.ToString()));
                _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigTypes.Static_Trending_Graph_Settings, StaticTrendingGraphSettings.ShowEvents, ucShowEvents.Checked.ToString()));
                Log.Instance.LogMsg("Trending defaults saved.", Log.Level.Verbose);
            }
            catch (Exception ex)
            {
                // Each setting is written by its own call, so values written before a failure stay
                // written. The error is rethrown with the form and method names.
                throw new SDTException(ex.Message, "frmBasicTrendingDefaults", "SaveMain()");
            }
        }

        /// <summary>
        /// Writes one general option under the Static_Trending_Defaults config type; line settings
        /// bypass this helper.
        /// </summary>
        private void Save(StaticTrendingDefaults Setting, string Value)
        {
            _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigTypes.Static_Trending_Defaults, Setting, Value));
        }

        /// <summary>
        /// Saves the overlay graph's settings.
        /// </summary>
        internal void SaveOverlay()
        {
            try
            {
                // Only overlay entries are written here; the X-axis line is saved only by
                // SaveMain.
                foreach (TrendingLineControls line in _Lines)
                {
                    if (line.Overlay)
                        _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigTypes.Static_Trending_Overlay_Settings, (StaticTrendingOverlaySettings)line.SettingID, line.Setting.ToString()));
                }
                _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigTypes.Static_Trending_Overlay_Settings, StaticTrendingOverlaySettings.ShowAlarm, ucOverShowAlarm.Checked.ToString()));
                _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigTypes.Static_Trending_Overlay_Settings, StaticTrendingOverlaySettings.ShowEvents, ucOverShowEvents.Checked.ToString()));
                // Convert.ToString gives an empty string when no overlay count is selected.
                _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigTypes.Static_Trending_Overlay_Settings, StaticTrendingOverlaySettings.OverlayCount, Convert.ToString(ucOverlayList.Value, CultureInfo.InvariantCulture)));
                Log.Instance.LogMsg("Overlay trending defaults saved.", Log.Level.Verbose);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "frmBasicTrendingDefaults", "SaveOverlay()");
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is null when the designer added
            // none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmBasicTrendingDefaults_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Escape closes the form without saving, Return saves only the main graph, and
                // Ctrl+S saves the overlay only when its button is enabled.
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    this.Close();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return)
                {
                    SaveMain();
                }
                else if (e.Control && (e.KeyCode == System.Windows.Forms.Keys.S) && cmdSaveOlay.Enabled)
                {
                    SaveOverlay();
                }
            }
            catch (Exception ex)
            {
                // Save errors are rethrown as SDTException with this handler's name, not logged.
                throw new SDTException(ex.Message, "frmBasicTrendingDefaults", "frmBasicTrendingDefaults_KeyDown(object sender, KeyEventArgs e)");
            }
        }

        #region ultraDateTimeEditor3/UltraDateTimeEditor2 - Date Range controls

        private void dtpMesFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the end date from falling before the start date whenever the start
                // changes.
                SetMinimumDate();
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
            }
        }

        private void SetMinimumDate()
        {
            try
            {
                // The end date is raised to the start date before MinDate is set, so it is never
                // left below its new minimum.
                if (dtpMesTo.DateTime < dtpMesFrom.DateTime)
                {
                    dtpMesTo.DateTime = dtpMesFrom.DateTime;
                }
                // Later edits of the end date cannot go earlier than the start date.
                dtpMesTo.MinDate = dtpMesFrom.DateTime;
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
            }
        }

        #endregion


        #region uceSensorGroup - Sensor Group Selection

        private void uceSensorGroup_SelectionChanged(object sender, EventArgs e)
        {
            // Every panel is hidden first, so at most one is visible afterwards. An unmatched
            // value leaves all of them hidden.
            ultraPanelUS.Visible = false;
            ultraPanelTemperature.Visible = false;
            ultraPanelRPM.Visible = false;
            ultraPanelMFL.Visible = false;
            ultraPanelHumidity.Visible = false;
            ultraPanelAccelero.Visible = false;
            ultraPanelLubeSense.Visible = false;
            ultraPanelAll.Visible = false;

            // The switch uses the DataValue strings added in the Load handler; renaming a group
            // means changing both places.
            switch (uceSensorGroup.SelectedItem.DataValue.ToString())
            {
                case "Ultrasound":
                    ultraPanelUS.Visible = true;
                    break;
                case "Temperature":
                    ultraPanelTemperature.Visible = true;
                    break;
                case "RPM":
                    ultraPanelRPM.Visible = true;
                    break;
                case "MFL":
                    ultraPanelMFL.Visible = true;
                    break;
                case "Humidity":
                    ultraPanelHumidity.Visible = true;
                    break;
                case "Vibration":
                    ultraPanelAccelero.Visible = true;
                    break;
                case "LUBEsense":
                    ultraPanelLubeSense.Visible = true;
                    break;
                // "All" exists only in this combo and shows the panel that holds every main-graph
                // line.
                case "All":
                    ultraPanelAll.Visible = true;
                    break;
            }
        }

        #endregion


        #region uceOverSensorGroup - Overlay Analysis Tab - Sensor Group Selection

        /// <summary>
        /// Works like the main graph's handler, but it handles the combo's ValueChanged event and
        /// has no "All" case.
        /// </summary>
        private void uceOverSensorGroup_ValueChanged(object sender, EventArgs e)
        {
            ultraPanelOverlayUS.Visible = false;
            ultraPanelOverTemperature.Visible = false;
            ultraPanelOverRPM.Visible = false;
            ultraPanelOverMFL.Visible = false;
            ultraPanelOverHumidity.Visible = false;
            ultraPanelOverAccelero.Visible = false;
            ultraPanelOverlayLubeSense.Visible = false;

            // Matches on the same group strings that the Load handler adds to the overlay combo.
            switch (uceOverSensorGroup.SelectedItem.DataValue.ToString())
            {
                case "Ultrasound":
                    ultraPanelOverlayUS.Visible = true;
                    break;
                case "Temperature":
                    ultraPanelOverTemperature.Visible = true;
                    break;
                case "RPM":
                    ultraPanelOverRPM.Visible = true;
                    break;
                case "MFL":
                    ultraPanelOverMFL.Visible = true;
                    break;
                case "Humidity":
                    ultraPanelOverHumidity.Visible = true;
                    break;
                case "Vibration":
                    ultraPanelOverAccelero.Visible = true;
                    break;
                case "LUBEsense":
                    ultraPanelOverlayLubeSense.Visible = true;
                    break;
            }
        }

        #endregion
    }
}
