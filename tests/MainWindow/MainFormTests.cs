/*
 * Starts the main window with no user and no rescue database, and checks first-start trial mode,
 * the demo database in the tree and the grid filled when a point is selected. The second test
 * calls the private menu set-up on forms that are never shown, with and without the static demo
 * licence flag, and compares which menus are available and enabled.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Suite.Tests.Support;
using UltraWave_Suite;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.License;
using UltraWave_Suite.Node;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.Views.TreeView;
using Xunit;

namespace Suite.Tests.MainWindow
{
    /// <summary>
    /// The main window as Program.Main starts it, on an empty test schema.
    /// </summary>
    public class MainFormTests
    {
        private static T Field<T>(MainForm Form, string Name)
        {
            return (T)typeof(MainForm).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        [Fact]
        public void StartShowsTheDemoTreeAndSelectingAPointFillsTheGrid()
        {
            TestDatabase.UseEmptySchema("mainform");
            // Static flags are reset here because other tests in the same process may have changed
            // them.
            NodeBusinessLogic.IsRescueDBLoaded = false;
            BLShared.CurrentUser = null;

            MainForm form = new MainForm();
            form.Show();
            // Processes pending messages so work posted during Show runs before the checks.
            Application.DoEvents();
            try
            {
                Assert.True(BLShared.IsTrialMode);
                // The trial launch counter reads 1 after this single start on an empty schema.
                Assert.Equal("1", new SysConfigBusinessLogic().RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TrialLaunches));

                UltraTree tree = Field<UltraTree>(form, "utMainTree");
                Assert.Equal(BLShared.DemoDatabaseName, tree.Nodes[0].Text);
                Assert.Same(tree, BLShared.GetRefutMaintTree());

                CategoryView point = NodeBusinessLogic.RetrieveCategories(BLShared.CurrentDatabaseID.Value)[0];
                // Tree nodes are keyed by the node ID as text; making one active loads that
                // point's readings, and the demo point is expected to hold exactly one.
                tree.ActiveNode = tree.GetNodeByKey(point.NodeID.ToString());
                UltraGrid grid = Field<UltraGrid>(form, "ugMeasurementList");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(point.NodeID, Convert.ToInt32(grid.Rows[0].Cells["CategoryID"].Value));
                Assert.NotNull(grid.Rows[0].Cells["MeasuredPrimeValue"].Value);
            }
            finally
            {
                form.Close();
            }
            // Read after Close in finally, so the startup update-check thread must have ended by
            // the time the window is closed.
            Thread updateCheck = Field<Thread>(form, "m_StartupCheckUpdatesThread");
            Assert.False(updateCheck.IsAlive);
        }

        [Fact]
        public void DeviceMenusShowAndDatabaseMenusWorkOnlyWithALicence()
        {
            MethodInfo arrangeMenus = typeof(MainForm).GetMethod("ArrangeMenus", BindingFlags.NonPublic | BindingFlags.Instance);
            MainForm trial = new MainForm();
            arrangeMenus.Invoke(trial, null);
            Assert.False(Field<ToolStripMenuItem>(trial, "toolStripMenuItemGARRALIA270").Available);
            Assert.False(Field<ToolStripMenuItem>(trial, "mnuDbNew").Enabled);
            Assert.False(Field<ToolStripMenuItem>(trial, "databaseToolStripMenuItem").Enabled);
            trial.Dispose();

            // Set before the form is built and cleared in finally, so later tests see no licence
            // even if an assertion fails.
            LicenseLogicReCheck.p_DemoLicence = true;
            try
            {
                MainForm licensed = new MainForm();
                arrangeMenus.Invoke(licensed, null);
                Assert.True(Field<ToolStripMenuItem>(licensed, "toolStripMenuItemGARRALIA270").Available);
                Assert.True(Field<ToolStripMenuItem>(licensed, "updateFirmwareToolStripMenuItem").Enabled);
                Assert.True(Field<ToolStripMenuItem>(licensed, "mnuDbNew").Enabled);
                Assert.True(Field<ToolStripMenuItem>(licensed, "databaseToolStripMenuItem").Enabled);
                licensed.Dispose();
            }
            finally
            {
                LicenseLogicReCheck.p_DemoLicence = false;
            }
        }
    }
}
