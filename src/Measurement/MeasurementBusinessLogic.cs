/*
 * Turns lists of stored measurement records into display rows for the measurement views, with one
 * private static method for each record kind (basic, basic full, lube static, accelerometer static
 * and RPM). Each method walks its input list by index and builds one view per record, in the same
 * order, copying identifiers, sensor, operator and instrument data. Dates are split into short
 * date and short time strings using BLShared.PCCulture, while numbers are rounded to two decimals
 * and printed with BLShared.CurrentCulture. Some values first pass through the class's conversion
 * methods, picked by sensor group or by record kind. Null optional values, and dates equal to
 * DateTime.MinValue, are skipped, so the view keeps its default for that field.
 */
using System;
using System.Resources;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Lube;
using UltraWave_Suite.Views.Measurement;

namespace UltraWave_Suite.Measurement
{
    public partial class MeasurementBusinessLogic
    {
        /// <summary>
        /// Method to Get List of Measurements from List of MeasurementBase
        /// </summary>
        /// <param name="BaseMeasureList">the List of MeasurementBase</param>
        /// <returns>the List of BasicMeasureView corresponding to the MeasurementBase list</returns>
        private static List<BasicMeasureView> GetBasicMeasureViews(List<MeasurementBase> BaseMeasureList)
        {
            // An empty input gives an empty list, and a null input throws at the Count read below.
            // The result always has exactly one view per input record, in input order.
            List<BasicMeasureView> returnValue = new List<BasicMeasureView>();

            for (int i = 0; i < BaseMeasureList.Count; i++)
            {
                BasicMeasureView NewMeasureView = new BasicMeasureView();

                NewMeasureView.MeasurementID = BaseMeasureList[i].MeasurementID;
                NewMeasureView.CategoryID = BaseMeasureList[i].CategoryID;

                // Alarm fields are only filled when the record has an alarm level; otherwise
                // AlarmIcon and AlarmLevelName keep the view's defaults. When a level is present,
                // its LevelColor and ColorIcon are dereferenced without checks, so both must be
                // set.
                if (BaseMeasureList[i].MeasurementAlarmLevel != null)
                {
                    NewMeasureView.AlarmIcon = BaseMeasureList[i].MeasurementAlarmLevel.LevelColor.ColorIcon.SystemImage;
                    // Here the level name is copied as stored. The full-view methods below instead
                    // use it as a key into _ResManagerAlarmStrings for the UI culture.
                    NewMeasureView.AlarmLevelName = BaseMeasureList[i].MeasurementAlarmLevel.LevelName;
                }
                // Sensor is read without a null check, so every record must carry a Sensor; the
                // same holds for Operator further down.
                NewMeasureView.SoftID = BaseMeasureList[i].Sensor.SoftID;
                NewMeasureView.SensorName = BaseMeasureList[i].Sensor.SensorName;
                NewMeasureView.IsMannual = BaseMeasureList[i].IsManuallyEntered;
                // Date and time come from the same MeasuredDateTime, formatted with PCCulture's
                // short date ("d") and short time ("t") patterns. They are not formatted with
                // CurrentCulture, which is used for the numbers.
                NewMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", BaseMeasureList[i].MeasuredDateTime);
                NewMeasureView.MeasurementTime = String.Format(BLShared.PCCulture, "{0:t}", BaseMeasureList[i].MeasuredDateTime);

                // A null prime value leaves MeasuredPrimeValue unset. In this method only the
                // Tempreture sensor group is converted before rounding; all other groups are
                // rounded as stored.
                if (BaseMeasureList[i].MeasuredPrimeValue != null)
                {
                    // Conversion happens before rounding, so the two decimals apply to the
                    // converted value. As an example without conversion, a stored 21.456 rounds to
                    // 21.46 and prints as "21.46" under an English culture or "21,46" under a
                    // French one. Math.Round with two digits uses its default to-even midpoint
                    // mode.
                    if (BaseMeasureList[i].Sensor.SensorGroupType == Sensor.SensorBusinessLogic.SensorGroups.Tempreture)
                        NewMeasureView.MeasuredPrimeValue = Math.Round(ConvertTemperatureValue((double)BaseMeasureList[i].MeasuredPrimeValue, false), 2).ToString(BLShared.CurrentCulture);
                    else
                        NewMeasureView.MeasuredPrimeValue = Math.Round((double)BaseMeasureList[i].MeasuredPrimeValue, 2).ToString(BLShared.CurrentCulture);
                }
                // Both serials are cast to nullable double for the view.
                NewMeasureView.SensorSerial = (double?)BaseMeasureList[i].SensorSerial;
                NewMeasureView.InstrumentSerial = (double?)BaseMeasureList[i].InstrumentSerial;

                // DateTime.MinValue marks a missing date, and the field is then left unset. These
                // two dates use CurrentCulture's default ToString (date plus long time), not the
                // PCCulture split used for MeasuredDateTime.
                if (BaseMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    NewMeasureView.SensorLCDateTime = BaseMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);

                if (BaseMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    NewMeasureView.InstrumentLCDateTime = BaseMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);

                // Operator must be non-null for every record.
                NewMeasureView.OperatorName = BaseMeasureList[i].Operator.OperatorName;

                returnValue.Add(NewMeasureView);
            }

            return returnValue;
        }

