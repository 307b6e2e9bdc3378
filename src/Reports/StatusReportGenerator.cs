/*
 * Builds a one-sheet Excel status report from a list of measurement and visual-inspection items
 * using the OfficeOpenXml (EPPlus) library. Create stores the column map and config in static
 * fields, then calls the helpers in order: title row, generated-on row, three header rows, and one
 * data row per item that SetValuesRow accepts. The helpers take their column positions and hide
 * rules from those two fields, so Create must set them first. After the rows are written, Create
 * auto-fits the columns, adds an autofilter, freezes the header rows, hides the configured columns
 * and column sets, and saves the file.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Reflection;
using UltraWave_Suite.Base_Classes.LinqExtensions;

namespace UltraWave_Suite.Reports
{
    public static class StatusReportGenerator
    {
        /// <summary>
        /// Excel's worksheet row limit. The report cannot write past this row, so it caps how many
        /// items fit.
        /// </summary>
        private const int MAX_ROWS = 1048576;
        private const int COLHEADER_ROWS = 3;
        private const int TITLEHEADER_ROWS = 2;
        /// <summary>
        /// The rows above the data: 2 title rows plus 3 column-header rows, giving 5. Data
        /// therefore starts on row 6.
        /// </summary>
        private const int HEADER_ROWS = COLHEADER_ROWS + TITLEHEADER_ROWS;
        /// <summary>
        /// 1048576 - 5 = 1048571 items at most. With data starting on row 6, the last item lands
        /// exactly on row 1048576.
        /// </summary>
        private const int AVAILABLE_ROWS = MAX_ROWS - HEADER_ROWS;

        /// <summary>
        /// Header cells use this font. Every other cell keeps the data font that Create sets on the
        /// whole sheet.
        /// </summary>
        private static readonly string HeaderFont = "Arial";
        private static readonly string DataFont = "Courier New";

        /// <summary>
        /// Loads the localized titles and messages from the ReportStrings resources embedded in
        /// this assembly.
        /// </summary>
        private static ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Reports.ReportStrings", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Shared by every helper for one run. Create overwrites it on each call, so it always
        /// holds the map of the most recent report.
        /// </summary>
        private static StatusReportColumnMap _ColMap;
        /// <summary>
        /// Supplies hidden columns, hidden column sets and header aliases. The helpers read it both
        /// to skip writing values and to hide columns.
        /// </summary>
        private static StatusReportConfig _Config;

        /// <summary>
        /// Writes the report to filePath\fileName and returns the full path of the saved file. If
        /// there are more items than AVAILABLE_ROWS, it shows a warning box instead and returns an
        /// empty string, so callers can tell that nothing was written.
        /// </summary>
        public static string Create(string filePath, string fileName, StatusReportColumnMap colMap, StatusReportConfig config, List<StatusReportItem> reportItems)
        {
            // The check counts every item, including ones SetValuesRow may later skip. A list can
            // therefore be refused even if fewer rows would actually have been written.
            if (reportItems.Count() > AVAILABLE_ROWS)
            {
                // The message is looked up with CurrentCulture, while the sheet titles below use
                // CurrentUICulture. The message format is filled with the row limit on the next
                // lines.
                var message = _ResManager.GetString("MaxNoOfRowsExceeded", UltraWave_Suite.Base_Classes.BLShared.CurrentCulture);
                var title = _ResManager.GetString("Warning", UltraWave_Suite.Base_Classes.BLShared.CurrentCulture);
                message = string.Format(message, AVAILABLE_ROWS);
                System.Windows.Forms.MessageBox.Show(message, title,
                                                        System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Warning);

                // Returns before any directory or file is touched, so an oversized list leaves the
                // disk unchanged.
                return string.Empty;
            }
            var fullFilePath = Path.Combine(filePath, fileName);

            // Initialize run
            _ColMap = colMap;
            // Must be set before the helpers run, because the title widths, header layout and
            // value placement all read these fields.
            _Config = config;

            // Initialize GenInformation
            if (!Directory.Exists(filePath)) { Directory.CreateDirectory(filePath); }
            // Creates the folder when it is missing, so the package can save into it.
            var fileInfo = new FileInfo(fullFilePath);
            // Deletes any existing report so the package opens an empty workbook instead of
            // loading the old one. A new FileInfo is made because the old instance still reports
            // the deleted file as present.
            if (fileInfo.Exists) { fileInfo.Delete(); fileInfo = new FileInfo(fullFilePath); }

            // Disposing the package releases the workbook. Only the explicit Save call near the
            // end writes the file.
            using (ExcelPackage package = new ExcelPackage(fileInfo))
            {
                // add a new worksheet to the empty workbook
                ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("Report");

                // Cells Row Column
                string title = _ResManager.GetString("StatusReportName", UltraWave_Suite.Base_Classes.BLShared.CurrentUICulture);
                // The timestamp is formatted with the "g" pattern in PCCulture and put into the
                // localized "generated on" format string.
                string generatedOn = string.Format(_ResManager.GetString("GeneratedOn", UltraWave_Suite.Base_Classes.BLShared.CurrentUICulture), DateTime.Now.ToString("g", UltraWave_Suite.Base_Classes.BLShared.PCCulture));
                // All row and column positions below are 1-based. Column 1 is where enum position
                // 0 of the column map lands.
                int rowIndex = 1;
                int columnIndex = 1;


               // Set Sheet And Initial Column Row Index
                worksheet = package.Workbook.Worksheets["Report"];

                // Set Default Font
                worksheet.Cells.Style.Font.Name = DataFont;
                // Applying font name and size to all cells first makes them the default. The
                // header and title helpers override them for their own ranges afterwards.
                worksheet.Cells.Style.Font.Size = 9;

                // Create Report Title
                SetSheetTitle(ref worksheet, worksheet.Cells[rowIndex, columnIndex].Start, title);
                // The title occupies row 1. The index then moves to row 2 for the generated-on
                // line.
                rowIndex++;

                // Create Generated On Title
                SetGeneratedOnTitle(ref worksheet, worksheet.Cells[rowIndex, columnIndex].Start, generatedOn);
                // After the two title rows, the column header starts on row 3.
                rowIndex++;
            
                // Create Column Header
                SetHeaderRow(ref worksheet, worksheet.Cells[rowIndex, columnIndex].Start);
                // The header writes rows 3, 4 and 5. Skipping 3 rows leaves rowIndex at 6, the
                // first data row.
                rowIndex += COLHEADER_ROWS;

                // Create Value Row
                int dataStartRowIndex = rowIndex;
                foreach (var item in reportItems)
                {
                    // The row index advances only when the item was written. Skipped items
                    // therefore leave no blank rows, and the next item reuses the same row.
                    if (SetValuesRow(ref worksheet, worksheet.Cells[rowIndex, columnIndex].Start, item))
                    {
                        rowIndex++;
                    }
                }

                // Set Additional Worksheet Settings
                for (int i = 0; i < _ColMap.GetColumns().Count(); i++)
                {
                    // Fits each mapped column to its content with a minimum width of 10, so narrow
                    // columns stay readable.
                    worksheet.Column(columnIndex+i).AutoFit(10);
                }
                // Sets the title, author, company, comment and a custom property on the saved
                // workbook.
                SetWorkbookProperties(package);
                // enable autofilter and auto view
                var range = worksheet.Cells[dataStartRowIndex - 1, columnIndex, worksheet.Dimension.End.Row, columnIndex + _ColMap.GetColumns().Count() - 1];
                range.AutoFilter = true;
                // Freezing at row HEADER_ROWS + 1 = 6 keeps rows 1 to 5 (titles and headers)
                // visible while scrolling.
                worksheet.View.FreezePanes(HEADER_ROWS + 1, columnIndex);

                // Hide Columns
                foreach (var col in _Config.ColsToHide)
                {
                    // Each enum value is a 0-based offset from the first column, so value 0 hides
                    // column A.
                    worksheet.Column(columnIndex + (int)col).Hidden = true;
                }
                // Hide Column Sets
                foreach (var set in _Config.ColSetsToHide)
                {
                    // Column sets map to an inclusive Start..End span of enum offsets. Every
                    // column in that span, including End, is hidden.
                    var colRange = _ColMap.GetColRange(set);
                    for (int i = (int)colRange.Start; i <= (int)colRange.End; i++)
                    {
                        worksheet.Column(columnIndex + i).Hidden = true;
                    }
                }

                // Save
                package.Save();
            }         

            // FullName is the absolute path of the file just saved.
            return fileInfo.FullName;
        }

        /// <summary>
        /// Writes the three-row header starting at _startPosition. The first row has one merged
        /// block per column-set group. The second row has sub-headers only for the sets in the
        /// Measurement group. The third row has one name per column.
        /// </summary>
        private static void SetHeaderRow(ref ExcelWorksheet _worksheet, ExcelCellAddress _startPosition)
        {
            ExcelRange cell;
            ColRange colRange;

            int colIndex = _startPosition.Column;
            int rowIndex = _startPosition.Row;
            int lastRow;

            // Set Parent row
            foreach (var group in _ColMap.GetColSetGroups())
            {
                colRange = _ColMap.GetColRange(group);

                // Only the Measurement group header stays on one row, because its sets fill the
                // row beneath it. Every other group is merged down over both rows.
                if (group == StatusReportColSetGroup.Measurement)
                { lastRow = rowIndex; }
                else
                { lastRow = rowIndex + 1; }
                // Merges the group's span of columns. For example, a group covering offsets 2 to 8
                // starting at column 1 merges columns 3 to 9.
                cell = _worksheet.Cells[rowIndex, colIndex + colRange.Start, lastRow, colIndex + colRange.End];
                cell.Merge = true;
                cell.Value = _ColMap.ColSetGroupHeaders[group];
                cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                cell.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                cell.Style.WrapText = true;
                cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                cell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(0, 112, 192));
                cell.Style.Font.Name = HeaderFont;
                cell.Style.Font.Size = 14;
                cell.Style.Font.Color.SetColor(Color.White);
                cell.Style.Font.Bold = true;
                SetFullBorder(cell, ExcelBorderStyle.Thin, Color.Black);
                // The bottom border is removed so the group block visually joins the row below it.
                cell.Style.Border.Bottom.Style = ExcelBorderStyle.None;
            }

            // Only the group row and the column-name row get height 40. The set row in between
            // keeps the default height.
            _worksheet.Row(rowIndex).Height = 40;
            rowIndex += 1;

            // Set ColSet
            foreach (var set in _ColMap.GetColSets())
            {
                // Sets outside the Measurement group write nothing on this row, because their
                // group header was already merged over it.
                var group = _ColMap.GetColSetGroup(set);

                if (group == StatusReportColSetGroup.Measurement)
                {
                    colRange = _ColMap.GetColRange(set);
                    cell = _worksheet.Cells[rowIndex, colIndex + colRange.Start, rowIndex, colIndex + colRange.End];
                    // The set that shares the group's name gets no caption. It is filled in the
                    // group colour with no top border, so it reads as part of the group block
                    // above. Every other Measurement set gets its own merged orange caption.
                    if (set != StatusReportColSet.Measurement)
                    {
                        cell.Merge = true;
                        cell.Value = _ColMap.ColSetHeaders[set];
                        cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        cell.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                        cell.Style.WrapText = true;
                        cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        cell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(247, 150, 70));
                        cell.Style.Font.Name = HeaderFont;
                        cell.Style.Font.Size = 9;
                        cell.Style.Font.Color.SetColor(Color.White);
                        cell.Style.Font.Bold = true;
                        SetFullBorder(cell, ExcelBorderStyle.Thin, Color.Black);
                    }
                    else
                    {
                        cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                        cell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(0, 112, 192));
                        cell.Style.Border.Top.Style = ExcelBorderStyle.None;
                    }
                }

            }
            // Moves to the third header row, the one with one cell per column.
            rowIndex += 1;

            // Set Columns
            foreach (var col in _ColMap.GetColumns())
            {               
                cell = _worksheet.Cells[rowIndex, colIndex + (int)col];
                // A config alias replaces the column map's default header text. Columns without an
                // alias fall back to ColHeaders.
                if(!_Config.ColAliases.ContainsKey(col))
                {
                    cell.Value = _ColMap.ColHeaders[col];
                }
                else
                {
                    cell.Value = _Config.ColAliases[col];
                }
                cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                cell.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                cell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                cell.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(128, 128, 128));
                cell.Style.Font.Name = HeaderFont;
                cell.Style.Font.Size = 9;
                cell.Style.Font.Color.SetColor(Color.White);
                cell.Style.Font.Bold = true;
                cell.Style.WrapText = true;
                SetFullBorder(cell, ExcelBorderStyle.Thin, Color.Black);
            }
            // Height 40 leaves room for the wrapped header text in this row.
            _worksheet.Row(rowIndex).Height = 40;
        }

        /// <summary>
        /// Writes one item into the given row and returns whether the row was used. A measurement
        /// whose type-specific column set is hidden, or a visual-inspection response that is
        /// inactive or hidden, returns false and writes nothing. Items of any other data type
        /// return true and get only the tree-node columns.
        /// </summary>
        private static bool SetValuesRow(ref ExcelWorksheet _worksheet, ExcelCellAddress _startPosition, StatusReportItem _item)
        {
            ExcelRange cell;
            int rowIndex = _startPosition.Row;
            int colIndex = _startPosition.Column;
            bool includeItem = true;

            // The subtype checks below run in order and stop at the first match. A MeasurementBase
            // that matches none of them still gets the common columns, because includeItem stays
            // true.
            if (_item.Data is UltraWave_Suite.Measurement.MeasurementBase)
            {
                // Base Measurement
                var item = (UltraWave_Suite.Measurement.MeasurementBase)_item.Data;
                includeItem = true;

                if (_item.Data is UltraWave_Suite.Measurement.BasicMeasurement)
                {
                    // When a measurement type's column set is hidden, the whole item is dropped,
                    // not just its value cells.
                    if (!_Config.ColSetsToHide.Contains(StatusReportColSet.Measurement_US))
                    {
                        var detailItem = (UltraWave_Suite.Measurement.BasicMeasurement)_item.Data;

                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_US_RMS];
                        cell.Value = detailItem.MeasuredPrimeValue;
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_US_MaxRMS];
                        cell.Value = detailItem.MeasuredPeakValue;
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_US_Peak];
                        cell.Value = detailItem.RealPeakValue;
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_US_CrestFactor];
                        cell.Value = detailItem.CrestFactor;
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_US_Sensitivity];
                        cell.Value = detailItem.Sensitivity;
                    }
                    else { includeItem = false; }
                }
                else if (_item.Data is UltraWave_Suite.Measurement.TemperatureMeasurement)
                {
                    if (!_Config.ColSetsToHide.Contains(StatusReportColSet.Measurement_TEMP))
                    {
                        var detailItem = (UltraWave_Suite.Measurement.TemperatureMeasurement)_item.Data;
                        // A null reading leaves the value cell empty. The emissivity is still
                        // written.
                        if (detailItem.MeasuredPrimeValue != null)
                        {
                            cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_TEMP_Value];
                            // The raw reading is passed through MeasurementBusinessLogic's
                            // conversion before it is stored in the cell.
                            cell.Value = UltraWave_Suite.Measurement.MeasurementBusinessLogic.ConvertTemperatureValue(detailItem.MeasuredPrimeValue.Value, false);
                        }
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_TEMP_Emissitivity];
                        cell.Value = detailItem.Emissivity;
                    }
                    else { includeItem = false; }
                }
                else if (_item.Data is UltraWave_Suite.Measurement.RPMMeasurement)
                {
                    if (!_Config.ColSetsToHide.Contains(StatusReportColSet.Measurement_RPM))
                    {
                        var detailItem = (UltraWave_Suite.Measurement.RPMMeasurement)_item.Data;

                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_RPM_Value];
                        cell.Value = detailItem.MeasuredPrimeValue;
                    }
                    else { includeItem = false; }
                }
                else if (_item.Data is UltraWave_Suite.Measurement.AcceleroStaticMeasurement)
                {
                    if (!_Config.ColSetsToHide.Contains(StatusReportColSet.Measurement_ACC))
                    {
                        var detailItem = (UltraWave_Suite.Measurement.AcceleroStaticMeasurement)_item.Data;
                        // Each of RMS, peak and speed is converted and written only when present,
                        // so missing readings leave gaps in single cells rather than dropping the
                        // row.
                        if (detailItem.MeasuredPrimeValue != null)
                        {
                            cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_ACC_RMS];
                            cell.Value = UltraWave_Suite.Measurement.MeasurementBusinessLogic.ConvertAccelerationValue(detailItem.MeasuredPrimeValue.Value, false);
                        }
                        if (detailItem.RealPeakValue != null)
                        {
                            cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_ACC_Peak];
                            cell.Value = UltraWave_Suite.Measurement.MeasurementBusinessLogic.ConvertAccelerationValue(detailItem.RealPeakValue.Value, false);
                        }
                        if (detailItem.Speed != null)
                        {
                            cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_ACC_Speed];
                            cell.Value = UltraWave_Suite.Measurement.MeasurementBusinessLogic.ConvertVelocityValue(detailItem.Speed.Value, false);
                        }
                    }
                    else { includeItem = false; }
                }
                else if (_item.Data is UltraWave_Suite.Measurement.HumidityMeasurement)
                {
                    if (!_Config.ColSetsToHide.Contains(StatusReportColSet.Measurement_HUM))
                    {
                        var detailItem = (UltraWave_Suite.Measurement.HumidityMeasurement)_item.Data;

                        if (detailItem.MeasuredPrimeValue != null)
                        {
                            cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_HUM_Value];
                            // The humidity reading and the dew point both pass through
                            // ConvertTemperatureValue. Each is skipped when null, while relative
                            // humidity is always written.
                            cell.Value = UltraWave_Suite.Measurement.MeasurementBusinessLogic.ConvertTemperatureValue(detailItem.MeasuredPrimeValue.Value, false);
                        }
                        if (detailItem.DewPointValue != null)
                        {
                            cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_HUM_DewPoint];
                            cell.Value = UltraWave_Suite.Measurement.MeasurementBusinessLogic.ConvertTemperatureValue(detailItem.DewPointValue.Value, false);
                        }
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_HUM_RelHumidity];
                        cell.Value = detailItem.MeasuredRelativeHumidityValue;
                    }
                    else { includeItem = false; }
                }
                else if (_item.Data is UltraWave_Suite.Measurement.MFLMeasurement)
                {
                    if (!_Config.ColSetsToHide.Contains(StatusReportColSet.Measurement_MF))
                    {
                        var detailItem = (UltraWave_Suite.Measurement.MFLMeasurement)_item.Data;

                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_MF_Value];
                        cell.Value = detailItem.MeasuredPrimeValue;
                    }
                    else { includeItem = false; }
                } 

                // Set
                if (includeItem)
                {
                    if (!_Config.ColsToHide.Contains(StatusReportColumn.Measurement_DeviceEquipmentNo))
                    {
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_DeviceEquipmentNo];
                        cell.Value = item.InstrumentSerial;
                        cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }
                    if (!_Config.ColsToHide.Contains(StatusReportColumn.Measurement_DeviceCalibratedOn))
                    {
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_DeviceCalibratedOn];
                        cell.Value = item.InstrumentLCDateTime;
                        // "dd mmm yyyy" is an Excel number format, so the cell keeps a real date
                        // value that can be sorted and filtered.
                        cell.Style.Numberformat.Format = "dd mmm yyyy";
                        cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    }
                    if (!_Config.ColsToHide.Contains(StatusReportColumn.Measurement_OperatorName))
                    {
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_OperatorName];
                        cell.Value = item.Operator.OperatorName;
                        cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }
                    if (!_Config.ColsToHide.Contains(StatusReportColumn.Measurement_SensorName))
                    {
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_SensorName];
                        cell.Value = item.Sensor.SensorName;
                        cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }
                    if (!_Config.ColsToHide.Contains(StatusReportColumn.Measurement_SensorSerialNo))
                    {
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_SensorSerialNo];
                        cell.Value = item.SensorSerial;
                        cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }

                    cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Status_AlarmLevel];
                    // A measurement without an alarm level shows a grey "N/A". A level that is
                    // present shows its name in its own report colour, in bold.
                    if (item.MeasurementAlarmLevel == null)
                    {
                        cell.Value = "N/A";
                        cell.Style.Font.Color.SetColor(Color.Gray);
                    }
                    else
                    {
                        cell.Value = item.MeasurementAlarmLevel.LevelName;
                        cell.Style.Font.Color.SetColor(item.MeasurementAlarmLevel.ReportFontColor);
                        cell.Style.Font.Bold = true;
                    }
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                    cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Status_Timestamp];
                    cell.Value = item.MeasuredDateTime;
                    cell.Style.Numberformat.Format = "dd mmm yyyy hh:mm";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

                }
            }
            else if (_item.Data is UltraWave_Suite.VisualInspection.VisualInspectionResponse)
            {
                // VI Response
                var item = (UltraWave_Suite.VisualInspection.VisualInspectionResponse)_item.Data;

                // The response is written only when its inspection, issue and node are all active
                // and the visual-inspection set is visible. Otherwise the item is dropped.
                if (item.VisualInspection.Active && item.Issue.Active && item.VisualInspectionNode.Active &&
                    !_Config.ColSetsToHide.Contains(StatusReportColSet.VisualInspection))
                {
                    if (!_Config.ColsToHide.Contains(StatusReportColumn.Measurement_DeviceEquipmentNo))
                    {
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_DeviceEquipmentNo];
                        cell.Value = item.InstrumentSerial;
                        cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }                    
                    if (!_Config.ColsToHide.Contains(StatusReportColumn.Measurement_OperatorName))
                    {
                        cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Measurement_OperatorName];
                        cell.Value = item.RespondedBy.OperatorName;
                        cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    }
                    // The response's current level is written without a null check, unlike the
                    // measurement branch.
                    cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Status_AlarmLevel];
                    cell.Value = item.CurrentLevel.Name;
                    cell.Style.Font.Color.SetColor(item.CurrentLevel.ReportFontColor);
                    cell.Style.Font.Bold = true;
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                    cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.Status_Timestamp];
                    cell.Value = item.RespondedOn;
                    cell.Style.Numberformat.Format = "dd mmm yyyy hh:mm";
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

                    cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.VisualInspection_Name];
                    cell.Value = item.VisualInspection.Name;
                    cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.VisualInspection_Issue];
                    cell.Value = item.Issue.Name;
                    cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.VisualInspection_ResolvedOn];
                    // The resolution time is stored as formatted text in PCCulture's "g" pattern,
                    // not as a date. Excel filters and sorts this column as text.
                    cell.Value = item.ResolvedOn.ToStringOrDefault("g", UltraWave_Suite.Base_Classes.BLShared.PCCulture);
                    cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                }
                else { includeItem = false; }
                
            }
            // Runs for every accepted item, including items of types that neither branch above
            // handles.
            if (includeItem)
            {
                // Set Default By Type
                cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.TreeNode_Level];
                // The node level and full path go into their fixed columns, whatever the item
                // type.
                cell.Value = _item.NodePath.Level;
                cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                // Sector
                cell = _worksheet.Cells[rowIndex, colIndex + (int)StatusReportColumn.TreeNode_FullPath];
                cell.Value = _item.NodePath.Name;

                // Node Paths
                for (int i = 2; i <= 8; i++)
                {
                    var pathIndex = i - 2;
                    if (pathIndex >= _item.NodePath.Names.Count()){ break; }
                    cell = _worksheet.Cells[rowIndex, colIndex + i];
                    cell.Value = _item.NodePath.Names[pathIndex];
                }

                // Set Border on cells
                cell = _worksheet.Cells[rowIndex, colIndex, rowIndex, _ColMap.GetColumns().Count()];
                SetFullBorder(cell, ExcelBorderStyle.Thin, Color.Black);
            }

            // Create reads this result to decide whether to move to the next row.
            return includeItem;
        }

        /// <summary>
        /// Fills the document properties stored in the workbook. The comment uses a fixed
        /// invariant-style timestamp, independent of the report's culture settings.
        /// </summary>
        private static void SetWorkbookProperties(ExcelPackage package)
        {
            package.Workbook.Properties.Title = "GARRALIA Ultranalysis Suite Report";
            package.Workbook.Properties.Author = "GARRALIA International";
            package.Workbook.Properties.Comments = "Generated on " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            package.Workbook.Properties.Company = "GARRALIA International";
            package.Workbook.Properties.SetCustomPropertyValue("AssemblyName", "UAS");
        }

        /// <summary>
        /// Merges the given row across every mapped column and writes the title in large bold text.
        /// It then sets the row height to 40. It relies on _ColMap being set to know the width.
        /// </summary>
        private static void SetSheetTitle(ref ExcelWorksheet worksheet, ExcelCellAddress startPosition, string title)
        {
            int rowIndex = startPosition.Row;
            int columnIndex = startPosition.Column;

            // The merge end is start + count - 1. For example, 20 columns starting at column 1
            // merge columns 1 to 20, matching the autofilter width.
            using (ExcelRange titleRange = worksheet.Cells[rowIndex, columnIndex, rowIndex, columnIndex + _ColMap.GetColumns().Count() - 1])
            {
                titleRange.Merge = true;
                titleRange.Value = title;
                titleRange.Style.Fill.PatternType = ExcelFillStyle.Solid;
                titleRange.Style.Fill.BackgroundColor.SetColor(Color.White);
                titleRange.Style.Font.Name = HeaderFont;
                titleRange.Style.Font.Color.SetColor(Color.Black);
                titleRange.Style.Font.Size = 14;
                titleRange.Style.Font.Bold = true;
                titleRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
                titleRange.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
            worksheet.Row(rowIndex).Height = 40;
        }

        /// <summary>
        /// Same merged-across-all-columns layout as the title, but in small grey non-bold text. The
        /// row keeps its default height.
        /// </summary>
        private static void SetGeneratedOnTitle(ref ExcelWorksheet worksheet, ExcelCellAddress startPosition, string title)
        {
            int rowIndex = startPosition.Row;
            int columnIndex = startPosition.Column;

            using (ExcelRange titleRange = worksheet.Cells[rowIndex, columnIndex, rowIndex, columnIndex + _ColMap.GetColumns().Count() - 1])
            {
                titleRange.Merge = true;
                titleRange.Value = title;
                titleRange.Style.Fill.PatternType = ExcelFillStyle.Solid;
                titleRange.Style.Fill.BackgroundColor.SetColor(Color.White);
                titleRange.Style.Font.Name = HeaderFont;
                titleRange.Style.Font.Color.SetColor(Color.Gray);
                titleRange.Style.Font.Size = 9;
                titleRange.Style.Font.Bold = false;
                titleRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
                titleRange.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
            }
        }

        /// <summary>
        /// Gives every edge of each cell in the range the same style and colour. Callers that want
        /// an open edge reset it afterwards, as the group header does with its bottom border.
        /// </summary>
        private static void SetFullBorder(ExcelRange range, ExcelBorderStyle style, System.Drawing.Color color)
        {
            range.Style.Border.Top.Style = style;
            range.Style.Border.Top.Color.SetColor(color);
            range.Style.Border.Bottom.Style = style;
            range.Style.Border.Bottom.Color.SetColor(color);
            range.Style.Border.Left.Style = style;
            range.Style.Border.Left.Color.SetColor(color);
            range.Style.Border.Right.Style = style;
            range.Style.Border.Right.Color.SetColor(color);
        }

    }
}
