/*
 * Checks the status report workbook that StatusReportGenerator.Create writes from a visual
 * inspection response and an accelerometer reading on one node path. ResponseAndReading records
 * the response in a fresh schema and pairs it with a reading built in memory. Each test writes the
 * workbook into its own temporary folder, opens it with EPPlus, reads cells on the "Report" sheet
 * and then deletes the folder. Row 5 holds the headers and each item takes one row below it, so a
 * column is found as one plus its StatusReportColumn value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OfficeOpenXml;
using Suite.Tests.VisualInspectionTests;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Reports;
using UltraWave_Suite.VisualInspection;
using Xunit;

namespace Suite.Tests.Reports
{
    public class StatusReportTests
    {
        /// <summary>
        /// Builds two report items on the same node path: the Leak response read back from the
        /// schema named Schema, and a reading whose operator is that response's responder. The
        /// reading goes out through the out parameter so a test can compare its timestamp with the
        /// cell.
        /// </summary>
        private static List<StatusReportItem> ResponseAndReading(string Schema, out AcceleroStaticMeasurement reading)
        {
            VisualInspectionResponse response = CatalogueAndResponseTests.RecordLeakResponse(Schema, DateTime.Now);
            reading = new AcceleroStaticMeasurement
            {
                MeasuredPrimeValue = 1.5, RealPeakValue = 4.25, Speed = 2, MeasuredDateTime = new DateTime(2026, 3, 1, 10, 30, 0),
                Operator = response.RespondedBy, Sensor = new UltraWave_Suite.Sensor.Sensor { SensorName = "ACC 100" }
            };
            // The order of this list sets the rows: the response lands in row 6 and the reading in
            // row 7.
            return new List<StatusReportItem>
            {
                new StatusReportItem { NodePath = response.NodePath, Data = response },
                new StatusReportItem { NodePath = response.NodePath, Data = reading }
            };
        }

        [Fact]
        public void ReportHoldsOneRowPerItemWithItsValuesInTheirColumns()
        {
            AcceleroStaticMeasurement reading;
            List<StatusReportItem> items = ResponseAndReading("statusreport", out reading);
            // A GUID in "N" form (32 hex digits with no hyphens) gives each run its own folder,
            // which is removed with its contents at the end.
            string folder = Path.Combine(Path.GetTempPath(), "suite_report_" + Guid.NewGuid().ToString("N"));

            string file = StatusReportGenerator.Create(folder, "status.xlsx", new StatusReportColumnMap(), new StatusReportConfig(), items);

            using (ExcelPackage package = new ExcelPackage(new FileInfo(file)))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets["Report"];
                // Worksheet cells are 1-based and the columns follow the enum order, so column
                // value 0 maps to sheet column 1.
                Func<int, StatusReportColumn, object> cell = (row, col) => sheet.Cells[row, 1 + (int)col].Value;
                Assert.Equal("Full Path", cell(5, StatusReportColumn.TreeNode_FullPath));
                Assert.Equal("Issue", cell(5, StatusReportColumn.VisualInspection_Issue));
                // The header row at 5 plus two items gives a last used row of 7.
                Assert.Equal(7, sheet.Dimension.End.Row);

                Assert.Equal("Plant/Pump 7", cell(6, StatusReportColumn.TreeNode_FullPath));
                Assert.Equal("Pump 7", cell(6, StatusReportColumn.TreeNode_Level1Name));
                Assert.Equal("Pump housing", cell(6, StatusReportColumn.VisualInspection_Name));
                Assert.Equal("Leak", cell(6, StatusReportColumn.VisualInspection_Issue));
                Assert.Equal("Danger", cell(6, StatusReportColumn.Status_AlarmLevel));

                Assert.Equal("Plant", cell(7, StatusReportColumn.TreeNode_RootName));
                Assert.Equal("ACC 100", cell(7, StatusReportColumn.Measurement_SensorName));
                // MeasuredPrimeValue is expected in the RMS column and RealPeakValue in the peak
                // column, stored as numbers rather than text.
                Assert.Equal(1.5, cell(7, StatusReportColumn.Measurement_ACC_RMS));
                Assert.Equal(4.25, cell(7, StatusReportColumn.Measurement_ACC_Peak));
                // The timestamp is stored as an OLE Automation date number, so it is turned back
                // into a DateTime before comparing.
                Assert.Equal(reading.MeasuredDateTime, DateTime.FromOADate((double)cell(7, StatusReportColumn.Status_Timestamp)));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AHiddenColumnSetDropsItsItemsAndAnAliasRenamesAColumn()
        {
            AcceleroStaticMeasurement reading;
            List<StatusReportItem> items = ResponseAndReading("statusreport_config", out reading);
            StatusReportConfig config = new StatusReportConfig();
            // Hiding the accelerometer column set both hides its columns and drops the reading, so
            // the sheet ends at row 6 with only the response.
            config.ColSetsToHide.Add(StatusReportColSet.Measurement_ACC);
            // An alias replaces only the header text; the value in the row under it stays "Leak".
            config.ColAliases[StatusReportColumn.VisualInspection_Issue] = "Finding";
            string folder = Path.Combine(Path.GetTempPath(), "suite_report_" + Guid.NewGuid().ToString("N"));

            string file = StatusReportGenerator.Create(folder, "status.xlsx", new StatusReportColumnMap(), config, items);

            using (ExcelPackage package = new ExcelPackage(new FileInfo(file)))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets["Report"];
                Assert.Equal("Finding", sheet.Cells[5, 1 + (int)StatusReportColumn.VisualInspection_Issue].Value);
                Assert.Equal(6, sheet.Dimension.End.Row);
                Assert.Equal("Leak", sheet.Cells[6, 1 + (int)StatusReportColumn.VisualInspection_Issue].Value);
                Assert.True(sheet.Column(1 + (int)StatusReportColumn.Measurement_ACC_Peak).Hidden);
                // Only the hidden set's columns are hidden; the US peak column stays visible.
                Assert.False(sheet.Column(1 + (int)StatusReportColumn.Measurement_US_Peak).Hidden);
            }
            Directory.Delete(folder, true);
        }
    }
}
