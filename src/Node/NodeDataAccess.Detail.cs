/*
 * Writes the detail row of a category inside a transaction the caller already holds. It fills in
 * defaults first, then gathers column names and values in a dictionary. What the dictionary holds
 * depends on the target: a handheld's SQLite file is gated by that file's version, the PC's
 * database by the installation version. One loop turns the dictionary into parameters and
 * placeholders, and the insert text is built from the same dictionary.
 */
namespace UltraWave_Suite.Node
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using UltraWave_Suite.Base_Classes;
    using UltraWave_Suite.Database;

    public partial class NodeDataAccess : DataAccess
    {
        /// <summary>
        /// Inserts the detail row of a category (CategoryID set) on the caller's transaction, after
        /// the defaults for its sensor are filled in. The columns follow the readers: a handheld's
        /// SQLite file by its version, with one filter and mixer column taken from the connected
        /// device's model; the PC's database by the installation version.
        /// </summary>
        private void SaveCategoryDetail(CategoryDetail CurrentCategoryDetail, IDbTransaction Trans)
        {
            // A null detail writes nothing and raises no error.
            if (CurrentCategoryDetail == null)
                return;
            try
            {
                // Runs first so the values gathered below already hold the defaults.
                SetCategoryDetailDefaultValuesIfNeeded(CurrentCategoryDetail);

                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("node_id", CurrentCategoryDetail.CategoryID);
                values.Add("cat_intervel", CurrentCategoryDetail.CategoryIntervel);
                values.Add("intervel_type", (int)CurrentCategoryDetail.IntervelType);
                values.Add("soft_id", CurrentCategoryDetail.CategorySensor.SoftID);

                bool withSettings, withGrease;
                if (_Database.DbType == DAShared.DbTypes.SQLite)
                {
                    // Without version information from the device every threshold passes; version
                    // 8, for example, gives filter, mixer, emissivity, recordtime and samplerate
                    // but no grease columns.
                    int version = BLShared.PcInformationFromDeviceDB != null ? BLShared.PcInformationFromDeviceDB.SQLiteVersion.GetValueOrDefault() : int.MaxValue;
                    withSettings = version >= 7;
                    withGrease = version >= 10;
                    if (withSettings)
                    {
                        // The SQLite file has one filter and one mixer column, filled from the mk2
                        // pair only when the connected device is an SDT270_mk2.
                        bool mk2 = BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk2;
                        values.Add("filter", mk2 ? CurrentCategoryDetail.Filter_mk2 : CurrentCategoryDetail.Filter_mk1);
                        values.Add("mixer", mk2 ? CurrentCategoryDetail.Mixer_mk2 : CurrentCategoryDetail.Mixer_mk1);
                    }
                }
                else
                {
                    withSettings = true;
                    withGrease = BLShared.CurrentVersion >= InstallationVersion.DB_VER_52;
                    // Installations before version 48 have single filter and mixer columns holding
                    // the mk1 values; later ones store both pairs.
                    if (BLShared.CurrentVersion < InstallationVersion.DB_VER_48)
                    {
                        values.Add("filter", CurrentCategoryDetail.Filter_mk1);
                        values.Add("mixer", CurrentCategoryDetail.Mixer_mk1);
                    }
                    else
                    {
                        values.Add("filter_mk1", CurrentCategoryDetail.Filter_mk1);
                        values.Add("mixer_mk1", CurrentCategoryDetail.Mixer_mk1);
                        values.Add("filter_mk2", CurrentCategoryDetail.Filter_mk2);
                        values.Add("mixer_mk2", CurrentCategoryDetail.Mixer_mk2);
                    }
                }
                if (withSettings)
                {
                    values.Add("emissivity", CurrentCategoryDetail.Emissivity);
                    values.Add("recordtime", CurrentCategoryDetail.Recordtime);
                    values.Add("samplerate", CurrentCategoryDetail.Samplerate);
                }
                if (withGrease)
                {
                    values.Add("sensivity", CurrentCategoryDetail.Sensivity);
                    values.Add("volume", CurrentCategoryDetail.Volume);
                    values.Add("grease_id", CurrentCategoryDetail.GreaseId);
                    values.Add("max_grease_qty", CurrentCategoryDetail.MaxGreaseQty);
                    values.Add("max_grease_shot", CurrentCategoryDetail.MaxGreaseShot);
                    values.Add("stop_at_max_grease", CurrentCategoryDetail.StopAtMaxGrease);
                }

                IDbCommand cmd = _Database.GetCommand();
                List<string> names = new List<string>();
                foreach (KeyValuePair<string, object> value in values)
                {
                    names.Add(_Database.FormatParameterName(value.Key));
                    // The DbType follows the boxed value: string gives String, double gives
                    // Double, and anything else, null included, gives Int32.
                    _Database.SetParameter(cmd, value.Value is string ? DbType.String : value.Value is double ? DbType.Double : DbType.Int32, value.Key, value.Value);
                }
                // Columns and placeholders come from enumerating the same unchanged dictionary, so
                // each column lines up with its parameter.
                cmd.CommandText = string.Format("insert into tbl_mast_categorydetail ({0}) values ({1});",
                    string.Join(", ", new List<string>(values.Keys).ToArray()), string.Join(", ", names.ToArray()));
                cmd.Connection = _Database.GetConnection();
                // The insert joins the caller's transaction; nothing here commits it or closes the
                // connection.
                cmd.Transaction = Trans;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeDataAccess", "SaveCategoryDetail(CategoryDetail CurrentCategoryDetail, IDbTransaction Trans)");
            }
        }
    }
}
