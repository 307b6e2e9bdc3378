/*
 * Creates the measurement tables and reads, inserts, finds and deletes readings and their
 * recordings. Every public reader goes through one generic query. That query picks the table by
 * sensor group, joins the sensor and its type, and reads the shared columns by name. FillValues
 * then fills the group's own columns, choosing them by the runtime type of the measurement object.
 * Saving collects a reading's columns into a name-to-value map, which Insert turns into a
 * parameterized insert that returns the new ID; a recording is then inserted under that ID.
 * Recordings pass through the _WaveFiles list, which GetWaveFile, UpdateWaveFile and the readers'
 * attach step share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using UltraWave_Suite.Database;
using UltraWave_Suite.Sensor;

namespace UltraWave_Suite.Measurement
{
    /// <summary>
    /// The measurement tables: their creation, the readers of each sensor group's readings, the
    /// inserts and the wave files.
    /// </summary>
    public partial class MeasurementDataAccess : DataAccess
    {
        #region Database Objects

        /// <summary>
        /// Creates the measurement tables, the wave-file table and the reference table. The node
        /// table must exist. The columns stand in the handheld's order, which the subtree loaders'
        /// readers rely on (node_id and mes_datetime by position); mes_op_id comes last.
        /// </summary>
        public void CreateDatabaseObjects()
        {
            try
            {
                // All CREATE TABLE statements are gathered into one script, each ending in a
                // semicolon, and are sent together in a single ExecuteSQL call, so they run in the
                // order appended here.
                StringBuilder sSQL = new StringBuilder();
                // Only this table has the grease and lube columns, and only this one defaults
                // mes_samplerate to 128000. Insert drops null values, so a reading saved with no
                // sample rate gets that default.
                AppendTable(sSQL, "tbl_tran_measur_ultrabasic", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_peak double precision, mes_sensivity double precision, mes_filter integer, mes_resonant integer, mes_mixer integer, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp, mes_realpeak double precision, mes_recordtime integer, mes_samplerate integer DEFAULT 128000, " +
                    "mes_nb_grease_shot double precision, mes_lube_alarm_status integer, mes_grease_id integer");
                // This table has mes_avgrpm but no mes_samplerate. FillValues reads Samplerate
                // through the column set, so it comes back null for extended ultrasound readings.
                AppendTable(sSQL, "tbl_tran_measur_ultraextended", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_peak double precision, mes_sensivity double precision, mes_filter integer, mes_resonant integer, mes_mixer integer, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp, mes_avgrpm integer, mes_realpeak double precision, mes_recordtime integer");
                // The acoustic tables lack filter, resonant, mixer, realpeak and recordtime.
                // SaveMeasurement adds those values only for the ultrasound groups, so an acoustic
                // insert never names them.
                AppendTable(sSQL, "tbl_tran_measur_acousticbasic", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_peak double precision, mes_sensivity double precision, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp");
                AppendTable(sSQL, "tbl_tran_measur_acousticextended", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_peak double precision, mes_sensivity double precision, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp, mes_avgrpm integer");
                // The accelerometer tables have mes_realpeak but no mes_peak. FillValues uses
                // realpeak here for a plain ratio crest factor rather than the decibel formula
                // used for ultrasound.
                AppendTable(sSQL, "tbl_tran_measur_accelerobasic", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_realpeak double precision, mes_sensivity double precision, mes_filter integer, mes_resonant integer, mes_mixer integer, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp, mes_speed double precision, mes_recordtime integer, mes_samplerate integer");
                AppendTable(sSQL, "tbl_tran_measur_acceleroextended", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_realpeak double precision, mes_sensivity double precision, mes_filter integer, mes_resonant integer, mes_mixer integer, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp, mes_avgrpm integer, mes_recordtime integer, mes_speed double precision");
                // Humidity keeps its prime value in mes_dry, not mes_rms; GetPrimeValueColumnName
                // maps that name for both reads and inserts.
                AppendTable(sSQL, "tbl_tran_measur_humiditybasic", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_dry double precision, mes_relativehumidity double precision, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp");
                AppendTable(sSQL, "tbl_tran_measur_rpmbasic", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp");
                // Emissivity defaults to 1. SaveMeasurement passes it only when it has a value, so
                // an unset emissivity is stored, and later read back, as 1.
                AppendTable(sSQL, "tbl_tran_measur_tempbasic", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp, mes_emissivity double precision DEFAULT 1");
                AppendTable(sSQL, "tbl_tran_measur_massflowbasic", "node_id integer, mes_flag smallint, mes_softid varchar(6), mes_rms double precision, mes_datetime timestamp, " +
                    "mes_senserial integer, mes_instserial integer, mes_senlcdate timestamp, mes_inslcdate timestamp");
                // mes_id has no foreign key here because it can point into any of the ten
                // measurement tables, each with its own serial. Lookups and deletes of recordings
                // therefore match on mes_id and node_id together, and only node_id cascades.
                sSQL.Append("CREATE TABLE tbl_trans_wavefiles (wave_id serial NOT NULL, mes_id integer NOT NULL, node_id integer NOT NULL, wave_name varchar(50), sample_rate integer, noof_samples integer, " +
                    "bits_persample integer, wave_data bytea, compressed smallint NOT NULL DEFAULT 0, CONSTRAINT pk_trans_wavefiles PRIMARY KEY (wave_id), " +
                    "CONSTRAINT fk_nodes FOREIGN KEY (node_id) REFERENCES tbl_mast_nodes (node_id) ON DELETE CASCADE);");
                // Links a reading's mes_id and node_id to a sensor soft ID; like the other tables,
                // its rows are deleted along with their node.
                sSQL.Append("CREATE TABLE tbl_mast_mesreference (ref_id serial NOT NULL, mes_id integer NOT NULL, node_id integer NOT NULL, soft_id varchar(6) NOT NULL, " +
                    "CONSTRAINT pk_mast_mesreference PRIMARY KEY (ref_id), CONSTRAINT fk_nodes FOREIGN KEY (node_id) REFERENCES tbl_mast_nodes (node_id) ON DELETE CASCADE);");
                ExecuteSQL(sSQL.ToString());
            }
            catch (Exception ex)
            {
                // A failure in any statement surfaces as an SDTException carrying only the
                // original message; the inner exception is not passed on.
                throw new SDTException(ex.Message, "MeasurementDataAccess", "CreateDatabaseObjects()");
            }
        }

        /// <summary>
        /// Puts a serial mes_id primary key before the given columns and mes_op_id after them. For
        /// "tbl_tran_measur_rpmbasic" the primary key constraint becomes
        /// pk_tbl_tran_measur_rpmbasic, and node_id cascades from tbl_mast_nodes.
        /// </summary>
        private static void AppendTable(StringBuilder sSQL, string TableName, string Columns)
        {
            sSQL.Append("CREATE TABLE " + TableName + " (mes_id serial NOT NULL, " + Columns + ", mes_op_id integer, CONSTRAINT pk_" + TableName + " PRIMARY KEY (mes_id), " +
                "CONSTRAINT fk_nodes FOREIGN KEY (node_id) REFERENCES tbl_mast_nodes (node_id) ON DELETE CASCADE);");
        }

        #endregion

        #region Tables

        /// <summary>
        /// Maps each of the ten sensor groups to its table; any other group throws. Every reader,
        /// insert, find and delete builds its SQL through this method, so an unmapped group fails
        /// before any statement is sent.
        /// </summary>
        private string GetTableName(SensorBusinessLogic.SensorGroups CurrentType)
        {
            switch (CurrentType)
            {
                case SensorBusinessLogic.SensorGroups.Ultrasound_Basic: return "tbl_tran_measur_ultrabasic";
                case SensorBusinessLogic.SensorGroups.Ultrasound_Extended: return "tbl_tran_measur_ultraextended";
                case SensorBusinessLogic.SensorGroups.Acoustic_Basic: return "tbl_tran_measur_acousticbasic";
                case SensorBusinessLogic.SensorGroups.Acoustic_Extended: return "tbl_tran_measur_acousticextended";
                case SensorBusinessLogic.SensorGroups.Accelerometer_Basic: return "tbl_tran_measur_accelerobasic";
                case SensorBusinessLogic.SensorGroups.Accelerometer_Extended: return "tbl_tran_measur_acceleroextended";
                case SensorBusinessLogic.SensorGroups.Humidity_Temperature: return "tbl_tran_measur_humiditybasic";
                case SensorBusinessLogic.SensorGroups.RPM: return "tbl_tran_measur_rpmbasic";
                case SensorBusinessLogic.SensorGroups.Tempreture: return "tbl_tran_measur_tempbasic";
                case SensorBusinessLogic.SensorGroups.MassFlow: return "tbl_tran_measur_massflowbasic";
                default: throw new SDTException("No measurement table for " + CurrentType.ToString(), "MeasurementDataAccess", "GetTableName(SensorBusinessLogic.SensorGroups CurrentType)");
            }
        }

        /// <summary>
        /// Example: Humidity_Temperature gives "mes_dry", while RPM, MassFlow and every other group
        /// give "mes_rms". Reads and inserts both use this, so the prime value always lands in the
        /// same column it is read from.
        /// </summary>
        private string GetPrimeValueColumnName(SensorBusinessLogic.SensorGroups CurrentType)
        {
            return CurrentType == SensorBusinessLogic.SensorGroups.Humidity_Temperature ? "mes_dry" : "mes_rms";
        }

        #endregion

        #region Readers

        /// <summary>
        /// Each public reader only fixes the sensor group and the result type for GetMeasurements.
        /// The type must match the branch FillValues uses for that group, or the group's own
        /// columns stay unread.
        /// </summary>
        public List<BasicMeasurement> GetUltrasoundBasicMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<BasicMeasurement>(SensorBusinessLogic.SensorGroups.Ultrasound_Basic, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        public List<BasicMeasurement> GetAcousticBasicMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<BasicMeasurement>(SensorBusinessLogic.SensorGroups.Acoustic_Basic, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        /// <summary>
        /// FillValues reads AverageRPM for ExtendedMeasurement only inside its BasicMeasurement
        /// branch, together with the peak and sensitivity values.
        /// </summary>
        public List<ExtendedMeasurement> GetUltrasoundExtendedMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<ExtendedMeasurement>(SensorBusinessLogic.SensorGroups.Ultrasound_Extended, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        public List<ExtendedMeasurement> GetAcousticExtendedMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<ExtendedMeasurement>(SensorBusinessLogic.SensorGroups.Acoustic_Extended, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        /// <summary>
        /// Accelerometer_Basic is read as AcceleroStaticMeasurement and Accelerometer_Extended as
        /// AcceleroDynamicMeasurement.
        /// </summary>
        public List<AcceleroStaticMeasurement> GetAcceleroStaticMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<AcceleroStaticMeasurement>(SensorBusinessLogic.SensorGroups.Accelerometer_Basic, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        public List<AcceleroDynamicMeasurement> GetAcceleroDynamicMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<AcceleroDynamicMeasurement>(SensorBusinessLogic.SensorGroups.Accelerometer_Extended, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        public List<HumidityMeasurement> GetHumidityMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<HumidityMeasurement>(SensorBusinessLogic.SensorGroups.Humidity_Temperature, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        /// <summary>
        /// FillValues has no branch for RPM or mass flow readings, so they carry only the shared
        /// fields and the prime value.
        /// </summary>
        public List<RPMMeasurement> GetRPMMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<RPMMeasurement>(SensorBusinessLogic.SensorGroups.RPM, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        public List<TemperatureMeasurement> GetTemperatureMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<TemperatureMeasurement>(SensorBusinessLogic.SensorGroups.Tempreture, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        public List<MFLMeasurement> GetMFLMeasurements(string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter)
        {
            return GetMeasurements<MFLMeasurement>(SensorBusinessLogic.SensorGroups.MassFlow, CategoryIDs, WithOperator, WithAlarmLevel, WithWaveFile, Filter);
        }

        /// <summary>
        /// The readings of the categories with their sensor and operator, oldest first. Filter is
        /// appended to the where clause as it is (e.g. "and date(mes_datetime) >= ... order by
        /// mes_datetime" or " order by mes_datetime desc limit 5"). Units stay as stored.
        /// </summary>
        private List<T> GetMeasurements<T>(SensorBusinessLogic.SensorGroups CurrentType, string[] CategoryIDs, bool WithOperator, bool WithAlarmLevel, bool WithWaveFile, string Filter) where T : MeasurementBase, new()
        {
            // A null or empty category list returns an empty list without a query, which also
            // avoids building an empty "in ()" list.
            List<T> returnValue = new List<T>();
            if (CategoryIDs == null || CategoryIDs.Length == 0)
                return returnValue;
            IDataReader DataReader = null;
            // Holds operator IDs by the same index as returnValue, so operator, recording and
            // alarm lookups can run after the reader has been closed.
            List<int?> OperatorIDs = new List<int?>();
            try
            {
                StringBuilder sSQL = new StringBuilder();
                // m.* brings every column of the group's table. The sensor columns are named one
                // by one because the Sensor constructor reads them from the same row. The left
                // joins keep readings whose soft ID matches no sensor; their sen_id is null.
                sSQL.Append("select m.*, t.st_key, s.sen_id, s.st_id, s.sen_name, s.soft_id, s.hard_id, s.para_one, s.para_two, s.para_three, s.para_four from ");
                sSQL.Append(GetTableName(CurrentType));
                sSQL.Append(" m left outer join tbl_mast_sensors s on m.mes_softid = s.soft_id left outer join tbl_mast_sensortypes t on t.st_id = s.st_id where m.node_id in (");
                // Each ID passes through Convert.ToInt32 before it is written into the list, so a
                // non-numeric ID throws and is rethrown as SDTException. Example: ["12","7"] gives
                // "where m.node_id in (12,7) ".
                for (int i = 0; i < CategoryIDs.Length; i++)
                    sSQL.Append((i > 0 ? "," : "") + Convert.ToInt32(CategoryIDs[i]).ToString());
                sSQL.Append(") ");
                // A given Filter replaces the default ordering entirely, so a filter that needs
                // chronological order must include its own order by.
                sSQL.Append(string.IsNullOrEmpty(Filter) ? "order by mes_datetime" : Filter);

                DataReader = ExecuteReader(sSQL.ToString());
                // Column names are collected once so ReadDouble and ReadInt can return null for
                // columns the group's table lacks; the set compares names exactly, case included.
                HashSet<string> Columns = new HashSet<string>();
                for (int i = 0; i < DataReader.FieldCount; i++)
                    Columns.Add(DataReader.GetName(i));

                while (DataReader.Read())
                {
                    T Measurement = new T();
                    // mes_id, node_id and mes_datetime are read directly, without a column or
                    // DBNull check.
                    Measurement.MeasurementID = Convert.ToInt32(DataReader["mes_id"]);
                    Measurement.CategoryID = Convert.ToInt32(DataReader["node_id"]);
                    // mes_flag is read as a number: any nonzero value marks a manual entry, and
                    // null counts as not manual.
                    Measurement.IsManuallyEntered = ReadDouble(DataReader, Columns, "mes_flag").GetValueOrDefault() != 0;
                    Measurement.MeasuredDateTime = Convert.ToDateTime(DataReader["mes_datetime"]);
                    Measurement.MeasuredPrimeValue = ReadDouble(DataReader, Columns, GetPrimeValueColumnName(CurrentType));
                    Measurement.SensorSerial = ReadInt(DataReader, Columns, "mes_senserial");
                    Measurement.InstrumentSerial = ReadInt(DataReader, Columns, "mes_instserial");
                    // A null lifecycle date leaves the property at its default; SaveMeasurement
                    // writes DateTime.MinValue as null.
                    if (Columns.Contains("mes_senlcdate") && !(DataReader["mes_senlcdate"] is DBNull))
                        Measurement.SensorLCDateTime = Convert.ToDateTime(DataReader["mes_senlcdate"]);
                    if (Columns.Contains("mes_inslcdate") && !(DataReader["mes_inslcdate"] is DBNull))
                        Measurement.InstrumentLCDateTime = Convert.ToDateTime(DataReader["mes_inslcdate"]);
                    // A Sensor is built only when the join matched; its constructor reads the
                    // current row of this reader.
                    if (!(DataReader["sen_id"] is DBNull))
                        Measurement.Sensor = new Sensor.Sensor(DataReader);
                    // Added for every row, even when WithOperator is false, so the list stays
                    // index-aligned with returnValue.
                    OperatorIDs.Add(ReadInt(DataReader, Columns, "mes_op_id"));
                    FillValues(Measurement, DataReader, Columns);
                    returnValue.Add(Measurement);
                }
                // Closed before the loop below, whose lookups run their own queries.
                DataReader.Close();

                Operator.OperatorBusinessLogic OperatorLogic = new Operator.OperatorBusinessLogic();
                // Each reading may cost one operator lookup, one recording query (unless cached)
                // and one alarm level calculation, depending on the flags.
                for (int i = 0; i < returnValue.Count; i++)
                {
                    // The grid rows read the operator's name: a reading without one gets an empty operator.
                    if (WithOperator)
                        returnValue[i].Operator = (OperatorIDs[i].HasValue ? OperatorLogic.RetrieveOperator(OperatorIDs[i].Value, false) : null) ?? new Operator.Operator();
                    if (WithWaveFile)
                        AttachWaveFile(returnValue[i]);
                    // Alarm levels are computed only for readings whose sensor was found in the
                    // join.
                    if (WithAlarmLevel && returnValue[i].Sensor != null)
                        returnValue[i].MeasurementAlarmLevel = GetAlarmLevel(returnValue[i]);
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementDataAccess", "GetMeasurements(SensorBusinessLogic.SensorGroups CurrentType, string[] CategoryIDs, bool WithAlarmLevel, bool WithWaveFile, string Filter)");
            }
            finally
            {
                // Closes the reader when an exception left it open; on success it is already
                // closed.
                if (DataReader != null)
                    DataReader.Close();
            }
        }

        /// <summary>
        /// The values of each sensor group beside the prime value.
        /// </summary>
        private void FillValues(MeasurementBase Measurement, IDataReader r, HashSet<string> c)
        {
            // Basic is checked first and also handles ExtendedMeasurement; each branch returns, so
            // a reading gets values from one branch only.
            BasicMeasurement Basic = Measurement as BasicMeasurement;
            if (Basic != null)
            {
                Basic.MeasuredPeakValue = ReadDouble(r, c, "mes_peak");
                Basic.RealPeakValue = ReadDouble(r, c, "mes_realpeak");
                // Converts the decibel gap between real peak and RMS to a ratio, rounded to two
                // decimals. Example: real peak 46 and RMS 40 give 10^(6/20) ≈ 1.995, stored as
                // 2.0. Either value being null leaves CrestFactor unset.
                if (Basic.RealPeakValue.HasValue && Basic.MeasuredPrimeValue.HasValue)
                    Basic.CrestFactor = Math.Round(Math.Pow(10, (Basic.RealPeakValue.Value - Basic.MeasuredPrimeValue.Value) / 20), 2);
                Basic.Sensitivity = ReadDouble(r, c, "mes_sensivity");
                Basic.ResonantFrequency = ReadDouble(r, c, "mes_resonant");
                Basic.MixerFrequency = ReadDouble(r, c, "mes_mixer");
                Basic.RecordTime = ReadDouble(r, c, "mes_recordtime");
                Basic.Samplerate = ReadInt(r, c, "mes_samplerate");
                // The column is double precision but is read through ReadInt, so Convert.ToInt32
                // rounds it to the nearest even integer: 2.5 becomes 2 and 3.5 becomes 4.
                Basic.NbGreaseShot = ReadInt(r, c, "mes_nb_grease_shot");
                Basic.LubeAlarmStatus = ReadInt(r, c, "mes_lube_alarm_status");
                int? GreaseID = ReadInt(r, c, "mes_grease_id");
                // The grease is resolved by its ID through GreaseBusinessLogic.FindGrease; with no
                // ID, Grease is left untouched.
                if (GreaseID.HasValue)
                    Basic.Grease = Grease.GreaseBusinessLogic.FindGrease(GreaseID.Value);
                ExtendedMeasurement Extended = Measurement as ExtendedMeasurement;
                if (Extended != null)
                    Extended.AverageRPM = ReadInt(r, c, "mes_avgrpm");
                return;
            }
            AcceleroStaticMeasurement Static = Measurement as AcceleroStaticMeasurement;
            if (Static != null)
            {
                Static.RealPeakValue = ReadDouble(r, c, "mes_realpeak");
                // Here the crest factor is the plain, unrounded ratio: real peak 5 over RMS 2
                // gives 2.5. A zero or missing prime value leaves it unset.
                if (Static.RealPeakValue.HasValue && Static.MeasuredPrimeValue.HasValue && Static.MeasuredPrimeValue.Value != 0)
                    Static.CrestFactor = Static.RealPeakValue / Static.MeasuredPrimeValue;
                Static.Speed = ReadDouble(r, c, "mes_speed");
                Static.Sensitivity = ReadDouble(r, c, "mes_sensivity");
                Static.ResonantFrequency = ReadDouble(r, c, "mes_resonant");
                Static.MixerFrequency = ReadDouble(r, c, "mes_mixer");
                Static.RecordTime = ReadDouble(r, c, "mes_recordtime");
                Static.Samplerate = ReadInt(r, c, "mes_samplerate");
                return;
            }
            AcceleroDynamicMeasurement Dynamic = Measurement as AcceleroDynamicMeasurement;
            if (Dynamic != null)
            {
                // The dynamic branch sets no crest factor and reads no sample rate; its table has
                // no mes_samplerate column.
                Dynamic.RealPeakValue = ReadDouble(r, c, "mes_realpeak");
                Dynamic.Speed = ReadDouble(r, c, "mes_speed");
                Dynamic.AverageRPM = ReadInt(r, c, "mes_avgrpm");
                Dynamic.Sensitivity = ReadDouble(r, c, "mes_sensivity");
                Dynamic.ResonantFrequency = ReadDouble(r, c, "mes_resonant");
                Dynamic.MixerFrequency = ReadDouble(r, c, "mes_mixer");
                Dynamic.RecordTime = ReadDouble(r, c, "mes_recordtime");
                return;
            }
            // RPM and mass flow readings match neither check and get nothing beyond the shared
            // fields.
            if (Measurement is HumidityMeasurement)
                ((HumidityMeasurement)Measurement).MeasuredRelativeHumidityValue = ReadDouble(r, c, "mes_relativehumidity");
            else if (Measurement is TemperatureMeasurement)
                ((TemperatureMeasurement)Measurement).Emissivity = ReadDouble(r, c, "mes_emissivity");
        }

        private static double? ReadDouble(IDataReader r, HashSet<string> Columns, string Column)
        {
            if (!Columns.Contains(Column) || r[Column] is DBNull)
                return null;
            return Convert.ToDouble(r[Column]);
        }

        /// <summary>
        /// Goes through the double value, so Convert.ToInt32 rounds half to even and throws
        /// OverflowException outside the int range.
        /// </summary>
        private static int? ReadInt(IDataReader r, HashSet<string> Columns, string Column)
        {
            double? value = ReadDouble(r, Columns, Column);
            return value.HasValue ? (int?)Convert.ToInt32(value.Value) : null;
        }

        #endregion

        #region Save

        /// <summary>
        /// Inserts a reading (and its recording) and returns its new ID.
        /// </summary>
        public int? SaveMeasurement(MeasurementBase Measurement)
        {
            try
            {
                // A reading without a Sensor throws here; the exception is rethrown as
                // SDTException and nothing is inserted.
                SensorBusinessLogic.SensorGroups CurrentType = Measurement.Sensor.SensorGroupType;
                // Only on PostgreSQL are the operator column and the recording written; on other
                // database types both are left out.
                bool IsPC = _Database.DbType == DAShared.DbTypes.PostGreSQL;
                // Keys must be unique, since Dictionary.Add throws on a duplicate; each column is
                // therefore added in only one place across the branches below.
                Dictionary<string, object> Values = new Dictionary<string, object>();
                Values.Add("node_id", Measurement.CategoryID);
                Values.Add("mes_flag", Measurement.IsManuallyEntered ? 1 : 0);
                Values.Add("mes_softid", Measurement.Sensor.SoftID);
                Values.Add(GetPrimeValueColumnName(CurrentType), Measurement.MeasuredPrimeValue);
                Values.Add("mes_datetime", Measurement.MeasuredDateTime);
                Values.Add("mes_senserial", Measurement.SensorSerial);
                Values.Add("mes_instserial", Measurement.InstrumentSerial);
                // DateTime.MinValue counts as no date and becomes null, which Insert then drops
                // from the statement.
                Values.Add("mes_senlcdate", Measurement.SensorLCDateTime == DateTime.MinValue ? null : (object)Measurement.SensorLCDateTime);
                Values.Add("mes_inslcdate", Measurement.InstrumentLCDateTime == DateTime.MinValue ? null : (object)Measurement.InstrumentLCDateTime);
                if (IsPC)
                    Values.Add("mes_op_id", Measurement.Operator == null ? null : (object)Measurement.Operator.OperatorID);

                // The three casts are tried in order: an ExtendedMeasurement passes as Basic, and
                // the accelerometer types are checked only when it is not Basic.
                BasicMeasurement Basic = Measurement as BasicMeasurement;
                AcceleroStaticMeasurement Static = Measurement as AcceleroStaticMeasurement;
                AcceleroDynamicMeasurement Dynamic = Measurement as AcceleroDynamicMeasurement;
                if (Basic != null)
                {
                    Values.Add("mes_peak", Basic.MeasuredPeakValue);
                    Values.Add("mes_sensivity", Basic.Sensitivity);
                    // Acoustic readings, also BasicMeasurement objects, write only peak and
                    // sensitivity, because the acoustic tables lack the other columns.
                    if (CurrentType == SensorBusinessLogic.SensorGroups.Ultrasound_Basic || CurrentType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended)
                    {
                        Values.Add("mes_realpeak", Basic.RealPeakValue);
                        Values.Add("mes_resonant", Basic.ResonantFrequency);
                        Values.Add("mes_mixer", Basic.MixerFrequency);
                        Values.Add("mes_recordtime", Basic.RecordTime);
                    }
                    // Only the ultrabasic table has the sample rate and grease columns; a null
                    // grease becomes null and is dropped.
                    if (CurrentType == SensorBusinessLogic.SensorGroups.Ultrasound_Basic)
                    {
                        Values.Add("mes_samplerate", Basic.Samplerate);
                        Values.Add("mes_nb_grease_shot", Basic.NbGreaseShot);
                        Values.Add("mes_lube_alarm_status", Basic.LubeAlarmStatus);
                        Values.Add("mes_grease_id", Basic.Grease == null ? null : Basic.Grease.GreaseID);
                    }
                    // mes_avgrpm exists in both extended tables, ultrasound and acoustic.
                    if (Measurement is ExtendedMeasurement)
                        Values.Add("mes_avgrpm", ((ExtendedMeasurement)Measurement).AverageRPM);
                }
                else if (Static != null)
                {
                    Values.Add("mes_realpeak", Static.RealPeakValue);
                    Values.Add("mes_speed", Static.Speed);
                    Values.Add("mes_sensivity", Static.Sensitivity);
                    Values.Add("mes_resonant", Static.ResonantFrequency);
                    Values.Add("mes_mixer", Static.MixerFrequency);
                    Values.Add("mes_recordtime", Static.RecordTime);
                    Values.Add("mes_samplerate", Static.Samplerate);
                }
                else if (Dynamic != null)
                {
                    Values.Add("mes_realpeak", Dynamic.RealPeakValue);
                    Values.Add("mes_speed", Dynamic.Speed);
                    // The dynamic branch has no mes_samplerate, matching
                    // tbl_tran_measur_acceleroextended.
                    Values.Add("mes_avgrpm", Dynamic.AverageRPM);
                    Values.Add("mes_sensivity", Dynamic.Sensitivity);
                    Values.Add("mes_resonant", Dynamic.ResonantFrequency);
                    Values.Add("mes_mixer", Dynamic.MixerFrequency);
                    Values.Add("mes_recordtime", Dynamic.RecordTime);
                }
                else if (Measurement is HumidityMeasurement)
                    Values.Add("mes_relativehumidity", ((HumidityMeasurement)Measurement).MeasuredRelativeHumidityValue);
                else if (Measurement is TemperatureMeasurement && ((TemperatureMeasurement)Measurement).Emissivity.HasValue)
                    Values.Add("mes_emissivity", ((TemperatureMeasurement)Measurement).Emissivity);

                // Insert's scalar is the new mes_id; it is also written back onto the reading
                // before the recording is saved.
                int NewID = Convert.ToInt32(Insert(GetTableName(CurrentType), Values));
                Measurement.MeasurementID = NewID;

                // Only extended ultrasound or acoustic readings and dynamic accelerometer readings
                // can carry a recording.
                WaveFile Wave = Measurement is ExtendedMeasurement ? ((ExtendedMeasurement)Measurement).AttachedWaveFile : (Dynamic != null ? Dynamic.AttachedWaveFile : null);
                // A recording without samples, or one saved on another database type, is skipped;
                // the reading is stored without it. If the recording insert throws, the reading
                // row remains unless an open transaction is rolled back.
                if (Wave != null && Wave.WaveData != null && IsPC)
                {
                    // The recording takes the new mes_id and the reading's node, which GetWaveFile
                    // and DeleteMeasurement match on later.
                    Wave.MeasurementID = NewID;
                    Wave.CategoryID = Measurement.CategoryID;
                    SaveWaveFile(Wave);
                }
                return NewID;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementDataAccess", "SaveMeasurement(MeasurementBase Measurement)");
            }
        }

        /// <summary>
        /// The ID of the stored reading of the same point, sensor and time; null when there is none.
        /// </summary>
        public int? FindMeasurement(MeasurementBase Measurement)
        {
            IDataReader DataReader = null;
            try
            {
                // Matches on node, soft ID and exact timestamp using parameters; if several rows
                // match, the first one read is returned.
                IDbCommand DBCommand = _Database.GetCommand();
                DBCommand.CommandText = "select mes_id from " + GetTableName(Measurement.Sensor.SensorGroupType) + " where node_id=" + _Database.FormatParameterName("node_id") +
                    " and mes_softid=" + _Database.FormatParameterName("mes_softid") + " and mes_datetime=" + _Database.FormatParameterName("mes_datetime") + ";";
                DBCommand.Connection = _Database.GetConnection();
                // Runs inside the current transaction, if any, so rows inserted earlier in that
                // transaction can be found.
                DBCommand.Transaction = _Database.CurrentTransaction;
                _Database.SetParameter(DBCommand, DbType.Int32, "node_id", Measurement.CategoryID);
                _Database.SetParameter(DBCommand, DbType.String, "mes_softid", Measurement.Sensor.SoftID);
                _Database.SetParameter(DBCommand, DbType.DateTime, "mes_datetime", Measurement.MeasuredDateTime);
                _Database.OpenConnection();
                DataReader = DBCommand.ExecuteReader();
                int? returnValue = null;
                if (DataReader.Read())
                    returnValue = Convert.ToInt32(DataReader["mes_id"]);
                return returnValue;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementDataAccess", "FindMeasurement(MeasurementBase Measurement)");
            }
            finally
            {
                if (DataReader != null)
                    DataReader.Close();
                // The connection stays open while a transaction is active, so later statements in
                // it reuse the same connection.
                if (_Database.CurrentTransaction == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Deletes one reading and its recording.
        /// </summary>
        public void DeleteMeasurement(int MeasurementID, SensorBusinessLogic.SensorGroups CurrentType)
        {
            // The recording is deleted first because its subquery needs the reading row to still
            // exist. Limiting it to that reading's node_id keeps a same-numbered reading from
            // another table from losing its recording.
            ExecuteSQL("delete from tbl_trans_wavefiles where mes_id=" + MeasurementID.ToString() + " and node_id in (select node_id from " + GetTableName(CurrentType) + " where mes_id=" + MeasurementID.ToString() + ");" +
                "delete from " + GetTableName(CurrentType) + " where mes_id=" + MeasurementID.ToString() + ";");
        }

        /// <summary>
        /// Builds a parameterized insert followed by _Database.LastInsertID and returns the value
        /// ExecuteScalar yields. The caller's dictionary is changed: entries with null values are
        /// removed.
        /// </summary>
        private object Insert(string TableName, Dictionary<string, object> Values)
        {
            StringBuilder Names = new StringBuilder();
            StringBuilder Parameters = new StringBuilder();
            // A column without a value is left out: it takes its default (null).
            foreach (string Name in new List<string>(Values.Keys))
                if (Values[Name] == null)
                    Values.Remove(Name);
            foreach (string Name in Values.Keys)
            {
                // Example: {node_id: 5, mes_rms: 40.2} gives "insert into T (node_id, mes_rms)
                // values (" with both names in FormatParameterName form, followed by the
                // LastInsertID text.
                Names.Append((Names.Length > 0 ? ", " : "") + Name);
                Parameters.Append((Parameters.Length > 0 ? ", " : "") + _Database.FormatParameterName(Name));
            }
            IDbCommand DBCommand = _Database.GetCommand();
            DBCommand.CommandText = "insert into " + TableName + " (" + Names + ") values (" + Parameters + "); " + _Database.LastInsertID(null);
            DBCommand.Connection = _Database.GetConnection();
            DBCommand.Transaction = _Database.CurrentTransaction;
            foreach (KeyValuePair<string, object> Value in Values)
                _Database.SetParameter(DBCommand, Value.Value is DateTime ? DbType.DateTime : Value.Value is string ? DbType.String : Value.Value is byte[] ? DbType.Binary : Value.Value is int ? DbType.Int32 : DbType.Double, Value.Key, Value.Value);
            try
            {
                _Database.OpenConnection();
                return DBCommand.ExecuteScalar();
            }
            finally
            {
                // Like FindMeasurement, this leaves the connection open while a transaction is
                // active.
                if (_Database.CurrentTransaction == null)
                    _Database.CloseConnection();
            }
        }

        #endregion

        #region Wave Files

        /// <summary>
        /// The recording of a reading, with its samples; null when the reading has none. Recently
        /// loaded recordings are kept in the wave-file cache.
        /// </summary>
        public WaveFile GetWaveFile(int mes_id, int node_id)
        {
            // A cache hit needs both IDs to match and samples to be present; a cached recording
            // without samples is treated as a miss.
            if (waveFileCacheIsActive)
            {
                WaveFile Cached = _WaveFiles.Find(w => w.MeasurementID == mes_id && w.CategoryID == node_id && w.WaveData != null);
                if (Cached != null)
                    return Cached;
            }
            IDataReader Reader = null;
            WaveFile returnValue = null;
            try
            {
                Reader = ExecuteReader("select wave_id, mes_id, wave_data, wave_name, node_id, sample_rate, noof_samples, bits_persample, compressed from tbl_trans_wavefiles where mes_id=" +
                    mes_id.ToString() + " and node_id=" + node_id.ToString() + ";");
                // Only the first row is used; a row whose wave_data is null yields null, just like
                // a missing row.
                if (Reader.Read() && !(Reader["wave_data"] is DBNull))
                {
                    // The stored compressed flag (0 or 1) becomes a bool, telling WaveFile whether
                    // the bytes are FLAC data.
                    returnValue = new WaveFile((byte[])Reader["wave_data"], Convert.ToInt32(Reader["bits_persample"]), Convert.ToInt32(Reader["sample_rate"]), node_id, Convert.ToBoolean(Reader["compressed"]));
                    returnValue.WaveFileID = Convert.ToInt32(Reader["wave_id"]);
                    returnValue.MeasurementID = mes_id;
                    returnValue.WaveFileName = Reader["wave_name"].ToString();
                }
                Reader.Close();
                if (returnValue != null && waveFileCacheIsActive)
                {
                    // Eviction is first in, first out: at capacity the oldest added entry is
                    // removed, and a cache hit does not move its entry.
                    if (_WaveFiles.Count >= _WaveFileCacheCapacity)
                        _WaveFiles.RemoveAt(0);
                    _WaveFiles.Add(returnValue);
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementDataAccess", "GetWaveFile(int mes_id, int node_id)");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }
        }

        /// <summary>
        /// Stores the recording's FLAC data as its compressed form.
        /// </summary>
        public bool UpdateWaveFile(int CategoryID, int MeasurementID, WaveFile CurrentWaveFile)
        {
            try
            {
                IDbCommand DBCommand = _Database.GetCommand();
                // Replaces the samples with the FLAC bytes and sets compressed to 1, so later
                // reads build the WaveFile as compressed.
                DBCommand.CommandText = "update tbl_trans_wavefiles set wave_data=" + _Database.FormatParameterName("wave_data") + ", compressed=1 where node_id=" +
                    _Database.FormatParameterName("node_id") + " and mes_id=" + _Database.FormatParameterName("mes_id") + ";";
                DBCommand.Connection = _Database.GetConnection();
                DBCommand.Transaction = _Database.CurrentTransaction;
                _Database.SetParameter(DBCommand, DbType.Binary, "wave_data", CurrentWaveFile.FlacData);
                _Database.SetParameter(DBCommand, DbType.Int32, "node_id", CategoryID);
                _Database.SetParameter(DBCommand, DbType.Int32, "mes_id", MeasurementID);
                _Database.OpenConnection();
                // Cached copies are dropped whether or not the cache is active, so the next
                // GetWaveFile reloads the compressed form, even if the update then matches no row.
                _WaveFiles.RemoveAll(w => w.MeasurementID == MeasurementID && w.CategoryID == CategoryID);
                // True only when at least one row was updated.
                return DBCommand.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementDataAccess", "UpdateWaveFile(int CategoryID, int MeasurementID, WaveFile CurrentWaveFile)");
            }
            finally
            {
                if (_Database.CurrentTransaction == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Called only from SaveMeasurement after it has set MeasurementID and CategoryID. It
        /// always stores uncompressed samples, and writes the new wave_id back onto the WaveFile.
        /// </summary>
        private void SaveWaveFile(WaveFile CurrentWaveFile)
        {
            Dictionary<string, object> Values = new Dictionary<string, object>();
            Values.Add("mes_id", CurrentWaveFile.MeasurementID);
            Values.Add("node_id", CurrentWaveFile.CategoryID);
            Values.Add("wave_name", CurrentWaveFile.WaveFileName);
            Values.Add("sample_rate", CurrentWaveFile.SampleRate);
            Values.Add("noof_samples", CurrentWaveFile.NumberOfSamples);
            Values.Add("bits_persample", CurrentWaveFile.BitsPerSample);
            Values.Add("wave_data", CurrentWaveFile.WaveData);
            Values.Add("compressed", 0);
            CurrentWaveFile.WaveFileID = Convert.ToInt32(Insert("tbl_trans_wavefiles", Values));
        }

        /// <summary>
        /// The IDs are converted with Convert.ToInt32. Only extended and dynamic accelerometer
        /// readings receive the recording; for other types the query still runs but nothing is
        /// attached.
        /// </summary>
        private void AttachWaveFile(MeasurementBase Measurement)
        {
            WaveFile Wave = GetWaveFile(Convert.ToInt32(Measurement.MeasurementID), Convert.ToInt32(Measurement.CategoryID));
            if (Measurement is ExtendedMeasurement)
                ((ExtendedMeasurement)Measurement).AttachedWaveFile = Wave;
            else if (Measurement is AcceleroDynamicMeasurement)
                ((AcceleroDynamicMeasurement)Measurement).AttachedWaveFile = Wave;
        }

        #endregion
    }
}
