/*
 * Holds one sensor-type row with the sensors that belong to it, built either empty or from the
 * current row of a reader.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

#endregion

namespace UltraWave_Suite.Sensor
{
    /// <summary>
    /// A sensor type of tbl_mast_sensortypes (st_id, st_name, st_unit, st_key) with its sensors.
    /// </summary>
    public class SensorGroup
    {
        public SensorGroup()
        {
            Sensors = new List<Sensor>();
        }

        /// <summary>
        /// Reads the four type columns; Sensors stays empty. st_key is cast to the enum without a
        /// range check, so an unknown key becomes an unnamed enum value.
        /// </summary>
        public SensorGroup(IDataReader Reader) : this()
        {
            try
            {
                SensorGroupID = Convert.ToInt32(Reader["st_id"]);
                SensorGroupName = Reader["st_name"].ToString();
                SensorGroupUnit = Reader["st_unit"].ToString();
                SensorGroupType = (SensorBusinessLogic.SensorGroups)Convert.ToInt32(Reader["st_key"]);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SensorGroup", "SensorGroup(IDataReader Reader)");
            }
        }

        /// <summary>
        /// Null until a row is read or SaveSensorsWithGroups assigns the generated id.
        /// </summary>
        public int? SensorGroupID { get; set; }
        public string SensorGroupName { get; set; }
        public string SensorGroupUnit { get; set; }
        public SensorBusinessLogic.SensorGroups SensorGroupType { get; set; }
        public List<Sensor> Sensors { get; set; }
    }
}
