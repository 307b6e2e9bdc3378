/*
 * Saves five readings on a new point and stores trending defaults, including a most-recent count
 * of 3 and a red line for USRMS. It then opens frmDynamicTrending and reads its private ZedGraph
 * control through reflection. The first curve must hold only the last three readings and use the
 * saved colour.
 */
using System.Drawing;
using System.Reflection;
using UltraWave_Suite.DomainGraphs;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.SystemConfig;
using Suite.Tests.Measurement;
using Suite.Tests.Support;
using Xunit;
using ZedGraph;

namespace Suite.Tests.DomainGraphs
{
    public class TrendTests
    {
        [Fact]
        public void TheTrendShowsTheSavedNumberOfRecentReadingsInTheSavedColour()
        {
            TestDatabase.UseProgramSchema("trend_defaults");
            int database;
            int point = MeasurementTests.NewPoint("0x0201", out database);
            MeasurementBusinessLogic logic = new MeasurementBusinessLogic(point);
            // The fourth argument runs from 10 to 14 as i goes from 0 to 4, so the three most
            // recent readings are 12, 13 and 14.
            for (int i = 0; i < 5; i++)
                logic.SaveMeasurement(MeasurementTests.Reading<BasicMeasurement>(point, "0x0201", i, 10 + i));
            SysConfigBusinessLogic SCBL = new SysConfigBusinessLogic();
            SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Static_Trending_Defaults, SysConfigBusinessLogic.StaticTrendingDefaults.MeasurementRange, "1"));
            SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Static_Trending_Defaults, SysConfigBusinessLogic.StaticTrendingDefaults.MostRecentCount, "3"));
            TrendingLineSetting line = new TrendingLineSetting { Show = true, Color = Color.Red, Thickness = 2 };
            // The line setting is stored as its ToString text.
            SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Static_Trending_Graph_Settings, SysConfigBusinessLogic.StaticTrendingGraphSettings.USRMS, line.ToString()));

            using (frmDynamicTrending form = new frmDynamicTrending(point, null, DomainGraphBusinessLogic.DomainGraphs.None, frmDynamicTrending.SpecialFFTFunction.None))
            {
                // Show runs the form's Load before the graph is read.
                form.Show();
                ZedGraphControl graph = (ZedGraphControl)typeof(frmDynamicTrending).GetField("zgcGraph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                LineItem curve = (LineItem)graph.GraphPane.CurveList[0];
                Assert.Equal(3, curve.Points.Count);
                Assert.Equal(new double[] { 12, 13, 14 }, new[] { curve.Points[0].Y, curve.Points[1].Y, curve.Points[2].Y });
                // Compared through ToArgb because Color equality also compares names, so Color.Red
                // differs from the same ARGB colour that has no name.
                Assert.Equal(Color.Red.ToArgb(), curve.Line.Color.ToArgb());
            }
        }
    }
}
