namespace UltraWave_Suite.Base_Classes
{
    /// <summary>
    /// Counts what a restore, merge or backup wrote, shown to the user when it ends.
    /// </summary>
    public class Statistics
    {
        public int NewCategories { get; set; }
        public int NewMeasurements { get; set; }
        public int NewRescueNodes { get; set; }
        public int NewAlarms { get; set; }
        public int NewEvents { get; set; }
        public int NewOperators { get; set; }
        public int NewSurveys { get; set; }
        public int NewGreaseTypes { get; set; }
        public string DeletedNodeNames { get; set; }
        public string SoftIDMissing { get; set; }

        public Statistics()
        {
            DeletedNodeNames = string.Empty;
            SoftIDMissing = string.Empty;
        }
    }
}
