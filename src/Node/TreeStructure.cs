using System;
using System.Collections.Generic;
using UltraWave_Suite.Measurement;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// A database as written to a backup file: the database node and flat lists of its tree nodes
    /// and categories (each child knows its parent), with the measurements when asked for.
    /// </summary>
    [Serializable]
    public class TreeStructure
    {
        public MeasureList Measurements { get; set; }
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
