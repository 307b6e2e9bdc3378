using UltraWave_Suite.Node;

namespace UltraWave_Suite.Views.TreeView
{
    /// <summary>
    /// A measurement point (category) in the tree cache, with its interval.
    /// </summary>
    public partial class CategoryView : NodeBaseView
    {
        public int? CategoryIntervel { get; set; }
        public NodeBusinessLogic.CategoryIntervels IntervelType { get; set; }
        public bool IsExtended { get; set; }

        public CategoryView()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.Category;
            IntervelType = NodeBusinessLogic.CategoryIntervels.None;
        }
    }
}
