using System;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// A database: the top node of a tree (node_key 0), with its icon, operators, greases and
    /// survey lists when loaded for a backup.
    /// </summary>
    [Serializable]
    public partial class DatabaseNode : NodeBase
    {
        public new static string className = "DatabaseNode";

        /// <summary>
        /// The grease half-stroke setting stored with a backup.
        /// </summary>
        public string AmountGreaseHalfStroke { get; set; }

        public DatabaseNode()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.Database;
        }
    }
}
