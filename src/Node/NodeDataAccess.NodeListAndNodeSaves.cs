/*
 * Maintains the in-memory node tree held in _TreeNodeList and writes new database nodes and tree
 * nodes to the tbl_mast_nodes table. The private helpers edit cached views in place, and each add,
 * modify or remove also updates the parent's ChildNodes list of integer ids and its ChildNodeType,
 * then sets _TreeNodeListChanged. The save methods choose a path by _Database.DbType. For SQLite
 * they build an insert string, append the LastInsertID statement and read the new id from the
 * returned row; for other types they go through PersistenceFacade and read the id back with Get.
 * Image rows are written with SaveNodeImage or SaveNodeImages inside the same transaction, and
 * every save overwrites the shared _sSQL field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.Database;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.Views.TreeView;
using UltraWave_Suite.Grease;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess : DataAccess
    {
        #region Private Methods

        /// <summary>
        /// Applies an edited TreeNode to the cached view with the same NodeID and moves it between
        /// parents when ParentID changed. It returns false only when no TreeNodeView is cached
        /// under that id. Any exception inside, for example a missing old parent, is rethrown as
        /// SDTException that keeps only the original message.
        /// </summary>
        private bool ModifyTreeNode(TreeNode CurrentTreeNode)
        {
            try
            {
                //Get TreeNode using key
                TreeNodeView treeNodeView = _TreeNodeList[CurrentTreeNode.NodeID] as TreeNodeView;

                // The as cast also yields null when the entry under that key is not a
                // TreeNodeView, so the edit is refused rather than applied to another kind of
                // view.
                if (treeNodeView == null)
                {
                    return false;
                }
                //Check whether any changes to the parent node
                if (treeNodeView.ParentID != (CurrentTreeNode.ParentID))
                {
                    //Find the old parent and delete the node
                    NodeBaseView oldParent = _TreeNodeList[treeNodeView.ParentID] as NodeBaseView;
                    // The old parent is found through the ParentID the view still holds at this
                    // point, before it is refilled. ChildNodes holds ints, so the id is converted
                    // to match. If no NodeBaseView is cached under the old ParentID, oldParent is
                    // null and the call ends in SDTException.
                    oldParent.ChildNodes.Remove(Convert.ToInt32(treeNodeView.NodeID));

                    // A parent left with no children is reset to ChildNodeTypes.None, so its type
                    // no longer names a kind of child it does not have.
                    if (oldParent.ChildNodes.Count == 0)
                    {
                        oldParent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.None;
                    }
                }

                //IF the alarmlevel is null, assign the orginal shared alarm level
                if (CurrentTreeNode.AlarmLevel == null)
                {
                    // Keeping the view's current level means a caller that leaves AlarmLevel null
                    // does not wipe the level when the view is refilled below.
                    CurrentTreeNode.AlarmLevel = treeNodeView.AlarmLevel;
                }

                //Now Prepare the same TreeNodeView
                PrepareTreeNodeView(treeNodeView, CurrentTreeNode);

                //Modify the TreeList
                _TreeNodeListChanged = true;

                //Now add to parent
                NodeBaseView parent = _TreeNodeList[treeNodeView.ParentID] as NodeBaseView;
                // This lookup runs after PrepareTreeNodeView, so it uses the ParentID the view
                // holds after being refilled. A null parent skips the relinking altogether.
                if (parent != null)
                {
                    // The parent's ChildNodeType follows the type of the child just edited. A node
                    // with any other TreeNodeTypes value leaves it unchanged.
                    if (treeNodeView.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                    {
                        parent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.TreeNode;
                    }
                    else if (treeNodeView.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    {
                        parent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.Category;
                    }

                    // When the parent did not change, the id is already in ChildNodes, and this
                    // IndexOf check keeps it from being added twice. A moved node is appended at
                    // the end of the new parent's list.
                    if (parent.ChildNodes.IndexOf(Convert.ToInt32(treeNodeView.NodeID)) < 0)
                    {
                        parent.ChildNodes.Add(Convert.ToInt32(treeNodeView.NodeID));
                    }
                }

                // true means the cached view was found and updated; nothing is written to the
                // database here.
                return true;
            }
            catch (Exception w2des)
            {
                // Edits made before a failure, such as removing the id from the old parent, are
                // not undone before the SDTException leaves the method.
                throw new SDTException(w2des.Message, "NodeDataAccess", "AddTreeNode(TreeNode CurrentTreeNode)");
            }
        }

        /// <summary>
        /// Copies the node fields and the CategoryDetail fields of a MeasurementNode onto a
        /// CategoryView. AddCategory uses it to fill a new view, and ModifyCategory uses it to
        /// refill a cached one in place.
        /// </summary>
        private bool PrepareCategoryView(CategoryView CategoryView, MeasurementNode CurrentCategory)
        {
            try
            {
                //Enter values
                CategoryView.NodeID = CurrentCategory.NodeID;
                CategoryView.NodeOrder = CurrentCategory.NodeOrder;
                CategoryView.ParentID = CurrentCategory.ParentID;
                CategoryView.NodeName = CurrentCategory.NodeName;
                CategoryView.TreeNodeType = CurrentCategory.TreeNodeType;
                CategoryView.AttachedAlarms = CurrentCategory.AttachedAlarms;
                CategoryView.AlarmLevel = CurrentCategory.AlarmLevel;
                CategoryView.CategoryIntervel = CurrentCategory.CategoryDetail.CategoryIntervel;
                CategoryView.IntervelType = CurrentCategory.CategoryDetail.IntervelType;
                CategoryView.CategorySensor = CurrentCategory.CategoryDetail.CategorySensor;
                // IsExtended is read through CategorySensor, so a CategoryDetail without a sensor
                // ends in SDTException.
                CategoryView.IsExtended = CurrentCategory.CategoryDetail.CategorySensor.IsExtended;
                // Grease is assigned only when GreaseId has a value. Otherwise a refilled view
                // keeps whatever Grease it already had, and a new view keeps its initial value.
                if (CurrentCategory.CategoryDetail.GreaseId.HasValue)
                {
                    CategoryView.Grease = GreaseBusinessLogic.FindGrease(CurrentCategory.CategoryDetail.GreaseId.Value);
                }
                // Returns true whenever no exception occurred; both callers in this file ignore
                // the result.
                return true;
            }
            catch (Exception w2des)
            {
                throw new SDTException(w2des.Message, "NodeDataAccess", "PrepareCategoryView(CategoryView CategoryView, Category CurrentCategory)");
            }
        }

        /// <summary>
        /// Creates a CategoryView for a new MeasurementNode, caches it under its NodeID and links
        /// it as a child of its cached parent. It returns false, without changing anything, when no
        /// NodeBaseView is cached under ParentID.
        /// </summary>
        private bool AddCategory(MeasurementNode CurrentCategory)
        {
            try
            {
                //Get the parent node
                NodeBaseView parentNodeView = _TreeNodeList[CurrentCategory.ParentID] as NodeBaseView;
                //Cannot add, catergory is under a non existing treenode
                if (parentNodeView == null)
                {
                    return false;
                }

                // The incoming node's AlarmLevel is cleared before it is copied, so every new
                // category view starts with a null AlarmLevel. The caller's object is changed as
                // well.
                CurrentCategory.AlarmLevel = null;

                //Prepare the category view
                CategoryView categorytView = new CategoryView();
                PrepareCategoryView(categorytView, CurrentCategory);

                //Add to the Hastable
                _TreeNodeList.Add(categorytView.NodeID, categorytView);
                // The view is listed both in _TreeNodeList, where lookups by id find it, and in
                // _CategoryViewList.
                _CategoryViewList.Add(categorytView);
                _TreeNodeListChanged = true;

                //Add the childnode to the TreeNode
                parentNodeView.ChildNodes.Add(Convert.ToInt32(categorytView.NodeID));
                // Unlike the modify methods, the id is appended here without an IndexOf check, and
                // the parent's ChildNodeType is always set to Category.
                parentNodeView.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.Category;

                return true;
            }
            catch (Exception w2des)
            {
                throw new SDTException(w2des.Message, "NodeDataAccess", "AddCategory(Category CurrentCategory)");
            }
        }

        /// <summary>
        /// Applies an edited MeasurementNode to the cached CategoryView with the same NodeID,
        /// following the same steps as ModifyTreeNode plus one extra rule for AttachedAlarms. It
        /// returns false when no CategoryView is cached under that id.
        /// </summary>
        private bool ModifyCategory(MeasurementNode CurrentCategory)
        {
            try
            {
                //Get Category using key
                CategoryView categoryView = _TreeNodeList[CurrentCategory.NodeID] as CategoryView;

                if (categoryView == null)
                {
                    return false;
                }
                //Check whether any changes to the parent node
                if (categoryView.ParentID != (CurrentCategory.ParentID))
                {
                    //Find the old parent and delete the node
                    NodeBaseView oldParent = _TreeNodeList[categoryView.ParentID] as NodeBaseView;
                    // Removes the id from the old parent while the view still holds the old
                    // ParentID. A missing old parent leaves oldParent null, and the call ends in
                    // SDTException.
                    oldParent.ChildNodes.Remove(Convert.ToInt32(categoryView.NodeID));

                    // Same reset as in ModifyTreeNode when the old parent has no children left.
                    if (oldParent.ChildNodes.Count == 0)
                    {
                        oldParent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.None;
                    }
                }

                //IF the AttachedAlarms is null, assign the orginal shared AttachedAlarms
                if (CurrentCategory.AttachedAlarms.Count == 0)
                {
                    // The test is on Count, so an empty list counts as no change and the view's
                    // existing list is reused. A null AttachedAlarms would throw here and end in
                    // SDTException.
                    CurrentCategory.AttachedAlarms = categoryView.AttachedAlarms;
                }

                //IF the alarmlevel is null, assign the orginal shared alarm level
                if (CurrentCategory.AlarmLevel == null)
                {
                    // Same rule as for AttachedAlarms: a null level keeps the cached one.
                    CurrentCategory.AlarmLevel = categoryView.AlarmLevel;
                }

                //Now Prepare the same CategoryView
                PrepareCategoryView(categoryView, CurrentCategory);

                //Modify the TreeList
                _TreeNodeListChanged = true;

                //Now add to parent
                NodeBaseView parent = _TreeNodeList[categoryView.ParentID] as NodeBaseView;
                // PrepareCategoryView has just copied the edited ParentID onto the view, so this
                // lookup finds the new parent when the category was moved.
                if (parent != null)
                {
                    // The ChildNodeType follows the view's TreeNodeType, which PrepareCategoryView
                    // copied from the edited node.
                    if (categoryView.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                    {
                        parent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.TreeNode;
                    }
                    else if (categoryView.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    {
                        parent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.Category;
                    }

                    // Prevents a second entry when the category stayed under the same parent. A
                    // moved category is appended to its new parent's list.
                    if (parent.ChildNodes.IndexOf(Convert.ToInt32(categoryView.NodeID)) < 0)
                    {
                        parent.ChildNodes.Add(Convert.ToInt32(categoryView.NodeID));
                    }
                }

                // true means only that the cached view was updated.
                return true;
            }
            catch (Exception w2des)
            {
                throw new SDTException(w2des.Message, "NodeDataAccess", "ModifyCategory(Category CurrentCategory)");
            }
        }

        /// <summary>
        /// Removes nodes from the cache only. NodeIds[0] is the node detached from its parent, and
        /// every id in the list, including that first one, is then dropped from _TreeNodeList. Ids
        /// arrive as strings and are converted with Convert.ToInt32 for each lookup, so an empty
        /// list or a non-numeric id ends in SDTException.
        /// </summary>
        private bool RemoveNode(List<string> NodeIds)
        {
            try
            {
                //Get the current node
                NodeBaseView currentNode = _TreeNodeList[Convert.ToInt32(NodeIds[0])] as NodeBaseView;
                // When the first id is not cached as a NodeBaseView, nothing is removed, not even
                // the other ids, and false is returned.
                if (currentNode == null)
                {
                    return false;
                }

                //Remove the childnode from the parent
                if (currentNode.ParentID.HasValue)
                {
                    // A node may have no ParentID, and its parent may be missing from the cache.
                    // Both cases skip the unlinking.
                    NodeBaseView parentNode = _TreeNodeList[Convert.ToInt32(currentNode.ParentID)] as NodeBaseView;
                    if (parentNode != null)
                    {
                        // Only the first id is taken out of a parent's ChildNodes. The other ids
                        // are removed from the cache below without any change to their parents'
                        // lists.
                        parentNode.ChildNodes.Remove(Convert.ToInt32(NodeIds[0]));

                        if (parentNode.ChildNodes.Count == 0)
                        {
                            parentNode.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.None;
                        }
                    }
                }

                //Remove from the TreeNodeList
                for (int i = 0; i < NodeIds.Count; i++)
                {
                    _TreeNodeList.Remove(Convert.ToInt32(NodeIds[i])); 
                }
                // The flag is set once after the loop, for the whole batch.
                _TreeNodeListChanged = true;

                return true;
            }
            catch (Exception w2des)
            {
                throw new SDTException(w2des.Message, "NodeDataAccess", "RemoveNode(int NodeID)");
            }
        }

        /// <summary>
        /// Inserts a database node as a new row and returns the id the database assigns, or null
        /// when no id comes back. A null ParentID is first replaced with GetRootParentID(), which
        /// changes the caller's object.
        /// </summary>
        private int? SaveDatabaseNode(DatabaseNode CurrentDatabase)
        {
            IDataReader dataReader = null;
            IDbTransaction Trans = null;
            // nodeID stays null until the new id is read back, and null is what the caller
            // receives when none is.
            int? nodeID = null;

            //check the current database's parent id. If empty -first init
            //assign it to -1 (the root element)
            int? parentID = CurrentDatabase.ParentID;
            if (!parentID.HasValue)
            {
                // The local parentID keeps the original null; only CurrentDatabase.ParentID
                // receives the root id, which the insert below reads.
                CurrentDatabase.ParentID = GetRootParentID();
            }

            //Optimized Database operation
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // node_name is passed as a parameter, while node_key, node_parentid and node_order
                // are written into the text with String.Format. node_key is the TreeNodeType's
                // GetHashCode() value, and node_parentid is the ParentID set above.
                _sSQL = @"insert into tbl_mast_nodes (node_name, node_key, node_parentid, node_order) 
                          values (@node_name,{0},{1},{2});";
                _sSQL = String.Format(_sSQL,
                                      CurrentDatabase.TreeNodeType.GetHashCode(),
                                      CurrentDatabase.ParentID,
                                      CurrentDatabase.NodeOrder);

                // The LastInsertID statement is appended, so the single command both inserts the
                // row and returns a row whose first column is read as the new id.
                _sSQL = _sSQL + _Database.LastInsertID("");

                IDbCommand dbCommand = _Database.GetCommand();
                dbCommand.CommandText = _sSQL;
                dbCommand.Connection = _Database.GetConnection();
                AddNodeNameParameter(dbCommand, CurrentDatabase.NodeName);

                // The connection is opened before the transaction is obtained, and the finally
                // below closes it again on every path.
                _Database.OpenConnection();
                Trans = _Database.GetTransaction();
                dbCommand.Transaction = Trans;

                try
                {
                    dataReader = dbCommand.ExecuteReader();
                    if (dataReader.Read())   //one row will be returned
                    {
                        // The value is read as text and then converted, so the conversion does not
                        // depend on the numeric type the provider returns.
                        nodeID = Convert.ToInt32(dataReader[0].ToString());
                    }

                    // The reader is closed before SaveNodeImage issues its own commands on the
                    // same transaction.
                    dataReader.Close();

                    // With an id, the icon row is written under that id and commits together with
                    // the node row. With no row returned, the insert is rolled back and null is
                    // returned.
                    if (nodeID.HasValue)
                    {
                        if (CurrentDatabase.DatabaseIcon != null)
                        {
                            SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), Trans);
                        }
                        Trans.Commit();
                    }
                    else
                    {
                        Trans.Rollback();
                    }

                    // parentID is reused to carry the new node's id, which is the method's return
                    // value.
                    parentID = nodeID;
                }
                catch (Exception e)
                {
                    // Any failure rolls back the node row and any image row, then rethrows the
                    // same exception object.
                    Trans.Rollback();
                    throw e;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                    if (Trans != null)
                    {
                        Trans.Dispose();
                    }
                    _Database.CloseConnection();
                }
            }
            else
            {
                // The non-SQLite path uses the transaction held by _Database itself, through
                // BeginTransaction, CommitTransaction and RollBackTransaction, rather than a local
                // IDbTransaction.
                _Database.OpenConnection();
                _Database.BeginTransaction();

                // NodeID and m_guid are cleared before Set, so the object handed to
                // PersistenceFacade carries no earlier identity. The new id is then read back with
                // Get.
                CurrentDatabase.NodeID = null;
                CurrentDatabase.m_guid = Guid.Empty;

                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentDatabase);

                    List<object> list = PersistenceFacade.GetInstance.Get(CurrentDatabase, DatabaseNode.className);
                    // The id is taken only when Get returns exactly one object; for zero or
                    // several, nodeID stays null.
                    if (list.Count == 1)
                    {
                        nodeID = Convert.ToInt32(((DatabaseNode)list[0]).NodeID);
                    }

                    // The icon row is written with _Database.CurrentTransaction, so it commits or
                    // rolls back together with the node row.
                    SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), _Database.CurrentTransaction);

                    _Database.CommitTransaction();

                    parentID = nodeID;
                }
                catch (Exception e)
                {
                    // Both the database transaction and the facade's cache are reset before the
                    // exception is rethrown.
                    _Database.RollBackTransaction();
                    PersistenceFacade.GetInstance.ClearCache();
                    throw e;
                }
                finally
                {
                    if (Trans != null)
                    {
                        Trans.Dispose();
                    }
                }
            }
            return parentID;
        }

        /// <summary>
        /// Save Database node to the perfomance database
        /// </summary>
        /// <param name="CurrentDatabase"></param>
        /// <param name="WithIcons"></param>
        /// <param name="PreserveID">Preserver the ID when copy paste</param>
        /// <returns></returns>
        private int? SaveDatabaseNode(DatabaseNode CurrentDatabase, bool WithIcons, bool PreserveID)
        {
            // WithIcons decides whether DatabaseIcon is saved, and PreserveID decides whether the
            // row keeps CurrentDatabase.NodeID or gets a new id. Each of the four paths commits
            // its own transaction and returns the id read back, or null.
            IDataReader dataReader = null;
            IDbTransaction Trans = null;
            int? nodeID = null;

            //check the current database's parent id. If empty -first init
            //assign it to -1 (the root element)
            int? parentID = CurrentDatabase.ParentID;
            if (!parentID.HasValue)
            {
                CurrentDatabase.ParentID = GetRootParentID();
            }

            // With PreserveID, the stored NodeID is reused as node_id, as the parameter note
            // describes for copy and paste.
            if (PreserveID)
            {
                //Optimized Database operation
                if (_Database.DbType == DAShared.DbTypes.SQLite)
                {
                    // node_id is written from NodeID through String.Format, so NodeID must hold a
                    // value here. A null would leave an empty slot in the values list.
                    _sSQL = @"insert into tbl_mast_nodes (node_id, node_name, node_key, node_parentid, node_order) 
                          values ({0},@node_name,{1},{2},{3});";
                    _sSQL = String.Format(_sSQL,
                                          CurrentDatabase.NodeID,
                                          CurrentDatabase.TreeNodeType.GetHashCode(),
                                          CurrentDatabase.ParentID,
                                          CurrentDatabase.NodeOrder);

                    _sSQL = _sSQL + _Database.LastInsertID("");

                    IDbCommand dbCommand = _Database.GetCommand();
                    dbCommand.CommandText = _sSQL;
                    dbCommand.Connection = _Database.GetConnection();
                    AddNodeNameParameter(dbCommand, CurrentDatabase.NodeName);

                    _Database.OpenConnection();
                    Trans = _Database.GetTransaction();
                    dbCommand.Transaction = Trans;

                    try
                    {
                        dataReader = dbCommand.ExecuteReader();
                        if (dataReader.Read())   //one row will be returned
                        {
                            nodeID = Convert.ToInt32(dataReader[0].ToString());
                        }

                        dataReader.Close();

                        if (nodeID.HasValue)
                        {
                            // Icons are written only when requested and present; the node row
                            // commits either way.
                            if (WithIcons && CurrentDatabase.DatabaseIcon != null)
                            {
                                SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), Trans);
                            }
                            Trans.Commit();
                        }
                        else
                        {
                            Trans.Rollback();
                        }

                        parentID = nodeID;
                    }
                    catch (Exception e)
                    {
                        Trans.Rollback();
                        throw e;
                    }
                    finally
                    {
                        if (dataReader != null)
                        {
                            dataReader.Close();
                        }
                        if (Trans != null)
                        {
                            Trans.Dispose();
                        }
                        _Database.CloseConnection();
                    }
                }
                else
                {
                    // The facade path for PreserveID does not clear NodeID or m_guid, so Set
                    // receives the object with its existing identity.
                    _Database.OpenConnection();
                    _Database.BeginTransaction();

                    try
                    {
                        PersistenceFacade.GetInstance.Set(CurrentDatabase);

                        List<object> list = PersistenceFacade.GetInstance.Get(CurrentDatabase, DatabaseNode.className);
                        if (list.Count == 1)
                        {
                            nodeID = Convert.ToInt32(((DatabaseNode)list[0]).NodeID);
                            // The icon is written only after exactly one object came back from
                            // Get, so it always has an id to attach to.
                            if (WithIcons && CurrentDatabase.DatabaseIcon != null)
                            {
                                SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), _Database.CurrentTransaction);
                            }
                        }

                        _Database.CommitTransaction();

                        parentID = nodeID;
                    }
                    catch (Exception e)
                    {
                        _Database.RollBackTransaction();
                        PersistenceFacade.GetInstance.ClearCache();
                        throw e;
                    }
                    finally
                    {
                        if (Trans != null)
                        {
                            Trans.Dispose();
                        }
                    }
                }
            }
            else
            {
                // Without PreserveID, the old NodeID is dropped before either branch, so the row
                // is inserted without it and a new id is read back.
                CurrentDatabase.NodeID = null;

                if (_Database.DbType == DAShared.DbTypes.SQLite)
                {
                    _sSQL = @"insert into tbl_mast_nodes (node_name, node_key, node_parentid, node_order) 
                          values (@node_name,{0},{1},{2});";
                    _sSQL = String.Format(_sSQL,
                                          CurrentDatabase.TreeNodeType.GetHashCode(),
                                          CurrentDatabase.ParentID,
                                          CurrentDatabase.NodeOrder);

                    _sSQL = _sSQL + _Database.LastInsertID("");

                    IDbCommand dbCommand = _Database.GetCommand();
                    dbCommand.CommandText = _sSQL;
                    dbCommand.Connection = _Database.GetConnection();
                    AddNodeNameParameter(dbCommand, CurrentDatabase.NodeName);

                    _Database.OpenConnection();
                    Trans = _Database.GetTransaction();
                    dbCommand.Transaction = Trans;

                    try
                    {
                        dataReader = dbCommand.ExecuteReader();
                        if (dataReader.Read())   //one row will be returned
                        {
                            nodeID = Convert.ToInt32(dataReader[0].ToString());
                        }

                        dataReader.Close();

                        if (nodeID.HasValue)
                        {
                            if (WithIcons && CurrentDatabase.DatabaseIcon != null)
                            {
                                SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), Trans);
                            }
                            Trans.Commit();
                        }
                        else
                        {
                            Trans.Rollback();
                        }

                        parentID = nodeID;
                    }
                    catch (Exception e)
                    {
                        Trans.Rollback();
                        throw e;
                    }
                    finally
                    {
                        if (dataReader != null)
                        {
                            dataReader.Close();
                        }
                        if (Trans != null)
                        {
                            Trans.Dispose();
                        }
                        _Database.CloseConnection();
                    }
                }
                else
                {
                    _Database.OpenConnection();
                    _Database.BeginTransaction();

                    // m_guid is cleared as well on the facade path; NodeID was already cleared
                    // above.
                    CurrentDatabase.NodeID = null;
                    CurrentDatabase.m_guid = Guid.Empty;

                    try
                    {
                        PersistenceFacade.GetInstance.Set(CurrentDatabase);

                        List<object> list = PersistenceFacade.GetInstance.Get(CurrentDatabase, DatabaseNode.className);
                        if (list.Count == 1)
                        {
                            nodeID = Convert.ToInt32(((DatabaseNode)list[0]).NodeID);
                            if (WithIcons && CurrentDatabase.DatabaseIcon != null)
                            {
                                SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), _Database.CurrentTransaction);
                            }
                        }

                        _Database.CommitTransaction();

                        parentID = nodeID;
                    }
                    catch (Exception e)
                    {
                        _Database.RollBackTransaction();
                        PersistenceFacade.GetInstance.ClearCache();
                        throw e;
                    }
                    finally
                    {
                        if (Trans != null)
                        {
                            Trans.Dispose();
                        }
                    }
                }
            }
            return parentID;
        }

        /// <summary>
        /// Makes the same choices as the three-argument overload, but the SQLite paths run on the
        /// caller's Trans: they neither open the connection nor commit, roll back or dispose
        /// anything. The caller must therefore open the connection, supply the transaction and
        /// finish it. The non-SQLite paths ignore Trans and work through _Database's own
        /// transaction instead.
        /// </summary>
        private int? SaveDatabaseNode(DatabaseNode CurrentDatabase, bool WithIcons, bool PreserveID, IDbTransaction Trans)
        {
            IDataReader dataReader = null;
            int? nodeID = null;

            //check the current database's parent id. If empty -first init
            //assign it to -1 (the root element)
            int? parentID = CurrentDatabase.ParentID;
            if (!parentID.HasValue)
            {
                CurrentDatabase.ParentID = GetRootParentID();
            }

            if (PreserveID)
            {
                //Optimized Database operation
                if (_Database.DbType == DAShared.DbTypes.SQLite)
                {
                    _sSQL = @"insert into tbl_mast_nodes (node_id, node_name, node_key, node_parentid, node_order) 
                          values ({0},@node_name,{1},{2},{3});";
                    _sSQL = String.Format(_sSQL,
                                          CurrentDatabase.NodeID,
                                          CurrentDatabase.TreeNodeType.GetHashCode(),
                                          CurrentDatabase.ParentID,
                                          CurrentDatabase.NodeOrder);

                    _sSQL = _sSQL + _Database.LastInsertID("");

                    IDbCommand dbCommand = _Database.GetCommand();
                    dbCommand.CommandText = _sSQL;
                    dbCommand.Connection = _Database.GetConnection();
                    AddNodeNameParameter(dbCommand, CurrentDatabase.NodeName);
                    // Binding the command to the caller's Trans is what ties this insert and its
                    // image rows to the caller's commit or rollback.
                    dbCommand.Transaction = Trans;

                    try
                    {
                        dataReader = dbCommand.ExecuteReader();
                        if (dataReader.Read())   //one row will be returned
                        {
                            nodeID = Convert.ToInt32(dataReader[0].ToString());
                        }

                        // The reader must be closed before SaveNodeImage uses the same
                        // transaction.
                        dataReader.Close();

                        // Nothing is committed here. When no id comes back the row is not rolled
                        // back either, and the caller decides what to do with the null result.
                        if (nodeID.HasValue)
                        {
                            if (WithIcons && CurrentDatabase.DatabaseIcon != null)
                            {
                                SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), Trans);
                            }
                        }

                        parentID = nodeID;
                    }
                    catch (Exception e)
                    {
                        // Exceptions pass on to the caller with no rollback here, because the
                        // transaction belongs to the caller.
                        throw e;
                    }
                    finally
                    {
                        if (dataReader != null)
                        {
                            dataReader.Close();
                        }
                    }
                }
                else
                {
                    _Database.OpenConnection();
                    _Database.BeginTransaction();

                    try
                    {
                        PersistenceFacade.GetInstance.Set(CurrentDatabase);

                        List<object> list = PersistenceFacade.GetInstance.Get(CurrentDatabase, DatabaseNode.className);
                        if (list.Count == 1)
                        {
                            nodeID = Convert.ToInt32(((DatabaseNode)list[0]).NodeID);
                            if (WithIcons && CurrentDatabase.DatabaseIcon != null)
                            {
                                SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), _Database.CurrentTransaction);
                            }
                        }

                        parentID = nodeID;
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
            }
            else
            {
                // NodeID is cleared so the insert takes a new id, which comes back through the
                // appended LastInsertID statement.
                CurrentDatabase.NodeID = null;

                if (_Database.DbType == DAShared.DbTypes.SQLite)
                {
                    //Proper insert statement
                    _sSQL = @"insert into tbl_mast_nodes (node_name, node_key, node_parentid, node_order) 
                          values (@node_name,{0},{1},{2});";
                    _sSQL = String.Format(_sSQL,
                                          CurrentDatabase.TreeNodeType.GetHashCode(),
                                          CurrentDatabase.ParentID,
                                          CurrentDatabase.NodeOrder);

                    _sSQL = _sSQL + _Database.LastInsertID("");

                    IDbCommand dbCommand = _Database.GetCommand();
                    dbCommand.CommandText = _sSQL;
                    dbCommand.Connection = _Database.GetConnection();
                    AddNodeNameParameter(dbCommand, CurrentDatabase.NodeName);
                    dbCommand.Transaction = Trans;

                    try
                    {
                        dataReader = dbCommand.ExecuteReader();
                        if (dataReader.Read())   //one row will be returned
                        {
                            nodeID = Convert.ToInt32(dataReader[0].ToString());
                        }

                        dataReader.Close();

                        if (nodeID.HasValue)
                        {
                            if (WithIcons && CurrentDatabase.DatabaseIcon != null)
                            {
                                SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), Trans);
                            }
                        }

                        // The returned value is the new id, or null if no row came back; the
                        // caller's transaction is left open either way.
                        parentID = nodeID;
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                    finally
                    {
                        if (dataReader != null)
                        {
                            dataReader.Close();
                        }
                    }
                }
                else
                {
                    // This path opens and commits its own _Database transaction, independent of
                    // the Trans passed in.
                    _Database.OpenConnection();
                    _Database.BeginTransaction();

                    CurrentDatabase.NodeID = null;
                    CurrentDatabase.m_guid = Guid.Empty;

                    try
                    {

                        PersistenceFacade.GetInstance.Set(CurrentDatabase);

                        List<object> list = PersistenceFacade.GetInstance.Get(CurrentDatabase, DatabaseNode.className);
                        if (list.Count == 1)
                        {
                            nodeID = Convert.ToInt32(((DatabaseNode)list[0]).NodeID);
                            if (WithIcons && CurrentDatabase.DatabaseIcon != null)
                            {
                                SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(nodeID), _Database.CurrentTransaction);
                            }
                        }

                        _Database.CommitTransaction();

                        parentID = nodeID;
                    }
                    catch (Exception e)
                    {
                        _Database.RollBackTransaction();
                        PersistenceFacade.GetInstance.ClearCache();
                        throw e;
                    }
                }
            }
            return parentID;
        }

        /// <summary>
        /// Save TreeNode node to the perfomance database
        /// </summary>
        /// <param name="CurrentTreeNode"></param>
        /// <returns></returns>
        private int? SaveTreeNodeNode(TreeNode CurrentTreeNode)
        {
            // Inserts a tree node with a new id and saves its icons and navigation image in the
            // same transaction. After a successful save it adds a clone with that id to
            // _TreeNodeList through AddTreeNode. Unlike SaveDatabaseNode, it does not replace a
            // null ParentID with the root id.
            IDataReader dataReader = null;
            IDbTransaction Trans = null;
            int? nodeID = null;

            //Optimized Database operation
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // This statement puts node_parentid before node_key, and the String.Format
                // arguments follow that order. A null ParentID would leave an empty slot in the
                // values list, so callers must pass a parent.
                _sSQL = @"insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) 
                          values (@node_name,{0},{1},{2});";
                _sSQL = String.Format(_sSQL,
                                      CurrentTreeNode.ParentID,
                                      CurrentTreeNode.TreeNodeType.GetHashCode(),
                                      CurrentTreeNode.NodeOrder);

                _sSQL = _sSQL + _Database.LastInsertID("");

                IDbCommand dbCommand = _Database.GetCommand();
                dbCommand.CommandText = _sSQL;
                dbCommand.Connection = _Database.GetConnection();
                AddNodeNameParameter(dbCommand, CurrentTreeNode.NodeName);


                _Database.OpenConnection();
                Trans = _Database.GetTransaction();
                dbCommand.Transaction = Trans;

                try
                {
                    dataReader = dbCommand.ExecuteReader();
                    if (dataReader.Read()) //one row will be returned
                    {
                        nodeID = Convert.ToInt32(dataReader[0].ToString());
                    }

                    dataReader.Close();

                    if (nodeID.HasValue)
                    {
                        //Saving all the icon images
                        if (CurrentTreeNode.NodeIcons.Count > 0)
                        {
                            // NodeIcons is written as a collection by SaveNodeImages, and the
                            // navigation image goes through SaveNodeImage. Both use Trans, so they
                            // commit with the node row.
                            SaveNodeImages(CurrentTreeNode.NodeIcons, Convert.ToInt32(nodeID), Trans);
                        }

                        //Save navigation image
                        if (CurrentTreeNode.NavigationImage != null)
                        {
                            SaveNodeImage(CurrentTreeNode.NavigationImage, Convert.ToInt32(nodeID), Trans);
                        }

                        // The cache is changed only after the commit, so a failure before this
                        // point leaves _TreeNodeList untouched.
                        Trans.Commit();


                        // The object Clone returns is cached, not the caller's object, and only
                        // the clone's NodeID is set to the new id. The caller's NodeID is left as
                        // it was on this path.
                        TreeNode cloneTreeNode = CurrentTreeNode.Clone() as TreeNode;
                        cloneTreeNode.NodeID = nodeID;

                        //In case nodeID is of any existing, then remove the key node
                        if (_TreeNodeList.ContainsKey(nodeID))
                        {
                            // Removing any entry already under the new id means AddTreeNode starts
                            // with no entry under that key.
                            _TreeNodeList.Remove(nodeID);
                        }
                        AddTreeNode(cloneTreeNode);
                    }
                    else
                    {
                        Trans.Rollback();
                    }

                    // Returns the new id, or null when the insert returned no row and was rolled
                    // back.
                    return nodeID;
                }
                catch (Exception e)
                {
                    Trans.Rollback();
                    throw e;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                    if (Trans != null)
                    {
                        Trans.Dispose();
                    }
                    _Database.CloseConnection();
                }
            }
            else
            {
                // On the facade path the caller's object itself is reset. m_guid and NodeID are
                // cleared before Set, so after the call CurrentTreeNode has no NodeID of its own.
                _Database.OpenConnection();
                _Database.BeginTransaction();

                try
                {
                    CurrentTreeNode.m_guid = Guid.Empty;
                    CurrentTreeNode.NodeID = null;

                    PersistenceFacade.GetInstance.Set(CurrentTreeNode);

                    List<object> list = PersistenceFacade.GetInstance.Get(CurrentTreeNode, TreeNode.className);
                    if (list.Count == 1)
                    {
                        nodeID = Convert.ToInt32(((TreeNode)list[0]).NodeID);
                    }

                    ////Saving all the icon images
                    if (CurrentTreeNode.NodeIcons.Count > 0)
                    {
                        SaveNodeImages(CurrentTreeNode.NodeIcons, Convert.ToInt32(nodeID), _Database.CurrentTransaction);
                    }

                    //Save navigation image
                    if (CurrentTreeNode.NavigationImage != null)
                    {
                        SaveNodeImage(CurrentTreeNode.NavigationImage, Convert.ToInt32(nodeID), _Database.CurrentTransaction);
                    }

                    // The commit comes before the clone is cached, the same order as on the SQLite
                    // path.
                    _Database.CommitTransaction();

                    //Need to Add this node to _TreeNodeList
                    TreeNode cloneTreeNode = CurrentTreeNode.Clone() as TreeNode;
                    cloneTreeNode.NodeID = nodeID;

                    //In case nodeID is of any existing, then remove the key node
                    if (_TreeNodeList.ContainsKey(nodeID))
                    {
                        _TreeNodeList.Remove(nodeID);
                    }
                    AddTreeNode(cloneTreeNode);

                    return nodeID;
                }
                catch (Exception e)
                {
                    _Database.RollBackTransaction();
                    PersistenceFacade.GetInstance.ClearCache();
                    throw e;
                }
                finally
                {
                    if (Trans != null)
                    {
                        Trans.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Works like the one-argument SaveTreeNodeNode. WithIcons decides whether NodeIcons and
        /// NavigationImage are saved, and PreserveID decides whether NodeID is written as node_id
        /// or a new id is assigned. The clone cached afterwards carries the id that was read back.
        /// </summary>
        private int? SaveTreeNodeNode(TreeNode CurrentTreeNode, bool WithIcons, bool PreserveID)
        {
            IDataReader dataReader = null;
            IDbTransaction Trans = null;
            int? nodeID = null;

            //Optimized Database operation
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // With PreserveID, NodeID is formatted into node_id and must hold a value.
                // ParentID must not be null in either form of the statement.
                if (PreserveID)
                {
                    _sSQL = @"insert into tbl_mast_nodes (node_id, node_name, node_parentid, node_key, node_order) 
                          values ({0},@node_name,{1},{2},{3});";
                    _sSQL = String.Format(_sSQL,
                                          CurrentTreeNode.NodeID,
                                          CurrentTreeNode.ParentID,
                                          CurrentTreeNode.TreeNodeType.GetHashCode(),
                                          CurrentTreeNode.NodeOrder);
                }
                else
                {
                    _sSQL = @"insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) 
                          values (@node_name,{0},{1},{2});";
                    _sSQL = String.Format(_sSQL,
                                          CurrentTreeNode.ParentID,
                                          CurrentTreeNode.TreeNodeType.GetHashCode(),
                                          CurrentTreeNode.NodeOrder);
                }

                _sSQL = _sSQL + _Database.LastInsertID("");

                IDbCommand dbCommand = _Database.GetCommand();
                dbCommand.CommandText = _sSQL;
                dbCommand.Connection = _Database.GetConnection();
                AddNodeNameParameter(dbCommand, CurrentTreeNode.NodeName);


                _Database.OpenConnection();
                Trans = _Database.GetTransaction();
                dbCommand.Transaction = Trans;

                try
                {
                    dataReader = dbCommand.ExecuteReader();
                    if (dataReader.Read()) //one row will be returned
                    {
                        nodeID = Convert.ToInt32(dataReader[0].ToString());
                    }

                    dataReader.Close();

                    if (nodeID.HasValue)
                    {
                        // When WithIcons is false, the node row is still committed and cached,
                        // just without image rows.
                        if (WithIcons)
                        {
                            //Saving all the icon images
                            if (CurrentTreeNode.NodeIcons.Count > 0)
                            {
                                SaveNodeImages(CurrentTreeNode.NodeIcons, Convert.ToInt32(nodeID), Trans);
                            }

                            //Save navigation image
                            if (CurrentTreeNode.NavigationImage != null)
                            {
                                SaveNodeImage(CurrentTreeNode.NavigationImage, Convert.ToInt32(nodeID), Trans);
                            }
                        }

                        // Committed before caching, so _TreeNodeList gains the node only once its
                        // row is stored.
                        Trans.Commit();

                        //Need to Add this node to _TreeNodeList
                        TreeNode cloneTreeNode = CurrentTreeNode.Clone() as TreeNode;
                        cloneTreeNode.NodeID = nodeID;

                        //In case nodeID is of any existing, then remove the key node
                        if (_TreeNodeList.ContainsKey(nodeID))
                        {
                            _TreeNodeList.Remove(nodeID);
                        }
                        AddTreeNode(cloneTreeNode);
                    }
                    else
                    {
                        Trans.Rollback();
                    }

                    // Returns the new id, or null after a rollback when no row came back.
                    return nodeID;
                }
                catch (Exception e)
                {
                    // A failure rolls back the insert and any image rows; a failure before the
                    // commit leaves _TreeNodeList as it was.
                    Trans.Rollback();
                    throw e;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                    if (Trans != null)
                    {
                        Trans.Dispose();
                    }
                    _Database.CloseConnection();
                }
            }
            else
            {
                // Without PreserveID, the caller's NodeID and m_guid are cleared before Set, as in
                // the one-argument overload. With PreserveID they are passed through unchanged.
                if (!PreserveID)
                {
                    CurrentTreeNode.m_guid = Guid.Empty;
                    CurrentTreeNode.NodeID = null;
                }

                _Database.OpenConnection();
                _Database.BeginTransaction();

                try
                {

                    PersistenceFacade.GetInstance.Set(CurrentTreeNode);

                    List<object> list = PersistenceFacade.GetInstance.Get(CurrentTreeNode, TreeNode.className);
                    // Icons are written only when exactly one object came back from Get, so the
                    // image rows always get the id that was read.
                    if (list.Count == 1)
                    {
                        nodeID = Convert.ToInt32(((TreeNode)list[0]).NodeID);

                        ////Saving all the icon images
                        if (WithIcons)
                        {
                            if (CurrentTreeNode.NodeIcons.Count > 0)
                            {
                                SaveNodeImages(CurrentTreeNode.NodeIcons, Convert.ToInt32(nodeID), _Database.CurrentTransaction);
                            }

                            //Save navigation image
                            if (CurrentTreeNode.NavigationImage != null)
                            {
                                SaveNodeImage(CurrentTreeNode.NavigationImage, Convert.ToInt32(nodeID), _Database.CurrentTransaction);
                            }
                        }
                    }

                    //Need to Add this node to _TreeNodeList
                    TreeNode cloneTreeNode = CurrentTreeNode.Clone() as TreeNode;
                    cloneTreeNode.NodeID = nodeID;

                    //In case nodeID is of any existing, then remove the key node
                    if (_TreeNodeList.ContainsKey(nodeID))
                    {
                        _TreeNodeList.Remove(nodeID);
                    }
                    AddTreeNode(cloneTreeNode);

                    _Database.CommitTransaction();

                    // Returns the id read back through Get, or null when Get did not return
                    // exactly one object.
                    return nodeID;
                }
                catch (Exception e)
                {
                    _Database.RollBackTransaction();
                    PersistenceFacade.GetInstance.ClearCache();
                    throw e;
                }
                finally
                {
                    if (Trans != null)
                    {
                        Trans.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
