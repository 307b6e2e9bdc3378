namespace UltraWave_Suite.Views.Node
{
    /// <summary>
    /// A database as listed for choosing one (id and name).
    /// </summary>
    public class DatabaseView
    {
        public int? DatabaseID { get; set; }
        public string DatabaseName { get; set; }
    }
}
