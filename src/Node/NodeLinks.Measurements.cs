using UltraWave_Suite.Measurement;

namespace UltraWave_Suite.Node
{
    // The node model's link to measurements (kept with a backup of the database).

    public partial class TreeStructure
    {
        public MeasureList Measurements { get; set; }
    }
}
