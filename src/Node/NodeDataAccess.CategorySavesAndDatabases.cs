/*
 * Saves and reads nodes in the node tree: plain tree nodes, measurement category nodes and
 * database nodes. Each method branches on the database type. For SQLite it builds SQL text against
 * tbl_mast_nodes, and inserts read the generated id back from the same command. For other types it
 * goes through the PersistenceFacade singleton with Set followed by a template Get. A successful
 * save puts a clone of the saved node, carrying its new id, into the shared _TreeNodeList through
 * AddTreeNode or AddCategory, replacing any entry under that id. Category saves write the category
 * detail and any attached alarms under the same transaction as the node row, and database reads
 * attach the first image from the image manager as the database icon.
 */
namespace UltraWave_Suite.Node
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using UltraWave_Suite.Database;
    using static UltraWave_Suite.Database.DAShared;
    using UltraWave_Suite.Persistency.DAL;
    using UltraWave_Suite.Persistency.Model.Filters;
    using UltraWave_Suite.SystemImage;

    public partial class NodeDataAccess : DataAccess
    {
        /// <summary>
        /// Inserts a plain tree node and returns the id read back, or null when none is read. With
        /// PreserveID the node's own NodeID is written as the row id; with WithIcons the node icons
        /// and navigation image are also saved under that id. In the SQLite branch all work runs on
        /// the caller's Trans and nothing is committed, rolled back or closed here, so the caller
        /// owns the transaction and the connection state.
        /// </summary>
        private int? SaveTreeNodeNode(TreeNode CurrentTreeNode, bool WithIcons, bool PreserveID, IDbTransaction Trans)
        {
            IDataReader dataReader = null;
            int? result;
            int? nodeID = null;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                if (PreserveID)
                {
                    // Explicit node_id insert: the row id is taken from CurrentTreeNode.NodeID
                    // instead of being generated by the table.
                    this._sSQL = "insert into tbl_mast_nodes (node_id, node_name, node_parentid, node_key, node_order) values ({0},'{1}',{2},{3},{4});";
                    // Single quotes in the name are doubled so the name stays one SQL literal,
                    // e.g. O'Neil becomes O''Neil. node_key stores TreeNodeType.GetHashCode(), the
                    // same encoding GetDatabases filters on.
                    this._sSQL = string.Format(this._sSQL, new object[] { CurrentTreeNode.NodeID, CurrentTreeNode.NodeName.Replace("'", "''"), CurrentTreeNode.ParentID, CurrentTreeNode.TreeNodeType.GetHashCode(), CurrentTreeNode.NodeOrder });
                }
                else
                {
                    this._sSQL = "insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values ('{0}',{1},{2},{3});";
                    this._sSQL = string.Format(this._sSQL, new object[] { CurrentTreeNode.NodeName.Replace("'", "''"), CurrentTreeNode.ParentID, CurrentTreeNode.TreeNodeType.GetHashCode(), CurrentTreeNode.NodeOrder });
                }
                // The LastInsertID text is appended to the insert so one command both inserts and
                // returns the new id as the first column of a result set, which is why
                // ExecuteReader is used rather than ExecuteNonQuery.
                this._sSQL = this._sSQL + this._Database.LastInsertID("");
                IDbCommand command = this._Database.GetCommand();
                command.CommandText = this._sSQL;
                command.Connection = this._Database.GetConnection();
                command.Transaction = Trans;
                try
                {
                    dataReader = command.ExecuteReader();
                    // When no row comes back, nodeID stays null: no images are saved,
                    // _TreeNodeList is not touched and null is returned.
                    if (dataReader.Read())
                    {
                        nodeID = new int?(Convert.ToInt32(dataReader[0].ToString()));
                    }
                    // The reader is closed before the image saves run their own commands on the
                    // same transaction.
                    dataReader.Close();
                    if (nodeID.HasValue)
                    {
                        if (WithIcons)
                        {
                            if (CurrentTreeNode.NodeIcons.Count > 0)
                            {
                                this.SaveNodeImages(CurrentTreeNode.NodeIcons, Convert.ToInt32(nodeID), Trans);
                            }
                            if (CurrentTreeNode.NavigationImage != null)
                            {
                                this.SaveNodeImage(CurrentTreeNode.NavigationImage, Convert.ToInt32(nodeID), Trans);
                            }
                        }
                        // The clone, not the caller's object, receives the new id and goes into
                        // the cache, so CurrentTreeNode.NodeID keeps whatever value it had on
                        // entry.
                        TreeNode node = CurrentTreeNode.Clone() as TreeNode;
                        node.NodeID = nodeID;
                        // Any entry already stored under this id is removed first, so AddTreeNode
                        // replaces it, e.g. when PreserveID reinserts a node whose id is already
                        // cached.
                        if (_TreeNodeList.ContainsKey(nodeID))
                        {
                            _TreeNodeList.Remove(nodeID);
                        }
                        this.AddTreeNode(node);
                    }
                    result = nodeID;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                }
            }
            else
            {
                // Without PreserveID the caller's node has its guid and id cleared before Set, so
                // the id read back afterwards comes from the store. This changes the caller's
                // object too.
                if (!PreserveID)
                {
                    CurrentTreeNode.m_guid = Guid.Empty;
                    CurrentTreeNode.NodeID = nodeID;
                }
                this._Database.OpenConnection();
                this._Database.BeginTransaction();
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentTreeNode);
                    // Get uses the node itself as a query template, and an id is taken only when
                    // exactly one object matches. With zero or several matches, nodeID stays null,
                    // no images are saved, and a clone with a null id is still cached below.
                    List<object> list = PersistenceFacade.GetInstance.Get(CurrentTreeNode, TreeNode.className);
                    if (list.Count == 1)
                    {
                        nodeID = new int?(Convert.ToInt32(((TreeNode)list[0]).NodeID));
                        if (WithIcons)
                        {
                            if (CurrentTreeNode.NodeIcons.Count > 0)
                            {
                                this.SaveNodeImages(CurrentTreeNode.NodeIcons, Convert.ToInt32(nodeID), this._Database.CurrentTransaction);
                            }
                            if (CurrentTreeNode.NavigationImage != null)
                            {
                                this.SaveNodeImage(CurrentTreeNode.NavigationImage, Convert.ToInt32(nodeID), this._Database.CurrentTransaction);
                            }
                        }
                    }
                    // Unlike the SQLite branch, this cache update runs whether or not an id was
                    // found.
                    TreeNode node = CurrentTreeNode.Clone() as TreeNode;
                    node.NodeID = nodeID;
                    if (_TreeNodeList.ContainsKey(nodeID))
                    {
                        _TreeNodeList.Remove(nodeID);
                    }
                    this.AddTreeNode(node);
                    result = nodeID;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts a measurement category node as a new row, then saves its detail and attached
        /// alarms, and returns the new id or null. It manages its own connection and transaction:
        /// all three writes commit together or are rolled back together. The cache entry is added
        /// only in the SQLite branch after commit; the other branch adds it before commit.
        /// </summary>
        private int? SaveCategoryNode(MeasurementNode CurrentCategory)
        {
            IDataReader dataReader = null;
            IDbTransaction transaction = null;
            int? result;
            int? categoryID = null;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                // node_id is never written here, so the store always assigns a fresh id, even if
                // CurrentCategory already has one.
                this._sSQL = "insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values ('{0}',{1},{2},{3});";
                this._sSQL = string.Format(this._sSQL, new object[] { CurrentCategory.NodeName.Replace("'", "''"), CurrentCategory.ParentID, CurrentCategory.TreeNodeType.GetHashCode(), CurrentCategory.NodeOrder });
                this._sSQL = this._sSQL + this._Database.LastInsertID("");
                IDbCommand command = this._Database.GetCommand();
                command.CommandText = this._sSQL;
                command.Connection = this._Database.GetConnection();
                // The connection is opened before GetTransaction so the transaction is started on
                // an open connection, and the command is bound to it next.
                this._Database.OpenConnection();
                transaction = this._Database.GetTransaction();
                command.Transaction = transaction;
                try
                {
                    dataReader = command.ExecuteReader();
                    if (dataReader.Read())
                    {
                        categoryID = new int?(Convert.ToInt32(dataReader[0].ToString()));
                    }
                    dataReader.Close();
                    if (categoryID.HasValue)
                    {
                        // The detail is stamped with the new category id before it is saved,
                        // linking the detail record to the node row just inserted.
                        CurrentCategory.CategoryDetail.CategoryID = categoryID;
                        this.SaveCategoryDetail(CurrentCategory.CategoryDetail, transaction);
                        if (CurrentCategory.AttachedAlarms.Count > 0)
                        {
                            this.SaveAttachedAlarms(Convert.ToInt32(categoryID), CurrentCategory.AttachedAlarms, transaction);
                        }
                        // Commit happens before the cache update, so _TreeNodeList only receives a
                        // category whose node row, detail and alarms were all stored. A failure in
                        // the detail or alarm save skips the commit and reaches the catch.
                        transaction.Commit();
                        MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                        node.NodeID = categoryID;
                        if (_TreeNodeList.ContainsKey(categoryID))
                        {
                            _TreeNodeList.Remove(categoryID);
                        }
                        this.AddCategory(node);
                    }
                    else
                    {
                        // No id read back: the insert is rolled back, nothing is cached and null
                        // is returned.
                        transaction.Rollback();
                    }
                    result = categoryID;
                }
                catch (Exception ex)
                {
                    // Any failure in the insert, detail or alarm saves rolls back all of them
                    // together before the exception is rethrown.
                    transaction.Rollback();
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                    if (transaction != null)
                    {
                        transaction.Dispose();
                    }
                    // The connection is closed on every path, including after a rollback or
                    // rethrow.
                    this._Database.CloseConnection();
                }
            }
            else
            {
                // NodeID and m_guid are cleared on the caller's object every time, so this branch
                // always stores the category as new.
                this._Database.OpenConnection();
                this._Database.BeginTransaction();
                CurrentCategory.NodeID = null;
                CurrentCategory.m_guid = Guid.Empty;
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentCategory);
                    // The category is looked up again by template, and only a single match yields
                    // the id used for the detail and alarms.
                    List<object> list = PersistenceFacade.GetInstance.Get(CurrentCategory, MeasurementNode.className);
                    if (list.Count == 1)
                    {
                        categoryID = new int?(Convert.ToInt32(((MeasurementNode)list[0]).NodeID));
                        if (categoryID.HasValue)
                        {
                            CurrentCategory.CategoryDetail.CategoryID = categoryID;
                            this.SaveCategoryDetail(CurrentCategory.CategoryDetail, this._Database.CurrentTransaction);
                            if (CurrentCategory.AttachedAlarms.Count > 0)
                            {
                                this.SaveAttachedAlarms(Convert.ToInt32(categoryID), CurrentCategory.AttachedAlarms, this._Database.CurrentTransaction);
                            }
                        }
                    }
                    // Here the cache is updated before CommitTransaction, and it also runs when
                    // categoryID is null.
                    MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                    node.NodeID = categoryID;
                    if (_TreeNodeList.ContainsKey(categoryID))
                    {
                        _TreeNodeList.Remove(categoryID);
                    }
                    this.AddCategory(node);
                    this._Database.CommitTransaction();
                    result = categoryID;
                }
                catch (Exception ex)
                {
                    this._Database.RollBackTransaction();
                    // After the rollback the facade's cache is cleared, dropping objects it may
                    // hold from the failed Set.
                    PersistenceFacade.GetInstance.ClearCache();
                    throw ex;
                }
                finally
                {
                    if (transaction != null)
                    {
                        transaction.Dispose();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the single-argument overload, but with PreserveID the category's existing NodeID
        /// is written as the row id instead of a generated one. In the SQLite branch this overload
        /// commits without updating _TreeNodeList; only the facade branch adds the saved clone to
        /// the cache.
        /// </summary>
        private int? SaveCategoryNode(MeasurementNode CurrentCategory, bool PreserveID)
        {
            IDataReader dataReader = null;
            IDbTransaction transaction = null;
            int? result;
            int? categoryID = null;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                if (PreserveID)
                {
                    // Explicit node_id insert: the row takes CurrentCategory.NodeID, so the
                    // returned id equals that value when a row is read back.
                    this._sSQL = "insert into tbl_mast_nodes (node_id, node_name, node_parentid, node_key, node_order) values ({0},'{1}',{2},{3},{4});";
                    this._sSQL = string.Format(this._sSQL, new object[] { CurrentCategory.NodeID, CurrentCategory.NodeName.Replace("'", "''"), CurrentCategory.ParentID, CurrentCategory.TreeNodeType.GetHashCode(), CurrentCategory.NodeOrder });
                }
                else
                {
                    // Generated-id insert, identical to the one in the single-argument overload.
                    this._sSQL = "insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values ('{0}',{1},{2},{3});";
                    this._sSQL = string.Format(this._sSQL, new object[] { CurrentCategory.NodeName.Replace("'", "''"), CurrentCategory.ParentID, CurrentCategory.TreeNodeType.GetHashCode(), CurrentCategory.NodeOrder });
                }
                this._sSQL = this._sSQL + this._Database.LastInsertID("");
                IDbCommand command = this._Database.GetCommand();
                command.CommandText = this._sSQL;
                command.Connection = this._Database.GetConnection();
                this._Database.OpenConnection();
                transaction = this._Database.GetTransaction();
                command.Transaction = transaction;
                try
                {
                    dataReader = command.ExecuteReader();
                    if (dataReader.Read())
                    {
                        categoryID = new int?(Convert.ToInt32(dataReader[0].ToString()));
                    }
                    dataReader.Close();
                    if (categoryID.HasValue)
                    {
                        CurrentCategory.CategoryDetail.CategoryID = categoryID;
                        this.SaveCategoryDetail(CurrentCategory.CategoryDetail, transaction);
                        if (CurrentCategory.AttachedAlarms.Count > 0)
                        {
                            this.SaveAttachedAlarms(Convert.ToInt32(categoryID), CurrentCategory.AttachedAlarms, transaction);
                        }
                        // Node row, detail and alarms commit together; the cache is left as it was
                        // in this branch.
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                    }
                    result = categoryID;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                    if (transaction != null)
                    {
                        transaction.Dispose();
                    }
                    this._Database.CloseConnection();
                }
            }
            else
            {
                // Without PreserveID the caller's category loses its guid and id before Set; with
                // it, they are kept and passed to the facade unchanged.
                if (!PreserveID)
                {
                    CurrentCategory.m_guid = Guid.Empty;
                    CurrentCategory.NodeID = null;
                }
                this._Database.OpenConnection();
                this._Database.BeginTransaction();
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentCategory);
                    List<object> list = PersistenceFacade.GetInstance.Get(CurrentCategory, MeasurementNode.className);
                    if (list.Count == 1)
                    {
                        categoryID = new int?(Convert.ToInt32(((MeasurementNode)list[0]).NodeID));
                        if (categoryID.HasValue)
                        {
                            CurrentCategory.CategoryDetail.CategoryID = categoryID;
                            this.SaveCategoryDetail(CurrentCategory.CategoryDetail, this._Database.CurrentTransaction);
                            if (CurrentCategory.AttachedAlarms.Count > 0)
                            {
                                this.SaveAttachedAlarms(Convert.ToInt32(categoryID), CurrentCategory.AttachedAlarms, this._Database.CurrentTransaction);
                            }
                        }
                    }
                    MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                    node.NodeID = categoryID;
                    if (_TreeNodeList.ContainsKey(categoryID))
                    {
                        _TreeNodeList.Remove(categoryID);
                    }
                    this.AddCategory(node);
                    this._Database.CommitTransaction();
                    result = categoryID;
                }
                catch (Exception ex)
                {
                    this._Database.RollBackTransaction();
                    PersistenceFacade.GetInstance.ClearCache();
                    throw ex;
                }
                finally
                {
                    if (transaction != null)
                    {
                        transaction.Dispose();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts a category node on a caller-supplied transaction, saving its detail and, when
        /// WithAlarms is true, its attached alarms. In the SQLite branch it neither opens, commits,
        /// rolls back nor closes anything, so a caller batching many nodes decides the outcome of
        /// the whole batch. The SQLite insert never writes node_id, so the id is always generated.
        /// </summary>
        private int? SaveCategoryNode(MeasurementNode CurrentCategory, bool WithAlarms, IDbTransaction Trans)
        {
            IDataReader dataReader = null;
            int? result;
            int? categoryID = null;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                this._sSQL = "insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values ('{0}',{1},{2},{3});";
                this._sSQL = string.Format(this._sSQL, new object[] { CurrentCategory.NodeName.Replace("'", "''"), CurrentCategory.ParentID, CurrentCategory.TreeNodeType.GetHashCode(), CurrentCategory.NodeOrder });
                this._sSQL = this._sSQL + this._Database.LastInsertID("");
                IDbCommand command = this._Database.GetCommand();
                command.CommandText = this._sSQL;
                command.Connection = this._Database.GetConnection();
                // The caller's transaction is attached here; the detail and alarm saves below
                // reuse the same Trans.
                command.Transaction = Trans;
                try
                {
                    dataReader = command.ExecuteReader();
                    if (dataReader.Read())
                    {
                        categoryID = new int?(Convert.ToInt32(dataReader[0].ToString()));
                    }
                    dataReader.Close();
                    if (categoryID.HasValue)
                    {
                        CurrentCategory.CategoryDetail.CategoryID = categoryID;
                        this.SaveCategoryDetail(CurrentCategory.CategoryDetail, Trans);
                        // Alarms are saved only when both conditions hold: e.g. WithAlarms false
                        // with three alarms attached saves none of them.
                        if ((CurrentCategory.AttachedAlarms.Count > 0) && WithAlarms)
                        {
                            this.SaveAttachedAlarms(Convert.ToInt32(categoryID), CurrentCategory.AttachedAlarms, Trans);
                        }
                        MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                        node.NodeID = categoryID;
                        if (_TreeNodeList.ContainsKey(categoryID))
                        {
                            _TreeNodeList.Remove(categoryID);
                        }
                        this.AddCategory(node);
                    }
                    // This logs even when no id was read; a null int? prints as an empty string,
                    // so the message then shows nothing after "new id=".
                    Log.Instance.LogMsg("measurement node saved to DB " + this._Database.DbType.ToString() + " new id= " + categoryID.ToString() + " info " + CurrentCategory.ToString(), Log.Level.Verbose);
                    result = categoryID;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                }
            }
            else
            {
                this._Database.OpenConnection();
                this._Database.BeginTransaction();
                // As in the other overloads, the caller's category is reset so the facade stores
                // it as a new object.
                CurrentCategory.NodeID = null;
                CurrentCategory.m_guid = Guid.Empty;
                try
                {
                    PersistenceFacade.GetInstance.Set(CurrentCategory);
                    List<object> list = PersistenceFacade.GetInstance.Get(CurrentCategory, MeasurementNode.className);
                    if (list.Count == 1)
                    {
                        categoryID = new int?(Convert.ToInt32(((MeasurementNode)list[0]).NodeID));
                        if (categoryID.HasValue)
                        {
                            CurrentCategory.CategoryDetail.CategoryID = categoryID;
                            this.SaveCategoryDetail(CurrentCategory.CategoryDetail, this._Database.CurrentTransaction);
                            if ((CurrentCategory.AttachedAlarms.Count > 0) && WithAlarms)
                            {
                                this.SaveAttachedAlarms(Convert.ToInt32(categoryID), CurrentCategory.AttachedAlarms, this._Database.CurrentTransaction);
                            }
                        }
                    }
                    MeasurementNode node = CurrentCategory.Clone() as MeasurementNode;
                    node.NodeID = categoryID;
                    if (_TreeNodeList.ContainsKey(categoryID))
                    {
                        _TreeNodeList.Remove(categoryID);
                    }
                    this.AddCategory(node);
                    result = categoryID;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every node stored with the Database node type, ordered by node_id, each carrying
        /// its first attached image as DatabaseIcon. An empty table gives an empty list, not null.
        /// </summary>
        public List<DatabaseNode> GetDatabases()
        {
            IDataReader dataReader = null;
            List<DatabaseNode> list = new List<DatabaseNode>();
            if (this._Database.DbType == DbTypes.SQLite)
            {
                // Rows are filtered on node_key equal to the Database type's hash code, matching
                // how the insert methods encode node_key.
                this._sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_key={0} order by node_id;", NodeBusinessLogic.TreeNodeTypes.Database.GetHashCode());
                try
                {
                    dataReader = this.ExecuteReader(this._sSQL);
                    while (dataReader.Read())
                    {
                        DatabaseNode item = new DatabaseNode();
                        item.NodeID = new int?(Convert.ToInt32(dataReader["node_id"].ToString()));
                        item.NodeName = dataReader["node_name"].ToString();
                        if (this._Database.DbType != DbTypes.SQLite)
                        {
                            item.NodeName170 = dataReader["node_name_170"].ToString();
                        }
                        item.ParentID = new int?(Convert.ToInt32(dataReader["node_parentid"].ToString()));
                        item.NodeOrder = new int?(Convert.ToInt32(dataReader["node_order"].ToString()));
                        list.Add(item);
                    }
                    // All rows are read and the reader closed before any image lookups, which run
                    // in a second pass over the collected list.
                    dataReader.Close();
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Only the first image is used as the icon; a node with no images keeps
                        // whatever DatabaseIcon its constructor set.
                        List<SysImage> images = this._ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(list[i].NodeID));
                        if (images.Count > 0)
                        {
                            list[i].DatabaseIcon = images[0];
                        }
                    }
                    return list;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                }
            }
            // Reached only for non-SQLite databases, since every path in the SQLite branch returns
            // or throws.
            try
            {
                // The OrderFilter on node_id gives the same ordering as the SQLite query.
                List<object> databases = PersistenceFacade.GetInstance.Get(new DatabaseNode(), new OrderFilter(OrderBy.node_id), DatabaseNode.className);
                for (int j = 0; j < databases.Count; j++)
                {
                    List<SysImage> images = this._ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(((DatabaseNode)databases[j]).NodeID));
                    if (images.Count > 0)
                    {
                        ((DatabaseNode)databases[j]).DatabaseIcon = images[0];
                    }
                    list.Add((DatabaseNode)databases[j]);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads one database node by id with its first image as icon, or returns null when nothing
        /// matches. The SQLite query filters on node_id alone, so any node row with that id is
        /// returned as a DatabaseNode.
        /// </summary>
        public DatabaseNode GetDatabase(int DatabaseID)
        {
            IDataReader dataReader = null;
            DatabaseNode node = null;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                this._sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_id={0};", DatabaseID);
                try
                {
                    dataReader = this.ExecuteReader(this._sSQL);
                    if (dataReader.Read())
                    {
                        node = new DatabaseNode();
                        node.NodeID = new int?(Convert.ToInt32(dataReader["node_id"].ToString()));
                        node.NodeName = dataReader["node_name"].ToString();
                        if (this._Database.DbType != DbTypes.SQLite)
                        {
                            node.NodeName170 = dataReader["node_name_170"].ToString();
                        }
                        node.ParentID = new int?(Convert.ToInt32(dataReader["node_parentid"].ToString()));
                        node.NodeOrder = new int?(Convert.ToInt32(dataReader["node_order"].ToString()));
                    }
                    dataReader.Close();
                    if (node != null)
                    {
                        // The image lookup uses the DatabaseID argument, which equals the node_id
                        // of the row just read.
                        List<SysImage> list = this._ImageManager.RetrieveNodeImagesAttachWithNode(DatabaseID);
                        if (list.Count > 0)
                        {
                            node.DatabaseIcon = list[0];
                        }
                    }
                    return node;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                }
            }
            try
            {
                DatabaseNode query = new DatabaseNode();
                query.NodeID = new int?(DatabaseID);
                List<object> list = PersistenceFacade.GetInstance.Get(query, DatabaseNode.className);
                // Only an exact single match is returned; zero or several matches give null.
                if (list.Count == 1)
                {
                    node = (DatabaseNode)list[0];
                    List<SysImage> images = this._ImageManager.RetrieveNodeImagesAttachWithNode(DatabaseID);
                    if (images.Count > 0)
                    {
                        node.DatabaseIcon = images[0];
                    }
                }
                return node;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same lookup as GetDatabase(int), but with WithIcons false the image manager is not
        /// called and DatabaseIcon is left unset. Each branch logs the result at verbose level.
        /// </summary>
        public DatabaseNode GetDatabase(int DatabaseID, bool WithIcons)
        {
            IDataReader dataReader = null;
            DatabaseNode node = null;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                this._sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_id={0};", DatabaseID);
                try
                {
                    dataReader = this.ExecuteReader(this._sSQL);
                    if (dataReader.Read())
                    {
                        node = new DatabaseNode();
                        node.NodeID = new int?(Convert.ToInt32(dataReader["node_id"].ToString()));
                        node.NodeName = dataReader["node_name"].ToString();
                        if (this._Database.DbType != DbTypes.SQLite)
                        {
                            node.NodeName170 = dataReader["node_name_170"].ToString();
                        }
                        node.ParentID = new int?(Convert.ToInt32(dataReader["node_parentid"].ToString()));
                        node.NodeOrder = new int?(Convert.ToInt32(dataReader["node_order"].ToString()));
                    }
                    dataReader.Close();
                    // The icon is fetched only when a row was found and icons were requested.
                    if ((node != null) && WithIcons)
                    {
                        List<SysImage> list = this._ImageManager.RetrieveNodeImagesAttachWithNode(DatabaseID);
                        if (list.Count > 0)
                        {
                            node.DatabaseIcon = list[0];
                        }
                    }
                    // Convert.ToString of a null node gives an empty string, so this log line also
                    // works when nothing was found.
                    Log.Instance.LogMsg("database node read from DB - " + this._Database.DbType.ToString() + " Info - " + Convert.ToString(node), Log.Level.Verbose);
                    return node;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                }
            }
            try
            {
                DatabaseNode query = new DatabaseNode();
                query.NodeID = new int?(DatabaseID);
                List<object> list = PersistenceFacade.GetInstance.Get(query, DatabaseNode.className);
                if (list.Count == 1)
                {
                    // The facade's object is returned as is, with the icon added to it only when
                    // requested.
                    node = (DatabaseNode)list[0];
                    if (WithIcons)
                    {
                        List<SysImage> images = this._ImageManager.RetrieveNodeImagesAttachWithNode(DatabaseID);
                        if (images.Count > 0)
                        {
                            node.DatabaseIcon = images[0];
                        }
                    }
                }
                Log.Instance.LogMsg("database node read from DB - " + this._Database.DbType.ToString() + "\n\rInfo - " + Convert.ToString(node), Log.Level.Verbose);
                return node;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up a node by name with its first image as icon, or returns null. With duplicate
        /// names the SQLite branch returns the first row read, while the facade branch needs
        /// exactly one match and returns null for duplicates. Neither branch filters on node type.
        /// </summary>
        public DatabaseNode GetDatabase(string DatabaseName)
        {
            IDataReader dataReader = null;
            DatabaseNode node = null;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                // The name's single quotes are doubled so it stays one SQL string literal.
                this._sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_name='{0}';", DatabaseName.Replace("'", "''"));
                try
                {
                    dataReader = this.ExecuteReader(this._sSQL);
                    if (dataReader.Read())
                    {
                        node = new DatabaseNode();
                        node.NodeID = new int?(Convert.ToInt32(dataReader["node_id"].ToString()));
                        node.NodeName = dataReader["node_name"].ToString();
                        if (this._Database.DbType != DbTypes.SQLite)
                        {
                            node.NodeName170 = dataReader["node_name_170"].ToString();
                        }
                        node.ParentID = new int?(Convert.ToInt32(dataReader["node_parentid"].ToString()));
                        node.NodeOrder = new int?(Convert.ToInt32(dataReader["node_order"].ToString()));
                    }
                    dataReader.Close();
                    if (node != null)
                    {
                        // The image lookup takes the id from the row, since only the name was
                        // passed in.
                        List<SysImage> list = this._ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(node.NodeID));
                        if (list.Count > 0)
                        {
                            node.DatabaseIcon = list[0];
                        }
                    }
                    return node;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                }
            }
            try
            {
                DatabaseNode query = new DatabaseNode();
                query.NodeName = DatabaseName;
                List<object> list = PersistenceFacade.GetInstance.Get(query, DatabaseNode.className);
                if (list.Count == 1)
                {
                    node = (DatabaseNode)list[0];
                    List<SysImage> images = this._ImageManager.RetrieveNodeImagesAttachWithNode(Convert.ToInt32(node.NodeID));
                    if (images.Count > 0)
                    {
                        node.DatabaseIcon = images[0];
                    }
                }
                return node;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reports whether any node row carries the given name, whatever its node type. The facade
        /// branch counts one or more matches, so duplicate names give true here even though
        /// GetDatabase(string) returns null for them.
        /// </summary>
        public bool GetDatabaseExists(string DatabaseName)
        {
            IDataReader dataReader;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                dataReader = null;
                bool found = false;
                // Only node_id is selected, because finding any row is all that matters here.
                this._sSQL = string.Format("select node_id from tbl_mast_nodes where node_name='{0}';", DatabaseName.Replace("'", "''"));
                try
                {
                    dataReader = this.ExecuteReader(this._sSQL);
                    if (dataReader.Read())
                    {
                        found = true;
                    }
                    dataReader.Close();
                    return found;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }
                }
            }
            bool exists = false;
            try
            {
                DatabaseNode query = new DatabaseNode();
                query.NodeName = DatabaseName;
                if (PersistenceFacade.GetInstance.Get(query, DatabaseNode.className).Count > 0)
                {
                    exists = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return exists;
        }

        /// <summary>
        /// Returns true when SaveDatabaseNode yields an id and false when it yields none;
        /// exceptions pass through.
        /// </summary>
        public bool SaveDatabase(DatabaseNode CurrentDatabase)
        {
            if (this.SaveDatabaseNode(CurrentDatabase).HasValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves the node and then reads it back by the new id through GetDatabase(int), so the
        /// result is the stored version with its icon attached. Returns null when the save produced
        /// no id.
        /// </summary>
        public DatabaseNode SaveAndGetDatabase(DatabaseNode CurrentDatabase)
        {
            DatabaseNode node = null;
            int? nodeID = this.SaveDatabaseNode(CurrentDatabase);
            if (nodeID.HasValue)
            {
                node = this.GetDatabase(Convert.ToInt32(nodeID));
            }
            return node;
        }

        /// <summary>
        /// Writes a database node's name, order and icon in one transaction, then updates the
        /// in-memory copy through ModifyDatabase after the commit. It returns true on success and
        /// otherwise throws, so false is never returned.
        /// </summary>
        public bool UpdateDatabase(DatabaseNode CurrentDatabase)
        {
            IDbTransaction transaction = null;
            if (this._Database.DbType == DbTypes.SQLite)
            {
                // Only node_name and node_order change in the SQLite branch; node_parentid and
                // node_key keep their stored values.
                this._sSQL = "update tbl_mast_nodes set node_name='{0}', node_order={1} where node_id={2};";
                this._sSQL = string.Format(this._sSQL, new object[] { CurrentDatabase.NodeName.Replace("'", "''"), CurrentDatabase.NodeOrder, CurrentDatabase.NodeID });
                IDbCommand command = this._Database.GetCommand();
                command.CommandText = this._sSQL;
                command.Connection = this._Database.GetConnection();
                this._Database.OpenConnection();
                transaction = this._Database.GetTransaction();
                command.Transaction = transaction;
                try
                {
                    command.ExecuteNonQuery();
                    // The icon update joins the same transaction, so a failure here also rolls
                    // back the rename.
                    this.UpdateNodeImage(ImageBusinessLogic.ImageTypes.NodeImage, CurrentDatabase.DatabaseIcon, Convert.ToInt32(CurrentDatabase.NodeID), transaction);
                    transaction.Commit();
                    // ModifyDatabase runs only after a successful commit, so a failed update
                    // leaves the in-memory copy unchanged.
                    this.ModifyDatabase(CurrentDatabase);
                    return true;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
                finally
                {
                    if (transaction != null)
                    {
                        transaction.Dispose();
                    }
                    this._Database.CloseConnection();
                }
            }
            this._Database.OpenConnection();
            this._Database.BeginTransaction();
            try
            {
                // In this branch Set writes the whole object through the facade, not just the name
                // and order.
                PersistenceFacade.GetInstance.Set(CurrentDatabase);
                this.UpdateNodeImage(ImageBusinessLogic.ImageTypes.NodeImage, CurrentDatabase.DatabaseIcon, Convert.ToInt32(CurrentDatabase.NodeID), this._Database.CurrentTransaction);
                this._Database.CommitTransaction();
                this.ModifyDatabase(CurrentDatabase);
                return true;
            }
            catch (Exception ex)
            {
                this._Database.RollBackTransaction();
                // After a rollback the facade's cache is cleared, dropping any objects it may
                // still hold from the failed Set.
                PersistenceFacade.GetInstance.ClearCache();
                throw ex;
            }
            finally
            {
                if (transaction != null)
                {
                    transaction.Dispose();
                }
            }
        }
    }
}
