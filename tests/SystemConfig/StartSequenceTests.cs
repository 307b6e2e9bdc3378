/*
 * Runs the program's start against fresh schemas and checks what each step leaves behind. The
 * steps are the licence check, database set-up to the latest version, trial launch counting,
 * settings reload and login. Start repeats that sequence, so a test can call it twice and see the
 * launch counter rise. Other tests cover a launch counter that cannot be read, settings saved
 * inside a transaction, a setting changed only in the loaded settings, and password checks.
 */
using System;
using System.Data;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.License;
using UltraWave_Suite.Database;
using UltraWave_Suite.DatabaseSetup;
using UltraWave_Suite.Login;
using UltraWave_Suite.SystemConfig;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.SystemConfig
{
    /// <summary>
    /// The database set-up, settings, trial and login steps of the start, as MainForm_Load runs
    /// them.
    /// </summary>
    public class StartSequenceTests
    {
        private static string Setting(SysConfigBusinessLogic.DefaultSettings Setting)
        {
            // A fresh instance per read still sees values set through another instance (see the
            // session-only test), so the loaded settings are shared across instances.
            return new SysConfigBusinessLogic().RetrieveDefaultSetting(Setting);
        }

        /// <summary>
        /// Program.Main's licence check, then MainForm_Load's steps up to the login.
        /// </summary>
        private static void Start()
        {
            LicenseLogicReCheck licenceCheck = new LicenseLogicReCheck();
            try
            {
                licenceCheck.CheckForValidLicence();
            }
            finally
            {
                // DisposeTimer runs in the finally so the check's timer is released even if the
                // licence check throws.
                licenceCheck.DisposeTimer();
            }

            SysConfigBusinessLogic SCBL = new SysConfigBusinessLogic();
            // Creates the program's tables in an empty schema, or brings an existing one to the
            // latest version; the trial and settings steps below need them.
            DbSetupBusinessLogic.NewVersionUpdates();
            if (BLShared.IsTrialMode)
            {
                // An invalid trial, such as a launch counter that is not a number, gets a new
                // trial database and a counter reset to 0 before this launch is counted.
                if (!(BLShared.IsTrialModeValid()))
                {
                    BLShared.CreateTrialModeDatabase();
                    BLShared.ResetLaunchCounter();
                }
                int TrialLaunches = Convert.ToInt32(SCBL.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TrialLaunches));
                // Each start adds one: a counter of 0 after a reset is saved as 1, and the next
                // start saves 2.
                TrialLaunches = TrialLaunches + 1;
                SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.TrialLaunches, TrialLaunches.ToString()));
            }
            // Reloads the settings so the cached values match what was just saved.
            SCBL.ReloadDefaultSettings();
            // Clearing the user first makes every call log in again rather than keep a user from
            // an earlier run.
            BLShared.CurrentUser = null;
            if (BLShared.CurrentUser == null)
                BLShared.CurrentUser = LoginUserManager.RetrieveLoginUser("garralia", "garralia");
        }

        [Fact]
        public void FirstStartCreatesTheSchemaAndEachStartCountsATrialLaunch()
        {
            TestDatabase.UseEmptySchema("start_sequence");

            Start();
            Assert.True(BLShared.IsTrialMode);
            Assert.True(new SysConfigBusinessLogic().IsSysConfigInitialized());
            // The stored database version is the enum's number as text.
            Assert.Equal(((int)InstallationVersion.Latest).ToString(), Setting(SysConfigBusinessLogic.DefaultSettings.DatabaseVersion));
            Assert.Equal(InstallationVersion.Latest, BLShared.CurrentVersion);
            Assert.Equal("1", Setting(SysConfigBusinessLogic.DefaultSettings.TrialLaunches));
            Assert.Equal(SysConfigBusinessLogic.PaperSizes.A4, (SysConfigBusinessLogic.PaperSizes)Convert.ToInt32(Setting(SysConfigBusinessLogic.DefaultSettings.ReportPaperSize)));
            Assert.True(LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write));

            // A second start on the same schema counts another launch.
            Start();
            Assert.Equal("2", Setting(SysConfigBusinessLogic.DefaultSettings.TrialLaunches));
        }

        [Fact]
        public void ALostLaunchCounterMakesTheTrialInvalidUntilReset()
        {
            TestDatabase.UseProgramSchema("trial_counter");
            SysConfigBusinessLogic SCBL = new SysConfigBusinessLogic();
            // A value that is not a number makes the launch counter unreadable.
            SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.TrialLaunches, "x"));
            SCBL.ReloadDefaultSettings();
            Assert.False(BLShared.IsTrialModeValid());

            BLShared.ResetLaunchCounter();
            Assert.True(BLShared.IsTrialModeValid());
            // The reset writes 0, which makes the trial valid again.
            Assert.Equal("0", Setting(SysConfigBusinessLogic.DefaultSettings.TrialLaunches));
        }

        [Fact]
        public void ASettingSavedInATransactionIsKeptOnlyWhenItCommits()
        {
            TestDatabase.UseProgramSchema("sysconfig_transaction");
            SysConfigBusinessLogic SCBL = new SysConfigBusinessLogic();
            DataAccess DA = new DataAccess();

            IDbTransaction Trans = DA.BeginTransaction();
            // Written through Trans and then rolled back, so the reload still finds DatabaseID
            // empty.
            SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.DatabaseID, "7"), Trans);
            DA.RollBackTransaction();
            SCBL.ReloadDefaultSettings();
            Assert.Equal(string.Empty, Setting(SysConfigBusinessLogic.DefaultSettings.DatabaseID));

            Trans = DA.BeginTransaction();
            SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.DatabaseID, "8"), Trans);
            // Once committed, 8 is what the reload reads.
            DA.CommitTransaction();
            SCBL.ReloadDefaultSettings();
            Assert.Equal("8", Setting(SysConfigBusinessLogic.DefaultSettings.DatabaseID));
        }

        [Fact]
        public void ASessionOnlySettingLastsUntilTheSettingsAreReloaded()
        {
            // The backup switches the units this way for its run and puts them back after.
            TestDatabase.UseProgramSchema("sysconfig_cache");
            SysConfigBusinessLogic SCBL = new SysConfigBusinessLogic();
            SCBL.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, "1"));
            SCBL.ReloadDefaultSettings();

            // UpdateDefaultSetting changes only the loaded value and not the stored one, so the
            // reload brings back 1.
            SCBL.UpdateDefaultSetting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, "0");
            Assert.Equal("0", Setting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit));

            SCBL.ReloadDefaultSettings();
            Assert.Equal("1", Setting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit));
        }

        [Fact]
        public void OnlyTheRightPasswordLogsIn()
        {
            TestDatabase.UseProgramSchema("login");
            Assert.Null(LoginUserManager.RetrieveLoginUser("garralia", "wrong"));
            Assert.Equal("garralia", LoginUserManager.RetrieveLoginUser("garralia", "garralia").UserName);
            // No user means no rights, even for reading.
            Assert.False(LoginUserManager.AllowToProceed(null, LoginUserManager.UserRights.Read));
        }
    }
}
