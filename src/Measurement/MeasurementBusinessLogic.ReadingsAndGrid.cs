/*
 * Serves the readings of one measurement point. The constructor binds each instance to a category
 * ID and a sensor group, and most instance methods pass that pair to MeasurementDataAccess, which
 * does the database work. The sensor group picks the data-access call, and so the reading class,
 * through a switch over the ten groups in BuildMeasurementView and RetrieveMeasurements. The
 * static grid methods share one row cache: RetrieveMeasurementViews builds a row on first request,
 * RefershMeasurementViews rebuilds only rows already cached, and ResetMeasurementViews empties it.
 * The other static helpers create a short-lived instance for each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Node;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.Views.Measurement;

namespace UltraWave_Suite.Measurement
{
    /// <summary>
    /// The public part of the measurement logic: the readings of one measurement point (the
    /// category given at construction), the rows of the measurement grid, the values the alarm
    /// checks need, saving and restoring readings, wave files and unit conversions.
    /// </summary>
    public partial class MeasurementBusinessLogic
    {
        #region Fields

        /// <summary>
        /// Created by the parameterless constructor, to which every other constructor chains, so
        /// construction always sets it.
        /// </summary>
        private MeasurementDataAccess _DataAccess;
        /// <summary>
        /// _CategoryID and _SensorGroup are set at construction and pick the point and the table
        /// for the instance methods. The constructor that takes only a group leaves _CategoryID at
        /// its default of 0.
        /// </summary>
        private int _CategoryID;
        private SensorBusinessLogic.SensorGroups _SensorGroup;

        private static ResourceManager _ResManagerAlarmStrings = new ResourceManager("UltraWave_Suite.Alarm.AlarmStrings", typeof(MeasurementBusinessLogic).Assembly);

        /// <summary>
        /// The grid rows already built, one per measurement point, by category ID.
        /// </summary>
        private static Dictionary<int, BasicMeasureView> _MeasurementViews = new Dictionary<int, BasicMeasureView>();

        #endregion

        #region Constructors

        public MeasurementBusinessLogic()
        {
            _DataAccess = new MeasurementDataAccess();
        }

        /// <summary>
        /// The readings of a measurement point; its sensor group is read from its category detail.
        /// </summary>
        public MeasurementBusinessLogic(int CategoryID)
            : this()
        {
            // This costs a category lookup. A missing category, or one without a sensor, fails
            // while the sensor group is read. Any failure is rethrown as SDTException carrying the
            // message and the class and method names.
            try
            {
                MeasurementNode Category = new NodeBusinessLogic().RetrieveCategory(CategoryID, false);
                _CategoryID = CategoryID;
                _SensorGroup = Category.CategoryDetail.CategorySensor.SensorGroupType;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementBusinessLogic", "MeasurementBusinessLogic(int CategoryID)");
            }
        }

        public MeasurementBusinessLogic(int CategoryID, SensorBusinessLogic.SensorGroups MeasureType)
            : this()
        {
            // No lookup is made here, so the group must match the point. With a wrong group, later
            // calls query another group's table for this ID.
            _CategoryID = CategoryID;
            _SensorGroup = MeasureType;
        }

        /// <summary>
        /// Takes the ID and group from a node that is already loaded, which avoids the category
        /// lookup of the int constructor. CategoryDetail.CategorySensor must not be null.
        /// </summary>
        public MeasurementBusinessLogic(MeasurementNode Category)
            : this(Convert.ToInt32(Category.NodeID), Category.CategoryDetail.CategorySensor.SensorGroupType)
        {
        }

        /// <summary>
        /// For saving readings of one sensor group, whatever their point.
        /// </summary>
        public MeasurementBusinessLogic(SensorBusinessLogic.SensorGroups MeasureType)
            : this()
        {
            // _CategoryID keeps its default of 0, so methods that query by point would ask for
            // point 0 on such an instance.
            _SensorGroup = MeasureType;
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Creates the measurement tables (database set-up).
        /// </summary>
        public bool InitializeMeasurement()
        {
            try
            {
                // Any failure comes back as SDTException, so the method either returns true or
                // throws; it never returns false.
                _DataAccess.CreateDatabaseObjects();
                return true;
            }
            catch (Exception exp)
            {
                throw new SDTException(exp.Message, "MeasurementBusinessLogic", "InitializeMeasurement()");
            }
        }

        #endregion

        #region Measurement Grid

        /// <summary>
        /// The grid rows of the measurement points, one per point: its last reading, with all its
        /// readings in the list of its sensor family.
        /// </summary>
        public static List<BasicMeasureView> RetrieveMeasurementViews(string[] CategoryIDs)
        {
            List<BasicMeasureView> returnValue = new List<BasicMeasureView>();
            // Rows come back in the order of CategoryIDs. A repeated ID yields the same cached row
            // object twice.
            for (int i = 0; i < CategoryIDs.Length; i++)
            {
                // Convert.ToInt32 turns a null entry into 0 and throws FormatException on text
                // that is not a whole number.
                int CategoryID = Convert.ToInt32(CategoryIDs[i]);
                // A row is built, with its database reads, only the first time a point is asked
                // for. Later calls get the cached object, so a point whose readings change keeps
                // showing the old row until RefershMeasurementViews or ResetMeasurementViews runs.
                if (!_MeasurementViews.ContainsKey(CategoryID))
                    _MeasurementViews[CategoryID] = BuildMeasurementView(CategoryID);
                // The returned list holds the cached objects themselves. A later refresh puts a
                // new object in the cache, and lists returned earlier keep the old one.
                returnValue.Add(_MeasurementViews[CategoryID]);
            }
            return returnValue;
        }

        /// <summary>
        /// Builds the point's row again from the database (after readings or alarms changed).
        /// </summary>
        public static void RefershMeasurementViews(int CategoryID)
        {
            try
            {
                // Points never shown are skipped; their row is built fresh on first request
                // anyway.
                if (_MeasurementViews.ContainsKey(CategoryID))
                    _MeasurementViews[CategoryID] = BuildMeasurementView(CategoryID);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementBusinessLogic", "RefershMeasurementViews(int CategoryID)");
            }
        }

        /// <summary>
        /// Forgets every row built (another database or schema is shown).
        /// </summary>
        public static void ResetMeasurementViews()
        {
            // Rows are then rebuilt lazily, on the next RetrieveMeasurementViews call for each
            // point.
            _MeasurementViews.Clear();
        }

        /// <summary>
        /// The alarm levels of the point's readings are worked out again.
        /// </summary>
        public static void RefreshAlarmLevel(int CategoryID)
        {
            // Alarm levels are worked out while a row is built, since most groups are read with
            // their alarm level, so rebuilding the row is how they are refreshed. Like
            // RefershMeasurementViews, this does nothing for a point that is not yet cached.
            RefershMeasurementViews(CategoryID);
        }

        private static BasicMeasureView BuildMeasurementView(int CategoryID)
        {
            // The int constructor loads the category to learn its sensor group; a category without
            // a sensor makes this throw SDTException.
            MeasurementBusinessLogic Logic = new MeasurementBusinessLogic(CategoryID);
            string[] IDs = new string[] { CategoryID.ToString() };
            // The private field is reachable here because this static method belongs to the same
            // class. All the reads below go through it.
            MeasurementDataAccess DA = Logic._DataAccess;
            List<MeasurementBase> All = new List<MeasurementBase>();
            BasicMeasureView Row = null;
            // Each case reads all the point's readings, passing the flags WithOperator,
            // WithAlarmLevel and WithWaveFile. The basic, accelerometer static, humidity, RPM,
            // temperature and mass-flow groups get operator and alarm level. The two extended
            // groups and accelerometer dynamic get operator and wave file but no alarm level.
            switch (Logic._SensorGroup)
            {
                case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                    List<BasicMeasurement> US = DA.GetUltrasoundBasicMeasurements(IDs, true, true, false, null);
                    All.AddRange(US);
                    // LastRow builds the summary row from the newest reading. The full reading
                    // list is attached afterwards even when LastRow gave the empty row.
                    Row = LastRow(All);
                    // A single lube-sensor reading is enough for the whole list to be shown as
                    // lube rows instead of basic rows. Exists reads the Sensor of each reading
                    // until it finds a match.
                    if (US.Exists(m => m.Sensor.IsLubeSense))
                        Row.LubeStaticFullMeasureViewList = GetLubeStaticFullMeasureViews(US);
                    else
                        Row.BasicFullMeasureViewList = GetBasicFullMeasureViews(US);
                    break;
                case SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                    List<BasicMeasurement> Acoustic = DA.GetAcousticBasicMeasurements(IDs, true, true, false, null);
                    All.AddRange(Acoustic);
                    Row = LastRow(All);
                    Row.BasicFullMeasureViewList = GetBasicFullMeasureViews(Acoustic);
                    break;
                case SensorBusinessLogic.SensorGroups.Ultrasound_Extended:
                case SensorBusinessLogic.SensorGroups.Acoustic_Extended:
                    // The two extended groups share the reading class and the view builder; only
                    // the table read differs.
                    List<ExtendedMeasurement> Extended = Logic._SensorGroup == SensorBusinessLogic.SensorGroups.Ultrasound_Extended ?
                        DA.GetUltrasoundExtendedMeasurements(IDs, true, false, true, null) : DA.GetAcousticExtendedMeasurements(IDs, true, false, true, null);
                    All.AddRange(Extended);
                    Row = LastRow(All);
                    Row.ExtMeasureViewList = GetExtendedMeasureViews(Extended);
                    break;
                case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                    List<AcceleroStaticMeasurement> Static = DA.GetAcceleroStaticMeasurements(IDs, true, true, false, null);
                    All.AddRange(Static);
                    Row = LastRow(All);
                    Row.AcceleroStaticFullMeasureViewList = GetAcceleroStaticFullMeasureViews(Static);
                    break;
                case SensorBusinessLogic.SensorGroups.Accelerometer_Extended:
                    List<AcceleroDynamicMeasurement> Dynamic = DA.GetAcceleroDynamicMeasurements(IDs, true, false, true, null);
                    All.AddRange(Dynamic);
                    Row = LastRow(All);
                    Row.AcceleroDynamicMeasureViewList = GetAcceleroDynamicMeasureViews(Dynamic);
                    break;
                case SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                    List<HumidityMeasurement> Humidity = DA.GetHumidityMeasurements(IDs, true, true, false, null);
                    All.AddRange(Humidity);
                    Row = LastRow(All);
                    Row.HumidityFullMeasureViewList = GetHumidityFullMeasureViews(Humidity);
                    break;
                case SensorBusinessLogic.SensorGroups.RPM:
                    List<RPMMeasurement> RPM = DA.GetRPMMeasurements(IDs, true, true, false, null);
                    All.AddRange(RPM);
                    Row = LastRow(All);
                    Row.RPMFullMeasureViewList = GetRPMFullMeasureViews(RPM);
                    break;
                case SensorBusinessLogic.SensorGroups.Tempreture:
                    List<TemperatureMeasurement> Temperature = DA.GetTemperatureMeasurements(IDs, true, true, false, null);
                    All.AddRange(Temperature);
                    Row = LastRow(All);
                    Row.TemperatureFullMeasureViewList = GetTemperatureFullMeasureViews(Temperature);
                    break;
                case SensorBusinessLogic.SensorGroups.MassFlow:
                    List<MFLMeasurement> MFL = DA.GetMFLMeasurements(IDs, true, true, false, null);
                    All.AddRange(MFL);
                    Row = LastRow(All);
                    Row.MFLFullMeasureViewList = GetMFLFullMeasureViews(MFL);
                    break;
                // A group not listed here gets an empty row with no reading lists attached.
                default:
                    Row = new BasicMeasureView();
                    break;
            }
            // A row without a CategoryID, as the empty row from LastRow can be, is given the
            // point's ID. When the point has a sensor, it also gets the sensor's soft ID and name,
            // so the grid can still label a point with no usable reading.
            if (Row.CategoryID == null)
            {
                // A second category lookup, on top of the one made by the constructor at the start
                // of this method.
                MeasurementNode Category = new NodeBusinessLogic().RetrieveCategory(CategoryID, false);
                Row.CategoryID = CategoryID;
                if (Category.CategoryDetail.CategorySensor != null)
                {
                    Row.SoftID = Category.CategoryDetail.CategorySensor.SoftID;
                    Row.SensorName = Category.CategoryDetail.CategorySensor.SensorName;
                }
            }
            return Row;
        }

        /// <summary>
        /// The row of the newest reading (readings come oldest first); an empty row when there is
        /// none.
        /// </summary>
        private static BasicMeasureView LastRow(List<MeasurementBase> Measurements)
        {
            // An empty list, or a newest reading without an operator, gives a blank row instead of
            // one built from that reading.
            if (Measurements.Count == 0 || Measurements[Measurements.Count - 1].Operator == null)
                return new BasicMeasureView();
            // GetBasicMeasureViews is given a one-item list and its first row is taken, so the [0]
            // relies on it returning a row for that reading.
            return GetBasicMeasureViews(new List<MeasurementBase> { Measurements[Measurements.Count - 1] })[0];
        }

        #endregion

        #region Alarm Values

        public double? RetrieveMaximumMeasurementValue(AlarmBusinessLogic.FieldsOnTrigger CheckingField, int? DaysToConsider)
        {
            // CheckingField, DaysToConsider and the point's group are passed to the data layer,
            // which looks up the largest value among this point's stored readings.
            return _DataAccess.GetMaximumMeasurementValue(_CategoryID, CheckingField, DaysToConsider, _SensorGroup);
        }

        public double? RetrieveMaximumMeasurementValue(List<DataRow> ReadingsNeededForAlarmLevel, Hashtable ColumnIndexes, AlarmBusinessLogic.FieldsOnTrigger CheckingField, int? DaysToConsider)
        {
            // Works on rows fetched beforehand, such as a GetAll...ReadingsNeededForAlarmLevel
            // result, with their column positions in ColumnIndexes. Several points can then be
            // checked from one fetch instead of one query each.
            return _DataAccess.GetMaximumMeasurementValue(ReadingsNeededForAlarmLevel, ColumnIndexes, _CategoryID, CheckingField, DaysToConsider);
        }

        /// <summary>
        /// The value of the reading before the newest one.
        /// </summary>
        public double? RetrieveOneBeforeLastMeasurementValue(AlarmBusinessLogic.FieldsOnTrigger CheckingField)
        {
            // Two database reads: first the time of the newest reading, then the value of the
            // reading before that time.
            return _DataAccess.GetPreviousMeasurementValue(_CategoryID, CheckingField, RetrieveLastMeasurementDateTime(), _SensorGroup);
        }

        public double? RetrieveOneBeforeLastMeasurementValue(DateTime MeasuredDateTime, AlarmBusinessLogic.FieldsOnTrigger CheckingField)
        {
            // Same as the overload above, but the caller gives the reference time, which saves the
            // first read.
            return _DataAccess.GetPreviousMeasurementValue(_CategoryID, CheckingField, MeasuredDateTime, _SensorGroup);
        }

        public double? RetrieveOneBeforeLastMeasurementValue(List<DataRow> ReadingsNeededForAlarmLevel, Hashtable ColumnIndexes, AlarmBusinessLogic.FieldsOnTrigger CheckingField)
        {
            return _DataAccess.GetPreviousMeasurementValue(ReadingsNeededForAlarmLevel, ColumnIndexes, _CategoryID, CheckingField);
        }

        public bool IsMeasurementAvailable()
        {
            return _DataAccess.IsMeasurementAvailable(_CategoryID, _SensorGroup);
        }

        public bool IsMeasurementAvailable(List<DataRow> Readings)
        {
            return _DataAccess.IsMeasurementAvailable(_CategoryID, Readings);
        }

        /// <summary>
        /// This helper and OneBeforeLastMeasurementValue take the group from the caller, so no
        /// category lookup is made.
        /// </summary>
        public static double? MaximumMeasurementValue(int NodeID, SensorBusinessLogic.SensorGroups MeasureType, AlarmBusinessLogic.FieldsOnTrigger CheckingField, int? DaysToConsider = null)
        {
            return new MeasurementBusinessLogic(NodeID, MeasureType).RetrieveMaximumMeasurementValue(CheckingField, DaysToConsider);
        }

        public static double? OneBeforeLastMeasurementValue(int NodeID, SensorBusinessLogic.SensorGroups MeasureType, AlarmBusinessLogic.FieldsOnTrigger CheckingField)
        {
            return new MeasurementBusinessLogic(NodeID, MeasureType).RetrieveOneBeforeLastMeasurementValue(CheckingField);
        }

        /// <summary>
        /// Uses the int constructor, so it looks the category up first to find its group, and it
        /// throws SDTException for a category without a sensor.
        /// </summary>
        public static bool MeasurementAvailable(int NodeID)
        {
            return new MeasurementBusinessLogic(NodeID).IsMeasurementAvailable();
        }

        public static bool MeasurementAvailable(int NodeID, SensorBusinessLogic.SensorGroups MeasureType)
        {
            return new MeasurementBusinessLogic(NodeID, MeasureType).IsMeasurementAvailable();
        }

        /// <summary>
        /// Each returns in one call the rows for the points under ParentID; the result can be
        /// handed to the DataRow overloads above.
        /// </summary>
        public List<DataRow> GetAllUSStaticReadingsNeededForAlarmLevel(int ParentID) { return _DataAccess.GetAllUSStaticReadingsNeededForAlarmLevel(ParentID); }
        public List<DataRow> GetAllAcousticStaticReadingsNeededForAlarmLevel(int ParentID) { return _DataAccess.GetAllAcousticStaticReadingsNeededForAlarmLevel(ParentID); }
        public List<DataRow> GetAllRPMReadingsNeededForAlarmLevel(int ParentID) { return _DataAccess.GetAllRPMReadingsNeededForAlarmLevel(ParentID); }
        public List<DataRow> GetAllTempReadingsNeededForAlarmLevel(int ParentID) { return _DataAccess.GetAllTempReadingsNeededForAlarmLevel(ParentID); }
        public List<DataRow> GetAllMFLReadingsNeededForAlarmLevel(int ParentID) { return _DataAccess.GetAllMFLReadingsNeededForAlarmLevel(ParentID); }
        public List<DataRow> GetAllHumidityReadingsNeededForAlarmLevel(int ParentID) { return _DataAccess.GetAllHumidityReadingsNeededForAlarmLevel(ParentID); }
        public List<DataRow> GetAllAcceleroStaticReadingsNeededForAlarmLevel(int ParentID) { return _DataAccess.GetAllAcceleroStaticReadingsNeededForAlarmLevel(ParentID); }

        #endregion

        #region Last Measurement

        public DateTime RetrieveLastMeasurementDateTime()
        {
            return _DataAccess.GetDateTimeOfLastMeasurement(_CategoryID, _SensorGroup);
        }

        public MeasurementBase RetrieveLastMeasurement()
        {
            // Only the basic details; RetrieveLastFullMeasurement below returns all the group's
            // values.
            return _DataAccess.GetBasicDetailsOfLastMeasurement(_CategoryID, _SensorGroup);
        }

        /// <summary>
        /// The newest reading with all the values of its sensor group; null when there is none.
        /// </summary>
        public MeasurementBase RetrieveLastFullMeasurement()
        {
            // The SQL tail sorts by mes_datetime, newest first, and limits the result to one row.
            // The list therefore holds at most the newest reading, with operator and alarm level,
            // without a wave file and in stored units.
            List<MeasurementBase> Measurements = RetrieveMeasurements(true, true, false, false, " order by mes_datetime desc limit 1");
            // A point with no readings gives an empty list and so a null result.
            return Measurements.Count > 0 ? Measurements[0] : null;
        }

        #endregion

        #region Readings

        /// <summary>
        /// The point's readings of its sensor group, oldest first, in stored units unless
        /// ConvertUnits (temperatures into the user's unit).
        /// </summary>
        public List<MeasurementBase> RetrieveMeasurements(bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, bool ConvertUnits)
        {
            return RetrieveMeasurements(WithOperator, WithAlarmLevel, WithWaveFile, ConvertUnits, null);
        }

        private List<MeasurementBase> RetrieveMeasurements(bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, bool ConvertUnits, string Filter)
        {
            try
            {
                // The data layer takes an array of IDs; here the array holds only this point's ID.
                string[] IDs = new string[] { _CategoryID.ToString() };
                List<MeasurementBase> returnValue = new List<MeasurementBase>();
                // A group not listed leaves the list empty rather than throwing.
                switch (_SensorGroup)
                {
                    case SensorBusinessLogic.SensorGroups.Ultrasound_Basic: returnValue.AddRange(_DataAccess.GetUltrasoundBasicMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.Acoustic_Basic: returnValue.AddRange(_DataAccess.GetAcousticBasicMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.Ultrasound_Extended: returnValue.AddRange(_DataAccess.GetUltrasoundExtendedMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.Acoustic_Extended: returnValue.AddRange(_DataAccess.GetAcousticExtendedMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.Accelerometer_Basic: returnValue.AddRange(_DataAccess.GetAcceleroStaticMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.Accelerometer_Extended: returnValue.AddRange(_DataAccess.GetAcceleroDynamicMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.Humidity_Temperature: returnValue.AddRange(_DataAccess.GetHumidityMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.RPM: returnValue.AddRange(_DataAccess.GetRPMMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.Tempreture: returnValue.AddRange(_DataAccess.GetTemperatureMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                    case SensorBusinessLogic.SensorGroups.MassFlow: returnValue.AddRange(_DataAccess.GetMFLMeasurements(IDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter)); break;
                }
                // Only the two groups that hold temperatures are converted. Each reading goes to
                // the MeasurementBase overload of ConvertTemperatureValue with false. ForEach
                // discards any result, so only changes made to the reading object itself remain.
                if (ConvertUnits && (_SensorGroup == SensorBusinessLogic.SensorGroups.Tempreture || _SensorGroup == SensorBusinessLogic.SensorGroups.Humidity_Temperature))
                    returnValue.ForEach(m => ConvertTemperatureValue(m, false));
                return returnValue;
            }
            catch (Exception ex)
            {
                // Every failure of this private overload is reported under the public signature's
                // name.
                throw new SDTException(ex.Message, "MeasurementBusinessLogic", "RetrieveMeasurements(bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, bool ConvertUnits)");
            }
        }

        public List<BasicMeasurement> RetrieveUltrasoundBasicMeasurements(bool WithOperator, bool WithAlarmLevel, string Filter = "")
        {
            // These typed readers fix the flags for each group. Ultrasound basic and accelerometer
            // static let the caller choose operator and alarm level. The others always load the
            // operator and never the alarm level, and only the extended and dynamic ones load wave
            // files. The default Filter is an empty string, not the null that RetrieveMeasurements
            // passes.
            return _DataAccess.GetUltrasoundBasicMeasurements(new string[] { _CategoryID.ToString() }, WithOperator, WithAlarmLevel, false, Filter);
        }

        public List<AcceleroStaticMeasurement> RetrieveAcceleroStaticMeasurements(bool WithOperator, bool WithAlarmLevel, string Filter = "")
        {
            return _DataAccess.GetAcceleroStaticMeasurements(new string[] { _CategoryID.ToString() }, WithOperator, WithAlarmLevel, false, Filter);
        }

        public List<BasicMeasurement> RetrieveAcousticBasicMeasurements(string Filter = "")
        {
            return _DataAccess.GetAcousticBasicMeasurements(new string[] { _CategoryID.ToString() }, true, false, false, Filter);
        }

        public List<ExtendedMeasurement> RetrieveUltrasoundExtendedMeasurements(string Filter = "")
        {
            return _DataAccess.GetUltrasoundExtendedMeasurements(new string[] { _CategoryID.ToString() }, true, false, true, Filter);
        }

        public List<ExtendedMeasurement> RetrieveAcousticExtendedMeasurements(string Filter = "")
        {
            return _DataAccess.GetAcousticExtendedMeasurements(new string[] { _CategoryID.ToString() }, true, false, true, Filter);
        }

        public List<AcceleroDynamicMeasurement> RetrieveAcceleroDynamicMeasurements(string Filter = "")
        {
            return _DataAccess.GetAcceleroDynamicMeasurements(new string[] { _CategoryID.ToString() }, true, false, true, Filter);
        }

        public List<HumidityMeasurement> RetrieveHumidityMeasurements(string Filter = "")
        {
            return _DataAccess.GetHumidityMeasurements(new string[] { _CategoryID.ToString() }, true, false, false, Filter);
        }

        public List<RPMMeasurement> RetrieveRPMMeasurements(string Filter = "")
        {
            return _DataAccess.GetRPMMeasurements(new string[] { _CategoryID.ToString() }, true, false, false, Filter);
        }

        public List<TemperatureMeasurement> RetrieveTemperatureMeasurements(string Filter = "")
        {
            return _DataAccess.GetTemperatureMeasurements(new string[] { _CategoryID.ToString() }, true, false, false, Filter);
        }

        public List<MFLMeasurement> RetrieveMassFlowMeasurements(string Filter = "")
        {
            return _DataAccess.GetMFLMeasurements(new string[] { _CategoryID.ToString() }, true, false, false, Filter);
        }

        #endregion

        #region Save and Restore

        public int? SaveMeasurement(MeasurementBase CurrentMeasurement)
        {
            // Unlike SaveMeasurementAndRetrieveLastID, this leaves any wave file on the reading
            // before it is saved.
            return _DataAccess.SaveMeasurement(CurrentMeasurement);
        }

        /// <summary>
        /// Stores the reading as a new one and returns its ID; with AttachWaveFile its recording
        /// is stored too.
        /// </summary>
        public int? SaveMeasurementAndRetrieveLastID(MeasurementBase CurrentMeasurement, bool AttachWaveFile)
        {
            // Detaching changes the caller's object: its AttachedWaveFile stays null after the
            // call.
            if (!AttachWaveFile)
                DetachWaveFile(CurrentMeasurement);
            return _DataAccess.SaveMeasurement(CurrentMeasurement);
        }

        /// <summary>
        /// The ID of the same stored reading (point, sensor and time) when there is one, else the
        /// ID of the reading stored now.
        /// </summary>
        public int? RestoreMeasurementAndRetrieveLastID(MeasurementBase CurrentMeasurement)
        {
            // Nothing is overwritten: when a match is found, its stored ID is returned and the
            // incoming reading is not saved.
            int? ExistingID = _DataAccess.FindMeasurement(CurrentMeasurement);
            if (ExistingID != null)
                return ExistingID;
            return _DataAccess.SaveMeasurement(CurrentMeasurement);
        }

        /// <summary>
        /// Stores a reading brought from a handheld or a backup. When the same reading (point,
        /// sensor and time) is stored already, it is replaced with Overwrite and left with false.
        /// </summary>
        public bool RestoreMeasurement(MeasurementBase CurrentMeasurement, bool Overwrite)
        {
            try
            {
                int? ExistingID = _DataAccess.FindMeasurement(CurrentMeasurement);
                if (ExistingID != null)
                {
                    // When a match exists and Overwrite is false, this returns false without
                    // changing the database.
                    if (!Overwrite)
                        return false;
                    // The stored reading is deleted and the new one saved, rather than updated.
                    // The delete takes the group from the incoming reading's Sensor, so Sensor
                    // must not be null here.
                    _DataAccess.DeleteMeasurement(ExistingID.Value, CurrentMeasurement.Sensor.SensorGroupType);
                }
                _DataAccess.SaveMeasurement(CurrentMeasurement);
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementBusinessLogic", "RestoreMeasurement(MeasurementBase CurrentMeasurement, bool Overwrite)");
            }
        }

        public bool RestoreMeasurement(MeasurementBase CurrentMeasurement, bool Overwrite, Statistics Counter)
        {
            // The duplicate check must run before the restore, because once saved the reading
            // would be found. FindMeasurement therefore runs twice in this path.
            bool IsNew = _DataAccess.FindMeasurement(CurrentMeasurement) == null;
            bool returnValue = RestoreMeasurement(CurrentMeasurement, Overwrite);
            // Only readings not stored before are counted. An overwrite returns true but leaves
            // NewMeasurements unchanged, and a skipped duplicate returns false.
            if (returnValue && IsNew)
                Counter.NewMeasurements++;
            return returnValue;
        }

        public int? AttachAndSaveMeasurementReference(int MeasurementID, string SoftID)
        {
            // Uses this instance's point ID, so the instance must have been built for a point.
            return _DataAccess.AttachAndSaveMeasurementReference(_CategoryID, MeasurementID, SoftID);
        }

        private static void DetachWaveFile(MeasurementBase CurrentMeasurement)
        {
            // Only extended and accelerometer dynamic readings carry a wave file here; any other
            // reading passes through unchanged.
            if (CurrentMeasurement is ExtendedMeasurement)
                ((ExtendedMeasurement)CurrentMeasurement).AttachedWaveFile = null;
            else if (CurrentMeasurement is AcceleroDynamicMeasurement)
                ((AcceleroDynamicMeasurement)CurrentMeasurement).AttachedWaveFile = null;
        }

        #endregion

        #region Wave Files

        public WaveFile RetrieveMeasurementWaveFile(int MeasurementID)
        {
            return _DataAccess.GetMeasurementWaveFile(_CategoryID, MeasurementID, _SensorGroup);
        }

        public WaveFile RetrieveLastMeasurementWaveFile()
        {
            return _DataAccess.GetLastMeasurementWaveFile(_CategoryID, _SensorGroup);
        }

        public void CompressExistingWaveFiles(System.ComponentModel.BackgroundWorker Worker)
        {
            // The worker is handed on as it is. No point or group is passed, so the work is not
            // limited to this instance's point.
            _DataAccess.CompressExistingWaveFiles(Worker);
        }

        #endregion

        #region Conversions

        /// <summary>
        /// A temperature difference (a relative alarm level) between Celsius and the user's unit.
        /// </summary>
        public static double ConvertTemperaturePercentage(double Difference, bool InsertToDB = false)
        {
            string TempUnitSetting = new SysConfigBusinessLogic().RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
            // The setting is read on every call and holds the number of a TemparetureUnits value;
            // an empty setting counts as Celsius. A difference needs only the factor 1.8, because
            // the 32-degree offset cancels. For example, a 10 °C difference shows as 18 °F, and 18
            // entered is stored as 18 / 1.8 = 10.
            if (TempUnitSetting != string.Empty && (SensorBusinessLogic.TemparetureUnits)Convert.ToInt32(TempUnitSetting) == SensorBusinessLogic.TemparetureUnits.Fahrenheit)
                return InsertToDB ? Difference / 1.8 : Difference * 1.8;
            // Celsius, or any unit other than Fahrenheit, returns the difference unchanged.
            return Difference;
        }

        public static double ConvertTemperatureValue(double Temperature)
        {
            // Calls the two-argument overload with false, the same flag RetrieveMeasurements
            // passes when reading.
            return ConvertTemperatureValue(Temperature, false);
        }

        /// <summary>
        /// Acceleration is shown in the unit it is stored in (the program has no setting for
        /// another), so the value is returned as it is.
        /// </summary>
        public static double ConvertAccelerationValue(double Acceleration, bool InsertToDB = false)
        {
            // InsertToDB is ignored, so values pass unchanged in both directions. The same holds
            // for the acceleration percentage and the velocity methods below.
            return Acceleration;
        }

        public static double ConvertAccelerationPercentage(double Difference, bool InsertToDB = false)
        {
            return Difference;
        }

        /// <summary>
        /// Velocity is shown in the unit it is stored in, as acceleration.
        /// </summary>
        public static double ConvertVelocityValue(double Velocity, bool InsertToDB = false)
        {
            return Velocity;
        }

        public static double ConvertVelocityPercentage(double Difference, bool InsertToDB = false)
        {
            return Difference;
        }

        #endregion
    }
}
