/*
 * Contract for entities with a nullable database ID and dirty flag.
 */
namespace UltraWave_Suite.Persistency.BindingHelpers
{
    public interface ITrackDirtyEntity
    {
        int? ID { get; set; }
        bool IsDirty { get; set; }
    }
}