        /// <summary>
        /// Method to Get Full List of Measurements from List of BasicMeasurement
        /// </summary>
        /// <param name="BasicMeasureList">the List of BasicMeasurement</param>
        /// <returns>the List of BasicFullMeasureView corresponding to the BasicMeasuremente list</returns>
        private static List<BasicFullMeasureView> GetBasicFullMeasureViews(List<BasicMeasurement> BasicMeasureList)
        {
            // Same skeleton as GetBasicMeasureViews. It adds peak, real peak, crest factor, sensor
            // settings, record time and sample rate.
            List<BasicFullMeasureView> returnValue = new List<BasicFullMeasureView>();

            for (int i = 0; i < BasicMeasureList.Count; i++)
            {
                BasicFullMeasureView NewMeasureView = new BasicFullMeasureView();

                NewMeasureView.MeasurementID = BasicMeasureList[i].MeasurementID;
                NewMeasureView.CategoryID = BasicMeasureList[i].CategoryID;

                if (BasicMeasureList[i].MeasurementAlarmLevel != null)
                {
                    NewMeasureView.AlarmIcon = BasicMeasureList[i].MeasurementAlarmLevel.LevelColor.ColorIcon.SystemImage;
                    // The stored level name is used as a resource key, looked up for
                    // CurrentUICulture. The result is then used as a format string with no
                    // arguments. ResourceManager.GetString returns null for an unknown key, and
                    // string.Format throws ArgumentNullException on a null format, so every level
                    // name needs an entry. Braces in the resource text would be read as
                    // placeholders.
                    NewMeasureView.AlarmLevelName = string.Format(_ResManagerAlarmStrings.GetString(BasicMeasureList[i].MeasurementAlarmLevel.LevelName, BLShared.CurrentUICulture));
                }
                NewMeasureView.SoftID = BasicMeasureList[i].Sensor.SoftID;
                NewMeasureView.SensorName = BasicMeasureList[i].Sensor.SensorName;
                NewMeasureView.IsMannual = BasicMeasureList[i].IsManuallyEntered;
                NewMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", BasicMeasureList[i].MeasuredDateTime);
                NewMeasureView.MeasurementTime = String.Format(BLShared.PCCulture, "{0:t}", BasicMeasureList[i].MeasuredDateTime);

                // In the full views the prime value is always only rounded, whatever the sensor
                // group; conversion applies to the peak alone.
                if (BasicMeasureList[i].MeasuredPrimeValue != null)
                    NewMeasureView.MeasuredPrimeValue = Math.Round((double)BasicMeasureList[i].MeasuredPrimeValue, 2).ToString(BLShared.CurrentCulture);

                // The peak conversion is chosen by sensor group. Accelerometer_Basic goes through
                // ConvertAccelerationValue and Humidity_Temperature through
                // ConvertTemperatureValue; every other group, including Tempreture, is rounded as
                // stored. Each path rounds to two decimals after any conversion.
                if (BasicMeasureList[i].MeasuredPeakValue != null)
                {
                    if (BasicMeasureList[i].Sensor.SensorGroupType == Sensor.SensorBusinessLogic.SensorGroups.Accelerometer_Basic)
                        NewMeasureView.MeasuredPeak = Math.Round(ConvertAccelerationValue((double)BasicMeasureList[i].MeasuredPeakValue, false), 2).ToString(BLShared.CurrentCulture);
                    else if (BasicMeasureList[i].Sensor.SensorGroupType == Sensor.SensorBusinessLogic.SensorGroups.Humidity_Temperature)
                        NewMeasureView.MeasuredPeak = Math.Round(ConvertTemperatureValue((double)BasicMeasureList[i].MeasuredPeakValue, false), 2).ToString(BLShared.CurrentCulture);
                    else
                        NewMeasureView.MeasuredPeak = Math.Round((double)BasicMeasureList[i].MeasuredPeakValue, 2).ToString(BLShared.CurrentCulture);
                }

                // Real peak and crest factor are rounded but never converted, even for
                // Accelerometer_Basic sensors whose peak was converted just above.
                if (BasicMeasureList[i].RealPeakValue != null)
                    NewMeasureView.MeasuredRealPeak = Math.Round((double)BasicMeasureList[i].RealPeakValue, 2).ToString(BLShared.CurrentCulture);

                if (BasicMeasureList[i].CrestFactor != null)
                    NewMeasureView.CrestFactor = Math.Round((double)BasicMeasureList[i].CrestFactor, 2).ToString(BLShared.CurrentCulture);

                NewMeasureView.SensorSerial = (double?)BasicMeasureList[i].SensorSerial;
                NewMeasureView.InstrumentSerial = (double?)BasicMeasureList[i].InstrumentSerial;
                // Sensitivity and the two frequencies are copied as stored, with no rounding or
                // culture formatting.
                NewMeasureView.Sensitivity = BasicMeasureList[i].Sensitivity;
                NewMeasureView.ResonantFrequency = BasicMeasureList[i].ResonantFrequency;
                NewMeasureView.MixerFrequency = BasicMeasureList[i].MixerFrequency;

                // The same MinValue rule applies here: a missing calibration date stays unset, and
                // a present one uses CurrentCulture's general format.
                if (BasicMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    NewMeasureView.SensorLCDateTime = BasicMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);

                if (BasicMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    NewMeasureView.InstrumentLCDateTime = BasicMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);

                NewMeasureView.OperatorName = BasicMeasureList[i].Operator.OperatorName;
                // Record time and sample rate are passed through unformatted, so the view decides
                // how to show them.
                NewMeasureView.Recordtime = BasicMeasureList[i].RecordTime;
                NewMeasureView.Samplerate = BasicMeasureList[i].Samplerate;

                returnValue.Add(NewMeasureView);
            }

            return returnValue;
        }


