using UltraWave_Suite.Node;
using UltraWave_Suite.SystemImage;

namespace UltraWave_Suite.Views.TreeView
{
    /// <summary>
    /// A database in the tree cache.
    /// </summary>
    public class DatabaseView : NodeBaseView
    {
        public SysImage DatabaseIcon { get; set; }

        public DatabaseView()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.Database;
        }
    }
}
