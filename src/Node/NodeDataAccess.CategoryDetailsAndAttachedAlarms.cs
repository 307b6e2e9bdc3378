/*
 * Reads, defaults and rewrites one node's category detail row in tbl_mast_categorydetail and its
 * alarm links in tbl_mast_alarminnode. GetCategoryDetail picks a column list from the database
 * kind and schema version, maps the first matching row into a CategoryDetail, and attaches its
 * sensor last through SensorBusinessLogic. SetCategoryDetailDefaultValuesIfNeeded depends on that
 * sensor, filling only unset settings from the sensor group and SoftID. The update methods delete
 * rows and then insert them again inside the caller's transaction. All methods build SQL in the
 * shared _sSQL field and run it through _Database.
 */
namespace UltraWave_Suite.Node
{
    using Alarm;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using UltraWave_Suite.Base_Classes;
    using UltraWave_Suite.Database;
    using UltraWave_Suite.Sensor;

    public partial class NodeDataAccess : DataAccess
    {
        /// <summary>
        /// Only null values are filled, so stored values are never overwritten. The first matching
        /// branch sets the group defaults, then the Filter_mk2 block runs for every detail.
        /// Example: an Ultrasound sensor with SoftID "0x0219" and nothing set ends with Samplerate
        /// 8, Filter_mk1 30, Recordtime 0 and Mixer_mk1 2. Mixer_mk2 stays null, and Filter_mk2
        /// stays null because that ID is in none of the lists.
        /// </summary>
        private void SetCategoryDetailDefaultValuesIfNeeded(CategoryDetail CurrentCategoryDetail)
        {
            // A null detail is left alone, so callers may pass the result of GetCategoryDetail
            // without checking it first.
            if (CurrentCategoryDetail == null)
                return;

            // Branch order matters. Ultrasound is tested first. Ultrasound_Extended tests
            // IsDynamicHeterodyned before IsDynamicRaw, so a sensor with both flags gets the
            // heterodyned defaults.
            if (CurrentCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound)
            {
                if (!CurrentCategoryDetail.Samplerate.HasValue)
                    CurrentCategoryDetail.Samplerate = 8;
                if (!CurrentCategoryDetail.Filter_mk1.HasValue)
                    CurrentCategoryDetail.Filter_mk1 = 30;
                if (!CurrentCategoryDetail.Recordtime.HasValue)
                    CurrentCategoryDetail.Recordtime = 0;
                // These three SoftIDs get Mixer_mk1 2, and the condition at 35 leaves their
                // Mixer_mk2 null. Every other Ultrasound ID gets Mixer_mk1 1 and Mixer_mk2 0.
                if (!CurrentCategoryDetail.Mixer_mk1.HasValue)
                {
                    if (CurrentCategoryDetail.CategorySensor.SoftID == "0x0219" || CurrentCategoryDetail.CategorySensor.SoftID == "0x0229" || CurrentCategoryDetail.CategorySensor.SoftID == "0x020B")
                        CurrentCategoryDetail.Mixer_mk1 = 2;
                    else
                        CurrentCategoryDetail.Mixer_mk1 = 1;
                }
                // Mixer_mk2 is set here only for IDs outside that three-ID list, so the excluded
                // IDs keep whatever Mixer_mk2 they already had, including null.
                if (!CurrentCategoryDetail.Mixer_mk2.HasValue && CurrentCategoryDetail.CategorySensor.SoftID != "0x0219" && CurrentCategoryDetail.CategorySensor.SoftID != "0x0229" && CurrentCategoryDetail.CategorySensor.SoftID != "0x020B")
                    CurrentCategoryDetail.Mixer_mk2 = 0;
            }
            else if (CurrentCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended && CurrentCategoryDetail.CategorySensor.IsDynamicHeterodyned)
            {
                if (!CurrentCategoryDetail.Samplerate.HasValue)
                    CurrentCategoryDetail.Samplerate = 8;
                if (!CurrentCategoryDetail.Filter_mk1.HasValue)
                    CurrentCategoryDetail.Filter_mk1 = 30;
                // Recordtime defaults to 3 here, against 0 in the plain Ultrasound branch. The
                // other heterodyned defaults match that branch.
                if (!CurrentCategoryDetail.Recordtime.HasValue)
                    CurrentCategoryDetail.Recordtime = 3;
                if (!CurrentCategoryDetail.Mixer_mk1.HasValue)
                {
                    if (CurrentCategoryDetail.CategorySensor.SoftID == "0x030B")
                        CurrentCategoryDetail.Mixer_mk1 = 2;
                    else
                        CurrentCategoryDetail.Mixer_mk1 = 1;
                }
                // Only "0x030B" gets Mixer_mk1 2 and keeps a null Mixer_mk2. Every other
                // heterodyned ID gets 1 and 0.
                if (!CurrentCategoryDetail.Mixer_mk2.HasValue && CurrentCategoryDetail.CategorySensor.SoftID != "0x030B")
                    CurrentCategoryDetail.Mixer_mk2 = 0;
            }
            else if (CurrentCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended && CurrentCategoryDetail.CategorySensor.IsDynamicRaw)
            {
                // The raw branch has its own defaults, Samplerate 128 and Filter_mk1 150, and sets
                // both mixers to 0 whatever the SoftID is.
                if (!CurrentCategoryDetail.Samplerate.HasValue)
                    CurrentCategoryDetail.Samplerate = 128;
                if (!CurrentCategoryDetail.Filter_mk1.HasValue)
                    CurrentCategoryDetail.Filter_mk1 = 150;
                if (!CurrentCategoryDetail.Recordtime.HasValue)
                    CurrentCategoryDetail.Recordtime = 3;
                if (!CurrentCategoryDetail.Mixer_mk1.HasValue)
                    CurrentCategoryDetail.Mixer_mk1 = 0;
                if (!CurrentCategoryDetail.Mixer_mk2.HasValue)
                    CurrentCategoryDetail.Mixer_mk2 = 0;
            }
            else if (CurrentCategoryDetail.CategorySensor.SoftID == "0x0C01" || CurrentCategoryDetail.CategorySensor.SoftID == "0x0E01")
            {
                // The SoftID branches are reached only when no group test above matched. A sensor
                // in the Ultrasound group with this ID therefore gets the Ultrasound defaults
                // instead.
                if (!CurrentCategoryDetail.Samplerate.HasValue)
                    CurrentCategoryDetail.Samplerate = 8;
                if (!CurrentCategoryDetail.Filter_mk1.HasValue)
                    CurrentCategoryDetail.Filter_mk1 = 170;
                // The Recordtime default depends on which of the two IDs matched: "0x0C01" gives 0
                // and "0x0E01" gives 3. The else-if runs only when the first test fails.
                if (!CurrentCategoryDetail.Recordtime.HasValue && CurrentCategoryDetail.CategorySensor.SoftID == "0x0C01")
                    CurrentCategoryDetail.Recordtime = 0;
                else if (!CurrentCategoryDetail.Recordtime.HasValue && CurrentCategoryDetail.CategorySensor.SoftID == "0x0E01")
                    CurrentCategoryDetail.Recordtime = 3;
                if (!CurrentCategoryDetail.Mixer_mk1.HasValue)
                    CurrentCategoryDetail.Mixer_mk1 = 2;
                if (!CurrentCategoryDetail.Mixer_mk2.HasValue)
                    CurrentCategoryDetail.Mixer_mk2 = 2;
            }
            else if (CurrentCategoryDetail.CategorySensor.SoftID == "0x0C02" || CurrentCategoryDetail.CategorySensor.SoftID == "0x0E02")
            {
                // This follows the same pattern as the branch above, with Samplerate 32 and
                // Filter_mk1 180. Recordtime is 0 for "0x0C02" and 3 for "0x0E02", and both mixers
                // are 2.
                if (!CurrentCategoryDetail.Samplerate.HasValue)
                    CurrentCategoryDetail.Samplerate = 32;
                if (!CurrentCategoryDetail.Filter_mk1.HasValue)
                    CurrentCategoryDetail.Filter_mk1 = 180;
                if (!CurrentCategoryDetail.Recordtime.HasValue && CurrentCategoryDetail.CategorySensor.SoftID == "0x0C02")
                    CurrentCategoryDetail.Recordtime = 0;
                else if (!CurrentCategoryDetail.Recordtime.HasValue && CurrentCategoryDetail.CategorySensor.SoftID == "0x0E02")
                    CurrentCategoryDetail.Recordtime = 3;
                if (!CurrentCategoryDetail.Mixer_mk1.HasValue)
                    CurrentCategoryDetail.Mixer_mk1 = 2;
                if (!CurrentCategoryDetail.Mixer_mk2.HasValue)
                    CurrentCategoryDetail.Mixer_mk2 = 2;
            }
            else if (CurrentCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
            {
                // Temperature sensors only get an Emissivity default of 1. Their filter, mixer and
                // timing fields stay as they were.
                if (!CurrentCategoryDetail.Emissivity.HasValue)
                    CurrentCategoryDetail.Emissivity = 1;
            }
            // This runs after every branch, including when none matched. An ID in none of the four
            // lists leaves Filter_mk2 null. Example: "0x0C01" gets 214 and "0x0E02" gets 215.
            if (!CurrentCategoryDetail.Filter_mk2.HasValue)
            {
                // Contains compares exact ordinal strings, so a SoftID stored with lowercase hex
                // digits would match no list.
                if (new string[] { "0x020A", "0x030A", "0x0208", "0x0308", "0x0220", "0x0320", "0x0211", "0x0311", "0x0411" }.Contains(CurrentCategoryDetail.CategorySensor.SoftID))
                    CurrentCategoryDetail.Filter_mk2 = 219;
                else if (new string[] { "0x0203", "0x0303", "0x0202", "0x0302", "0x0204", "0x0304", "0x0205", "0x0305", "0x0201", "0x0301", "0x020C", "0x030C", "0x020E", "0x030E", "0x020F", "0x030F", "0x0210", "0x0310", "0x020D", "0x030D", "0x0214", "0x0314", "0x0215", "0x0315", "0x0216", "0x0316", "0x0217", "0x0317", "0x0221", "0x0321", "0x0222", "0x0322" }.Contains(CurrentCategoryDetail.CategorySensor.SoftID))
                    CurrentCategoryDetail.Filter_mk2 = 218;
                else if (new string[] { "0x0C01", "0x0E01" }.Contains(CurrentCategoryDetail.CategorySensor.SoftID))
                    CurrentCategoryDetail.Filter_mk2 = 214;
                else if (new string[] { "0x0C02", "0x0E02" }.Contains(CurrentCategoryDetail.CategorySensor.SoftID))
                    CurrentCategoryDetail.Filter_mk2 = 215;
            }
        }

        /// <summary>
        /// Deletes every detail row whose node_id equals CategoryID, then calls SaveCategoryDetail
        /// with the same transaction, so the replacement commits or rolls back with the delete. It
        /// returns true on success and otherwise rethrows for the caller to roll back.
        /// </summary>
        private bool UpdateCategoryDetail(CategoryDetail CurrentCategoryDetail, IDbTransaction Trans)
        {
            // The detail's CategoryID is written into the node_id column, so CategoryID carries
            // the node's key.
            _sSQL = string.Format("delete from tbl_mast_categorydetail where node_id={0};", CurrentCategoryDetail.CategoryID);
            IDbCommand cmd = _Database.GetCommand();
            cmd.CommandText = _sSQL;
            cmd.Connection = _Database.GetConnection();
            // Binding the command to Trans keeps the delete inside the caller's unit of work.
            // Without it the delete could commit even if the later save fails.
            cmd.Transaction = Trans;
            try
            {
                cmd.ExecuteNonQuery();
                if (CurrentCategoryDetail != null)
                    SaveCategoryDetail(CurrentCategoryDetail, Trans);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one batch with an insert per alarm and runs it as a single command in Trans.
        /// Example: CategoryID 5 with alarms 3 and 7 gives "insert ... values(3,5);insert ...
        /// values(7,5);". A repeated alarm in the list produces a repeated insert.
        /// </summary>
        private bool SaveAttachedAlarms(int CategoryID, List<Alarm> AttachedAlarms, IDbTransaction Trans)
        {
            // _sSQL is shared across the class, so it is cleared before appending. Otherwise text
            // left from an earlier query would be prepended.
            _sSQL = string.Empty;
            for (int i = 0; i < AttachedAlarms.Count; i++)
            {
                _sSQL += string.Format("insert into tbl_mast_alarminnode (ah_id, node_id) values({0},{1});", AttachedAlarms[i].AlarmID, CategoryID);
            }
            IDbCommand cmd = _Database.GetCommand();
            cmd.CommandText = _sSQL;
            cmd.Connection = _Database.GetConnection();
            cmd.Transaction = Trans;
            try
            {
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes only the links for this node whose ah_id is in the given list, then inserts
        /// those same alarms again. Links to alarms not in the list stay untouched. Example: node 5
        /// linked to alarms 1 and 3, updated with [3, 7], deletes (3,5) and inserts (3,5) and
        /// (7,5), leaving 1, 3 and 7.
        /// </summary>
        private bool UpdateAttachedAlarms(int CategoryID, List<Alarm> AttachedAlarms, IDbTransaction Trans)
        {

            try
            {
                List<string> AttachedNodeIDs = new List<string>();
                for (int i = 0; i < AttachedAlarms.Count; i++)
                {
                    // The list holds AlarmID values as strings, joined with commas into the IN
                    // clause below.
                    AttachedNodeIDs.Add(AttachedAlarms[i].AlarmID.ToString());
                }
                // Skipping the delete for an empty list avoids building an empty IN clause. With
                // no alarms, no command runs at all.
                if (AttachedNodeIDs.Count > 0)
                {
                    _sSQL = string.Format("delete from tbl_mast_alarminnode where node_id={0} and ah_id in ({1});", CategoryID, string.Join(@",", AttachedNodeIDs.ToArray()));
                    IDbCommand cmd = _Database.GetCommand();
                    cmd.CommandText = _sSQL;
                    cmd.Connection = _Database.GetConnection();
                    cmd.Transaction = Trans;
                    cmd.ExecuteNonQuery();
                }


                if (AttachedAlarms.Count > 0)
                    SaveAttachedAlarms(CategoryID, AttachedAlarms, Trans);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including one from SaveAttachedAlarms, is rethrown as an
                // SDTException carrying only the message plus class and method text. The original
                // exception type is not kept.
                throw new SDTException(ex.Message, "NodeDataAccess", "UpdateAttachedAlarms(int CategoryID, List<Alarm.Alarm> AttachedAlarms, IDbTransaction Trans)");
            }
        }

        /// <summary>
        /// Returns null when no row matches node_id. Otherwise only the first row is read. There
        /// are two separate paths: a SQLite database, versioned by PcInformationFromDeviceDB, and
        /// other databases, versioned by BLShared.CurrentVersion.
        /// </summary>
        private CategoryDetail GetCategoryDetail(int CategoryID)
        {
            IDataReader R = null;
            CategoryDetail Det = null;
            SensorBusinessLogic SenBLL = new SensorBusinessLogic();
            string SensorID = string.Empty;
            // The SQLite block returns or throws on every path, so the code after it runs only for
            // other database types.
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // Columns grow with SQLiteVersion. Below 7 only the four base columns are read.
                // From 7 to 9 the emissivity through samplerate columns are added. From 10 on, or
                // with no PcInformationFromDeviceDB, the grease-related columns are added too.
                if (BLShared.PcInformationFromDeviceDB != null && BLShared.PcInformationFromDeviceDB.SQLiteVersion < 7)
                    _sSQL = string.Format("select det_id, cat_intervel, intervel_type, soft_id from tbl_mast_categorydetail where node_id={0};", CategoryID);
                else if (BLShared.PcInformationFromDeviceDB != null && BLShared.PcInformationFromDeviceDB.SQLiteVersion < 10)
                    _sSQL = string.Format("select det_id, cat_intervel, intervel_type, soft_id, emissivity, filter, mixer, recordtime, samplerate from tbl_mast_categorydetail where node_id={0};", CategoryID);
                else
                    _sSQL = string.Format("select det_id, cat_intervel, intervel_type, soft_id, emissivity, filter, mixer, recordtime, samplerate, sensivity, volume, grease_id, max_grease_qty, max_grease_shot, stop_at_max_grease from tbl_mast_categorydetail where node_id={0};", CategoryID);
                try
                {
                    R = base.ExecuteReader(_sSQL, true);

                    // Read returns false when no row exists, so Det stays null and is returned as
                    // such.
                    if (R.Read())
                    {
                        Det = new CategoryDetail();
                        Det.CategoryID = CategoryID;
                        Det.DetailID = Convert.ToInt32(R["det_id"].ToString());
                        // The interval and its type are set only when cat_intervel has a value.
                        // intervel_type must then hold an integer, or Convert throws and the catch
                        // logs and rethrows.
                        if (R["cat_intervel"].ToString() != string.Empty)
                        {
                            Det.CategoryIntervel = Convert.ToInt32(R["cat_intervel"].ToString());
                            Det.IntervelType = (NodeBusinessLogic.CategoryIntervels)(Convert.ToInt32(R["intervel_type"].ToString()));
                        }
                        // SensorID is copied now because the reader is closed before the sensor
                        // lookup. An empty soft_id is only logged: the detail is still returned,
                        // and RetrieveSensor receives an empty string.
                        SensorID = R["soft_id"].ToString();
                        if (R["soft_id"].ToString() == string.Empty)
                        {
                            Log.Instance.LogMsg(@"CategoryDetail GetCategoryDetail(int CategoryID) exception: No soft_id for node " + CategoryID.ToString(), Log.Level.Error);
                        }

                        // With PcInformationFromDeviceDB null the query carried the full column
                        // list, so the optional columns are read as well.
                        if (BLShared.PcInformationFromDeviceDB == null || BLShared.PcInformationFromDeviceDB.SQLiteVersion >= 7)
                        {
                            if (R["emissivity"].ToString() != string.Empty)
                                Det.Emissivity = Convert.ToDouble(R["emissivity"].ToString());
                            if (R["filter"].ToString() != string.Empty)
                            {
                                // The database has a single filter column here. It goes into
                                // Filter_mk1 or Filter_mk2 by the connected device type, and for
                                // any other device type it is read but not stored.
                                if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk1)
                                    Det.Filter_mk1 = Convert.ToInt32(R["filter"].ToString());
                                else if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk2)
                                    Det.Filter_mk2 = Convert.ToInt32(R["filter"].ToString());
                            }

                            if (R["mixer"].ToString() != string.Empty)
                            {
                                // The mixer column follows the same rule as the filter above, so
                                // only the property matching the connected device is set.
                                if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk1)
                                    Det.Mixer_mk1 = Convert.ToInt32(R["mixer"].ToString());
                                else if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk2)
                                    Det.Mixer_mk2 = Convert.ToInt32(R["mixer"].ToString());
                            }

                            if (R["recordtime"].ToString() != string.Empty)
                                Det.Recordtime = Convert.ToInt32(R["recordtime"].ToString());
                            if (R["samplerate"].ToString() != string.Empty)
                                Det.Samplerate = Convert.ToInt32(R["samplerate"].ToString());
                        }

                        // These columns exist only in the widest query, chosen for version 10 or
                        // later or a missing PcInformationFromDeviceDB.
                        if (BLShared.PcInformationFromDeviceDB == null || BLShared.PcInformationFromDeviceDB.SQLiteVersion >= 10)
                        {
                            if (R["sensivity"].ToString() != string.Empty)
                                Det.Sensivity = Convert.ToInt32(R["sensivity"].ToString());
                            if (R["volume"].ToString() != string.Empty)
                                Det.Volume = Convert.ToInt32(R["volume"].ToString());
                            if (R["grease_id"].ToString() != string.Empty)
                                Det.GreaseId = Convert.ToInt32(R["grease_id"].ToString());
                            if (R["max_grease_qty"].ToString() != string.Empty)
                                Det.MaxGreaseQty = Convert.ToInt32(R["max_grease_qty"].ToString());
                            if (R["max_grease_shot"].ToString() != string.Empty)
                                Det.MaxGreaseShot = Convert.ToInt32(R["max_grease_shot"].ToString());
                            if (R["stop_at_max_grease"].ToString() != string.Empty)
                                Det.StopAtMaxGrease = Convert.ToInt32(R["stop_at_max_grease"].ToString());
                        }
                    }

                    // The reader is closed before RetrieveSensor runs, so the lookup does not run
                    // while this reader is open. The finally block closes it again only if an
                    // exception occurred earlier.
                    R.Close();

                    // The sensor is attached only when a row was found.
                    // SetCategoryDetailDefaultValuesIfNeeded relies on CategorySensor being set.
                    if (Det != null)
                        Det.CategorySensor = SenBLL.RetrieveSensor(SensorID);

                    return Det;
                }
                catch (Exception ex)
                {
                    // Conversion or query errors are logged with the method text and then
                    // rethrown. Callers still see the failure.
                    Log.Instance.LogMsg(@"CategoryDetail GetCategoryDetail(int CategoryID) exception: " + ex.Message, Log.Level.Error);
                    throw ex;
                }
                finally
                {
                    if (R != null)
                        R.Close();
                }
            }

            // Other databases choose columns by schema version. Before DB_VER_48 there is a single
            // filter and mixer. From 48 to below 52 there are separate mk1 and mk2 columns. From
            // 52 the grease-related columns are added.
            if (BLShared.CurrentVersion < InstallationVersion.DB_VER_48)
                _sSQL = string.Format("select det_id, cat_intervel, intervel_type, soft_id, emissivity, filter, mixer, recordtime, samplerate from tbl_mast_categorydetail where node_id={0};", CategoryID);
            else if (BLShared.CurrentVersion < InstallationVersion.DB_VER_52)
                _sSQL = string.Format("select det_id, cat_intervel, intervel_type, soft_id, emissivity, filter_mk1, mixer_mk1, filter_mk2, mixer_mk2, recordtime, samplerate from tbl_mast_categorydetail where node_id={0};", CategoryID);
            else
                _sSQL = string.Format("select det_id, cat_intervel, intervel_type, soft_id, emissivity, filter_mk1, mixer_mk1, filter_mk2, mixer_mk2, recordtime, samplerate, sensivity, volume, grease_id, max_grease_qty, max_grease_shot, stop_at_max_grease from tbl_mast_categorydetail where node_id={0};", CategoryID);
            try
            {
                R = base.ExecuteReader(_sSQL, true);

                if (R.Read())
                {
                    Det = new CategoryDetail();
                    Det.CategoryID = CategoryID;
                    Det.DetailID = Convert.ToInt32(R["det_id"].ToString());
                    if (R["cat_intervel"].ToString() != string.Empty)
                    {
                        Det.CategoryIntervel = Convert.ToInt32(R["cat_intervel"].ToString());
                        Det.IntervelType = (NodeBusinessLogic.CategoryIntervels)(Convert.ToInt32(R["intervel_type"].ToString()));
                    }
                    SensorID = R["soft_id"].ToString();
                    if (R["soft_id"].ToString() == string.Empty)
                    {
                        Log.Instance.LogMsg(@"CategoryDetail GetCategoryDetail(int CategoryID) exception: No soft_id for node " + CategoryID.ToString(), Log.Level.Error);
                    }

                    if (R["emissivity"].ToString() != string.Empty)
                        Det.Emissivity = Convert.ToDouble(R["emissivity"].ToString());
                    // In pre-48 schemas the single filter and mixer always fill the mk1
                    // properties, whatever device is connected. This differs from the SQLite path,
                    // which picks by device type.
                    if (BLShared.CurrentVersion < InstallationVersion.DB_VER_48)
                    {
                        if (R["filter"].ToString() != string.Empty)
                            Det.Filter_mk1 = Convert.ToInt32(R["filter"].ToString());
                        if (R["mixer"].ToString() != string.Empty)
                            Det.Mixer_mk1 = Convert.ToInt32(R["mixer"].ToString());
                    }
                    else
                    {
                        // From DB_VER_48 each device variant has its own columns, so both mk1 and
                        // mk2 values can be loaded side by side.
                        if (R["filter_mk1"].ToString() != string.Empty)
                            Det.Filter_mk1 = Convert.ToInt32(R["filter_mk1"].ToString());
                        if (R["mixer_mk1"].ToString() != string.Empty)
                            Det.Mixer_mk1 = Convert.ToInt32(R["mixer_mk1"].ToString());
                        if (R["filter_mk2"].ToString() != string.Empty)
                            Det.Filter_mk2 = Convert.ToInt32(R["filter_mk2"].ToString());
                        if (R["mixer_mk2"].ToString() != string.Empty)
                            Det.Mixer_mk2 = Convert.ToInt32(R["mixer_mk2"].ToString());
                    }
                    if (R["recordtime"].ToString() != string.Empty)
                        Det.Recordtime = Convert.ToInt32(R["recordtime"].ToString());
                    if (R["samplerate"].ToString() != string.Empty)
                        Det.Samplerate = Convert.ToInt32(R["samplerate"].ToString());

                    // This guard matches the column list chosen above. Reading these names from an
                    // older schema's result would fail, because those columns were not selected.
                    if (BLShared.CurrentVersion >= InstallationVersion.DB_VER_52)
                    {
                        if (R["sensivity"].ToString() != string.Empty)
                            Det.Sensivity = Convert.ToInt32(R["sensivity"].ToString());
                        if (R["volume"].ToString() != string.Empty)
                            Det.Volume = Convert.ToInt32(R["volume"].ToString());
                        if (R["grease_id"].ToString() != string.Empty)
                            Det.GreaseId = Convert.ToInt32(R["grease_id"].ToString());
                        if (R["max_grease_qty"].ToString() != string.Empty)
                            Det.MaxGreaseQty = Convert.ToInt32(R["max_grease_qty"].ToString());
                        if (R["max_grease_shot"].ToString() != string.Empty)
                            Det.MaxGreaseShot = Convert.ToInt32(R["max_grease_shot"].ToString());
                        if (R["stop_at_max_grease"].ToString() != string.Empty)
                            Det.StopAtMaxGrease = Convert.ToInt32(R["stop_at_max_grease"].ToString());
                    }
                }

                // As in the SQLite path, the reader is closed before the sensor lookup, and
                // SensorID was saved beforehand.
                R.Close();

                if (Det != null)
                    Det.CategorySensor = SenBLL.RetrieveSensor(SensorID);

                return Det;
            }
            catch (Exception ex)
            {
                // The error is logged in the same form as in the SQLite path and then rethrown to
                // the caller.
                Log.Instance.LogMsg(@"CategoryDetail GetCategoryDetail(int CategoryID) exception: " + ex.Message, Log.Level.Error);
                throw ex;
            }
            finally
            {
                // The reader is closed here only when an exception skipped the explicit close
                // above. R stays null if ExecuteReader itself failed.
                if (R != null)
                    R.Close();
            }
        }
    }

}
