/*
 * Every read funnels into the four-argument Get, which collects SQL conditions and their numbered
 * parameters on one command. These come from the example object, the class's node_key and an id or
 * uid list filter, and each row is then mapped back to an object by ReadNode. NewNode and KeyOf
 * tie class names to node_key values in both directions, and an unknown class name throws. Remove
 * reuses the key and list conditions, while Set writes every column. All calls go through the
 * shared database object and so share its connection and current transaction; the single instance
 * holds no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.Database;
using UltraWave_Suite.Narration;
using UltraWave_Suite.Node;
using UltraWave_Suite.Persistency.Model;
using UltraWave_Suite.Persistency.Model.Filters;

namespace UltraWave_Suite.Persistency.DAL
{
    /// <summary>
    /// Reads and writes the node classes as rows of tbl_mast_nodes on the PC's database: DatabaseNode,
    /// TreeNode and MeasurementNode are the rows with node_key 0, 1 and 2, NodeBase any row. Get is a
    /// query by example (every property of the example that is set is a condition), Set inserts an
    /// object without a uid and updates one with it, Remove deletes rows by uid. Only active rows are
    /// read. It runs on the registered database's connection and open transaction, and reads the
    /// database on every Get, so ClearCache has nothing to drop.
    /// </summary>
    public class PersistenceFacade
    {
        /// <summary>
        /// ReadNode reads these columns by name, so their order here does not matter, but each must
        /// be present.
        /// </summary>
        private const string Columns = "node_id, node_name, node_name_170, node_parentid, node_key, node_order, uid, active";

        /// <summary>
        /// Created once when the class is first used; the private constructor prevents other
        /// instances.
        /// </summary>
        private static readonly PersistenceFacade _Instance = new PersistenceFacade();

        public static PersistenceFacade GetInstance
        {
            get { return _Instance; }
        }

        private PersistenceFacade()
        {
        }

        #region Get

        /// <summary>
        /// Every active object of the class. Narratives are the active event types.
        /// </summary>
        public List<object> Get(string ClassName)
        {
            // Narratives are not rows of tbl_mast_nodes. They come from the event types, with
            // inactive ones skipped and only the message copied.
            if (ClassName == Narrative.className)
            {
                List<object> narratives = new List<object>();
                foreach (EventType eventType in new NarrativeDataAccess().GetEventTypes())
                {
                    if (eventType.Active)
                        narratives.Add(new Narrative { m_message = eventType.Message });
                }
                return narratives;
            }
            return Get(null, ClassName);
        }

        public List<object> Get(object Example, string ClassName)
        {
            return Get(Example, null, null, ClassName);
        }

        public List<object> Get(object Example, Filter Filter, string ClassName)
        {
            // An OrderFilter given as the filter only sorts the result and adds no condition; any
            // other filter becomes a list condition. E.g. an OrderFilter on node_order with
            // TreeNode.className returns all active tree nodes sorted by order, then id.
            OrderFilter order = Filter as OrderFilter;
            return Get(Example, order == null ? Filter : null, order, ClassName);
        }

        /// <summary>
        /// The object stored under the uid, or null.
        /// </summary>
        public object Get(Guid Uid, string ClassName)
        {
            // The example is a fresh node of the class with only its uid set, so any property its
            // constructor leaves non-null would also become a condition. An unknown class name
            // throws here.
            NodeBase example = NewNode(ClassName, null);
            example.m_guid = Uid;
            List<object> list = Get(example, ClassName);
            return list.Count > 0 ? list[0] : null;
        }

        public List<object> Get(object Example, Filter Filter, OrderFilter Order, string ClassName)
        {
            IDatabase db = DAShared.GetDatabase();
            IDbCommand cmd = db.GetCommand();
            // active = true is always the first condition, so inactive rows are never read and the
            // where clause is never empty.
            List<string> where = new List<string>();
            where.Add("active = true");
            // For NodeBase.className KeyOf gives no key, so rows of every node_key match.
            AddKeyCondition(db, cmd, where, ClassName);

            NodeBase node = Example as NodeBase;
            if (node != null)
            {
                // AddCondition skips null values, so only the properties set on the example narrow
                // the query.
                AddCondition(db, cmd, where, "node_id", DbType.Int32, node.NodeID);
                AddCondition(db, cmd, where, "node_name", DbType.String, node.NodeName);
                AddCondition(db, cmd, where, "node_name_170", DbType.String, node.NodeName170);
                AddCondition(db, cmd, where, "node_parentid", DbType.Int32, node.ParentID);
                AddCondition(db, cmd, where, "node_order", DbType.Int32, node.NodeOrder);
                // Guid.Empty counts as no uid, so an example without one is not restricted by uid.
                if (node.m_guid != Guid.Empty)
                {
                    AddCondition(db, cmd, where, "uid", DbType.Guid, node.m_guid);
                }
            }
            AddListCondition(db, cmd, where, Filter);

            string sql = "select " + Columns + " from tbl_mast_nodes where " + string.Join(" and ", where.ToArray());
            if (Order != null)
            {
                switch (Order.Order)
                {
                    case OrderBy.node_id: sql += " order by node_id"; break;
                    case OrderBy.node_order: sql += " order by node_order, node_id"; break;
                    // Any other ordering sorts by id first. Without an OrderFilter there is no
                    // order by, and row order is left to the database.
                    default: sql += " order by node_id, node_order"; break;
                }
            }

            List<object> result = new List<object>();
            IDataReader dr = null;
            try
            {
                cmd.CommandText = sql;
                cmd.Connection = db.GetConnection();
                db.OpenConnection();
                // The command joins the database's current transaction, so reads can see rows
                // written earlier in it.
                cmd.Transaction = db.CurrentTransaction;
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // The class name, and not only node_key, decides the type created; see
                    // NewNode.
                    result.Add(ReadNode(dr, ClassName));
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "PersistenceFacade", "Get(object Example, Filter Filter, OrderFilter Order, string ClassName)");
            }
            finally
            {
                // The reader is closed before its connection.
                if (dr != null) dr.Close();
                db.CloseConnection();
            }
        }

        #endregion

        #region Set and Remove

        /// <summary>
        /// Inserts the node when it has no uid (the new node_id and uid are set on it), else updates
        /// the row with its uid.
        /// </summary>
        public void Set(object Entity)
        {
            NodeBase node = Entity as NodeBase;
            if (node == null)
            {
                throw new SDTException("PersistenceFacade stores node classes only", "PersistenceFacade", "Set(object Entity)");
            }
            IDatabase db = DAShared.GetDatabase();
            IDbCommand cmd = db.GetCommand();
            // A uid marks a stored node: an empty one means insert, and the new uid is made here,
            // before the database is reached.
            bool insert = node.m_guid == Guid.Empty;
            Guid uid = insert ? Guid.NewGuid() : node.m_guid;
            if (insert)
            {
                // returning node_id hands back the generated id through ExecuteScalar; this is
                // PostgreSQL syntax.
                cmd.CommandText = string.Format("insert into tbl_mast_nodes (node_name, node_name_170, node_parentid, node_key, node_order, uid, active) " +
                    "values ({0}, {1}, {2}, {3}, {4}, {5}, {6}) returning node_id",
                    P(db, "name"), P(db, "name170"), P(db, "parent"), P(db, "key"), P(db, "order"), P(db, "uid"), P(db, "active"));
            }
            else
            {
                // The update also returns node_id, so an unmatched uid yields no row and a null
                // scalar, which is turned into an error below. In this statement uid is
                // placeholder {5} in the where clause and active is {6}.
                cmd.CommandText = string.Format("update tbl_mast_nodes set node_name = {0}, node_name_170 = {1}, node_parentid = {2}, node_key = {3}, " +
                    "node_order = {4}, active = {6} where uid = {5} returning node_id",
                    P(db, "name"), P(db, "name170"), P(db, "parent"), P(db, "key"), P(db, "order"), P(db, "uid"), P(db, "active"));
            }
            db.SetParameter(cmd, DbType.String, "name", node.NodeName);
            db.SetParameter(cmd, DbType.String, "name170", node.NodeName170);
            db.SetParameter(cmd, DbType.Int32, "parent", node.ParentID);
            // node_key comes from the node's TreeNodeType, not from its class.
            db.SetParameter(cmd, DbType.Int16, "key", (short)node.TreeNodeType);
            // A null NodeOrder is stored as 0.
            db.SetParameter(cmd, DbType.Int32, "order", node.NodeOrder ?? 0);
            db.SetParameter(cmd, DbType.Guid, "uid", uid);
            db.SetParameter(cmd, DbType.Boolean, "active", node.m_isActive);
            try
            {
                cmd.Connection = db.GetConnection();
                db.OpenConnection();
                cmd.Transaction = db.CurrentTransaction;
                object id = cmd.ExecuteScalar();
                if (id == null || id == DBNull.Value)
                {
                    throw new Exception("No node with uid " + uid + " to update");
                }
                // The id and uid are written back only after the statement succeeds, so a failed
                // insert leaves the uid empty and a retry inserts again.
                node.NodeID = Convert.ToInt32(id);
                node.m_guid = uid;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "PersistenceFacade", "Set(object Entity)");
            }
            finally
            {
                db.CloseConnection();
            }
        }

        /// <summary>
        /// Deletes the rows of the example's class whose uid is in the filter; Deactivate keeps the
        /// rows and marks them inactive instead.
        /// </summary>
        public void Remove(object Example, GuidListFilter Filter, bool Deactivate)
        {
            NodeBase node = Example as NodeBase;
            // A null or empty filter returns before any statement is built, so this can never
            // delete or deactivate a whole class.
            if (Filter == null || Filter.Guids.Length == 0) return;
            IDatabase db = DAShared.GetDatabase();
            IDbCommand cmd = db.GetCommand();
            List<string> where = new List<string>();
            // The key condition comes from the example's runtime class. A null example uses
            // NodeBase.className and so gets no key condition, matching rows of any class by uid.
            AddKeyCondition(db, cmd, where, node == null ? NodeBase.className : ClassNameOf(node));
            AddListCondition(db, cmd, where, Filter);
            // No active condition is added, so rows that are already inactive are deleted or
            // marked again too.
            cmd.CommandText = (Deactivate ? "update tbl_mast_nodes set active = false where " : "delete from tbl_mast_nodes where ")
                + string.Join(" and ", where.ToArray());
            try
            {
                cmd.Connection = db.GetConnection();
                db.OpenConnection();
                cmd.Transaction = db.CurrentTransaction;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "PersistenceFacade", "Remove(object Example, GuidListFilter Filter, bool Deactivate)");
            }
            finally
            {
                db.CloseConnection();
            }
        }

        /// <summary>
        /// Nothing is cached: every Get reads the database.
        /// </summary>
        public void ClearCache()
        {
        }

        #endregion

        #region Mapping

        private static string P(IDatabase db, string Name)
        {
            return db.FormatParameterName(Name);
        }

        private static string ClassNameOf(NodeBase Node)
        {
            // Types other than the three node classes fall back to NodeBase.className, which
            // removes by uid alone.
            if (Node is DatabaseNode) return DatabaseNode.className;
            if (Node is TreeNode) return TreeNode.className;
            if (Node is MeasurementNode) return MeasurementNode.className;
            return NodeBase.className;
        }

        private static NodeBusinessLogic.TreeNodeTypes? KeyOf(string ClassName)
        {
            if (ClassName == DatabaseNode.className) return NodeBusinessLogic.TreeNodeTypes.Database;
            if (ClassName == TreeNode.className) return NodeBusinessLogic.TreeNodeTypes.TreeNode;
            // MeasurementNode is stored under the Category key.
            if (ClassName == MeasurementNode.className) return NodeBusinessLogic.TreeNodeTypes.Category;
            // NodeBase maps to no key, which callers read as any node_key.
            if (ClassName == NodeBase.className) return null;
            throw new SDTException("Unknown class " + ClassName, "PersistenceFacade", "KeyOf(string ClassName)");
        }

        private static NodeBase NewNode(string ClassName, NodeBusinessLogic.TreeNodeTypes? Key)
        {
            // A known class decides the type even against the row's key; for NodeBase.className
            // the row's node_key picks it. E.g. reading with NodeBase.className a row whose
            // node_key is Category yields a MeasurementNode, while Get(Guid, NodeBase.className)
            // builds a plain NodeBase example.
            NodeBusinessLogic.TreeNodeTypes? key = KeyOf(ClassName) ?? Key;
            if (key == NodeBusinessLogic.TreeNodeTypes.Database) return new DatabaseNode();
            if (key == NodeBusinessLogic.TreeNodeTypes.TreeNode) return new TreeNode();
            if (key == NodeBusinessLogic.TreeNodeTypes.Category) return new MeasurementNode();
            return new NodeBase();
        }

        private static NodeBase ReadNode(IDataReader dr, string ClassName)
        {
            NodeBusinessLogic.TreeNodeTypes key = (NodeBusinessLogic.TreeNodeTypes)Convert.ToInt32(dr["node_key"]);
            NodeBase node = NewNode(ClassName, key);
            node.NodeID = Convert.ToInt32(dr["node_id"]);
            // as string turns a database null into a null name.
            node.NodeName = dr["node_name"] as string;
            node.NodeName170 = dr["node_name_170"] as string;
            node.ParentID = dr["node_parentid"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["node_parentid"]);
            node.NodeOrder = Convert.ToInt32(dr["node_order"]);
            node.TreeNodeType = key;
            // A null uid reads as Guid.Empty, so a later Set on this node inserts a new row
            // instead of updating.
            node.m_guid = dr["uid"] == DBNull.Value ? Guid.Empty : (Guid)dr["uid"];
            node.m_isActive = Convert.ToBoolean(dr["active"]);
            return node;
        }

        private static void AddKeyCondition(IDatabase db, IDbCommand cmd, List<string> Where, string ClassName)
        {
            NodeBusinessLogic.TreeNodeTypes? key = KeyOf(ClassName);
            if (key.HasValue)
            {
                AddCondition(db, cmd, Where, "node_key", DbType.Int16, (short)key.Value);
            }
        }

        private static void AddCondition(IDatabase db, IDbCommand cmd, List<string> Where, string Column, DbType Type, object Value)
        {
            if (Value == null) return;
            // Parameter names follow the number of parameters already on the command, so the first
            // condition is p0 and the next p1.
            string name = "p" + cmd.Parameters.Count;
            Where.Add(Column + " = " + P(db, name));
            db.SetParameter(cmd, Type, name, Value);
        }

        private static void AddListCondition(IDatabase db, IDbCommand cmd, List<string> Where, Filter Filter)
        {
            string column;
            DbType type;
            string[] values;
            if (Filter is NodeIDListFilter) { column = "node_id"; type = DbType.Int32; values = ((NodeIDListFilter)Filter).NodeIDs; }
            else if (Filter is GuidListFilter) { column = "uid"; type = DbType.Guid; values = ((GuidListFilter)Filter).Guids; }
            else return;

            List<string> names = new List<string>();
            foreach (string value in values)
            {
                string name = "p" + cmd.Parameters.Count;
                names.Add(P(db, name));
                // Filter values are strings: uids are parsed into Guid and ids converted to int,
                // and a malformed value throws.
                db.SetParameter(cmd, type, name, type == DbType.Guid ? (object)new Guid(value) : Convert.ToInt32(value));
            }
            // An empty list becomes false, which matches nothing, since an empty in () is not
            // valid SQL.
            Where.Add(names.Count == 0 ? "false" : column + " in (" + string.Join(", ", names.ToArray()) + ")");
        }

        #endregion
    }
}
