/*
 * A dialog that lists the alarmed measurement nodes under a set of category IDs and acts on the
 * user's selection from that list. ViewData fills the list from the category IDs given to the
 * constructor and keeps only the alarm levels whose check boxes are ticked. Each row stores its
 * node ID as both Key and Tag. The report button reads the selected Keys and builds a
 * per-alarm-mode report, while the explorer-bar items read the selected Tags and add those nodes,
 * or their parent nodes, to survey lists. All of these act on the rows currently in the list, so
 * ViewData has to run before either action can do anything.
 */
namespace UltraWave_Suite.Node
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinListView;
    using UltraWave_Suite.Base_Classes;
    using UltraWave_Suite.Listings;
    using UltraWave_Suite.Login;
    using UltraWave_Suite.Measurement;
    using UltraWave_Suite.Reports;
    using UltraWave_Suite.Sensor;
    using UltraWave_Suite.SurveyList;
    using UltraWave_Suite.SystemConfig;
    using UltraWave_Suite.Views.Alarm;
    using UltraWave_Suite.Views.TreeView;

    /// <summary>
    /// Alarm-list form. The category IDs and main-form reference come from the two-argument
    /// constructor and stay fixed for the life of the form.
    /// </summary>
    public class frmCategoryAlarm : Form
    {
        /// <summary>
        /// Category IDs passed to RetrieveCategories each time the list is rebuilt. The
        /// parameterless constructor leaves this null.
        /// </summary>
        private string[] _CategoryIDs;
        /// <summary>
        /// Looks up the localized message and caption strings from the NodeStrings resources. Every
        /// lookup passes BLShared.CurrentUICulture.
        /// </summary>
        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Node.NodeStrings", System.Reflection.Assembly.GetExecutingAssembly());
        private IContainer components;
        private Infragistics.Win.UltraWinListView.UltraListView ulvCategoryAlarms;
        private UltraGroupBox ultraGroupBox1;
        private UltraCheckEditor chkWarning;
        private UltraCheckEditor chkDanger;
        private UltraCheckEditor chkAlert;
        private UltraButton cmdView;
        private MainForm _MainFormRef;
        private UltraExplorerBar ueBottomPaneGroup;
        private UltraButton ultraButton1;
        private readonly NodeBusinessLogic _NodeManager = new NodeBusinessLogic();

        /// <summary>
        /// Only builds the controls. _CategoryIDs and _MainFormRef stay null, so the survey-list
        /// refresh calls further down are skipped.
        /// </summary>
        public frmCategoryAlarm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Both fields are stored before InitializeComponent runs. The fields are only read later,
        /// by event handlers, never during control setup.
        /// </summary>
        public frmCategoryAlarm(string[] CategoryIDs, MainForm MainFormRef)
        {
            this._MainFormRef = MainFormRef;
            this._CategoryIDs = CategoryIDs;
            this.InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the list from scratch on each call. It keeps only nodes whose alarm level name
        /// is exactly "Alert", "Warning" or "Danger" and whose matching check box is ticked. Any
        /// failure is rethrown as a custom exception that carries this class and method name.
        /// </summary>
        private void ViewData()
        {
            List<UltraWave_Suite.Node.MeasurementNode> measurementNodeManager;
            UltraWave_Suite.Node.NodeBusinessLogic nodeBusinessLogic;
            UltraListViewItem ultraListViewItem;
            int i;

            try
            {
                // With all three boxes cleared no row could pass the filter, so the user gets a
                // message instead and the existing rows are left in place.
                if (!this.chkWarning.Checked && !this.chkAlert.Checked && !this.chkDanger.Checked)
                {
                    MessageBox.Show(this._ResManager.GetString("String10", BLShared.CurrentUICulture), this._ResManager.GetString("String11", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The categories are fetched before the list is cleared. An exception thrown
                    // by the fetch therefore leaves the previous rows visible.
                    nodeBusinessLogic = new UltraWave_Suite.Node.NodeBusinessLogic();
                    measurementNodeManager = nodeBusinessLogic.RetrieveCategories(this._CategoryIDs);
                    this.ulvCategoryAlarms.Items.Clear();
                    i = 0;
                    while (i < measurementNodeManager.Count)
                    {
                        bool isShown = false;
                        // Nodes with no alarm level are skipped without a row.
                        if (measurementNodeManager[i].AlarmLevel != null)
                        {
                            string levelName = measurementNodeManager[i].AlarmLevel.LevelName;
                            if (levelName != null)
                            {
                                // The comparison is case-sensitive and exact. For example, a level
                                // named "danger" or any other name falls through to isShown =
                                // false and is not listed.
                                if (levelName == "Alert")
                                {
                                    isShown = (!this.chkAlert.Checked ? false : true);
                                }
                                else if (levelName == "Warning")
                                {
                                    isShown = (!this.chkWarning.Checked ? false : true);
                                }
                                else
                                {
                                    if (levelName == "Danger")
                                    {
                                        isShown = (!this.chkDanger.Checked ? false : true);
                                    }
                                    else
                                    {
                                        isShown = false;
                                    }
                                }
                            }
                            else
                            {
                                isShown = false;
                            }
                            // isShown is reset to false on every pass, so a node is never carried
                            // over from the previous iteration.
                            if (isShown)
                            {
                                // The single sub-item fills the "kCategory" column with the node's
                                // full tree path, fetched once for each shown node.
                                UltraListViewSubItem[] ultraListViewSubItemArray = new UltraListViewSubItem[] { new UltraListViewSubItem()
                                {
                                    Value = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodeManager[i].NodeID))
                                } };
                                // The node ID string goes into both Key and Tag. The report button
                                // reads Key and the explorer-bar handler reads Tag, so the two
                                // must stay equal. The item value is the level name and its image
                                // is the level colour's icon.
                                ultraListViewItem = new UltraListViewItem(measurementNodeManager[i].NodeID.ToString(), ultraListViewSubItemArray)
                                {
                                    Value = measurementNodeManager[i].AlarmLevel.LevelName,
                                    Appearance = {
                                                 Image = measurementNodeManager[i].AlarmLevel.LevelColor.ColorIcon.OriginalSystemImage
                                             },
                                    Tag = measurementNodeManager[i].NodeID.ToString(),
                                    Key = measurementNodeManager[i].NodeID.ToString()
                                };
                                this.ulvCategoryAlarms.Items.Add(ultraListViewItem);
                            }
                        }
                        i++;
                    }
                }
            }
            catch (Exception exception)
            {
                // Wraps any failure with the class and method name, so the caller sees where it
                // came from.
                throw new GARRALIAException(exception.Message, "frmCategoryAlarm", "ViewData()");
            }
        }

        /// <summary>
        /// Stretches the path column to fill the form width. It takes the form width, subtracts the
        /// main column width, and subtracts 32 more for the border and scroll bar. For example, a
        /// form 800 wide with the 100-wide main column gives 800 − (100 + 32) = 668.
        /// </summary>
        private void frmCategoryAlarm_Resize(object sender, EventArgs e)
        {
            this.ulvCategoryAlarms.SubItemColumns["kCategory"].Width = base.Width - (this.ulvCategoryAlarms.MainColumn.Width + 32);
        }

        /// <summary>
        /// Refreshes the list. Errors from ViewData are wrapped a second time with this handler's
        /// signature.
        /// </summary>
        private void cmdView_Click(object sender, EventArgs e)
        {
            try
            {
                this.ViewData();
            }
            catch (Exception exception)
            {
                throw new GARRALIAException(exception.Message, "frmCategoryAlarm", "cmdView_Click(object sender, EventArgs e)");
            }
        }

        /// <summary>
        /// KeyPreview is on, so this handler sees keys pressed in any child control. Escape closes
        /// the form and Enter refreshes the list, just like the view button.
        /// </summary>
        private void frmCategoryAlarm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    base.Close();
                }
                else if (e.KeyCode == Keys.Return)
                {
                    this.ViewData();
                }
            }
            catch (Exception exception)
            {
                throw new GARRALIAException(exception.Message, "frmCategoryAlarm", "frmCategoryAlarm_KeyDown(object sender, KeyEventArgs e)");
            }
        }

        /// <summary>
        /// Builds the alarm-mode report for the selected rows. It re-reads their categories sorted
        /// by alarm level, fetches per-node alarm-mode counts, and adds one report row for every
        /// non-zero counter. It then shows the A4 or Letter report according to the saved
        /// paper-size setting. Unlike the other handlers, it catches every exception and shows the
        /// message in a box instead of rethrowing.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            Hashtable alarmLevelCount;
            List<AlarmModeCountList> alarmModeCountLists;
            string primeValue;
            string measuredDateTime;
            AlarmModeCountList alarmModeCountList;
            AlarmModeCountList unit;
            string databaseName;
            DatabaseNode databaseNode;
            UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.PaperSizes paperSize;

            try
            {
                UltraWave_Suite.Node.NodeBusinessLogic nodeBusinessLogic = new UltraWave_Suite.Node.NodeBusinessLogic();
                List<string> strs = new List<string>();
                List<UltraWave_Suite.Node.MeasurementNode> measurementNodes = new List<UltraWave_Suite.Node.MeasurementNode>();
                UltraWave_Suite.Sensor.SensorBusinessLogic sensorBusinessLogic = new UltraWave_Suite.Sensor.SensorBusinessLogic();
                // Nothing selected means no report, only an informational message.
                if (this.ulvCategoryAlarms.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this._ResManager.GetString("String12", BLShared.CurrentUICulture), this._ResManager.GetString("String13", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Collects the selected rows' Keys, which ViewData set to the node ID strings.
                    for (int i = 0; i < this.ulvCategoryAlarms.SelectedItems.Count; i++)
                    {
                        string key = this.ulvCategoryAlarms.SelectedItems[i].Key;
                        strs.Add(key);
                    }
                    // Sorts by alarm level ID descending, then node ID, then node order. For
                    // example, nodes at level IDs 3, 1 and 3 with node IDs 9, 2 and 5 come out as
                    // (3, 5), (3, 9), (1, 2).
                    IEnumerable<UltraWave_Suite.Node.MeasurementNode> orderedNodes = from c in nodeBusinessLogic.RetrieveCategories(strs.ToArray())
                                                                                     orderby c.AlarmLevel.LevelID.Value descending, c.NodeID.Value, c.NodeOrder
                                                                                     select c;
                    // The same list is reused, refilled in sorted order, so the ID list and
                    // measurementNodes stay index-for-index parallel.
                    strs.Clear();
                    foreach (UltraWave_Suite.Node.MeasurementNode measurementNode in orderedNodes)
                    {
                        strs.Add(measurementNode.NodeID.ToString());
                        measurementNodes.Add(measurementNode);
                    }
                    // The returned table is keyed by node ID string. Each entry is read back as a
                    // list of AlarmModeCountView.
                    alarmLevelCount = nodeBusinessLogic.GetAlarmLevelCount(strs);
                    alarmModeCountLists = new List<AlarmModeCountList>();
                    for (int j = 0; j < measurementNodes.Count; j++)
                    {
                        primeValue = string.Empty;
                        measuredDateTime = string.Empty;
                        // Each node gets its own measurement logic instance, built on that node's
                        // ID, to fetch its latest measurement.
                        UltraWave_Suite.Measurement.MeasurementBusinessLogic measurementBusinessLogic = new UltraWave_Suite.Measurement.MeasurementBusinessLogic(Convert.ToInt32(measurementNodes[j].NodeID));
                        // If there is no last measurement, primeValue and measuredDateTime stay
                        // empty strings for every row of this node.
                        UltraWave_Suite.Measurement.MeasurementBase measurementBase = measurementBusinessLogic.RetrieveLastMeasurement();
                        if (measurementBase != null)
                        {
                            double? measuredPrimeValue = measurementBase.MeasuredPrimeValue;
                            if (measuredPrimeValue.HasValue)
                            {
                                double value = measurementBase.MeasuredPrimeValue.Value;
                                // A temperature-group value goes through ConvertTemperatureValue
                                // with false before it is rounded and labelled.
                                if (measurementBase.Sensor.SensorGroupType == UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Tempreture)
                                {
                                    value = UltraWave_Suite.Measurement.MeasurementBusinessLogic.ConvertTemperatureValue(value, false);
                                }
                                // The label prefix is picked in this order. A non-RMS value gives
                                // "Value". For an RMS value, Humidity_Temperature gives
                                // "Humidity", Accelerometer_Basic gives "Acceleration" and any
                                // other group gives "RMS". For example, a non-RMS 3.14159 becomes
                                // "Value 3.14", formatted in the current culture.
                                if (!measurementBase.PrimeValueIsRMS)
                                {
                                    primeValue = string.Concat("Value ", Math.Round(value, 2).ToString(BLShared.CurrentCulture));
                                }
                                else if (measurementBase.Sensor.SensorGroupType == UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Humidity_Temperature)
                                {
                                    primeValue = string.Concat("Humidity ", Math.Round(value, 2).ToString(BLShared.CurrentCulture));
                                }
                                else if (measurementBase.Sensor.SensorGroupType != UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Accelerometer_Basic)
                                {
                                    primeValue = string.Concat("RMS ", Math.Round(value, 2).ToString(BLShared.CurrentCulture));
                                }
                                else
                                {
                                    primeValue = string.Concat("Acceleration ", Math.Round(value, 2).ToString(BLShared.CurrentCulture));
                                }
                            }
                            // The date is set whenever a measurement exists, even when it has no
                            // prime value.
                            measuredDateTime = measurementBase.MeasuredDateTime.ToString(BLShared.CurrentCulture);
                        }
                        // The unit comes from the sensor group of the node's category sensor, not
                        // from the measurement's own sensor.
                        UltraWave_Suite.Sensor.SensorGroup sensorGroup = sensorBusinessLogic.RetrieveSensorGroup(Convert.ToInt32(measurementNodes[j].CategoryDetail.CategorySensor.SensorGroupID));
                        string sensorGroupUnit = sensorGroup.SensorGroupUnit;
                        // Temperature units come from TemperatureMeasureUnit instead of the stored
                        // group unit.
                        if (sensorGroup.SensorGroupType == UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Tempreture)
                        {
                            sensorGroupUnit = UltraWave_Suite.Sensor.SensorBusinessLogic.TemperatureMeasureUnit();
                        }
                        else if (sensorGroup.SensorGroupType == UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Humidity_Temperature || sensorGroup.SensorGroupType == UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Accelerometer_Basic)
                        {
                            // For these two groups only the text before the first '-' is kept. For
                            // example, a unit "X-Y" becomes "X".
                            sensorGroupUnit = sensorGroup.SensorGroupUnit.Substring(0, sensorGroup.SensorGroupUnit.IndexOf('-', 0));
                        }
                        // Looks up this node's counter list by the same node ID string used to
                        // request the counts.
                        List<AlarmModeCountView> item = alarmLevelCount[measurementNodes[j].NodeID.ToString()] as List<AlarmModeCountView>;
                        for (int k = 0; k < item.Count; k++)
                        {
                            AlarmModeCountView alarmModeCountView = item[k];
                            // Each of the eight counters adds its own row only when its count is
                            // above zero. A node with all counters at zero adds nothing to the
                            // report. Every row for a node repeats its path, alarm level, unit,
                            // date and prime value, and differs only in mode, level and count.
                            if (alarmModeCountView._SafeDangerCnt > 0)
                            {
                                AlarmModeCountList alarmModeCountList1 = new AlarmModeCountList()
                                {
                                    NodeID = int.Parse(measurementNodes[j].NodeID.ToString()),
                                    NodePath = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodes[j].NodeID)),
                                    NodeAlarmLevel = measurementNodes[j].AlarmLevel.LevelName,
                                    Unit = sensorGroupUnit,
                                    DateTime = measuredDateTime,
                                    PrimeValue = primeValue,
                                    AlarmName = alarmModeCountView._Alarm.AlarmName,
                                    AlarmMode = this._ResManager.GetString("String14", BLShared.CurrentUICulture),
                                    LevelName = "Danger",
                                    ModeCount = alarmModeCountView._SafeDangerCnt.ToString(),
                                    Narrative = this._ResManager.GetString("String15", BLShared.CurrentUICulture)
                                };
                                alarmModeCountLists.Add(alarmModeCountList1);
                            }
                            // Rows for the _Aboslute counters share the String16 mode text, but
                            // each level has its own narrative string.
                            if (alarmModeCountView._AbosluteDangerCnt > 0)
                            {
                                AlarmModeCountList nodeAlarmLevel = new AlarmModeCountList()
                                {
                                    NodeID = int.Parse(measurementNodes[j].NodeID.ToString()),
                                    NodePath = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodes[j].NodeID)),
                                    NodeAlarmLevel = measurementNodes[j].AlarmLevel.LevelName,
                                    Unit = sensorGroupUnit,
                                    DateTime = measuredDateTime,
                                    PrimeValue = primeValue,
                                    AlarmName = alarmModeCountView._Alarm.AlarmName,
                                    AlarmMode = this._ResManager.GetString("String16", BLShared.CurrentUICulture),
                                    LevelName = "Danger",
                                    ModeCount = alarmModeCountView._AbosluteDangerCnt.ToString(),
                                    Narrative = this._ResManager.GetString("String17", BLShared.CurrentUICulture)
                                };
                                alarmModeCountLists.Add(nodeAlarmLevel);
                            }
                            // The absolute-warning row is labelled "Warning" no matter what the
                            // node's own alarm level is.
                            if (alarmModeCountView._AbosluteWarningCnt > 0)
                            {
                                AlarmModeCountList alarmModeCountList2 = new AlarmModeCountList()
                                {
                                    NodeID = int.Parse(measurementNodes[j].NodeID.ToString()),
                                    NodePath = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodes[j].NodeID)),
                                    NodeAlarmLevel = measurementNodes[j].AlarmLevel.LevelName,
                                    Unit = sensorGroupUnit,
                                    DateTime = measuredDateTime,
                                    PrimeValue = primeValue,
                                    AlarmName = alarmModeCountView._Alarm.AlarmName,
                                    AlarmMode = this._ResManager.GetString("String16", BLShared.CurrentUICulture),
                                    LevelName = "Warning",
                                    ModeCount = alarmModeCountView._AbosluteWarningCnt.ToString(),
                                    Narrative = this._ResManager.GetString("String18", BLShared.CurrentUICulture)
                                };
                                alarmModeCountLists.Add(alarmModeCountList2);
                            }
                            if (alarmModeCountView._AbosluteAlertCnt > 0)
                            {
                                AlarmModeCountList nodePath = new AlarmModeCountList()
                                {
                                    NodeID = int.Parse(measurementNodes[j].NodeID.ToString()),
                                    NodePath = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodes[j].NodeID)),
                                    NodeAlarmLevel = measurementNodes[j].AlarmLevel.LevelName,
                                    Unit = sensorGroupUnit,
                                    DateTime = measuredDateTime,
                                    PrimeValue = primeValue,
                                    AlarmName = alarmModeCountView._Alarm.AlarmName,
                                    AlarmMode = this._ResManager.GetString("String16", BLShared.CurrentUICulture),
                                    LevelName = "Alert",
                                    ModeCount = alarmModeCountView._AbosluteAlertCnt.ToString(),
                                    Narrative = this._ResManager.GetString("String19", BLShared.CurrentUICulture)
                                };
                                alarmModeCountLists.Add(nodePath);
                            }
                            // Relative-up counters use String20 for the mode. Danger and Warning
                            // take different narratives.
                            if (alarmModeCountView._RelateUpDangerCnt > 0)
                            {
                                AlarmModeCountList alarmModeCountList3 = new AlarmModeCountList()
                                {
                                    NodeID = int.Parse(measurementNodes[j].NodeID.ToString()),
                                    NodePath = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodes[j].NodeID)),
                                    NodeAlarmLevel = measurementNodes[j].AlarmLevel.LevelName,
                                    Unit = sensorGroupUnit,
                                    DateTime = measuredDateTime,
                                    PrimeValue = primeValue,
                                    AlarmName = alarmModeCountView._Alarm.AlarmName,
                                    AlarmMode = this._ResManager.GetString("String20", BLShared.CurrentUICulture),
                                    LevelName = "Danger",
                                    ModeCount = alarmModeCountView._RelateUpDangerCnt.ToString(),
                                    Narrative = this._ResManager.GetString("String21", BLShared.CurrentUICulture)
                                };
                                alarmModeCountLists.Add(alarmModeCountList3);
                            }
                            if (alarmModeCountView._RelateUpWarningCnt > 0)
                            {
                                AlarmModeCountList alarmModeCountList4 = new AlarmModeCountList()
                                {
                                    NodeID = int.Parse(measurementNodes[j].NodeID.ToString()),
                                    NodePath = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodes[j].NodeID)),
                                    NodeAlarmLevel = measurementNodes[j].AlarmLevel.LevelName,
                                    Unit = sensorGroupUnit,
                                    DateTime = measuredDateTime,
                                    PrimeValue = primeValue,
                                    AlarmName = alarmModeCountView._Alarm.AlarmName,
                                    AlarmMode = this._ResManager.GetString("String20", BLShared.CurrentUICulture),
                                    LevelName = "Warning",
                                    ModeCount = alarmModeCountView._RelateUpWarningCnt.ToString(),
                                    Narrative = this._ResManager.GetString("String22", BLShared.CurrentUICulture)
                                };
                                alarmModeCountLists.Add(alarmModeCountList4);
                            }
                            // Relative-down counters use String23 for the mode, with String24 and
                            // String25 as narratives.
                            if (alarmModeCountView._RelateDownDangerCnt > 0)
                            {
                                alarmModeCountList = new AlarmModeCountList()
                                {
                                    NodeID = int.Parse(measurementNodes[j].NodeID.ToString()),
                                    NodePath = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodes[j].NodeID)),
                                    NodeAlarmLevel = measurementNodes[j].AlarmLevel.LevelName,
                                    Unit = sensorGroupUnit,
                                    DateTime = measuredDateTime,
                                    PrimeValue = primeValue,
                                    AlarmName = alarmModeCountView._Alarm.AlarmName,
                                    AlarmMode = this._ResManager.GetString("String23", BLShared.CurrentUICulture),
                                    LevelName = "Danger",
                                    ModeCount = alarmModeCountView._RelateDownDangerCnt.ToString(),
                                    Narrative = this._ResManager.GetString("String24", BLShared.CurrentUICulture)
                                };
                                alarmModeCountLists.Add(alarmModeCountList);
                            }
                            if (alarmModeCountView._RelateDownWarningCnt > 0)
                            {
                                unit = new AlarmModeCountList()
                                {
                                    NodeID = int.Parse(measurementNodes[j].NodeID.ToString()),
                                    NodePath = nodeBusinessLogic.RetrieveNodeFullPath(Convert.ToInt32(measurementNodes[j].NodeID)),
                                    NodeAlarmLevel = measurementNodes[j].AlarmLevel.LevelName,
                                    Unit = sensorGroupUnit,
                                    DateTime = measuredDateTime,
                                    PrimeValue = primeValue,
                                    AlarmName = alarmModeCountView._Alarm.AlarmName,
                                    AlarmMode = this._ResManager.GetString("String23", BLShared.CurrentUICulture),
                                    LevelName = "Warning",
                                    ModeCount = alarmModeCountView._RelateDownWarningCnt.ToString(),
                                    Narrative = this._ResManager.GetString("String25", BLShared.CurrentUICulture)
                                };
                                alarmModeCountLists.Add(unit);
                            }
                        }
                    }
                    // If the current database node is not found, the report shows an empty
                    // database name.
                    databaseName = string.Empty;
                    databaseNode = nodeBusinessLogic.RetrieveDatabase(Convert.ToInt32(BLShared.CurrentDatabaseID));
                    if (databaseNode != null)
                    {
                        databaseName = databaseNode.NodeName;
                    }
                    UltraWave_Suite.SystemConfig.SysConfigBusinessLogic sysConfigBusinessLogic = new UltraWave_Suite.SystemConfig.SysConfigBusinessLogic();
                    // The stored default paper-size setting is converted to an integer and cast to
                    // the enum. Only A4 and Letter are handled below.
                    paperSize = (UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.PaperSizes)Convert.ToInt32(sysConfigBusinessLogic.RetrieveDefaultSetting(UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.DefaultSettings.ReportPaperSize));
                    // If the report runtime is missing, the user may open the download form.
                    // Either way the method returns here without showing a report, and the rows
                    // built so far are discarded.
                    if (!BLShared.CheckIfCrystalReportForVS2015IsInstalled())
                    {
                        string caption = this._ResManager.GetString("crystalReport_caption", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string message = this._ResManager.GetString("crystalReport_msg", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        DialogResult dialogResult = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                        if (dialogResult == DialogResult.Yes)
                        {
                            UltraWave_Suite.UASUpdate.DownloadToolsForm instance = UltraWave_Suite.UASUpdate.DownloadToolsForm.GetInstance("CRRuntime_32bit_13_0_17.msi", "http://www.tools-download.example/tools/");
                            instance.Show();
                        }
                        return;
                    }
                    // Any paper size other than A4 or Letter falls through without showing a
                    // report or a message.
                    switch (paperSize)
                    {
                        case UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.PaperSizes.A4:
                            {
                                rptAlarmModeCount _rptAlarmModeCount = new rptAlarmModeCount();
                                _rptAlarmModeCount.SetDataSource(alarmModeCountLists);
                                _rptAlarmModeCount.SetParameterValue("CompanyName", "GARRALIA");
                                _rptAlarmModeCount.SetParameterValue("dbname", databaseName);
                                _rptAlarmModeCount.SetParameterValue("UserName", BLShared.CurrentUser.UserName);
                                // The print date is a short date ("{0:d}") formatted with
                                // BLShared.PCCulture. Every other caption parameter is a fixed
                                // English string.
                                _rptAlarmModeCount.SetParameterValue("PrintDate", string.Format(BLShared.PCCulture, "{0:d}", DateTime.Now));
                                _rptAlarmModeCount.SetParameterValue("reptitle", "Alarm Fired");
                                _rptAlarmModeCount.SetParameterValue("repdate", "Report Date");
                                _rptAlarmModeCount.SetParameterValue("path", "Path");
                                _rptAlarmModeCount.SetParameterValue("alarmlevel", "Alarm Level");
                                _rptAlarmModeCount.SetParameterValue("date", "Date");
                                _rptAlarmModeCount.SetParameterValue("levelname", "Level Name");
                                _rptAlarmModeCount.SetParameterValue("alarmname", "Alarm Name");
                                _rptAlarmModeCount.SetParameterValue("alarmmode", "Alarm Mode");
                                _rptAlarmModeCount.SetParameterValue("alarmmodedetail", "Alarm Mode Detail");
                                // The viewer is non-modal, so several reports can be open at once.
                                frmReportViewer reportSource = new frmReportViewer()
                                {
                                    ReportViewer = { ReportSource = _rptAlarmModeCount }
                                };
                                reportSource.Show();
                                break;
                            }
                        case UltraWave_Suite.SystemConfig.SysConfigBusinessLogic.PaperSizes.Letter:
                            {
                                rptAlarmModeCount_Letter _rptAlarmModeCountLetter = new rptAlarmModeCount_Letter();
                                _rptAlarmModeCountLetter.SetDataSource(alarmModeCountLists);
                                _rptAlarmModeCountLetter.SetParameterValue("CompanyName", "GARRALIA");
                                _rptAlarmModeCountLetter.SetParameterValue("dbname", databaseName);
                                _rptAlarmModeCountLetter.SetParameterValue("UserName", BLShared.CurrentUser.UserName);
                                _rptAlarmModeCountLetter.SetParameterValue("PrintDate", string.Format(BLShared.PCCulture, "{0:d}", DateTime.Now));
                                _rptAlarmModeCountLetter.SetParameterValue("reptitle", "Alarm Fired");
                                _rptAlarmModeCountLetter.SetParameterValue("repdate", "Report Date");
                                _rptAlarmModeCountLetter.SetParameterValue("path", "Path");
                                _rptAlarmModeCountLetter.SetParameterValue("alarmlevel", "Alarm Level");
                                _rptAlarmModeCountLetter.SetParameterValue("date", "Date");
                                _rptAlarmModeCountLetter.SetParameterValue("levelname", "Level Name");
                                _rptAlarmModeCountLetter.SetParameterValue("alarmname", "Alarm Name");
                                _rptAlarmModeCountLetter.SetParameterValue("alarmmode", "Alarm Mode");
                                _rptAlarmModeCountLetter.SetParameterValue("alarmmodedetail", "Alarm Mode Detail");
                                frmReportViewer reportViewer = new frmReportViewer()
                                {
                                    ReportViewer = { ReportSource = _rptAlarmModeCountLetter }
                                };
                                reportViewer.Show();
                                break;
                            }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any error during the build, including a missing counter list or a bad unit
                // string, ends in this message box. No report is shown.
                MessageBox.Show(exception.Message, this._ResManager.GetString("String26", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Adds the selected rows to survey lists. The item key picks existing or new, and the 270
        /// or 170 list type. The 270 actions use the selected node IDs directly. The 170 actions
        /// replace each node with its parent ID, listed once. Every action needs Write rights and a
        /// current database. Otherwise it returns without a message.
        /// </summary>
        private void ueBottomPaneGroup_ItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
        {
            string str;
            string caption;
            // With an empty list the click does nothing at all, not even a message.
            if (this.ulvCategoryAlarms.Items.Count != 0)
            {
                List<string> strs1 = new List<string>();
                try
                {
                    switch (e.Item.Key)
                    {
                        // Adds the selected nodes to an existing 270 list chosen in the
                        // frmSurveyLists dialog.
                        case "kAddExisting270":
                            {
                                if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                                {
                                    if (BLShared.CurrentDatabaseID.HasValue)
                                    {
                                        // Uses each selected row's Tag, which holds the node ID
                                        // string.
                                        for (int i = 0; i < this.ulvCategoryAlarms.Items.Count; i++)
                                        {
                                            if (this.ulvCategoryAlarms.Items[i].IsSelected)
                                            {
                                                strs1.Add(this.ulvCategoryAlarms.Items[i].Tag.ToString());
                                            }
                                        }
                                        if (strs1.Count <= 0)
                                        {
                                            MessageBox.Show(this._ResManager.GetString("String27", BLShared.CurrentUICulture));
                                        }
                                        else
                                        {
                                            // The dialog is modal. The main form refreshes only if
                                            // the dialog reports Completted and a main-form
                                            // reference was given.
                                            frmSurveyLists _frmSurveyList = new frmSurveyLists(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270, strs1.ToArray());
                                            _frmSurveyList.ShowDialog();
                                            if (_frmSurveyList.CurrentStatus == BLShared.UIStatus.Completted && this._MainFormRef != null)
                                            {
                                                this._MainFormRef.FillSurveyListGARRALIA270();
                                            }
                                        }
                                        // break leaves the switch and the method ends, which is
                                        // the same as the return statements below.
                                        break;
                                    }
                                    return;
                                }
                                return;
                            }
                        // Same flow as the existing-270 case, but it adds parent nodes to an
                        // existing 170 list.
                        case "kAddExisting170":
                            {
                                if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                                {
                                    if (BLShared.CurrentDatabaseID.HasValue)
                                    {
                                        for (int j = 0; j < this.ulvCategoryAlarms.Items.Count; j++)
                                        {
                                            if (this.ulvCategoryAlarms.Items[j].IsSelected)
                                            {
                                                // Looks up the node in the shared TreeNodes table by
                                                // its integer ID. Entries that are not a
                                                // CategoryView are skipped.
                                                CategoryView tag = NodeBusinessLogic.TreeNodes[Convert.ToInt32(this.ulvCategoryAlarms.Items[j].Tag.ToString())] as CategoryView;
                                                // IndexOf keeps each parent ID once. For example,
                                                // two selected nodes under parent 14 add "14" only
                                                // once.
                                                if (tag != null && strs1.IndexOf(tag.ParentID.ToString()) < 0)
                                                {
                                                    strs1.Add(tag.ParentID.ToString());
                                                }
                                            }
                                        }
                                        if (strs1.Count <= 0)
                                        {
                                            MessageBox.Show(this._ResManager.GetString("String27", BLShared.CurrentUICulture));
                                        }
                                        else
                                        {
                                            frmSurveyLists _frmSurveyList1 = new frmSurveyLists(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA170, strs1.ToArray());
                                            _frmSurveyList1.ShowDialog();
                                            if (_frmSurveyList1.CurrentStatus == BLShared.UIStatus.Completted && this._MainFormRef != null)
                                            {
                                                this._MainFormRef.FillSurveyListGARRALIA170();
                                            }
                                        }
                                        break;
                                    }
                                    return;
                                }
                                return;
                            }
                        case "kAddNew270":
                            {
                                // This object is created before the permission check, and is later
                                // used to save the selected nodes into the new list.
                                SurveyListBusinessLogic labelValue = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270);
                                if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                                {
                                    if (BLShared.CurrentDatabaseID.HasValue)
                                    {
                                        for (int k = 0; k < this.ulvCategoryAlarms.Items.Count; k++)
                                        {
                                            if (this.ulvCategoryAlarms.Items[k].IsSelected)
                                            {
                                                strs1.Add(this.ulvCategoryAlarms.Items[k].Tag.ToString());
                                            }
                                        }
                                        if (strs1.Count <= 0)
                                        {
                                            MessageBox.Show(this._ResManager.GetString("String27", BLShared.CurrentUICulture));
                                        }
                                        else
                                        {
                                            // Creates a new list through a modal frmSurveyList
                                            // dialog. Its LastSavedListID is the list that the
                                            // nodes are saved into.
                                            frmSurveyList surveyListType = new frmSurveyList(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270);
                                            surveyListType.ShowDialog();
                                            // && short-circuits, so the nodes are saved only after
                                            // the dialog completes. The main form refreshes its
                                            // list and rebuilds the add-to-list menu only when
                                            // that save returns true.
                                            if (surveyListType.CurrentStatus == BLShared.UIStatus.Completted && labelValue.SaveSurveyListItemsForSurvey270(Convert.ToInt32(surveyListType.LastSavedListID), strs1.ToArray()) && this._MainFormRef != null)
                                            {
                                                this._MainFormRef.FillSurveyListGARRALIA270();
                                                this._MainFormRef.LoadAndCreate_AddToListMeanu();
                                            }
                                        }
                                        break;
                                    }
                                    return;
                                }
                                return;
                            }
                        // New-170 flow: parent IDs are collected and deduplicated as in the
                        // existing-170 case, then saved into a newly created 170 list.
                        case "kAddNew170":
                            {
                                SurveyListBusinessLogic surveyListBusinessLogic = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA170);
                                if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                                {
                                    if (BLShared.CurrentDatabaseID.HasValue)
                                    {
                                        for (int l = 0; l < this.ulvCategoryAlarms.Items.Count; l++)
                                        {
                                            if (this.ulvCategoryAlarms.Items[l].IsSelected)
                                            {
                                                // Same parent lookup as the existing-170 case. A
                                                // node missing from TreeNodes as a CategoryView adds
                                                // nothing.
                                                CategoryView categoryView = NodeBusinessLogic.TreeNodes[Convert.ToInt32(this.ulvCategoryAlarms.Items[l].Tag.ToString())] as CategoryView;
                                                if (categoryView != null && strs1.IndexOf(categoryView.ParentID.ToString()) < 0)
                                                {
                                                    strs1.Add(categoryView.ParentID.ToString());
                                                }
                                            }
                                        }
                                        if (strs1.Count <= 0)
                                        {
                                            MessageBox.Show(this._ResManager.GetString("String27", BLShared.CurrentUICulture));
                                        }
                                        else
                                        {
                                            frmSurveyList _frmSurveyList2 = new frmSurveyList(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA170);
                                            _frmSurveyList2.ShowDialog();
                                            if (_frmSurveyList2.CurrentStatus == BLShared.UIStatus.Completted && surveyListBusinessLogic.SaveSurveyListItemsForSurvey170(Convert.ToInt32(_frmSurveyList2.LastSavedListID), strs1.ToArray()) && this._MainFormRef != null)
                                            {
                                                this._MainFormRef.FillSurveyListGARRALIA170();
                                                this._MainFormRef.LoadAndCreate_AddToListMeanu();
                                            }
                                        }
                                        break;
                                    }
                                    return;
                                }
                                return;
                            }
                    }
                }
                catch (Exception exception)
                {
                    // The error is logged with its original message, then the user sees a separate
                    // localized message.
                    str = "Error occured with frmCategoryAlarm inside ueBottomPaneGroup_ItemClick \n";
                    str = string.Concat(str, exception.Message);
                    Log.Instance.LogMsg(str, Log.Level.Error);
                    // Literal "\n" sequences in the resource text become real line breaks before
                    // the message box shows.
                    str = this._ResManager.GetString("String71", BLShared.CurrentUICulture).Replace("\\n", "\n");
                    caption = this._ResManager.GetString("String72", BLShared.CurrentUICulture);
                    MessageBox.Show(str, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), not from a finalizer,
        /// then lets the form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. All three level check boxes start ticked, so the first refresh
        /// lists every Alert, Warning and Danger node. It sets the main column key "kAlarmIcon" at
        /// width 100 and the "kCategory" path column at 400; the resize handler expects that column
        /// key. It also adds two explorer-bar groups whose item keys the click handler switches on.
        /// KeyPreview is enabled so the form-level key handler receives Escape and Enter.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmCategoryAlarm));
            UltraListViewSubItemColumn ultraListViewSubItemColumn = new UltraListViewSubItemColumn("kCategory");
            UltraExplorerBarGroup ultraExplorerBarGroup = new UltraExplorerBarGroup();
            UltraExplorerBarItem ultraExplorerBarItem = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            UltraExplorerBarItem ultraExplorerBarItem1 = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraExplorerBarGroup ultraExplorerBarGroup1 = new UltraExplorerBarGroup();
            UltraExplorerBarItem ultraExplorerBarItem2 = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            UltraExplorerBarItem ultraExplorerBarItem3 = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ulvCategoryAlarms = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.cmdView = new Infragistics.Win.Misc.UltraButton();
            this.chkDanger = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAlert = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkWarning = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ueBottomPaneGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            ((ISupportInitialize)this.ulvCategoryAlarms).BeginInit();
            ((ISupportInitialize)this.ultraGroupBox1).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((ISupportInitialize)this.chkDanger).BeginInit();
            ((ISupportInitialize)this.chkAlert).BeginInit();
            ((ISupportInitialize)this.chkWarning).BeginInit();
            ((ISupportInitialize)this.ueBottomPaneGroup).BeginInit();
            this.SuspendLayout();
            componentResourceManager.ApplyResources(this.ulvCategoryAlarms, "ulvCategoryAlarms");
            this.ulvCategoryAlarms.BorderStyle = UIElementBorderStyle.Solid;
            this.ulvCategoryAlarms.ItemSettings.HideSelection = false;
            this.ulvCategoryAlarms.ItemSettings.SubItemsVisibleInToolTipByDefault = true;
            this.ulvCategoryAlarms.MainColumn.Key = "kAlarmIcon";
            this.ulvCategoryAlarms.MainColumn.Text = componentResourceManager.GetString("ulvCategoryAlarms.MainColumn.Text");
            this.ulvCategoryAlarms.MainColumn.Width = 100;
            this.ulvCategoryAlarms.Name = "ulvCategoryAlarms";
            ultraListViewSubItemColumn.Key = "kCategory";
            componentResourceManager.ApplyResources(ultraListViewSubItemColumn, "ultraListViewSubItemColumn1");
            ultraListViewSubItemColumn.Width = 400;
            this.ulvCategoryAlarms.SubItemColumns.AddRange(new UltraListViewSubItemColumn[] { ultraListViewSubItemColumn });
            this.ulvCategoryAlarms.View = UltraListViewStyle.Details;
            this.ulvCategoryAlarms.ViewSettingsDetails.FullRowSelect = true;
            this.ultraGroupBox1.Controls.Add(this.ultraButton1);
            this.ultraGroupBox1.Controls.Add(this.cmdView);
            this.ultraGroupBox1.Controls.Add(this.chkDanger);
            this.ultraGroupBox1.Controls.Add(this.chkAlert);
            this.ultraGroupBox1.Controls.Add(this.chkWarning);
            componentResourceManager.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.ViewStyle = GroupBoxViewStyle.VisualStudio2005;
            componentResourceManager.ApplyResources(this.ultraButton1, "ultraButton1");
            this.ultraButton1.ButtonStyle = UIElementButtonStyle.Office2010Button;
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Click += new EventHandler(this.ultraButton1_Click);
            componentResourceManager.ApplyResources(this.cmdView, "cmdView");
            this.cmdView.ButtonStyle = UIElementButtonStyle.Office2010Button;
            this.cmdView.Name = "cmdView";
            this.cmdView.Click += new EventHandler(this.cmdView_Click);
            this.chkDanger.BackColor = Color.White;
            this.chkDanger.BackColorInternal = Color.White;
            this.chkDanger.ButtonStyle = UIElementButtonStyle.Office2010Button;
            this.chkDanger.Checked = true;
            this.chkDanger.CheckState = CheckState.Checked;
            componentResourceManager.ApplyResources(this.chkDanger, "chkDanger");
            this.chkDanger.Name = "chkDanger";
            this.chkAlert.BackColor = Color.White;
            this.chkAlert.BackColorInternal = Color.White;
            this.chkAlert.ButtonStyle = UIElementButtonStyle.Office2010Button;
            this.chkAlert.Checked = true;
            this.chkAlert.CheckState = CheckState.Checked;
            componentResourceManager.ApplyResources(this.chkAlert, "chkAlert");
            this.chkAlert.Name = "chkAlert";
            this.chkWarning.BackColor = Color.White;
            this.chkWarning.BackColorInternal = Color.White;
            this.chkWarning.ButtonStyle = UIElementButtonStyle.Office2010Button;
            this.chkWarning.Checked = true;
            this.chkWarning.CheckState = CheckState.Checked;
            componentResourceManager.ApplyResources(this.chkWarning, "chkWarning");
            this.chkWarning.Name = "chkWarning";
            this.ueBottomPaneGroup.BorderStyle = UIElementBorderStyle.Solid;
            componentResourceManager.ApplyResources(this.ueBottomPaneGroup, "ueBottomPaneGroup");
            ultraExplorerBarItem.Key = "kAddExisting270";
            appearance.Image = UltraWave_Suite.Properties.Resources.GARRALIA_270Survey_Icon_32x32x32;
            ultraExplorerBarItem.Settings.AppearancesSmall.Appearance = appearance;
            componentResourceManager.ApplyResources(ultraExplorerBarItem, "ultraExplorerBarItem1");
            ultraExplorerBarItem.ForceApplyResources = "";
            ultraExplorerBarItem1.Key = "kAddNew270";
            appearance1.Image = UltraWave_Suite.Properties.Resources.GARRALIA_270Survey_IconNw_32x32x32;
            ultraExplorerBarItem1.Settings.AppearancesSmall.Appearance = appearance1;
            componentResourceManager.ApplyResources(ultraExplorerBarItem1, "ultraExplorerBarItem2");
            ultraExplorerBarItem1.ForceApplyResources = "";
            ultraExplorerBarGroup.Items.AddRange(new UltraExplorerBarItem[] { ultraExplorerBarItem, ultraExplorerBarItem1 });
            ultraExplorerBarGroup.Key = "kSurveys";
            componentResourceManager.ApplyResources(ultraExplorerBarGroup, "ultraExplorerBarGroup1");
            ultraExplorerBarGroup.ForceApplyResources = "";
            ultraExplorerBarItem2.Key = "kAddExisting170";
            appearance2.Image = UltraWave_Suite.Properties.Resources.GARRALIA_270Survey_Icon_32x32x32;
            ultraExplorerBarItem2.Settings.AppearancesSmall.Appearance = appearance2;
            componentResourceManager.ApplyResources(ultraExplorerBarItem2, "ultraExplorerBarItem3");
            ultraExplorerBarItem2.ForceApplyResources = "";
            ultraExplorerBarItem3.Key = "kAddNew170";
            appearance3.Image = UltraWave_Suite.Properties.Resources.GARRALIA_270Survey_IconNw_32x32x32;
            ultraExplorerBarItem3.Settings.AppearancesSmall.Appearance = appearance3;
            componentResourceManager.ApplyResources(ultraExplorerBarItem3, "ultraExplorerBarItem4");
            ultraExplorerBarItem3.ForceApplyResources = "";
            ultraExplorerBarGroup1.Items.AddRange(new UltraExplorerBarItem[] { ultraExplorerBarItem2, ultraExplorerBarItem3 });
            ultraExplorerBarGroup1.Key = "k170Surveys";
            componentResourceManager.ApplyResources(ultraExplorerBarGroup1, "ultraExplorerBarGroup2");
            ultraExplorerBarGroup1.ForceApplyResources = "";
            this.ueBottomPaneGroup.Groups.AddRange(new UltraExplorerBarGroup[] { ultraExplorerBarGroup, ultraExplorerBarGroup1 });
            this.ueBottomPaneGroup.GroupSettings.HeaderButtonStyle = UIElementButtonStyle.Office2010Button;
            this.ueBottomPaneGroup.ImageSizeSmall = new System.Drawing.Size(24, 24);
            this.ueBottomPaneGroup.ItemSettings.AllowDragCopy = ItemDragStyle.None;
            this.ueBottomPaneGroup.ItemSettings.AllowDragMove = ItemDragStyle.None;
            this.ueBottomPaneGroup.ItemSettings.AllowEdit = DefaultableBoolean.False;
            this.ueBottomPaneGroup.ItemSettings.HotTrackBorderStyle = UIElementBorderStyle.Solid;
            this.ueBottomPaneGroup.ItemSettings.HotTrackStyle = ItemHotTrackStyle.HighlightEntireItem;
            this.ueBottomPaneGroup.Name = "ueBottomPaneGroup";
            this.ueBottomPaneGroup.SettingsKey = "MainForm.ueBottomPaneGroup";
            this.ueBottomPaneGroup.ShowDefaultContextMenu = false;
            this.ueBottomPaneGroup.Style = UltraExplorerBarStyle.VisualStudio2005Toolbox;
            this.ueBottomPaneGroup.ViewStyle = UltraExplorerBarViewStyle.VisualStudio2005;
            this.ueBottomPaneGroup.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.ueBottomPaneGroup_ItemClick);
            componentResourceManager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.ulvCategoryAlarms);
            base.Controls.Add(this.ultraGroupBox1);
            base.Controls.Add(this.ueBottomPaneGroup);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "frmCategoryAlarm";
            base.KeyDown += new KeyEventHandler(this.frmCategoryAlarm_KeyDown);
            base.Resize += new EventHandler(this.frmCategoryAlarm_Resize);
            ((ISupportInitialize)this.ulvCategoryAlarms).EndInit();
            ((ISupportInitialize)this.ultraGroupBox1).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((ISupportInitialize)this.chkDanger).EndInit();
            ((ISupportInitialize)this.chkAlert).EndInit();
            ((ISupportInitialize)this.chkWarning).EndInit();
            ((ISupportInitialize)this.ueBottomPaneGroup).EndInit();
            this.ResumeLayout(false);
        }
    }
}
