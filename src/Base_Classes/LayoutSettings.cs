using System.Collections.Generic;

namespace UltraWave_Suite.Base_Classes
{
    /// <summary>
    /// The main window's layout kept between sessions (BLShared.ReadLayoutSettings and
    /// SaveLayoutSettings): the expanded tree nodes and the splitter positions. A distance of 0
    /// keeps the designer's position.
    /// </summary>
    public class LayoutSettings
    {
        public LayoutSettings()
        {
            ExpandedNodes = new List<string>();
        }

        public List<string> ExpandedNodes { get; set; }
        public int SplitMainDistance { get; set; }
        public int SplitTreesDistance { get; set; }
        public int SplitSurveysDistance { get; set; }
    }
}
