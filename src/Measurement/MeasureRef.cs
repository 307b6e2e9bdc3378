/*
 * Plain data holder with four settable properties and no behaviour of its own.
 */
namespace UltraWave_Suite.Measurement
{
    public class MeasureRef
    {
        public int RefId { get; set; }
        public int MeasureNodeId { get; set; }
        public int MeasureId { get; set; }
        public string SoftId { get; set; }
    }
}
