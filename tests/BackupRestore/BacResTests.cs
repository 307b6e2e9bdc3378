/*
 * Checks backup and restore: the demo data made at trial start and restored again, tree and
 * measurement backups restored into an empty schema, the XML data backup with an alarm, and the
 * whole-database dump. Describe flattens the demo database into sorted lines of points and survey
 * lists, so two states compare with one Assert.Equal. Each test picks its own schema with
 * TestDatabase.UseProgramSchema. Tests that move data between schemas back up in a source schema,
 * switch to a target schema, then restore there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Suite.Tests.Support;
using System.Linq;
using UltraWave_Suite;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.BackupRestore;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Node;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SurveyList;
using Xunit;
using MeasurementTests = Suite.Tests.Measurement.MeasurementTests;

namespace Suite.Tests.BackupRestoreTests
{
    public class BacResTests
    {
        /// <summary>
        /// The demo database's points as "name|readings|first reading" lines, in name order, and
        /// its GARRALIA270 lists' sizes.
        /// </summary>
        private static List<string> Describe(out int DatabaseID)
        {
            NodeBusinessLogic nodes = new NodeBusinessLogic();
            DatabaseNode demo = nodes.RetrieveDatabase(BLShared.DemoDatabaseName);
            Assert.NotNull(demo);
            DatabaseID = Convert.ToInt32(demo.NodeID);
            List<string> lines = new List<string>();
            foreach (MeasurementNode point in nodes.RetrieveAllCategories(DatabaseID, false))
            {
                MeasureList readings = new MeasureList();
                MeasurementBusinessLogic m = new MeasurementBusinessLogic(Convert.ToInt32(point.NodeID));
                // Basic and extended readings are joined into one list, basic first, each part
                // ordered by time; the line shows the total count and the first element, the
                // earliest basic reading when there is one.
                List<BasicMeasurement> all = new List<BasicMeasurement>(m.RetrieveUltrasoundBasicMeasurements(true, false, "order by mes_datetime"));
                all.AddRange(m.RetrieveUltrasoundExtendedMeasurements("order by mes_datetime"));
                // The "s" format is the sortable ISO form, so the line does not depend on the
                // current culture.
                lines.Add(point.NodeName + "|" + all.Count + "|" + (all.Count > 0 ? all[0].MeasuredDateTime.ToString("s") + " " + all[0].MeasuredPrimeValue : ""));
            }
            // Only the point lines are sorted, so their order does not depend on how categories
            // come back; the SDT270 list lines follow in the order RetriveEntireSurveyList returns
            // them.
            lines.Sort();
            foreach (UltraWave_Suite.SurveyList.SurveyList list in new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270).RetriveEntireSurveyList(DatabaseID))
                lines.Add(list.SurverListName + "|" + list.SurveyListItems.Count);
            return lines;
        }

        [Fact]
        public void TheTrialStartFillsAnEmptyDatabaseWithTheDemoData()
        {
            TestDatabase.UseProgramSchema("bacres_demo");
            BLShared.CreateTrialModeDatabase();

            int id;
            List<string> demo = Describe(out id);
            // The demo data hold the point Pump bearing DE with five readings and the list Monthly
            // route with four items.
            Assert.Contains(demo, l => l.StartsWith("Pump bearing DE|5|"));
            Assert.Contains("Monthly route|4", demo);
            // The extended readings got their recordings from the program's wave resources.
            MeasurementNode point = new NodeBusinessLogic().RetrieveAllCategories(id, false).Find(p => p.NodeName == "Pump bearing DE");
            List<ExtendedMeasurement> extended = new MeasurementBusinessLogic(Convert.ToInt32(point.NodeID)).RetrieveUltrasoundExtendedMeasurements("order by mes_datetime");
            Assert.True(extended.TrueForAll(e => e.AttachedWaveFile != null));

            // F12 again overwrites the demo database instead of adding a second one.
            Assert.True(new BacResBusinessLogic().RestoreDemodataTreeStructureBackup());
            int again;
            // Equality of the whole description shows the restore rebuilt the same points, counts
            // and first readings, with nothing doubled.
            Assert.Equal(demo, Describe(out again));
            // And again: the lists follow the demo database to its new ID.
            Assert.True(new BacResBusinessLogic().RestoreDemodataTreeStructureBackup());
            Assert.Equal(demo, Describe(out again));
        }

        [Fact]
        public void TheDemoDataReplaceTheirDatabaseWhateverItsID()
        {
            TestDatabase.UseProgramSchema("bacres_owndb");
            // Saving a database first means the demo database is not the first one in this schema.
            Assert.True(new NodeBusinessLogic().SaveDatabase("Plant North", null));
            // The demo database gets ID 2, which is also one of the demo data's own node IDs.
            Assert.True(new BacResBusinessLogic().RestoreDemodataTreeStructureBackup());
            // Restored twice, so the second restore must replace a demo database that sits at an
            // ID the demo data use themselves.
            Assert.True(new BacResBusinessLogic().RestoreDemodataTreeStructureBackup());

            int id;
            List<string> demo = Describe(out id);
            Assert.Contains(demo, l => l.StartsWith("Pump bearing DE|5|"));
            Assert.Contains("Monthly route|4", demo);
            // SDT170 lists are restored too, here the list Boiler house.
            Assert.Contains(new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170).RetriveEntireSurveyList(id), l => l.SurverListName == "Boiler house");
            // Plant North plus a single demo database: neither restore added a copy.
            Assert.Equal(2, new NodeBusinessLogic().RetrieveDatabases().Count);
        }

        [Fact]
        public void TreeAndMeasurementBackupsRestoreIntoAnEmptyDatabase()
        {
            string tree = Path.GetTempFileName(), readings = Path.GetTempFileName();
            TestDatabase.UseProgramSchema("bacres_source");
            BLShared.CreateTrialModeDatabase();
            int id;
            List<string> source = Describe(out id);
            BacResBusinessLogic backup = new BacResBusinessLogic();
            Assert.True(backup.CreateTreeStructureBackup(id, tree));
            // Every demo reading lies within the range passed, as the equal descriptions after the
            // restore show.
            Assert.True(backup.CreateMeasurementBackup(id, readings, new DateTime(2000, 1, 1), DateTime.Today));

            // The new schema starts empty, so the restored description can only come from the two
            // backup files.
            TestDatabase.UseProgramSchema("bacres_target");
            BacResBusinessLogic restore = new BacResBusinessLogic();
            Assert.True(restore.RestoreTreeStructureBackup(tree));
            Assert.True(restore.RestoreMeasurementsBackup(readings));
            Assert.Equal(source, Describe(out id));

            // A reading whose point ID names, here, a point of another sensor family is not placed.
            MeasurementNode extendedPoint = new NodeBusinessLogic().RetrieveAllCategories(id, false).Find(p => p.NodeName == "Pump bearing DE");
            MeasureList stray = new MeasureList();
            stray.UltrasoundBasicMeasurements.Add(new BasicMeasurement { CategoryID = extendedPoint.NodeID, MeasuredDateTime = DateTime.Today, MeasuredPrimeValue = 1,
                Sensor = new UltraWave_Suite.Sensor.SensorBusinessLogic().RetrieveSensor("0x0201") });
            // Overwrites the measurement backup file with one serialized MeasureList, which
            // RestoreMeasurementsBackup then reads.
            using (StreamWriter w = new StreamWriter(readings)) new XmlSerializer(typeof(MeasureList)).Serialize(w, stray);
            Assert.True(restore.RestoreMeasurementsBackup(readings));
            // The restore still reports true, yet the description is unchanged, so the stray basic
            // reading aimed at an extended point is dropped without failing the restore.
            Assert.Equal(source, Describe(out id));
        }

        [Fact]
        public void TheTreeWithItsReadingsRestoresWithoutTheReadingAnAlarmRefersTo()
        {
            string file = Path.GetTempFileName();
            TestDatabase.UseProgramSchema("bacres_xml_source");
            // AlarmList is a static cache, cleared on each schema switch so alarms of the earlier
            // schema are not looked up in this one.
            AlarmBusinessLogic.AlarmList.Clear();
            int database;
            int point = MeasurementTests.NewPoint("0x0201", out database);
            MeasurementBusinessLogic readings = new MeasurementBusinessLogic(point);
            // The first reading's ID is kept to become the alarm's reference; the second reading
            // is saved 48 steps later.
            int first = readings.SaveMeasurementAndRetrieveLastID(MeasurementTests.Reading<BasicMeasurement>(point, "0x0201", 0, 30), false).Value;
            readings.SaveMeasurement(MeasurementTests.Reading<BasicMeasurement>(point, "0x0201", 48, 40));
            AlarmBusinessLogic alarms = new AlarmBusinessLogic();
            UltraWave_Suite.Alarm.Alarm alarm = new UltraWave_Suite.Alarm.Alarm { AlarmName = "Above the first", TriggerField = AlarmBusinessLogic.FieldsOnTrigger.USRMS, AlarmSensor = new SensorBusinessLogic().RetrieveSensor("0x0201") };
            // The reading becomes a measurement reference first, and RetrieveAlarmReference builds
            // from it the reference the alarm uses for its trigger field.
            alarm.RelativeModeAlarm = new RelativeModeAlarm { Mode = AlarmBusinessLogic.RelativeModes.ReferenceValue,
                Reference = alarms.RetrieveAlarmReference(alarm.TriggerField, readings.AttachAndSaveMeasurementReference(first, "0x0201").Value) };
            alarm.RelativeModeAlarm.RelativeLevels.Add(new RelativeLevel { LevelType = AlarmBusinessLogic.RelativeLevelTypes.GrowingUp, DangerDifference = 5 });
            Assert.True(alarms.SaveAlarm(alarm));
            Assert.True(alarms.AttachAlarm(point, alarm.AlarmID.Value));
            // The backup holds the later reading only, not the alarm's reference reading.
            Assert.True(new BacResBusinessLogic().CreateXMLDataBackup(database, file, new DateTime(2024, 3, 3), new DateTime(2024, 3, 3)));

            TestDatabase.UseProgramSchema("bacres_xml_target");
            AlarmBusinessLogic.AlarmList.Clear();
            Assert.True(new BacResBusinessLogic().RestoreXMLDataBackup(file));
            NodeBusinessLogic nodes = new NodeBusinessLogic();
            // The restored schema holds a single point under the database Plant.
            int restored = nodes.RetrieveAllCategories(Convert.ToInt32(nodes.RetrieveDatabase("Plant").NodeID), false).Single().NodeID.Value;
            Assert.Equal(40, new MeasurementBusinessLogic(restored).RetrieveUltrasoundBasicMeasurements(true, false, "order by mes_datetime").Single().MeasuredPrimeValue);
            // The alarm is restored and attached although its reference reading was not in the
            // backup.
            Assert.Equal("Above the first", nodes.RetrieveAttachedAlarms(restored).Single().AlarmName);
        }

        [Fact]
        public void TheDatabaseDumpRestoresWhatWasThere()
        {
            TestDatabase.UseProgramSchema("bacres_dump");
            // The session schema is the one CreateEntireDatabaseBackup is asked to dump, so it is
            // taken right after switching to it.
            string schema = DAShared.SessionSchema;
            string archive = Path.GetTempFileName();
            BLShared.CreateTrialModeDatabase();
            int id;
            List<string> before = Describe(out id);

            BacResBusinessLogic bacres = new BacResBusinessLogic();
            bacres.CreateEntireDatabaseBackup(archive, schema, new Process());
            // Deleting the demo database node leaves nothing but the dump to bring its points and
            // lists back.
            new NodeBusinessLogic().DeleteNode(id);
            Assert.Null(new NodeBusinessLogic().RetrieveDatabase(BLShared.DemoDatabaseName));

            bacres.RestoreEntireDatabase(archive, new Process());
            // The restore brings back the same points, readings and lists that were there before
            // the delete.
            Assert.Equal(before, Describe(out id));

            // A tool that fails is reported, not taken for a backup.
            Assert.Throws<SDTException>(() => bacres.RestoreEntireDatabase(archive + ".missing", new Process()));
        }
    }
}
