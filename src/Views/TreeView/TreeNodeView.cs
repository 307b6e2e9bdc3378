using UltraWave_Suite.Node;

namespace UltraWave_Suite.Views.TreeView
{
    /// <summary>
    /// A tree node (folder) in the tree cache.
    /// </summary>
    public partial class TreeNodeView : NodeBaseView
    {
        public string NodeName170 { get; set; }

        public TreeNodeView()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.TreeNode;
        }
    }
}
