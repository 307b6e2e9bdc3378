namespace UltraWave_Suite.Listings
{
    /// <summary>
    /// One point of the missed-measurements listing: never measured, or overdue by its interval.
    /// Public with get/set: the XML file and the report read these fields by name.
    /// </summary>
    public class MesMissed
    {
        public int NodeID { get; set; }
        public string PointPath { get; set; }
        public string LastMeasureDate { get; set; }
        public string Delay { get; set; }
        public string NodeName { get; set; }
        public string SensorName { get; set; }
    }
}
