using System.Collections.Generic;
using System.Xml.Serialization;
using UltraWave_Suite.Alarm;

namespace UltraWave_Suite.Node
{
    // The node model's links to alarms and alarm levels.

    public partial class TreeNode
    {
        [XmlIgnore]
        public AlarmLevel AlarmLevel { get; set; }
    }

    public partial class MeasurementNode
    {
        private List<Alarm.Alarm> _AttachedAlarms = new List<Alarm.Alarm>();

        [XmlIgnore]
        public AlarmLevel AlarmLevel { get; set; }

        public List<Alarm.Alarm> AttachedAlarms
        {
            get { return _AttachedAlarms; }
            set { _AttachedAlarms = value ?? new List<Alarm.Alarm>(); }
        }
    }
}

namespace UltraWave_Suite.Views.TreeView
{
    using System.Collections.Generic;
    using UltraWave_Suite.Alarm;

    public partial class TreeNodeView
    {
        public AlarmLevel AlarmLevel { get; set; }
    }

    public partial class CategoryView
    {
        private List<Alarm.Alarm> _AttachedAlarms = new List<Alarm.Alarm>();

        public AlarmLevel AlarmLevel { get; set; }

        public List<Alarm.Alarm> AttachedAlarms
        {
            get { return _AttachedAlarms; }
            set { _AttachedAlarms = value ?? new List<Alarm.Alarm>(); }
        }
    }
}
