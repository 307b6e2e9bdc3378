using System.Collections.Generic;
using System.Xml.Serialization;

namespace UltraWave_Suite.Node
{
    // The node model's links to alarms and alarm levels.

    public partial class TreeNode
    {
        [XmlIgnore]
        public Alarm.AlarmLevel AlarmLevel { get; set; }
    }

    public partial class MeasurementNode
    {
        private List<Alarm.Alarm> _AttachedAlarms = new List<Alarm.Alarm>();

        [XmlIgnore]
        public Alarm.AlarmLevel AlarmLevel { get; set; }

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
    
    public partial class TreeNodeView
    {
        public UltraWave_Suite.Alarm.AlarmLevel AlarmLevel { get; set; }
    }

    public partial class CategoryView
    {
        private List<UltraWave_Suite.Alarm.Alarm> _AttachedAlarms = new List<UltraWave_Suite.Alarm.Alarm>();

        public UltraWave_Suite.Alarm.AlarmLevel AlarmLevel { get; set; }

        public List<UltraWave_Suite.Alarm.Alarm> AttachedAlarms
        {
            get { return _AttachedAlarms; }
            set { _AttachedAlarms = value ?? new List<UltraWave_Suite.Alarm.Alarm>(); }
        }
    }
}
