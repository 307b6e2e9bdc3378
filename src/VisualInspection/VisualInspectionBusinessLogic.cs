using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Transactions;

using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.VisualInspection.Enums;

namespace UltraWave_Suite.VisualInspection
{
    /// <summary>
    /// This class encapsulates the business logic for the Visual Inspection
    /// extension.
    /// </summary>
    public class VisualInspectionBusinessLogic
    {
        private bool _SurveyRefreshNeeded;
        private bool _TreeRefreshNeeded;

        /// <summary>Resource manager for the Visual Inspection extension</summary>
        private ResourceManager _ResManager =
            new ResourceManager("UltraWave_Suite.VisualInspection.Strings",
                Assembly.GetExecutingAssembly());

        /// <summary>Data access object for Visual Inspection database operations</summary>
        private VisualInspectionDataAccess _DataAccess =
            new VisualInspectionDataAccess();

        /// <summary>Data access object for database initialization</summary>
        private VisualInspectionDataAccessInit _DataAccessInit =
            new VisualInspectionDataAccessInit();

        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <c>VisualInspectionBusinessLogic</c>
        /// class.
        /// </summary>
        public VisualInspectionBusinessLogic()
        {
            this._SurveyRefreshNeeded = false;
        }
        #endregion

        #region Public Properties
        /// <summary>Indicates if any of the saved changes require a refresh of the UAP tag wise
        /// Survey view.</summary>
        public bool SurveyRefreshNeeded
        {
            get { return this._SurveyRefreshNeeded; }
            set { this._SurveyRefreshNeeded = value; }
        }

        /// <summary>Indicates if any of the saved changes require a refresh of the UAP tree
        /// view.</summary>
        public bool TreeRefreshNeeded
        {
            get { return this._TreeRefreshNeeded; }
            set { this._TreeRefreshNeeded = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
		/// Initializes the necessary database objects for Visual Inspection.
		/// </summary>
		/// <returns>
		/// True if the database objects were created successfully.
		/// </returns>
        public bool InitializeVisualInspection()
        {
			try
			{
                // Create Visual Inspection database objects.
                this._DataAccessInit.CreateDatabaseObjects();
                
                return true;
			}
			catch (Exception ex)
			{
				// Only the message is kept in the wrapped exception, together with the class and
				// method name.
				throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
					"InitializeVisualInspection()");
			}
        }

        /// <summary>
        /// Updates the Visual Inspection tables according to the specified
        /// Version.
        /// </summary>
        /// <param name="CurrentVersion">Version number.</param>
        public static bool VersionUpdate(BLShared.UASVersions CurrentVersion)
        {
            try
            {
                VisualInspectionDataAccessInit lDataAccessInit =
                    new VisualInspectionDataAccessInit();

                // Uses a new, separate init object because this method is static and has no
                // instance fields available.
                return lDataAccessInit.VersionUpdate(CurrentVersion);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "public static bool VersionUpdate()");
            }
        }

        /// <summary>
        /// Retrieves all Attention Levels from the database.
        /// </summary>
        /// <returns>A list of all Attention Level objects in the database.</returns>
        public BindingList<AttentionLevel> GetAttentionLevels()
        {
            try
            {
                return this._DataAccess.GetAttentionLevels();
            }
            catch (Exception ex)
            {
                // The class name given here differs from this class's own name.
                throw new SDTException(ex.Message, "AttentionLevelBusinessLogic",
                    "GetAttentionLevels()");
            }
        }

        /// <summary>
        /// Retrieves all Visual Inspection objects from the database and returns
        /// a wrapping binding list.
        /// </summary>
        /// <param name="_inclIssues">Flag indicating whether the issues for each
        /// Visual Inspection should be loaded or not.</param>
        /// <returns>A Visual Inspection binding list with all items.</returns>
        public VisualInspectionBindingList GetVisualInspections(bool _inclIssues)
        {
            return (this.GetVisualInspections(_inclIssues, null));
        }

