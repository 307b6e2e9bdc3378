using System;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// A measurement point, called category (node_key 2), with its detail row and attached alarms.
    /// </summary>
    [Serializable]
    public partial class MeasurementNode : NodeBase
    {
        public new static string className = "MeasurementNode";

        public CategoryDetail CategoryDetail { get; set; }

        public MeasurementNode()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.Category;
            ChildNodeType = NodeBusinessLogic.ChildNodeTypes.None;
        }
    }
}
