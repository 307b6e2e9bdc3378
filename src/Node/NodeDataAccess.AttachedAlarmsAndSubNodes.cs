#region File Details Header

//---------------------------------------------------------------------------------
// Module Name          : NodeDataAccess.cs
// 
// File Type            : Visaul C# Source File
// 
// Description          : Nodes and Categories Data Access
//
//---------------------------------------------------------------------------------


#endregion


// .NET Generics namespaces
using System;
using System.Data;
using System.IO;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Linq;

// For Transactions namespce
using System.Transactions;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.SystemImage;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.Event;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.Persistency.Model.Filters;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess : DataAccess
    {
        /// <summary>
        /// Retrieve the category not including the attached alarms
        /// </summary>
        /// <param name="CategoryID"></param>
        /// <returns></returns>
        private CategoryDetail GetCategoryDetail(int CategoryID, List<CategoryDetail> AllCategoryDetails)
        {
            // Loads measurement-category settings, the alarm sets attached to nodes and the
            // immediate children of a node, and gathers the categories found at or under a node.
            // SQLite databases are read with hand-built SQL through ExecuteReader; other database
            // types go through PersistenceFacade or a list already loaded by the caller. Most
            // queries are built into the shared _sSQL field just before they run, so it holds only
            // the latest statement. The sub-category loaders read every node row and close the
            // reader first, then call GetCategoryDetail, GetAttachedAlarms and GetAlarmLevel for
            // each node in that order. The public alarm lookups consult the AlarmBusinessLogic
            // cache first and add whatever they load to it.
            IDataReader pReader = null;
            CategoryDetail pCategoryDetail = null;

            // Used only after the reader is closed, to turn the soft_id of the row into the
            // category's sensor object.
            SensorBusinessLogic pSensorBL = new SensorBusinessLogic();
            // Kept outside the reader so the soft_id is still at hand after Close; it stays empty
            // when no row is found.
            String pSoftID = string.Empty;
            // Only SQLite reads the table here; every other database type looks the category up in
            // the list the caller passes in.
            if (base._Database.DbType == DAShared.DbTypes.SQLite)
            {
                // The selected columns follow the device database schema version. For example,
                // SQLiteVersion 8 takes the second query, so the emissivity-to-samplerate block
                // below is read, while the sensivity, grease and stop_at_max_grease blocks are
                // skipped.
                if (BLShared.PcInformationFromDeviceDB != null && BLShared.PcInformationFromDeviceDB.SQLiteVersion < 7)
                {
                    _sSQL = string.Format(@"select det_id, cat_intervel, intervel_type, soft_id from tbl_mast_categorydetail where node_id={0};"
                                           , CategoryID);
                }
                else if (BLShared.PcInformationFromDeviceDB != null && BLShared.PcInformationFromDeviceDB.SQLiteVersion < 10)
                {
                    _sSQL = string.Format(@"select det_id, cat_intervel, intervel_type, soft_id, emissivity, filter, mixer, recordtime, samplerate from tbl_mast_categorydetail where node_id={0};"
                                           , CategoryID);
                }
                else
                {
                    // Version 10 also selects stop_at_max_grease, but the reader below only reads
                    // that column from version 11 up.
                    _sSQL = string.Format(@"select det_id, cat_intervel, intervel_type, soft_id, emissivity, filter, mixer, recordtime, samplerate, sensivity, volume, grease_id, max_grease_qty, max_grease_shot, stop_at_max_grease from tbl_mast_categorydetail where node_id={0};"
                                           , CategoryID);
                }

                try
                {
                    pReader = base.ExecuteReader(_sSQL, true);
                    // Only the first row for the node is used. When there is no row,
                    // pCategoryDetail stays null, no sensor lookup is made and null is returned.
                    if (pReader.Read())
                    {
                        pCategoryDetail = new CategoryDetail();
                        pCategoryDetail.CategoryID = CategoryID;
                        pCategoryDetail.DetailID = Convert.ToInt32(pReader["det_id"].ToString());

                        // NULL columns come back as empty strings from ToString, so each optional
                        // value is converted only when text is present. intervel_type is read only
                        // when cat_intervel has a value, because the two are set together.
                        if (pReader["cat_intervel"].ToString() != string.Empty)
                        {
                            pCategoryDetail.CategoryIntervel = Convert.ToInt32(pReader["cat_intervel"].ToString());
                            pCategoryDetail.IntervelType = (NodeBusinessLogic.CategoryIntervels)Convert.ToInt32(pReader["intervel_type"].ToString());
                        }

                        // An empty soft_id is logged as an error but does not stop loading. The
                        // empty string is still passed to RetrieveSensor below.
                        pSoftID = pReader["soft_id"].ToString();
                        if (pReader["soft_id"].ToString() == string.Empty)
                        {
                            Log.Instance.LogMsg("CategoryDetail GetCategoryDetail(int CategoryID) exception: No soft_id for node " + CategoryID, Log.Level.Error);
                        }
                        // With PcInformationFromDeviceDB null the query above is the widest select,
                        // so every optional column is read.
                        if (BLShared.PcInformationFromDeviceDB == null || BLShared.PcInformationFromDeviceDB.SQLiteVersion >= 7)
                        {
                            if (pReader["emissivity"].ToString() != string.Empty)
                            {
                                pCategoryDetail.Emissivity = Convert.ToDouble(pReader["emissivity"].ToString());
                            }

                            if (pReader["filter"].ToString() != string.Empty)
                            {
                                // The same filter column goes to the mk1 or mk2 property depending
                                // on the connected device type. For any other device type the
                                // value is read and dropped.
                                if (BLShared.DeviceTypeConnected == BLShared.DeviceType.GARRALIA270_mk1)
                                {
                                    pCategoryDetail.Filter_mk1 = Convert.ToInt32(pReader["filter"].ToString());
                                }
                                else if (BLShared.DeviceTypeConnected == BLShared.DeviceType.GARRALIA270_mk2)
                                {
                                    pCategoryDetail.Filter_mk2 = Convert.ToInt32(pReader["filter"].ToString());
                                }
                            }

                            if (pReader["mixer"].ToString() != string.Empty)
                            {
                                // Mixer follows the same mk1 / mk2 split as filter.
                                if (BLShared.DeviceTypeConnected == BLShared.DeviceType.GARRALIA270_mk1)
                                {
                                    pCategoryDetail.Mixer_mk1 = Convert.ToInt32(pReader["mixer"].ToString());
                                }
                                else if (BLShared.DeviceTypeConnected == BLShared.DeviceType.GARRALIA270_mk2)
                                {
                                    pCategoryDetail.Mixer_mk2 = Convert.ToInt32(pReader["mixer"].ToString());
                                }
                            }

                            if (pReader["recordtime"].ToString() != string.Empty)
                            {
                                pCategoryDetail.Recordtime = Convert.ToInt32(pReader["recordtime"].ToString());
                            }

                            if (pReader["samplerate"].ToString() != string.Empty)
                            {
                                pCategoryDetail.Samplerate = Convert.ToInt32(pReader["samplerate"].ToString());
                            }
                        }
                        // Sensitivity, volume and the grease limits exist only in schema version
                        // 10 and later, matching the widest query.
                        if (BLShared.PcInformationFromDeviceDB == null || BLShared.PcInformationFromDeviceDB.SQLiteVersion >= 10)
                        {
                            if (pReader["sensivity"].ToString() != string.Empty)
                            {
                                pCategoryDetail.Sensivity = Convert.ToInt32(pReader["sensivity"].ToString());
                            }

                            if (pReader["volume"].ToString() != string.Empty)
                            {
                                pCategoryDetail.Volume = Convert.ToInt32(pReader["volume"].ToString());
                            }

                            if (pReader["grease_id"].ToString() != string.Empty)
                            {
                                pCategoryDetail.GreaseId = Convert.ToInt32(pReader["grease_id"].ToString());
                            }

                            if (pReader["max_grease_qty"].ToString() != string.Empty)
                            {
                                pCategoryDetail.MaxGreaseQty = Convert.ToInt32(pReader["max_grease_qty"].ToString());
                            }
                            if (pReader["max_grease_shot"].ToString() != string.Empty)
                            {
                                pCategoryDetail.MaxGreaseShot = Convert.ToInt32(pReader["max_grease_shot"].ToString());
                            }
                        }
                        // stop_at_max_grease is read only from version 11, so a version-10
                        // database leaves StopAtMaxGrease as constructed.
                        if (BLShared.PcInformationFromDeviceDB == null || BLShared.PcInformationFromDeviceDB.SQLiteVersion >= 11)
                        {
                            if (pReader["stop_at_max_grease"].ToString() != string.Empty)
                            {
                                pCategoryDetail.StopAtMaxGrease = Convert.ToInt32(pReader["stop_at_max_grease"].ToString());
                            }
                        }
                    }
                    // Closed before the sensor lookup so that lookup runs with no reader open. The
                    // finally block closes it again on every path, including failures.
                    pReader.Close();

                    if (pCategoryDetail != null)
                    {
                        // The sensor is resolved from the saved soft_id only when a detail row was
                        // found.
                        pCategoryDetail.CategorySensor = pSensorBL.RetrieveSensor(pSoftID);
                    }

                    return pCategoryDetail;
                }
                catch (Exception ex)
                {
                    // The failure is logged with the node id and then rethrown to the caller.
                    Log.Instance.LogMsg("CategoryDetail GetCategoryDetail(int CategoryID) exception: " + ex.Message, Log.Level.Error);
                    throw ex;
                }
                finally
                {
                    if (pReader != null)
                        pReader.Close();
                }
            }
            else
            {
                try
                {
                    // List.Find returns the first detail whose CategoryID matches, or null when
                    // there is none. A null list raises an exception, which is logged and
                    // rethrown.
                    return AllCategoryDetails.Find(cd => (cd.CategoryID == CategoryID));
                }
                catch (Exception ex)
                {
                    Log.Instance.LogMsg("CategoryDetail GetCategoryDetail(int CategoryID, List<DataRow> AllCategoryDetails) exception: " + ex.Message, Log.Level.Error);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Retrieved all alarms header info by alarm header id (alarm set)
        /// </summary>
        /// <param name="CategoryID"></param>
        /// <returns></returns>
        public List<Alarm.Alarm> GetAttachedAlarms(int CategoryID)
        {
            try
            {
                // The single id is wrapped in a one-element array so the batched, cache-aware
                // overload does the work.
                String[] CategoryIDs = { CategoryID.ToString() };
                return GetAttachedAlarms(CategoryIDs);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as GARRALIAException, carrying only the inner message
                // plus the class and method name.
                throw new GARRALIAException(ex.Message, "NodeDataAccess", "GetAttachedAlarms(int CategoryID)");
            }
        }


        /// <summary>
        /// Retrieved all alarms header info by alarm header id (alarm set)
        /// </summary>
        /// <param name="CategoryID"></param>
        /// <returns></returns>
        private List<Alarm.Alarm> GetAttachedAlarms(int CategoryID, Boolean WithAlarmLevel)
        {
            AlarmBusinessLogic pAlarmBL = new AlarmBusinessLogic();
            IDataReader pReader = null;
            List<Alarm.Alarm> lstAlarms = new List<Alarm.Alarm>();
            List<String> AlarmIDs = new List<String>();

            // No distinct here, so a header attached twice to the node is passed twice to
            // RetrieveAlarms.
            _sSQL = string.Format(@"select ah_id from tbl_mast_alarminnode where node_id={0};"
                                       , CategoryID);
            try
            {
                pReader = ExecuteReader(_sSQL);

                while (pReader.Read())
                {
                    AlarmIDs.Add(pReader["ah_id"].ToString());
                }
                pReader.Close();
                // With no attached rows the empty list is returned and RetrieveAlarms is not
                // called.
                if (AlarmIDs.Count > 0)
                {
                    // This overload skips the AlarmBusinessLogic cache and passes WithAlarmLevel
                    // straight through to the load.
                    lstAlarms = pAlarmBL.RetrieveAlarms(AlarmIDs.ToArray(), WithAlarmLevel);
                }

                return lstAlarms;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (pReader != null)
                    pReader.Close();
            }
        }

        /// <summary>
        /// Retrieved all alarms header info by alarm header id (alarm set)
        /// </summary>
        /// <param name="CategoryID"></param>
        /// <returns></returns>
        public List<Alarm.Alarm> GetAttachedAlarms(String[] CategoryIDs)
        {
            AlarmBusinessLogic pAlarmBL = new AlarmBusinessLogic();
            IDataReader pReader = null;
            List<Alarm.Alarm> lstAlarms = new List<Alarm.Alarm>();
            List<String> AlarmIDs = new List<String>();

            try
            {
                // Each id is parsed with Convert.ToInt32 before it is joined into the IN list, so
                // only integers reach the SQL. For example, {"3", "12"} gives "node_id in (3,12)".
                // A non-numeric id throws, and that exception is rewrapped below.
                _sSQL = string.Format(@"select distinct ah_id from tbl_mast_alarminnode where node_id in ({0});"
                                           , string.Join(",", CategoryIDs.Select(id => Convert.ToInt32(id).ToString()).ToArray()));
                pReader = ExecuteReader(_sSQL);

                while (pReader.Read())
                {
                    // Alarms already held by AlarmBusinessLogic are reused. Only the header ids
                    // that miss the cache are collected for loading.
                    Alarm.Alarm pAlarm = AlarmBusinessLogic.FindAlarm(Convert.ToInt32(pReader["ah_id"].ToString()));
                    if (pAlarm == null)
                    {
                        AlarmIDs.Add(pReader["ah_id"].ToString());
                    }
                    else
                    {
                        lstAlarms.Add(pAlarm);
                    }
                }
                pReader.Close();
                // All cache misses are loaded in one RetrieveAlarms call and registered with
                // AddAlarms, so later lookups for the same headers hit the cache. Cached alarms
                // come first in the result and newly loaded ones follow.
                if (AlarmIDs.Count > 0)
                {
                    List<Alarm.Alarm> loadedAlarms = pAlarmBL.RetrieveAlarms(AlarmIDs.ToArray());
                    AlarmBusinessLogic.AddAlarms(loadedAlarms);
                    lstAlarms.AddRange(loadedAlarms);
                }

                return lstAlarms;
            }
            catch (Exception ex)
            {
                // Failures, including a bad id string, surface as GARRALIAException with the
                // original message.
                throw new GARRALIAException(ex.Message, "NodeDataAccess", "GetAttachedAlarms(string[] CategoryIDs)");
            }
            finally
            {
                if (pReader != null)
                    pReader.Close();
            }
        }


        
        /// <summary>
        /// Resolves the alarms attached to one category from an AlarmInNode list already in memory
        /// instead of querying tbl_mast_alarminnode. Cache hits and a batched load of the misses
        /// are combined as in the string-array overload.
        /// </summary>
        public List<Alarm.Alarm> GetAttachedAlarms(List<AlarmInNode> AllAlarmHeaderIdInNode, int CategoryID)
        {
            AlarmBusinessLogic pAlarmBL = new AlarmBusinessLogic();
            IDataReader pReader = null;
            List<Alarm.Alarm> lstAlarms = new List<Alarm.Alarm>();
            List<String> AlarmIDs = new List<String>();

            try
            {
                // Filters to the category's rows and removes repeated header ids. For example,
                // rows (5,2), (5,2), (5,9) and (6,2) with CategoryID 5 yield headers 2 and 9.
                foreach (int alarmHdrId in AllAlarmHeaderIdInNode.FindAll(a => a.CategoryID == CategoryID).Select(ah => ah.AlarmHdrId).Distinct().ToList())
                {
                    Alarm.Alarm pAlarm = AlarmBusinessLogic.FindAlarm(alarmHdrId);
                    if (pAlarm == null)
                    {
                        AlarmIDs.Add(alarmHdrId.ToString());
                    }
                    else
                    {
                        lstAlarms.Add(pAlarm);
                    }
                }
                // Only headers missing from the cache are loaded, and they are then added to it.
                // When every header is cached, no load happens.
                if (AlarmIDs.Count > 0)
                {
                    List<Alarm.Alarm> loadedAlarms = pAlarmBL.RetrieveAlarms(AlarmIDs.ToArray());
                    AlarmBusinessLogic.AddAlarms(loadedAlarms);
                    lstAlarms.AddRange(loadedAlarms);
                }

                return lstAlarms;
            }
            catch (Exception ex)
            {
                throw new GARRALIAException(ex.Message, "NodeDataAccess", "GetAttachedAlarms(List<AlarmInNode> AllAlarmHeaderIdInNode, int CategoryID)");
            }
            finally
            {
                if (pReader != null)
                    pReader.Close();
            }
        }

        /// <summary>
        /// Gets all the sub nodes immediately under the given parent node
        /// </summary>
        /// <param name="Parent_ID"></param>
        /// <returns></returns>
        public List<TreeNode> GetSubTreeNodes(int Parent_ID)
        {
            IDataReader pReader = null;
            List<TreeNode> lstTreeNodes = new List<TreeNode>();
            EventBusinessLogic pEventBL = new EventBusinessLogic();
            // SQLite reads the children with a direct query; other databases go through
            // PersistenceFacade.
            if (base._Database.DbType == DAShared.DbTypes.SQLite)
            {
                // node_key restricts the result to plain tree nodes, excluding categories.
                // GetHashCode on an int-based enum yields its numeric value, and rows come back in
                // node_order.
                _sSQL = string.Format(@"select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_parentid={0} and node_key={1} order by node_order;"
                                       , Parent_ID
                                       , NodeBusinessLogic.TreeNodeTypes.TreeNode.GetHashCode());
                try
                {
                    pReader = ExecuteReader(_sSQL);
                   // Every row is materialised first; icons, navigation image and events are
                   // attached only after the reader is closed.
                   while (pReader.Read())
                   {
                        TreeNode pTreeNode = new TreeNode();
                        pTreeNode.NodeID = Convert.ToInt32(pReader["node_id"].ToString());
                        pTreeNode.NodeName = pReader["node_name"].ToString();
                        if (base._Database.DbType != DAShared.DbTypes.SQLite) pTreeNode.NodeName170 = pReader["node_name_170"].ToString();
                        pTreeNode.ParentID = Convert.ToInt32(pReader["node_parentid"].ToString());
                        pTreeNode.NodeOrder = Convert.ToInt32(pReader["node_order"].ToString());

                        lstTreeNodes.Add(pTreeNode);
                    }
                    // Closed before the per-node lookups, so those lookups run with no reader of
                    // this method still open.
                    pReader.Close();
                    for (int i = 0; i < lstTreeNodes.Count; i++)
                    {
                        // Each child triggers three further lookups: its node images, its
                        // navigation image and its events.
                        lstTreeNodes[i].NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(lstTreeNodes[i].NodeID));
                        lstTreeNodes[i].NavigationImage = _ImageManager.RetrieveNavigationImageAttachWithNode(Convert.ToInt32(lstTreeNodes[i].NodeID));
                        lstTreeNodes[i].Events = pEventBL.RetrieveEvents(Convert.ToInt32(lstTreeNodes[i].NodeID));
                    }

                    return lstTreeNodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (pReader != null)
                        pReader.Close();
                }
            }
            else
            {
                try
                {
                    // The template TreeNode carries only ParentID as the match value, and the
                    // order filter sorts by node_order. Each returned object is cast to TreeNode
                    // and enriched the same way as in the SQLite branch.
                    List<Object> pList = PersistenceFacade.GetInstance.Get(new TreeNode { ParentID = Parent_ID }, null, new OrderFilter(OrderBy.node_order), TreeNode.className);
                    for (int i = 0; i < pList.Count; i++)
                    {
                        ((TreeNode)pList[i]).NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(((TreeNode)pList[i]).NodeID));
                        ((TreeNode)pList[i]).NavigationImage = _ImageManager.RetrieveNavigationImageAttachWithNode(Convert.ToInt32(((TreeNode)pList[i]).NodeID));
                        ((TreeNode)pList[i]).Events = pEventBL.RetrieveEvents(Convert.ToInt32(((TreeNode)pList[i]).NodeID));
                        lstTreeNodes.Add(((TreeNode)pList[i]));
                    }
                    return lstTreeNodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Gets all the sub nodes immediately under the given parent node
        /// </summary>
        /// <param name="Parent_ID"></param>
        /// <returns></returns>
        public List<MeasurementNode> GetSubCategories(int Parent_ID)
        {
            IDataReader pReader = null;
            List<MeasurementNode> lstMeasurementNodes = new List<MeasurementNode>();

            // Same split as GetSubTreeNodes: SQL for SQLite, PersistenceFacade for everything
            // else.
            if (base._Database.DbType == DAShared.DbTypes.SQLite)
            {
                // Same query as for tree nodes, except node_key selects category nodes.
                _sSQL = string.Format(@"select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_parentid={0} and node_key={1} order by node_order;"
                                          , Parent_ID
                                          , NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());
                try
                {
                    pReader = ExecuteReader(_sSQL);

                    while (pReader.Read())
                    {
                        MeasurementNode pMeasurementNode = new MeasurementNode();
                        pMeasurementNode.NodeID = Convert.ToInt32(pReader["node_id"].ToString());
                        pMeasurementNode.NodeName = pReader["node_name"].ToString();
                        if (base._Database.DbType != DAShared.DbTypes.SQLite) pMeasurementNode.NodeName170 = pReader["node_name_170"].ToString();
                        pMeasurementNode.ParentID = Convert.ToInt32(pReader["node_parentid"].ToString());
                        pMeasurementNode.NodeOrder = Convert.ToInt32(pReader["node_order"].ToString());

                        lstMeasurementNodes.Add(pMeasurementNode);
                    }
                    pReader.Close();
                    //get category details and attachedalarms for each node
                    for (int i = 0; i < lstMeasurementNodes.Count; i++)
                    {
                        // The detail comes from the single-argument GetCategoryDetail, not the
                        // list-based overload defined in this class.
                        lstMeasurementNodes[i].CategoryDetail = GetCategoryDetail(Convert.ToInt32(lstMeasurementNodes[i].NodeID));
                        lstMeasurementNodes[i].AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(lstMeasurementNodes[i].NodeID));
                        // AlarmLevel is computed after AttachedAlarms is assigned, so
                        // GetAlarmLevel receives the node with its alarms already in place.
                        lstMeasurementNodes[i].AlarmLevel = GetAlarmLevel(lstMeasurementNodes[i]);
                        // One verbose log entry per node, recording the database type and the
                        // node's ToString text.
                        Log.Instance.LogMsg("measurement node read from DB - " + base._Database.DbType.ToString() + "\n\rInfo - " + lstMeasurementNodes[i].ToString(), Log.Level.Verbose);
                    }

                    return lstMeasurementNodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (pReader != null)
                        pReader.Close();
                }
            }
            else
            {
                try
                {
                    // Matches on ParentID from the template and orders by node_order; each result
                    // gets the same detail, alarms and alarm level as in the SQLite branch.
                    List<Object> pList = PersistenceFacade.GetInstance.Get(new MeasurementNode { ParentID = Parent_ID }, new OrderFilter(OrderBy.node_order), MeasurementNode.className);
                    //get category details and attachedalarms for each node
                    for (int i = 0; i < pList.Count; i++)
                    {
                        ((MeasurementNode)pList[i]).CategoryDetail = GetCategoryDetail(Convert.ToInt32(((MeasurementNode)pList[i]).NodeID));
                        ((MeasurementNode)pList[i]).AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(((MeasurementNode)pList[i]).NodeID));
                        ((MeasurementNode)pList[i]).AlarmLevel = GetAlarmLevel(((MeasurementNode)pList[i]));
                        // Same verbose trace as the SQLite branch, so both paths log each loaded
                        // node.
                        Log.Instance.LogMsg("measurement node read from DB - " + base._Database.DbType.ToString() + "\n\rInfo - " + ((MeasurementNode)pList[i]).ToString(), Log.Level.Verbose);
                        lstMeasurementNodes.Add(((MeasurementNode)pList[i]));
                    }

                    return lstMeasurementNodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same as GetSubCategories(int), except alarms and the alarm level are loaded only when
        /// WithAlarmLevel is true. The category detail is always loaded.
        /// </summary>
        private List<MeasurementNode> GetSubCategories(int Parent_ID, Boolean WithAlarmLevel)
        {
            IDataReader pReader = null;
            List<MeasurementNode> lstMeasurementNodes = new List<MeasurementNode>();

            if (base._Database.DbType == DAShared.DbTypes.SQLite)
            {
                _sSQL = string.Format(@"select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_parentid={0} and node_key={1} order by node_order;"
                                          , Parent_ID
                                          , NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());
                try
                {
                    pReader = ExecuteReader(_sSQL);

                    while (pReader.Read())
                    {
                        MeasurementNode pMeasurementNode = new MeasurementNode();
                        pMeasurementNode.NodeID = Convert.ToInt32(pReader["node_id"].ToString());
                        pMeasurementNode.NodeName = pReader["node_name"].ToString();
                        if (base._Database.DbType != DAShared.DbTypes.SQLite) pMeasurementNode.NodeName170 = pReader["node_name_170"].ToString();
                        pMeasurementNode.ParentID = Convert.ToInt32(pReader["node_parentid"].ToString());
                        pMeasurementNode.NodeOrder = Convert.ToInt32(pReader["node_order"].ToString());

                        lstMeasurementNodes.Add(pMeasurementNode);
                    }
                    pReader.Close();

                    //get category details and attachedalarms for each node
                    for (int i = 0; i < lstMeasurementNodes.Count; i++)
                    {
                        lstMeasurementNodes[i].CategoryDetail = GetCategoryDetail(Convert.ToInt32(lstMeasurementNodes[i].NodeID));
                        // When false, AttachedAlarms and AlarmLevel keep whatever a new
                        // MeasurementNode starts with.
                        if (WithAlarmLevel)
                        {
                            lstMeasurementNodes[i].AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(lstMeasurementNodes[i].NodeID));
                            lstMeasurementNodes[i].AlarmLevel = GetAlarmLevel(lstMeasurementNodes[i]);
                        }
                    }

                    return lstMeasurementNodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (pReader != null)
                        pReader.Close();
                }
            }
            else
            {
                try
                {
                    //get category details and attachedalarms for each node
                    List<Object> pList = PersistenceFacade.GetInstance.Get(new MeasurementNode { ParentID = Parent_ID }, new OrderFilter(OrderBy.node_order), MeasurementNode.className);
                    for (int i = 0; i < pList.Count; i++)
                    {
                        ((MeasurementNode)pList[i]).CategoryDetail = GetCategoryDetail(Convert.ToInt32(((MeasurementNode)pList[i]).NodeID));
                        // As in the SQLite branch, alarms and level are skipped when
                        // WithAlarmLevel is false.
                        if (WithAlarmLevel)
                        {
                            ((MeasurementNode)pList[i]).AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(((MeasurementNode)pList[i]).NodeID));
                            ((MeasurementNode)pList[i]).AlarmLevel = GetAlarmLevel((MeasurementNode)pList[i]);
                        }
                        lstMeasurementNodes.Add(((MeasurementNode)pList[i]));
                    }

                    return lstMeasurementNodes;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns the child categories of ParentID whose category detail uses one of the given
        /// soft ids. One query serves both database types, and alarms and alarm level are optional.
        /// </summary>
        private List<MeasurementNode> GetSubCategories(int ParentID, List<String> SoftIDs, Boolean WithAlarms)
        {
            IDataReader pReader = null;
            List<MeasurementNode> lstMeasurementNodes = new List<MeasurementNode>();

            // Each soft id is quoted, with single quotes doubled and null mapped to empty. For
            // example, ["A1", "O'B"] becomes 'A1','O''B'. An empty list gives '', which matches
            // only an empty soft_id.
            String pSoftIDList = "'" + String.Join("','", SoftIDs.Select(s => (s ?? string.Empty).Replace("'", "''")).ToArray()) + "'";

            if (base._Database.DbType == DAShared.DbTypes.SQLite)
            {
                // The inner join keeps only nodes that have a category-detail row with a listed
                // soft_id. Nodes without a detail row are never returned.
                _sSQL = string.Format(@"select a.node_id, a.node_name, a.node_parentid, a.node_order from tbl_mast_nodes a,tbl_mast_categorydetail b where a.node_id=b.node_id and a.node_parentid={0} and a.node_key={1} and b.soft_id in ({2}) order by node_order;"
                                           , ParentID
                                           , NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode()
                                           , pSoftIDList);
            }
            else
            {
                // The non-SQLite query also requires a.active=true and selects node_name_170,
                // which the SQLite schema query does not.
                _sSQL = string.Format(@"select a.node_id, a.node_name, a.node_name_170, a.node_parentid, a.node_order from tbl_mast_nodes a,tbl_mast_categorydetail b where a.active=true and a.node_id=b.node_id and a.node_parentid={0} and a.node_key={1} and b.soft_id in ({2}) order by node_order;"
                                           , ParentID
                                           , NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode()
                                           , pSoftIDList);
            }
            try
            {
                // Unlike the other loaders, both database types use this same reader path.
                pReader = ExecuteReader(_sSQL);

                while (pReader.Read())
                {
                    MeasurementNode pMeasurementNode = new MeasurementNode();
                    pMeasurementNode.NodeID = Convert.ToInt32(pReader["node_id"].ToString());
                    pMeasurementNode.NodeName = pReader["node_name"].ToString();
                    // node_name_170 is read only on the non-SQLite path, because only that query
                    // selects it.
                    if (base._Database.DbType != DAShared.DbTypes.SQLite) pMeasurementNode.NodeName170 = pReader["node_name_170"].ToString();
                    pMeasurementNode.ParentID = Convert.ToInt32(pReader["node_parentid"].ToString());
                    pMeasurementNode.NodeOrder = Convert.ToInt32(pReader["node_order"].ToString());

                    lstMeasurementNodes.Add(pMeasurementNode);
                }
                // Closed before the per-node lookups below run their own queries.
                pReader.Close();

                //get category details and attachedalarms for each node
                for (int i = 0; i < lstMeasurementNodes.Count; i++)
                {
                    lstMeasurementNodes[i].CategoryDetail = GetCategoryDetail(Convert.ToInt32(lstMeasurementNodes[i].NodeID));
                    // The category detail is always loaded; alarms and the alarm level are loaded
                    // only on request.
                    if (WithAlarms)
                    { 
                        lstMeasurementNodes[i].AttachedAlarms = GetAttachedAlarms(Convert.ToInt32(lstMeasurementNodes[i].NodeID));
                        lstMeasurementNodes[i].AlarmLevel = GetAlarmLevel(lstMeasurementNodes[i]);
                    }
                }

                return lstMeasurementNodes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (pReader != null)
                    pReader.Close();
            }
        }

        /// <summary>
        /// get all categories under this parent
        /// </summary>
        /// <param name="ParentID"></param>
        /// <returns></returns>
        public List<MeasurementNode> GetAllCategories(int ParentID)
        {
            // The result is empty when the node does not exist.
            List<MeasurementNode> lstMeasurementNodes = new List<MeasurementNode>();

            // The fifth argument is passed as true here, while the other overloads pass their
            // WithAlarmLevel flag in that position.
            NodeBase pNodeBase = GetNode(ParentID, false, false, false, true);
            if (pNodeBase != null)
            {
                // A category node is returned alone as its own single result. Any other node has
                // its categories collected by FillCategories.
                if (pNodeBase.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                {
                    lstMeasurementNodes.Add(pNodeBase as MeasurementNode);
                }
                else
                {
                    FillCategories(pNodeBase, lstMeasurementNodes);
                }
            }

            return lstMeasurementNodes;
        }

        /// <summary>
        /// Same as GetAllCategories(int), with WithAlarmLevel forwarded to both GetNode and
        /// FillCategories.
        /// </summary>
        public List<MeasurementNode> GetAllCategories(int ParentID, Boolean WithAlarmLevel)
        {
            List<MeasurementNode> lstMeasurementNodes = new List<MeasurementNode>();

            NodeBase pNodeBase = GetNode(ParentID, false, false, false, WithAlarmLevel);
            if (pNodeBase != null)
            {
                if (pNodeBase.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                {
                    lstMeasurementNodes.Add(pNodeBase as MeasurementNode);
                }
                else
                {
                    FillCategories(pNodeBase, lstMeasurementNodes, WithAlarmLevel);
                }
            }

            return lstMeasurementNodes;
        }

        /// <summary>
        /// Same as the WithAlarmLevel overload, but keeps only categories whose sensor soft id is
        /// in SoftIDs.
        /// </summary>
        public List<MeasurementNode> GetAllCategories(int ParentID, List<String> SoftIDs, Boolean WithAlarmLevel)
        {
            List<MeasurementNode> lstMeasurementNodes = new List<MeasurementNode>();

            // The node is loaded once. Whether it is itself a category decides between the
            // single-node check and the FillCategories walk.
            NodeBase pNodeBase = GetNode(ParentID, false, false, false, WithAlarmLevel);
            if (pNodeBase != null)
            {
                if (pNodeBase.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                {
                    MeasurementNode pMeasurementNode = pNodeBase as MeasurementNode;
                    // List.IndexOf uses the default string comparison, so the soft id must match
                    // an entry exactly, including case.
                    if (SoftIDs.IndexOf(pMeasurementNode.CategoryDetail.CategorySensor.SoftID) >= 0)
                    {
                        lstMeasurementNodes.Add(pNodeBase as MeasurementNode);
                    }
                }
                else
                {
                    // Filtering of descendants by soft id is handed to the FillCategories overload
                    // that takes SoftIDs.
                    FillCategories(pNodeBase, lstMeasurementNodes, SoftIDs, WithAlarmLevel);
                }
            }

            return lstMeasurementNodes;
        }

        /// <summary>
        /// Gets all details of the node (as a measurement node). Note, if the node is not a category
        /// then only the node veriables are filled.
        /// </summary>
        /// <param name="NodeID"></param>
        /// <returns></returns>
        public NodeBase GetNode(Int32 NodeID)
        {
            try
            {
                // Passes true for all four flags, so this is the fullest load of the node.
                return GetNode(NodeID,true,true,true,true);
            }
            catch (Exception ex)
            {
                // Failures are rewrapped as GARRALIAException with the inner message and this
                // method's name.
                throw new GARRALIAException(ex.Message, "NodeDataAccess", "GetNode(int NodeID)");
            }
        }
    }
}