        /// <summary>
        /// Method to Get Full List of LubeStatic Measurements from List of BasicMeasurement
        /// </summary>
        /// <param name="BasicMeasureList">the List of BasicMeasurement</param>
        /// <returns>the List of LubeStaticFullMeasureView corresponding to the BasicMeasuremente list</returns>
        private static List<LubeStaticFullMeasureView> GetLubeStaticFullMeasureViews(List<BasicMeasurement> BasicMeasureList)
        {
            // Builds every field exactly as GetBasicFullMeasureViews does, with the same peak
            // conversion rules and null skips, and then adds the lubrication fields.
            List<LubeStaticFullMeasureView> returnValue = new List<LubeStaticFullMeasureView>();

            for (int i = 0; i < BasicMeasureList.Count; i++)
            {
                LubeStaticFullMeasureView NewMeasureView = new LubeStaticFullMeasureView();

                NewMeasureView.MeasurementID = BasicMeasureList[i].MeasurementID;
                NewMeasureView.CategoryID = BasicMeasureList[i].CategoryID;

                if (BasicMeasureList[i].MeasurementAlarmLevel != null)
                {
                    NewMeasureView.AlarmIcon = BasicMeasureList[i].MeasurementAlarmLevel.LevelColor.ColorIcon.SystemImage;
                    NewMeasureView.AlarmLevelName = string.Format(_ResManagerAlarmStrings.GetString(BasicMeasureList[i].MeasurementAlarmLevel.LevelName, BLShared.CurrentUICulture));
                }
                NewMeasureView.SoftID = BasicMeasureList[i].Sensor.SoftID;
                NewMeasureView.SensorName = BasicMeasureList[i].Sensor.SensorName;
                NewMeasureView.IsMannual = BasicMeasureList[i].IsManuallyEntered;
                NewMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", BasicMeasureList[i].MeasuredDateTime);
                NewMeasureView.MeasurementTime = String.Format(BLShared.PCCulture, "{0:t}", BasicMeasureList[i].MeasuredDateTime);

                if (BasicMeasureList[i].MeasuredPrimeValue != null)
                    NewMeasureView.MeasuredPrimeValue = Math.Round((double)BasicMeasureList[i].MeasuredPrimeValue, 2).ToString(BLShared.CurrentCulture);

                if (BasicMeasureList[i].MeasuredPeakValue != null)
                {
                    if (BasicMeasureList[i].Sensor.SensorGroupType == Sensor.SensorBusinessLogic.SensorGroups.Accelerometer_Basic)
                        NewMeasureView.MeasuredPeak = Math.Round(ConvertAccelerationValue((double)BasicMeasureList[i].MeasuredPeakValue, false), 2).ToString(BLShared.CurrentCulture);
                    else if (BasicMeasureList[i].Sensor.SensorGroupType == Sensor.SensorBusinessLogic.SensorGroups.Humidity_Temperature)
                        NewMeasureView.MeasuredPeak = Math.Round(ConvertTemperatureValue((double)BasicMeasureList[i].MeasuredPeakValue, false), 2).ToString(BLShared.CurrentCulture);
                    else
                        NewMeasureView.MeasuredPeak = Math.Round((double)BasicMeasureList[i].MeasuredPeakValue, 2).ToString(BLShared.CurrentCulture);
                }

                if (BasicMeasureList[i].RealPeakValue != null)
                    NewMeasureView.MeasuredRealPeak = Math.Round((double)BasicMeasureList[i].RealPeakValue, 2).ToString(BLShared.CurrentCulture);

                if (BasicMeasureList[i].CrestFactor != null)
                    NewMeasureView.CrestFactor = Math.Round((double)BasicMeasureList[i].CrestFactor, 2).ToString(BLShared.CurrentCulture);

                NewMeasureView.SensorSerial = (double?)BasicMeasureList[i].SensorSerial;
                NewMeasureView.InstrumentSerial = (double?)BasicMeasureList[i].InstrumentSerial;
                NewMeasureView.Sensitivity = BasicMeasureList[i].Sensitivity;
                NewMeasureView.ResonantFrequency = BasicMeasureList[i].ResonantFrequency;
                NewMeasureView.MixerFrequency = BasicMeasureList[i].MixerFrequency;

                if (BasicMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    NewMeasureView.SensorLCDateTime = BasicMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);

                if (BasicMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    NewMeasureView.InstrumentLCDateTime = BasicMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);

                NewMeasureView.OperatorName = BasicMeasureList[i].Operator.OperatorName;
                NewMeasureView.Recordtime = BasicMeasureList[i].RecordTime;
                NewMeasureView.Samplerate = BasicMeasureList[i].Samplerate;

                // Grease shot count and quantity are copied as stored, without rounding.
                NewMeasureView.NbGreaseShot = BasicMeasureList[i].NbGreaseShot;
                NewMeasureView.GreaseQty = BasicMeasureList[i].GreaseQty;

                // Lube alarm status is separate from the measurement alarm level above, so a row
                // can show both, either or neither. When set, it is cast to
                // LubeTools.LubeAlarmStatus and LubeTools supplies both the icon and the name.
                if (BasicMeasureList[i].LubeAlarmStatus != null)
                {
                    NewMeasureView.LubeAlarmIcon = LubeTools.GetLubeAlarmIcon((LubeTools.LubeAlarmStatus)BasicMeasureList[i].LubeAlarmStatus);
                    NewMeasureView.LubeAlarmLevelName = LubeTools.GetLubeAlarmLevelName((LubeTools.LubeAlarmStatus)BasicMeasureList[i].LubeAlarmStatus);
                }

                // Grease is optional; with no grease, GreaseType keeps the view's default.
                if (BasicMeasureList[i].Grease != null)
                    NewMeasureView.GreaseType = BasicMeasureList[i].Grease.GreaseType;

                returnValue.Add(NewMeasureView);
            }

            return returnValue;
        }



