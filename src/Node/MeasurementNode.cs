using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// A measurement point, called category (node_key 2), with its detail row and attached alarms.
    /// </summary>
    [Serializable]
    public class MeasurementNode : NodeBase
    {
        public new static string className = "MeasurementNode";

        private List<Alarm.Alarm> _AttachedAlarms = new List<Alarm.Alarm>();

        public CategoryDetail CategoryDetail { get; set; }

        [XmlIgnore]
        public Alarm.AlarmLevel AlarmLevel { get; set; }

        public List<Alarm.Alarm> AttachedAlarms
        {
            get { return _AttachedAlarms; }
            set { _AttachedAlarms = value ?? new List<Alarm.Alarm>(); }
        }

        /// <summary>
        /// A point whose sensor takes extended (dynamic) measurements.
        /// </summary>
        [XmlIgnore]
        public bool IsExtended
        {
            get { return CategoryDetail != null && CategoryDetail.CategorySensor != null && CategoryDetail.CategorySensor.IsExtended; }
        }

        public MeasurementNode()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.Category;
            ChildNodeType = NodeBusinessLogic.ChildNodeTypes.None;
        }
    }
}
