/*
 * Holds one frequency band's identifiers, name, lower and upper limits and display colour as
 * settable properties over private fields, with no checks or logic between them.
 */
using System.Drawing;

namespace UltraWave_Suite.DomainGraphs
{
    public class FrequencyBand
    {
        /// <summary>
        /// Starts as an empty string rather than null, though the setter accepts null.
        /// </summary>
        private string _BandName = string.Empty;
        private int? _BandID = null;
        private int? _MeasurementID = null;
        private double? _LowerLimit = null;
        private double? _HigherLimit = null;
        /// <summary>
        /// Defaults to transparent, so an uncoloured band draws nothing visible.
        /// </summary>
        private Color _BandColor = Color.Transparent;
        /// <summary>
        /// Kept apart from BandColor's own alpha channel; nothing here combines the two.
        /// </summary>
        private int? _ColorAlpha = null;

        public int? BandID
        {
            get { return _BandID; }
            set { _BandID = value; }
        }
        
        public int? MeasurementID
        {
            get { return _MeasurementID; }
            set { _MeasurementID = value; }
        }

        public string BandName
        {
            get { return _BandName; }
            set { _BandName = value; }
        }

        /// <summary>
        /// Neither setter checks that the lower limit stays below the upper one.
        /// </summary>
        public double? LowerFrequencyLimit
        {
            get { return _LowerLimit; }
            set { _LowerLimit = value; }
        }
        public double? UpperFrequencyLimit
        {
            get { return _HigherLimit; }
            set { _HigherLimit = value; }
        }
        public Color BandColor
        {
            get { return _BandColor; }
            set { _BandColor = value; }
        }
        public int? ColorAlphaValue
        {
            get { return _ColorAlpha; }
            set { _ColorAlpha = value; }
        }
    }
}
