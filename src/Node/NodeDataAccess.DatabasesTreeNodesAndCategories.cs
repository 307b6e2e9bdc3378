/*
 * Reads and writes the rows of tbl_mast_nodes that make up a hierarchy of databases, tree nodes
 * and measurement categories, and attaches related data such as node images, navigation images,
 * events, category details, attached alarms and alarm levels. Methods that read or write node rows
 * themselves branch on _Database.DbType: the SQLite path builds SQL text in the shared _sSQL field
 * and reads through ExecuteReader, while other database types mostly go through
 * PersistenceFacade.GetInstance with filter objects. Both update methods write the node together
 * with its related images or details inside one transaction, commit, and only then call
 * ModifyTreeNode or ModifyCategory. GetEntireDatabaseForBackup assembles a TreeStructure from a
 * database node, its operators, survey lists, grease list, tree nodes, categories and, optionally,
 * measurements grouped by sensor type.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using UltraWave_Suite.Database;
using UltraWave_Suite.Operator;
using UltraWave_Suite.SystemImage;
using UltraWave_Suite.Event;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.SurveyList;
using UltraWave_Suite.Grease;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.Persistency.Model.Filters;

namespace UltraWave_Suite.Node
{
	public partial class NodeDataAccess : DataAccess
    {
        #region GetDatabases

        /// <summary>
        /// This function will return a list of all the databases
        /// </summary>
        /// <returns> List of DatabaseNodes </returns>
        public List<DatabaseNode> GetDatabases(bool WithIcon)
        {
            IDataReader Reader = null;
            List<DatabaseNode> DatabaseList = new List<DatabaseNode>();

            // Loads every node whose key marks it as a database. SQLite reads the rows directly,
            // and other database types ask the persistence facade for DatabaseNode objects ordered
            // by node_id. With WithIcon set, each database gets only the first image returned for
            // it, or none when that list is empty. Without WithIcon, DatabaseIcon is left as the
            // node was built.
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // GetHashCode on the TreeNodeTypes value supplies the key compared against
                // node_key, so only database-type rows are selected. Ordering by node_id keeps the
                // list order stable from call to call.
                _sSQL = string.Format(@"select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_key={0} order by node_id;",
                                          NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());

                try
                {
                    Reader = ExecuteReader(_sSQL);

                    while (Reader.Read())
                    {
                        DatabaseNode Database = new DatabaseNode();

                        // Numeric columns are converted from their text form, so each must hold an
                        // integer. A DBNull reads as an empty string and makes Convert.ToInt32
                        // throw.
                        Database.NodeID = Convert.ToInt32(Reader["node_id"].ToString());
                        Database.NodeName = Reader["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            Database.NodeName170 = Reader["node_name_170"].ToString();
                        Database.ParentID = Convert.ToInt32(Reader["node_parentid"].ToString());
                        Database.NodeOrder = Convert.ToInt32(Reader["node_order"].ToString());

                        // write the entry in log
                        Log.Instance.LogMsg("database node read from DB - " + _Database.DbType.ToString() + "\nInfo - " + Database.ToString(), Log.Level.Verbose);

                        // Each database row is logged at Verbose level, with the store type and
                        // the node's ToString text, before it is added.
                        DatabaseList.Add(Database);
                    }
                    // The reader is closed before the icon loop, because each icon lookup goes
                    // through the image manager as a separate call. The finally block closes it
                    // again if an exception leaves it open.
                    Reader.Close();

                    // Read Node Icons from DB
                    if (WithIcon)
                    {
                        // Icons are fetched one node at a time, so N databases mean N calls to
                        // RetrieveNodeImagesAttachWithNode. Only the first image of each result is
                        // kept.
                        for (int i = 0; i < DatabaseList.Count; i++)
                        {
                            List<SysImage> SysImageList = _ImageManager.RetrieveNodeImagesAttachWithNode(
                                                               Convert.ToInt32(DatabaseList[i].NodeID));

                            if (SysImageList.Count > 0)
                                DatabaseList[i].DatabaseIcon = SysImageList[0];
                        }
                    }

                    // return the database list
                    return DatabaseList;
                }
                catch (Exception e)
                {
                    // On the SQLite path, failures are logged at Error level with their message
                    // and then rethrown. The non-SQLite branch below rethrows without logging.
                    Log.Instance.LogMsg("List<Database> GetDatabases(bool WithIcon) Exception: " + 
                                            e.Message, Log.Level.Error);
                    throw e;
                }
                finally
                {
                    if (Reader != null)
                        Reader.Close();
                }
            }
            else
            {
                try
                {
                    // The facade returns untyped objects of the DatabaseNode class, ordered by
                    // node_id. Each one is cast back to DatabaseNode as it is processed and copied
                    // into the result.
                    List<object> lstdb = PersistenceFacade.GetInstance.Get(
                        new DatabaseNode(), new OrderFilter(OrderBy.node_id), DatabaseNode.className);

                    for (int i = 0; i < lstdb.Count; i++)
                    {
                        // Read Node Icons from DB
                        if (WithIcon)
                        {
                            // Here the WithIcon lookup runs inside the same loop, before the node
                            // is logged and added, rather than in a second pass.
                            List<SysImage> SysImageList = _ImageManager.RetrieveNodeImagesAttachWithNode(
                                                               Convert.ToInt32(((DatabaseNode)lstdb[i]).NodeID));

                            if (SysImageList.Count > 0)
                                ((DatabaseNode)lstdb[i]).DatabaseIcon = SysImageList[0];
                        }

                        // write the entry in log
                        Log.Instance.LogMsg("database node read from DB - " + _Database.DbType.ToString() +
                                                  "\nInfo - " + ((DatabaseNode)lstdb[i]).ToString(), Log.Level.Verbose);

                        // Add database into the list
                        DatabaseList.Add((DatabaseNode)lstdb[i]);
                    }

                    // return the database list
                    return DatabaseList;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// This function will return a specified list of databases
        /// </summary>
        public List<DatabaseNode> GetDatabases(string[] DatabaseIDs)
        {
            IDataReader Reader = null;
            List<DatabaseNode> DatabaseList = new List<DatabaseNode>();

            // Returns only the databases whose IDs appear in DatabaseIDs. Unlike the other
            // overload, it always attaches the first node image as DatabaseIcon and writes no
            // per-node log entry. IDs with no matching row, or on SQLite with no database-type
            // row, are simply absent from the result.
            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // Each ID is parsed with Convert.ToInt32 and written back as text, so a
                // non-numeric entry throws a FormatException before any query runs. For example
                // {"12", "5"} becomes node_id in (12,5). Results follow node_id order, not the
                // order in which the IDs were given.
                _sSQL = string.Format(
                    @"select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_key={0} and node_id in ({1}) order by node_id;",
                    NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode(),
                    string.Join(",", Array.ConvertAll(DatabaseIDs, ID => Convert.ToInt32(ID).ToString())));
                
                try
                {
                    Reader = ExecuteReader(_sSQL, true);

                    while (Reader.Read())
                    {
                        DatabaseNode Database = new DatabaseNode();

                        Database.NodeID = Convert.ToInt32(Reader["node_id"].ToString());
                        Database.NodeName = Reader["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            Database.NodeName170 = Reader["node_name_170"].ToString();
                        Database.ParentID = Convert.ToInt32(Reader["node_parentid"].ToString());
                        Database.NodeOrder = Convert.ToInt32(Reader["node_order"].ToString());

                        DatabaseList.Add(Database);
                    }
                    Reader.Close();

                    // Read the Node Icons from the DB
                    for (int i = 0; i < DatabaseList.Count; i++)
                    {
                        List<SysImage> SysImageList = _ImageManager.RetrieveNodeImagesAttachWithNode(
                                                           Convert.ToInt32(DatabaseList[i].NodeID));

                        if (SysImageList.Count > 0)
                            DatabaseList[i].DatabaseIcon = SysImageList[0];
                    }

                    // Return the Database List
                    return DatabaseList;
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (Reader != null)
                        Reader.Close();
                }
            }
            else
            {
                try
                {
                    // NodeIDListFilter limits the facade query to the given IDs, and OrderFilter
                    // sorts by node_id, matching the ordering of the SQLite branch.
                    List<object> lstdb = PersistenceFacade.GetInstance.Get(
                        new DatabaseNode(), new NodeIDListFilter(DatabaseIDs), 
                        new OrderFilter(OrderBy.node_id), DatabaseNode.className);

                    for (int i = 0; i < lstdb.Count; i++)
                    {
                        // Read the Node Icons from the DB
                        List<SysImage> SysImageList = _ImageManager.RetrieveNodeImagesAttachWithNode(
                                                           Convert.ToInt32(((DatabaseNode)lstdb[i]).NodeID));

                        if (SysImageList.Count > 0)
                            ((DatabaseNode)lstdb[i]).DatabaseIcon = SysImageList[0];

                        DatabaseList.Add((DatabaseNode)lstdb[i]);
                    }

                    // return the database list
                    return DatabaseList;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        #endregion

        #region GetEntireDatabase

        /// <summary>
        /// This function retrieves an entire database entry from the DB
        /// </summary>
        /// <param name="DatabaseID">ID of the database</param>
        /// <returns> DatabaseNode </returns>
        public DatabaseNode GetEntireDatabase(int DatabaseID)
        {
            // The as cast yields null whenever GetTreeStructure returns something other than a
            // DatabaseNode for this ID.
            return GetTreeStructure(DatabaseID) as DatabaseNode;
        }

        /// <summary>
        /// This function retrieves an entire database tree structure from the DB
        /// </summary>
        /// <param name="DatabaseID">ID of the database</param>
        /// <returns> DatabaseNode </returns>
        public DatabaseNode GetEntireDatabase(int DatabaseID, bool WithNodeIcons, 
                                    bool WithNavigationImage, bool WithEvents, 
                                    bool WithAlarmLevel)
        {
            // The four loading flags pass straight through to GetTreeStructure, and the result is
            // cast the same way as in the overload above.
            return GetTreeStructure(DatabaseID, WithNodeIcons, 
                                        WithNavigationImage, WithEvents,
                                        WithAlarmLevel) as DatabaseNode;
        }

        /// <summary>
        /// This function retrieves an entire database tree structure from database
        /// </summary>
        /// <param name="DatabaseID">ID of the database</param>
        /// <param name="LoadMeasurements">TRUE-load measurements</param>
        /// <returns> TreeStructure </returns>
        public TreeStructure GetEntireDatabaseForBackup(int DatabaseID, bool LoadMeasurements)
        {
            // Builds the full backup picture of one database: the DatabaseNode with its operators,
            // both survey lists and the grease list, then the tree nodes and categories under it,
            // and measurements only when LoadMeasurements is true. When GetDatabase finds nothing
            // for the ID, the method returns null and none of the other lookups run.
            MeasurementBusinessLogic MeasureBusinessLayer = null;
            TreeStructure DBTreeStructure = null;
            SurverListDataAccess SurveyDataManager = null;
            OperatorBusinessLogic OperatorManager = null;

            DatabaseNode Database = GetDatabase(DatabaseID);

            if (Database != null)
            {
                // Retrieve the Operators
                OperatorManager = new OperatorBusinessLogic();
                Database.Operators = OperatorManager.RetrieveAttachedOperators(DatabaseID, false);

                // Retrieve Survey list
                SurveyDataManager = new SurveyList170DataAccess();
                // A single SurverListDataAccess variable is reused for the 170 and 270 survey
                // accessors. Each result fills its own list on the database node, and both calls
                // pass true as the second argument.
                Database.SDT170Surveys = SurveyDataManager.RetrieveEntireSurvey(DatabaseID, true);
                SurveyDataManager = new SurveyList270DataAccess();
                Database.SDT270Surveys = SurveyDataManager.RetrieveEntireSurvey(DatabaseID, true);

                // Retrieve grease list
                Database.GreaseList = GreaseBusinessLogic.RetrieveGrease();

                // RetrieveGrease is called without the database ID, so the grease list placed on
                // the node is not chosen by DatabaseID in this method.
                DBTreeStructure = new TreeStructure();
                DBTreeStructure.DatabaseNode = Database;

                // GetNodeIDs supplies the IDs under this database, and the tree node and category
                // lookups run only when that list is non-empty. Neither lookup therefore builds
                // its ID filter from an empty array. On SQLite, GetTreeNodes keeps only
                // tree-node-type rows, so the mixed array can be passed to it as is.
                List<string> NodeIDs = GetNodeIDs(DatabaseID);
                if (NodeIDs.Count > 0)
                {
                    DBTreeStructure.TreeNodeList = GetTreeNodes(NodeIDs.ToArray());
                    DBTreeStructure.CategoryList = GetCategories(NodeIDs.ToArray());
                }

                // For each category, a new MeasurementBusinessLogic is built from the category's
                // node ID. The category's sensor group then decides which retrieval runs and which
                // list of the shared MeasureList receives the rows.
                if (LoadMeasurements)
                {
                    MeasureList MeasurementList = new MeasureList();

				    // Retrieve the Measurements
                    for (int Index = 0; Index < DBTreeStructure.CategoryList.Count; Index++)
				    {
                        MeasureBusinessLayer = new MeasurementBusinessLogic(
                                                    Convert.ToInt32(DBTreeStructure.CategoryList[Index].NodeID));
				
                        // Sensor groups without a case here add nothing to the backup. For
                        // example, a Humidity_Temperature category appends the result of
                        // RetrieveHumidityMeasurements to HumidityMeasurements. The true, false
                        // and empty-string arguments given to some retrievals are the same for
                        // every category.
                        switch (DBTreeStructure.CategoryList[Index].CategoryDetail.CategorySensor.SensorGroupType)
					    {
                            case (SensorBusinessLogic.SensorGroups.Ultrasound_Basic):
							    MeasurementList.UltrasoundBasicMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveUltrasoundBasicMeasurements(true, false, string.Empty));
							    break;
                            case (SensorBusinessLogic.SensorGroups.Ultrasound_Extended):
							    MeasurementList.UltrasoundExtendedMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveUltrasoundExtendedMeasurements(string.Empty));
							    break;
                            case (SensorBusinessLogic.SensorGroups.Acoustic_Basic):
							    MeasurementList.AcousticBasicMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveAcousticBasicMeasurements());
							    break;
                            // Accelerometer_Basic categories feed the static accelerometer list,
                            // while Accelerometer_Extended categories (next case) feed the dynamic
                            // list.
                            case (SensorBusinessLogic.SensorGroups.Accelerometer_Basic):
							    MeasurementList.AccelerometerStaticMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveAcceleroStaticMeasurements(true, false, string.Empty));
							    break;
                            case (SensorBusinessLogic.SensorGroups.Accelerometer_Extended):
							    MeasurementList.AccelerometerDynamicMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveAcceleroDynamicMeasurements());
							    break;
                            case (SensorBusinessLogic.SensorGroups.Humidity_Temperature):
							    MeasurementList.HumidityMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveHumidityMeasurements());
							    break;
                            case (SensorBusinessLogic.SensorGroups.Acoustic_Extended):
							    MeasurementList.AcousticExtendedMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveAcousticExtendedMeasurements(string.Empty));
							    break;
                            case (SensorBusinessLogic.SensorGroups.RPM):
							    MeasurementList.RPMMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveRPMMeasurements());
							    break;
                            case (SensorBusinessLogic.SensorGroups.Tempreture):
							    MeasurementList.TempretureMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveTemperatureMeasurements());
							    break;
                            case (SensorBusinessLogic.SensorGroups.MassFlow):
							    MeasurementList.MassFlowMeasurements.AddRange(
							        MeasureBusinessLayer.RetrieveMassFlowMeasurements());
							    break;
					    }
				    }
                    // Measurements is assigned only on this path. When LoadMeasurements is false,
                    // it keeps whatever value a new TreeStructure starts with.
                    DBTreeStructure.Measurements = MeasurementList;
                }
            }

            return DBTreeStructure;
        }

        #endregion
        
        #region	SaveTreeNode

        /// <summary>
        /// This function will save the tree node in the database.
        /// <para>If the NodeID is not specified then it will treat this as
        /// a new tree node and save it in the database.</para>
        /// <para>Else will update the tree node with the specified NodeID</para>
        /// </summary>
        /// <param name="CurrentTreeNode">The Tree Node which is to be saved in the databaase</param>
        /// <returns> TRUE-Save Success Else FALSE</returns>
        public bool SaveTreeNode(TreeNode CurrentTreeNode)
        {
            // Success means SaveTreeNodeNode returned a node ID. A null result maps to false.
            if (SaveTreeNodeNode(CurrentTreeNode).HasValue)
                return true;

            return false;
        }

        /// <summary>
        /// This function will save the tree node in the database.
        /// <para>If the NodeID is not specified then it will treat this as
        /// a new tree node and save it in the database.</para>
        /// <para>Else will update the tree node with the specified NodeID</para>
        /// </summary>
        /// <param name="CurrentTreeNode">The Tree Node which is to be saved in the databaase</param>
        /// <returns>The saved TreeNode</returns>
        public TreeNode SaveAndGetTreeNode(TreeNode CurrentTreeNode)
        {
            TreeNode node = null;
            
            // The node is read again by ID through GetTreeNode(int), so the returned object
            // carries the stored icons, navigation image and events rather than being the instance
            // passed in. It is null when the save produced no ID.
            int? newNodeId = SaveTreeNodeNode(CurrentTreeNode);
            if (newNodeId.HasValue)
                node = GetTreeNode(Convert.ToInt32(newNodeId));

            return node;
        }

        #endregion

        #region UpdateTreeNode

        /// <summary>
        /// This function will update the tree node in the database.
        /// </summary>
        /// <param name="CurrentTreeNode">The Tree Node which is to be updated</param>
        /// <returns> TRUE-Update Success Else FALSE</returns>
        public bool UpdateTreeNode(TreeNode CurrentTreeNode)
        {
            // Writes the name, parent and order of an existing node, plus its node images and
            // navigation image, in one transaction. ModifyTreeNode is called only after the commit
            // succeeds, so it never runs for a rolled-back update. Any failure is rethrown after
            // rollback.
            IDbTransaction transaction = null;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // The integer fields are formatted into the SQL text, while the name is bound as
                // @node_name. Quotes or other characters in the name therefore reach the column
                // unchanged.
                _sSQL = "update tbl_mast_nodes set node_name=@node_name, node_parentid={0}, node_order={1} where node_id={2};";

                _sSQL = string.Format(_sSQL, new object[] {  CurrentTreeNode.ParentID, 
                                                                CurrentTreeNode.NodeOrder, CurrentTreeNode.NodeID
                                                            });

                IDbCommand GARRALIACommand = _Database.GetCommand();
                GARRALIACommand.CommandText = _sSQL;
                GARRALIACommand.Connection = _Database.GetConnection();

                IDbDataParameter NameParameter = GARRALIACommand.CreateParameter();
                NameParameter.ParameterName = "@node_name";
                NameParameter.Value = CurrentTreeNode.NodeName;
                GARRALIACommand.Parameters.Add(NameParameter);

                // The connection is opened after the command is built and before the transaction
                // is requested, since an ADO.NET transaction begins on an open connection.
                _Database.OpenConnection();

                transaction = _Database.GetTransaction();
                GARRALIACommand.Transaction = transaction;

                try
                {
                    GARRALIACommand.ExecuteNonQuery();

                    // The image updates receive the same transaction, so a failure while saving
                    // icons or the navigation image also undoes the node row update.
                    UpdateNodeImages(ImageBusinessLogic.ImageTypes.NodeImage, CurrentTreeNode.NodeIcons, 
                                                        Convert.ToInt32(CurrentTreeNode.NodeID), transaction);

                    UpdateNodeImage(ImageBusinessLogic.ImageTypes.NavigationImage, CurrentTreeNode.NavigationImage, 
                                                        Convert.ToInt32(CurrentTreeNode.NodeID), transaction);

                    transaction.Commit();
                    ModifyTreeNode(CurrentTreeNode);

                    return true;
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    throw e;
                }
                finally
                {
                    if (transaction != null)
                        transaction.Dispose();
                    // On both success and failure, the transaction is disposed and the connection
                    // is closed here.
                    _Database.CloseConnection();
                }
            }
            else
            {
                // Other database types use the transaction held by _Database itself.
                // BeginTransaction starts it, CurrentTransaction is handed to both image updates,
                // and CommitTransaction or RollBackTransaction ends it.
                _Database.OpenConnection();
                _Database.BeginTransaction();

                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentTreeNode);

                    UpdateNodeImages(ImageBusinessLogic.ImageTypes.NodeImage, CurrentTreeNode.NodeIcons, 
                                                        Convert.ToInt32(CurrentTreeNode.NodeID), _Database.CurrentTransaction);

                    UpdateNodeImage(ImageBusinessLogic.ImageTypes.NavigationImage, CurrentTreeNode.NavigationImage, 
                                                        Convert.ToInt32(CurrentTreeNode.NodeID), _Database.CurrentTransaction);

                    _Database.CommitTransaction();
                    ModifyTreeNode(CurrentTreeNode);

                    return true;
                }
                catch (Exception e)
                {
                    _Database.RollBackTransaction();

                    // The facade cache is cleared alongside the rollback, since Set ran inside the
                    // failed transaction.
                    PersistenceFacade.GetInstance.ClearCache();

                    throw e;
                }
                finally
                {
                    if (transaction != null)
                        transaction.Dispose();
                }
            }
        }

        #endregion

        #region GetTreeNode

        /// <summary>
        /// This function will return the type of the child nodes of a particular node with respect to a node id.
        /// </summary>
        /// <param name="NodeID">NodeID of the parent tree node</param>
        /// <returns>ChildNodeTypes</returns>
        private NodeBusinessLogic.ChildNodeTypes GetChildNodeType(int NodeID)
        {
            // Derives the kind of children a node has from the distinct node_key values of rows
            // whose parent is NodeID. The non-SQLite query counts only rows with active=true. Only
            // the first distinct key read is used, so when children of several kinds exist, the
            // result depends on which key the database returns first.
            IDataReader Reader = null;
            NodeBusinessLogic.ChildNodeTypes childNodeType = NodeBusinessLogic.ChildNodeTypes.None;
            NodeBusinessLogic.TreeNodeTypes nodeType = NodeBusinessLogic.TreeNodeTypes.None;
            
            try
            {
                if (_Database.DbType == DAShared.DbTypes.SQLite)
                    _sSQL = string.Format(@"Select distinct node_key from tbl_mast_nodes where node_parentid={0};", NodeID.ToString());
                else
                    _sSQL = string.Format(@"Select distinct node_key from tbl_mast_nodes where active=true and node_parentid={0};", NodeID.ToString());

                Reader = ExecuteReader(_sSQL);

                if (Reader.Read())
                    nodeType = (NodeBusinessLogic.TreeNodeTypes)Convert.ToInt32(Reader["node_key"].ToString());
                Reader.Close();

                // A node with no children, or whose first child key is neither TreeNode nor
                // Category, yields ChildNodeTypes.None. For example, children that are all
                // categories give ChildNodeTypes.Category.
                if (nodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                    childNodeType = NodeBusinessLogic.ChildNodeTypes.TreeNode;
                else if (nodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                    childNodeType = NodeBusinessLogic.ChildNodeTypes.Category;

                return childNodeType;
            }
            catch (Exception e)
            {
                // Any failure is rethrown as GARRALIAException carrying only the message and the
                // method name.
                throw new GARRALIAException(e.Message, "NodeDataAccess", "GetChildNodeType(int NodeID)");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }
        }

        /// <summary>
        /// This function will return a tree node for a NodeID from the database.
        /// </summary>
        /// <param name="TreeNodeID">NodeID</param>
        /// <param name="WithNodeIcons">TRUE - Load with Node Icons</param>
        /// <returns> TreeNode </returns>
        public TreeNode GetTreeNode(int TreeNodeID, bool WithNodeIcons, bool WithNavigationImage, bool WithEvents)
        {
            // Returns null when no row matches. The SQLite query selects by node_id alone with no
            // node_key filter, so an ID belonging to a database or category node also comes back
            // as a TreeNode.
            IDataReader Reader = null;
            TreeNode treenode = null;
            EventBusinessLogic EventManager = new EventBusinessLogic();

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // create the sql command
                _sSQL = string.Format(@"select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_id={0};",
                                            TreeNodeID);

                try
                {
                    // retrieve the record
                    Reader = ExecuteReader(_sSQL);

                    if (Reader.Read())
                    {
                        treenode = new TreeNode();

                        treenode.NodeID = Convert.ToInt32(Reader["node_id"].ToString());
                        treenode.NodeName = Reader["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            treenode.NodeName170 = Reader["node_name_170"].ToString();
                        treenode.ParentID = Convert.ToInt32(Reader["node_parentid"].ToString());
                        treenode.NodeOrder = Convert.ToInt32(Reader["node_order"].ToString());
                    }
                    // The reader is closed before GetChildNodeType and the image and event
                    // lookups, which run their own reads.
                    Reader.Close();

                    if (treenode != null)
                    {
                        // ChildNodeType is filled in whenever a node is found, whatever the flags.
                        // Only icons, navigation image and events depend on the flags.
                        treenode.ChildNodeType = GetChildNodeType(Convert.ToInt32(treenode.NodeID));

                        // Retrieve Tree Node Icons
                        if (WithNodeIcons)
                            treenode.NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(TreeNodeID);

                        // Retrieve Navigation Image
                        if (WithNavigationImage)
                            treenode.NavigationImage =
                                _ImageManager.RetrieveNavigationImageAttachWithNode(TreeNodeID);

                        // Retrieve the events
                        if (WithEvents)
                            treenode.Events = EventManager.RetrieveEvents(TreeNodeID);
                    }

                    // write the entry in log
                    Log.Instance.LogMsg("tree node read from DB - " + _Database.DbType.ToString() + "\n\rInfo - " + 
                                            (treenode != null ? treenode.ToString() : "null"), Log.Level.Verbose);
                    // return the node
                    return treenode;
                }
                catch (Exception e)
                {
                    // Failures on the SQLite path are rethrown as GARRALIAException, carrying the
                    // original message and this method's signature text.
                    throw new GARRALIAException(e.Message, "NodeDataAccess", "GetTreeNode(int TreeNodeID, bool WithNodeIcons, bool WithNavigationImage, bool WithEvents)");
                }
                finally
                {
                    if (Reader != null)
                        Reader.Close();
                }
            }
            else
            {
                // The facade lookup uses a TreeNode that carries only NodeID as its template. Zero
                // or several results leave the return value null, and only exactly one is
                // accepted. This branch has no try block, so its exceptions reach the caller
                // unwrapped.
                List<object> lstTreeNode = PersistenceFacade.GetInstance.Get(
                    new TreeNode { NodeID = TreeNodeID }, TreeNode.className);

                if (lstTreeNode.Count == 1)
                {
                    treenode = (TreeNode)lstTreeNode[0];

                    treenode.ChildNodeType = GetChildNodeType(Convert.ToInt32(treenode.NodeID));

                    // Retrieve Tree Node Icons
                    if (WithNodeIcons)
                        treenode.NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(TreeNodeID);

                    // Retrieve Navigation Image
                    if (WithNavigationImage)
                        treenode.NavigationImage =
                            _ImageManager.RetrieveNavigationImageAttachWithNode(TreeNodeID);

                    // Retrieve the events
                    if (WithEvents)
                        treenode.Events = EventManager.RetrieveEvents(TreeNodeID);
                }
                
                // write the entry in log
                Log.Instance.LogMsg("tree node read from DB - " + _Database.DbType.ToString() +
                    "\n\rInfo - " + (treenode != null ? treenode.ToString() : "null"), Log.Level.Verbose);

                // return the node
                return treenode;
            }
        }

        /// <summary>
        /// This function will return a tree node for a NodeID from the database.
        /// </summary>
        /// <param name="TreeNodeID">NodeID</param>
        /// <returns> TreeNode </returns>
        public TreeNode GetTreeNode(int TreeNodeID)
        {
            try
            {
                // All three extras are loaded. Exceptions are wrapped again, so a SQLite-path
                // failure reaches the caller as a GARRALIAException whose message is the message
                // of the inner GARRALIAException.
                return GetTreeNode(TreeNodeID, true, true, true);
            }
            catch (Exception e)
            {
                throw new GARRALIAException(e.Message, "NodeDataAccess", "GetTreeNode(int TreeNodeID)");
            }
        }

        /// <summary>
        /// This function will return the Tree Node List
        /// </summary>
        /// <param name="NodeIDs">String array of node ids</param>
        /// <returns>List of TreeNodes</returns>
        public List<TreeNode> GetTreeNodes(string[] NodeIDs)
        {
            // Loads the tree-type nodes named in NodeIDs and fills each one with its node icons,
            // navigation image and events. That is three extra calls per node, made regardless of
            // any flag, unlike the flag-driven GetTreeNode.
            IDataReader Reader = null;
            List<TreeNode> TreeNodeList = new List<TreeNode>();
            EventBusinessLogic EventManager = new EventBusinessLogic();

            // The start time feeds a duration log entry, which is written only on the non-SQLite
            // path.
            DateTime st = DateTime.Now;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // The ID list is converted as in GetDatabases(string[]) but filtered to tree-node
                // type. SQLite results are ordered by node_id, while the facade path below orders
                // by node_order, so the two backends can return the same nodes in different
                // orders.
                _sSQL = string.Format(
                    @"select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_key={0} and node_id in ({1}) order by node_id;",
                    NodeBusinessLogic.TreeNodeTypes.TreeNode.GetHashCode(),
                    string.Join(",", Array.ConvertAll(NodeIDs, ID => Convert.ToInt32(ID).ToString())));

                try
                {
                    Reader = ExecuteReader(_sSQL);

                    while (Reader.Read())
                    {
                        TreeNode treenode = new TreeNode();

                        treenode.NodeID = Convert.ToInt32(Reader["node_id"].ToString());
                        treenode.NodeName = Reader["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            treenode.NodeName170 = Reader["node_name_170"].ToString();
                        treenode.ParentID = Convert.ToInt32(Reader["node_parentid"].ToString());
                        treenode.NodeOrder = Convert.ToInt32(Reader["node_order"].ToString());

                        TreeNodeList.Add(treenode);
                    }
                    Reader.Close();

                    // Read the Node Icons from the DB
                    for (int i = 0; i < TreeNodeList.Count; i++)
                    {
                        TreeNodeList[i].NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(
                                                       Convert.ToInt32(TreeNodeList[i].NodeID));
                        TreeNodeList[i].NavigationImage =
                            _ImageManager.RetrieveNavigationImageAttachWithNode(
                                                       Convert.ToInt32(TreeNodeList[i].NodeID));
                        TreeNodeList[i].Events = EventManager.RetrieveEvents(
                                                       Convert.ToInt32(TreeNodeList[i].NodeID));
                    }

                    // Return the List
                    return TreeNodeList;
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (Reader != null)
                        Reader.Close();
                }
            }
            else
            {
                try
                {
                    // NodeIDListFilter restricts the facade query to the requested IDs, and
                    // OrderFilter sorts by node_order before the per-node lookups run.
                    List<object> lstTreeNode = PersistenceFacade.GetInstance.Get(new TreeNode(),
                        new NodeIDListFilter(NodeIDs), new OrderFilter(OrderBy.node_order), TreeNode.className);

                    for (int i = 0; i < lstTreeNode.Count; i++)
                    {
                        ((TreeNode)lstTreeNode[i]).NodeIcons = _ImageManager.RetrieveNodeImagesAttachWithNode(
                                                       Convert.ToInt32(((TreeNode)lstTreeNode[i]).NodeID));
                        ((TreeNode)lstTreeNode[i]).NavigationImage =
                            _ImageManager.RetrieveNavigationImageAttachWithNode(
                                                       Convert.ToInt32(((TreeNode)lstTreeNode[i]).NodeID));
                        ((TreeNode)lstTreeNode[i]).Events = EventManager.RetrieveEvents(
                                                       Convert.ToInt32(((TreeNode)lstTreeNode[i]).NodeID));

                        TreeNodeList.Add((TreeNode)lstTreeNode[i]);
                    }

                    DateTime end = DateTime.Now;
                    // The elapsed time is truncated to whole milliseconds for the Verbose log.
                    Log.Instance.LogMsg("GetTreeNodes - duration : " + (int)(end - st).TotalMilliseconds, Log.Level.Verbose);

                    // Return the List
                    return TreeNodeList;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        #endregion

        #region GetEntireNode

        /// <summary>
        /// This function will return the entire node for a NodeID from the database.
        /// </summary>
        /// <param name="NodeID">NodeID</param>
        /// <returns>Database or TreeNode or Measurement</returns>
        public NodeBase GetEntireNode(int NodeID)
        {
            // The result is typed as NodeBase, so callers check its runtime type to tell a
            // database, tree node or measurement category apart.
            return GetTreeStructure(NodeID);
        }

        #endregion

        #region	SaveCategory

        /// <summary>
        /// This function will save the category in the database.
        /// <para>If the NodeID is not specified then it will treat this as
        /// a new measurement category and save it in the database.</para>
        /// <para>Else will update the category with the specified NodeID</para>
        /// </summary>
        /// <param name="CurrentCategory">The category which is to be saved in the databaase</param>
        /// <returns> TRUE-Save Success Else FALSE</returns>
        public bool SaveCategory(MeasurementNode CurrentCategory)
        {
            // True whenever SaveCategoryNode yields an ID, false when it yields null.
            if (SaveCategoryNode(CurrentCategory).HasValue)
                return true;

            return false;
        }

        /// <summary>
        /// This function will save the category in the database.
        /// <para>If the NodeID is not specified then it will treat this as
        /// a new measurement category and save it in the database.</para>
        /// <para>Else will update the category with the specified NodeID</para>
        /// </summary>
        /// <param name="CurrentCategory">The category which is to be saved in the databaase</param>
        /// <returns>The saved category</returns>
        public MeasurementNode SaveAndGetCategory(MeasurementNode CurrentCategory)
        {
            MeasurementNode category = null;

            // The category is read again through GetCategory, which also loads its detail,
            // attached alarms and alarm level. The result is null if no ID came back, or if
            // GetCategory finds no category for the new ID.
            int? newNodeId = SaveCategoryNode(CurrentCategory);
            if (newNodeId.HasValue)
                category = GetCategory(Convert.ToInt32(newNodeId));

            return category;
        }

        #endregion

        #region UpdateCategory

        /// <summary>
        /// This function will update the category in the database.
        /// </summary>
        /// <param name="CurrentCategory">The Category Node which is to be updated</param>
        /// <returns> TRUE-Update Success Else FALSE</returns>
        public bool UpdateCategory(MeasurementNode CurrentCategory)
        {
            // Updates a category's name, parent and order, then its category detail and attached
            // alarms, all under one transaction. ModifyCategory runs only after the commit.
            IDbTransaction transaction = null;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // As in UpdateTreeNode, the numeric fields are formatted into the text and the
                // name is bound as a parameter.
                _sSQL = "update tbl_mast_nodes set node_name=@node_name, node_parentid={0}, node_order={1} where node_id={2};";

                _sSQL = string.Format(_sSQL, new object[] {  CurrentCategory.ParentID, 
                                                                CurrentCategory.NodeOrder, CurrentCategory.NodeID});

                IDbCommand GARRALIACommand = _Database.GetCommand();
                GARRALIACommand.CommandText = _sSQL;
                GARRALIACommand.Connection = _Database.GetConnection();

                IDbDataParameter NameParameter = GARRALIACommand.CreateParameter();
                NameParameter.ParameterName = "@node_name";
                NameParameter.Value = CurrentCategory.NodeName;
                GARRALIACommand.Parameters.Add(NameParameter);

                _Database.OpenConnection();

                transaction = _Database.GetTransaction();
                GARRALIACommand.Transaction = transaction;

                try
                {
                    GARRALIACommand.ExecuteNonQuery();

                    // Save the Measurement Node Configuration
                    UpdateCategoryDetail(CurrentCategory.CategoryDetail, transaction);

                    // Save the attached alarms
                    UpdateAttachedAlarms(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.AttachedAlarms, transaction);

                    // The commit comes only after the detail and alarms are written, so a failure
                    // in either one also undoes the node row update.
                    transaction.Commit();
                    ModifyCategory(CurrentCategory);

                    return true;
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    throw e;
                }
                finally
                {
                    if (transaction != null)
                        transaction.Dispose();
                    _Database.CloseConnection();
                }
            }
            else
            {
                // This path mirrors UpdateTreeNode. The facade writes the node, the detail and
                // alarm updates use _Database.CurrentTransaction, and a failure rolls back and
                // clears the facade cache before rethrowing.
                _Database.OpenConnection();
                _Database.BeginTransaction();

                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentCategory);

                    // Save the Measurement Node Configuration
                    UpdateCategoryDetail(CurrentCategory.CategoryDetail, _Database.CurrentTransaction);

                    // Save the attached alarms
                    UpdateAttachedAlarms(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.AttachedAlarms, 
                                                        _Database.CurrentTransaction);

                    _Database.CommitTransaction();
                    ModifyCategory(CurrentCategory);

                    return true;
                }
                catch (Exception e)
                {
                    _Database.RollBackTransaction();

                    PersistenceFacade.GetInstance.ClearCache();

                    throw e;
                }
                finally
                {
                    if (transaction != null)
                        transaction.Dispose();
                }
            }
        }

        #endregion

        #region GetCategory

        /// <summary>
        /// This function will return the category from the database.
        /// </summary>
        /// <param name="CategoryID">CategoryID</param>
        /// <returns> CategoryNode </returns>
        public MeasurementNode GetCategory(int CategoryID)
        {
            // Returns null when no category has the ID. The SQLite query also requires node_key to
            // be the Category type, so an ID of another node type gives null. The facade path
            // returns null unless exactly one MeasurementNode matches.
            IDataReader Reader = null;
            MeasurementNode category = null;

            if (_Database.DbType == DAShared.DbTypes.SQLite)
            {
                _sSQL = string.Format(@"select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_id={0} and node_key={1};",
                                            CategoryID, NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());

                try
                {
                    Reader = ExecuteReader(_sSQL, true);

                    if (Reader.Read())
                    {
                        category = new MeasurementNode();

                        category.NodeID = Convert.ToInt32(Reader["node_id"].ToString());
                        category.NodeName = Reader["node_name"].ToString();
                        if (_Database.DbType != DAShared.DbTypes.SQLite)
                            category.NodeName170 = Reader["node_name_170"].ToString();
                        category.ParentID = Convert.ToInt32(Reader["node_parentid"].ToString());
                        category.NodeOrder = Convert.ToInt32(Reader["node_order"].ToString());
                    }
                    Reader.Close();

                    if (category != null)
                    {
                        // Retrieve the category configuration node
                        category.CategoryDetail = GetCategoryDetail(CategoryID);
                        // GetAlarmLevel receives the category only after its detail and attached
                        // alarms have been set on it, so this order of assignments matters.
                        category.AttachedAlarms = GetAttachedAlarms(CategoryID);
                        category.AlarmLevel = GetAlarmLevel(category);
                    }

                    return category;
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (Reader != null)
                        Reader.Close();
                }
            }
            else
            {
                try
                {
                    List<object> lstMeasureNode = PersistenceFacade.GetInstance.Get(
                        new MeasurementNode { NodeID = CategoryID },  MeasurementNode.className);

                    if (lstMeasureNode.Count == 1)
                    {
                        category = (MeasurementNode)lstMeasureNode[0];

                        // The detail, attached alarms and alarm level are loaded in the same order
                        // as in the SQLite branch.
                        category.CategoryDetail = GetCategoryDetail(CategoryID);
                
                        category.AttachedAlarms = GetAttachedAlarms(CategoryID);
                        category.AlarmLevel = GetAlarmLevel(category);
                    }

                    // return the category
                    return category;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        #endregion
    }
}