        /// <summary>
        /// Method to Get Full List of AcceleroStatic Measurements from List of AcceleroStaticMeasurement
        /// </summary>
        /// <param name="AcceleroStaticMeasureList">the List of AcceleroStaticMeasurement</param>
        /// <returns>the List of AcceleroStaticFullMeasureView corresponding to the BasicMeasuremente list</returns>
        private static List<AcceleroStaticFullMeasureView> GetAcceleroStaticFullMeasureViews(List<AcceleroStaticMeasurement> AcceleroStaticMeasureList)
        {
            // These records have no peak field; they add Speed instead. Conversion is chosen by
            // field, not by sensor group, since every record in this list is an accelerometer
            // static measurement.
            List<AcceleroStaticFullMeasureView> returnValue = new List<AcceleroStaticFullMeasureView>();

            for (int i = 0; i < AcceleroStaticMeasureList.Count; i++)
            {
                AcceleroStaticFullMeasureView NewMeasureView = new AcceleroStaticFullMeasureView();

                NewMeasureView.MeasurementID = AcceleroStaticMeasureList[i].MeasurementID;
                NewMeasureView.CategoryID = AcceleroStaticMeasureList[i].CategoryID;

                if (AcceleroStaticMeasureList[i].MeasurementAlarmLevel != null)
                {
                    NewMeasureView.AlarmIcon = AcceleroStaticMeasureList[i].MeasurementAlarmLevel.LevelColor.ColorIcon.SystemImage;
                    NewMeasureView.AlarmLevelName = string.Format(_ResManagerAlarmStrings.GetString(AcceleroStaticMeasureList[i].MeasurementAlarmLevel.LevelName, BLShared.CurrentUICulture));
                }
                NewMeasureView.SoftID = AcceleroStaticMeasureList[i].Sensor.SoftID;
                NewMeasureView.SensorName = AcceleroStaticMeasureList[i].Sensor.SensorName;
                NewMeasureView.IsMannual = AcceleroStaticMeasureList[i].IsManuallyEntered;
                NewMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", AcceleroStaticMeasureList[i].MeasuredDateTime);
                NewMeasureView.MeasurementTime = String.Format(BLShared.PCCulture, "{0:t}", AcceleroStaticMeasureList[i].MeasuredDateTime);

                // Unlike the other full views, the prime value itself goes through
                // ConvertAccelerationValue here before rounding to two decimals.
                if (AcceleroStaticMeasureList[i].MeasuredPrimeValue != null)
                    NewMeasureView.MeasuredPrimeValue = Math.Round(ConvertAccelerationValue((double)AcceleroStaticMeasureList[i].MeasuredPrimeValue, false), 2).ToString(BLShared.CurrentCulture);

                // Real peak is also converted with ConvertAccelerationValue here, whereas the
                // basic and lube full views only round it.
                if (AcceleroStaticMeasureList[i].RealPeakValue != null)
                    NewMeasureView.MeasuredRealPeak = Math.Round(ConvertAccelerationValue((double)AcceleroStaticMeasureList[i].RealPeakValue, false), 2).ToString(BLShared.CurrentCulture);

                // Speed uses ConvertVelocityValue, not the acceleration conversion, and then
                // rounds to two decimals; a null Speed leaves the field unset.
                if (AcceleroStaticMeasureList[i].Speed != null)
                    NewMeasureView.Speed = Math.Round(ConvertVelocityValue((double)AcceleroStaticMeasureList[i].Speed, false), 2).ToString(BLShared.CurrentCulture);

                // Crest factor is rounded only, as in the other full views.
                if (AcceleroStaticMeasureList[i].CrestFactor != null)
                    NewMeasureView.CrestFactor = Math.Round((double)AcceleroStaticMeasureList[i].CrestFactor, 2).ToString(BLShared.CurrentCulture);

                NewMeasureView.SensorSerial = (double?)AcceleroStaticMeasureList[i].SensorSerial;
                NewMeasureView.InstrumentSerial = (double?)AcceleroStaticMeasureList[i].InstrumentSerial;
                // Sensor settings and recording parameters are copied as stored, as in
                // GetBasicFullMeasureViews.
                NewMeasureView.Sensitivity = AcceleroStaticMeasureList[i].Sensitivity;
                NewMeasureView.ResonantFrequency = AcceleroStaticMeasureList[i].ResonantFrequency;
                NewMeasureView.MixerFrequency = AcceleroStaticMeasureList[i].MixerFrequency;
                NewMeasureView.Recordtime = AcceleroStaticMeasureList[i].RecordTime;
                NewMeasureView.Samplerate = AcceleroStaticMeasureList[i].Samplerate;

                // A MinValue calibration date is treated as absent; otherwise CurrentCulture's
                // default format is used.
                if (AcceleroStaticMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    NewMeasureView.SensorLCDateTime = AcceleroStaticMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);

                if (AcceleroStaticMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    NewMeasureView.InstrumentLCDateTime = AcceleroStaticMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);

                // Operator is dereferenced without a check and must be set on every record.
                NewMeasureView.OperatorName = AcceleroStaticMeasureList[i].Operator.OperatorName;

                returnValue.Add(NewMeasureView);
            }

            return returnValue;
        }




