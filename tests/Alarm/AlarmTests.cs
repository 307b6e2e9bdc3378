using System.Collections.Generic;
using System.Linq;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Sensor;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.Alarm
{
    /// <summary>
    /// Alarms on a schema made by the program's set-up.
    /// </summary>
    public class AlarmTests
    {
        private static UltraWave_Suite.Alarm.Alarm NewAlarm(string Name, AlarmBusinessLogic.FieldsOnTrigger Field)
        {
            UltraWave_Suite.Alarm.Alarm alarm = new UltraWave_Suite.Alarm.Alarm();
            alarm.AlarmName = Name;
            alarm.TriggerField = Field;
            alarm.AlarmSensor = new SensorBusinessLogic().RetrieveSensor("0x0201");
            return alarm;
        }

        [Fact]
        public void SavedAlarmsComeBackWithTheirModes()
        {
            TestDatabase.UseProgramSchema("alarm_modes");
            AlarmDataAccess DA = new AlarmDataAccess();
            List<AlarmLevel> levels = DA.GetAlarmLevels();
            Assert.Equal(new[] { "Normal", "Alert", "Warning", "Danger" }, levels.Select(l => l.LevelName).ToArray());

            UltraWave_Suite.Alarm.Alarm alarm = NewAlarm("All modes", AlarmBusinessLogic.FieldsOnTrigger.USRMS);
            alarm.SafeModeAlarm = new SafeModeAlarm { LowerLimit = 10, UpperLimit = 78, IncludeLowerLimit = true };
            alarm.AbsoluteModeAlarm = new AbsoluteModeAlarm();
            alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(new AbsoluteLevel { AbsoluteAlarmLevel = DA.GetAlarmLevel(5), ThresholdValue = 60, ValidOn = AlarmBusinessLogic.ValidOn.Five });
            alarm.AbsoluteModeAlarm.AbsoluteLevels.Add(new AbsoluteLevel { AbsoluteAlarmLevel = DA.GetAlarmLevel(4), ThresholdValue = 40 });
            alarm.RelativeModeAlarm = new RelativeModeAlarm { Mode = AlarmBusinessLogic.RelativeModes.StartingValue };
            alarm.RelativeModeAlarm.RelativeLevels.Add(new RelativeLevel { LevelType = AlarmBusinessLogic.RelativeLevelTypes.GrowingDown, WarningDifference = 5 });
            Assert.True(DA.SaveAlarm(alarm));

            UltraWave_Suite.Alarm.Alarm read = DA.GetAlarmsBySoftID("0x0201").Single();
            Assert.Equal(alarm.AlarmID, read.AlarmID);
            Assert.Equal(78, read.SafeModeAlarm.UpperLimit);
            Assert.True(read.SafeModeAlarm.IncludeLowerLimit && !read.SafeModeAlarm.IncludeUpperLimit);
            Assert.Equal(60, read.AbsoluteModeAlarm.AbsoluteDangerLevel.ThresholdValue);
            Assert.Equal(AlarmBusinessLogic.ValidOn.Five, read.AbsoluteModeAlarm.AbsoluteDangerLevel.ValidOn);
            Assert.Null(read.AbsoluteModeAlarm.AbsoluteAlertLevel);
            Assert.Equal(AlarmBusinessLogic.RelativeModes.StartingValue, read.RelativeModeAlarm.Mode);
            Assert.Null(read.RelativeModeAlarm.RelativeLevels.Single().DangerDifference);
            Assert.Equal("0x0201", read.AlarmSensor.SoftID);

            read.SafeModeAlarm = null;
            read.AlarmName = "Renamed";
            Assert.True(DA.UpdateAlarm(read));
            read = DA.GetAlarm(alarm.AlarmID.Value);
            Assert.Equal("Renamed", read.AlarmName);
            Assert.Null(read.SafeModeAlarm);
            Assert.Equal(2, read.AbsoluteModeAlarm.AbsoluteLevels.Count);
            Assert.True(DA.AlarmNameExsits(NewAlarm("renamed", AlarmBusinessLogic.FieldsOnTrigger.USPeak)));
            Assert.False(DA.AlarmNameExsits(read));

            Assert.True(DA.DeleteAlarm(alarm.AlarmID.Value));
            Assert.Empty(DA.GetAlarms());
        }
    }
}
