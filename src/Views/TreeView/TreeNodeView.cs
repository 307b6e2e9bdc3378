/*
 * Holds one folder node of the tree cache, typed TreeNode when created, with its alarm level,
 * navigation image, icons and events. The icon and event lists start empty, and a null assigned to
 * either is replaced by an empty list, so code filling or drawing the tree can use them without
 * null checks.
 */
using System.Collections.Generic;
using UltraWave_Suite.Node;
using UltraWave_Suite.SystemImage;

namespace UltraWave_Suite.Views.TreeView
{
    /// <summary>
    /// A tree node (folder) in the tree cache.
    /// </summary>
    public class TreeNodeView : NodeBaseView
    {
        private List<SysImage> _NodeIcons = new List<SysImage>();
        private List<Event.Event> _Events = new List<Event.Event>();

        public UltraWave_Suite.Alarm.AlarmLevel AlarmLevel { get; set; }

        public SysImage NavigationImage { get; set; }

        public List<SysImage> NodeIcons
        {
            get { return _NodeIcons; }
            set { _NodeIcons = value ?? new List<SysImage>(); }
        }

        public List<Event.Event> Events
        {
            get { return _Events; }
            set { _Events = value ?? new List<Event.Event>(); }
        }

        public string NodeName170 { get; set; }

        public TreeNodeView()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.TreeNode;
        }
    }
}
