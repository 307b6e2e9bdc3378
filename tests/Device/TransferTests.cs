/*
 * Runs a round trip between the PC database and the handheld's SQLite file. MakeTree builds a
 * database node, a plant, one point and a survey list, and RunExport calls the private Export of
 * frmExport while a timer closes its message boxes. The test then checks the device file and the
 * commands log, writes a reading into the file, downloads it through TransferForm and imports it.
 * It finally finds the reading under the PC point's id. DeviceFile is shared by both directions,
 * so the steps depend on this order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FSM.DotNetSSH;
using Suite.Tests.Support;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.Device;
using UltraWave_Suite.Device.Synchronisation;
using UltraWave_Suite.Node;
using UltraWave_Suite.SurveyList;
using Xunit;

namespace Suite.Tests.Device
{
    /// <summary>
    /// The handheld transfer through frmExport and DeviceBusinessLogic, with the handheld stand-in
    /// (the folder App.config's DeviceFolder names). The tests run behind the licence check: they
    /// call the window and the logic that the licensed menus open.
    /// </summary>
    public class TransferTests
    {
        /// <summary>
        /// The export writes this file, and the download later fetches it from /home on the device.
        /// </summary>
        private static readonly string DeviceFile = Path.Combine(SshBase.DeviceRoot, "home", "predmain_sdt270_mk2.db");

        /// <summary>
        /// A tree with one point and a GARRALIA270 survey list holding it; returns the point's id.
        /// </summary>
        private static int MakeTree(string Schema)
        {
            TestDatabase.UseProgramSchema(Schema);
            NodeBusinessLogic NBL = new NodeBusinessLogic();
            // The demo database node is the first name the device file lists, ahead of Plant and
            // Bearing DE.
            int db = (int)NBL.SaveAndRetrieveDatabase(BLShared.DemoDatabaseName, null).NodeID;
            int plant = (int)NBL.SaveTreeNode(db, "Plant", "PLANT", new List<UltraWave_Suite.SystemImage.SysImage>(), null);
            Assert.True(NBL.SaveCategory("Bearing DE", plant, "0x0201"));
            NodeBusinessLogic.IsRescueDBLoaded = false;
            NBL.LoadDefaultDatabase(null);
            // The category saved above is the plant's only child, and its id is the point
            // returned.
            int point = (int)NBL.RetrieveEntireNode(plant).ChildNodes[0].NodeID;
            SurveyListBusinessLogic lists = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270);
            // The survey list's id comes straight from SaveSurveyList, and the point goes in as
            // its string id.
            Assert.True(lists.SaveSurveyListItemsForSurvey270((int)lists.SaveSurveyList("Route A"), new[] { point.ToString() }));
            return point;
        }

        private static List<string> DeviceColumn(string SQL)
        {
            List<string> values = new List<string>();
            // Each call opens and disposes its own connection, so the file is not held open
            // between steps. Convert.ToString turns DBNull into an empty string.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + DeviceFile))
            using (SQLiteCommand command = new SQLiteCommand(SQL, connection))
            {
                connection.Open();
                using (IDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        values.Add(Convert.ToString(reader[0]));
            }
            return values;
        }

        /// <summary>
        /// Runs the window's transfer (after the OK of its warning) and answers each message box.
        /// </summary>
        private static void RunExport()
        {
            frmExport window = new frmExport();
            window.Show();
            Timer answer = new Timer();
            answer.Interval = 200;
            // A Windows Forms timer ticks on the UI thread, so it fires while the message boxes
            // raised during Export pump messages.
            answer.Tick += delegate
            {
                // Copies OpenForms first because closing a form changes that collection while it
                // is being enumerated.
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                    if (open.GetType().Name.Contains("MessageBox"))
                        open.Close();
            };
            answer.Start();
            // Export is non-public, so reflection calls it; the call returns only once the
            // transfer and its dialogs have finished.
            typeof(frmExport).GetMethod("Export", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
            answer.Stop();
            window.Dispose();
        }

        [Fact]
        public void TheTreeGoesToTheDeviceAndTheDeviceMeasurementsComeBack()
        {
            // Removes any earlier file so the asserts see only what this export wrote.
            if (File.Exists(DeviceFile))
                File.Delete(DeviceFile);
            int point = MakeTree("device_transfer");

            RunExport();

            Assert.Equal(new[] { "DEMO DATA", "Plant", "Bearing DE" }, DeviceColumn("select node_name from tbl_mast_nodes order by node_id").ToArray());
            Assert.Contains("0x0201", DeviceColumn("select soft_id from tbl_mast_sensors"));
            Assert.Equal(new[] { "Route A" }, DeviceColumn("select lst_name from tbl_mast_lists").ToArray());
            // The export logs the commands it sends to the device; stopping the device application
            // must be among them.
            string commands = File.ReadAllText(Path.Combine(SshBase.DeviceRoot, "commands.log"));
            Assert.Contains("killall sdt270app", commands);

            // A reading taken on the device, then the device's file back on the PC.
            string devicePoint = DeviceColumn("select node_id from tbl_mast_nodes where node_name = 'Bearing DE'")[0];
            // The reading is stored under the device's node id and must come back under the PC's
            // point id.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + DeviceFile))
            using (SQLiteCommand command = new SQLiteCommand("insert into tbl_tran_measur_ultrabasic (node_id, mes_softid, mes_rms, mes_peak, mes_datetime) values (" + devicePoint + ", '0x0201', 42.5, 50.0, '2026-12-01 10:00:00');", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            DeviceBusinessLogic import = new DeviceBusinessLogic(DeviceBusinessLogic.Modes.Import, "127.0.0.1");
            TransferForm download = new TransferForm("127.0.0.1", false, null, null, null);
            download.AddDownloadScpFile(import.SQLiteFileName, "/home/predmain_sdt270_mk2.db");
            // Blocks until the download ends; p_result tells whether it succeeded.
            download.ShowDialog();
            Assert.True(download.p_result);
            // Import reads the downloaded file named by SQLiteFileName into the PC database.
            Assert.True(import.Import());

            IDatabase pc = DAShared.GetDatabase();
            IDbCommand read = pc.GetCommand();
            read.CommandText = "select mes_rms from tbl_tran_measur_ultrabasic where node_id = " + point;
            read.Connection = pc.GetConnection();
            pc.OpenConnection();
            try
            {
                Assert.Equal(42.5, Convert.ToDouble(read.ExecuteScalar()));
            }
            finally
            {
                pc.CloseConnection();
            }
        }
    }
}
