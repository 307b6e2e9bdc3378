/*
 * Reads category nodes of the measurement tree and maintains the links between tree nodes and
 * system images. A category read takes one of two paths: on SQLite a hand-built query fills a
 * MeasurementNode from tbl_mast_nodes, while any other database type passes an example object to
 * PersistenceFacade. Either way, a found node is then completed with its category detail and,
 * where asked for, its attached alarms and alarm level. The image methods replace a node's links
 * of one image type in tbl_mast_nodeimages by deleting them and inserting new rows on the caller's
 * IDbTransaction. Every method writes its SQL into the shared _sSQL member just before building
 * the command that uses it.
 */
namespace UltraWave_Suite.Node
{
    using UltraWave_Suite.Database;
    using UltraWave_Suite.Persistency.DAL;
    using UltraWave_Suite.SystemImage;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public partial class NodeDataAccess : DataAccess
    {
        /// <summary>
        /// Reads a category(MeasurementNode object) from database.
        /// </summary>
        /// <param name="categoryName">Category name as string.</param>
        /// <param name="parentNodeID">Parent node ID.</param>
        /// <returns>MeasurementNode object.</returns>
        public MeasurementNode GetCategory(string categoryName, int parentNodeID)
        {
            IDataReader dReader = null;
            // Stays null unless a matching row, or exactly one ORM result, is found, so callers
            // get null for a missing category.
            MeasurementNode m = null;

            //Sqlite uses plain SQL querying.
            if(_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // Apostrophes in the name are doubled so the name fits inside the quoted SQL
                // literal; for example, O'Neil becomes O''Neil. The node_key filter limits the
                // match to Category nodes. A null categoryName throws at Replace.
                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes " +
                "where node_name='{0}' and node_parentid={1} and node_key={2};", categoryName.Replace("'", "''"), parentNodeID, NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());

                try
                {
                    dReader = ExecuteReader(_sSQL, true);
                    // Only the first matching row is read; any further rows with the same name and
                    // parent are ignored.
                    if(dReader.Read())
                    {
                        m = new MeasurementNode();
                        m.NodeID = Convert.ToInt32(dReader["node_id"].ToString());
                        // The name and parent come from the arguments rather than the row, since
                        // the query has already matched on both.
                        m.NodeName = categoryName;
                        if(_Database.DbType != DAShared.DbTypes.SQLite)
                        {
                            m.NodeName170 = dReader["node_name_170"].ToString();
                        }
                        m.ParentID = parentNodeID;
                        m.NodeOrder = Convert.ToInt32(dReader["node_order"].ToString());
                    }
                    // The reader is closed before the follow-up reads below, which issue their own
                    // queries.
                    dReader.Close();

                    if(m != null)
                    {
                        // Detail, alarms and then alarm level are loaded in this order, so
                        // GetAlarmLevel receives a node whose detail and alarms are already set.
                        m.CategoryDetail = GetCategoryDetail(m.NodeID.Value);
                        m.AttachedAlarms = GetAttachedAlarms(m.NodeID.Value);
                        m.AlarmLevel = GetAlarmLevel(m);
                    }

                    return m;
                }
                catch(Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Closes the reader when an exception skipped the explicit Close above.
                    if(dReader != null)
                        dReader.Close();
                }
            }
            //Any other DBMS should adopt ORM.
            else
            {
                try
                {
                    // Only the name and parent are set; PersistenceFacade receives this partly
                    // filled object and the class name to look up matching nodes.
                    MeasurementNode testinstance = new MeasurementNode(){
                        NodeName = categoryName,
                        ParentID = parentNodeID
                    };

                    List<object> result = PersistenceFacade.GetInstance.Get(testinstance, MeasurementNode.className);

                    // Zero results, or more than one, leave m null, so an ambiguous name is
                    // treated as not found.
                    if(result.Count == 1)
                    {
                        m = (MeasurementNode)result[0];
                        m.CategoryDetail = this.GetCategoryDetail(Convert.ToInt32(m.NodeID));
                        m.AttachedAlarms = this.GetAttachedAlarms(Convert.ToInt32(m.NodeID));
                        m.AlarmLevel = this.GetAlarmLevel(m);
                    }

                    return m;
                }
                catch(Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Reads a category from database. (Overloaded)
        /// </summary>
        /// <param name="CategoryID">Category ID.</param>
        /// <param name="WithAlarmLevel">Whether to read the attached alarms and the alarm level.</param>
        /// <returns>MeasurementNode object.</returns>
        public MeasurementNode GetCategory(int CategoryID, bool WithAlarmLevel)
        {
            IDataReader dReader = null;
            MeasurementNode n = null;

            //Sqlite uses plain SQL querying.
            if(_Database.DbType == DAShared.DbTypes.SQLite)
            {
                // Looks the node up by ID, and node_key again restricts the match to Category
                // nodes. Unlike the name-based overload, every column is taken from the row.
                _sSQL = string.Format("select node_id, node_name, node_parentid, node_order from tbl_mast_nodes where node_id={0} and node_key={1};",
                    CategoryID, NodeBusinessLogic.TreeNodeTypes.Category.GetHashCode());

                try
                {
                    dReader = ExecuteReader(_sSQL, true);
                    if(dReader.Read())
                    {
                        n = new MeasurementNode();
                        n.NodeID = Convert.ToInt32(dReader["node_id"].ToString());
                        n.NodeName = dReader["node_name"].ToString();
                        if(_Database.DbType != DAShared.DbTypes.SQLite)
                        {
                            n.NodeName170 = dReader["node_name_170"].ToString();
                        }
                        n.ParentID = Convert.ToInt32(dReader["node_parentid"].ToString());
                        n.NodeOrder = Convert.ToInt32(dReader["node_order"].ToString());
                    }
                    dReader.Close();

                    if(n != null)
                    {
                        // Category detail is always loaded for a found node. Alarms and alarm
                        // level are loaded only when WithAlarmLevel is true; otherwise they keep
                        // whatever MeasurementNode gives them by default.
                        n.CategoryDetail = GetCategoryDetail(CategoryID);

                        if(WithAlarmLevel)
                        {
                            n.AttachedAlarms = GetAttachedAlarms(CategoryID);
                            n.AlarmLevel = GetAlarmLevel(n);
                        }
                    }
                    if(n != null)
                    {
                        // Logged at Verbose level only when a node was found. The message includes
                        // the database type so the two read paths can be told apart in the log.
                        Log.Instance.LogMsg("measurement node read from DB - " + _Database.DbType.ToString() + " Info - " + n.ToString(), Log.Level.Verbose);
                    }

                    return n;
                }
                catch(Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if(dReader != null)
                        dReader.Close();
                }
            }
            //Any other DBMS should adopt ORM.
            else
            {
                try
                {
                    // The example object carries only the ID. As in the SQLite path, any count of
                    // results other than one returns null.
                    MeasurementNode testinstance = new MeasurementNode()
                    {
                        NodeID = CategoryID
                    };

                    List<object> result = PersistenceFacade.GetInstance.Get(testinstance, MeasurementNode.className);

                    if(result.Count == 1)
                    {
                        n = (MeasurementNode)result[0];
                        n.CategoryDetail = this.GetCategoryDetail(CategoryID);

                        if(WithAlarmLevel)
                        {
                            n.AttachedAlarms = this.GetAttachedAlarms(CategoryID);
                            n.AlarmLevel = this.GetAlarmLevel(n);
                        }
                    }

                    if(n != null)
                    {
                        Log.Instance.LogMsg("measurement node read from DB - " + _Database.DbType.ToString() + " Info - " + n.ToString(), Log.Level.Verbose);
                    }

                    return n;
                }
                catch(Exception ex)
                {
                    throw ex;
                }
            }
        }

        #region Image Management
        /// <summary>
        /// Save image to DB.
        /// </summary>
        /// <param name="CurrentImage">Sysimage object.</param>
        /// <param name="CurrentNodeID">ID of current node.</param>
        /// <param name="Trans">Transaction variable. the operation is in the transaction environment.</param>
        /// <returns>True on success. otherwise false.</returns>
        private bool SaveNodeImage(SysImage CurrentImage, int CurrentNodeID, IDbTransaction Trans)
        {
            // A null image returns false without touching the database.
            if(CurrentImage == null)
            {
                return false;
            }

            // Inserts a single link row pairing the node with the image's ID.
            _sSQL = string.Format("insert into tbl_mast_nodeimages (node_id, img_id) values ({0},{1});",
                                    CurrentNodeID, CurrentImage.ImageID);

            IDbCommand IDbCmd = _Database.GetCommand();
            IDbCmd.CommandText = _sSQL;
            IDbCmd.Connection = _Database.GetConnection();
            // The command joins the caller's transaction, so the insert commits or rolls back
            // together with the caller's other steps.
            IDbCmd.Transaction = Trans;

            try
            {
                IDbCmd.ExecuteNonQuery();
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update the node image in database.
        /// </summary>
        /// <param name="ImageType">Image type.</param>
        /// <param name="CurrentImage">Sysimage object</param>
        /// <param name="CurrentNodeID">ID of current node.</param>
        /// <param name="Trans">Transaction variable. the operation is in the transaction environment.</param>
        /// <returns>True on success. otherwise false.</returns>
        private bool UpdateNodeImage(ImageBusinessLogic.ImageTypes ImageType, SysImage CurrentImage, int CurrentNodeID, IDbTransaction Trans)
        {
            // Remains null unless the image type is NavigationImage and a previous link was found;
            // while it is null, no system image is deleted.
            int? PrevImageID = null;
            IDataReader dReader = null;

            //If navigation image is being saved, the previously used navigation image will be deleted from system images
            //when the saving operation is successful.
            if(ImageType == ImageBusinessLogic.ImageTypes.NavigationImage)
            {
                // Finds the node's current navigation image by joining through tbl_mast_sysimages
                // on img_type, before the delete below removes that link.
                _sSQL = string.Format("select img_id from tbl_mast_nodeimages where node_id={0} and img_id in (select img_id from tbl_mast_sysimages where img_type={1});",
                    CurrentNodeID, ImageType.GetHashCode());

                try
                {
                    // This read runs without Trans. A failure is only logged, which leaves
                    // PrevImageID null and skips the cleanup of the old image.
                    dReader = ExecuteReader(_sSQL);

                    if(dReader.Read())
                    {
                        PrevImageID = Convert.ToInt32(dReader["img_id"].ToString());
                    }
                    dReader.Close();
                }
                catch(Exception e)
                {
                    Log.Instance.LogMsg(e.ToString(), Log.Level.Error);
                }
                finally
                {
                    if(dReader != null)
                    {
                        dReader.Close();
                    }
                }
            }

            // Removes every link of this image type for the node. Links of other image types are
            // kept.
            _sSQL = string.Format("delete from tbl_mast_nodeimages where node_id={0} and img_id in (select img_id from tbl_mast_sysimages where img_type={1});",
                                    CurrentNodeID, ImageType.GetHashCode());

            IDbCommand IDbCmd = _Database.GetCommand();
            IDbCmd.CommandText = _sSQL;
            IDbCmd.Connection = _Database.GetConnection();
            IDbCmd.Transaction = Trans;

            try
            {
                IDbCmd.ExecuteNonQuery();

                bool Deletable = false;
                // The old image is marked for deletion when the node gets no new image or a
                // different one. For example, previous 7 and new 9 marks image 7, while previous 7
                // and new 7 keeps it.
                if(PrevImageID.HasValue)
                {
                    if(CurrentImage == null)
                    {
                        Deletable = true;
                    }
                    else if(PrevImageID != CurrentImage.ImageID)
                    {
                        Deletable = true;
                    }
                }

                if(Deletable)
                {
                    ImageDataAccess IDA = new ImageDataAccess();
                    // The old image is deleted only when IsImageReferenced reports no remaining
                    // reference, so an image still in use elsewhere is kept.
                    if(!IDA.IsImageReferenced(PrevImageID.Value))
                    {
                        IDA.DeleteImage(PrevImageID.Value);
                    }
                }

                // With a null CurrentImage the node simply ends up with no link of this type.
                if(CurrentImage != null)
                {
                    SaveNodeImage(CurrentImage, CurrentNodeID, Trans);
                }

                // Returns true after every successful run. Failures reach the caller only as
                // exceptions; the return value of SaveNodeImage is not checked.
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Save images to DB.
        /// </summary>
        /// <param name="CurrentImages">Sysimage objects collection.</param>
        /// <param name="CurrentNodeID">ID of current node.</param>
        /// <param name="Trans">Transaction variable. the operation is in the transaction environment.</param>
        /// <returns>True on success. otherwise false.</returns>
        private bool SaveNodeImages(List<SysImage> CurrentImages, int CurrentNodeID, IDbTransaction Trans)
        {
            // An empty list returns false without touching the database. A null list throws here.
            if(CurrentImages.Count == 0)
            {
                return false;
            }

            _sSQL = string.Empty;
            // Builds one batch with an insert statement per image. For node 10 and images 4 and 5,
            // it yields two statements, (10,4) and (10,5), run as a single command. Duplicate
            // images in the list are inserted twice.
            for(int i = 0; i < CurrentImages.Count; i++)
            {
                _sSQL += string.Format("insert into tbl_mast_nodeimages (node_id, img_id) values ({0},{1});",
                                        CurrentNodeID, CurrentImages[i].ImageID);
            }

            IDbCommand IDbCmd = _Database.GetCommand();
            IDbCmd.CommandText = _sSQL;
            IDbCmd.Connection = _Database.GetConnection();
            IDbCmd.Transaction = Trans;

            try
            {
                // The whole batch runs within the caller's transaction.
                IDbCmd.ExecuteNonQuery();
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update the node image in database.
        /// </summary>
        /// <param name="ImageType">Image type.</param>
        /// <param name="CurrentImages">Sysimage objects collection.</param>
        /// <param name="CurrentNodeID">ID of current node.</param>
        /// <param name="Trans">Transaction variable. the operation is in the transaction environment.</param>
        /// <returns>True on success. otherwise false.</returns>
        private bool UpdateNodeImages(ImageBusinessLogic.ImageTypes ImageType, List<SysImage> CurrentImages, int CurrentNodeID, IDbTransaction Trans)
        {
            // Clears the node's links of this image type before the new set is inserted. Unlike
            // UpdateNodeImage, this method deletes no system images.
            _sSQL = string.Format("delete from tbl_mast_nodeimages where node_id={0} and img_id in (select img_id from tbl_mast_sysimages where img_type={1});",
                                    CurrentNodeID, ImageType.GetHashCode());

            IDbCommand IDbCmd = _Database.GetCommand();
            IDbCmd.CommandText = _sSQL;
            IDbCmd.Connection = _Database.GetConnection();
            IDbCmd.Transaction = Trans;

            try
            {
                IDbCmd.ExecuteNonQuery();

                // An empty list leaves the node with no links of this type. A null list throws
                // here, after the delete above has already run in the transaction.
                if(CurrentImages.Count > 0)
                {
                    SaveNodeImages(CurrentImages, CurrentNodeID, Trans);
                }

                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
