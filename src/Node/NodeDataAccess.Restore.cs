/*
 * Restores a backed-up database tree into the store inside one transaction. RestoreDatabase opens
 * the transaction, can delete the existing tree or the stored nodes missing from the backup, and
 * saves a non-default database icon. It then calls RestoreEntireNode, which walks the tree
 * recursively and saves or updates database, tree and category nodes. Each write maps the object's
 * backup ID to its stored ID in string-keyed hashtables shared by reference. Measurements and then
 * survey lists are restored afterwards, because they resolve their node IDs through those maps,
 * and any exception rolls the whole restore back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.Event;
using UltraWave_Suite.Grease;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Operator;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.SurveyList;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.SystemImage;

namespace UltraWave_Suite.Node {
    public partial class NodeDataAccess : DataAccess {

        #region Database Restore
        /// <summary>
        /// Returns true once the transaction commits. Overwrite first deletes the node whose ID is
        /// CurDatabase.NodeID. SaveAsNew inserts every node as new; without it, matching stored
        /// nodes are updated in place and stored nodes absent from the backup are deleted. The
        /// connection is closed in the finally block on every path.
        /// </summary>
        public bool RestoreDatabase(DatabaseNode CurDatabase, bool Overwrite, bool SaveAsNew, MeasureList MeasureList, Statistics Counter) {
            bool retVal = false;
            IDbTransaction Trans = null;
            // Each map takes a backup ID as a string key and gives the stored ID as a string
            // value. For example, a node that was 12 in the backup and is inserted as 57 gives
            // NodeIDs["12"] = "57". Lookups must therefore use ToString() keys.
            Hashtable NodeIDs = new Hashtable();
            Hashtable ImageIDs = new Hashtable();
            Hashtable AlarmIDs = new Hashtable();
            Hashtable OperatorIDs = new Hashtable();
            Hashtable GreaseIDs = new Hashtable();
            Hashtable MeasurementRefIDs = new Hashtable();
            Hashtable NavigationPictureIDs = new Hashtable();
            // Collects the relative-mode alarm references met while category nodes are restored.
            // RestoreMeasurements later matches them against each measurement's backup IDs.
            List<AlarmReference> AlarmRef = new List<AlarmReference>();
            // Filled in parallel by RemoveDeletedNodes, so an ID and the name at the same index
            // belong to the same stored node.
            List<string> DeleteIDs = new List<string>();
            List<string> DeleteNames = new List<string>();

            // Every save below is given Trans, so the whole restore commits or rolls back as one
            // unit.
            this._Database.BeginTransaction();
            Trans = this._Database.CurrentTransaction;
            try {

                if (Overwrite) DeleteNode(Convert.ToInt32(CurDatabase.NodeID), Trans);

                // The default icon ID setting comes back as a string. An empty setting means there
                // is no default to compare against, so the icon is saved. An icon that matches the
                // default gets no ImageIDs entry, so tree nodes that use it are resolved by the
                // lookup path in RestoreEntireNode.
                if (CurDatabase.DatabaseIcon != null) {
                    bool NotDefaultImage = false;
                    SysConfigBusinessLogic SysConBL = new SysConfigBusinessLogic();
                    string NodeIconRef = SysConBL.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.DatabaseIconID);
                    if (NodeIconRef != string.Empty) {
                        if (Convert.ToInt32(CurDatabase.DatabaseIcon.ImageID) != Convert.ToInt32(NodeIconRef)) NotDefaultImage = true;
                    } else NotDefaultImage = true;

                    if (NotDefaultImage) {
                        ImageBusinessLogic ImageBL = new ImageBusinessLogic();
                        // The backup ID is read as the map key before ImageID is overwritten with
                        // the inserted ID. Swapping these two lines would key the map by the new
                        // ID.
                        int? iR = ImageBL.SaveImage(CurDatabase.DatabaseIcon, Trans);
                        ImageIDs.Add(CurDatabase.DatabaseIcon.ImageID.ToString(), iR.ToString());
                        CurDatabase.DatabaseIcon.ImageID = iR;
                    }
                }

                // This branch runs only when merging into existing data. The stored nodes that the
                // backup no longer contains are collected over the whole tree and deleted, and
                // their names are reported as one comma-joined string.
                if (!SaveAsNew) {
                    this.RemoveDeletedNodes(CurDatabase, DeleteIDs, DeleteNames);
                    for (int ChildI = 0; ChildI < DeleteIDs.Count; ChildI++) DeleteNode(Convert.ToInt32(DeleteIDs[ChildI]), Trans);
                    Counter.DeletedNodeNames = string.Join(",", DeleteNames.ToArray());
                }

                // In the shown code RestoreEntireNode either returns true or throws, so the tree
                // is always restored before measurements and survey lists are processed.
                if (this.RestoreEntireNode(SaveAsNew, CurDatabase, Trans, NodeIDs, ImageIDs, NavigationPictureIDs, AlarmIDs, OperatorIDs, GreaseIDs, AlarmRef, Counter)) {
                    // Measurements must come after the tree, because each one looks up its backup
                    // CategoryID in NodeIDs, and RestoreEntireNode fills that map. Each list goes
                    // to the overload that matches its element type.
                    if (MeasureList != null) {
                        this.RestoreMeasurements(SaveAsNew, MeasureList.RPMMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.TempretureMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.HumidityMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.MassFlowMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.UltrasoundBasicMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.AccelerometerStaticMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.AcousticBasicMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.UltrasoundExtendedMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.AccelerometerDynamicMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);
                        this.RestoreMeasurements(SaveAsNew, MeasureList.AcousticExtendedMeasurements, NodeIDs, MeasurementRefIDs, GreaseIDs, AlarmRef, Counter);

                        // This runs only after every list has added its entries to
                        // MeasurementRefIDs, so it sees the complete reference map together with
                        // AlarmIDs and AlarmRef.
                        this.RestoreMeasureReferenceLink(AlarmIDs, MeasurementRefIDs, AlarmRef);
                    }

                    // Survey lists still point at tree nodes by their backup IDs. The root and
                    // each item's TreeNodeID are rewritten through NodeIDs, and IDs with no entry
                    // in the map keep their current value.
                    for (int CurSL = 0; CurSL < CurDatabase.SDT170Surveys.Count; CurSL++) {
                        if (NodeIDs.Contains(CurDatabase.SDT170Surveys[CurSL].RootID.ToString())) CurDatabase.SDT170Surveys[CurSL].RootID = Convert.ToInt32(NodeIDs[CurDatabase.SDT170Surveys[CurSL].RootID.ToString()]);
                        for (int CurSLI = 0; CurSLI < CurDatabase.SDT170Surveys[CurSL].SurveyListItems.Count; CurSLI++) if (NodeIDs.Contains(CurDatabase.SDT170Surveys[CurSL].SurveyListItems[CurSLI].TreeNodeID.ToString())) CurDatabase.SDT170Surveys[CurSL].SurveyListItems[CurSLI].TreeNodeID = Convert.ToInt32(NodeIDs[CurDatabase.SDT170Surveys[CurSL].SurveyListItems[CurSLI].TreeNodeID.ToString()]);
                    }
                    for (int CurSL = 0; CurSL < CurDatabase.SDT270Surveys.Count; CurSL++) {
                        if (NodeIDs.Contains(CurDatabase.SDT270Surveys[CurSL].RootID.ToString())) CurDatabase.SDT270Surveys[CurSL].RootID = Convert.ToInt32(NodeIDs[CurDatabase.SDT270Surveys[CurSL].RootID.ToString()]);
                        for (int CurSLI = 0; CurSLI < CurDatabase.SDT270Surveys[CurSL].SurveyListItems.Count; CurSLI++) if (NodeIDs.Contains(CurDatabase.SDT270Surveys[CurSL].SurveyListItems[CurSLI].TreeNodeID.ToString())) CurDatabase.SDT270Surveys[CurSL].SurveyListItems[CurSLI].TreeNodeID = Convert.ToInt32(NodeIDs[CurDatabase.SDT270Surveys[CurSL].SurveyListItems[CurSLI].TreeNodeID.ToString()]);
                    }

                    // Both survey list types are written in the same transaction, after their node
                    // IDs have been remapped.
                    SurveyListBusinessLogic SLBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170);
                    SLBL.RestoreSurveyLists(CurDatabase.SDT170Surveys, Trans, Counter, true);
                    SurveyListBusinessLogic SL270BL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270);
                    SL270BL.RestoreSurveyLists(CurDatabase.SDT270Surveys, Trans, Counter, true);

                    retVal = true;
                }

                // If the restore fails, the rollback undoes greases that RestoreEntireNode has
                // already written and cached. The persistence cache is cleared and the grease list
                // cache is rebuilt afterwards.
                if (retVal) this._Database.CommitTransaction();
                else {
                    this._Database.RollBackTransaction();
                    PersistenceFacade.GetInstance.ClearCache();
                    GreaseBusinessLogic.RefreshGreaseListCache();
                }

                return retVal;
            } catch (Exception Error) {
                // The transaction is rolled back and the persistence cache is cleared before the
                // exception is rethrown to the caller.
                this._Database.RollBackTransaction();
                PersistenceFacade.GetInstance.ClearCache();
                throw Error;
            } finally {
                // This runs after the return as well as after a throw, so the transaction object
                // is disposed and the connection is closed on every path.
                if (Trans != null) Trans.Dispose();
                this._Database.CloseConnection();
            }
        }

        /// <summary>
        /// Recursively restores a node and its subtree and fills the shared ID maps as it goes.
        /// Only the Database and TreeNode cases do any work; any other node type falls through and
        /// returns true. Category children are restored inline by their parent's TreeNode case and
        /// never pass through this switch themselves.
        /// </summary>
        public bool RestoreEntireNode(bool SaveAsNew, NodeBase CurrentNode, IDbTransaction Trans, Hashtable NodeIDs, Hashtable ImageIDs, Hashtable NavigationPictureIDs, Hashtable AlarmIDs, Hashtable OperatorIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter) {
            int? ID = null;

            try {

                switch (CurrentNode.TreeNodeType) {
                    case NodeBusinessLogic.TreeNodeTypes.Database:
                        DatabaseNode CurDB = CurrentNode as DatabaseNode;
                        int SelfID = Convert.ToInt32(CurDB.NodeID);
                        // The children still name their database by its backup ID, which differs
                        // from NodeID where the restore reuses an existing database's ID (the demo
                        // data), so the map never meets that ID twice.
                        if (CurDB.ChildNodes.Count > 0) SelfID = Convert.ToInt32(CurDB.ChildNodes[0].ParentID);

                        // There are three paths. A forced new save inserts the database and stores
                        // its new ID as the default DatabaseID setting. A database that exists
                        // under the same parent is updated and keeps its ID. Otherwise the
                        // database is inserted and SaveAsNew is switched on, so every descendant
                        // below this new database is inserted as well.
                        if (SaveAsNew) {
                            ID = this.SaveDatabaseNode(CurDB, Trans);
                            SysConfigBusinessLogic BL = new SysConfigBusinessLogic();
                            SysConfig sc = new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.DatabaseID, ID.ToString());
                            BL.UpdateSystemSetting(sc, Trans);
                            BL.ReloadDefaultSettings();
                        } else if (IsNodeExists(Convert.ToInt32(CurDB.NodeID), Convert.ToInt32(CurDB.ParentID))) {
                            this.UpdateDatabase(CurDB, Trans);
                            ID = CurDB.NodeID;
                        } else {
                            ID = this.SaveDatabaseNode(CurDB, Trans);
                            SysConfigBusinessLogic BL = new SysConfigBusinessLogic();
                            SysConfig sc = new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, SysConfigBusinessLogic.DefaultSettings.DatabaseID, ID.ToString());
                            BL.UpdateSystemSetting(sc, Trans);
                            BL.ReloadDefaultSettings();
                            SaveAsNew = true;
                        }

                        // Hashtable.Add throws an ArgumentException on a key that is already
                        // present, which would abort the restore and roll it back.
                        NodeIDs.Add(SelfID.ToString(), ID.ToString());

                        OperatorBusinessLogic OPBL = new OperatorBusinessLogic();
                        // Operators and greases are restored before any child, because category
                        // nodes and measurements read GreaseIDs. The cache refresh lets
                        // GreaseBusinessLogic.FindGrease see the restored greases later on.
                        OPBL.RestoreOperators(Convert.ToInt32(ID), CurDB.Operators, OperatorIDs, Trans, Counter);
                        GreaseBusinessLogic GBL = new GreaseBusinessLogic();
                        GBL.RestoreGreases(CurDB.GreaseList, GreaseIDs, Trans, Counter);
                        GreaseBusinessLogic.RefreshGreaseListCache();

                        // Children of a database are treated as tree nodes. Each child is
                        // reparented to the stored database ID. A child that will be inserted gets
                        // the next order number under that parent, while an existing child keeps
                        // its stored order.
                        for (int ChildI = 0; ChildI < CurDB.ChildNodes.Count; ChildI++) {
                            TreeNode CurC = CurDB.ChildNodes[ChildI] as TreeNode;
                            CurC.ParentID = ID;
                            if (SaveAsNew) CurC.NodeOrder = this.GetNextOrderNumber(Convert.ToInt32(ID));
                            else if (!IsNodeExists(Convert.ToInt32(CurC.NodeID), Convert.ToInt32(CurC.ParentID))) CurC.NodeOrder = this.GetNextOrderNumber(Convert.ToInt32(ID));
                            this.RestoreEntireNode(SaveAsNew, CurC, Trans, NodeIDs, ImageIDs, NavigationPictureIDs, AlarmIDs, OperatorIDs, GreaseIDs, AlarmRef, Counter);
                        }

                        break;
                    case NodeBusinessLogic.TreeNodeTypes.TreeNode:
                        TreeNode CurNode = CurrentNode as TreeNode;
                        ImageBusinessLogic ImageBL = new ImageBusinessLogic();
                        // Icons are resolved in three ways. An ID already in the map is reused. A
                        // stored image with the same ID and type maps to itself. Otherwise the
                        // image is inserted and its old ID is mapped to the new one. For example,
                        // icon 5 saved as 31 gives ImageIDs["5"] = "31", and later nodes that use
                        // icon 5 get 31 without a second insert.
                        for (int tI = 0; tI < CurNode.NodeIcons.Count; tI++) {
                            if (ImageIDs.Contains(CurNode.NodeIcons[tI].ImageID.ToString())) CurNode.NodeIcons[tI].ImageID = Convert.ToInt32(ImageIDs[CurNode.NodeIcons[tI].ImageID.ToString()]);
                            else {
                                SysImage RestoreImage = ImageBL.RetrieveImage(Convert.ToInt32(CurNode.NodeIcons[tI].ImageID));
                                if (RestoreImage != null && RestoreImage.ImageID == CurNode.NodeIcons[tI].ImageID && RestoreImage.ImageType == CurNode.NodeIcons[tI].ImageType) ImageIDs.Add(CurNode.NodeIcons[tI].ImageID.ToString(), CurNode.NodeIcons[tI].ImageID.ToString());
                                else {
                                    int? iR = ImageBL.SaveImage(CurNode.NodeIcons[tI], Trans);
                                    ImageIDs.Add(CurNode.NodeIcons[tI].ImageID.ToString(), iR.ToString());
                                    CurNode.NodeIcons[tI].ImageID = iR;
                                }
                            }
                        }

                        // The navigation image follows the same three rules and shares ImageIDs
                        // with the icons, so an image used in both places is stored only once.
                        if (CurNode.NavigationImage != null) {
                            if (ImageIDs.Contains(CurNode.NavigationImage.ImageID.ToString())) CurNode.NavigationImage.ImageID = Convert.ToInt32(ImageIDs[CurNode.NavigationImage.ImageID.ToString()]);
                            else {
                                SysImage RestoreImage = ImageBL.RetrieveImage(Convert.ToInt32(CurNode.NavigationImage.ImageID));
                                if (RestoreImage != null && RestoreImage.ImageID == CurNode.NavigationImage.ImageID && RestoreImage.ImageType == CurNode.NavigationImage.ImageType) ImageIDs.Add(CurNode.NavigationImage.ImageID.ToString(), CurNode.NavigationImage.ImageID.ToString());
                                else {
                                    int? iR = ImageBL.SaveImage(CurNode.NavigationImage, Trans);
                                    ImageIDs.Add(CurNode.NavigationImage.ImageID.ToString(), iR.ToString());
                                    CurNode.NavigationImage.ImageID = iR;
                                }
                            }
                        }

                        // The backup NodeID is the key under which this node's stored ID is
                        // recorded once the save or update below has run.
                        SelfID = Convert.ToInt32(CurNode.NodeID);

                        if (SaveAsNew) ID = this.SaveTreeNodeNode(CurNode, Trans);
                        else if (IsNodeExists(Convert.ToInt32(CurNode.NodeID), Convert.ToInt32(CurNode.ParentID))) {
                            this.UpdateTreeNode(CurNode, Trans);
                            ID = CurNode.NodeID;
                        } else ID = this.SaveTreeNodeNode(CurNode, Trans);

                        EventBusinessLogic SL = new EventBusinessLogic();
                        // Events are attached to the stored node ID, which is known only after the
                        // save or update.
                        SL.RestoreEvents(Convert.ToInt32(ID), CurNode.Events, Trans, Counter, false);

                        NodeIDs.Add(SelfID.ToString(), ID.ToString());

                        // Tree-node children recurse with the stored ID as their parent. Category
                        // children are handled right here and are not recursed into.
                        for (int ChildI = 0; ChildI < CurNode.ChildNodes.Count; ChildI++) {
                            if (CurNode.ChildNodes[ChildI].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode) {
                                TreeNode CurC = CurNode.ChildNodes[ChildI] as TreeNode;
                                CurC.ParentID = ID;
                                if (SaveAsNew) CurC.NodeOrder = this.GetNextOrderNumber(Convert.ToInt32(ID));
                                else if (!IsNodeExists(Convert.ToInt32(CurC.NodeID), Convert.ToInt32(CurC.ParentID))) CurC.NodeOrder = this.GetNextOrderNumber(Convert.ToInt32(ID));
                                this.RestoreEntireNode(SaveAsNew, CurC, Trans, NodeIDs, ImageIDs, NavigationPictureIDs, AlarmIDs, OperatorIDs, GreaseIDs, AlarmRef, Counter);
                            } else if (CurrentNode.ChildNodes[ChildI].TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category) {
                                int? CategoryID = null;
                                MeasurementNode CurC = CurrentNode.ChildNodes[ChildI] as MeasurementNode;
                                CurC.ParentID = ID;

                                // If GreaseIDs has no entry under that key, the indexer returns
                                // null and Convert.ToInt32 turns it into 0.
                                if (CurC.CategoryDetail.GreaseId != null) CurC.CategoryDetail.GreaseId = Convert.ToInt32(GreaseIDs[CurC.CategoryDetail.GreaseId.Value]);
                                AlarmBusinessLogic AlarmBL = new AlarmBusinessLogic();
                                // Because AlarmIDs is shared, an alarm that several categories
                                // attach is restored only once; later categories just take the
                                // mapped ID. A relative-mode reference is queued before the
                                // restore. If the restore returns null, the error is logged and
                                // every attached alarm is cleared, which sets Count to 0 and ends
                                // the loop.
                                for (int AlarmI = 0; AlarmI < CurC.AttachedAlarms.Count; AlarmI++) {
                                    if (!AlarmIDs.Contains(CurC.AttachedAlarms[AlarmI].AlarmID.ToString())) {
                                        if (CurC.AttachedAlarms[AlarmI].RelativeModeAlarm != null && CurC.AttachedAlarms[AlarmI].RelativeModeAlarm.Reference != null) AlarmRef.Add(CurC.AttachedAlarms[AlarmI].RelativeModeAlarm.Reference);
                                        int? SavedAlarmID = CurC.AttachedAlarms[AlarmI].AlarmID;
                                        int? RestorerdAlarmID = AlarmBL.RestoreAlarm(CurC.AttachedAlarms[AlarmI], Trans, Counter);
                                        if (RestorerdAlarmID != null) {
                                            AlarmIDs.Add(SavedAlarmID.ToString(), RestorerdAlarmID.ToString());
                                            CurC.AttachedAlarms[AlarmI].AlarmID = RestorerdAlarmID;
                                        } else {
                                            Log.Instance.LogMsg("Unable to restore the attached alarm of the measurement node - " + CurC.ToString(), Log.Level.Error);
                                            CurC.AttachedAlarms.Clear();
                                        }
                                    } else CurC.AttachedAlarms[AlarmI].AlarmID = Convert.ToInt32(AlarmIDs[CurC.AttachedAlarms[AlarmI].AlarmID.ToString()]);
                                }
                                // The backup ID is kept aside because the next lines may replace
                                // NodeID with the ID of a stored category.
                                int NodeForRef = Convert.ToInt32(CurC.NodeID);
                                // Existing categories are matched by parent and sensor SoftID, not
                                // by NodeID. When a match is found, the stored category's ID is
                                // adopted and the category is updated. NewCategories is counted
                                // only on inserts.
                                if (SaveAsNew) CurC.NodeOrder = this.GetNextOrderNumber(Convert.ToInt32(CurC.ParentID));
                                else if (IsCategoryExists(Convert.ToInt32(CurC.ParentID), CurC.CategoryDetail.CategorySensor.SoftID) == null) CurC.NodeOrder = this.GetNextOrderNumber(Convert.ToInt32(CurC.ParentID));

                                if (SaveAsNew) {
                                    CategoryID = this.SaveCategoryNode(CurC, Trans);
                                    Counter.NewCategories++;
                                } else {
                                    int? AvailableCategory = IsCategoryExists(Convert.ToInt32(CurC.ParentID), CurC.CategoryDetail.CategorySensor.SoftID);
                                    if (AvailableCategory != null) {
                                        CurC.NodeID = AvailableCategory;
                                        this.UpdateCategory(CurC, Trans);
                                        CategoryID = CurC.NodeID;
                                    } else {
                                        CategoryID = this.SaveCategoryNode(CurC, Trans);
                                        Counter.NewCategories++;
                                    }
                                }

                                // RestoreMeasurements later looks up NodeIDs by the measurement's
                                // backup CategoryID, and this entry is what links the two.
                                NodeIDs.Add(NodeForRef.ToString(), CategoryID.ToString());
                            }
                        }
                        break;
                }

                return true;
            } catch (Exception Error) {
                // The exception is rethrown so that the catch in RestoreDatabase rolls back the
                // transaction.
                throw Error;
            }
        }

        /// <summary>
        /// Walks the backup tree depth-first. For each node that has children, it asks the store
        /// for the stored children of that node whose IDs are not in the backup's child list. For
        /// example, backup node 4 with children 7 and 9, against stored children 7, 9 and 11, adds
        /// 11. Nodes with no children in the backup are skipped. On SQLite the query has no active
        /// filter. Errors are rethrown as SDTException carrying only the original message.
        /// </summary>
        private void RemoveDeletedNodes(NodeBase CurrentNode, List<string> DeleteIds, List<string> DeleteNames) {
            List<string> ExistIDs = new List<string>();
            IDataReader DBReader = null;

            try {
                if (CurrentNode.ChildNodes.Count > 0) {
                    ExistIDs.Clear();
                    for (int ChildI = 0; ChildI < CurrentNode.ChildNodes.Count; ChildI++) ExistIDs.Add(CurrentNode.ChildNodes[ChildI].NodeID.ToString());

                    if (this._Database.DbType == Database.DAShared.DbTypes.SQLite) this._sSQL = string.Format("select node_id,node_name from tbl_mast_nodes where node_parentid={0} and node_id not in ({1});", CurrentNode.NodeID, string.Join(",", ExistIDs.ToArray()));
                    else this._sSQL = string.Format("select node_id,node_name from tbl_mast_nodes where active=true and node_parentid={0} and node_id not in ({1});", CurrentNode.NodeID, string.Join(",", ExistIDs.ToArray()));
                    DBReader = this.ExecuteReader(this._sSQL);
                    while (DBReader.Read()) {
                        DeleteIds.Add(DBReader["node_id"].ToString());
                        DeleteNames.Add(DBReader["node_name"].ToString());
                    }
                    // The reader is closed before the recursion, so only one reader is open at a
                    // time. The finally block closes it again on the error path.
                    DBReader.Close();

                    for (int ChildI = 0; ChildI < CurrentNode.ChildNodes.Count; ChildI++) RemoveDeletedNodes(CurrentNode.ChildNodes[ChildI], DeleteIds, DeleteNames);

                }
            } catch (Exception Error) {
                throw new SDTException(Error.Message, "NodeDataAccess", "RemoveDeletedNodes(NodeBase CurrentNode, IDbTransaction Trans, Base_Classes.Statistics Counter)");
            } finally {
                if (DBReader != null) DBReader.Close();
            }
        }
        #endregion

        #region Restore Measurements
        /// <summary>
        /// Restores one measurement. The last reference in AlarmRef that matches both the backup
        /// measurement ID and the backup category ID is kept. CategoryID is remapped through
        /// NodeIDs, and a missing key gives 0. An attached wave file follows the same category. A
        /// grease is replaced by the restored grease found through GreaseIDs.
        /// </summary>
        private bool RestoreMeasurements(bool SaveAsNew, MeasurementBase CureMeasurement, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter) {
            int? ID = null;
            int? NewMesId = null;
            AlarmReference CurRef = null;
            try {
                for (int CurRefI = 0; CurRefI < AlarmRef.Count; CurRefI++)
                    if (AlarmRef[CurRefI].MeasurementID == CureMeasurement.MeasurementID && AlarmRef[CurRefI].NodeID == CureMeasurement.CategoryID) CurRef = AlarmRef[CurRefI];

                ID = Convert.ToInt32(NodeIDs[CureMeasurement.CategoryID.ToString()]);
                MeasurementBusinessLogic MeBL = new MeasurementBusinessLogic(Convert.ToInt32(ID));

                CureMeasurement.CategoryID = ID;

                ExtendedMeasurement EMes = CureMeasurement as ExtendedMeasurement;
                if (EMes != null && EMes.AttachedWaveFile != null) EMes.AttachedWaveFile.CategoryID = ID;

                BasicMeasurement BM = CureMeasurement as BasicMeasurement;
                if (BM != null && BM.Grease != null && BM.Grease.GreaseID != null) BM.Grease = GreaseBusinessLogic.FindGrease(Convert.ToInt32(GreaseIDs[BM.Grease.GreaseID.Value]));

                if (SaveAsNew) NewMesId = MeBL.SaveMeasurementAndRetrieveLastID(CureMeasurement, true);
                else NewMesId = MeBL.RestoreMeasurementAndRetrieveLastID(CureMeasurement);
                // The measurement is counted as new only when the returned ID differs from its
                // backup ID. For example, 40 restored as 40 is not counted, while 40 restored as
                // 88 is.
                if (NewMesId != CureMeasurement.MeasurementID) Counter.NewMeasurements++;


                // A reference is attached to the restored measurement using the sensor SoftID. If
                // none is created, the reference ID maps to itself. A duplicate ReferenceID would
                // make Hashtable.Add throw.
                if (CurRef != null) {
                    int? NewRefID = null;
                    NewRefID = MeBL.AttachAndSaveMeasurementReference(Convert.ToInt32(NewMesId), CureMeasurement.Sensor.SoftID);
                    if (NewRefID != null) MesRefIDs.Add(CurRef.ReferenceID.ToString(), NewRefID.ToString());
                    else MesRefIDs.Add(CurRef.ReferenceID.ToString(), CurRef.ReferenceID.ToString());
                }

                return true;
            } catch (Exception Error) {
                throw Error;
            }
        }

        /// <summary>
        /// Restores each measurement in the list through the single-measurement overload, in list
        /// order. The first failure propagates and ends the loop.
        /// </summary>
        private bool RestoreMeasurements(bool SaveAsNew, List<RPMMeasurement> Measurements, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter) {
            try {
                for (int mI = 0; mI < Measurements.Count; mI++) this.RestoreMeasurements(SaveAsNew, Measurements[mI], NodeIDs, MesRefIDs, GreaseIDs, AlarmRef, Counter);
                return true;
            } catch (Exception Error) {
                throw Error;
            }
        }

        /// <summary>
        /// Same loop as the other list overloads, for this element type.
        /// </summary>
        private bool RestoreMeasurements(bool SaveAsNew, List<MFLMeasurement> Measurements, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter) {

            try {
                for (int mI = 0; mI < Measurements.Count; mI++) this.RestoreMeasurements(SaveAsNew, Measurements[mI], NodeIDs, MesRefIDs, GreaseIDs, AlarmRef, Counter);
                return true;
            } catch (Exception Error) {
                throw Error;
            }
        }

        /// <summary>
        /// Same loop as the other list overloads. Each item shares the ID maps, so the order of the
        /// lists in RestoreDatabase decides when each reference entry appears in MesRefIDs.
        /// </summary>
        private bool RestoreMeasurements(bool SaveAsNew, List<BasicMeasurement> Measurements, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter) {

            try {
                for (int mI = 0; mI < Measurements.Count; mI++) this.RestoreMeasurements(SaveAsNew, Measurements[mI], NodeIDs, MesRefIDs, GreaseIDs, AlarmRef, Counter);
                return true;
            } catch (Exception Error) {
                throw Error;
            }
        }

        /// <summary>
        /// Same per-item loop. An exception stops the list and propagates to RestoreDatabase, which
        /// rolls everything back.
        /// </summary>
        private bool RestoreMeasurements(bool SaveAsNew, List<AcceleroStaticMeasurement> Measurements, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter) {
            try {
                for (int mI = 0; mI < Measurements.Count; mI++) this.RestoreMeasurements(SaveAsNew, Measurements[mI], NodeIDs, MesRefIDs, GreaseIDs, AlarmRef, Counter);
                return true;
            } catch (Exception Error) {
                throw Error;
            }
        }

        /// <summary>
        /// Same per-item loop for this element type. It returns true only after every item has been
        /// restored.
        /// </summary>
        private bool RestoreMeasurements(bool SaveAsNew, List<TemperatureMeasurement> Measurements, Hashtable NodeIDs, Hashtable MesRefIDs, Hashtable GreaseIDs, List<AlarmReference> AlarmRef, Statistics Counter) {
            try {
                for (int mI = 0; mI < Measurements.Count; mI++) this.RestoreMeasurements(SaveAsNew, Measurements[mI], NodeIDs, MesRefIDs, GreaseIDs, AlarmRef, Counter);
                return true;
            } catch (Exception Error) {
                throw Error;
            }
        }
        #endregion
    }
}
