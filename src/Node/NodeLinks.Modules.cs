using System.Collections.Generic;
using System.Xml.Serialization;
using UltraWave_Suite.SystemImage;

namespace UltraWave_Suite.Node
{
    // The node model's links to images, events, sensors, greases and operators.

    public partial class DatabaseNode
    {
        public SysImage DatabaseIcon { get; set; }
        public List<Operator.Operator> Operators { get; set; }
        public List<Grease.Grease> GreaseList { get; set; }
    }

    public partial class TreeNode
    {
        private List<SysImage> _NodeIcons = new List<SysImage>();
        private List<Event.Event> _Events = new List<Event.Event>();

        public SysImage NavigationImage { get; set; }

        public List<SysImage> NodeIcons
        {
            get { return _NodeIcons; }
            set { _NodeIcons = value ?? new List<SysImage>(); }
        }

        public List<Event.Event> Events
        {
            get { return _Events; }
            set { _Events = value ?? new List<Event.Event>(); }
        }
    }

    public partial class MeasurementNode
    {
        /// <summary>
        /// A point whose sensor takes extended (dynamic) measurements.
        /// </summary>
        [XmlIgnore]
        public bool IsExtended
        {
            get { return CategoryDetail != null && CategoryDetail.CategorySensor != null && CategoryDetail.CategorySensor.IsExtended; }
        }
    }

    public partial class CategoryDetail
    {
        public Sensor.Sensor CategorySensor { get; set; }
    }
}

namespace UltraWave_Suite.Views.TreeView
{
    using System.Collections.Generic;
    using UltraWave_Suite.SystemImage;

    public partial class DatabaseView
    {
        public SysImage DatabaseIcon { get; set; }
    }

    public partial class TreeNodeView
    {
        private List<SysImage> _NodeIcons = new List<SysImage>();
        private List<Event.Event> _Events = new List<Event.Event>();

        public SysImage NavigationImage { get; set; }

        public List<SysImage> NodeIcons
        {
            get { return _NodeIcons; }
            set { _NodeIcons = value ?? new List<SysImage>(); }
        }

        public List<Event.Event> Events
        {
            get { return _Events; }
            set { _Events = value ?? new List<Event.Event>(); }
        }
    }

    public partial class CategoryView
    {
        public Sensor.Sensor CategorySensor { get; set; }
        public Grease.Grease Grease { get; set; }
    }
}
