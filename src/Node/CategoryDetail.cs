/*
 * Carries the settings of one category between the code that stores it as a detail row and the
 * rest of the program, and can render them as one line of text.
 */
using System;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// One row of tbl_mast_categorydetail: the sensor, interval and instrument settings of a category.
    /// </summary>
    [Serializable]
    public class CategoryDetail
    {
        public int DetailID { get; set; }
        public int? CategoryID { get; set; }
        public int? CategoryIntervel { get; set; }
        /// <summary>
        /// Starts as None through the constructor; its number is what gets stored as intervel_type.
        /// </summary>
        public NodeBusinessLogic.CategoryIntervels IntervelType { get; set; }
        public double? Emissivity { get; set; }
        public int? Filter_mk1 { get; set; }
        public int? Mixer_mk1 { get; set; }
        public int? Filter_mk2 { get; set; }
        public int? Mixer_mk2 { get; set; }
        public int? Recordtime { get; set; }
        public int? Samplerate { get; set; }
        public int? Sensivity { get; set; }
        public int? Volume { get; set; }
        public int? GreaseId { get; set; }
        public int? MaxGreaseQty { get; set; }
        public int? MaxGreaseShot { get; set; }
        /// <summary>
        /// The only setting that is not nullable, so it reads 0 when never set.
        /// </summary>
        public int StopAtMaxGrease { get; set; }
        public Sensor.Sensor CategorySensor { get; set; }

        public CategoryDetail()
        {
            IntervelType = NodeBusinessLogic.CategoryIntervels.None;
        }

        public override string ToString()
        {
            // Each filter and mixer pair prints as mk1/mk2, null values print as empty text, and
            // the sensor is left out.
            return string.Format("det={0} cat={1} intervel={2} {3} emissivity={4} filter={5}/{6} mixer={7}/{8} recordtime={9} samplerate={10} sensivity={11} volume={12} grease={13} maxqty={14} maxshot={15} stop={16}",
                DetailID, CategoryID, CategoryIntervel, IntervelType, Emissivity, Filter_mk1, Filter_mk2, Mixer_mk1, Mixer_mk2,
                Recordtime, Samplerate, Sensivity, Volume, GreaseId, MaxGreaseQty, MaxGreaseShot, StopAtMaxGrease);
        }
    }
}
