// Stand-in for the Infragistics WinForms controls (namespace Infragistics.Win.UltraWinTree),
// written for this project. Only the members the project calls. The tree is a standard TreeView
// whose nodes carry a key (the TreeNode's Name) and are found by it; its events are TreeView's.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>A tree node with a key.</summary>
    public class UltraTreeNode : TreeNode
    {
        private TreeNodesCollection _nodes;

        public UltraTreeNode(string key, string text)
        {
            Name = key;
            Text = text;
        }

        public string Key
        {
            get { return Name; }
            set { Name = value; }
        }

        public new UltraTreeNode Parent { get { return base.Parent as UltraTreeNode; } }

        public new TreeNodesCollection Nodes
        {
            get { return _nodes ?? (_nodes = new TreeNodesCollection(base.Nodes)); }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }
    }

    /// <summary>The child nodes of a tree or node.</summary>
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection _inner;

        internal TreeNodesCollection(TreeNodeCollection inner)
        {
            _inner = inner;
        }

        public int Count { get { return _inner.Count; } }

        public UltraTreeNode this[int index] { get { return (UltraTreeNode)_inner[index]; } }

        /// <summary>The direct child with this key, or null.</summary>
        public UltraTreeNode this[string key] { get { return _inner[key] as UltraTreeNode; } }

        public UltraTreeNode Add(string key, string text)
        {
            UltraTreeNode node = new UltraTreeNode(key, text);
            _inner.Add(node);
            return node;
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public IEnumerator<UltraTreeNode> GetEnumerator()
        {
            foreach (TreeNode n in _inner)
            {
                UltraTreeNode u = n as UltraTreeNode;
                if (u != null) yield return u;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraTree : TreeView, ISupportInitialize
    {
        private TreeNodesCollection _nodes;

        public UltraTree()
        {
            HideSelection = false;
        }

        public new TreeNodesCollection Nodes
        {
            get { return _nodes ?? (_nodes = new TreeNodesCollection(base.Nodes)); }
        }

        /// <summary>The selected node.</summary>
        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode as UltraTreeNode; }
            set { SelectedNode = value; }
        }

        /// <summary>The node with this key anywhere in the tree, or null.</summary>
        public UltraTreeNode GetNodeByKey(string key)
        {
            if (key == null) return null;
            TreeNode[] found = base.Nodes.Find(key, true);
            foreach (TreeNode n in found)
            {
                UltraTreeNode u = n as UltraTreeNode;
                if (u != null) return u;
            }
            return null;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
