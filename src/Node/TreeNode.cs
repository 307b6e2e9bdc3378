using System;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// A folder of the tree (node_key 1), holding tree nodes or categories.
    /// </summary>
    [Serializable]
    public partial class TreeNode : NodeBase
    {
        public new static string className = "TreeNode";

        public TreeNode()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.TreeNode;
        }
    }
}
