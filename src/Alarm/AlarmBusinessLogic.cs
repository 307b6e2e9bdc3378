/*
 * Keeps alarm definitions in step across the database (through AlarmDataAccess), a static
 * in-memory cache of alarms and alarm levels, and the CategoryView objects held in
 * NodeBusinessLogic.TreeNodes. Static members own the shared lists, and every instance reads and
 * changes them. Instance methods set the new/edit flags, validate an alarm (showing a localized
 * message box on failure), convert unit-dependent thresholds in place, and write to the database.
 * Only after the database reports success do they replace the cached alarm and push it into the
 * attached views, then ask the measurement and node logic to recompute alarm levels. Attach,
 * detach and delete likewise change the database first and refresh the in-memory views second.
 * Failures are rethrown as GARRALIAException with the message and a method description.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using Infragistics.Win;

using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Views.Alarm;
using UltraWave_Suite.Node;
using UltraWave_Suite.Views.TreeView;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Sensor;

namespace UltraWave_Suite.Alarm
{
    public partial class AlarmBusinessLogic
    {
        #region - Internal Objects -
        /// <summary>
        /// Supplies the localized captions and texts for every message box shown here; each lookup
        /// passes BLShared.CurrentUICulture, so the language follows the current UI culture at the
        /// time of the call.
        /// </summary>
        ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Alarm.AlarmStrings", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Per-instance data access used by the instance methods; the static methods cannot reach
        /// it and use _CachedDataAccess or a temporary AlarmDataAccess instead.
        /// </summary>
        AlarmDataAccess _DataAccess = new AlarmDataAccess();
        /// <summary>
        /// Shared data access for the static RetrieveAlarms, which is also what
        /// RefreshAlarmListCache goes through to reload the static alarm cache.
        /// </summary>
        static AlarmDataAccess _CachedDataAccess = new AlarmDataAccess();
        /// <summary>
        /// Validation mode flags read by ValidateAlarmData. Save paths set _IsNewAlarm true and
        /// update paths set _IsEditAlarm true, so each caller must set them before validating. In
        /// the shown paths at least one flag is always true, so the name-exists check runs on every
        /// validation.
        /// </summary>
        bool _IsNewAlarm = true;
        bool _IsEditAlarm = false;
        /// <summary>
        /// Static alarm-level cache shared by all instances, filled only through AddAlarmLevel.
        /// FindAlarmLevel and RestoreAlarm look levels up here by LevelID.
        /// </summary>
        private static List<AlarmLevel> _AlarmLevels = new List<AlarmLevel>();
        /// <summary>
        /// Static alarm cache shared by all instances. RefreshAlarmListCache replaces it wholesale,
        /// AddAlarms appends to it, and UpdateAlarmList swaps single entries by AlarmID.
        /// </summary>
        private static List<Alarm> _AlarmList = new List<Alarm>();
        /// <summary>
        /// Cleared at the start of UpdateAlarmAttachNodes and DeleteAlarmFromAttachNodes, and set
        /// true once any attached CategoryView in the tree was changed, so after either call it
        /// tells whether the UI tree was touched.
        /// </summary>
        private static bool _AttachAlarmUpdated = false;
        #endregion


        #region Static Members
        /// <summary>
        /// Read and written from outside, so callers can check or reset it between updates.
        /// </summary>
        public static bool AttachAlarmUpdated
        {
            get { return _AttachAlarmUpdated; }
            set { _AttachAlarmUpdated = value; }
        }

        /// <summary>
        /// Hands out the list object currently held in the static field, not a copy, so changes
        /// made through it change the cache. After RefreshAlarmListCache installs a new list, a
        /// reference kept from before still points to the old list.
        /// </summary>
        public static List<Alarm> AlarmList
        {
            get
            {
                return _AlarmList;
            }
        }

        /// <summary>
        /// Replaces the cached list with a fresh database read instead of clearing and refilling
        /// it; exceptions from the read come back wrapped by RetrieveAlarms and leave the old list
        /// in place.
        /// </summary>
        public static void RefreshAlarmListCache()
        {
            _AlarmList = RetrieveAlarms();
        }

        #region Add
        /// <summary>
        /// Appends without checking for an existing LevelID, so adding the same level twice leaves
        /// two entries and FindAlarmLevel returns the first one added. Returns true or throws.
        /// </summary>
        public static bool AddAlarmLevel(AlarmLevel CurrentLevel)
        {
            try
            {
                _AlarmLevels.Add(CurrentLevel);
                return true;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "AddAlarmLevel(Alarm.AlarmLevel CurrentLevel)");
            }
        }
        #endregion

        #region Find
        /// <summary>
        /// Linear search over the level cache; returns the first level with the given LevelID, or
        /// null when none matches.
        /// </summary>
        public static AlarmLevel FindAlarmLevel(int LevelID)
        {
            try
            {
                return _AlarmLevels.Find(delegate(AlarmLevel Level) { return Level.LevelID == LevelID; });
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "FindAlarmLevel(int LevelID)");
            }
        }
        #endregion

        #region Add

        /// <summary>
        /// Appends the whole batch without removing duplicates; an alarm already in the cache
        /// appears twice afterwards. A null list makes AddRange throw, which is rethrown wrapped.
        /// </summary>
        public static bool AddAlarms(List<Alarm> Alarms)
        {
            try
            {
                _AlarmList.AddRange(Alarms);
                return true;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "AddAlarm(Alarm CurrentAlarm)");
            }
        }
        #endregion
        #region Reload
        /// <summary>
        /// Walks the cache and reloads each alarm whose sensor group is Tempreture from the
        /// database by its ID, replacing it at the same index so the list order is kept. Alarms of
        /// every other sensor group keep their cached object.
        /// </summary>
        public void ReloadTemperatureBasedAlarms()
        {
            try
            {
                for (int i = 0; i < _AlarmList.Count; i++)
                {
                    if (_AlarmList[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
                    {
                        // Writing through the index while iterating is fine because the count
                        // never changes here; RetrieveAlarm reads straight from the database, not
                        // from the cache.
                        _AlarmList[i] = this.RetrieveAlarm(Convert.ToInt32(_AlarmList[i].AlarmID));
                    }
                }
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "ReloadAlarmReferences()");
            }
        }
        #endregion

        #region Find
        /// <summary>
        /// Linear search of the static cache; returns the first alarm whose AlarmID equals the
        /// argument, or null when there is no match.
        /// </summary>
        public static Alarm FindAlarm(int AlarmID)
        {
            try
            {
                return _AlarmList.Find(delegate(Alarm CurAlarm) { return CurAlarm.AlarmID == AlarmID; });
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "FindAlarm(int AlarmID)");
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Keeps one cached entry per AlarmID by removing any existing entry before appending. An
        /// updated alarm therefore moves to the end: with IDs [5, 7, 9] cached, updating 7 gives
        /// [5, 9, 7]. An ID not yet cached is simply appended.
        /// </summary>
        public static void UpdateAlarmList(Alarm CurrentAlarm)
        {
            try
            {
                // Convert.ToInt32 on the alarm's ID; a null ID converts to 0, so the lookup then
                // searches for ID 0.
                Alarm TempAlarm = FindAlarm(Convert.ToInt32(CurrentAlarm.AlarmID));
                if (TempAlarm != null)
                {
                    _AlarmList.Remove(TempAlarm);
                }
                _AlarmList.Add(CurrentAlarm);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "FindAlarm(int AlarmID)");
            }
        }
        #endregion

        #region Remove
        //When the reference is deleted from DB This method should be called to remove alarm with this reference if any
        public static void RemoveReferences(List<string> RefIDs)
        {
            // Walks the cache and looks only at alarms in relative mode that still hold a
            // reference. Each one whose reference ID is in RefIDs falls back to comparing against
            // the previous value, loses its reference, and is pushed into its attached tree views.
            // The method writes nothing to the database itself.
            for (int i = 0; i < _AlarmList.Count; i++)
            {
                if (_AlarmList[i].RelativeModeAlarm != null)
                {
                    if (_AlarmList[i].RelativeModeAlarm.Reference != null)
                    {
                        // Matching is by text: ReferenceID.Value.ToString() must equal an entry of
                        // RefIDs exactly, so "12" matches reference 12 but "012" does not.
                        if (RefIDs.IndexOf(_AlarmList[i].RelativeModeAlarm.Reference.ReferenceID.Value.ToString()) >= 0)
                        {
                            //Set alarm to previous mode
                            _AlarmList[i].RelativeModeAlarm.Mode = RelativeModes.PreviousValue;
                            // Clearing the reference after switching the mode means a later call
                            // with the same IDs no longer matches this alarm.
                            _AlarmList[i].RelativeModeAlarm.Reference = null;
                            // A temporary instance is needed because this method is static and
                            // UpdateAlarmAttachNodes is an instance method that uses the instance
                            // data access.
                            AlarmBusinessLogic TempAlarmBL = new AlarmBusinessLogic();
                            TempAlarmBL.UpdateAlarmAttachNodes(_AlarmList[i]);
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Initialization
        /// <summary>
        /// This method Initialize all objects needed by the Alarm Module
        /// (e.g. Database objects)
        /// </summary>
        /// <returns></returns>
        public bool InitializeAlarm()
        {
            try
            {
                // Creating the database objects is delegated entirely to the data layer; the
                // method returns true on success and otherwise throws the wrapped exception.
                _DataAccess.CreateDatabaseObjects();
                return true;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "InitializeAlarm()");
            }

        }
        #endregion

        #region VersionUpdate
        /// <summary>
        /// Update database to current version
        /// </summary>
        /// <param name="CurrentVersion">the curernt version of application</param>
        /// <returns></returns>
        public static bool VersionUpdate(BLShared.UASVersions CurrentVersion)
        {
            try
            {
                // A temporary data access object is created because the static method cannot use
                // the instance field _DataAccess; the data layer's result is returned unchanged.
                AlarmDataAccess TempDa = new AlarmDataAccess();
                return TempDa.VersionUpdate(CurrentVersion);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "NodeBusinessLogic", "public static bool VersionUpdate(Base_Classes.BLShared.UASVersions CurrentVersion)");
            }
        }
        #endregion

        #region - Public Methods -

        #region GetAlarmName Information
        /// <summary>
        /// Asks the data layer the same question ValidateAlarmData asks, but shows no message box
        /// and ignores the new/edit flags.
        /// </summary>
        public bool IsAlarmNameExists(Alarm alarm)
        {
            return _DataAccess.AlarmNameExsits(alarm);
        }

        /// <summary>
        /// Runs its checks in a fixed order: name empty, name taken, absolute-level ordering,
        /// safe-mode limits, relative differences. The two name checks form an if/else-if, and each
        /// later check runs only while Result is still true, so at most one warning box appears per
        /// call. Returns false on the first failure found.
        /// </summary>
        private bool ValidateAlarmData(Alarm CurrentAlarm)
        {
            bool Result = true;
            try
            {
                string MsgCaption;
                //Checking if Alarm Name is empty
                if (CurrentAlarm.AlarmName == string.Empty)
                {
                    // Only an exactly empty name is rejected here; a name made of spaces passes
                    // this check and goes on to the name-exists check.
                    MsgCaption = _ResManager.GetString("z_capnamemissing", BLShared.CurrentUICulture);
                    MessageBox.Show(_ResManager.GetString("z_msgnamemissing", BLShared.CurrentUICulture),
                                    MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Result = false;
                }
                //Check if Alarm Name is exists
                else if (_IsNewAlarm || _IsEditAlarm)
                {
                    // Whether a name counts as taken is decided by the data layer from the alarm
                    // object passed in.
                    if (_DataAccess.AlarmNameExsits(CurrentAlarm))
                    {
                        MsgCaption = _ResManager.GetString("z_capnameexists", BLShared.CurrentUICulture);
                        MessageBox.Show(_ResManager.GetString("z_msgnameexists", BLShared.CurrentUICulture),
                                        MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Result = false;
                    }
                }

                //Checking Absolute Levels
                if ((CurrentAlarm.AbsoluteModeAlarm != null) && Result)
                {
                    // Ordering rules for absolute levels: Alert may equal but not exceed Warning,
                    // and Warning must be strictly below Danger. A missing level skips every
                    // comparison involving it. Alert is never compared with Danger directly, so
                    // Alert 9 and Danger 3 with no Warning level passes.
                    bool RightOrder = true;
                    double? AlertValue = null;
                    double? WarningValue = null;
                    double? DangerValue = null;

                    if (CurrentAlarm.AbsoluteModeAlarm.AbsoluteAlertLevel != null)
                        AlertValue = CurrentAlarm.AbsoluteModeAlarm.AbsoluteAlertLevel.ThresholdValue;
                    if (CurrentAlarm.AbsoluteModeAlarm.AbsoluteWarningLevel != null)
                        WarningValue = CurrentAlarm.AbsoluteModeAlarm.AbsoluteWarningLevel.ThresholdValue;
                    if (CurrentAlarm.AbsoluteModeAlarm.AbsoluteDangerLevel != null)
                        DangerValue = CurrentAlarm.AbsoluteModeAlarm.AbsoluteDangerLevel.ThresholdValue;

                    //Check Alert,Warning
                    if ((WarningValue != null) && (AlertValue != null))
                    {
                        double TempA = (double)AlertValue;
                        double TempW = (double)WarningValue;
                        // Example: Alert 5 with Warning 5 passes this test, while Alert 6 with
                        // Warning 5 sets RightOrder false.
                        if ((AlertValue > WarningValue) && (AlertValue != null) && (WarningValue != null))
                        {
                            RightOrder = false;
                        }
                    }
                    //Check Warning, Danger
                    if ((WarningValue != null) && (DangerValue != null))
                    {
                        double TempW = (double)WarningValue;
                        double TempD = (double)DangerValue;
                        // Unlike the Alert/Warning test, equality fails here: Warning 8 with
                        // Danger 8 sets RightOrder false.
                        if ((WarningValue >= DangerValue) && (WarningValue != null) && (DangerValue != null))
                        {
                            RightOrder = false;
                        }
                    }

                    if (!RightOrder)
                    {
                        string Caption = _ResManager.GetString("z_capabosulutethinvalid", BLShared.CurrentUICulture);
                        // Replace turns the literal backslash-n sequences stored in the resource
                        // text into real line breaks for the message box.
                        MessageBox.Show(_ResManager.GetString("z_masabosulutethinvalid", BLShared.CurrentUICulture).Replace("\\n", "\n"),
                                        Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Result = false;
                    }
                }

                //Checking Save Mode Thresholds
                if ((CurrentAlarm.SafeModeAlarm != null) && Result)
                {
                    // The check reads RealLowerLimt and RealUpperLimit, which are different
                    // members from the LowerLimit and UpperLimit that ConvertValue rewrites.
                    double? TempLower = CurrentAlarm.SafeModeAlarm.RealLowerLimt;
                    double? TempUpper = CurrentAlarm.SafeModeAlarm.RealUpperLimit;

                    // The upper limit must be strictly above the lower one: lower 10 with upper 10
                    // fails, and lower 10 with upper 10.5 passes. If either limit is null the
                    // check is skipped, because a lifted comparison with null yields false.
                    if ((TempUpper <= TempLower) && (TempLower != null) && (TempUpper != null))
                    {
                        string Caption = _ResManager.GetString("z_capsafethinvalid", BLShared.CurrentUICulture);
                        MessageBox.Show(_ResManager.GetString("z_massafethinvalid", BLShared.CurrentUICulture).Replace("\\n", "\n"),
                                        Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Result = false;
                    }
                }
                //Check Relative mode Thresholds
                if ((CurrentAlarm.RelativeModeAlarm != null) && Result)
                {
                    // For each relative level the danger difference must be strictly greater than
                    // the warning difference. Warning 20 with danger 15 fails, and so does 20 with
                    // 20. The loop breaks at the first failing level, so only one box is shown.
                    for (int i = 0; i < CurrentAlarm.RelativeModeAlarm.RelativeLevels.Count; i++)
                    {
                        double? TempDanger = CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference;
                        double? TempWarning = CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference;

                        if ((TempDanger <= TempWarning) && (TempDanger != null) && (TempWarning != null))
                        {
                            string Caption = _ResManager.GetString("z_capsafethinvalid", BLShared.CurrentUICulture);
                            MessageBox.Show(_ResManager.GetString("z_msgrelativethinvalid", BLShared.CurrentUICulture),
                                            Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Result = false;
                            break;
                        }
                    }
                }
                return Result;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "ValidateAlarmData(Alarm CurrentAlarm)");
            }
        }

        public List<AlarmBase> RetrieveAlarmNameList()
        {
            try
            {
                // Passes through the data layer's list unchanged; only exceptions are wrapped.
                return _DataAccess.GetAlarmNameList();
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarmNameList()");
            }
        }
        #endregion

        #region GetAlarm Information
        public AlarmLevel RetrieveAlarmLevel(AlarmLevels Level)
        {
            try
            {
                // The enum value is cast to int and used as the LevelID, so the enum's numeric
                // values must match the level IDs stored in the database.
                return RetrieveAlarmLevel((int)Level);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarmLevel(AlarmLevels AlarmLevel)");
            }
        }

        public AlarmLevel RetrieveAlarmLevel(int LevelID)
        {
            try
            {
                // Reads the level from the database each time; the static _AlarmLevels cache is
                // not consulted.
                return _DataAccess.GetAlarmLevel(LevelID);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarmLevel(int LevelID)");
            }
        }

        public List<AlarmLevel> RetrieveAlarmLevels()
        {
            try
            {
                // Fresh database read of every level; the result is not placed in _AlarmLevels.
                return _DataAccess.GetAlarmLevels();
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarmLevels()");
            }
        }

        public Alarm RetrieveAlarm(int AlarmID)
        {
            try
            {     
                // Always a database read, never the cache; ReloadTemperatureBasedAlarms relies on
                // this to get stored values back.
                return _DataAccess.GetAlarm(AlarmID);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarm(int AlarmID)");
            }
        }

        public static List<Alarm> RetrieveAlarms()
        {
            try
            {
                // Static so RefreshAlarmListCache can call it; it goes through the shared
                // _CachedDataAccess rather than an instance's data access.
                return _CachedDataAccess.GetAlarms();
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarms()");
            }
        }

        /// <summary>
        /// Will return a List of alarms matching the given AlarmIDs
        /// </summary>
        /// <param name="AlarmIDs">Alarm IDs to be searched</param> 
        /// <returns>List of Alarm objects</returns>
        public List<Alarm> RetrieveAlarms(string[] AlarmIDs)
        {
            try
            {
                // The lookup by ID strings is done by the data layer; the list it returns is
                // passed through unchanged.
                return _DataAccess.GetAlarms(AlarmIDs);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarms(string[] AlarmIDs)");
            }
        }

        public List<Alarm> RetrieveAlarms(string[] AlarmIDs, bool WithAlarmLevel)
        {
            try
            {
                // Same as the single-argument overload, with WithAlarmLevel handed to the data
                // layer to decide whether level data is loaded.
                return _DataAccess.GetAlarms(AlarmIDs, WithAlarmLevel);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarms(string[] AlarmIDs,bool WithAlarmLevel)");
            }
        }
        /// <summary>
        /// Will return a List of Alarms matching the given SoftID
        /// </summary>
        /// <param name="SoftID">SoftID to be searched</param>
        public List<Alarm> RetrieveAlarmsBySoftID(string SoftID)
        {
            try
            {
                // Pure pass-through to the data layer; no message is shown when nothing matches,
                // unlike the lookup by category.
                return _DataAccess.GetAlarmsBySoftID(SoftID);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarmsBySoftID(string SoftID)");
            }
        }

        /// <summary>
        /// Will return a List of Alarms matching the given CategoryID
        /// </summary>
        /// <param name="CategoryID">CategoryID to be searched</param>
        public List<Alarm> RetrieveAlarmsByCategoryID(int CategoryID)
        {
            try
            {
                // When the category has no alarms a modal warning is shown first, but the same
                // empty list is still returned, so callers must handle an empty result themselves.
                List<Alarm> AlarmList = _DataAccess.GetAlarmsByCategoryID(CategoryID);

                //Check If there is no alarms for this sensors
                if (AlarmList.Count == 0)
                {
                    string MsgCaption = _ResManager.GetString("z_capnoalarmforsensor", BLShared.CurrentUICulture);
                    MessageBox.Show(_ResManager.GetString("z_msgnoalarmforsensor", BLShared.CurrentUICulture),
                                    MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                
                return AlarmList;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarmsByCategoryID(int CategoryID)");
            }
        }


        /// <summary>
        /// This method return an alarm reference object for the given id
        /// </summary>
        public AlarmReference RetrieveAlarmReference(FieldsOnTrigger TriggerField, int ReferenceID)
        {
            try
            {
                // Pass-through; the data layer decides how the trigger field and ID select the
                // reference.
                return _DataAccess.GetAlarmReference(TriggerField, ReferenceID);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarmReference(FieldsOnTrigger TriggerField, int ReferenceID)");
            }
        }

        /// <summary>
        /// This method returns a list of alarm reference views for certain Device determined by SoftID
        /// </summary>
        public List<AlarmReferenceView> RetrieveAlarmReferenceViews(FieldsOnTrigger TriggerField, string SoftID)
        {
            try
            {
                // Pass-through to the data layer for the references of the device with this SoftID
                // and trigger field.
                return _DataAccess.GetAlarmReferenceViews(TriggerField, SoftID);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAlarmReferenceViews(FieldsOnTrigger TriggerField, string SoftID)");
            }
        }

        #endregion

        #region SaveAlarm Information
        /// <summary>
        /// ConvertValue changes CurrentAlarm in place before the database call, so after this
        /// returns the caller's object holds converted values whether or not the save succeeded.
        /// Saving the same object twice converts it twice. The static alarm cache is not updated
        /// here.
        /// </summary>
        public bool SaveAlarm(Alarm CurrentAlarm)
        {
            try
            {
                _IsNewAlarm = true;

                if (ValidateAlarmData(CurrentAlarm))
                {
                    //Conveting temperature values to Celsius for saving to DB
                    ConvertValue(CurrentAlarm, true);
                    return _DataAccess.SaveAlarm(CurrentAlarm);
                }
                else
                    return false;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "SaveAlarm(Alarm CurrentAlarm)");
            }
        }
        /// <summary>
        /// This medthod creates a new alarm if the origial one is not exists 
        /// or updates it with the values in CurrentAlarm if it is exists 
        /// and returs alarm id.
        /// </summary>
        public int? RestoreAlarm(Alarm CurrentAlarm, IDbTransaction Trans, Statistics Counter)
        {
            try
            {
                int? ResultID;
                // An alarm is identified for restore by name, trigger field and its sensor's
                // SoftID together. A match takes the update path and no match takes the insert
                // path.
                ResultID = _DataAccess.GetAlarmID(CurrentAlarm.AlarmName, CurrentAlarm.TriggerField, CurrentAlarm.AlarmSensor.SoftID);
                if (ResultID != null)
                {
                    // The flags are set to edit mode before ValidateAlarmData runs so the alarm is
                    // validated as an existing one.
                    _IsNewAlarm = false;
                    _IsEditAlarm = true;

                    // The found ID is written onto the incoming object so the update targets the
                    // existing row and the later cache replacement matches by that ID.
                    CurrentAlarm.AlarmID = ResultID;
                    // Short-circuit order matters: the database update runs only if validation
                    // passed. This path stores the values as given, with no ConvertValue call, and
                    // does not refresh attached tree views.
                    if (ValidateAlarmData(CurrentAlarm) && _DataAccess.UpdateAlarm(CurrentAlarm, Trans))
                    {
                        //When Updating an alarm Absolute Levels needs be part of list again to be updated.
                        if (CurrentAlarm.AbsoluteModeAlarm != null)
                        {
                            // Each absolute level's AlarmLevel is swapped for the shared instance
                            // from _AlarmLevels with the same LevelID; levels not found in that
                            // cache keep the object they came with.
                            for (int i = 0; i < CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels.Count; i++)
                            {
                                int _LevelID = (int)CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].AbsoluteAlarmLevel.LevelID;
                                AlarmLevel tempLevel = _AlarmLevels.Find(delegate(AlarmLevel level) { return level.LevelID == _LevelID; });
                                if (tempLevel != null)
                                {
                                    CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].AbsoluteAlarmLevel = tempLevel;
                                }
                            }
                        }
                        // The cache is refreshed only after the relinking, so the cached alarm
                        // holds the shared level objects.
                        UpdateAlarmList(CurrentAlarm);
                    }
                }
                else
                {
                    _IsNewAlarm = true;
                    _IsEditAlarm = false;
                    // Insert path: when validation fails nothing is saved, ResultID stays null and
                    // the counter is unchanged.
                    if (ValidateAlarmData(CurrentAlarm))
                    {
                        // Counter is touched only on this insert path, so it must be non-null when
                        // a new alarm is created.
                        ResultID = _DataAccess.SaveAndGetAlarmID(CurrentAlarm, Trans);
                        Counter.NewAlarms++;
                    }
                }
                // On the update path this is the ID found by name even when validation or the
                // update failed, so a non-null result does not by itself mean the row was written.
                return ResultID;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RestoreAlarm(Alarm CurrentAlarm, IDbTransaction Trans)");
            }
        }

        /// <param name="PreserveID">If true will save the current alarm ID</param>
        public bool SaveAlarm(Alarm CurrentAlarm, bool PreserveID)
        {
            try
            {
                // This overload validates as a new alarm but does no unit conversion, so the
                // values are stored exactly as the object holds them.
                _IsNewAlarm = true;

                if (ValidateAlarmData(CurrentAlarm))
                {
                    return _DataAccess.SaveAlarm(CurrentAlarm, PreserveID);
                }
                else
                    return false;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "SaveAlarm(Alarm CurrentAlarm, bool PreserveID)");
            }
        }

        /// <summary>
        /// Not wrapped in try/catch, so exceptions from validation or the data layer reach the
        /// caller unwrapped. No unit conversion is done; returns null when validation fails.
        /// </summary>
        public int? SaveAndRetriveAlarmID(Alarm CurrentAlarm, IDbTransaction Trans)
        {
            int? Result = null;
            _IsNewAlarm = true;
            _IsEditAlarm = false;

            if (ValidateAlarmData(CurrentAlarm))
            {
                Result = _DataAccess.SaveAndGetAlarmID(CurrentAlarm, Trans);
            }
            return Result;
        }

        /// <summary>
        /// Returns null when validation fails. Otherwise it converts units in place and returns
        /// whatever alarm object the data layer gives back; the static cache is not updated.
        /// </summary>
        public Alarm SaveAndRetrieveAlarm(Alarm CurrentAlarm)
        {
            try
            {
                _IsNewAlarm = true;
                Alarm ResultAlarm = null;

                //Validating Object
                if (ValidateAlarmData(CurrentAlarm))
                {
                    //Conveting temperature values to Celsius for saving to DB
                    ConvertValue(CurrentAlarm, true);

                    ResultAlarm = _DataAccess.SaveAndGetAlarm(CurrentAlarm);
                }
                return ResultAlarm;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "SaveAndRetrieveAlarm(Alarm CurrentAlarm)");
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Order matters: set the edit flags, validate, convert units in place, then write through
        /// the caller's transaction. The cache and attached views change only when the data layer
        /// reports success, and that happens right away, whatever the caller later does with Trans.
        /// </summary>
        public bool UpdateAlarm(Alarm CurrentAlarm, IDbTransaction Trans)
        {
            try
            {
                bool Result = false;
                _IsNewAlarm = false;
                _IsEditAlarm = true;

                //Validating Object
                if (ValidateAlarmData(CurrentAlarm))
                {
                    //Conveting temperature values to Celsius for saving to DB
                    ConvertValue(CurrentAlarm, true);

                    if (_DataAccess.UpdateAlarm(CurrentAlarm, Trans))
                    {
                        UpdateAlarmList(CurrentAlarm);
                        UpdateAlarmAttachNodes(CurrentAlarm);
                        Result = true;
                    }
                }
                return Result;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "UpdateAlarm(Alarm CurrentAlarm, IDbTransaction Trans)");
            }
        }
        /// <summary>
        /// Same sequence as the transactional overload, with the data layer handling the write
        /// without a caller-supplied transaction.
        /// </summary>
        public bool UpdateAlarm(Alarm CurrentAlarm)
        {
            try
            {
                bool Result = false;
                _IsNewAlarm = false;
                _IsEditAlarm = true;

                //Validating Object
                if (ValidateAlarmData(CurrentAlarm))
                {
                    //Conveting temperature values to Celsius for saving to DB
                    ConvertValue(CurrentAlarm, true);

                    if (_DataAccess.UpdateAlarm(CurrentAlarm))
                    {
                        UpdateAlarmList(CurrentAlarm);
                        UpdateAlarmAttachNodes(CurrentAlarm);
                        Result = true;
                    }
                }
                return Result;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "UpdateAlarm(Alarm CurrentAlarm)");
            }
        }

        /// <summary>
        /// Gets the nodes attached to the alarm from the database, then patches each one's
        /// CategoryView in the tree: any copy with the same AlarmID is removed and the new object
        /// is appended. Measurement alarm levels and node alarms are then recomputed. Nodes that
        /// are not CategoryViews in the tree are skipped.
        /// </summary>
        public void UpdateAlarmAttachNodes(Alarm CurrentAlarm)
        {
            try
            {
                _AttachAlarmUpdated = false;
                List<NodeBase> NodeList = RetrieveAttachedNodes(Convert.ToInt32(CurrentAlarm.AlarmID));
                for (int i = 0; i < NodeList.Count; i++)
                {
                    CategoryView TempNodeView = NodeBusinessLogic.TreeNodes[NodeList[i].NodeID] as CategoryView;
                    if (TempNodeView != null)
                    {
                        Alarm Temp = TempNodeView.AttachedAlarms.Find(delegate(Alarm Al) { return Al.AlarmID == CurrentAlarm.AlarmID; });
                        if (Temp != null)
                        {
                            TempNodeView.AttachedAlarms.Remove(Temp);
                        }
                        // Appended whether or not an older copy was found, so a view that lacked
                        // the alarm gains it.
                        TempNodeView.AttachedAlarms.Add(CurrentAlarm);
                        // Recomputation runs after the view's list is patched, so it sees the new
                        // alarm object and thresholds.
                        MeasurementBusinessLogic.RefreshAlarmLevel(Convert.ToInt32(NodeList[i].NodeID.ToString()));
                        NodeBusinessLogic.RefreshAlarm(Convert.ToInt32(NodeList[i].NodeID.ToString()));
                        _AttachAlarmUpdated = true;
                    }
                }
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "UpdateAlarmAttachNodes(Alarm CurrentAlarm)");
            }
        }
        #endregion

        #region AttachAlarm, DetachAlarm
        public bool IsAttached(int CurrentAlarmID)
        {
            try
            {
                // Asks only whether the alarm is attached to any category; used by DeleteAlarm to
                // pick the confirmation text.
                return _DataAccess.IsAlarmAttached(CurrentAlarmID);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "IsAttached(int CurrentAlarmID)");
            }
        }
        
        /// <param name="CategoryID">Category that has the alarm</param>
        /// <param name="AlarmID">Which alarm</param>
        public bool AttachAlarm(int CategoryID, int AlarmID)
        {
            try
            {
                // An alarm already attached to this category is refused with a warning and false,
                // and the database is not touched.
                if (_DataAccess.IsAlarmAttached(AlarmID, CategoryID))
                {
                    string MsgCaption = _ResManager.GetString("z_capalreadyatthtocat", BLShared.CurrentUICulture);
                    MessageBox.Show(_ResManager.GetString("z_magalreadyatthtocat", BLShared.CurrentUICulture), MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else
                {
                    // The database attach runs while the arguments are evaluated, before
                    // RefreshAttachedAlarms is entered; its success becomes Done and decides
                    // whether the view reloads.
                    return RefreshAttachedAlarms(new string[] { CategoryID.ToString() }, _DataAccess.AttachAlarm(CategoryID, AlarmID));
                }
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "AttachAlarm(int CategoryID, int AlarmID)");
            }
        }

        public bool AttachAlarm(string[] CategoryIDs, int AlarmID)
        {
            try
            {
                // If the data layer reports the alarm already attached for these categories,
                // nothing is attached for any of them and false is returned after the warning.
                if (_DataAccess.IsAlarmAttached(AlarmID, CategoryIDs))
                {
                    string MsgCaption = _ResManager.GetString("z_capalreadyatthtocats", BLShared.CurrentUICulture);
                    MessageBox.Show(_ResManager.GetString("z_msgalreadyatthtocats", BLShared.CurrentUICulture), MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else
                {
                    // All categories are attached in one data-layer call, then each listed
                    // category's view is reloaded if that call succeeded.
                    return RefreshAttachedAlarms(CategoryIDs, _DataAccess.AttachAlarm(CategoryIDs, AlarmID));
                }
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "AttachAlarm(string[] CategoryIDs, int AlarmID)");
            }
        }

        /// <param name="CategoryID">Category that has the alarm</param>
        /// <param name="AlarmID">Which alarm</param>
        public bool DetachAlarm(int CategoryID, int AlarmID)
        {
            try
            {
                // Detaching asks for no confirmation and does not check that the alarm was
                // attached; the view reloads only if the data layer reports success.
                return RefreshAttachedAlarms(new string[] { CategoryID.ToString() }, _DataAccess.DetachAlarm(CategoryID, AlarmID));

            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "DetachAlarm(int CategoryID, int AlarmID)");
            }
        }

        /// <param name="CategoryID">Category that has the alarm</param>
        public bool DetachAllAlarms(int CategoryID)
        {
            try
            {
                // Removes every alarm from the category in the database, then reloads its view's
                // list, which then holds whatever the database still reports as attached.
                return RefreshAttachedAlarms(new string[] { CategoryID.ToString() }, _DataAccess.DetachAllAlarms(CategoryID));

            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "DetachAllAlarms(int CategoryID)");
            }
        }

        /// <summary>
        /// After an attach or detach, reloads the attached alarms of the points held in the tree
        /// cache, which the points' alarm levels are computed from. Returns Done.
        /// </summary>
        private bool RefreshAttachedAlarms(string[] CategoryIDs, bool Done)
        {
            // When Done is false no view is touched and false is returned. Each ID must parse as
            // an integer; otherwise Convert.ToInt32 throws and the public callers rethrow it
            // wrapped.
            if (Done)
            {
                // An instance is created because RetrieveAttachedAlarms is an instance method of
                // NodeBusinessLogic.
                NodeBusinessLogic NodeBL = new NodeBusinessLogic();
                for (int i = 0; i < CategoryIDs.Length; i++)
                {
                    CategoryView TempNodeView = NodeBusinessLogic.TreeNodes[Convert.ToInt32(CategoryIDs[i])] as CategoryView;
                    if (TempNodeView != null)
                    {
                        // Replaces the whole list with a fresh database read, unlike
                        // UpdateAlarmAttachNodes, which patches one entry in place.
                        TempNodeView.AttachedAlarms = NodeBL.RetrieveAttachedAlarms(Convert.ToInt32(CategoryIDs[i]));
                    }
                }
            }
            return Done;
        }
        #endregion

        #region DeleteAlarm
        /// <summary>
        /// Asks for confirmation, with different wording when the alarm is attached to categories.
        /// Answering No returns false with nothing changed; answering Yes deletes it from the
        /// database and from the attached views, then returns true.
        /// </summary>
        public bool DeleteAlarm(int CurrentAlarmID)
        {
            try
            {
                bool DoDelete = false;
                if (_DataAccess.IsAlarmAttached(CurrentAlarmID))
                {
                    string MsgCaption = _ResManager.GetString("z_capconfrmdeleteattached", BLShared.CurrentUICulture);
                    if (MessageBox.Show(_ResManager.GetString("z_msgconfrmdeleteattached", BLShared.CurrentUICulture)
                                    , MsgCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DoDelete = true;
                    }
                }
                else
                {
                    string MsgCaption = _ResManager.GetString("z_capconfrmdelete", BLShared.CurrentUICulture);
                    if (MessageBox.Show(_ResManager.GetString("z_msgconfrmdelete", BLShared.CurrentUICulture)
                                    , MsgCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DoDelete = true;
                    }
                }
                if (DoDelete)
                {
                    // The attached nodes are read before the database delete, so the list still
                    // names every view that held the alarm.
                    List<NodeBase> TempNodeList = RetrieveAttachedNodes(CurrentAlarmID);
                    _DataAccess.DeleteAlarm(CurrentAlarmID);
                    DeleteAlarmFromAttachNodes(TempNodeList, CurrentAlarmID);
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "DeleteAlarm(int CurrentAlarmID)");
            }
        }
        
        /// <summary>
        /// Removes the alarm by ID from the CategoryView of each given node, then recomputes
        /// measurement alarm levels and node alarms; nothing is added back. Nodes that are not
        /// CategoryViews in the tree are skipped, and the flag ends true only if at least one view
        /// was touched.
        /// </summary>
        public void DeleteAlarmFromAttachNodes(List<NodeBase> NodeList, int CurrentAlarmID)
        {
            try
            {
                _AttachAlarmUpdated = false;
                for (int i = 0; i < NodeList.Count; i++)
                {
                    CategoryView TempNodeView = NodeBusinessLogic.TreeNodes[NodeList[i].NodeID] as CategoryView;
                    if (TempNodeView != null)
                    {
                        // A view that no longer holds the alarm still gets its levels recomputed
                        // below.
                        Alarm Temp = TempNodeView.AttachedAlarms.Find(delegate(Alarm Al) { return Al.AlarmID == CurrentAlarmID; });
                        if (Temp != null)
                        {
                            TempNodeView.AttachedAlarms.Remove(Temp);
                        }                        
                        MeasurementBusinessLogic.RefreshAlarmLevel(Convert.ToInt32(NodeList[i].NodeID.ToString()));
                        NodeBusinessLogic.RefreshAlarm(Convert.ToInt32(NodeList[i].NodeID.ToString()));
                        _AttachAlarmUpdated = true;
                    }
                }
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "UpdateAlarmAttachNodes(Alarm CurrentAlarm)");
            }
        }

        public List<NodeBase> RetrieveAttachedNodes(int AlarmID)
        {
            try
            {
                // Reads the attachment data from the database, not from the in-memory tree.
                return _DataAccess.GetAttachedNodes(AlarmID);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveAttachedNodes(int AlarmID)");
            }
        }
        #endregion

        #region RelativeValues
        /// <summary>
        /// Will return relative value object for each node in NodeList and each relative alarm 
        /// with its reference type.
        /// </summary>
        public List<RelativeValues> RetrieveRelativeValues(List<Alarm> Alarms, List<string> NodeIds)
        {
            try
            {
                // The data layer builds a relative value for each node and each relative alarm;
                // this layer only wraps exceptions.
                return _DataAccess.GetRelativeValues(Alarms, NodeIds);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "RetrieveRelativeValues(List<Alarm> Alarms)");
            }
        }

        /// <summary>
        /// Will save Relative values in List<RelativeValues>
        /// </summary>
        public bool SaveRelatieveValues(List<RelativeValues> RelativeVales)
        {
            try
            {
                // The data layer's success result is returned unchanged.
                return _DataAccess.SaveRelatieveValues(RelativeVales);
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "SaveRelatieveValues(Hashtable RelativeVales)");
            }
        }
        #endregion
        #endregion

        #region - Private Methods -

        /// <summary>
        /// Rewrites the unit-dependent thresholds of an alarm in place, choosing the converter from
        /// the sensor group and trigger field. Temperature converters serve the Tempreture group
        /// and the Dry field of Humidity_Temperature. Acceleration converters serve RMS and peak
        /// acceleration, and velocity converters RMS speed, both only for Accelerometer_Basic.
        /// Relative humidity and every other combination are left unchanged. InsertToDB is passed
        /// straight to the converter, and every caller shown passes true.
        /// </summary>
        internal void ConvertValue(Alarm CurrentAlarm, bool InsertToDB)
        {
            try
            {
                // Absolute thresholds, safe LowerLimit/UpperLimit and relative differences are all
                // handled for temperature; every value goes through ConvertNullable, so unset
                // values stay null.
                if (CurrentAlarm.AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
                {
                    //Convert Absolute Levels
                    if (CurrentAlarm.AbsoluteModeAlarm != null)
                    {
                        for (int i = 0; i < CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels.Count; i++)
                        {
                            // Every entry of AbsoluteLevels is converted, not only the alert,
                            // warning and danger levels validated earlier.
                            CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue = ConvertNullable(CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue, MeasurementBusinessLogic.ConvertTemperatureValue, InsertToDB);
                        }
                    }
                    //Convert Safe Levels
                    if (CurrentAlarm.SafeModeAlarm != null)
                    {
                        CurrentAlarm.SafeModeAlarm.LowerLimit = ConvertNullable(CurrentAlarm.SafeModeAlarm.LowerLimit, MeasurementBusinessLogic.ConvertTemperatureValue, InsertToDB);
                        CurrentAlarm.SafeModeAlarm.UpperLimit = ConvertNullable(CurrentAlarm.SafeModeAlarm.UpperLimit, MeasurementBusinessLogic.ConvertTemperatureValue, InsertToDB);
                    }
                    //Convert Relative Levels
                    if (CurrentAlarm.RelativeModeAlarm != null)
                    {
                        for (int i = 0; i < CurrentAlarm.RelativeModeAlarm.RelativeLevels.Count; i++)
                        {
                            // Relative levels hold differences, so they go through the percentage
                            // converter rather than the value converter.
                            CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference = ConvertNullable(CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference, MeasurementBusinessLogic.ConvertTemperaturePercentage, InsertToDB);
                            CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference = ConvertNullable(CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference, MeasurementBusinessLogic.ConvertTemperaturePercentage, InsertToDB);
                        }
                    }
                }
                else if (CurrentAlarm.AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Humidity_Temperature)
                {
                    // The Dry trigger field is converted exactly as in the Tempreture group above.
                    if (CurrentAlarm.TriggerField == FieldsOnTrigger.Dry)
                    {
                        //Convert Absolute Levels
                        if (CurrentAlarm.AbsoluteModeAlarm != null)
                        {
                            for (int i = 0; i < CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels.Count; i++)
                            {
                                CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue = ConvertNullable(CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue, MeasurementBusinessLogic.ConvertTemperatureValue, InsertToDB);
                            }
                        }
                        //Convert Safe Levels
                        if (CurrentAlarm.SafeModeAlarm != null)
                        {
                            CurrentAlarm.SafeModeAlarm.LowerLimit = ConvertNullable(CurrentAlarm.SafeModeAlarm.LowerLimit, MeasurementBusinessLogic.ConvertTemperatureValue, InsertToDB);
                            CurrentAlarm.SafeModeAlarm.UpperLimit = ConvertNullable(CurrentAlarm.SafeModeAlarm.UpperLimit, MeasurementBusinessLogic.ConvertTemperatureValue, InsertToDB);
                        }
                        //Convert Relative Levels
                        if (CurrentAlarm.RelativeModeAlarm != null)
                        {
                            for (int i = 0; i < CurrentAlarm.RelativeModeAlarm.RelativeLevels.Count; i++)
                            {
                                CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference = ConvertNullable(CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference, MeasurementBusinessLogic.ConvertTemperaturePercentage, InsertToDB);
                                CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference = ConvertNullable(CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference, MeasurementBusinessLogic.ConvertTemperaturePercentage, InsertToDB);
                            }
                        }
                    }
                    else if (CurrentAlarm.TriggerField == FieldsOnTrigger.RelativeHumidity)
                    {
                        //No need for Convertion
                    }
                }
                else if (CurrentAlarm.AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Accelerometer_Basic)
                {
                    // Both RMS and peak acceleration use the acceleration converters; values go
                    // through the value converter and differences through the percentage
                    // converter.
                    if (CurrentAlarm.TriggerField == FieldsOnTrigger.RMSAcceleration
                        || CurrentAlarm.TriggerField == FieldsOnTrigger.PeakAcceleration)
                    {
                        //Convert Absolute
                        if (CurrentAlarm.AbsoluteModeAlarm != null)
                        {
                            for (int i = 0; i < CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels.Count; i++)
                            {
                                CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue = ConvertNullable(CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue, MeasurementBusinessLogic.ConvertAccelerationValue, InsertToDB);
                            }
                        }
                        //Convert Safe Mode
                        if (CurrentAlarm.SafeModeAlarm != null)
                        {
                            CurrentAlarm.SafeModeAlarm.LowerLimit = ConvertNullable(CurrentAlarm.SafeModeAlarm.LowerLimit, MeasurementBusinessLogic.ConvertAccelerationValue, InsertToDB);
                            CurrentAlarm.SafeModeAlarm.UpperLimit = ConvertNullable(CurrentAlarm.SafeModeAlarm.UpperLimit, MeasurementBusinessLogic.ConvertAccelerationValue, InsertToDB);
                        }
                        //Convert Relative Mode
                        if (CurrentAlarm.RelativeModeAlarm != null)
                        {
                            for (int i = 0; i < CurrentAlarm.RelativeModeAlarm.RelativeLevels.Count; i++)
                            {
                                CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference = ConvertNullable(CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference, MeasurementBusinessLogic.ConvertAccelerationPercentage, InsertToDB);
                                CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference = ConvertNullable(CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference, MeasurementBusinessLogic.ConvertAccelerationPercentage, InsertToDB);
                            }
                        }
                    }
                    else if (CurrentAlarm.AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                             && CurrentAlarm.TriggerField == FieldsOnTrigger.RMSSpeed)
                    {
                        //Convert Absolute
                        if (CurrentAlarm.AbsoluteModeAlarm != null)
                        {
                            // RMS speed thresholds use the velocity value converter, and the
                            // relative differences below use the velocity percentage converter.
                            for (int i = 0; i < CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels.Count; i++)
                            {
                                CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue = ConvertNullable(CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue, MeasurementBusinessLogic.ConvertVelocityValue, InsertToDB);
                            }
                        }
                        //Convert Safe Mode
                        if (CurrentAlarm.SafeModeAlarm != null)
                        {
                            CurrentAlarm.SafeModeAlarm.LowerLimit = ConvertNullable(CurrentAlarm.SafeModeAlarm.LowerLimit, MeasurementBusinessLogic.ConvertVelocityValue, InsertToDB);
                            CurrentAlarm.SafeModeAlarm.UpperLimit = ConvertNullable(CurrentAlarm.SafeModeAlarm.UpperLimit, MeasurementBusinessLogic.ConvertVelocityValue, InsertToDB);
                        }
                        //Convert Relative Mode
                        if (CurrentAlarm.RelativeModeAlarm != null)
                        {
                            for (int i = 0; i < CurrentAlarm.RelativeModeAlarm.RelativeLevels.Count; i++)
                            {
                                CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference = ConvertNullable(CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference, MeasurementBusinessLogic.ConvertVelocityPercentage, InsertToDB);
                                CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference = ConvertNullable(CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference, MeasurementBusinessLogic.ConvertVelocityPercentage, InsertToDB);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                throw new GARRALIAException(exp.Message, "AlarmBusinessLogic", "ConvertTemperatureValue(Alarm CurrentAlarm, bool InsertToDB)");
            }
        }
        
        /// <summary>
        /// Converts a value that is set; an empty one (null) stays empty.
        /// </summary>
        private static double? ConvertNullable(double? Value, Func<double, bool, double> Converter, bool InsertToDB)
        {
            // A null value is returned unchanged without calling the converter; for a value such
            // as 25 the result is Converter(25, InsertToDB).
            return Value.HasValue ? Converter(Value.Value, InsertToDB) : Value;
        }

        #endregion
    }
}
