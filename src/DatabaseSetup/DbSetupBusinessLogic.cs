#region Using Directives

using System;
using System.Data;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.Login;
using UltraWave_Suite.SystemConfig;

#endregion

namespace UltraWave_Suite.DatabaseSetup
{
    /// <summary>
    /// Creates the program's tables in an empty schema and brings a database up to the
    /// program's version, one upgrade step at a time.
    /// </summary>
    public static class DbSetupBusinessLogic
    {
        /// <summary>
        /// On an empty schema, creates every module's tables; then runs each upgrade step above
        /// the version the database has reached, and records each step's version with it.
        /// </summary>
        public static void NewVersionUpdates()
        {
            try
            {
                SysConfigBusinessLogic SCBL = new SysConfigBusinessLogic();
                if (!SCBL.IsSysConfigInitialized())
                {
                    Log.Instance.LogMsg("Creating the database objects in schema " + DAShared.SessionSchema, Log.Level.Verbose);
                    CreateDatabaseObjects();
                }

                SCBL.ReloadDefaultSettings();
                int version;
                if (!int.TryParse(SCBL.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.DatabaseVersion), out version))
                    version = (int)InstallationVersion.None;

                foreach (BLShared.UASVersions step in Enum.GetValues(typeof(BLShared.UASVersions)))
                {
                    if ((int)step <= version)
                        continue;
                    Log.Instance.LogMsg("Database update " + step, Log.Level.Verbose);
                    VersionUpdate(step);
                    version = (int)step;
                }

                BLShared.CurrentVersion = (InstallationVersion)version;
                SCBL.ReloadDefaultSettings();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DbSetupBusinessLogic", "NewVersionUpdates()");
            }
        }

        /// <summary>
        /// Each module's create step, in the order of their foreign keys: settings and users;
        /// sensors, images, greases, events and operators; nodes and category details; alarms;
        /// measurements; survey lists; narratives; visual inspection. All or none are created.
        /// </summary>
        private static void CreateDatabaseObjects()
        {
            DataAccess DA = new DataAccess();
            DA.BeginTransaction();
            try
            {
                new SysConfigBusinessLogic().InitializeSysConfig();
                LoginUserManager.InitializeLogin();
                new Sensor.SensorDataAccess().CreateDatabaseObjects();
                new SystemImage.ImageDataAccess().CreateDatabaseObjects();
                new Grease.GreaseDataAccess().CreateDatabaseObjects();
                new Event.EventDataAccess().CreateDatabaseObjects();
                new Operator.OperatorDataAccess().CreateDatabaseObjects();
                new Alarm.AlarmBusinessLogic().InitializeAlarm();
                new Narration.NarrativeDataAccess().CreateDatabaseObjects();
                new Node.NodeBusinessLogic().InitializeNode();
                new Measurement.MeasurementBusinessLogic().InitializeMeasurement();
                SurveyList.SurveyListBusinessLogic.CreateSurveyListObjects();
                new VisualInspection.VisualInspectionBusinessLogic().InitializeVisualInspection();
                DA.CommitTransaction();
            }
            catch
            {
                DA.RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// One upgrade step of every module that has one, with its version recorded, in one
        /// transaction.
        /// </summary>
        private static void VersionUpdate(BLShared.UASVersions Step)
        {
            DataAccess DA = new DataAccess();
            IDbTransaction Trans = DA.BeginTransaction();
            try
            {
                SysConfig version = new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.DatabaseVersion, ((int)Step).ToString());
                Node.NodeBusinessLogic.VersionUpdate(Step);
                Alarm.AlarmBusinessLogic.VersionUpdate(Step);
                VisualInspection.VisualInspectionBusinessLogic.VersionUpdate(Step);
                new SysConfigBusinessLogic().UpdateSystemSetting(version, Trans);
                DA.CommitTransaction();
            }
            catch
            {
                DA.RollBackTransaction();
                throw;
            }
        }
    }
}
