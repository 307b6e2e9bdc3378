/*
 * Builds the node hierarchy of a PostgreSQL or SQLite database into NodeBase objects, together
 * with the images, events and alarm assignments that hang off each node. The bulk readers run one
 * recursive query each, rooted at a given node id. That query walks active child rows of
 * tbl_mast_nodes and sorts them by a padded path key, so a whole subtree comes back in one round
 * trip. The GetTreeNodes overloads return the direct tree-node children of one parent. On SQLite
 * they use plain SQL with a lookup per node. Otherwise they go through PersistenceFacade, or
 * filter the lists the bulk readers already loaded. FillNode calls GetTreeNodes recursively to
 * fill ChildNodes down the tree and carries the highest alarm level up to each ancestor. All of
 * them share the inherited _Database connection, _sSQL and _ImageManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UltraWave_Suite.Database;
using UltraWave_Suite.SystemImage;
using System.Windows.Forms;
using System.Data;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.Persistency.Model;
using UltraWave_Suite.Persistency.Model.Filters;
using UltraWave_Suite.Event;
using UltraWave_Suite.Alarm;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess : DataAccess
    {
        /// <summary>
        /// Loads every node-to-image row for the subtree rooted at parentNodeId, keeping only
        /// images whose sysimage type is 0 or 2. It returns them in tree order, then by node id,
        /// then by relation id.
        /// </summary>
        private List<NodeImageRel> GetAllNodeImages(int parentNodeId)
        {
            StringBuilder strComm = new StringBuilder();
            IDataReader result = null;
            List<NodeImageRel> nodeImages = new List<NodeImageRel>();
            try
            {
                #region Postgres
                // The recursive CTE starts at the row whose node_id is parentNodeId, whether or
                // not that row is active. It then adds active children level by level through
                // node_parentid. path_order is the root id padded to 10 digits, followed by each
                // node_order padded to 5 digits. For example, root 7 with order 2 gives
                // 0000000007.00002, and its child with order 3 gives 0000000007.00002.00003.
                // Sorting these strings therefore yields depth-first order with siblings by
                // node_order, as long as the orders fit in five digits.
                strComm.Append("WITH RECURSIVE tree(node_id, node_name, node_name_170, node_parentid, node_key, node_order, uid, active, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS(\r\n                        SELECT P.node_id, P.node_name, P.node_name_170, P.node_parentid, P.node_key, P.node_order, P.uid, P.active\r\n                            , 1 path_level\r\n                            , '' || P.node_name path_nodename\r\n                            , ARRAY['' || P.node_name] path_nodenames\r\n                            , ARRAY[P.node_id] path_nodeids\r\n                            , lpad('' || P.node_id, 10, '0') || '.' || lpad('' || P.node_order, 5, '0') path_order\r\n                            , P.node_id root_nodeid\r\n                        FROM tbl_mast_nodes P\r\n                        WHERE(p.node_id = " + parentNodeId + @")
                      UNION ALL
                        SELECT C.node_id, C.node_name, C.node_name_170, C.node_parentid, C.node_key, C.node_order, C.uid, C.active
                            , T.path_level + 1 path_level
                            , T.path_nodename || '/' || C.node_name path_nodename
                            , array_append(T.path_nodenames, C.node_name::text) path_nodenames
                            , T.path_nodeids || C.node_id path_nodeids
                            , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order
                            , T.path_nodeids[1] root_nodeid
                        FROM tree T, tbl_mast_nodes C
                        WHERE T.node_id = C.node_parentid
                        AND C.active = true
                        AND true
                      )
                    SELECT T.node_id, I.ni_id, I.img_id
                    FROM tree T JOIN tbl_mast_nodeimages I on T.node_id = I.node_id,
                         tbl_mast_sysimages S
                    WHERE I.img_id = S.img_id AND
                          (S.img_type = 0 OR S.img_type = 2)
                    ORDER BY path_order, t.node_id, I.ni_id;");
                #endregion
                // The command is bound to the shared connection from _Database, and that
                // connection is opened before the reader runs.
                IDbCommand getNodes = _Database.GetCommand();
                getNodes.CommandText = strComm.ToString();
                getNodes.Connection = _Database.GetConnection();
                _Database.OpenConnection();

                result = getNodes.ExecuteReader();
                while (result.Read())
                {
                    // Each value is turned into a string before Convert.ToInt32, so a NULL column
                    // becomes an empty string and throws FormatException. The constructor takes
                    // the relation id, then the node id, then the image id.
                    NodeImageRel node = new NodeImageRel(Convert.ToInt32((result["ni_id"]).ToString()), Convert.ToInt32((result["node_id"]).ToString()), Convert.ToInt32((result["img_id"]).ToString()));
                    nodeImages.Add(node);
                }
                result.Close();

                List<String> ImageIDs = new List<string>();
                // Each image id appears only once in this list, as text, however many nodes share
                // that image.
                ImageIDs.AddRange(nodeImages.Select(img => img.ImageID.ToString()).Distinct());
                List<ImageBusinessLogic.ImageTypes> types = new List<ImageBusinessLogic.ImageTypes>();
                types.Add(ImageBusinessLogic.ImageTypes.NodeImage);
                types.Add(ImageBusinessLogic.ImageTypes.DefaultImages);
                ImageDataAccess dal = new ImageDataAccess();
                // Asks ImageDataAccess for images of the node and default types that match the
                // collected ids. What this method returns is still only the relation list built
                // above.
                dal.GetImagesList(types, ImageIDs);

                return nodeImages;


            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Closes the reader when an exception stops the read loop early. On the normal
                // path the reader was already closed above.
                if (result != null)
                { result.Close(); }
            }
        }

        /// <summary>
        /// Same subtree walk as GetAllNodeImages, but it keeps only image relations whose sysimage
        /// type is 1. The query sorts only by path_order and node_id, so when one node has several
        /// matching images, their order is not fixed by the query.
        /// </summary>
        private List<NodeImageRel> GetAllNavImageRel(int parentNodeId)
        {
            StringBuilder strComm = new StringBuilder();
            IDataReader result = null;
            List<NodeImageRel> nodeImages = new List<NodeImageRel>();
            try
            {
                #region Postgres
                strComm.Append("WITH RECURSIVE tree(node_id, node_name, node_name_170, node_parentid, node_key, node_order, uid, active, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS(\r\n                        SELECT P.node_id, P.node_name, P.node_name_170, P.node_parentid, P.node_key, P.node_order, P.uid, P.active\r\n                            , 1 path_level\r\n                            , '' || P.node_name path_nodename\r\n                            , ARRAY['' || P.node_name] path_nodenames\r\n                            , ARRAY[P.node_id] path_nodeids\r\n                            , lpad('' || P.node_id, 10, '0') || '.' || lpad('' || P.node_order, 5, '0') path_order\r\n                            , P.node_id root_nodeid\r\n                        FROM tbl_mast_nodes P\r\n                        WHERE(p.node_id = " + parentNodeId + @")
                      UNION ALL
                        SELECT C.node_id, C.node_name, C.node_name_170, C.node_parentid, C.node_key, C.node_order, C.uid, C.active
                            , T.path_level + 1 path_level
                            , T.path_nodename || '/' || C.node_name path_nodename
                            , array_append(T.path_nodenames, C.node_name::text) path_nodenames
                            , T.path_nodeids || C.node_id path_nodeids
                            , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order
                            , T.path_nodeids[1] root_nodeid
                        FROM tree T, tbl_mast_nodes C
                        WHERE T.node_id = C.node_parentid
                        AND C.active = true
                        AND true
                      )
                    SELECT T.node_id, I.ni_id, I.img_id
                    FROM tree T JOIN tbl_mast_nodeimages I on T.node_id = I.node_id,
                         tbl_mast_sysimages S
                    WHERE I.img_id = S.img_id AND
                          S.img_type = 1
                    ORDER BY path_order, t.node_id;");
                #endregion
                IDbCommand getNodes = _Database.GetCommand();
                getNodes.CommandText = strComm.ToString();
                getNodes.Connection = _Database.GetConnection();
                _Database.OpenConnection();

                result = getNodes.ExecuteReader();
                while (result.Read())
                {
                    // A NULL in any of the three columns becomes an empty string and makes
                    // Convert.ToInt32 throw, which ends the whole read.
                    NodeImageRel node = new NodeImageRel(Convert.ToInt32((result["ni_id"]).ToString()), Convert.ToInt32((result["node_id"]).ToString()), Convert.ToInt32((result["img_id"]).ToString()));
                    nodeImages.Add(node);
                }
                result.Close();

                return nodeImages;


            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (result != null)
                { result.Close(); }
            }
        }

        /// <summary>
        /// Returns one flat NodeBase per node of the subtree, the root included, already in
        /// depth-first path_order. GetTreeNodes can then filter this list in memory instead of
        /// querying each parent.
        /// </summary>
        private List<NodeBase> GetAllNodeRecords(int parentNodeId)
        {
            StringBuilder strComm = new StringBuilder();
            IDataReader result = null;
            List<NodeBase> nodeRecords = new List<NodeBase>();
            try
            {
                #region Postgres
                // SELECT * returns every CTE column, including the path helpers. The loop below
                // reads only the node fields by name, so it does not depend on column position.
                strComm.Append("WITH RECURSIVE tree(node_id, node_name, node_name_170, node_parentid, node_key, node_order, uid, active, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS(\r\n                        SELECT P.node_id, P.node_name, P.node_name_170, P.node_parentid, P.node_key, P.node_order, P.uid, P.active\r\n                            , 1 path_level\r\n                            , '' || P.node_name path_nodename\r\n                            , ARRAY['' || P.node_name] path_nodenames\r\n                            , ARRAY[P.node_id] path_nodeids\r\n                            , lpad('' || P.node_id, 10, '0') || '.' || lpad('' || P.node_order, 5, '0') path_order\r\n                            , P.node_id root_nodeid\r\n                        FROM tbl_mast_nodes P\r\n                        WHERE(p.node_id = " + parentNodeId + @")
                      UNION ALL
                        SELECT C.node_id, C.node_name, C.node_name_170, C.node_parentid, C.node_key, C.node_order, C.uid, C.active
                            , T.path_level + 1 path_level
                            , T.path_nodename || '/' || C.node_name path_nodename
                            , array_append(T.path_nodenames, C.node_name::text) path_nodenames
                            , T.path_nodeids || C.node_id path_nodeids
                            , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order
                            , T.path_nodeids[1] root_nodeid
                        FROM tree T, tbl_mast_nodes C
                        WHERE T.node_id = C.node_parentid
                        AND C.active = true
                        AND true
                      )
                    SELECT *
                    FROM tree
                    ORDER BY path_order;");
                #endregion
                IDbCommand getNodes = _Database.GetCommand();
                getNodes.CommandText = strComm.ToString();
                getNodes.Connection = _Database.GetConnection();
                _Database.OpenConnection();

                result = getNodes.ExecuteReader();
                while (result.Read())
                {
                    // Plain NodeBase objects are created here whatever their node_key, so callers
                    // must copy them into the matching subclass themselves, as the list-based
                    // GetTreeNodes does for tree nodes.
                    NodeBase node = new NodeBase();
                    node.NodeID = Convert.ToInt32((result["node_id"]).ToString());
                    node.NodeName = (result["node_name"]).ToString();
                    node.NodeName170 = (result["node_name_170"]).ToString();
                    node.ParentID = Convert.ToInt32((result["node_parentid"]).ToString());
                    node.NodeOrder = Convert.ToInt32((result["node_order"]).ToString());
                    // uid must parse as a Guid, otherwise FormatException is thrown.
                    node.m_guid = new System.Guid((result["uid"]).ToString());
                    // active goes through Convert.ToInt32 first, so any non-zero value, or a
                    // boolean true, becomes true.
                    node.m_isActive = Convert.ToBoolean(Convert.ToInt32((result["active"])));
                    // The stored node_key number is cast straight to TreeNodeTypes. A value with
                    // no matching member is still accepted as a numeric enum value.
                    node.TreeNodeType = (NodeBusinessLogic.TreeNodeTypes)Convert.ToInt32((result["node_key"]).ToString());
                    nodeRecords.Add(node);
                }
                result.Close();

                return nodeRecords;


            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (result != null)
                { result.Close(); }
            }
        }

        /// <summary>
        /// Collects the alarm-in-node rows for every node in the subtree whose node_key is 2, in no
        /// particular order.
        /// </summary>
        private List<AlarmInNode> GetAllAlarmHeaderIDInNode(int parentNodeId)
        {
            StringBuilder strComm = new StringBuilder();
            IDataReader result = null;
            List<AlarmInNode> alarmInNode = new List<AlarmInNode>();
            try
            {
                // Only the node_key filter in the final SELECT narrows the tree rows. The
                // recursion itself is the same as in the other bulk readers.
                strComm.Append("WITH RECURSIVE tree(node_id, node_name, node_name_170, node_parentid, node_key, node_order, uid, active, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS(\r\n                        SELECT P.node_id, P.node_name, P.node_name_170, P.node_parentid, P.node_key, P.node_order, P.uid, P.active\r\n                            , 1 path_level\r\n                            , '' || P.node_name path_nodename\r\n                            , ARRAY['' || P.node_name] path_nodenames\r\n                            , ARRAY[P.node_id] path_nodeids\r\n                            , lpad('' || P.node_id, 10, '0') || '.' || lpad('' || P.node_order, 5, '0') path_order\r\n                            , P.node_id root_nodeid\r\n                        FROM tbl_mast_nodes P\r\n                        WHERE(p.node_id = " + parentNodeId + @")
                      UNION ALL
                        SELECT C.node_id, C.node_name, C.node_name_170, C.node_parentid, C.node_key, C.node_order, C.uid, C.active
                            , T.path_level + 1 path_level
                            , T.path_nodename || '/' || C.node_name path_nodename
                            , array_append(T.path_nodenames, C.node_name::text) path_nodenames
                            , T.path_nodeids || C.node_id path_nodeids
                            , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order
                            , T.path_nodeids[1] root_nodeid
                        FROM tree T, tbl_mast_nodes C
                        WHERE T.node_id = C.node_parentid
                        AND C.active = true
                        AND true
                      )
                    SELECT E.an_id, E.ah_id, E.node_id
                    FROM tree T JOIN tbl_mast_alarminnode E on T.node_id = E.node_id
                    where T.node_key = 2;");
                IDbCommand getNodes = _Database.GetCommand();
                getNodes.CommandText = strComm.ToString();
                getNodes.Connection = _Database.GetConnection();
                _Database.OpenConnection();

                result = getNodes.ExecuteReader();
                while (result.Read())
                {
                    // Columns are read by position, so the SELECT list order an_id, ah_id, node_id
                    // must stay in step with this constructor's argument order.
                    AlarmInNode temp = new AlarmInNode(Convert.ToInt32((result[0]).ToString()), Convert.ToInt32((result[1]).ToString()), Convert.ToInt32((result[2]).ToString()));
                    alarmInNode.Add(temp);
                }
                result.Close();

                return alarmInNode;
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (result != null)
                { result.Close(); }
            }
        }

        /// <summary>
        /// Fills ParentNode's subtree in place. For a database node, every child is filled
        /// recursively. For a tree node, either its child tree nodes or, failing those, its
        /// categories are loaded, and AlarmLevel is raised to the highest LevelID found below it.
        /// </summary>
        private void FillNode(NodeBase ParentNode, bool WithIcons, bool WithEvents, bool WithAlarmLevel)
        {
            try
            {
                // Only Database and TreeNode types are handled. Any other node type leaves
                // ParentNode unchanged.
                switch (ParentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        DatabaseNode dbParent = ParentNode as DatabaseNode;
                        // WithIcons and WithEvents go to GetTreeNodes, while WithAlarmLevel is
                        // only passed on down the recursion until it reaches GetCategories.
                        dbParent.ChildNodes = GetTreeNodes(Convert.ToInt32(dbParent.NodeID), WithIcons, WithEvents);
                        for (int i = 0; i < dbParent.ChildNodes.Count; i++)
                        {
                            FillNode(dbParent.ChildNodes[i], WithIcons, WithEvents, WithAlarmLevel);
                        }
                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode tnParent = ParentNode as TreeNode;
                        tnParent.ChildNodes = GetTreeNodes(Convert.ToInt32(tnParent.NodeID), WithIcons, WithEvents);

                        // When a tree node has child tree nodes, categories are not loaded for it
                        // at all. The two kinds of children are exclusive.
                        if (tnParent.ChildNodes.Count > 0)
                        {
                            tnParent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.TreeNode;

                            for (int i = 0; i < tnParent.ChildNodes.Count; i++)
                            {
                                // The child is filled before its AlarmLevel is read, so the level
                                // compared here already includes everything below that child.
                                FillNode(tnParent.ChildNodes[i], WithIcons, WithEvents, WithAlarmLevel);

                                // The parent's existing AlarmLevel is the starting value. For
                                // example, with the parent at null and children at levels 2, none
                                // and 5, the parent ends at 5: it takes 2 first, skips the child
                                // without a level, then replaces 2 with 5.
                                TreeNode child = tnParent.ChildNodes[i] as TreeNode;
                                if (child.AlarmLevel != null)
                                {
                                    if (tnParent.AlarmLevel == null)
                                        tnParent.AlarmLevel = child.AlarmLevel;
                                    else if (child.AlarmLevel.LevelID > tnParent.AlarmLevel.LevelID)
                                        tnParent.AlarmLevel = child.AlarmLevel;
                                }
                            }
                        }
                        else
                        {
                            //	get categories since there is no child tree nodes
                            tnParent.ChildNodes = GetCategories(Convert.ToInt32(tnParent.NodeID), WithAlarmLevel);
                            // When no categories are found either, ChildNodeType and AlarmLevel
                            // are left as they were.
                            if (tnParent.ChildNodes.Count > 0)
                            {
                                // A local maximum is used here instead of the parent's current
                                // value. The parent's AlarmLevel is therefore replaced, and it
                                // becomes null when no category carries a level.
                                AlarmLevel alarmLevel = null;

                                tnParent.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.Category;

                                for (int i = 0; i < tnParent.ChildNodes.Count; i++)
                                {
                                    // Children are cast to MeasurementNode. A null result would
                                    // throw when its AlarmLevel is read.
                                    MeasurementNode child = tnParent.ChildNodes[i] as MeasurementNode;
                                    if (child.AlarmLevel != null)
                                    {
                                        if (alarmLevel == null)
                                            alarmLevel = child.AlarmLevel;
                                        else if (child.AlarmLevel.LevelID > alarmLevel.LevelID)
                                            alarmLevel = child.AlarmLevel;
                                    }
                                }
                                tnParent.AlarmLevel = alarmLevel;
                            }
                        }
                        break;
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }



        /// <summary>
        /// Returns the direct tree-node children of Parent_ID with their icons, navigation image
        /// and events attached. Each of those is fetched by a separate call per child.
        /// </summary>
        private List<NodeBase> GetTreeNodes(int Parent_ID)
        {
            IDataReader result = null;
            List<NodeBase> nodes = new List<NodeBase>();
            EventBusinessLogic events = new EventBusinessLogic();
            DateTime start = DateTime.Now;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
               List<TreeNode> ChildNodes = new List<TreeNode>();

                // Selects only rows whose node_key equals the TreeNode enum member's hash code. It
                // sorts by node_order so children come back in display order.
                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where " +
                        "node_parentid={0} and node_key={1} order by node_order;",
                        Parent_ID, NodeBusinessLogic.TreeNodeTypes.TreeNode.GetHashCode());

                try
                {

                    result = base.ExecuteReader(_sSQL);
                    while (result.Read())
                    {
                        TreeNode node = new TreeNode();
                        node.NodeID = Convert.ToInt32((result["node_id"]).ToString());
                        node.NodeName = (result["node_name"]).ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite) node.NodeName170 = (result["node_name_170"]).ToString();
                        node.ParentID = Convert.ToInt32((result["node_parentid"]).ToString());
                        node.NodeOrder = Convert.ToInt32((result["node_order"]).ToString());
                        ChildNodes.Add(node);
                    }
                    // All rows are read and the reader closed before the per-node lookups start,
                    // so those lookups never run while this reader is still open.
                    result.Close();

                    for (int i = 0; i < ChildNodes.Count; i++)
                    {
                        ChildNodes[i].NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(ChildNodes[i].NodeID));
                        ChildNodes[i].NavigationImage = _ImageManager.RetrieveNavigationImageAttachWithNode(Convert.ToInt32(ChildNodes[i].NodeID));
                        ChildNodes[i].Events = events.RetrieveEvents(Convert.ToInt32(ChildNodes[i].NodeID));
                        Log.Instance.LogMsg("tree node read from DB - " + _Database.DbType.ToString() + "\n\rInfo - " + ChildNodes[i].ToString(), Log.Level.Verbose);
                        nodes.Add(ChildNodes[i]);
                    }
                    

                    DateTime end = DateTime.Now;
                    // Logs the elapsed time at Verbose level, using only the Milliseconds
                    // component of the TimeSpan.
                    Log.Instance.LogMsg("GetTreeNodes - duration : " + (end - start).Milliseconds.ToString(), Log.Level.Verbose);
                    return nodes;
                }
                catch (Exception err)
                {
                    throw err;
                }
                finally
                {
                    if (result != null)
                    { result.Close(); }
                }
            }


            try
            {
                // A TreeNode with only ParentID set acts as the query template for
                // PersistenceFacade, and the results are sorted by node_order.
                TreeNode treenode = new TreeNode() { ParentID = Parent_ID };

                List<object> TheNodes = PersistenceFacade.GetInstance.Get(treenode, null, new OrderFilter(OrderBy.node_order), TreeNode.className);

                // Each returned object is cast to TreeNode, so an object of any other type throws
                // InvalidCastException.
                for (int i = 0; i < TheNodes.Count; i++)
                {
                    ((TreeNode)TheNodes[i]).NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(((TreeNode)TheNodes[i]).NodeID));
                    ((TreeNode)TheNodes[i]).NavigationImage = _ImageManager.RetrieveNavigationImageAttachWithNode(Convert.ToInt32(((TreeNode)TheNodes[i]).NodeID));
                    ((TreeNode)TheNodes[i]).Events = events.RetrieveEvents(Convert.ToInt32(((TreeNode)TheNodes[i]).NodeID));
                    Log.Instance.LogMsg("tree node read from DB - " + _Database.DbType.ToString() + "\n\rInfo - " + ((TreeNode)TheNodes[i]).ToString(), Log.Level.Verbose);
                    nodes.Add((NodeBase)TheNodes[i]);
                }

                DateTime end = DateTime.Now;
                Log.Instance.LogMsg("GetTreeNodes - duration : " + (end - start).Milliseconds.ToString(), Log.Level.Verbose);
                return nodes;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Same result as the single-argument overload, but outside SQLite everything comes from
        /// lists preloaded by the bulk readers, and no query runs per node. Any list that is used
        /// must be non-null.
        /// </summary>
        private List<NodeBase> GetTreeNodes(int Parent_ID, 
            List<NodeBase> AllNodeRecords, 
            List<NodeImageRel> AllNodeImages, 
            List<NodeImageRel> AllNavImageRel, 
            List<Event.Event> AllNodeEvents)
        {
            IDataReader result = null;
            List<NodeBase> nodes = new List<NodeBase>();
            EventBusinessLogic events = new EventBusinessLogic();

            // On SQLite the preloaded lists are ignored and each child's data is read with its own
            // queries.
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                List<TreeNode> ChildNodes = new List<TreeNode>();

                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where " +
                        "node_parentid={0} and node_key={1} order by node_order;",
                        Parent_ID, NodeBusinessLogic.TreeNodeTypes.TreeNode.GetHashCode());

                try
                {

                    result = base.ExecuteReader(_sSQL);
                    while (result.Read())
                    {
                        TreeNode node = new TreeNode();
                        node.NodeID = Convert.ToInt32((result["node_id"]).ToString());
                        node.NodeName = (result["node_name"]).ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite) node.NodeName170 = (result["node_name_170"]).ToString();
                        node.ParentID = Convert.ToInt32((result["node_parentid"]).ToString());
                        node.NodeOrder = Convert.ToInt32((result["node_order"]).ToString());
                        ChildNodes.Add(node);
                    }
                    result.Close();

                    for (int i = 0; i < ChildNodes.Count; i++)
                    {
                        ChildNodes[i].NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(ChildNodes[i].NodeID));
                        ChildNodes[i].NavigationImage = _ImageManager.RetrieveNavigationImageAttachWithNode(Convert.ToInt32(ChildNodes[i].NodeID));
                        ChildNodes[i].Events = events.RetrieveEvents(Convert.ToInt32(ChildNodes[i].NodeID));
                        nodes.Add(ChildNodes[i]);
                    }
                    return nodes;
                }
                catch (Exception err)
                {
                    throw err;
                }
                finally
                {
                    if (result != null)
                    { result.Close(); }
                }
            }


            try
            {
                // Keeps only tree-node records whose ParentID matches. OrderBy is stable, so nodes
                // with equal NodeOrder keep their order from the list. When AllNodeRecords comes
                // from GetAllNodeRecords, that order is path_order and only active nodes below the
                // root are present.
                List<NodeBase> TheNodes = (List<NodeBase>)AllNodeRecords.FindAll(n => n.ParentID == Parent_ID && n.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode).OrderBy(n => n.NodeOrder).ToList();

                TreeNode newNode = null;

                foreach(NodeBase n in TheNodes)
                {
                    // A new TreeNode is built because the records are plain NodeBase objects. The
                    // fields are copied one by one, including the guid and the active flag.
                    newNode = new TreeNode();
                    newNode.NodeID = n.NodeID;
                    newNode.NodeName = n.NodeName;
                    newNode.NodeName170 = n.NodeName170;
                    newNode.ParentID = n.ParentID;
                    newNode.NodeOrder = n.NodeOrder;
                    newNode.m_guid = n.m_guid;
                    newNode.m_isActive = n.m_isActive;
                    // Icons, navigation image and events are matched against the preloaded lists
                    // by node id, not read from the database.
                    newNode.NodeIcons = _ImageManager.GetNodeImageAttachWithNode(Convert.ToInt32(newNode.NodeID), AllNodeImages);
                    newNode.NavigationImage = _ImageManager.RetrieveNavigationImageAttachWithNode(Convert.ToInt32(newNode.NodeID), AllNavImageRel);
                    newNode.Events = events.RetrieveEvents(Convert.ToInt32(newNode.NodeID), AllNodeEvents);
                    nodes.Add(newNode);
                }

                return nodes;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Same as the single-argument overload, but icons and the navigation image load only when
        /// WithIcons is set, and events only when WithEvents is set. Skipped properties keep
        /// whatever the TreeNode objects already held.
        /// </summary>
        private List<NodeBase> GetTreeNodes(int Parent_ID, bool WithIcons, bool WithEvents)
        {
            IDataReader result = null;
            List<NodeBase> nodes = new List<NodeBase>();
            EventBusinessLogic events = new EventBusinessLogic();
            DateTime start = DateTime.Now;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                List<TreeNode> ChildNodes = new List<TreeNode>();

                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where " +
                        "node_parentid={0} and node_key={1} order by node_order;",
                        Parent_ID, NodeBusinessLogic.TreeNodeTypes.TreeNode.GetHashCode());

                try
                {

                    result = base.ExecuteReader(_sSQL);
                    while (result.Read())
                    {
                        TreeNode node = new TreeNode();
                        node.NodeID = Convert.ToInt32((result["node_id"]).ToString());
                        node.NodeName = (result["node_name"]).ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite) node.NodeName170 = (result["node_name_170"]).ToString();
                        node.ParentID = Convert.ToInt32((result["node_parentid"]).ToString());
                        node.NodeOrder = Convert.ToInt32((result["node_order"]).ToString());
                        ChildNodes.Add(node);
                    }
                    result.Close();

                    for (int i = 0; i < ChildNodes.Count; i++)
                    {
                        // One flag covers both the icon list and the navigation image, so they are
                        // always fetched together.
                        if (WithIcons)
                        {
                            ChildNodes[i].NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(ChildNodes[i].NodeID));
                            ChildNodes[i].NavigationImage = _ImageManager.RetrieveNavigationImageAttachWithNode(Convert.ToInt32(ChildNodes[i].NodeID));
                        }

                        if (WithEvents)
                        {
                            ChildNodes[i].Events = events.RetrieveEvents(Convert.ToInt32(ChildNodes[i].NodeID));
                        }
                        Log.Instance.LogMsg("tree node read from DB - " + _Database.DbType.ToString() + " Info - " + ChildNodes[i].ToString(), 
                            Log.Level.Verbose);
                        nodes.Add(ChildNodes[i]);
                    }
                    return nodes;
                }
                catch (Exception err)
                {
                    throw err;
                }
                finally
                {
                    if (result != null)
                    { result.Close(); }
                }
            }


            try
            {
                // The query template is the same as in the single-argument overload, so both
                // return the same children in the same node_order order.
                TreeNode treenode = new TreeNode() { ParentID = Parent_ID };

                List<object> TheNodes = PersistenceFacade.GetInstance.Get(treenode, null, new OrderFilter(OrderBy.node_order), TreeNode.className);

                for (int i = 0; i < TheNodes.Count; i++)
                {
                    if (WithIcons)
                    {
                        ((TreeNode)TheNodes[i]).NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(((TreeNode)TheNodes[i]).NodeID));
                        ((TreeNode)TheNodes[i]).NavigationImage = _ImageManager.RetrieveNavigationImageAttachWithNode(Convert.ToInt32(((TreeNode)TheNodes[i]).NodeID));
                    }
                    
                    if (WithEvents)
                    {
                        ((TreeNode)TheNodes[i]).Events = events.RetrieveEvents(Convert.ToInt32(((TreeNode)TheNodes[i]).NodeID));
                    }
                    Log.Instance.LogMsg("tree node read from DB - " + _Database.DbType.ToString() + " Info - " + ((TreeNode)TheNodes[i]).ToString(),
                        Log.Level.Verbose);
                    nodes.Add((NodeBase)TheNodes[i]);
                }

                // The duration is logged only on this non-SQLite path of this overload.
                DateTime end = DateTime.Now;
                Log.Instance.LogMsg("GetTreeNodes - duration : " + (end - start).Milliseconds.ToString(), 
                    Log.Level.Verbose);
                return nodes;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
    }
}
