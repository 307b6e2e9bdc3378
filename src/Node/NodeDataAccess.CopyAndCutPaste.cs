/*
 * Performs copy-paste and cut-paste of nodes in a tree of databases, tree nodes and measurement
 * categories, writing the new parent and order both to the cached node objects and to
 * tbl_mast_nodes. Each paste method loads the source and target with GetEntireNode and then
 * resolves the parent that will receive the source: the target itself for a plain paste, or the
 * target's parent for a paste above or below it. The parent's ChildNodeType decides what may go
 * under it: tree nodes are refused under a parent whose children are categories, and categories
 * under one whose children are tree nodes. Sibling orders are shifted with SQL built into the
 * shared _sSQL field, and the cut paths also shift the cached orders through IncreaseNodeOrder.
 * GetNodeIDs separately walks a node and its descendants to collect their IDs.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

using UltraWave_Suite.Database;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Views.TreeView;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess : DataAccess
    {
        #region Private Methods
        /// <summary>
        /// Inserts a copy of the source just before the target, under the target's parent. It
        /// returns false, after logging, when the type rule or the category name check fails. It
        /// returns the result of SaveEntireNode or SaveCategory once the siblings have been
        /// shifted.
        /// </summary>
        private bool CopyPasteAbove(int SourceNodeID, int TargetNodeID)
        {
            try
            {
                NodeBase SourceNode = GetEntireNode(SourceNodeID);
                NodeBase TargetNode = GetEntireNode(TargetNodeID);
                NodeBase ParentNode = null;
                // The paste parent comes from the target's type. For a tree node or category
                // target it is that node's parent. For any other type, such as a database, the
                // target itself acts as the parent, so the copy goes among its children.
                switch (TargetNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode tnTargetNode = TargetNode as TreeNode;
                        ParentNode = GetNode(Convert.ToInt32(tnTargetNode.ParentID));
                        break;
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        MeasurementNode mnTargetNode = TargetNode as MeasurementNode;
                        ParentNode = GetNode(Convert.ToInt32(mnTargetNode.ParentID));
                        break;
                    default:
                        ParentNode = TargetNode;
                        break;
                }
                switch (SourceNode.TreeNodeType)
                {
                    //Copying a treenode and pasting
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        // A tree node may not join siblings that are categories. Any other
                        // ChildNodeType value on the parent lets the paste go ahead.
                        if (ParentNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.Category) 
                        {
                            Log.Instance.LogMsg("Invalid paste. only measurement category can paste above to the selected node.", Log.Level.Error);
                            return false;
                        }
                        //change the node name depending on the parent node
                        TreeNode tnSourceNode = SourceNode as TreeNode;
                        // The tree node copy is renamed through GetPasteNodeName for the new
                        // parent, and NodeName170 is cleared. No duplicate-name check is made on
                        // this path, unlike the category path.
                        tnSourceNode.NodeName = GetPasteNodeName(Convert.ToInt32(ParentNode.NodeID),SourceNode.NodeName);
                        tnSourceNode.NodeName170 = string.Empty;
                        tnSourceNode.ParentID = ParentNode.NodeID;
                        // The copy takes the target's order. Example: target order 3 gives the
                        // copy order 3, and the update below moves the target and the siblings
                        // after it to 4 and above.
                        tnSourceNode.NodeOrder = TargetNode.NodeOrder;
                        //increase order after copy node
                        _sSQL = "update tbl_mast_nodes set node_order=node_order+1 where node_parentid={0} and node_order>={1};";
                        // The shift runs before the save, so it must not include the copy itself,
                        // and it moves the target because it uses >= on the target's order.
                        _sSQL = string.Format(_sSQL, ParentNode.NodeID, TargetNode.NodeOrder);
                        ExecuteSQL(_sSQL);
                        //save node
                        return SaveEntireNode(tnSourceNode);
                    //Copying a measurement catgory and pasting
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        // The mirror rule: a category may not join siblings that are tree nodes.
                        if (ParentNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.TreeNode)
                        {
                            Log.Instance.LogMsg("Invalid paste. only tree node can paste above to the selected node.", Log.Level.Error);
                            return false;
                        }
                        // Categories keep their own name. Instead, NodeNameExsits is asked whether
                        // that name is already taken under the new parent in NewEntry mode.
                        MeasurementNode mnSourceNode = SourceNode as MeasurementNode;
                        //update source node order and parent ID
                        mnSourceNode.ParentID = ParentNode.NodeID;
                        mnSourceNode.NodeOrder = TargetNode.NodeOrder;
                        //increase order after copy node, if the name does not exist under the parent
                        if (!NodeNameExsits(mnSourceNode, BLShared.UIModes.NewEntry))
                        {
                            // Siblings are shifted only after the name check passes, so a refused
                            // paste leaves the orders untouched.
                            _sSQL = "update tbl_mast_nodes set node_order=node_order+1 where node_parentid={0} and node_order>={1};";
                            _sSQL = string.Format(_sSQL, ParentNode.NodeID, TargetNode.NodeOrder);
                            ExecuteSQL(_sSQL);
                            //save node
                            return SaveCategory(mnSourceNode);
                        }
                        else
                        {
                            Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                            return false;
                        }
                    // Any source type other than a tree node or a category, for example a
                    // database, cannot be pasted.
                    default:
                        Log.Instance.LogMsg("Invalid paste. source node has invalid type.", Log.Level.Error);
                        return false;
                }
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Error occured while trying to copy-paste the node above selected node. " + ex.Message, Log.Level.Error);
                // Failures from loading, SQL or saving are logged and rethrown, so callers see an
                // exception for these. A false return is used only for rule violations.
                throw ex;
            }
        }
        /// <summary>
        /// Inserts a copy of the source just after the target, under the target's parent. The
        /// parent is resolved, the type rules applied and the copy saved in the same way as
        /// CopyPasteAbove.
        /// </summary>
        private bool CopyPasteBelow(int SourceNodeID, int TargetNodeID)
        {
            try
            {
                NodeBase SourceNode = GetEntireNode(SourceNodeID);
                NodeBase TargetNode = GetEntireNode(TargetNodeID);
                NodeBase ParentNode = null;
                switch (TargetNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode tnTargetNode = TargetNode as TreeNode;
                        ParentNode = GetNode(Convert.ToInt32(tnTargetNode.ParentID));
                        break;
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        MeasurementNode mnTargetNode = TargetNode as MeasurementNode;
                        ParentNode = GetNode(Convert.ToInt32(mnTargetNode.ParentID));
                        break;
                    default:
                        ParentNode = TargetNode;
                        break;
                }
                switch (SourceNode.TreeNodeType)
                {
                    //Copying a treenode and pasting
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        if (ParentNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.Category)
                        {
                            Log.Instance.LogMsg("Invalid paste. only measurement category can paste below to the selected node.", Log.Level.Error);
                            return false;
                        }
                        //change the node name depending on the parent node
                        TreeNode tnSourceNode = SourceNode as TreeNode;
                        tnSourceNode.NodeName = GetPasteNodeName(Convert.ToInt32(ParentNode.NodeID), SourceNode.NodeName);
                        tnSourceNode.NodeName170 = string.Empty;
                        tnSourceNode.ParentID = ParentNode.NodeID;
                        // When the target is a database, it is itself the parent, so the copy is
                        // put first among its children with order 0 instead of after the
                        // database's own order.
                        if (TargetNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                            tnSourceNode.NodeOrder = 0;
                        else
                            tnSourceNode.NodeOrder = TargetNode.NodeOrder+1;
                        //increase order after copy node
                        if (TargetNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                            _sSQL = "update tbl_mast_nodes set node_order=node_order+1 where node_parentid={0} and node_order>={1};";
                        else
                            _sSQL = "update tbl_mast_nodes set node_order=node_order+1 where node_parentid={0} and node_order>{1};";
                        // A sibling target uses >, so the target keeps its place. Example: target
                        // order 3 gives the copy order 4, and siblings at 4 and 5 become 5 and 6.
                        // A database target uses >= with the database node's own NodeOrder as the
                        // threshold.
                        _sSQL = string.Format(_sSQL, ParentNode.NodeID, TargetNode.NodeOrder);
                        ExecuteSQL(_sSQL);
                        //save node
                        return SaveEntireNode(tnSourceNode);
                    //Copying a measurement catgory and pasting
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        if (ParentNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.TreeNode)
                        {
                            Log.Instance.LogMsg("Invalid paste. only tree node can paste above to the selected node.", Log.Level.Error);
                            return false;
                        }
                        MeasurementNode mnSourceNode = SourceNode as MeasurementNode;
                        //update source node order and parent ID
                        mnSourceNode.ParentID = ParentNode.NodeID;
                        // The category branch has no database-target case, so the order is always
                        // the target's order plus one.
                        mnSourceNode.NodeOrder = TargetNode.NodeOrder+1;
                        //increase order after copy node, if the name does not exist under the parent
                        if (!NodeNameExsits(mnSourceNode, BLShared.UIModes.NewEntry))
                        {
                            // The same > shift as for tree nodes, run only when the name is free
                            // under the parent.
                            _sSQL = "update tbl_mast_nodes set node_order=node_order+1 where node_parentid={0} and node_order>{1};";
                            _sSQL = string.Format(_sSQL, ParentNode.NodeID, TargetNode.NodeOrder);
                            ExecuteSQL(_sSQL);
                            //save node
                            return SaveCategory(mnSourceNode);
                        }
                        else
                        {
                            Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                            return false;
                        }
                    default:
                        Log.Instance.LogMsg("Invalid paste. source node has invalid type.", Log.Level.Error);
                        return false;
                }
               
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Error occured while trying to copy-paste the node below selected node. " + ex.Message, Log.Level.Error);
                throw ex;
            }
        }
        /// <summary>
        /// Moves the source under the target as one of its children. Unlike the other paste methods
        /// there is no try/catch here, so exceptions propagate without being logged by this method.
        /// </summary>
        private bool CutPasteDefault(int SourceNodeID, int TargetNodeID)
        {
            int? OrgParentNodeID = null;
            // The target is loaded and checked first, so a category target is refused before the
            // source is even read.
            NodeBase TargetNode = GetEntireNode(TargetNodeID);
            //can not paste to the measurement category
            if (TargetNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
            {
                Log.Instance.LogMsg("Invalid paste. target node is a measurement category. A measurement category can not be a parent of another node", Log.Level.Error);
                return false;
            }

            NodeBase SourceNode = GetEntireNode(SourceNodeID);
            switch (SourceNode.TreeNodeType)
            {
                    //a tree node
                case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                    TreeNode _TreeNode = SourceNode as TreeNode;
                    // The original parent is kept so the name check can be skipped when the node
                    // stays under the same parent, where its own row already sits.
                    OrgParentNodeID = _TreeNode.ParentID;
                    //Check children
                    if (TargetNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.Category) 
                    {
                        Log.Instance.LogMsg("Invalid paste. only a measurement category can paste under selected node.", Log.Level.Error);
                        return false;
                    }
                    //Check name existing in target
                    if (OrgParentNodeID != TargetNodeID)
                    {
                        // ParentID is set before NodeNameExsits so the check looks under the
                        // target. On a duplicate the tree node object keeps the target as its
                        // ParentID.
                        _TreeNode.ParentID = TargetNodeID;
                        if (NodeNameExsits(_TreeNode, BLShared.UIModes.NewEntry))
                        {
                            Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                            return false;
                        }
                    }
                    //save node
                    _TreeNode.ParentID = TargetNodeID;
                    // The order comes from GetNextOrderNumber for the target, and no siblings are
                    // shifted on this path.
                    _TreeNode.NodeOrder = GetNextOrderNumber(TargetNodeID);
                    // The existing tree node is updated in place with its new parent and order,
                    // and the update's result is returned.
                    return UpdateTreeNode(_TreeNode);
                    //a  measurement category
                case NodeBusinessLogic.TreeNodeTypes.Category:
                    MeasurementNode _MeasurementNode = SourceNode as MeasurementNode;
                    OrgParentNodeID = _MeasurementNode.ParentID;
                    //Check children
                    if (TargetNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.TreeNode)
                    {
                        Log.Instance.LogMsg("Invalid paste. only a tree node can paste under selected node.", Log.Level.Error);
                        return false;
                    }
                    //Check name existing in target
                    if (OrgParentNodeID != TargetNodeID)
                    {
                        // As in the tree node branch, the parent is switched before the name
                        // check.
                        _MeasurementNode.ParentID = TargetNodeID;
                        if (NodeNameExsits(_MeasurementNode,BLShared.UIModes.NewEntry))
                        {
                            Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                            // On a duplicate name the category's ParentID is put back to its
                            // original value before returning false.
                            _MeasurementNode.ParentID = OrgParentNodeID;
                            return false;
                        }
                    }
                    //save node
                    _MeasurementNode.ParentID = TargetNodeID;
                    _MeasurementNode.NodeOrder = GetNextOrderNumber(TargetNodeID);
                    // The existing category is updated in place, and the result of UpdateCategory
                    // is returned.
                    return UpdateCategory(_MeasurementNode);
                default:
                    Log.Instance.LogMsg("Invalid paste. source node has invalid type.", Log.Level.Error);
                    return false;
            }     
        }
        /// <summary>
        /// Moves the source so it sits just before the target among the target's parent's children.
        /// Both the cached orders and the database rows are shifted. The method returns true once
        /// the final shift has run, whatever the update calls return.
        /// </summary>
        private bool CutPasteAbove(int SourceNodeID, int TargetNodeID)
        {
            try
            {
                int? OrgParentNodeID = null;
                NodeBase SourceNode = GetEntireNode(SourceNodeID);
                NodeBase TargetNode = GetEntireNode(TargetNodeID);
                NodeBase ParentNode = null;
                //find parent node
                switch (TargetNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode tnTargeNode = TargetNode as TreeNode;
                        // Parent resolution is the same as in the copy methods: the target's
                        // parent, or the target itself when it is a database or another type.
                        ParentNode = GetNode(Convert.ToInt32(tnTargeNode.ParentID));
                        break;
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        MeasurementNode mnTargetNode = TargetNode as MeasurementNode;
                        ParentNode = GetNode(Convert.ToInt32(mnTargetNode.ParentID));
                        break;
                    default:
                        ParentNode = TargetNode;
                        break;
                }
                switch (SourceNode.TreeNodeType)
                {
                    //a tree node
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode _TreeNode = SourceNode as TreeNode;
                        // The source's current parent is used to skip the name check when the move
                        // stays under the same parent.
                        OrgParentNodeID = _TreeNode.ParentID;
                        //Check children
                        if (ParentNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.Category)
                        {
                            Log.Instance.LogMsg("Invalid paste. only measurement category can paste above to the selected node.", Log.Level.Error);
                            return false;
                        }
                        //Check name existing in target
                        if (OrgParentNodeID != ParentNode.NodeID)
                        {
                            // The node is pointed at the new parent before NodeNameExsits checks
                            // for a clash there.
                            _TreeNode.ParentID = ParentNode.NodeID;
                            if (NodeNameExsits(_TreeNode, BLShared.UIModes.NewEntry))
                            {
                                Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                                return false;
                            }
                        }
                        //save source node
                        _TreeNode.ParentID = ParentNode.NodeID;
                        // Example: target order 3 puts the source at 3; the target and the
                        // siblings after it move to 4 and above.
                        _TreeNode.NodeOrder = TargetNode.NodeOrder;
                        // Only the cached children of the parent at or above the new order are
                        // bumped here. The database rows are shifted by the SQL after the switch.
                        IncreaseNodeOrder(Convert.ToInt32(_TreeNode.ParentID), Convert.ToInt32(_TreeNode.NodeOrder));
                        //update drag + drop node
                        UpdateTreeNode(_TreeNode);
                        // The result of UpdateTreeNode is not checked. The flow continues to the
                        // shared SQL shift.
                        break;
                    //a  measurement category
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        MeasurementNode _MeasurementNode = SourceNode as MeasurementNode;
                        // The category branch follows the same steps as the tree node branch,
                        // using UpdateCategory.
                        OrgParentNodeID = _MeasurementNode.ParentID;
                        //Check children
                        if (ParentNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.TreeNode)
                        {
                            Log.Instance.LogMsg("Invalid paste. only tree node can paste above to the selected node.", Log.Level.Error);
                            return false;
                        }
                        //Check name existing in target
                        if (OrgParentNodeID != ParentNode.NodeID)
                        {
                            _MeasurementNode.ParentID = ParentNode.NodeID;
                            if (NodeNameExsits(_MeasurementNode, BLShared.UIModes.NewEntry))
                            {
                                Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                                return false;
                            }
                        }
                        //save source node
                        _MeasurementNode.ParentID = ParentNode.NodeID;
                        _MeasurementNode.NodeOrder = TargetNode.NodeOrder;
                        // Cached siblings from the target's order onward move up one so the
                        // category can take that slot.
                        IncreaseNodeOrder(Convert.ToInt32(_MeasurementNode.ParentID), Convert.ToInt32(_MeasurementNode.NodeOrder));
                        //update node
                        UpdateCategory(_MeasurementNode);
                        // The result of UpdateCategory is not checked here either.
                        break;
                    default:
                        Log.Instance.LogMsg("Invalid paste. source node has invalid type.", Log.Level.Error);
                        return false;
                }
                //increase the order of the target and the siblings after it, not of the source
                _sSQL = "update tbl_mast_nodes set node_order=node_order+1 where node_parentid={0} and node_order>={1} and node_id<>{2};";
                // The source is excluded because it has already been saved with the target's old
                // order. Example: target 3 and source now 3; the target and siblings at 3, 4 and
                // so on go to 4, 5 and so on, while the source stays at 3.
                _sSQL = string.Format(_sSQL, ParentNode.NodeID, TargetNode.NodeOrder, SourceNodeID);
                ExecuteSQL(_sSQL);
                return  true;
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Error occured while trying to cut-paste the node above selected node. " + ex.Message, Log.Level.Error);
                // Errors are logged with the cut-paste-above context and rethrown. By then the
                // source may already have been updated.
                throw ex;
            }
        }
        /// <summary>
        /// Moves the source so it sits just after the target among the target's parent's children.
        /// It follows the same steps as CutPasteAbove, but every order is offset by one.
        /// </summary>
        private bool CutPasteBelow(int SourceNodeID, int TargetNodeID)
        {
            try
            {
                int? OrgParentNodeID = null;
                NodeBase SourceNode = GetEntireNode(SourceNodeID);
                NodeBase TargetNode = GetEntireNode(TargetNodeID);
                NodeBase ParentNode = null;
                //find parent node
                switch (TargetNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode tnTarget = TargetNode as TreeNode;
                        ParentNode = GetNode(Convert.ToInt32(tnTarget.ParentID));
                        break;
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        MeasurementNode mnTargetNode = TargetNode as MeasurementNode;
                        ParentNode = GetNode(Convert.ToInt32(mnTargetNode.ParentID));
                        break;
                    default:
                        ParentNode = TargetNode;
                        break;
                }
                switch (SourceNode.TreeNodeType)
                {
                    //a tree node
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode _TreeNode = SourceNode as TreeNode;
                        // The original parent again decides whether a duplicate-name check is
                        // needed.
                        OrgParentNodeID = _TreeNode.ParentID;
                        //Check children
                        if (ParentNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.Category)
                        {
                            Log.Instance.LogMsg("Invalid paste. only measurement category can paste below to the selected node.", Log.Level.Error);
                            return false;
                        }
                        //Check name existing in target
                        if (OrgParentNodeID != ParentNode.NodeID)
                        {
                            _TreeNode.ParentID = ParentNode.NodeID;
                            if (NodeNameExsits(_TreeNode, BLShared.UIModes.NewEntry))
                            {
                                Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                                return false;
                            }
                        }
                        //save node
                        _TreeNode.ParentID = ParentNode.NodeID;
                        // Example: target order 3 gives the source order 4. The cached siblings at
                        // 4 or above are bumped before the update.
                        _TreeNode.NodeOrder = TargetNode.NodeOrder+1; 
                        IncreaseNodeOrder(Convert.ToInt32(_TreeNode.ParentID), Convert.ToInt32(_TreeNode.NodeOrder));
                        UpdateTreeNode(_TreeNode);
                        // The result of UpdateTreeNode is discarded. Success is reported only
                        // after the SQL shift.
                        break;
                    //a  measurement category
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        MeasurementNode _MeasurementNode = SourceNode as MeasurementNode;
                        // The category branch repeats the tree node steps with the opposite
                        // child-type rule.
                        OrgParentNodeID = _MeasurementNode.ParentID;
                        //Check children
                        if (ParentNode.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.TreeNode)
                        {
                            Log.Instance.LogMsg("Invalid paste. only tree node can paste above to the selected node.", Log.Level.Error);
                            return false;
                        }
                        //Check name existing in target
                        if (OrgParentNodeID != ParentNode.NodeID)
                        {
                            _MeasurementNode.ParentID = ParentNode.NodeID;
                            if (NodeNameExsits(_MeasurementNode, BLShared.UIModes.NewEntry))
                            {
                                Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                                return false;
                            }
                        }
                        //save node
                        _MeasurementNode.ParentID = ParentNode.NodeID;
                        // Target order plus one, as for tree nodes. There is no database-target
                        // special case here, unlike CopyPasteBelow.
                        _MeasurementNode.NodeOrder = TargetNode.NodeOrder + 1;
                        IncreaseNodeOrder(Convert.ToInt32(_MeasurementNode.ParentID), Convert.ToInt32(_MeasurementNode.NodeOrder));
                        UpdateCategory(_MeasurementNode);
                        break;
                    default:
                        Log.Instance.LogMsg("Invalid paste. source node has invalid type.", Log.Level.Error);
                        return false;
                }
                //increase the order of the siblings after the target, not of the source
                _sSQL = "update tbl_mast_nodes set node_order=node_order+1 where node_parentid={0} and node_order>{1} and node_id<>{2};";
                // The > comparison leaves the target in place, and the source is excluded.
                // Example: target 3, source saved at 4; siblings at 4 and 5 become 5 and 6, and
                // the source stays at 4.
                _sSQL = string.Format(_sSQL, ParentNode.NodeID, TargetNode.NodeOrder, SourceNodeID);
                ExecuteSQL(_sSQL);
                return true;
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Error occured while trying to cut-paste the node below selected node. " + ex.Message, Log.Level.Error);
                // Errors are logged with the cut-paste-below context and rethrown.
                throw ex;
            } 
        }
        /// <summary>
        /// Bumps the cached order of every child of ParentID whose order is at or above
        /// CurrentOrder. Example: children at 1, 4 and 6 with CurrentOrder 4 become 1, 5 and 7.
        /// Only _TreeNodeList is touched. Any failure, including a missing key, is rethrown as
        /// GARRALIAException.
        /// </summary>
        private bool IncreaseNodeOrder(int ParentID, int CurrentOrder)
        {
            try
            {
                // The parent's cached entry is looked up by ID. A missing key, or a value that is
                // not a NodeBaseView, ends in the wrapped exception.
                NodeBaseView ParentNode = _TreeNodeList[ParentID] as NodeBaseView;
                for (int i = 0; i < ParentNode.ChildNodes.Count; i++)
                {
                    // ChildNodes holds the keys of the children in _TreeNodeList, and each one is
                    // resolved to its cached view before its order is compared.
                    NodeBaseView ChildNode = _TreeNodeList[ParentNode.ChildNodes[i]] as NodeBaseView;
                    if (ChildNode.NodeOrder >= CurrentOrder)
                        ChildNode.NodeOrder++;
                }
                return true;
            }
            catch (Exception Ex)
            {
                throw new GARRALIAException(Ex.Message, "NodeDataAccess", "IncreaseNodeOrder(int ParentID, int CurrentOrder)");
            }
        }
        
        /// <summary>
        /// Appends to NodeIDs, as strings, the ID of CurrentNode and of every node below it, depth
        /// first, with each parent before its children. Example: database 1 holding tree node 2,
        /// which holds category 3 and tree node 4, yields "1", "2", "3", "4". The list is supplied
        /// and kept by the caller, and existing entries are not cleared.
        /// </summary>
        private void  GetNodeIDs(List<string> NodeIDs, NodeBase CurrentNode)
        {
            switch(CurrentNode.TreeNodeType)
            {
                // A database adds itself and recurses into each of its child nodes in list order.
                case NodeBusinessLogic.TreeNodeTypes.Database:
                    DatabaseNode _Database = CurrentNode as DatabaseNode;
                    NodeIDs.Add(_Database.NodeID.ToString());
                    for(int i=0;i<_Database.ChildNodes.Count; i++)
                    {
                        GetNodeIDs(NodeIDs, _Database.ChildNodes[i]);
                    }
                    break;

                // A tree node is handled like a database, adding itself and then its subtree.
                case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                    TreeNode _TreeNode = CurrentNode as TreeNode;
                    NodeIDs.Add(_TreeNode.NodeID.ToString());
                    for(int i=0;i<_TreeNode.ChildNodes.Count; i++)
                    {
                        GetNodeIDs(NodeIDs, _TreeNode.ChildNodes[i]);
                    }
                    break;

                case NodeBusinessLogic.TreeNodeTypes.Category:
                    // A category is treated as a leaf, so only its own ID is added. A node of any
                    // other type adds nothing, and nothing below it is visited.
                    NodeIDs.Add(CurrentNode.NodeID.ToString());
                    break;
            }
        }
                
        #endregion
    }
}
