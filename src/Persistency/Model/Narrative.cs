namespace UltraWave_Suite.Persistency.Model
{
    /// <summary>
    /// An event type (Narration.EventType) as the persistence facade hands it out: its message,
    /// which the handheld offers when an event is noted.
    /// </summary>
    public class Narrative
    {
        public static string className = "Narrative";

        public string m_message;
    }
}
