using System;
using System.Drawing;
using System.Globalization;

namespace UltraWave_Suite.SystemConfig
{
    /// <summary>
    /// How the trend graph draws one line, as one setting value:
    /// "Show;Color(ARGB);Thickness;LineStyle;MajorGrid;MinorGrid;FixedY;YValue". LineStyle is
    /// 0 solid, 1 dash, 2 dot; with FixedY the Y axis ends at YValue.
    /// </summary>
    public class TrendingLineSetting
    {
        public bool Show { get; set; }
        public Color Color { get; set; }
        public int Thickness { get; set; }
        public int LineStyle { get; set; }
        public bool MajorGrid { get; set; }
        public bool MinorGrid { get; set; }
        public bool FixedY { get; set; }
        public double YValue { get; set; }

        public override string ToString()
        {
            return string.Join(";", Show, Color.ToArgb(), Thickness, LineStyle, MajorGrid, MinorGrid, FixedY,
                YValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The setting stored as Value; null when it is empty or not in this form.
        /// </summary>
        public static TrendingLineSetting Parse(string Value)
        {
            string[] parts = (Value ?? string.Empty).Split(';');
            if (parts.Length != 8)
                return null;
            try
            {
                TrendingLineSetting setting = new TrendingLineSetting();
                setting.Show = bool.Parse(parts[0]);
                setting.Color = Color.FromArgb(int.Parse(parts[1], CultureInfo.InvariantCulture));
                setting.Thickness = int.Parse(parts[2], CultureInfo.InvariantCulture);
                setting.LineStyle = int.Parse(parts[3], CultureInfo.InvariantCulture);
                setting.MajorGrid = bool.Parse(parts[4]);
                setting.MinorGrid = bool.Parse(parts[5]);
                setting.FixedY = bool.Parse(parts[6]);
                setting.YValue = double.Parse(parts[7], CultureInfo.InvariantCulture);
                return setting;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
