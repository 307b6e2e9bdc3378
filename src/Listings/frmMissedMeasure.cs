/*
 * Builds a list of measurement points that are overdue or have never been measured, and outputs it
 * as an XML file, a text file, clipboard text or a printed report. The OK button or the Return key
 * calls ShowReport. ShowReport walks every category of the current database and rebuilds MisList,
 * then calls CreateMissedList. CreateMissedList writes MisList in the format chosen by the radio
 * buttons. MisList is the only state shared between the two steps, and it is cleared at the start
 * of each run. GetTableName maps a sensor type letter and an extended flag to a table name, and
 * returns an empty string for any combination it does not list.
 */
namespace UltraWave_Suite.Listings
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using UltraWave_Suite;
    using UltraWave_Suite.Base_Classes;
    using UltraWave_Suite.Measurement;
    using UltraWave_Suite.Node;
    using UltraWave_Suite.Reports;
    using UltraWave_Suite.SystemConfig;

    /// <summary>
    /// A fixed-size dialog; KeyPreview lets its KeyDown handler see Escape and Return before the
    /// focused control does.
    /// </summary>
    public class frmMissedMeasure : Form
    {
        private IContainer components;
        private Button cmdOk;
        private Button cmdClose;
        private GroupBox groupBox1;
        private Label label1;
        private RadioButton optClipboard;
        private RadioButton optReport;
        private RadioButton optXML;
        private RadioButton optText;
        private CheckBox chkNotRespected;
        private CheckBox chkWithout;
        private SaveFileDialog SaveFileDialog;
        /// <summary>
        /// Looks up localized texts in the ListingStrings resource of this assembly; every lookup
        /// passes BLShared.CurrentUICulture.
        /// </summary>
        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Listings.ListingStrings", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Supplies the categories, node paths and database node used while building and writing
        /// the list.
        /// </summary>
        private NodeBusinessLogic _NodeManager = new NodeBusinessLogic();
        /// <summary>
        /// Rows found by the last ShowReport run; both the XML serializer and the report use this
        /// list as their data.
        /// </summary>
        private List<MesMissed> MisList = new List<MesMissed>();

        public frmMissedMeasure()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "u" or an unknown letter falls through to the
        /// empty string.
        /// </summary>
        private string GetTableName(string SensorType, bool IsExtended)
        {
            string str = string.Empty;
            if ((SensorType == "U"))
            {
                // Example: ("U", true) gives the ultra extended table and ("U", false) gives the
                // ultra basic table.
                if (IsExtended == true) return "tbl_tran_measur_ultraextended";
                else return "tbl_tran_measur_ultrabasic";
            }
            else if ((SensorType == "A"))
            {
                if (IsExtended == true) return "tbl_tran_measur_acceleroextended";
                else return "tbl_tran_measur_accelerobasic";
            }
            else if ((SensorType == "C"))
            {
                if (IsExtended == true) return "tbl_tran_measur_acousticextended";
                else return "tbl_tran_measur_acousticbasic";
            }
            else if ((SensorType == "R"))
            {
                // R, T, H and G only have a basic table; passing IsExtended true for them skips
                // this return and yields the empty string.
                if (IsExtended == false) return "tbl_tran_measur_rpmbasic";
            }
            else if ((SensorType == "T"))
            {
                if (IsExtended == false) return "tbl_tran_measur_tempbasic";
            }
            else if ((SensorType == "M"))
            {
                if (IsExtended == true) return "tbl_tran_measur_massflowextended";
                else return "tbl_tran_measur_massflowbasic";
            }
            else if ((SensorType == "H"))
            {
                if (IsExtended == false) return "tbl_tran_measur_humiditybasic";
            }
            else if ((SensorType == "G"))
            {
                if (IsExtended == false) return "tbl_tran_measur_gasbasic";
            }
            // Reached only for an unmatched letter or an extended request on a basic-only type.
            return str;
        }

        private void ShowReport()
        {
            // Replaced for each point, so it is always bound to the node being examined.
            MeasurementBusinessLogic logic = null;
            // Its Calendar does the interval arithmetic below.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // The wait cursor is reset both after output and in the catch block, so a failure
                // does not leave it showing.
                this.Cursor = Cursors.WaitCursor;
                // Without this, pressing OK twice would list every point twice.
                this.MisList.Clear();
                // Every category of the current database is checked; the two check boxes choose
                // which kinds of missed point are listed.
                List<MeasurementNode> pointmeasures = this._NodeManager.RetrieveAllCategories(Convert.ToInt32(BLShared.CurrentDatabaseID));
                for (int i = 0; i < pointmeasures.Count; i++)
                {
                    // Each point gets its own logic object keyed by its node ID, which answers the
                    // availability and last-date queries.
                    logic = new MeasurementBusinessLogic(Convert.ToInt32(pointmeasures[i].NodeID));
                    // A point with no measurement at all is listed when chkWithout is checked, with
                    // placeholder texts from the resources instead of a date and a day count.
                    if (!logic.IsMeasurementAvailable())
                    {
                        // If chkWithout is unchecked, never-measured points are skipped entirely.
                        if (!this.chkWithout.Checked) continue;
                        MesMissed miss = new MesMissed();
                        {
                            miss.NodeID = Convert.ToInt32(pointmeasures[i].NodeID);
                            miss.PointPath = this._NodeManager.RetrieveNodeFullPath(Convert.ToInt32(pointmeasures[i].NodeID), false);
                            miss.LastMeasureDate = this._ResManager.GetString("String54", BLShared.CurrentUICulture);
                            miss.Delay = this._ResManager.GetString("String55", BLShared.CurrentUICulture);
                            miss.NodeName = pointmeasures[i].NodeName;
                            miss.SensorName = pointmeasures[i].CategoryDetail.CategorySensor.SensorName;
                        }
                        this.MisList.Add(miss);
                    }
                    else
                    {
                        // Holds the date the next reading was due.
                        DateTime interd = DateTime.MinValue;
                        // The interval count is converted to int and added in the unit given by
                        // IntervelType. Example: Month with interval 3 from 31 January gives 30
                        // April in the Gregorian calendar, because AddMonths clamps the day to the
                        // month's length.
                        switch (pointmeasures[i].CategoryDetail.IntervelType)
                        {
                            case NodeBusinessLogic.CategoryIntervels.Hour:
                                interd = ci.Calendar.AddHours(logic.RetrieveLastMeasurementDateTime(), Convert.ToInt32(pointmeasures[i].CategoryDetail.CategoryIntervel));
                                break;

                            case NodeBusinessLogic.CategoryIntervels.Day:
                                interd = ci.Calendar.AddDays(logic.RetrieveLastMeasurementDateTime(), Convert.ToInt32(pointmeasures[i].CategoryDetail.CategoryIntervel));
                                break;

                            case NodeBusinessLogic.CategoryIntervels.Week:
                                interd = ci.Calendar.AddWeeks(logic.RetrieveLastMeasurementDateTime(), Convert.ToInt32(pointmeasures[i].CategoryDetail.CategoryIntervel));
                                break;

                            case NodeBusinessLogic.CategoryIntervels.Month:
                                interd = ci.Calendar.AddMonths(logic.RetrieveLastMeasurementDateTime(), Convert.ToInt32(pointmeasures[i].CategoryDetail.CategoryIntervel));
                                break;
                        }

                        // The point counts as overdue once last reading plus one interval lies
                        // before now. Example: last reading on the 1st, interval 2 weeks, checked
                        // on the 20th: due on the 15th, so it is listed. An IntervelType not
                        // matched above leaves interd at DateTime.MinValue, which is always
                        // earlier than now, so such a point is always overdue.
                        if (this.chkNotRespected.Checked && interd < DateTime.Now)
                        {
                            // A point is added only when chkNotRespected is checked, so with both
                            // boxes unchecked the list stays empty.
                            MesMissed miss = new MesMissed();
                            {
                                miss.NodeID = Convert.ToInt32(pointmeasures[i].NodeID);
                                miss.PointPath = this._NodeManager.RetrieveNodeFullPath(Convert.ToInt32(pointmeasures[i].NodeID), false);
                                DateTime lmd = logic.RetrieveLastMeasurementDateTime();
                                // The date is formatted with the short-date pattern of
                                // BLShared.PCCulture.
                                miss.LastMeasureDate = string.Format(BLShared.PCCulture, "{0:d}", lmd);
                                // The delay counts whole days since the last reading, not since
                                // the due date, and TimeSpan.Days truncates. Example: 10 days 20
                                // hours ago gives "10" followed by the resource suffix.
                                miss.Delay = DateTime.Now.Subtract(lmd).Days.ToString() + " " + this._ResManager.GetString("String56", BLShared.CurrentUICulture);
                                miss.NodeName = pointmeasures[i].NodeName;
                                miss.SensorName = pointmeasures[i].CategoryDetail.CategorySensor.SensorName;
                            }
                            this.MisList.Add(miss);
                        }
                    }
                }
                // Runs even when MisList is empty, which produces an output with headers only or a
                // report with no rows.
                this.CreateMissedList();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                // The rethrow goes to the caller. cmdOk_Click has no handler of its own, while the
                // KeyDown path wraps the exception.
                throw ex;
            }
        }

        /// <summary>
        /// The radio buttons share one group box, so at most one branch runs; optReport is checked
        /// by default. If none is checked, nothing is written.
        /// </summary>
        private void CreateMissedList()
        {
            string path = string.Empty;
            if (this.optXML.Checked)
            {
                this.SaveFileDialog.DefaultExt = "xml";
                // Clearing the name first means a cancelled dialog leaves it empty. The check
                // below then returns without writing, since the ShowDialog result itself is not
                // tested.
                this.SaveFileDialog.FileName = string.Empty;
                this.SaveFileDialog.Filter = "Xml File|*.xml|All Files|*.*";
                this.SaveFileDialog.ShowDialog();
                if ((this.SaveFileDialog.FileName == String.Empty)) return;
                path = this.SaveFileDialog.FileName;
                // Writes the public members of every MesMissed row as XML elements.
                XmlSerializer XmlSerial = new XmlSerializer(typeof(List<MesMissed>));
                // Creates the file or overwrites an existing one.
                TextWriter writer = new StreamWriter(path);
                XmlSerial.Serialize(writer, this.MisList);
                // Closing flushes the buffered text to disk; without it the file could be
                // incomplete.
                writer.Close();
                // The confirmation appends the chosen path and a full stop to a resource text.
                MessageBox.Show(this._ResManager.GetString("String13", BLShared.CurrentUICulture) + path + ".", this._ResManager.GetString("String14", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (this.optText.Checked)
            {
                this.SaveFileDialog.DefaultExt = "txt";
                this.SaveFileDialog.FileName = string.Empty;
                this.SaveFileDialog.Filter = "Text File|*.txt|All Files|*.*";
                this.SaveFileDialog.ShowDialog();
                if ((this.SaveFileDialog.FileName == String.Empty)) return;
                path = this.SaveFileDialog.FileName;
                TextWriter writer = new StreamWriter(path);
                // The header is followed by an explicit "\r\n", so WriteLine leaves a blank line
                // after it.
                writer.WriteLine(this._ResManager.GetString("String15", BLShared.CurrentUICulture) + this._NodeManager.RetrieveNodeFullPath(Convert.ToInt32(BLShared.CurrentDatabaseID)) + "\r\n");
                // In the custom pattern dd/MM/yyyy, each "/" is replaced by the current culture's
                // date separator.
                writer.WriteLine(this._ResManager.GetString("String16", BLShared.CurrentUICulture) + DateTime.Today.ToString("dd/MM/yyyy") + "\r\n");
                for (int i = 0; i < this.MisList.Count; i++)
                {
                    string outtext = string.Empty;
                    // Each point is its path on one line, then name, last date and delay separated
                    // by tabs.
                    outtext = this.MisList[i].PointPath + "\r\n";
                    outtext += this.MisList[i].NodeName + "\t" + this.MisList[i].LastMeasureDate + "\t" + this.MisList[i].Delay + "\r\n";
                    // WriteLine adds a further line break, so each point block ends with a blank
                    // line. The clipboard version below has no such blank lines.
                    writer.WriteLine(outtext);
                }

                writer.Close();
                MessageBox.Show(this._ResManager.GetString("String13", BLShared.CurrentUICulture) + path + ".", this._ResManager.GetString("String14", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (this.optClipboard.Checked)
            {
                string ClipData = string.Empty;
                // The clipboard text repeats the text-file layout but is built up in one string.
                ClipData = this._ResManager.GetString("String15", BLShared.CurrentUICulture) + this._NodeManager.RetrieveNodeFullPath(Convert.ToInt32(BLShared.CurrentDatabaseID)) + "\r\n";
                ClipData = ClipData + this._ResManager.GetString("String16", BLShared.CurrentUICulture) + DateTime.Today.ToString("dd/MM/yyyy") + "\r\n";
                for (int i = 0; i < this.MisList.Count; i++)
                {
                    string outtext = string.Empty;
                    outtext = this.MisList[i].PointPath + "\r\n";
                    outtext += this.MisList[i].NodeName + "\t" + this.MisList[i].LastMeasureDate + "\t" + this.MisList[i].Delay + "\r\n";
                    ClipData = ClipData + outtext;
                }

                // Places the whole list on the clipboard as plain text, replacing its previous
                // content.
                Clipboard.SetData(DataFormats.Text, ClipData);
                MessageBox.Show(this._ResManager.GetString("String29", BLShared.CurrentUICulture), this._ResManager.GetString("String30", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (this.optReport.Checked)
            {
                SysConfigBusinessLogic logic = new SysConfigBusinessLogic();
                // The stored default setting is converted to int and cast to the PaperSizes enum.
                SysConfigBusinessLogic.PaperSizes psize = (SysConfigBusinessLogic.PaperSizes)Convert.ToInt32(logic.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.ReportPaperSize));
                // Fetched before branching because only its NodeName is needed, for the DbName
                // parameter.
                DatabaseNode dbnode = this._NodeManager.RetrieveDatabase(Convert.ToInt32(BLShared.CurrentDatabaseID));
                // Only A4 and Letter have a report class; any other paper size shows no report.
                if (psize == SysConfigBusinessLogic.PaperSizes.A4)
                {
                    rptMesMissed rptSummary = new rptMesMissed();
                    // Each MisList row becomes a detail row of the report.
                    rptSummary.SetDataSource(this.MisList);
                    rptSummary.SetParameterValue("CompanyName", "GARRALIA");
                    rptSummary.SetParameterValue("DbName", this._ResManager.GetString("String15", BLShared.CurrentUICulture) + dbnode.NodeName);
                    // The report names the logged-in user from BLShared.CurrentUser.
                    rptSummary.SetParameterValue("UserName", BLShared.CurrentUser.UserName);
                    rptSummary.SetParameterValue("PrintDate", string.Format(BLShared.PCCulture, "{0:d}", DateTime.Now));
                    // The title and the column headings all come from the localized resources.
                    rptSummary.SetParameterValue("reptitle", this._ResManager.GetString("String57", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("repdate", this._ResManager.GetString("String50", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("path", this._ResManager.GetString("String27", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("catname", this._ResManager.GetString("String58", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("lastmeasure", this._ResManager.GetString("String59", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("delay", this._ResManager.GetString("String60", BLShared.CurrentUICulture));
                    frmReportViewer vv = new frmReportViewer();
                    vv.ReportViewer.ReportSource = rptSummary;
                    // Show opens the viewer without blocking, so this dialog stays usable while
                    // the report is open.
                    vv.Show();
                }
                else if (psize == SysConfigBusinessLogic.PaperSizes.Letter)
                {
                    // Same parameters as the A4 branch, on the report class laid out for Letter
                    // paper.
                    rptMesMissed_Letter rptSummary = new rptMesMissed_Letter();
                    rptSummary.SetDataSource(this.MisList);
                    rptSummary.SetParameterValue("CompanyName", "GARRALIA");
                    rptSummary.SetParameterValue("DbName", this._ResManager.GetString("String15", BLShared.CurrentUICulture) + dbnode.NodeName);
                    rptSummary.SetParameterValue("UserName", BLShared.CurrentUser.UserName);
                    rptSummary.SetParameterValue("PrintDate", string.Format(BLShared.PCCulture, "{0:d}", DateTime.Now));
                    rptSummary.SetParameterValue("reptitle", this._ResManager.GetString("String57", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("repdate", this._ResManager.GetString("String50", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("path", this._ResManager.GetString("String27", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("catname", this._ResManager.GetString("String58", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("lastmeasure", this._ResManager.GetString("String59", BLShared.CurrentUICulture));
                    rptSummary.SetParameterValue("delay", this._ResManager.GetString("String60", BLShared.CurrentUICulture));
                    frmReportViewer vv = new frmReportViewer();
                    vv.ReportViewer.ReportSource = rptSummary;
                    vv.Show();
                }
            }
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Any exception from ShowReport propagates out of this click handler unchanged.
            this.ShowReport();
        }

        private void frmMissedMeasure_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((e.KeyCode == Keys.Escape))
                {
                    this.Close();
                }
                else if ((e.KeyCode == Keys.Return))
                {
                    // Return does the same as the OK button.
                    this.ShowReport();
                }
            }
            catch (Exception exc)
            {
                // Passes the message on, together with the form and method names, in a
                // GARRALIAException.
                throw new GARRALIAException(exc.Message, "frmMissedMeasure", "frmMissedMeasure_KeyDown(object sender, KeyEventArgs e)");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing from code and only if one
            // was created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their localized texts and layout through
        /// ComponentResourceManager. It wires the click and key handlers, and sets the defaults:
        /// report output with both filter boxes checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMissedMeasure));
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.optClipboard = new System.Windows.Forms.RadioButton();
            this.optReport = new System.Windows.Forms.RadioButton();
            this.optXML = new System.Windows.Forms.RadioButton();
            this.optText = new System.Windows.Forms.RadioButton();
            this.chkNotRespected = new System.Windows.Forms.CheckBox();
            this.chkWithout = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOk
            // 
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdClose
            // 
            resources.ApplyResources(this.cmdClose, "cmdClose");
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.optClipboard);
            this.groupBox1.Controls.Add(this.optReport);
            this.groupBox1.Controls.Add(this.optXML);
            this.groupBox1.Controls.Add(this.optText);
            this.groupBox1.Controls.Add(this.chkNotRespected);
            this.groupBox1.Controls.Add(this.chkWithout);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // optClipboard
            // 
            resources.ApplyResources(this.optClipboard, "optClipboard");
            this.optClipboard.Name = "optClipboard";
            this.optClipboard.TabStop = true;
            this.optClipboard.UseVisualStyleBackColor = true;
            // 
            // optReport
            // 
            resources.ApplyResources(this.optReport, "optReport");
            this.optReport.Checked = true;
            this.optReport.Name = "optReport";
            this.optReport.TabStop = true;
            this.optReport.UseVisualStyleBackColor = true;
            // 
            // optXML
            // 
            resources.ApplyResources(this.optXML, "optXML");
            this.optXML.Name = "optXML";
            this.optXML.TabStop = true;
            this.optXML.UseVisualStyleBackColor = true;
            // 
            // optText
            // 
            resources.ApplyResources(this.optText, "optText");
            this.optText.Name = "optText";
            this.optText.TabStop = true;
            this.optText.UseVisualStyleBackColor = true;
            // 
            // chkNotRespected
            // 
            resources.ApplyResources(this.chkNotRespected, "chkNotRespected");
            this.chkNotRespected.Checked = true;
            this.chkNotRespected.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNotRespected.Name = "chkNotRespected";
            this.chkNotRespected.UseVisualStyleBackColor = true;
            // 
            // chkWithout
            // 
            resources.ApplyResources(this.chkWithout, "chkWithout");
            this.chkWithout.Checked = true;
            this.chkWithout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWithout.Name = "chkWithout";
            this.chkWithout.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frmMissedMeasure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMissedMeasure";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMissedMeasure_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
