/*
 * Each test gets its own program schema, makes one point through NewPoint, saves readings built by
 * Reading and reads them back in another form: converted for display, reduced to a maximum,
 * replaced on restore, compressed, or marked with an alarm level. Readings are timed in hours
 * after the fixed Day, so their order follows the Hour argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Node;
using UltraWave_Suite.Operator;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.SystemImage;
using UltraWave_Suite.Views.Measurement;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.Measurement
{
    /// <summary>
    /// Readings of measurement points stored on a schema made by the program's set-up and read
    /// back through MeasurementBusinessLogic.
    /// </summary>
    public class MeasurementTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 1, 8, 0, 0);

        /// <summary>
        /// A database with one machine holding one point of the sensor; returns the point's ID
        /// and the database's.
        /// </summary>
        internal static int NewPoint(string SoftID, out int DatabaseID)
        {
            NodeBusinessLogic nodes = new NodeBusinessLogic();
            DatabaseNode database = nodes.SaveAndRetrieveDatabase("Plant", null);
            TreeNode machine = nodes.SaveAndRetrieveTreeNode(database.NodeID.Value, "Pump", string.Empty, new List<SysImage>(), null);
            DatabaseID = database.NodeID.Value;
            return nodes.SaveAndRetrieveCategory("Bearing", machine.NodeID.Value, SoftID, null, null, null, null, null, null, null, null, null, null, 0).NodeID.Value;
        }

        /// <summary>
        /// Builds an unsaved reading for the point with the sensor of the soft ID and the default
        /// operator, timed Hour hours after Day.
        /// </summary>
        internal static T Reading<T>(int CategoryID, string SoftID, int Hour, double Value) where T : MeasurementBase, new()
        {
            T reading = new T();
            reading.CategoryID = CategoryID;
            reading.Sensor = new SensorBusinessLogic().RetrieveSensor(SoftID);
            reading.Operator = new OperatorBusinessLogic().RetrieveDefaultOperator();
            reading.MeasuredDateTime = Day.AddHours(Hour);
            reading.MeasuredPrimeValue = Value;
            return reading;
        }

        [Fact]
        public void ReadingsComeBackInTheUsersTemperatureUnit()
        {
            TestDatabase.UseProgramSchema("measure_units");
            int database;
            int point = NewPoint("0x0902", out database);
            MeasurementBusinessLogic logic = new MeasurementBusinessLogic(point);
            logic.SaveMeasurement(Reading<TemperatureMeasurement>(point, "0x0902", 0, 100));
            logic.SaveMeasurement(Reading<TemperatureMeasurement>(point, "0x0902", 1, 20));
            new SysConfigBusinessLogic().UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, ((int)SensorBusinessLogic.TemparetureUnits.Fahrenheit).ToString());

            // Views are reset after the unit changes; the values below are expected in Fahrenheit.
            MeasurementBusinessLogic.ResetMeasurementViews();
            BasicMeasureView row = MeasurementBusinessLogic.RetrieveMeasurementViews(new string[] { point.ToString() })[0];

            Assert.Equal(point, row.CategoryID);
            // The row shows the newest reading, 20 converted to 68 (20 × 9/5 + 32); the full list
            // keeps saved order with 100 shown as 212.
            Assert.Equal("68", row.MeasuredPrimeValue);
            Assert.Equal(new[] { "212", "68" }, row.TemperatureFullMeasureViewList.ConvertAll(v => v.MeasuredPrimeValue).ToArray());
            // The stored reading stays at 100; only the views are converted.
            Assert.Equal(100, logic.RetrieveTemperatureMeasurements()[0].MeasuredPrimeValue);
        }

        [Fact]
        public void MaximumOverTheNewestReadings()
        {
            TestDatabase.UseProgramSchema("measure_maximum");
            int database;
            int point = NewPoint("0x0201", out database);
            MeasurementBusinessLogic logic = new MeasurementBusinessLogic(point);
            // Four readings one hour apart at hours 0 to 3, the last being 9.
            double[] values = { 10, 20, 12, 9 };
            for (int i = 0; i < values.Length; i++)
                logic.SaveMeasurement(Reading<BasicMeasurement>(point, "0x0201", i, values[i]));

            // All readings fall within one day, so the results follow the count of newest
            // readings: 5 covers all four and gives 20, 2 covers 12 and 9 and gives 12, null
            // covers everything and gives 20.
            Assert.Equal(20, logic.RetrieveMaximumMeasurementValue(AlarmBusinessLogic.FieldsOnTrigger.USRMS, DaysToConsider: 5));
            Assert.Equal(12, logic.RetrieveMaximumMeasurementValue(AlarmBusinessLogic.FieldsOnTrigger.USRMS, DaysToConsider: 2));
            Assert.Equal(20, logic.RetrieveMaximumMeasurementValue(AlarmBusinessLogic.FieldsOnTrigger.USRMS, DaysToConsider: null));
            // The newest reading is 9, so the one before it is 12.
            Assert.Equal(12, logic.RetrieveOneBeforeLastMeasurementValue(AlarmBusinessLogic.FieldsOnTrigger.USRMS));

            // The tree's bulk load gives the same answer from its rows.
            List<DataRow> rows = new MeasurementBusinessLogic().GetAllUSStaticReadingsNeededForAlarmLevel(database);
            // Maps each column name the method reads to its index in the bulk-loaded rows; those
            // rows cover the whole database, yet the result must match the point's own maximum of
            // 20.
            Hashtable columns = new Hashtable { { "node_id", 1 }, { "mes_datetime", 10 }, { "mes_rms", 4 } };
            Assert.Equal(20, logic.RetrieveMaximumMeasurementValue(rows, columns, AlarmBusinessLogic.FieldsOnTrigger.USRMS, 5));
        }

        [Fact]
        public void RestoringAStoredReadingReplacesItOnlyWhenAsked()
        {
            TestDatabase.UseProgramSchema("measure_restore");
            int database;
            int point = NewPoint("0x0201", out database);
            MeasurementBusinessLogic logic = new MeasurementBusinessLogic(point);
            logic.SaveMeasurement(Reading<BasicMeasurement>(point, "0x0201", 0, 10));

            // Same point and same time as the stored reading; without the replace flag the restore
            // reports false and the old value 10 stays.
            Assert.False(logic.RestoreMeasurement(Reading<BasicMeasurement>(point, "0x0201", 0, 30), false));
            Assert.Equal(10, logic.RetrieveUltrasoundBasicMeasurements(true, false)[0].MeasuredPrimeValue);
            // With the flag it reports true and the single stored reading now holds 30, with no
            // second row added.
            Assert.True(logic.RestoreMeasurement(Reading<BasicMeasurement>(point, "0x0201", 0, 30), true));
            List<BasicMeasurement> stored = logic.RetrieveUltrasoundBasicMeasurements(true, false);
            Assert.Single(stored);
            Assert.Equal(30, stored[0].MeasuredPrimeValue);
        }

        [Fact]
        public void StoredRecordingsAreCompressedAndLoadBackUnchanged()
        {
            TestDatabase.UseProgramSchema("measure_wave");
            int database;
            int point = NewPoint("0x0E01", out database);
            MeasurementBusinessLogic logic = new MeasurementBusinessLogic(point);
            // 5000 samples at 4000 Hz of a 100 Hz sine, 1.25 seconds of sound.
            byte[] wav = WaveFileTests.SineWave(100, 4000, 5000);
            AcceleroDynamicMeasurement reading = Reading<AcceleroDynamicMeasurement>(point, "0x0E01", 0, 1.5);
            reading.AttachedWaveFile = new WaveFile(wav, "rec.wav", point);
            int id = logic.SaveMeasurement(reading).Value;

            // WorkerReportsProgress is on, since a BackgroundWorker that does not allow it throws
            // when ReportProgress is called.
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            logic.CompressExistingWaveFiles(worker);

            // A fresh logic object reads the recording back; it must hold FLAC data, decode to the
            // exact original bytes and keep its file name.
            WaveFile loaded = new MeasurementBusinessLogic(point).RetrieveMeasurementWaveFile(id);
            Assert.NotNull(loaded.FlacData);
            Assert.Equal(wav, loaded.WaveData);
            Assert.Equal("rec.wav", logic.RetrieveAcceleroDynamicMeasurements()[0].AttachedWaveFile.WaveFileName);
        }
        [Fact]
        public void AReadingInTheGridShowsTheLevelOfTheAlarmItReaches()
        {
            TestDatabase.UseProgramSchema("measure_alarm");
            int database;
            int point = NewPoint("0x0201", out database);
            AlarmDataAccess alarms = new AlarmDataAccess();
            UltraWave_Suite.Alarm.Alarm alarm = new UltraWave_Suite.Alarm.Alarm { AlarmName = "Loud", TriggerField = AlarmBusinessLogic.FieldsOnTrigger.USRMS, AlarmSensor = new SensorBusinessLogic().RetrieveSensor("0x0201") };
            alarm.AbsoluteModeAlarm = new AbsoluteModeAlarm();
            // One absolute level with threshold 60 on the USRMS field, valid on a single reading.
            alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(new AbsoluteLevel { AbsoluteAlarmLevel = alarms.GetAlarmLevel(5), ThresholdValue = 60, ValidOn = AlarmBusinessLogic.ValidOn.One });
            Assert.True(alarms.SaveAlarm(alarm));
            Assert.True(alarms.AttachAlarm(point, alarm.AlarmID.Value));
            MeasurementBusinessLogic logic = new MeasurementBusinessLogic(point);
            logic.SaveMeasurement(Reading<BasicMeasurement>(point, "0x0201", 0, 50));
            // 50 stays under 60 and 70 passes it, so only the second reading reaches the alarm's
            // level.
            logic.SaveMeasurement(Reading<BasicMeasurement>(point, "0x0201", 1, 70));

            MeasurementBusinessLogic.ResetMeasurementViews();
            BasicMeasureView row = MeasurementBusinessLogic.RetrieveMeasurementViews(new string[] { point.ToString() })[0];

            // The row takes its level from the newest reading, 70; the full list shows both in
            // saved order.
            Assert.Equal("Danger", row.AlarmLevelName);
            Assert.Equal(new[] { "Normal", "Danger" }, row.BasicFullMeasureViewList.ConvertAll(v => v.AlarmLevelName).ToArray());
        }
    }
}
