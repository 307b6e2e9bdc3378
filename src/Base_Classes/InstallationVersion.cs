namespace UltraWave_Suite.Base_Classes
{
    /// <summary>
    /// Versions of the PC database. A database has the version of the last upgrade step
    /// (BLShared.UASVersions, whose values are these numbers) that ran on it.
    /// </summary>
    public enum InstallationVersion
    {
        None = 0,
        // From here tbl_mast_categorydetail has filter_mk1/mixer_mk1 and filter_mk2/mixer_mk2.
        DB_VER_48 = 48,
        // From here it also has sensivity, volume, grease_id, max_grease_qty and max_grease_shot.
        DB_VER_52 = 52,
        Latest = 57
    }
}
