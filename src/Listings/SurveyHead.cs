using System.Collections.Generic;

namespace UltraWave_Suite.Listings
{
    /// <summary>
    /// One survey list of the survey listing with its points. Public with get/set: the XML file
    /// and the report read these fields by name.
    /// </summary>
    public class SurveyHead
    {
        public SurveyHead()
        {
            SurveyDetails = new List<SurveyDet>();
        }

        public string ListID { get; set; }
        public string ListName { get; set; }
        public List<SurveyDet> SurveyDetails { get; set; }
    }

    /// <summary>
    /// One point of a survey list: its path, its name on the SDT170, its interval and its sensor.
    /// </summary>
    public class SurveyDet
    {
        public string ListID { get; set; }
        public string NodeName { get; set; }
        public string Node170Name { get; set; }
        public string NoteIntervel { get; set; }
        public string IntervalCat { get; set; }
        public string SoftID { get; set; }
        public string SensorName { get; set; }
        public string Unit { get; set; }
    }
}
