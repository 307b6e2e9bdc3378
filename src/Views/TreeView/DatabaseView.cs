using UltraWave_Suite.Node;

namespace UltraWave_Suite.Views.TreeView
{
    /// <summary>
    /// A database in the tree cache.
    /// </summary>
    public partial class DatabaseView : NodeBaseView
    {
        public DatabaseView()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.Database;
        }
    }
}
