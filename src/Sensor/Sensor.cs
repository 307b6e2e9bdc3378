#region Using Directives

using System;
using System.Data;

using UltraWave_Suite.DataReaderExtensions;

#endregion

namespace UltraWave_Suite.Sensor
{
    /// <summary>
    /// A sensor of tbl_mast_sensors with the group key of its sensor type. para_one holds the
    /// measuring mode (0 static heterodyned, 1 static raw, 2 dynamic heterodyned, 3 dynamic raw),
    /// para_two is 1 for a lubrication (LUBEsense) sensor.
    /// </summary>
    public class Sensor
    {
        #region Constructors

        public Sensor()
        {
        }

        /// <summary>
        /// Reads the current row: st_key, sen_id, st_id, sen_name, soft_id, hard_id and
        /// para_one..para_four. A null sen_id (no matching sensor in an outer join) leaves the
        /// sensor empty.
        /// </summary>
        public Sensor(IDataReader Reader)
        {
            try
            {
                if (Reader["sen_id"] == DBNull.Value)
                    return;
                SensorID = Convert.ToInt32(Reader["sen_id"]);
                SensorGroupID = Convert.ToInt32(Reader["st_id"]);
                SensorName = Reader["sen_name"].ToString();
                SoftID = Reader["soft_id"].ToString();
                HardID = Reader["hard_id"].ToString();
                if (Reader.HasColumn("st_key") && Reader["st_key"] != DBNull.Value)
                    SensorGroupType = (SensorBusinessLogic.SensorGroups)Convert.ToInt32(Reader["st_key"]);
                ParaOne = ReadInt(Reader, "para_one");
                ParaTwo = ReadInt(Reader, "para_two");
                ParaThree = ReadInt(Reader, "para_three");
                ParaFour = ReadInt(Reader, "para_four");
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "Sensor", "Sensor(IDataReader Reader)");
            }
        }

        #endregion

        #region Properties

        public int? SensorID { get; set; }

        /// <summary>
        /// st_id: the sensor type (SensorGroup) the sensor belongs to.
        /// </summary>
        public int? SensorGroupID { get; set; }

        public string SensorName { get; set; }
        public string SoftID { get; set; }
        public string HardID { get; set; }
        public SensorBusinessLogic.SensorGroups SensorGroupType { get; set; }
        public int? ParaOne { get; set; }
        public int? ParaTwo { get; set; }
        public int? ParaThree { get; set; }
        public int? ParaFour { get; set; }

        public bool IsExtended
        {
            get
            {
                return SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended
                    || SensorGroupType == SensorBusinessLogic.SensorGroups.Acoustic_Extended
                    || SensorGroupType == SensorBusinessLogic.SensorGroups.Accelerometer_Extended;
            }
        }

        public bool IsStaticHeterodyned { get { return ParaOne.GetValueOrDefault() == 0; } }
        public bool IsStaticRaw { get { return ParaOne == 1; } }
        public bool IsDynamicHeterodyned { get { return ParaOne == 2; } }
        public bool IsDynamicRaw { get { return ParaOne == 3; } }
        public bool IsLubeSense { get { return ParaTwo == 1; } }

        #endregion

        public override string ToString()
        {
            return string.Format("Sensor id={0}, soft_id={1}, name={2}, group={3}", SensorID, SoftID, SensorName, SensorGroupType);
        }

        private static int? ReadInt(IDataReader Reader, string Column)
        {
            if (!Reader.HasColumn(Column) || Reader[Column] == DBNull.Value)
                return null;
            return Convert.ToInt32(Reader[Column]);
        }
    }
}
