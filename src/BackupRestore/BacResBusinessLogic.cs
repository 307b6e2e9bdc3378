/*
 * Backs up and restores a monitoring database in three ways: as XML files written and read with
 * XmlSerializer (the node tree, the readings in a date range, or both together), as a demo data
 * set restored from embedded resources, and as whole-database archives made and read by
 * PostgreSQL's pg_dump and pg_restore. The XML methods follow one pattern: read the user's
 * temperature and grease units, switch them to Celsius and grams, do the work, and write the saved
 * units back in finally. Restores rebuild parent-child links from the flat lists in the file with
 * ConstructTree before handing the tree to NodeBusinessLogic. A measurement-only restore instead
 * places each reading in an existing category by its ID inside one database transaction, then
 * refreshes views and alarms. Counts go into the shared _Counter and status text into _OpStat, and
 * the Statistics property joins the two after an operation. Most methods rethrow failures as
 * SDTException carrying the method's name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Diagnostics;
using System.Globalization;
using System.ServiceProcess;

using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Node;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Properties;
using UltraWave_Suite.Database;

namespace UltraWave_Suite.BackupRestore
{
    /// <summary>
    /// Counters, status text and the list of touched categories live in instance fields, so every
    /// call on one instance reads and writes the same state. The Statistics text reflects whatever
    /// the last calls left there.
    /// </summary>
    public class BacResBusinessLogic
    {
        public enum OperationModes
        {
            Backup,
            Restore,
            None
        }

        #region Private

        #region " Fields "

        /// <summary>
        /// Looks up the localized captions and messages (keys starting with "z_") from the
        /// BackupRestoreStrings resources of this assembly, always in BLShared.CurrentUICulture.
        /// </summary>
        private System.Resources.ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.BackupRestore.BackupRestoreStrings", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Backup methods set its New* fields directly from the data they write. Restores pass it
        /// into NodeBusinessLogic or MeasurementBusinessLogic, which may fill it, including
        /// DeletedNodeNames. Statistics reads it.
        /// </summary>
        private Statistics _Counter = new Statistics();
        /// <summary>
        /// Built in steps: a tree or XML-data restore writes the deleted-node list and the
        /// "inserted new" heading here, a measurement restore writes only the heading, and the
        /// Statistics getter appends one line per counter after that.
        /// </summary>
        private string _OpStat = string.Empty;
        /// <summary>
        /// IDs, kept as strings and without duplicates, of the categories that received at least
        /// one reading during RestoreMeasurementsBackup. That method clears the list first, then
        /// refreshes measurement views and alarms for each entry once the transaction is committed.
        /// </summary>
        private List<string> _ResMeasCatIDs = new List<string>();

        #endregion

        #region " Methods "

        /// <summary>
        /// Restores one reading into the category named by the ID stored with it. Returns true when
        /// the reading is placed, and false after logging an error when no fitting category is
        /// found. Each reading gets its own NodeBusinessLogic lookup and MeasurementBusinessLogic
        /// object, so a list costs one category lookup per reading.
        /// </summary>
        private bool RestoreMeasurements(Measurement.MeasurementBase CureMeasurement)
        {
            try
            {
                MeasurementNode RestoredCategory;
                NodeBusinessLogic CurNode = new NodeBusinessLogic();
                // The category is looked up by the ID stored in the backup. If that ID no longer
                // exists in this database, or (in another database) names a point of another
                // sensor family, whose table the reading does not fit, the reading cannot be
                // placed and false is returned.
                RestoredCategory = CurNode.RetrieveCategory(Convert.ToInt32(CureMeasurement.CategoryID),false);
                // The sensor-family check is skipped when the reading's sensor, the category
                // detail or the category's sensor is null. In that case the category found by ID
                // is kept.
                if (RestoredCategory != null && CureMeasurement.Sensor != null && RestoredCategory.CategoryDetail != null && RestoredCategory.CategoryDetail.CategorySensor != null
                    && RestoredCategory.CategoryDetail.CategorySensor.SensorGroupType != CureMeasurement.Sensor.SensorGroupType)
                    RestoredCategory = null;
                if (RestoredCategory != null)
                {
                    MeasurementBusinessLogic CurMeasurement = new MeasurementBusinessLogic(RestoredCategory);
                    // The shared _Counter is handed to the measurement logic. Nothing in this
                    // class counts restored readings itself.
                    CurMeasurement.RestoreMeasurement(CureMeasurement, true, _Counter);
                    // The IndexOf check keeps _ResMeasCatIDs free of duplicates. For example, 50
                    // readings for category 12 add "12" once, so that category's views and alarms
                    // are refreshed once.
                    if (_ResMeasCatIDs.IndexOf(RestoredCategory.NodeID.ToString()) < 0) _ResMeasCatIDs.Add(RestoredCategory.NodeID.ToString());
                    return true;
                }
                else
                {
                    Log.Instance.LogMsg("Can not find the category to restore the measurement. Category ID-" + CureMeasurement.CategoryID + " Measurement ID-" + CureMeasurement.MeasurementID + " Sensor-" + CureMeasurement.Sensor.SensorName +" Measurement Date-" + CureMeasurement.MeasuredDateTime, Log.Level.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup or the insert is rethrown as SDTException with the
                // original message. Inside RestoreMeasurementsBackup that ends the run and rolls
                // back the transaction.
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(Measurement.MeasurementBase CureMeasurement)");
            }
        }

        /// <summary>
        /// This overload and the seven below, one per reading class, pass their items one at a time
        /// to the single-reading overload. The per-reading true/false is ignored, so an unplaced
        /// reading is only logged and the loop moves on, while any exception stops the loop. The
        /// result is always true when no exception occurs. List&lt;T&gt; is invariant, so a new
        /// reading class needs its own overload here rather than passing as a list of the base
        /// class.
        /// </summary>
        private bool RestoreMeasurements(List<RPMMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    RestoreMeasurements(Measurements[i]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(List<Measurement.MeasurementBase> Measurements)");
            }
        }

        private bool RestoreMeasurements(List<MFLMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    RestoreMeasurements(Measurements[i]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(List<Measurement.MeasurementBase> Measurements)");
            }
        }

        private bool RestoreMeasurements(List<HumidityMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    RestoreMeasurements(Measurements[i]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(List<Measurement.HumidityMeasurement> Measurements)");
            }
        }

        private bool RestoreMeasurements(List<TemperatureMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    RestoreMeasurements(Measurements[i]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(List<Measurement.HumidityMeasurement> Measurements)");
            }
        }

        private bool RestoreMeasurements(List<AcceleroStaticMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    RestoreMeasurements(Measurements[i]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(List<Measurement.AcceleroStaticMeasurement> Measurements)");
            }
        }

        private bool RestoreMeasurements(List<AcceleroDynamicMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    RestoreMeasurements(Measurements[i]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(List<Measurement.AcceleroDynamicMeasurement> Measurements)");
            }
        }

        private bool RestoreMeasurements(List<BasicMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    RestoreMeasurements(Measurements[i]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(List<Measurement.BasicMeasurement> Measurements)");
            }
        }

        private bool RestoreMeasurements(List<ExtendedMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    RestoreMeasurements(Measurements[i]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurements(List<Measurement.ExtendedMeasurement> Measurements)");
            }
        }

        /// <summary>
        /// Rebuilds the parent-child links of a deserialized backup, whose nodes arrive as flat
        /// lists (TreeNodeList and CategoryList) linked only by ParentID. Starting from the
        /// database node, it adds each tree node whose ParentID matches Parent.NodeID and recurses
        /// into it. A node that has no tree-node children gets the categories pointing at it
        /// instead. ChildNodes is appended to, never cleared, so running it twice on the same
        /// objects adds the children twice.
        /// </summary>
        private void ConstructTree(NodeBase Parent, TreeStructure CurrentStructure)
        {
            try
            {

                // Example: database 1, tree nodes A (ID 2, parent 1) and B (ID 3, parent 2),
                // category C (parent 3). At 1, A matches and recursion moves to A. There A itself
                // does not match; A has no children yet, so categories with parent 2 are scanned
                // and none are found. Then B matches and recursion moves to B, where no tree node
                // matches and C is attached with ChildNodeType Category. Result: 1 → A → B → C.
                for (Int32 tra = 0; tra < CurrentStructure.TreeNodeList.Count; tra++)
                {
                    if (CurrentStructure.TreeNodeList[tra].ParentID.Equals(Parent.NodeID))
                    {
                        Parent.ChildNodes.Add(CurrentStructure.TreeNodeList[tra]);
                        Parent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.TreeNode;
                        ConstructTree(CurrentStructure.TreeNodeList[tra], CurrentStructure);
                    }
                    // The category scan sits inside the tree-node loop, so it only runs while
                    // TreeNodeList has entries. Once it has added categories, the non-zero child
                    // count stops it from adding them again on later passes. ChildNodeType holds
                    // one value, so a node given both kinds of children keeps whichever kind was
                    // added last.
                    if (Parent.ChildNodes.Count == 0)
                    {
                        for (Int32 cat = 0; cat < CurrentStructure.CategoryList.Count; cat++)
                        {
                            if (CurrentStructure.CategoryList[cat].ParentID.Equals(Parent.NodeID))
                            {
                                Parent.ChildNodes.Add(CurrentStructure.CategoryList[cat]);
                                Parent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.Category;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "ConstructTree(Node.NodeBase Parent, TreeStructure CurrentStructure)");
            }
        }

        /// <summary>
        /// Re-links the wave recordings of extended readings in the demo data. The stored
        /// WaveFileName is matched against the names of wave files built into the program's
        /// resources. A new WaveFile made from those bytes, tagged with the reading's CategoryID,
        /// replaces the deserialized one. Readings without an attached wave file are left as they
        /// are.
        /// </summary>
        private void AttachWaveFiles(List<ExtendedMeasurement> Measurements)
        {
            try
            {
                for (Int32 i = 0; i < Measurements.Count; i++)
                {
                    if (Measurements[i].AttachedWaveFile != null)
                    {
                        WaveFile CurWave = null;
                        // A name outside the listed cases leaves CurWave null, and so does a
                        // resource whose WaveFile fails IsValid(). Either way the reading ends up
                        // with no wave file rather than the one read from XML. String switch
                        // matching is exact and case-sensitive, so "Transfer1.wav" would not
                        // match.
                        switch (Measurements[i].AttachedWaveFile.WaveFileName)
                        {
                            case "transfer1.wav":
                                // When CategoryID holds text that is not a whole number,
                                // Convert.ToInt32 throws, and the whole demo restore ends as an
                                // SDTException.
                                CurWave = new WaveFile(Resources.transfer1, "transfer1.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer2.wav":
                                CurWave = new WaveFile(Resources.transfer2, "transfer2.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer3.wav":
                                CurWave = new WaveFile(Resources.transfer3, "transfer3.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer4.wav":
                                CurWave = new WaveFile(Resources.transfer4, "transfer4.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer5.wav":
                                CurWave = new WaveFile(Resources.transfer5, "transfer5.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer6.wav":
                                CurWave = new WaveFile(Resources.transfer6, "transfer6.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer7.wav":
                                CurWave = new WaveFile(Resources.transfer7, "transfer7.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer8.wav":
                                CurWave = new WaveFile(Resources.transfer8, "transfer8.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer9.wav":
                                CurWave = new WaveFile(Resources.transfer9, "transfer9.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer10.wav":
                                CurWave = new WaveFile(Resources.transfer10, "transfer10.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer11.wav":
                                CurWave = new WaveFile(Resources.transfer11, "transfer11.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer12.wav":
                                CurWave = new WaveFile(Resources.transfer12, "transfer12.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer13.wav":
                                CurWave = new WaveFile(Resources.transfer13, "transfer13.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer14.wav":
                                CurWave = new WaveFile(Resources.transfer14, "transfer14.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer15.wav":
                                CurWave = new WaveFile(Resources.transfer15, "transfer15.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer16.wav":
                                CurWave = new WaveFile(Resources.transfer16, "transfer16.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer17.wav":
                                CurWave = new WaveFile(Resources.transfer17, "transfer17.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer18.wav":
                                CurWave = new WaveFile(Resources.transfer18, "transfer18.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer19.wav":
                                CurWave = new WaveFile(Resources.transfer19, "transfer19.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer20.wav":
                                CurWave = new WaveFile(Resources.transfer20, "transfer20.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer21.wav":
                                CurWave = new WaveFile(Resources.transfer21, "transfer21.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                            case "transfer22.wav":
                                CurWave = new WaveFile(Resources.transfer22, "transfer22.wav", Convert.ToInt32(Measurements[i].CategoryID));
                                break;
                        }
                        if (CurWave != null && CurWave.IsValid())
                        {
                            Measurements[i].AttachedWaveFile = CurWave;
                        }
                        else
                        {
                            Measurements[i].AttachedWaveFile = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "AttachWaveFiles(List<Measurement.ExtendedMeasurement> Measurements)");
            }
        }

        /// <summary>
        /// Wraps a value in double quotes for a command line after deleting any double quotes
        /// inside it. This keeps the value one argument even when it contains spaces, and its own
        /// quotes cannot close the quoting early. Null becomes "". Example: my "db" name becomes
        /// "my db name".
        /// </summary>
        private static String QuoteArgument(String Value)
        {
            if (Value == null) Value = string.Empty;
            return "\"" + Value.Replace("\"", string.Empty) + "\"";
        }

        /// <summary>
        /// Set to true after a measurement or XML-data backup and after a measurement restore, and
        /// to false after a tree or XML-data restore.
        /// </summary>
        private Boolean _OnlyMeasurement = false;

        #endregion

        #endregion

        #region " Method Definitions "

        /// <summary>
        /// Checks only that some path text was given. An empty string shows a localized information
        /// box (caption z_capfilemissing, text z_msgfilemissing) and returns false. Any other text
        /// returns true, even one naming a file that does not exist. The == test compares against
        /// String.Empty, so a null path is not caught here. Every file-based backup and restore
        /// calls this before touching files.
        /// </summary>
        public Boolean ValidateData(String FilePath)
        {
            try
            {
                Boolean Ret = true;
                if (FilePath == String.Empty)
                {
                    String cap = _ResManager.GetString("z_capfilemissing", BLShared.CurrentUICulture);
                    MessageBox.Show(_ResManager.GetString("z_msgfilemissing", BLShared.CurrentUICulture), cap, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Ret = false;
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "ValidateData(string FilePath)");
            }
        }

        #endregion

        #region " Properties "

        /// <summary>
        /// Builds the summary shown after an operation by appending one "\n label - count" line per
        /// counter to _OpStat and returning the whole text. The order is measurements, alarms,
        /// events, operators, surveys, categories (label key z_msgstatmesnodes) and grease types.
        /// Text placed in _OpStat by the preceding restore comes first. Example: with 3 new alarms
        /// the alarm line reads "\n &lt;z_msgstatalarms text&gt; - 3".
        /// </summary>
        public String Statistics
        {
            get
            {
                String TrayText1 = _ResManager.GetString("z_msgstatmesurs", BLShared.CurrentUICulture);
                _OpStat += "\n " + TrayText1 + " - " + _Counter.NewMeasurements.ToString();
                String TrayText2 = _ResManager.GetString("z_msgstatalarms", BLShared.CurrentUICulture);
                String TrayText3 = _ResManager.GetString("z_msgstatevents", BLShared.CurrentUICulture);
                String TrayText4 = _ResManager.GetString("z_msgstatoperators", BLShared.CurrentUICulture);
                String TrayText5 = _ResManager.GetString("z_msgstatsurveys", BLShared.CurrentUICulture);
                String TrayText6 = _ResManager.GetString("z_msgstatmesnodes", BLShared.CurrentUICulture);
                String TrayText7 = _ResManager.GetString("z_msgstatLubricants", BLShared.CurrentUICulture);
                _OpStat += "\n " + TrayText2 + " - " + _Counter.NewAlarms.ToString();
                _OpStat += "\n " + TrayText3 + " - " + _Counter.NewEvents.ToString();
                _OpStat += "\n " + TrayText4 + " - " + _Counter.NewOperators.ToString();
                _OpStat += "\n " + TrayText5 + " - " + _Counter.NewSurveys.ToString();
                _OpStat += "\n " + TrayText6 + " - " + _Counter.NewCategories.ToString();
                _OpStat += "\n " + TrayText7 + " - " + _Counter.NewGreaseTypes.ToString();
                return _OpStat;
            }
        }

        #endregion

        #region " Tree Structure "

        /// <summary>
        /// Writes the whole tree of one database, as RetrieveEntireDatabaseForBackup returns it, to
        /// an XML file and fills the counters for the summary. The user's temperature and grease
        /// units are read first and switched to Celsius and grams for the work, so the data is
        /// retrieved under those units whatever the user has chosen. finally writes the saved units
        /// back even when writing fails. RestoreTreeStructureBackup switches to the same units
        /// before reading such a file. Returns false only when ValidateData rejects the path.
        /// </summary>
        public Boolean CreateTreeStructureBackup(Int32 DatabaseID, String FilePath)
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            String curUnit2 = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit);
            Boolean Ret = false;
            try
            {
                // GetHashCode on these enum values gives their underlying number, which is stored
                // as text in the default setting.
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, SensorBusinessLogic.GreaseUnits.g.GetHashCode().ToString());
                if (ValidateData(FilePath))
                {
                    NodeBusinessLogic datalogic = new NodeBusinessLogic();
                    TreeStructure FullTreeStru = datalogic.RetrieveEntireDatabaseForBackup(DatabaseID);
                    // The half-stroke grease amount is copied from the default settings into the
                    // database node so it travels in the file. The tree and XML-data restores
                    // write it back as both a system setting and a default setting.
                    FullTreeStru.DatabaseNode.AmountGreaseHalfStroke = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke);

                    // These counts describe what the file holds: categories, operators, surveys
                    // (SDT170Surveys plus SDT270Surveys, for example 2 + 3 = 5) and grease types.
                    // They are set with =, while NewEvents below is added to with +=, so events
                    // grow with each call on the same instance.
                    _Counter.NewCategories = FullTreeStru.CategoryList.Count;
                    _Counter.NewOperators = FullTreeStru.DatabaseNode.Operators.Count;
                    _Counter.NewSurveys = FullTreeStru.DatabaseNode.SDT170Surveys.Count + FullTreeStru.DatabaseNode.SDT270Surveys.Count;
                    _Counter.NewGreaseTypes = FullTreeStru.DatabaseNode.GreaseList.Count;
                    for (Int32 i = 0; i < FullTreeStru.TreeNodeList.Count; i++)
                    {
                        _Counter.NewEvents += FullTreeStru.TreeNodeList[i].Events.Count;
                    }
                    // One alarm can be attached to several categories, so alarms are counted once
                    // per AlarmID. For example, categories with alarms {4, 7} and {4} give
                    // AlarmIDs [4, 7] and NewAlarms 2.
                    List<Int32> AlarmIDs = new List<Int32>();
                    for (Int32 i = 0; i < FullTreeStru.CategoryList.Count; i++)
                    {
                        for (Int32 a = 0; a < FullTreeStru.CategoryList[i].AttachedAlarms.Count; a++)
                        {
                            if (AlarmIDs.IndexOf(Convert.ToInt32(FullTreeStru.CategoryList[i].AttachedAlarms[a].AlarmID)) < 0) AlarmIDs.Add(Convert.ToInt32(FullTreeStru.CategoryList[i].AttachedAlarms[a].AlarmID));
                        }
                    }                    
                    _Counter.NewAlarms = AlarmIDs.Count;        

                    // The serializer is built for the runtime type. StreamWriter(path) creates the
                    // file or overwrites an existing one. Ret becomes true only after Close has
                    // flushed the XML to disk.
                    XmlSerializer Serializer = new XmlSerializer(FullTreeStru.GetType());
                    StreamWriter TextWriter = new StreamWriter(FilePath);
                    Serializer.Serialize(TextWriter, FullTreeStru);
                    TextWriter.Close();
                    Ret = true;
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "CreateTreeStructureBackup(int DatabaseID, string FilePath)");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, curUnit2);
            }
        }

        /// <summary>
        /// Works like the tree backup but for the demo data set. It calls
        /// RetrieveEntireDatabaseForBackup with a second argument of true, switches only the
        /// temperature unit to Celsius (the grease unit stays as the user has it), and updates no
        /// counters. The wave data of ultrasound and acoustic extended readings is cleared before
        /// writing. RestoreDemodataTreeStructureBackup later rebuilds the audio from resources
        /// through AttachWaveFiles, matching on each wave file's name.
        /// </summary>
        public Boolean CreateDemodataTreeStructureBackup(Int32 DatabaseID, String FilePath)
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            Boolean Ret = false;
            try
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                if (ValidateData(FilePath))
                {
                    NodeBusinessLogic datalogic = new NodeBusinessLogic();
                    TreeStructure FullTreeStru = datalogic.RetrieveEntireDatabaseForBackup(DatabaseID, true);
                    // Two loops, one per extended reading list. Readings without a wave file are
                    // skipped.
                    for (Int32 i = 0; i < FullTreeStru.Measurements.UltrasoundExtendedMeasurements.Count; i++)
                    {
                        if (FullTreeStru.Measurements.UltrasoundExtendedMeasurements[i].AttachedWaveFile != null) FullTreeStru.Measurements.UltrasoundExtendedMeasurements[i].AttachedWaveFile.ClearWaveData();
                    }
                    for (Int32 i = 0; i < FullTreeStru.Measurements.AcousticExtendedMeasurements.Count; i++)
                    {
                        if (FullTreeStru.Measurements.AcousticExtendedMeasurements[i].AttachedWaveFile != null) FullTreeStru.Measurements.AcousticExtendedMeasurements[i].AttachedWaveFile.ClearWaveData();
                    }
                    XmlSerializer Serializer = new XmlSerializer(FullTreeStru.GetType());
                    StreamWriter TextWriter = new StreamWriter(FilePath);
                    Serializer.Serialize(TextWriter, FullTreeStru);
                    TextWriter.Close();
                    Ret = true;
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "CreateDemodataTreeStructureBackup(int DatabaseID, string FilePath)");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
            }
        }

        /// <summary>
        /// Writes the readings of the given categories within a date range as a MeasureList XML
        /// file, with units switched to Celsius and grams as in the tree backup. Only
        /// NewMeasurements is set. The file holds no tree, so restoring it with
        /// RestoreMeasurementsBackup needs categories with the same IDs to exist.
        /// </summary>
        public Boolean CreateMeasurementBackup(List<MeasurementNode> Categories, String FilePath, DateTime fromDate, DateTime toDate)
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            String curUnit2 = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit);
            Boolean Ret = false;
            string sqlQry = string.Empty;
            // SQL text appended to each retrieval query. It keeps readings whose calendar date,
            // with the time dropped, lies from fromDate to toDate inclusive, and orders them by
            // time. Dates are formatted yyyy-MM-dd with the invariant culture, so the text does
            // not change with the user's locale. A toDate at 09:00 still includes readings taken
            // later that day, because only the date parts are compared.
            sqlQry = "and date(mes_datetime) >='" + fromDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "' and date(mes_datetime) <= '" + toDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "' order by mes_datetime";
            try
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, SensorBusinessLogic.GreaseUnits.g.GetHashCode().ToString());
                if (ValidateData(FilePath))
                {
                    MeasurementBusinessLogic datalogic;
                    // Each category must have CategoryDetail.CategorySensor filled in. Its
                    // SensorGroupType chooses both the retrieval method and the MeasureList list
                    // that receives the readings. A group with no case adds nothing for that
                    // category.
                    List<MeasurementNode> _LstCats = Categories;

                    MeasureList MeasList = new MeasureList();
                    for (Int32 c = 0; c < _LstCats.Count; c++)
                    {
                        datalogic = new MeasurementBusinessLogic(Convert.ToInt32(_LstCats[c].NodeID));
                        switch (_LstCats[c].CategoryDetail.CategorySensor.SensorGroupType)
                        {
                            case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                                MeasList.UltrasoundBasicMeasurements.AddRange(datalogic.RetrieveUltrasoundBasicMeasurements(true, false, sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                                MeasList.AccelerometerStaticMeasurements.AddRange(datalogic.RetrieveAcceleroStaticMeasurements(true, false, sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Ultrasound_Extended:
                                MeasList.UltrasoundExtendedMeasurements.AddRange(datalogic.RetrieveUltrasoundExtendedMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Accelerometer_Extended:
                                MeasList.AccelerometerDynamicMeasurements.AddRange(datalogic.RetrieveAcceleroDynamicMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                                MeasList.AcousticBasicMeasurements.AddRange(datalogic.RetrieveAcousticBasicMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                                MeasList.HumidityMeasurements.AddRange(datalogic.RetrieveHumidityMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Acoustic_Extended:
                                MeasList.AcousticExtendedMeasurements.AddRange(datalogic.RetrieveAcousticExtendedMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.RPM:
                                MeasList.RPMMeasurements.AddRange(datalogic.RetrieveRPMMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Tempreture:
                                MeasList.TempretureMeasurements.AddRange(datalogic.RetrieveTemperatureMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.MassFlow:
                                MeasList.MassFlowMeasurements.AddRange(datalogic.RetrieveMassFlowMeasurements(sqlQry));
                                break;
                        }
                    }
                    // Sum of all ten lists; for example, 10 basic ultrasound and 5 humidity
                    // readings give 15. It is set with =, so it reflects this file only.
                    _Counter.NewMeasurements = MeasList.UltrasoundBasicMeasurements.Count + MeasList.UltrasoundExtendedMeasurements.Count
                                                + MeasList.AcousticBasicMeasurements.Count + MeasList.AcousticExtendedMeasurements.Count
                                                + MeasList.RPMMeasurements.Count + MeasList.TempretureMeasurements.Count
                                                + MeasList.MassFlowMeasurements.Count + MeasList.AccelerometerStaticMeasurements.Count
                                                + MeasList.AccelerometerDynamicMeasurements.Count + MeasList.HumidityMeasurements.Count;

                    // The root element is a MeasureList, which is the type
                    // RestoreMeasurementsBackup deserializes.
                    XmlSerializer Serializer = new XmlSerializer(MeasList.GetType());
                    StreamWriter TextWriter = new StreamWriter(FilePath);
                    Serializer.Serialize(TextWriter, MeasList);
                    TextWriter.Close();
                    _OnlyMeasurement = true;
                    Ret = true;
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "CreateMeasurementBackup(List<Node.Category> Categories, string FilePath)");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, curUnit2);
            }
        }
        
        /// <summary>
        /// Writes the tree and the readings into one XMLData file. It takes the whole tree of
        /// DatabaseID, counted as in CreateTreeStructureBackup, plus the readings in the date range
        /// from the categories the caller passes. Those categories are not derived from DatabaseID
        /// here. RestoreXMLDataBackup reads this format.
        /// </summary>
        public Boolean CreateXMLDataBackup(Int32 DatabaseID, List<MeasurementNode> Categories, String FilePath, DateTime fromDate, DateTime toDate)
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            String curUnit2 = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit);
            XMLData XmlDat = new XMLData();
            Boolean Ret = false;
            try
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, SensorBusinessLogic.GreaseUnits.g.GetHashCode().ToString());
                if (ValidateData(FilePath))
                {
                    NodeBusinessLogic datalogic = new NodeBusinessLogic();
                    TreeStructure FullTreeStru = datalogic.RetrieveEntireDatabaseForBackup(DatabaseID);
                    FullTreeStru.DatabaseNode.AmountGreaseHalfStroke = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke);

                    _Counter.NewCategories = FullTreeStru.CategoryList.Count;
                    _Counter.NewOperators = FullTreeStru.DatabaseNode.Operators.Count;
                    _Counter.NewSurveys = FullTreeStru.DatabaseNode.SDT170Surveys.Count + FullTreeStru.DatabaseNode.SDT270Surveys.Count;
                    _Counter.NewGreaseTypes = FullTreeStru.DatabaseNode.GreaseList.Count;
                    for (Int32 i = 0; i < FullTreeStru.TreeNodeList.Count; i++)
                    {
                        _Counter.NewEvents += FullTreeStru.TreeNodeList[i].Events.Count;
                    }
                    List<Int32> AlarmIDs = new List<Int32>();
                    for (Int32 i = 0; i < FullTreeStru.CategoryList.Count; i++)
                    {
                        for (Int32 a = 0; a < FullTreeStru.CategoryList[i].AttachedAlarms.Count; a++)
                        {
                            if (AlarmIDs.IndexOf(Convert.ToInt32(FullTreeStru.CategoryList[i].AttachedAlarms[a].AlarmID)) < 0) AlarmIDs.Add(Convert.ToInt32(FullTreeStru.CategoryList[i].AttachedAlarms[a].AlarmID));
                        }
                    }
                    _Counter.NewAlarms = AlarmIDs.Count;                  
                    // The tree is stored in XmlDat first, and the readings are gathered after it.
                    // The file is written only once both parts are in place.
                    XmlDat.TreeStructure = FullTreeStru;

                    string sqlQry = string.Empty;
                    // Same inclusive, date-only filter as in CreateMeasurementBackup, built with
                    // the invariant culture.
                    sqlQry = "and date(mes_datetime) >='" + fromDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "' and date(mes_datetime) <= '" + toDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "' order by mes_datetime";

                    MeasurementBusinessLogic measureLogic;
                    List<MeasurementNode> _LstCats = Categories;

                    MeasureList MeasList = new MeasureList();
                    for (Int32 c = 0; c < _LstCats.Count; c++)
                    {
                        measureLogic = new MeasurementBusinessLogic(Convert.ToInt32(_LstCats[c].NodeID));
                        // Same mapping from sensor group to MeasureList list as the measurement
                        // backup. A category without CategoryDetail.CategorySensor throws here and
                        // ends the backup as an SDTException.
                        switch (_LstCats[c].CategoryDetail.CategorySensor.SensorGroupType)
                        {
                            case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                                MeasList.UltrasoundBasicMeasurements.AddRange(measureLogic.RetrieveUltrasoundBasicMeasurements(true, false, sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                                MeasList.AccelerometerStaticMeasurements.AddRange(measureLogic.RetrieveAcceleroStaticMeasurements(true, false, sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Ultrasound_Extended:
                                MeasList.UltrasoundExtendedMeasurements.AddRange(measureLogic.RetrieveUltrasoundExtendedMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Accelerometer_Extended:
                                MeasList.AccelerometerDynamicMeasurements.AddRange(measureLogic.RetrieveAcceleroDynamicMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                                MeasList.AcousticBasicMeasurements.AddRange(measureLogic.RetrieveAcousticBasicMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                                MeasList.HumidityMeasurements.AddRange(measureLogic.RetrieveHumidityMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Acoustic_Extended:
                                MeasList.AcousticExtendedMeasurements.AddRange(measureLogic.RetrieveAcousticExtendedMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.RPM:
                                MeasList.RPMMeasurements.AddRange(measureLogic.RetrieveRPMMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Tempreture:
                                MeasList.TempretureMeasurements.AddRange(measureLogic.RetrieveTemperatureMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.MassFlow:
                                MeasList.MassFlowMeasurements.AddRange(measureLogic.RetrieveMassFlowMeasurements(sqlQry));
                                break;
                        }
                    }
                    _Counter.NewMeasurements = MeasList.UltrasoundBasicMeasurements.Count + MeasList.UltrasoundExtendedMeasurements.Count
                                                + MeasList.AcousticBasicMeasurements.Count + MeasList.AcousticExtendedMeasurements.Count
                                                + MeasList.RPMMeasurements.Count + MeasList.TempretureMeasurements.Count
                                                + MeasList.MassFlowMeasurements.Count + MeasList.AccelerometerStaticMeasurements.Count
                                                + MeasList.AccelerometerDynamicMeasurements.Count + MeasList.HumidityMeasurements.Count;
                    // The reading count, summed over all ten lists as in the measurement backup,
                    // is taken before the list is stored in XmlDat.
                    XmlDat.MeasureList = MeasList;

                    XmlSerializer Serializer = new XmlSerializer(XmlDat.GetType());
                    StreamWriter TextWriter = new StreamWriter(FilePath);
                    Serializer.Serialize(TextWriter, XmlDat);
                    TextWriter.Close();
                    _OnlyMeasurement = true;
                    Ret = true;
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "CreateXMLDataBackup(int DatabaseID, List<Node.MeasurementNode> Categories, string FilePath, DateTime fromDate, DateTime toDate)");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, curUnit2);
            }
        }

        /// <summary>
        /// Same as the overload above, except that the categories come from RetrieveAllCategories
        /// for DatabaseID. The file therefore holds every reading of that database in the date
        /// range.
        /// </summary>
        public Boolean CreateXMLDataBackup(Int32 DatabaseID, String FilePath, DateTime fromDate, DateTime toDate)
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            String curUnit2 = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit);
            XMLData XmlDat = new XMLData();
            Boolean Ret = false;
            try
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, SensorBusinessLogic.GreaseUnits.g.GetHashCode().ToString());
                if (ValidateData(FilePath))
                {
                    NodeBusinessLogic datalogic = new NodeBusinessLogic();
                    TreeStructure FullTreeStru = datalogic.RetrieveEntireDatabaseForBackup(DatabaseID);
                    FullTreeStru.DatabaseNode.AmountGreaseHalfStroke = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke);
                    _Counter.NewCategories = FullTreeStru.CategoryList.Count;
                    _Counter.NewOperators = FullTreeStru.DatabaseNode.Operators.Count;
                    _Counter.NewSurveys = FullTreeStru.DatabaseNode.SDT170Surveys.Count + FullTreeStru.DatabaseNode.SDT270Surveys.Count;
                    _Counter.NewGreaseTypes = FullTreeStru.DatabaseNode.GreaseList.Count;
                    for (Int32 i = 0; i < FullTreeStru.TreeNodeList.Count; i++)
                    {
                        _Counter.NewEvents += FullTreeStru.TreeNodeList[i].Events.Count;
                    }
                    List<Int32> AlarmIDs = new List<Int32>();
                    for (Int32 i = 0; i < FullTreeStru.CategoryList.Count; i++)
                    {
                        for (Int32 a = 0; a < FullTreeStru.CategoryList[i].AttachedAlarms.Count; a++)
                        {
                            if (AlarmIDs.IndexOf(Convert.ToInt32(FullTreeStru.CategoryList[i].AttachedAlarms[a].AlarmID)) < 0) AlarmIDs.Add(Convert.ToInt32(FullTreeStru.CategoryList[i].AttachedAlarms[a].AlarmID));
                        }
                    }
                    _Counter.NewAlarms = AlarmIDs.Count;
                    XmlDat.TreeStructure = FullTreeStru;

                    string sqlQry = string.Empty;
                    sqlQry = "and date(mes_datetime) >='" + fromDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "' and date(mes_datetime) <= '" + toDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "' order by mes_datetime";

                    MeasurementBusinessLogic measureLogic;
                    // Reuses the NodeBusinessLogic that loaded the tree, asking it for all
                    // categories of the same database with a second argument of false, as
                    // CreateMeasurementBackup(Int32, ...) also does.
                    List<MeasurementNode> _LstCats = datalogic.RetrieveAllCategories(DatabaseID,false);

                    MeasureList MeasList = new MeasureList();
                    for (Int32 c = 0; c < _LstCats.Count; c++)
                    {
                        measureLogic = new MeasurementBusinessLogic(Convert.ToInt32(_LstCats[c].NodeID));
                        switch (_LstCats[c].CategoryDetail.CategorySensor.SensorGroupType)
                        {
                            case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                                MeasList.UltrasoundBasicMeasurements.AddRange(measureLogic.RetrieveUltrasoundBasicMeasurements(true, false, sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                                MeasList.AccelerometerStaticMeasurements.AddRange(measureLogic.RetrieveAcceleroStaticMeasurements(true, false, sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Ultrasound_Extended:
                                MeasList.UltrasoundExtendedMeasurements.AddRange(measureLogic.RetrieveUltrasoundExtendedMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Accelerometer_Extended:
                                MeasList.AccelerometerDynamicMeasurements.AddRange(measureLogic.RetrieveAcceleroDynamicMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                                MeasList.AcousticBasicMeasurements.AddRange(measureLogic.RetrieveAcousticBasicMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                                MeasList.HumidityMeasurements.AddRange(measureLogic.RetrieveHumidityMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Acoustic_Extended:
                                MeasList.AcousticExtendedMeasurements.AddRange(measureLogic.RetrieveAcousticExtendedMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.RPM:
                                MeasList.RPMMeasurements.AddRange(measureLogic.RetrieveRPMMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.Tempreture:
                                MeasList.TempretureMeasurements.AddRange(measureLogic.RetrieveTemperatureMeasurements(sqlQry));
                                break;
                            case SensorBusinessLogic.SensorGroups.MassFlow:
                                MeasList.MassFlowMeasurements.AddRange(measureLogic.RetrieveMassFlowMeasurements(sqlQry));
                                break;
                        }
                    }
                    _Counter.NewMeasurements = MeasList.UltrasoundBasicMeasurements.Count + MeasList.UltrasoundExtendedMeasurements.Count
                                                + MeasList.AcousticBasicMeasurements.Count + MeasList.AcousticExtendedMeasurements.Count
                                                + MeasList.RPMMeasurements.Count + MeasList.TempretureMeasurements.Count
                                                + MeasList.MassFlowMeasurements.Count + MeasList.AccelerometerStaticMeasurements.Count
                                                + MeasList.AccelerometerDynamicMeasurements.Count + MeasList.HumidityMeasurements.Count;
                    XmlDat.MeasureList = MeasList;

                    XmlSerializer Serializer = new XmlSerializer(XmlDat.GetType());
                    StreamWriter TextWriter = new StreamWriter(FilePath);
                    Serializer.Serialize(TextWriter, XmlDat);
                    TextWriter.Close();
                    _OnlyMeasurement = true;
                    Ret = true;
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "CreateXMLDataBackup(int DatabaseID, string FilePath, DateTime fromDate, DateTime toDate)");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, curUnit2);
            }
        }

        /// <summary>
        /// Loads every category of DatabaseID and hands them to the list overload. The path is
        /// checked first, so a blank path stops before categories are loaded. The list overload
        /// checks it again, which passes silently for a non-empty path.
        /// </summary>
        public Boolean CreateMeasurementBackup(Int32 DatabaseID, String FilePath, DateTime fromDate, DateTime toDate)
        {
            try
            {
                if (!ValidateData(FilePath)) return false;
                NodeBusinessLogic nodal = new NodeBusinessLogic();
                List<MeasurementNode> Categories = nodal.RetrieveAllCategories(DatabaseID,false);
                return CreateMeasurementBackup(Categories, FilePath, fromDate, toDate);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "CreateMeasurementBackup(int DatabaseID, string FilePath)");
            }
        }

        /// <summary>
        /// Reads a tree backup file and hands it to NodeBusinessLogic.RestoreDatabaseBackup without
        /// readings, under Celsius and gram units that finally puts back. Returns false for a blank
        /// path or a file with no DatabaseNode; otherwise it returns whatever RestoreDatabaseBackup
        /// reports. A missing file or one that is not a TreeStructure document throws from
        /// FileStream or Deserialize and comes back as SDTException.
        /// </summary>
        public Boolean RestoreTreeStructureBackup(String FilePath)
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            String curUnit2 = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit);
            Boolean Ret = false;
            try
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, SensorBusinessLogic.GreaseUnits.g.GetHashCode().ToString());
                if (ValidateData(FilePath))
                {
                    // The new instance only supplies the type for the serializer; it is replaced
                    // by the deserialized object.
                    TreeStructure TheStructure = new TreeStructure();
                    //Create the stream for de-serializing
                    Stream SchemaStream = null;
                    XmlSerializer Se = new XmlSerializer(TheStructure.GetType());
                    // FileMode.Open requires the file to exist. The stream is closed before the
                    // database work starts.
                    SchemaStream = new FileStream(FilePath, FileMode.Open);
                    TheStructure = (TreeStructure)Se.Deserialize(SchemaStream);
                    SchemaStream.Close();
                    if (TheStructure.DatabaseNode != null)
                    {
                        NodeBusinessLogic datalogic = new NodeBusinessLogic();
                        DatabaseNode RestoreDB = TheStructure.DatabaseNode;
                        // The grease half-stroke amount carried in the file is written back both
                        // as a system setting and as a default setting before the tree is
                        // restored.
                        SysConfig cure = new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings,
                            SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke,
                            RestoreDB.AmountGreaseHalfStroke);
                        sysconf.UpdateSystemSetting(cure);
                        sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke, RestoreDB.AmountGreaseHalfStroke);
                        String grsStringN = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke);
                        // ConstructTree links the flat TreeNodeList and CategoryList entries under
                        // RestoreDB before RestoreDatabaseBackup receives it. The null fourth
                        // argument means no readings are passed.
                        ConstructTree(RestoreDB, TheStructure);
                        Ret = datalogic.RestoreDatabaseBackup(RestoreDB, false, false, null, _Counter);
                        // When the restore reports deleted nodes, _OpStat is started afresh with
                        // the deleted-nodes heading and their names; otherwise it keeps its
                        // earlier text. The "inserted new" heading is appended in both cases, and
                        // Statistics later appends the counts beneath it.
                        if (_Counter.DeletedNodeNames != string.Empty)
                        {
                            String TrayTextD = _ResManager.GetString("z_msgdeletednodes", BLShared.CurrentUICulture);
                            _OpStat = "\n " + TrayTextD + " \n";
                            _OpStat += "\n" + _Counter.DeletedNodeNames + "\n";
                        }
                        String TrayTextI = _ResManager.GetString("z_msginsertednew", BLShared.CurrentUICulture);
                        _OpStat += "\n " + TrayTextI + " \n";
                        _OnlyMeasurement = false;
                    }
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreTreeStructureBackup(string FilePath)");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, curUnit2);
            }
        }

        /// <summary>
        /// Follows the same steps as the tree restore, but reads an XMLData file. The tree comes
        /// from its TreeStructure part, and its MeasureList is passed to RestoreDatabaseBackup so
        /// the readings are restored together with the tree. The status text and _OnlyMeasurement
        /// are set as in the tree restore.
        /// </summary>
        public Boolean RestoreXMLDataBackup(String FilePath)
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            String curUnit2 = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit);
            Boolean Ret = false;
            try
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, SensorBusinessLogic.GreaseUnits.g.GetHashCode().ToString());
                if (ValidateData(FilePath))
                {
                    XMLData XmlDat = new XMLData();
                    //Create the stream for de-serializing
                    Stream SchemaStream = null;
                    XmlSerializer Se = new XmlSerializer(XmlDat.GetType());
                    SchemaStream = new FileStream(FilePath, FileMode.Open);
                    XmlDat = (XMLData)Se.Deserialize(SchemaStream);
                    SchemaStream.Close();
                    // The TreeStructure part has no null check of its own, so a file without it
                    // throws here and surfaces as SDTException.
                    if (XmlDat.TreeStructure.DatabaseNode != null)
                    {
                        NodeBusinessLogic datalogic = new NodeBusinessLogic();
                        DatabaseNode RestoreDB = XmlDat.TreeStructure.DatabaseNode;

                        SysConfig cure = new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings,
                            SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke,
                            RestoreDB.AmountGreaseHalfStroke);
                        sysconf.UpdateSystemSetting(cure);
                        sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke, RestoreDB.AmountGreaseHalfStroke);

                        String grsStringN = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke);
                        ConstructTree(RestoreDB, XmlDat.TreeStructure);
                        // Unlike the tree restore, the fourth argument carries the file's
                        // readings. The counters and DeletedNodeNames are read from _Counter
                        // afterwards.
                        Ret = datalogic.RestoreDatabaseBackup(RestoreDB, false, false, XmlDat.MeasureList, _Counter);
                        if (_Counter.DeletedNodeNames != string.Empty)
                        {
                            String TrayTextD = _ResManager.GetString("z_msgdeletednodes", BLShared.CurrentUICulture);
                            _OpStat = "\n " + TrayTextD + " \n";
                            _OpStat += "\n" + _Counter.DeletedNodeNames + "\n";
                        }
                        String TrayTextI = _ResManager.GetString("z_msginsertednew", BLShared.CurrentUICulture);
                        _OpStat += "\n " + TrayTextI + " \n";
                        _OnlyMeasurement = false;
                    }
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreTreeStructureBackup(string FilePath)");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, curUnit2);
            }
        }

        /// <summary>
        /// Restores the built-in demo data set from the demodata resource bytes rather than a file,
        /// so there is no path check. The database is always given the name
        /// BLShared.DemoDatabaseName. If a database with that name already exists, its NodeID is
        /// taken over and RestoreDatabaseBackup is told so through its second argument. Only the
        /// temperature unit is switched, matching CreateDemodataTreeStructureBackup. Returns false
        /// when the resource holds no DatabaseNode.
        /// </summary>
        public Boolean RestoreDemodataTreeStructureBackup()
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            Boolean Ret = false;
            try
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                TreeStructure TheStructure = new TreeStructure();
                Stream SchemaStream = null;
                XmlSerializer Se = new XmlSerializer(TheStructure.GetType());
                // The resource bytes are read through a MemoryStream, so no file is involved.
                SchemaStream = new MemoryStream(Resources.demodata);
                TheStructure = (TreeStructure)Se.Deserialize(SchemaStream);
                SchemaStream.Close();
                if (TheStructure.DatabaseNode != null)
                {
                    NodeBusinessLogic datalogic = new NodeBusinessLogic();
                    DatabaseNode RestoreDB = TheStructure.DatabaseNode;
                    // The name is forced before the existence check below, so that check always
                    // looks for the demo database name.
                    if (RestoreDB.NodeName != BLShared.DemoDatabaseName) RestoreDB.NodeName = BLShared.DemoDatabaseName;
                    ConstructTree(RestoreDB, TheStructure);
                    // Wave audio is reattached from resources before the restore, so the extended
                    // readings handed to RestoreDatabaseBackup carry WaveFile objects built from
                    // those bytes.
                    if (TheStructure.Measurements != null)
                    {
                        AttachWaveFiles(TheStructure.Measurements.UltrasoundExtendedMeasurements);
                        AttachWaveFiles(TheStructure.Measurements.AcousticExtendedMeasurements);
                    }
                    Boolean DBExists = false;
                    // Both calls look the database up by name. If RetrieveDatabase returns null,
                    // the node keeps the ID read from the resource, but DBExists is still true.
                    if (datalogic.IsDatabaseExists(RestoreDB.NodeName))
                    {
                        DatabaseNode existDB = datalogic.RetrieveDatabase(RestoreDB.NodeName);
                       
                        if (existDB != null)
                        {
                            RestoreDB.NodeID = existDB.NodeID;                            
                        }
                        DBExists = true;
                    }
                    Ret = datalogic.RestoreDatabaseBackup(RestoreDB, DBExists, true, TheStructure.Measurements, _Counter);
                }
                return Ret;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreDemodataTreeStructureBackup()");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
            }
        }

        /// <summary>
        /// Restores a MeasureList file into the existing tree: each reading goes to the category
        /// whose ID it carries, all inside one database transaction. After the commit, the units
        /// are put back and measurement views and alarms are refreshed once per category that
        /// received readings. Returns true once the file deserializes, even when some readings
        /// could not be placed; those are only logged.
        /// </summary>
        public Boolean RestoreMeasurementsBackup(String FilePath)
        {
            SysConfigBusinessLogic sysconf = new SysConfigBusinessLogic();
            String curUnit = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            String curUnit2 = sysconf.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit);
            Boolean Ret = false;
           
            try
            {
               
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, SensorBusinessLogic.TemparetureUnits.Celcius.GetHashCode().ToString());
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, SensorBusinessLogic.GreaseUnits.g.GetHashCode().ToString());
                if (ValidateData(FilePath))
                {
                    MeasureList MeasBackup = new MeasureList();
                    Stream SchemaStream = null;
                    // As in the other restores, the fresh MeasureList only supplies the
                    // serializer's type.
                    XmlSerializer Se = new XmlSerializer(MeasBackup.GetType());
                    SchemaStream = new FileStream(FilePath, FileMode.Open);
                    MeasBackup = (MeasureList)Se.Deserialize(SchemaStream);
                    SchemaStream.Close();
                    if (MeasBackup != null)
                    {
                        // Every insert from the first list to the last runs in this one
                        // transaction. An exception in any list sends control to the catch, whose
                        // rollback undoes all readings inserted so far in this call.
                        DAShared.GetDatabase().BeginTransaction();
                        // Cleared so that only categories touched by this run are refreshed
                        // afterwards.
                        _ResMeasCatIDs.Clear();
                        // Each call resolves to the overload for its list's element type. Readings
                        // are restored list by list in this order.
                        RestoreMeasurements(MeasBackup.UltrasoundBasicMeasurements);
                        RestoreMeasurements(MeasBackup.UltrasoundExtendedMeasurements);
                        RestoreMeasurements(MeasBackup.AccelerometerStaticMeasurements);
                        RestoreMeasurements(MeasBackup.AccelerometerDynamicMeasurements);
                        RestoreMeasurements(MeasBackup.AcousticBasicMeasurements);
                        RestoreMeasurements(MeasBackup.AcousticExtendedMeasurements);
                        RestoreMeasurements(MeasBackup.HumidityMeasurements);
                        RestoreMeasurements(MeasBackup.TempretureMeasurements);
                        RestoreMeasurements(MeasBackup.RPMMeasurements);
                        RestoreMeasurements(MeasBackup.MassFlowMeasurements);
                        DAShared.GetDatabase().CommitTransaction();
                        // The user's units are put back before the refresh calls, so those run
                        // with the user's units. finally writes the same values again.
                        sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
                        sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, curUnit2);
                        // All views are refreshed before any alarm is, and both run after the
                        // commit.
                        for (Int32 i = 0; i < _ResMeasCatIDs.Count; i++)
                        {
                            MeasurementBusinessLogic.RefershMeasurementViews(Convert.ToInt32(_ResMeasCatIDs[i]));
                        }
                        for (Int32 i = 0; i < _ResMeasCatIDs.Count; i++)
                        {
                            NodeBusinessLogic.RefreshAlarm(Convert.ToInt32(_ResMeasCatIDs[i]));
                        }
                        String TrayTextI = _ResManager.GetString("z_msginsertednew", BLShared.CurrentUICulture);
                        // _OpStat is replaced rather than appended to, so text from earlier runs
                        // on this instance is dropped.
                        _OpStat = "\n " + TrayTextI + " \n";
                        _OnlyMeasurement = true;
                        Ret = true;
                    }
                }                
                return Ret;
            }
            catch (Exception ex)
            {
                // Undoes what this call inserted before the error is rethrown.
                DAShared.GetDatabase().RollBackTransaction();
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreMeasurementsBackup(string FilePath)");
            }
            finally
            {
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, curUnit);
                sysconf.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.GreaseUnit, curUnit2);
                // The connection is closed on every path, after the units are put back.
                DAShared.GetDatabase().CloseConnection();
            }
        }

        /// <summary>
        /// Method to create database backup.
        /// </summary>
        /// <param name="FilePath">file path</param>
        /// <param name="SchemaName">schema name</param>
        /// <param name="_Process">process object</param>
        public void CreateEntireDatabaseBackup(String FilePath, String SchemaName, Process _Process)
        {
            String Arguments = string.Empty;
            String tmpFile = string.Empty;
            DBConnection Conn = null;
            try
            {
                // When no connection settings are available, the method returns without running
                // anything or reporting it.
                Conn = DAShared.ConnectionSettings;
                if (Conn != null)
                {
                    tmpFile = QuoteArgument(FilePath);

                    // pg_dump options: -F c writes the custom archive format that pg_restore (used
                    // by RestoreEntireDatabase) reads; -v sends progress to standard error, which
                    // RunTool logs; -f names the output file; -n, added only when a schema name is
                    // given, limits the dump to that schema. The database name comes last as the
                    // positional argument. Example with host db1, port 5432, user app, file
                    // out.dump and no schema: -h "db1" -p 5432 -U "app" -F c -v -f "out.dump"
                    // "dbname".
                    Arguments = ConnectionArguments(Conn) + " -F c -v -f " + tmpFile;
                    if (SchemaName != string.Empty)
                        Arguments += " -n " + QuoteArgument(SchemaName);
                    Arguments += " " + QuoteArgument(Conn.Database);

                    // RunTool waits for the dump to finish and throws on a non-zero exit code.
                    // That exception is wrapped again here with this method's name.
                    RunTool(_Process, "pg_dump", Arguments, Conn, "database backup");
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "CreateEntireDatabaseBackup(string FilePath)");
            }
        }

        /// <summary>
        /// Method to Restore Entire DataBase.
        /// </summary>
        /// <param name="FilePath">file path</param>
        /// <param name="_Process">process object</param>
        public void RestoreEntireDatabase(String FilePath, Process _Process)
        {
            String Arguments = string.Empty;
            DBConnection Conn = null;
            try
            {
                Conn = DAShared.ConnectionSettings;
                // As in the backup, missing connection settings mean nothing runs.
                if (Conn != null)
                {
                    // "-c" drops existing objects before recreating them from the archive
                    // ("--if-exists" keeps that quiet for the ones that are not there), and "-d"
                    // names the database that receives them. The host, port and user come from
                    // the same connection settings the application uses.
                    Arguments = ConnectionArguments(Conn) + " -c --if-exists -d " + QuoteArgument(Conn.Database) + " -v " + QuoteArgument(FilePath);

                    // Blocks until pg_restore exits. A non-zero exit code becomes an SDTException
                    // carrying the tool's error output.
                    RunTool(_Process, "pg_restore", Arguments, Conn, "database restore");
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "BacResBusinessLogic", "RestoreEntireDatabase(string FilePath)");
            }
        }

        /// <summary>
        /// Builds the connection part shared by both command lines, starting with a space. For
        /// example, host db1, port 5432 and user app give -h "db1" -p 5432 -U "app". The password
        /// is not part of it; RunTool passes it through the environment, so it does not appear
        /// among the arguments.
        /// </summary>
        private static String ConnectionArguments(DBConnection Conn)
        {
            return " -h " + QuoteArgument(Conn.ServerHost) + " -p " + Conn.Port.ToString() + " -U " + QuoteArgument(Conn.UserName);
        }

        /// <summary>
        /// Runs one of the PostgreSQL tools, from the folder the PgToolsFolder setting names or
        /// else from the PATH, and waits for it. The password goes to the tool alone, through its
        /// environment, so it never stops to ask for one. Its verbose output is logged; an exit
        /// code other than 0 throws with that output.
        /// </summary>
        private static void RunTool(Process _Process, String Tool, String Arguments, DBConnection Conn, String What)
        {
            // PgToolsFolder is read from the application's configuration file. When it is missing
            // or empty, only the bare tool name is given and the system's executable search
            // resolves it.
            String Folder = System.Configuration.ConfigurationManager.AppSettings["PgToolsFolder"];
            _Process.StartInfo.FileName = String.IsNullOrEmpty(Folder) ? Tool : Path.Combine(Folder, Tool);
            _Process.StartInfo.Arguments = Arguments;
            // Redirecting standard error and setting environment variables both require
            // UseShellExecute to be false. Standard output is not redirected; the tools write
            // their data to the files named in the arguments.
            _Process.StartInfo.RedirectStandardError = true;
            _Process.StartInfo.UseShellExecute = false;
            _Process.StartInfo.CreateNoWindow = true;
            _Process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // PGPASSWORD is the environment variable the PostgreSQL client tools read for the
            // password. Setting it on StartInfo affects only the started process, not this one.
            _Process.StartInfo.EnvironmentVariables["PGPASSWORD"] = Conn.Password;
            _Process.Start();

            // ReadToEnd blocks until the tool closes its standard error stream, which happens
            // when it exits.
            string error = _Process.StandardError.ReadToEnd();
            // Standard error is read to the end before WaitForExit, so the tool cannot stall on a
            // full error pipe while this thread waits for it to exit. WaitForExit then makes
            // ExitCode available.
            _Process.WaitForExit();
            Log.Instance.LogMsg("Received from " + What + " - " + error, Log.Level.Verbose);
            // Only the exit code decides success. Verbose output on standard error is normal and
            // is logged either way.
            if (_Process.ExitCode != 0)
            {
                throw new SDTException(Tool + " exited with code " + _Process.ExitCode + ": " + error, "BacResBusinessLogic", "RunTool()");
            }
        }

        #endregion
    }
}