        /// <summary>
        /// Method to Get Full List of RPM Measurements from List of RPMMeasurement
        /// </summary>
        /// <param name="RPMMeasureList">the List of RPMMeasurement</param>
        /// <returns>the List of RPMFullMeasureView corresponding to the RPMMeasureList list</returns>
        private static List<RPMFullMeasureView> GetRPMFullMeasureViews(List<RPMMeasurement> RPMMeasureList)
        {
            // RPM views carry only the common fields: identifiers, alarm, sensor, dates, prime
            // value, serials and operator. They have no peak, crest factor or recording
            // parameters.
            List<RPMFullMeasureView> returnValue = new List<RPMFullMeasureView>();

            for (int i = 0; i < RPMMeasureList.Count; i++)
            {
                RPMFullMeasureView NewMeasureView = new RPMFullMeasureView();

                NewMeasureView.MeasurementID = RPMMeasureList[i].MeasurementID;
                NewMeasureView.CategoryID = RPMMeasureList[i].CategoryID;

                // The alarm level name is translated through _ResManagerAlarmStrings, as in the
                // other full views, so it needs a matching resource entry.
                if (RPMMeasureList[i].MeasurementAlarmLevel != null)
                {
                    NewMeasureView.AlarmIcon = RPMMeasureList[i].MeasurementAlarmLevel.LevelColor.ColorIcon.SystemImage;
                    NewMeasureView.AlarmLevelName = string.Format(_ResManagerAlarmStrings.GetString(RPMMeasureList[i].MeasurementAlarmLevel.LevelName, BLShared.CurrentUICulture));
                }
                NewMeasureView.SoftID = RPMMeasureList[i].Sensor.SoftID;
                NewMeasureView.SensorName = RPMMeasureList[i].Sensor.SensorName;
                NewMeasureView.IsMannual = RPMMeasureList[i].IsManuallyEntered;
                NewMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", RPMMeasureList[i].MeasuredDateTime);
                NewMeasureView.MeasurementTime = String.Format(BLShared.PCCulture, "{0:t}", RPMMeasureList[i].MeasuredDateTime);
                // The RPM prime value is never converted, only rounded to two decimals and printed
                // with CurrentCulture.
                if (RPMMeasureList[i].MeasuredPrimeValue != null)
                    NewMeasureView.MeasuredPrimeValue = Math.Round((double)RPMMeasureList[i].MeasuredPrimeValue, 2).ToString(BLShared.CurrentCulture);
                NewMeasureView.SensorSerial = (double?)RPMMeasureList[i].SensorSerial;
                NewMeasureView.InstrumentSerial = (double?)RPMMeasureList[i].InstrumentSerial;

                // Both calibration dates follow the same MinValue rule as every other method here.
                if (RPMMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    NewMeasureView.SensorLCDateTime = RPMMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);

                if (RPMMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    NewMeasureView.InstrumentLCDateTime = RPMMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);

                NewMeasureView.OperatorName = RPMMeasureList[i].Operator.OperatorName;

                returnValue.Add(NewMeasureView);
            }

            return returnValue;
        }
    }
}
