using System.Collections.Generic;
using UltraWave_Suite.Node;

namespace UltraWave_Suite.Views.TreeView
{
    /// <summary>
    /// A node as kept in the tree cache (NodeBusinessLogic.TreeNodes, keyed by node id): what the
    /// tree shows, with the ids of the children in their order.
    /// </summary>
    public class NodeBaseView
    {
        private List<int> _ChildNodes = new List<int>();

        public int? NodeID { get; set; }
        public int? ParentID { get; set; }
        public int? NodeOrder { get; set; }
        public string NodeName { get; set; }
        public NodeBusinessLogic.TreeNodeTypes TreeNodeType { get; set; }
        public NodeBusinessLogic.ChildNodeTypes ChildNodeType { get; set; }

        public List<int> ChildNodes
        {
            get { return _ChildNodes; }
            set { _ChildNodes = value ?? new List<int>(); }
        }

        public NodeBaseView()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.None;
            ChildNodeType = NodeBusinessLogic.ChildNodeTypes.None;
        }
    }
}
