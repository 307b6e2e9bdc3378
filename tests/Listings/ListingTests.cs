/*
 * Builds a database whose pump holds three points in the order Overdue, Never, UpToDate, then
 * drives each listing form through its private members by reflection. Run ticks an output option,
 * calls the form's parameterless ShowReport, lets a timer answer the modal windows that call
 * opens, and returns what that output produced. MakeTree leaves shared static state behind and
 * refills the static Points array that each test reads right after building its tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using CrystalDecisions.CrystalReports.Engine;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Listings;
using UltraWave_Suite.Login;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Node;
using UltraWave_Suite.Operator;
using UltraWave_Suite.Reports;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SurveyList;
using UltraWave_Suite.SystemImage;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.Listings
{
    /// <summary>
    /// The missed-measurement and survey listings on a database with an overdue point, a point
    /// never measured and an up-to-date one, in each of their outputs: XML file, text file,
    /// clipboard and report. The file dialog is answered with a file name and the message boxes
    /// are closed, as a user would.
    /// </summary>
    public class ListingTests
    {
        /// <summary>
        /// One file in the temp folder serves every run; Run deletes it first so a leftover file
        /// from an earlier run is never read back.
        /// </summary>
        private static readonly string File = Path.Combine(Path.GetTempPath(), "suite_listing_test.out");
        private static int[] Points;

        private static NodeBusinessLogic MakeTree(string Schema)
        {
            TestDatabase.UseProgramSchema(Schema);
            BLShared.SetRefutMaintTree(new Infragistics.Win.UltraWinTree.UltraTree());
            NodeBusinessLogic NBL = new NodeBusinessLogic();
            int db = NBL.SaveAndRetrieveDatabase("Plant", null).NodeID.Value;
            int pump = NBL.SaveAndRetrieveTreeNode(db, "Pump", "PMP", new List<SysImage>(), null).NodeID.Value;
            Points = new int[3];
            string[] names = { "Overdue", "Never", "UpToDate" };
            for (int i = 0; i < 3; i++)
            {
                // Soft IDs follow the index, so i = 0 gives 0x0201 and i = 2 gives 0x0203; only
                // the third point gets a weekly interval, the others a daily one, each with an
                // interval count of 1.
                Points[i] = NBL.SaveAndRetrieveCategory(names[i], pump, "0x020" + (i + 1), 1, i == 2 ? NodeBusinessLogic.CategoryIntervels.Week : NodeBusinessLogic.CategoryIntervels.Day,
                    null, null, null, null, null, null, null, null, null, null, 0).NodeID.Value;
            }
            // Overdue was read three days ago on a one-day interval, so it is late by "3 days";
            // UpToDate was read an hour ago on a weekly interval, so it is not missed; Never gets
            // no reading.
            Measure(Points[0], "0x0201", DateTime.Now.AddDays(-3));
            Measure(Points[2], "0x0203", DateTime.Now.AddHours(-1));
            BLShared.CurrentDatabaseID = db;
            BLShared.CurrentUser = new LoginUser { UserName = "tester" };
            return NBL;
        }

        /// <summary>
        /// Saves one basic reading of value 30 taken with the sensor of the given soft ID and the
        /// default operator.
        /// </summary>
        private static void Measure(int Point, string SoftID, DateTime When)
        {
            BasicMeasurement reading = new BasicMeasurement();
            reading.CategoryID = Point;
            reading.Sensor = new SensorBusinessLogic().RetrieveSensor(SoftID);
            reading.Operator = new OperatorBusinessLogic().RetrieveDefaultOperator();
            reading.MeasuredDateTime = When;
            reading.MeasuredPrimeValue = 30;
            new MeasurementBusinessLogic(Point).SaveMeasurement(reading);
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name leaves GetField returning null and
        /// the call fails with a NullReferenceException.
        /// </summary>
        private static T Field<T>(Form Form, string Name)
        {
            return (T)Form.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// Ticks the option and runs the form's OK action: the save dialog gets the test file, each
        /// message box is closed. Returns the file's text, the clipboard's, or the report shown.
        /// </summary>
        private static object Run(Form Listing, string Option)
        {
            Field<RadioButton>(Listing, Option).Checked = true;
            if (System.IO.File.Exists(File)) System.IO.File.Delete(File);
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while ShowReport
            // waits in a modal dialog's message loop; every 100 ms it answers each modal window
            // with OK.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the open forms first, since setting DialogResult closes a modal
                // form and would change the collection while it is walked.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // For the window named DialogForm the form's SaveFileDialog is given the test
                    // file name before OK, so the listing is written there.
                    if (open.GetType().Name == "DialogForm") Field<SaveFileDialog>(Listing, "SaveFileDialog").FileName = File;
                    open.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try
            {
                Listing.GetType().GetMethod("ShowReport", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(Listing, null);
            }
            finally
            {
                timer.Stop();
            }
            if (Option == "optClipboard") return Clipboard.GetText();
            if (Option == "optReport")
            {
                // Last takes the most recently opened viewer; its report source is still read
                // after it is closed.
                frmReportViewer viewer = Application.OpenForms.OfType<frmReportViewer>().Last();
                viewer.Close();
                return viewer.ReportViewer.ReportSource;
            }
            return System.IO.File.ReadAllText(File);
        }

        [Fact]
        public void MissedMeasurementsListTheOverdueAndTheNeverMeasuredPoints()
        {
            NodeBusinessLogic NBL = MakeTree("listing_missed");
            string overduePath = NBL.RetrieveNodeFullPath(Points[0], false);
            frmMissedMeasure form = new frmMissedMeasure();
            form.Show();

            List<MesMissed> xml = (List<MesMissed>)new XmlSerializer(typeof(List<MesMissed>)).Deserialize(new StringReader((string)Run(form, "optXML")));
            Assert.Equal(new[] { "Overdue", "Never" }, xml.Select(m => m.NodeName));
            Assert.Equal(overduePath, xml[0].PointPath);
            Assert.Equal("3 days", xml[0].Delay);
            Assert.Equal(new[] { "Never measured", "-" }, new[] { xml[1].LastMeasureDate, xml[1].Delay });

            string text = (string)Run(form, "optText");
            // The text output puts the point's path on its own line, then name, last date and
            // delay separated by tabs.
            Assert.Contains(overduePath + "\r\nOverdue\t" + xml[0].LastMeasureDate + "\t3 days\r\n", text);
            Assert.Contains("Never\tNever measured\t-", text);
            Assert.DoesNotContain("UpToDate", text);

            string clip = (string)Run(form, "optClipboard");
            Assert.Contains(overduePath + "\r\nOverdue\t", clip);
            Assert.Contains("\r\nNever\t", clip);
            Assert.DoesNotContain("UpToDate", clip);

            rptMesMissed report = (rptMesMissed)Run(form, "optReport");
            Assert.Equal(new[] { "Overdue", "Never" }, ((IEnumerable<MesMissed>)report.DataSource).Select(m => m.NodeName));

            // Unticking chkWithout drops never-measured points; the check on "Never" also rules
            // out the "Never measured" text.
            Field<CheckBox>(form, "chkWithout").Checked = false;
            text = (string)Run(form, "optText");
            Assert.Contains("Overdue", text);
            Assert.DoesNotContain("Never", text);
            form.Close();
        }

        [Fact]
        public void SurveyListingsListEveryPointOfTheTickedLists()
        {
            NodeBusinessLogic NBL = MakeTree("listing_surveys");
            SurveyListBusinessLogic lists = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270);
            int route = lists.SaveSurveyList("Route A").Value;
            // Route A gets all three points as their IDs in text; Route B stays empty and
            // unticked, so it must not show.
            lists.SaveSurveyListItemsForSurvey270(route, Points.Select(p => p.ToString()).ToArray());
            lists.SaveSurveyList("Route B");
            frmSurveys form = new frmSurveys(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270);
            form.Show();
            Field<ListView>(form, "lstLists").Items.Cast<ListViewItem>().First(i => i.Text == "Route A").Checked = true;
            string[] paths = Points.Select(p => NBL.RetrieveNodeFullPath(p)).ToArray();

            List<SurveyHead> xml = (List<SurveyHead>)new XmlSerializer(typeof(List<SurveyHead>)).Deserialize(new StringReader((string)Run(form, "optXML")));
            Assert.Equal("Route A", Assert.Single(xml).ListName);
            Assert.Equal(paths, xml[0].SurveyDetails.Select(d => d.NodeName));
            SurveyDet first = xml[0].SurveyDetails[0];
            Assert.Equal(new[] { "1", "Day", "0x0201", "Ultrasound 01", "dBµV" }, new[] { first.NoteIntervel, first.IntervalCat, first.SoftID, first.SensorName, first.Unit });

            // Expected last row: a leading tab, the route ID, the third point's path, interval
            // count 1, Week, sensor name, soft ID and unit.
            string row = "\t" + route + "\t" + paths[2] + "\t1\tWeek\tUltrasound 03\t0x0203\tdBµV\r\n";
            string text = (string)Run(form, "optText");
            // The text opens with a head line of route ID and name, then a blank line; with route
            // ID 5 it starts "5\tRoute A\r\n\r\n\t5\t" followed by the first point's path.
            Assert.StartsWith(route + "\tRoute A\r\n\r\n\t" + route + "\t" + paths[0], text);
            Assert.Contains(row, text);
            Assert.DoesNotContain("Route B", text);
            // The clipboard holds the same rows, ending with the third point, so the points keep
            // the order they were saved in.
            Assert.EndsWith(row, (string)Run(form, "optClipboard"));

            rptSurveyList report = (rptSurveyList)Run(form, "optReport");
            Assert.Equal("Route A", ((IEnumerable<SurveyHead>)report.DataSource).Single().ListName);
            Assert.Equal(paths, ((IEnumerable<SurveyDet>)report.Subreports["rptSurveyDetails"].DataSource).Select(d => d.NodeName));
            form.Close();
        }
    }
}