        /// <summary>
        /// Retrieves all Visual Inspection objects from the database and returns
        /// a wrapping binding list.
        /// </summary>
        /// <param name="_inclIssues">Flag indicating whether the issues for each
        /// Visual Inspection should be loaded or not.</param>
        /// <param name="_NodeID">UAP Tree node ID of an ETI node,
        /// or null for all ETI nodes</param>
        /// <returns>A Visual Inspection binding list with all items.</returns>
        public VisualInspectionBindingList GetVisualInspections(bool _inclIssues, int? _NodeID)
        {
            try
            {
                // Get all Visual Inspections and wrap them into a binding list.
                VisualInspectionBindingList retList =
                    new VisualInspectionBindingList(_DataAccess.GetVisualInspections(
                        _NodeID));

                if (_inclIssues)
                {
                    // Get all Issues.
                    IssueBindingList issues = new IssueBindingList(
                        this._DataAccess.GetIssues());

                    // Assign to each Visual Inspection object the proper Issue
                    // object(s).
                    foreach (VisualInspection vi in retList)
                    {
                        // Each inspection gets its own new list holding only the issues whose
                        // VisualInspectionID matches. An inspection with no matching issues gets
                        // an empty list, not null.
                        vi.Issues = new IssueBindingList(
                            issues.Where(i => i.VisualInspectionID == vi.ID).ToList());
                    }
                }

                // Clears the dirty and deleted state left by building the list, so a later save
                // sees only edits the user makes after loading.
                retList.AcceptChanges();

                return retList;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "GetVisualInspections()");
            }
        }

        /// <summary>
        /// Saves a list of Visual Inspection objects to the database.
        /// </summary>
        /// <param name="_VisualInspections">Visual Inspection list with the
        /// objects to save.</param>
        /// <returns>True if the list was saved successfully to the database.</returns>
        public bool SaveVisualInspections(VisualInspectionBindingList _VisualInspections)
        {
            return (this.SaveVisualInspections(_VisualInspections, false));
        }

