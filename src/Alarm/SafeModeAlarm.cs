using System;
using System.Xml.Serialization;

namespace UltraWave_Suite.Alarm
{
    /// <summary>
    /// Safe mode (tbl_mast_safealarm): a reading outside [LowerLimit, UpperLimit] is Danger. The
    /// Include flags say whether a reading equal to a limit still counts as inside.
    /// </summary>
    [Serializable]
    public class SafeModeAlarm
    {
        public int? SafeModeID { get; set; }
        public double? LowerLimit { get; set; }
        public double? UpperLimit { get; set; }
        public bool IncludeLowerLimit { get; set; }
        public bool IncludeUpperLimit { get; set; }

        /// <summary>The lower limit as entered, before unit conversion (validation reads it).</summary>
        [XmlIgnore]
        public double? RealLowerLimt
        {
            get { return LowerLimit; }
        }

        [XmlIgnore]
        public double? RealUpperLimit
        {
            get { return UpperLimit; }
        }
    }
}
