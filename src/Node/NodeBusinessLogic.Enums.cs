/*
 * Groups the enums used by the node model, its forms and its data access; each one starts at 0 and
 * counts up by one.
 */
namespace UltraWave_Suite.Node
{
    /// <summary>
    /// The enums of NodeBusinessLogic, kept apart so that the node model can use them on its own.
    /// </summary>
    public partial class NodeBusinessLogic
    {
        public enum CopyTypes
        {
            Copy=0,
            Cut,
            None
        }

        public enum PasteTypes
        {
            PasteAbove = 0,
            PasteBelow,
            Default
        }

        public enum TreeNodeTypes
        {
            /// <summary>
            /// Database, TreeNode and Category take 0, 1 and 2, the same numbers the node classes
            /// give as node_key.
            /// </summary>
            Database = 0,
            TreeNode,
            Category,
            None
        }

        public enum ChildNodeTypes
        {
            TreeNode = 0,
            Category,
            None
        }

        public enum NodeOptions
        {
            NoImages = 0,
            NoAlarms,
            NoImagesNoAlarms,
            NoAlarmLevelInd,
            PreserveID
        }

        public enum ToDOPeriods
        {
            Current_Week = 0,
            Next_Week,
            Current_Month,
            Next_Month
        }

        /// <summary>
        /// SaveCategoryDetail stores these as plain numbers, so reordering the members changes what
        /// stored rows mean.
        /// </summary>
        public enum CategoryIntervels
        {
            Hour = 0,
            Day,
            Week,
            Month,
            None
        }

        public enum NodeUIModes { BasicUI, OpenUI };
    }
}
