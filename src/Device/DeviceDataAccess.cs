/*
 * Moves a measurement tree between the desktop database and a device-side SQLite database, in both
 * directions. ExportData reads sensors, alarms, operators, greases, the node tree, survey lists
 * and narratives from the desktop side. It then points the shared data layer at the device
 * database and writes them inside one transaction scope, into the tables that CreateExportObjects
 * builds. ImportData reads the tree, operators, greases, surveys and measurements back from the
 * device and downloads wave files through a transfer dialog. It then merges everything into the
 * desktop database in one transaction, using hashtables that map device ids to desktop ids. Both
 * paths report through replaceable progress delegates, fill the shared Statistics counter and
 * switch the data layer back to the original database in their finally blocks.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using System.Transactions;

using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.SurveyList;

using UltraWave_Suite.Operator;

using UltraWave_Suite.Node;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Alarm;

using UltraWave_Suite.Measurement;
using UltraWave_Suite.Grease;


namespace UltraWave_Suite.Device
{
    /// <summary>
    /// Callback shapes for the main and sub progress display. The class holds one of each and
    /// invokes them from its progress properties, so a UI can plug its own handlers in through the
    /// p_*Delegate properties.
    /// </summary>
    public delegate void ProgressValueDelegate(int value);
    public delegate void ProgressStringDelegate(string value);
    public delegate void SubProgressValueDelegate(int value);
    public delegate void SubProgressStringDelegate(string value, int maxvalue);
    public delegate void HideSubProgressDelegate();
    /// <summary>
    /// Holds one device database connection, plus the folders used for wave files, for the length
    /// of an export or import run. Counters, error flags and cached lookups are kept in fields, so
    /// one instance is meant for one run at a time.
    /// </summary>
    public class DeviceDataAccess
    {
        /// <summary>
        /// Supplies every localized caption and error text, looked up by key with
        /// BLShared.CurrentUICulture.
        /// </summary>
        ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Device.DeviceStrings", Assembly.GetExecutingAssembly());

        string m_MyDocFolder = BLShared.GetAllUsersPublicFolder();

        /// <summary>
        /// Main progress value. It is written only through p_progressValue, whose setter also fires
        /// the value delegate.
        /// </summary>
        public int m_progressValue;
        public string m_progressString = string.Empty;
        /// <summary>
        /// Starts as a no-op method bound in the constructor, so progress updates work even if no
        /// UI has replaced the delegate.
        /// </summary>
        private ProgressValueDelegate m_ProgressValueDelegate;
        private ProgressStringDelegate m_ProgressStringDelegate;

        /// <summary>
        /// Sub-progress state, used for per-item steps such as saving sensors, walking nodes or
        /// copying a wave file.
        /// </summary>
        public int m_subprogressValue;
        public string m_subprogressString = string.Empty;
        private SubProgressValueDelegate m_SubProgressValueDelegate;
        private SubProgressStringDelegate m_SubProgressStringDelegate;
        private HideSubProgressDelegate m_HideSubProgressDelegate;

        /// <summary>
        /// Text returned by the Statistics property, which appends the counter lines to whatever is
        /// already stored here. ImportData sets it to a localized header when a download succeeds.
        /// </summary>
        string _OperationStatistics = string.Empty;
        /// <summary>
        /// Desktop node ids, as strings and without repeats, of every measurement node that
        /// received at least one restored measurement. RestoreMeasurements adds to it, and it is
        /// also handed to MergeEntireDatabase.
        /// </summary>
        List<string> _CategoryIDs;
        /// <summary>
        /// Counter object shared with the business-logic restore and merge calls. Those calls,
        /// together with the counts set here, feed the Statistics text.
        /// </summary>
        Statistics _Counter = new Statistics();
        /// <summary>
        /// Default operator, loaded once on demand and then reused. It is the fallback for exports
        /// with no attached operators and for imported measurements whose operator cannot be
        /// mapped.
        /// </summary>
        Operator.Operator _DefaultOperator = null;
        private static string _CompanyLabel = "SDT";
        
        /// <summary>
        /// Device-side database, always created through the factory as SQLite. The desktop database
        /// is reached through DAShared instead.
        /// </summary>
        private IDatabase _Database;
        /// <summary>
        /// Folder used as scratch space for wave files. GetWaveFile deletes and recreates it on
        /// every call, so nothing stored here outlives the next download.
        /// </summary>
        private string _WaveFileFolder = string.Empty;
        /// <summary>
        /// Data folder. GetWaveFile creates it if it does not exist.
        /// </summary>
        private string _DataFolder = string.Empty;
        /// <summary>
        /// Set whenever a non-fatal step fails, such as a wave-file download, a duplicate check or
        /// a measurement that cannot be restored or mapped. Only ImportData clears it, at its
        /// start.
        /// </summary>
        private bool _ErrorsWarnings;

        /// <summary>
        /// Device logbook entries in ascending session order, filled by RetrieveLogRecords and
        /// searched by GetOpID to work out which operator was logged in when a measurement was
        /// taken.
        /// </summary>
        List<LogRec> opList = new List<LogRec>();

        /// <summary>
        /// One logbook row: the session start time and the device operator id that opened it.
        /// </summary>
        struct LogRec
        {
            public DateTime timestamp;
            public int op_id;
            public LogRec(DateTime dt, int id)
            {
                timestamp = dt;
                op_id = id;
            }
        }

        /// <summary>
        /// Scratch buffer for SQL text shared by several methods. Each user overwrites it before
        /// use, so no value carries over between calls.
        /// </summary>
        string _sSQL = string.Empty;
        /// <summary>
        /// Address used by GetWaveFile for the file transfer. It stays empty when the
        /// three-argument constructor is used.
        /// </summary>
        string _DeviceIPAddress = string.Empty;

        /// <summary>
        /// Binds the default no-op progress handlers, builds the device database object and checks
        /// that it can connect. The connection is closed again at once, because every query method
        /// opens it when needed.
        /// </summary>
        public DeviceDataAccess(string ConnectionString, string WaveFileFolderName, string DataFolderName)
        {           
            // Default progress handlers are bound first, so the progress properties never invoke
            // an unset delegate during a run.
            m_ProgressValueDelegate = new ProgressValueDelegate(ProgressValue);
            m_ProgressStringDelegate = new ProgressStringDelegate(ProgressString);

            m_SubProgressValueDelegate = new SubProgressValueDelegate(SubProgressValue);
            m_SubProgressStringDelegate = new SubProgressStringDelegate(SubProgressString);
            m_HideSubProgressDelegate = new HideSubProgressDelegate(HideSubProgress);

            _Database = DatabaseFactory.GetDatabase("SQLite", ConnectionString);
            _WaveFileFolder = WaveFileFolderName;
            _DataFolder = DataFolderName;
            _CategoryIDs = new List<string>();
            // Opening and closing here only proves the connection string works. A failure is
            // logged, then rethrown with a localized message that keeps the original exception as
            // inner.
            try
            {
                _Database.OpenConnection();
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Fail to connect SQLite database.", Log.Level.Error);
                throw new Exception(_ResManager.GetString("String3", BLShared.CurrentUICulture), ex);
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Same setup as the three-argument constructor, plus the device address that GetWaveFile
        /// needs for downloading wave files.
        /// </summary>
        public DeviceDataAccess(string ConnectionString, string WaveFileFolderName, string DataFolderName, string DeviceIPAddress)
        {
            m_ProgressValueDelegate = new ProgressValueDelegate(ProgressValue);
            m_ProgressStringDelegate = new ProgressStringDelegate(ProgressString);

            m_SubProgressValueDelegate = new SubProgressValueDelegate(SubProgressValue);
            m_SubProgressStringDelegate = new SubProgressStringDelegate(SubProgressString);
            m_HideSubProgressDelegate = new HideSubProgressDelegate(HideSubProgress);

            _Database = DatabaseFactory.GetDatabase("SQLite", ConnectionString);
            _WaveFileFolder = WaveFileFolderName;
            _DataFolder = DataFolderName;
            _DeviceIPAddress = DeviceIPAddress;
            _CategoryIDs = new List<string>();
            try
            {
                _Database.OpenConnection();
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Fail to connect SQLite database.", Log.Level.Error);
                throw new Exception(_ResManager.GetString("String3", BLShared.CurrentUICulture), ex);
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Builds the summary shown after a run: one line per counter, then optional lines for
        /// sensors whose soft ID was missing and for new rescue nodes. Each line is appended to
        /// _OperationStatistics itself rather than to a fresh string.
        /// </summary>
        public string Statistics
        {
            get
            {
                _OperationStatistics += "\n Alarms - " + _Counter.NewAlarms.ToString();
                _OperationStatistics += "\n Events - " + _Counter.NewEvents.ToString();
                _OperationStatistics += "\n Operators - " + _Counter.NewOperators.ToString();
                _OperationStatistics += "\n Surveys - " + _Counter.NewSurveys.ToString();
                _OperationStatistics += "\n Measurement Nodes - " + _Counter.NewCategories.ToString();
                _OperationStatistics += "\n Measurements - " + _Counter.NewMeasurements.ToString();

                // The localized texts contain literal backslash-n pairs, which are turned into
                // real line breaks before they are appended.
                if (_Counter.SoftIDMissing != string.Empty)
                {
                    _OperationStatistics += _ResManager.GetString("String4", BLShared.CurrentUICulture).Replace("\\n", "\n") + _Counter.SoftIDMissing;
                }

                // The rescue-node line is added only when at least one rescue node was created, so
                // a zero count leaves it out.
                if (_Counter.NewRescueNodes > 0)
                {
                    _OperationStatistics += _ResManager.GetString("String5", BLShared.CurrentUICulture).Replace("\\n", "\n") + _Counter.NewRescueNodes.ToString();
                }

                return _OperationStatistics;

            }
        }

        /// <summary>
        /// True after ImportData if any non-fatal step failed. Callers can use it to tell the user
        /// to check the log even though the method returned true.
        /// </summary>
        public bool ErrorsWarningsOccured
        {
            get
            {
                return _ErrorsWarnings;
            }
        }

        /// <summary>
        /// Runs one or more SQL statements, separated by semicolons in one command text, against
        /// the device database. It opens the connection, executes, and always closes it in finally.
        /// Any failure is rethrown with a localized message and the original as inner exception.
        /// </summary>
        private bool ExecuteSQL(string ExecuteSQL)
        {
            IDbCommand dbCommand = _Database.GetCommand();
            dbCommand.CommandText = ExecuteSQL;
            dbCommand.Connection = _Database.GetConnection();
            _Database.OpenConnection();

            try
            {
                dbCommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(_ResManager.GetString("String6", BLShared.CurrentUICulture), ex);
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Opens the device connection and returns a reader over the query result. The caller must
        /// close the reader; with PreserveConnection false, closing the reader also closes the
        /// connection.
        /// </summary>
        private IDataReader ExecuteReader(string ExecuteSQL, bool PreserveConnection)
        {
            IDbCommand dbCommand = _Database.GetCommand();
            dbCommand.CommandText = ExecuteSQL;
            dbCommand.Connection = _Database.GetConnection();
            _Database.OpenConnection();

            try
            {
                // Every caller here passes true and leaves closing the connection to
                // _Database.CloseConnection later, so the connection stays open across several
                // reads.
                if(PreserveConnection)
                    return dbCommand.ExecuteReader();
                else
                    return dbCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                throw new Exception(_ResManager.GetString("String7", BLShared.CurrentUICulture), ex);
            }
        }

        /// <summary>
        /// Each Create*Objects method only returns CREATE TABLE text. CreateExportObjects joins and
        /// executes these strings, so none of them touch the database on its own.
        /// </summary>
        private string CreateEventObjects()
        {
            string Sqllite;

            // Event rows point to a node by node_id. The narratives table is filled on export by
            // UploadEventNarratives.
            Sqllite = "CREATE TABLE tbl_mast_events(" +
                            "event_id integer PRIMARY KEY AUTOINCREMENT, " +
                            "node_id integer NOT NULL, " +
                            "event_desc varchar(50) NOT NULL, " +
                            "event_date datetime);";

            Sqllite += "CREATE TABLE tbl_mast_event_narratives(" +
                            "nar_id integer PRIMARY KEY AUTOINCREMENT, " +
                            "nar_message varchar(50) NOT NULL);";
            return Sqllite;

        }

        /// <summary>
        /// Sensor types and sensors. Sensors refer to their type by st_id and are identified on the
        /// device by the six-character soft_id.
        /// </summary>
        private string CreateSensorObjects()
        {
            string Sqllite;

            Sqllite = "CREATE TABLE tbl_mast_sensortypes(st_id integer PRIMARY KEY AUTOINCREMENT, " +
                        " st_name varchar(50) NOT NULL," +
                        "st_unit varchar(10) NOT NULL," +
                        "st_key smallint NOT NULL);";

            Sqllite += "CREATE TABLE tbl_mast_sensors (sen_id integer PRIMARY KEY AUTOINCREMENT, st_id integer NOT NULL, " +
                            "sen_name varchar(100) NOT NULL, " +
                            "soft_id varchar(6) NOT NULL, " +
                            "hard_id varchar(15) NOT NULL, " +
                            "para_one integer, " +
                            "para_two integer, " +
                            "para_three integer, " +
                            "para_four integer);";

            return Sqllite;

        }

        /// <summary>
        /// Alarm headers and their absolute, relative and safe-band detail tables, all tied back to
        /// the header by ah_id. Relative values hold the latest value per node and alarm.
        /// </summary>
        private string CreateAlarmObjects()
        {
            string Sqllite;

            Sqllite = "CREATE TABLE tbl_mast_alarmheader (" +
                            "ah_id integer PRIMARY KEY AUTOINCREMENT, " +
                            "ah_name varchar(50) NOT NULL, " +
                            "trigger_on smallint NOT NULL, " +
                            "soft_id varchar(6) NOT NULL);";

            Sqllite += "CREATE TABLE tbl_mast_absolutealarm (" +
                            "det_id integer PRIMARY KEY AUTOINCREMENT, " +
                            "ah_id integer NOT NULL, " +
                            "level_id integer NOT NULL, " +
                            "th_value double NOT NULL, " +
                            "valid_on smallint NOT NULL);";

            Sqllite += "CREATE TABLE tbl_mast_relativealarm (" +
                            "det_id integer PRIMARY KEY AUTOINCREMENT, " +
                            "ah_id integer NOT NULL, " +
                            "is_refvalue smallint NOT NULL, " +
                            "refval_id integer);";

            Sqllite += "CREATE TABLE tbl_mast_relativelevels (" +
                            "rl_id integer PRIMARY KEY AUTOINCREMENT, " +
                            "det_id integer NOT NULL, " +
                            "rl_type smallint NOT NULL, " +
                            "warning_value double , " +
                            "danger_value double );";

            Sqllite += "CREATE TABLE tbl_mast_safealarm (" +
                            "det_id integer PRIMARY KEY AUTOINCREMENT, " +
                            "ah_id integer NOT NULL, " +
                            "lower_limit double NOT NULL, " +
                            "upper_limit double NOT NULL, " +
                            "has_lowlimit smallint NOT NULL, " +
                            "has_uplimit smallint NOT NULL);";

            Sqllite += "CREATE TABLE tbl_mast_relative_values (" +
                           "rv_id integer PRIMARY KEY AUTOINCREMENT, " +
                           "node_id integer NOT NULL, " +
                           "latest_value double NOT NULL, " +
                           "ah_id integer NOT NULL);";

            return Sqllite;
        }

        /// <summary>
        /// Survey lists and their ordered node entries. Entries link to tree nodes by node_id and
        /// to their list by lst_id.
        /// </summary>
        private string CreateSurveyListObject()
        {
            string Sqllite;

            Sqllite = "CREATE TABLE tbl_mast_lists (" +
                            "lst_id integer PRIMARY KEY AUTOINCREMENT, " +
                            "lst_name varchar(50) NOT NULL, " +
                            "df_id integer NOT NULL, " +
                            "lst_order integer NOT NULL, " +
                            "para_one integer, " +
                            "para_two integer);";

            Sqllite += "CREATE TABLE tbl_mast_listnodes (" +
                            "ln_id integer PRIMARY KEY AUTOINCREMENT, " +
                            " lst_id integer NOT NULL, " +
                            "node_id integer NOT NULL, " +
                            "ln_order integer NOT NULL);";
            return Sqllite;

        }
        
        /// <summary>
        /// Grease types with a display order. Category details and ultrasound measurements refer to
        /// them by grease id.
        /// </summary>
        private string CreateGreaseObject()
        {
            string SqlLite = "CREATE TABLE tbl_mast_grease (grease_id INTEGER PRIMARY KEY AUTOINCREMENT, grease_type varchar(12) NOT NULL, grease_order integer);";
            return SqlLite;
        }


        /// <summary>
        /// Tree nodes form a hierarchy through node_parentid. Each measurement node keeps its
        /// sensor settings in tbl_mast_categorydetail, and alarms are attached to nodes through
        /// tbl_mast_alarminnode.
        /// </summary>
        private string CreateNodeObjects()
        {
            string SqlLite;
            SqlLite = "CREATE TABLE tbl_mast_nodes (node_id INTEGER PRIMARY KEY AUTOINCREMENT,node_name varchar(50),node_parentid int,node_key int,node_order int);";
            SqlLite += "CREATE TABLE tbl_mast_categorydetail (det_id integer PRIMARY KEY AUTOINCREMENT, " +
                 "node_id integer NOT NULL, " +
                 "cat_intervel integer, " +
                 "intervel_type integer, " +
                 "soft_id varchar(6)  NOT NULL, " +
                 "emissivity float, " +
                 "filter int, " +
                 "mixer int, " +
                 "recordtime int, " +
                 "samplerate int, " +
                 "sensivity int DEFAULT NULL, " +
                 "volume int DEFAULT NULL, " +
                 "grease_id int DEFAULT NULL, " +
                 "max_grease_qty int DEFAULT NULL, " +
                 "max_grease_shot int DEFAULT NULL, " +
                 "stop_at_max_grease int DEFAULT 0);";
            // Link table between alarm headers and nodes, one row per attachment.
            SqlLite += "CREATE TABLE tbl_mast_alarminnode (" +
                           "an_id integer PRIMARY KEY AUTOINCREMENT, " +
                           "ah_id integer NOT NULL, " +
                           "node_id integer NOT NULL);";

            return SqlLite;
        }

        /// <summary>
        /// One measurement table per sensor family and basic or extended mode. Every table carries
        /// node_id, the sensor soft id, the timestamp and the sensor and instrument serials with
        /// their dates.
        /// </summary>
        private string CreateMeasurementObjects()
        {
            string Sqllite;
            Sqllite = "CREATE TABLE tbl_tran_measur_acousticbasic (mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1)," +
                "mes_softid varchar(6),mes_rms float,mes_peak float,mes_sensivity float,mes_datetime datetime," +
                "mes_senserial int,mes_instserial int,mes_senlcdate datetime,mes_inslcdate datetime);";
            Sqllite += "CREATE TABLE tbl_tran_measur_acousticextended (mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1)," +
                "mes_softid varchar(6),mes_rms float,mes_peak float,mes_sensivity float,mes_datetime datetime,mes_senserial int,mes_instserial int," +
                "mes_senlcdate datetime,mes_inslcdate datetime,mes_avgrpm int);";
            Sqllite += "CREATE TABLE tbl_tran_measur_massflowbasic (mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1),mes_softid varchar(6)," +
                "mes_rms float,mes_datetime datetime,mes_senserial int,mes_instserial int,mes_senlcdate datetime,mes_inslcdate datetime);";
            Sqllite += "CREATE TABLE tbl_tran_measur_rpmbasic (mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1),mes_softid varchar(6),mes_rms float," +
                "mes_datetime datetime,mes_senserial int,mes_instserial int,mes_senlcdate datetime,mes_inslcdate datetime);";
            Sqllite += "CREATE TABLE tbl_tran_measur_tempbasic (mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1),mes_softid varchar(6),mes_rms float," +
                "mes_datetime datetime,mes_senserial int,mes_instserial int,mes_senlcdate datetime,mes_inslcdate datetime,mes_emissivity float DEFAULT 1);";
            Sqllite += "CREATE TABLE tbl_tran_measur_ultrabasic (mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1),mes_softid varchar(6)," +
                "mes_rms float,mes_peak float,mes_sensivity float,mes_filter int,mes_resonant int,mes_mixer int,mes_datetime datetime,mes_senserial int,mes_instserial int," +
                "mes_senlcdate datetime,mes_inslcdate datetime,mes_realpeak float,mes_recordtime int,mes_samplerate int DEFAULT 128000, " +
                "mes_nb_grease_shot float DEFAULT NULL, mes_lube_alarm_status int DEFAULT NULL, mes_grease_id int DEFAULT NULL);";
            Sqllite += "CREATE TABLE tbl_tran_measur_ultraextended (mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1),mes_softid varchar(6)," +
                "mes_rms float,mes_peak float,mes_sensivity float,mes_filter int,mes_resonant int,mes_mixer int,mes_datetime datetime,mes_senserial int,mes_instserial int," +
                "mes_senlcdate datetime,mes_inslcdate datetime,mes_avgrpm int,mes_realpeak float,mes_recordtime int);";
            Sqllite += "CREATE TABLE tbl_tran_measur_humiditybasic (mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1),mes_softid varchar(6),mes_dry float," +
                "mes_relativehumidity float,mes_datetime datetime,mes_senserial int,mes_instserial int, mes_senlcdate datetime,mes_inslcdate datetime);";
            Sqllite += "CREATE TABLE tbl_tran_measur_accelerobasic(mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1),mes_softid varchar(6), " +
                "mes_rms float,mes_realpeak float,mes_sensivity float,mes_filter int,mes_resonant int,mes_mixer int,mes_datetime datetime,mes_senserial int, " +
                "mes_instserial int,mes_senlcdate datetime, mes_inslcdate datetime,mes_speed float,mes_recordtime int,mes_samplerate int);";
            Sqllite += "CREATE TABLE tbl_tran_measur_acceleroextended(mes_id INTEGER PRIMARY KEY AUTOINCREMENT,node_id int,mes_flag bit(1),mes_softid varchar(6), mes_rms float," +
            "mes_realpeak float,mes_sensivity float,mes_filter int,mes_resonant int,mes_mixer int,mes_datetime datetime,mes_senserial int,mes_instserial int,mes_senlcdate datetime," +
                " mes_inslcdate datetime,mes_avgrpm int,mes_recordtime int,mes_speed float);";
            // Wave-file index. SaveWaveFiles writes rows here, and GetWaveFile reads wave_name by
            // node_id and mes_id to know which file to download.
            Sqllite += "CREATE TABLE tbl_trans_wavefiles (wave_id INTEGER PRIMARY KEY AUTOINCREMENT,mes_id int,node_id int,wave_name varchar(50),sample_rate int, noof_samples int, bits_persample int);";
            // Reference rows tying a measurement and node to a sensor soft id.
            Sqllite += "CREATE TABLE tbl_mast_mesreference (ref_id INTEGER PRIMARY KEY AUTOINCREMENT ,  mes_id integer NOT NULL, " +
                           "node_id integer NOT NULL,  soft_id varchar(6) NOT NULL);";
            
            return Sqllite;
        }

        /// <summary>
        /// Device, desktop and table version records. tbl_pc_information is written by
        /// SavePcInformation on export and read back by GetPCInformationFromDeviceDB on import.
        /// </summary>
        private string CreateIdentificationObjects()
        {
            string Sqllite;

            Sqllite = "CREATE TABLE tbl_device_information (dev_id INTEGER PRIMARY KEY AUTOINCREMENT, dev_firmware int, dev_fpga int, dev_kernel int, dev_eqNr int, " +
                       "dev_pcbNr int, pcbId int, spare int, dev_calibDate datetime, dev_creationDate datetime);";
            
            Sqllite += "CREATE TABLE tbl_pc_information (pc_id INTEGER PRIMARY KEY AUTOINCREMENT, pc_software_major int, pc_software_minor int, " +
                       "pc_sqlite_version int, spare int,serial_number int, dev_date datetime);";
            
            Sqllite += "CREATE TABLE tbl_table_information (table_id INTEGER PRIMARY KEY AUTOINCREMENT, table_version int);";

            return Sqllite;
        }


        /// <summary>
        /// Device logbook keyed by session start time. RetrieveLogRecords reads it in session order
        /// to map measurement times to operators.
        /// </summary>
        private string CreateLogBookObject()
        {
            string Sqllite;

            Sqllite = "CREATE TABLE tbl_mast_logbook(session datetime PRIMARY KEY, op_id INTEGER);";

            return Sqllite;

        }

        /// <summary>
        /// Operator names keyed by op_id, which the logbook rows refer to.
        /// </summary>
        private string CreateOperatorObject()
        {
            string Sqllite;

            Sqllite = "CREATE TABLE tbl_mast_operators(op_id INTEGER PRIMARY KEY AUTOINCREMENT, op_name varchar(30));";

            return Sqllite;
        }

        /// <summary>
        /// Builds the whole device schema in four batches. Plain CREATE TABLE is used, so running
        /// it against a database that already holds any of these tables makes that batch fail and
        /// the error is logged and rethrown.
        /// </summary>
        public bool CreateExportObjects()
        {
            try
            {
                // Sensor, alarm, survey, grease, node, measurement and logbook tables go in one
                // command. The operator, identification and event tables follow as separate
                // commands.
                ExecuteSQL(CreateSensorObjects() + CreateAlarmObjects() + CreateSurveyListObject() + CreateGreaseObject() + CreateNodeObjects() + CreateMeasurementObjects() + CreateLogBookObject());

                ExecuteSQL(CreateOperatorObject());

                ExecuteSQL(CreateIdentificationObjects());

                ExecuteSQL(CreateEventObjects());
                return true;
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Fail to create SQLite tables." + ex.Message, Log.Level.Error);
                // The failure is already logged with its message, and the same exception is passed
                // on to the caller.
                throw ex;
            }

        }

        /// <summary>
        /// Desktop node ids touched by the last import. The live list is returned, not a copy.
        /// </summary>
        public List<string> CategoryIDs
        {
            get
            {
                return _CategoryIDs;
            }
        }

        /// <summary>
        /// Uploads the current tree to the device database. All data is first read from the desktop
        /// side. The data layer is then switched to the device and everything is written inside one
        /// TransactionScope, which rolls back if Complete is not reached. Any failure is rethrown
        /// as SDTException, and finally always restores the original database.
        /// </summary>
        public bool ExportData()
        {
            try
            {
                p_progressString = _ResManager.GetString("String8", BLShared.CurrentUICulture);
                Log.Instance.LogMsg(@"=========== Upload to SDT270 started. ===========", Log.Level.Verbose);
                Log.Instance.LogMsg("Export to sqlite DB started.", Log.Level.Verbose);

                #region initialize

                NodeBusinessLogic nodeBL = null;
                SensorBusinessLogic sensorBL = null;
                AlarmBusinessLogic alarmBL = null;
                OperatorBusinessLogic opBL = null;
                SurveyListBusinessLogic slBL = null;
                GreaseBusinessLogic greaseBL = null;

                List<RelativeValues> relativeValues = new List<RelativeValues>();
                List<string> IDs = new List<string>();
                List<Alarm.Alarm> attachedAlarms = new List<Alarm.Alarm>();
                List<Operator.Operator> attachedOperators = new List<Operator.Operator>();
                List<MeasurementNode> Measurements = new List<MeasurementNode>();
                List<WaveFile> WaveFiles = new List<WaveFile>();

                List<SensorGroup> SensorsWithGroups = new List<SensorGroup>();
                List<SurveyList.SurveyList> SurveyLists = new List<SurveyList.SurveyList>();

                DatabaseNode entireDatabase = null;

                List<UltraWave_Suite.Persistency.Model.Narrative> eventNarratives = new List<UltraWave_Suite.Persistency.Model.Narrative>();
                List<Grease.Grease> greaseTypes = new List<Grease.Grease>();
                #endregion

                // Without a selected tree there is nothing to upload, so the run stops before
                // anything is read.
                if (BLShared.CurrentDatabaseID == null)
                {
                    Log.Instance.LogMsg("No active tree-structure to upload.", Log.Level.Warning);
                    throw new SDTException(_ResManager.GetString("String9", BLShared.CurrentUICulture), "DeviceDataAccess", "ExportData()");
                }

                p_progressString = _ResManager.GetString("String10", BLShared.CurrentUICulture);
                // Each stage adds 10, and every setter call pushes the new value through the
                // progress delegate.
                p_progressValue += 10;//10

                sensorBL = new SensorBusinessLogic();
                // From here to the RegisterDatabase call, every business-logic read goes to the
                // desktop database.
                SensorsWithGroups = sensorBL.RetrieveAllSensorGroupsWithSensors();

                nodeBL = new NodeBusinessLogic();
                // The node logic reports its count while loading the tree; p_NodeCounter forwards
                // it to the sub-progress bar, whose maximum is set to the number of node ids.
                nodeBL.NodeCounterDelegate += new NodeInsertUpdateCounter(p_NodeCounter);
                IDs = nodeBL.RetrieveNodeIDs(Convert.ToInt32(BLShared.CurrentDatabaseID));

                string subprogressbarcaption = _ResManager.GetString("String58", BLShared.CurrentUICulture);
                InitSubPragressbar(subprogressbarcaption, IDs.Count);
                entireDatabase = nodeBL.RetrieveEntireDatabase(Convert.ToInt32(BLShared.CurrentDatabaseID));
                HideSubProgressBar();

                p_progressString = _ResManager.GetString("String11", BLShared.CurrentUICulture);
                p_progressValue += 10;//20

                nodeBL.RetrieveAllCategories(Convert.ToInt32(BLShared.CurrentDatabaseID));
                // Alarms attached to any of the tree's nodes. Their relative values are collected
                // for the same node ids so both can be written later.
                attachedAlarms = nodeBL.RetrieveAttachedAlarms(IDs.ToArray());


                alarmBL = new AlarmBusinessLogic();
                relativeValues = alarmBL.RetrieveRelativeValues(attachedAlarms, IDs);

                p_progressString = _ResManager.GetString("String12", BLShared.CurrentUICulture);
                p_progressValue += 10;//30

                opBL = new OperatorBusinessLogic();
                attachedOperators = opBL.RetrieveAttachedOperators(Convert.ToInt32(BLShared.CurrentDatabaseID), true);
                // When no operator is attached to the tree, the default operator is loaded and
                // added, so the device always gets at least one operator. This happens only while
                // _DefaultOperator is still null.
                if (attachedOperators.Count == 0)
                {
                    Log.Instance.LogMsg(string.Format("No operator(s) attached with current tree-structure. id - {0}", BLShared.CurrentDatabaseID), Log.Level.Warning);
                    if (_DefaultOperator == null)
                    {
                        Log.Instance.LogMsg(_ResManager.GetString("String13", BLShared.CurrentUICulture), Log.Level.Verbose);
                        _DefaultOperator = opBL.RetrieveDefaultOperator();
                        attachedOperators.Add(_DefaultOperator);
                        Log.Instance.LogMsg("default operator is added to the operator list.", Log.Level.Warning);
                    }
                }

                p_progressString = _ResManager.GetString("String14", BLShared.CurrentUICulture);
                p_progressValue += 10;//40

                // Survey lists are read and validated while the desktop database is still the
                // active one.
                slBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270);
                SurveyLists = slBL.RetriveEntireSurveyList();

                slBL.ValidateSurveyName(SurveyLists);

                // Narratives and grease types are also taken from the desktop side, before the
                // switch to the device.
                eventNarratives = ReadEventNarratives();
                greaseTypes = GreaseBusinessLogic.RetrieveGrease();

                p_progressString = _ResManager.GetString("String15", BLShared.CurrentUICulture);
                p_progressValue += 10;//50
                
                // From this call until RegisterOriginalDatabase, the business-logic saves below
                // write to the device database. The start time is kept only to log how long the
                // write phase takes.
                DAShared.RegisterDatabase(_Database, true);
                DateTime dtPreExports = System.DateTime.Now;
                Log.Instance.LogMsg("Export Start at - " + dtPreExports.ToString(), Log.Level.Verbose);
                // The flag is turned on just before the scope and turned off both after it and in
                // finally, so an exception cannot leave it set.
                _Database.TransactionScopeEnabled = true;
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
                {

                    // The business-logic objects are created again after the switch, inside the
                    // scope. This puts every write in the same transaction.
                    sensorBL = new SensorBusinessLogic();
                    alarmBL = new AlarmBusinessLogic();
                    opBL = new OperatorBusinessLogic();
                    greaseBL = new GreaseBusinessLogic();

                    nodeBL = new NodeBusinessLogic();

                    // Total number of sensors over all groups, used as the sub-progress maximum
                    // while the sensors are saved. For example, groups of 3 and 5 sensors give 8.
                    int count = 0;
                    for (int i = 0; i < SensorsWithGroups.Count; i++)
                    {
                        for (int j = 0; j < SensorsWithGroups[i].Sensors.Count; j++)
                        {
                            count++;
                        }
                    }

                    slBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270);

                    p_progressString = _ResManager.GetString("String15", BLShared.CurrentUICulture);
                    p_progressValue += 10;//60

                    string subprogressbarcaption1 = _ResManager.GetString("String15", BLShared.CurrentUICulture);
                    // The sensor logic reports each save through p_SensorCounter, which moves the
                    // sub-progress bar up to the count computed above.
                    sensorBL.SensorCounterDelegate += new SensorInsertConuterDelegate(p_SensorCounter);
                    InitSubPragressbar(subprogressbarcaption1, count);
                    sensorBL.SaveSensorsWithGroups(SensorsWithGroups, true);
                    HideSubProgressBar();


                    p_progressString = _ResManager.GetString("String16", BLShared.CurrentUICulture);
                    p_progressValue += 10;//70

                    //### relative values should be saved before attached alarm
                    p_progressString = _ResManager.GetString("String16", BLShared.CurrentUICulture);
                    p_progressValue += 10;//80

                    // Alarms are written one by one, then the relative values gathered earlier.
                    // The alarm count is set from the list length, not from save results.
                    for (int i = 0; i < attachedAlarms.Count; i++)
                    {
                        alarmBL.SaveAlarm(attachedAlarms[i], true);
                    }
                    Log.Instance.LogMsg("Exporting relative values.", Log.Level.Verbose);
                    alarmBL.SaveRelatieveValues(relativeValues);
                    _Counter.NewAlarms = attachedAlarms.Count;

                    p_progressString = _ResManager.GetString("String17", BLShared.CurrentUICulture);
                    p_progressValue += 10;//90

                    // Operators are saved without other data. The count includes the default
                    // operator when it was added above.
                    for (int i = 0; i < attachedOperators.Count; i++)
                    {
                        opBL.SaveOperatorOnly(attachedOperators[i], true);
                    }
                    _Counter.NewOperators = attachedOperators.Count;

                    p_progressString = _ResManager.GetString("String69", BLShared.CurrentUICulture);
                    p_progressValue += 10;

                    // Grease types are written before the node tree, whose category details refer
                    // to grease ids.
                    for (int i = 0; i < greaseTypes.Count; i++)
                    {
                        greaseBL.SaveGrease(greaseTypes[i], true);
                    }
                    _Counter.NewGreaseTypes = greaseTypes.Count;
                    

                    p_progressString = _ResManager.GetString("String18", BLShared.CurrentUICulture);
                    p_progressValue += 10;
                    // The counter handler is attached to this new node logic object as well, since
                    // the one used during reading was replaced above.
                    nodeBL.NodeCounterDelegate += new NodeInsertUpdateCounter(p_NodeCounter);
                    string subprogressbarcaption2 = _ResManager.GetString("String59", BLShared.CurrentUICulture);
                    InitSubPragressbar(subprogressbarcaption2, IDs.Count);
                    int newrescuenodecount = 0;
                    // Writes the whole tree. The ref argument comes back with the number of new
                    // rescue nodes, and that value is stored as the measurement-node count.
                    nodeBL.SaveEntireDatabase(entireDatabase, false, true, ref newrescuenodecount);
                    HideSubProgressBar();
                    _Counter.NewCategories = newrescuenodecount;

                    p_progressString = _ResManager.GetString("String19", BLShared.CurrentUICulture);
                    p_progressValue += 10;

                    // Surveys go after the tree, because their entries point to node ids.
                    for (int i = 0; i < SurveyLists.Count; i++)
                    {
                        slBL.SaveEntireSurveyList(SurveyLists[i]);
                    }
                    _Counter.NewSurveys = SurveyLists.Count;

                    // Records the desktop version, serial number and upload time on the device,
                    // then the event narratives, still inside the transaction.
                    UploadPcInformation();

                    Log.Instance.LogMsg("Exporting narratives.", Log.Level.Verbose);
                    UploadEventNarratives(eventNarratives);

                    // Only a completed scope commits. An exception before this line makes disposal
                    // roll back every device write of this run.
                    transaction.Complete();
                }
                _Database.TransactionScopeEnabled = false;

                DateTime dtPostExports = System.DateTime.Now;
                Log.Instance.LogMsg("Export End at - " + dtPostExports.ToString(), Log.Level.Verbose);
                // Elapsed time of the write phase, logged in seconds. For example, 10:00:05 minus
                // 10:00:00 gives 5.
                double totalSec = (dtPostExports.Subtract(dtPreExports)).TotalSeconds;
                Log.Instance.LogMsg("Total Seconds took for Export - " + totalSec.ToString(), Log.Level.Verbose);
                DAShared.RegisterOriginalDatabase();
                Log.Instance.LogMsg("SDT270 upload completted.", Log.Level.Verbose);
                return true;
            }
            catch (Exception ex)
            {
                // Only the message is kept in the SDTException; the original exception object is
                // not attached.
                throw new SDTException(ex.Message, "DeviceDataAccess", "ExportData()");
            }
            finally
            {
                // Runs on success and on failure: clears the scope flag, closes the device
                // connection and points the data layer back at the original database.
                _Database.TransactionScopeEnabled = false;
                _Database.CloseConnection();
                DAShared.RegisterOriginalDatabase();
            }
        }

        /// <summary>
        /// Downloads the device database and merges it into the current desktop tree. It snapshots
        /// the desktop measurements, reads everything from the device, asks the user about
        /// overwriting duplicates and fetches wave files. It then writes greases, tree, surveys and
        /// measurements in one desktop transaction. Returns false only when the device has no
        /// database node. Other failures roll back and are rethrown as SDTException.
        /// </summary>
        public bool ImportData()
        {   
            IDbTransaction trans = null;
            try
            {                
                Log.Instance.LogMsg(@"=========== Download from SDT270 started. ===========", Log.Level.Verbose);
                // Cleared here so ErrorsWarningsOccured reflects only this run.
                _ErrorsWarnings = false;

                // Device-to-desktop id maps, filled by RestoreGreases and MergeEntireDatabase,
                // then read by RestoreSurveys and RestoreMeasurements. Node ids are looked up as
                // strings, so that order of calls must be kept.
                Hashtable HT_MesNodeIDs = new Hashtable();
                Hashtable HT_OperatorIDs = new Hashtable();
                Hashtable HT_GreaseIDs = new Hashtable();

                NodeBusinessLogic nodeBL = null;
                MeasurementBusinessLogic MesBL = null;

                p_progressString = _ResManager.GetString("String20", BLShared.CurrentUICulture);
                p_progressValue += 10;//10

                List<string> mesIDs = new List<string>();
                List<DatabaseNode> databaseNodes = new List<DatabaseNode>();
                // This local list of operators hides the opList field inside this method. The
                // field with logbook records is filled separately by RetrieveLogRecords.
                List<Operator.Operator> opList = new List<Operator.Operator>();
                List<Grease.Grease> greaseTypes = new List<Grease.Grease>();
                List<MeasurementNode> mesNodes = new List<MeasurementNode>();
                List<SurveyList.SurveyList> surveyList = new List<SurveyList.SurveyList>();
                DatabaseNode databaseNode = null;

                Grease.GreaseBusinessLogic.RefreshGreaseListCache();

                List<MeasurementBase> measureListBefore = new List<MeasurementBase>(); //### to keep track b4 measurements added from new device
                List<MeasurementBase> measureListAfter = new List<MeasurementBase>(); //### to keep track after measurements added from new device

                

                p_progressString = _ResManager.GetString("String21", BLShared.CurrentUICulture);
                p_progressValue += 10;//20

                nodeBL = new NodeBusinessLogic();
                Log.Instance.LogMsg("Reading measurementnodes from PC database", Log.Level.Verbose);
                // Measurement nodes of the current desktop tree, read before the switch so their
                // measurements can be compared with the device data.
                mesNodes = nodeBL.RetrieveAllCategories(Convert.ToInt32(BLShared.CurrentDatabaseID)); // ### gets the measurements from PC



                Log.Instance.LogMsg("Reading measurement data from extended measurementnodes from PC database", Log.Level.Verbose);
                // Existing desktop measurements for every node, the reference set for the
                // duplicate check and the wave-file filter.
                for (int i = 0; i < mesNodes.Count; i++)
                {
                    MesBL = new MeasurementBusinessLogic(Convert.ToInt32(mesNodes[i].NodeID));
                    measureListBefore.AddRange(MesBL.RetrieveMeasurements(false,false, false, false));
                }
                
                nodeBL.RootParentID();
                // From here the business-logic reads go to the device database until
                // RegisterOriginalDatabase is called.
                DAShared.RegisterDatabase(_Database, true);
                Log.Instance.LogMsg("changed the data base type to SDT270", Log.Level.Verbose);

                // Desktop information stored on the device by the last export, kept in BLShared
                // for other parts of the program. It is null when the table has no row.
                BLShared.PcInformationFromDeviceDB = GetPCInformationFromDeviceDB();


                p_progressString = _ResManager.GetString("String22", BLShared.CurrentUICulture);
                p_progressValue += 10;//30
                // Loads the logbook into opList before any measurement is restored, since GetOpID
                // depends on it.
                RetrieveLogRecords();

                nodeBL = new NodeBusinessLogic();
                // If the device has no database node, the original database is restored and false
                // is returned; the finally block still closes the device connection.
                databaseNodes = nodeBL.RetrieveDatabases(false);
                if (databaseNodes.Count == 0)
                {
                    DAShared.RegisterOriginalDatabase();
                    Log.Instance.LogMsg("no databasenodes exists in SDT270 database. exit from import", Log.Level.Verbose);
                    return false;
                }

                p_progressString = _ResManager.GetString("String24", BLShared.CurrentUICulture);
                p_progressValue += 10;//40
                Log.Instance.LogMsg("Reading tree structure from SDT270 database.", Log.Level.Verbose);
                // Only the first database node of the device is imported. A null tree is treated
                // as an error naming that node's id and name.
                databaseNode = nodeBL.RetrieveEntireDatabase(Convert.ToInt32(databaseNodes[0].NodeID), false, false, true, false);
                if (databaseNode == null)
                {
                    throw new SDTException(_ResManager.GetString("String25", BLShared.CurrentUICulture) + databaseNodes[0].NodeID.ToString() + _ResManager.GetString("String26", BLShared.CurrentUICulture) + databaseNodes[0].NodeName, "DeviceDataAccess", "ImportData()");
                }
                p_progressString = _ResManager.GetString("String27", BLShared.CurrentUICulture);
                p_progressValue += 10;//50
                Log.Instance.LogMsg("Reading measurementnodes from SDT270 database", Log.Level.Verbose);
                // Measurement nodes are read again, now from the device tree, and replace the
                // desktop list held in the same variable.
                mesNodes = nodeBL.RetrieveAllCategories(Convert.ToInt32(databaseNode.NodeID), false);

                p_progressString = _ResManager.GetString("String12", BLShared.CurrentUICulture);
                p_progressValue += 10;

                OperatorBusinessLogic opBL = new OperatorBusinessLogic();
                Log.Instance.LogMsg("Reading operators from SDT270 database", Log.Level.Verbose);
                opList = opBL.RetrieveOperators(false, true);

                p_progressString = _ResManager.GetString("String68", BLShared.CurrentUICulture);
                p_progressValue += 10;

                GreaseBusinessLogic greaseBL = new GreaseBusinessLogic();
                Log.Instance.LogMsg("Reading grease types from SDT270 database", Log.Level.Verbose);
                // Read without the cache, so the device list is not mixed with the cached desktop
                // greases.
                greaseTypes = greaseBL.RetrieveGreaseNonCached();

                p_progressString = _ResManager.GetString("String14", BLShared.CurrentUICulture);
                p_progressValue += 10;

                #region retrieve surveyList

                SurveyListBusinessLogic surveyBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270);
                Log.Instance.LogMsg("Reading surveys from SDT270 database", Log.Level.Verbose);
                // Surveys below the device tree root, remapped later by RestoreSurveys.
                surveyList = surveyBL.RetriveEntireSurveyList(Convert.ToInt32(databaseNode.NodeID));

                #endregion retrieve surveyList
                // Device operators are put on the tree so MergeEntireDatabase can restore them and
                // fill the operator id map.
                databaseNode.Operators = opList;

                p_progressString = _ResManager.GetString("String28", BLShared.CurrentUICulture);
                p_progressValue += 10;

                string noMappingNode = string.Empty;
                List<MeasurementNode> nodeListForRemove = new List<MeasurementNode>();

                // Nodes with no sensor in their category detail cannot take measurements. They are
                // logged together as one error and dropped before measurements are read, and their
                // measurements are not imported.
                for (int i = 0; i < mesNodes.Count; i++)
                {
                    if (mesNodes[i].CategoryDetail.CategorySensor == null)
                    {
                        noMappingNode += _ResManager.GetString("String29", BLShared.CurrentUICulture).Replace("\\n", "\n") + mesNodes[i].ToString();
                        nodeListForRemove.Add(mesNodes[i]);
                    }
                }

                if (noMappingNode != string.Empty)
                {
                    Log.Instance.LogMsg(noMappingNode, Log.Level.Error);
                }
                for (int i = 0; i < nodeListForRemove.Count; i++)
                {
                    mesNodes.Remove(nodeListForRemove[i]);
                }

                Log.Instance.LogMsg("Reading measurement data from SDT270 database.", Log.Level.Verbose);

                // Device measurements for every remaining node; this list is later handed to
                // RestoreMeasurements, which empties it.
                for (int i = 0; i < mesNodes.Count; i++)
                {
                    MesBL = new MeasurementBusinessLogic(Convert.ToInt32(mesNodes[i].NodeID));
                    measureListAfter.AddRange(MesBL.RetrieveMeasurements(false, false, false, false)); // ### gets the measurements from device
                }

                Log.Instance.LogMsg("Checking for existing measurements.", Log.Level.Verbose);
                //User should confirm overwriting existing measurements.
                bool overWrite = false;
                // The user is asked only when at least one device measurement matches a desktop
                // one. The answer decides both which wave files are downloaded and how
                // RestoreMeasurements treats matches.
                if (IsMeasurementExists(measureListBefore, measureListAfter))
                {
                    string msg = _ResManager.GetString("String63", BLShared.CurrentUICulture).Replace("\\n", "\n");
                    string caption = _ResManager.GetString("String64", BLShared.CurrentUICulture);
                    DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        overWrite = true;
                        Log.Instance.LogMsg("User confirmed to overwrite existing measurements. User - " + BLShared.CurrentUser.UserName, Log.Level.Verbose);
                    }
                    else
                    {
                        Log.Instance.LogMsg("User wants to keep existing measurements. User - " + BLShared.CurrentUser.UserName, Log.Level.Verbose);
                    }
                }

                //need to attach wavefiles if any
                Log.Instance.LogMsg("Filter dynamic measurements to attach wavefiles.", Log.Level.Verbose);
                // Dynamic measurements are those whose sensor is extended; only these can carry a
                // wave file.
                List<MeasurementBase> dynamicMesList = measureListAfter.FindAll(
                    delegate(MeasurementBase Mes) 
                    { 
                        return Mes.Sensor.IsExtended; 
                    });

                // Downloads wave files while the device connection is still active; failures
                // inside only set the error flag.
                AttachWavefiles(dynamicMesList, measureListBefore, overWrite);

                p_progressString = _ResManager.GetString("String31", BLShared.CurrentUICulture);
                p_progressValue += 10;


                //### for the UI manager connection not getting disposed, as we register database manager connection according to its thread(before new connection is spawn)
                _Database.CloseConnection();
                // The device connection is closed before switching back, as the existing comment
                // explains, and every later write goes to the desktop database.
                DAShared.RegisterOriginalDatabase();
                Log.Instance.LogMsg("changed the database to PC database.", Log.Level.Verbose);

                #region Save the measurements
                                
                // One desktop transaction covers greases, tree merge, surveys and measurements.
                // The same transaction object is passed to the restore calls that take one.
                DAShared.GetDatabase().BeginTransaction();
                trans = DAShared.GetDatabase().CurrentTransaction;
                Log.Instance.LogMsg("initilize transaction block with PC database.", Log.Level.Verbose);

                p_progressString = _ResManager.GetString("String32", BLShared.CurrentUICulture);
                p_progressValue += 10;

                greaseBL = new GreaseBusinessLogic();
                // Restores grease types and fills the grease id map. The cache is refreshed right
                // after, so later grease lookups by id see the new rows.
                greaseBL.RestoreGreases(greaseTypes, HT_GreaseIDs, trans, _Counter);
                Grease.GreaseBusinessLogic.RefreshGreaseListCache();

                nodeBL = new NodeBusinessLogic();
                Log.Instance.LogMsg("merging SDT270 tree structure with PC database.", Log.Level.Verbose);
                // Merges the device tree into the desktop tree, filling the node and operator id
                // maps that the next two steps need.
                nodeBL.MergeEntireDatabase(databaseNode, HT_MesNodeIDs, HT_OperatorIDs, HT_GreaseIDs, trans, _Counter, _CategoryIDs);


                Log.Instance.LogMsg("restoring surveys.", Log.Level.Verbose);
                // Surveys are restored after the merge so their node ids can be translated.
                RestoreSurveys(surveyList, HT_MesNodeIDs, trans, _Counter);
                int actualMeasureCount = 0;
                Log.Instance.LogMsg("restoring measurement data.", Log.Level.Verbose);
                // The ref counter returns how many measurements were actually restored, which may
                // be fewer than were read.
                RestoreMeasurements(measureListAfter, HT_MesNodeIDs, HT_OperatorIDs, HT_GreaseIDs, overWrite, ref actualMeasureCount);
                _Counter.NewMeasurements = actualMeasureCount;

                // Committed only after every step succeeded. Any exception before this jumps to
                // the rollback below.
                DAShared.GetDatabase().CommitTransaction();
                Log.Instance.LogMsg("transaction block comitted with PC database.", Log.Level.Verbose);

                p_progressString = _ResManager.GetString("String33", BLShared.CurrentUICulture);
                p_progressValue += 10;

                Log.Instance.LogMsg("SDT270 download completted.", Log.Level.Verbose);
                // Success header for the summary; the Statistics property appends the counter
                // lines after it.
                _OperationStatistics = _ResManager.GetString("String34", BLShared.CurrentUICulture).Replace("\\n", "\n");
                return true;

                #endregion restore
            }
            catch (Exception ex)
            {
                // Rolls back the desktop transaction and clears the persistence cache, so cached
                // objects from the failed merge are not reused.
                DAShared.GetDatabase().RollBackTransaction();
                Persistency.DAL.PersistenceFacade.GetInstance.ClearCache();

                Log.Instance.LogMsg("transaction block rollbacked with PC database.", Log.Level.Verbose);
                Log.Instance.LogMsg("SDT270 download failed.", Log.Level.Verbose);

                throw new SDTException(ex.Message, "DeviceDataAccess", "ImportData()");
            }
            finally
            {
                // Always disposes the transaction, closes the device connection, restores the
                // original database and refreshes the grease cache, whether the run returned,
                // returned false or threw.
                if (trans != null)
                {
                    trans.Dispose();
                }
                _Database.CloseConnection();
                DAShared.RegisterOriginalDatabase();
                Grease.GreaseBusinessLogic.RefreshGreaseListCache();
                Log.Instance.LogMsg(@"=========== Download from SDT270 end. ===========", Log.Level.Verbose);
            }
        }

        /// <summary>
        /// Returns true as soon as any imported measurement matches an existing one. This checks
        /// every import against every existing item, so it takes time proportional to their
        /// product. An empty import list returns false.
        /// </summary>
        private bool IsMeasurementExists(List<MeasurementBase> Existings, List<MeasurementBase> Imports)
        {
            try
            {
                bool hasDuplicates = false; //### to confirm user whether to overwrite the measurements
                for (int iCount = 0; iCount < Imports.Count; iCount++)
                {
                    if ((Existings.FindAll(
                        delegate(MeasurementBase Mes)
                        {
                            // A match needs the same sensor soft id, the exact same timestamp and
                            // the exact same prime value. For example, two readings from one
                            // sensor at the same second but with different values do not match.
                            if (Mes.Sensor.SoftID == Imports[iCount].Sensor.SoftID && Mes.MeasuredDateTime == Imports[iCount].MeasuredDateTime && Mes.MeasuredPrimeValue == Imports[iCount].MeasuredPrimeValue)
                                return true;
                            else
                                return false;
                        })).Count > 0)
                    {
                        Log.Instance.LogMsg("Found a matching measurement.Need user confirmation whether to overwrite or skip.", Log.Level.Verbose);
                        hasDuplicates = true;
                        break;
                    }
                }
                return hasDuplicates;
            }
            catch (Exception ex)
            {
                // A failed check is treated as no duplicates: the flag is set, the error logged,
                // and false returned, so the user is not asked.
                _ErrorsWarnings = true;
                string errorcontent = @"Error occured while cross-checking, existing measurement list and imported measurement list." + "\n";
                errorcontent += ex.Message;
                Log.Instance.LogMsg(errorcontent, Log.Level.Error);
                return false;
            }
        }

        /// <summary>
        /// Downloads wave files for dynamic measurements and attaches them to the measurement
        /// objects. With OverWrite all are handled; without it, measurements that already exist on
        /// the desktop (same match rule as IsMeasurementExists) are skipped. Errors stop the loop
        /// and are only logged.
        /// </summary>
        private void AttachWavefiles(List<MeasurementBase> Dynamics, List<MeasurementBase> Existings, bool OverWrite)
        {
            try
            {
                List<MeasurementBase> dynamicList = new List<MeasurementBase>();
                // With overwrite the same list object is used, not a copy.
                if (OverWrite)
                {
                    Log.Instance.LogMsg("Needs to overwrite. consider all the available dynamic measurements. No of measures - " + Dynamics.Count.ToString(), Log.Level.Verbose);
                    dynamicList = Dynamics;
                }
                else
                {
                    Log.Instance.LogMsg("Has to consider only new dynamic measurements. filtering for new measurements.", Log.Level.Verbose);
                    for (int iCount = 0; iCount < Dynamics.Count; iCount++)
                    {
                        if ((Existings.FindAll(
                            delegate(MeasurementBase Mes)
                            {
                                if (Mes.Sensor.SoftID == Dynamics[iCount].Sensor.SoftID && Mes.MeasuredDateTime == Dynamics[iCount].MeasuredDateTime && Mes.MeasuredPrimeValue == Dynamics[iCount].MeasuredPrimeValue)
                                    return true;
                                else
                                    return false;
                            })).Count > 0)
                        {
                            string skipmsg = "Measurement exists and skip attaching wavefile. \n";
                            skipmsg += Dynamics[iCount].ToString();
                            Log.Instance.LogMsg(skipmsg, Log.Level.Verbose);
                        }
                        else
                        {
                            dynamicList.Add(Dynamics[iCount]);
                        }
                    }
                    Log.Instance.LogMsg(@"Dynamic measurement are filtered. No of measures - " + dynamicList.Count, Log.Level.Verbose);
                }

                // Handles each measurement by its sensor group. Only ultrasound-extended and
                // accelerometer-extended measurements of the matching class get a wave file; any
                // other group is logged as an error.
                for (int jCount = 0; jCount < dynamicList.Count; jCount++)
                {
                    if (dynamicList[jCount].Sensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended)
                    {
                        ExtendedMeasurement acoustExtended;
                        if ((acoustExtended = (dynamicList[jCount] as ExtendedMeasurement)) != null)
                        {
                            // The index shown is zero-based, so the first of 4 files reads as 0 of
                            // 4.
                            p_progressString = string.Format(_ResManager.GetString("String30", BLShared.CurrentUICulture), jCount, dynamicList.Count);
                            acoustExtended.AttachedWaveFile = GetWaveFile(Convert.ToInt32(acoustExtended.CategoryID), Convert.ToInt32(acoustExtended.MeasurementID));
                            if (acoustExtended.AttachedWaveFile == null)
                            {
                                string strwave = "Measurement does not have a wave file or file download failed. \n";
                                strwave += acoustExtended.ToString();
                                Log.Instance.LogMsg(strwave, Log.Level.Verbose);
                            }

                        }
                    }
                    else if (dynamicList[jCount].Sensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Accelerometer_Extended)
                    {
                        AcceleroDynamicMeasurement acceleroExtended;
                        if ((acceleroExtended = (dynamicList[jCount] as AcceleroDynamicMeasurement)) != null)
                        {
                            p_progressString = string.Format(_ResManager.GetString("String30", BLShared.CurrentUICulture), jCount, dynamicList.Count);
                            acceleroExtended.AttachedWaveFile = GetWaveFile(Convert.ToInt32(acceleroExtended.CategoryID), Convert.ToInt32(acceleroExtended.MeasurementID));
                            if (acceleroExtended.AttachedWaveFile == null)
                            {
                                string strwave = "Measurement does not have a wave file or file download failed. \n";
                                strwave += acceleroExtended.ToString();
                                Log.Instance.LogMsg(strwave, Log.Level.Verbose);
                            }
                        }

                    }
                    else
                    {
                        // An extended sensor outside the two handled groups lands here and gets no
                        // wave file.
                        string strwavenon = "Non dynamic measurement found in the dynamic measurement list. \n";
                        strwavenon += dynamicList[jCount].ToString();
                        Log.Instance.LogMsg(strwavenon, Log.Level.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the folder handling in GetWaveFile, ends all
                // remaining downloads. It only sets the flag and logs.
                _ErrorsWarnings = true;
                string errorcontent = @"Error occured while trying to attach the wave file." + "\n";
                errorcontent += ex.Message;
                Log.Instance.LogMsg(errorcontent, Log.Level.Error);
            }
        }

        /// <summary>
        /// Saves each measurement of one sensor group to the device database, switching the data
        /// layer there and back around the loop. The next overload does the same for the base
        /// measurement type.
        /// </summary>
        private bool SaveMeasurements(SensorBusinessLogic.SensorGroups MeasureType, List<BasicMeasurement> MesList)
        {
            try
            {
                DAShared.RegisterDatabase(_Database, true);
                MeasurementBusinessLogic MesBL = new MeasurementBusinessLogic(MeasureType);

                for (int i = 0; i < MesList.Count; i++)
                {
                    MesBL.SaveMeasurement(MesList[i]);
                }
                DAShared.RegisterOriginalDatabase();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "SaveMeasurements(Sensor.SensorBusinessLogic.SensorGroups MeasureType, List<Measurement.BasicMeasurement> MesList)");
            }
        }

        private bool SaveMeasurements(SensorBusinessLogic.SensorGroups MeasureType, List<MeasurementBase> MesList)
        {
            try
            {
                DAShared.RegisterDatabase(_Database, true);
                MeasurementBusinessLogic MesBL = new MeasurementBusinessLogic(MeasureType);

                for (int i = 0; i < MesList.Count; i++)
                {
                    MesBL.SaveMeasurement(MesList[i]);
                }

                DAShared.RegisterOriginalDatabase();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "SaveMeasurements(Sensor.SensorBusinessLogic.SensorGroups MeasureType, List<Measurement.MeasurementBase> MesList)");
            }
        }

        /// <summary>
        /// Saves extended measurements while collecting their wave files into WaveFiles for
        /// SaveWaveFiles.
        /// </summary>
        private bool SaveMeasurements(SensorBusinessLogic.SensorGroups MeasureType, List<ExtendedMeasurement> MesList, List<WaveFile> WaveFiles)
        {
            try
            {
                DAShared.RegisterDatabase(_Database, true);
                MeasurementBusinessLogic MesBL = new MeasurementBusinessLogic(MeasureType);

                for (int i = 0; i < MesList.Count; i++)
                {
                    // The wave file is moved to the caller's list and cleared on the measurement
                    // before saving, so the measurement is stored without it.
                    if (MesList[i].AttachedWaveFile != null)
                    {
                        WaveFiles.Add(MesList[i].AttachedWaveFile);
                        MesList[i].AttachedWaveFile = null;

                    }
                    MesBL.SaveMeasurement(MesList[i]);
                }

                DAShared.RegisterOriginalDatabase();
                return true;


            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "SaveMeasurements(Sensor.SensorBusinessLogic.SensorGroups MeasureType, List<Measurement.ExtendedMeasurement> MesList, List<Measurement.WaveFile> WaveFiles)");
            }
        }

        /// <summary>
        /// Writes each wave file's stream into _WaveFileFolder and records all of them in
        /// tbl_trans_wavefiles with a single batch of inserts.
        /// </summary>
        private bool SaveWaveFiles(List<WaveFile> WaveFiles)
        {
            try
            {

                DAShared.RegisterDatabase(_Database, true);
                _sSQL = string.Empty;
                if (!Directory.Exists(_WaveFileFolder))
                {
                    Directory.CreateDirectory(_WaveFileFolder);
                }

                for (int i = 0; i < WaveFiles.Count; i++)
                {
                    // The stored file name is the wave id followed by the wave name, with no
                    // separator; for example id 7 and name a.wav give 7a.wav.
                    string path = Path.Combine(_WaveFileFolder, WaveFiles[i].WaveFileID.ToString() + WaveFiles[i].WaveFileName);
                    // The whole stream is copied into memory from position zero, because an
                    // earlier reader may have left the position elsewhere.
                    byte[] bytes = new byte[Convert.ToInt32(WaveFiles[i].WaveFileStream.Length)];
                    WaveFiles[i].WaveFileStream.Position = 0;
                    WaveFiles[i].WaveFileStream.Read(bytes, 0, Convert.ToInt32(WaveFiles[i].WaveFileStream.Length));

                    FileStream fileStr = new FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fileStr.Write(bytes, 0, Convert.ToInt32(WaveFiles[i].WaveFileStream.Length));
                    fileStr.Close();

                    // Single quotes in the name are doubled so the name stays a valid SQL string
                    // literal.
                    _sSQL += string.Format("insert into tbl_trans_wavefiles (mes_id, node_id, wave_name, sample_rate, noof_samples, bits_persample) values ({0},{1},'{2}',{3},{4},{5});",
                        WaveFiles[i].MeasurementID, WaveFiles[i].CategoryID, (WaveFiles[i].WaveFileID.ToString() + WaveFiles[i].WaveFileName).Replace("'", "''"), WaveFiles[i].SampleRate, WaveFiles[i].NumberOfSamples, WaveFiles[i].BitsPerSample);
                }

                // All inserts run as one command after every file has been written.
                ExecuteSQL(_sSQL);
                DAShared.RegisterOriginalDatabase();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "SaveWaveFiles(List<Measurement.WaveFile> WaveFiles)");
            }
        }

        /// <summary>
        /// Reloads the logbook into opList, replacing any earlier content. Parse failures in a row
        /// are rethrown as SDTException.
        /// </summary>
        private bool RetrieveLogRecords()
        {
            IDataReader dataReader = null;
            opList.Clear();
            // Ascending session order is required: GetOpID assumes each entry starts later than
            // the one before it.
            _sSQL = string.Format("Select session,op_id from tbl_mast_logbook order by session");
            try
            {
                dataReader = ExecuteReader(_sSQL, true);
                while (dataReader.Read())
                {
                    // Both columns go through their text form, so a NULL or unparsable value
                    // throws and ends the import.
                    DateTime dt = DateTime.Parse(dataReader["session"].ToString());
                    int op_id = int.Parse(dataReader["op_id"].ToString());
                    LogRec log = new LogRec(dt, op_id);
                    opList.Add(log);
                }
                dataReader.Close();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "RetrieveLogRecords()");
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }
        }


        /// <summary>
        /// Moves each device measurement into the desktop database, translating node, grease and
        /// operator ids through the maps. The list is consumed: each item is removed after
        /// handling, so the caller's list ends empty. Restored ones are counted in _iMeasureCount,
        /// and unmapped or failed ones set the error flag.
        /// </summary>
        private void RestoreMeasurements(List<MeasurementBase> MesList, System.Collections.Hashtable NodeIDs, System.Collections.Hashtable OperatorIDs, System.Collections.Hashtable GreaseIDs, bool OverWrite, ref int _iMeasureCount)
        {
            try
            {
                OperatorBusinessLogic opBL = new OperatorBusinessLogic();

                string strMesingID = string.Empty;
                // Always works on the item at index 0 and removes it afterwards, so every path
                // through the loop must remove that item or the loop never ends.
                while (MesList.Count > 0)
                {
                    int i = 0;
                    // Node ids are looked up as strings, matching how the merge fills the node
                    // map.
                    if (NodeIDs.ContainsKey(MesList[i].CategoryID.ToString()))
                    {
                        MesList[i].CategoryID = Convert.ToInt32(NodeIDs[MesList[i].CategoryID.ToString()]);

                        /*For lubrication measurements, grease IDs need to be updated from the restored IDs*/
                        if (MesList[i].Sensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Basic && MesList[i].Sensor.IsLubeSense == true)
                        {
                            // Only lubrication ultrasound basic measurements carry a grease. Its
                            // device grease id is replaced with the desktop grease found through
                            // the grease map.
                            BasicMeasurement soundMes;
                            if ((soundMes = MesList[i] as BasicMeasurement) != null)
                            {
                                if (soundMes.Grease != null)
                                {
                                    if (soundMes.Grease.GreaseID.HasValue)
                                    {
                                        soundMes.Grease = GreaseBusinessLogic.FindGrease(Convert.ToInt32(GreaseIDs[soundMes.Grease.GreaseID]));
                                    }
                                }
                            }
                        }

                        if (MesList[i].Sensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended)
                        {
                            ExtendedMeasurement acoustExtended;
                            if ((acoustExtended = (MesList[i] as ExtendedMeasurement)) != null)
                            {
                                if (acoustExtended.AttachedWaveFile != null)
                                {
                                    // The attached wave file follows its measurement to the new
                                    // desktop node id.
                                    acoustExtended.AttachedWaveFile.CategoryID = MesList[i].CategoryID;
                                }
                            }
                        }
                        else if (MesList[i].Sensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Accelerometer_Extended)
                        {
                            AcceleroDynamicMeasurement acceleroExtended;
                            if ((acceleroExtended = (MesList[i] as AcceleroDynamicMeasurement)) != null)
                            {
                                if (acceleroExtended.AttachedWaveFile != null)
                                {
                                    acceleroExtended.AttachedWaveFile.CategoryID = MesList[i].CategoryID;
                                }
                            }
                        }

                        // The business logic is bound to the already translated desktop node id.
                        MeasurementBusinessLogic MesBL = new MeasurementBusinessLogic(Convert.ToInt32(MesList[i].CategoryID));
                        int opid = -1;
                        // Finds the operator logged in when the measurement was taken, then
                        // translates that device id through the operator map. If the map has no
                        // entry, including the -1 that GetOpID returns for an empty logbook, the
                        // default operator is used.
                        if (OperatorIDs.Contains(GetOpID(MesList[i].MeasuredDateTime)))
                        {
                            opid = Convert.ToInt32(OperatorIDs[GetOpID(MesList[i].MeasuredDateTime)]);
                        }
                        else
                        {
                            // The default operator is loaded once and cached in the field for the
                            // remaining measurements.
                            if (_DefaultOperator == null)
                            {
                                Log.Instance.LogMsg(@"Load default operator", Log.Level.Verbose);
                                _DefaultOperator = opBL.RetrieveDefaultOperator();
                            }
                            opid = Convert.ToInt32(_DefaultOperator.OperatorID);
                        }
                        // A missing operator is only logged; the measurement is still restored
                        // without one.
                        MesList[i].Operator = opBL.RetrieveOperator(opid, false);
                        if (MesList[i].Operator != null)
                        {
                            string opstr = "Measurement attched with a operator. \n" +
                                MesList[i].ToString() +
                                "\n" + MesList[i].Operator.ToString();
                            Log.Instance.LogMsg(opstr, Log.Level.Verbose);

                        }
                        else
                        {
                            string nooperator = "Operator not found for the measurement. \n" + MesList[i].ToString();
                            Log.Instance.LogMsg(nooperator, Log.Level.Error);
                        }

                        // Imported measurements are always marked as coming from the device.
                        MesList[i].IsManuallyEntered = false;
                        // OverWrite carries the user's answer from the duplicate prompt. The id of
                        // each node that received a measurement is kept once in _CategoryIDs.
                        if (MesBL.RestoreMeasurement(MesList[i], OverWrite))
                        {
                            _iMeasureCount++;
                            if (_CategoryIDs.IndexOf(MesList[i].CategoryID.ToString()) < 0)
                            {
                                _CategoryIDs.Add(MesList[i].CategoryID.ToString());
                            }
                            Log.Instance.LogMsg("Restore sucessfull. \n" + MesList[i].ToString(), Log.Level.Verbose);
                        }
                        else
                        {
                            _ErrorsWarnings = true;
                            Log.Instance.LogMsg("Restore is not sucessfull. \n" + MesList[i].ToString(), Log.Level.Verbose);
                        }

                        MesList.Remove(MesList[i]);
                        GC.Collect();
                    }
                    else
                    {
                        // No desktop node exists for this device node, so the measurement is
                        // collected into one error text and dropped.
                        _ErrorsWarnings = true;
                        strMesingID += string.Format("Mapping id not found for CategoryID {0} in the measurement id={1}, RMS={2}, Value={3}, Date={4} \n",
                                       MesList[i].CategoryID, MesList[i].MeasurementID, MesList[i].MeasuredPrimeValue, MesList[i].MeasuredPrimeValue, MesList[i].MeasuredDateTime);
                        // Skipped, so the loop goes on to the next measurement.
                        MesList.Remove(MesList[i]);
                    }
                }

                // Unmapped measurements are logged together as a single error after the loop.
                if (strMesingID != string.Empty)
                {
                    Log.Instance.LogMsg(strMesingID, Log.Level.Error);
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "RestoreMeasurements(List<Measurement.MeasurementBase> MesList, Hashtable NodeIDs)");
            }
        }

        /// <summary>
        /// Translates each survey's root id and each entry's node id from device to desktop ids,
        /// then restores the lists in the caller's transaction. Ids missing from the map are left
        /// as they are.
        /// </summary>
        private bool RestoreSurveys(List<SurveyList.SurveyList> Surveys, Hashtable NodeIDs, IDbTransaction Trans, Statistics Counter)
        {
            try
            {
                for (int i = 0; i < Surveys.Count; i++)
                {
                    // Map keys are node ids as strings, as filled by the merge.
                    if (NodeIDs.Contains(Surveys[i].RootID.ToString()))
                    {
                        Surveys[i].RootID = Convert.ToInt32(NodeIDs[Surveys[i].RootID.ToString()]);
                    }

                    for (int j = 0; j < Surveys[i].SurveyListItems.Count; j++)
                    {
                        if (NodeIDs.Contains(Surveys[i].SurveyListItems[j].TreeNodeID.ToString()))
                        {
                            Surveys[i].SurveyListItems[j].TreeNodeID = Convert.ToInt32(NodeIDs[Surveys[i].SurveyListItems[j].TreeNodeID.ToString()]);
                        }
                    }
                }

                SurveyListBusinessLogic surveyBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270);
                // Counter is passed so the survey restore can update the shared statistics.
                surveyBL.RestoreSurveyLists(Surveys, Trans, Counter, false);
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "RestoreSurveys(List<SurveyList.SurveyList> Surveys, Hashtable NodeIDs, IDbTransaction Trans)");
            }
        }

        /// <summary>
        /// Looks up the wave file for one device measurement and copies it over the transfer dialog
        /// into a fixed local file. Returns a WaveFile when the copy succeeded and the file exists;
        /// otherwise null. Query and transfer errors are logged, set the flag and also return null.
        /// </summary>
        private WaveFile GetWaveFile(int NodeID, int MeasurementID)
        {

            IDataReader dataReader = null;
            WaveFile retWaveFile = null;
            string retWaveFileName = string.Empty;

            // The folder steps run outside the try, so their errors reach the caller's handler
            // instead of the catch below.
            if (!System.IO.Directory.Exists(_DataFolder))
            {
                System.IO.Directory.CreateDirectory(_DataFolder);
            }

            // The wave folder is emptied on every call, so only the file from the latest download
            // exists.
            if (Directory.Exists(_WaveFileFolder))
            {
                Directory.Delete(_WaveFileFolder, true);
            }
            Directory.CreateDirectory(_WaveFileFolder);

            // Every download uses this same file name, which the next call deletes.
            string localPath = Path.Combine(_WaveFileFolder, "transfer.wav");

            try
            {
                // Only the first matching row is used. With no row the name stays empty and no
                // transfer is started.
                _sSQL = string.Format("select wave_name from tbl_trans_wavefiles where node_id={0} and mes_id={1};", NodeID, MeasurementID);
                dataReader = ExecuteReader(_sSQL, true);
                if (dataReader.Read())
                {
                    retWaveFileName = dataReader["wave_name"].ToString();
                }
                dataReader.Close();

                // The dialog reports start, progress and end through the three handlers below,
                // which drive the sub-progress bar.
                if (retWaveFileName != string.Empty)
                {
                    Synchronisation.TransferForm transferForm = new Synchronisation.TransferForm(_DeviceIPAddress, false, 
                        new FSM.DotNetSSH.FileTransferEvent(this.sshCp_OnTransferStart),
                        new FSM.DotNetSSH.FileTransferEvent(this.sshCp_OnTransferProgress),
                        new FSM.DotNetSSH.FileTransferEvent(this.sshCp_OnTransferEnd));
                    transferForm.AddDownloadScpFile(localPath, retWaveFileName);
                    // ShowDialog blocks until the transfer dialog closes; its result flag tells
                    // whether the copy worked.
                    transferForm.ShowDialog();

                    transferForm.ClearFiles();

                    if (transferForm.p_result == true)
                    {
                        string retWaveFilePath = localPath;
                        if (System.IO.File.Exists(retWaveFilePath))
                        {
                            retWaveFile = new WaveFile(retWaveFilePath, NodeID);
                            retWaveFile.MeasurementID = MeasurementID;
                            Log.Instance.LogMsg("Wave file read sucessfully from SDT270. Info - " + retWaveFile.ToString(), Log.Level.Verbose);
                        }
                    }
                }

                // Null when the device has no wave row, the transfer failed, or the file is not
                // there after the transfer.
                return retWaveFile;
            }
            catch (Exception ex)
            {
                _ErrorsWarnings = true;
                string errorcontent = @"Error occured while trying to download the wavefile for Measurement Node ID - "+NodeID+" Measurement ID - "+MeasurementID + ".\n";
                errorcontent += ex.Message;
                Log.Instance.LogMsg(errorcontent, Log.Level.Error);
                return null;
            }


        }

        #region Device information

        /// <summary>
        /// Inserts one desktop information row into the device database. Only a SQLite device
        /// database gets the insert; any other type returns false without touching it.
        /// </summary>
        private bool SavePcInformation(PcInformation PcInfo)
        {
            try
            {
                string strSQL = string.Empty;
                bool success = false;
                // The date is written in a fixed yyyy-MM-dd HH:mm:ss form so it reads back the
                // same under any culture.
                if (_Database.DbType == DAShared.DbTypes.SQLite)
                {
                    strSQL = "insert into tbl_pc_information (pc_software_major,pc_software_minor,pc_sqlite_version,spare,serial_number,dev_date) values({0},{1},{2},{3},{4},'{5}');";
                    strSQL = string.Format(strSQL, PcInfo.MajorVersion, PcInfo.MinorVersion,
                        PcInfo.SQLiteVersion, PcInfo.Spare, PcInfo.SerialNumber, PcInfo.UploadDate.ToString("yyyy-MM-dd HH:mm:ss"));
                }

                if (strSQL != string.Empty)
                {
                    ExecuteSQL(strSQL);
                    success = true;
                }
                return success;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "GetPcInformation()");
            }
        }

        /// <summary>
        /// Reads the first desktop information row from the device, or returns null when there is
        /// no row or the database is not SQLite.
        /// </summary>
        private PcInformation GetPCInformationFromDeviceDB()
        {
            try
            {
                IDataReader dataReader = null;

                string strSQL = string.Empty;
                PcInformation retPCInfo = null;
                if (_Database.DbType == DAShared.DbTypes.SQLite)
                {
                    strSQL = string.Format("select pc_software_major,pc_software_minor,pc_sqlite_version,spare,serial_number,dev_date from tbl_pc_information;");
                    dataReader = ExecuteReader(strSQL, true);
                    if (dataReader.Read())
                    {
                        retPCInfo = new PcInformation();
                        // Each column is converted from its text form, so a NULL column gives an
                        // empty string that cannot be converted, and the error is rethrown as
                        // SDTException.
                        retPCInfo.MajorVersion = Convert.ToInt32(dataReader["pc_software_major"].ToString());
                        retPCInfo.MinorVersion = Convert.ToInt32(dataReader["pc_software_minor"].ToString());

                        retPCInfo.SQLiteVersion = Convert.ToInt32(dataReader["pc_sqlite_version"].ToString());
                        retPCInfo.Spare = Convert.ToInt32(dataReader["spare"].ToString());
                        retPCInfo.SerialNumber = Convert.ToInt32(dataReader["serial_number"].ToString());
                        retPCInfo.UploadDate = Convert.ToDateTime(dataReader["dev_date"].ToString());
                    }
                    dataReader.Close();
                }
                return retPCInfo;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "GetPCInformationFromDeviceDB()");
            }
        }

        /// <summary>
        /// Fills the desktop information from the running assembly's version, the current time and
        /// the licensed serial number, and passes it to SavePcInformation. The SQLite version field
        /// is a fixed number.
        /// </summary>
        private bool UploadPcInformation()
        {
            try
            {
                PcInformation pcinfo = new PcInformation();
                // For example, assembly version 3.2.x.y gives major 3 and minor 2.
                pcinfo.MajorVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
                pcinfo.MinorVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;
                pcinfo.Spare = 0;
                pcinfo.UploadDate = DateTime.Now;
                pcinfo.SQLiteVersion = 11;
                pcinfo.SerialNumber = Base_Classes.License.LicenseLogic.p_Serial;
                return SavePcInformation(pcinfo);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "SavePcInformation(PcInformation PcInfo)");
            }
        }

        #endregion

        #region Event Narratives

        /// <summary>
        /// Loads every stored narrative through the persistence facade and returns them as a typed
        /// list.
        /// </summary>
        private List<UltraWave_Suite.Persistency.Model.Narrative> ReadEventNarratives()
        {
            try
            {
                List<UltraWave_Suite.Persistency.Model.Narrative> narratives = new List<UltraWave_Suite.Persistency.Model.Narrative>();

                List<object> narrativeTypes = UltraWave_Suite.Persistency.DAL.PersistenceFacade.GetInstance.Get(UltraWave_Suite.Persistency.Model.Narrative.className);

                for (int count = 0; count < narrativeTypes.Count; count++)
                {
                    // Each object is cast to Narrative; any other type throws and is rethrown as
                    // SDTException.
                    narratives.Add((UltraWave_Suite.Persistency.Model.Narrative)narrativeTypes[count]);
                }

                return narratives;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "ReadEventNarratives()");
            }
        }

        /// <summary>
        /// Writes all narrative messages to the device in one batch. A null message is stored as an
        /// empty string, and an empty list sends no command at all.
        /// </summary>
        private bool UploadEventNarratives(List<UltraWave_Suite.Persistency.Model.Narrative> Narratives)
        {
            try
            {
                string strNarrative = string.Empty;
                for (int i = 0; i < Narratives.Count; i++)
                {
                    // Quotes are doubled for SQL, so a message like it's becomes 'it''s'.
                    strNarrative += string.Format("insert into tbl_mast_event_narratives (nar_message) values ('{0}');",
                                                            (Narratives[i].m_message ?? string.Empty).Replace("'", "''"));
                }

                if (strNarrative != string.Empty)
                {
                    ExecuteSQL(strNarrative);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "UploadEventNarratives(List<Narrative> Narratives)");
            }
        }

        #endregion

        /// <summary>
        /// Finds which device operator was logged in at time dt by walking the ascending logbook:
        /// the session that started last before dt wins. Returns -1 when the logbook is empty.
        /// </summary>
        private int GetOpID(DateTime dt)
        {
            try
            {
                int iCount = 0;
                int op_id = 1;
                bool isFound = false;

                // An empty logbook yields -1, which RestoreMeasurements then resolves to the
                // default operator.
                if (opList.Count == 0)
                {
                    Log.Instance.LogMsg(string.Format("Could not find valid operator for datetime {0}, will be attached to the default operator. ",
                        dt.ToString("yyyy-MMM-dd HH:mm:ss")), Log.Level.Warning);

                    return -1;
                }
                // Stops at the first session that starts after dt and takes the one before it.
                // With sessions 08:00 (op 3) and 12:00 (op 5): 10:00 gives 3, 07:00 gives 1, and
                // 13:00 gives 5.
                while (iCount < opList.Count && !isFound)
                {
                    if (dt < opList[iCount].timestamp)
                    {
                        if (iCount == 0)
                        {
                            op_id = 1;
                        }
                        else
                        {
                            op_id = opList[iCount - 1].op_id;
                        }
                        isFound = true;
                    }
                    iCount++;
                }

                // No session starts after dt, so the last session's operator is used.
                if (!isFound)
                    op_id = opList[opList.Count - 1].op_id;
                return op_id;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceDataAccess", "GetOpID(DateTime dt)");
            }
        }

        #region for progress bar

        /// <summary>
        /// Default no-op handlers bound in the constructors; a UI replaces them through the
        /// delegate properties below.
        /// </summary>
        public void ProgressValue(int value) { }
        public void ProgressString(string value) { }
        public void SubProgressValue(int value) { }
        public void SubProgressString(string value, int maxvalue) { }
        public void HideSubProgress() { }

        /// <summary>
        /// The setter invokes the value delegate on every write, including each += 10 step. Setting
        /// the delegate property to null therefore makes the next update throw.
        /// </summary>
        public int p_progressValue
        {
            get
            {
                return m_progressValue;
            }
            set
            {
                m_progressValue = value;
                m_ProgressValueDelegate(m_progressValue);
            }
        }

        /// <summary>
        /// Every caption is also written to the log at verbose level before it is sent to the
        /// delegate.
        /// </summary>
        public string p_progressString
        {
            get
            {
                return m_progressString;
            }
            set
            {
                m_progressString = value;
                Log.Instance.LogMsg(m_progressString, Log.Level.Verbose);
                m_ProgressStringDelegate(m_progressString);
            }
        }

        //### subprogressbar

        public int p_SubprogressValue
        {
            get
            {
                return m_subprogressValue;
            }
            set
            {
                m_subprogressValue = value;
                m_SubProgressValueDelegate(m_subprogressValue);
            }
        }

        /// <summary>
        /// The setter passes the current sub-progress value as the second argument of the string
        /// delegate.
        /// </summary>
        public string p_SubprogressString
        {
            get
            {
                return m_subprogressString;
            }
            set
            {
                m_subprogressString = value;
                m_SubProgressStringDelegate(m_subprogressString, m_subprogressValue);
            }
        }

        /// <summary>
        /// Handler hooked to the node logic's counter; it forwards the count straight to the
        /// sub-progress value delegate.
        /// </summary>
        public void p_NodeCounter(int value)
        {
            m_subprogressValue = value;
            m_SubProgressValueDelegate(m_subprogressValue);
        }
        public void p_SensorCounter(int conter)
        {
            m_subprogressValue = conter;
            m_SubProgressValueDelegate(m_subprogressValue);
        }

        /// <summary>
        /// Shows the sub-progress bar with a caption and its maximum; for node loading the maximum
        /// is the number of node ids.
        /// </summary>
        private void InitSubPragressbar(string text, int maxvalue)
        {
            m_SubProgressStringDelegate(text, maxvalue);
        }

        /// <summary>
        /// Called after each sub-progress phase so the bar does not stay visible with stale values.
        /// </summary>
        private void HideSubProgressBar()
        {
            m_HideSubProgressDelegate();
        }

        #endregion

        #region for delegates

        /// <summary>
        /// Let a caller swap in its own progress handlers before a run. The setters accept any
        /// value, and every progress update invokes the stored delegate directly.
        /// </summary>
        public ProgressValueDelegate p_ProgressValueDelegate
        {
            get
            {
                return m_ProgressValueDelegate;
            }
            set
            {
                m_ProgressValueDelegate = value;
            }
        }

        public ProgressStringDelegate p_ProgressStringDelegate
        {
            get
            {
                return m_ProgressStringDelegate;
            }
            set
            {
                m_ProgressStringDelegate = value;
            }
        }

        public SubProgressValueDelegate p_SubProgressValueDelegate
        {
            get
            {
                return m_SubProgressValueDelegate;
            }
            set
            {
                m_SubProgressValueDelegate = value;
            }
        }

        public SubProgressStringDelegate p_SubProgressStringDelegate
        {
            get
            {
                return m_SubProgressStringDelegate;
            }
            set
            {
                m_SubProgressStringDelegate = value;
            }
        }

        public HideSubProgressDelegate p_HideSubProgressDelegate
        {
            get
            {
                return m_HideSubProgressDelegate;
            }
            set
            {
                m_HideSubProgressDelegate = value;
            }
        }

        #endregion

        #region for scptransfer

        /// <summary>
        /// At the start of a file copy, the sub-progress caption becomes the source path and its
        /// maximum the total byte count.
        /// </summary>
        public void sshCp_OnTransferStart(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
            m_SubProgressStringDelegate(src, totalBytes);
        }

        /// <summary>
        /// During the copy, the number of transferred bytes becomes the sub-progress value.
        /// </summary>
        public void sshCp_OnTransferProgress(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
            m_SubProgressValueDelegate(transferredBytes);
        }

        /// <summary>
        /// At the end, the final transferred byte count is sent, so the bar shows the last reported
        /// position.
        /// </summary>
        public void sshCp_OnTransferEnd(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
            m_SubProgressValueDelegate(transferredBytes);
        }

        #endregion
    }
}
