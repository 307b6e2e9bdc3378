/*
 * Reads, looks up, checks and deletes nodes of a hierarchy stored in tbl_mast_nodes, with two
 * storage paths chosen by _Database.DbType. On SQLite it builds SQL text and reads it through
 * ExecuteReader; on any other type GetNode, GetNodeList, GetNodeID and DeleteNode instead ask
 * PersistenceFacade for each of three node classes (DatabaseNode, TreeNode, MeasurementNode) in
 * turn. GetNode picks a typed loader from the node's kind, and DeleteNode gathers a node and its
 * whole subtree before removing them. The name-clash, next-order and extended-category helpers run
 * the same SQL on both types, with an active=true filter on non-SQLite databases. Every query goes
 * through the shared instance field _sSQL, set just before use, and the private GetTreeStructure
 * overloads fetch a root node and pass it to FillNode to build the tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.SystemImage;
using UltraWave_Suite.Database;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.Properties;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Event;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.Persistency.Model.Filters;
using UltraWave_Suite.Persistency.Model;
using UltraWave_Suite.Device;
using UltraWave_Suite.Base_Classes;
using System.Windows.Forms;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess : DataAccess
    {
        #region Actual methods

        #region CRUD methods

        /// <summary>
        /// Retrieve a data record using Node's ID as search condition
        /// </summary>
        /// <param name="node_ID">
        /// Node's ID of the record for return. Record count is expected to be 1.
        /// </param>
        /// <param name="WithNodeIcons">
        /// If true return Node with icon file included.
        /// </param>
        /// <param name="WithNavigationImage">
        /// If true return Node with navigation image included.
        /// </param>
        /// <param name="WithEvents">
        /// If true return Node with Events included.
        /// </param>
        /// <param name="WithAlarmLevel">
        /// If true return Node with Alarm Level included.
        /// </param>
        /// <returns></returns>
        public NodeBase GetNode(int node_ID, bool WithNodeIcons, bool WithNavigationImage, bool WithEvents, bool WithAlarmLevel)
        {
            IDataReader dr = null;
            // Stays None when no row matches, so the switch below falls to its default case and
            // the method returns null.
            NodeBusinessLogic.TreeNodeTypes node_key = NodeBusinessLogic.TreeNodeTypes.None;            

            // SQLite keeps the node kind in the node_key column, so one query decides which loader
            // to call; other databases keep each kind in its own persisted class, and those
            // classes are probed in the else branch.
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                try
                {
                    this._sSQL = String.Format(@"select node_key from tbl_mast_nodes where node_id={0};", node_ID);
                    dr = ExecuteReader(this._sSQL);
                    if (dr.Read())
                    {
                        // node_key holds the integer value of TreeNodeTypes; for example a value
                        // equal to TreeNodeTypes.Category sends the call to GetCategory, which
                        // receives only the alarm level flag.
                        node_key = (NodeBusinessLogic.TreeNodeTypes)Convert.ToInt32(dr["node_key"].ToString());
                    }
                    // The reader is closed before the typed loader runs its own query; the finally
                    // block still closes it if an exception is thrown before this point.
                    dr.Close();

                    switch (node_key)
                    {
                        case NodeBusinessLogic.TreeNodeTypes.Database: 
                            return GetDatabase(node_ID, WithNodeIcons);
                        case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                            return GetTreeNode(node_ID, WithNodeIcons, WithNavigationImage, WithEvents);
                        case NodeBusinessLogic.TreeNodeTypes.Category:
                            return GetCategory(node_ID, WithAlarmLevel);
                        default:
                            return null;
                    }
                }
                catch (Exception expt)
                {
                    // Every failure, including one thrown by the typed loaders, is rethrown as
                    // GARRALIAException carrying only the original message plus the class and
                    // method names.
                    throw new GARRALIAException(expt.Message,
                                      "NodeDataAccess",
                                      "GetNode(int NodeID, bool WithNodeIcons,bool WithNavigationImage, bool WithEvents, bool WithAlarmLevel)");
                }
                finally
                {
                    if (dr != null) { dr.Close(); }
                }
            }
            else
            {
                List<Object> objectTypeOfNodesExists;
                try
                {
                    // Probes the classes in a fixed order: DatabaseNode, then TreeNode, then
                    // MeasurementNode. An ID found once in a class returns that class's loader
                    // result; found more than once it throws, and that throw is caught below and
                    // rewrapped.
                    objectTypeOfNodesExists = PersistenceFacade.GetInstance.Get(new DatabaseNode() { NodeID = node_ID }, DatabaseNode.className);
                    if(objectTypeOfNodesExists.Count > 0)
                    {
                        if (objectTypeOfNodesExists.Count == 1)
                        {
                           return GetDatabase(node_ID, WithNodeIcons);
                        }
                        else
                        {
                            throw new Exception(String.Format("Dupplicates DatabaseNode for NodeID = {0}",node_ID));
                        }
                    }
                    objectTypeOfNodesExists = PersistenceFacade.GetInstance.Get(new TreeNode() { NodeID = node_ID }, TreeNode.className);
                    if (objectTypeOfNodesExists.Count > 0)
                    {
                        if (objectTypeOfNodesExists.Count == 1)
                        {
                            return GetTreeNode(node_ID, WithNodeIcons, WithNavigationImage, WithEvents);
                        }
                        else
                        {
                            throw new Exception(String.Format("Dupplicates TreeNode for NodeID = {0}", node_ID));
                        }
                    }
                    // MeasurementNode maps to the Category loader, matching the SQLite Category
                    // case.
                    objectTypeOfNodesExists = PersistenceFacade.GetInstance.Get(new MeasurementNode() { NodeID = node_ID }, MeasurementNode.className);
                    if (objectTypeOfNodesExists.Count > 0)
                    {
                        if (objectTypeOfNodesExists.Count == 1)
                        {
                            return GetCategory(node_ID, WithAlarmLevel);
                        }
                        else
                        {
                            throw new Exception(String.Format("Dupplicates MeasurementNode for NodeID = {0}", node_ID));
                        }
                    }
                    else
                    {
                        // No class holds the ID, so the result is null, as in the SQLite default
                        // case.
                        return null;
                    }
                }
                catch (Exception expt)
                {
                    throw new GARRALIAException(expt.Message,
                                      "NodeDataAccess",
                                      "GetNode(int NodeID, bool WithNodeIcons,bool WithNavigationImage, bool WithEvents, bool WithAlarmLevel)");
                }
            }
        }

        /// <summary>
        /// Returns all nodes based on the node IDs in the list
        /// Included node icon
        /// </summary>
        /// <returns></returns>
        public List<NodeBase> GetNodeList(string[] NodeIDs)
        {
            IDataReader dr = null;
            List<NodeBase> _listNodes = new List<NodeBase>();
            NodeBase _node = null;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // Each ID is parsed with Convert.ToInt32 and written back as text, so only
                // integers reach the IN list; a non-numeric ID throws a FormatException here,
                // outside the try block, before any query runs. Example: {"3","12"} gives node_id
                // in (3,12).
                this._sSQL = String.Format(@"select node_id, node_name, node_key, node_order from tbl_mast_nodes where node_id in ({0});", String.Join(",", Array.ConvertAll(NodeIDs, id => Convert.ToInt32(id).ToString())));

                try
                {
                    dr = ExecuteReader(this._sSQL);
                    while (dr.Read())
                    {
                        // Only ID, name, order and kind are filled on this path; no icon, image or
                        // child data is loaded. Rows arrive in the order the query returns them,
                        // not the order of NodeIDs.
                        _node = new NodeBase();

                        _node.NodeID = Convert.ToInt32(dr["node_id"].ToString());
                        _node.NodeName = dr["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                        {
                            _node.NodeName170 = dr["node_name_170"].ToString();
                        }
                        _node.NodeOrder = Convert.ToInt32(dr["node_order"].ToString());
                        _node.TreeNodeType = (NodeBusinessLogic.TreeNodeTypes)Convert.ToInt32(dr["node_key"].ToString());

                        _listNodes.Add(_node);
                    }
                    // The explicit close handles the normal path; the finally block covers the
                    // exception path.
                    dr.Close();

                    return _listNodes;
                }
                catch (Exception expt)
                {
                    throw expt;
                }
                finally
                {
                    if (dr != null) { dr.Close(); }
                }
            }
            else
            {
                try
                {
                    // NodeIDListFilter sends the whole ID array in one request with a null
                    // template object; each returned object is cast to NodeBase, so anything else
                    // in the result would throw an InvalidCastException.
                    List<object> nodeObjList= PersistenceFacade.GetInstance.Get(null, new NodeIDListFilter(NodeIDs), NodeBase.className);
                    for(int n=0; n < nodeObjList.Count; n++)
                    {
                        _listNodes.Add((NodeBase)nodeObjList[n]);
                    }
                    return _listNodes;
                }
                catch(Exception expt) { throw expt; }
            }
        }

        /// <summary>
        /// return a list of Node ID included starting node followed by its children
        /// </summary>
        /// <param name="NodeID"></param>
        /// <returns></returns>
        public List<string> GetNodeIDs(int NodeID)
        {
            List<string> _nodeIDList = new List<string>();

            // The list is filled by the two-argument overload from the tree returned by
            // GetEntireNode. IDs are kept as strings so they can be joined straight into an SQL IN
            // list, as DeleteNode does.
            GetNodeIDs(_nodeIDList, GetEntireNode(NodeID));

            return _nodeIDList;
        }

        /// <summary>
        /// Delete a node from database
        /// </summary>
        /// <param name="NodeID">
        /// Node's ID for the Node to be deleted.
        /// </param>
        public bool DeleteNode(int NodeID)
        {
            try
            {
                // Runs without a transaction and turns any failure into a GARRALIAException naming
                // this overload.
                return DeleteNode(NodeID, null);
            }
            catch (Exception expt)
            {
                throw new GARRALIAException(expt.Message,
                              "NodeDataAccess",
                              "DeleteNode(int NodeID)");
            }
        }

        /// <summary>
        /// Deletes the node and every node in its subtree. Returns false when no IDs are collected,
        /// or, on the non-SQLite path, when any ID matches no single object of the three classes;
        /// returns true after removal.
        /// </summary>
        public bool DeleteNode(int NodeID, IDbTransaction Trans)
        {
            List<string> _nodeIDList = new List<string>();            
            
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                #region On Local Database
                try
                {
                    // The whole subtree is collected first so that descendants are deleted in the
                    // same statement as the root.
                    GetNodeIDs(_nodeIDList, GetEntireNode(NodeID));
                    if (_nodeIDList.Count > 0)
                    {
                        string[] _nodeIDs = _nodeIDList.ToArray();
                        // One delete statement covers the root and all descendants; for example
                        // IDs 4, 9 and 11 give delete from tbl_mast_nodes where node_id in
                        // (4,9,11).
                        this._sSQL = String.Format(@"delete from tbl_mast_nodes where node_id in ({0});", String.Join(",", _nodeIDs));
                        // A non-null transaction only selects AttachAndExecuteSQL over ExecuteSQL;
                        // Trans itself is not handed to either call.
                        if (Trans != null) { AttachAndExecuteSQL(this._sSQL); } else { this.ExecuteSQL(this._sSQL); }
                        // RemoveNode gets the same ID list only after the delete returned; if the
                        // delete throws, it is not called.
                        RemoveNode(_nodeIDList);
                        return true;
                    }
                    else { return false; }
                }
                catch (Exception expt) {throw expt;} 
                #endregion
            }
            else
            {
                #region On UltraWave DB (@UWDB)
                try
                {
                    GetNodeIDs(_nodeIDList, GetEntireNode(NodeID));
                    if (_nodeIDList.Count > 0)
                    {
                        string[] _nodeIDs = _nodeIDList.ToArray();

                        // The three lists hold the m_guid of each node, grouped by class, because
                        // removal below goes by GUID per class rather than by node ID.
                        List<string> databaseNodeList = new List<string>();
                        List<string> treeNodeList = new List<string>();
                        List<string> measurementNodeList = new List<string>();
                        // Each ID must match exactly one object in one class. The probe order is
                        // DatabaseNode, TreeNode, MeasurementNode, and a count of zero or more
                        // than one moves on to the next class.
                        for(int i = 0; i < _nodeIDList.Count; i++)
                        {
                            List<object> nodeExist = PersistenceFacade.GetInstance.Get(new DatabaseNode() { NodeID = Convert.ToInt32(_nodeIDList[i]) }, DatabaseNode.className);
                            if(nodeExist.Count == 1)
                            {
                                databaseNodeList.Add(((DatabaseNode)nodeExist[0]).m_guid.ToString());
                            }
                            else
                            {
                                nodeExist = PersistenceFacade.GetInstance.Get(new TreeNode() { NodeID = Convert.ToInt32(_nodeIDList[i]) }, TreeNode.className);
                                if (nodeExist.Count == 1)
                                {
                                    treeNodeList.Add(((TreeNode)nodeExist[0]).m_guid.ToString());
                                }
                                else
                                {
                                    nodeExist = PersistenceFacade.GetInstance.Get(new MeasurementNode() { NodeID = Convert.ToInt32(_nodeIDList[i]) }, MeasurementNode.className);
                                    if (nodeExist.Count == 1)
                                    {
                                        measurementNodeList.Add(((MeasurementNode)nodeExist[0]).m_guid.ToString());
                                    }
                                    else
                                    {
                                        // An ID with no single match ends the method with false
                                        // before any Remove call, so nothing in the subtree is
                                        // deleted.
                                        return false;
                                    }
                                }
                            }
                        }

                        // Each class gets at most one Remove call carrying all of its GUIDs; for
                        // example a database node with two tree nodes under it gives one
                        // DatabaseNode call with one GUID and one TreeNode call with two.
                        if(databaseNodeList.Count > 0)
                        {
                            PersistenceFacade.GetInstance.Remove(new DatabaseNode(), new GuidListFilter(databaseNodeList.ToArray()), false);
                        }
                        if (treeNodeList.Count > 0)
                        {
                            PersistenceFacade.GetInstance.Remove(new TreeNode(), new GuidListFilter(treeNodeList.ToArray()), false);
                        }
                        if (measurementNodeList.Count > 0)
                        {
                            PersistenceFacade.GetInstance.Remove(new MeasurementNode(), new GuidListFilter(measurementNodeList.ToArray()), false);
                        }
                        // Reached only after every Remove call returned without throwing.
                        RemoveNode(_nodeIDList);
                        return true;
                    }
                    else { return false; }
                }
                catch (Exception expt) { throw expt; }
                #endregion
            }
        }

        #endregion

        #region Node Extra Information

        /// <summary>
        /// Retrieve Default Database Image from the database 
        /// </summary>
        /// <remarks>
        /// NodeImage.DefaultDatabaseIconID form value 
        /// will be used as search criteria.
        /// </remarks>
        /// <returns>SysImage object</returns>
        public SysImage GetDatabaseIcon()
        {
            SysConfigBusinessLogic _sysconfig = new SysConfigBusinessLogic();
            SysImage _image = null;
            IDataReader dr = null;
            int? DatabaseIconID = null;
            string databaseIconID = string.Empty;

            try
            {
                // The default setting is read as text. An empty string means no icon is
                // configured, so the method returns null without calling the image manager.
                databaseIconID = _sysconfig.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.DatabaseIconID);
                if (databaseIconID != string.Empty)
                {
                    // A non-empty value that is not an integer makes Convert.ToInt32 throw, and
                    // that exception is rethrown.
                    DatabaseIconID = Convert.ToInt32(databaseIconID);
                }

                // The image comes from _ImageManager by ID; this method issues no database query
                // of its own.
                if (DatabaseIconID.HasValue) { _image = _ImageManager.RetrieveImage(Convert.ToInt32(DatabaseIconID)); }
                return _image;
            }
            catch (Exception expt)
            {
                throw expt;
            }
            finally
            {
                if (dr != null) { dr.Close(); }
            }

        }

        /// <summary>
        /// Retrieve a node's ID using the node's Name and its
        /// Parent ID as search conditions
        /// </summary>
        /// <remarks>
        /// Usually you will get one result when you searching on this
        /// 2 criteria. However if for some reason the procedure returns
        /// more than one result then the need exceptions raise.
        /// </remarks>
        /// <param name="nodeName">
        /// Node's Name for search criteria
        /// </param>
        /// <param name="parentID">
        /// Node's Parent ID for search criteria
        /// </param>
        /// <returns>
        /// nullable int value for the node's ID requested
        /// </returns>
        public Nullable<int> GetNodeID(string nodeName, int parentID)
        {
            // Stays null when no node matches.
            Nullable<int> node_ID = null;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                IDataReader dr = null;
                try
                {
                    // Single quotes in the name are doubled, so a name such as Pump's Bay stays a
                    // single SQL string literal.
                    this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_parentid={1};", nodeName.Replace("'", "''"), parentID);
                    dr = ExecuteReader(this._sSQL);
                    // Only the first row is read. When several nodes share the name and parent,
                    // the first returned ID is used and no exception is raised.
                    if (dr.Read())
                    {
                        node_ID = Convert.ToInt32(dr["node_id"].ToString());
                    }
                    dr.Close();

                    return node_ID;
                }
                catch (Exception expt)
                {
                    throw new GARRALIAException(expt.Message,
                                      "NodeDataAccess",
                                      "GetNodeID(string nodeName, int parentID)");
                }
                finally
                {
                    if (dr != null) { dr.Close(); }
                }
            }
            else
            {
                try
                {
                    // Each class is asked for an object with this name and parent. Only a count of
                    // exactly one gives a result, so zero or duplicate matches fall through to the
                    // next class; if no class has exactly one match, the result is null.
                    List<Object> objectOfNodesExists = PersistenceFacade.GetInstance.Get(new DatabaseNode() { NodeName = nodeName, ParentID = parentID }, DatabaseNode.className);
                    if (objectOfNodesExists.Count == 1)
                    {
                        node_ID = ((DatabaseNode)objectOfNodesExists[0]).NodeID;
                    }
                    else
                    {
                        objectOfNodesExists = PersistenceFacade.GetInstance.Get(new TreeNode() { NodeName = nodeName, ParentID = parentID }, TreeNode.className);
                        if (objectOfNodesExists.Count == 1)
                        {
                            node_ID = ((TreeNode)objectOfNodesExists[0]).NodeID;
                        }
                        else
                        {
                            objectOfNodesExists = PersistenceFacade.GetInstance.Get(new MeasurementNode() { NodeName = nodeName, ParentID = parentID }, MeasurementNode.className);
                            if (objectOfNodesExists.Count == 1)
                            {
                                node_ID = ((MeasurementNode)objectOfNodesExists[0]).NodeID;
                            }
                        }
                    }
                    return node_ID;
                }
                catch (Exception expt)
                {
                    // Failures on this path are rewrapped the same way as on the SQLite path.
                    throw new GARRALIAException(expt.Message,
                                      "NodeDataAccess",
                                      "GetNodeID(string nodeName, int parentID)");
                }
            }
        }

        /// <summary>
        /// Check wether a node name has been used before 
        /// depending on the mode
        /// </summary>
        /// <remarks>
        /// When mode is NewEntry it will
        /// retrieve all node ID for a node
        /// with the same name same parent ID
        /// When mode is EditEdit it will
        /// retrieve all node ID for a node
        /// with same name same parent ID
        /// but different node id.
        /// 
        /// Procedure will aborted when the mode other than
        /// these two mode
        /// </remarks>
        /// <param name="CurrentNode">
        /// Node whose name, parent ID and node ID are the search criteria
        /// </param>
        /// <param name="CurrentMode">
        /// definition:  UIModes enumeration
        /// Mode for executing the procedure
        /// Valid mode: NewEntry and EditEntry
        /// </param>
        /// <returns>
        /// true when the name is already in use, otherwise false.
        /// </returns>
        public bool NodeNameExsits(NodeBase CurrentNode, BLShared.UIModes CurrentMode)
        {
            IDataReader dr = null;
            bool exists = false;

            // The mode and node kind choose the SQL text; the shared query below treats any
            // returned row as a name clash.
            switch (CurrentMode)
            {
                case BLShared.UIModes.NewEntry:
                    // TreeNode and Category names must be unique among the children of one parent.
                    // The as-cast gives null when the object is not a TreeNode, and the next line
                    // would then throw.
                    if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                    {
                        TreeNode node = (CurrentNode as TreeNode);

                        if(_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_parentid={1};", node.NodeName.Replace("'", "''"), node.ParentID);
                        }
                        else
                        {
                            // On non-SQLite databases rows with active false are ignored, so the
                            // name of an inactive node does not count as a clash.
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_parentid={1};", node.NodeName.Replace("'", "''"), node.ParentID);
                        }
                    }
                    else if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    {
                        MeasurementNode node = (CurrentNode as MeasurementNode);

                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_parentid={1};", node.NodeName.Replace("'", "''"), node.ParentID);
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_parentid={1};", node.NodeName.Replace("'", "''"), node.ParentID);
                        }
                    }
                    else if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                    {
                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            // Database nodes are compared with all database nodes regardless of
                            // parent, matched by node_key. GetHashCode on the enum value gives its
                            // underlying integer, the same number stored in node_key.
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_key={1};", CurrentNode.NodeName.Replace("'", "''"), NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_key={1};", CurrentNode.NodeName.Replace("'", "''"), NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                        }
                    }
                    break;
                case BLShared.UIModes.EditEntry:
                    if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                    {
                        TreeNode node = (CurrentNode as TreeNode);

                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            // In edit mode node_id<> excludes the node's own row, so keeping the
                            // current name is not reported as a clash. Example: node 7 named Pump
                            // under parent 2 clashes only if another child of parent 2 is also
                            // named Pump.
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_id<>{1} and node_parentid={2};", node.NodeName.Replace("'", "''"), node.NodeID, node.ParentID);
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_id<>{1} and node_parentid={2};", node.NodeName.Replace("'", "''"), node.NodeID, node.ParentID);
                        }
                    }
                    else if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    {
                        MeasurementNode node = (CurrentNode as MeasurementNode);

                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_id<>{1} and node_parentid={2};", node.NodeName.Replace("'", "''"), node.NodeID, node.ParentID);
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_id<>{1} and node_parentid={2};", node.NodeName.Replace("'", "''"), node.NodeID, node.ParentID);
                        }
                    }
                    else if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                    {
                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_id<>{1} and node_key={2};", CurrentNode.NodeName.Replace("'", "''"), CurrentNode.NodeID, NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_id<>{1} and node_key={2};", CurrentNode.NodeName.Replace("'", "''"), CurrentNode.NodeID, NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                        }
                    }
                    break;
                default:
                    // Any mode other than NewEntry or EditEntry is logged as an error and thrown
                    // before any query runs.
                    Log.Instance.LogMsg(String.Format("Invalid mode {0} passed in to NodeNameExsits procedure", CurrentMode.ToString()), Log.Level.Error);
                    throw new Exception(String.Format("Invalid mode {0} passed in to NodeNameExsits procedure", CurrentMode.ToString()));
            }

            try
            {
                // The same SQL is sent to both database types here, unlike GetNode, which uses the
                // facade on non-SQLite databases.
                dr = ExecuteReader(this._sSQL);
                if (dr.Read())
                {
                    exists = true;
                    //current node name exists
                    //need to warn Administrator
                }
                else
                {
                    exists = false;
                    //current node name doesn't exists
                    //no need to warn Administrator
                }
                dr.Close();

                return exists;
            }
            catch (Exception expt)
            {
                throw expt;
            }
            finally
            {
                if (dr != null) { dr.Close(); }
            }
        }

        /// <summary>
        /// Same check as NodeNameExsits, except that for TreeNode and Category nodes the parent
        /// compared is targetNodeId instead of the node's own ParentID, so a name can be checked
        /// against another node's children. Database nodes ignore targetNodeId.
        /// </summary>
        public bool NodeNameExists(NodeBase CurrentNode, int targetNodeId, BLShared.UIModes CurrentMode)
        {
            IDataReader dr = null;
            bool exists = false;

            switch (CurrentMode)
            {
                case BLShared.UIModes.NewEntry:
                    if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                    {
                        TreeNode node = (CurrentNode as TreeNode);

                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            // Example: a TreeNode named Motor checked against target 15 clashes
                            // with any child of node 15 named Motor.
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_parentid={1};", node.NodeName.Replace("'", "''"), targetNodeId);
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_parentid={1};", node.NodeName.Replace("'", "''"), targetNodeId);
                        }
                    }
                    else if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    {
                        MeasurementNode node = (CurrentNode as MeasurementNode);

                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_parentid={1};", node.NodeName.Replace("'", "''"), targetNodeId);
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_parentid={1};", node.NodeName.Replace("'", "''"), targetNodeId);
                        }
                    }
                    else if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                    {
                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_key={1};", CurrentNode.NodeName.Replace("'", "''"), NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_key={1};", CurrentNode.NodeName.Replace("'", "''"), NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                        }
                    }
                    break;
                case BLShared.UIModes.EditEntry:
                    if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                    {
                        TreeNode node = (CurrentNode as TreeNode);

                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            // The node's own ID is still excluded. When targetNodeId equals its
                            // current parent, the result matches NodeNameExsits in edit mode.
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_id<>{1} and node_parentid={2};", node.NodeName.Replace("'", "''"), node.NodeID, targetNodeId);
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_id<>{1} and node_parentid={2};", node.NodeName.Replace("'", "''"), node.NodeID, targetNodeId);
                        }
                    }
                    else if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    {
                        MeasurementNode node = (CurrentNode as MeasurementNode);

                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_id<>{1} and node_parentid={2};", node.NodeName.Replace("'", "''"), node.NodeID, targetNodeId);
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_id<>{1} and node_parentid={2};", node.NodeName.Replace("'", "''"), node.NodeID, targetNodeId);
                        }
                    }
                    else if (CurrentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                    {
                        if (_Database.DbType == DAShared.DbTypes.SQLite)
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where node_name='{0}' and node_id<>{1} and node_key={2};", CurrentNode.NodeName.Replace("'", "''"), CurrentNode.NodeID, NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                        }
                        else
                        {
                            this._sSQL = String.Format(@"select node_id from tbl_mast_nodes where active=true and node_name='{0}' and node_id<>{1} and node_key={2};", CurrentNode.NodeName.Replace("'", "''"), CurrentNode.NodeID, NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                        }
                    }
                    break;
                default:
                    Log.Instance.LogMsg(String.Format("Invalid mode {0} passed in to NodeNameExsits procedure", CurrentMode.ToString()), Log.Level.Error);
                    throw new Exception(String.Format("Invalid mode {0} passed in to NodeNameExsits procedure", CurrentMode.ToString()));
            }

            try
            {
                dr = ExecuteReader(this._sSQL);
                if (dr.Read())
                {
                    exists = true;
                    //current node name exists
                    //need to warn Administrator
                }
                else
                {
                    exists = false;
                    //current node name doesn't exists
                    //no need to warn Administrator
                }
                dr.Close();

                return exists;
            }
            catch (Exception expt)
            {
                throw expt;
            }
            finally
            {
                if (dr != null) { dr.Close(); }
            }
        }

        /// <summary>
        /// Gets next order number for child node
        /// </summary>
        /// <param name="NodeParentID">
        /// Node's parent ID of the child node that needs to
        /// have next order number
        /// </param>
        /// <returns>
        /// int value of the next order number for the child node
        /// </returns>
        public int GetNextOrderNumber(int NodeParentID)
        {
            IDataReader dr = null;
            int next_order_number = 0;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // Returns max(node_order)+1 among the parent's children, or 0 when it has none.
                // For example, children ordered 0, 1 and 4 give 5, not 2, so gaps in the sequence
                // are never filled.
                this._sSQL = String.Format(@"select case when max(node_order) is null then 0 else max(node_order)+1 end as next_order from tbl_mast_nodes where node_parentid={0};", NodeParentID);
            }
            else
            {
                // Inactive children are left out here, so on non-SQLite databases their order
                // numbers do not raise the result.
                this._sSQL = String.Format(@"select case when max(node_order) is null then 0 else max(node_order)+1 end as next_order from tbl_mast_nodes where active=true and node_parentid={0};", NodeParentID);
            }
            try
            {
                // This call passes true as a second argument to ExecuteReader, unlike the other
                // queries in this file.
                dr = ExecuteReader(this._sSQL, true);
                if (dr.Read())
                {
                    // If no row is read, the result stays 0.
                    next_order_number = Convert.ToInt32(dr["next_order"].ToString());
                }
                dr.Close();

                // Logged at verbose level with both the parent ID and the computed number.
                Log.Instance.LogMsg("retrieve next node order number for parent id = " + NodeParentID.ToString() + " next order no = " + next_order_number.ToString(), Log.Level.Verbose);

                return next_order_number;
            }
            catch (Exception expt)
            {
                throw expt;
            }
            finally
            {
                if (dr != null) { dr.Close(); }
            }
        }

        /// <summary>
        /// Returns whether the category is an extended sensor category
        /// </summary>
        /// <param name="CategoryID">Category to check</param>
        /// <returns>Return true if the category is an extended sensor category</returns>
        public bool IsExtendedCategory(int CategoryID)
        {
            SensorBusinessLogic _sensor = new SensorBusinessLogic();
            IDataReader dr = null;
            bool isExtended = false;
            string softID = string.Empty;

            // The category's soft_id is looked up by node ID; this SQL runs on both database
            // types.
            this._sSQL = String.Format(@"select soft_id from tbl_mast_categorydetail where node_id={0};", CategoryID);

            try
            {
                dr = ExecuteReader(this._sSQL);
                if (dr.Read())
                {
                    softID = dr["soft_id"].ToString();
                }
                dr.Close();

                // A missing row or an empty soft_id leaves the result false without calling
                // RetrieveSensorGroupType.
                if (softID != string.Empty)
                {
                    SensorBusinessLogic.SensorGroups group = _sensor.RetrieveSensorGroupType(softID);
                    // Only Ultrasound_Extended and Acoustic_Extended count as extended; any other
                    // group returned gives false.
                    if (group == SensorBusinessLogic.SensorGroups.Ultrasound_Extended || group == SensorBusinessLogic.SensorGroups.Acoustic_Extended)
                    {
                        isExtended = true;
                    }
                    else
                    {
                        isExtended = false;
                    }
                }

                return isExtended;
            }
            catch (Exception expt)
            {
                throw expt;
            }
            finally
            {
                if (dr != null) { dr.Close(); }
            }
        }

        #endregion

        #region Node Structure Tree
        /// <summary>
        /// Retrieve the node tree based on the node as parent id
        /// </summary>
        /// <param name="ParentID">
        /// Node's ID for the starting point to retrieve node tree
        /// The value passed to the procedure
        /// </param>
        /// <returns>
        /// the node tree is a hierarchical object structure
        /// based on the parent id search criteria.
        /// </returns>
        private NodeBase GetTreeStructure(int ParentID)
        {
            try
            {
                // Uses the single-argument GetNode overload. NodeCounter is incremented whether or
                // not a node was found.
                NodeBase parentNode = GetNode(ParentID);
                NodeCounter++;
                // When the root is missing, nothing else is loaded and null is returned.
                if (parentNode != null)
                {
                    DateTime start = DateTime.Now;

                    // Every list is fetched once for the whole subtree under ParentID, so FillNode
                    // can assemble the tree from these lists instead of querying per node.
                    List<NodeBase> ListOfNodes = GetAllNodeRecords(ParentID);
                    List<NodeImageRel> listOfNodeIcons = GetAllNodeImages(ParentID);
                    List<NodeImageRel> listOfNodeNavImages = GetAllNavImageRel(ParentID);
                    List<Event.Event> eventsForNodes = GetAllNodeEvents(ParentID);
                    List<CategoryDetail> nodeCategoryDetails = GetAllCategoryDetails(ParentID);
                    List<AlarmInNode> listOfAlarms = GetAllAlarmHeaderIDInNode(ParentID);
                    MeasurementBusinessLogic _measurement = new MeasurementBusinessLogic();
                    // Reading rows, one list per measurement kind, are each passed to FillNode
                    // together with the matching field table built below.
                    List<DataRow> listOfUSRms = _measurement.GetAllUSStaticReadingsNeededForAlarmLevel(ParentID);
                    List<DataRow> listOfAcousticRms = _measurement.GetAllAcousticStaticReadingsNeededForAlarmLevel(ParentID);
                    List<DataRow> listOfRpm = _measurement.GetAllRPMReadingsNeededForAlarmLevel(ParentID);
                    List<DataRow> listOfTemp = _measurement.GetAllTempReadingsNeededForAlarmLevel(ParentID);
                    List<DataRow> listOfMfl = _measurement.GetAllMFLReadingsNeededForAlarmLevel(ParentID);
                    List<DataRow> listOfHum = _measurement.GetAllHumidityReadingsNeededForAlarmLevel(ParentID);
                    List<DataRow> listOfAcceleroRms = _measurement.GetAllAcceleroStaticReadingsNeededForAlarmLevel(ParentID);

                    // Each table pairs the column names of one reading list with numbers that
                    // FillNode receives. The numbers differ between tables; mes_datetime, for
                    // example, has one value in UPSDFieldType and another in SSAFieldType, so each
                    // table must stay matched to its own reading list.
                    Hashtable UPSDFieldType = new Hashtable();

                    UPSDFieldType.Add("node_id", 1);
                    UPSDFieldType.Add("mes_datetime", 10);
                    UPSDFieldType.Add("mes_rms", 4);
                    UPSDFieldType.Add("mes_peak", 5);
                    UPSDFieldType.Add("mes_realpeak", 18);
                    UPSDFieldType.Add("USCrestFactor", 21);

                    Hashtable SSAFieldType = new Hashtable();

                    SSAFieldType.Add("node_id", 1);
                    SSAFieldType.Add("mes_rms", 4);
                    SSAFieldType.Add("mes_peak", 5);
                    SSAFieldType.Add("mes_datetime", 7);
                    
                    // The RPM, temperature and MFL tables hold identical entries but are kept as
                    // separate objects.
                    Hashtable mRpmFieldType = new Hashtable();

                    mRpmFieldType.Add("node_id", 1);
                    mRpmFieldType.Add("mes_datetime", 5);
                    mRpmFieldType.Add("mes_rms", 4);

                    Hashtable mTempFieldType = new Hashtable();

                    mTempFieldType.Add("node_id", 1);
                    mTempFieldType.Add("mes_datetime", 5);
                    mTempFieldType.Add("mes_rms", 4);

                    Hashtable MeasurementMFLFieldType = new Hashtable();

                    MeasurementMFLFieldType.Add("node_id", 1);
                    MeasurementMFLFieldType.Add("mes_datetime", 5);
                    MeasurementMFLFieldType.Add("mes_rms", 4);

                    Hashtable MeasurementHumidityFieldType = new Hashtable();

                    // The humidity table has two value columns, mes_dry and mes_relativehumidity,
                    // where the other tables have mes_rms.
                    MeasurementHumidityFieldType.Add("node_id", 1);
                    MeasurementHumidityFieldType.Add("mes_datetime", 6);
                    MeasurementHumidityFieldType.Add("mes_dry", 4);
                    MeasurementHumidityFieldType.Add("mes_relativehumidity", 5);

                    // Hashtable.Add throws on a duplicate key, so each column name can appear only
                    // once per table.
                    Hashtable VSAFieldType = new Hashtable();

                    VSAFieldType.Add("node_id", 1);
                    VSAFieldType.Add("mes_rms", 4);
                    VSAFieldType.Add("mes_realpeak", 5);
                    VSAFieldType.Add("mes_datetime", 10);
                    VSAFieldType.Add("mes_speed", 18);
                    VSAFieldType.Add("CrestFactorAcceleration", 21);
                    
                    // FillNode matches lists and tables by position. The seven reading lists and
                    // the seven field tables follow the same sequence: ultrasound, acoustic, RPM,
                    // temperature, MFL, humidity, accelerometer.
                    FillNode(parentNode, ListOfNodes, listOfNodeIcons, listOfNodeNavImages,
                        eventsForNodes, nodeCategoryDetails, listOfAlarms, listOfUSRms,
                        listOfAcousticRms, listOfRpm, listOfTemp, listOfMfl, listOfHum,
                        listOfAcceleroRms, UPSDFieldType, SSAFieldType, mRpmFieldType, 
                        mTempFieldType, MeasurementMFLFieldType, MeasurementHumidityFieldType, VSAFieldType);


                    // The timing starts after the root node was read, so it covers only the bulk
                    // loads and FillNode.
                    double TimeSpent = DateTime.Now.Subtract(start).TotalSeconds;
                    Log.Instance.LogMsg("Time spent to FillNode(): " + TimeSpent.ToString() + " sec", Log.Level.Verbose);
                }

                // FillNode works on this same object, so the returned root carries whatever it
                // attached.
                return parentNode;
            }
            catch (Exception expt)
            {
                throw expt;
            }

        }

        /// <summary>
        /// Retrieve the node tree based on the node as parent id
        /// and WithNodeIcons,WithNavigationImage,WithEvents,WithAlarmLevel options
        /// </summary>
        /// <param name="ParentID">
        /// Node's ID for the starting point to retrieve node tree
        /// </param>
        /// <param name="WithNodeIcons">
        /// If true each node will contain the icon image
        /// in the Icon property, otherwise not.
        /// </param>
        /// <param name="WithNavigationImage">
        /// If true each node that has navigation image associated
        /// will contain the navigation image id, otherwise not.
        /// </param>
        /// <param name="WithEvents">
        /// If true each node that has event will contain
        /// the events object, otherwise not
        /// </param>
        /// <param name="WithAlarmLevel">
        /// If true each node that has alarm level will contain
        /// each of its alarm levels, otherwise not
        /// </param>
        /// <returns>
        /// the node tree is a hierarchical object structure
        /// based on the parent id search criteria.
        /// The tree also controlled by with node icons,
        /// with navigation image, with events, with
        /// alarm level options.
        /// </returns>
        private NodeBase GetTreeStructure(int ParentID, bool WithNodeIcons, bool WithNavigationImage, bool WithEvents, bool WithAlarmLevel)
        {
            try
            {
                // All four flags go to GetNode for the root. FillNode then receives only the icon,
                // event and alarm level flags, so WithNavigationImage is not passed on to it.
                NodeBase parentNode = GetNode(ParentID, WithNodeIcons, WithNavigationImage, WithEvents, WithAlarmLevel);
                FillNode(parentNode, WithNodeIcons, WithEvents, WithAlarmLevel);

                return parentNode;
            }
            catch (Exception expt)
            {
                throw expt;
            }
        }
        #endregion

        #endregion
    }
}
