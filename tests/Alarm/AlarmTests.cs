/*
 * Checks the alarm business logic against a fresh program schema per test: saving alarms with
 * their safe, absolute and relative modes, attaching and detaching them, storing temperature
 * values in Celsius, the level a point gets from its readings, and the per-level counts of fired
 * alarms. Each test first calls TestDatabase.UseProgramSchema, then builds points with NewPoints,
 * whose GUID-named databases let several be made in one schema. NewAlarm and Threshold build
 * alarms in memory. LevelOf saves readings, then saves and attaches the alarm, reads the point's
 * level and detaches the alarm again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Node;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.Views.Alarm;
using Suite.Tests.Support;
using Xunit;
using MeasurementTests = Suite.Tests.Measurement.MeasurementTests;

namespace Suite.Tests.Alarm
{
    /// <summary>
    /// Alarms on a schema made by the program's set-up: stored, attached to points, and the
    /// level each mode gives a point from its readings.
    /// </summary>
    public class AlarmTests
    {
        /// <summary>
        /// Each test has a schema of its own, whose IDs start again at 1: the alarm cache is
        /// cleared, as the main window does on a schema switch.
        /// </summary>
        public AlarmTests()
        {
            // AlarmList is static and so shared by every test in the process; xUnit builds a new
            // instance for each test, so this clear runs before every one of them.
            AlarmBusinessLogic.AlarmList.Clear();
        }

        /// <summary>
        /// Every alarm made here triggers on USRMS from sensor 0x0201, the sensor NewPoints gives
        /// each point; tests that need another field or sensor overwrite both afterwards.
        /// </summary>
        private static UltraWave_Suite.Alarm.Alarm NewAlarm(string Name)
        {
            UltraWave_Suite.Alarm.Alarm alarm = new UltraWave_Suite.Alarm.Alarm();
            alarm.AlarmName = Name;
            alarm.TriggerField = AlarmBusinessLogic.FieldsOnTrigger.USRMS;
            alarm.AlarmSensor = new SensorBusinessLogic().RetrieveSensor("0x0201");
            return alarm;
        }

        /// <summary>
        /// ValidOn sets how many of the newest readings the threshold is checked over, as the two
        /// cases in AbsoluteModeTakesTheHighestThresholdPassed show with One and Five.
        /// </summary>
        private static AbsoluteLevel Threshold(AlarmBusinessLogic.AlarmLevels Level, double Value, AlarmBusinessLogic.ValidOn ValidOn)
        {
            return new AbsoluteLevel { AbsoluteAlarmLevel = new AlarmBusinessLogic().RetrieveAlarmLevel(Level), ThresholdValue = Value, ValidOn = ValidOn };
        }

        /// <summary>
        /// A database with one machine per point, each point with the ultrasound sensor 0x0201.
        /// </summary>
        private static int[] NewPoints(int Count)
        {
            NodeBusinessLogic nodes = new NodeBusinessLogic();
            // The GUID suffix keeps database names apart when one test calls this more than once
            // in the same schema, as happens through each LevelOf call.
            DatabaseNode database = nodes.SaveAndRetrieveDatabase("Plant " + System.Guid.NewGuid().ToString("N").Substring(0, 8), null);
            int[] points = new int[Count];
            for (int i = 0; i < Count; i++)
            {
                TreeNode machine = nodes.SaveAndRetrieveTreeNode(database.NodeID.Value, "Pump " + i, string.Empty, new List<UltraWave_Suite.SystemImage.SysImage>(), null);
                // Only the name, the parent machine's ID and the sensor are given; the returned
                // node's ID is what alarms and readings are later tied to.
                points[i] = nodes.SaveAndRetrieveCategory("Bearing", machine.NodeID.Value, "0x0201", null, null, null, null, null, null, null, null, null, null, 0).NodeID.Value;
            }
            return points;
        }

        /// <summary>
        /// A point with these ultrasound readings (oldest first) and the alarm attached; returns
        /// the level the point gets.
        /// </summary>
        private static string LevelOf(UltraWave_Suite.Alarm.Alarm Alarm, params double[] Readings)
        {
            int point = NewPoints(1)[0];
            MeasurementBusinessLogic logic = new MeasurementBusinessLogic(point);
            for (int i = 0; i < Readings.Length; i++)
                logic.SaveMeasurement(MeasurementTests.Reading<BasicMeasurement>(point, "0x0201", i, Readings[i]));
            AlarmBusinessLogic alarms = new AlarmBusinessLogic();
            // Readings are saved before the alarm is saved and attached, so they are already there
            // when the point's level is read just after.
            Assert.True(alarms.SaveAlarm(Alarm));
            Assert.True(alarms.AttachAlarm(point, Alarm.AlarmID.Value));
            AlarmLevel level = new NodeBusinessLogic().RetrieveCategory(point, true).AlarmLevel;
            // The alarm stays saved but no longer attached;
            // RelativeModeComparesWithThePreviousReading passes the same object, only renamed, to
            // a second call.
            Assert.True(alarms.DetachAllAlarms(point));
            return level.LevelName;
        }

        [Fact]
        public void AttachingThenDetachingAnAlarm()
        {
            TestDatabase.UseProgramSchema("alarm_attach");
            int[] ids = NewPoints(2);
            int first = ids[0], second = ids[1];
            string[] points = { first.ToString(), second.ToString() };
            AlarmBusinessLogic alarms = new AlarmBusinessLogic();
            UltraWave_Suite.Alarm.Alarm alarm = NewAlarm("Bearing");
            alarm.AbsoluteModeAlarm = new AbsoluteModeAlarm();
            alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Danger, 55, AlarmBusinessLogic.ValidOn.Five));
            alarm.RelativeModeAlarm = new RelativeModeAlarm { Mode = AlarmBusinessLogic.RelativeModes.StartingValue };
            alarm.RelativeModeAlarm.RelativeLevels.Add(new RelativeLevel { LevelType = AlarmBusinessLogic.RelativeLevelTypes.GrowingDown, WarningDifference = 5 });
            UltraWave_Suite.Alarm.Alarm saved = alarms.SaveAndRetrieveAlarm(alarm);

            // Before any attach, the saved alarm is already listed for the first point, which has
            // the alarm's sensor 0x0201, so this lookup does not depend on attachment.
            Assert.Equal(new[] { "Bearing" }, alarms.RetrieveAlarmsByCategoryID(first).Select(a => a.AlarmName).ToArray());
            Assert.Equal(55, saved.AbsoluteModeAlarm.AbsoluteDangerLevel.ThresholdValue);
            // A relative level saved with only WarningDifference comes back with DangerDifference
            // null rather than zero.
            Assert.Null(saved.RelativeModeAlarm.RelativeLevels.Single().DangerDifference);
            // The string-array overload attaches the alarm to both points in one call, hence the
            // two attached nodes counted below.
            Assert.True(alarms.AttachAlarm(points, saved.AlarmID.Value));
            Assert.True(alarms.IsAttached(saved.AlarmID.Value));
            Assert.Equal(saved.AlarmID, new NodeBusinessLogic().RetrieveAttachedAlarms(second).Single().AlarmID);
            Assert.Equal(2, alarms.RetrieveAttachedNodes(saved.AlarmID.Value).Count);

            // Detaching from one point and then the other removes only the attachments: IsAttached
            // turns false once neither point holds the alarm, while the alarm itself is still
            // retrievable.
            Assert.True(alarms.DetachAllAlarms(first));
            Assert.Empty(new NodeBusinessLogic().RetrieveAttachedAlarms(first));
            Assert.True(alarms.DetachAlarm(second, saved.AlarmID.Value));
            Assert.False(alarms.IsAttached(saved.AlarmID.Value));
            Assert.NotNull(alarms.RetrieveAlarm(saved.AlarmID.Value));
        }

        [Fact]
        public void TemperatureAlarmIsStoredInCelsiusAndEmptyValuesStayEmpty()
        {
            TestDatabase.UseProgramSchema("alarm_celsius");
            // With the default unit set to Fahrenheit, the values entered on the alarm below are
            // taken as Fahrenheit.
            new SysConfigBusinessLogic().UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, ((int)SensorBusinessLogic.TemparetureUnits.Fahrenheit).ToString());
            UltraWave_Suite.Alarm.Alarm alarm = NewAlarm("Hot");
            alarm.TriggerField = AlarmBusinessLogic.FieldsOnTrigger.Temperature;
            alarm.AlarmSensor = new SensorBusinessLogic().RetrieveSensor("0x0902");
            alarm.SafeModeAlarm = new SafeModeAlarm { UpperLimit = 212 };
            alarm.RelativeModeAlarm = new RelativeModeAlarm();
            alarm.RelativeModeAlarm.RelativeLevels.Add(new RelativeLevel { LevelType = AlarmBusinessLogic.RelativeLevelTypes.GrowingUp, DangerDifference = 18 });

            UltraWave_Suite.Alarm.Alarm saved = new AlarmBusinessLogic().SaveAndRetrieveAlarm(alarm);
            // Stored in Celsius: 212 °F becomes (212 − 32) × 5 / 9 = 100, while the relative
            // difference 18 becomes 18 × 5 / 9 = 10, without the 32 offset because it is a
            // difference.
            Assert.Equal(100, saved.SafeModeAlarm.UpperLimit.Value, 6);
            // Limits and differences that were never set stay null through the conversion.
            Assert.Null(saved.SafeModeAlarm.LowerLimit);
            Assert.Equal(10, saved.RelativeModeAlarm.RelativeLevels[0].DangerDifference.Value, 6);
            Assert.Null(saved.RelativeModeAlarm.RelativeLevels[0].WarningDifference);
        }

        [Fact]
        public void SafeModeIsDangerOutsideItsLimits()
        {
            TestDatabase.UseProgramSchema("alarm_safe");
            UltraWave_Suite.Alarm.Alarm alarm = NewAlarm("Safe");
            // With IncludeUpperLimit the limit 78 itself is still safe, so readings 30 then 78
            // give Normal; without it, as in the second alarm, the same newest reading 78 lies
            // outside and gives Danger.
            alarm.SafeModeAlarm = new SafeModeAlarm { LowerLimit = 10, UpperLimit = 78, IncludeUpperLimit = true };
            Assert.Equal("Normal", LevelOf(alarm, 30, 78));
            alarm = NewAlarm("Safe above");
            alarm.SafeModeAlarm = new SafeModeAlarm { LowerLimit = 10, UpperLimit = 78 };
            Assert.Equal("Danger", LevelOf(alarm, 30, 78));
        }

        [Fact]
        public void AbsoluteModeTakesTheHighestThresholdPassed()
        {
            TestDatabase.UseProgramSchema("alarm_absolute");
            UltraWave_Suite.Alarm.Alarm alarm = NewAlarm("Absolute");
            alarm.AbsoluteModeAlarm = new AbsoluteModeAlarm();
            alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Alert, 20, AlarmBusinessLogic.ValidOn.One));
            alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Warning, 40, AlarmBusinessLogic.ValidOn.One));
            alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Danger, 55, AlarmBusinessLogic.ValidOn.Five));
            // Readings 10 then 45: the newest, 45, passes Alert at 20 and Warning at 40 but not
            // Danger at 55, and the highest passed, Warning, is the level.
            Assert.Equal("Warning", LevelOf(alarm, 10, 45));
            // Danger looks at the newest five readings.
            alarm = NewAlarm("Absolute older");
            alarm.AbsoluteModeAlarm = new AbsoluteModeAlarm();
            alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Danger, 55, AlarmBusinessLogic.ValidOn.Five));
            // Readings 60 then 10: the newest is below 55, yet 60 is among the newest five
            // readings that ValidOn.Five checks, so the level is Danger.
            Assert.Equal("Danger", LevelOf(alarm, 60, 10));
        }

        [Fact]
        public void RelativeModeComparesWithThePreviousReading()
        {
            TestDatabase.UseProgramSchema("alarm_relative");
            UltraWave_Suite.Alarm.Alarm alarm = NewAlarm("Relative");
            alarm.RelativeModeAlarm = new RelativeModeAlarm { Mode = AlarmBusinessLogic.RelativeModes.PreviousValue };
            alarm.RelativeModeAlarm.RelativeLevels.Add(new RelativeLevel { LevelType = AlarmBusinessLogic.RelativeLevelTypes.GrowingUp, WarningDifference = 5, DangerDifference = 10 });
            alarm.RelativeModeAlarm.RelativeLevels.Add(new RelativeLevel { LevelType = AlarmBusinessLogic.RelativeLevelTypes.GrowingDown, WarningDifference = 5, DangerDifference = 10 });
            // PreviousValue compares the newest reading with the one before: 37 − 30 = 7 is past
            // the warning difference 5 but short of the danger difference 10, giving Warning.
            Assert.Equal("Warning", LevelOf(alarm, 30, 37));
            alarm.AlarmName = "Relative down";
            // The same alarm object, renamed, goes through LevelOf again: 30 to 19 falls by 11,
            // past the GrowingDown danger difference 10, giving Danger.
            Assert.Equal("Danger", LevelOf(alarm, 30, 19));
        }

        [Fact]
        public void AlarmFiredCountsEachLevelHumidityIncluded()
        {
            TestDatabase.UseProgramSchema("alarm_fired");
            int[] points = NewPoints(1);
            NodeBusinessLogic nodes = new NodeBusinessLogic();
            // Room is created under the pump's machine, the parent of points[0], and holds the
            // humidity point Air with sensor 0x0B01.
            TreeNode room = nodes.SaveAndRetrieveTreeNode(nodes.RetrieveCategory(points[0]).ParentID.Value, "Room", string.Empty, new List<UltraWave_Suite.SystemImage.SysImage>(), null);
            int air = nodes.SaveAndRetrieveCategory("Air", room.NodeID.Value, "0x0B01", null, null, null, null, null, null, null, null, null, null, 0).NodeID.Value;
            new MeasurementBusinessLogic(points[0]).SaveMeasurement(MeasurementTests.Reading<BasicMeasurement>(points[0], "0x0201", 0, 45));
            // Both values of this reading, 35 and relative humidity 55, are above the room alarms'
            // Danger threshold 30, so each room alarm fires on whichever field it reads.
            HumidityMeasurement humid = MeasurementTests.Reading<HumidityMeasurement>(air, "0x0B01", 0, 35);
            humid.MeasuredRelativeHumidityValue = 55;
            new MeasurementBusinessLogic(air).SaveMeasurement(humid);

            AlarmBusinessLogic alarms = new AlarmBusinessLogic();
            UltraWave_Suite.Alarm.Alarm bearing = NewAlarm("Bearing");
            bearing.SafeModeAlarm = new SafeModeAlarm { LowerLimit = 0, UpperLimit = 40 };
            bearing.AbsoluteModeAlarm = new AbsoluteModeAlarm();
            bearing.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Alert, 20, AlarmBusinessLogic.ValidOn.One));
            bearing.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Warning, 40, AlarmBusinessLogic.ValidOn.One));
            bearing.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Danger, 70, AlarmBusinessLogic.ValidOn.One));
            alarms.SaveAlarm(bearing);
            alarms.AttachAlarm(points[0], bearing.AlarmID.Value);
            foreach (AlarmBusinessLogic.FieldsOnTrigger field in new[] { AlarmBusinessLogic.FieldsOnTrigger.Dry, AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity })
            {
                UltraWave_Suite.Alarm.Alarm room_alarm = NewAlarm(field.ToString());
                room_alarm.TriggerField = field;
                room_alarm.AlarmSensor = new SensorBusinessLogic().RetrieveSensor("0x0B01");
                room_alarm.AbsoluteModeAlarm = new AbsoluteModeAlarm();
                room_alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(Threshold(AlarmBusinessLogic.AlarmLevels.Danger, 30, AlarmBusinessLogic.ValidOn.One));
                alarms.SaveAlarm(room_alarm);
                alarms.AttachAlarm(air, room_alarm.AlarmID.Value);
            }

            // Point IDs go in as strings and the Hashtable is keyed by the same strings; each
            // value lists one AlarmModeCountView per attached alarm, one for the pump and two for
            // the room.
            Hashtable counts = nodes.GetAlarmLevelCount(new List<string> { points[0].ToString(), air.ToString() });
            AlarmModeCountView pump = ((List<AlarmModeCountView>)counts[points[0].ToString()]).Single();
            // Pump reading 45 gives: safe Danger 1, being above 40; absolute Danger 0, being below
            // 70; Warning 1; Alert 0, since only the highest threshold passed is counted, not
            // Alert as well.
            Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { pump._SafeDangerCnt, pump._AbosluteDangerCnt, pump._AbosluteWarningCnt, pump._AbosluteAlertCnt });
            List<AlarmModeCountView> room_counts = (List<AlarmModeCountView>)counts[air.ToString()];
            // One entry per room alarm, Dry and RelativeHumidity, each with one absolute Danger,
            // so humidity alarms are counted like the others.
            Assert.Equal(new[] { 1, 1 }, room_counts.Select(v => v._AbosluteDangerCnt).ToArray());
        }
    }
}
