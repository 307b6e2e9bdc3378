/*
 * Builds an in-memory node hierarchy and gathers its category, path and event data, either by
 * walking the tree one level at a time through recursive calls or by loading a whole subtree in
 * one query. The FillCategories overloads descend from a database or tree node and append the
 * categories found under leaf tree nodes to a caller-supplied list. The FillNode overloads keep
 * the loaded children on each node, record what kind those children are, add to the shared
 * NodeCounter field and raise each tree node's alarm level to the highest level found below it.
 * The second FillNode passes preloaded record lists and column-index tables down every level to
 * the GetTreeNodes and GetCategories overloads that accept them. GetAllCategoryDetails,
 * GetAllCategoryDetailsFullPath and GetAllNodeEvents share one recursive PostgreSQL query over
 * tbl_mast_nodes that starts at a given root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Transactions;
using System.Windows.Forms;

using UltraWave_Suite;
using UltraWave_Suite.SystemImage;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Lube;
using UltraWave_Suite.Event;
using UltraWave_Suite.Database;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Sensor;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess : DataAccess
    {
        //  recursive fill categories info
        private void FillCategories(NodeBase ParentNode, List<MeasurementNode> CategoryList)
        {
            // Depth-first walk. Every node visited has its ChildNodes replaced by a fresh
            // GetTreeNodes result, so calling this on a tree that is already filled reloads it
            // instead of reusing the old children.
            try
            {
                // Only Database and TreeNode types are handled. Any other node type falls through
                // the switch and adds nothing to CategoryList.
                switch (ParentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        // The as-cast relies on TreeNodeType matching the runtime class. If they
                        // differ, dbNode is null and the next line throws NullReferenceException,
                        // which the catch rethrows.
                        DatabaseNode dbNode = ParentNode as DatabaseNode;
                        dbNode.ChildNodes = GetTreeNodes(Convert.ToInt32(dbNode.NodeID));
                        // A database node never adds categories itself. It only recurses, so every
                        // collected category comes from a tree node beneath it.
                        for (int i = 0; i < dbNode.ChildNodes.Count; i++)
                        {
                            FillCategories(dbNode.ChildNodes[i], CategoryList);
                        }

                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode treeNode = ParentNode as TreeNode;
                        treeNode.ChildNodes = GetTreeNodes(Convert.ToInt32(treeNode.NodeID));
                        // A tree node that has child tree nodes is treated as an inner node. Only
                        // a node with none is asked for its categories, so categories attached to
                        // a node that also has child tree nodes are not collected.
                        if(treeNode.ChildNodes.Count > 0)
                        {
                            for (int i = 0; i < treeNode.ChildNodes.Count; i++)
                            {
                                FillCategories(treeNode.ChildNodes[i], CategoryList);
                            }
                        }
                        else
                        {
                            // AddRange appends in visit order. For a root whose leaves are A then
                            // B, A's categories come before B's, and duplicates are not filtered
                            // out.
                            CategoryList.AddRange(GetSubCategories(Convert.ToInt32(treeNode.NodeID)));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure during the walk reaches the caller. Nothing is logged, and
                // CategoryList keeps whatever was appended before the failure.
                throw ex;
            }
        }

        //  recursive fill categories info with alarm level
        private void FillCategories(NodeBase ParentNode, List<MeasurementNode> CategoryList, Boolean WithAlarmLevel)
        {
            try
            {
                switch (ParentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        DatabaseNode dbNode = ParentNode as DatabaseNode;
                        // With WithAlarmLevel true, the one-argument GetTreeNodes is used, as in
                        // the first overload. False selects the three-argument form with both
                        // flags false.
                        if (WithAlarmLevel)
                        {
                            dbNode.ChildNodes = GetTreeNodes(Convert.ToInt32(dbNode.NodeID));
                        }
                        else
                        {
                            dbNode.ChildNodes = GetTreeNodes(Convert.ToInt32(dbNode.NodeID), false, false);
                        }
                        for (int i = 0; i < dbNode.ChildNodes.Count; i++)
                        {
                            // The caller's flag is passed down unchanged, so the whole subtree is
                            // read in one mode.
                            FillCategories(dbNode.ChildNodes[i], CategoryList, WithAlarmLevel);
                        }

                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode treeNode = ParentNode as TreeNode;
                        if (WithAlarmLevel)
                        {
                            treeNode.ChildNodes = GetTreeNodes(Convert.ToInt32(treeNode.NodeID));
                        }
                        else
                        {
                            treeNode.ChildNodes = GetTreeNodes(Convert.ToInt32(treeNode.NodeID), false, false);
                        }
                        // Leaf detection is the same as in the first overload: a node with no
                        // child tree nodes supplies categories.
                        if (treeNode.ChildNodes.Count > 0)
                        {
                            for (int i = 0; i < treeNode.ChildNodes.Count; i++)
                            {
                                FillCategories(treeNode.ChildNodes[i], CategoryList, WithAlarmLevel);
                            }
                        }
                        else
                        {
                            // The flag also reaches GetSubCategories, so leaf categories are
                            // loaded in the same mode as the nodes above them.
                            CategoryList.AddRange(GetSubCategories(Convert.ToInt32(treeNode.NodeID), WithAlarmLevel));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //  recursive fill categories info with alarm level and assigned equipment
        private void FillCategories(NodeBase ParentNode, List<MeasurementNode> CategoryList, List<string> SoftIDs, Boolean WithAlarms)
        {
            try
            {
                switch (ParentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        DatabaseNode dbNode = ParentNode as DatabaseNode;
                        // Tree nodes here are always loaded with the one-argument GetTreeNodes,
                        // whatever WithAlarms is. SoftIDs and WithAlarms only affect the leaf
                        // category lookup.
                        dbNode.ChildNodes = GetTreeNodes(Convert.ToInt32(dbNode.NodeID));
                        for (int i = 0; i < dbNode.ChildNodes.Count; i++)
                        {
                            FillCategories(dbNode.ChildNodes[i], CategoryList, SoftIDs, WithAlarms);
                        }

                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode treeNode = ParentNode as TreeNode;
                        treeNode.ChildNodes = GetTreeNodes(Convert.ToInt32(treeNode.NodeID));
                        if (treeNode.ChildNodes.Count > 0)
                        {
                            for (int i = 0; i < treeNode.ChildNodes.Count; i++)
                            {
                                FillCategories(treeNode.ChildNodes[i], CategoryList, SoftIDs, WithAlarms);
                            }
                        }
                        else
                        {
                            // This method neither reads nor changes SoftIDs. It hands the same
                            // list to every leaf lookup, so the effect of an empty or null list
                            // depends on GetSubCategories.
                            CategoryList.AddRange(GetSubCategories(Convert.ToInt32(treeNode.NodeID), SoftIDs, WithAlarms));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //  recursive fill node info
        private void FillNode(NodeBase ParentNode)
        {
            // Unlike FillCategories, this keeps the loaded children on each node and marks their
            // kind, building the full tree. NodeCounter is never reset here, so a caller that
            // wants a count for one call must zero it first.
            try
            {
                DatabaseNode dbNode;
                TreeNode treeNode;

                switch (ParentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        dbNode = ParentNode as DatabaseNode;
                        dbNode.ChildNodes = GetTreeNodes(Convert.ToInt32(dbNode.NodeID));
                        // A database node's own AlarmLevel is not aggregated. Its children are
                        // filled and counted, but their levels are not compared here.
                        for (int i = 0; i < dbNode.ChildNodes.Count; i++)
                        {
                            FillNode(dbNode.ChildNodes[i]);
                            // The counter is incremented after the recursive call, so a child's
                            // subtree is counted before the child. The root itself is never
                            // counted. Example: a database with two leaf tree nodes of three
                            // categories each gives 3 + 1 + 3 + 1 = 8.
                            NodeCounter++;
                        }

                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        treeNode = ParentNode as TreeNode;
                        treeNode.ChildNodes = GetTreeNodes(Convert.ToInt32(treeNode.NodeID));

                        if (treeNode.ChildNodes.Count > 0)
                        {
                            //  The tree node has child nodes, so they are all tree nodes.
                            treeNode.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.TreeNode;

                            // Children are filled one at a time, and each alarm comparison happens
                            // right after its own child finishes.
                            for (int c = 0; c < treeNode.ChildNodes.Count; c++)
                            {
                                FillNode(treeNode.ChildNodes[c]);
                                NodeCounter++;

                                // The recursive call above has already filled the child, so its
                                // AlarmLevel holds the highest level of its own subtree when it is
                                // compared here.
                                TreeNode childTreeNode = treeNode.ChildNodes[c] as TreeNode;

                                // A null child level is ignored, and the higher LevelID wins.
                                // Example: children at LevelID 2, none and 4 leave the parent at
                                // 4, provided the parent started null or below 4.
                                if (childTreeNode.AlarmLevel != null)
                                {
                                    // The parent's starting AlarmLevel is whatever GetTreeNodes
                                    // set on it. It is kept unless a child has a strictly higher
                                    // LevelID, and on a tie the earlier object stays.
                                    if (treeNode.AlarmLevel == null)
                                    {
                                        treeNode.AlarmLevel = childTreeNode.AlarmLevel;
                                    }
                                    else
                                    {
                                        if (childTreeNode.AlarmLevel.LevelID > treeNode.AlarmLevel.LevelID)
                                        {
                                            treeNode.AlarmLevel = childTreeNode.AlarmLevel;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //  The tree node has no subnodes, so they must be categories.
                            treeNode.ChildNodes = GetCategories(Convert.ToInt32(treeNode.NodeID));

                            // If there are no categories either, ChildNodeType and AlarmLevel are
                            // left as they were.
                            if (treeNode.ChildNodes.Count > 0)
                            {
                                //  The tree node has child nodes, so they are all categories.
                                treeNode.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.Category;
                                // The highest level is collected in a local and assigned once
                                // after the loop. Unlike the tree-node branch, any AlarmLevel the
                                // node already had is overwritten, even with null when no category
                                // has a level.
                                AlarmLevel highestAlarmLevel = null;

                                for (int cat = 0; cat < treeNode.ChildNodes.Count; cat++)
                                {
                                    MeasurementNode measurementNode = treeNode.ChildNodes[cat] as MeasurementNode;
                                    // Each category counts as one node, and categories are not
                                    // recursed into.
                                    NodeCounter++;

                                    if (measurementNode.AlarmLevel != null)
                                    {
                                        if (highestAlarmLevel == null)
                                        {
                                            highestAlarmLevel = measurementNode.AlarmLevel;
                                        }
                                        else
                                        {
                                            // Strict greater-than keeps the first category that
                                            // reaches the top LevelID. For example, levels 3, 5, 5
                                            // select the object from the second category.
                                            if (measurementNode.AlarmLevel.LevelID > highestAlarmLevel.LevelID)
                                            {
                                                highestAlarmLevel = measurementNode.AlarmLevel;
                                            }
                                        }
                                    }
                                }

                                treeNode.AlarmLevel = highestAlarmLevel;
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //  Overload method with to obtain the node info in memory
        private void FillNode(NodeBase ParentNode, List<NodeBase> AllNodeRecords, List<NodeImageRel> AllNodeImages, List<NodeImageRel> AllNavImageRel, List<UltraWave_Suite.Event.Event> AllNodeEvents, List<CategoryDetail> AllCategoryDetails, List<AlarmInNode> AllAlarmHeaderIdInNode, List<DataRow> AllUSStaticReadingsNeededForAlarmLevel, List<DataRow> AllAcousticStaticReadingsNeededForAlarmLevel, List<DataRow> AllRPMReadingsNeededForAlarmLevel, List<DataRow> AllTempReadingsNeededForAlarmLevel, List<DataRow> AllMFLReadingsNeededForAlarmLevel, List<DataRow> AllHumidityReadingsNeededForAlarmLevel, List<DataRow> AllAcceleroStaticReadingsNeededForAlarmLevel, Hashtable USStaticColumnIndexes, Hashtable AcousticColumnIndexes, Hashtable RPMColumnIndexes, Hashtable TemperatureColumnIndexes, Hashtable MFLColumnIndexes, Hashtable HumidityColumnIndexes, Hashtable AcceleroColumnIndexes)
        {
            // Same traversal, counting and alarm roll-up as the overload above. Every preloaded
            // list and column-index table is passed unchanged to each recursion level and to the
            // GetTreeNodes and GetCategories overloads that take them, so the caller must build
            // them all before the first call.
            try
            {
                DatabaseNode dbNode;
                TreeNode treeNode;

                switch (ParentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        dbNode = ParentNode as DatabaseNode;
                        // Building tree nodes needs only the node records, images, navigation
                        // image relations and events. The category, alarm and reading collections
                        // are carried along for use at the leaves.
                        dbNode.ChildNodes = GetTreeNodes(Convert.ToInt32(dbNode.NodeID), AllNodeRecords, AllNodeImages, AllNavImageRel, AllNodeEvents);
                        for (int i = 0; i < dbNode.ChildNodes.Count; i++)
                        {
                            FillNode(dbNode.ChildNodes[i], AllNodeRecords, AllNodeImages, AllNavImageRel, AllNodeEvents, AllCategoryDetails, AllAlarmHeaderIdInNode, AllUSStaticReadingsNeededForAlarmLevel, AllAcousticStaticReadingsNeededForAlarmLevel, AllRPMReadingsNeededForAlarmLevel, AllTempReadingsNeededForAlarmLevel, AllMFLReadingsNeededForAlarmLevel, AllHumidityReadingsNeededForAlarmLevel, AllAcceleroStaticReadingsNeededForAlarmLevel, USStaticColumnIndexes, AcousticColumnIndexes, RPMColumnIndexes, TemperatureColumnIndexes, MFLColumnIndexes, HumidityColumnIndexes, AcceleroColumnIndexes);
                            NodeCounter++;
                        }

                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        treeNode = ParentNode as TreeNode;
                        treeNode.ChildNodes = GetTreeNodes(Convert.ToInt32(treeNode.NodeID), AllNodeRecords, AllNodeImages, AllNavImageRel, AllNodeEvents);

                        if (treeNode.ChildNodes.Count > 0)
                        {
                            // Same rule as the overload above: child tree nodes mark this node as
                            // an inner node, and their alarm levels roll up by maximum LevelID.
                            treeNode.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.TreeNode;
                            for (int c = 0; c < treeNode.ChildNodes.Count; c++)
                            {
                                FillNode(treeNode.ChildNodes[c], AllNodeRecords, AllNodeImages, AllNavImageRel, AllNodeEvents, AllCategoryDetails, AllAlarmHeaderIdInNode, AllUSStaticReadingsNeededForAlarmLevel, AllAcousticStaticReadingsNeededForAlarmLevel, AllRPMReadingsNeededForAlarmLevel, AllTempReadingsNeededForAlarmLevel, AllMFLReadingsNeededForAlarmLevel, AllHumidityReadingsNeededForAlarmLevel, AllAcceleroStaticReadingsNeededForAlarmLevel, USStaticColumnIndexes, AcousticColumnIndexes, RPMColumnIndexes, TemperatureColumnIndexes, MFLColumnIndexes, HumidityColumnIndexes, AcceleroColumnIndexes);
                                NodeCounter++;

                                // The as-cast relies on every child returned by GetTreeNodes being
                                // a TreeNode. Otherwise childTreeNode is null and the alarm check
                                // throws.
                                TreeNode childTreeNode = treeNode.ChildNodes[c] as TreeNode;

                                if (childTreeNode.AlarmLevel != null)
                                {
                                    if (treeNode.AlarmLevel == null)
                                    {
                                        treeNode.AlarmLevel = childTreeNode.AlarmLevel;
                                    }
                                    else
                                    {
                                        if (childTreeNode.AlarmLevel.LevelID > treeNode.AlarmLevel.LevelID)
                                        {
                                            treeNode.AlarmLevel = childTreeNode.AlarmLevel;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Leaf tree nodes get their categories from the preloaded details,
                            // alarm headers and seven reading lists. Each reading list is
                            // followed, in the same order, by the column-index hashtable of the
                            // same type.
                            treeNode.ChildNodes = GetCategories(Convert.ToInt32(treeNode.NodeID), AllNodeRecords, AllCategoryDetails, AllAlarmHeaderIdInNode, AllUSStaticReadingsNeededForAlarmLevel, AllAcousticStaticReadingsNeededForAlarmLevel, AllRPMReadingsNeededForAlarmLevel, AllTempReadingsNeededForAlarmLevel, AllMFLReadingsNeededForAlarmLevel, AllHumidityReadingsNeededForAlarmLevel, AllAcceleroStaticReadingsNeededForAlarmLevel, USStaticColumnIndexes, AcousticColumnIndexes, RPMColumnIndexes, TemperatureColumnIndexes, MFLColumnIndexes, HumidityColumnIndexes, AcceleroColumnIndexes);

                            // When no categories are found, ChildNodeType and AlarmLevel stay
                            // unchanged, as in the overload above.
                            if (treeNode.ChildNodes.Count > 0)
                            {
                                treeNode.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.Category;
                                AlarmLevel highestAlarmLevel = null;

                                for (int cat = 0; cat < treeNode.ChildNodes.Count; cat++)
                                {
                                    MeasurementNode measurementNode = treeNode.ChildNodes[cat] as MeasurementNode;
                                    NodeCounter++;

                                    if (measurementNode.AlarmLevel != null)
                                    {
                                        if (highestAlarmLevel == null)
                                        {
                                            highestAlarmLevel = measurementNode.AlarmLevel;
                                        }
                                        else
                                        {
                                            if (measurementNode.AlarmLevel.LevelID > highestAlarmLevel.LevelID)
                                            {
                                                highestAlarmLevel = measurementNode.AlarmLevel;
                                            }
                                        }
                                    }
                                }

                                // As in the overload above, this replaces any previous AlarmLevel,
                                // possibly with null.
                                treeNode.AlarmLevel = highestAlarmLevel;
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //  retrieve all category details for nodes which nodekey = 2
        public List<CategoryDetail> GetAllCategoryDetails(int parentNodeId)
        {
            // Loads the category detail rows for the active subtree under parentNodeId in a single
            // query and links each row to a sensor object.
            StringBuilder strBld = new StringBuilder();
            IDataReader reader = null;
            List<CategoryDetail> allCategoryDetails = new List<CategoryDetail>();
            SensorBusinessLogic sensorBLL = new SensorBusinessLogic();
            // RetrieveAllSensors is called once before the query. RetrieveSensor is then called
            // once per row inside the loop.
            sensorBLL.RetrieveAllSensors();
            try
            {
                // The recursive query starts at parentNodeId, which is included even if it is
                // inactive, then keeps adding children whose active flag is true. An inactive
                // node's descendants are dropped with it, because recursion only continues from
                // rows already in tree. The path columns are built but only node_id is used by the
                // join, and with no ORDER BY the row order is whatever the database returns.
                strBld.Append(@"WITH RECURSIVE tree(node_id, node_name, node_name_170, node_parentid, node_key, node_order, uid, active, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS(
                        SELECT P.node_id, P.node_name, P.node_name_170, P.node_parentid, P.node_key, P.node_order, P.uid, P.active
                            , 1 path_level
                            , '' || P.node_name path_nodename
                            , ARRAY['' || P.node_name] path_nodenames
                            , ARRAY[P.node_id] path_nodeids
                            , lpad('' || P.node_id, 10, '0') || '.' || lpad('' || P.node_order, 5, '0') path_order
                            , P.node_id root_nodeid
                        FROM tbl_mast_nodes P
                        WHERE(p.node_id = " + parentNodeId + @")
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
                    SELECT E.det_id, E.node_id, E.cat_intervel, E.intervel_type, E.soft_id, E.emissivity, E.filter_mk1, E.mixer_mk1, E.filter_mk2, E.mixer_mk2, E.recordtime, E.samplerate, E.sensivity, E.volume, E.grease_id, E.max_grease_qty, E.max_grease_shot, E.stop_at_max_grease
                    FROM tree T JOIN tbl_mast_categorydetail E on T.node_id = E.node_id;");

                //  send request
                IDbCommand dbCommand = _Database.GetCommand();
                dbCommand.CommandText = strBld.ToString();
                dbCommand.Connection = _Database.GetConnection();
                _Database.OpenConnection();
                // The reader is forward-only, so every column of a row is read inside the loop
                // before the next Read.
                reader = dbCommand.ExecuteReader();

                while (reader.Read())
                {
                    //  consruct CategoryDetail object
                    CategoryDetail categoryDetail = new CategoryDetail();
                    // node_id and det_id are required. A NULL turns into an empty string,
                    // Convert.ToInt32 throws FormatException, and the catch rethrows it.
                    categoryDetail.CategoryID = Convert.ToInt32(reader["node_id"].ToString());
                    categoryDetail.DetailID = Convert.ToInt32(reader["det_id"].ToString());

                    // DBNull.ToString() returns an empty string, so this test means the column was
                    // NULL and the property keeps its default. intervel_type is read only when
                    // cat_intervel is present and must then be a non-null integer. The enum cast
                    // does not check that the number is a defined CategoryIntervels member.
                    if (reader["cat_intervel"].ToString() != String.Empty)
                    {
                        categoryDetail.CategoryIntervel = Convert.ToInt32(reader["cat_intervel"].ToString());
                        categoryDetail.IntervelType = (UltraWave_Suite.Node.NodeBusinessLogic.CategoryIntervels)Convert.ToInt32(reader["intervel_type"].ToString());
                    }

                    // The sensor id is kept as text so the sensor lookup at the end of the loop
                    // can use it.
                    String tempSensorID = reader["soft_id"].ToString();

                    // After logging, the row is still added, and RetrieveSensor is still called
                    // with the empty id.
                    if (reader["soft_id"].ToString() == String.Empty)
                    {
                        // An empty soft_id means that the category is associated with an empty sensor id; it is logged as an error.
                        Log.Instance.LogMsg("List<CategoryDetail> GetAllCategoryDetails(int parentNodeId) exception: No soft_id for node " + categoryDetail.CategoryID, Log.Level.Error);
                    }

                    // Emissivity is parsed as a double from the value's string form, using the
                    // current culture.
                    if (reader["emissivity"].ToString() != String.Empty)
                    {
                        categoryDetail.Emissivity = Convert.ToDouble(reader["emissivity"].ToString());
                    }

                    // Each remaining optional column follows the same pattern. NULL leaves the
                    // property at its default; otherwise the text must parse as an Int32, or the
                    // whole call fails.
                    if (reader["filter_mk1"].ToString() != String.Empty)
                    {
                        categoryDetail.Filter_mk1 = Convert.ToInt32(reader["filter_mk1"].ToString());
                    }

                    if (reader["mixer_mk1"].ToString() != String.Empty)
                    {
                        categoryDetail.Mixer_mk1 = Convert.ToInt32(reader["mixer_mk1"].ToString());
                    }

                    if (reader["filter_mk2"].ToString() != String.Empty)
                    {
                        categoryDetail.Filter_mk2 = Convert.ToInt32(reader["filter_mk2"].ToString());
                    }

                    if (reader["mixer_mk2"].ToString() != String.Empty)
                    {
                        categoryDetail.Mixer_mk2 = Convert.ToInt32(reader["mixer_mk2"].ToString());
                    }

                    if (reader["recordtime"].ToString() != String.Empty)
                    {
                        categoryDetail.Recordtime = Convert.ToInt32(reader["recordtime"].ToString());
                    }

                    if (reader["samplerate"].ToString() != String.Empty)
                    {
                        categoryDetail.Samplerate = Convert.ToInt32(reader["samplerate"].ToString());
                    }

                    if (reader["sensivity"].ToString() != String.Empty)
                    {
                        categoryDetail.Sensivity = Convert.ToInt32(reader["sensivity"].ToString());
                    }

                    if (reader["volume"].ToString() != String.Empty)
                    {
                        categoryDetail.Volume = Convert.ToInt32(reader["volume"].ToString());
                    }

                    if (reader["grease_id"].ToString() != String.Empty)
                    {
                        categoryDetail.GreaseId = Convert.ToInt32(reader["grease_id"].ToString());
                    }

                    if (reader["max_grease_qty"].ToString() != String.Empty)
                    {
                        categoryDetail.MaxGreaseQty = Convert.ToInt32(reader["max_grease_qty"].ToString());
                    }

                    if (reader["max_grease_shot"].ToString() != String.Empty)
                    {
                        categoryDetail.MaxGreaseShot = Convert.ToInt32(reader["max_grease_shot"].ToString());
                    }

                    if (reader["stop_at_max_grease"].ToString() != String.Empty)
                    {
                        categoryDetail.StopAtMaxGrease = Convert.ToInt32(reader["stop_at_max_grease"].ToString());
                    }
                    // The sensor object comes from RetrieveSensor with this row's soft_id text.
                    categoryDetail.CategorySensor = sensorBLL.RetrieveSensor(tempSensorID);

                    //  add to list
                    allCategoryDetails.Add(categoryDetail);
                }
                // The finally block's Close is what releases the reader when an exception leaves
                // the loop early.
                reader.Close();

                // When the subtree has no category detail rows, an empty list is returned, not
                // null.
                return allCategoryDetails;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        //  retrieve all category details for nodes which nodekey = 2 and its complete path nood path
        public void GetAllCategoryDetailsFullPath(int parentNodeId, Dictionary<Int32, string> fullPathDictionary)
        {
            // Fills the caller's dictionary, mapping node id to slash-separated path for every
            // node_key 2 node in the active subtree, instead of returning a new collection.
            StringBuilder strBld = new StringBuilder();
            IDataReader reader = null;
            try
            {
                // path_nodename joins names from the root down with '/'. For example, root Plant,
                // child Line1 and grandchild Motor give Plant/Line1/Motor. The root itself is also
                // returned if its node_key is 2.
                strBld.Append(@"WITH RECURSIVE tree(node_id, node_name, node_name_170, node_parentid, node_key, node_order, uid, active, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS(
                        SELECT P.node_id, P.node_name, P.node_name_170, P.node_parentid, P.node_key, P.node_order, P.uid, P.active
                            , 1 path_level
                            , '' || P.node_name path_nodename
                            , ARRAY['' || P.node_name] path_nodenames
                            , ARRAY[P.node_id] path_nodeids
                            , lpad('' || P.node_id, 10, '0') || '.' || lpad('' || P.node_order, 5, '0') path_order
                            , P.node_id root_nodeid
                        FROM tbl_mast_nodes P
                        WHERE(p.node_id = " + parentNodeId + @")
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
                    SELECT T.node_id, T.path_nodename
                    FROM tree T
                    WHERE T.node_key = 2;");

                //  send request
                IDbCommand dbCommand = _Database.GetCommand();
                dbCommand.CommandText = strBld.ToString();
                dbCommand.Connection = _Database.GetConnection();
                _Database.OpenConnection();
                reader = dbCommand.ExecuteReader();

                while (reader.Read())
                {
                    //  Reconstruct the hashtable.
                    Int32 nodeID = Convert.ToInt32(reader["node_id"].ToString());
                    // The path starts at parentNodeId's name, not at the top of the whole
                    // hierarchy, so the same node yields a shorter path when queried from a lower
                    // root.
                    String nodePath = reader["path_nodename"].ToString();

                    // Dictionary.Add throws ArgumentException when the id is already a key, so the
                    // dictionary must not already hold ids from this subtree. Entries added before
                    // such a throw stay in it.
                    fullPathDictionary.Add(nodeID, nodePath);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        //  retrieve all events associated with the tree nodes
        private List<UltraWave_Suite.Event.Event> GetAllNodeEvents(int parentNodeId)
        {
            // Reads every event attached to nodes of the active subtree under parentNodeId and
            // returns them in tree order.
            StringBuilder strBld = new StringBuilder();
            IDataReader reader = null;
            List<UltraWave_Suite.Event.Event> allNodeEvents = new List<UltraWave_Suite.Event.Event>();
            try
            {
                // ORDER BY path_order sorts events depth-first by sibling node_order. Root id 42
                // with order 3 gives 0000000042.00003, and a child with order 1 gives
                // 0000000042.00003.00001, so zero padding keeps string comparison in numeric order
                // while values fit the pad widths. Siblings with equal order are separated by
                // node_id, and within one node events follow event_date.
                strBld.Append(@"WITH RECURSIVE tree(node_id, node_name, node_name_170, node_parentid, node_key, node_order, uid, active, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS(
                        SELECT P.node_id, P.node_name, P.node_name_170, P.node_parentid, P.node_key, P.node_order, P.uid, P.active
                            , 1 path_level
                            , '' || P.node_name path_nodename
                            , ARRAY['' || P.node_name] path_nodenames
                            , ARRAY[P.node_id] path_nodeids
                            , lpad('' || P.node_id, 10, '0') || '.' || lpad('' || P.node_order, 5, '0') path_order
                            , P.node_id root_nodeid
                        FROM tbl_mast_nodes P
                        WHERE(p.node_id = " + parentNodeId + @")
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
                    SELECT E.event_id, E.node_id, E.event_date, E.event_desc
                    FROM tree T JOIN tbl_mast_events E on T.node_id = E.node_id
                    ORDER BY path_order, E.node_id, event_date;");

                //  send request
                IDbCommand dbCommand = _Database.GetCommand();
                dbCommand.CommandText = strBld.ToString();
                dbCommand.Connection = _Database.GetConnection();
                _Database.OpenConnection();
                reader = dbCommand.ExecuteReader();

                while (reader.Read())
                {
                    //  consruct Event object
                    UltraWave_Suite.Event.Event nodeEvent = new UltraWave_Suite.Event.Event();
                    // event_id and node_id must be non-null integers; a NULL becomes an empty
                    // string and throws FormatException.
                    nodeEvent.EventID = Convert.ToInt32(reader["event_id"].ToString());
                    nodeEvent.NodeID = Convert.ToInt32(reader["node_id"].ToString());
                    // event_date is turned into a string and parsed back with Convert.ToDateTime,
                    // so it goes through the current culture. A NULL date becomes an empty string
                    // and throws FormatException.
                    nodeEvent.EventDateTime = Convert.ToDateTime(reader["event_date"].ToString());
                    // A NULL description becomes an empty string rather than null.
                    nodeEvent.EventDescription = reader["event_desc"].ToString();

                    //  add to list
                    allNodeEvents.Add(nodeEvent);
                }
                reader.Close();

                // When no node in the subtree has events, an empty list is returned, not null.
                return allNodeEvents;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }
}
