/*
 * Reads measurement categories from the node tree, stores and reads the default database setting,
 * and copies or moves nodes between parents. Category reads take one of two paths. On SQLite they
 * run their own query on tbl_mast_nodes and then fill in each node's detail, attached alarms and
 * alarm level one by one. On other databases they go through PersistenceFacade or, in one
 * overload, filter lists the caller loaded in advance. PasteNode is the entry point for pastes,
 * and the default copy path ends in SaveEntireNode. SaveEntireNode saves each parent before its
 * children so every child can take the parent's new ID.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;

using UltraWave_Suite.Base_Classes;
using static UltraWave_Suite.Base_Classes.BLShared;
using UltraWave_Suite.Database;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.Persistency.Model.Filters;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Sensor;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess : DataAccess
    {
        /// <summary>
        /// Returns the categories directly under Parent_ID in node_order, each filled with its
        /// category detail, attached alarms and alarm level; a parent with no category children
        /// yields an empty list. SQLite reads the rows with its own query, while other databases
        /// ask PersistenceFacade for MeasurementNode records with the same parent.
        /// </summary>
        private List<NodeBase> GetCategories(int Parent_ID)
        {
            IDataReader idr = null;
            List<NodeBase> nodes = new List<NodeBase>();
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                List<MeasurementNode> mlistNodes = new List<MeasurementNode>();

                // node_key is matched against the hash code of the Category tree node type, so
                // tree nodes under the same parent are left out. Parent_ID is an int, so
                // formatting it into the text can only insert a number.
                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_parentid={0} and node_key={1} order by node_order;", Parent_ID, NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());
                try
                {                    
                    idr = ExecuteReader(_sSQL);

                    // Each row becomes a MeasurementNode holding only ID, name, parent and order.
                    // The numeric columns go through ToString and Convert.ToInt32, so a NULL in
                    // any of them would throw a FormatException.
                    while (idr.Read())
                    {
                        MeasurementNode mnode = new MeasurementNode();

                        mnode.NodeID = Convert.ToInt32(idr["node_id"].ToString());
                        mnode.NodeName = idr["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            mnode.NodeName170 = idr["node_name_170"].ToString();
                        mnode.ParentID = Convert.ToInt32(idr["node_parentid"].ToString());
                        mnode.NodeOrder = Convert.ToInt32(idr["node_order"].ToString());

                        mlistNodes.Add(mnode);
                    }

                    // The reader is closed before the per-node lookups, so none of them runs while
                    // it is still open; the finally block closes it again if a read fails part
                    // way.
                    idr.Close();

                    for (int i = 0; i < mlistNodes.Count; i++)
                    {
                        // Retrieving the details
                        mlistNodes[i].CategoryDetail = GetCategoryDetail(Convert.ToInt32(mlistNodes[i].NodeID));

                        // Retrieving the attached alarms - without alarm levels
                        mlistNodes[i].AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(mlistNodes[i].NodeID));

                        // The alarm level is computed last because GetAlarmLevel receives the
                        // whole node, whose detail and attached alarms are already set at this
                        // point.
                        mlistNodes[i].AlarmLevel = GetAlarmLevel(mlistNodes[i]);
                        nodes.Add(mlistNodes[i]);
                    }
                    return nodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (idr != null)
                        idr.Close();
                }
            }
            else
            {
                try
                {
                    // A MeasurementNode with only ParentID set serves as the query template, no
                    // extra filter is passed, and results come back ordered by node_order,
                    // matching the SQLite query.
                    List<object> categoryList = PersistenceFacade.GetInstance.Get(
                        new MeasurementNode { ParentID = Parent_ID },
                        null,
                        new OrderFilter(OrderBy.node_order), MeasurementNode.className);

                    // Each returned object is cast to MeasurementNode and filled in the same order
                    // as in the SQLite branch: detail, then alarms, then level.
                    for (int i = 0; i < categoryList.Count; i++)
                    {
                        // Retrieving the details
                        ((MeasurementNode)categoryList[i]).CategoryDetail = GetCategoryDetail(Convert.ToInt32(((MeasurementNode)categoryList[i]).NodeID));
                        // Retrieving the attached alarms - without alarm levels
                        ((MeasurementNode)categoryList[i]).AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(((MeasurementNode)categoryList[i]).NodeID));

                        ((MeasurementNode)categoryList[i]).AlarmLevel = GetAlarmLevel((MeasurementNode)categoryList[i]);
                        nodes.Add(((MeasurementNode)categoryList[i]));
                    }
                    return nodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Variant for building many categories in one pass. On non-SQLite databases it takes node
        /// records, category details, alarm links and reading rows that the caller loaded once, and
        /// filters them in memory. Each reading list comes with the Hashtable of column indexes for
        /// the same sensor group. The SQLite branch ignores every preloaded list and behaves like
        /// the single-argument overload.
        /// </summary>
        private List<NodeBase> GetCategories(int Parent_ID,
                                                    List<NodeBase> AllNodeRecords,
                                                    List<CategoryDetail> AllCategoryDetails,
                                                    List<AlarmInNode> AllAlarmHeaderIdInNode,
                                                    List<DataRow> AllUSStaticReadingsNeededForAlarmLevel,
                                                    List<DataRow> AllAcousticStaticReadingsNeededForAlarmLevel,
                                                    List<DataRow> AllRPMReadingsNeededForAlarmLevel,
                                                    List<DataRow> AllTempReadingsNeededForAlarmLevel,
                                                    List<DataRow> AllMFLReadingsNeededForAlarmLevel,
                                                    List<DataRow> AllHumidityReadingsNeededForAlarmLevel,
                                                    List<DataRow> AllAcceleroStaticReadingsNeededForAlarmLevel,
                                                    Hashtable USStaticColumnIndexes,
                                                    Hashtable AcousticColumnIndexes,
                                                    Hashtable RPMColumnIndexes,
                                                    Hashtable TemperatureColumnIndexes,
                                                    Hashtable MFLColumnIndexes,
                                                    Hashtable HumidityColumnIndexes,
                                                    Hashtable AcceleroColumnIndexes)
        {
            IDataReader idr = null;
            List<NodeBase> nodes = new List<NodeBase>();
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                List<MeasurementNode> mlistNodes = new List<MeasurementNode>();

                // Same query as the single-argument overload; the preloaded lists play no part on
                // this path.
                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_parentid={0} and node_key={1} order by node_order;", Parent_ID, NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());
                try
                {
                    idr = ExecuteReader(_sSQL);

                    while (idr.Read())
                    {
                        MeasurementNode mnode = new MeasurementNode();

                        mnode.NodeID = Convert.ToInt32(idr["node_id"].ToString());
                        mnode.NodeName = idr["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            mnode.NodeName170 = idr["node_name_170"].ToString();
                        mnode.ParentID = Convert.ToInt32(idr["node_parentid"].ToString());
                        mnode.NodeOrder = Convert.ToInt32(idr["node_order"].ToString());

                        mlistNodes.Add(mnode);
                    }

                    idr.Close();

                    for (int i = 0; i < mlistNodes.Count; i++)
                    {
                        // Retrieving the details
                        mlistNodes[i].CategoryDetail = GetCategoryDetail(Convert.ToInt32(mlistNodes[i].NodeID));
                        // Retrieving the attached alarms - without alarm levels
                        mlistNodes[i].AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(mlistNodes[i].NodeID));

                        mlistNodes[i].AlarmLevel = GetAlarmLevel(mlistNodes[i]);
                        nodes.Add(mlistNodes[i]);
                    }
                    return nodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (idr != null)
                        idr.Close();
                }     
            }
            else
            {
                try
                {
                    List<NodeBase> categoryList;
                    // Keeps only Category records whose ParentID equals Parent_ID. OrderBy is a
                    // stable sort, so records that share a NodeOrder keep their order from
                    // AllNodeRecords.
                    categoryList = AllNodeRecords.FindAll(
                                            delegate(NodeBase n)
                                            {
                                                return n.ParentID == Parent_ID
                                                    && n.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category;
                                            })
                                .OrderBy(n => n.NodeOrder)
                                .ToList();


                    MeasurementNode mnode = null;
                    foreach (NodeBase nb in categoryList)
                    {
                        // These are reset for every category, so a node whose sensor group has no
                        // case below gets nulls rather than the previous node's readings.
                        List<DataRow> AllStaticReadings = null;
                        Hashtable ColumnIndexes = null;

                        // A new MeasurementNode is built per record and only the listed fields are
                        // copied, including the guid and active flag, so the objects in
                        // AllNodeRecords are not modified by the enrichment below.
                        mnode = new MeasurementNode();

                        mnode.NodeID = nb.NodeID;
                        mnode.NodeName = nb.NodeName;
                        mnode.NodeName170 = nb.NodeName170;
                        mnode.ParentID = nb.ParentID;
                        mnode.NodeOrder = nb.NodeOrder;
                        mnode.m_guid = nb.m_guid;
                        mnode.m_isActive = nb.m_isActive;

                        // Retrieving the details
                        mnode.CategoryDetail = GetCategoryDetail(Convert.ToInt32(mnode.NodeID), AllCategoryDetails);

                        // Extended categories are added with their detail only: no attached alarms
                        // are looked up and no alarm level is computed for them.
                        if (mnode.IsExtended)
                        {
                            nodes.Add(mnode);
                        }
                        else
                        {

                            // Retrieving the attached alarms - without alarm levels
                            mnode.AttachedAlarms = GetAttachedAlarms(AllAlarmHeaderIdInNode, Convert.ToInt32(mnode.NodeID));

                            // Retrieving the reading list of the alarm header id
                            switch (mnode.CategoryDetail.CategorySensor.SensorGroupType)
                            {
                                // Picks the reading rows and column index table matching the
                                // category's sensor group. A group with no case here leaves both
                                // null, and GetAlarmLevel is then called with nulls.
                                case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                                    AllStaticReadings = AllUSStaticReadingsNeededForAlarmLevel;
                                    ColumnIndexes = USStaticColumnIndexes;
                                    break;
                                case SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                                    AllStaticReadings = AllAcousticStaticReadingsNeededForAlarmLevel;
                                    ColumnIndexes = AcousticColumnIndexes;
                                    break;
                                case SensorBusinessLogic.SensorGroups.RPM:
                                    AllStaticReadings = AllRPMReadingsNeededForAlarmLevel;
                                    ColumnIndexes = RPMColumnIndexes;
                                    break;
                                case SensorBusinessLogic.SensorGroups.Tempreture:
                                    AllStaticReadings = AllTempReadingsNeededForAlarmLevel;
                                    ColumnIndexes = TemperatureColumnIndexes;
                                    break;
                                case SensorBusinessLogic.SensorGroups.MassFlow:
                                    AllStaticReadings = AllMFLReadingsNeededForAlarmLevel;
                                    ColumnIndexes = MFLColumnIndexes;
                                    break;
                                case SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                                    AllStaticReadings = AllHumidityReadingsNeededForAlarmLevel;
                                    ColumnIndexes = HumidityColumnIndexes;
                                    break;
                                case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                                    AllStaticReadings = AllAcceleroStaticReadingsNeededForAlarmLevel;
                                    ColumnIndexes = AcceleroColumnIndexes;
                                    break;

                            }
                            // GetAlarmLevel receives the rows and column positions chosen above
                            // together with the node, whose attached alarms are already set.
                            mnode.AlarmLevel = GetAlarmLevel(mnode, AllStaticReadings, ColumnIndexes);

                            nodes.Add(mnode);
                        }
                    }
                    return nodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same as the single-argument overload, except that WithAlarmLevel is handed to
        /// GetAttachedAlarms and also decides whether AlarmLevel is computed at all. When it is
        /// false, AlarmLevel keeps whatever value the new or fetched MeasurementNode already holds.
        /// Every node read is also logged at verbose level along with the database type.
        /// </summary>
        private List<NodeBase> GetCategories(int Parent_ID, bool WithAlarmLevel)
        {
            IDataReader idr = null;
            List<NodeBase> nodes = new List<NodeBase>();
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                List<MeasurementNode> mlistNodes = new List<MeasurementNode>();

                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_parentid={0} and node_key={1} order by node_order;", Parent_ID, NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());
                try
                {
                    idr = ExecuteReader(_sSQL);

                    while (idr.Read())
                    {
                        MeasurementNode mnode = new MeasurementNode();

                        mnode.NodeID = Convert.ToInt32(idr["node_id"].ToString());
                        mnode.NodeName = idr["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            mnode.NodeName170 = idr["node_name_170"].ToString();
                        mnode.ParentID = Convert.ToInt32(idr["node_parentid"].ToString());
                        mnode.NodeOrder = Convert.ToInt32(idr["node_order"].ToString());

                        mlistNodes.Add(mnode);
                    }

                    idr.Close();

                    for (int i = 0; i < mlistNodes.Count; i++)
                    {
                        // Retrieving the details
                        mlistNodes[i].CategoryDetail = GetCategoryDetail(Convert.ToInt32(mlistNodes[i].NodeID));

                        // Retrieving the attached alarms - without alarm levels
                        mlistNodes[i].AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(mlistNodes[i].NodeID), WithAlarmLevel);

                        if (WithAlarmLevel)
                            mlistNodes[i].AlarmLevel = GetAlarmLevel(mlistNodes[i]);

                        // The log text is taken after enrichment, so ToString sees the node with
                        // its detail and alarms filled in.
                        Log.Instance.LogMsg("measurement node read from DB - " + _Database.DbType.ToString() + " Info - " + mlistNodes[i].ToString(), Log.Level.Verbose);
                        nodes.Add(mlistNodes[i]);
                    }
                    return nodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (idr != null)
                        idr.Close();
                }
            }
            else
            {
                try
                {
                    // Same template query as the single-argument overload; only the enrichment
                    // below differs.
                    List<object> categoryList = PersistenceFacade.GetInstance.Get(
                        new MeasurementNode { ParentID = Parent_ID },
                        null, 
                        new OrderFilter(OrderBy.node_order), MeasurementNode.className);

                    for (int i = 0; i < categoryList.Count; i++)
                    {
                        // Retrieving the details
                        ((MeasurementNode)categoryList[i]).CategoryDetail = GetCategoryDetail(Convert.ToInt32(((MeasurementNode)categoryList[i]).NodeID));
                        // Retrieving the attached alarms - without alarm levels
                        ((MeasurementNode)categoryList[i]).AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(((MeasurementNode)categoryList[i]).NodeID), WithAlarmLevel);

                        if (WithAlarmLevel)
                            ((MeasurementNode)categoryList[i]).AlarmLevel = GetAlarmLevel((MeasurementNode)categoryList[i]);

                        Log.Instance.LogMsg("measurement node read from DB - " + _Database.DbType.ToString() + " Info - " + ((MeasurementNode)categoryList[i]).ToString(), Log.Level.Verbose);
                        nodes.Add(((MeasurementNode)categoryList[i]));
                    }
                    return nodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Retrieving category (measurement node) with certain category ids
        /// </summary>
        /// <param name="CategoryIDs"></param>
        /// <returns></returns>
        public List<MeasurementNode> GetCategories(string[] CategoryIDs)
        {
            // Unlike the other overloads this one returns MeasurementNode objects sorted by
            // node_id and then node_order. It yields only IDs that belong to categories, because
            // node_key is matched against the Category type.
            IDataReader idr = null;
            List<MeasurementNode> mlistNodes = new List<MeasurementNode>();
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // Only entries that int.TryParse accepts reach the query, and they are written
                // back in plain integer form, so the IN list holds numbers alone. For example
                // {"12", " 7", "x"} becomes "12,7": TryParse allows the white space around " 7",
                // and "x" is dropped without notice.
                List<string> safeCategoryIDs = new List<string>();
                foreach (string categoryID in CategoryIDs)
                {
                    int parsedID;
                    if (int.TryParse(categoryID, out parsedID))
                        safeCategoryIDs.Add(parsedID.ToString());
                }

                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_id in ({0}) and node_key={1} order by node_id,node_order;", string.Join(",", safeCategoryIDs.ToArray()), NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());
                try
                {
                    idr = ExecuteReader(_sSQL);

                    while (idr.Read())
                    {
                        MeasurementNode mnode = new MeasurementNode();

                        mnode.NodeID = Convert.ToInt32(idr["node_id"].ToString());
                        mnode.NodeName = idr["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            mnode.NodeName170 = idr["node_name_170"].ToString();
                        mnode.ParentID = Convert.ToInt32(idr["node_parentid"].ToString());
                        mnode.NodeOrder = Convert.ToInt32(idr["node_order"].ToString());

                        mlistNodes.Add(mnode);
                    }

                    idr.Close();

                    // Every node is filled in place, and the result is mlistNodes itself rather
                    // than a separate list.
                    for (int i = 0; i < mlistNodes.Count; i++)
                    {
                        // Retrieving the details
                        mlistNodes[i].CategoryDetail = GetCategoryDetail(Convert.ToInt32(mlistNodes[i].NodeID));

                        // Retrieving the attached alarms - without alarm levels
                        mlistNodes[i].AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(mlistNodes[i].NodeID));

                        mlistNodes[i].AlarmLevel = GetAlarmLevel(mlistNodes[i]);
                    }
                    return mlistNodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (idr != null)
                        idr.Close();
                }
            }
            else
            {
                try
                {
                    // An empty MeasurementNode is the template, so no parent condition applies.
                    // The CategoryIDs go to NodeIDListFilter as given, and the order is by node_id
                    // and then node_order.
                    List<object> categoryList = PersistenceFacade.GetInstance.Get(
                        new MeasurementNode(),
                        new NodeIDListFilter(CategoryIDs),
                        new OrderFilter(OrderBy.node_id_and_node_order), MeasurementNode.className);

                    for (int i = 0; i < categoryList.Count; i++)
                    {
                        // Retrieving the details
                        ((MeasurementNode)categoryList[i]).CategoryDetail = GetCategoryDetail(Convert.ToInt32(((MeasurementNode)categoryList[i]).NodeID));
                        // Retrieving the attached alarms - without alarm levels
                        ((MeasurementNode)categoryList[i]).AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(((MeasurementNode)categoryList[i]).NodeID));

                        // Retrieving the alarm level
                        ((MeasurementNode)categoryList[i]).AlarmLevel = GetAlarmLevel((MeasurementNode)categoryList[i]);
                        mlistNodes.Add(((MeasurementNode)categoryList[i]));
                    }
                    return mlistNodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Reads the DatabaseID default setting and returns it as an int. It returns null when the
        /// stored text is empty, and any other non-numeric text makes Convert.ToInt32 throw a
        /// FormatException.
        /// </summary>
        public int? GetDefaultDatabaseID()
        {
            int? DatabaseID = null;
            string sDatabaseID = string.Empty;

            SysConfigBusinessLogic sc = new SysConfigBusinessLogic();

            sDatabaseID = sc.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.DatabaseID);

            if (sDatabaseID != string.Empty)
            {
                DatabaseID = Convert.ToInt32(sDatabaseID);
            }

            return DatabaseID;
        }

        /// <summary>
        /// Stores DatabaseID as text under the Default_Settings type and returns true only when
        /// UpdateSystemSetting succeeds. The reload runs only on success, so a failed update leaves
        /// the cached defaults unchanged.
        /// </summary>
        public bool SetDefaultDatabaseID(int DatabaseID)
        {
            bool bState = false;
            SysConfigBusinessLogic sysconfig = new SysConfigBusinessLogic();
            SysConfig systemSetting = new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.DatabaseID, DatabaseID.ToString());

            if (sysconfig.UpdateSystemSetting(systemSetting))
            {
                bState = true;

                // Once updated, refresh the cached values in SysConfig
                sysconfig.ReloadDefaultSettings();
            }


            return bState;
        }

        /// <summary>
        /// Routes a paste to one of six helpers by PasteType and CopyType; any CopyType other than
        /// Copy is handled as a cut. A PasteType outside Default, PasteAbove and PasteBelow returns
        /// false before any helper is called.
        /// </summary>
        public bool PasteNode(int SourceNodeID, int TargetNodeID, NodeBusinessLogic.CopyTypes CopyType, NodeBusinessLogic.PasteTypes PasteType)
        {
            try
            {
                switch (PasteType)
                {
                    case NodeBusinessLogic.PasteTypes.Default:
                        if (CopyType == NodeBusinessLogic.CopyTypes.Copy)
                        {
                            return CopyPasteDefault(SourceNodeID, TargetNodeID);
                        }
                        else
                        {
                            return CutPasteDefault(SourceNodeID, TargetNodeID);
                        }                        
                    case NodeBusinessLogic.PasteTypes.PasteAbove:
                        if (CopyType == NodeBusinessLogic.CopyTypes.Copy)
                            return CopyPasteAbove(SourceNodeID, TargetNodeID);
                        else
                            return CutPasteAbove(SourceNodeID, TargetNodeID);
                    case NodeBusinessLogic.PasteTypes.PasteBelow:
                        if (CopyType == NodeBusinessLogic.CopyTypes.Copy)
                            return CopyPasteBelow(SourceNodeID, TargetNodeID);
                        else
                            return CutPasteBelow(SourceNodeID, TargetNodeID);
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the source node under the target as its last child. The target must not be a
        /// category, and its ChildNodeType must fit the source: a tree node can't go under a node
        /// whose children are categories, and a category can't go under a node whose children are
        /// tree nodes. Every refusal is logged and returns false. Exceptions are logged with their
        /// message and rethrown.
        /// </summary>
        private bool CopyPasteDefault(int SourceNodeID, int TargetNodeID)
        {
            NodeBase target, source;

            try
            {
                // Retrieving target node
                target = GetEntireNode(TargetNodeID);

                // check target node type. category can't be a parent node
                if (target.TreeNodeType != NodeBusinessLogic.TreeNodeTypes.Category)
                {
                    // retrieve source node
                    source = GetEntireNode(SourceNodeID);

                    // The source is loaded only after the target has passed its type check.
                    switch (source.TreeNodeType)
                    {
                        case NodeBusinessLogic.TreeNodeTypes.TreeNode:   // source node is a tree node

                            if (target.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.Category)
                            {
                                Log.Instance.LogMsg("Invalid paste. only a measurement category can paste under selected node.", Log.Level.Error);
                                return false;
                            }

                            TreeNode sourceNode = source as TreeNode;
                            // The secondary name is cleared, and ParentID is set to the target
                            // before the name check, so the check runs with the target as parent
                            // rather than the source's old one.
                            sourceNode.NodeName170 = string.Empty;
                            sourceNode.ParentID = TargetNodeID;
                            //check node name exists
                            if (NodeNameExsits(source, UIModes.NewEntry))
                            {
                                // A clash is resolved with a numbered name. For example, "Pump"
                                // becomes "Pump (1)", or one above the highest number already used
                                // among the target's children.
                                sourceNode.NodeName = GetPasteNodeName(TargetNodeID, source.NodeName);
                            }
                            // Retrieving next node order for the target node
                            sourceNode.NodeOrder = GetNextOrderNumber(Convert.ToInt32(TargetNodeID));                            
                            // saving source node to the target under target node
                            return SaveEntireNode(sourceNode);
                        case NodeBusinessLogic.TreeNodeTypes.Category:   // source node is a measurement category

                            if (target.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.TreeNode)
                            {                                                            
                                Log.Instance.LogMsg("Invalid paste. only a tree node can paste under selected node.", Log.Level.Error);
                                return false;                                
                            }
                            
                            // Unlike a tree node, a category whose name clashes is not renamed and
                            // the paste is refused. ParentID is set first so the name check runs
                            // against the target.
                            MeasurementNode sourceNodeCategory = source as MeasurementNode;
                            sourceNodeCategory.ParentID = TargetNodeID;
                            // Retrieving next node order for the target node
                            sourceNodeCategory.NodeOrder = GetNextOrderNumber(Convert.ToInt32(TargetNodeID));

                            // check node name exists
                            if (!NodeNameExsits(source, UIModes.NewEntry))
                            {
                                // saving source node to the target under target node
                                return SaveCategory(sourceNodeCategory);
                            }
                            else
                            {
                                //current node node already exists and can not overide the category name                        
                                Log.Instance.LogMsg("Invalid paste. source node name is already exists under the target node.", Log.Level.Error);
                                return false;
                            }
                        default:

                            Log.Instance.LogMsg("Invalid paste. source node has invalid type.", Log.Level.Error);
                            return false;
                    }
                }
                else
                {
                    Log.Instance.LogMsg("Invalid paste. target node is a measurement category. A measurement category can not be a parent of another node", Log.Level.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Error occured while trying to copy-paste the node under selected node. " + ex.Message, Log.Level.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Checks, without writing anything, whether the source category could be copied under the
        /// target, and logs the reason when it can't. SourceNodeID is read through GetCategory, so
        /// it is expected to refer to a category.
        /// </summary>
        public bool IsPossibleToCreateCategory(int SourceNodeID, int TargetNodeID)
        {
            bool bState = false;

            // retrieve target node
            NodeBase target = GetNode(TargetNodeID, false, false, false, false);

            // category should be created only under a tree node. Not like a tree node (can't have tree nodes as childs
            // and a category should be created only if there is no same category in the target node
            if (target.TreeNodeType != NodeBusinessLogic.TreeNodeTypes.Category
                && target.ChildNodeType != NodeBusinessLogic.ChildNodeTypes.TreeNode)
            {
                MeasurementNode sourceNodeCategory = GetCategory(SourceNodeID);

                // ParentID is changed only on this in-memory object so that NodeNameExsits checks
                // under the target; nothing is written back.
                sourceNodeCategory.ParentID = TargetNodeID;                    

                if (!NodeNameExsits(sourceNodeCategory, UIModes.NewEntry))
                {
                    bState = true;
                }
                else
                {
                    // on the same target node, there is a category with same category name
                    Log.Instance.LogMsg("same type measurement node is exists under target node. can not copy a measurement node.", Log.Level.Error);

                    bState = false;
                }
            }
            else
            {
                // Only one message is logged, and the category case takes precedence when both
                // conditions hold.
                if (target.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    Log.Instance.LogMsg("target node is a measurement category. A measurement category can not be a parent of another node", Log.Level.Error);
                else if (target.ChildNodeType == NodeBusinessLogic.ChildNodeTypes.TreeNode)
                    Log.Instance.LogMsg("target node has tree nodes as childs. can not copy a measurement node.", Log.Level.Error);
                bState = false;
            }

            return bState;
        }

        /// <summary>
        /// Writes a node and all of its descendants depth first, saving each parent before its
        /// children. Only Database and TreeNode inputs are saved; any other type, including a
        /// category passed directly, falls through the switch and still returns true. The results
        /// of nested saves are not checked, so only exceptions signal a failure below the top node.
        /// </summary>
        public bool SaveEntireNode(NodeBase CurrentNode)
        {
            int? currentNodeID = null;

            try
            {
                switch (CurrentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:

                        DatabaseNode CurrentDB = CurrentNode as DatabaseNode;

                        currentNodeID = SaveDatabaseNode(CurrentDB);

                        // Children of a database node are cast to TreeNode and take the ID just
                        // returned for the database as their parent. Each one asks for the next
                        // order number under that ID right before it is saved.
                        for (int i = 0; i < CurrentDB.ChildNodes.Count; i++)
                        {
                            TreeNode CurrentTree = CurrentDB.ChildNodes[i] as TreeNode;
                            CurrentTree.ParentID = currentNodeID;
                            // currentNodeID is an int?, and Convert.ToInt32 turns a null into 0,
                            // so a save that returned no ID would ask for order numbers under
                            // parent 0.
                            CurrentTree.NodeOrder = GetNextOrderNumber(Convert.ToInt32(currentNodeID));

                            SaveEntireNode(CurrentTree);
                        }

                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode CurrentTreeNode = CurrentNode as TreeNode;

                        currentNodeID = this.SaveTreeNodeNode(CurrentTreeNode);

                        for (int i = 0; i < CurrentTreeNode.ChildNodes.Count; i++)
                        {
                            // Tree node children recurse into SaveEntireNode so their own subtrees
                            // are written. Category children are leaves and are written once with
                            // SaveCategory.
                            if (CurrentTreeNode.ChildNodes[i].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                            {
                                TreeNode ChildTreeNode = CurrentTreeNode.ChildNodes[i] as TreeNode;
                                ChildTreeNode.ParentID = currentNodeID;
                                ChildTreeNode.NodeOrder = GetNextOrderNumber(Convert.ToInt32(currentNodeID));

                                SaveEntireNode(ChildTreeNode);
                            }
                            else if (CurrentTreeNode.ChildNodes[i].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                            {
                                MeasurementNode ChildCategoryNode = CurrentTreeNode.ChildNodes[i] as MeasurementNode;
                                ChildCategoryNode.ParentID = currentNodeID;
                                ChildCategoryNode.NodeOrder = GetNextOrderNumber(Convert.ToInt32(currentNodeID));

                                SaveCategory(ChildCategoryNode);
                            }
                        }

                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Node database service
        public bool SaveEntireNode(NodeBase CurrentNode, bool WithIcons, bool PreserveID, ref int CatCount)
        {
            // Same walk as the single-argument overload, but WithIcons and PreserveID are passed
            // down to the saves, and two counts are kept. NodeCounter grows by one for each
            // database, tree node and category saved, while CatCount, shared through ref across
            // the whole recursion, grows only for categories. For example, a database holding one
            // tree node with two categories adds 4 to NodeCounter and 2 to CatCount.
            int? currentNodeID = null;

            try
            {
                switch (CurrentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:

                        DatabaseNode CurrentDB = CurrentNode as DatabaseNode;

                        currentNodeID = SaveDatabaseNode(CurrentDB, WithIcons, PreserveID);

                        NodeCounter++;

                        for (int i = 0; i < CurrentDB.ChildNodes.Count; i++)
                        {
                            TreeNode CurrentTree = CurrentDB.ChildNodes[i] as TreeNode;
                            CurrentTree.ParentID = currentNodeID;
                            CurrentTree.NodeOrder = GetNextOrderNumber(Convert.ToInt32(currentNodeID));

                            SaveEntireNode(CurrentTree, WithIcons, PreserveID, ref CatCount);
                        }

                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:

                        TreeNode CurrentTreeNode = CurrentNode as TreeNode;

                        currentNodeID = SaveTreeNodeNode(CurrentTreeNode, WithIcons, PreserveID);

                        NodeCounter++;

                        for (int i = 0; i < CurrentTreeNode.ChildNodes.Count; i++)
                        {
                            if (CurrentTreeNode.ChildNodes[i].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                            {
                                TreeNode ChildTreeNode = CurrentTreeNode.ChildNodes[i] as TreeNode;
                                ChildTreeNode.ParentID = currentNodeID;
                                ChildTreeNode.NodeOrder = GetNextOrderNumber(Convert.ToInt32(currentNodeID));

                                SaveEntireNode(ChildTreeNode, WithIcons, PreserveID, ref CatCount);
                            }
                            else if (CurrentTreeNode.ChildNodes[i].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                            {
                                MeasurementNode ChildCategoryNode = CurrentTreeNode.ChildNodes[i] as MeasurementNode;
                                ChildCategoryNode.ParentID = currentNodeID;
                                ChildCategoryNode.NodeOrder = GetNextOrderNumber(Convert.ToInt32(currentNodeID));

                                // Categories are written with SaveCategoryNode and PreserveID
                                // only; WithIcons is not passed for them.
                                SaveCategoryNode(ChildCategoryNode, PreserveID);
                                CatCount = CatCount + 1;
                                NodeCounter++;
                            }
                        }

                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a numbered copy name for NodeName under ParentID. It finds the highest number
        /// already used in sibling names of the form "NodeName (n)" and adds one. Any failure is
        /// rethrown as an SDTException carrying the message and the method signature.
        /// </summary>
        public string GetPasteNodeName(int ParentID, string NodeName)
        {
            string sNewNodeName = string.Empty;
            int? nNumber = null;
            IDataReader idr = null;

            try
            {
                // On databases other than SQLite, only rows with active=true are counted.
                if (_Database.DbType == DAShared.DbTypes.SQLite)
                    this._sSQL = "select node_name from tbl_mast_nodes where node_parentid={0} and node_name like '{1}' and node_name not like '{2}';";
                else
                    this._sSQL = "select node_name from tbl_mast_nodes where active=true and node_parentid={0} and node_name like '{1}' and node_name not like '{2}';";

                // Single quotes are doubled so the name fits inside the SQL string literal. The
                // LIKE pattern keeps names such as "Pump (2)", and the NOT LIKE pattern drops
                // doubly numbered ones such as "Pump (2) (1)", so only one level of numbering is
                // counted.
                this._sSQL = string.Format(this._sSQL, ParentID, NodeName.Replace("'", "''") + " (%)", NodeName.Replace("'", "''") + " (%) (%");

                idr = this.ExecuteReader(this._sSQL);

                string sNodeNameStripped;
                int number;
                while (idr.Read())
                {
                    sNodeNameStripped = idr["node_name"].ToString();

                    // The first NodeName.Length characters are cut off, leaving for example " (3)"
                    // from "Pump (3)".
                    if (sNodeNameStripped != string.Empty)
                        sNodeNameStripped = sNodeNameStripped.Substring(NodeName.Length);

                    // Rows whose remainder lacks either bracket are ignored.
                    if (sNodeNameStripped.IndexOf("(") >= 0 && sNodeNameStripped.IndexOf(")") >= 0)
                    {
                        number = 0;

                        // The text between the first "(" and the first ")" must parse as an int;
                        // names like "Pump (x)" are skipped and don't affect the maximum.
                        if (int.TryParse(sNodeNameStripped.Substring(sNodeNameStripped.IndexOf("(") + 1, sNodeNameStripped.IndexOf(")") - sNodeNameStripped.IndexOf("(") - 1), out number))
                        {
                            if (!nNumber.HasValue)
                                nNumber = number;
                            else if (number > nNumber.Value)
                                nNumber = number;

                        }
                    }
                }

                idr.Close();

                // Trace: siblings "Pump (1)" and "Pump (3)" give a maximum of 3, so the result is
                // "Pump (4)". With no numbered sibling the result is "Pump (1)", even when a plain
                // "Pump" exists, because the pattern requires the bracketed part.
                if (!nNumber.HasValue)
                    nNumber = 1;
                else
                    nNumber += 1;

                return sNodeNameStripped = NodeName + " (" + nNumber.ToString() + ")";
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeDataAccess", "GetPasteNodeName(int ParentID, string NodeName)");
            }


        }
    }
}