        /// <summary>
        /// Saves a list of Visual Inspection objects to the database.
        /// </summary>
        /// <param name="_VisualInspections">Visual Inspection list with the
        /// objects to save.</param>
        /// <param name="_DbInit">Flag indicating if the current operation was
        /// initiated as part of the DB initialization process. Defaults to false.</param>
        /// <returns>True if the list was saved successfully to the database.</returns>
        public bool SaveVisualInspections(VisualInspectionBindingList _VisualInspections,
            bool _DbInit)
        {
            // Records whether this call opened the transaction; only then does it commit or roll
            // back, so a caller that already opened one keeps control of it.
            bool lOperatesInOwnTran = false;
            IDbTransaction tran = null;

            // Taken before any save, because saving assigns IDs to new objects and may clear their
            // dirty state, after which the list could no longer report that changes existed.
            bool lHasChangesOrDeletes =
                _VisualInspections.HasChangesOrDeletes(false);

            try
            {
                // Check if this is its own transaction. If not, continue as part
                // if an existing one.

                if (Transaction.Current == null)
                {
                    lOperatesInOwnTran = true;
                    tran = this._DataAccess.BeginTransaction();
                }
                
                // Take care of any deleted Visual Inspection objects.
                if (!_DbInit)
                {
                    // Deletes come first and are skipped during database initialization, when the
                    // list is written out in full as new rows.
                    foreach (VisualInspection item in _VisualInspections.GetDeletedItems())
                    {
                        // Items without an ID were never stored, so they are only dropped from the
                        // list and no delete is issued.
                        if (item.ID.HasValue)
                            this._DataAccess.DeleteVisualInspection(item, tran);
                    }
                }

                // Now take care of new and updated Visual Inspection objects.
                // This will be the case for all objects when it's a DB
                // initialization.
                foreach (VisualInspection item in _VisualInspections)
                {
                    // During initialization every item is inserted whether or not it is dirty, and
                    // existing IDs are overwritten by the ones the insert returns.
                    if (_DbInit || item.IsDirty)
                    {
                        if (_DbInit || !item.ID.HasValue)
                            item.ID = this._DataAccess.InsertVisualInspection(item, tran);
                        else
                            this._DataAccess.UpdateVisualInspection(item, tran);
                    }

                    //Changes to related Issue objects.

                    if (!_DbInit)
                    {
                        // Bear in mind that if an issue is deleted and also related
                        // Visual Inspection cascades.
                        foreach (Issue lIssue in item.Issues.GetDeletedItems())
                        {
                            // Issue deletes are issued only for issues that hold an ID; issues
                            // that were never stored need no database action.
                            if (lIssue.ID.HasValue)
                                this._DataAccess.DeleteIssue(lIssue, tran);
                        }
                    }

                    //New and updated Issues.
                    foreach (Issue lIssue in item.Issues)
                    {
                        if (_DbInit || lIssue.IsDirty)
                        {
                            if (_DbInit || !lIssue.ID.HasValue)
                            {
                                // The parent ID is set only now because a new inspection gets its
                                // ID from the insert a few lines above; an issue saved before that
                                // would carry a null or stale parent.
                                lIssue.VisualInspectionID = item.ID;
                                lIssue.ID = this._DataAccess.InsertIssue(lIssue, tran);
                            }
                            else
                                this._DataAccess.UpdateIssue(lIssue, tran);
                        }
                    }
                }

                // Commit transaction if we started one.
                if (lOperatesInOwnTran)
                    this._DataAccess.CommitTransaction();

                // Set only after a successful save. An exception leaves the previous value in
                // place. Unlike the node and response saves, this method never calls
                // AcceptChanges, so dirty and deleted state stays on the list.
                this._SurveyRefreshNeeded = lHasChangesOrDeletes;

                return true;
            }
            catch (Exception ex)
            {
                // Rollback everything if we started a transaction.
                if (lOperatesInOwnTran)
                    this._DataAccess.RollBackTransaction();

                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "SaveVisualInspections()");
            }
        }

        /// <summary>
        /// Loads the Visual Inspection node assignments for one tree node, optionally together with
        /// its child nodes, wrapped in a binding list.
        /// </summary>
        public VisualInspectionNodeBindingList GetVisualInspectionNodes(int _treeNodeID, bool _InclChildNodes)
        {
            try
            {
                VisualInspectionNodeBindingList retList =
                    new VisualInspectionNodeBindingList(this._DataAccess.GetVisualInspectionNodes(
                        _treeNodeID, _InclChildNodes));

                return retList;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "GetVisualInspectionNodes()");
            }
        }

        /// <summary>
        /// Saves the Visual Inspection configuration for UAP Tree nodes.
        /// Note: new Visual Inspection Nodes must have their Tree Node IDs set
        /// accordingly.
        /// </summary>
        /// <param name="_VisualInspectionNodes">List of Visual Inspection Nodes.</param>
        /// <param name="_Tran">Transaction to save in, or null.</param>
        /// <returns>Flag indicating whether the data was saved successfully.</returns>
        public bool SaveVisualInspectionNodes(VisualInspectionNodeBindingList _VisualInspectionNodes,
            IDbTransaction _Tran)
        {
            return (this.SaveVisualInspectionNodes(_VisualInspectionNodes, _Tran,
                null, false));
        }

        /// <summary>
        /// Saves the Visual Inspection configuration for UAP Tree nodes.
        /// </summary>
        /// <param name="_VisualInspectionNodes">List of Visual Inspection Nodes.</param>
        /// <param name="_Tran">Transaction to save in, or null.</param>
        /// <param name="_NodeID">UAP Tree node ID that all Visual Inspection
        /// Node records point to (if not null)</param>
        /// <returns>Flag indicating whether the data was saved successfully.</returns>
        public bool SaveVisualInspectionNodes(VisualInspectionNodeBindingList _VisualInspectionNodes,
            IDbTransaction _Tran, int? _NodeID)
        {
            return (this.SaveVisualInspectionNodes(_VisualInspectionNodes, _Tran,
                _NodeID, false));
        }

        /// <summary>
        /// Saves the Visual Inspection configuration for UAP Tree nodes.
        /// </summary>
        /// <param name="_VisualInspectionNodes">List of Visual Inspection Nodes.</param>
        /// <param name="_Tran">Transaction to save in, or null.</param>
        /// <param name="_DbInit">Flag indicating whether it's part of the database
        /// initialization.</param>
        /// <returns>Flag indicating whether the data was saved successfully.</returns>
        public bool SaveVisualInspectionNodes(VisualInspectionNodeBindingList _VisualInspectionNodes,
            IDbTransaction _Tran, bool _DbInit)
        {
            return (this.SaveVisualInspectionNodes(_VisualInspectionNodes, _Tran,
                null, _DbInit));
        }

        /// <summary>
        /// Saves the Visual Inspection configuration for UAP Tree nodes.
        /// </summary>
        /// <param name="_VisualInspectionNodes">List of Visual Inspection Nodes.</param>
        /// <param name="_Tran">Transaction to save in, or null.</param>
        /// <param name="_NodeID">UAP Tree node ID that all Visual Inspection
        /// Node records point to (if not null)</param>
        /// <param name="_DbInit">Flag indicating whether it's part of the database
        /// initialization.</param>
        /// <returns>Flag indicating whether the data was saved successfully.</returns>
        private bool SaveVisualInspectionNodes(VisualInspectionNodeBindingList _VisualInspectionNodes,
            IDbTransaction _Tran, int? _NodeID, bool _DbInit)
        {
            // Same rule as the other save methods. A transaction is begun here only when the
            // caller passed none and no ambient scope exists.
            bool lOperatesInOwnTran = false;

            try
            {
                if (_Tran == null && Transaction.Current == null)
                {
                    lOperatesInOwnTran = true;
                    _Tran = this._DataAccess.BeginTransaction();
                }

                if (!_DbInit)
                {
                    foreach (VisualInspectionNode vin in
                        _VisualInspectionNodes.GetDeletedItems())
                    {
                        // Unsaved nodes have no row to delete. The true argument is passed through
                        // to the data access layer unchanged.
                        if (vin.ID != null)
                            this._DataAccess.DeleteVisualInspectionNode(vin, true, _Tran);
                    }
                }

                foreach (VisualInspectionNode vin in _VisualInspectionNodes)
                {
                    // When a node ID is given it overrides NodeID on every item, including items
                    // that are not dirty. It reaches the database only for items that are then
                    // inserted or updated.
                    if (_NodeID != null)
                        vin.NodeID = _NodeID;

                    if (_DbInit || vin.IsDirty)
                    {
                        if (_DbInit || vin.ID == null)
                            vin.ID = this._DataAccess.InsertVisualInspectionNode(vin, _Tran);
                        else
                            this._DataAccess.UpdateVisualInspectionNode(vin, _Tran);
                    }
                }

                // AcceptChanges runs only for a transaction opened here. Under a caller's
                // transaction the list keeps its dirty state, so that transaction can still roll
                // back and the caller decides when to accept.
                if (lOperatesInOwnTran)
                {
                    this._DataAccess.CommitTransaction();
                    _VisualInspectionNodes.AcceptChanges();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Rollback everything if we started a transaction.
                if (lOperatesInOwnTran)
                    this._DataAccess.RollBackTransaction();

                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "SaveVisualInspectionNodes()");
            }
        }
        #endregion

        #region Public Methods: Visual Inspection Responses

        /// <summary>
        /// Retrieves all Visual Inspection Responses without path information.
        /// </summary>
        /// <returns>A <c>VisualInspectionResponseBindingList</c> with the
        /// Visual Inspection Responses.</returns>
        public VisualInspectionResponseBindingList GetVisualInspectionResponsesWithoutPathInfo()
        {
            try
            {
                VisualInspectionResponseBindingList retList =
                    new VisualInspectionResponseBindingList(this._DataAccess.GetVisualInspectionResponsesWithoutPathInfo());

                return retList;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "GetVisualInspectionResponsesWithoutPathInfo()");
            }
        }

        /// <summary>
        /// Retrieves the Visual Inspection responses for the specified ETI node ID.
        /// </summary>
        /// <param name="_NodeID">ETI node ID.</param>
        /// <param name="_From"><c>DateTime</c> optionally limiting the range of responses.</param>
        /// <param name="_Until"><c>DateTime</c> optionally limiting the range of responses.</param>
        /// <returns>A <c>VisualInspectionResponseBindingList</c> with the Visual Inspection Responses.</returns>
        public VisualInspectionResponseBindingList GetVisualInspectionResponses(int _NodeID, DateTime? _From, DateTime? _Until)
        {
            try
            {
                VisualInspectionResponseBindingList retList =
                    new VisualInspectionResponseBindingList(this._DataAccess.GetVisualInspectionResponses(
                        _NodeID, true, _From, _Until));

                return retList;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "GetVisualInspectionResponsesWithoutPathInfo()");
            }
        }

        /// <summary>
        /// Retrieves the Visual Inspection responses for the specified ETI node ID.
        /// </summary>
        /// <param name="_NodeID">ETI node ID.</param>
        /// <returns>A <c>VisualInspectionResponseBindingList</c> with the Visual Inspection Responses.</returns>
        public VisualInspectionResponseBindingList GetVisualInspectionResponses(int _NodeID)
        {
            return this.GetVisualInspectionResponses(_NodeID, null, null);
        }

        /// <summary>
        /// Retrieves the pending Visual Inspection responses for the specified ETI node ID.
        /// </summary>
        /// <param name="_NodeID">ETI node ID.</param>
        /// <returns>A <c>VisualInspectionResponseBindingList</c> with the
        /// pending Visual Inspection Responses.</returns>
        public VisualInspectionResponseBindingList GetPendingVisualInspectionResponses(int _NodeID)
        {
            VisualInspectionResponseBindingList lVisualInspectionResponseBL;

            List<VisualInspectionResponse> lVisualInspections =
                this._DataAccess.GetVisualInspectionResponses(_NodeID, true,
                null, null);

            // Filter only those responses with a "pending" activity level, i.e.
            // 0 or "overdue".
            lVisualInspectionResponseBL = new VisualInspectionResponseBindingList(
                lVisualInspections.Where(r => r.ActivityLevel == 0 ||
                    r.ActivityLevel == ResponseActivityLevel.Overdue).ToList());

            return lVisualInspectionResponseBL;
        }

        /// <summary>
        /// Retrieves the Visual Inspection responses (with all of the associated data)
        /// for the specified ETI node ID.
        /// </summary>
        /// <param name="_NodeID">ETI node ID.</param>
        /// <returns>A <c>VisualInspectionResponsesTreeView</c> with the Visual Inspection Responses hierarchy.</returns>
        public VisualInspectionResponsesTreeView GetVisualInspectionResponsesTreeView(int _NodeID)
        {
            try
            {
                VisualInspectionResponsesTreeView retTreeView =
                    new VisualInspectionResponsesTreeView(_DataAccess.GetVisualInspectionResponses(_NodeID, true,
                        null, null));

                return retTreeView;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "GetVisualInspectionResponseTreeView()");
            }
        }

        /// <summary>
        /// Saves a single Visual Inspection response.
        /// </summary>
        /// <param name="_VisualInspectionResponse">Visual Inspection Response to save.</param>
        /// <returns>Flag indicating whether the data was saved successfully.</returns>
        public bool SaveVisualInspectionResponse(VisualInspectionResponse _VisualInspectionResponse)
        {
            IDbTransaction tran = null;

            try
            {
                // Always opens its own transaction, even when a caller's or an ambient one exists.
                tran = this._DataAccess.BeginTransaction();

                // For Visual Inspection Responses, we'll only save them if they
                // don't exist yet in the database, not update them.
                if (_VisualInspectionResponse.ID == null)
                    _VisualInspectionResponse.ID = this._DataAccess.InsertVisualInspectionResponse(
                        _VisualInspectionResponse, tran);

                this._DataAccess.CommitTransaction();
                
                // Set TreeRefresh flag.
                this.TreeRefreshNeeded = true;

                return true;
            }
            catch (Exception ex)
            {
                // Rolls back unconditionally, including when the exception was thrown by
                // BeginTransaction itself.
                this._DataAccess.RollBackTransaction();

                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "SaveVisualInspectionResponse()");
            }
        }

        /// <summary>
        /// Imports the response data contained in a <c>VisualInspectionResponseBindingList</c>. This
        /// list should contain data from a valid Visual Inspection Response data package in XML format.
        /// </summary>
        /// <param name="_VisualInspectionResponses">Visual Inspection Responses to import.</param>
        /// <returns>Number of responses successfully imported.</returns>
        public int ImportVisualInspectionResponses(VisualInspectionResponseBindingList _VisualInspectionResponses)
        {
            int retValue = 0;

            try
            {
                // Uses whatever transaction the database currently has open, which may be null.
                // This method neither begins, commits nor rolls back.
                IDbTransaction tran = this._DataAccess.p_Database.CurrentTransaction;

                foreach (VisualInspectionResponse vir in _VisualInspectionResponses)
                {
                    // Duplicate responses are skipped and not counted. For example, importing 5
                    // responses of which 2 are already stored inserts 3 and returns 3.
                    if (!this._DataAccess.IsResponseAlreadyImported(vir))
                    {
                        vir.ID = this._DataAccess.InsertVisualInspectionResponse(vir, tran);
                        // The count covers only completed inserts. If an insert throws, the count
                        // is lost and no rollback happens here, so earlier inserts depend on the
                        // caller's transaction.
                        retValue++;
                    }
                }

                return retValue;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "ImportVisualInspectionResponses()");
            }
        }
        /// <summary>
        /// Saves the Visual Inspection responses (as a Tree View).
        /// </summary>
        /// <param name="_VisualInspectionResponsesTreeView">Visual Inspection Responses Tree View to save.</param>
        /// <returns>Flag indicating whether the data was saved successfully.</returns>
        public bool SaveVisualInspectionResponsesTreeView(VisualInspectionResponsesTreeView _VisualInspectionResponsesTreeView)
        {
            return this.SaveVisualInspectionResponsesTreeView(_VisualInspectionResponsesTreeView, null);
        }

        /// <summary>
        /// Saves the Visual Inspection responses (as a Tree View).
        /// </summary>
        /// <param name="_VisualInspectionResponsesTreeView">Visual Inspection Responses Tree View to save.</param>
        /// <param name="_Tran">Transaction to save in, or null.</param>
        /// <returns>Flag indicating whether the data was saved successfully.</returns>
        public bool SaveVisualInspectionResponsesTreeView(VisualInspectionResponsesTreeView _VisualInspectionResponsesTreeView,
            IDbTransaction _Tran)
        {
            bool lOperatesInOwnTran = false;

            try
            {
                if (_Tran == null && Transaction.Current == null)
                {
                    lOperatesInOwnTran = true;
                    _Tran = this._DataAccess.BeginTransaction();
                }

                foreach (VisualInspectionResponsesTreeViewItem virItem in _VisualInspectionResponsesTreeView)
                {
                    // Deletes are processed before inserts and updates within each tree item.
                    // Unlike the other save methods there is no database initialization flag, so
                    // deletes always apply.
                    foreach (VisualInspectionResponse vir in virItem.Responses.GetDeletedItems())
                    {
                        if (vir.ID != null)
                            this._DataAccess.DeleteVisualInspectionResponse(vir, _Tran);
                    }

                    foreach (VisualInspectionResponse vir in virItem.Responses)
                    {
                        // Only dirty responses are written. A new response that is not marked
                        // dirty is never inserted.
                        if (vir.IsDirty)
                        {
                            if (vir.ID == null)
                                vir.ID = this._DataAccess.InsertVisualInspectionResponse(vir, _Tran);
                            else
                                this._DataAccess.UpdateVisualInspectionResponse(vir, _Tran);
                        }
                    }
                }

                if (lOperatesInOwnTran)
                {
                    this._DataAccess.CommitTransaction();
                    // Called only when this method owns the transaction, so a caller's transaction
                    // can still roll back without the tree view losing its pending changes.
                    _VisualInspectionResponsesTreeView.AcceptChanges(true);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (lOperatesInOwnTran)
                    this._DataAccess.RollBackTransaction();

                throw new SDTException(ex.Message, "VisualInspectionBusinessLogic",
                    "SaveVisualInspectionResponsesTreeView()");
            }
        }
        #endregion
    }
}
