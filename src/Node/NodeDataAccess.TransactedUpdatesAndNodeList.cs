/*
 * Writes node-tree changes to the database and keeps a static in-memory index of node views in
 * step with them. Each update or save method branches on the database type. For SQLite it builds
 * SQL text with numeric values formatted in and the node name bound as a parameter; for other
 * types it goes through PersistenceFacade Set and Get. After the node row is written, images,
 * category detail and attached alarms are saved under the same transaction, and ModifyTreeNode,
 * ModifyCategory or AddCategory refresh the cache. CreateNodeList and FillNodeList build that
 * cache by walking a node tree recursively.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.Database;
using static UltraWave_Suite.Database.DAShared;
using UltraWave_Suite.Node;
using static UltraWave_Suite.SystemImage.ImageBusinessLogic;
using UltraWave_Suite.Grease;
using UltraWave_Suite.Persistency.DAL;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess : DataAccess
    {
        /// <summary>
        /// Static index shared by every instance. It is keyed by boxed NodeID and holds the view
        /// objects FillNodeList creates: DatabaseView, TreeNodeView or CategoryView. The save
        /// methods drop any entry under a new id before calling AddCategory.
        /// </summary>
        private static Hashtable _TreeNodeList = new Hashtable();
        /// <summary>
        /// Created on the first CreateNodeList call and emptied together with _TreeNodeList while
        /// the rescue tree has not yet been loaded.
        /// </summary>
        private static List<Views.TreeView.CategoryView> _CategoryViewList = null;

        private static bool _TreeNodeListChanged = false;

        private static void AddNodeNameParameter(IDbCommand cmd, string nodeName)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = "@node_name";
            param.Value = nodeName ?? (object)DBNull.Value;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Writes a tree node's name, parent and order, then its node icons and navigation image,
        /// and only then refreshes the cached view through ModifyTreeNode. Returns true on success.
        /// Any failure is rethrown before ModifyTreeNode runs, so the cache is refreshed only after
        /// every write has gone through.
        /// </summary>
        public bool UpdateTreeNode(TreeNode CurrentTreeNode, IDbTransaction Trans)
        {
            // SQLite path: the caller's Trans is attached to the command and also passed to both
            // image writers, so all three writes run in one transaction.
            if (_Database.DbType == DbTypes.SQLite)
            {
                _sSQL = "update tbl_mast_nodes set node_name=@node_name, node_parentid={0}, node_order={1} where node_id={2};";
                // Example: ParentID 4, NodeOrder 2 and NodeID 17 give "update tbl_mast_nodes set
                // node_name=@node_name, node_parentid=4, node_order=2 where node_id=17;".
                _sSQL = string.Format(_sSQL, CurrentTreeNode.ParentID
                    , CurrentTreeNode.NodeOrder, CurrentTreeNode.NodeID);


                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = _sSQL;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;
                AddNodeNameParameter(cmd, CurrentTreeNode.NodeName);
                try
                {
                    cmd.ExecuteNonQuery();

                    // NodeID is nullable, so it is converted to int for the image writers;
                    // Convert.ToInt32 turns a null id into 0.
                    UpdateNodeImages(ImageTypes.NodeImage, CurrentTreeNode.NodeIcons, Convert.ToInt32(CurrentTreeNode.NodeID), Trans);
                    UpdateNodeImage(ImageTypes.NavigationImage, CurrentTreeNode.NavigationImage, Convert.ToInt32(CurrentTreeNode.NodeID), Trans);

                    ModifyTreeNode(CurrentTreeNode);

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
            else
            {
                // Other databases: the Trans argument is not used. The facade saves the node
                // object, and the image writers get the transaction held by the shared _Database
                // object.
                _Database.OpenConnection();
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentTreeNode);

                    UpdateNodeImages(ImageTypes.NodeImage, CurrentTreeNode.NodeIcons, Convert.ToInt32(CurrentTreeNode.NodeID), _Database.CurrentTransaction);
                    UpdateNodeImage(ImageTypes.NavigationImage, CurrentTreeNode.NavigationImage, Convert.ToInt32(CurrentTreeNode.NodeID), _Database.CurrentTransaction);

                    ModifyTreeNode(CurrentTreeNode);

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Same as the two-argument overload, except that node icons and the navigation image are
        /// rewritten only when WithDetail is true, and the SQLite path also logs the update at
        /// verbose level.
        /// </summary>
        public bool UpdateTreeNode(TreeNode CurrentTreeNode, IDbTransaction Trans, bool WithDetail)
        {
            if (_Database.DbType == DbTypes.SQLite)
            {
                _sSQL = "update tbl_mast_nodes set node_name=@node_name, node_parentid={0}, node_order={1} where node_id={2};";
                _sSQL = string.Format(_sSQL, CurrentTreeNode.ParentID
                    , CurrentTreeNode.NodeOrder, CurrentTreeNode.NodeID);


                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = _sSQL;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;
                AddNodeNameParameter(cmd, CurrentTreeNode.NodeName);
                try
                {
                    cmd.ExecuteNonQuery();

                    // With WithDetail false only the tbl_mast_nodes row changes, and the stored
                    // images stay as they were.
                    if (WithDetail)
                    {
                        UpdateNodeImages(ImageTypes.NodeImage, CurrentTreeNode.NodeIcons, Convert.ToInt32(CurrentTreeNode.NodeID), Trans);
                        UpdateNodeImage(ImageTypes.
                            NavigationImage, CurrentTreeNode.NavigationImage, Convert.ToInt32(CurrentTreeNode.NodeID), Trans);
                    }

                    Log.Instance.LogMsg("tree node updated to DB " + _Database.DbType.ToString() + " info " + CurrentTreeNode.ToString(), Log.Level.Verbose);
                    ModifyTreeNode(CurrentTreeNode);

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
            else
            {
                _Database.OpenConnection();
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentTreeNode);
                    // The facade has already saved the node by this point, so WithDetail only
                    // decides whether the images follow.
                    if (WithDetail)
                    {
                        UpdateNodeImages(ImageTypes.NodeImage, CurrentTreeNode.NodeIcons, Convert.ToInt32(CurrentTreeNode.NodeID), _Database.CurrentTransaction);
                        UpdateNodeImage(ImageTypes.NavigationImage, CurrentTreeNode.NavigationImage, Convert.ToInt32(CurrentTreeNode.NodeID), _Database.CurrentTransaction);
                    }

                    ModifyTreeNode(CurrentTreeNode);

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Inserts a new category node and returns its generated id, or null when none was read
        /// back. Once an id exists, the category detail takes that id and is saved, attached alarms
        /// are saved if there are any, and a clone carrying the id goes into the cache through
        /// AddCategory. On the SQLite path the caller's object keeps its previous NodeID.
        /// </summary>
        public int? SaveCategoryNode(MeasurementNode CurrentCategory, IDbTransaction Trans)
        {
            IDataReader dr = null;
            int? nNodeID = null;

            if (_Database.DbType == DbTypes.SQLite)
            {
                // node_key receives the hash code of TreeNodeType. The text from LastInsertID is
                // appended to the insert, and the code reads the new id from column 0 of the first
                // row of the same ExecuteReader call.
                _sSQL = "insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values (@node_name,{0},{1},{2});";
                _sSQL = string.Format(_sSQL
                    , CurrentCategory.ParentID, CurrentCategory.TreeNodeType.GetHashCode(), CurrentCategory.NodeOrder);
                _sSQL += _Database.LastInsertID(string.Empty); ;

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = _sSQL;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;
                AddNodeNameParameter(cmd, CurrentCategory.NodeName);
                try
                {
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        nNodeID = Convert.ToInt32(dr[0].ToString());
                    }

                    // The reader is closed before further commands run on the same connection; the
                    // finally block closes it again if an exception ends the method earlier.
                    dr.Close();

                    if (nNodeID.HasValue)
                    {
                        // The detail row is keyed by the new node id, so the id must be assigned
                        // before SaveCategoryDetail runs.
                        CurrentCategory.CategoryDetail.CategoryID = nNodeID;

                        SaveCategoryDetail(CurrentCategory.CategoryDetail, Trans);

                        // An empty alarm list causes no alarm write at all.
                        if (CurrentCategory.AttachedAlarms.Count > 0)
                        {
                            SaveAttachedAlarms(Convert.ToInt32(nNodeID), CurrentCategory.AttachedAlarms, Trans);
                        }

                        // The cache receives a clone, not the caller's object, with the generated
                        // id set on it.
                        MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                        node.NodeID = nNodeID;

                        // Any entry already stored under this id is removed first, so the new
                        // clone takes its place.
                        if (_TreeNodeList.ContainsKey(nNodeID))
                        {
                            _TreeNodeList.Remove(nNodeID);
                        }
                        AddCategory(node);
                    }

                    return nNodeID;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
                finally
                {
                    if (dr != null)
                    {
                        dr.Close();
                    }
                }
            }
            else
            {
                // Opens the connection and starts a transaction on the shared database object. Its
                // CurrentTransaction, not Trans, carries the detail and alarm saves.
                _Database.OpenConnection();
                _Database.BeginTransaction();
                // NodeID and m_guid are cleared before Set, so the category reaches the facade
                // without an existing identity; Get then uses the same object as its lookup
                // template.
                CurrentCategory.NodeID = null;
                CurrentCategory.m_guid = Guid.Empty;
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentCategory);
                    List<object> catList = PersistenceFacade.GetInstance.Get(CurrentCategory, MeasurementNode.className);
                    // The id is taken only when exactly one stored category matches; with zero or
                    // several matches nNodeID stays null.
                    if (catList.Count == 1)
                    {
                        // Convert.ToInt32 maps a null NodeID to 0, so HasValue is true whenever
                        // one match came back.
                        nNodeID = Convert.ToInt32(((MeasurementNode)catList[0]).NodeID);
                        if (nNodeID.HasValue)
                        {
                            CurrentCategory.CategoryDetail.CategoryID = nNodeID;

                            SaveCategoryDetail(CurrentCategory.CategoryDetail, _Database.CurrentTransaction);

                            if (CurrentCategory.AttachedAlarms.Count > 0)
                            {
                                SaveAttachedAlarms(Convert.ToInt32(nNodeID), CurrentCategory.AttachedAlarms, _Database.CurrentTransaction);
                            }
                        }
                    }

                    MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                    node.NodeID = nNodeID;

                    if (_TreeNodeList.ContainsKey(nNodeID))
                    {
                        _TreeNodeList.Remove(nNodeID);
                    }
                    AddCategory(node);

                    return nNodeID;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Performs the same insert and follow-up saves as SaveCategoryNode, but returns the cached
        /// clone with its new NodeID instead of the bare id. The SQLite path returns null when no
        /// id was read. The non-SQLite path neither opens the connection nor begins a transaction
        /// itself, so it uses whatever connection and CurrentTransaction _Database already holds.
        /// </summary>
        public MeasurementNode SaveAndGetCategoryNode(MeasurementNode CurrentCategory, IDbTransaction Trans)
        {
            IDataReader dr = null;
            int? nNodeID = null;

            if (_Database.DbType == DbTypes.SQLite)
            {
                _sSQL = "insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values (@node_name,{0},{1},{2});";
                _sSQL = string.Format(_sSQL
                    , CurrentCategory.ParentID, CurrentCategory.TreeNodeType.GetHashCode(), CurrentCategory.NodeOrder);
                _sSQL += _Database.LastInsertID(string.Empty); ;

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = _sSQL;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;
                AddNodeNameParameter(cmd, CurrentCategory.NodeName);
                try
                {
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        nNodeID = Convert.ToInt32(dr[0].ToString());
                    }

                    dr.Close();

                    if (nNodeID.HasValue)
                    {
                        CurrentCategory.CategoryDetail.CategoryID = nNodeID;

                        SaveCategoryDetail(CurrentCategory.CategoryDetail, Trans);

                        if (CurrentCategory.AttachedAlarms.Count > 0)
                        {
                            SaveAttachedAlarms(Convert.ToInt32(nNodeID), CurrentCategory.AttachedAlarms, Trans);
                        }

                        MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                        node.NodeID = nNodeID;

                        if (_TreeNodeList.ContainsKey(nNodeID))
                        {
                            _TreeNodeList.Remove(nNodeID);
                        }
                        AddCategory(node);

                        // The returned object is the same clone that was just handed to
                        // AddCategory.
                        return node;
                    }
                    return null;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
                finally
                {
                    if (dr != null)
                    {
                        dr.Close();
                    }
                }
            }
            else
            {
                // As in SaveCategoryNode, identity is cleared so the facade treats the object as
                // one without an id.
                CurrentCategory.NodeID = null;
                CurrentCategory.m_guid = Guid.Empty;
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentCategory);
                    List<object> catList = PersistenceFacade.GetInstance.Get(CurrentCategory, MeasurementNode.className);
                    if (catList.Count == 1)
                    {
                        nNodeID = Convert.ToInt32(((MeasurementNode)catList[0]).NodeID);
                        if (nNodeID.HasValue)
                        {
                            CurrentCategory.CategoryDetail.CategoryID = nNodeID;

                            SaveCategoryDetail(CurrentCategory.CategoryDetail, _Database.CurrentTransaction);

                            if (CurrentCategory.AttachedAlarms.Count > 0)
                            {
                                SaveAttachedAlarms(Convert.ToInt32(nNodeID), CurrentCategory.AttachedAlarms, _Database.CurrentTransaction);
                            }
                        }
                    }

                    MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                    node.NodeID = nNodeID;

                    if (_TreeNodeList.ContainsKey(nNodeID))
                    {
                        _TreeNodeList.Remove(nNodeID);
                    }
                    AddCategory(node);

                    return node;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Updates a category's name, parent and order, then its detail and attached alarms, and
        /// finally refreshes the cache with ModifyCategory. Returns true, or rethrows on the first
        /// failing write.
        /// </summary>
        public bool UpdateCategory(MeasurementNode CurrentCategory, IDbTransaction Trans)
        {
            if (_Database.DbType == DbTypes.SQLite)
            {
                _sSQL = "update tbl_mast_nodes set node_name=@node_name, node_parentid={0}, node_order={1} where node_id={2};";
                _sSQL = string.Format(_sSQL, CurrentCategory.ParentID
                    , CurrentCategory.NodeOrder, CurrentCategory.NodeID);

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = _sSQL;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;
                AddNodeNameParameter(cmd, CurrentCategory.NodeName);

                try
                {
                    cmd.ExecuteNonQuery();

                    UpdateCategoryDetail(CurrentCategory.CategoryDetail, Trans);

                    // Unlike the save path, UpdateAttachedAlarms is called even when the alarm
                    // list is empty.
                    UpdateAttachedAlarms(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.AttachedAlarms, Trans);

                    ModifyCategory(CurrentCategory);

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
            else
            {
                // Non-SQLite path: Trans is not used; the detail and alarm writers get
                // _Database.CurrentTransaction.
                _Database.OpenConnection();
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentCategory);
                    UpdateCategoryDetail(CurrentCategory.CategoryDetail, _Database.CurrentTransaction);

                    UpdateAttachedAlarms(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.AttachedAlarms, _Database.CurrentTransaction);

                    ModifyCategory(CurrentCategory);

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// WithDetail variant: the name, parent and order are always written and ModifyCategory
        /// always runs, while detail and alarms are rewritten only when WithDetail is true. The
        /// SQLite path also logs at verbose level.
        /// </summary>
        public bool UpdateCategory(MeasurementNode CurrentCategory, IDbTransaction Trans, bool WithDetail)
        {
            if (_Database.DbType == DbTypes.SQLite)
            {
                _sSQL = "update tbl_mast_nodes set node_name=@node_name, node_parentid={0}, node_order={1} where node_id={2};";
                _sSQL = string.Format(_sSQL, CurrentCategory.ParentID
                    , CurrentCategory.NodeOrder, CurrentCategory.NodeID);

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = _sSQL;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;
                AddNodeNameParameter(cmd, CurrentCategory.NodeName);

                try
                {
                    cmd.ExecuteNonQuery();
                    if (WithDetail)
                    {
                        UpdateCategoryDetail(CurrentCategory.CategoryDetail, Trans);

                        UpdateAttachedAlarms(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.AttachedAlarms, Trans);
                    }

                    Log.Instance.LogMsg("measurement node updated to DB " + _Database.DbType.ToString() + " info " + CurrentCategory.ToString(), Log.Level.Verbose);
                    ModifyCategory(CurrentCategory);

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
            else
            {
                _Database.OpenConnection();
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentCategory);
                    if (WithDetail)
                    {
                        UpdateCategoryDetail(CurrentCategory.CategoryDetail, _Database.CurrentTransaction);

                        UpdateAttachedAlarms(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.AttachedAlarms, _Database.CurrentTransaction);
                    }

                    ModifyCategory(CurrentCategory);

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Rewrites sensivity and volume in tbl_mast_categorydetail for one category. It then
        /// refreshes the cache and gives the stored copy fetched through the facade the same
        /// detail. Returns true, or rethrows any error.
        /// </summary>
        public bool UpdateCategoryDetail(MeasurementNode CurrentCategory, IDbTransaction Trans)
        {
            _Database.OpenConnection();
            try
            {
                string sSensivity = string.Empty;
                string sVolume = string.Empty;

                MeasurementNode CurrentCategoryInDB = null;

                // The stored category is looked up by NodeID alone. If the lookup does not find
                // exactly one, the copy step after the write is skipped.
                List<object> catList = PersistenceFacade.GetInstance.Get(new MeasurementNode() { NodeID = CurrentCategory.NodeID }, MeasurementNode.className);
                if (catList.Count == 1)
                {
                    CurrentCategoryInDB = (MeasurementNode)catList[0];
                }

                // Missing values are written as the SQL literal null, and present values are
                // formatted in with ToString. Example: Sensivity unset, Volume 5 and CategoryID 12
                // give "update tbl_mast_categorydetail set sensivity=null, volume=5 where
                // node_id=12;".
                _sSQL = "update tbl_mast_categorydetail set sensivity={0}, volume={1} where node_id={2};";
                if (CurrentCategory.CategoryDetail.Sensivity.HasValue == false)
                {
                    sSensivity = "null";
                }
                else
                {
                    sSensivity = (CurrentCategory.CategoryDetail.Sensivity.Value).ToString();
                }

                if (CurrentCategory.CategoryDetail.Volume.HasValue == false)
                {
                    sVolume = "null";
                }
                else
                {
                    sVolume = (CurrentCategory.CategoryDetail.Volume.Value).ToString();
                }

                // The where clause uses CategoryDetail.CategoryID, not NodeID, so that id must
                // already be set on the detail.
                _sSQL = string.Format(_sSQL, sSensivity, sVolume, CurrentCategory.CategoryDetail.CategoryID);

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = _sSQL;
                cmd.Connection = _Database.GetConnection();
                // The caller's Trans is attached here even though OpenConnection was called above.
                cmd.Transaction = Trans;

                try
                {
                    cmd.ExecuteNonQuery();

                    Log.Instance.LogMsg("categorydetail updated to DB " + _Database.DbType.ToString()
                        + " info " + CurrentCategory.CategoryDetail.ToString(), Log.Level.Verbose);

                    ModifyCategory(CurrentCategory);
                    // Only after a successful write does the fetched stored copy take over the new
                    // detail.
                    if (CurrentCategoryInDB != null)
                    {
                        CurrentCategoryInDB.CategoryDetail = CurrentCategory.CategoryDetail;
                    }

                    return true;
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Builds or extends the static node index. On the first run, while IsRescueDBLoaded is
        /// false, both caches are emptied, the tree of DatabaseID is loaded, then the rescue
        /// database tree, and the flag is set. Later runs keep the existing entries and reload only
        /// DatabaseID's tree, whose nodes replace entries with the same id. Returns true, or wraps
        /// any failure in GARRALIAException.
        /// </summary>
        public bool CreateNodeList(int? DatabaseID)
        {
            try
            {
                if (_CategoryViewList == null)
                {
                    _CategoryViewList = new List<Views.TreeView.CategoryView>();
                }
                if (NodeBusinessLogic.IsRescueDBLoaded == false)
                {
                    _CategoryViewList.Clear();
                    _TreeNodeList.Clear();
                }


                if (DatabaseID.HasValue)
                {
                    // A null DatabaseID skips this load; on the first run the rescue tree can
                    // still be loaded below.
                    FillNodeList(GetTreeStructure(Convert.ToInt32(DatabaseID)), _TreeNodeList);
                }

                if (NodeBusinessLogic.IsRescueDBLoaded == false)
                {
                    if (Base_Classes.BLShared.RescueDatabaseID.HasValue)
                    {
                        FillNodeList(GetTreeStructure(Convert.ToInt32(Base_Classes.BLShared.RescueDatabaseID)), _TreeNodeList);
                    }

                    // Once set, later calls neither clear the caches nor reload the rescue tree.
                    NodeBusinessLogic.IsRescueDBLoaded = true;
                }

                return true;
            }
            catch (Exception exc)
            {
                throw new GARRALIAException(exc.Message, "NodeDataAccess", "CreateNodeList(int? DatabaseID)");
            }
        }

        /// <summary>
        /// Turns a node tree into view objects and stores them in NodeList keyed by NodeID, depth
        /// first, with each node stored before its children. Database and tree nodes keep only
        /// their children's ids and then recurse. Category nodes are leaves and are not descended
        /// into. A null node returns at once, and any other node type adds nothing.
        /// </summary>
        public void FillNodeList(NodeBase Node, Hashtable NodeList)
        {
            try
            {
                if (Node == null)
                {
                    return;
                }
                switch (Node.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        {
                            DatabaseNode dbNode = Node as DatabaseNode;

                            // Hashtable.Add throws on a key already present, so an entry from an
                            // earlier load is removed first; this lets the same tree be loaded
                            // again.
                            if (NodeList.Contains(dbNode.NodeID))
                            {
                                NodeList.Remove(dbNode.NodeID);
                            }

                            Views.TreeView.DatabaseView db = new Views.TreeView.DatabaseView();
                            db.NodeID = dbNode.NodeID;
                            db.NodeOrder = dbNode.NodeOrder;
                            db.ParentID = dbNode.ParentID;
                            db.NodeName = dbNode.NodeName;
                            db.TreeNodeType = dbNode.TreeNodeType;
                            db.ChildNodeType = dbNode.ChildNodeType;
                            db.DatabaseIcon = dbNode.DatabaseIcon;

                            // Child ids are copied before the recursion, so the parent's view
                            // lists its children even though their views are added afterwards. A
                            // null child id becomes 0.
                            for (int i = 0; i < dbNode.ChildNodes.Count; i++)
                            {
                                db.ChildNodes.Add(Convert.ToInt32(dbNode.ChildNodes[i].NodeID));
                            }

                            NodeList.Add(db.NodeID, db);

                            for (int i = 0; i < dbNode.ChildNodes.Count; i++)
                            {
                                FillNodeList(dbNode.ChildNodes[i], NodeList);
                            }
                            break;
                        }
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        {
                            TreeNode pNode = Node as TreeNode;

                            if (NodeList.Contains(pNode.NodeID))
                            {
                                NodeList.Remove(pNode.NodeID);
                            }

                            Views.TreeView.TreeNodeView pn = new Views.TreeView.TreeNodeView();
                            pn.NodeID = pNode.NodeID;
                            pn.NodeOrder = pNode.NodeOrder;
                            pn.ParentID = pNode.ParentID;
                            pn.NodeName = pNode.NodeName;
                            pn.NodeName170 = pNode.NodeName170;
                            pn.TreeNodeType = pNode.TreeNodeType;
                            pn.ChildNodeType = pNode.ChildNodeType;
                            pn.NavigationImage = pNode.NavigationImage;
                            pn.AlarmLevel = pNode.AlarmLevel;
                            pn.Events = pNode.Events;
                            // Icons are added one by one into the view's own NodeIcons list.
                            for (int i = 0; i < pNode.NodeIcons.Count; i++)
                            {
                                pn.NodeIcons.Add(pNode.NodeIcons[i]);
                            }

                            for (int i = 0; i < pNode.ChildNodes.Count; i++)
                            {
                                pn.ChildNodes.Add(Convert.ToInt32(pNode.ChildNodes[i].NodeID));
                            }

                            NodeList.Add(pn.NodeID, pn);

                            for (int i = 0; i < pNode.ChildNodes.Count; i++)
                            {
                                FillNodeList(pNode.ChildNodes[i], NodeList);
                            }
                            break;
                        }
                    case NodeBusinessLogic.TreeNodeTypes.Category:
                        {
                            MeasurementNode catNode = Node as MeasurementNode;

                            if (NodeList.Contains(catNode.NodeID))
                            {
                                NodeList.Remove(catNode.NodeID);
                            }

                            Views.TreeView.CategoryView cat = new Views.TreeView.CategoryView();

                            cat.NodeID = catNode.NodeID;
                            cat.NodeOrder = catNode.NodeOrder;
                            cat.ParentID = catNode.ParentID;
                            cat.NodeName = catNode.NodeName;
                            cat.TreeNodeType = catNode.TreeNodeType;
                            cat.ChildNodeType = catNode.ChildNodeType;
                            cat.AlarmLevel = catNode.AlarmLevel;
                            // Interval, interval type, sensor and extended flag are read from
                            // CategoryDetail and its CategorySensor. If either is null this throws
                            // and is wrapped like any other error.
                            cat.CategoryIntervel = catNode.CategoryDetail.CategoryIntervel;
                            cat.IntervelType = catNode.CategoryDetail.IntervelType;
                            cat.CategorySensor = catNode.CategoryDetail.CategorySensor;
                            cat.IsExtended = catNode.CategoryDetail.CategorySensor.IsExtended;
                            cat.AttachedAlarms = catNode.AttachedAlarms;
                            // Grease is resolved only when the detail has a grease id; otherwise
                            // the view's Grease keeps its default.
                            if (catNode.CategoryDetail.GreaseId.HasValue)
                            {
                                cat.Grease = GreaseBusinessLogic.FindGrease(catNode.CategoryDetail.GreaseId.Value);
                            }

                            // A category is stored with no recursion, because its view carries no
                            // child list.
                            NodeList.Add(cat.NodeID, cat);

                            break;
                        }
                }
            }
            catch (Exception exc)
            {
                throw new GARRALIAException(exc.Message, "NodeDataAccess", "CreateNodeList(int DatabaseID)");
            }
        }

        /// <summary>
        /// Returns the parent id shared by database nodes, the id sitting above every database
        /// node. If no database node with a parent exists, a new id is made from a random value in
        /// 100000–999998 plus the sum of the current UTC year, month, day, hour, minute, second and
        /// millisecond, so the result varies from call to call.
        /// </summary>
        public int GetRootParentID()
        {
            IDataReader dr = null;
            int? nNodeID = null;

            try
            {
                if (_Database.DbType == DbTypes.SQLite)
                {
                    // SQLite reads rows regardless of any active flag and without ordering. Other
                    // databases read only active rows ordered by node_id, so there the parent of
                    // the lowest-numbered database node comes first.
                    _sSQL = string.Format("select distinct node_parentid from tbl_mast_nodes where node_key={0} and node_parentid is not null;", NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode().ToString());
                }
                else
                {
                    _sSQL = string.Format("select distinct node_parentid, node_id from tbl_mast_nodes where active=true and node_key={0} and node_parentid is not null order by node_id;", NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode().ToString());
                }

                dr = ExecuteReader(_sSQL);
                if (dr.Read())
                {
                    // Only the first row is used, even when several distinct parent ids exist.
                    nNodeID = Convert.ToInt32(dr["node_parentid"].ToString());
                }
                else
                {
                    DateTime dtNow = DateTime.Now.ToUniversalTime();
                    Random rnd = new Random();
                    nNodeID = rnd.Next(100000, 999999) +
                        dtNow.Year + dtNow.Month + dtNow.Day + dtNow.Hour + dtNow.Minute + dtNow.Second + dtNow.Millisecond;
                }

                Log.Instance.LogMsg("read root node parent id from DB - " + _Database.DbType.ToString() + " id - " + nNodeID.ToString(), Log.Level.Verbose);
                return Convert.ToInt32(nNodeID);
            }
            catch (Exception exc)
            {
                throw new GARRALIAException(exc.Message, "NodeDataAccess", "GetRootParentID()");
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// Writes new NodeOrder values for a list of views. Each view's type picks the persistent
        /// class; the stored object is loaded by NodeID, given the view's order and saved with Set.
        /// Views with no unique match or another type are skipped. The static cache is not touched
        /// here. Any failure ends the loop and is rethrown wrapped in GARRALIAException.
        /// </summary>
        public bool UpdateNodeOrder(List<Views.TreeView.NodeBaseView> NodeViewList)
        {
            try
            {
                _sSQL = string.Empty;
                for (int i = 0; i < NodeViewList.Count; i++)
                {
                    if (NodeViewList[i].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                    {
                        DatabaseNode dbNode = new DatabaseNode();
                        dbNode.NodeID = NodeViewList[i].NodeID;

                        List<object> dbList = PersistenceFacade.GetInstance.Get(dbNode, DatabaseNode.className);
                        if (dbList.Count == 1)
                        {
                            dbNode = (DatabaseNode)dbList[0];
                            dbNode.NodeOrder = NodeViewList[i].NodeOrder;
                            PersistenceFacade.GetInstance.Set(dbNode);
                        }
                    }
                    else if (NodeViewList[i].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                    {
                        TreeNode pNode = new TreeNode();
                        pNode.NodeID = NodeViewList[i].NodeID;

                        List<object> pList = PersistenceFacade.GetInstance.Get(pNode, TreeNode.className);
                        if (pList.Count == 1)
                        {
                            pNode = (TreeNode)pList[0];
                            pNode.NodeOrder = NodeViewList[i].NodeOrder;
                            PersistenceFacade.GetInstance.Set(pNode);
                        }
                    }
                    else if (NodeViewList[i].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    {
                        MeasurementNode catNode = new MeasurementNode();
                        catNode.NodeID = NodeViewList[i].NodeID;

                        List<object> catNodeList = PersistenceFacade.GetInstance.Get(catNode, MeasurementNode.className);
                        if (catNodeList.Count == 1)
                        {
                            catNode = (MeasurementNode)catNodeList[0];
                            catNode.NodeOrder = NodeViewList[i].NodeOrder;
                            PersistenceFacade.GetInstance.Set(catNode);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                throw new GARRALIAException(exc.Message, "NodeDataAccess", "UpdateNodeOrder(List<Views.TreeView.NodeBaseView> NodeViewList)");
            }
        }

        /// <summary>
        /// The setter stores the value and then invokes _NodeCounterDelegate with it. There is no
        /// null check, so NodeCounterDelegate must be assigned before the counter is set.
        /// </summary>
        public int NodeCounter
        {
            get
            {
                return this._CntNode;
            }
            set
            {
                this._CntNode = value;
                _NodeCounterDelegate(this._CntNode);
            }
        }

        private void IncreaseCounter(int Counter)
        {
        }

        /// <summary>
        /// Callback that receives each value assigned to NodeCounter.
        /// </summary>
        public NodeInsertUpdateCounter NodeCounterDelegate
        {
            get { return this._NodeCounterDelegate; }
            set { this._NodeCounterDelegate = value; }
        }
    }
}
