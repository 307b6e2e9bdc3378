/*
 * Reads and writes alarm definitions and their links to measurement points through the shared
 * database wrapper, whose connection PrepareCommand opens for each command outside a transaction
 * and each method closes in its finally block. Reading alarms runs one batch of five queries in
 * ReadAlarms, then fills in the sensor and the relative reference with further calls once the
 * reader is closed. Writes go through InTransaction, which joins a given or already open
 * transaction or else begins, commits and closes its own. InsertAlarm writes the header and then
 * InsertModes writes the mode rows under its ID. Relative values for a handheld come from the
 * reference, first or latest reading of each attached point.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.Node;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Views.Alarm;

#endregion

namespace UltraWave_Suite.Alarm
{
    /// <summary>
    /// The alarm tables: the levels (tbl_mast_alarmlevels), the headers (tbl_mast_alarmheader) with
    /// their safe, absolute and relative modes (tbl_mast_safealarm, tbl_mast_absolutealarm,
    /// tbl_mast_relativealarm, tbl_mast_relativelevels), and the links to the points
    /// (tbl_mast_alarminnode, created with the nodes). The same SQL runs on a handheld's database
    /// while it is registered (export of the attached alarms and relative values).
    /// </summary>
    public class AlarmDataAccess : DataAccess
    {
        #region Private Variables

        /// <summary>The levels never change once created, so they are read once.</summary>
        private static List<AlarmLevel> _LevelCache;
        /// <summary>
        /// Serialises the fill and the copy of the level cache in GetAlarmLevels, so two callers do
        /// not both query the table and none sees the cache while it is replaced.
        /// </summary>
        private static readonly object _LevelLock = new object();

        #endregion

        #region Create

        /// <summary>
        /// Returns the DDL script; CREATE TABLE IF NOT EXISTS lets it run again on a database that
        /// already has the tables. Each table is created after the tables its foreign keys refer
        /// to. The ON DELETE CASCADE keys remove the absolute, safe and relative rows along with
        /// their header, and the relative levels along with their relative row.
        /// </summary>
        private string CreateAlarmObjects()
        {
            return @"CREATE TABLE IF NOT EXISTS tbl_mast_alarmlevels (
                        level_id integer NOT NULL,
                        level_name character varying(20) NOT NULL,
                        level_color integer NOT NULL,
                        CONSTRAINT pk_alarmlevels PRIMARY KEY (level_id));
                    CREATE TABLE IF NOT EXISTS tbl_mast_alarmheader (
                        ah_id serial NOT NULL,
                        ah_name character varying(50) NOT NULL,
                        trigger_on smallint NOT NULL,
                        soft_id character varying(6) NOT NULL,
                        CONSTRAINT pk_alarmheader PRIMARY KEY (ah_id));
                    CREATE TABLE IF NOT EXISTS tbl_mast_absolutealarm (
                        det_id serial NOT NULL,
                        ah_id integer NOT NULL,
                        level_id integer NOT NULL,
                        th_value double precision NOT NULL,
                        valid_on smallint NOT NULL,
                        CONSTRAINT pk_absolutealarm PRIMARY KEY (det_id),
                        CONSTRAINT fk_absolute_header FOREIGN KEY (ah_id) REFERENCES tbl_mast_alarmheader (ah_id) ON DELETE CASCADE,
                        CONSTRAINT fk_absolute_level FOREIGN KEY (level_id) REFERENCES tbl_mast_alarmlevels (level_id));
                    CREATE TABLE IF NOT EXISTS tbl_mast_safealarm (
                        det_id serial NOT NULL,
                        ah_id integer NOT NULL,
                        lower_limit double precision,
                        upper_limit double precision,
                        has_lowlimit smallint NOT NULL,
                        has_uplimit smallint NOT NULL,
                        CONSTRAINT pk_safealarm PRIMARY KEY (det_id),
                        CONSTRAINT fk_safe_header FOREIGN KEY (ah_id) REFERENCES tbl_mast_alarmheader (ah_id) ON DELETE CASCADE);
                    CREATE TABLE IF NOT EXISTS tbl_mast_relativealarm (
                        det_id serial NOT NULL,
                        ah_id integer NOT NULL,
                        is_refvalue smallint NOT NULL,
                        refval_id integer,
                        CONSTRAINT pk_relativealarm PRIMARY KEY (det_id),
                        CONSTRAINT fk_relative_header FOREIGN KEY (ah_id) REFERENCES tbl_mast_alarmheader (ah_id) ON DELETE CASCADE);
                    CREATE TABLE IF NOT EXISTS tbl_mast_relativelevels (
                        rl_id serial NOT NULL,
                        det_id integer NOT NULL,
                        rl_type smallint NOT NULL,
                        warning_value double precision,
                        danger_value double precision,
                        CONSTRAINT pk_relativelevels PRIMARY KEY (rl_id),
                        CONSTRAINT fk_relativelevels FOREIGN KEY (det_id) REFERENCES tbl_mast_relativealarm (det_id) ON DELETE CASCADE);";
        }

        /// <summary>
        /// Creates the alarm tables and the four levels. Runs before the nodes' tables, whose
        /// tbl_mast_alarminnode refers to tbl_mast_alarmheader.
        /// </summary>
        public bool CreateDatabaseObjects()
        {
            try
            {
                // The tables come first, since SaveLevel inserts into tbl_mast_alarmlevels. Each
                // level insert skips an ID that is already stored, so running this again keeps the
                // existing rows and their colours.
                ExecuteSQL(CreateAlarmObjects());
                SaveLevel(AlarmBusinessLogic.AlarmLevels.Normal, Color.LimeGreen);
                SaveLevel(AlarmBusinessLogic.AlarmLevels.Alert, Color.Gold);
                SaveLevel(AlarmBusinessLogic.AlarmLevels.Warning, Color.DarkOrange);
                SaveLevel(AlarmBusinessLogic.AlarmLevels.Danger, Color.Red);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, from the DDL or from a level insert, is rethrown as SDTException
                // carrying only the message; the method returns true or throws, never false.
                throw new SDTException(ex.Message, "AlarmDataAccess", "CreateDatabaseObjects()");
            }
        }

        /// <summary>
        /// Stores a level under its enum number (Alert gives level_id 3) with the member's name and
        /// the colour's ARGB packed into an int. The on conflict clause leaves an existing row with
        /// that ID as it is. No catch here: an error reaches CreateDatabaseObjects, which wraps it.
        /// </summary>
        private void SaveLevel(AlarmBusinessLogic.AlarmLevels Level, Color LevelColor)
        {
            IDbCommand command = PrepareCommand("insert into tbl_mast_alarmlevels (level_id, level_name, level_color) values ("
                + P("id") + ", " + P("name") + ", " + P("color") + ") on conflict (level_id) do nothing;", null);
            try
            {
                _Database.SetParameter(command, DbType.Int32, "id", (int)Level);
                _Database.SetParameter(command, DbType.String, "name", Level.ToString());
                _Database.SetParameter(command, DbType.Int32, "color", LevelColor.ToArgb());
                command.ExecuteNonQuery();
            }
            finally
            {
                // Closes the connection that PrepareCommand opened, also when the insert throws.
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// The alarm tables have no upgrade step of their own.
        /// </summary>
        public bool VersionUpdate(BLShared.UASVersions CurrentVersion)
        {
            return true;
        }

        #endregion

        #region Levels

        /// <summary>
        /// Fills the shared cache on first use, or again while it is empty, so a table without
        /// levels is queried on every call. Returns a new list each time: callers may add or remove
        /// items without touching the cache, but the AlarmLevel objects in it are the cached ones.
        /// </summary>
        public List<AlarmLevel> GetAlarmLevels()
        {
            try
            {
                lock (_LevelLock)
                {
                    if (_LevelCache == null || _LevelCache.Count == 0)
                    {
                        List<AlarmLevel> levels = new List<AlarmLevel>();
                        // Ordered by level_id, so for the levels CreateDatabaseObjects stores the
                        // list runs Normal, Alert, Warning, Danger.
                        using (IDataReader reader = ExecuteReader("select level_id, level_name, level_color from tbl_mast_alarmlevels order by level_id;"))
                        {
                            while (reader.Read())
                            {
                                AlarmLevel level = new AlarmLevel();
                                level.LevelID = Convert.ToInt32(reader["level_id"]);
                                level.LevelName = reader["level_name"].ToString();
                                level.LevelColor = new AlarmColor();
                                level.LevelColor.Argb = Convert.ToInt32(reader["level_color"]);
                                levels.Add(level);
                            }
                        }
                        // The cache is assigned only after the whole read succeeded; a failing
                        // read leaves it as it was and the next call queries again.
                        _LevelCache = levels;
                    }
                    return new List<AlarmLevel>(_LevelCache);
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "GetAlarmLevels()");
            }
        }

        /// <summary>
        /// The level with this ID, or null.
        /// </summary>
        public AlarmLevel GetAlarmLevel(int LevelID)
        {
            // Searches the cached copy, so after the cache is filled no query runs.
            return GetAlarmLevels().Find(delegate(AlarmLevel Level) { return Level.LevelID == LevelID; });
        }

        #endregion

        #region Read alarms

        /// <summary>
        /// Whether another alarm of the same sensor has this name (the alarm's own row aside).
        /// </summary>
        public bool AlarmNameExsits(Alarm CurrentAlarm)
        {
            // The name is trimmed and both sides are lowered, the same trim SetHeader applies when
            // saving, so "Pump " and "pump" clash on the same sensor. A new alarm without AlarmID
            // binds -1 in place of its own ID, and an alarm without a sensor binds an empty
            // SoftID.
            IDbCommand command = PrepareCommand("select count(*) from tbl_mast_alarmheader where lower(ah_name) = lower(" + P("name")
                + ") and soft_id = " + P("soft") + " and ah_id <> " + P("id") + ";", null);
            try
            {
                _Database.SetParameter(command, DbType.String, "name", (CurrentAlarm.AlarmName ?? string.Empty).Trim());
                _Database.SetParameter(command, DbType.String, "soft", CurrentAlarm.AlarmSensor == null ? string.Empty : CurrentAlarm.AlarmSensor.SoftID);
                _Database.SetParameter(command, DbType.Int32, "id", CurrentAlarm.AlarmID ?? -1);
                // Any matching row makes the name taken.
                return Convert.ToInt64(command.ExecuteScalar()) > 0;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "AlarmNameExsits(Alarm CurrentAlarm)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Lists every header with only its ID and name, sorted by name and then ID so equal names
        /// keep a fixed order; no modes, sensor or levels are read, so it stays one query.
        /// </summary>
        public List<AlarmBase> GetAlarmNameList()
        {
            List<AlarmBase> names = new List<AlarmBase>();
            try
            {
                using (IDataReader reader = ExecuteReader("select ah_id, ah_name from tbl_mast_alarmheader order by ah_name, ah_id;"))
                {
                    while (reader.Read())
                    {
                        AlarmBase alarm = new AlarmBase();
                        alarm.AlarmID = Convert.ToInt32(reader["ah_id"]);
                        alarm.AlarmName = reader["ah_name"].ToString();
                        names.Add(alarm);
                    }
                }
                return names;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "GetAlarmNameList()");
            }
        }

        /// <summary>
        /// The alarm with this ID, or null.
        /// </summary>
        public Alarm GetAlarm(int AlarmID)
        {
            // Takes the ID-list path with one ID, so the result is read as fully as GetAlarms
            // reads it; an unknown ID gives an empty list and so null.
            List<Alarm> alarms = GetAlarms(new string[] { AlarmID.ToString() });
            return alarms.Count > 0 ? alarms[0] : null;
        }

        public List<Alarm> GetAlarms()
        {
            // 1 = 1 is a Where that matches every header; it binds no parameters, so null is
            // passed for them.
            return ReadAlarms("1 = 1", null);
        }

        public List<Alarm> GetAlarms(string[] AlarmIDs)
        {
            return GetAlarms(AlarmIDs, true);
        }

        /// <summary>
        /// The alarms with these IDs. The levels are always read from the shared level list, so
        /// WithAlarmLevel changes nothing.
        /// </summary>
        public List<Alarm> GetAlarms(string[] AlarmIDs, bool WithAlarmLevel)
        {
            // An empty list returns before InList would build "h.ah_id in ()", which the database
            // could not run.
            if (AlarmIDs == null || AlarmIDs.Length == 0)
            {
                return new List<Alarm>();
            }
            List<int> ids = new List<int>();
            foreach (string id in AlarmIDs)
            {
                // Each ID must be an integer string; a non-numeric one throws FormatException
                // here, before any query and outside the SDTException wrapping.
                ids.Add(Convert.ToInt32(id));
            }
            // The IDs become numbered parameters ah0, ah1, ... in the Where and SetList binds them
            // under the same names in the same order: IDs "7" and "12" give h.ah_id in (ah0, ah1)
            // with ah0 = 7 and ah1 = 12, each name in the database's parameter style.
            return ReadAlarms(InList("h.ah_id", "ah", ids.Count), delegate(IDbCommand command) { SetList(command, "ah", ids); });
        }

        /// <summary>
        /// The alarms defined for the sensor with this SoftID.
        /// </summary>
        public List<Alarm> GetAlarmsBySoftID(string SoftID)
        {
            // The SoftID must match exactly, unlike the case-insensitive name check in
            // AlarmNameExsits.
            return ReadAlarms("h.soft_id = " + P("soft"), delegate(IDbCommand command) { _Database.SetParameter(command, DbType.String, "soft", SoftID); });
        }

        /// <summary>
        /// The alarms that fit the point: those defined for the sensor of its category detail.
        /// </summary>
        public List<Alarm> GetAlarmsByCategoryID(int CategoryID)
        {
            // CategoryID is used as a node_id: the subquery takes every SoftID recorded for that
            // node in tbl_mast_categorydetail, so a node with several rows there gets the alarms
            // of each of those sensors, and a node with none gets an empty list.
            return ReadAlarms("h.soft_id in (select soft_id from tbl_mast_categorydetail where node_id = " + P("node") + ")",
                delegate(IDbCommand command) { _Database.SetParameter(command, DbType.Int32, "node", CategoryID); });
        }

        /// <summary>
        /// The ID of the alarm with this name, field and sensor, or null.
        /// </summary>
        public int? GetAlarmID(string AlarmName, AlarmBusinessLogic.FieldsOnTrigger TriggerField, string SoftID)
        {
            // Name, field and SoftID must all match exactly, the name untrimmed and case included;
            // when several headers match, the lowest ah_id is returned.
            IDbCommand command = PrepareCommand("select ah_id from tbl_mast_alarmheader where ah_name = " + P("name")
                + " and trigger_on = " + P("trigger") + " and soft_id = " + P("soft") + " order by ah_id limit 1;", null);
            try
            {
                _Database.SetParameter(command, DbType.String, "name", AlarmName);
                _Database.SetParameter(command, DbType.Int16, "trigger", (short)TriggerField);
                _Database.SetParameter(command, DbType.String, "soft", SoftID);
                object id = command.ExecuteScalar();
                // No row gives null from ExecuteScalar; DBNull is checked as well, and both become
                // null.
                return (id == null || id is DBNull) ? (int?)null : Convert.ToInt32(id);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "GetAlarmID(string AlarmName, FieldsOnTrigger TriggerField, string SoftID)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Reads the headers matching Where (on tbl_mast_alarmheader h) and then their modes, five
        /// queries in all; a mode an alarm does not use stays null.
        /// </summary>
        private List<Alarm> ReadAlarms(string Where, Action<IDbCommand> SetParameters)
        {
            List<Alarm> alarms = new List<Alarm>();
            // byID maps ah_id to its alarm so the rows of the later result sets find their header;
            // relativeByDetail does the same from a relative row's det_id for its levels.
            Dictionary<int, Alarm> byID = new Dictionary<int, Alarm>();
            Dictionary<int, RelativeModeAlarm> relativeByDetail = new Dictionary<int, RelativeModeAlarm>();
            // Reference IDs and SoftIDs are set aside and resolved in the loop after the reader
            // and connection are closed; GetAlarmReference prepares commands of its own.
            Dictionary<RelativeModeAlarm, int> referenceIDs = new Dictionary<RelativeModeAlarm, int>();
            Dictionary<Alarm, string> softIDs = new Dictionary<Alarm, string>();
            // The Where is repeated as this subquery so every mode query selects the rows of the
            // same headers; each parameter SetParameters binds is therefore used in several
            // statements of the batch.
            string headers = "(select h.ah_id from tbl_mast_alarmheader h where " + Where + ")";
            SensorBusinessLogic sensorBL = new SensorBusinessLogic();
            try
            {
                // Read before the reader opens: the connection serves one query at a time.
                List<AlarmLevel> levels = GetAlarmLevels();
                // Five statements in one command, read in this order with NextResult: headers,
                // absolute levels, safe limits, relative rows, relative levels; the loops below
                // follow that order. Relative levels are sorted by rl_type, so each alarm lists
                // its GrowingUp levels before its GrowingDown ones.
                IDbCommand command = PrepareCommand("select h.ah_id, h.ah_name, h.trigger_on, h.soft_id from tbl_mast_alarmheader h where " + Where + " order by h.ah_id;"
                    + "select det_id, ah_id, level_id, th_value, valid_on from tbl_mast_absolutealarm where ah_id in " + headers + " order by ah_id, level_id;"
                    + "select det_id, ah_id, lower_limit, upper_limit, has_lowlimit, has_uplimit from tbl_mast_safealarm where ah_id in " + headers + " order by det_id;"
                    + "select det_id, ah_id, is_refvalue, refval_id from tbl_mast_relativealarm where ah_id in " + headers + " order by det_id;"
                    + "select rl_id, det_id, rl_type, warning_value, danger_value from tbl_mast_relativelevels where det_id in "
                    + "(select det_id from tbl_mast_relativealarm where ah_id in " + headers + ") order by rl_type, rl_id;", null);
                // Null for the Where of GetAlarms(), which has no parameters.
                if (SetParameters != null)
                {
                    SetParameters(command);
                }
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Alarm alarm = new Alarm();
                        alarm.AlarmID = Convert.ToInt32(reader["ah_id"]);
                        alarm.AlarmName = reader["ah_name"].ToString();
                        alarm.TriggerField = (AlarmBusinessLogic.FieldsOnTrigger)Convert.ToInt32(reader["trigger_on"]);
                        // Kept until the loop after the reader closes, where RetrieveSensor turns
                        // it into the sensor.
                        softIDs[alarm] = reader["soft_id"].ToString();
                        alarms.Add(alarm);
                        // Keyed by ah_id, the primary key, so no key repeats.
                        byID[alarm.AlarmID.Value] = alarm;
                    }

                    reader.NextResult();
                    while (reader.Read())
                    {
                        // Every absolute row belongs to a header read above, since both statements
                        // use the same Where. The mode object is made on an alarm's first absolute
                        // row, so an alarm with none keeps a null AbsoluteModeAlarm.
                        Alarm alarm = byID[Convert.ToInt32(reader["ah_id"])];
                        if (alarm.AbsoluteModeAlarm == null)
                        {
                            alarm.AbsoluteModeAlarm = new AbsoluteModeAlarm();
                        }
                        AbsoluteLevel level = new AbsoluteLevel();
                        level.AbsoluteLevelID = Convert.ToInt32(reader["det_id"]);
                        int levelID = Convert.ToInt32(reader["level_id"]);
                        // Taken from the level list read before the reader opened; a level_id
                        // missing from it leaves AbsoluteAlarmLevel null, which FindLevel passes
                        // over and InsertModes does not store again.
                        level.AbsoluteAlarmLevel = levels.Find(delegate(AlarmLevel L) { return L.LevelID == levelID; });
                        level.ThresholdValue = Convert.ToDouble(reader["th_value"]);
                        // valid_on holds the ValidOn member's position, from One = 0 to All = 3.
                        level.ValidOn = (AlarmBusinessLogic.ValidOn)Convert.ToInt32(reader["valid_on"]);
                        alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(level);
                    }

                    reader.NextResult();
                    while (reader.Read())
                    {
                        // Rows come in det_id order and each overwrites SafeModeAlarm, so a header
                        // with several safe rows keeps the last one.
                        SafeModeAlarm safe = new SafeModeAlarm();
                        safe.SafeModeID = Convert.ToInt32(reader["det_id"]);
                        // A NULL limit becomes a null double; the has_lowlimit and has_uplimit
                        // flags are read on their own, any non-zero value meaning true.
                        safe.LowerLimit = ReadDouble(reader["lower_limit"]);
                        safe.UpperLimit = ReadDouble(reader["upper_limit"]);
                        safe.IncludeLowerLimit = Convert.ToInt32(reader["has_lowlimit"]) != 0;
                        safe.IncludeUpperLimit = Convert.ToInt32(reader["has_uplimit"]) != 0;
                        byID[Convert.ToInt32(reader["ah_id"])].SafeModeAlarm = safe;
                    }

                    reader.NextResult();
                    while (reader.Read())
                    {
                        RelativeModeAlarm relative = new RelativeModeAlarm();
                        relative.RelativeModeID = Convert.ToInt32(reader["det_id"]);
                        // is_refvalue holds the RelativeModes number (0 previous, 1 reference, 2
                        // starting value), not a yes or no flag.
                        relative.Mode = (AlarmBusinessLogic.RelativeModes)Convert.ToInt32(reader["is_refvalue"]);
                        // A NULL refval_id, which InsertModes writes for every mode but
                        // ReferenceValue, leaves Reference null.
                        if (!(reader["refval_id"] is DBNull))
                        {
                            referenceIDs[relative] = Convert.ToInt32(reader["refval_id"]);
                        }
                        byID[Convert.ToInt32(reader["ah_id"])].RelativeModeAlarm = relative;
                        // Registered by det_id so the level rows of the last result set can be
                        // attached to it.
                        relativeByDetail[relative.RelativeModeID.Value] = relative;
                    }

                    reader.NextResult();
                    while (reader.Read())
                    {
                        RelativeLevel level = new RelativeLevel();
                        level.RelativeLevelID = Convert.ToInt32(reader["rl_id"]);
                        level.LevelType = (AlarmBusinessLogic.RelativeLevelTypes)Convert.ToInt32(reader["rl_type"]);
                        level.WarningDifference = ReadDouble(reader["warning_value"]);
                        level.DangerDifference = ReadDouble(reader["danger_value"]);
                        // Each level's det_id belongs to a relative row read above, because both
                        // statements filter on the same headers.
                        relativeByDetail[Convert.ToInt32(reader["det_id"])].RelativeLevels.Add(level);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "ReadAlarms(string Where, Action<IDbCommand> SetParameters)");
            }
            finally
            {
                // Closes the connection before the sensor and reference lookups below.
                _Database.CloseConnection();
            }

            foreach (Alarm alarm in alarms)
            {
                // One RetrieveSensor call per alarm, also when several alarms share a sensor.
                alarm.AlarmSensor = sensorBL.RetrieveSensor(softIDs[alarm]);
                if (alarm.RelativeModeAlarm != null && referenceIDs.ContainsKey(alarm.RelativeModeAlarm))
                {
                    // The reference is read with this alarm's field, so it carries that field's
                    // value from the referenced measurement; a reference row that no longer exists
                    // gives null.
                    alarm.RelativeModeAlarm.Reference = GetAlarmReference(alarm.TriggerField, referenceIDs[alarm.RelativeModeAlarm]);
                }
            }
            return alarms;
        }

        #endregion

        #region References

        /// <summary>
        /// The reference measurement with this ID (tbl_mast_mesreference) and the value of the
        /// field in it; null when the reference is gone.
        /// </summary>
        public AlarmReference GetAlarmReference(AlarmBusinessLogic.FieldsOnTrigger TriggerField, int ReferenceID)
        {
            AlarmReference reference = null;
            // The reference row is read and the connection closed first; its SoftID is needed to
            // find the sensor group, and so the measurement table, for the value lookup below.
            IDbCommand command = PrepareCommand("select ref_id, mes_id, node_id, soft_id from tbl_mast_mesreference where ref_id = " + P("id") + ";", null);
            try
            {
                _Database.SetParameter(command, DbType.Int32, "id", ReferenceID);
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        reference = new AlarmReference();
                        reference.ReferenceID = Convert.ToInt32(reader["ref_id"]);
                        reference.MeasurementID = Convert.ToInt32(reader["mes_id"]);
                        reference.NodeID = Convert.ToInt32(reader["node_id"]);
                        reference.SoftID = reader["soft_id"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "GetAlarmReference(FieldsOnTrigger TriggerField, int ReferenceID)");
            }
            finally
            {
                _Database.CloseConnection();
            }

            if (reference != null)
            {
                Sensor.Sensor sensor = new SensorBusinessLogic().RetrieveSensor(reference.SoftID);
                DateTime measured;
                if (sensor != null)
                {
                    // The value comes from the referenced measurement (mes_id = MeasurementID) in
                    // the table of the sensor's group. A group without a table, a missing
                    // measurement or a NULL field leaves ReferenceValue null and MeasuredDateTime
                    // at DateTime.MinValue; an unknown sensor skips the lookup and leaves both
                    // unset.
                    reference.ReferenceValue = ReadFieldValue(sensor.SensorGroupType, TriggerField, "mes_id = " + P("mes"), reference.MeasurementID.Value, out measured);
                    reference.MeasuredDateTime = measured;
                }
            }
            return reference;
        }

        /// <summary>
        /// The reference measurements of the sensor with this SoftID, with the point's name, the
        /// date and the field's value, for choosing the reference of a relative alarm.
        /// </summary>
        public List<AlarmReferenceView> GetAlarmReferenceViews(AlarmBusinessLogic.FieldsOnTrigger TriggerField, string SoftID)
        {
            // Two phases: one query collects the reference IDs and point names, then
            // GetAlarmReference runs for each once the reader is closed, so each view costs
            // further queries.
            List<AlarmReferenceView> views = new List<AlarmReferenceView>();
            List<int> ids = new List<int>();
            Dictionary<int, string> names = new Dictionary<int, string>();
            // The inner join leaves out references whose node is not in tbl_mast_nodes; the order
            // is by point name, then ref_id.
            IDbCommand command = PrepareCommand("select r.ref_id, n.node_name from tbl_mast_mesreference r join tbl_mast_nodes n on n.node_id = r.node_id where r.soft_id = "
                + P("soft") + " order by n.node_name, r.ref_id;", null);
            try
            {
                _Database.SetParameter(command, DbType.String, "soft", SoftID);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int id = Convert.ToInt32(reader["ref_id"]);
                        ids.Add(id);
                        names[id] = reader["node_name"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "GetAlarmReferenceViews(FieldsOnTrigger TriggerField, string SoftID)");
            }
            finally
            {
                _Database.CloseConnection();
            }

            foreach (int id in ids)
            {
                AlarmReference reference = GetAlarmReference(TriggerField, id);
                if (reference == null)
                {
                    // A reference that GetAlarmReference no longer finds gets no view.
                    continue;
                }
                AlarmReferenceView view = new AlarmReferenceView();
                view.ReferenceID = reference.ReferenceID;
                view.MeasurementID = reference.MeasurementID;
                view.PointName = names[id];
                // DateTime.MinValue, which ReadFieldValue leaves when no reading is found, is
                // shown as an empty date; dates and values are formatted with the application's
                // culture.
                view.MeasurementDate = reference.MeasuredDateTime == DateTime.MinValue ? string.Empty : reference.MeasuredDateTime.ToString(BLShared.CurrentCulture);
                view.ReferenceValue = reference.ReferenceValue.HasValue ? reference.ReferenceValue.Value.ToString(BLShared.CurrentCulture) : string.Empty;
                views.Add(view);
            }
            return views;
        }

        #endregion

        #region Save, update, delete

        public bool SaveAlarm(Alarm CurrentAlarm)
        {
            return SaveAlarm(CurrentAlarm, false);
        }

        /// <param name="PreserveID">Stores the alarm under its own AlarmID (export to a handheld).</param>
        public bool SaveAlarm(Alarm CurrentAlarm, bool PreserveID)
        {
            // InsertAlarm runs in the current transaction if one is open, else in one of its own;
            // the stored ID is written into CurrentAlarm.AlarmID, replacing the one the caller
            // set.
            return InTransaction(null, delegate(IDbTransaction Trans)
            {
                CurrentAlarm.AlarmID = InsertAlarm(CurrentAlarm, PreserveID, Trans);
                return CurrentAlarm.AlarmID != null;
            }, "SaveAlarm(Alarm CurrentAlarm, bool PreserveID)");
        }

        /// <summary>
        /// Stores the alarm, in Trans when given, and returns its new ID.
        /// </summary>
        public int? SaveAndGetAlarmID(Alarm CurrentAlarm, IDbTransaction Trans)
        {
            int? id = null;
            // The ID is taken out through the captured variable, since InTransaction returns only
            // the delegate's bool; unlike SaveAlarm, CurrentAlarm.AlarmID keeps the caller's
            // value.
            InTransaction(Trans, delegate(IDbTransaction T)
            {
                id = InsertAlarm(CurrentAlarm, false, T);
                return true;
            }, "SaveAndGetAlarmID(Alarm CurrentAlarm, IDbTransaction Trans)");
            return id;
        }

        /// <summary>
        /// Stores the alarm and returns it as read back from the database.
        /// </summary>
        public Alarm SaveAndGetAlarm(Alarm CurrentAlarm)
        {
            // Reads the alarm back, so the caller gets the stored form: trimmed name, absolute
            // levels without a threshold dropped, and sensor and reference looked up again.
            return SaveAlarm(CurrentAlarm) ? GetAlarm(CurrentAlarm.AlarmID.Value) : null;
        }

        public bool UpdateAlarm(Alarm CurrentAlarm)
        {
            return UpdateAlarm(CurrentAlarm, null);
        }

        /// <summary>
        /// Rewrites the header and replaces the modes' rows, in Trans when given.
        /// </summary>
        public bool UpdateAlarm(Alarm CurrentAlarm, IDbTransaction Trans)
        {
            return InTransaction(Trans, delegate(IDbTransaction T)
            {
                // One batch rewrites the header and deletes every mode row, the relative levels
                // before their relative rows. InsertModes then writes the modes as the alarm now
                // holds them, so a mode set to null disappears, and every mode row gets a new
                // det_id.
                IDbCommand command = PrepareCommand("update tbl_mast_alarmheader set ah_name = " + P("name") + ", trigger_on = " + P("trigger")
                    + ", soft_id = " + P("soft") + " where ah_id = " + P("id") + ";"
                    + "delete from tbl_mast_absolutealarm where ah_id = " + P("id") + ";"
                    + "delete from tbl_mast_safealarm where ah_id = " + P("id") + ";"
                    + "delete from tbl_mast_relativelevels where det_id in (select det_id from tbl_mast_relativealarm where ah_id = " + P("id") + ");"
                    + "delete from tbl_mast_relativealarm where ah_id = " + P("id") + ";", T);
                SetHeader(command, CurrentAlarm);
                // Bound once and used by all five statements.
                _Database.SetParameter(command, DbType.Int32, "id", CurrentAlarm.AlarmID.Value);
                command.ExecuteNonQuery();
                InsertModes(CurrentAlarm, T);
                return true;
            }, "UpdateAlarm(Alarm CurrentAlarm, IDbTransaction Trans)");
        }

        /// <summary>
        /// Deletes the alarm and its modes; its links to points go with it (foreign key of
        /// tbl_mast_alarminnode).
        /// </summary>
        public bool DeleteAlarm(int AlarmID)
        {
            return InTransaction(null, delegate(IDbTransaction T)
            {
                // Children are deleted before the header, the order the foreign keys need even
                // without their cascades. The result is the row count ExecuteNonQuery reports for
                // the batch, so an ID with no rows gives false.
                IDbCommand command = PrepareCommand("delete from tbl_mast_relativelevels where det_id in (select det_id from tbl_mast_relativealarm where ah_id = " + P("id") + ");"
                    + "delete from tbl_mast_relativealarm where ah_id = " + P("id") + ";"
                    + "delete from tbl_mast_absolutealarm where ah_id = " + P("id") + ";"
                    + "delete from tbl_mast_safealarm where ah_id = " + P("id") + ";"
                    + "delete from tbl_mast_alarmheader where ah_id = " + P("id") + ";", T);
                _Database.SetParameter(command, DbType.Int32, "id", AlarmID);
                return command.ExecuteNonQuery() > 0;
            }, "DeleteAlarm(int AlarmID)");
        }

        private int? InsertAlarm(Alarm CurrentAlarm, bool PreserveID, IDbTransaction Trans)
        {
            IDbCommand command;
            if (PreserveID)
            {
                // With PreserveID the header is written under CurrentAlarm.AlarmID, which must
                // then be set; the export to a handheld uses this so links and relative values
                // keep their IDs.
                command = PrepareCommand("insert into tbl_mast_alarmheader (ah_id, ah_name, trigger_on, soft_id) values (" + P("id") + ", "
                    + P("name") + ", " + P("trigger") + ", " + P("soft") + ");", Trans);
                _Database.SetParameter(command, DbType.Int32, "id", CurrentAlarm.AlarmID.Value);
            }
            else
            {
                // Otherwise the serial column assigns the ID, and the LastInsertID statement
                // appended to the insert returns it through ExecuteScalar.
                command = PrepareCommand("insert into tbl_mast_alarmheader (ah_name, trigger_on, soft_id) values (" + P("name") + ", "
                    + P("trigger") + ", " + P("soft") + ");" + _Database.LastInsertID("tbl_mast_alarmheader_ah_id_seq"), Trans);
            }
            SetHeader(command, CurrentAlarm);
            int id = PreserveID ? (command.ExecuteNonQuery() > 0 ? CurrentAlarm.AlarmID.Value : 0) : Convert.ToInt32(command.ExecuteScalar());
            // The new ID is put on the alarm only for InsertModes, which reads it, and the
            // caller's value is restored afterwards; SaveAlarm then stores the returned ID itself.
            int? previous = CurrentAlarm.AlarmID;
            CurrentAlarm.AlarmID = id;
            InsertModes(CurrentAlarm, Trans);
            CurrentAlarm.AlarmID = previous;
            return id;
        }

        /// <summary>
        /// Binds the fields shared by insert and update: the trimmed name, the field as its
        /// FieldsOnTrigger number (USRMS is 0, MFL is 13) and the sensor's SoftID, so AlarmSensor
        /// must be set.
        /// </summary>
        private void SetHeader(IDbCommand Command, Alarm CurrentAlarm)
        {
            _Database.SetParameter(Command, DbType.String, "name", (CurrentAlarm.AlarmName ?? string.Empty).Trim());
            _Database.SetParameter(Command, DbType.Int16, "trigger", (short)CurrentAlarm.TriggerField);
            _Database.SetParameter(Command, DbType.String, "soft", CurrentAlarm.AlarmSensor.SoftID);
        }

        /// <summary>
        /// Writes the rows of the alarm's modes; absolute levels without a threshold are not
        /// stored.
        /// </summary>
        private void InsertModes(Alarm CurrentAlarm, IDbTransaction Trans)
        {
            // AlarmID must hold the header's ID: InsertAlarm sets it for this call and UpdateAlarm
            // already has it.
            int id = CurrentAlarm.AlarmID.Value;
            if (CurrentAlarm.AbsoluteModeAlarm != null)
            {
                foreach (AbsoluteLevel level in CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels)
                {
                    // A level without threshold or without level is skipped; an alarm whose
                    // absolute levels all lack thresholds has no absolute rows and reads back with
                    // a null AbsoluteModeAlarm.
                    if (level.ThresholdValue == null || level.AbsoluteAlarmLevel == null)
                    {
                        continue;
                    }
                    IDbCommand command = PrepareCommand("insert into tbl_mast_absolutealarm (ah_id, level_id, th_value, valid_on) values ("
                        + P("id") + ", " + P("level") + ", " + P("value") + ", " + P("valid") + ");", Trans);
                    _Database.SetParameter(command, DbType.Int32, "id", id);
                    // Stored under the level's ID, for example 4 for Warning.
                    _Database.SetParameter(command, DbType.Int32, "level", level.AbsoluteAlarmLevel.LevelID.Value);
                    _Database.SetParameter(command, DbType.Double, "value", level.ThresholdValue.Value);
                    _Database.SetParameter(command, DbType.Int16, "valid", (short)level.ValidOn);
                    command.ExecuteNonQuery();
                }
            }
            if (CurrentAlarm.SafeModeAlarm != null)
            {
                IDbCommand command = PrepareCommand("insert into tbl_mast_safealarm (ah_id, lower_limit, upper_limit, has_lowlimit, has_uplimit) values ("
                    + P("id") + ", " + P("lower") + ", " + P("upper") + ", " + P("haslower") + ", " + P("hasupper") + ");", Trans);
                _Database.SetParameter(command, DbType.Int32, "id", id);
                _Database.SetParameter(command, DbType.Double, "lower", CurrentAlarm.SafeModeAlarm.LowerLimit);
                _Database.SetParameter(command, DbType.Double, "upper", CurrentAlarm.SafeModeAlarm.UpperLimit);
                // The flags are stored as 0 or 1 and read back by ReadAlarms as non-zero checks.
                _Database.SetParameter(command, DbType.Int16, "haslower", (short)(CurrentAlarm.SafeModeAlarm.IncludeLowerLimit ? 1 : 0));
                _Database.SetParameter(command, DbType.Int16, "hasupper", (short)(CurrentAlarm.SafeModeAlarm.IncludeUpperLimit ? 1 : 0));
                command.ExecuteNonQuery();
            }
            if (CurrentAlarm.RelativeModeAlarm != null)
            {
                RelativeModeAlarm relative = CurrentAlarm.RelativeModeAlarm;
                // The relative row's det_id comes back from the appended LastInsertID statement,
                // since its level rows refer to it.
                IDbCommand command = PrepareCommand("insert into tbl_mast_relativealarm (ah_id, is_refvalue, refval_id) values ("
                    + P("id") + ", " + P("mode") + ", " + P("ref") + ");" + _Database.LastInsertID("tbl_mast_relativealarm_det_id_seq"), Trans);
                _Database.SetParameter(command, DbType.Int32, "id", id);
                _Database.SetParameter(command, DbType.Int16, "mode", (short)relative.Mode);
                // refval_id is set only in ReferenceValue mode with a chosen reference; every
                // other case binds null.
                _Database.SetParameter(command, DbType.Int32, "ref", relative.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue && relative.Reference != null ? relative.Reference.ReferenceID : null);
                int detail = Convert.ToInt32(command.ExecuteScalar());
                // One row per level under that det_id; the warning and danger columns accept NULL.
                foreach (RelativeLevel level in relative.RelativeLevels)
                {
                    IDbCommand levelCommand = PrepareCommand("insert into tbl_mast_relativelevels (det_id, rl_type, warning_value, danger_value) values ("
                        + P("det") + ", " + P("type") + ", " + P("warning") + ", " + P("danger") + ");", Trans);
                    _Database.SetParameter(levelCommand, DbType.Int32, "det", detail);
                    _Database.SetParameter(levelCommand, DbType.Int16, "type", (short)level.LevelType);
                    _Database.SetParameter(levelCommand, DbType.Double, "warning", level.WarningDifference);
                    _Database.SetParameter(levelCommand, DbType.Double, "danger", level.DangerDifference);
                    levelCommand.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region Attach, detach

        /// <summary>Whether the alarm is attached to any point.</summary>
        public bool IsAlarmAttached(int AlarmID)
        {
            // Any link row of the alarm, on any point, counts.
            return CountLinks("ah_id = " + P("id"), delegate(IDbCommand command) { _Database.SetParameter(command, DbType.Int32, "id", AlarmID); }) > 0;
        }

        public bool IsAlarmAttached(int AlarmID, int CategoryID)
        {
            return IsAlarmAttached(AlarmID, new string[] { CategoryID.ToString() });
        }

        /// <summary>Whether the alarm is attached to any of these points.</summary>
        public bool IsAlarmAttached(int AlarmID, string[] CategoryIDs)
        {
            // An empty or null list returns false before InList would build "node_id in ()".
            List<int> nodes = ToIntList(CategoryIDs);
            if (nodes.Count == 0)
            {
                return false;
            }
            return CountLinks("ah_id = " + P("id") + " and " + InList("node_id", "node", nodes.Count), delegate(IDbCommand command)
            {
                _Database.SetParameter(command, DbType.Int32, "id", AlarmID);
                SetList(command, "node", nodes);
            }) > 0;
        }

        public bool AttachAlarm(int CategoryID, int AlarmID)
        {
            return AttachAlarm(new string[] { CategoryID.ToString() }, AlarmID);
        }

        /// <summary>
        /// Attaches the alarm to each point that does not have it yet.
        /// </summary>
        public bool AttachAlarm(string[] CategoryIDs, int AlarmID)
        {
            // The IDs are parsed before the transaction begins, so a non-numeric one throws before
            // anything is written.
            List<int> nodes = ToIntList(CategoryIDs);
            return InTransaction(null, delegate(IDbTransaction T)
            {
                foreach (int node in nodes)
                {
                    // Inserts only when the pair is not linked yet, so attaching twice leaves one
                    // row. In a transaction of its own, an error rolls back the links of every
                    // point in the list.
                    IDbCommand command = PrepareCommand("insert into tbl_mast_alarminnode (ah_id, node_id) select " + P("id") + ", " + P("node")
                        + " where not exists (select 1 from tbl_mast_alarminnode where ah_id = " + P("id") + " and node_id = " + P("node") + ");", T);
                    _Database.SetParameter(command, DbType.Int32, "id", AlarmID);
                    _Database.SetParameter(command, DbType.Int32, "node", node);
                    command.ExecuteNonQuery();
                }
                // True whatever number of links were new.
                return true;
            }, "AttachAlarm(string[] CategoryIDs, int AlarmID)");
        }

        public bool DetachAlarm(int CategoryID, int AlarmID)
        {
            // True also when no link existed; only an exception signals a failure.
            return Execute("delete from tbl_mast_alarminnode where node_id = " + P("node") + " and ah_id = " + P("id") + ";", delegate(IDbCommand command)
            {
                _Database.SetParameter(command, DbType.Int32, "node", CategoryID);
                _Database.SetParameter(command, DbType.Int32, "id", AlarmID);
            }, "DetachAlarm(int CategoryID, int AlarmID)");
        }

        public bool DetachAllAlarms(int CategoryID)
        {
            // Removes every alarm link of the point, with the same result rule as DetachAlarm.
            return Execute("delete from tbl_mast_alarminnode where node_id = " + P("node") + ";",
                delegate(IDbCommand command) { _Database.SetParameter(command, DbType.Int32, "node", CategoryID); }, "DetachAllAlarms(int CategoryID)");
        }

        /// <summary>
        /// The points the alarm is attached to.
        /// </summary>
        public List<NodeBase> GetAttachedNodes(int AlarmID)
        {
            List<NodeBase> nodes = new List<NodeBase>();
            // Builds MeasurementNode objects with only ID, name, parent and order set, returned as
            // NodeBase and sorted by node_id.
            IDbCommand command = PrepareCommand("select n.node_id, n.node_name, n.node_parentid, n.node_order from tbl_mast_alarminnode a join tbl_mast_nodes n on n.node_id = a.node_id where a.ah_id = "
                + P("id") + " order by n.node_id;", null);
            try
            {
                _Database.SetParameter(command, DbType.Int32, "id", AlarmID);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MeasurementNode node = new MeasurementNode();
                        node.NodeID = Convert.ToInt32(reader["node_id"]);
                        node.NodeName = reader["node_name"].ToString();
                        // A NULL node_parentid becomes a null ParentID.
                        node.ParentID = reader["node_parentid"] is DBNull ? (int?)null : Convert.ToInt32(reader["node_parentid"]);
                        node.NodeOrder = Convert.ToInt32(reader["node_order"]);
                        nodes.Add(node);
                    }
                }
                return nodes;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "GetAttachedNodes(int AlarmID)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        #endregion

        #region Relative values

        /// <summary>
        /// For each of the points and each relative alarm attached to it, the value the handheld
        /// compares the next reading with: the reference's value, the point's last reading
        /// (previous value) or its first reading (starting value). Points without that value are
        /// left out.
        /// </summary>
        public List<RelativeValues> GetRelativeValues(List<Alarm> Alarms, List<string> NodeIds)
        {
            List<RelativeValues> values = new List<RelativeValues>();
            foreach (Alarm alarm in Alarms)
            {
                // Alarms without a relative mode, or not stored yet, give no values.
                if (alarm.RelativeModeAlarm == null || alarm.AlarmID == null)
                {
                    continue;
                }
                // NodeIds is parsed again for each alarm; each alarm and point pair costs an
                // IsAlarmAttached count query, and in previous or starting mode a measurement
                // query too.
                foreach (int node in ToIntList(NodeIds.ToArray()))
                {
                    if (!IsAlarmAttached(alarm.AlarmID.Value, node))
                    {
                        continue;
                    }
                    double? value = null;
                    DateTime measured;
                    switch (alarm.RelativeModeAlarm.Mode)
                    {
                        // The reference's value was read with the alarm's field when the alarm was
                        // loaded, so no query runs here; no reference gives no value.
                        case AlarmBusinessLogic.RelativeModes.ReferenceValue:
                            if (alarm.RelativeModeAlarm.Reference != null)
                            {
                                value = alarm.RelativeModeAlarm.Reference.ReferenceValue;
                            }
                            break;
                        case AlarmBusinessLogic.RelativeModes.StartingValue:
                            // The oldest reading of the point: sorting by mes_datetime ascending
                            // with limit 1, and ReadFieldValue binds the node under the parameter
                            // name "mes" as it binds every key.
                            value = ReadFieldValue(alarm.AlarmSensor.SensorGroupType, alarm.TriggerField, "node_id = " + P("mes") + " order by mes_datetime asc limit 1", node, out measured);
                            break;
                        default:
                            // PreviousValue and the names sharing its number take the newest
                            // reading. For point 42 and field USRMS in the Ultrasound_Basic group
                            // this runs "select mes_rms as field_value, mes_datetime from
                            // tbl_tran_measur_ultrabasic where node_id = (mes) order by
                            // mes_datetime desc limit 1" with mes = 42.
                            value = ReadFieldValue(alarm.AlarmSensor.SensorGroupType, alarm.TriggerField, "node_id = " + P("mes") + " order by mes_datetime desc limit 1", node, out measured);
                            break;
                    }
                    // No reading, a NULL field (such as an acceleration crest factor with zero
                    // RMS) or a group without a table gives no entry for the point.
                    if (value.HasValue)
                    {
                        RelativeValues relative = new RelativeValues();
                        relative.NodeID = node;
                        relative.AlarmID = alarm.AlarmID.Value;
                        relative.LatestValue = value.Value;
                        values.Add(relative);
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Writes the values to tbl_mast_relative_values (a handheld's database).
        /// </summary>
        public bool SaveRelatieveValues(List<RelativeValues> RelativeVales)
        {
            // One plain insert per value in one transaction; no rows are deleted first, so the
            // values already in the table stay.
            return InTransaction(null, delegate(IDbTransaction T)
            {
                foreach (RelativeValues value in RelativeVales)
                {
                    IDbCommand command = PrepareCommand("insert into tbl_mast_relative_values (node_id, latest_value, ah_id) values ("
                        + P("node") + ", " + P("value") + ", " + P("id") + ");", T);
                    _Database.SetParameter(command, DbType.Int32, "node", value.NodeID);
                    _Database.SetParameter(command, DbType.Double, "value", value.LatestValue);
                    _Database.SetParameter(command, DbType.Int32, "id", value.AlarmID);
                    command.ExecuteNonQuery();
                }
                return true;
            }, "SaveRelatieveValues(List<RelativeValues> RelativeVales)");
        }

        /// <summary>
        /// The value of the alarm's field in the first row of the sensor group's measurement table
        /// that Where selects (its parameter "mes" is Key); null when there is none.
        /// </summary>
        private double? ReadFieldValue(SensorBusinessLogic.SensorGroups Group, AlarmBusinessLogic.FieldsOnTrigger Field, string Where, int Key, out DateTime Measured)
        {
            // Set before any return, so every path without a row leaves DateTime.MinValue, which
            // GetAlarmReferenceViews shows as an empty date.
            Measured = DateTime.MinValue;
            string table = MeasurementTable(Group);
            // A group without a measurement table runs no query.
            if (table == null)
            {
                return null;
            }
            // Where follows the table name and may carry ORDER BY and LIMIT, as GetRelativeValues
            // passes them; the field expression is aliased field_value so one reader column serves
            // every field.
            IDbCommand command = PrepareCommand("select " + FieldExpression(Field) + " as field_value, mes_datetime from " + table + " where " + Where + ";", null);
            try
            {
                _Database.SetParameter(command, DbType.Int32, "mes", Key);
                using (IDataReader reader = command.ExecuteReader())
                {
                    // Only the first row is read; the rest are not looked at.
                    if (reader.Read())
                    {
                        Measured = Convert.ToDateTime(reader["mes_datetime"]);
                        return ReadDouble(reader["field_value"]);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "ReadFieldValue(SensorGroups Group, FieldsOnTrigger Field, string Where, int Key)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// The column (or expression) of a field, as the measurement queries read it.
        /// </summary>
        private static string FieldExpression(AlarmBusinessLogic.FieldsOnTrigger Field)
        {
            // Fields without a case of their own (USRMS, Value, RMSAcceleration, Temperature, RPM,
            // MFL) read mes_rms.
            switch (Field)
            {
                case AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS:
                    return "mes_peak";
                case AlarmBusinessLogic.FieldsOnTrigger.USPeak:
                case AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration:
                    return "mes_realpeak";
                case AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor:
                    // Computed as the difference of peak and RMS: peak 52 and RMS 40 give 12.
                    return "mes_realpeak - mes_rms";
                case AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration:
                    // Computed as a ratio, with zero RMS giving NULL rather than a division error:
                    // peak 6 and RMS 2 give 3, while RMS 0 gives no value.
                    return "case when mes_rms <> 0 then mes_realpeak / mes_rms else null end";
                case AlarmBusinessLogic.FieldsOnTrigger.Dry:
                    return "mes_dry";
                case AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity:
                    return "mes_relativehumidity";
                case AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed:
                    return "mes_speed";
                default:
                    return "mes_rms";
            }
        }

        /// <summary>
        /// The table holding a sensor group's static readings; null for groups without one.
        /// </summary>
        private static string MeasurementTable(SensorBusinessLogic.SensorGroups Group)
        {
            // Seven groups have a table; any other group makes ReadFieldValue return null.
            switch (Group)
            {
                case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                    return "tbl_tran_measur_ultrabasic";
                case SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                    return "tbl_tran_measur_acousticbasic";
                case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                    return "tbl_tran_measur_accelerobasic";
                case SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                    return "tbl_tran_measur_humiditybasic";
                case SensorBusinessLogic.SensorGroups.RPM:
                    return "tbl_tran_measur_rpmbasic";
                case SensorBusinessLogic.SensorGroups.Tempreture:
                    return "tbl_tran_measur_tempbasic";
                case SensorBusinessLogic.SensorGroups.MassFlow:
                    return "tbl_tran_measur_massflowbasic";
                default:
                    return null;
            }
        }

        #endregion

        #region Helpers

        private string P(string Name)
        {
            // SQL text needs the name in the database's parameter style, while SetParameter is
            // given the bare name.
            return _Database.FormatParameterName(Name);
        }

        private static double? ReadDouble(object Value)
        {
            // SQL NULL and a null object both become null; any other value is converted to double.
            return (Value == null || Value is DBNull) ? (double?)null : Convert.ToDouble(Value);
        }

        private static List<int> ToIntList(string[] IDs)
        {
            List<int> ids = new List<int>();
            // A null array gives an empty list; each entry must parse as an integer.
            foreach (string id in IDs ?? new string[0])
            {
                ids.Add(Convert.ToInt32(id));
            }
            return ids;
        }

        /// <summary>"Column in (:prefix0, :prefix1, ...)" for Count values.</summary>
        private string InList(string Column, string Prefix, int Count)
        {
            // InList("node_id", "node", 2) yields node_id in (node0, node1), each name formatted
            // by P; SetList must then bind the same prefix and count in the same order.
            List<string> names = new List<string>();
            for (int i = 0; i < Count; i++)
            {
                names.Add(P(Prefix + i));
            }
            return Column + " in (" + string.Join(", ", names.ToArray()) + ")";
        }

        private void SetList(IDbCommand Command, string Prefix, List<int> Values)
        {
            for (int i = 0; i < Values.Count; i++)
            {
                _Database.SetParameter(Command, DbType.Int32, Prefix + i, Values[i]);
            }
        }

        private long CountLinks(string Where, Action<IDbCommand> SetParameters)
        {
            // Where is applied to tbl_mast_alarminnode and SetParameters must bind every parameter
            // it uses; callers only look at whether the count is above zero.
            IDbCommand command = PrepareCommand("select count(*) from tbl_mast_alarminnode where " + Where + ";", null);
            try
            {
                SetParameters(command);
                return Convert.ToInt64(command.ExecuteScalar());
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "AlarmDataAccess", "CountLinks(string Where)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Runs one statement in InTransaction and returns true whatever row count it reports.
        /// </summary>
        private bool Execute(string SQL, Action<IDbCommand> SetParameters, string Method)
        {
            return InTransaction(null, delegate(IDbTransaction T)
            {
                IDbCommand command = PrepareCommand(SQL, T);
                SetParameters(command);
                command.ExecuteNonQuery();
                return true;
            }, Method);
        }

        /// <summary>
        /// Runs Work in Trans, or in the database's open transaction, or else in one of its own
        /// that it commits (or rolls back on an error).
        /// </summary>
        private bool InTransaction(IDbTransaction Trans, Func<IDbTransaction, bool> Work, string Method)
        {
            // own records whether this call began the transaction, so it commits, rolls back and
            // closes only what it began; a passed or already open transaction is left for its
            // owner to end.
            bool own = false;
            try
            {
                if (Trans == null)
                {
                    Trans = _Database.CurrentTransaction;
                }
                if (Trans == null)
                {
                    Trans = BeginTransaction();
                    own = true;
                }
                // Work's result is passed through; false is returned as it is and still commits a
                // transaction of its own.
                bool result = Work(Trans);
                if (own)
                {
                    CommitTransaction();
                    _Database.CloseConnection();
                }
                return result;
            }
            catch (Exception ex)
            {
                if (own)
                {
                    RollBackTransaction();
                    _Database.CloseConnection();
                }
                // Every error, in its own transaction or not, is rethrown as SDTException naming
                // Method and carrying only the original message.
                throw new SDTException(ex.Message, "AlarmDataAccess", Method);
            }
        }

        /// <summary>
        /// A command on the open connection, in Trans or else in the database's current
        /// transaction.
        /// </summary>
        private IDbCommand PrepareCommand(string SQL, IDbTransaction Trans)
        {
            // With Trans the command uses that transaction's connection; otherwise it opens the
            // database's connection and enlists in the current transaction if one is open, so
            // commands made outside InTransaction still join it. Callers close the connection in
            // their finally blocks.
            IDbCommand command = _Database.GetCommand();
            command.CommandText = SQL;
            if (Trans != null)
            {
                command.Connection = Trans.Connection;
                command.Transaction = Trans;
            }
            else
            {
                command.Connection = _Database.GetConnection();
                _Database.OpenConnection();
                command.Transaction = _Database.CurrentTransaction;
            }
            return command;
        }

        #endregion
    }
}
