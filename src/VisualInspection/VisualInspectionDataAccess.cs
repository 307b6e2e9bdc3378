/*
 * Reads and writes visual inspections, their issues, their links to nodes and the responses
 * recorded against them. Every method builds SQL text, asks _Database.FormatParameterName for each
 * placeholder, and binds the matching value with SetParameter under the same name. Read methods
 * pass the open reader to an entity constructor once per row. Write methods take an optional
 * transaction and close the shared connection only when none was given. Failures are rethrown as
 * SDTException carrying the original message plus a class label and a method label.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;

using UltraWave_Suite.Database;

namespace UltraWave_Suite.VisualInspection
{
    /// <summary>
    /// All commands, connections and parameters come from the shared _Database object. So every
    /// OpenConnection and CloseConnection call here acts on the connection that other callers of
    /// that object also use.
    /// </summary>
    public class VisualInspectionDataAccess : DataAccess
    {
        #region AttentionLevel

        /// <summary>
        /// Selects only vil_id of active levels, ordered by vil_level, and hands each row to the
        /// AttentionLevel constructor. An empty or fully inactive table gives an empty list, not
        /// null. This is the only method here that goes through the ExecuteReader helper instead of
        /// building its own command.
        /// </summary>
        public BindingList<AttentionLevel> GetAttentionLevels()
        {
            // Starts as null so the finally block can tell whether ExecuteReader got far enough to
            // return a reader before a failure.
            IDataReader Reader = null;
            const string SQLcode = @"
                                select vil_id
                                from tbl_mast_visualinspectionlevels 
                                where active = true
                                order by vil_level;
                            ";

            try
            {
                Reader = ExecuteReader(SQLcode);

                BindingList<AttentionLevel> _AttentionLevels = new BindingList<AttentionLevel>();
                while (Reader.Read())
                {
                    AttentionLevel _AttentionLevel = new AttentionLevel(Reader);
                    _AttentionLevels.Add(_AttentionLevel);
                }

                return _AttentionLevels;
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is passed on, together with a
                // class label and a method label.
                throw new SDTException(ex.Message, "AttentionLevelDataAccess", "GetAttentionLevels()");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();

                // Runs on success and on failure alike, so this method leaves the shared
                // connection closed in both cases.
                _Database.CloseConnection();
            }
        }

        #endregion AttentionLevel

        #region VisualInspection

        /// <summary>
        /// Passing null means the node join is never added, so every inspection is returned, active
        /// or not.
        /// </summary>
        public List<VisualInspection> GetVisualInspections()
        {
            return GetVisualInspections(null);
        }

        /// <summary>
        /// With a node ID, returns only the inspections that have an active link to that node.
        /// Without one, returns all inspections. Both are sorted by name, ignoring case.
        /// </summary>
        public List<VisualInspection> GetVisualInspections(int? _NodeID)
        {
            IDataReader Reader = null;
            // Stays empty when no node is given, so the {0} slot in the template is filled with
            // nothing and the query reads the whole table.
            string NodeCriteria = "";

            string SQLcode = @"
                                select VI.vi_id, VI.vi_name, VI.active vi_active 
                                from tbl_mast_visualinspections VI
                                {0}
                                order by lower(VI.vi_name);
                            ";

            if (_NodeID != null)
            {
                // The inner join drops inspections with no link to the node, and VIN.active = true
                // also drops links switched off by a soft delete. Example: an inspection linked to
                // node 4 whose link has active = false is not returned for node 4.
                NodeCriteria = string.Format(@"
                                inner join tbl_mast_visualinspectionnodes VIN
                                    on VIN.vi_id = VI.vi_id 
                                    where VIN.active = true
                                    and VIN.node_id = {0}
                                    ", _Database.FormatParameterName("node_id"));
            }

            // This Format call replaces the only brace pair in the template. Any literal brace
            // added to the SQL later would have to be doubled.
            SQLcode = string.Format(SQLcode, NodeCriteria);

            try
            {
                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();

                // Must follow the same condition that added the node_id placeholder, so that a
                // parameter is bound exactly when the SQL refers to it.
                if (_NodeID != null)
                    _Database.SetParameter(cmd, DbType.Int32, "node_id", _NodeID);

                // The command already holds the connection from GetConnection; OpenConnection has
                // to run before ExecuteReader.
                _Database.OpenConnection();
                Reader = cmd.ExecuteReader();

                List<VisualInspection> _VisualInspections = new List<VisualInspection>();
                while (Reader.Read())
                {
                    // Each VisualInspection reads its fields from the current row, which carries
                    // vi_id, vi_name and the aliased vi_active.
                    VisualInspection _VisualInspection = new VisualInspection(Reader);
                    _VisualInspections.Add(_VisualInspection);
                }

                return _VisualInspections;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "GetVisualInspections()");
            }
            finally
            {
                // Only the reader is closed here. This method makes no CloseConnection call, so
                // the connection stays as OpenConnection left it.
                if (Reader != null)
                    Reader.Close();
            }
        }

        /// <summary>
        /// Returns the key of the new row, taken from the first column of the first row the command
        /// yields. Returns null if that trailing query produces no row.
        /// </summary>
        public int? InsertVisualInspection(VisualInspection _VisualInspection, IDbTransaction Trans)
        {
            IDataReader Reader = null;
            int? InsertedID = null;

            try
            {
                string SQLcode;

                // A null ID leaves vi_id out of the column list so the database assigns the key.
                // Otherwise the given ID is written as the key.
                if (_VisualInspection.ID == null)
                {
                    SQLcode = @"insert into tbl_mast_visualinspections (
                                            vi_name
                                            , active) 
                                values ({0}, {1});";
                    SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vi_name"), _Database.FormatParameterName("active"));
                }
                else
                {
                    SQLcode = @"insert into tbl_mast_visualinspections (
                                            vi_id
                                            , vi_name
                                            , active) 
                                values ({0}, {1}, {2});";
                    SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vi_id"), _Database.FormatParameterName("vi_name"), _Database.FormatParameterName("active"));
                }

                // The text from LastInsertID is appended after the insert's semicolon, so one
                // command runs both statements. The reader below then sees the row holding the new
                // ID.
                SQLcode += _Database.LastInsertID();

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                // Trans may be null. In that case the command runs on the connection without an
                // explicit transaction.
                cmd.Transaction = Trans;

                // Mirrors the choice of SQL above. vi_id is bound only in the branch whose text
                // contains its placeholder.
                if (_VisualInspection.ID != null)
                    _Database.SetParameter(cmd, DbType.Int32, "vi_id", _VisualInspection.ID);

                _Database.SetParameter(cmd, DbType.String, "vi_name", _VisualInspection.Name);
                _Database.SetParameter(cmd, DbType.Boolean, "active", _VisualInspection.Active);

                _Database.OpenConnection();

                // ExecuteReader is used instead of ExecuteNonQuery because the appended ID query
                // returns a row that must be read.
                Reader = cmd.ExecuteReader();

                if (Reader.Read())
                    InsertedID = Convert.ToInt32(Reader[0].ToString());

                return InsertedID;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "InsertVisualInspection()");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();

                // When a transaction was passed, the connection is left open so the caller can run
                // further commands and commit or roll back on it.
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Overwrites vi_name and active of the row with the given vi_id. It returns true whenever
        /// the statement runs, even if no row matched; any error surfaces as SDTException instead
        /// of false.
        /// </summary>
        public bool UpdateVisualInspection(VisualInspection _VisualInspection, IDbTransaction Trans)
        {
            try
            {
                string SQLcode = @"
                                update tbl_mast_visualinspections 
                                   set vi_name = {0}
                                        , active = {1} 
                                 where vi_id = {2};
                                ";
                // The three names are placed in the order {0}, {1}, {2}. The parameters below are
                // added in the same order as their placeholders appear in the text.
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vi_name"), _Database.FormatParameterName("active"), _Database.FormatParameterName("vi_id"));

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                _Database.SetParameter(cmd, DbType.String, "vi_name", _VisualInspection.Name);
                _Database.SetParameter(cmd, DbType.Boolean, "active", _VisualInspection.Active);
                _Database.SetParameter(cmd, DbType.Int32, "vi_id", _VisualInspection.ID);

                _Database.OpenConnection();

                cmd.ExecuteNonQuery();
                return true;

            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "UpdateVisualInspection()");
            }
            finally
            {
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Removes the inspection row itself by vi_id. Issues and node links that refer to it are
        /// not touched by this method.
        /// </summary>
        public bool DeleteVisualInspection(VisualInspection _VisualInspection, IDbTransaction Trans)
        {
            try
            {
                string SQLcode = @"
                                    delete from tbl_mast_visualinspections 
                                    where vi_id = {0};
                                ";
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vi_id"));

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                // The whole WHERE clause rests on this single ID; a null ID is bound as given.
                _Database.SetParameter(cmd, DbType.Int32, "vi_id", _VisualInspection.ID);
                _Database.OpenConnection();

                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "DeleteVisualInspection()");
            }
            finally
            {
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        #endregion VisualInspection

        #region Issue

        /// <summary>
        /// Passing null leaves out the WHERE clause, so issues of every inspection are returned,
        /// active and inactive.
        /// </summary>
        public List<Issue> GetIssues()
        {
            return GetIssues(null);
        }

        /// <summary>
        /// Returns issues grouped by inspection. Within each inspection, level 1 issues come first
        /// and the rest follow by name.
        /// </summary>
        public List<Issue> GetIssues(int? _VisualInspectionID)
        {
            IDataReader Reader = null;
            string Criteria = "";

            // Example: issues for vi_id 2 named "Crack" (level 3), "OK" (level 1) and "Bent"
            // (level 2) come out as OK, Bent, Crack. After the level 1 block, names alone decide
            // the order, not level.
            string SQLcode = @"
                                select VII.vii_id, VII.vi_id, VII.vii_name, VII.vil_id, VII.vii_order, VII.active vii_active
                                from tbl_mast_visualinspectionissues VII
                                {0}
                                order by VII.vi_id
                                         , case when VII.vil_id = 1 then 0 else 1 end /*All OK issues first*/
                                         , VII.vii_name;
                            ";

            if (_VisualInspectionID != null)
            {
                // The WHERE clause fills the {0} slot of the outer template; without an inspection
                // ID that slot stays empty.
                Criteria = @"
                                    where VII.vi_id = {0} 
                                ";
                Criteria = string.Format(Criteria, _Database.FormatParameterName("vi_id"));
            }

            SQLcode = string.Format(SQLcode, Criteria);

            try
            {
                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();

                if (_VisualInspectionID != null)
                    _Database.SetParameter(cmd, DbType.Int32, "vi_id", _VisualInspectionID);

                _Database.OpenConnection();

                Reader = cmd.ExecuteReader();

                List<Issue> Issues = new List<Issue>();
                while (Reader.Read())
                {
                    // Each Issue reads its fields from the row, including the aliased vii_active
                    // and the raw vil_id.
                    Issue _Issue = new Issue(Reader);
                    Issues.Add(_Issue);
                }

                // Closes the reader before returning. The finally block below calls Close on it
                // again and, as in the other read methods, does not close the connection.
                Reader.Close();
                return Issues;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "GetIssues()");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }
        }

        /// <summary>
        /// Same shape as InsertVisualInspection: the key column is omitted when the ID is null, the
        /// LastInsertID text is appended, and the first column of the first returned row becomes
        /// the result.
        /// </summary>
        public int? InsertIssue(Issue _Issue, IDbTransaction Trans)
        {
            IDataReader Reader = null;
            int? InsertID = null;

            try
            {
                string SQLcode;

                // With an ID, vii_id is written explicitly and bound below. The placeholder list
                // and the bound names must stay in step.
                if (_Issue.ID == null)
                {
                    SQLcode = @"insert into tbl_mast_visualinspectionissues (
                                            vi_id
                                            , vil_id
                                            , vii_name
                                            , vii_order
                                            , active
                                        ) 
                                values ({0}, {1}, {2}, {3}, {4});";
                    SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vi_id"), _Database.FormatParameterName("vil_id"), _Database.FormatParameterName("vii_name"), _Database.FormatParameterName("vii_order"), _Database.FormatParameterName("active"));
                }
                else
                {
                    SQLcode = @"insert into tbl_mast_visualinspectionissues (
                                            vii_id
                                            , vi_id
                                            , vil_id
                                            , vii_name
                                            , vii_order
                                            , active
                                        ) 
                                values ({0}, {1}, {2}, {3}, {4}, {5});";
                    SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vii_id"), _Database.FormatParameterName("vi_id"), _Database.FormatParameterName("vil_id"), _Database.FormatParameterName("vii_name"), _Database.FormatParameterName("vii_order"), _Database.FormatParameterName("active"));
                }

                SQLcode += _Database.LastInsertID();

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                if (_Issue.ID != null)
                    _Database.SetParameter(cmd, DbType.Int32, "vii_id", _Issue.ID);

                _Database.SetParameter(cmd, DbType.Int32, "vi_id", _Issue.VisualInspectionID);
                // The level is read through AttentionLevel.Value. If that cannot be read, the
                // exception is caught below and rethrown as SDTException.
                _Database.SetParameter(cmd, DbType.Int32, "vil_id", _Issue.AttentionLevel.Value);
                _Database.SetParameter(cmd, DbType.String, "vii_name", _Issue.Name);
                _Database.SetParameter(cmd, DbType.Int32, "vii_order", _Issue.Order);
                _Database.SetParameter(cmd, DbType.Boolean, "active", _Issue.Active);

                _Database.OpenConnection();

                Reader = cmd.ExecuteReader();

                if (Reader.Read())
                {
                    // Stays null when the appended ID query returns no row, and the caller then
                    // receives null.
                    InsertID = Convert.ToInt32(Reader[0].ToString());
                }

                return InsertID;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "InsertVisualInspection()");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();

                // As with the other writes, a passed transaction keeps the connection open for the
                // caller.
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// AttentionLevel.Value must be set. The connection is closed only when no transaction was passed.
        /// </summary>
        public bool UpdateIssue(Issue _Issue, IDbTransaction Trans)
        {
            try
            {
                // Rewrites every column except the key. A changed VisualInspectionID therefore
                // moves the issue to another inspection.
                string SQLcode = @"
                                    update tbl_mast_visualinspectionissues 
                                    set vi_id = {0}
                                        , vil_id = {1}
                                        , vii_name = {2}
                                        , vii_order = {3}
                                        , active = {4} 
                                    where vii_id = {5};
                                ";
                // The names are listed in the order of {0}..{5}, and the parameters below are
                // added in the same order, ending with vii_id for the WHERE clause.
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vi_id"), _Database.FormatParameterName("vil_id"), _Database.FormatParameterName("vii_name"), _Database.FormatParameterName("vii_order"), _Database.FormatParameterName("active"), _Database.FormatParameterName("vii_id"));

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                _Database.SetParameter(cmd, DbType.Int32, "vi_id", _Issue.VisualInspectionID);
                _Database.SetParameter(cmd, DbType.Int32, "vil_id", _Issue.AttentionLevel.Value);
                _Database.SetParameter(cmd, DbType.String, "vii_name", _Issue.Name);
                _Database.SetParameter(cmd, DbType.Int32, "vii_order", _Issue.Order);
                _Database.SetParameter(cmd, DbType.Boolean, "active", _Issue.Active);
                _Database.SetParameter(cmd, DbType.Int32, "vii_id", _Issue.ID);

                _Database.OpenConnection();
                // A WHERE that matches no row is not detected; the method still returns true.
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "UpdateIssue(VisualInspection _VisualInspection)");
            }
            finally
            {
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Removes one issue by vii_id and returns true once the statement has run. Errors are
        /// rethrown as SDTException.
        /// </summary>
        public bool DeleteIssue(Issue _Issue, IDbTransaction Trans)
        {
            try
            {
                string SQLcode = @"
                                    delete from tbl_mast_visualinspectionissues 
                                    where vii_id = {0};
                                ";
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vii_id"));

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                _Database.SetParameter(cmd, DbType.Int32, "vii_id", _Issue.ID);
                _Database.OpenConnection();

                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "DeleteIssue()");
            }
            finally
            {
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        #endregion Issue

        #region VisualInspectionNode

        /// <summary>
        /// For one node, or the node and its children, lists each node-inspection link with the
        /// inspection name, the attention level derived from the latest responses, and an overdue
        /// flag. Links whose node has no response to an active issue for that inspection still
        /// appear, with null level and null overdue flag.
        /// </summary>
        public List<VisualInspectionNode> GetVisualInspectionNodes(int _NodeID, bool _InclChildNodes)
        {
            // The SQL is built by appending, and the placeholders are inserted directly instead of
            // through string.Format.
            StringBuilder SQLcode = new StringBuilder();
            IDataReader Reader = null;

            SQLcode.Append(@"
                        WITH Tree AS
                        (
				                   ");
            // The Tree CTE takes its rows from sf_get_nodePath called with the node ID and the
            // include-children flag. Every later step is limited to the node IDs it returns.
            SQLcode.Append(@"select T.node_id, T.node_name, T.node_parentid, T.node_order, T.path_level, T.path_nodeids, T.path_nodename, T.path_order, T.root_nodeid
				                               from sf_get_nodePath(");
            SQLcode.Append(_Database.FormatParameterName("node_id"));
            SQLcode.Append(",");
            SQLcode.Append(_Database.FormatParameterName("incl_child_nodes"));
            SQLcode.Append(") T");
            // AttLevelHelper turns each response to an active issue into a level: the issue's
            // vil_id while unresolved, 1 once resolved. It ranks responses per node and
            // inspection, newest first. AttLevel keeps the rank 1 rows, takes the highest level
            // and ORs the overdue flags. Example: node 7, inspection 2, responses at 10:00 (level
            // 3, unresolved) and 09:00 (level 2): only 10:00 ranks 1, giving 3. Two responses both
            // at 10:00 with levels 1 and 3 tie at rank 1, giving 3. If the 10:00 one is resolved,
            // the result is 1.
            SQLcode.Append(@"
                        )
                        , AttLevelHelper AS
                        (
                              select VIR.vir_id, VIR.node_id, VIR.vii_id, VIR.created_on, VIR.resolved_on
	                            , VII.vi_id, VII.vil_id 
	                            , (case when VIR.resolved_on is null 
		                            then VII.vil_id 
		                            else 1 /* resolved -> turn level into OK */
		                            end) current_level
                                , sf_is_interval_overdue(VIR.created_on, N.visualinspection_interval, N.visualinspection_interval_type) is_overdue
	                            , rank() OVER (partition by VIR.node_id, VII.vi_id order by VIR.created_on desc) rank /* get rank by response date per node + inspection*/
                               from Tree T
                              inner join tbl_tran_visualinspectionresponses VIR
		 				      on T.node_id = VIR.node_id
                              inner join tbl_mast_visualinspectionissues VII
	                              on VIR.vii_id = VII.vii_id
	                          inner join tbl_mast_nodes N
		                      on VIR.node_id = N.node_id
                              where VII.active = true /* active issues*/
                        )
                        , AttLevel AS (
                              select ALH.node_id, ALH.vi_id, max(ALH.current_level) current_level_max, bool_or(ALH.is_overdue) is_overdue
                               from AttLevelHelper ALH
                               where ALH.rank = 1
                               group by ALH.node_id, ALH.vi_id
                        )
                        select VIN.vin_id, VIN.node_id, VIN.vi_id, VIN.active vin_active
	                        , VI.vi_name, VI.active vi_active
	                        , case when VIN.active then AL.current_level_max else 1 end vil_id /* unattached -> turn level into OK */
                            , AL.is_overdue /* overdue status may be unrelated to current_level_max */
                        from Tree T
                        inner join tbl_mast_visualinspectionnodes VIN
		                on T.node_id = VIN.node_id
                        inner join tbl_mast_visualinspections VI
	                        on VIN.vi_id = VI.vi_id
                        left outer join AttLevel AL
	                        on AL.node_id = VIN.node_id
                                and AL.vi_id = VIN.vi_id
                        order by VIN.node_id;");

            try
            {
                IDbCommand cmd = _Database.GetCommand();
                // The final select keeps every link of the tree's nodes through the left join. An
                // inactive link reports level 1 whatever its responses say, while is_overdue is
                // passed through unchanged even for inactive links.
                cmd.CommandText = SQLcode.ToString();
                cmd.Connection = _Database.GetConnection();

                // node_id and incl_child_nodes must both be bound, because both placeholders
                // always appear in the function call.
                _Database.SetParameter(cmd, DbType.Int32, "node_id", _NodeID);
                _Database.SetParameter(cmd, DbType.Boolean, "incl_child_nodes", _InclChildNodes);

                _Database.OpenConnection();
                Reader = cmd.ExecuteReader();

                List<VisualInspectionNode> _VisualInspectionNodes = new List<VisualInspectionNode>();
                while (Reader.Read())
                {
                    // Each VisualInspectionNode reads the link, the inspection name, vil_id and
                    // is_overdue from the row. The last two may be null for links with no matching
                    // response.
                    VisualInspectionNode _VisualInspectionNode = new VisualInspectionNode(Reader);
                    _VisualInspectionNodes.Add(_VisualInspectionNode);
                }

                return _VisualInspectionNodes;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "GetVisualInspectionNodes()");
            }
            finally
            {
                // As in the other readers, only the reader is closed and the connection is left as
                // it is.
                if (Reader != null)
                    Reader.Close();
            }
        }

        /// <summary>
        /// Creates a node-inspection link and returns its key from the appended LastInsertID query,
        /// or null if no row came back.
        /// </summary>
        public int? InsertVisualInspectionNode(VisualInspectionNode _VisualInspectionNode, IDbTransaction Trans)
        {
            IDataReader Reader = null;
            int? InsertedID = null;

            try
            {
                string SQLcode;

                // A null ID leaves vin_id to the database; otherwise the given vin_id is stored.
                if (_VisualInspectionNode.ID == null)
                {
                    SQLcode = @"insert into tbl_mast_visualinspectionnodes (
                                    node_id
                                    , vi_id
                                    , active) 
                            values ({0},{1},{2});";
                    SQLcode = string.Format(SQLcode, _Database.FormatParameterName("node_id"), _Database.FormatParameterName("vi_id"), _Database.FormatParameterName("active"));
                }
                else
                {
                    SQLcode = @"insert into tbl_mast_visualinspectionnodes (
                                    vin_id
                                    , node_id
                                    , vi_id
                                    , active) 
                                values ({0},{1},{2},{3});";
                    SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vin_id"), _Database.FormatParameterName("node_id"), _Database.FormatParameterName("vi_id"), _Database.FormatParameterName("active"));
                }

                SQLcode += _Database.LastInsertID();

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                // Bound only when the SQL contains the vin_id placeholder, matching the branch
                // above.
                if (_VisualInspectionNode.ID != null)
                    _Database.SetParameter(cmd, DbType.Int32, "vin_id", _VisualInspectionNode.ID);

                _Database.SetParameter(cmd, DbType.Int32, "node_id", _VisualInspectionNode.NodeID);
                _Database.SetParameter(cmd, DbType.Int32, "vi_id", _VisualInspectionNode.VisualInspectionID);
                _Database.SetParameter(cmd, DbType.Boolean, "active", _VisualInspectionNode.Active);

                _Database.OpenConnection();
                Reader = cmd.ExecuteReader();

                if (Reader.Read())
                    InsertedID = Convert.ToInt32(Reader[0].ToString());

                return InsertedID;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "InsertVisualInspectionNode()");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();

                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Changes only the active flag of the link with the given vin_id. The node and inspection
        /// of an existing link are never changed here.
        /// </summary>
        public bool UpdateVisualInspectionNode(VisualInspectionNode _VisualInspectionNode, IDbTransaction Trans)
        {
            try
            {
                string SQLcode = @"update tbl_mast_visualinspectionnodes set active = {0} where vin_id = {1};";
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("active"), _Database.FormatParameterName("vin_id"));

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                _Database.SetParameter(cmd, DbType.Boolean, "active", _VisualInspectionNode.Active);
                _Database.SetParameter(cmd, DbType.Int32, "vin_id", _VisualInspectionNode.ID);

                _Database.OpenConnection();

                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "UpdateVisualInspectionNode()");
            }
            finally
            {
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// A soft delete keeps the row and sets active to false; a hard delete removes the row.
        /// Either way the key is vin_id and the result is true once the statement has run.
        /// </summary>
        public bool DeleteVisualInspectionNode(VisualInspectionNode _VisualInspectionNode, bool _softDelete, IDbTransaction Trans)
        {
            try
            {
                string SQLcode;

                if (_softDelete)
                {
                    // After a soft delete, GetVisualInspections no longer lists the inspection for
                    // that node, and GetVisualInspectionNodes reports the link with level 1.
                    SQLcode = @"update tbl_mast_visualinspectionnodes set active = false where vin_id = {0};";
                }
                else
                {
                    SQLcode = @"delete from tbl_mast_visualinspectionnodes where vin_id = {0};";
                }
                
                // Both templates have one {0} slot, so the same Format call and parameter serve
                // both branches.
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vin_id"));

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                _Database.SetParameter(cmd, DbType.Int32, "vin_id", _VisualInspectionNode.ID);

                _Database.OpenConnection();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "DeleteVisualInspectionNode()");
            }
            finally
            {
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        #endregion VisualInspectionNode

        #region VisualInspectionResponse

        /// <summary>
        /// Lists every response on every node, oldest first, with no node or date filter. The
        /// responder is the operator of the latest logbook session that started strictly before the
        /// response. Example: sessions at 08:00 (operator 3) and 09:30 (operator 5). A response at
        /// 09:00 gets operator 3, and so does one at exactly 09:30.
        /// </summary>
        public List<VisualInspectionResponse> GetVisualInspectionResponsesWithoutPathInfo()
        {
            IDataReader Reader = null;

            // For SQLite the two active columns become the literal 'true'; other database types
            // read op_active from the operator rows. When no operator is found, the responder ID
            // falls back to 1 while its name stays null. vir_id and responded_rank are always null
            // in these rows.
            string SQLcode = String.Format(@"
                        select X.*
                               , coalesce(O_C.op_id, 1) respondedby_op_id /* use system user if no operator returned */
                               , O_C.op_name respondedby_op_name, {0} respondedby_op_active
                               , O_R.op_id resolvedby_op_id, O_R.op_name resolvedby_op_name, {1} resolvedby_op_active
                        from 
                        (
                            select null responded_rank
                                , N.node_name, N.node_parentid
                                , VIR.node_id
                                , null vir_id /* UAS needs to create its own vir_id */
                                , VIR.created_on, VIR.resolved_on, VIR.instserial
                                , VI.vi_id, VI.vi_name, VI.active vi_active
                                , VII.vii_id, VII.vii_name, VII.vi_id, VII.vil_id, VII.vii_order, VII.active vii_active
                                , VIN.vin_id, VIN.active vin_active                            
                                , (select LB.op_id from tbl_mast_logbook LB where LB.session < VIR.created_on order by LB.session desc limit 1) lb_op_id                                
                                , VIR.resolved_by
                            from tbl_tran_visualinspectionresponses VIR
                            inner join tbl_mast_nodes N
                                on VIR.node_id = N.node_id
                            inner join tbl_mast_visualinspectionissues VII
                                on VIR.vii_id = VII.vii_id
                            inner join tbl_mast_visualinspections VI
                                on VII.vi_id = VI.vi_id
                            inner join tbl_mast_visualinspectionnodes VIN
                                on VIN.vi_id = VI.vi_id
                                and VIN.node_id = VIR.node_id                                                          
                        ) X
                        left outer join tbl_mast_operators O_C on O_C.op_id = X.lb_op_id
                        left outer join tbl_mast_operators O_R on O_R.op_id = X.resolved_by
                        order by X.created_on;
                 ", _Database.DbType == DAShared.DbTypes.SQLite ? "'true'" : "O_C.op_active", _Database.DbType == DAShared.DbTypes.SQLite ? "'true'" : "O_R.op_active");

            try
            {
                // Only responses whose node still has a link row for the inspection survive the
                // inner join on VIN; the link's active flag does not filter them.
                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                _Database.OpenConnection();

                Reader = cmd.ExecuteReader();

                List<VisualInspectionResponse> _VisualInspectionRespones = new List<VisualInspectionResponse>();
                while (Reader.Read())
                {
                    // Each row becomes a VisualInspectionResponse through the same constructor as
                    // GetVisualInspectionResponses, so it must accept the null vir_id and null
                    // responded_rank.
                    VisualInspectionResponse _VisualInspectionResponse = new VisualInspectionResponse(Reader);
                    _VisualInspectionRespones.Add(_VisualInspectionResponse);
                }

                return _VisualInspectionRespones;
            }
            catch (Exception ex)
            {
                // As elsewhere, only the message text and two labels reach the SDTException.
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "GetVisualInspectionResponsesToImport()");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }
        }

        /// <summary>
        /// Returns responses for a node, optionally with its children, optionally limited to a
        /// creation time range. Each response is numbered per node and inspection, newest as 1.
        /// Rows are ordered by tree path, then rank, then newest first, then highest level.
        /// </summary>
        public List<VisualInspectionResponse> GetVisualInspectionResponses(int? _NodeID, bool _InclChildNodes, DateTime? _From, DateTime? _Until)
        {
            IDataReader Reader = null;

            // The WHERE filters apply before rank(), so ranks count only responses inside the date
            // range. Example: responses at 08:00, 09:00 and 10:00 rank 3, 2, 1. With From set to
            // 09:00 only two remain, ranked 2 and 1. The inner join on O_C drops responses whose
            // created_by matches no operator.
            string SQLcode = @"select rank() over(partition by VIR.node_id, VII.vi_id order by VIR.created_on desc) responded_rank
                                , T.node_id, T.node_name, T.node_parentid, T.node_order, T.path_level, T.path_nodeids, T.path_nodename, T.path_nodenames, T.path_order, T.root_nodeid
                                , VIR.node_id, VIR.vir_id, VIR.created_on, VIR.resolved_on, VIR.instserial
                                , VI.vi_id, VI.vi_name, VI.active vi_active
                                , VII.vii_id, VII.vii_name, VII.vi_id, VII.vil_id, VII.vii_order, VII.active vii_active
                                , VIN.vin_id, VIN.active vin_active
                                , O_C.op_id respondedby_op_id, O_C.op_name respondedby_op_name, O_C.op_active respondedby_op_active
                                , O_R.op_id resolvedby_op_id, O_R.op_name resolvedby_op_name, O_R.op_active resolvedby_op_active
                                , sf_is_interval_overdue(VIR.created_on, N.visualinspection_interval, N.visualinspection_interval_type) is_overdue
                            from sf_get_nodePath({0}, {1}) T
                            inner join tbl_mast_nodes N
                                on T.node_id = N.node_id
                            inner join tbl_tran_visualinspectionresponses VIR
                                on T.node_id = VIR.node_id
                            inner join tbl_mast_visualinspectionissues VII
                                on VIR.vii_id = VII.vii_id
                            inner join tbl_mast_visualinspections VI
                                on VII.vi_id = VI.vi_id
                            inner join tbl_mast_visualinspectionnodes VIN
                                on VIN.vi_id = VI.vi_id
                                and VIN.node_id = VIR.node_id
                            inner join tbl_mast_operators O_C
                                on O_C.op_id = VIR.created_by
                            left outer join tbl_mast_operators O_R
                                on O_R.op_id = VIR.resolved_by
                            where 1 = 1
                            {2}
                            {3}
                            order by T.path_order, responded_rank, VIR.created_on desc, VII.vil_id desc;";

            // Empty strings leave {2} and {3} blank; the fixed "where 1 = 1" lets either condition
            // start with "and".
            string _from = "";
            string _until = "";

            // Both bounds are inclusive. A response created exactly at From or at Until is
            // returned.
            if (_From != null)
            {
                _from = string.Format("and VIR.created_on >= {0}", _Database.FormatParameterName("created_on_from"));
            }

            if (_Until != null)
            {
                _until = string.Format("and VIR.created_on <= {0}", _Database.FormatParameterName("created_on_until"));
            }

            // Four slots are filled here; the node and flag placeholders go inside the
            // sf_get_nodePath call.
            SQLcode = string.Format(SQLcode, _Database.FormatParameterName("node_id"), _Database.FormatParameterName("incl_child_nodes"), _from, _until);

            try
            {
                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();

                // Bound even when _NodeID is null, because the function call always contains the
                // placeholder.
                _Database.SetParameter(cmd, DbType.Int32, "node_id", _NodeID);
                _Database.SetParameter(cmd, DbType.Boolean, "incl_child_nodes", _InclChildNodes);
                // Each date parameter is bound only when its condition was added to the text.
                if (_From != null)
                    _Database.SetParameter(cmd, DbType.DateTime, "created_on_from", _From);
                if (_Until != null)
                    _Database.SetParameter(cmd, DbType.DateTime, "created_on_until", _Until);

                _Database.OpenConnection();
                Reader = cmd.ExecuteReader();

                List<VisualInspectionResponse> _VisualInspectionResponses = new List<VisualInspectionResponse>();
                while (Reader.Read())
                {
                    VisualInspectionResponse _VisualInspectionResponse = new VisualInspectionResponse(Reader);
                    _VisualInspectionResponses.Add(_VisualInspectionResponse);
                }

                return _VisualInspectionResponses;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "GetVisualInspectionResponses(_NodeID, _InclChildNodes)");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }
        }

        /// <summary>
        /// A response counts as already imported when a stored row has the same node, the same
        /// issue and exactly the same creation time. On a match the stored vir_id is written into
        /// the passed response's ID, so the caller's object changes.
        /// </summary>
        public bool IsResponseAlreadyImported(VisualInspectionResponse _VisualInspectionResponse)
        {
            bool _isImported = false;
            IDataReader Reader = null;

            string SQLcode = @"
                            select VIR.vir_id
                            from tbl_tran_visualinspectionresponses VIR
                            where VIR.node_id = {0}
                            and VIR.vii_id = {1}
                            and VIR.created_on = {2};
                 ";
            SQLcode = string.Format(SQLcode, _Database.FormatParameterName("node_id"), _Database.FormatParameterName("vii_id"), _Database.FormatParameterName("created_on"));

            try
            {
                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();

                _Database.SetParameter(cmd, DbType.Int32, "node_id", _VisualInspectionResponse.NodeID);
                // Issue must be set on the response, because its ID is one of the three match
                // keys.
                _Database.SetParameter(cmd, DbType.Int32, "vii_id", _VisualInspectionResponse.Issue.ID);
                _Database.SetParameter(cmd, DbType.DateTime, "created_on", _VisualInspectionResponse.RespondedOn);

                _Database.OpenConnection();
                Reader = cmd.ExecuteReader();

                // The break stops after the first row. If several stored rows match, the first one
                // the database returns (no ORDER BY is given) supplies the ID.
                while (Reader.Read())
                {
                    _VisualInspectionResponse.ID = Convert.ToInt32(Reader["vir_id"]);
                    _isImported = true;
                    break;
                }

                return _isImported;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "IsResponseAlreadyImported()");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();
            }
        }

        /// <summary>
        /// Stores a new response with its issue, node, instrument serial, time and creator, and
        /// returns the key from the appended LastInsertID query. The resolution columns are not
        /// part of this insert.
        /// </summary>
        public int? InsertVisualInspectionResponse(VisualInspectionResponse _VisualInspectionResponse, IDbTransaction Trans)
        {
            IDataReader Reader = null;
            int? InsertedID = null;

            try
            {
                string SQLcode;

                SQLcode = @"
                                INSERT INTO tbl_tran_visualinspectionresponses(vii_id, node_id, instserial, created_on, created_by)
                                 VALUES ({0}, {1}, {2}, {3}, {4});
                                ";

                // The five names follow the column order of the INSERT, and the parameters below
                // are added in that same order.
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vii_id"), _Database.FormatParameterName("node_id"), _Database.FormatParameterName("instserial"), _Database.FormatParameterName("created_on"), _Database.FormatParameterName("created_by"));
                SQLcode += _Database.LastInsertID();

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                // Issue and RespondedBy must both be set, since members of each are read while
                // binding.
                _Database.SetParameter(cmd, DbType.Int32, "vii_id", _VisualInspectionResponse.Issue.ID);
                _Database.SetParameter(cmd, DbType.Int32, "node_id", _VisualInspectionResponse.NodeID);
                _Database.SetParameter(cmd, DbType.Int32, "instserial", _VisualInspectionResponse.InstrumentSerial);
                _Database.SetParameter(cmd, DbType.DateTime, "created_on", _VisualInspectionResponse.RespondedOn);
                _Database.SetParameter(cmd, DbType.Int32, "created_by", _VisualInspectionResponse.RespondedBy.OperatorID != null ? _VisualInspectionResponse.RespondedBy.OperatorID : 1); // use system user when no operator is identified

                _Database.OpenConnection();

                Reader = cmd.ExecuteReader();

                // Stays null when the trailing ID query yields no row.
                if (Reader.Read())
                    InsertedID = Convert.ToInt32(Reader[0].ToString());

                return InsertedID;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "InsertVisualInspectionResponse()");
            }
            finally
            {
                if (Reader != null)
                    Reader.Close();

                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Rewrites issue, node, instrument serial and resolution fields of the row with the given
        /// vir_id. created_on and created_by are never changed here.
        /// </summary>
        public bool UpdateVisualInspectionResponse(VisualInspectionResponse _VisualInspectionResponse, IDbTransaction Trans)
        {
            try
            {
                string SQLcode = @"
                                UPDATE tbl_tran_visualinspectionresponses
                                SET vii_id = {0}
                                    , node_id = {1}
                                    , instserial = {2}
                                    , resolved_on = {3}
                                    , resolved_by = {4}
                                WHERE vir_id = {5};
                                ";

                // The six names are placed in the order {0}..{5}, and the bindings below follow
                // the same order, with vir_id last for the WHERE.
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vii_id"), _Database.FormatParameterName("node_id"), _Database.FormatParameterName("instserial"), _Database.FormatParameterName("resolved_on"), _Database.FormatParameterName("resolved_by"), _Database.FormatParameterName("vir_id"));

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                _Database.SetParameter(cmd, DbType.Int32, "vii_id", _VisualInspectionResponse.Issue.ID);
                _Database.SetParameter(cmd, DbType.Int32, "node_id", _VisualInspectionResponse.NodeID);
                _Database.SetParameter(cmd, DbType.Int32, "instserial", _VisualInspectionResponse.InstrumentSerial);
                _Database.SetParameter(cmd, DbType.DateTime, "resolved_on", _VisualInspectionResponse.ResolvedOn);
                // ResolvedBy must be an object even for an unresolved response. Only its
                // OperatorID, which can be null, is bound.
                _Database.SetParameter(cmd, DbType.Int32, "resolved_by", _VisualInspectionResponse.ResolvedBy.OperatorID);
                _Database.SetParameter(cmd, DbType.Int32, "vir_id", _VisualInspectionResponse.ID);

                _Database.OpenConnection();

                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "UpdateVisualInspectionResponse()");
            }
            finally
            {
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        /// <summary>
        /// Removes one response by vir_id. The connection is closed afterwards only when no
        /// transaction was passed.
        /// </summary>
        public bool DeleteVisualInspectionResponse(VisualInspectionResponse _VisualInspectionResponse, IDbTransaction Trans)
        {
            try
            {
                string SQLcode = @"
                                    delete from tbl_tran_visualinspectionresponses 
                                    where vir_id = {0};
                                ";
                SQLcode = string.Format(SQLcode, _Database.FormatParameterName("vir_id"));

                IDbCommand cmd = _Database.GetCommand();
                cmd.CommandText = SQLcode;
                cmd.Connection = _Database.GetConnection();
                cmd.Transaction = Trans;

                // The delete matches on this ID alone; a response whose ID was never set is bound
                // with whatever ID holds.
                _Database.SetParameter(cmd, DbType.Int32, "vir_id", _VisualInspectionResponse.ID);
                _Database.OpenConnection();

                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "VisualInspectionDataAccess", "DeleteVisualInspectionResponse()");
            }
            finally
            {
                if (Trans == null)
                    _Database.CloseConnection();
            }
        }

        #endregion VisualInspectionResponse
    }
}
