/*
 * Answers questions about the measurements recorded for one node: the largest value of a chosen
 * field over all, the oldest, or the newest N readings; the reading before another one; whether
 * any reading exists; and the newest reading's time, wave file and basic details. Most questions
 * come in two forms. One builds SQL against the table that GetTableName returns for the sensor
 * group. The other filters a caller-supplied list of DataRows, whose column positions are looked
 * up in a Hashtable. Both forms map the alarm trigger field to a column or expression the same way
 * and apply the same decibel-to-ratio step for the ultrasonic crest factor. Readers are closed in
 * finally blocks as well as on the normal path.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using UltraWave_Suite.Alarm;
using UltraWave_Suite.Database;
using UltraWave_Suite.Operator;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Node;
#endregion

namespace UltraWave_Suite.Measurement
{
    public partial class MeasurementDataAccess : DataAccess
    {
        /// <summary>
        /// Returns the maximum value for an alarm level
        /// </summary>
        public double? GetMaximumMeasurementValue(int CategoryID, AlarmBusinessLogic.FieldsOnTrigger CheckingField, int? RecordCount, SensorBusinessLogic.SensorGroups CurrentType)
        {
            IDataReader DataReader = null;

            double? dMaximumMeasuredValue = null;

            string txtFieldName = string.Empty;

            // Maps the trigger field to a SQL expression that is pasted straight into the select
            // list. Several triggers share mes_rms, and any field not listed also falls back to
            // mes_rms.
            switch (CheckingField)
            {
                case AlarmBusinessLogic.FieldsOnTrigger.USRMS:
                case AlarmBusinessLogic.FieldsOnTrigger.Value:
                case AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration:
                case AlarmBusinessLogic.FieldsOnTrigger.Temperature:
                case AlarmBusinessLogic.FieldsOnTrigger.RPM:
                case AlarmBusinessLogic.FieldsOnTrigger.MFL:
                    txtFieldName = "mes_rms";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS:
                    txtFieldName = "mes_peak";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USPeak:
                case AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration:
                    txtFieldName = "mes_realpeak";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor:
                    // The ultrasonic crest factor is taken here as a difference, not a ratio; it
                    // becomes a ratio only after the value is read, in the conversion further
                    // down.
                    txtFieldName = "mes_realpeak - mes_rms";
                    break;
                // A zero RMS yields NULL for that row, and SQL max ignores NULLs, so a node whose
                // readings all have zero RMS returns null rather than failing.
                case AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration:
                    //prevent division by zero
                    
                    txtFieldName = @"case when mes_rms <> 0 then mes_realpeak / mes_rms else null end";

                    
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.Dry:
                    txtFieldName = "mes_dry";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity:
                    txtFieldName = "mes_relativehumidity";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed:
                    txtFieldName = "mes_speed";
                    break;
                default:
                    txtFieldName = "mes_rms";
                    break;                               
           }

            // RecordCount selects the window: null means every reading of the node, 0 means only
            // the oldest reading by mes_datetime, and a positive N means the newest N readings.
            if (RecordCount == null)
            {
                _sSQL = "select max("
                            + txtFieldName
                            + ") as max_value from "
                            + GetTableName(CurrentType)
                            + " where node_id="
                            + CategoryID.ToString()
                            + ";";
            }
            else if (RecordCount == 0) //CheckBetweenLevels
            {
                // With limit 1 the outer max just returns that single oldest value; wrapping it
                // keeps the result column named max_value, as in the other two branches.
                _sSQL = "select max(a.filtered_val) as max_value from ("
                    + "select "
                    + txtFieldName
                    + " as filtered_val from "
                    + GetTableName(CurrentType)
                    + " where node_id="
                    + CategoryID.ToString()
                    + " order by mes_datetime asc limit 1 ) as a;";
            }
            else
            {

                // Example: RecordCount 5 orders the node's readings newest first, keeps five and
                // returns the largest of those five values. The subquery is needed because a limit
                // placed after the aggregate would trim result rows, not input rows.
                _sSQL = "select max(a.filtered_val) as max_value from ("
                    + "select "
                    + txtFieldName
                    + " as filtered_val from "
                    + GetTableName(CurrentType)
                    + " where node_id="
                    + CategoryID.ToString()
                    + " order by mes_datetime desc limit "
                    + RecordCount
                    + ") as a;";
            }

            try
            {
                // _sSQL is instance state that other methods of this class also assign, so it only
                // ever holds the text of the latest query built.
                DataReader = ExecuteReader(_sSQL);

                // No matching rows, or only NULL values, make max return NULL. That reads back as
                // DBNull, whose ToString is empty, so the result stays null.
                if (DataReader.Read() && DataReader["max_value"].ToString() != string.Empty)
                {
                    if (CheckingField == AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor)
                    {
                        // Treats the stored difference as decibels and converts it to an amplitude
                        // ratio, 10^(dB/20), rounded to two places. For example, a difference of 6
                        // gives 10^0.3 = 1.995…, returned as 2.00, and a difference of 20 gives
                        // 10.
                        dMaximumMeasuredValue = Convert.ToDouble(Math.Round((Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(DataReader["max_value"].ToString()) / 20))), 2));
                    }
                    else
                    {
                        // Other fields are returned as read; the value passes through its string
                        // form before being parsed as a double.
                        dMaximumMeasuredValue = Convert.ToDouble(DataReader["max_value"].ToString());
                    }
                }

                DataReader.Close();

                return dMaximumMeasuredValue;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Closes the reader when the query or the parsing throws; on success it has
                // already been closed above.
                if (DataReader != null)
                {
                    DataReader.Close();
                }
            }

        }

        /// <param name="ReadingsNeededForAlarmLevel">Datarows from the sensor list strip per one sensor</param>
        /// <param name="ColumnIndexes">Datarow indexes for the sensor list strip</param>
        public double? GetMaximumMeasurementValue(List<DataRow> ReadingsNeededForAlarmLevel, Hashtable ColumnIndexes, int CategoryID, AlarmBusinessLogic.FieldsOnTrigger CheckingField, int? RecordCount)
        {
            // In-memory counterpart of the query above: filters the supplied rows to the node,
            // orders them by mes_datetime and takes the maximum of the chosen field, with the same
            // RecordCount windows (null all, 0 oldest one, N newest N).
            double? dMaximumMeasuredValue = null;

            
            
            string _FieldName = string.Empty;
            
            // Each case casts the field's entry in ColumnIndexes to int, so ColumnIndexes must
            // hold an int under that key; a missing key unboxes null and throws. Field values
            // below are read by the column name in _FieldName, while node_id and mes_datetime are
            // read by the positions stored in ColumnIndexes.
            switch (CheckingField)
            {
                case AlarmBusinessLogic.FieldsOnTrigger.USRMS:
                case AlarmBusinessLogic.FieldsOnTrigger.Value:
                case AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration:
                case AlarmBusinessLogic.FieldsOnTrigger.Temperature:
                case AlarmBusinessLogic.FieldsOnTrigger.RPM:
                case AlarmBusinessLogic.FieldsOnTrigger.MFL:
                    _FieldName = "mes_rms";
                    int _mes_rms_ColumnIndex = (int)ColumnIndexes["mes_rms"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS:
                    _FieldName = "mes_peak";
                    int _mes_peak_ColumnIndex = (int)ColumnIndexes["mes_peak"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USPeak:
                case AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration:
                    _FieldName = "mes_realpeak";
                    int _mes_realpeak_ColumnIndex = (int)ColumnIndexes["mes_realpeak"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor:
                    // Unlike the SQL path, the two crest factors are read from columns named
                    // USCrestFactor and CrestFactorAcceleration, which the supplied rows must
                    // carry.
                    _FieldName = "USCrestFactor";
                    int _USCrestFactor_ColumnIndex = (int)ColumnIndexes["USCrestFactor"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration:
                    _FieldName = "CrestFactorAcceleration";
                    int _CrestFactorAcceleration_ColumnIndex = (int)ColumnIndexes["CrestFactorAcceleration"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.Dry:
                    _FieldName = "mes_dry";
                    int _mes_dry_ColumnIndex = (int)ColumnIndexes["mes_dry"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity:
                    _FieldName = "mes_relativehumidity";
                    int _mes_relativehumidity_ColumnIndex = (int)ColumnIndexes["mes_relativehumidity"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed:
                    _FieldName = "mes_speed";
                    int _mes_speed_ColumnIndex = (int)ColumnIndexes["mes_speed"];
                    break;
                default:
                    _FieldName = "mes_rms";
                    int _mes_rms_default_ColumnIndex = (int)ColumnIndexes["mes_rms"];
                    break;
            }

            if (RecordCount == null)
            {
                // Ordering does not change a maximum here. Enumerable.Max over double? skips nulls
                // and returns null when the node has no rows or only null values. Field<int>
                // throws if a row's node_id is DBNull.
                dMaximumMeasuredValue = ReadingsNeededForAlarmLevel
                                                        .FindAll(delegate(DataRow n)
                                                        {
                                                            int integerID = n.Field<int>((int)ColumnIndexes["node_id"]);

                                                            return integerID == CategoryID;
                                                        })
                                                        .OrderByDescending(
                                                            n => n.Field<DateTime>((int)ColumnIndexes["mes_datetime"]))
                                                        .Select(n => n.Field<double?>(_FieldName))
                                                        .Max();
            }
            else if (RecordCount == 0) //CheckBetweenLevels
            {
                // Keeps only the oldest reading, so the result is that one value, or null when it
                // is null or the node has no rows.
                dMaximumMeasuredValue = ReadingsNeededForAlarmLevel
                                                        .FindAll(delegate(DataRow n)
                                                        {
                                                            int integerID = n.Field<int>((int)ColumnIndexes["node_id"]);
                                                            
                                                            return integerID == CategoryID;
                                                        })
                                                        .OrderBy(
                                                            n => n.Field<DateTime>((int)ColumnIndexes["mes_datetime"]))
                                                        .Select(n => n.Field<double?>(_FieldName))
                                                        .Take(1).Max();
            }
            else
            {
                // Example: rows for the node at 10:00, 11:00 and 12:00 holding 4, 9 and 2, with
                // RecordCount 2, keep 12:00 and 11:00 and return 9. A negative count makes Take
                // yield nothing, giving null.
                dMaximumMeasuredValue = ReadingsNeededForAlarmLevel
                                                        .FindAll(delegate(DataRow n)
                                                        {
                                                            int integerID = n.Field<int>((int)ColumnIndexes["node_id"]);
                                                            
                                                            return integerID == CategoryID;
                                                        })
                                                        .OrderByDescending(
                                                            n => n.Field<DateTime>((int)ColumnIndexes["mes_datetime"]))
                                                        .Select(n => n.Field<double?>(_FieldName))
                                                        .Take(Convert.ToInt32(RecordCount)).Max();
            }

            try
            {
                 // Same decibel-to-ratio step as the database path. It is skipped when no value
                 // was found, so null is returned unchanged.
                 if (dMaximumMeasuredValue.HasValue && CheckingField == AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor)
                     {
                         dMaximumMeasuredValue = Convert.ToDouble(Math.Round((Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(dMaximumMeasuredValue) / 20))), 2));
                         }

                return dMaximumMeasuredValue;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Returns the value of the alarm level before the current one
        /// </summary>
        public double? GetPreviousMeasurementValue(int CategoryID, AlarmBusinessLogic.FieldsOnTrigger CheckingField, DateTime MeasurementDate, SensorBusinessLogic.SensorGroups CurrentType)
        {
            // Returns the chosen field from the newest reading strictly earlier than
            // MeasurementDate. A reading stamped exactly at MeasurementDate is therefore skipped,
            // and null is returned when no earlier reading exists.
            StringBuilder sSQL = new StringBuilder();
            IDataReader DataReader = null;

            double? dPreviousAlarmLevelValue = null;

            string txtFieldName = string.Empty;

            // Same trigger-to-column mapping as GetMaximumMeasurementValue; changing one mapping
            // without the others makes these methods read different columns for the same trigger.
            switch (CheckingField)
            {
                case AlarmBusinessLogic.FieldsOnTrigger.USRMS:
                case AlarmBusinessLogic.FieldsOnTrigger.Value:
                case AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration:
                case AlarmBusinessLogic.FieldsOnTrigger.Temperature:
                case AlarmBusinessLogic.FieldsOnTrigger.RPM:
                case AlarmBusinessLogic.FieldsOnTrigger.MFL:
                    txtFieldName = "mes_rms";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS:
                    txtFieldName = "mes_peak";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USPeak:
                case AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration:
                    txtFieldName = "mes_realpeak";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor:
                    txtFieldName = "mes_realpeak - mes_rms";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration:
                    txtFieldName = "case when mes_rms <> 0 then mes_realpeak / mes_rms else null end";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.Dry:
                    txtFieldName = "mes_dry";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity:
                    txtFieldName = "mes_relativehumidity";
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed:
                    txtFieldName = "mes_speed";
                    break;
                default:
                    txtFieldName = "mes_rms";
                    break;        

                
            }

            sSQL.Append("select ");
            sSQL.Append(txtFieldName);
            sSQL.Append(" as previous_value from ");
            sSQL.Append(GetTableName(CurrentType));
            sSQL.Append(" where node_id=");
            // node_id and mes_datetime are bound as parameters rather than pasted in.
            // FormatParameterName supplies the placeholder syntax, and the names must match those
            // passed to SetParameter below.
            sSQL.Append(_Database.FormatParameterName("node_id"));
            sSQL.Append(" and mes_datetime < ");
            sSQL.Append(_Database.FormatParameterName("mes_datetime"));
            sSQL.Append(" order by mes_datetime desc limit 1;");

            try
            {
                IDbCommand DBCommand = _Database.GetCommand();

                DBCommand.CommandText = sSQL.ToString();
                // Parameters are attached to the command before the connection is opened, and the
                // connection must be open before ExecuteReader runs.
                DBCommand.Connection = _Database.GetConnection();

                _Database.SetParameter(DBCommand, DbType.Int32, "node_id", CategoryID);
                _Database.SetParameter(DBCommand, DbType.DateTime, "mes_datetime", MeasurementDate);

                _Database.OpenConnection();

                DataReader = DBCommand.ExecuteReader();

                if (DataReader.Read() && DataReader["previous_value"].ToString() != string.Empty)
                {
                    if (CheckingField == AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor)
                    {
                        // Converts the decibel difference to a ratio; for example, a stored
                        // difference of 12 gives 10^0.6 = 3.98.
                        dPreviousAlarmLevelValue = Convert.ToDouble(Math.Round((Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(DataReader["previous_value"].ToString()) / 20))), 2));
                    }
                    else
                    {
                        dPreviousAlarmLevelValue = Convert.ToDouble(DataReader["previous_value"].ToString());
                    }
                }

                DataReader.Close();
                return dPreviousAlarmLevelValue;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (DataReader != null)
                {
                    DataReader.Close();
                }
            }
        }

        /// <summary>
        /// In-memory form with no date argument: it takes the node's two newest rows by
        /// mes_datetime and returns the field from the second one, which is the reading just before
        /// the latest.
        /// </summary>
        public double? GetPreviousMeasurementValue(List<DataRow> ReadingsNeededForAlarmLevel, Hashtable ColumnIndexes, int CategoryID, AlarmBusinessLogic.FieldsOnTrigger CheckingField)
        {
            double? dPreviousAlarmLevelValue = null;

            string _FieldName = string.Empty;

            switch (CheckingField)
            {
                case AlarmBusinessLogic.FieldsOnTrigger.USRMS:
                case AlarmBusinessLogic.FieldsOnTrigger.Value:
                case AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration:
                case AlarmBusinessLogic.FieldsOnTrigger.Temperature:
                case AlarmBusinessLogic.FieldsOnTrigger.RPM:
                case AlarmBusinessLogic.FieldsOnTrigger.MFL:
                    _FieldName = "mes_rms";
                    int _mes_rms_ColumnIndex = (int)ColumnIndexes["mes_rms"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS:
                    _FieldName = "mes_peak";
                    int _mes_peak_ColumnIndex = (int)ColumnIndexes["mes_peak"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USPeak:
                case AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration:
                    _FieldName = "mes_realpeak"; 
                    int _mes_realpeak_ColumnIndex = (int)ColumnIndexes["mes_realpeak"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor:
                    _FieldName = "USCrestFactor";
                    int _USCrestFactor_ColumnIndex = (int)ColumnIndexes["USCrestFactor"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration:
                    _FieldName = "CrestFactorAcceleration";
                    int _CrestFactorAcceleration_ColumnIndex = (int)ColumnIndexes["CrestFactorAcceleration"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.Dry:
                    _FieldName = "mes_dry";
                    int _mes_dry_ColumnIndex = (int)ColumnIndexes["mes_dry"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity:
                    _FieldName = "mes_relativehumidity";
                    int _mes_relativehumidity_ColumnIndex = (int)ColumnIndexes["mes_relativehumidity"];
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed:
                    _FieldName = "mes_speed";
                    int _mes_speed_ColumnIndex = (int)ColumnIndexes["mes_speed"];
                    break;
                default:
                    _FieldName = "mes_rms";
                    int _mes_rms_default_ColumnIndex = (int)ColumnIndexes["mes_rms"];
                    break;
            }


            // The chain after FindAll is deferred, so Count and ElementAt below each enumerate the
            // sorted, trimmed sequence.
            IEnumerable<double?> PreviousMeasurementsList = ReadingsNeededForAlarmLevel
                                                                                .FindAll(delegate(DataRow n)
                                                                                {
                                                                                    int integerID = n.Field<int>((int)ColumnIndexes["node_id"]);

                                                                                    return integerID == CategoryID;
                                                                                })
                                                                                .OrderByDescending(
                                                                                    n => n.Field<DateTime>((int)ColumnIndexes["mes_datetime"]))
                                                                                .Select(n => n.Field<double?>(_FieldName))
                                                                                .Take(2);
            try
            {
                // Example: rows at 08:00, 09:00 and 10:00 give the 09:00 value. A node with a
                // single row, or none, gives null. A null field in the second row also gives null.
                if (PreviousMeasurementsList.Count() == 2)
                {
                    dPreviousAlarmLevelValue = PreviousMeasurementsList.ElementAt(1);
                }

                // Same decibel-to-ratio step as the other methods, applied only when a previous
                // value was found.
                if (dPreviousAlarmLevelValue.HasValue && CheckingField == AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor)
                {
                    dPreviousAlarmLevelValue = Convert.ToDouble(Math.Round((Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(dPreviousAlarmLevelValue) / 20))), 2));
                }

                return dPreviousAlarmLevelValue;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        
        /// <summary>
        /// Returns true if a measurement from a category exists
        /// </summary>
        public bool IsMeasurementAvailable(int CategoryID, SensorBusinessLogic.SensorGroups CurrentType)
        {
            IDataReader DataReader = null;

            bool bIsMeasurementAvailable = false;

            // Only the presence of a first row matters; any reading for the node makes the result
            // true.
            _sSQL = "select node_id from " + GetTableName(CurrentType) + " where node_id=" + CategoryID.ToString() + ";";

            try
            {
                DataReader = ExecuteReader(_sSQL);

                if (DataReader.Read())
                {
                    bIsMeasurementAvailable = true;
                }

                DataReader.Close();
                return bIsMeasurementAvailable;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (DataReader != null)
                {
                    DataReader.Close();
                }
            }
        }

        /// <summary>
        /// In-memory form that uses fixed positions rather than ColumnIndexes: column 1 is compared
        /// with CategoryID and must hold a non-null int in every row.
        /// </summary>
        public bool IsMeasurementAvailable(int CategoryID, List<DataRow> Readings)
        {
            bool bIsMeasurementAvailable = false;

            // A null list counts as no measurement rather than throwing.
            if (Readings == null)
            {
                return false;
            }

            IEnumerable<int> QueryResult = Readings
                                        .FindAll(n => n.Field<int>(1) == CategoryID)
                                        .Select(n => n.Field<int>(0));
            try
            {
                // An empty filtered list gives false, and one or more matching rows give true.
                if (QueryResult.Count() > 0)
                {
                    bIsMeasurementAvailable = true;
                }

                return bIsMeasurementAvailable;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Returns the wave file Object from a category ID
        /// </summary>
        public WaveFile GetLastMeasurementWaveFile(int CategoryID, SensorBusinessLogic.SensorGroups CurrentType)
        {

            IDataReader DataReader = null;
            int? node_id = null;
            int? mes_id = null;
            string mTableName = string.Empty;

            mTableName = GetTableName(CurrentType);

            // Finds the node's newest reading by mes_datetime and keeps its mes_id and node_id for
            // the wave file lookup.
            _sSQL = "select mes_id, node_id from "
                        + mTableName
                        + " where node_id="
                        + CategoryID.ToString()
                        + " order by mes_datetime desc limit 1;";

            try
            {
                DataReader = ExecuteReader(_sSQL);

                if (DataReader.Read())
                {
                    node_id = Convert.ToInt32(DataReader["node_id"].ToString());
                    mes_id = Convert.ToInt32(DataReader["mes_id"].ToString());
                }

                DataReader.Close();

                // If the node has no reading, both ids stay null, and Convert.ToInt32 turns a null
                // into 0, so GetWaveFile is called with 0 and 0 rather than this method throwing.
                return GetWaveFile(Convert.ToInt32(mes_id), Convert.ToInt32(node_id));
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (DataReader != null)
                {
                    DataReader.Close();
                }
            }

        }

        public WaveFile GetMeasurementWaveFile(int CategoryID, int MeasurementID, SensorBusinessLogic.SensorGroups CurrentType)
        {

            IDataReader DataReader = null;
            int? node_id = null;
            int? mes_id = null;
            string mTableName = string.Empty;

            mTableName = GetTableName(CurrentType);

            // Matches only when the given mes_id belongs to the given node; a mismatch leaves both
            // ids null.
            _sSQL = "select mes_id, node_id from "
                        + mTableName
                        + " where node_id="
                        + CategoryID.ToString()
                        + " and mes_id="
                        + MeasurementID.ToString()
                        + ";";

            try
            {
                DataReader = ExecuteReader(_sSQL);

                if (DataReader.Read())
                {
                    node_id = Convert.ToInt32(DataReader["node_id"].ToString());
                    mes_id = Convert.ToInt32(DataReader["mes_id"].ToString());
                }

                DataReader.Close();

                // As in GetLastMeasurementWaveFile, a miss passes 0 and 0 to GetWaveFile.
                return GetWaveFile(Convert.ToInt32(mes_id), Convert.ToInt32(node_id));
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (DataReader != null)
                {
                    DataReader.Close();
                }
            }
        }

        public DateTime GetDateTimeOfLastMeasurement(int CategoryID, SensorBusinessLogic.SensorGroups CurrentType)
        {
            IDataReader DataReader = null;

            // Starts at DateTime.MinValue, which is what the method returns when the node has no
            // readings.
            DateTime? mes_datetime = DateTime.MinValue;

            _sSQL = "select mes_datetime from "
                        + GetTableName(CurrentType)
                        + " where node_id="
                        + CategoryID.ToString()
                        + " order by mes_datetime desc limit 1;";

            try
            {
                DataReader = ExecuteReader(_sSQL);

                if (DataReader.Read())
                {
                    // The value goes through its string form, so Convert.ToDateTime parses it with
                    // the current culture.
                    mes_datetime = Convert.ToDateTime(DataReader["mes_datetime"].ToString());
                }

                DataReader.Close();

                return Convert.ToDateTime(mes_datetime);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (DataReader != null)
                {
                    DataReader.Close();
                }
            }
        }

        /// <summary>
        /// Returns an object that contains the basic information about the last measurement
        /// </summary>
        public MeasurementBase GetBasicDetailsOfLastMeasurement(int CategoryID, SensorBusinessLogic.SensorGroups CurrentType)
        {
            StringBuilder sSQL = new StringBuilder();
            IDataReader DataReader = null;

            MeasurementBase Measurement = null;

            string mSensorType = string.Empty;
            double? mMeasuredValue = null;
            string mTableName = string.Empty;
            string mPrimeValueColumnName = string.Empty;

            mTableName = GetTableName(CurrentType);
            // The measured value column depends on the sensor group and comes from
            // GetPrimeValueColumnName. It is appended to the select list and later read back under
            // the same name.
            mPrimeValueColumnName = GetPrimeValueColumnName(CurrentType);


            sSQL.Append("select m.mes_id, m.node_id, m.mes_flag, m.mes_softid, m.mes_datetime, m.mes_senserial, m.mes_instserial, m.mes_senlcdate, m.mes_inslcdate, m.mes_op_id, m.");
            sSQL.Append(mPrimeValueColumnName);
            sSQL.Append(" , t.st_key, s.sen_id, s.st_id, s.sen_name, s.soft_id, s.hard_id, s.para_one, s.para_two, s.para_three, s.para_four\r\n                          , o.op_id, o.op_name, o.op_active\r\n                          from ");
            sSQL.Append(mTableName);
            // Left outer joins keep the measurement even when no sensor matches its mes_softid or
            // no operator matches mes_op_id; the sensor, type and operator columns are then NULL.
            sSQL.Append(" m \r\n                          left outer join tbl_mast_sensors s on m.mes_softid = s.soft_id\r\n                          left outer join tbl_mast_sensortypes t on t.st_id = s.st_id\r\n                          left outer join tbl_mast_operators o on o.op_id = m.mes_op_id\r\n                          where m.node_id= ");
            sSQL.Append(_Database.FormatParameterName("node_id"));
            sSQL.Append(" order by m.mes_datetime desc limit 1;");

            try
            {
                IDbCommand DBCommand = _Database.GetCommand();

                DBCommand.CommandText = sSQL.ToString();
                DBCommand.Connection = _Database.GetConnection();

                _Database.SetParameter(DBCommand, DbType.Int32, "node_id", CategoryID);
                _Database.OpenConnection();

                DataReader = DBCommand.ExecuteReader();

                if (DataReader.Read())
                {
                    Measurement = new MeasurementBase();
                                       
                    Measurement.MeasurementID = Convert.ToInt32(DataReader["mes_id"].ToString());
                    Measurement.CategoryID = Convert.ToInt32(DataReader["node_id"].ToString());
                    // mes_flag is parsed as an integer, and any nonzero value means manually
                    // entered, so 1 gives true and 0 gives false. A NULL flag reads as an empty
                    // string, and parsing it throws.
                    Measurement.IsManuallyEntered = Convert.ToBoolean(Convert.ToInt32(DataReader["mes_flag"].ToString()));                    

                    string mes_softid = DataReader["mes_softid"].ToString();

                    // NULL columns read as empty strings, so each optional value is parsed only
                    // when its column holds something; otherwise that property is left unset.
                    if (DataReader[mPrimeValueColumnName].ToString() != string.Empty)
                    {
                        mMeasuredValue = Convert.ToDouble(DataReader[mPrimeValueColumnName].ToString());
                    }

                    Measurement.MeasuredDateTime = Convert.ToDateTime(DataReader["mes_datetime"].ToString());

                    if (DataReader["mes_senserial"].ToString() != string.Empty)
                    {
                        Measurement.SensorSerial = Convert.ToInt32(DataReader["mes_senserial"].ToString());
                    }
                    if (DataReader["mes_instserial"].ToString() != string.Empty)
                    {
                        Measurement.InstrumentSerial = Convert.ToInt32(DataReader["mes_instserial"].ToString());
                    }

                    if (DataReader["mes_senlcdate"].ToString() != string.Empty)
                    {
                         Measurement.SensorLCDateTime = Convert.ToDateTime(DataReader["mes_senlcdate"].ToString());
                    }
                    if (DataReader["mes_inslcdate"].ToString() != string.Empty)
                    {
                        Measurement.InstrumentLCDateTime = Convert.ToDateTime(DataReader["mes_inslcdate"].ToString());
                    }

                    // The Sensor and Operator objects are built from the same reader while it is
                    // still positioned on this row, so this has to happen before the reader is
                    // closed.
                    Measurement.Sensor = new Sensor.Sensor(DataReader);
                    Measurement.Operator = new Operator.Operator(DataReader);
                }

                DataReader.Close();

                // The prime value is assigned only when a row was found; with no reading for the
                // node the method returns null.
                if (Measurement != null )
                {
                    Measurement.MeasuredPrimeValue = mMeasuredValue;
                }

                return Measurement;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (DataReader != null)
                {
                    DataReader.Close();
                }
            }
        }
    }
}
