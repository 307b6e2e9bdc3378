/*
 * Merges a downloaded node tree into the database and saves or updates single database and tree
 * nodes, as part of NodeDataAccess. MergeEntireNode walks the tree recursively inside the caller's
 * transaction. It reuses nodes whose ID already exists under the same parent; otherwise it
 * re-creates them, usually under a rescue branch whose ancestor path FillStructure rebuilds from
 * SequentialList. Hashtables are shared across the whole walk and filled as it goes: NodeIDs maps
 * old IDs to new ones, RescueIDs maps rescue-created IDs back to old ones, and CategoryIDs
 * collects new category IDs. RestoreMeasureReferenceLink and the RestoreMeasurements overloads
 * take the same kind of old-to-new ID maps as input. The save and update methods have two paths:
 * SQLite runs hand-built SQL on the given transaction, and other database types go through
 * PersistenceFacade and the database's current transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using UltraWave_Suite.Alarm;
using UltraWave_Suite.Database;
using static UltraWave_Suite.Database.DAShared;
using UltraWave_Suite.Grease;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Operator;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Event;
using UltraWave_Suite.SystemImage;
using UltraWave_Suite.Sensor;

namespace UltraWave_Suite.Node
{
    /// <summary>  
    /// Class For Database Connection
    /// <br>Last Updated on 31-10-2008</br>
    /// </summary>    
    public partial class NodeDataAccess : DataAccess
    {
        #region Facade Methods

        /// <summary>
        /// Restores each measurement of the list
        /// <br>Last Updated on 31-10-2008</br>
        /// </summary>
        /// <param name="SaveAsNew"></param>
        /// <param name="Measurements"></param>
        /// <param name="NodeIDs"></param>
        /// <param name="MesRefIDs"></param>
        /// <param name="GreaseIDs"></param>
        /// <param name="AlarmRef"></param>
        /// <param name="Counter"></param>
        /// <returns></returns>
        private bool RestoreMeasurements(bool SaveAsNew, List<HumidityMeasurement> Measurements, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter)
        {
            try
            {
                // Each humidity measurement is passed in list order to the single-measurement
                // overload, with the same maps and counter. An exception from any item ends the
                // loop and is rethrown, so a return of true means every item was processed. An
                // empty list returns true at once.
                for (int iLoop = 0; iLoop < Measurements.Count; iLoop++)
                    RestoreMeasurements(SaveAsNew, Measurements[iLoop], NodeIDs, MesRefIDs, GreaseIDs, AlarmRef, Counter);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Restores each measurement of the list
        /// <br>Last Updated on 31-10-2008</br>
        /// </summary>
        /// <param name="SaveAsNew"></param>
        /// <param name="Measurements"></param>
        /// <param name="NodeIDs"></param>
        /// <param name="MesRefIDs"></param>
        /// <param name="GreaseIDs"></param>
        /// <param name="AlarmRef"></param>
        /// <param name="Counter"></param>
        /// <returns></returns>
        private bool RestoreMeasurements(bool SaveAsNew, List<ExtendedMeasurement> Measurements, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter)
        {
            try
            {
                // Same loop as the humidity overload, for extended measurements: each item goes to
                // the single-item overload with the shared maps, and the first exception ends the
                // loop.
                for (int iLoop = 0; iLoop < Measurements.Count; iLoop++)
                    RestoreMeasurements(SaveAsNew, Measurements[iLoop], NodeIDs, MesRefIDs, GreaseIDs, AlarmRef, Counter);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Restores each measurement of the list
        /// <br>Last Updated on 31-10-2008</br>
        /// </summary>
        /// <param name="SaveAsNew"></param>
        /// <param name="Measurements"></param>
        /// <param name="NodeIDs"></param>
        /// <param name="MesRefIDs"></param>
        /// <param name="GreaseIDs"></param>
        /// <param name="AlarmRef"></param>
        /// <param name="Counter"></param>
        /// <returns></returns>
        private bool RestoreMeasurements(bool SaveAsNew, List<AcceleroDynamicMeasurement> Measurements, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter)
        {
            try
            {
                // Same loop for accelerometer dynamic measurements. Counter and the ID maps are
                // handed through unchanged, so any statistics or entries the single-item overload
                // adds accumulate across the whole list.
                for (int iLoop = 0; iLoop < Measurements.Count; iLoop++)
                    RestoreMeasurements(SaveAsNew, Measurements[iLoop], NodeIDs, MesRefIDs, GreaseIDs, AlarmRef, Counter);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Restore the AlarmREferences using the MesRefIDs and AlarmIDs table <br/>
        /// which are the table of old reference value and the table of Alarm IDs
        /// <br>Last Updated on 31-10-2008</br>
        /// </summary>
        /// <param name="AlarmIDs"></param>
        /// <param name="MesRefIDs"></param>
        /// <param name="AlarmRef"></param>
        /// <returns></returns>
        private bool RestoreMeasureReferenceLink(Hashtable AlarmIDs, Hashtable MesRefIDs, List<AlarmReference> AlarmRef)
        {
            // The alarm IDs are the Hashtable's values, not its keys, and they become the ah_id
            // filter list. They are copied into a string array, so they must be strings.
            string[] AlIDs = new string[AlarmIDs.Count];
            AlarmIDs.Values.CopyTo(AlIDs, 0);
            // _sSQL is a shared field, so it is cleared here before the update statements are
            // appended to it.
            _sSQL = string.Empty;

            // With no restored alarm there is nothing to restrict the update to, so the method
            // returns true without touching the database.
            if (AlIDs.Length == 0)
                return true;

            try
            {
                for (int iLoop = 0; iLoop < AlarmRef.Count; iLoop++)
                {
                    // Each reference's old refval_id is rewritten to its mapped new id, but only
                    // within the restored alarms. A reference with no entry in MesRefIDs is skipped.
                    if (string.IsNullOrEmpty(Convert.ToString(MesRefIDs[AlarmRef[iLoop].ReferenceID.ToString()])))
                        continue;
                    // Example: alarm IDs "12" and "15", with MesRefIDs mapping "3" to "40" and a
                    // reference whose ReferenceID is 3, append "update tbl_mast_relativealarm set
                    // refval_id=40 where refval_id=3 and ah_id in (12,15);". Alarms outside the
                    // restored set keep refval_id 3.
                    _sSQL += string.Format("update tbl_mast_relativealarm set refval_id={0} where refval_id={1} and ah_id in ({2});", MesRefIDs[AlarmRef[iLoop].ReferenceID.ToString()], AlarmRef[iLoop].ReferenceID, string.Join(",", AlIDs));
                }

                // All statements go out as one batch, and only when at least one reference had a
                // mapping.
                if (_sSQL.Length > 0)
                    AttachAndExecuteSQL(_sSQL);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the ancestor chain of a node by climbing parent IDs through FullList. Example:
        /// with A(id 1, parent 0), B(2, 1) and C(3, 2), a call with ChildParentID 3 gives [C], then
        /// [B, C], then [A, B, C], and stops when no node has ID 0. The ID passed in is itself part
        /// of the result, so the list ends with the node whose ID was given.
        /// </summary>
        private void FillStructure(List<NodeBase> FullList, int ChildParentID, List<NodeBase> BranchList)
        {
            // NodeID and ParentID are read with .Value, so every node in FullList and every node
            // on the climbed path must have them set.
            NodeBase FoundNode = FullList.Find(delegate(NodeBase Nd) { return Nd.NodeID.Value == ChildParentID; });
            if (FoundNode != null)
            {
                // Inserting at index 0 while climbing leaves BranchList in root-to-leaf order,
                // which is the order the callers create the copies in.
                BranchList.Insert(0, FoundNode);
                // The recursion ends at the first parent ID that has no node in FullList. If the
                // starting ID is not found, BranchList stays unchanged.
                FillStructure(FullList, FoundNode.ParentID.Value, BranchList);
            }
        }

        /// <summary>
        /// Recursively merges CurrentNode and its subtree into the database inside Trans. It fills
        /// NodeIDs, RescueIDs and CategoryIDs and updates Counter as it goes. Operators of database
        /// nodes and events of tree nodes are restored under each node's new ID. TopParentName and
        /// SequentialList are only used to build rescue paths for nodes that cannot be placed where
        /// they were.
        /// </summary>
        public bool MergeEntireNode(NodeBase CurrentNode, Hashtable NodeIDs, Hashtable OperatorIDs, Hashtable GreaseIDs, IDbTransaction Trans, Statistics Counter, List<string> CategoryIDs, Hashtable RescueIDs, string TopParentName, List<NodeBase> SequentialList)
        {
            // Stays null when the node is new and any step of the rescue chain returns no ID.
            // NodeIDs then receives an empty string for it, and its children get a null ParentID.
            int? iNewID = null;
            try
            {
                // Only the Database and TreeNode cases do work. Any other node type passed in
                // falls through and returns true with nothing changed. Categories are handled only
                // as children of tree nodes.
                switch (CurrentNode.TreeNodeType)
                {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        DatabaseNode CurrentDatabase = CurrentNode as DatabaseNode;

                        // A node is kept in place only when its ID already exists with the same
                        // parent, and then its old ID is also its new ID.
                        if (IsNodeExists(Convert.ToInt32(CurrentDatabase.NodeID), Convert.ToInt32(CurrentDatabase.ParentID)))
                            iNewID = CurrentDatabase.NodeID;
                        else
                        {
                            Log.Instance.LogMsg("inserting database node. info " + CurrentDatabase.ToString(), Log.Level.Verbose);
                            NodeBusinessLogic NBL = new NodeBusinessLogic();
                            // A missing database node is re-created at the end of a chain: rescue
                            // node, then an SDT270 branch, then "Download @ " followed by today's
                            // short date in PCCulture, then a node named like the database. Each
                            // level is created in Trans.
                            int? iRescueID = NBL.RetrieveRescueNodeID();
                            if (iRescueID.HasValue)
                            {
                                int? iBranchID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iRescueID), BLShared.SDT270BranchNodeName, string.Empty, Trans);
                                if (iBranchID.HasValue)
                                {
                                    int? iDownloadID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iBranchID), "Download @ " + string.Format(BLShared.PCCulture, "{0:d}", DateTime.Now), string.Empty, Trans);
                                    if (iDownloadID.HasValue)
                                    {
                                        iNewID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iDownloadID), CurrentDatabase.NodeName, string.Empty, Trans);
                                        // The chain counts as a single rescue node. The new ID is
                                        // stored in RescueIDs against the old ID, so its children
                                        // can later find the old ID again.
                                        Counter.NewRescueNodes++;
                                        if (!RescueIDs.Contains(iNewID.ToString()))
                                            RescueIDs.Add(iNewID.ToString(), CurrentDatabase.NodeID.ToString());

                                    }
                                }
                            }
                        }

                        // Hashtable.Add throws on a duplicate key, so each old node ID can be
                        // merged only once per NodeIDs map.
                        NodeIDs.Add(CurrentDatabase.NodeID.ToString(), iNewID.ToString());

                        OperatorBusinessLogic OBL = new OperatorBusinessLogic();
                        Log.Instance.LogMsg("restoring operator", Log.Level.Verbose);
                        // Operators are attached to the new ID. Convert.ToInt32 turns a null
                        // iNewID into 0.
                        OBL.RestoreOperators(Convert.ToInt32(iNewID), CurrentDatabase.Operators, OperatorIDs, Trans, Counter);

                        for (int icount = 0; icount < CurrentDatabase.ChildNodes.Count; icount++)
                        {
                            // Every child of a database node is handled as a TreeNode.
                            TreeNode Nd = CurrentDatabase.ChildNodes[icount] as TreeNode;
                            // ParentID is set to the new ID before the existence check, so a child
                            // counts as existing only if it already sits under the merged parent.
                            Nd.ParentID = iNewID;
                            if (!IsNodeExists(Convert.ToInt32(Nd.NodeID), Convert.ToInt32(Nd.ParentID)))
                                Nd.NodeOrder = GetNextOrderNumber(Convert.ToInt32(iNewID));
                            MergeEntireNode(Nd, NodeIDs, OperatorIDs, GreaseIDs, Trans, Counter, CategoryIDs, RescueIDs, TopParentName, SequentialList);
                        }
                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode CurrentTreeNode = CurrentNode as TreeNode;
                        // Same reuse rule as for database nodes: the same ID under the same parent
                        // keeps its ID.
                        if (IsNodeExists(Convert.ToInt32(CurrentTreeNode.NodeID), Convert.ToInt32(CurrentTreeNode.ParentID)))
                            iNewID = CurrentTreeNode.NodeID;
                        else
                        {
                            Log.Instance.LogMsg("inserting tree node. info " + CurrentTreeNode.ToString(), Log.Level.Verbose);
                            NodeBusinessLogic NBL = new NodeBusinessLogic();
                            int? iRescueID = NBL.RetrieveRescueNodeID();
                            if (iRescueID.HasValue)
                            {
                                int? iBranchID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iRescueID), BLShared.SDT270BranchNodeName, string.Empty, Trans);
                                if (iBranchID.HasValue)
                                {
                                    int? iDownloadID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iBranchID), "Download @ " + string.Format(BLShared.PCCulture, "{0:d}", DateTime.Now), string.Empty, Trans);
                                    if (iDownloadID.HasValue)
                                    {
                                        // Unlike a database node, a tree node's rescue chain adds
                                        // a TopParentName level, and below it the rebuilt path of
                                        // its former ancestors.
                                        int? iTopPID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iDownloadID), TopParentName, string.Empty, Trans);
                                        
                                        if (iTopPID.HasValue)
                                        {
                                            List<NodeBase> Branches = new List<NodeBase>();
                                            int? iFoundID = null;
                                            // SequentialList is searched by ID. The child's
                                            // ParentID was set to its parent's new ID, so a parent
                                            // that was itself rescued must first be turned back
                                            // into the old ID it stands for, through RescueIDs.
                                            if(RescueIDs.Contains(CurrentTreeNode.ParentID.ToString()))
                                                iFoundID = Convert.ToInt32(RescueIDs[CurrentTreeNode.ParentID.ToString()]);
                                            else
                                                iFoundID = CurrentTreeNode.ParentID;

                                            // Example: if the parent's ancestors resolve to
                                            // [Plant, Line], the loop creates
                                            // TopParentName/Plant/Line, and the node is then saved
                                            // under Line. Each copy's new ID is recorded in
                                            // RescueIDs against the original's ID.
                                            FillStructure(SequentialList, iFoundID.Value, Branches);
                                            int? iTempPID = iTopPID;
                                            for (int iLoop = 0; iLoop < Branches.Count; iLoop++)
                                            {
                                                NodeBase Branch = Branches[iLoop];
                                                int? iTreeNodeID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iTempPID), Branch.NodeName, string.Empty, Trans);
                                                // A new ID that is already a key is left unchanged
                                                // instead of throwing, so the first mapping for it
                                                // wins.
                                                if (!RescueIDs.Contains(iTreeNodeID.ToString()))
                                                    RescueIDs.Add(iTreeNodeID.ToString(), Branch.NodeID.ToString());
                                                iTempPID = iTreeNodeID;
                                            }
                                            iNewID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iTempPID), CurrentTreeNode.NodeName, string.Empty, Trans);
                                            // Only the node itself is counted as a new rescue
                                            // node. The rebuilt ancestor copies are not.
                                            Counter.NewRescueNodes++;
                                            if (!RescueIDs.Contains(iNewID.ToString()))
                                                RescueIDs.Add(iNewID.ToString(), CurrentTreeNode.NodeID.ToString());
                                        }
                                    }
                                }
                            }
                        }

                        // The mapping is added whether the node was reused or rescued.
                        NodeIDs.Add(CurrentTreeNode.NodeID.ToString(), iNewID.ToString());
                        EventBusinessLogic EBL = new EventBusinessLogic();
                        // Events are restored under the node's new ID within the same transaction.
                        EBL.RestoreEvents(Convert.ToInt32(iNewID), CurrentTreeNode.Events, Trans, Counter, true);

                        for (int iLoop = 0; iLoop < CurrentTreeNode.ChildNodes.Count; iLoop++)
                        {
                            // Tree-node children recurse like the children of a database node, and
                            // category children are merged in place here. Children of any other
                            // type are skipped.
                            if (CurrentTreeNode.ChildNodes[iLoop].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                            {
                                TreeNode Nd = CurrentTreeNode.ChildNodes[iLoop] as TreeNode;
                                Nd.ParentID = iNewID;
                                if (!IsNodeExists(Convert.ToInt32(Nd.NodeID), Convert.ToInt32(Nd.ParentID)))
                                    Nd.NodeOrder = GetNextOrderNumber(Convert.ToInt32(iNewID));
                                MergeEntireNode(Nd, NodeIDs, OperatorIDs, GreaseIDs, Trans, Counter, CategoryIDs, RescueIDs, TopParentName, SequentialList);
                            }
                            else if (CurrentTreeNode.ChildNodes[iLoop].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                            {
                                int? iOldSensorID = null;
                                int? iNewSensorID = null;
                                MeasurementNode MNd = CurrentTreeNode.ChildNodes[iLoop] as MeasurementNode;

                                // A category without a sensor is skipped entirely: no rename, no
                                // save and no NodeIDs entry.
                                if (MNd.CategoryDetail.CategorySensor != null)
                                {
                                    // Extended sensors get a dynamic suffix. Example: sensor "S1"
                                    // that is dynamic heterodyned becomes "S1(DY-Ht)". An extended
                                    // sensor that is neither heterodyned nor raw keeps the node's
                                    // current name, not the sensor name.
                                    if (MNd.CategoryDetail.CategorySensor.IsExtended)
                                    {
                                        if (MNd.CategoryDetail.CategorySensor.IsDynamicHeterodyned)
                                            MNd.NodeName = MNd.CategoryDetail.CategorySensor.SensorName + "(DY-Ht)";
                                        else if (MNd.CategoryDetail.CategorySensor.IsDynamicRaw)
                                            MNd.NodeName = MNd.CategoryDetail.CategorySensor.SensorName + "(DY-Rw)";
                                    }
                                    else
                                    {
                                        // A non-extended sensor always takes the sensor name
                                        // first, then an "(ST-Ht)" or "(ST-Rw)" suffix when it is
                                        // static heterodyned or static raw.
                                        MNd.NodeName = MNd.CategoryDetail.CategorySensor.SensorName;
                                        if (MNd.CategoryDetail.CategorySensor.IsStaticHeterodyned)
                                            MNd.NodeName = MNd.CategoryDetail.CategorySensor.SensorName + "(ST-Ht)";
                                        else if (MNd.CategoryDetail.CategorySensor.IsStaticRaw)
                                            MNd.NodeName = MNd.CategoryDetail.CategorySensor.SensorName + "(ST-Rw)";
                                    }

                                    SensorBusinessLogic SBL = new SensorBusinessLogic();
                                    // Only categories whose SoftID is known to this database are
                                    // merged. The rest are reported through Counter.SoftIDMissing.
                                    if (SBL.RetrieveSensor(MNd.CategoryDetail.CategorySensor.SoftID) != null)
                                    {
                                        // The old category ID is kept for the NodeIDs mapping at
                                        // the end, because MNd.NodeID may be replaced by an
                                        // existing category's ID just below.
                                        iOldSensorID = MNd.NodeID;
                                        MNd.ParentID = iNewID;

                                        // Lookup is by parent and SoftID, so a category for the
                                        // same sensor under the same parent is reused rather than
                                        // added twice.
                                        int? iExistingID = IsCategoryExists(Convert.ToInt32(MNd.ParentID), MNd.CategoryDetail.CategorySensor.SoftID);
                                        if (iExistingID.HasValue)
                                        {
                                            MNd.NodeID = iExistingID;
                                            // For these four sensor groups, the stored category
                                            // detail is overwritten with the restored one, keyed
                                            // by the existing category's ID. For other groups the
                                            // stored detail stays as it was.
                                            if (MNd.CategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Accelerometer_Basic ||
                                                MNd.CategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Accelerometer_Extended ||
                                                MNd.CategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tribometer_Basic ||
                                                MNd.CategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended)
                                            {
                                                MNd.CategoryDetail.CategoryID = MNd.NodeID;
                                                Log.Instance.LogMsg("updating categorydetail. info " + MNd.CategoryDetail.ToString(), Log.Level.Verbose);
                                                UpdateCategoryDetail(MNd, Trans);
                                            }
                                            iNewSensorID = MNd.NodeID;
                                        }
                                        else
                                        {
                                            // A category whose parent already holds tree nodes
                                            // cannot sit there, so it is placed in a rescue branch
                                            // instead.
                                            if (GetChildNodeType(Convert.ToInt32(iNewID)) == NodeBusinessLogic.ChildNodeTypes.TreeNode)
                                            {
                                                NodeBusinessLogic NBL = new NodeBusinessLogic();
                                                int? iRescueID = NBL.RetrieveRescueNodeID();
                                                if (iRescueID.HasValue)
                                                {
                                                    int? iBranchID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iRescueID), BLShared.SDT270BranchNodeName, string.Empty, Trans);
                                                    if (iBranchID.HasValue)
                                                    {
                                                        int? iDownloadID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iBranchID), "Download @ " + string.Format(BLShared.PCCulture, "{0:d}", DateTime.Now), string.Empty, Trans);
                                                        if (iDownloadID.HasValue)
                                                        {
                                                            // Same rescue chain as for tree nodes: rescue,
                                                            // branch, dated download node, TopParentName, then
                                                            // the rebuilt ancestors of the category's parent.
                                                            int? iTopPID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iDownloadID), TopParentName, string.Empty, Trans);
                                                            
                                                            if (iTopPID.HasValue)
                                                            {
                                                                List<NodeBase> Branches = new List<NodeBase>();
                                                                int? iFoundID = null;
                                                                // MNd.ParentID was set to iNewID above. If that
                                                                // parent was itself rescued, it is mapped back to
                                                                // its old ID before searching SequentialList.
                                                                if(RescueIDs.Contains(MNd.ParentID.ToString()))
                                                                    iFoundID = Convert.ToInt32(RescueIDs[MNd.ParentID.ToString()]);
                                                                else
                                                                    iFoundID = MNd.ParentID;
                                                                FillStructure(SequentialList, iFoundID.Value, Branches);
                                                                int? iTempPID = iTopPID;
                                                                for (int iLoop1 = 0; iLoop1 < Branches.Count; iLoop1++)
                                                                {
                                                                    NodeBase Branch = Branches[iLoop1];
                                                                    int? iTreeNodeID = NBL.SaveTreeNodeAndRetrieveID(Convert.ToInt32(iTempPID), Branch.NodeName, string.Empty, Trans);
                                                                    if (!RescueIDs.Contains(iTreeNodeID.ToString()))
                                                                        RescueIDs.Add(iTreeNodeID.ToString(), Branch.NodeID.ToString());
                                                                    iTempPID = iTreeNodeID;
                                                                }
                                                                // If the chain yields no last ID, no category is
                                                                // saved and iNewSensorID stays null. NodeIDs then
                                                                // maps the old ID to an empty string, and
                                                                // CategoryIDs gets nothing.
                                                                if (iTempPID.HasValue)
                                                                {
                                                                    Log.Instance.LogMsg("inserting measurement node. info " + MNd.ToString(), Log.Level.Verbose);
                                                                    int? iSR = null;
                                                                    int? iRT = null;
                                                                    int? iFL1 = null;
                                                                    int? iGreaseID = null;
                                                                    // The record time defaults to 1 unless the detail
                                                                    // holds a positive value.
                                                                    int? iTime = 1;

                                                                    if (MNd.CategoryDetail.Samplerate != null)
                                                                        iSR = MNd.CategoryDetail.Samplerate.Value;
                                                                    if (MNd.CategoryDetail.Filter_mk1 != null)
                                                                        iRT = MNd.CategoryDetail.Filter_mk1.Value;
                                                                    if (MNd.CategoryDetail.Filter_mk2 != null)
                                                                        iFL1 = MNd.CategoryDetail.Filter_mk2.Value;
                                                                    // GreaseIDs is looked up by the GreaseId value
                                                                    // itself, not its string form as NodeIDs uses. A
                                                                    // missing entry yields null, which Convert.ToInt32
                                                                    // turns into 0.
                                                                    if (MNd.CategoryDetail.GreaseId != null)
                                                                        iGreaseID = Convert.ToInt32(GreaseIDs[MNd.CategoryDetail.GreaseId]);
                                                                    // Example: a Recordtime of null, 0 or -5 leaves
                                                                    // iTime at 1, and a Recordtime of 30 gives 30.
                                                                    if (MNd.CategoryDetail.Recordtime != null && MNd.CategoryDetail.Recordtime > 0)
                                                                        iTime = MNd.CategoryDetail.Recordtime;

                                                                    // The category is created under the last rebuilt
                                                                    // branch, iTempPID. MNd's own ParentID stays at
                                                                    // iNewID, and its detail is passed field by field
                                                                    // with the mapped grease ID and record time.
                                                                    iNewSensorID = NBL.SaveCategoryAndRetrieveID(MNd.NodeName, Convert.ToInt32(iTempPID), MNd.CategoryDetail.CategorySensor.SoftID,
                                                                        iSR, iRT, iFL1, MNd.CategoryDetail.Emissivity, iTime,
                                                                        MNd.CategoryDetail.Sensivity, MNd.CategoryDetail.Volume, iGreaseID, MNd.CategoryDetail.MaxGreaseQty,
                                                                        MNd.CategoryDetail.MaxGreaseShot, MNd.CategoryDetail.StopAtMaxGrease, Trans);
                                                                    CategoryIDs.Add(iNewSensorID.ToString());
                                                                    Counter.NewRescueNodes++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Normal path: the category is added directly under
                                                // the merged tree node, at the end of its children.
                                                MNd.NodeOrder = GetNextOrderNumber(Convert.ToInt32(iNewID));

                                                Log.Instance.LogMsg("inserting measurement node. info " + MNd.ToString(), Log.Level.Verbose);
                                                if (MNd.CategoryDetail.GreaseId != null)
                                                    MNd.CategoryDetail.GreaseId = Convert.ToInt32(GreaseIDs[MNd.CategoryDetail.GreaseId]);
                                                // Here only null or zero become 1. A negative record
                                                // time is kept as it is.
                                                if (MNd.CategoryDetail.Recordtime == null || MNd.CategoryDetail.Recordtime == 0)
                                                    MNd.CategoryDetail.Recordtime = 1;
                                                iNewSensorID = SaveCategoryNode(MNd, false, Trans);
                                                CategoryIDs.Add(iNewSensorID.ToString());
                                                // The new category counts as a rescue node when its
                                                // parent's ID is a rescue-created key in RescueIDs,
                                                // and otherwise as a new category.
                                                if (RescueIDs.Contains(MNd.ParentID.ToString()))
                                                    Counter.NewRescueNodes++;
                                                else
                                                    Counter.NewCategories++;
                                            }
                                        }
                                        // Maps the category's old ID to the reused or new category
                                        // ID. Add throws if that old ID is already in NodeIDs.
                                        NodeIDs.Add(iOldSensorID.ToString(), iNewSensorID.ToString());

                                    }
                                    else
                                    {
                                        // Only one message is kept, so each missing SoftID
                                        // overwrites the one before, and the counter ends up
                                        // naming the last one.
                                        Counter.SoftIDMissing = "Name - " + MNd.NodeName + " SoftID - " + MNd.CategoryDetail.CategorySensor.SoftID;
                                    }
                                }
                            }
                        }
                        break;
                }
                // True is returned whenever no exception occurs. Any exception from the recursion
                // or the data layer is rethrown to the caller, who owns Trans.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Inserts a database node and returns its new ID, or null if none could be read back. The
        /// SQLite path runs in Trans; the other path runs in the database's current transaction.
        /// </summary>
        private int? SaveDatabaseNode(DatabaseNode CurrentDatabase, IDbTransaction Trans)
        {
            IDataReader dr = null;
            int? iNodeId = null;

            // A node without a parent is placed under the root parent ID, and the caller's object
            // is updated to match.
            if (CurrentDatabase.ParentID == null)
                CurrentDatabase.ParentID = GetRootParentID();

            if (_Database.DbType == DbTypes.SQLite)
            {
                // Single quotes in the name are doubled so it stays inside the SQL string literal.
                // node_key holds the enum's hash code, which for an int-based enum is its numeric
                // value.
                _sSQL = "insert into tbl_mast_nodes (node_name, node_key, node_parentid, node_order) values ('{0}',{1},{2},{3});";
                _sSQL = string.Format(_sSQL, CurrentDatabase.NodeName.Replace("'", "''"), CurrentDatabase.TreeNodeType.GetHashCode(),
                    CurrentDatabase.ParentID, CurrentDatabase.NodeOrder);
                // The last-insert-ID query is appended to the same command, so one reader returns
                // the new row's ID.
                _sSQL += _Database.LastInsertID("");

                IDbCommand cmd1 = _Database.GetCommand();
                cmd1.CommandText = _sSQL;
                cmd1.Connection = _Database.GetConnection();
                cmd1.Transaction = Trans;

                try
                {
                    dr = cmd1.ExecuteReader();
                    // Only the first column of the first row is read. If no row comes back, the ID
                    // stays null and no icon is saved.
                    if (dr.Read())
                        iNodeId = Convert.ToInt32(dr[0].ToString());
                    // The reader is closed before SaveNodeImage runs another command on the
                    // connection.
                    dr.Close();

                    if (iNodeId != null && CurrentDatabase.DatabaseIcon != null)
                        SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(iNodeId), Trans);
                    Log.Instance.LogMsg("database node saved to DB " + _Database.DbType.ToString() + " new id= " + iNodeId.ToString() + " info " + _Database.ToString(), Log.Level.Verbose);
                    return iNodeId;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Closes the reader if an exception left it open.
                    if (dr != null)
                        dr.Close();
                }
            }
            else
            {
                _Database.OpenConnection();
                // m_guid is reset before Set; SaveTreeNodeNode does the same before its save.
                CurrentDatabase.m_guid = Guid.Empty;
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentDatabase);
                    List<Object> retCollection = PersistenceFacade.GetInstance.Get(CurrentDatabase, DatabaseNode.className);
                    // The new ID is taken only when Get returns exactly one object. Otherwise null
                    // is returned and no icon is saved.
                    if (retCollection.Count == 1)
                    {
                        DatabaseNode SavedDatabase = (DatabaseNode)retCollection[0];
                        iNodeId = Convert.ToInt32(SavedDatabase.NodeID);
                        if (CurrentDatabase.DatabaseIcon != null)
                            SaveNodeImage(CurrentDatabase.DatabaseIcon, Convert.ToInt32(iNodeId), _Database.CurrentTransaction);
                    }
                    return iNodeId;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Updates a database node's name and order, then its node image from DatabaseIcon, and
        /// returns true or rethrows.
        /// </summary>
        public bool UpdateDatabase(DatabaseNode CurrentDatabase, IDbTransaction Trans)
        {
            IDbCommand cmd1;

            if (_Database.DbType == DbTypes.SQLite)
            {
                // Only name and order are written, keyed by node_id. The parent and node_key are
                // left as they are, and quotes in the name are doubled.
                _sSQL = "update tbl_mast_nodes set node_name='{0}', node_order={1} where node_id={2};";
                _sSQL = string.Format(_sSQL, CurrentDatabase.NodeName.Replace("'", "''"), CurrentDatabase.NodeOrder, CurrentDatabase.NodeID);
                cmd1 = _Database.GetCommand();
                cmd1.CommandText = _sSQL;
                cmd1.Connection = _Database.GetConnection();
                cmd1.Transaction = Trans;

                try
                {
                    cmd1.ExecuteNonQuery();
                    UpdateNodeImage(ImageBusinessLogic.ImageTypes.NodeImage, CurrentDatabase.DatabaseIcon, Convert.ToInt32(CurrentDatabase.NodeID), Trans);
                    return true;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                try
                {
                    // On non-SQLite databases the whole object goes through PersistenceFacade, and
                    // the image update uses _Database.CurrentTransaction instead of Trans.
                    PersistenceFacade.GetInstance.Set(CurrentDatabase);
                    UpdateNodeImage(ImageBusinessLogic.ImageTypes.NodeImage, CurrentDatabase.DatabaseIcon, Convert.ToInt32(CurrentDatabase.NodeID), _Database.CurrentTransaction);
                    return true;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Same update as the two-argument overload, except that the node image is touched only
        /// when WithDetail is true. This allows a name or order change without an image write.
        /// </summary>
        public bool UpdateDatabase(DatabaseNode CurrentDatabase, IDbTransaction Trans, bool WithDetail)
        {
            IDbCommand cmd1;

            if (_Database.DbType == DbTypes.SQLite)
            {
                _sSQL = "update tbl_mast_nodes set node_name='{0}', node_order={1} where node_id={2};";
                _sSQL = string.Format(_sSQL, CurrentDatabase.NodeName.Replace("'", "''"), CurrentDatabase.NodeOrder, CurrentDatabase.NodeID);
                cmd1 = _Database.GetCommand();
                cmd1.CommandText = _sSQL;
                cmd1.Connection = _Database.GetConnection();
                cmd1.Transaction = Trans;

                try
                {
                    cmd1.ExecuteNonQuery();
                    // With WithDetail false, only the tbl_mast_nodes row changes.
                    if (WithDetail)
                        UpdateNodeImage(ImageBusinessLogic.ImageTypes.NodeImage, CurrentDatabase.DatabaseIcon, Convert.ToInt32(CurrentDatabase.NodeID), Trans);
                    Log.Instance.LogMsg("database node updated to DB " + _Database.DbType.ToString() + " info " + _Database.ToString(), Log.Level.Verbose);
                    return true;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentDatabase);
                    if (WithDetail)
                        UpdateNodeImage(ImageBusinessLogic.ImageTypes.NodeImage, CurrentDatabase.DatabaseIcon, Convert.ToInt32(CurrentDatabase.NodeID), _Database.CurrentTransaction);

                    return true;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion




        /// <summary>
        /// Inserts a tree node and returns its new ID, or null. On success it saves the node's
        /// icons and navigation image, and caches a copy of the node under the new ID in
        /// _TreeNodeList.
        /// </summary>
        public int? SaveTreeNodeNode(TreeNode CurrentTreeNode, IDbTransaction Trans)
        {
            IDataReader dr = null;
            int? iNodeId = null;

            #region SQLite
            if (_Database.DbType == DbTypes.SQLite)
            {
                // Same insert as for database nodes, with the columns in a different order but
                // matched by the values. The parent ID is written as given, with no root fallback.
                _sSQL = "insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values ('{0}',{1},{2},{3});";
                _sSQL = string.Format(_sSQL, CurrentTreeNode.NodeName.Replace("'", "''"), CurrentTreeNode.ParentID,
                    CurrentTreeNode.TreeNodeType.GetHashCode(), CurrentTreeNode.NodeOrder);
                _sSQL += _Database.LastInsertID("");

                IDbCommand cmd1 = _Database.GetCommand();
                cmd1.CommandText = _sSQL;
                cmd1.Connection = _Database.GetConnection();
                cmd1.Transaction = Trans;

                try
                {
                    dr = cmd1.ExecuteReader();
                    if (dr.Read())
                        iNodeId = Convert.ToInt32(dr[0].ToString());
                    dr.Close();

                    // Images and the cache entry are written only when an ID came back.
                    if (iNodeId != null)
                    {
                        if (CurrentTreeNode.NodeIcons.Count > 0)
                            SaveNodeImages(CurrentTreeNode.NodeIcons, Convert.ToInt32(iNodeId), Trans);
                        if (CurrentTreeNode.NavigationImage != null)
                            SaveNodeImage(CurrentTreeNode.NavigationImage, Convert.ToInt32(iNodeId), Trans);
                        // The clone receives the new ID. In this branch CurrentTreeNode's own
                        // NodeID is left as it was.
                        TreeNode CurrentNode = CurrentTreeNode.Clone() as TreeNode;
                        CurrentNode.NodeID = iNodeId;
                        // Any cached node already under this ID is replaced rather than
                        // duplicated.
                        if (_TreeNodeList.ContainsKey(iNodeId))
                            _TreeNodeList.Remove(iNodeId);
                        AddTreeNode(CurrentNode);
                    }
                    Log.Instance.LogMsg("tree node saved to DB " + _Database.DbType.ToString() + " new id= " + iNodeId.ToString() + " info " + CurrentTreeNode.ToString(), Log.Level.Verbose);
                    return iNodeId;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (dr != null)
                        dr.Close();
                }
            }
            #endregion

            #region GPG - NPG - RPG
            else
            {                               
                _Database.OpenConnection();
                // NodeID and m_guid are cleared before Set, so the caller's object no longer holds
                // its old ID after this call.
                CurrentTreeNode.NodeID = null;
                CurrentTreeNode.m_guid = Guid.Empty;
                try
                {

                    PersistenceFacade.GetInstance.Set(CurrentTreeNode);
                    List<Object> retCollection = PersistenceFacade.GetInstance.Get(CurrentTreeNode, TreeNode.className);
                    // The ID and images are taken only when Get returns exactly one object.
                    if (retCollection.Count == 1)
                    {
                        TreeNode SavedTreeNode = (TreeNode)retCollection[0];
                        iNodeId = Convert.ToInt32(SavedTreeNode.NodeID);
                        if (iNodeId != null)
                        {
                            if (CurrentTreeNode.NodeIcons.Count > 0)
                                SaveNodeImages(CurrentTreeNode.NodeIcons, Convert.ToInt32(iNodeId), _Database.CurrentTransaction);
                            if (CurrentTreeNode.NavigationImage != null)
                                SaveNodeImage(CurrentTreeNode.NavigationImage, Convert.ToInt32(iNodeId), _Database.CurrentTransaction);
                        }
                    }
                    // Unlike the SQLite branch, the clone is cached whether or not an ID came
                    // back.
                    TreeNode CurrentNode = CurrentTreeNode.Clone() as TreeNode;
                    CurrentNode.NodeID = iNodeId;
                    if (_TreeNodeList.ContainsKey(iNodeId))
                        _TreeNodeList.Remove(iNodeId);
                    AddTreeNode(CurrentNode);
                    return iNodeId;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            #endregion  
        }

    }//class
}//namespace
