/*
 * Turns typed measurement records into display rows for the measurement grids, and gathers the
 * newest measurements under a parent node. Each view builder walks its input list in order and
 * returns one view per record. Dates and times use BLShared.PCCulture, and numbers and timestamps
 * use BLShared.CurrentCulture. GetLastMeasurements gets categories from NodeBusinessLogic, queries
 * _DataAccess once per category by sensor group with a shared order/limit clause, then merges and
 * trims the results. The two ConvertTemperatureValue overloads read the default temperature unit
 * setting on every call and convert between Celsius and Fahrenheit, with the direction set by the
 * InsertToDB flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Node;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.Views.Measurement;
using UltraWave_Suite.Views.TreeView;
using System.Data.SQLite;
using System.Diagnostics.Eventing.Reader;

namespace UltraWave_Suite.Measurement
{
    public partial class MeasurementBusinessLogic
    {
        #region --- Helper Methods ---

        /// <summary>
        /// Builds one MFLFullMeasureView per MFLMeasurement, in input order, and gives an empty
        /// list for empty input. Sensor and Operator are read without a null check, so every record
        /// must have both loaded or a NullReferenceException ends the whole build. The alarm fields
        /// keep their defaults when a record has no alarm level.
        /// </summary>
        private static List<MFLFullMeasureView> GetMFLFullMeasureViews(List<MFLMeasurement> MFLMeasureList)
        {
            List<MFLFullMeasureView> MFLFullMeasureViewList = new List<MFLFullMeasureView>();
            for (int i = 0; i < MFLMeasureList.Count; i++)
            {
                MFLFullMeasureView CurrentMFLFullMeasureView = new MFLFullMeasureView();
                CurrentMFLFullMeasureView.MeasurementID = MFLMeasureList[i].MeasurementID;
                CurrentMFLFullMeasureView.CategoryID = MFLMeasureList[i].CategoryID;
                //Show measurement icon based on the alarm level.
                if (MFLMeasureList[i].MeasurementAlarmLevel != null)
                {
                    // When an alarm level is present, LevelColor and its ColorIcon must also be
                    // non-null, because the icon is reached through both of them.
                    CurrentMFLFullMeasureView.AlarmIcon = MFLMeasureList[i].MeasurementAlarmLevel.LevelColor.ColorIcon.SystemImage;
                    // The level name is the key for the alarm string resource, looked up in the UI
                    // culture. The result then goes through string.Format with no arguments, so
                    // braces in the resource text are read as format syntax.
                    CurrentMFLFullMeasureView.AlarmLevelName = string.Format(_ResManagerAlarmStrings.
                        GetString(MFLMeasureList[i].MeasurementAlarmLevel.LevelName, BLShared.CurrentUICulture), new object[0]);
                }
                CurrentMFLFullMeasureView.SoftID = MFLMeasureList[i].Sensor.SoftID;
                CurrentMFLFullMeasureView.SensorName = MFLMeasureList[i].Sensor.SensorName;
                CurrentMFLFullMeasureView.IsMannual = MFLMeasureList[i].IsManuallyEntered;
                // The timestamp is split into two columns: PCCulture's short date pattern ("d")
                // goes here and its short time pattern ("t") goes on the next line. The date and
                // the time can be sorted or shown apart, but they come from one value.
                CurrentMFLFullMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", MFLMeasureList[i].MeasuredDateTime);
                CurrentMFLFullMeasureView.MeasurementTime = string.Format(BLShared.PCCulture, "{0:t}", MFLMeasureList[i].MeasuredDateTime);
                // The prime value is nullable and stays unset when null. Otherwise it is rounded
                // to two places and formatted in CurrentCulture: 12.3456 becomes "12.35", or
                // "12,35" under a comma-decimal culture. Math.Round's default midpoint rule is
                // round-to-even.
                if (MFLMeasureList[i].MeasuredPrimeValue != null)
                    CurrentMFLFullMeasureView.MeasuredPrimeValue = Math.Round((double)(MFLMeasureList[i].MeasuredPrimeValue), 2).ToString(BLShared.CurrentCulture);
                CurrentMFLFullMeasureView.SensorSerial = MFLMeasureList[i].SensorSerial;
                CurrentMFLFullMeasureView.InstrumentSerial = MFLMeasureList[i].InstrumentSerial;
                // DateTime.MinValue means "no value" here. The view field is then left unset, so
                // the grid shows a blank instead of the minimum date. The instrument timestamp
                // below follows the same rule.
                if (MFLMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    CurrentMFLFullMeasureView.SensorLCDateTime = MFLMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);
                if (MFLMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    CurrentMFLFullMeasureView.InstrumentLCDateTime = MFLMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);
                // Operator must be non-null for every record; there is no fallback name.
                CurrentMFLFullMeasureView.OperatorName = MFLMeasureList[i].Operator.OperatorName;
                MFLFullMeasureViewList.Add(CurrentMFLFullMeasureView);
            }
            return MFLFullMeasureViewList;
        }

        /// <summary>
        /// Same mapping as the MFL builder, with one difference: the prime value is first converted
        /// from stored units to the configured display unit, and only then rounded. For example, a
        /// stored 25 with a Fahrenheit setting becomes 77 and shows as "77".
        /// </summary>
        private static List<TemperatureFullMeasureView> GetTemperatureFullMeasureViews(List<TemperatureMeasurement> TemperatureMeasureList)
        {
            List<TemperatureFullMeasureView> TemperatureFullMeasureViewList = new List<TemperatureFullMeasureView>();
            for (int i = 0; i < TemperatureMeasureList.Count; i++)
            {
                TemperatureFullMeasureView CurrentTemperatureFullMeasureView = new TemperatureFullMeasureView();
                CurrentTemperatureFullMeasureView.MeasurementID = TemperatureMeasureList[i].MeasurementID;
                CurrentTemperatureFullMeasureView.CategoryID = TemperatureMeasureList[i].CategoryID;
                //Show measurement icon based on the alarm level.
                if (TemperatureMeasureList[i].MeasurementAlarmLevel != null)
                {
                    CurrentTemperatureFullMeasureView.AlarmIcon = TemperatureMeasureList[i].MeasurementAlarmLevel.LevelColor.ColorIcon.SystemImage;
                    CurrentTemperatureFullMeasureView.AlarmLevelName = string.Format(_ResManagerAlarmStrings.
                        GetString(TemperatureMeasureList[i].MeasurementAlarmLevel.LevelName, BLShared.CurrentUICulture), new object[0]);
                }
                CurrentTemperatureFullMeasureView.SoftID = TemperatureMeasureList[i].Sensor.SoftID;
                CurrentTemperatureFullMeasureView.SensorName = TemperatureMeasureList[i].Sensor.SensorName;
                CurrentTemperatureFullMeasureView.IsMannual = TemperatureMeasureList[i].IsManuallyEntered;
                CurrentTemperatureFullMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", TemperatureMeasureList[i].MeasuredDateTime);
                CurrentTemperatureFullMeasureView.MeasurementTime = string.Format(BLShared.PCCulture, "{0:t}", TemperatureMeasureList[i].MeasuredDateTime);
                // The conversion runs with InsertToDB false, meaning the display direction. It
                // reads the system setting again for each record, so a long list costs one
                // settings lookup per row.
                if (TemperatureMeasureList[i].MeasuredPrimeValue != null)
                    CurrentTemperatureFullMeasureView.MeasuredPrimeValue = Math.Round(ConvertTemperatureValue((double)(TemperatureMeasureList[i].MeasuredPrimeValue), false), 2).ToString(BLShared.CurrentCulture);
                // Emissivity is rounded to two places but not unit-converted; null leaves the
                // field unset.
                if (TemperatureMeasureList[i].Emissivity != null)
                    CurrentTemperatureFullMeasureView.Emissivity = Math.Round((double)(TemperatureMeasureList[i].Emissivity), 2).ToString(BLShared.CurrentCulture);
                CurrentTemperatureFullMeasureView.SensorSerial = TemperatureMeasureList[i].SensorSerial;
                CurrentTemperatureFullMeasureView.InstrumentSerial = TemperatureMeasureList[i].InstrumentSerial;
                if (TemperatureMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    CurrentTemperatureFullMeasureView.SensorLCDateTime = TemperatureMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);
                if (TemperatureMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    CurrentTemperatureFullMeasureView.InstrumentLCDateTime = TemperatureMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);
                CurrentTemperatureFullMeasureView.OperatorName = TemperatureMeasureList[i].Operator.OperatorName;
                TemperatureFullMeasureViewList.Add(CurrentTemperatureFullMeasureView);
            }
            return TemperatureFullMeasureViewList;
        }

        /// <summary>
        /// Humidity rows: the prime value and the dew point both go through the display-direction
        /// temperature conversion, while relative humidity is only rounded. A Fahrenheit setting
        /// therefore changes the first two columns and leaves relative humidity as stored.
        /// </summary>
        private static List<HumidityFullMeasureView> GetHumidityFullMeasureViews(List<HumidityMeasurement> HumidityMeasureList)
        {
            List<HumidityFullMeasureView> HumidityFullMeasureViewList = new List<HumidityFullMeasureView>();
            for (int i = 0; i < HumidityMeasureList.Count; i++)
            {
                HumidityFullMeasureView CurrentHumidityFullMeasureView = new HumidityFullMeasureView();
                CurrentHumidityFullMeasureView.MeasurementID = HumidityMeasureList[i].MeasurementID;
                CurrentHumidityFullMeasureView.CategoryID = HumidityMeasureList[i].CategoryID;
                //Show measurement icon based on the alarm level.
                if (HumidityMeasureList[i].MeasurementAlarmLevel != null)
                {
                    CurrentHumidityFullMeasureView.AlarmIcon = HumidityMeasureList[i].MeasurementAlarmLevel.LevelColor.ColorIcon.SystemImage;
                    CurrentHumidityFullMeasureView.AlarmLevelName = string.Format(_ResManagerAlarmStrings.
                        GetString(HumidityMeasureList[i].MeasurementAlarmLevel.LevelName, BLShared.CurrentUICulture), new object[0]);
                }
                CurrentHumidityFullMeasureView.SoftID = HumidityMeasureList[i].Sensor.SoftID;
                CurrentHumidityFullMeasureView.SensorName = HumidityMeasureList[i].Sensor.SensorName;
                CurrentHumidityFullMeasureView.IsMannual = HumidityMeasureList[i].IsManuallyEntered;
                CurrentHumidityFullMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", HumidityMeasureList[i].MeasuredDateTime);
                CurrentHumidityFullMeasureView.MeasurementTime = string.Format(BLShared.PCCulture, "{0:t}", HumidityMeasureList[i].MeasuredDateTime);
                if (HumidityMeasureList[i].MeasuredPrimeValue != null)
                    CurrentHumidityFullMeasureView.MeasuredPrimeValue = Math.Round(ConvertTemperatureValue((double)(HumidityMeasureList[i].MeasuredPrimeValue), false), 2).ToString(BLShared.CurrentCulture);
                // The dew point follows the same convert-then-round path as the prime value, so
                // the two always show in the same unit.
                if (HumidityMeasureList[i].DewPointValue != null)
                    CurrentHumidityFullMeasureView.DewPointValue = Math.Round(ConvertTemperatureValue((double)(HumidityMeasureList[i].DewPointValue), false), 2).ToString(BLShared.CurrentCulture);
                if (HumidityMeasureList[i].MeasuredRelativeHumidityValue != null)
                    CurrentHumidityFullMeasureView.MeasuredRelativeHumidityValue = Math.Round((double)(HumidityMeasureList[i].MeasuredRelativeHumidityValue), 2).ToString(BLShared.CurrentCulture);
                CurrentHumidityFullMeasureView.SensorSerial = HumidityMeasureList[i].SensorSerial;
                CurrentHumidityFullMeasureView.InstrumentSerial = HumidityMeasureList[i].InstrumentSerial;
                if (HumidityMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    CurrentHumidityFullMeasureView.SensorLCDateTime = HumidityMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);
                if (HumidityMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    CurrentHumidityFullMeasureView.InstrumentLCDateTime = HumidityMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);
                CurrentHumidityFullMeasureView.OperatorName = HumidityMeasureList[i].Operator.OperatorName;
                HumidityFullMeasureViewList.Add(CurrentHumidityFullMeasureView);
            }
            return HumidityFullMeasureViewList;
        }



        /// <summary>
        /// Builds extended measurement rows. These have no alarm columns; they carry wave file
        /// details and the sensor's sensitivity and frequency values. Sensor and Operator must be
        /// present on each record.
        /// </summary>
        private static List<ExtMeasureView> GetExtendedMeasureViews(List<ExtendedMeasurement> ExtendedMeasureList)
        {
            List<ExtMeasureView> ExtendedMeasureViewList = new List<ExtMeasureView>();
            for (int i = 0; i < ExtendedMeasureList.Count; i++)
            {
                ExtMeasureView CurrentExtAcousticMeasureView = new ExtMeasureView();
                CurrentExtAcousticMeasureView.MeasurementID = ExtendedMeasureList[i].MeasurementID;
                CurrentExtAcousticMeasureView.CategoryID = ExtendedMeasureList[i].CategoryID;
                CurrentExtAcousticMeasureView.SoftID = ExtendedMeasureList[i].Sensor.SoftID;
                CurrentExtAcousticMeasureView.SensorName = ExtendedMeasureList[i].Sensor.SensorName;
                CurrentExtAcousticMeasureView.IsMannual = ExtendedMeasureList[i].IsManuallyEntered;
                CurrentExtAcousticMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", ExtendedMeasureList[i].MeasuredDateTime);
                CurrentExtAcousticMeasureView.MeasurementTime = string.Format(BLShared.PCCulture, "{0:t}", ExtendedMeasureList[i].MeasuredDateTime);
                // Without an attached wave file, length, file name, sample count, rate and bit
                // depth all keep their defaults.
                if (ExtendedMeasureList[i].AttachedWaveFile != null)
                {
                    // Despite its name, this value is the byte rate per second: SampleRate *
                    // BitsPerSample / 8. Dividing the data size in bytes (samples * bytes per
                    // sample) by it gives the duration. Example: 44100 Hz, 16 bits, 88200 samples
                    // gives 88200 bytes/s and 176400 bytes, so 2.00 seconds. The divisor is a
                    // double, so a zero rate gives Infinity or NaN rather than an exception.
                    var BytePerSample = Convert.ToDouble(ExtendedMeasureList[i].AttachedWaveFile.SampleRate * ExtendedMeasureList[i].AttachedWaveFile.BitsPerSample/8);
                    CurrentExtAcousticMeasureView.LengthInSeconds = Math.Round(Convert.ToDouble((ExtendedMeasureList[i].AttachedWaveFile.NumberOfSamples * (ExtendedMeasureList[i].AttachedWaveFile.BitsPerSample / 8)) / BytePerSample), 2);
                    CurrentExtAcousticMeasureView.WaveFileName = ExtendedMeasureList[i].AttachedWaveFile.WaveFileName;
                    CurrentExtAcousticMeasureView.NoOfSamples = ExtendedMeasureList[i].AttachedWaveFile.NumberOfSamples;
                    CurrentExtAcousticMeasureView.SampleRate = ExtendedMeasureList[i].AttachedWaveFile.SampleRate;
                    CurrentExtAcousticMeasureView.BitsPerSample = ExtendedMeasureList[i].AttachedWaveFile.BitsPerSample;
                }
                CurrentExtAcousticMeasureView.SensorSerial = ExtendedMeasureList[i].SensorSerial;
                CurrentExtAcousticMeasureView.InstrumentSerial = ExtendedMeasureList[i].InstrumentSerial;
                // Sensitivity, resonant frequency and mixer frequency are copied unformatted,
                // unlike the rounded strings in the other builders.
                CurrentExtAcousticMeasureView.Sensitivity = ExtendedMeasureList[i].Sensitivity;
                CurrentExtAcousticMeasureView.ResonantFrequency = ExtendedMeasureList[i].ResonantFrequency;
                CurrentExtAcousticMeasureView.MixerFrequency = ExtendedMeasureList[i].MixerFrequency;
                if (ExtendedMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    CurrentExtAcousticMeasureView.SensorLCDateTime = ExtendedMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);
                if (ExtendedMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    CurrentExtAcousticMeasureView.InstrumentLCDateTime = ExtendedMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);
                CurrentExtAcousticMeasureView.OperatorName = ExtendedMeasureList[i].Operator.OperatorName;
                ExtendedMeasureViewList.Add(CurrentExtAcousticMeasureView);
            }
            return ExtendedMeasureViewList;
        }

        /// <summary>
        /// Same shape as the extended builder, but for dynamic accelerometer records. Length in
        /// seconds comes from the same byte-rate calculation, so a 16-bit file of 88200 samples at
        /// 44100 Hz also shows 2.
        /// </summary>
        private static List<AcceleroDynamicMeasureView> GetAcceleroDynamicMeasureViews(List<AcceleroDynamicMeasurement> AcceleroDynamicMeasureList)
        {
            List<AcceleroDynamicMeasureView> AcceleroDynamicMeasureViewList = new List<AcceleroDynamicMeasureView>();
            for (int i = 0; i < AcceleroDynamicMeasureList.Count; i++)
            {
                AcceleroDynamicMeasureView CurrentAcceleroDynamicMeasureView = new AcceleroDynamicMeasureView();
                CurrentAcceleroDynamicMeasureView.MeasurementID = AcceleroDynamicMeasureList[i].MeasurementID;
                CurrentAcceleroDynamicMeasureView.CategoryID = AcceleroDynamicMeasureList[i].CategoryID;
                CurrentAcceleroDynamicMeasureView.SoftID = AcceleroDynamicMeasureList[i].Sensor.SoftID;
                CurrentAcceleroDynamicMeasureView.SensorName = AcceleroDynamicMeasureList[i].Sensor.SensorName;
                CurrentAcceleroDynamicMeasureView.IsMannual = AcceleroDynamicMeasureList[i].IsManuallyEntered;
                CurrentAcceleroDynamicMeasureView.MeasurementDate = string.Format(BLShared.PCCulture, "{0:d}", AcceleroDynamicMeasureList[i].MeasuredDateTime);
                CurrentAcceleroDynamicMeasureView.MeasurementTime = string.Format(BLShared.PCCulture, "{0:t}", AcceleroDynamicMeasureList[i].MeasuredDateTime);
                if (AcceleroDynamicMeasureList[i].AttachedWaveFile != null)
                {
                    // Bytes per second of audio, as in the extended builder; the next line divides
                    // total data bytes by it to get seconds.
                    double BytePerSample = Convert.ToDouble(AcceleroDynamicMeasureList[i].AttachedWaveFile.SampleRate * AcceleroDynamicMeasureList[i].AttachedWaveFile.BitsPerSample / 8);
                    CurrentAcceleroDynamicMeasureView.LengthInSeconds = Math.Round(Convert.ToDouble((AcceleroDynamicMeasureList[i].AttachedWaveFile.NumberOfSamples * (AcceleroDynamicMeasureList[i].AttachedWaveFile.BitsPerSample / 8)) / BytePerSample), 2);
                    CurrentAcceleroDynamicMeasureView.WaveFileName = AcceleroDynamicMeasureList[i].AttachedWaveFile.WaveFileName;
                    CurrentAcceleroDynamicMeasureView.NoOfSamples = AcceleroDynamicMeasureList[i].AttachedWaveFile.NumberOfSamples;
                    CurrentAcceleroDynamicMeasureView.SampleRate = AcceleroDynamicMeasureList[i].AttachedWaveFile.SampleRate;
                    CurrentAcceleroDynamicMeasureView.BitsPerSample = AcceleroDynamicMeasureList[i].AttachedWaveFile.BitsPerSample;
                }
                CurrentAcceleroDynamicMeasureView.SensorSerial = AcceleroDynamicMeasureList[i].SensorSerial;
                CurrentAcceleroDynamicMeasureView.InstrumentSerial = AcceleroDynamicMeasureList[i].InstrumentSerial;
                CurrentAcceleroDynamicMeasureView.Sensitivity = AcceleroDynamicMeasureList[i].Sensitivity;
                CurrentAcceleroDynamicMeasureView.ResonantFrequency = AcceleroDynamicMeasureList[i].ResonantFrequency;
                CurrentAcceleroDynamicMeasureView.MixerFrequency = AcceleroDynamicMeasureList[i].MixerFrequency;
                if (AcceleroDynamicMeasureList[i].SensorLCDateTime != DateTime.MinValue)
                    CurrentAcceleroDynamicMeasureView.SensorLCDateTime = AcceleroDynamicMeasureList[i].SensorLCDateTime.ToString(BLShared.CurrentCulture);
                if (AcceleroDynamicMeasureList[i].InstrumentLCDateTime != DateTime.MinValue)
                    CurrentAcceleroDynamicMeasureView.InstrumentLCDateTime = AcceleroDynamicMeasureList[i].InstrumentLCDateTime.ToString(BLShared.CurrentCulture);
                CurrentAcceleroDynamicMeasureView.OperatorName = AcceleroDynamicMeasureList[i].Operator.OperatorName;
                AcceleroDynamicMeasureViewList.Add(CurrentAcceleroDynamicMeasureView);
            }
            return AcceleroDynamicMeasureViewList;
        }


        /// <summary>
        /// Returns up to NoOfMeasurements of the newest measurements across categories under
        /// ParentID. An empty SoftIDs list means all categories of the parent; otherwise only
        /// categories matching those soft IDs. Any failure, including in the node lookup, is
        /// rethrown as an SDTException carrying only the original message.
        /// </summary>
        private List<MeasurementBase> GetLastMeasurements(int ParentID, List<string> SoftIDs, int NoOfMeasurements)
        {
            try
            {
                var strSQL = String.Empty;
                var MeasurementBaseList = new List<MeasurementBase>();
                var CategoryList = new List<CategoryView>();
                if (SoftIDs.Count > 0)
                {
                    CategoryList = NodeBusinessLogic.RetrieveCategoriesBySoftIDs(ParentID, SoftIDs);
                }
                else
                {
                    CategoryList = NodeBusinessLogic.RetrieveCategories(ParentID);
                }
                // This tail is added to every per-category query, so each category returns at most
                // N rows, newest first. With 3 categories and N = 5, up to 15 rows are fetched,
                // and the merge below keeps 5. The value is an int, so only a number reaches the
                // SQL text.
                strSQL = " order by mes_datetime desc limit " + NoOfMeasurements.ToString();
                for (int i = 0; i < CategoryList.Count; i++)
                {
                    // Each category is queried on its own, so the limit applies per category and
                    // one busy category cannot crowd out the others before the merge.
                    var CategoryIDList = new List<string>();
                    // NodeID is passed through Convert.ToInt32, so a node ID that cannot convert
                    // throws, which is then wrapped by the catch below.
                    CategoryIDList.Add(Convert.ToInt32(CategoryList[i].NodeID).ToString());
                    // CategorySensor must be non-null. Sensor groups without a case here add
                    // nothing, so their categories are silently left out of the result.
                    switch (CategoryList[i].CategorySensor.SensorGroupType)
                    {
                        case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                            var CurUltSoundBasicMeasureList = _DataAccess.GetUltrasoundBasicMeasurements(CategoryIDList.ToArray(), true, false, false, strSQL);
                            for (int j = 0; j < CurUltSoundBasicMeasureList.Count; j++)
                                MeasurementBaseList.Add(CurUltSoundBasicMeasureList[j]);
                            break;
                        case SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                            var CurAcousticBasicMeasureList = _DataAccess.GetAcousticBasicMeasurements(CategoryIDList.ToArray(), true, false, false, strSQL);
                            for (int j = 0; j < CurAcousticBasicMeasureList.Count; j++)
                                MeasurementBaseList.Add(CurAcousticBasicMeasureList[j]);
                            break;
                        case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                            var CurAccelStaticMeasureList = _DataAccess.GetAcceleroStaticMeasurements(CategoryIDList.ToArray(), true, false, false, strSQL);
                            for (int j = 0; j < CurAccelStaticMeasureList.Count; j++)
                                MeasurementBaseList.Add(CurAccelStaticMeasureList[j]);
                            break;
                        case SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                            var CurrentHumidityMeasureList = _DataAccess.GetHumidityMeasurements(CategoryIDList.ToArray(), true, false, false, strSQL);
                            for (int j = 0; j < CurrentHumidityMeasureList.Count; j++)
                                MeasurementBaseList.Add(CurrentHumidityMeasureList[j]);
                            break;
                        case SensorBusinessLogic.SensorGroups.RPM:
                            var CurRPMMeasureList = _DataAccess.GetRPMMeasurements(CategoryIDList.ToArray(), true, false, false, strSQL);
                            for (int j = 0; j < CurRPMMeasureList.Count; j++)
                                MeasurementBaseList.Add(CurRPMMeasureList[j]);
                            break;
                        case SensorBusinessLogic.SensorGroups.Tempreture:
                            var CurrentTemperatureMeasureList = _DataAccess.GetTemperatureMeasurements(CategoryIDList.ToArray(), true, false, false, strSQL);
                            for (int j = 0; j < CurrentTemperatureMeasureList.Count; j++)
                                MeasurementBaseList.Add(CurrentTemperatureMeasureList[j]);
                            break;
                        case SensorBusinessLogic.SensorGroups.MassFlow:
                            var CurMFLMeasureList = _DataAccess.GetMFLMeasurements(CategoryIDList.ToArray(), true, false, false, strSQL);
                            for (int j = 0; j < CurMFLMeasureList.Count; j++)
                                MeasurementBaseList.Add(CurMFLMeasureList[j]);
                            break;
                    }
                }

                // Now sort them and pick the top NoOfMeasurements for report
                var LastNMeasurements = new List<MeasurementBase>();
                // OrderByDescending is a stable sort, so measurements with equal timestamps keep
                // the order of category queries. It is deferred and runs once, when the foreach
                // enumerates it.
                var SortedList = MeasurementBaseList.OrderByDescending(M => M.MeasuredDateTime);
                int Count = 0;
                foreach (var mes in SortedList)
                {
                    // This stops once N items are taken, like Take(N). For N of zero or less, the
                    // check is true at once, so the result is an empty list whatever the queries
                    // returned.
                    if (Count >= NoOfMeasurements)
                        break;
                    LastNMeasurements.Add(mes);
                    Count++;
                }
                // And return the top NoOfMeasurements
                return LastNMeasurements;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementDataAccess", "GetLastMeasurements(int ParentID, List<string> SoftIds, int NoOfMeasurements)");
            }
        }

        /// <summary>
        /// Converts a measurement's prime value in place, in the direction chosen by InsertToDB; a
        /// null value is left untouched. Other fields, such as a humidity dew point, are not
        /// converted here.
        /// </summary>
        private static void ConvertTemperatureValue(MeasurementBase CurrentMeasurement, bool InsertToDB)
        {
            try
            {
                if (CurrentMeasurement.MeasuredPrimeValue.HasValue)
                {
                    CurrentMeasurement.MeasuredPrimeValue = ConvertTemperatureValue(Convert.ToDouble(CurrentMeasurement.MeasuredPrimeValue), InsertToDB);
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementBusinessLogic", "ConvertTemperatureValue(MeasurementBase CurrentMeasurement)");
            }
        }

        /// <summary>
        /// Converts one temperature between the stored unit and the configured unit. It builds a
        /// new SysConfigBusinessLogic and reads the TemperatureUnit default on every call. Only a
        /// Fahrenheit setting changes the value; an empty setting or any other unit returns the
        /// input as is.
        /// </summary>
        public static double ConvertTemperatureValue(double Temperature, bool InsertToDB)
        {
            try
            {
                var SysConfigLogic = new SysConfigBusinessLogic();
                double ReturnTemp = Temperature;
                var TempUnitSetting = SysConfigLogic.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit);
                if (TempUnitSetting != string.Empty)
                {
                    // The setting is stored as the enum's integer value; a non-numeric string
                    // throws here and is rethrown as SDTException.
                    var SensorTempUnit = (SensorBusinessLogic.TemparetureUnits)Convert.ToInt32(TempUnitSetting);
                    //Check temperature unit
                    if (InsertToDB && SensorTempUnit == SensorBusinessLogic.TemparetureUnits.Fahrenheit)
                    {
                        // InsertToDB true converts Fahrenheit input to Celsius before saving, so
                        // the stored value does not depend on the setting. Example: 212 becomes
                        // 100.
                        ReturnTemp = BLShared.ConvertFahrenheitToCelcius(Temperature);
                    }
                    else if (!InsertToDB && SensorTempUnit == SensorBusinessLogic.TemparetureUnits.Fahrenheit)
                    {
                        // InsertToDB false is the display direction, Celsius to Fahrenheit: a
                        // stored 100 becomes 212. The view builders always call this with false.
                        ReturnTemp = BLShared.ConvertCelciusToFahrenheit(Temperature);
                    }
                }
                return ReturnTemp;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "MeasurementBusinessLogic", "ConvertTemperatureValue(MeasurementBase CurrentMeasurement)");
            }
        }
        #endregion
    }
}
