namespace UltraWave_Suite.Views.Node
{
    /// <summary>
    /// A measurement point due in the chosen period: its path and the last and next measurement dates.
    /// </summary>
    public class ToDoListView
    {
        public int? CategoryID { get; set; }
        public string CategoryPath { get; set; }
        public string LastDate { get; set; }
        public string NextDate { get; set; }
    }
}
