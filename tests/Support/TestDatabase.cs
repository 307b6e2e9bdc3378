using System;
using System.Data;
using UltraWave_Suite.Database;
using UltraWave_Suite.DatabaseSetup;
using Xunit;

// The program keeps its database and caches in static members: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Suite.Tests.Support
{
    /// <summary>
    /// Points the program at an empty schema of the test database (App.config's DBName, or the
    /// database that SUITE_TEST_DB names) and registers it as the program's database.
    /// </summary>
    public static class TestDatabase
    {
        public static void UseEmptySchema(string Name)
        {
            DBConnection settings = DAShared.ConnectionSettings;
            string database = Environment.GetEnvironmentVariable("SUITE_TEST_DB");
            if (!string.IsNullOrEmpty(database))
            {
                settings.Database = database;
            }
            settings.Schema = "test_" + Name.ToLowerInvariant();

            PostgreSQLDatabase db = new PostgreSQLDatabase(settings);
            IDbCommand command = db.GetCommand();
            command.CommandText = "DROP SCHEMA IF EXISTS \"" + settings.Schema + "\" CASCADE;";
            command.Connection = db.GetConnection();
            db.OpenConnection();
            command.ExecuteNonQuery();
            db.CloseConnection();

            DAShared.RegisterDatabase(new PostgreSQLDatabase(settings), false);
        }

        /// <summary>
        /// An empty schema as UseEmptySchema gives, with the program's tables created (and
        /// brought to the program's version) by DbSetupBusinessLogic.NewVersionUpdates, as at
        /// the program's first start.
        /// </summary>
        public static void UseProgramSchema(string Name)
        {
            UseEmptySchema(Name);
            DbSetupBusinessLogic.NewVersionUpdates();
        }
    }
}
