/*
 * Lists the saved survey lists in a checkable list view and, when the user confirms, exports the
 * checked lists in one of four ways: an XML file, a tab-separated text file, clipboard text, or a
 * formatted report sized to the default paper setting. Checked list IDs are loaded with their
 * items, and each item becomes a detail row carrying the node path, category interval, sensor and
 * unit. The rows are collected into the form-level SurveyHead and SurveyDetail lists, which
 * CreateSurveyList then writes out. The parameterless ShowReport clears both lists before each
 * run, while the public overloads add to whatever the lists already hold. _SerialNumber picks the
 * report title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Resources;
using System.Reflection;
using UltraWave_Suite.SurveyList;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Node;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.Reports;


namespace UltraWave_Suite.Listings
{
    public partial class frmSurveys : Form
    {
        #region Fields

        /// <summary>
        /// Localized strings are read from this manager with BLShared.CurrentUICulture, so labels,
        /// titles and message boxes follow the user's UI language.
        /// </summary>
        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Listings.ListingStrings", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Built for the survey type passed to the constructor; it reads the list headers and, per
        /// list, the list items.
        /// </summary>
        private SurveyListBusinessLogic _SurveyManager;
        private SurveyListBusinessLogic.SurveyListTypes _SurveyType;
        /// <summary>
        /// Empty when a run starts from this form's own button or Enter key, and set only by the
        /// public overload that takes a serial number. It is passed to the report as SerialNumber
        /// and chooses between the String79 and String80 titles.
        /// </summary>
        private string _SerialNumber = string.Empty;

        /// <summary>
        /// One entry per selected list, each holding its own detail rows; this nested list feeds
        /// the main report, the XML file, the text file and the clipboard text.
        /// </summary>
        private List<SurveyHead> SurveyHead = new List<SurveyHead>();
        /// <summary>
        /// Every detail row from every list in one flat list, with each row tagged by its ListID;
        /// only the formatted report's subreport reads it.
        /// </summary>
        private List<SurveyDet> SurveyDetail = new List<SurveyDet>();
        #endregion

        #region Constructor

        /// <summary>
        /// The business logic is created before InitializeComponent, but the checkbox changes must
        /// follow it, because the controls only exist afterwards and the designer sets all three
        /// boxes to checked.
        /// </summary>
        public frmSurveys(SurveyListBusinessLogic.SurveyListTypes SurveyType)
        {
            _SurveyManager = new SurveyListBusinessLogic(SurveyType);
            _SurveyType = SurveyType;
            InitializeComponent();

            // For SDT170 lists the three display options are unchecked and hidden, so the
            // formatted report always receives false for showintervel, showsensors and
            // showsensettings.
            if (_SurveyType == SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170)
            {
                chkShowIntervels.Checked = false;
                chkShowSenSettings.Checked = false;
                chkShowSensors.Checked = false;

                chkShowIntervels.Visible = false;
                chkShowSenSettings.Visible = false;
                chkShowSensors.Visible = false;
            }

        }
        #endregion

        #region Enumeration
        /// <summary>
        /// The public ShowReport overload maps each value to one of the four output radio buttons.
        /// </summary>
        public enum ReportMode
        {
            TextFile = 0,
            XML = 1,
            FormattedReport = 2,
            Clipboard = 3
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The list view is filled on load; each item's Tag holds the list ID as a string, which
        /// ShowReport() reads back to find the checked lists.
        /// </summary>
        private void frmSurveys_Load(object sender, EventArgs e)
        {
            try
            {
                //Retrieve Survey Lists from the DataBase

                List<SurveyList.SurveyList> Lists = _SurveyManager.RetrieveSurveyLists();
                // Clearing first keeps the view from showing duplicate rows if the load runs
                // again.
                lstLists.Items.Clear();

                for (int i = 0; i < Lists.Count; i++)
                {
                    ListViewItem Item = new ListViewItem();
                    Item.Tag = Lists[i].SurverListID.ToString();
                    Item.Text = Lists[i].SurverListName;
                    lstLists.Items.Add(Item);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Runs the export for the rows checked in the list view, using whichever output radio
        /// button is currently selected.
        /// </summary>
        private void ShowReport()
        {
            try
            {
                // The wait cursor is reset in the finally block, so it is restored even on the
                // early return for an empty selection and when an exception is thrown.
                this.Cursor = Cursors.WaitCursor;

                //	Get the selected lists
                List<string> lists = new List<string>();

                // Both collections live on the form, so without this clear a second press of OK
                // would export the previous run's rows again.
                this.SurveyHead.Clear();
                this.SurveyDetail.Clear();

                for (int i = 0; i < lstLists.Items.Count; i++)
                {
                    if (lstLists.Items[i].Checked)
                    {
                        lists.Add(lstLists.Items[i].Tag.ToString());
                    }
                }
                // If nothing is checked, a message is shown and no export takes place.
                if (lists.Count == 0)
                {
                    MessageBox.Show(_ResManager.GetString("String61",BLShared.CurrentUICulture), _ResManager.GetString("String62",BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // An empty serial number makes the formatted report use the String79 title and an
                // empty SerialNumber parameter.
                _SerialNumber = string.Empty;
                ShowReport(lists);

                return;
            }
            catch (Exception ex)
            {
                // Any failure is rewrapped in SDTException with the form and method name, keeping
                // only the original message.
                throw new SDTException(ex.Message, "frmSurveys", "ShowReport()");
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the given surveys in the given output mode
        /// </summary>
        public void ShowReport(List<SurveyList.SurveyList> Surveys, ReportMode Mode, int SerialNumber)
        {
            try
            {
                // CreateSurveyList reads the radio buttons rather than Mode, so the mode is passed
                // on by checking the matching button; buttons in one group box clear each other.
                // Unknown values fall back to the formatted report.
                switch (Mode)
                {
                    case ReportMode.TextFile:
                        optText.Checked = true;
                        break;
                    case ReportMode.XML:
                        optXML.Checked = true;
                        break;
                    case ReportMode.FormattedReport:
                        optReport.Checked = true;
                        break;
                    case ReportMode.Clipboard:
                        optClipboard.Checked = true;
                        break;
                    default:
                        optReport.Checked = true;
                        break;
                }
                // For example, serial 1234 becomes "1234"; because the string is not empty, the
                // report uses the String80 title. This overload does not load list items, so each
                // SurveyListItems must already be filled.
                _SerialNumber = SerialNumber.ToString();

                ShowReport(Surveys);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "frmSurveys", "ShowReport(List<string> ListIDs,ReportMode Mode)");
            }
        }

        /// <summary>
        /// Loads the headers for the given IDs, then fetches each list's items by its integer ID so
        /// the next step can walk them.
        /// </summary>
        public void ShowReport(List<string> ListIDs)
        {
            try
            {
                List<SurveyList.SurveyList> Surveys = _SurveyManager.RetrieveSurveyLists(ListIDs.ToArray());
                for (int i = 0; i < Surveys.Count; i++)
                {
                    Surveys[i].SurveyListItems = _SurveyManager.RetrieveSurveyListItems(Convert.ToInt32(Surveys[i].SurverListID));
                }
                ShowReport(Surveys);
                return;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "frmSurveys", "ShowReport(List<string> ListIDs)");
            }

        }

        /// <summary>
        /// Turns each list into one SurveyHead and each of its items into one SurveyDet, looking up
        /// the node path, category and sensor group for every item. Then it produces the output.
        /// </summary>
        public void ShowReport(List<SurveyList.SurveyList> Surveys)
        {
            try
            {
                // One node and one sensor business object are reused for every lookup in the run.
                NodeBusinessLogic nodeBL = new NodeBusinessLogic();
                SensorBusinessLogic senBL = new SensorBusinessLogic();
                for (int i = 0; i < Surveys.Count; i++)
                {
                    SurveyHead Head = new SurveyHead();
                    Head.ListID = Surveys[i].SurverListID.ToString();
                    Head.ListName = Surveys[i].SurverListName;

                    // Rows for this list alone; the same row objects are also appended to the flat
                    // SurveyDetail.
                    System.Collections.Generic.List<SurveyDet> tmpDetailList = new List<SurveyDet>();
                    for (int j = 0; j < Surveys[i].SurveyListItems.Count; j++)
                    {
                        SurveyDet Det = new SurveyDet();
                        Det.ListID = Head.ListID.ToString();
                        // The item's tree node ID gives the full node path written in every
                        // output.
                        Det.NodeName = nodeBL.RetrieveNodeFullPath(Convert.ToInt32(Surveys[i].SurveyListItems[j].TreeNodeID));
                        Det.Node170Name = Surveys[i].SurveyListItems[j].TreeNodeName;
                        Node.MeasurementNode CategoryNode = nodeBL.RetrieveCategory(Convert.ToInt32(Surveys[i].SurveyListItems[j].TreeNodeID));
                        // Without a category the row keeps only ListID, NodeName and Node170Name,
                        // and the interval, sensor, SoftID and unit fields stay unset.
                        if (CategoryNode != null)
                        {
                            // The interval and its type are filled only when an interval value
                            // exists. Otherwise both stay unset even though sensor data is filled.
                            if (CategoryNode.CategoryDetail.CategoryIntervel.HasValue)
                            {
                                Det.NoteIntervel = CategoryNode.CategoryDetail.CategoryIntervel.ToString();
                                Det.IntervalCat = CategoryNode.CategoryDetail.IntervelType.ToString();
                            }
                            Det.SoftID = CategoryNode.CategoryDetail.CategorySensor.SoftID;
                            Det.SensorName = CategoryNode.CategoryDetail.CategorySensor.SensorName;
                            // The category sensor's group ID is used to find the group, which
                            // supplies the unit for the row.
                            UltraWave_Suite.Sensor.SensorGroup Group = senBL.RetrieveSensorGroup(Convert.ToInt32(CategoryNode.CategoryDetail.CategorySensor.SensorGroupID));
                            Det.Unit = Group.SensorGroupUnit;
                        }
                        // Each row goes into both collections so that the nested output and the
                        // flat subreport source hold the same objects.
                        SurveyDetail.Add(Det);
                        tmpDetailList.Add(Det);

                    }
                    Head.SurveyDetails = tmpDetailList;
                    SurveyHead.Add(Head);
                }
                // Every ShowReport path ends here, so output is produced only after all lists have
                // been gathered.
                CreateSurveyList();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "frmSurveys", "ShowReport(List<SurveyList.SurveyList> Surveys)");
            }

        }

        /// <summary>
        /// Creates output from the collected survey lists
        /// </summary>
        private void CreateSurveyList()
        {
            // The radio buttons are tested in the order XML, text, clipboard, report. Each branch
            // returns, so only the first checked option produces output.
            string _File = string.Empty;
            if (optXML.Checked)
            {
                SaveFileDialog.DefaultExt = "xml";
                // FileName is cleared before the dialog is shown, so a name that is still empty
                // afterwards is treated as no file chosen and nothing is written.
                SaveFileDialog.FileName = string.Empty;
                SaveFileDialog.Filter = "Xml File|*.xml|All Files|*.*";
                SaveFileDialog.ShowDialog();
                if (SaveFileDialog.FileName == string.Empty)
                {
                    return;
                }
                _File = SaveFileDialog.FileName;
                // Only the nested SurveyHead list is serialized, with each head's details inside
                // it. The flat SurveyDetail list is not written.
                XmlSerializer writer = new XmlSerializer(typeof(List<SurveyHead>));
                TextWriter textWriter = new StreamWriter(_File);
                writer.Serialize(textWriter, this.SurveyHead);
                textWriter.Close();

                MessageBox.Show(_ResManager.GetString("String13", BLShared.CurrentUICulture) + _File + ".", _ResManager.GetString("String14", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (optText.Checked)
            {
                SaveFileDialog.DefaultExt = "txt";
                SaveFileDialog.FileName = string.Empty;
                SaveFileDialog.Filter = "Text File|*.txt|All Files|*.*";
                SaveFileDialog.ShowDialog();
                if (SaveFileDialog.FileName == string.Empty)
                {
                    return;
                }
                _File = SaveFileDialog.FileName;
                TextWriter textWriter = new StreamWriter(_File);
                for (int i = 0; i < this.SurveyHead.Count; i++)
                {
                    string tmpStr = string.Empty;
                    // Each list starts with "ID<tab>Name" and a blank line, then one tab-indented
                    // line per detail. For example, list 7 "Pumps" gives "7\tPumps", a blank line,
                    // then "\t7\t<path>\t<interval>\t<type>\t<sensor>\t<softid>\t<unit>". Unset
                    // fields add nothing between their tabs.
                    tmpStr = this.SurveyHead[i].ListID.ToString() + "\t" + this.SurveyHead[i].ListName + "\r\n\r\n";
                    for (int j = 0; j < this.SurveyHead[i].SurveyDetails.Count; j++)
                    {
                        tmpStr = tmpStr  + "\t" + this.SurveyHead[i].SurveyDetails[j].ListID.ToString() + "\t" + this.SurveyHead[i].SurveyDetails[j].NodeName + "\t" + this.SurveyHead[i].SurveyDetails[j].NoteIntervel + "\t" +
                            this.SurveyHead[i].SurveyDetails[j].IntervalCat + "\t" + this.SurveyHead[i].SurveyDetails[j].SensorName + "\t" + this.SurveyHead[i].SurveyDetails[j].SoftID + "\t" + this.SurveyHead[i].SurveyDetails[j].Unit + "\r\n";
                    }
                    // WriteLine adds one more line break after each list's block, which leaves an
                    // empty line between lists in the file.
                    textWriter.WriteLine(tmpStr);
                }

                textWriter.Close();

                MessageBox.Show(_ResManager.GetString("String13", BLShared.CurrentUICulture) + _File + ".", _ResManager.GetString("String14", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (optClipboard.Checked)
            {
                // Uses the same layout as the text file, but the blocks are joined directly, so
                // there is no extra empty line between lists.
                string tmpStr1 = string.Empty;
                for (int i = 0; i < this.SurveyHead.Count; i++)
                {
                    string tmpStr = string.Empty;
                    tmpStr = this.SurveyHead[i].ListID.ToString() + "\t" + this.SurveyHead[i].ListName + "\r\n\r\n";
                    for (int j = 0; j < this.SurveyHead[i].SurveyDetails.Count; j++)
                    {
                        tmpStr = tmpStr + "\t" + this.SurveyHead[i].SurveyDetails[j].ListID.ToString() + "\t" + this.SurveyHead[i].SurveyDetails[j].NodeName + "\t" + this.SurveyHead[i].SurveyDetails[j].NoteIntervel + "\t" +
                            this.SurveyHead[i].SurveyDetails[j].IntervalCat + "\t" + this.SurveyHead[i].SurveyDetails[j].SensorName + "\t" + this.SurveyHead[i].SurveyDetails[j].SoftID + "\t" + this.SurveyHead[i].SurveyDetails[j].Unit + "\r\n";
                    }
                    tmpStr1 = tmpStr1 + tmpStr;
                }

                // The whole export is placed on the clipboard as plain text, then a confirmation
                // message is shown.
                Clipboard.SetData(System.Windows.Forms.DataFormats.Text, tmpStr1);
                MessageBox.Show(_ResManager.GetString("String29", BLShared.CurrentUICulture), _ResManager.GetString("String30", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (optReport.Checked)
            {
                // The stored default paper size is converted to an integer and cast to the enum.
                // Only A4 and Letter have a branch, so any other value shows no report.
                UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.PaperSizes PaperSize = (UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.PaperSizes)Convert.ToInt32(new SysConfigBusinessLogic().RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.ReportPaperSize));
                // The current database node supplies the name shown in the DbName parameter.
                DatabaseNode SelectedDB = new NodeBusinessLogic().RetrieveDatabase(Convert.ToInt32(BLShared.CurrentDatabaseID));
                if (PaperSize == UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.PaperSizes.A4)
                {
                    rptSurveyList crReport = new rptSurveyList();
                    // The main report is bound to the nested heads and the subreport to the flat
                    // detail list, where each row carries its ListID.
                    crReport.SetDataSource(SurveyHead);
                    crReport.Subreports["rptSurveyDetails"].SetDataSource(SurveyDetail);
                    crReport.SetParameterValue("CompanyName", "Example Company");
                    // These flags come straight from the checkboxes; for SDT170 lists the
                    // constructor has already forced them to false.
                    crReport.SetParameterValue("showintervel", chkShowIntervels.Checked);
                    crReport.SetParameterValue("showsensors", chkShowSensors.Checked);
                    crReport.SetParameterValue("showsensettings", chkShowSenSettings.Checked);
                    // show170name is true only for SDT170 lists, which is when Node170Name is
                    // meant to appear.
                    if (_SurveyType == SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170)
                    {
                        crReport.SetParameterValue("show170name", true);
                    }
                    else
                    {
                        crReport.SetParameterValue("show170name", false);
                    }
                    // DbName is the localized prefix followed by the database node's name.
                    crReport.SetParameterValue("DbName", (_ResManager.GetString("String15", BLShared.CurrentUICulture) + SelectedDB.NodeName));
                    crReport.SetParameterValue("UserName", BLShared.CurrentUser.UserName);
                    crReport.SetParameterValue("SerialNumber", _SerialNumber);
                    string slsid = string.Empty;
                    if (_SerialNumber == string.Empty)
                    {
                        slsid = _ResManager.GetString("String79", BLShared.CurrentUICulture);
                    }
                    else
                    {
                        slsid = _ResManager.GetString("String80", BLShared.CurrentUICulture);
                    }
                    // The print date uses the short date format of BLShared.PCCulture rather than
                    // the UI culture.
                    crReport.SetParameterValue("PrintDate", string.Format(BLShared.PCCulture, "{0:d}", System.DateTime.Now));
                    crReport.SetParameterValue("title", slsid);
                    crReport.SetParameterValue("repdate", _ResManager.GetString("String50", BLShared.CurrentUICulture));

                    // Calls that pass "rptSurveyDetails" as a third argument set the column
                    // captions of the subreport; the others set parameters of the main report.
                    crReport.SetParameterValue("surveyname", _ResManager.GetString("String63", BLShared.CurrentUICulture));
                    crReport.SetParameterValue("measurement", _ResManager.GetString("String64", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport.SetParameterValue("intervel", _ResManager.GetString("String65", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport.SetParameterValue("period", _ResManager.GetString("String66", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport.SetParameterValue("sdt170name", _ResManager.GetString("String67", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport.SetParameterValue("sensorname", _ResManager.GetString("String33", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport.SetParameterValue("softid", _ResManager.GetString("String68", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport.SetParameterValue("unit", _ResManager.GetString("String39", BLShared.CurrentUICulture), "rptSurveyDetails");

                    //Show or load the report
                    frmReportViewer frmReportViewer = new frmReportViewer();
                    // The viewer opens modeless, so this method returns while the report stays
                    // open, and each run opens a new viewer.
                    frmReportViewer.ReportViewer.ReportSource = crReport;
                    frmReportViewer.Show();
                    return;

                }
                if (PaperSize == UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.PaperSizes.Letter)
                {
                    // This branch repeats the A4 branch with the Letter report class, so any
                    // parameter added to one must also be added to the other.
                    rptSurveyList_Letter crReport_Letter = new rptSurveyList_Letter();
                    crReport_Letter.SetDataSource(SurveyHead);
                    crReport_Letter.Subreports["rptSurveyDetails"].SetDataSource(SurveyDetail);
                    crReport_Letter.SetParameterValue("CompanyName", "Example Company");
                    crReport_Letter.SetParameterValue("showintervel", chkShowIntervels.Checked);
                    crReport_Letter.SetParameterValue("showsensors", chkShowSensors.Checked);
                    crReport_Letter.SetParameterValue("showsensettings", chkShowSenSettings.Checked);
                    if (_SurveyType == SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170)
                    {
                        crReport_Letter.SetParameterValue("show170name", true);
                    }
                    else
                    {
                        crReport_Letter.SetParameterValue("show170name", false);
                    }
                    crReport_Letter.SetParameterValue("DbName", (_ResManager.GetString("String15", BLShared.CurrentUICulture) + SelectedDB.NodeName));
                    crReport_Letter.SetParameterValue("UserName", BLShared.CurrentUser.UserName);
                    crReport_Letter.SetParameterValue("SerialNumber", _SerialNumber);
                    crReport_Letter.SetParameterValue("PrintDate", string.Format(BLShared.PCCulture, "{0:d}", System.DateTime.Now));
                    string slsid = string.Empty;
                    if (_SerialNumber == string.Empty)
                    {
                        slsid = _ResManager.GetString("String79", BLShared.CurrentUICulture);
                    }
                    else
                    {
                        slsid = _ResManager.GetString("String80", BLShared.CurrentUICulture);
                    }
                    crReport_Letter.SetParameterValue("title", slsid);
                    crReport_Letter.SetParameterValue("repdate", _ResManager.GetString("String50", BLShared.CurrentUICulture));

                    crReport_Letter.SetParameterValue("surveyname", _ResManager.GetString("String63", BLShared.CurrentUICulture));
                    crReport_Letter.SetParameterValue("measurement", _ResManager.GetString("String64", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport_Letter.SetParameterValue("intervel", _ResManager.GetString("String65", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport_Letter.SetParameterValue("period", _ResManager.GetString("String66", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport_Letter.SetParameterValue("sdt170name", _ResManager.GetString("String67", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport_Letter.SetParameterValue("sensorname", _ResManager.GetString("String33", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport_Letter.SetParameterValue("softid", _ResManager.GetString("String68", BLShared.CurrentUICulture), "rptSurveyDetails");
                    crReport_Letter.SetParameterValue("unit", _ResManager.GetString("String39", BLShared.CurrentUICulture), "rptSurveyDetails");

                    //Show or load the report
                    frmReportViewer frmReportViewer = new frmReportViewer();
                    frmReportViewer.ReportViewer.ReportSource = crReport_Letter;

                    frmReportViewer.Show();

                }
                return;

            }

        }
        #endregion

       
        #region Events
        private void cmdClose_Click(object sender, EventArgs e)
        {
            // Closes the form without exporting.
            this.Close();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Runs the same export as pressing Enter.
            ShowReport();
        }

        #endregion

        /// <summary>
        /// KeyPreview is set on the form, so it sees keys before the focused control does: Escape
        /// closes the form and Enter runs the export.
        /// </summary>
        private void frmSurveys_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    ShowReport();
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "frmSurveys", "frmSurveys_KeyDown(object sender, KeyEventArgs e)");
            }
        }
    }
}
