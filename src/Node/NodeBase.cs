using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// Called with the number of nodes written so far while a tree is saved (progress of an export).
    /// </summary>
    public delegate void NodeInsertUpdateCounter(int Count);

    /// <summary>
    /// One row of tbl_mast_nodes: a database (node_key 0), a tree node (1) or a measurement point,
    /// called category (2). ChildNodes holds the loaded subtree.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DatabaseNode)), XmlInclude(typeof(TreeNode)), XmlInclude(typeof(MeasurementNode))]
    public class NodeBase : ICloneable
    {
        /// <summary>
        /// The name PersistenceFacade maps to tbl_mast_nodes without a node_key filter.
        /// </summary>
        public static string className = "NodeBase";

        #region Persistence fields

        /// <summary>uid of the row; Guid.Empty while the node is not stored.</summary>
        public Guid m_guid = Guid.Empty;
        /// <summary>active of the row.</summary>
        public bool m_isActive = true;

        #endregion

        #region Properties

        private List<NodeBase> _ChildNodes = new List<NodeBase>();

        public int? NodeID { get; set; }
        public string NodeName { get; set; }
        public string NodeName170 { get; set; }
        public int? ParentID { get; set; }
        public int? NodeOrder { get; set; }
        public NodeBusinessLogic.TreeNodeTypes TreeNodeType { get; set; }
        public NodeBusinessLogic.ChildNodeTypes ChildNodeType { get; set; }

        public List<NodeBase> ChildNodes
        {
            get { return _ChildNodes; }
            set { _ChildNodes = value ?? new List<NodeBase>(); }
        }

        #endregion

        public NodeBase()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.None;
            ChildNodeType = NodeBusinessLogic.ChildNodeTypes.None;
        }

        /// <summary>
        /// A shallow copy: the copy shares the child list and the linked objects.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return string.Format("id={0} name={1} parent={2} order={3} type={4}", NodeID, NodeName, ParentID, NodeOrder, TreeNodeType);
        }
    }
}
