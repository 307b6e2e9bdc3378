using System;
using System.Collections.Generic;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// A database as written to a backup file: the database node and flat lists of its tree nodes
    /// and categories (each child knows its parent), with the measurements when asked for.
    /// </summary>
    [Serializable]
    public partial class TreeStructure
    {
        public DatabaseNode DatabaseNode { get; set; }
        public List<TreeNode> TreeNodeList { get; set; }
        public List<MeasurementNode> CategoryList { get; set; }

        public TreeStructure()
        {
            TreeNodeList = new List<TreeNode>();
            CategoryList = new List<MeasurementNode>();
        }
    }
}
