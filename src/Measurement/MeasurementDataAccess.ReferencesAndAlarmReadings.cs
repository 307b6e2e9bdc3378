/*
 * Works out an alarm level for one measurement from the alarms attached to its node. It also keeps
 * rows that link measurements to a node as references, compresses stored wave data that is not yet
 * compressed, and loads recent ultrasound or acoustic readings for a whole node subtree.
 * GetAlarmLevel first copies the values of the measurement's sensor group into nullable locals.
 * For each attached alarm it maps the trigger field to one of those values and runs safe, absolute
 * and relative checks, in that order. Any Danger hit ends the search; otherwise the highest
 * collected level ID wins. The data methods build SQL text in the shared _sSQL field or a local
 * builder, run it through the base class reader and executor, and close readers in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using UltraWave_Suite.Alarm;

namespace UltraWave_Suite.Measurement
{
    public partial class MeasurementDataAccess : UltraWave_Suite.Database.DataAccess
    {
        /// <summary>
        /// Returns the AlarmLevel looked up for the winning level ID, or null when the node has no
        /// attached alarms. Level IDs are compared as plain integers, so "highest" means
        /// numerically largest.
        /// </summary>
        private AlarmLevel GetAlarmLevel(MeasurementBase CurrentMeasurement)
        {
            AlarmBusinessLogic AlarmBusinessLogic = new AlarmBusinessLogic();
            UltraWave_Suite.Node.NodeBusinessLogic NodeBusinessLogic = new Node.NodeBusinessLogic();

            // Extracting important values for alarm level detection
            Nullable<double> PrimeValue = null;
            // Every candidate value starts as null and only the ones filled by the sensor group's
            // case below get a value. Lifted comparisons between a double and a null double? are
            // false, so an alarm whose field stayed null never raises a level in the safe,
            // absolute or relative checks.
            Nullable<double> RMSAcceleration = null;
            Nullable<double> Speed = null;
            Nullable<double> RelativeHumidity = null;
            Nullable<double> Dry = null;
            Nullable<double> USMaxRMS = null;
            Nullable<double> USPeak = null;
            Nullable<double> USCrestFactor = null;
            Nullable<double> PeakAcceleration = null;
            Nullable<double> CrestFactorAcceleration = null;

            // Collects the IDs of non-Danger levels hit by any alarm. IsDanger short-circuits
            // everything, because Danger outranks whatever is collected here.
            List<int> AlarmStructs = new List<int>();
            Boolean IsDanger = false;

            // Preprocessing
            switch (CurrentMeasurement.Sensor.SensorGroupType)
            {
                // These groups only carry a single prime value, which every prime-value trigger
                // field reads.
                case UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.RPM:
                case UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Tempreture:
                case UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.MassFlow:
                    {
                        PrimeValue = CurrentMeasurement.MeasuredPrimeValue;
                        break;
                    }
                case UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                case UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                    {
                        // The measurement object must really be a BasicMeasurement for these
                        // groups, since the `as` cast yields null on a mismatch and the next line
                        // dereferences it. The same rule holds for the accelerometer and humidity
                        // cases below.
                        BasicMeasurement BasicMeasurement = CurrentMeasurement as BasicMeasurement;
                        PrimeValue = BasicMeasurement.MeasuredPrimeValue;
                        USMaxRMS = BasicMeasurement.MeasuredPeakValue;
                        USPeak = BasicMeasurement.RealPeakValue;
                        USCrestFactor = BasicMeasurement.CrestFactor;
                        break;
                    }
                case UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                    {
                        // Accelerometer readings fill the acceleration fields and Speed but leave
                        // PrimeValue null, so prime-value triggers cannot fire for this group.
                        AcceleroStaticMeasurement StaticAccelero = CurrentMeasurement as AcceleroStaticMeasurement;
                        RMSAcceleration = StaticAccelero.MeasuredPrimeValue;
                        PeakAcceleration = StaticAccelero.RealPeakValue;
                        CrestFactorAcceleration = StaticAccelero.CrestFactor;
                        Speed = StaticAccelero.Speed;
                        break;
                    }
                case UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                    {
                        // Humidity readings put their prime value into Dry rather than PrimeValue,
                        // alongside the relative humidity.
                        HumidityMeasurement HumiMeasure = CurrentMeasurement as HumidityMeasurement;
                        Dry = HumiMeasure.MeasuredPrimeValue;
                        RelativeHumidity = HumiMeasure.MeasuredRelativeHumidityValue;
                        break;
                    }
            }

            // Alarms are looked up by the measurement's CategoryID, which is used as the node ID.
            List<Alarm.Alarm> AttachedAlarms = NodeBusinessLogic.RetrieveAttachedAlarms(Convert.ToInt32(CurrentMeasurement.CategoryID));
            // Holds the value that the current alarm compares against. It is declared outside the
            // loop and reassigned by the trigger-field switch for each alarm.
            double? CurrentMeasuredAlarmField = null;
            for (int i = 0; i < AttachedAlarms.Count; i++)
            {
                // Maps the alarm's trigger field onto the extracted values. USRMS, Value,
                // Temperature, RPM and MFL all share PrimeValue.
                switch (AttachedAlarms[i].TriggerField)
	            {
		            case AlarmBusinessLogic.FieldsOnTrigger.USRMS:
                    case AlarmBusinessLogic.FieldsOnTrigger.Value:
                    case AlarmBusinessLogic.FieldsOnTrigger.Temperature:
                    case AlarmBusinessLogic.FieldsOnTrigger.RPM:
                    case AlarmBusinessLogic.FieldsOnTrigger.MFL:
                    {
                        CurrentMeasuredAlarmField = PrimeValue;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS:
                    {
                        CurrentMeasuredAlarmField = USMaxRMS;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.USPeak:
                    {
                        CurrentMeasuredAlarmField = USPeak;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor:
                    {
                        CurrentMeasuredAlarmField = USCrestFactor;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration:
                    {
                        CurrentMeasuredAlarmField = RMSAcceleration;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration:
                    {
                        CurrentMeasuredAlarmField = PeakAcceleration;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration:
                    {
                        CurrentMeasuredAlarmField = CrestFactorAcceleration;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed:
                    {
                        CurrentMeasuredAlarmField = Speed;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.Dry:
                    {
                        CurrentMeasuredAlarmField = Dry;
                        break;
                    }
                    case AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity:
                    {
                        CurrentMeasuredAlarmField = RelativeHumidity;
                        break;
                    }
	            }

                // 1st phase: Safe Mode
                if (AttachedAlarms[i].SafeModeAlarm != null)
                {
                    // With IncludeLowerLimit set, the limit itself counts as safe. For example,
                    // with LowerLimit 10 a value of 10 passes here but 9.9 is Danger; without the
                    // flag, 10 is already Danger.
                    if (AttachedAlarms[i].SafeModeAlarm.IncludeLowerLimit)
                    {
                        if (AttachedAlarms[i].SafeModeAlarm.LowerLimit > CurrentMeasuredAlarmField)
                        {
                            IsDanger = true;
                            // This break sits directly in the alarm loop, so it leaves the loop at
                            // once and skips the absolute and relative phases for all remaining
                            // alarms.
                            break;
                        }
                    }
                    else
                    {
                        if (AttachedAlarms[i].SafeModeAlarm.LowerLimit >= CurrentMeasuredAlarmField)
                        {
                            IsDanger = true;
                            break;
                        }
                    }

                    // This check mirrors the lower limit. For example, with UpperLimit 80 and
                    // IncludeUpperLimit set, 80 passes and 80.1 is Danger; without the flag, 80 is
                    // Danger.
                    if (AttachedAlarms[i].SafeModeAlarm.IncludeUpperLimit)
                    {
                        if (AttachedAlarms[i].SafeModeAlarm.UpperLimit < CurrentMeasuredAlarmField)
                        {
                            IsDanger = true;
                            break;
                        }
                    }
                    else
                    {
                        if (AttachedAlarms[i].SafeModeAlarm.UpperLimit <= CurrentMeasuredAlarmField)
                        {
                            IsDanger = true;
                            break;
                        }
                    }
                }
                // 2nd phase: Absolute Mode
                if (AttachedAlarms[i].AbsoluteModeAlarm != null)
                {
                    // Every absolute level whose threshold is strictly exceeded counts, not only
                    // the first one. Each non-Danger hit is added to AlarmStructs, and the largest
                    // ID is picked at the end.
                    for (int j = 0; j < AttachedAlarms[i].AbsoluteModeAlarm.AbsoluteLevels.Count; j++)
                    {
                        if (CurrentMeasuredAlarmField > AttachedAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].ThresholdValue)
                        {
                            // Level IDs are compared with the enum member's GetHashCode, which for
                            // an int-backed enum is its integer value.
                            if (AttachedAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].AbsoluteAlarmLevel.LevelID == AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode())
                            {
                                IsDanger = true;
                                // This break leaves only the level loop. The IsDanger check after
                                // the absolute phase then ends the alarm loop.
                                break;
                            }
                            else
                            {
                                // Stores the level ID that the absolute level itself defines, not
                                // a fixed Warning ID.
                                AlarmStructs.Add(Convert.ToInt32(AttachedAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].AbsoluteAlarmLevel.LevelID));
                            }
                        }
                    }
                }
                // It can break main loop because we've finally found the answer
                if (IsDanger)
                {
                    break;
                }

                //3rd phase: Relative Mode
                if (AttachedAlarms[i].RelativeModeAlarm != null)
                {
                    // Get the base value for relative mode
                    Nullable<double> ReferenceValue = null;
                    Nullable<double> DangerDifference = null;
                    Nullable<double> WarningDifference = null;

                    // The reference value comes from the alarm's relative mode. A mode not matched
                    // here leaves ReferenceValue null, and the whole relative phase is then
                    // skipped.
                    if (AttachedAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
                    {
                        ReferenceValue = AttachedAlarms[i].RelativeModeAlarm.Reference.ReferenceValue;
                    }
                    else if (AttachedAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.OneBeforeLastValue)
                    {
                        MeasurementBusinessLogic MeasureBL = new MeasurementBusinessLogic(Convert.ToInt32(CurrentMeasurement.CategoryID));
                        // Uses the stored value of this trigger field from the measurement before
                        // the current one, located by the current measurement's date and time
                        // within the same node.
                        ReferenceValue = MeasureBL.RetrieveOneBeforeLastMeasurementValue(CurrentMeasurement.MeasuredDateTime, AttachedAlarms[i].TriggerField);
                    }
                    else if (AttachedAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.StartingValue)
                    {
                        MeasurementBusinessLogic MeasureBL = new MeasurementBusinessLogic(Convert.ToInt32(CurrentMeasurement.CategoryID));
                        // Uses the value that RetrieveMaximumMeasurementValue returns for the
                        // trigger field with 0 as its second argument.
                        ReferenceValue = MeasureBL.RetrieveMaximumMeasurementValue(AttachedAlarms[i].TriggerField, 0);
                    }

                    // if user has defined any base value
                    if (ReferenceValue != null)
                    {
                        for (int j = 0; j < AttachedAlarms[i].RelativeModeAlarm.RelativeLevels.Count; j++)
                        {
                            // The sensor group is taken from the alarm's own sensor, not from the
                            // measurement. For these groups the configured differences are
                            // percentages of the reference. For example, reference 1500 with
                            // DangerDifference 10 gives a margin of 150.
                            if (AttachedAlarms[i].AlarmSensor.SensorGroupType == UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.MassFlow ||
                                AttachedAlarms[i].AlarmSensor.SensorGroupType == UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.RPM ||
                                AttachedAlarms[i].AlarmSensor.SensorGroupType == UltraWave_Suite.Sensor.SensorBusinessLogic.SensorGroups.Tempreture)
                            {
                                DangerDifference = ((ReferenceValue * AttachedAlarms[i].RelativeModeAlarm.RelativeLevels[j].DangerDifference) / 100);
                                WarningDifference = ((ReferenceValue * AttachedAlarms[i].RelativeModeAlarm.RelativeLevels[j].WarningDifference) / 100);
                            }
                            else
                            {
                                // For every other group the differences are used as absolute
                                // amounts in the measured unit.
                                DangerDifference = AttachedAlarms[i].RelativeModeAlarm.RelativeLevels[j].DangerDifference;
                                WarningDifference = AttachedAlarms[i].RelativeModeAlarm.RelativeLevels[j].WarningDifference;
                            }

                            // GrowingUp compares against the reference plus the margin. For
                            // example, reference 50 with danger margin 20 and warning margin 10
                            // gives Danger above 70 and Warning above 60. Math.Abs means the sign
                            // of a configured difference is ignored.
                            if (AttachedAlarms[i].RelativeModeAlarm.RelativeLevels[j].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp)
                            {
                                // Danger is tested first, so a value beyond both margins becomes
                                // Danger rather than also adding a Warning.
                                if (Math.Abs(DangerDifference.Value) + ReferenceValue < CurrentMeasuredAlarmField)
                                {
                                    IsDanger = true;
                                    break;
                                }
                                else if (Math.Abs(WarningDifference.Value) + ReferenceValue < CurrentMeasuredAlarmField)
                                {
                                    // The relative phase only ever adds the Warning level ID; it
                                    // never adds any other non-Danger level.
                                    AlarmStructs.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode());
                                }
                            }
                            else if (AttachedAlarms[i].RelativeModeAlarm.RelativeLevels[j].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingDown)
                            {
                                // GrowingDown subtracts the margins instead. For example,
                                // reference 50 with danger margin 20 and warning margin 10 gives
                                // Danger below 30 and Warning below 40.
                                if (ReferenceValue - Math.Abs(DangerDifference.Value) > CurrentMeasuredAlarmField)
                                {
                                    IsDanger = true;
                                    break;
                                }
                                else if (ReferenceValue - Math.Abs(WarningDifference.Value) > CurrentMeasuredAlarmField)
                                {
                                    AlarmStructs.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode());
                                }
                            }
                        }
                    }
                }
                // It can break main loop because we've finally found the answer
                if (IsDanger)
                {
                    break;
                }
            }

            // Now get the highest level if the alarm has been detected
            if (AttachedAlarms.Count > 0)
            {
                // Starts at 0, so any collected positive ID replaces it during the maximum search.
                int AlarmLevelID = 0;
                if (IsDanger)
                {
                    AlarmLevelID = AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode();
                }
                else if (AlarmStructs.Count == 0)
                {
                    AlarmLevelID = AlarmBusinessLogic.AlarmLevels.Normal.GetHashCode();
                }
                else
                {
                    // Picks the numerically largest collected ID. For example, collected IDs 2, 3
                    // and 2 give 3.
                    for (int j = 0; j < AlarmStructs.Count; j++)
                    {
                        if (AlarmStructs[j] > AlarmLevelID)
                        {
                            AlarmLevelID = AlarmStructs[j];
                        }
                    }
                }

                // Finally return the real level answer
                return AlarmBusinessLogic.RetrieveAlarmLevel(AlarmLevelID);
            }
            // A node with no attached alarms gets no level at all, rather than Normal.
            return null;
        }

        #region Measurement Reference
        /// <summary>
        /// Inserts one reference row linking a measurement to a node, with an optional SoftID. It
        /// returns the new row ID read back from the same command, or null if that command returns
        /// no row.
        /// </summary>
        public int? SaveMeasurementReference(int CategoryID, int MeasurementID, string SoftID)
        {
            IDataReader Reader = null;
            Nullable<int> ID = null;

            // Single quotes in SoftID are doubled so that the value stays inside its quoted SQL
            // literal.
            _sSQL = string.Format("insert into tbl_mast_mesreference (mes_id, node_id, soft_id) values ({0},{1},'{2}');", MeasurementID, CategoryID, SoftID == null ? null : SoftID.Replace("'", "''"));
            // Appends the database-specific last-insert-ID query, so the one reader call both
            // inserts and returns the generated key.
            _sSQL += _Database.LastInsertID("");
            
            try
            {
                Reader = this.ExecuteReader(_sSQL);
                if (Reader.Read())
                {
                    // The key comes from the first column of the first row of the combined
                    // command's result.
                    ID = Convert.ToInt32(Reader[0].ToString());
                }

                Reader.Close();
                return ID;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (Reader != null)
                {
                    Reader.Close();
                }
            }
        }
        /// <summary>
        /// Builds the same insert as SaveMeasurementReference and handles the result the same way.
        /// The only difference is that it runs through AttachAndExecuteReader instead of
        /// ExecuteReader.
        /// </summary>
        public int? AttachAndSaveMeasurementReference(int CategoryID, int MeasurementID, string SoftID)
        {
            IDataReader Reader = null;
            Nullable<int> ID = null;

            _sSQL = string.Format("insert into tbl_mast_mesreference (mes_id, node_id, soft_id) values ({0},{1},'{2}');", MeasurementID, CategoryID, SoftID == null ? null : SoftID.Replace("'", "''"));
            _sSQL += _Database.LastInsertID("");

            try
            {
                Reader = this.AttachAndExecuteReader(_sSQL);
                if (Reader.Read())
                {
                    ID = Convert.ToInt32(Reader[0].ToString());
                }

                Reader.Close();
                return ID;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (Reader != null)
                {
                    Reader.Close();
                }
            }
        }
        /// <summary>
        /// Returns every reference row stored for the node, in the order the database returns them.
        /// The list is empty when the node has none.
        /// </summary>
        public List<MeasureRef> GetReferencedMeasures(int CategoryID)
        {
            IDataReader Reader = null;
            List<MeasureRef> MeasureRefs = new List<MeasureRef>();
            _sSQL =
                string.Format(
                    "select ref_id, mes_id, node_id, soft_id from tbl_mast_mesreference where node_id={0};", CategoryID);
            try
            {
                Reader = this.ExecuteReader(_sSQL);
                while (Reader.Read())
                {
                    MeasureRef Ref = new MeasureRef();
                    Ref.RefId = Convert.ToInt32(Reader["ref_id"].ToString());
                    Ref.MeasureNodeId = Convert.ToInt32(Reader["node_id"].ToString());
                    Ref.MeasureId = Convert.ToInt32(Reader["mes_id"].ToString());
                    Ref.SoftId = Reader["soft_id"].ToString();
                    MeasureRefs.Add(Ref);
                }
                Reader.Close();
                return MeasureRefs;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (Reader != null)
                {
                    Reader.Close();
                }
            }
        }
        /// <summary>
        /// Returns true when at least one reference row links this measurement to this node.
        /// Duplicate rows are not counted.
        /// </summary>
        public Boolean GetMeasurementIsReference(int CategoryID, int MeasurementID)
        {
            IDataReader Reader = null;
            Boolean IsRef = false;

            _sSQL = string.Format("select ref_id from tbl_mast_mesreference where node_id={0} and mes_id={1};", CategoryID, MeasurementID);
            try
            {
                Reader = this.ExecuteReader(_sSQL);
                if (Reader.Read())
                {
                    IsRef = true;
                }
                Reader.Close();
                return IsRef;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (Reader != null)
                {
                    Reader.Close();
                }
            }
        }
        /// <summary>
        /// Returns the ref_id of every row linking the measurement to the node, as strings. A
        /// measurement can appear more than once, so this can hold several IDs.
        /// </summary>
        public List<string> GetMeasurementReferenceIDs(int CategoryID, int MeasurementID)
        {
            IDataReader Reader = null;
            List<string> RefIDs = new List<string>();

            _sSQL = string.Format("select ref_id from tbl_mast_mesreference where node_id={0} and mes_id={1};", CategoryID, MeasurementID);
            try
            {
                Reader = this.ExecuteReader(_sSQL);
                while (Reader.Read())
                {
                    RefIDs.Add(Reader["ref_id"].ToString());
                }
                Reader.Close();
                return RefIDs;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (Reader != null)
                {
                    Reader.Close();
                }
            }
        }
        /// <summary>
        /// Removes every reference row for this measurement and node pair. It returns true even
        /// when no row matched, and database errors propagate to the caller.
        /// </summary>
        public Boolean DeleteMeasurementReference(int CategoryID, int MeasurementID)
        {
            _sSQL = string.Format("delete from tbl_mast_mesreference where node_id={0} and mes_id={1};", CategoryID, MeasurementID);
            try
            {
                this.ExecuteSQL(_sSQL);
                return true;
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        #endregion

        /// <summary>
        /// Compresses every stored wave row flagged as uncompressed and writes the result back
        /// through UpdateWaveFile. The BackgroundWorker must accept progress reports, because
        /// ReportProgress is called once per file.
        /// </summary>
        public void CompressExistingWaveFiles(System.ComponentModel.BackgroundWorker bg)
        {
            IDataReader Reader = null;
            byte[] BA = null;
            WaveFile WaveFile = null;

            try
            {
                // 1. Finding all of the uncompressed wave files and list'em all
                List<string> WaveIDs = new List<string>();
                // All IDs are gathered, and the reader closed, before the per-file loop. Each file
                // then gets its own reader and only one reader is open at a time.
                _sSQL = "select wave_id from tbl_trans_wavefiles where compressed=0 order by wave_id;";
                Reader = this.ExecuteReader(_sSQL);
                while (Reader.Read())
                {
                    WaveIDs.Add(Reader["wave_id"].ToString());
                }
                Reader.Close();

                // 2. Compressing wave files one by one
                double w = Convert.ToDouble(100d / Convert.ToDouble(WaveIDs.Count));

                // Progress is 100 divided by the file count, multiplied by the loop index. For
                // example, 4 files report 0, 25, 50 and 75 before each file, and 100 is never
                // reported here. With no files the loop does not run.
                for (int i = 0; i < WaveIDs.Count; i++)
                {
                    bg.ReportProgress(Convert.ToInt32(Math.Round(w * i)));

                    // These are reset on every pass, so a missing row or a null wave_data blob
                    // leaves WaveFile null and the update below is skipped.
                    BA = null;
                    WaveFile = null;

                    _sSQL = "select wave_id, mes_id, wave_data, wave_name, node_id, sample_rate, noof_samples, bits_persample,compressed from tbl_trans_wavefiles where wave_id={0};";
                    _sSQL = string.Format(_sSQL, WaveIDs[i]);
                    Reader = this.ExecuteReader(_sSQL);
                    if (Reader.Read())
                    {
                        BA = Reader["wave_data"] as byte[];
                        if (BA != null)
                        {
                            // The constructor receives the raw bytes, bits per sample, sample
                            // rate, node ID and the stored compressed flag. The ID, name and
                            // format fields are then set on the object before it is compressed.
                            WaveFile = new WaveFile(BA, Convert.ToInt32(Reader["bits_persample"].ToString()), Convert.ToInt32(Reader["sample_rate"].ToString()), Convert.ToInt32(Reader["node_id"].ToString()), Convert.ToBoolean(Reader["compressed"]));

                            WaveFile.WaveFileID = Convert.ToInt32(Reader["wave_id"].ToString());
                            WaveFile.MeasurementID = Convert.ToInt32(Reader["mes_id"].ToString());
                            WaveFile.WaveFileName = Reader["wave_name"].ToString();
                            WaveFile.SampleRate = Convert.ToInt32(Reader["sample_rate"].ToString());
                            WaveFile.NumberOfSamples = Convert.ToInt32(Reader["noof_samples"].ToString());
                            WaveFile.BitsPerSample = Convert.ToInt32(Reader["bits_persample"].ToString());
                            WaveFile.Compress();
                        }
                    }
                    Reader.Close();

                    // Only a file whose compression produced FLAC data is written back. That call
                    // needs CategoryID and MeasurementID to have values.
                    if (WaveFile != null && WaveFile.FlacData != null)
                    {
                        UpdateWaveFile(WaveFile.CategoryID.Value, WaveFile.MeasurementID.Value, WaveFile);
                        WaveFile.Close();
                    }

                    WaveFile = null;
                    BA = null;
                    // Forces a collection after each file so that the large byte arrays from the
                    // previous row are released before the next one is loaded.
                    GC.Collect();
                }

                // _WaveFiles is cleared both after success and before the error is rethrown, so it
                // does not keep entries from this run.
                _WaveFiles.Clear();
            }
            catch (System.Exception ex)
            {
                _WaveFiles.Clear();
                // Wraps any failure, including the full text of the original exception, together
                // with the class and method names.
                throw new GARRALIAException(ex.ToString(), "MeasurementDataAccess", "CompressExistingWaveFiles()");
            }
        }

        /// <summary>
        /// Returns selected ultrasound basic readings for each qualifying node under ParentID, as
        /// DataRows sorted in tree order. Each row also carries a computed USCrestFactor column.
        /// </summary>
        public List<DataRow> GetAllUSStaticReadingsNeededForAlarmLevel(int ParentID)
        {
            // This local builder hides the _sSQL field, so this method leaves the shared field
            // untouched.
            StringBuilder _sSQL = new StringBuilder();
            IDataReader Reader = null;

            try
            {
                // The recursive query starts at ParentID, whatever its active flag is, and follows
                // only active children, so an inactive node cuts off its whole subtree. path_order
                // zero-pads IDs and orders; for example, root 7 with order 1 gives
                // 0000000007.00001, and a child with order 3 gives 0000000007.00001.00003. For
                // each node with node_key 2 it keeps the latest reading, the earliest one and up
                // to ten just before the latest. A node with 20 readings therefore yields 12 rows,
                // and one with 5 yields all 5.
                _sSQL.Append(@"WITH RECURSIVE tree(node_id, node_name, node_parentid, node_key, node_order, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS (
	                        SELECT P.node_id, P.node_name, P.node_parentid, P.node_key, P.node_order
	                            , 1 path_level
	                            , '' || P.node_name path_nodename
	                            , ARRAY['' || P.node_name] path_nodenames
	                            , ARRAY[P.node_id] path_nodeids
	                            , lpad('' || P.node_id, 10, '0')|| '.' || lpad('' || P.node_order,5, '0') path_order
	                            , P.node_id root_nodeid
	                        FROM tbl_mast_nodes P
                            WHERE(p.node_id = " + ParentID + @")
                            UNION ALL
                            SELECT C.node_id, C.node_name, C.node_parentid, C.node_key, C.node_order
                                , T.path_level + 1 path_level
                                , T.path_nodename || '/' || C.node_name path_nodename
                                , array_append(T.path_nodenames, C.node_name::text) path_nodenames
                                , T.path_nodeids || C.node_id path_nodeids
                                , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order
                                , T.path_nodeids[1] root_nodeid
                            FROM tree T, tbl_mast_nodes C
                            WHERE T.node_id = C.node_parentid
                            AND C.active = true
                            AND true
                            )
                            (SELECT A.*, (A.mes_realpeak - A.mes_rms) as ""USCrestFactor"" 
                            FROM tree
                            JOIN tbl_tran_measur_ultrabasic A on tree.node_id = A.node_id
                            where   tree.node_key = 2 AND
                                    (A.mes_datetime = (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_ultrabasic Max where Max.node_id = A.node_id)  OR
                                     A.mes_datetime = (select min(Min.mes_datetime) MinDate from tbl_tran_measur_ultrabasic Min where Min.node_id = A.node_id)  OR
                                     A.mes_id in (select B.mes_id
                                                 from    tbl_tran_measur_ultrabasic B
                                                 where   B.mes_datetime < (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_ultrabasic Max where Max.node_id = A.node_id) AND
                                                         B.node_id = A.node_id
                                                 order by B.mes_datetime desc
                                                 limit 10))
	                        ORDER BY path_order);");


                // The reader is loaded fully into a DataTable so that it can be closed before the
                // rows are returned.
                Reader = ExecuteReader(_sSQL.ToString());

                DataTable dt = new DataTable();
                dt.Load(Reader);
                // Copies the rows into a list, so the result does not depend on a lazy query over
                // the table.
                var query = (from r in dt.AsEnumerable() select r).ToList<DataRow>();
                Reader.Close();
                return query;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (Reader != null)
                {
                    Reader.Close();
                }
            }
        }

        /// <summary>
        /// Returns acoustic basic readings, chosen with the same subtree walk, node filter and
        /// latest, earliest and previous-ten rule as the ultrasound method. No crest factor column
        /// is added.
        /// </summary>
        public List<DataRow> GetAllAcousticStaticReadingsNeededForAlarmLevel(int ParentID)
        {
            StringBuilder _sSQL = new StringBuilder();
            IDataReader Reader = null;

            try
            {
                // This is the same recursive tree and selection as the ultrasound query, applied
                // to tbl_tran_measur_acousticbasic and returning only its own columns.
                _sSQL.Append(@"WITH RECURSIVE tree(node_id, node_name, node_parentid, node_key, node_order, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS (
	                        SELECT P.node_id, P.node_name, P.node_parentid, P.node_key, P.node_order
	                            , 1 path_level
	                            , '' || P.node_name path_nodename
	                            , ARRAY['' || P.node_name] path_nodenames
	                            , ARRAY[P.node_id] path_nodeids
	                            , lpad('' || P.node_id, 10, '0')|| '.' || lpad('' || P.node_order,5, '0') path_order
	                            , P.node_id root_nodeid
	                        FROM tbl_mast_nodes P
                            WHERE(p.node_id = " + ParentID + @")
                            UNION ALL
                            SELECT C.node_id, C.node_name, C.node_parentid, C.node_key, C.node_order
                                , T.path_level + 1 path_level
                                , T.path_nodename || '/' || C.node_name path_nodename
                                , array_append(T.path_nodenames, C.node_name::text) path_nodenames
                                , T.path_nodeids || C.node_id path_nodeids
                                , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order
                                , T.path_nodeids[1] root_nodeid
                            FROM tree T, tbl_mast_nodes C
                            WHERE T.node_id = C.node_parentid
                            AND C.active = true
                            AND true
                            )
                            (SELECT A.*
                            FROM tree
                            JOIN tbl_tran_measur_acousticbasic A on tree.node_id = A.node_id
                            where   tree.node_key = 2 AND
                                    (A.mes_datetime = (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_acousticbasic Max where Max.node_id = A.node_id)  OR
                                     A.mes_datetime = (select min(Min.mes_datetime) MinDate from tbl_tran_measur_acousticbasic Min where Min.node_id = A.node_id)  OR
                                     A.mes_id in (select B.mes_id
                                                 from   tbl_tran_measur_acousticbasic B
                                                 where  B.mes_datetime < (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_acousticbasic Max where Max.node_id = A.node_id) AND
                                                        B.node_id = A.node_id
                                                 order by B.mes_datetime desc
                                                 limit 10))
	                        ORDER BY path_order);");


                Reader = ExecuteReader(_sSQL.ToString());

                DataTable dt = new DataTable();
                dt.Load(Reader);
                var query = (from r in dt.AsEnumerable() select r).ToList<DataRow>();
                Reader.Close();
                return query;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                if (Reader != null)
                {
                    Reader.Close();
                }
            }
        }
    }
}
