/*
 * Lets the change-tracking list find items by ID and reset dirtiness.
 */
namespace UltraWave_Suite.Persistency.BindingHelpers
{
    public interface ITrackDirtyEntity
    {
        int? ID { get; }

        bool IsDirty { get; set; }
    }
}
