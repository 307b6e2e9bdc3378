/*
 * Models a folder node together with its alarm level, navigation image, icons and events.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UltraWave_Suite.SystemImage;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// A folder of the tree (node_key 1), holding tree nodes or categories.
    /// </summary>
    [Serializable]
    public class TreeNode : NodeBase
    {
        public new static string className = "TreeNode";

        private List<SysImage> _NodeIcons = new List<SysImage>();
        private List<Event.Event> _Events = new List<Event.Event>();

        /// <summary>
        /// Left out when the node is serialized to XML.
        /// </summary>
        [XmlIgnore]
        public Alarm.AlarmLevel AlarmLevel { get; set; }

        public SysImage NavigationImage { get; set; }

        /// <summary>
        /// The setter turns null into an empty list, so NodeIcons and Events are never null,
        /// including after deserialization.
        /// </summary>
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

        public TreeNode()
        {
            // Replaces the None type that the base constructor set.
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.TreeNode;
        }
    }
}
