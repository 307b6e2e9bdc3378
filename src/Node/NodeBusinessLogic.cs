/*
 * Business logic for the measurement tree of databases, tree nodes and categories. It validates
 * nodes and saves them through NodeDataAccess, keeps the shared static node cache (TreeNodes)
 * loaded, and derives alarm levels, alarm views, paths and to-do lists from that cache. Save and
 * update methods set _CurrentMode and then run ValidateNodeData. That method may show message
 * boxes, clean tree-node names and delete survey-list items before anything is written.
 * LoadDefaultDatabase sets the current and rescue database IDs in BLShared and rebuilds the cache,
 * and the reload, restore and delete paths all end in it. Alarm evaluation reads category views
 * from the cache and values from MeasurementBusinessLogic, checks safe, absolute and relative
 * modes, and RefreshParentAlarm carries the highest child level up the tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Windows;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Data.SqlClient;
using System.Globalization;

using UltraWave_Suite.Persistency.Model;
using UltraWave_Suite.Persistency.Model.Filters;
using UltraWave_Suite.Persistency.DAL;

using UltraWave_Suite.Alarm;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.Grease;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SurveyList;
using UltraWave_Suite.SurveyList.SDT170Log;
using UltraWave_Suite.SystemConfig;
using UltraWave_Suite.SystemImage;
using UltraWave_Suite.Views.Node;
using UltraWave_Suite.Views.TreeView;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Views.Alarm;


namespace UltraWave_Suite.Node
{
    public partial class NodeBusinessLogic
    {

        /// <summary>
        /// Mode that ValidateNodeData passes to NodeNameExsits when it checks for a name clash.
        /// Every public save, update and delete path sets it before validating. A new caller that
        /// skips this inherits whatever mode the previous call on this instance left behind.
        /// </summary>
        private BLShared.UIModes _CurrentMode;

        /// <summary>
        /// Localized dialog texts for node operations, looked up by key with
        /// BLShared.CurrentUICulture.
        /// </summary>
        System.Resources.ResourceManager _ResManager = new System.Resources.ResourceManager("UltraWave_Suite.Node.NodeStrings",
                                                         System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Alarm resource strings. GetAlarmAbsoluteViews uses each alarm level's LevelName as the
        /// key here to get its display name.
        /// </summary>
        System.Resources.ResourceManager _ResManagerAlarmStrings = new System.Resources.ResourceManager("UltraWave_Suite.Alarm.AlarmStrings",
                                                         System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Each instance owns one data-access object. The static members create their own
        /// NodeDataAccess where they need one, or go through the static cache properties.
        /// </summary>
        NodeDataAccess _DataAccess = new NodeDataAccess();

        /// <summary>
        /// Set to true once ValidateNodeData or a similar path has deleted survey-list items.
        /// Nothing in this class resets it, so it stays true for the rest of this instance's life.
        /// </summary>
        private bool _SurveyRefersh = false;

        public NodeBusinessLogic()
        {
            // New instances start in NewEntry mode, so a validation that runs before any
            // mode-setting call treats the node as new.
            _CurrentMode = BLShared.UIModes.NewEntry;
        }

        /// <summary>
        /// Creates the node tables and other database objects through the data layer. Returns true
        /// on success; any failure is rethrown to the caller instead of being turned into false.
        /// </summary>
        public bool InitializeNode()
        {
            try
            {
                _DataAccess.CreateDatabaseObjects();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Shared by all instances. While it is false, LoadDefaultDatabase looks the rescue
        /// database up by name on every load. While it is true, the lookup runs only after the
        /// schema has changed, and the flag is then cleared.
        /// </summary>
        public static bool IsRescueDBLoaded = false;

        /// <summary>
        /// Lets a caller learn after a save or update whether survey-list items were removed, so
        /// that dependent survey views can be reloaded.
        /// </summary>
        public bool SurveyRefershNeeded
        {
            get
            {
                return _SurveyRefersh;
            }
        }

        /// <summary>
        /// Cleans the names of every tree node in every database and writes back only the nodes
        /// that changed. For each database it fetches the node IDs, loads those nodes as TreeNode
        /// objects and runs ValidateTreeNodeName on each. A node that comes back changed is updated
        /// inside the database's current transaction. Any failure is wrapped in SDTException with
        /// this class and method named.
        /// </summary>
        private static void Validate_TreeNode_Names_2009Sept16()
        {
            try
            {
                NodeDataAccess dataAccess = new NodeDataAccess();

                List<DatabaseNode> dbList = dataAccess.GetDatabases(false);  // do not need to retrieve icons for updating tree node names

                for (int i = 0; i < dbList.Count; i++)
                {
                    // Each database's subtree is handled on its own. The IDs come back as strings,
                    // which GetTreeNodes takes as an array.
                    List<string> nodeIDs = dataAccess.GetNodeIDs(Convert.ToInt32(dbList[i].NodeID));

                    List<TreeNode> nodes = dataAccess.GetTreeNodes(nodeIDs.ToArray());

                    for (int j = 0; j < nodes.Count; j++)
                    {
                        // ValidateTreeNodeName rewrites NodeName and NodeName170 in place and
                        // returns true only when a character was dropped or changed case, so
                        // unchanged nodes cause no database write.
                        if (ValidateTreeNodeName(nodes[j]))
                        {
                            dataAccess.UpdateTreeNode(nodes[j], DAShared.GetDatabase().CurrentTransaction, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "Validate_TreeNode_Names_2009Sept16()");
            }
        }

        /// <summary>
        /// Applies one upgrade step. The tree-node name step is handled here because it needs
        /// ValidateTreeNodeName from this class; it always reports true unless it throws.
        /// </summary>
        public static bool VersionUpdate(BLShared.UASVersions CurrentVersion)
        {
            try
            {
                if (CurrentVersion == Base_Classes.BLShared.UASVersions.Validate_TreeNode_Names_2009Sept16)
                {
                    Validate_TreeNode_Names_2009Sept16();
                    return true;
                }

                // Every other step goes to the data layer, and its result is passed straight back.
                NodeDataAccess dataAccess = new NodeDataAccess();

                return dataAccess.VersionUpdate(CurrentVersion);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "public static bool VersionUpdate(Base_Classes.BLShared.UASVersions CurrentVersion)");
            }
        }

        /// <summary>
        /// Name-clash check in the given mode, spelled as the data-layer method is. The overload
        /// below also passes a target node ID to the data layer.
        /// </summary>
        public bool IsNodeNameExsits(NodeBase node, BLShared.UIModes mode)
        {
            return _DataAccess.NodeNameExsits(node, mode);
        }
        public bool IsNodeNameExists(NodeBase node, int targetNodeId, BLShared.UIModes mode)
        {
            return _DataAccess.NodeNameExists(node, targetNodeId, mode);
        }
        /// <summary>
        /// Runs the checks that every save and update goes through, and may show dialogs. The rules
        /// form an if/else chain. An empty name is rejected first. A name clash under _CurrentMode
        /// rejects any node that is not a category. A tree node that passes has its names cleaned
        /// in place. A category is rejected when another category with the same sensor SoftID
        /// already sits under its parent. Tree nodes that are still valid then face the survey-list
        /// check below. Returns false on any rejection or when the user declines.
        /// </summary>
        private bool ValidateNodeData(NodeBase CurrentNode)
        {
            bool isValidated = true;

            // Null and the empty string both count as missing. A name made only of spaces passes
            // this check.
            if (CurrentNode.NodeName == null || CurrentNode.NodeName == string.Empty)
            {
                MessageBox.Show(CurrentNode.TreeNodeType + _ResManager.GetString("String45", BLShared.CurrentUICulture),
                                _ResManager.GetString("String46", BLShared.CurrentUICulture),
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Exclamation);
                isValidated = false;
            }
            else if (CurrentNode.TreeNodeType != TreeNodeTypes.Category && _DataAccess.NodeNameExsits(CurrentNode, _CurrentMode))
            {
                MessageBox.Show(CurrentNode.TreeNodeType.ToString() + _ResManager.GetString("String47", BLShared.CurrentUICulture),
                                _ResManager.GetString("String48", BLShared.CurrentUICulture),
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Exclamation);
                isValidated = false;
            }
            else if (CurrentNode.TreeNodeType == TreeNodeTypes.TreeNode)
            {
                // Only the side effect counts here: NodeName and NodeName170 are rewritten before
                // the node is saved. NodeName170 must be non-null, because ValidateTreeNodeName
                // reads it with ToCharArray.
                ValidateTreeNodeName(CurrentNode as TreeNode);
            }
            else if (CurrentNode.TreeNodeType == TreeNodeTypes.Category)
            {
                // A node typed Category that is not a MeasurementNode skips the sensor check and
                // stays valid.
                MeasurementNode Category = CurrentNode as MeasurementNode;

                if (Category != null)
                {
                    // Looks for an existing category under the same parent with the same sensor
                    // SoftID. ParentID, CategoryDetail and its sensor must all be set, or this
                    // line throws.
                    int? CategoryID = _DataAccess.IsCategoryExists(Category.ParentID.Value, Category.CategoryDetail.CategorySensor.SoftID);

                    // A match on the node's own ID means this is an update of that category, not a
                    // duplicate. Example: editing category 42 gets 42 back and passes. Creating a
                    // new one, whose NodeID is null, while 42 exists fails.
                    if (CategoryID.HasValue && (CategoryID != Category.NodeID))
                    {
                        MessageBox.Show(_ResManager.GetString("String49", BLShared.CurrentUICulture),
                                        _ResManager.GetString("String50", BLShared.CurrentUICulture),
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Exclamation);
                        isValidated = false;
                    }
                }
            }

            // Only tree nodes that passed every check above reach this point. Survey-list items
            // are looked up by the ID of the node's parent.
            if (CurrentNode.TreeNodeType == TreeNodeTypes.TreeNode && isValidated)
            {
                List<string> parentNodeIDs = new List<string>();
                // ToString on a null int? gives an empty string, so a tree node with no parent ID
                // is looked up under an empty ID.
                parentNodeIDs.Add(CurrentNode.ParentID.ToString());

                // A survey-list business object of the one list type this class uses is created
                // for each validation.
                SurveyListBusinessLogic survey = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170);

                List<SurveyListItem> itemList = survey.RetrieveSurveyListsItemsByNodeIDs(parentNodeIDs);

                if (itemList.Count > 0)
                {
                    // If the parent appears in any survey list, the user must agree before the
                    // structure changes. The resource text stores line breaks as a literal
                    // backslash-n, and Replace turns them into real newlines.
                    if (MessageBox.Show(_ResManager.GetString("String51", BLShared.CurrentUICulture).Replace("\\n", "\n"),
                         _ResManager.GetString("String52", BLShared.CurrentUICulture),
                         MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                        == System.Windows.Forms.DialogResult.No)
                    {
                        // Declining stops the save and leaves the survey lists as they are.
                        isValidated = false;
                    }
                    else
                    {
                        // Collects the IDs of all matching items and deletes them in one call.
                        // SurveyListItemID must be set on each item.
                        List<int> itemIDList = new List<int>();

                        for (int i = 0; i < itemList.Count; i++)
                        {
                            itemIDList.Add(itemList[i].SurveyListItemID.Value);
                        }

                        // The save goes ahead only if the delete succeeds, and only then is the
                        // refresh flag raised.
                        isValidated = survey.DeleteSurveyListItem(itemIDList);

                        if (isValidated)
                        {
                            _SurveyRefersh = true;
                        }
                    }
                }
            }
            return isValidated;
        }
        
        /// <summary>
        /// The shared node cache owned by NodeDataAccess, keyed by integer node ID, with view
        /// objects such as CategoryView and TreeNodeView as values. The static lookups below index
        /// it directly; the Hashtable indexer gives null for an ID that is not present.
        /// </summary>
        public static Hashtable TreeNodes
        {
            get
            {
                return NodeDataAccess.TreeNodes;
            }
        }

        /// <summary>
        /// The flag lives in NodeDataAccess; this property only forwards reads and writes.
        /// </summary>
        public static bool TreeNodeListChanged
        {
            get
            {
                return NodeDataAccess.TreeNodeListChanged;
            }
            set
            {
                NodeDataAccess.TreeNodeListChanged = value;
            }
        }

        /// <summary>
        /// List held by NodeDataAccess. RetrieveCategories with no arguments returns the same list.
        /// </summary>
        public static List<CategoryView> CategoryViews
        {
            get
            {
                return NodeDataAccess.CategoryViews;
            }
        }

        /// <summary>
        /// Chooses the current and rescue database IDs and rebuilds the node cache for the current
        /// one. In trial mode the demo database, found by name, becomes current; otherwise the
        /// stored default ID is used. The rescue ID is then refreshed according to IsRescueDBLoaded
        /// and initialSchema. Callers pass the schema they saw before their own work began, so a
        /// schema switch in between makes the rescue lookup run again. Failures are wrapped in
        /// SDTException.
        /// </summary>
        public void LoadDefaultDatabase(string initialSchema)
        {
            try
            {
                if (BLShared.IsTrialMode)
                {
                    DatabaseNode DemoDatabase = _DataAccess.GetDatabase(BLShared.DemoDatabaseName);
                    // If no demo database exists, CurrentDatabaseID keeps whatever value it
                    // already had.
                    if (DemoDatabase != null)
                    {
                        BLShared.CurrentDatabaseID = DemoDatabase.NodeID;
                    }

                    if (!IsRescueDBLoaded)
                    {
                        // The ID is cleared first, so a missing rescue database leaves
                        // RescueDatabaseID null rather than an ID from an earlier load.
                        BLShared.RescueDatabaseID = null;
                        DatabaseNode RescueDatabase = _DataAccess.GetDatabase(BLShared.RescueDatabaseName);
                        if (RescueDatabase != null)
                        {
                            BLShared.RescueDatabaseID = RescueDatabase.NodeID;
                        }
                    }
                    else if (initialSchema != null && initialSchema != DAShared.ConnectionSettings.Schema)
                    {
                        // The schema changed after the caller started. The flag is cleared so
                        // later loads look the rescue database up again, and the ID is fetched for
                        // the new schema. A null initialSchema never reaches this branch.
                        IsRescueDBLoaded = false;
                        BLShared.RescueDatabaseID = null;
                        DatabaseNode RescueDatabase = _DataAccess.GetDatabase(BLShared.RescueDatabaseName);
                        if (RescueDatabase != null)
                        {
                            BLShared.RescueDatabaseID = RescueDatabase.NodeID;
                        }
                    }
                }
                else
                {
                    // Outside trial mode the current database comes from the stored default. The
                    // rescue handling below repeats the trial-mode rules exactly.
                    BLShared.CurrentDatabaseID = _DataAccess.GetDefaultDatabaseID();

                    if (!IsRescueDBLoaded)
                    {
                        BLShared.RescueDatabaseID = null;
                        DatabaseNode RescueDatabase = _DataAccess.GetDatabase(BLShared.RescueDatabaseName);
                        if (RescueDatabase != null)
                        {
                            BLShared.RescueDatabaseID = RescueDatabase.NodeID;
                        }
                    }
                    else if (initialSchema != null && initialSchema != DAShared.ConnectionSettings.Schema)
                    {
                        IsRescueDBLoaded = false;
                        BLShared.RescueDatabaseID = null;
                        DatabaseNode RescueDatabase = _DataAccess.GetDatabase(BLShared.RescueDatabaseName);
                        if (RescueDatabase != null)
                        {
                            BLShared.RescueDatabaseID = RescueDatabase.NodeID;
                        }
                    }
                }

                // Only the cache rebuild is timed. The elapsed seconds are logged at Verbose
                // level, so a rebuild that takes two and a half seconds logs 2.5 sec.
                DateTime TimeBeforeProcess = DateTime.Now;

                // Rebuilds the shared TreeNodes cache from the current database, so every static
                // lookup in this class reflects that database afterwards.
                _DataAccess.CreateNodeList(BLShared.CurrentDatabaseID);

                Double SecondsTaken = DateTime.Now.Subtract(TimeBeforeProcess).TotalSeconds;

                Log.Instance.LogMsg("Time spent to CreateNodeList(BLShared.CurrentDatabaseID): " + SecondsTaken + " sec", Log.Level.Verbose);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "LoadDefaultDatabase()");
            }
        }

        /// <summary>
        /// Loads the whole subtree under NodeID from the database and adds it to the shared
        /// TreeNodes cache. This refreshes one branch without rebuilding the whole cache.
        /// </summary>
        public void FillNodeList(int NodeID)
        {
            NodeBase _Node = _DataAccess.GetEntireNode(NodeID);
            _DataAccess.FillNodeList(_Node, TreeNodes);
        }

        /// <summary>
        /// Creates a top-level database node with order 0 and an empty NodeName170. The &amp;&amp;
        /// short-circuits, so nothing is written unless validation passes. False means either a
        /// rejected name or a failed save.
        /// </summary>
        public bool SaveDatabase(string DatabaseName, SysImage DatabaseIcon)
        {
            _CurrentMode = BLShared.UIModes.NewEntry;

            DatabaseNode DBNode = new DatabaseNode();
            DBNode.NodeName = DatabaseName;
            DBNode.NodeOrder = 0;
            DBNode.NodeName170 = string.Empty;
            DBNode.DatabaseIcon = DatabaseIcon;

            return ValidateNodeData(DBNode) && _DataAccess.SaveDatabase(DBNode);
        }
        /// <summary>
        /// Saves a whole database tree through the data layer without validating it first.
        /// </summary>
        public bool SaveEntireDatabase(DatabaseNode CurrentDatabase)
        {
            return _DataAccess.SaveEntireNode(CurrentDatabase);
        }

        /// <summary>
        /// Resets the data layer's NodeCounter to 0 before the save, so counting starts from zero.
        /// CatCount is passed by reference and comes back as the data layer leaves it.
        /// </summary>
        public bool SaveEntireDatabase(DatabaseNode CurrentDatabase, bool SaveWithIcons, bool PreserveID, ref int CatCount)
        {
            _DataAccess.NodeCounter = 0;
            return _DataAccess.SaveEntireNode(CurrentDatabase, SaveWithIcons, PreserveID, ref CatCount);
        }

        /// <summary>
        /// Same as SaveDatabase but returns the stored node, or null when validation fails.
        /// NodeOrder is not assigned on this path.
        /// </summary>
        public DatabaseNode SaveAndRetrieveDatabase(string DatabaseName, SysImage DatabaseIcon)
        {
            _CurrentMode = BLShared.UIModes.NewEntry;

            DatabaseNode DBNode = new DatabaseNode();
            DBNode.NodeName = DatabaseName;
            DBNode.NodeName170 = string.Empty;
            DBNode.DatabaseIcon = DatabaseIcon;

            if (ValidateNodeData(DBNode))
            {
                return _DataAccess.SaveAndGetDatabase(DBNode);
            }

            return null;
        }

        /// <summary>
        /// Reloads the current database into the cache. The schema passed on is read just before
        /// the call. It always returns true; errors come back as SDTException.
        /// </summary>
        public bool ReloadDefaultDatabase(bool IncludeMeasurements)
        {
            try
            {
                // Measurement views are reset only when the caller asks, and before the cache is
                // rebuilt.
                if(IncludeMeasurements)
                {
                    MeasurementBusinessLogic.ResetMeasurementViews();
                }

                string initialSchema = DAShared.ConnectionSettings.Schema;

                LoadDefaultDatabase(initialSchema);

                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "ReloadDefaultDatabase(bool IncludeMeasurements)");
            }
        }

        /// <summary>
        /// Stores DatabaseID as the default. Only if that succeeds are the measurement views reset
        /// and the database reloaded. Returns false, with no reload, when the data layer refuses.
        /// </summary>
        public bool SetDefaultDatabase(int DatabaseID, string initialSchema)
        {
            try
            {
                bool isDefaultSet = false;

                if (_DataAccess.SetDefaultDatabaseID(DatabaseID) )
                {
                    MeasurementBusinessLogic.ResetMeasurementViews();

                    LoadDefaultDatabase(initialSchema);

                    isDefaultSet = true;
                }

                return isDefaultSet;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "SetDefaultDatabase(int DatabaseID)");
            }
        }

        /// <summary>
        /// Renames a database and replaces its icon. The node is fetched from the persistence
        /// facade by its guid. The new values are written onto that instance before
        /// ValidateNodeData runs, because validation reads the name from the node. Returns false
        /// when no node matches the guid, validation fails or the update fails.
        /// </summary>
        public bool UpdateDatabase(Guid uid, int DatabaseID, string DatabaseName, SysImage DatabaseIcon)
        {
            bool isSuccess = false;

            _CurrentMode = BLShared.UIModes.EditEntry;
            // Lookup by guid and the class name DatabaseNode.className; the cast assumes the
            // facade returns a DatabaseNode or null.
            DatabaseNode Database = (DatabaseNode) PersistenceFacade.GetInstance.Get(uid, DatabaseNode.className);
            
            if (Database != null)
            {
                Database.NodeName = DatabaseName;
                Database.NodeName170 = string.Empty;
                Database.DatabaseIcon = DatabaseIcon;
                
                if (ValidateNodeData(Database))
                {
                    if (_DataAccess.UpdateDatabase(Database))
                    {
                        isSuccess = true;
                    }
                }
            }
            
            return isSuccess;
        }

        /// <summary>
        /// ID of the tree's root parent as the data layer reports it.
        /// </summary>
        public int RootParentID()
        {
            return _DataAccess.GetRootParentID();
        }

        /// <summary>
        /// Sets DeleteEntry mode and deletes the node through the data layer. No confirmation is
        /// asked here; DeleteDatabase and DeleteTreeNode ask before they call it.
        /// </summary>
        public bool DeleteNode(int NodeID)
        {
            bool isDelSuccess = false;
            _CurrentMode = BLShared.UIModes.DeleteEntry;

            if (_DataAccess.DeleteNode(NodeID))
            {
                isDelSuccess = true;
            }

            return isDelSuccess;

        }

        /// <summary>
        /// Asks for confirmation, then deletes the database node. If it was the current database,
        /// the stored default setting is cleared, settings are reloaded, CurrentDatabaseID is set
        /// to null and the default database is reloaded. Returns true only when the user agreed and
        /// the delete succeeded.
        /// </summary>
        public bool DeleteDatabase(int DatabaseID)
        {
            bool isDelSuccess = false;

            if ( MessageBox.Show(_ResManager.GetString("String53", BLShared.CurrentUICulture),
                _ResManager.GetString("String54", BLShared.CurrentUICulture),
                MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                == System.Windows.Forms.DialogResult.Yes)
            {
                if (DeleteNode(DatabaseID))
                {
                    // HasValue is checked first, so Convert.ToInt32 always sees a value here.
                    // Deleting any database other than the current one skips the reset.
                    if (BLShared.CurrentDatabaseID.HasValue && DatabaseID == Convert.ToInt32(BLShared.CurrentDatabaseID))
                    {
                        SysConfigBusinessLogic bl_SysConfig = new SysConfigBusinessLogic();
                        // The default-database setting is overwritten with an empty value.
                        // ReloadDefaultSettings then picks up the cleared setting before the
                        // reload below.
                        SysConfig sysConfig = new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings,
                                           SysConfigBusinessLogic.DefaultSettings.DatabaseID, string.Empty);

                        bl_SysConfig.UpdateSystemSetting(sysConfig);

                        bl_SysConfig.ReloadDefaultSettings();

                        // The ID is nulled before LoadDefaultDatabase. In trial mode with no demo
                        // database it therefore stays null; in normal mode it is replaced by the
                        // stored default.
                        BLShared.CurrentDatabaseID = null;

                        string initialSchema = DAShared.ConnectionSettings.Schema;
                        
                        LoadDefaultDatabase(initialSchema);
                    }
                    isDelSuccess = true;
                }
            }

            return isDelSuccess;
        }

        /// <summary>
        /// Thin wrapper over SaveAndRetrieveTreeNode that returns only the new node's ID, or null
        /// when validation or the save fails.
        /// </summary>
        public int? SaveTreeNode(int TreeNodeParentID, string TreeNodeName, string SDT170Name, List<SysImage> TreeNodeIcons,
            SysImage NavigationImage)
        {
            int? RetTreeNodeID = null;
            _CurrentMode = BLShared.UIModes.NewEntry;
            TreeNode _TreeNode = null;
            _TreeNode = SaveAndRetrieveTreeNode(TreeNodeParentID, TreeNodeName, SDT170Name, TreeNodeIcons, NavigationImage);

            if ((_TreeNode != null))
            {
                RetTreeNodeID = _TreeNode.NodeID;
            }

            return RetTreeNodeID;
        }

        /// <summary>
        /// Builds a new tree node under TreeNodeParentID and gives it the order number
        /// GetNextOrderNumber returns for that parent. It then validates and saves the node through
        /// the overload below.
        /// </summary>
        public TreeNode SaveAndRetrieveTreeNode(int TreeNodeParentID, string TreeNodeName, string SDT170Name,
            List<SysImage> TreeNodeIcons, SysImage NavigationImage)
        {
            _CurrentMode = BLShared.UIModes.NewEntry;

            TreeNode _TreeNode = new TreeNode();
            _TreeNode.ParentID = TreeNodeParentID;
            _TreeNode.NodeName = TreeNodeName;
            _TreeNode.NodeName170 = SDT170Name;
            _TreeNode.NodeOrder = _DataAccess.GetNextOrderNumber(TreeNodeParentID);
            _TreeNode.NavigationImage = NavigationImage;
            _TreeNode.NodeIcons = TreeNodeIcons;

            return SaveAndRetrieveTreeNode(_TreeNode);
        }

        /// <summary>
        /// Validates and saves a prepared tree node. Returns the stored node, or null when
        /// ValidateNodeData rejects it, which includes the user declining the survey prompt. It
        /// uses the current _CurrentMode, so callers set the mode first.
        /// </summary>
        public TreeNode SaveAndRetrieveTreeNode(TreeNode TreeNode)
        {
            if (ValidateNodeData(TreeNode))
            {
                return _DataAccess.SaveAndGetTreeNode(TreeNode);
            }
            return null;
        }

        /// <summary>
        /// Returns the rescue database's ID. When BLShared holds none, it first creates the
        /// database with order 0 and the rescue name, runs it through ValidateNodeData like any
        /// database and stores its ID in BLShared. Still returns null if validation or the save
        /// fails.
        /// </summary>
        public int? RetrieveRescueNodeID()
        {
            if (!BLShared.RescueDatabaseID.HasValue)
            {
                // need to save the database level node
                _CurrentMode = BLShared.UIModes.NewEntry;
                DatabaseNode RescueDB = new DatabaseNode();
                RescueDB.NodeOrder = 0;
                RescueDB.NodeName = BLShared.RescueDatabaseName;

                if (ValidateNodeData(RescueDB))
                {
                    DatabaseNode NewDB = _DataAccess.SaveAndGetDatabase(RescueDB);
                    if (NewDB != null)
                    {
                        BLShared.RescueDatabaseID = NewDB.NodeID;
                    }
                }
            }
            return BLShared.RescueDatabaseID;
        }

        /// <summary>
        /// Find-or-create by name. If a node named TreeNodeName already exists under the parent,
        /// its ID is returned and nothing is written. Otherwise a new tree node is validated and
        /// saved inside Trans. Icons and the navigation image are not set on this path.
        /// </summary>
        public int? SaveTreeNodeAndRetrieveID(int TreeNodeParentID, string TreeNodeName, string SDT170Name, 
            IDbTransaction Trans)
        {
            int? RetTreeNodeID = null;
            
            // check if it already exists
            RetTreeNodeID = _DataAccess.GetNodeID(TreeNodeName, TreeNodeParentID);
            // A new node is created only when GetNodeID finds nothing with that name under the
            // parent.
            if (!RetTreeNodeID.HasValue)
            {
                _CurrentMode = BLShared.UIModes.NewEntry;
                TreeNode _TreeNode = new TreeNode();
                _TreeNode.ParentID = TreeNodeParentID;
                _TreeNode.NodeName = TreeNodeName;
                _TreeNode.NodeName170 = SDT170Name;
                _TreeNode.NodeOrder = _DataAccess.GetNextOrderNumber(TreeNodeParentID);

                if (ValidateNodeData(_TreeNode))
                {
                    RetTreeNodeID = _DataAccess.SaveTreeNodeNode(_TreeNode, Trans);
                }
            }
            return RetTreeNodeID;
        }

        /// <summary>
        /// Validates a prepared tree node and saves it within Trans. Returns the new ID, or null
        /// when validation fails. No lookup by name happens here.
        /// </summary>
        public int? SaveTreeNodeAndRetrieveID(TreeNode _TreeNode, IDbTransaction Trans)
        {
            int? RetTreeNodeID = null;

            if (ValidateNodeData(_TreeNode))
            {
                RetTreeNodeID = _DataAccess.SaveTreeNodeNode(_TreeNode, Trans);
            }
            return RetTreeNodeID;
        }

        /// <summary>
        /// Sets EditEntry mode, validates, then updates the node according to its type: tree nodes
        /// and categories each go to their own data-layer call. Any other node type, such as a
        /// database, returns false even when it is valid.
        /// </summary>
        public bool UpdateNode(NodeBase node)
        {
            bool isSuccess = false;
            _CurrentMode = BLShared.UIModes.EditEntry;

            if (ValidateNodeData(node))
            {
                if (node.TreeNodeType == TreeNodeTypes.TreeNode)
                {
                    isSuccess = _DataAccess.UpdateTreeNode(node as TreeNode);
                }
                else if (node.TreeNodeType == TreeNodeTypes.Category) 
                {
                    isSuccess = _DataAccess.UpdateCategory(node as MeasurementNode);
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Builds a fresh TreeNode from the caller's guid, ID and every editable field, instead of
        /// loading the stored one. It then validates that node and updates it.
        /// </summary>
        public bool UpdateTreeNode(Guid uid, int TreeNodeID, int TreeNodeParentID, string TreeNodeName, string SDT170Name,
            List<SysImage> TreeNodeIcons, SysImage NavigationImage, int TreeNodeOrder)
        {
            bool isSuccess = false;
            _CurrentMode = BLShared.UIModes.EditEntry;

            TreeNode _TreeNode = new TreeNode();
            _TreeNode.m_guid = uid;
            _TreeNode.NodeID = TreeNodeID;
            _TreeNode.ParentID = TreeNodeParentID;
            _TreeNode.NodeName = TreeNodeName;
            _TreeNode.NodeName170 = SDT170Name;
            _TreeNode.NodeOrder = TreeNodeOrder;
            _TreeNode.NavigationImage = NavigationImage;
            _TreeNode.NodeIcons = TreeNodeIcons;

            if (ValidateNodeData(_TreeNode))
            {
                isSuccess = _DataAccess.UpdateTreeNode(_TreeNode);
            }

            return isSuccess;
        }

        /// <summary>
        /// True when SaveAndRetrieveCategory returns a node, false when it returns null.
        /// </summary>
        private bool SaveCategory(MeasurementNode CurrentCategory)
        {
            if (SaveAndRetrieveCategory(CurrentCategory) != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Validates and saves a category, returning the stored node or null. _CurrentMode must
        /// already be set, as the public category save methods do before they call this.
        /// </summary>
        public MeasurementNode SaveAndRetrieveCategory(MeasurementNode CurrentCategory)
        {
            MeasurementNode node = null;
            if (ValidateNodeData(CurrentCategory))
            {
                node = _DataAccess.SaveAndGetCategory(CurrentCategory);
            }
            return node;
        }

        /// <summary>
        /// Builds an unsaved MeasurementNode with a CategoryDetail from the arguments, then fills
        /// missing settings with defaults chosen by sensor. Caller values always win, because each
        /// default is applied only where the field is still null. The branches are tried in order:
        /// basic ultrasound group, extended group with heterodyned or raw dynamic flag, specific
        /// SoftIDs, then temperature. The Filter_mk2 table runs afterwards for every sensor.
        /// Example: a basic ultrasound sensor 0x020B with all nulls gets Samplerate 8, Filter_mk1
        /// 30, Recordtime 0, both mixers 2 and Filter_mk2 222.
        /// </summary>
        private MeasurementNode CreateCategory(Guid uid, int? CategoryID, string CategoryName, int ParentID, string SoftID,
            int? samplerate, int? filter_mk1, int? filter_mk2, int? CategoryOrder, double? emissivity,
            int? recordTime, int? sensivity, int? volume, int? greaseId, int? maxGreaseQty, int? maxGreaseShot,int stopAtMaxGrease)
        {
            MeasurementNode CurCategory = new MeasurementNode();

            // A null ID leaves NodeID and the detail's CategoryID unset, as for a node that is not
            // stored yet.
            if (CategoryID != null)
            {
                CurCategory.NodeID = CategoryID;
            }

            CurCategory.m_guid = uid;
            CurCategory.NodeName = CategoryName;
            CurCategory.NodeName170 = string.Empty;
            CurCategory.ParentID = ParentID;

            // Updates pass their stored order. New categories get the next order number under the
            // parent.
            if (CategoryOrder != null)
            {
                CurCategory.NodeOrder = CategoryOrder;
            }
            else
            {
                CurCategory.NodeOrder = _DataAccess.GetNextOrderNumber(ParentID);
            }

            SensorBusinessLogic sensorBL = new SensorBusinessLogic();
            CategoryDetail CurCategoryDetail = new CategoryDetail();

            if (CategoryID != null)
            {
                CurCategoryDetail.CategoryID = CategoryID;
            }

            // The sensor for SoftID must exist, because its SensorGroupType is read when the
            // defaults are chosen below.
            CurCategoryDetail.CategorySensor = sensorBL.RetrieveSensor(SoftID);

            // Optional settings are copied only when given, so a null argument leaves the field
            // open for the defaults below.
            if (samplerate != null)
                CurCategoryDetail.Samplerate = samplerate.Value;

            if (filter_mk1 != null)
                CurCategoryDetail.Filter_mk1 = filter_mk1.Value;

            if (filter_mk2 != null)
                CurCategoryDetail.Filter_mk2 = filter_mk2.Value;

            if (emissivity != null)
                CurCategoryDetail.Emissivity = emissivity.Value;

            if (recordTime != null)
                CurCategoryDetail.Recordtime = recordTime.Value;

            if (sensivity != null)
                CurCategoryDetail.Sensivity = sensivity.Value;

            if (volume != null)
                CurCategoryDetail.Volume = volume.Value;

            if (greaseId != null)
                CurCategoryDetail.GreaseId = greaseId.Value;

            if (maxGreaseQty != null)
                CurCategoryDetail.MaxGreaseQty = maxGreaseQty.Value;

            // StopAtMaxGrease is a plain int and is always copied.
            CurCategoryDetail.StopAtMaxGrease = stopAtMaxGrease;

            // Basic ultrasound defaults. Mixer_mk1 is 2 for SoftIDs 0x0219, 0x0229 and 0x020B, and
            // 1 for every other SoftID. Mixer_mk2 is 0 for every other SoftID and 2 for 0x020B. It
            // is left untouched for 0x0219 and 0x0229, because neither inner branch matches them.
            if (CurCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Basic)
            {
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 8;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 30;
                }

                if (CurCategoryDetail.Recordtime == null)
                {
                    CurCategoryDetail.Recordtime = 0;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    if (CurCategoryDetail.CategorySensor.SoftID == "0x0219" ||
                        CurCategoryDetail.CategorySensor.SoftID == "0x0229" ||
                        CurCategoryDetail.CategorySensor.SoftID == "0x020B")
                    {
                        CurCategoryDetail.Mixer_mk1 = 2;
                    }
                    else
                    {
                        CurCategoryDetail.Mixer_mk1 = 1;
                    }
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    if (CurCategoryDetail.CategorySensor.SoftID != "0x0219" &&
                        CurCategoryDetail.CategorySensor.SoftID != "0x0229" &&
                        CurCategoryDetail.CategorySensor.SoftID != "0x020B")
                    {
                        CurCategoryDetail.Mixer_mk2 = 0;
                    }
                    else if(CurCategoryDetail.CategorySensor.SoftID == "0x020B")
                    {
                        CurCategoryDetail.Mixer_mk2 = 2;    
                    }
                }
            }
            else if (CurCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended 
                && CurCategoryDetail.CategorySensor.IsDynamicHeterodyned)
            {
                // Extended sensors with the heterodyned dynamic flag. Samplerate and Filter_mk1
                // are the same as for the basic group, but Recordtime defaults to 3. SoftID 0x030B
                // gets both mixers at 2; any other SoftID gets Mixer_mk1 1 and Mixer_mk2 0.
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 8;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 30;
                }

                if (CurCategoryDetail.Recordtime == null)
                {
                    CurCategoryDetail.Recordtime = 3;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    if (CurCategoryDetail.CategorySensor.SoftID == "0x030B")
                    {
                        CurCategoryDetail.Mixer_mk1 = 2;
                    }
                    else
                    {
                        CurCategoryDetail.Mixer_mk1 = 1;
                    }
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    if (CurCategoryDetail.CategorySensor.SoftID != "0x030B")
                    {
                        CurCategoryDetail.Mixer_mk2 = 0;
                    }
                    else if (CurCategoryDetail.CategorySensor.SoftID == "0x030B")
                    {
                        CurCategoryDetail.Mixer_mk2 = 2;
                    }
                }
            }
            else if (CurCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended
                && CurCategoryDetail.CategorySensor.IsDynamicRaw)
            {
                // Extended sensors with the raw dynamic flag: Samplerate 128, Filter_mk1 150,
                // Recordtime 3 and both mixers 0. A sensor flagged both heterodyned and raw takes
                // the heterodyned branch above, because that branch is tested first.
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 128;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 150;
                }

                if (CurCategoryDetail.Recordtime == null)
                {
                    CurCategoryDetail.Recordtime = 3;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    CurCategoryDetail.Mixer_mk1 = 0;
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    CurCategoryDetail.Mixer_mk2 = 0;
                }
            }
            else if (SoftID == "0x0C01" || SoftID == "0x0E01")
            {
                // These branches compare the SoftID argument itself and are reached only when the
                // sensor's group matched none of the ultrasound branches above. Samplerate 8 and
                // Filter_mk1 170 apply to both IDs. Recordtime is 0 for 0x0C01 and 3 for 0x0E01,
                // and both mixers are 2.
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 8;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 170;
                }

                if (CurCategoryDetail.Recordtime == null && SoftID == "0x0C01")
                {
                    CurCategoryDetail.Recordtime = 0;
                }
                else if (CurCategoryDetail.Recordtime == null && SoftID == "0x0E01")
                {
                    CurCategoryDetail.Recordtime = 3;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    CurCategoryDetail.Mixer_mk1 = 2;
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    CurCategoryDetail.Mixer_mk2 = 2;
                }
            }
            else if (SoftID == "0x0C02" || SoftID == "0x0E02")
            {
                // Same pattern for 0x0C02 and 0x0E02, with Samplerate 32 and Filter_mk1 180.
                // Recordtime is again 0 for the 0x0C form and 3 for the 0x0E form.
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 32;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 180;
                }

                if (CurCategoryDetail.Recordtime == null && SoftID == "0x0C02")
                {
                    CurCategoryDetail.Recordtime = 0;
                }
                else if (CurCategoryDetail.Recordtime == null && SoftID == "0x0E02")
                {
                    CurCategoryDetail.Recordtime = 3;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    CurCategoryDetail.Mixer_mk1 = 2;
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    CurCategoryDetail.Mixer_mk2 = 2;
                }
            }
            else if (CurCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
            {
                // Temperature sensors only get an Emissivity default of 1.0. None of the other
                // fields above is defaulted for them.
                if (CurCategoryDetail.Emissivity == null)
                {
                    CurCategoryDetail.Emissivity = 1.0;
                }
            }

            // Filter_mk2 default from fixed SoftID tables, applied to any group when the caller
            // gave none. A SoftID that is in no table leaves the field null. Example: 0x0311 maps
            // to 219 and 0x0C02 to 215. Contains here is the LINQ extension with default string
            // equality, so the match is exact and case-sensitive, and 0x030b would match nothing.
            if (CurCategoryDetail.Filter_mk2 == null)
            {
                if (new string[] { "0x020A", "0x030A", "0x0208", "0x0308", "0x0220", "0x0320", "0x0211", "0x0311", "0x0411" }
                    .Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 219;
                }
                else if (new string[] { "0x0203", "0x0303", "0x0202", "0x0302", "0x0204", "0x0304", "0x0205", "0x0305",
                    "0x0201", "0x0301", "0x020C", "0x030C", "0x020E", "0x030E", "0x020F", "0x030F",
                    "0x0210", "0x0310", "0x020D", "0x030D", "0x0214", "0x0314", "0x0215", "0x0315",
                    "0x0216", "0x0316", "0x0217", "0x0317", "0x0221", "0x0321", "0x0222", "0x0322" }
                    .Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 218;
                }
                else if (new string[] { "0x0C01", "0x0E01" }.Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 214;
                }
                else if (new string[] { "0x0C02", "0x0E02" }.Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 215;
                }
                else if (new string[] { "0x020B", "0x030B" }.Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 222;
                }
            }
            // The detail is attached last, so the returned node carries every resolved setting.
            CurCategory.CategoryDetail = CurCategoryDetail;

            return CurCategory;
        }

        /// <summary>
        /// Same construction and default rules as the overload above, and it also sets the
        /// measurement interval and its unit. A change to the defaults has to be made in both
        /// overloads to keep them giving the same results.
        /// </summary>
        private MeasurementNode CreateCategory(Guid uid, int? CategoryID, string CategoryName, int ParentID, string SoftID, int Intervel,
            CategoryIntervels IntervelCategory, int? samplerate, int? filter_mk1, int? filter_mk2, int? CategoryOrder, double? emissivity, 
            int? recordTime, int? sensivity, int? volume, int? greaseId, int? maxGreaseQty,int? maxGreaseShot,int stopAtMaxGrease)
        {
            MeasurementNode CurCategory = new MeasurementNode();

            if (CategoryID != null)
            {
                CurCategory.NodeID = CategoryID;
            }

            CurCategory.m_guid = uid;
            CurCategory.NodeName = CategoryName;
            CurCategory.NodeName170 = string.Empty;
            CurCategory.ParentID = ParentID;

            if (CategoryOrder != null)
            {
                CurCategory.NodeOrder = CategoryOrder;
            }
            else
            {
                CurCategory.NodeOrder = _DataAccess.GetNextOrderNumber(ParentID);
            }

            SensorBusinessLogic sensorBL = new SensorBusinessLogic();
            CategoryDetail CurCategoryDetail = new CategoryDetail();

            if (CategoryID != null)
            {
                CurCategoryDetail.CategoryID = CategoryID;
            }

            CurCategoryDetail.CategorySensor = sensorBL.RetrieveSensor(SoftID);
            // The interval value and unit are copied as given, with no default and no range check.
            CurCategoryDetail.CategoryIntervel = Intervel;
            CurCategoryDetail.IntervelType = IntervelCategory;


            if (samplerate != null)
                CurCategoryDetail.Samplerate = samplerate.Value;

            if (filter_mk1 != null)
                CurCategoryDetail.Filter_mk1 = filter_mk1.Value;

            if (filter_mk2 != null)
                CurCategoryDetail.Filter_mk2 = filter_mk2.Value;

            if (emissivity != null)
                CurCategoryDetail.Emissivity = emissivity.Value;

            if (recordTime != null)
                CurCategoryDetail.Recordtime = recordTime.Value;

            if (sensivity != null)
                CurCategoryDetail.Sensivity = sensivity.Value;

            if (volume != null)
                CurCategoryDetail.Volume = volume.Value;

            if (greaseId != null)
                CurCategoryDetail.GreaseId = greaseId.Value;

            if (maxGreaseQty != null)
                CurCategoryDetail.MaxGreaseQty = maxGreaseQty.Value;

            CurCategoryDetail.StopAtMaxGrease = stopAtMaxGrease;
                        
            // From here on the default rules follow the other overload branch for branch.
            if (CurCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Basic)
            {
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 8;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 30;
                }

                if (CurCategoryDetail.Recordtime == null)
                {
                    CurCategoryDetail.Recordtime = 0;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    if (CurCategoryDetail.CategorySensor.SoftID == "0x0219" ||
                        CurCategoryDetail.CategorySensor.SoftID == "0x0229" ||
                        CurCategoryDetail.CategorySensor.SoftID == "0x020B")
                    {
                        CurCategoryDetail.Mixer_mk1 = 2;
                    }
                    else
                    {
                        CurCategoryDetail.Mixer_mk1 = 1;
                    }
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    if (CurCategoryDetail.CategorySensor.SoftID != "0x0219" &&
                        CurCategoryDetail.CategorySensor.SoftID != "0x0229" &&
                        CurCategoryDetail.CategorySensor.SoftID != "0x020B")
                    {
                        CurCategoryDetail.Mixer_mk2 = 0;
                    }
                    else if (CurCategoryDetail.CategorySensor.SoftID == "0x020B")
                    {
                        CurCategoryDetail.Mixer_mk2 = 2;
                    }
                }
            }
            else if (CurCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended
                && CurCategoryDetail.CategorySensor.IsDynamicHeterodyned)
            {
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 8;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 30;
                }

                if (CurCategoryDetail.Recordtime == null)
                {
                    CurCategoryDetail.Recordtime = 3;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    if (CurCategoryDetail.CategorySensor.SoftID == "0x030B")
                    {
                        CurCategoryDetail.Mixer_mk1 = 2;
                    }
                    else
                    {
                        CurCategoryDetail.Mixer_mk1 = 1;
                    }
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    if (CurCategoryDetail.CategorySensor.SoftID != "0x030B")
                    {
                        CurCategoryDetail.Mixer_mk2 = 0;
                    }
                    else if (CurCategoryDetail.CategorySensor.SoftID == "0x030B")
                    {
                        CurCategoryDetail.Mixer_mk2 = 2;
                    }
                }
            }
            else if (CurCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Ultrasound_Extended
                && CurCategoryDetail.CategorySensor.IsDynamicRaw)
            {
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 128;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 150;
                }

                if (CurCategoryDetail.Recordtime == null)
                {
                    CurCategoryDetail.Recordtime = 3;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    CurCategoryDetail.Mixer_mk1 = 0;
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    CurCategoryDetail.Mixer_mk2 = 0;
                }
            }
            else if (SoftID == "0x0C01" || SoftID == "0x0E01")
            {
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 8;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 170;
                }

                if (CurCategoryDetail.Recordtime == null && SoftID == "0x0C01")
                {
                    CurCategoryDetail.Recordtime = 0;
                }
                else if (CurCategoryDetail.Recordtime == null && SoftID == "0x0E01")
                {
                    CurCategoryDetail.Recordtime = 3;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    CurCategoryDetail.Mixer_mk1 = 2;
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    CurCategoryDetail.Mixer_mk2 = 2;
                }
            }
            else if (SoftID == "0x0C02" || SoftID == "0x0E02")
            {
                if (CurCategoryDetail.Samplerate == null)
                {
                    CurCategoryDetail.Samplerate = 32;
                }

                if (CurCategoryDetail.Filter_mk1 == null)
                {
                    CurCategoryDetail.Filter_mk1 = 180;
                }

                if (CurCategoryDetail.Recordtime == null && SoftID == "0x0C02")
                {
                    CurCategoryDetail.Recordtime = 0;
                }
                else if (CurCategoryDetail.Recordtime == null && SoftID == "0x0E02")
                {
                    CurCategoryDetail.Recordtime = 3;
                }

                if (CurCategoryDetail.Mixer_mk1 == null)
                {
                    CurCategoryDetail.Mixer_mk1 = 2;
                }

                if (CurCategoryDetail.Mixer_mk2 == null)
                {
                    CurCategoryDetail.Mixer_mk2 = 2;
                }
            }
            else if (CurCategoryDetail.CategorySensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
            {
                if (CurCategoryDetail.Emissivity == null)
                {
                    CurCategoryDetail.Emissivity = 1.0;
                }
            }

            if (CurCategoryDetail.Filter_mk2 == null)
            {
                if (new string[] { "0x020A", "0x030A", "0x0208", "0x0308", "0x0220", "0x0320", "0x0211", "0x0311", "0x0411" }
                    .Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 219;
                }
                else if (new string[] { "0x0203", "0x0303", "0x0202", "0x0302", "0x0204", "0x0304", "0x0205", "0x0305",
                    "0x0201", "0x0301", "0x020C", "0x030C", "0x020E", "0x030E", "0x020F", "0x030F",
                    "0x0210", "0x0310", "0x020D", "0x030D", "0x0214", "0x0314", "0x0215", "0x0315",
                    "0x0216", "0x0316", "0x0217", "0x0317", "0x0221", "0x0321", "0x0222", "0x0322" }
                    .Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 218;
                }
                else if (new string[] { "0x0C01", "0x0E01" }.Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 214;
                }
                else if (new string[] { "0x0C02", "0x0E02" }.Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 215;
                }
                else if (new string[] { "0x020B", "0x030B" }.Contains(CurCategoryDetail.CategorySensor.SoftID))
                {
                    CurCategoryDetail.Filter_mk2 = 222;
                }
            }
            
            CurCategory.CategoryDetail = CurCategoryDetail;

            return CurCategory;
        }
        
        /// <summary>
        /// Returns the ID of a node with this name under Parent_ID if one exists. Otherwise it
        /// builds a category with sensor defaults and saves it inside Trans. This path does not
        /// call ValidateNodeData, so no dialog appears and the one-sensor-per-parent check is not
        /// applied.
        /// </summary>
        public int? SaveCategoryAndRetrieveID(string CategoryName, int Parent_ID, string SoftID, 
            int? samplerate, int? filter_mk1, int? filter_mk2, double? emissivity, int? recordTime, 
            int? sensivity, int? volume, int? greaseId, int? maxGreaseQty, int? maxGreaseShot, int stopAtMaxGrease,
            IDbTransaction Trans)
        {
            int? RetCategoryID = null;

            // check if it already exists
            RetCategoryID = _DataAccess.GetNodeID(CategoryName, Parent_ID);
            if (!RetCategoryID.HasValue)
            {
                _CurrentMode = BLShared.UIModes.NewEntry;

                // CreateCategory receives a null ID and a null order, so NodeOrder comes from
                // GetNextOrderNumber, and Guid.Empty is used as for any new category.
                RetCategoryID = _DataAccess.SaveCategoryNode(CreateCategory(Guid.Empty, null, CategoryName, Parent_ID, SoftID, 
                    samplerate, filter_mk1, filter_mk2, null, emissivity, recordTime, sensivity, volume, greaseId, maxGreaseQty, 
                    maxGreaseShot, stopAtMaxGrease), Trans);
            }

            return RetCategoryID;
        }

        /// <summary>
        /// Validates a prepared category and saves it in Trans. Returns null when validation
        /// rejects it.
        /// </summary>
        public int? SaveCategoryAndRetrieveID(MeasurementNode measurNode, IDbTransaction Trans)
        {
            int? RetCategoryID = null;

            if (ValidateNodeData(measurNode))
            {
                RetCategoryID = _DataAccess.SaveCategoryNode(measurNode, Trans);
            }
               
            return RetCategoryID;
        }

        /// <summary>
        /// Find-or-create by name like SaveCategoryAndRetrieveID, but it returns the whole node. A
        /// new category gets only sensor-based defaults and StopAtMaxGrease 0, and it skips
        /// ValidateNodeData.
        /// </summary>
        public MeasurementNode SaveCategoryAndRetrieve(string CategoryName, int ParentID, string SoftID, IDbTransaction Trans)
        {
            MeasurementNode node = null;

            // check if it already exists
            node = _DataAccess.GetCategory(CategoryName, ParentID);
            // A category found by name is returned as it is, even if its sensor is not SoftID.
            if (node == null)
            {
                _CurrentMode = BLShared.UIModes.NewEntry;

                node = _DataAccess.SaveAndGetCategoryNode(CreateCategory(Guid.Empty, null, CategoryName, ParentID, SoftID, 
                    null, null, null, null, null, null, null, null, null, null, null, 0), Trans);
            }

            return node;
        }

        /// <summary>
        /// Order number that a new child of ParentID would get, as the data layer reports it.
        /// </summary>
        public int GetNextOrderNumber(int ParentID)
        {
            return _DataAccess.GetNextOrderNumber(ParentID);
        }

        /// <summary>
        /// Creates a category with every optional setting null, so all of them come from the sensor
        /// defaults in CreateCategory. StopAtMaxGrease is 0, and the node goes through validation
        /// before it is saved.
        /// </summary>
        public bool SaveCategory(string CategoryName, int ParentID, string SoftID)
        {
            _CurrentMode = BLShared.UIModes.NewEntry;

            return SaveCategory(CreateCategory(Guid.Empty, null, CategoryName, ParentID, SoftID, null, null, null, null,
                null, null, null, null, null, null, null, 0));
        }

        /// <summary>
        /// Same as the method above, but with an interval value and unit set on the new category.
        /// </summary>
        public bool SaveCategory(string CategoryName, int ParentID, string SoftID, int Intervel, CategoryIntervels IntervelCategory)
        {
            _CurrentMode = BLShared.UIModes.NewEntry;

            return SaveCategory(CreateCategory(Guid.Empty, null, CategoryName, ParentID, SoftID, Intervel, IntervelCategory, null, null, 
            null, null, null, null, null, null, null, null, null, 0));
        }

        /// <summary>
        /// Creates a category with the given settings, where null settings take sensor defaults. It
        /// validates the category and returns the stored node or null. No order is passed, so
        /// NodeOrder comes from GetNextOrderNumber.
        /// </summary>
        public MeasurementNode SaveAndRetrieveCategory(string CategoryName, int ParentID, string SoftID, 
            int? samplerate, int? filter_mk1, int? filter_mk2, double? emissivity, int? recordTime, 
            int? sensivity, int? volume, int? greaseId, int? maxGreaseQty, int? maxGreaseShot, int stopAtMaxGrease)
        {
            _CurrentMode = BLShared.UIModes.NewEntry;

            return SaveAndRetrieveCategory(CreateCategory(Guid.Empty, null, CategoryName, ParentID, SoftID,
                samplerate, filter_mk1, filter_mk2, null, emissivity, recordTime, sensivity, volume, greaseId, maxGreaseQty, 
                maxGreaseShot,stopAtMaxGrease));
        }

        /// <summary>
        /// Interval form of the method above: the same defaults and validation, plus the interval
        /// fields.
        /// </summary>
        public MeasurementNode SaveAndRetrieveCategory(string CategoryName, int ParentID, string SoftID, int Intervel, CategoryIntervels IntervelCategory, 
            int? samplerate, int? filter_mk1, int? filter_mk2, double? emissivity, int? recordTime, 
            int? sensivity, int? volume, int? greaseId, int? maxGreaseQty, int? maxGreaseShot, int stopAtMaxGrease)
        {
            _CurrentMode = BLShared.UIModes.NewEntry;

            return SaveAndRetrieveCategory(CreateCategory(Guid.Empty, null, CategoryName, ParentID, SoftID, Intervel, IntervelCategory, samplerate, filter_mk1, filter_mk2, 
                null, emissivity, recordTime, sensivity, volume, greaseId, maxGreaseQty, maxGreaseShot, stopAtMaxGrease));
        }

        /// <summary>
        /// Private update behind the public UpdateCategory overloads. It validates in the mode the
        /// caller set, then updates; errors are wrapped in SDTException.
        /// </summary>
        private bool UpdateCategory(MeasurementNode CurrentCategory)
        {
            try
            {
                bool isSuccess = false;

                if (ValidateNodeData(CurrentCategory))
                {
                    isSuccess = _DataAccess.UpdateCategory(CurrentCategory);
                }

                return isSuccess;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "UpdateCategory(Category CurrentCategory)");
            }
        }

        /// <summary>
        /// Validates a category and updates it through the data layer's three-argument update with
        /// null and false, instead of the one-argument form that UpdateCategory uses.
        /// </summary>
        public bool UpdateCategoryParent(MeasurementNode CurrentCategory)
        {
            try
            {
                bool isSuccess = false;

                if (ValidateNodeData(CurrentCategory))
                {
                    isSuccess = _DataAccess.UpdateCategory(CurrentCategory, null, false);
                }

                return isSuccess;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "UpdateCategoryParent(Category CurrentCategory)");
            }
        }

        /// <summary>
        /// Rebuilds the whole category from the arguments under its existing guid and ID. A setting
        /// passed as null therefore reaches the update as its sensor default. The node is then
        /// validated in EditEntry mode and written.
        /// </summary>
        public bool UpdateCategory(Guid uid, int CategoryID, string CategoryName, int ParentID, string SoftID, int CategoryOrder, 
            int? samplerate, int? filter_mk1, int? filter_mk2, double? emissivity, int? recordTime, int? sensivity, 
            int? volume, int? greaseId, int? maxGreaseQty, int? maxGreaseShot, int stopAtMaxGrease)
        {
            _CurrentMode = BLShared.UIModes.EditEntry;
            return UpdateCategory(CreateCategory(uid, CategoryID, CategoryName, ParentID, SoftID,
                samplerate, filter_mk1, filter_mk2, CategoryOrder, emissivity, recordTime, sensivity, volume,
                greaseId, maxGreaseQty, maxGreaseShot, stopAtMaxGrease));
        }

        /// <summary>
        /// Interval form of the update above, which also writes the interval value and unit.
        /// </summary>
        public bool UpdateCategory(Guid uid, int CategoryID, string CategoryName, int ParentID, string SoftID, int Intervel, CategoryIntervels IntervelCategory, 
            int CategoryOrder, int? samplerate, int? filter_mk1, int? filter_mk2, double? emissivity, int? recordTime, int? sensivity, 
            int? volume, int? greaseId, int? maxGreaseQty, int? maxGreaseShot, int stopAtMaxGrease)
        {
            _CurrentMode = BLShared.UIModes.EditEntry;
            return UpdateCategory(CreateCategory(uid, CategoryID, CategoryName, ParentID, SoftID, Intervel, IntervelCategory, samplerate, filter_mk1, filter_mk2, 
                CategoryOrder, emissivity, recordTime, sensivity, volume, greaseId, maxGreaseQty, maxGreaseShot, stopAtMaxGrease));
        }

        /// <summary>
        /// Deletes a tree node after confirmation. If survey lists reference the node and any of
        /// them has log records, a second confirmation is asked. With no lists, or lists without
        /// logs, the node is deleted after the first answer. Returns true only when the delete ran
        /// and succeeded.
        /// </summary>
        public bool DeleteTreeNode(int TreeNodeID)
        {
            bool isDelSuccess = false;

            if (MessageBox.Show(_ResManager.GetString("String55", BLShared.CurrentUICulture),
                _ResManager.GetString("String56", BLShared.CurrentUICulture),
                MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                == System.Windows.Forms.DialogResult.Yes)
            {
                SurveyListBusinessLogic survey = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170);

                SDT170LogBusinessLogic bl_log = new SDT170LogBusinessLogic();

                string[] TreeNodeIDs = { TreeNodeID.ToString() };

                // Survey lists are looked up with the node ID as a one-element string array.
                List<SurveyList.SurveyList> surveyList = survey.RetrieveSurveyListsByItems(TreeNodeIDs);

                if (surveyList.Count > 0)
                {
                    // Log records in a referencing list require a second confirmation. Declining
                    // leaves the node in place and returns false.
                    if (bl_log.IsLogRecordExists(surveyList))
                    {
                        if (MessageBox.Show(_ResManager.GetString("String57", BLShared.CurrentUICulture).Replace("\\n", "\n"),
                            _ResManager.GetString("String58", BLShared.CurrentUICulture),
                            MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                            == System.Windows.Forms.DialogResult.Yes)
                        {
                            isDelSuccess = DeleteNode(TreeNodeID);
                        }
                    }
                    else
                    {
                        isDelSuccess = DeleteNode(TreeNodeID);
                    }
                }
                else
                {
                    isDelSuccess = DeleteNode(TreeNodeID);
                }
            }

            return isDelSuccess;
        }

        public DatabaseNode RetrieveDatabase(int DatabaseID)
        {
            return _DataAccess.GetDatabase(DatabaseID);
        }
        public DatabaseNode RetrieveDatabase(string DatabaseName)
        {
            return _DataAccess.GetDatabase(DatabaseName);
        }

        /// <summary>
        /// Resets NodeCounter to 0 before loading the whole tree, as the counted SaveEntireDatabase
        /// overload does before saving.
        /// </summary>
        public DatabaseNode RetrieveEntireDatabase(int DatabaseID)
        {
            _DataAccess.NodeCounter = 0;

            return _DataAccess.GetEntireDatabase(DatabaseID);
        }

        /// <summary>
        /// Loads the whole tree, with each optional part switched on or off by the flags.
        /// NodeCounter is not reset here.
        /// </summary>
        public DatabaseNode RetrieveEntireDatabase(int DatabaseID, bool RetrieveWithNodeIcons, 
            bool RetrieveWithNavigationImage, bool RetrieveWithEvents, bool RetrieveWithAlarmLevel)
        {
            return _DataAccess.GetEntireDatabase(DatabaseID, RetrieveWithNodeIcons, RetrieveWithNavigationImage, RetrieveWithEvents, RetrieveWithAlarmLevel);
        }
         
        /// <summary>
        /// Backup form of the tree without measurements; the overload below can include them.
        /// </summary>
        public TreeStructure RetrieveEntireDatabaseForBackup(int DatabaseID)
        {
            return  _DataAccess.GetEntireDatabaseForBackup(DatabaseID, false);
        }

        public TreeStructure RetrieveEntireDatabaseForBackup(int DatabaseID, bool WithMeasurements)
        {
            return _DataAccess.GetEntireDatabaseForBackup(DatabaseID, WithMeasurements);
        }

        //backed database restore
        public bool RestoreDatabaseBackup(DatabaseNode CurrentDatabase, bool Overwrite, bool SaveAsNew, MeasureList MeasureList, Statistics Counter)
        {
            // The schema is read before the restore so that LoadDefaultDatabase can tell whether
            // the restore switched it, and refresh the rescue database ID if it did.
            string initialSchema = DAShared.ConnectionSettings.Schema;

            // On failure nothing is reset or reloaded, and false is returned.
            if (_DataAccess.RestoreDatabase(CurrentDatabase, Overwrite, SaveAsNew, MeasureList, Counter))
            {
                // After a successful restore, the session's search_path is set to
                // DAShared.SessionSchema. The name is wrapped in double quotes with any embedded
                // quote doubled, so the whole name is read as one quoted identifier. A null schema
                // is replaced by an empty string first.
                _DataAccess.ExecuteNonQuery("SET search_path TO \"" + (DAShared.SessionSchema ?? string.Empty).Replace("\"", "\"\"") + "\";", false);

                // Measurement views and then the node cache are rebuilt, so the restored data is
                // what the tree shows.
                MeasurementBusinessLogic.ResetMeasurementViews();

                LoadDefaultDatabase(initialSchema);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges a database tree into the existing data inside Trans. The tree is first flattened
        /// into a preorder list of cloned nodes that leaves out the database node itself. The data
        /// layer receives that list together with the ID maps, the counters, the category list, a
        /// fresh Hashtable and the database name.
        /// </summary>
        public bool MergeEntireDatabase(DatabaseNode CurrentDatabase, Hashtable NodeIDs, Hashtable OperatorIDs, Hashtable GreaseIDs, IDbTransaction Trans, Statistics Counter, List<string> CategoryList)
        {
            List<NodeBase> SequentialList = new List<NodeBase>();

            SequentialListOfStructure(CurrentDatabase, SequentialList);
            
            return _DataAccess.MergeEntireNode(CurrentDatabase, NodeIDs, OperatorIDs, GreaseIDs, Trans, Counter, CategoryList, new Hashtable(), CurrentDatabase.NodeName, SequentialList);
        }

        /// <summary>
        /// Depth-first preorder walk: each child is cloned and appended before its own children.
        /// Example: a database with child A (children A1 and A2) and child B gives A, A1, A2, B.
        /// The recursion follows the original children, not the clones.
        /// </summary>
        private void SequentialListOfStructure(NodeBase ParentNode, List<NodeBase> SequentialList)
        {
            for (int i = 0; i < ParentNode.ChildNodes.Count; i++)
            {
                SequentialList.Add(ParentNode.ChildNodes[i].Clone() as NodeBase);

                SequentialListOfStructure(ParentNode.ChildNodes[i] as NodeBase, SequentialList);
            }
        }

        /// <summary>
        /// Clears the persistence facade's cache first, so the databases are read again instead of
        /// coming from cached objects.
        /// </summary>
        public List<DatabaseNode> ReloadAndRetrieveDatabases()
        {
            PersistenceFacade.GetInstance.ClearCache();
            return RetrieveDatabases();
        }
        
        public List<DatabaseNode> RetrieveDatabases()
        {
            return _DataAccess.GetDatabases();
        }

        public List<DatabaseNode> RetrieveDatabases(bool RetrieveWithIcon)
        {
            return _DataAccess.GetDatabases(RetrieveWithIcon);
        }
        public List<DatabaseNode> RetrieveDatabases(string[] DatabaseIDs)
        {
            return _DataAccess.GetDatabases(DatabaseIDs);
        }
        public TreeNode RetrieveTreeNode(int TreeNodeID)
        {
            return _DataAccess.GetTreeNode(TreeNodeID);
        }
        public MeasurementNode RetrieveCategory(int CategoryID)
        {
            return _DataAccess.GetCategory(CategoryID);
        }

        public MeasurementNode RetrieveCategory(int CategoryID, bool WithAlarmLevel)
        {
            return _DataAccess.GetCategory(CategoryID, WithAlarmLevel);
        }

        public List<MeasurementNode> RetrieveAllCategories(int ParentNodeID)
        {
            return _DataAccess.GetAllCategories(ParentNodeID);
        }

        public List<MeasurementNode> RetrieveAllCategories(int ParentNodeID, bool RetrieveWithAlarmLevel)
        {
            return _DataAccess.GetAllCategories(ParentNodeID, RetrieveWithAlarmLevel);
        }

        /// <summary>
        /// Categories under ParentNodeID whose sensor SoftID is in SoftIDs, with their alarms when
        /// WithAlarms is true.
        /// </summary>
        public List<MeasurementNode> RetrieveAllCategories(int ParentNodeID, List<string> SoftIDs, bool WithAlarms)
        {
            return _DataAccess.GetAllCategories(ParentNodeID, SoftIDs, WithAlarms);
        }

        /// <summary>
        /// Served from the cache, with no database access.
        /// </summary>
        public static List<CategoryView> RetrieveCategories()
        {
            return NodeDataAccess.CategoryViews;
        }

        /// <summary>
        /// Categories in the subtree rooted at ParentID, read from the cache in preorder. Entries
        /// that are not categories are skipped.
        /// </summary>
        public static List<CategoryView> RetrieveCategories(int ParentID)
        {
           List<string> Nodes = RetrieveIDs(ParentID);
           List<CategoryView> Categories = new List<CategoryView>();

            for (int i = 0; i < Nodes.Count; i++)
            {
                // The as-cast gives null for an ID that maps to another view type or to nothing,
                // and such entries are skipped.
                CategoryView viewCategory = TreeNodes[Convert.ToInt32(Nodes[i])] as CategoryView;
                if (viewCategory != null)
                {
                    Categories.Add(viewCategory);
                }
            }

            return Categories;
        }

        /// <summary>
        /// Returns the cached categories for the given IDs, in the order of CategoryIDs. IDs that
        /// are not cached categories are dropped. Each ID must be an integer string, because
        /// Convert.ToInt32 parses it.
        /// </summary>
        public static List<CategoryView> RetrieveCategories(int ParentID, List<string> CategoryIDs)
        {
            List<string> Nodes = RetrieveIDs(ParentID);

            List<CategoryView> Categories = new List<CategoryView>();

            for (int i = 0; i < CategoryIDs.Count; i++)
            {
                CategoryView viewCategory = TreeNodes[Convert.ToInt32(CategoryIDs[i])] as CategoryView;
                if (viewCategory != null)
                {
                    Categories.Add(viewCategory);
                }
            }

            return Categories;
        }

        /// <summary>
        /// Same lookup without a parent. RetrieveAlarmLevelCount and UpdateCategoryIntervels below
        /// use it.
        /// </summary>
        public static List<CategoryView> RetrieveCategories(List<string> CategoryIDs)
        {
            List<CategoryView> Categories = new List<CategoryView>();

            for (int i = 0; i < CategoryIDs.Count; i++)
            {
                CategoryView viewCategory = TreeNodes[Convert.ToInt32(CategoryIDs[i])] as CategoryView;
                if (viewCategory != null)
                {
                    Categories.Add(viewCategory);
                }
            }

            return Categories;
        }

        /// <summary>
        /// Scans every cache entry and keeps categories whose sensor SoftID is listed. Insert(0,
        /// ...) puts each match in front, so the result is the reverse of the Hashtable's
        /// enumeration order, which follows no ID order. The foreach casts each key to int, so
        /// every key must be a boxed int.
        /// </summary>
        public static List<CategoryView> RetrieveCategoriesBySoftIDs(List<string> SoftIDs)
        {
            List<CategoryView> Categories = new List<CategoryView>();

            foreach(int Key in TreeNodes.Keys)
            {
                CategoryView viewCategory = TreeNodes[Key] as CategoryView;
                if (viewCategory != null)
                {
                    if (SoftIDs.Contains(viewCategory.CategorySensor.SoftID))
                        Categories.Insert(0, viewCategory);
                }
            }

            return Categories;
        }

        /// <summary>
        /// Subtree form: categories under ParentID whose SoftID is listed, in preorder.
        /// </summary>
        public static List<CategoryView> RetrieveCategoriesBySoftIDs(int ParentID, List<string> SoftIDs)
        {
            List<string> Nodes = RetrieveIDs(ParentID);

            List<CategoryView> Categories = new List<CategoryView>();

            for (int i = 0; i < Nodes.Count; i++)
            {
                CategoryView viewCategory = TreeNodes[Convert.ToInt32(Nodes[i])] as CategoryView;
                if (viewCategory != null)
                {
                    if(SoftIDs.Contains(viewCategory.CategorySensor.SoftID))
                        Categories.Add(viewCategory);
                }
            }

            return Categories;
        }

        /// <summary>
        /// Builds a slash-separated path by walking parent links in the cache from NodeID up to its
        /// database, adding each name at the front. Category names are included only when
        /// IncludeCategoryName is true, but the walk still passes through categories. Example: for
        /// Plant &gt; Line1 &gt; Motor, where Motor is a category, the result is Plant/Line1/Motor
        /// with the flag and Plant/Line1 without it. An ID not in the cache gives an empty string,
        /// and a missing parent ends the walk early.
        /// </summary>
        public static string RetrieveFullPath(int NodeID, bool IncludeCategoryName)
        {
            string fullPath = string.Empty;

            NodeBaseView node = TreeNodes[NodeID] as NodeBaseView;

            while (node != null)
            {
                if (node.TreeNodeType == TreeNodeTypes.Category)
                {
                    if (IncludeCategoryName)
                    {
                        if (fullPath == string.Empty)
                        {
                            fullPath = node.NodeName;
                        }
                        else
                        {
                            fullPath = node.NodeName + "/" + fullPath;
                        }
                    }
                }
                else
                {
                    if (fullPath == string.Empty)
                    {
                        fullPath = node.NodeName;
                    }
                    else
                    {
                        fullPath = node.NodeName + "/" + fullPath;
                    }
                }

                // Categories and tree nodes both step to their parent. Reaching a database ends
                // the walk, so its name becomes the leftmost segment.
                if (node.TreeNodeType == TreeNodeTypes.Category)
                {
                    node = TreeNodes[Convert.ToInt32(node.ParentID)] as NodeBaseView;
                }
                else if (node.TreeNodeType == TreeNodeTypes.TreeNode)
                {
                    node = TreeNodes[Convert.ToInt32(node.ParentID)] as NodeBaseView;
                }
                else if (node.TreeNodeType == TreeNodeTypes.Database)
                {
                    break;
                }
            }

            return fullPath;
        }

        /// <summary>
        /// Loads categories from the database by ID, unlike the static cache-based overloads above.
        /// </summary>
        public List<MeasurementNode> RetrieveCategories(string[] CategoryIDs)
        {
            return _DataAccess.GetCategories(CategoryIDs);
        }

        /// <summary>
        /// Node IDs under ParentNodeID, read from the database. RetrieveIDs below reads the cache
        /// instead.
        /// </summary>
        public List<string> RetrieveNodeIDs(int ParentNodeID)
        {
            return _DataAccess.GetNodeIDs(ParentNodeID);
        }

        /// <summary>
        /// Collects the ID of ParentNodeID and of every descendant from the cache, as strings, in
        /// preorder. An uncached ID gives an empty list.
        /// </summary>
        public static List<string> RetrieveIDs(int ParentNodeID)
        {
            List<string> NodeIDs = new List<string>();

            FillNodeIDs(NodeIDs, ParentNodeID);

            return NodeIDs;
        }

        /// <summary>
        /// ChildNodes on a cached view holds child IDs, which are looked up in the cache again on
        /// recursion. A child missing from the cache is skipped together with its whole branch.
        /// </summary>
        private static void FillNodeIDs(List<string> NodeIDs, int ParentID)
        {
            NodeBaseView ParentNode = TreeNodes[ParentID] as NodeBaseView;

            if (ParentNode != null)
            {
                NodeIDs.Add(ParentNode.NodeID.ToString());

                for (int i = 0; i < ParentNode.ChildNodes.Count; i++)
                {
                    FillNodeIDs(NodeIDs, ParentNode.ChildNodes[i]);
                }
            }
        }

        public NodeBase RetrieveTreeBranchParentNode(int CurrentNodeID, int ParentNodeID)
        {
            return _DataAccess.GetTreeBranchParent(CurrentNodeID, ParentNodeID);
        }

        /// <summary>
        /// Counts alert, warning and danger categories in the cached subtree of ParentID. Returns
        /// null when the subtree holds no categories.
        /// </summary>
        public static SelectedAlarmCountView GetAlarmLevelCount(int ParentID)
        {
            return AlarmLevelCount(RetrieveCategories(ParentID));
        }

        /// <summary>
        /// Same counts for an explicit list of category IDs.
        /// </summary>
        public static SelectedAlarmCountView RetrieveAlarmLevelCount(List<string> CategoryIDs)
        {
            return AlarmLevelCount(RetrieveCategories(CategoryIDs));
        }

        /// <summary>
        /// Fills a SelectedAlarmCountView from cached categories. The icons for Alert, Warning and
        /// Danger come from the stored alarm levels, matched by LevelName against the enum member
        /// names. Each category's current AlarmLevel is counted by the same name match. Categories
        /// with no level, or with a level of another name such as Normal, are not counted. An empty
        /// list returns null, not a view with zero counts.
        /// </summary>
        private static SelectedAlarmCountView AlarmLevelCount(List<CategoryView> _CategoryList)
        {
            AlarmBusinessLogic Bl_Alarm = new AlarmBusinessLogic();
            SelectedAlarmCountView View = null;

            if (_CategoryList.Count > 0)
            {
                View = new SelectedAlarmCountView();
                List<AlarmLevel> AlarmLevels = Bl_Alarm.RetrieveAlarmLevels();

                for (int i = 0; i < AlarmLevels.Count; i++)
                {
                    // Equals is case-sensitive, so a stored level name must match the enum member
                    // name exactly to supply an icon.
                    if (AlarmLevels[i].LevelName.Equals(AlarmBusinessLogic.AlarmLevels.Alert.ToString()))
                    {
                        View.AlertIcon = AlarmLevels[i].LevelColor.ColorIcon.SystemImage;
                    }
                    else if (AlarmLevels[i].LevelName.Equals(AlarmBusinessLogic.AlarmLevels.Warning.ToString()))
                    {
                        View.WarningIcon = AlarmLevels[i].LevelColor.ColorIcon.SystemImage;
                    }
                    else if (AlarmLevels[i].LevelName.Equals(AlarmBusinessLogic.AlarmLevels.Danger.ToString()))
                    {
                        View.DangerIcon = AlarmLevels[i].LevelColor.ColorIcon.SystemImage;
                    }
                }

                // A category whose AlarmLevel is null has not been evaluated or has nothing to
                // show, and it is skipped.
                for (int i = 0; i < _CategoryList.Count; i++)
                {
                    if (_CategoryList[i].AlarmLevel != null)
                    {
                        if (_CategoryList[i].AlarmLevel.LevelName.Equals(AlarmBusinessLogic.AlarmLevels.Alert.ToString()))
                        {
                            View.AlertCount++;
                        }
                        else if (_CategoryList[i].AlarmLevel.LevelName.Equals(AlarmBusinessLogic.AlarmLevels.Warning.ToString()))
                        {
                            View.WarningCount++;
                        }
                        else if (_CategoryList[i].AlarmLevel.LevelName.Equals(AlarmBusinessLogic.AlarmLevels.Danger.ToString()))
                        {
                            View.DangerCount++;
                        }
                    }
                }
            }
            return View;
        }

        public NodeBase RetrieveNode(int NodeID)
        {
            return _DataAccess.GetNode(NodeID);
        }

        public List<NodeBase> RetrieveNodeList(string[] NodeIDs)
        {
            return _DataAccess.GetNodeList(NodeIDs);
        }

        public NodeBase RetrieveEntireNode(int NodeID)
        {
            return _DataAccess.GetEntireNode(NodeID);
        }

        public SysImage RetrieveDatabaseIcon()
        {
            return _DataAccess.GetDatabaseIcon();
        }

        public List<Alarm.Alarm> RetrieveAttachedAlarms(int CategoryID)
        {
            return _DataAccess.GetAttachedAlarms(CategoryID);
        }

        public List<Alarm.Alarm> RetrieveAttachedAlarms(string[] CategoryIDs)
        {
            return _DataAccess.GetAttachedAlarms(CategoryIDs);
        }

        /// <summary>
        /// Display views for the alarms attached to the node with this ID.
        /// </summary>
        public List<AlarmHeaderView> RetrieveAlarmViews(int NodeID)
        {
            return  GetAlarmViews(NodeID);
        }

        /// <summary>
        /// Builds one AlarmHeaderView per attached alarm, holding its ID, its name, a readable
        /// trigger label and a sub-view for each mode the alarm has. Humidity and basic
        /// accelerometer alarms get fixed English labels for their known fields. Other groups show
        /// the TriggerField enum name. For those two groups, a field without a label leaves
        /// TriggerOn unset.
        /// </summary>
        private List<AlarmHeaderView> GetAlarmViews(int NodeID)
        {
            List<AlarmHeaderView> HeaderViews = new List<AlarmHeaderView>();

            List<Alarm.Alarm> _AttachedAlarm = _DataAccess.GetAttachedAlarms(NodeID);

            for (int i = 0; i < _AttachedAlarm.Count; i++)
            {
                AlarmHeaderView HeaderView = new AlarmHeaderView();                               

                HeaderView.AlarmID = _AttachedAlarm[i].AlarmID;
                HeaderView.CategoryID = NodeID;
                HeaderView.AlarmName = _AttachedAlarm[i].AlarmName;
                
                if (_AttachedAlarm[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Humidity_Temperature)
                {
                    if (_AttachedAlarm[i].TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity)
                    {
                        HeaderView.TriggerOn = "Relative Humidity";
                    }
                    else if (_AttachedAlarm[i].TriggerField == AlarmBusinessLogic.FieldsOnTrigger.Dry)
                    {
                        HeaderView.TriggerOn = "Dry Temperature";
                    }
                }
                else if (_AttachedAlarm[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Accelerometer_Basic)
                {
                    if (_AttachedAlarm[i].TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration)
                    {
                        HeaderView.TriggerOn = "Acceleration RMS";
                    }
                    else if (_AttachedAlarm[i].TriggerField == AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration)
                    {
                        HeaderView.TriggerOn = "Acceleration Peak";
                    }
                    else if (_AttachedAlarm[i].TriggerField == AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration)
                    {
                        HeaderView.TriggerOn = "Acceleration Crest Factor";
                    }
                    else if (_AttachedAlarm[i].TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed)
                    {
                        HeaderView.TriggerOn = "Velocity RMS";
                    }
                }
                else
                {
                    HeaderView.TriggerOn = _AttachedAlarm[i].TriggerField.ToString();
                }

                // Each mode's sub-view is built only when the alarm has that mode, so an absent
                // mode leaves its view list unset.
                if (_AttachedAlarm[i].AbsoluteModeAlarm != null)
                {
                    HeaderView.AbsoluteLevels = GetAlarmAbsoluteViews(_AttachedAlarm[i].AbsoluteModeAlarm.AbsoluteLevels, 
                        _AttachedAlarm[i].AlarmSensor.SensorGroupType, _AttachedAlarm[i].TriggerField);
                }

                if (_AttachedAlarm[i].SafeModeAlarm != null)
                {
                    HeaderView.SafeAlarm = GetAlarmSafeView(_AttachedAlarm[i].SafeModeAlarm, 
                        _AttachedAlarm[i].AlarmSensor.SensorGroupType, _AttachedAlarm[i].TriggerField);
                }

                // Temperature, RPM and mass-flow alarms are marked static, so their relative
                // levels are shown as percentages with a % suffix. All other groups show plain
                // differences.
                if (_AttachedAlarm[i].RelativeModeAlarm != null)
                {
                    if (_AttachedAlarm[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture ||
                        _AttachedAlarm[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.RPM ||
                        _AttachedAlarm[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.MassFlow)
                    {
                        HeaderView.RelativeAlarm = GetAlarmRelativeView(_AttachedAlarm[i].RelativeModeAlarm, true, NodeID,
                            _AttachedAlarm[i].AlarmSensor.SensorGroupType, _AttachedAlarm[i].TriggerField);
                    }
                    else
                    {
                        HeaderView.RelativeAlarm = GetAlarmRelativeView(_AttachedAlarm[i].RelativeModeAlarm, false, NodeID,
                            _AttachedAlarm[i].AlarmSensor.SensorGroupType, _AttachedAlarm[i].TriggerField);
                    }
                }

                HeaderViews.Add(HeaderView);
            }

            return HeaderViews;
        }

        /// <summary>
        /// Maps category node IDs to their full paths across all databases, processed in node_id
        /// order. The rescue database is skipped by name. The data layer adds each database's
        /// entries to the shared dictionary.
        /// </summary>
        public Dictionary<int, string> GetMeasurementNodeFullPath()
        {
            Dictionary<int, string> FullPathList = new Dictionary<int, string>();
    
            List<object> Databases = PersistenceFacade.GetInstance.Get(new DatabaseNode(),
                                        new OrderFilter(OrderBy.node_id), DatabaseNode.className);

            for (int i = 0; i < Databases.Count; i++)
            {
                DatabaseNode database = (DatabaseNode)Databases[i];

                if (database.NodeName != BLShared.RescueDatabaseName)
                {
                    _DataAccess.GetAllCategoryDetailsFullPath(Convert.ToInt32(database.NodeID.ToString()), FullPathList);
                }
            }

            return FullPathList;
        }

        /// <summary>
        /// Turns each absolute level into a display row with the level icon, the localized level
        /// name, the threshold and the ValidOn text. Thresholds get the unit conversion that fits
        /// the sensor group and trigger field: temperature, acceleration RMS or peak, or velocity.
        /// Any other threshold is shown as stored. All are rounded to 2 decimals in
        /// BLShared.CurrentCulture, so 3.14159 shows as 3.14, or as 3,14 in a culture that uses a
        /// decimal comma.
        /// </summary>
        private List<AlarmAbsoluteView> GetAlarmAbsoluteViews(List<AbsoluteLevel> AbsoluteLevels, SensorBusinessLogic.SensorGroups SensorGrp, AlarmBusinessLogic.FieldsOnTrigger TriggerField)
        {
            List<AlarmAbsoluteView> AbsoluteViews = new List<AlarmAbsoluteView>();

            for (int i = 0; i < AbsoluteLevels.Count; i++)
            {
                AlarmAbsoluteView AbsoluteView = new AlarmAbsoluteView();

                AbsoluteView.AbosuluteID = AbsoluteLevels[i].AbsoluteLevelID;
                AbsoluteView.LevelIcon = AbsoluteLevels[i].AbsoluteAlarmLevel.LevelColor.ColorIcon.SystemImage;
                // The level's LevelName is the resource key for its localized display name.
                AbsoluteView.LevelName = string.Format(_ResManagerAlarmStrings.GetString(AbsoluteLevels[i].AbsoluteAlarmLevel.LevelName, BLShared.CurrentUICulture));

                // A null threshold leaves ThValue unset, but the row is still added.
                if (AbsoluteLevels[i].ThresholdValue != null)
                {
                    double? thvalue = null;

                    if (SensorGrp == SensorBusinessLogic.SensorGroups.Tempreture)
                    {
                        thvalue = MeasurementBusinessLogic.ConvertTemperatureValue(AbsoluteLevels[i].ThresholdValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Humidity_Temperature
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.Dry)
                    {
                        thvalue = MeasurementBusinessLogic.ConvertTemperatureValue(AbsoluteLevels[i].ThresholdValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration)
                    {
                        thvalue = MeasurementBusinessLogic.ConvertAccelerationValue(AbsoluteLevels[i].ThresholdValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration)
                    {
                        thvalue = MeasurementBusinessLogic.ConvertAccelerationValue(AbsoluteLevels[i].ThresholdValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed)
                    {
                        thvalue = MeasurementBusinessLogic.ConvertVelocityValue(AbsoluteLevels[i].ThresholdValue.Value);
                    }
                    else
                    {
                        thvalue = AbsoluteLevels[i].ThresholdValue;
                    }

                    AbsoluteView.ThValue = Math.Round(thvalue.Value, 2).ToString(BLShared.CurrentCulture);
                }               
                // ValidOn is shown as its enum member name.
                AbsoluteView.ValidOn = (AbsoluteLevels[i].ValidOn).ToString();

                AbsoluteViews.Add(AbsoluteView);
            }

            return AbsoluteViews;
        }

        /// <summary>
        /// Builds the one safe-range row for a safe-mode alarm and always returns a one-element
        /// list. Both limits must be set, because .Value is read on each. They are converted by the
        /// same group and field rules as absolute thresholds and shown as low - high, rounded to 2
        /// decimals: limits 10 and 20.456 give 10 - 20.46. The include flags are passed on
        /// unchanged.
        /// </summary>
        private List<AlarmSafeView> GetAlarmSafeView(SafeModeAlarm SafeModeAlarm, SensorBusinessLogic.SensorGroups SensorGrp, AlarmBusinessLogic.FieldsOnTrigger TriggerField)
        {
            List<AlarmSafeView> SafeViews = new List<AlarmSafeView>();
            AlarmSafeView SafeView = new AlarmSafeView();

            SafeView.SafeID = SafeModeAlarm.SafeModeID;

            double? LowerLimit = null;
            double? UpperLimit = null;
            if (SensorGrp == SensorBusinessLogic.SensorGroups.Tempreture)
            {
                LowerLimit = MeasurementBusinessLogic.ConvertTemperatureValue(SafeModeAlarm.LowerLimit.Value);
                UpperLimit = MeasurementBusinessLogic.ConvertTemperatureValue(SafeModeAlarm.UpperLimit.Value);
            }
            else if (SensorGrp == SensorBusinessLogic.SensorGroups.Humidity_Temperature &&
                TriggerField == AlarmBusinessLogic.FieldsOnTrigger.Dry)
            {
                LowerLimit = MeasurementBusinessLogic.ConvertTemperatureValue(SafeModeAlarm.LowerLimit.Value);
                UpperLimit = MeasurementBusinessLogic.ConvertTemperatureValue(SafeModeAlarm.UpperLimit.Value);
            }
            else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic &&
                TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration)
            {
                LowerLimit = MeasurementBusinessLogic.ConvertAccelerationValue(SafeModeAlarm.LowerLimit.Value);
                UpperLimit = MeasurementBusinessLogic.ConvertAccelerationValue(SafeModeAlarm.UpperLimit.Value);
            }
            else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic &&
                TriggerField == AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration)
            {
                LowerLimit = MeasurementBusinessLogic.ConvertAccelerationValue(SafeModeAlarm.LowerLimit.Value);
                UpperLimit = MeasurementBusinessLogic.ConvertAccelerationValue(SafeModeAlarm.UpperLimit.Value);
            }
            else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic &&
                TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed)
            {
                LowerLimit = MeasurementBusinessLogic.ConvertVelocityValue(SafeModeAlarm.LowerLimit.Value);
                UpperLimit = MeasurementBusinessLogic.ConvertVelocityValue(SafeModeAlarm.UpperLimit.Value);
            }
            else
            {
                LowerLimit = SafeModeAlarm.LowerLimit;
                UpperLimit = SafeModeAlarm.UpperLimit;
            }

            SafeView.SafeRange = Math.Round(LowerLimit.Value, 2).ToString(BLShared.CurrentCulture) + " - " +
                 Math.Round(UpperLimit.Value, 2).ToString(BLShared.CurrentCulture);

            SafeView.InluedLowerBound = SafeModeAlarm.IncludeLowerLimit;
            SafeView.InluedUpperBound = SafeModeAlarm.IncludeUpperLimit;

            SafeViews.Add(SafeView);

            return SafeViews;
        }

        /// <summary>
        /// Builds the one relative-mode header row. It holds a CompareWith text that names the
        /// reference, plus the warning and danger differences for rising and falling levels. A
        /// fixed reference value is converted for display and placed between two resource strings;
        /// a null fixed reference leaves CompareWith unset. The starting-value mode takes its
        /// reference from MaximumMeasurementValue with 0 as the last argument, the same call
        /// GetAlarmLevel uses for that mode.
        /// </summary>
        private List<AlarmRelativeHeaderView> GetAlarmRelativeView(RelativeModeAlarm RelativeModeAlarm,
             bool IsStaticMeasure, int NodeID, SensorBusinessLogic.SensorGroups SensorGrp, AlarmBusinessLogic.FieldsOnTrigger TriggerField)
        {
            List<AlarmRelativeHeaderView> RelativeViews = new List<AlarmRelativeHeaderView>();

            AlarmRelativeHeaderView HeaderRelativeCalcView = new AlarmRelativeHeaderView();

            HeaderRelativeCalcView.RelativeHeaderID = RelativeModeAlarm.RelativeModeID;

            // Only these three modes set CompareWith; any other mode leaves it unset.
            if (RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
            {
                if (RelativeModeAlarm.Reference.ReferenceValue != null)
                {
                    double? refvalue = null;

                    if (SensorGrp == SensorBusinessLogic.SensorGroups.Tempreture)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertTemperatureValue(RelativeModeAlarm.Reference.ReferenceValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Humidity_Temperature
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.Dry)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertTemperatureValue(RelativeModeAlarm.Reference.ReferenceValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertAccelerationValue(RelativeModeAlarm.Reference.ReferenceValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertAccelerationValue(RelativeModeAlarm.Reference.ReferenceValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertVelocityValue(RelativeModeAlarm.Reference.ReferenceValue.Value);
                    }
                    else
                    {
                        refvalue = RelativeModeAlarm.Reference.ReferenceValue;
                    }

                    if(refvalue.HasValue)
                    {
                        HeaderRelativeCalcView.CompareWith = _ResManager.GetString("String59", BLShared.CurrentUICulture) + 
                            (Math.Round(refvalue.Value, 2)).ToString() + _ResManager.GetString("String63", BLShared.CurrentUICulture);
                    }
                    else
                    {
                        HeaderRelativeCalcView.CompareWith = _ResManager.GetString("String59", BLShared.CurrentUICulture) +
                             _ResManager.GetString("String63", BLShared.CurrentUICulture);
                    }                    
                }
            }
            else if (RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.OneBeforeLastMeasurement)
            {
                // The previous-measurement mode has no number to show, only a label.
                HeaderRelativeCalcView.CompareWith = _ResManager.GetString("String60", BLShared.CurrentUICulture);
            }
            else if (RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.StartingValue)
            {
                double? refvalue = null;

                // Read live for this category, so the header shows the current starting value.
                // With no measurements the label is shown without a number.
                double? StartValue = MeasurementBusinessLogic.MaximumMeasurementValue(NodeID, SensorGrp, TriggerField, 0);
                if (StartValue != null)
                {
                    if (SensorGrp == SensorBusinessLogic.SensorGroups.Tempreture)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertTemperatureValue(StartValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Humidity_Temperature
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.Dry)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertTemperatureValue(StartValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertAccelerationValue(StartValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertAccelerationValue(StartValue.Value);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed)
                    {
                        refvalue = MeasurementBusinessLogic.ConvertVelocityValue(StartValue.Value);
                    }
                    else
                    {
                        refvalue = StartValue;
                    }
                }
                
                if(refvalue.HasValue)
                {
                    HeaderRelativeCalcView.CompareWith = _ResManager.GetString("String64", BLShared.CurrentUICulture) +
                       Math.Round(refvalue.Value, 2).ToString() + _ResManager.GetString("String63", BLShared.CurrentUICulture);
                }
                else
                {
                    HeaderRelativeCalcView.CompareWith = _ResManager.GetString("String64", BLShared.CurrentUICulture) +
                      _ResManager.GetString("String63", BLShared.CurrentUICulture);
                }               
            }

            // Each relative level sets either the rising pair or the falling pair, so if several
            // levels share a direction the last one wins. Temperature and peak-acceleration
            // differences go through the percentage conversions and are rounded to 2 decimals.
            // Other fields, including RMS acceleration and velocity, are shown as stored without
            // rounding.
            for (int i = 0; i < RelativeModeAlarm.RelativeLevels.Count; i++)
            {
                if (RelativeModeAlarm.RelativeLevels[i].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp)
                {
                    if (SensorGrp == SensorBusinessLogic.SensorGroups.Tempreture)
                    {
                        HeaderRelativeCalcView.GrowUpWarningValue = Math.Round(MeasurementBusinessLogic.ConvertTemperaturePercentage(RelativeModeAlarm.RelativeLevels[i].WarningDifference.Value), 2).ToString(BLShared.CurrentCulture);
                        HeaderRelativeCalcView.GrowUpDangerValue = Math.Round(MeasurementBusinessLogic.ConvertTemperaturePercentage(RelativeModeAlarm.RelativeLevels[i].DangerDifference.Value), 2).ToString(BLShared.CurrentCulture);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Humidity_Temperature
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.Dry)
                    {
                        HeaderRelativeCalcView.GrowUpWarningValue = Math.Round(MeasurementBusinessLogic.ConvertTemperaturePercentage(RelativeModeAlarm.RelativeLevels[i].WarningDifference.Value), 2).ToString(BLShared.CurrentCulture);
                        HeaderRelativeCalcView.GrowUpDangerValue = Math.Round(MeasurementBusinessLogic.ConvertTemperaturePercentage(RelativeModeAlarm.RelativeLevels[i].DangerDifference.Value), 2).ToString(BLShared.CurrentCulture);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration)
                    {
                        HeaderRelativeCalcView.GrowUpWarningValue = Math.Round(MeasurementBusinessLogic.ConvertAccelerationPercentage(RelativeModeAlarm.RelativeLevels[i].WarningDifference.Value), 2).ToString(BLShared.CurrentCulture);
                        HeaderRelativeCalcView.GrowUpDangerValue = Math.Round(MeasurementBusinessLogic.ConvertAccelerationPercentage(RelativeModeAlarm.RelativeLevels[i].DangerDifference.Value), 2).ToString(BLShared.CurrentCulture);
                    }
                    else
                    {
                        HeaderRelativeCalcView.GrowUpWarningValue = RelativeModeAlarm.RelativeLevels[i].WarningDifference.Value.ToString(BLShared.CurrentCulture);
                        HeaderRelativeCalcView.GrowUpDangerValue = RelativeModeAlarm.RelativeLevels[i].DangerDifference.Value.ToString(BLShared.CurrentCulture);
                    }

                    // Static groups treat differences as percentages of the reference, so a % sign
                    // is added: 10 becomes 10 %.
                    if (IsStaticMeasure)
                    {
                        HeaderRelativeCalcView.GrowUpWarningValue = HeaderRelativeCalcView.GrowUpWarningValue + " %";
                        HeaderRelativeCalcView.GrowUpDangerValue = HeaderRelativeCalcView.GrowUpDangerValue + " %";
                    }
                }
                else if (RelativeModeAlarm.RelativeLevels[i].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingDown)
                {
                    if (SensorGrp == SensorBusinessLogic.SensorGroups.Tempreture)
                    {
                        HeaderRelativeCalcView.GrowDownWarningValue = Math.Round(MeasurementBusinessLogic.ConvertTemperaturePercentage(RelativeModeAlarm.RelativeLevels[i].WarningDifference.Value), 2).ToString(BLShared.CurrentCulture);
                        HeaderRelativeCalcView.GrowDownDangerValue = Math.Round(MeasurementBusinessLogic.ConvertTemperaturePercentage(RelativeModeAlarm.RelativeLevels[i].DangerDifference.Value), 2).ToString(BLShared.CurrentCulture);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Humidity_Temperature
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.Dry)
                    {
                        HeaderRelativeCalcView.GrowDownWarningValue = Math.Round(MeasurementBusinessLogic.ConvertTemperaturePercentage(RelativeModeAlarm.RelativeLevels[i].WarningDifference.Value), 2).ToString(BLShared.CurrentCulture);
                        HeaderRelativeCalcView.GrowDownDangerValue = Math.Round(MeasurementBusinessLogic.ConvertTemperaturePercentage(RelativeModeAlarm.RelativeLevels[i].DangerDifference.Value), 2).ToString(BLShared.CurrentCulture);
                    }
                    else if (SensorGrp == SensorBusinessLogic.SensorGroups.Accelerometer_Basic
                        && TriggerField == AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration)
                    {
                        HeaderRelativeCalcView.GrowDownWarningValue = Math.Round(MeasurementBusinessLogic.ConvertAccelerationPercentage(RelativeModeAlarm.RelativeLevels[i].WarningDifference.Value), 2).ToString(BLShared.CurrentCulture);
                        HeaderRelativeCalcView.GrowDownDangerValue = Math.Round(MeasurementBusinessLogic.ConvertAccelerationPercentage(RelativeModeAlarm.RelativeLevels[i].DangerDifference.Value), 2).ToString(BLShared.CurrentCulture);
                    }
                    else
                    {
                        HeaderRelativeCalcView.GrowDownWarningValue = RelativeModeAlarm.RelativeLevels[i].WarningDifference.Value.ToString(BLShared.CurrentCulture);
                        HeaderRelativeCalcView.GrowDownDangerValue = RelativeModeAlarm.RelativeLevels[i].DangerDifference.Value.ToString(BLShared.CurrentCulture);
                    }

                    if (IsStaticMeasure)
                    {
                        HeaderRelativeCalcView.GrowDownWarningValue = HeaderRelativeCalcView.GrowDownWarningValue + " %";
                        HeaderRelativeCalcView.GrowDownDangerValue = HeaderRelativeCalcView.GrowDownDangerValue + " %";
                    }
                }
            }

            RelativeViews.Add(HeaderRelativeCalcView);

            return RelativeViews;
        }

        public bool IsExtendedCategory(int CategoryID)
        {
            return _DataAccess.IsExtendedCategory(CategoryID);
        }

        public bool IsDatabaseExists(string DatabaseName)
        {
            return _DataAccess.GetDatabaseExists(DatabaseName);
        }

        /// <summary>
        /// Asks the data layer whether a category from SourceNodeID may be created under
        /// TargetNodeID.
        /// </summary>
        public bool IsPossibleToCreateCategory(int SourceNodeID, int TargetNodeID)
        {
            return _DataAccess.IsPossibleToCreateCategory(SourceNodeID, TargetNodeID);
        }

        /// <summary>
        /// Pastes a node through the data layer. When a tree node is dropped onto a tree node,
        /// survey-list items on the target are handled as in ValidateNodeData: the user must agree
        /// and the items must be deleted, or the paste stops and returns false. Both IDs must
        /// resolve to nodes, because their types are read at once.
        /// </summary>
        public bool PasteNode(int SourceNodeID, int TargetNodeID, CopyTypes CopyType, PasteTypes PasteType)
        {
            bool isPasted = false;
            
            NodeBase DraggedNode = RetrieveNode(SourceNodeID);

            // Only a tree node onto a tree node triggers the survey check. Pasting a category, or
            // onto another node type, goes straight to the data layer.
            if (RetrieveNode(TargetNodeID).TreeNodeType == TreeNodeTypes.TreeNode && DraggedNode.TreeNodeType == TreeNodeTypes.TreeNode)
            {
                List<string> parentNodeIDs = new List<string>();
                // The target is the node that would gain the child, so its ID is the one looked up
                // in survey lists.
                parentNodeIDs.Add(TargetNodeID.ToString());

                SurveyListBusinessLogic survey = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170);

                List<SurveyListItem> itemList = survey.RetrieveSurveyListsItemsByNodeIDs(parentNodeIDs);

                if (itemList.Count > 0)
                {
                    if (MessageBox.Show(_ResManager.GetString("String51", BLShared.CurrentUICulture).Replace("\\n", "\n"),
                         _ResManager.GetString("String52", BLShared.CurrentUICulture),
                         MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                        == System.Windows.Forms.DialogResult.No)
                    {
                        return isPasted;
                    }
                    else
                    {
                        List<int> itemIDList = new List<int>();

                        for (int i = 0; i < itemList.Count; i++)
                        {
                            itemIDList.Add(itemList[i].SurveyListItemID.Value);
                        }

                        if(!survey.DeleteSurveyListItem(itemIDList))
                            return isPasted;
                    }
                }
            }

            // CopyType and PasteType are passed to the data layer unchanged.
            if (_DataAccess.PasteNode(SourceNodeID, TargetNodeID, CopyType, PasteType))
            {
                isPasted = true;
            }
            return isPasted;
        }

        /// <summary>
        /// Writes new sibling orders taken from the views. Errors are wrapped in SDTException.
        /// </summary>
        public bool UpdateNodeOrder(List<NodeBaseView> NodeViewList)
        {
            try
            {
                return _DataAccess.UpdateNodeOrder(NodeViewList);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeDataAccess", "UpdateNodeOrder(List<Views.TreeView.NodeBaseView> NodeViewList)");
            }
        }

        /// <summary>
        /// Returns true when the data-layer sensor check passes for all the given categories.
        /// Otherwise it shows an information box and returns false.
        /// </summary>
        public bool CategoriesAttachWithSameSensor(string[] CategoryIDs)
        {
            if (_DataAccess.CheckCategoriesAttachWithSameSensor(CategoryIDs))
            {
                return true;
            }

            MessageBox.Show(_ResManager.GetString("String61", BLShared.CurrentUICulture),
                            _ResManager.GetString("String62", BLShared.CurrentUICulture),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Asterisk);

            return false;
        }

        /// <summary>
        /// Writes the interval to the database for all given categories, then copies it onto the
        /// cached views so the tree shows it without a reload. The cache is left alone when the
        /// write fails.
        /// </summary>
        public bool UpdateCategoryIntervels(int Intervel, CategoryIntervels IntervelType, List<string> CategoryIDs)
        {
            bool isUpdate = false;

            if (_DataAccess.SetCategoryIntervels(Intervel, IntervelType, CategoryIDs.ToArray()))
            {
                // This is the static cache lookup, so the objects changed below are the ones the
                // tree views display. IDs that are not cached are skipped.
                List<CategoryView> CategoryViews = RetrieveCategories(CategoryIDs);

                for (int i = 0; i < CategoryViews.Count; i++)
                {
                    CategoryViews[i].IntervelType = IntervelType;
                    CategoryViews[i].CategoryIntervel = Intervel;
                }

                isUpdate = true;
            }

            return isUpdate;
        }

        /// <summary>
        /// Prefers the path shown by the tree control and falls back to the database path when the
        /// node is not in the tree.
        /// </summary>
        public string RetrieveNodeFullPath(int NodeID)
        {
            string FullPath = string.Empty;

            // The tree control comes from BLShared.GetRefutMaintTree and is searched with the node
            // ID as its key.
            Infragistics.Win.UltraWinTree.UltraTreeNode DragNode =
            BLShared.GetRefutMaintTree().GetNodeByKey(NodeID.ToString());

            if (DragNode != null)
            {
                FullPath = DragNode.FullPath;
            }
            else
            {
                FullPath = _DataAccess.GetNodeFullPath(NodeID);
            }

            return FullPath;
        }

        public string RetrieveNodeFullPath(int NodeID, bool IncludeCategoryName)
        {
            return _DataAccess.GetNodeFullPath(NodeID, IncludeCategoryName);
        }

        /// <summary>
        /// True when the category's next due time, which is the last measurement time plus its
        /// interval, has passed. GetNextMeasurementDate produces the due time as a
        /// culture-formatted string, and it is parsed back here. The g pattern drops seconds, so
        /// the due time is cut to the minute. Example: last measured at 09:15:40 with a 2-hour
        /// interval gives 11:15, and at 11:16 the category is overdue. A null category, no
        /// measurement, an unknown interval unit or an unparsable text all give false.
        /// </summary>
        public static bool IsOverdue(CategoryView Category)
        {
            try
            {
                bool isOverdue = false;
                CultureInfo culture = BLShared.CurrentCulture;

                if (Category != null)
                {
                    // A measurement reader is built for this category and its sensor group to
                    // fetch the latest measurement.
                    MeasurementBusinessLogic bl_measurement = new MeasurementBusinessLogic(Convert.ToInt32(Category.NodeID), Category.CategorySensor.SensorGroupType);

                    MeasurementBase lastMeasurement = bl_measurement.RetrieveLastMeasurement();

                    if (lastMeasurement != null)
                    {
                        DateTime nextMeasurement = DateTime.MinValue;
                        // TryParse leaves MinValue on failure, and the check below treats that as
                        // no due time. The interval must be set for the four known units, because
                        // GetNextMeasurementDate reads Interval.Value.
                        DateTime.TryParse(GetNextMeasurementDate(lastMeasurement.MeasuredDateTime, Category.IntervelType, 
                            Category.CategoryIntervel), culture, DateTimeStyles.AssumeLocal, out nextMeasurement);

                        double remainingTime = 0;
                        if (nextMeasurement != DateTime.MinValue)
                        {
                            // Only the four known units produce a remaining time; for any other
                            // unit it stays 0, which is not overdue.
                            if (Category.IntervelType == CategoryIntervels.Hour || Category.IntervelType == CategoryIntervels.Day ||
                                Category.IntervelType == CategoryIntervels.Week || Category.IntervelType == CategoryIntervels.Month)
                            {
                                // A positive number of minutes means now is past the due time;
                                // zero or less means not yet due.
                                remainingTime = DateTime.Now.Subtract(nextMeasurement).TotalMinutes;
                            }
                        }

                        if (remainingTime > 0)
                        {
                            isOverdue = true;
                        }
                    }
                }

                return isOverdue;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeDataAccess", "IsOverdue(int CategoryID)");
            }
        }

        /// <summary>
        /// Adds the interval to CurrentDate with the culture's calendar and returns the result
        /// formatted with the short date and time pattern g in BLShared.CurrentCulture. AddMonths
        /// clamps to the last day of the target month: one month after the 31st, going into a
        /// 30-day month, lands on the 30th. Unknown units return an empty string, which callers
        /// treat as no due time.
        /// </summary>
        private static string GetNextMeasurementDate(DateTime CurrentDate, CategoryIntervels IntervalType, int? Interval)
        {
            string nextMeasurementDate = string.Empty;
            CultureInfo culture = BLShared.CurrentCulture;

            switch (IntervalType)
            {
                case CategoryIntervels.Hour:

                    nextMeasurementDate = string.Format(culture, "{0:g}", culture.Calendar.AddHours(CurrentDate, Interval.Value));

                    break;
                case CategoryIntervels.Day:

                    nextMeasurementDate = string.Format(culture, "{0:g}", culture.Calendar.AddDays(CurrentDate, Interval.Value));
                    break;
                case CategoryIntervels.Week:

                    nextMeasurementDate = string.Format(culture, "{0:g}", culture.Calendar.AddWeeks(CurrentDate, Interval.Value));
                    break;
                case CategoryIntervels.Month:

                    nextMeasurementDate = string.Format(culture, "{0:g}", culture.Calendar.AddMonths(CurrentDate, Interval.Value));

                    break;

                default:
                    nextMeasurementDate = string.Empty;
                    break;
            }

            return nextMeasurementDate;
        }

        /// <summary>
        /// Lists the categories of the current database whose next measurement falls in the chosen
        /// period. For each category, the last measurement and the interval give a due time through
        /// GetNextMeasurementDate. The period test compares only the week number (GetWeekOfYear) or
        /// the month number (GetMonth) of the due time with that of today or of one week or month
        /// ahead. Each entry holds the category ID, its path, the last time and the due text.
        /// Categories with no measurement or no computable due time are left out.
        /// </summary>
        public static List<ToDoListView> RetrieveToDoList(ToDOPeriods CurrentPeriod)
        {
            CultureInfo culture = BLShared.CurrentCulture;

            List<ToDoListView> listToDoList = new List<ToDoListView>();
            NodeDataAccess dataAccess = new NodeDataAccess();

            // Categories are loaded from the database through a new NodeDataAccess, because this
            // method is static.
            List<MeasurementNode> categoryList = dataAccess.GetAllCategories(Convert.ToInt32(BLShared.CurrentDatabaseID));

            // Reset to false after each added entry, so a match does not carry over to the next
            // category.
            bool isDateAppropriate = false;

            for (int i = 0; i < categoryList.Count; i++)
            {
                MeasurementBusinessLogic bl_measurement = new MeasurementBusinessLogic(Convert.ToInt32(categoryList[i].NodeID));

                MeasurementBase lastMeasurement = bl_measurement.RetrieveLastMeasurement();

                if (lastMeasurement != null)
                {
                    DateTime nextMeasurement = DateTime.MinValue;
                    string nextMeasurementDate = GetNextMeasurementDate(lastMeasurement.MeasuredDateTime, 
                        categoryList[i].CategoryDetail.IntervelType, categoryList[i].CategoryDetail.CategoryIntervel);

                    DateTime.TryParse(nextMeasurementDate, culture, DateTimeStyles.AssumeLocal, out nextMeasurement);

                    if (nextMeasurement != DateTime.MinValue)
                    {
                        switch (CurrentPeriod)
                        {
                            case ToDOPeriods.Current_Week:

                                // Weeks start on Monday, and week 1 is the week that contains the
                                // first day of the year (CalendarWeekRule.FirstDay).
                                if (culture.Calendar.GetWeekOfYear
                                    (nextMeasurement, CalendarWeekRule.FirstDay, DayOfWeek.Monday)
                                     ==
                                    culture.Calendar.GetWeekOfYear
                                    (DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday))
                                {
                                    isDateAppropriate = true;
                                }

                                break;

                            case ToDOPeriods.Next_Week:

                                // Next week means today plus one calendar week; that week's number
                                // is compared with the due time's week.
                                if (culture.Calendar.GetWeekOfYear
                                    (nextMeasurement, CalendarWeekRule.FirstDay, DayOfWeek.Monday)
                                    ==
                                    culture.Calendar.GetWeekOfYear
                                    (culture.Calendar.AddWeeks(DateTime.Now, 1), CalendarWeekRule.FirstDay, DayOfWeek.Monday))
                                {
                                    isDateAppropriate = true;
                                }

                                break;

                            case ToDOPeriods.Current_Month:

                                if (culture.Calendar.GetMonth(nextMeasurement) == culture.Calendar.GetMonth(DateTime.Now))
                                {
                                    isDateAppropriate = true;
                                }

                                break;

                            case ToDOPeriods.Next_Month:

                                if (culture.Calendar.GetMonth(nextMeasurement) == culture.Calendar.GetMonth(culture.Calendar.AddMonths(DateTime.Now, 1)))
                                {
                                    isDateAppropriate = true;
                                }

                                break;

                        }

                        if (isDateAppropriate)
                        {
                            ToDoListView toDoView = new ToDoListView();

                            toDoView.CategoryID = categoryList[i].NodeID;
                            // The path is read from the database for each listed category.
                            toDoView.CategoryPath = dataAccess.GetNodeFullPath(Convert.ToInt32(categoryList[i].NodeID));

                            // The last time is formatted with the same g pattern as the due time,
                            // so both columns read alike.
                            toDoView.LastDate = string.Format(culture, "{0:g}", lastMeasurement.MeasuredDateTime);

                            toDoView.NextDate = nextMeasurementDate;

                            listToDoList.Add(toDoView);
                            isDateAppropriate = false;
                        }
                    }
                }
            }

            return listToDoList;
        }

        public List<Views.Node.DatabaseView> RetrieveDatabaseViews()
        {
            return _DataAccess.GetDatabaseViews();
        }

        /// <summary>
        /// Creates a database named Factory plus a random suffix from BLShared.RandomString, with
        /// the default database icon. Returns null if validation rejects the name, for example when
        /// a database with that name already exists.
        /// </summary>
        public DatabaseNode RandomDatabase()
        {
            string DatabaseName = string.Format(@"Factory{0}", BLShared.RandomString(3, true));
            SysImage databaseIcon = RetrieveDatabaseIcon();

            return SaveAndRetrieveDatabase(DatabaseName, databaseIcon);
        }

        /// <summary>
        /// Creates a tree node under the given parent with a generated name, no icons, no
        /// navigation image and an empty NodeName170. The empty NodeName170 passes name cleaning
        /// unchanged.
        /// </summary>
        public TreeNode RandomTreeNode(int TreeNodeParentID, int NodeLevel)
        {
            List<SysImage> TreeNodeIcons = new List<SysImage>();
            string TreeNodeName = BLShared.GenerateNodeName(NodeLevel, 30);
            string TreeNode170Name = string.Empty;
            SysImage navigationImage = null;

            return SaveAndRetrieveTreeNode(TreeNodeParentID, TreeNodeName, TreeNode170Name, TreeNodeIcons, navigationImage);
        }

        /// <summary>
        /// Names the category after the sensor plus a mode tag: (DY-Ht) or (DY-Rw) for extended
        /// sensors and (ST-Ht) or (ST-Rw) otherwise, with the heterodyned flag tested first. A
        /// sensor with neither flag gets no tag. Every setting takes the sensor defaults and the
        /// category is validated before saving.
        /// </summary>
        public MeasurementNode RandomCategory(int ParentID, Sensor.Sensor CurrentSensor)
        {
            string CategoryNameExt = string.Empty;

            if (CurrentSensor.IsExtended)
            {
                if (CurrentSensor.IsDynamicHeterodyned)
                {
                    CategoryNameExt = "(DY-Ht)";
                }
                else if (CurrentSensor.IsDynamicRaw)
                {
                    CategoryNameExt = "(DY-Rw)";
                }
            }
            else
            {
                if (CurrentSensor.IsStaticHeterodyned)
                {
                    CategoryNameExt = "(ST-Ht)";
                }
                else if (CurrentSensor.IsStaticRaw)
                {
                    CategoryNameExt = "(ST-Rw)";
                }
            }

            return SaveAndRetrieveCategory(CurrentSensor.SensorName + CategoryNameExt, 
                ParentID, CurrentSensor.SoftID, null, null, null, null, null, null, null, null, null, null, 0);
        }

        /// <summary>
        /// Recomputes the alarm levels held in the cache after a change at NodeID. For a category,
        /// its own level is re-evaluated from measurements and then its ancestors are updated. For
        /// any other node, only the chain that starts at that node is updated.
        /// </summary>
        public static void RefreshAlarm(int NodeID)
        {
            try
            {
                // The as-cast gives null both for nodes that are not categories and for IDs not in
                // the cache, and both cases go to the parent-chain refresh.
                CategoryView category = TreeNodes[NodeID] as CategoryView;

                if (category == null)
                {
                    RefreshParentAlarm(NodeID);
                }
                else
                {
                    // The new level is stored on the cached view before the parents are refreshed,
                    // because RefreshParentAlarm reads each child's level from the cache.
                    AlarmLevel CurrentAlarmLevel = GetAlarmLevel(category);
                    category.AlarmLevel = CurrentAlarmLevel;

                    RefreshParentAlarm(Convert.ToInt32(category.ParentID));
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "RefreshAlarm(int CategoryID)");
            }
        }

        /// <summary>
        /// Builds, for each category ID, a list of mode counters, one per attached alarm, each
        /// evaluated against the category's last full measurement. The Hashtable is keyed by the ID
        /// string. A repeated ID makes Hashtable.Add throw, and that is wrapped in SDTException
        /// like any other failure.
        /// </summary>
        public Hashtable GetAlarmLevelCount(List<string> CategoryIDs)
        {
            try
            {
                Hashtable AttachedAlarms = new Hashtable();

                for (int i = 0; i < CategoryIDs.Count; i++)
                {
                    List<AlarmModeCountView> AlarmModeCntViews = new List<AlarmModeCountView>();

                    List<Alarm.Alarm> CategoryAlarms = RetrieveAttachedAlarms(Convert.ToInt32(CategoryIDs[i]));

                    for (int j = 0; j < CategoryAlarms.Count; j++)
                    {
                        AlarmModeCountView AlarmModeCntView = new AlarmModeCountView();
                        AlarmModeCntView._Alarm = CategoryAlarms[j];

                        MeasurementBusinessLogic bl_measurement = new MeasurementBusinessLogic(Convert.ToInt32(CategoryIDs[i]));
                        MeasurementBase lastFullMeasurement = bl_measurement.RetrieveLastFullMeasurement();

                        GetAlarmModeCount(lastFullMeasurement, CategoryAlarms[j], AlarmModeCntView);

                        AlarmModeCntViews.Add(AlarmModeCntView);

                    }

                    // The key is the ID text exactly as passed in.
                    AttachedAlarms.Add(CategoryIDs[i].ToString(), AlarmModeCntViews);

                }

                return AttachedAlarms;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "GetAlarmLevelCount(int CategoryID)");
            }
        }

        /// <summary>
        /// Walks up from a cached tree node. Each tree node's AlarmLevel becomes the child level
        /// with the highest LevelID, or null when no child has a level. The walk stops when the
        /// parent is not a TreeNodeView, and nothing happens if the start node is not one. Example:
        /// children whose levels have IDs 2 and 4, plus one with no level, give the parent level 4.
        /// That level then competes with the parent's siblings one step up.
        /// </summary>
        public static void RefreshParentAlarm(int TreeNodeID)
        {
            TreeNodeView node = TreeNodes[TreeNodeID] as TreeNodeView;

            if (node != null)
            {
                while (node != null)
                {
                    AlarmLevel AlarmLevel = null;

                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        AlarmLevel ChildLevel = null;

                        NodeBaseView childNode = TreeNodes[node.ChildNodes[i]] as NodeBaseView;
                        // Every child ID must be in the cache; the child's type decides which view
                        // class holds its level.
                        if (childNode.TreeNodeType == TreeNodeTypes.Category)
                        {
                            ChildLevel = (TreeNodes[node.ChildNodes[i]] as CategoryView).AlarmLevel;
                        }
                        else if (childNode.TreeNodeType == TreeNodeTypes.TreeNode)
                        {
                            ChildLevel = (TreeNodes[node.ChildNodes[i]] as TreeNodeView).AlarmLevel;
                        }

                        if (ChildLevel != null)
                        {
                            if (AlarmLevel == null)
                            {
                                AlarmLevel = ChildLevel;
                            }
                            else
                            {
                                // A higher LevelID counts as more severe here.
                                if (ChildLevel.LevelID > AlarmLevel.LevelID)
                                {
                                    AlarmLevel = ChildLevel;
                                }
                            }
                        }
                    }
                    node.AlarmLevel = AlarmLevel;

                    // ParentID indexes the cache directly. Hashtable compares boxed keys by value,
                    // so a nullable int that holds a value finds the same entry as the plain int.
                    node = TreeNodes[node.ParentID] as TreeNodeView;
                }
            }
        }
        
        /// <summary>
        /// Derives a category's current alarm level from its attached alarms and the latest
        /// measured values. Alarms are checked in list order, and within each alarm safe mode
        /// first, then absolute levels, then relative levels. Any danger condition stops all
        /// checking at once. Other absolute hits and relative warnings collect level IDs, and the
        /// highest one wins. With alarms but no hits the level is Normal. A category without
        /// measurements, or without attached alarms, gets null.
        /// </summary>
        private static AlarmLevel GetAlarmLevel(CategoryView CurrentCategory)
        {
            try
            {
                AlarmBusinessLogic Bl_Alarm = new AlarmBusinessLogic();

                AlarmLevel DefinedAlarmLevel = null;
                AlarmBusinessLogic.FieldsOnTrigger CheckingField;
                double? MstRecentValue = null;
                bool IsDanger = false;
                List<int> LevelIDs = new List<int>();
                int? TimeOnMeasurement = null;

                // No measurements means no level at all, not Normal.
                if (!MeasurementBusinessLogic.MeasurementAvailable(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.CategorySensor.SensorGroupType))
                    return DefinedAlarmLevel;

                // The alarms come from the cached view, so they are as current as the cache.
                List<Alarm.Alarm> CategoryAlarms = CurrentCategory.AttachedAlarms;
                for (int i = 0; i < CategoryAlarms.Count; i++)
                {
                    CheckingField = CategoryAlarms[i].TriggerField;

                    // Safe mode is a range the value must stay inside, and leaving it is danger.
                    // With IncludeLowerLimit the bound itself is allowed: for limits 10 to 20, a
                    // value of 10 is fine, but without the flag 10 is danger. The upper bound
                    // follows the same rule. These breaks leave the loop over alarms directly.
                    if (CategoryAlarms[i].SafeModeAlarm != null)
                    {
                        MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                            CurrentCategory.CategorySensor.SensorGroupType, CheckingField);

                        // Comparisons against a null limit are false under lifted operators, so a
                        // missing limit never raises danger.
                        if (MstRecentValue != null)
                        {
                            if (CategoryAlarms[i].SafeModeAlarm.IncludeLowerLimit)
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.LowerLimit > MstRecentValue)
                                {
                                    IsDanger = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.LowerLimit >= MstRecentValue)
                                {
                                    IsDanger = true;
                                    break;
                                }
                            }


                            if (CategoryAlarms[i].SafeModeAlarm.IncludeUpperLimit)
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.UpperLimit < MstRecentValue)
                                {
                                    IsDanger = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.UpperLimit <= MstRecentValue)
                                {
                                    IsDanger = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (IsDanger) break;

                    if (CategoryAlarms[i].AbsoluteModeAlarm != null)
                    {
                        for (int j = 0; j < CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels.Count; j++)
                        {
                            // ValidOn One, Five and Ten become 1, 5 and 10 as the last argument of
                            // MaximumMeasurementValue. Any other value passes null.
                            switch (CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].ValidOn)
                            {
                                case AlarmBusinessLogic.ValidOn.One:
                                    TimeOnMeasurement = 1;
                                    break;
                                case AlarmBusinessLogic.ValidOn.Five:
                                    TimeOnMeasurement = 5;
                                    break;
                                case AlarmBusinessLogic.ValidOn.Ten:
                                    TimeOnMeasurement = 10;
                                    break;
                                default:
                                    TimeOnMeasurement = null;
                                    break;
                            }

                            MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                                CurrentCategory.CategorySensor.SensorGroupType, CheckingField, TimeOnMeasurement);

                            // A null measured value or a null threshold makes the lifted
                            // comparison false, so that level does not fire. Danger stops all
                            // checking; any other exceeded level only records its ID.
                            if (MstRecentValue > CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].ThresholdValue)
                            {
                                // GetHashCode on the enum member is compared with LevelID; for an
                                // int-based enum it equals the member's numeric value.
                                if (CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].AbsoluteAlarmLevel.LevelID ==
                                    AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode())
                                {
                                    IsDanger = true;
                                    break;
                                }
                                else
                                {
                                    LevelIDs.Add(Convert.ToInt32(CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].AbsoluteAlarmLevel.LevelID));
                                }
                            }
                        }
                    }

                    // The break inside the absolute loop leaves only the level loop; this one
                    // leaves the loop over alarms.
                    if (IsDanger) break;

                    // Relative mode compares the latest value, from MaximumMeasurementValue with
                    // 1, against a reference. The reference is the fixed ReferenceValue, the
                    // previous measurement, or the starting value from MaximumMeasurementValue
                    // with 0. Without a reference the mode is skipped.
                    if (CategoryAlarms[i].RelativeModeAlarm != null)
                    {
                        double? ReferenceValue = null;
                        double? UpperValues = null;
                        double? LowerValues = null;

                        MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                               CurrentCategory.CategorySensor.SensorGroupType, CheckingField, 1);

                        if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
                        {
                            ReferenceValue = CategoryAlarms[i].RelativeModeAlarm.Reference.ReferenceValue;                            
                        }
                        else if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.OneBeforeLastMeasurement)
                        {
                            ReferenceValue = MeasurementBusinessLogic.OneBeforeLastMeasurementValue(CurrentCategory.NodeID.Value,
                                CurrentCategory.CategorySensor.SensorGroupType, CategoryAlarms[i].TriggerField);
                        }
                        else if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.StartingValue)
                        {
                            ReferenceValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                                CurrentCategory.CategorySensor.SensorGroupType, CheckingField, 0);
                        }

                        if (ReferenceValue != null)
                        {
                            for (int j = 0; j < CategoryAlarms[i].RelativeModeAlarm.RelativeLevels.Count; j++)
                            {
                                // For mass-flow, RPM and temperature alarm sensors, the stored
                                // differences are percentages of the reference; for other groups
                                // they are plain amounts. Example: reference 50 with danger 20 and
                                // warning 10 gives 10 and 5 in the percentage case, so rising
                                // above 60 is danger and above 55 is a warning. In the plain case
                                // the limits are 70 and 60.
                                if (CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.MassFlow ||
                                    CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.RPM ||
                                    CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
                                {
                                    UpperValues = (ReferenceValue * CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].DangerDifference) / 100;
                                    LowerValues = (ReferenceValue * CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].WarningDifference) / 100;
                                }
                                else
                                {
                                    UpperValues = CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].DangerDifference;
                                    LowerValues = CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].WarningDifference;
                                }
                                
                                // Math.Abs makes the sign of the stored difference irrelevant:
                                // rising levels add it to the reference and falling levels
                                // subtract it. The comparisons are strict, so a value exactly on a
                                // limit does not trigger.
                                if (CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp)
                                {
                                    if ((Math.Abs(UpperValues.Value) + ReferenceValue) < MstRecentValue)
                                    {
                                        IsDanger = true;
                                        break;
                                    }

                                    if ((Math.Abs(LowerValues.Value) + ReferenceValue) < MstRecentValue)
                                    {
                                        // A relative hit can only add Warning here; a danger hit
                                        // breaks out instead.
                                        LevelIDs.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode());
                                    }
                                }
                                else if (CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingDown)
                                {
                                    if ((ReferenceValue - Math.Abs(UpperValues.Value)) > MstRecentValue)
                                    {
                                        IsDanger = true;
                                        break;
                                    }
                                    if ((ReferenceValue - Math.Abs(LowerValues.Value)) > MstRecentValue)
                                    {
                                        LevelIDs.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode());
                                    }
                                }
                            }
                        }
                    }

                    // Leaves the loop over alarms after a relative danger, which ended only the
                    // level loop.
                    if (IsDanger) break;
                }

                // LevelID starts at 0 and takes the highest collected ID, so collected IDs 2, 3, 2
                // give 3. The chosen ID is then loaded as a full AlarmLevel.
                if (CategoryAlarms.Count > 0)
                {
                    int LevelID = 0;

                    if (IsDanger)
                    {
                        LevelID = AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode();
                    }
                    else if (LevelIDs.Count == 0)
                    {
                        LevelID = AlarmBusinessLogic.AlarmLevels.Normal.GetHashCode();
                    }
                    else
                    {
                        for (int i = 0; i < LevelIDs.Count; i++)
                        {
                            if (LevelIDs[i] > LevelID)
                            {
                                LevelID = Convert.ToInt32(LevelIDs[i]);
                            }
                        }
                    }
                    DefinedAlarmLevel = Bl_Alarm.RetrieveAlarmLevel(LevelID);
                }

                return DefinedAlarmLevel;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "GetAlarmLevel(Views.TreeView.CategoryView CurrentCategory)");
            }
        }

        /// <summary>
        /// Finds the first triggered alarm by trying trigger fields in a fixed order, from Value
        /// through CrestFactorAcceleration. Each step calls the field-specific overload and moves
        /// on only when its result has no safe, absolute or relative mode set. If nothing triggers,
        /// the last try's result is returned: an Alarm with TriggerField CrestFactorAcceleration
        /// and no mode, so the result is never null.
        /// </summary>
        public static Alarm.Alarm GetMostPriorAlarm(CategoryView CurrentCategory)
        {
            Alarm.Alarm AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.Value);

            if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
            {
                AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.Temperature);

                if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                {
                    AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.RPM);

                    if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null  && AlarmRet.RelativeModeAlarm == null)
                    {
                        AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.MFL);

                        if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                        {
                            AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.Dry);

                            if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                            {
                                AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.USRMS);

                                if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                                {
                                    AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration);

                                    if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                                    {
                                        AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed);

                                        if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                                        {
                                            AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity);

                                            if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                                            {
                                                AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS);

                                                if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                                                {
                                                    AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.USPeak);

                                                    if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                                                    {
                                                        AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration);

                                                        if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                                                        {
                                                            AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor);

                                                            if (AlarmRet.SafeModeAlarm == null && AlarmRet.AbsoluteModeAlarm == null && AlarmRet.RelativeModeAlarm == null)
                                                            {
                                                                AlarmRet = GetMostPriorAlarm(CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return AlarmRet;
        }

        /// <summary>
        /// Returns a new Alarm that carries _CheckingField. If an attached alarm on that field is
        /// triggered now, the Alarm also references the triggered mode and that alarm's sensor. The
        /// safe, absolute and relative tests are those of GetAlarmLevel, but the method returns on
        /// the first hit of any severity. Without measurements or hits the Alarm has no mode set.
        /// </summary>
        public static Alarm.Alarm GetMostPriorAlarm(CategoryView CurrentCategory, AlarmBusinessLogic.FieldsOnTrigger _CheckingField)
        {
            try
            {
                AlarmBusinessLogic Bl_Alarm = new AlarmBusinessLogic();                

                double? MstRecentValue = null;
                List<int> LevelIDs = new List<int>();
                int? TimeOnMeasurement = null;

                // A new Alarm is returned even when nothing triggers, so callers test its mode
                // properties rather than checking for null.
                Alarm.Alarm RetAlarm = new Alarm.Alarm();
                RetAlarm.TriggerField = _CheckingField;
                if (!MeasurementBusinessLogic.MeasurementAvailable(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.CategorySensor.SensorGroupType))
                    return RetAlarm;

                List<Alarm.Alarm> CategoryAlarms = CurrentCategory.AttachedAlarms;
                for (int i = 0; i < CategoryAlarms.Count; i++)
                {
                    // Only alarms on the requested trigger field are examined.
                    if (CategoryAlarms[i].TriggerField == _CheckingField)
                    {
                        if (CategoryAlarms[i].SafeModeAlarm != null)
                        {
                            MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                                CurrentCategory.CategorySensor.SensorGroupType, _CheckingField);

                            if (MstRecentValue != null)
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.IncludeLowerLimit)
                                {
                                    if (CategoryAlarms[i].SafeModeAlarm.LowerLimit > MstRecentValue)
                                    {
                                        RetAlarm.SafeModeAlarm = CategoryAlarms[i].SafeModeAlarm;
                                        RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                        return RetAlarm;
                                    }
                                }
                                else
                                {
                                    if (CategoryAlarms[i].SafeModeAlarm.LowerLimit >= MstRecentValue)
                                    {
                                        RetAlarm.SafeModeAlarm = CategoryAlarms[i].SafeModeAlarm;
                                        RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                        return RetAlarm;
                                    }
                                }


                                if (CategoryAlarms[i].SafeModeAlarm.IncludeUpperLimit)
                                {
                                    if (CategoryAlarms[i].SafeModeAlarm.UpperLimit < MstRecentValue)
                                    {
                                        RetAlarm.SafeModeAlarm = CategoryAlarms[i].SafeModeAlarm;
                                        RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                        return RetAlarm;
                                    }
                                }
                                else
                                {
                                    if (CategoryAlarms[i].SafeModeAlarm.UpperLimit <= MstRecentValue)
                                    {
                                        RetAlarm.SafeModeAlarm = CategoryAlarms[i].SafeModeAlarm;
                                        RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                        return RetAlarm;
                                    }
                                }
                            }
                        }
                        if (CategoryAlarms[i].AbsoluteModeAlarm != null)
                        {
                            for (int j = 0; j < CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels.Count; j++)
                            {
                                switch (CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].ValidOn)
                                {
                                    case AlarmBusinessLogic.ValidOn.One:
                                        TimeOnMeasurement = 1;
                                        break;
                                    case AlarmBusinessLogic.ValidOn.Five:
                                        TimeOnMeasurement = 5;
                                        break;
                                    case AlarmBusinessLogic.ValidOn.Ten:
                                        TimeOnMeasurement = 10;
                                        break;
                                    default:
                                        TimeOnMeasurement = null;
                                        break;
                                }

                                MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                                    CurrentCategory.CategorySensor.SensorGroupType, _CheckingField, TimeOnMeasurement);

                                // Severity is not checked here: the first exceeded level of any
                                // kind returns this absolute mode.
                                if (MstRecentValue > CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].ThresholdValue)
                                {
                                    RetAlarm.AbsoluteModeAlarm = CategoryAlarms[i].AbsoluteModeAlarm;
                                    RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                    return RetAlarm;                                    
                                }
                            }
                        }
                        if (CategoryAlarms[i].RelativeModeAlarm != null)
                        {                           
                            double? ReferenceValue = null;
                            double? UpperValues = null;
                            double? LowerValues = null;

                            MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                                   CurrentCategory.CategorySensor.SensorGroupType, _CheckingField, 1);

                            if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
                            {
                                ReferenceValue = CategoryAlarms[i].RelativeModeAlarm.Reference.ReferenceValue;
                            }
                            else if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.OneBeforeLastMeasurement)
                            {
                                ReferenceValue = MeasurementBusinessLogic.OneBeforeLastMeasurementValue(CurrentCategory.NodeID.Value,
                                    CurrentCategory.CategorySensor.SensorGroupType, CategoryAlarms[i].TriggerField);
                            }
                            else if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.StartingValue)
                            {
                                ReferenceValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                                    CurrentCategory.CategorySensor.SensorGroupType, _CheckingField, 0);
                            }

                            if (ReferenceValue != null)
                            {
                                for (int j = 0; j < CategoryAlarms[i].RelativeModeAlarm.RelativeLevels.Count; j++)
                                {
                                    if (CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.MassFlow ||
                                        CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.RPM ||
                                        CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
                                    {
                                        UpperValues = (ReferenceValue * CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].DangerDifference) / 100;
                                        LowerValues = (ReferenceValue * CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].WarningDifference) / 100;
                                    }
                                    else
                                    {
                                        UpperValues = CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].DangerDifference;
                                        LowerValues = CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].WarningDifference;
                                    }

                                    if (CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp)
                                    {
                                        if ((Math.Abs(UpperValues.Value) + ReferenceValue) < MstRecentValue)
                                        {
                                            RetAlarm.RelativeModeAlarm = CategoryAlarms[i].RelativeModeAlarm;
                                            RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                            return RetAlarm;
                                        }

                                        // A relative warning crossing is reported the same way as
                                        // danger. Only the RelativeModeAlarm reference comes back,
                                        // not which limit fired.
                                        if ((Math.Abs(LowerValues.Value) + ReferenceValue) < MstRecentValue)
                                        {
                                            RetAlarm.RelativeModeAlarm = CategoryAlarms[i].RelativeModeAlarm;
                                            RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                            return RetAlarm;
                                        }
                                    }
                                    else if (CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingDown)
                                    {
                                        if ((ReferenceValue - Math.Abs(UpperValues.Value)) > MstRecentValue)
                                        {
                                            RetAlarm.RelativeModeAlarm = CategoryAlarms[i].RelativeModeAlarm;
                                            RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                            return RetAlarm;
                                        }
                                        if ((ReferenceValue - Math.Abs(LowerValues.Value)) > MstRecentValue)
                                        {
                                            RetAlarm.RelativeModeAlarm = CategoryAlarms[i].RelativeModeAlarm;
                                            RetAlarm.AlarmSensor = CategoryAlarms[i].AlarmSensor;
                                            return RetAlarm;
                                        }
                                    }
                                }
                            }
                        }                        
                    }                    
                }
                
                return RetAlarm;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "GetAlarmLevel(Views.TreeView.CategoryView CurrentCategory)");
            }
        }

        /// <summary>
        /// Maps a stored node to the cache view for its type: database, tree node or category.
        /// Category views copy the interval, sensor, extended flag and attached alarms from
        /// CategoryDetail, which must be set. Any other node type gives null; failures are wrapped
        /// in SDTException.
        /// </summary>
        public static NodeBaseView GetNodeView(NodeBase Node)
        {
            try
            {
                NodeBaseView RetTreeElement = null;

                switch (Node.TreeNodeType)
                {
                    case TreeNodeTypes.Database:

                        DatabaseNode CurrentDatabaseNode = Node as DatabaseNode;

                        RetTreeElement = new Views.TreeView.DatabaseView()
                        {
                            NodeID = CurrentDatabaseNode.NodeID,
                            NodeOrder = CurrentDatabaseNode.NodeOrder,
                            ParentID = CurrentDatabaseNode.ParentID,
                            NodeName = CurrentDatabaseNode.NodeName,
                            TreeNodeType = CurrentDatabaseNode.TreeNodeType,
                            ChildNodeType = CurrentDatabaseNode.ChildNodeType,
                            DatabaseIcon = CurrentDatabaseNode.DatabaseIcon
                        };

                        break;

                    case TreeNodeTypes.TreeNode:

                        TreeNode CurrTreeNode = Node as TreeNode;

                        RetTreeElement = new TreeNodeView()
                        {
                            NodeID = CurrTreeNode.NodeID,
                            NodeOrder = CurrTreeNode.NodeOrder,
                            ParentID = CurrTreeNode.ParentID,
                            NodeName = CurrTreeNode.NodeName,
                            NodeName170 = CurrTreeNode.NodeName170,
                            TreeNodeType = CurrTreeNode.TreeNodeType,
                            ChildNodeType = CurrTreeNode.ChildNodeType,
                            NavigationImage = CurrTreeNode.NavigationImage,
                            AlarmLevel = CurrTreeNode.AlarmLevel,
                            Events = CurrTreeNode.Events
                        };

                        break;

                    case TreeNodeTypes.Category:

                        MeasurementNode currCategory = Node as MeasurementNode;

                        CategoryView viewCategory = new CategoryView()
                        {
                            NodeID = currCategory.NodeID,
                            NodeOrder = currCategory.NodeOrder,
                            ParentID = currCategory.ParentID,
                            NodeName = currCategory.NodeName,
                            TreeNodeType = currCategory.TreeNodeType,
                            ChildNodeType = currCategory.ChildNodeType,
                            AlarmLevel = currCategory.AlarmLevel,
                            CategoryIntervel = currCategory.CategoryDetail.CategoryIntervel,
                            IntervelType = currCategory.CategoryDetail.IntervelType,
                            CategorySensor = currCategory.CategoryDetail.CategorySensor,
                            IsExtended = currCategory.CategoryDetail.CategorySensor.IsExtended,
                            AttachedAlarms = currCategory.AttachedAlarms
                        };

                        // The grease is looked up only when the category has a grease ID;
                        // otherwise the view's Grease stays unset.
                        if (currCategory.CategoryDetail.GreaseId != null)
                        {
                            viewCategory.Grease = GreaseBusinessLogic.FindGrease(currCategory.CategoryDetail.GreaseId.Value);
                        }

                        RetTreeElement = viewCategory;

                        break;
                }
                return RetTreeElement;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "Views.TreeView.NodeBaseView  GetCategoryView(NodeBase Node)");
            }
        }

        /// <summary>
        /// Cleans a tree node's two names in place and reports whether either one changed. NodeName
        /// keeps only printable ASCII, codes 32 to 126. NodeName170 is uppercased from a to z and
        /// then keeps only A to Z, 0 to 9 and space. Example: Pump plus a tab plus 1 becomes Pump1,
        /// and pump-1 becomes PUMP1. Lowercase letters count as a change, so the second case
        /// returns true. Each change is logged as a warning. A null node returns false; both names
        /// must be non-null.
        /// </summary>
        public static bool ValidateTreeNodeName(TreeNode Node)
        {
            try
            {
                if (Node == null)
                    return false;

                bool ChangedName = false;
                bool SpecialCharactersRemoved = false;
                bool SDT170NameErr = false;

                string TNstr = string.Empty;
                string TN170str = string.Empty;

                // The cleaned name is built up one character at a time in TNstr.
                char[] tnChars = Node.NodeName.ToCharArray();
                for (int i = 0; i < tnChars.Length; i++)
                {
                    int tnchar = Convert.ToInt32(tnChars[i]);
                    if (tnchar >= 32 && tnchar <= 126)
                    {
                        TNstr += tnChars[i];
                    }
                    else
                    {
                        SpecialCharactersRemoved = true;
                    }
                }

                if (SpecialCharactersRemoved)
                {
                    Log.Instance.LogMsg("Invalid character removed from nodename, node id=" + Node.NodeID.ToString() +
                        " and node name =" + Node.NodeName + " and new node name=" + TNstr, Log.Level.Warning);

                    ChangedName = true;
                }

                char[] sdt170Chars = Node.NodeName170.ToCharArray();
                for (int i = 0; i < sdt170Chars.Length; i++)
                {
                    int sd170c = Convert.ToInt32(sdt170Chars[i]);
                    if (sd170c >= 97 && sd170c <= 122)
                    {
                        // A lowercase letter is shifted by 32 to its uppercase code. It counts as
                        // a change even though the letter is kept.
                        sd170c -= 32;
                        sdt170Chars[i] = Convert.ToChar(sd170c);
                        SDT170NameErr=true;
                    }
                    // This test runs after the uppercase shift, so converted letters pass it.
                    if ((sd170c >= 65 && sd170c <= 90) || (sd170c >= 48 && sd170c <= 57) ||
                        (sd170c == 32))
                        {
                        TN170str += sdt170Chars[i].ToString();
                    }
                    else
                    {
                        SDT170NameErr = true;
                    }
                }
                
                if (SDT170NameErr)
                {
                    Log.Instance.LogMsg("Invalid character removed from nodename170, node id=" + Node.NodeID.ToString() +
                        " and node name170 =" + Node.NodeName170 + " and new name170=" + TN170str, Log.Level.Warning);

                    ChangedName = true;
                }

                // Both names are written back even when unchanged, so the node always leaves with
                // cleaned values.
                Node.NodeName = TNstr;
                Node.NodeName170 = TN170str;

                return ChangedName;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "ValidateTreeNodeName(TreeNode Node)");
            }
        }

        /// <summary>
        /// Counts, for one category, how many checks stand at danger, warning or alert across all
        /// attached alarms. It uses the same tests as GetAlarmLevel but never stops early. The two
        /// safe-mode bounds are tested separately, and each absolute level adds to the counter of
        /// its own severity. The result is keyed by the Danger, Warning and Alert enum values. It
        /// stays empty when the category is null, has no current AlarmLevel or has no measurements.
        /// </summary>
        private static Hashtable AlarmLevelCount(CategoryView CurrentCategory)
        {
            try
            {
                AlarmBusinessLogic Bl_Alarm = new AlarmBusinessLogic();
                AlarmBusinessLogic.FieldsOnTrigger CheckingField;
                double? MstRecentValue = null;
                Hashtable AttachedAlarmLevelCnt = new Hashtable();
                int? TimeOnMeasurement = null;

                int DangerCnt = 0;
                int WarningCnt = 0;
                int AlertCnt = 0;

                if (CurrentCategory == null)
                    return AttachedAlarmLevelCnt;

                if (CurrentCategory.AlarmLevel == null)
                    return AttachedAlarmLevelCnt;

                if (!MeasurementBusinessLogic.MeasurementAvailable(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.CategorySensor.SensorGroupType))
                    return AttachedAlarmLevelCnt;

                List<Alarm.Alarm> CategoryAlarms = CurrentCategory.AttachedAlarms;
                for (int i = 0; i < CategoryAlarms.Count; i++)
                {
                    CheckingField = CategoryAlarms[i].TriggerField;

                    if (CategoryAlarms[i].SafeModeAlarm != null)
                    {
                        MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                            CurrentCategory.CategorySensor.SensorGroupType, CheckingField);

                        if (MstRecentValue != null)
                        {
                            if (CategoryAlarms[i].SafeModeAlarm.IncludeLowerLimit)
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.LowerLimit > MstRecentValue)
                                {
                                    DangerCnt++;
                                }
                            }
                            else
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.LowerLimit >= MstRecentValue)
                                {
                                    DangerCnt++;
                                }
                            }

                            if (CategoryAlarms[i].SafeModeAlarm.IncludeUpperLimit)
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.UpperLimit < MstRecentValue)
                                {
                                    DangerCnt++;
                                }
                            }
                            else
                            {
                                if (CategoryAlarms[i].SafeModeAlarm.UpperLimit <= MstRecentValue)
                                {
                                    DangerCnt++;
                                }
                            }
                        }
                    }
                    
                    if (CategoryAlarms[i].AbsoluteModeAlarm != null)
                    {
                        for (int j = 0; j < CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels.Count; j++)
                        {                            
                            switch (CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].ValidOn)
                            {
                                case AlarmBusinessLogic.ValidOn.One:
                                    TimeOnMeasurement = 1;
                                    break;
                                case AlarmBusinessLogic.ValidOn.Five:
                                    TimeOnMeasurement = 5;
                                    break;
                                case AlarmBusinessLogic.ValidOn.Ten:
                                    TimeOnMeasurement = 10 ;
                                    break;
                                default:
                                    TimeOnMeasurement = null;
                                    break;
                            }

                            MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                                CurrentCategory.CategorySensor.SensorGroupType, CheckingField, TimeOnMeasurement);

                            if (MstRecentValue > CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].ThresholdValue)
                            {
                                if (CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].AbsoluteAlarmLevel.LevelID ==
                                    AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode())
                                {
                                    DangerCnt++;
                                }
                                else if (CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].AbsoluteAlarmLevel.LevelID ==
                                    AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode())
                                {
                                    WarningCnt++;
                                }
                                else if (CategoryAlarms[i].AbsoluteModeAlarm.AbsoluteLevels[j].AbsoluteAlarmLevel.LevelID ==
                                    AlarmBusinessLogic.AlarmLevels.Alert.GetHashCode())
                                {
                                    AlertCnt++;
                                }
                            }
                        }
                    }
                    
                    if (CategoryAlarms[i].RelativeModeAlarm != null)
                    {
                        double? ReferenceValue = null;
                        double? UpperValues = null;
                        double? LowerValues = null;

                        MstRecentValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                               CurrentCategory.CategorySensor.SensorGroupType, CheckingField, 1);

                        if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
                        {
                            ReferenceValue = CategoryAlarms[i].RelativeModeAlarm.Reference.ReferenceValue;
                        }
                        else if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.OneBeforeLastMeasurement)
                        {
                            ReferenceValue = MeasurementBusinessLogic.OneBeforeLastMeasurementValue(CurrentCategory.NodeID.Value,
                                CurrentCategory.CategorySensor.SensorGroupType, CategoryAlarms[i].TriggerField);
                        }
                        else if (CategoryAlarms[i].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.StartingValue)
                        {
                            ReferenceValue = MeasurementBusinessLogic.MaximumMeasurementValue(CurrentCategory.NodeID.Value,
                                CurrentCategory.CategorySensor.SensorGroupType, CheckingField, 0);
                        }

                        if (ReferenceValue != null)
                        {
                            for (int j = 0; j < CategoryAlarms[i].RelativeModeAlarm.RelativeLevels.Count; j++)
                            {
                                if (CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.MassFlow ||
                                    CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.RPM ||
                                    CategoryAlarms[i].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
                                {
                                    UpperValues = (ReferenceValue * CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].DangerDifference) / 100;
                                    LowerValues = (ReferenceValue * CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].WarningDifference) / 100;
                                }
                                else
                                {
                                    UpperValues = CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].DangerDifference;
                                    LowerValues = CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].WarningDifference;
                                }

                                if (CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp)
                                {
                                    // Each rising level adds danger or, failing that, a warning,
                                    // so one level adds at most one count.
                                    if ((Math.Abs(UpperValues.Value) + ReferenceValue) < MstRecentValue)
                                    {
                                        DangerCnt++;
                                    }
                                    else if ((Math.Abs(LowerValues.Value) + ReferenceValue) < MstRecentValue)
                                    {
                                        WarningCnt++;
                                    }
                                }
                                else if (CategoryAlarms[i].RelativeModeAlarm.RelativeLevels[j].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingDown)
                                {
                                    if ((ReferenceValue - Math.Abs(UpperValues.Value)) > MstRecentValue)
                                    {
                                        DangerCnt++;
                                    }
                                    else if ((ReferenceValue - Math.Abs(LowerValues.Value)) > MstRecentValue)
                                    {
                                        WarningCnt++;
                                    }
                                }
                            }
                        }
                    }

                }

                // All three keys are added only on this full path. The early returns above give an
                // empty table, so readers have to allow for missing keys.
                AttachedAlarmLevelCnt.Add(AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode(), DangerCnt);
                AttachedAlarmLevelCnt.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode(), WarningCnt);
                AttachedAlarmLevelCnt.Add(AlarmBusinessLogic.AlarmLevels.Alert.GetHashCode(), AlertCnt);
                return AttachedAlarmLevelCnt;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeBusinessLogic", "GetAlarmLevel(Views.TreeView.CategoryView CurrentCategory)");
            }
        }

        /// <summary>
        /// Evaluates one alarm against one given measurement and increments the counters on
        /// CountView. The values are first taken from the measurement according to its sensor
        /// group, then the one named by the alarm's trigger field is chosen. A field the group does
        /// not supply stays null, and no counter moves for it because lifted comparisons with null
        /// are false. Safe, absolute and relative modes are then tested with the rules of
        /// GetAlarmLevel.
        /// </summary>
        private void GetAlarmModeCount(MeasurementBase CurrentMeasurement, Alarm.Alarm CurrentAlarm, AlarmModeCountView CountView)
        {
            NodeBusinessLogic Bl_Node = new NodeBusinessLogic();
            double? Primeval = null;
            double? Peakval = null;
            double? RealPeakval = null;
            double? CrestFactorVal = null;
            double? Speedval = null;
            double? HumidityPrimeval = null;
            double? HumidityPeakval = null;
            double? MeasureValue = null;

            // The measurement must be of the subclass that matches its group, because the as-casts
            // below are used without a null check.
            switch (CurrentMeasurement.Sensor.SensorGroupType)
            {
                case SensorBusinessLogic.SensorGroups.RPM:
                case SensorBusinessLogic.SensorGroups.Tempreture:
                case SensorBusinessLogic.SensorGroups.MassFlow:

                    Primeval = CurrentMeasurement.MeasuredPrimeValue;
                    break;

                case SensorBusinessLogic.SensorGroups.Humidity_Temperature:

                    // The dry temperature and the relative humidity, for the Dry and
                    // RelativeHumidity fields below.
                    HumidityMeasurement Tempbase = CurrentMeasurement as HumidityMeasurement;

                    HumidityPrimeval = Tempbase.MeasuredPrimeValue;
                    HumidityPeakval = Tempbase.MeasuredRelativeHumidityValue;
                    break;

                case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                case SensorBusinessLogic.SensorGroups.Acoustic_Basic:

                    BasicMeasurement UltrasoundBase = CurrentMeasurement as BasicMeasurement;

                    Primeval = UltrasoundBase.MeasuredPrimeValue;
                    Peakval = UltrasoundBase.MeasuredPeakValue;
                    RealPeakval = UltrasoundBase.RealPeakValue;
                    CrestFactorVal = UltrasoundBase.CrestFactor;
                    break;

                case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:

                    AcceleroStaticMeasurement AccelroStaticBase = CurrentMeasurement as AcceleroStaticMeasurement;

                    Primeval = AccelroStaticBase.MeasuredPrimeValue;
                    RealPeakval = AccelroStaticBase.RealPeakValue;
                    CrestFactorVal = AccelroStaticBase.CrestFactor;
                    Speedval = AccelroStaticBase.Speed;
                    break;
            }

            // Maps the trigger field to one extracted value: RMS-type and single-value fields use
            // the prime value, USMaxRMS the peak, the peak fields the real peak, the crest-factor
            // fields the crest factor, RMSSpeed the speed, and the humidity fields their two
            // values.
            switch (CurrentAlarm.TriggerField)
            {
                case AlarmBusinessLogic.FieldsOnTrigger.USRMS:
                case AlarmBusinessLogic.FieldsOnTrigger.Value:
                case AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration:
                case AlarmBusinessLogic.FieldsOnTrigger.Temperature:
                case AlarmBusinessLogic.FieldsOnTrigger.RPM:
                case AlarmBusinessLogic.FieldsOnTrigger.MFL:
                    MeasureValue = Primeval;
                    break;

                case AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS:
                    MeasureValue = Peakval;
                    break;

                case AlarmBusinessLogic.FieldsOnTrigger.USPeak:
                case AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration:
                    MeasureValue = RealPeakval;
                    break;

                case AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor:
                case AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration:
                    MeasureValue = CrestFactorVal;
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed:
                    MeasureValue = Speedval;
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.Dry:
                    MeasureValue = HumidityPrimeval;
                    break;
                case AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity:
                    MeasureValue = HumidityPeakval;
                    break;
            }

            // Either bound adds to the one shared safe-danger counter.
            if (CurrentAlarm.SafeModeAlarm != null)
            {
                if (CurrentAlarm.SafeModeAlarm.IncludeLowerLimit)
                {
                    if (CurrentAlarm.SafeModeAlarm.LowerLimit > MeasureValue)
                    {
                        CountView._SafeDangerCnt++;
                    }
                }
                else
                {
                    if (CurrentAlarm.SafeModeAlarm.LowerLimit >= MeasureValue)
                    {
                        CountView._SafeDangerCnt++;
                    }
                }

                if (CurrentAlarm.SafeModeAlarm.IncludeUpperLimit)
                {
                    if (CurrentAlarm.SafeModeAlarm.UpperLimit < MeasureValue)
                    {
                        CountView._SafeDangerCnt++;
                    }
                }
                else
                {
                    if (CurrentAlarm.SafeModeAlarm.UpperLimit <= MeasureValue)
                    {
                        CountView._SafeDangerCnt++;
                    }
                }
            }
            if (CurrentAlarm.AbsoluteModeAlarm != null)
            {
                for (int i = 0; i < CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels.Count; i++)
                {

                    // The absolute counters keep only the worst severity seen. A danger hit clears
                    // the warning and alert counts. A warning counts only while no danger has been
                    // seen, and clears alerts. An alert counts only while neither has been seen.
                    // Example: levels alert 5, warning 10 and danger 15 in that order, with a
                    // value of 12. The alert count goes to 1, the warning then clears it and
                    // counts 1, and danger is not exceeded, leaving only warning 1.
                    if (MeasureValue > CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].ThresholdValue)
                    {
                        if (CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].AbsoluteAlarmLevel.LevelID == 
                            AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode())
                        {
                            CountView._AbosluteWarningCnt = 0;
                            CountView._AbosluteAlertCnt = 0;
                            CountView._AbosluteDangerCnt++;
                        }
                        else if (CountView._AbosluteDangerCnt == 0)
                        {
                            if (Convert.ToInt32(CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].AbsoluteAlarmLevel.LevelID) ==
                                AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode())
                            {
                                CountView._AbosluteAlertCnt = 0;                                
                                CountView._AbosluteWarningCnt++;
                            }
                            else if (Convert.ToInt32(CurrentAlarm.AbsoluteModeAlarm.AbsoluteLevels[i].AbsoluteAlarmLevel.LevelID) ==
                                AlarmBusinessLogic.AlarmLevels.Alert.GetHashCode() && CountView._AbosluteWarningCnt == 0)
                            {
                                CountView._AbosluteAlertCnt++;
                            }
                        }

                    }
                }
            }
            if (CurrentAlarm.RelativeModeAlarm != null)
            {
                double? ReferenceValue = null;
                double? UpperValues = null;
                double? LowerValues = null;

                // A fixed reference comes from the alarm definition. The other two modes read the
                // history of the measurement's category.
                if (CurrentAlarm.RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
                {
                    ReferenceValue = CurrentAlarm.RelativeModeAlarm.Reference.ReferenceValue;
                }
                else if (CurrentAlarm.RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.OneBeforeLastMeasurement)
                {
                    // The previous measurement is found relative to this measurement's own time,
                    // not to the latest one.
                    MeasurementBusinessLogic Bl_Measure = new MeasurementBusinessLogic(Convert.ToInt32(CurrentMeasurement.CategoryID));
                    ReferenceValue = Bl_Measure.RetrieveOneBeforeLastMeasurementValue(CurrentMeasurement.MeasuredDateTime, CurrentAlarm.TriggerField);
                }
                else if (CurrentAlarm.RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.StartingValue)
                {
                    MeasurementBusinessLogic Bl_Measure = new MeasurementBusinessLogic(Convert.ToInt32(CurrentMeasurement.CategoryID));
                    ReferenceValue = Bl_Measure.RetrieveMaximumMeasurementValue(CurrentAlarm.TriggerField, 0);
                }

                if (ReferenceValue != null)
                {
                    // Relative counting uses the same percentage rule for mass flow, RPM and
                    // temperature as GetAlarmLevel. Each level adds to either its danger counter
                    // or its warning counter, never both.
                    for (int i = 0; i < CurrentAlarm.RelativeModeAlarm.RelativeLevels.Count; i++)
                    {
                        if (CurrentAlarm.AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.MassFlow ||
                            CurrentAlarm.AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.RPM ||
                            CurrentAlarm.AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
                        {
                            UpperValues = (ReferenceValue * CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference) / 100;
                            LowerValues = (ReferenceValue * CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference) / 100;
                        }
                        else
                        {
                            UpperValues = CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].DangerDifference;
                            LowerValues = CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].WarningDifference;
                        }

                        if (CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp)
                        {
                            if ((Math.Abs(UpperValues.Value) + ReferenceValue) < MeasureValue)
                            {
                                CountView._RelateUpDangerCnt++;
                            }
                            else if ((Math.Abs(LowerValues.Value) + ReferenceValue) < MeasureValue)
                            {
                                CountView._RelateUpWarningCnt++;
                            }
                        }
                        else if (CurrentAlarm.RelativeModeAlarm.RelativeLevels[i].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingDown)
                        {
                            if ((ReferenceValue - Math.Abs(UpperValues.Value)) > MeasureValue)
                            {
                                CountView._RelateDownDangerCnt++;
                            }
                            else if ((ReferenceValue - Math.Abs(LowerValues.Value)) > MeasureValue)
                            {
                                CountView._RelateDownWarningCnt++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Name to use when pasting NodeName under ParentID, as the data layer chooses it.
        /// </summary>
        public string GetPasteNodeName(int ParentID, string NodeName)
        {
            return _DataAccess.GetPasteNodeName(ParentID, NodeName);
        }

        /// <summary>
        /// Forwards the counter delegate to and from the data layer.
        /// </summary>
        public NodeInsertUpdateCounter NodeCounterDelegate
        {
            get
            {
                return _DataAccess.NodeCounterDelegate;
            }
            set
            {
                _DataAccess.NodeCounterDelegate = value;
            }
        }
    }
}
