/*
 * Sets main and overlay trending defaults through the form's private controls, saves both, and
 * checks the stored settings and a second form that shows them again. Field reads a control by its
 * private field name through reflection. Each line's setting is stored as one string per graph
 * item and read back with TrendingLineSetting.Parse.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using UltraWave_Suite.SystemConfig;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.SystemConfig
{
    public class TrendingDefaultsTests
    {
        private static T Field<T>(Form Form, string Name)
        {
            // GetField returns null when no private instance field has that name, so GetValue then
            // throws; the cast throws if the control is of another type.
            return (T)Form.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        [Fact]
        public void MainAndOverlaySettingsAreSavedAndShownAgain()
        {
            TestDatabase.UseProgramSchema("trending_defaults");
            using (frmBasicTrendingDefaults form = new frmBasicTrendingDefaults())
            {
                // Show runs the form's load code before the controls are changed.
                form.Show();
                Field<RadioButton>(form, "optDateRange").Checked = true;
                Field<UltraCheckEditor>(form, "ucShowUSPeak").Checked = true;
                Field<UltraColorPicker>(form, "ucpUSPeakColor").Color = Color.Red;
                Field<NumericUpDown>(form, "nUSPeakThikness").Value = 3;
                Field<UltraComboEditor>(form, "ucUSPeakLineStyle").SelectedIndex = 2;
                Field<UltraCheckEditor>(form, "ucShowOverRPM").Checked = true;
                Field<UltraNumericEditor>(form, "unOverRPMY").Value = 1500;
                Field<UltraCheckEditor>(form, "ucOverRPMY").Checked = true;
                // The overlay save button stays disabled until an overlay count is picked in the
                // list.
                Assert.False(Field<Infragistics.Win.Misc.UltraButton>(form, "cmdSaveOlay").Enabled);
                Field<UltraComboEditor>(form, "ucOverlayList").Value = "4";
                Assert.True(Field<Infragistics.Win.Misc.UltraButton>(form, "cmdSaveOlay").Enabled);
                form.SaveMain();
                form.SaveOverlay();
            }

            SysConfigBusinessLogic SCBL = new SysConfigBusinessLogic();
            Dictionary<int, string> general = SCBL.RetrieveSystemSettings(SysConfigBusinessLogic.SysConfigTypes.Static_Trending_Defaults);
            // The date-range option is stored as measurement range 2.
            Assert.Equal("2", general[(int)SysConfigBusinessLogic.StaticTrendingDefaults.MeasurementRange]);
            TrendingLineSetting peak = TrendingLineSetting.Parse(SCBL.RetrieveSystemSettings(SysConfigBusinessLogic.SysConfigTypes.Static_Trending_Graph_Settings)[(int)SysConfigBusinessLogic.StaticTrendingGraphSettings.USPeak]);
            Assert.True(peak.Show);
            // Colors are compared by ARGB value because Color equality also compares whether a
            // color is a named one, and a color read back from storage may not be.
            Assert.Equal(Color.Red.ToArgb(), peak.Color.ToArgb());
            Assert.Equal(3, peak.Thickness);
            Assert.Equal(2, peak.LineStyle);
            Dictionary<int, string> overlay = SCBL.RetrieveSystemSettings(SysConfigBusinessLogic.SysConfigTypes.Static_Trending_Overlay_Settings);
            TrendingLineSetting rpm = TrendingLineSetting.Parse(overlay[(int)SysConfigBusinessLogic.StaticTrendingOverlaySettings.RPMValue]);
            Assert.True(rpm.Show && rpm.FixedY);
            Assert.Equal(1500, rpm.YValue);
            Assert.Equal("4", overlay[(int)SysConfigBusinessLogic.StaticTrendingOverlaySettings.OverlayCount]);

            // A new form reads the saved settings, so its controls show the values set above, and
            // the overlay save button is enabled by the stored count.
            using (frmBasicTrendingDefaults form = new frmBasicTrendingDefaults())
            {
                form.Show();
                Assert.True(Field<RadioButton>(form, "optDateRange").Checked);
                Assert.Equal(3, Field<NumericUpDown>(form, "nUSPeakThikness").Value);
                Assert.Equal(2, Field<UltraComboEditor>(form, "ucUSPeakLineStyle").SelectedIndex);
                Assert.Equal(1500, Field<UltraNumericEditor>(form, "unOverRPMY").Value);
                Assert.True(Field<Infragistics.Win.Misc.UltraButton>(form, "cmdSaveOlay").Enabled);
            }
        }
    }
}
