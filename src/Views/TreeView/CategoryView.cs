/*
 * Holds one measurement point's entry in the tree cache, typed Category with interval type None
 * when created, and carries its alarm level, attached alarms, sensor, grease, interval and an
 * extended flag for the tree to read.
 */
using System.Collections.Generic;
using UltraWave_Suite.Node;

namespace UltraWave_Suite.Views.TreeView
{
    /// <summary>
    /// A measurement point (category) in the tree cache, with its interval.
    /// </summary>
    public class CategoryView : NodeBaseView
    {
        private List<UltraWave_Suite.Alarm.Alarm> _AttachedAlarms = new List<UltraWave_Suite.Alarm.Alarm>();

        public UltraWave_Suite.Alarm.AlarmLevel AlarmLevel { get; set; }

        public List<UltraWave_Suite.Alarm.Alarm> AttachedAlarms
        {
            get { return _AttachedAlarms; }
            // A null assigned here is replaced by an empty list, so readers of AttachedAlarms
            // never get null and can add or loop without a check.
            set { _AttachedAlarms = value ?? new List<UltraWave_Suite.Alarm.Alarm>(); }
        }

        public Sensor.Sensor CategorySensor { get; set; }
        public Grease.Grease Grease { get; set; }

        public int? CategoryIntervel { get; set; }
        public NodeBusinessLogic.CategoryIntervels IntervelType { get; set; }
        public bool IsExtended { get; set; }

        public CategoryView()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.Category;
            IntervelType = NodeBusinessLogic.CategoryIntervels.None;
        }
    }
}
