/*
 * Creates the sensor-type and sensor tables, fills them once from a list embedded in the assembly,
 * reads them back, and inserts groups of sensors. CreateDatabaseObjects runs the table
 * definitions, then asks GetSensorGroups whether any type rows exist; only when none do does it
 * parse the embedded list and pass it to SaveSensorsWithGroups, letting the database number the
 * rows. SaveSensorsWithGroups inserts each type before its sensors, so every sensor row can carry
 * its type's id, and writes the ids back into the group and sensor objects. All commands go
 * through the inherited _Database object, which also holds the transaction and connection state
 * that the save method checks.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;

using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.Sensor
{
    /// <summary>
    /// Reads and writes tbl_mast_sensortypes and tbl_mast_sensors, on the PC's PostgreSQL database
    /// or on a handheld's SQLite file.
    /// </summary>
    public class SensorDataAccess : DataAccess
    {
        /// <summary>
        /// The inner join adds st_key from the type table to each sensor row, so a sensor whose
        /// st_id has no matching type row is not returned.
        /// </summary>
        private const string SensorSelect = "select t.st_key, s.sen_id, s.st_id, s.sen_name, s.soft_id, s.hard_id, s.para_one, s.para_two, s.para_three, s.para_four " +
            "from tbl_mast_sensors s inner join tbl_mast_sensortypes t on t.st_id = s.st_id";

        #region Create

        /// <summary>
        /// Creates the sensor tables when missing and fills them with the sensors the program
        /// knows (SensorList.txt, shipped in the program) when they are empty.
        /// </summary>
        public void CreateDatabaseObjects()
        {
            // All statements go in one string to a single ExecuteSQL call; IF NOT EXISTS lets the
            // method run again on an existing database. The sequences come first because the table
            // defaults call nextval on them.
            string sSQL = "CREATE SEQUENCE IF NOT EXISTS seq_sensortypes; CREATE SEQUENCE IF NOT EXISTS seq_sensors;";
            sSQL += "CREATE TABLE IF NOT EXISTS tbl_mast_sensortypes (st_id integer NOT NULL DEFAULT nextval('seq_sensortypes'::regclass), " +
                "st_name varchar(50) NOT NULL, st_unit varchar(10) NOT NULL, st_key smallint NOT NULL, " +
                "CONSTRAINT pk_mast_sensortypes PRIMARY KEY (st_id));";
            // soft_id is unique, so saving two sensors with the same soft_id fails the insert;
            // deleting a type also deletes its sensors through the cascade.
            sSQL += "CREATE TABLE IF NOT EXISTS tbl_mast_sensors (sen_id integer NOT NULL DEFAULT nextval('seq_sensors'::regclass), " +
                "st_id integer NOT NULL, sen_name varchar(100) NOT NULL, soft_id varchar(6) NOT NULL, hard_id varchar(15) NOT NULL, " +
                "para_one integer, para_two integer, para_three integer, para_four integer, " +
                "CONSTRAINT pk_mast_sensors PRIMARY KEY (sen_id), CONSTRAINT uq_sensors_softid UNIQUE (soft_id), " +
                "CONSTRAINT fk_sensortypes FOREIGN KEY (st_id) REFERENCES tbl_mast_sensortypes (st_id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE);";
            ExecuteSQL(sSQL);

            // Seeding depends only on the type table being empty; a database with types but no
            // sensors is not filled again.
            if (GetSensorGroups().Count == 0)
            {
                SaveSensorsWithGroups(ReadShippedSensors(), false, null);
            }
        }

        /// <summary>
        /// The shipped list: "T|st_key|st_name|st_unit" starts a sensor type, and each following
        /// "S|soft_id|hard_id|sen_name|para_one|para_two" is one of its sensors.
        /// </summary>
        private static List<SensorGroup> ReadShippedSensors()
        {
            // Lines are taken in order: a "T" line opens a new group and each later "S" line joins
            // the group opened last, so every "S" line needs a "T" line above it. Lines with any
            // other first field are skipped.
            List<SensorGroup> groups = new List<SensorGroup>();
            Assembly assembly = typeof(SensorDataAccess).Assembly;
            using (Stream stream = assembly.GetManifestResourceStream("UltraWave_Suite.Sensor.SensorList.txt"))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split('|');
                    if (f[0] == "T")
                    {
                        SensorGroup group = new SensorGroup();
                        // Enum.Parse accepts either a member name or its numeric value as text,
                        // and throws on anything else.
                        group.SensorGroupType = (SensorBusinessLogic.SensorGroups)Enum.Parse(typeof(SensorBusinessLogic.SensorGroups), f[1]);
                        group.SensorGroupName = f[2];
                        group.SensorGroupUnit = f[3];
                        groups.Add(group);
                    }
                    else if (f[0] == "S")
                    {
                        Sensor sensor = new Sensor();
                        sensor.SoftID = f[1];
                        sensor.HardID = f[2];
                        sensor.SensorName = f[3];
                        // Only para_one and para_two come from the list; para_three and para_four
                        // keep the Sensor's defaults. Convert.ToInt32 throws on text that is not a
                        // number.
                        sensor.ParaOne = Convert.ToInt32(f[4]);
                        sensor.ParaTwo = Convert.ToInt32(f[5]);
                        groups[groups.Count - 1].Sensors.Add(sensor);
                    }
                }
            }
            return groups;
        }

        #endregion

        #region Retrieve

        public List<Sensor> GetAllSensors()
        {
            List<Sensor> sensors = new List<Sensor>();
            IDataReader reader = null;
            try
            {
                // Ordering by sen_id returns sensors in the order their rows were numbered.
                reader = ExecuteReader(SensorSelect + " order by s.sen_id;");
                while (reader.Read())
                {
                    sensors.Add(new Sensor(reader));
                }
                return sensors;
            }
            catch (Exception ex)
            {
                // Any failure, including one while building a Sensor from a row, is rethrown as
                // SDTException carrying only the message; the finally block still closes the
                // reader.
                throw new SDTException(ex.Message, "SensorDataAccess", "GetAllSensors()");
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        public List<SensorGroup> GetSensorGroups()
        {
            List<SensorGroup> groups = new List<SensorGroup>();
            IDataReader reader = null;
            try
            {
                reader = ExecuteReader("select st_id, st_name, st_unit, st_key from tbl_mast_sensortypes order by st_id;");
                while (reader.Read())
                {
                    groups.Add(new SensorGroup(reader));
                }
                return groups;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SensorDataAccess", "GetSensorGroups()");
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Inserts the sensor types and their sensors. With KeepIDs the rows keep the ids they
        /// have (a copy to the handheld), otherwise the database numbers them. Counter, when set,
        /// gets the number of sensors saved so far after each one.
        /// </summary>
        public void SaveSensorsWithGroups(List<SensorGroup> Groups, bool KeepIDs, SensorInsertConuterDelegate Counter)
        {
            // The method opens and commits its own transaction only when neither a transaction nor
            // a transaction scope is active; otherwise the caller's transaction covers these
            // inserts. Called from CreateDatabaseObjects with none active, all seeded rows are
            // committed or rolled back together.
            bool ownTransaction = _Database.CurrentTransaction == null && !_Database.TransactionScopeEnabled;
            // count runs across all groups: with groups of 3 and 2 sensors, Counter receives 1
            // through 5.
            int count = 0;
            try
            {
                if (ownTransaction) _Database.BeginTransaction();
                foreach (SensorGroup group in Groups)
                {
                    // With KeepIDs the caller's SensorGroupID is written into st_id, so it must be
                    // set, as st_id is NOT NULL.
                    IDbCommand command = PrepareCommand(KeepIDs
                        ? "insert into tbl_mast_sensortypes (st_id, st_name, st_unit, st_key) values (" + P("st_id") + ", " + P("st_name") + ", " + P("st_unit") + ", " + P("st_key") + ");"
                        : "insert into tbl_mast_sensortypes (st_name, st_unit, st_key) values (" + P("st_name") + ", " + P("st_unit") + ", " + P("st_key") + ");");
                    if (KeepIDs) _Database.SetParameter(command, DbType.Int32, "st_id", group.SensorGroupID);
                    _Database.SetParameter(command, DbType.String, "st_name", group.SensorGroupName);
                    _Database.SetParameter(command, DbType.String, "st_unit", group.SensorGroupUnit);
                    _Database.SetParameter(command, DbType.Int16, "st_key", (short)group.SensorGroupType);
                    command.ExecuteNonQuery();
                    if (!KeepIDs)
                    {
                        // Read back right after the type insert and before any sensor insert, so
                        // the value comes from this type's row; the sensors below use it as their
                        // st_id.
                        command = PrepareCommand(_Database.LastInsertID(string.Empty));
                        group.SensorGroupID = Convert.ToInt32(command.ExecuteScalar());
                    }

                    foreach (Sensor sensor in group.Sensors)
                    {
                        command = PrepareCommand(KeepIDs
                            ? "insert into tbl_mast_sensors (sen_id, st_id, sen_name, soft_id, hard_id, para_one, para_two, para_three, para_four) values (" + P("sen_id") + ", " + P("st_id") + ", " + P("sen_name") + ", " + P("soft_id") + ", " + P("hard_id") + ", " + P("p1") + ", " + P("p2") + ", " + P("p3") + ", " + P("p4") + ");"
                            : "insert into tbl_mast_sensors (st_id, sen_name, soft_id, hard_id, para_one, para_two, para_three, para_four) values (" + P("st_id") + ", " + P("sen_name") + ", " + P("soft_id") + ", " + P("hard_id") + ", " + P("p1") + ", " + P("p2") + ", " + P("p3") + ", " + P("p4") + ");");
                        if (KeepIDs) _Database.SetParameter(command, DbType.Int32, "sen_id", sensor.SensorID);
                        // Each sensor is linked to the group's id, whether kept or just generated.
                        _Database.SetParameter(command, DbType.Int32, "st_id", group.SensorGroupID);
                        _Database.SetParameter(command, DbType.String, "sen_name", sensor.SensorName);
                        _Database.SetParameter(command, DbType.String, "soft_id", sensor.SoftID);
                        // hard_id is NOT NULL, so a null HardID is stored as an empty string.
                        _Database.SetParameter(command, DbType.String, "hard_id", sensor.HardID ?? string.Empty);
                        _Database.SetParameter(command, DbType.Int32, "p1", sensor.ParaOne);
                        _Database.SetParameter(command, DbType.Int32, "p2", sensor.ParaTwo);
                        _Database.SetParameter(command, DbType.Int32, "p3", sensor.ParaThree);
                        _Database.SetParameter(command, DbType.Int32, "p4", sensor.ParaFour);
                        command.ExecuteNonQuery();
                        // Written back so the object matches the row just inserted.
                        sensor.SensorGroupID = group.SensorGroupID;
                        count++;
                        // Called after each insert inside the transaction; a later failure still
                        // rolls back rows already counted.
                        if (Counter != null) Counter(count);
                    }
                }
                if (ownTransaction) _Database.CommitTransaction();
            }
            catch (Exception ex)
            {
                // With a caller's transaction nothing is rolled back here; the caller gets the
                // exception and decides.
                if (ownTransaction) _Database.RollBackTransaction();
                throw new SDTException(ex.Message, "SensorDataAccess", "SaveSensorsWithGroups(List<SensorGroup> Groups, bool KeepIDs, SensorInsertConuterDelegate Counter)");
            }
            finally
            {
                // The connection is closed only when this method owned the transaction, leaving it
                // open for a caller's further commands.
                if (ownTransaction) _Database.CloseConnection();
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Formats the name in the syntax of the database in use, so the same SQL text runs on
        /// PostgreSQL and on SQLite.
        /// </summary>
        private string P(string Name)
        {
            return _Database.FormatParameterName(Name);
        }

        #endregion
    }
}
