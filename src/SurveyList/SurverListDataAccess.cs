#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.SurveyList
{
    /// <summary>
    /// Reads and writes the survey lists of one instrument type. The lists are in a list table
    /// (lst_id, lst_name, df_id = the database node, lst_order) and their points in a node table
    /// (ln_id, lst_id, node_id, ln_order); the subclasses name the two tables. The GARRALIA270
    /// tables are the handheld's own (see DeviceDataAccess.CreateSurveyListObject), so the same
    /// SQL runs on the PC database and on the handheld's file.
    /// </summary>
    public abstract class SurverListDataAccess : DataAccess
    {
        #region Tables

        protected abstract string ListTable { get; }

        protected abstract string NodeTable { get; }

        /// <summary>
        /// The tbl_mast_nodes column that gives an item's name.
        /// </summary>
        protected abstract string NodeNameColumn { get; }

        /// <summary>
        /// Creates the PC tables of this list type when missing (the tree tables must exist).
        /// </summary>
        public bool CreateSurveyListObjects()
        {
            string SQL = "CREATE TABLE IF NOT EXISTS " + ListTable + " (lst_id serial PRIMARY KEY, " +
                "lst_name varchar(50) NOT NULL, " +
                "df_id integer NOT NULL REFERENCES tbl_mast_nodes (node_id) ON DELETE CASCADE, " +
                "lst_order integer NOT NULL, " +
                "para_one integer, " +
                "para_two integer);";
            SQL += "CREATE TABLE IF NOT EXISTS " + NodeTable + " (ln_id serial PRIMARY KEY, " +
                "lst_id integer NOT NULL REFERENCES " + ListTable + " (lst_id) ON DELETE CASCADE, " +
                "node_id integer NOT NULL REFERENCES tbl_mast_nodes (node_id) ON DELETE CASCADE, " +
                "ln_order integer NOT NULL);";
            return ExecuteSQL(SQL);
        }

        #endregion

        #region Lists

        /// <summary>
        /// The lists of a database, in their order, without items.
        /// </summary>
        public List<SurveyList> RetrieveSurveyLists(int DatabaseID)
        {
            IDbCommand cmd = CreateCommand("select lst_id, lst_name, df_id from " + ListTable +
                " where df_id=" + Param("df_id") + " order by lst_order, lst_id;", null);
            _Database.SetParameter(cmd, DbType.Int32, "df_id", DatabaseID);
            return ReadLists(cmd);
        }

        /// <summary>
        /// The lists with the given IDs, in their order, without items.
        /// </summary>
        public List<SurveyList> RetrieveSurveyLists(string[] ListIDs)
        {
            IDbCommand cmd = CreateCommand(string.Empty, null);
            cmd.CommandText = "select lst_id, lst_name, df_id from " + ListTable +
                " where lst_id in (" + IDParameters(cmd, "lst", ListIDs) + ") order by lst_order, lst_id;";
            return ReadLists(cmd);
        }

        /// <summary>
        /// The lists that hold at least one of the nodes, without items.
        /// </summary>
        public List<SurveyList> RetrieveSurveyListsByItems(string[] NodeIDs)
        {
            IDbCommand cmd = CreateCommand(string.Empty, null);
            cmd.CommandText = "select lst_id, lst_name, df_id from " + ListTable + " where lst_id in (select lst_id from " +
                NodeTable + " where node_id in (" + IDParameters(cmd, "node", NodeIDs) + ")) order by lst_order, lst_id;";
            return ReadLists(cmd);
        }

        /// <summary>
        /// Every list of a database, with its items when LoadItems is set.
        /// </summary>
        public List<SurveyList> RetrieveEntireSurvey(int DatabaseID, bool LoadItems)
        {
            List<SurveyList> Lists = RetrieveSurveyLists(DatabaseID);
            if (LoadItems)
            {
                for (int i = 0; i < Lists.Count; i++)
                {
                    Lists[i].SurveyListItems = RetrieveSurveyListItems(Convert.ToInt32(Lists[i].SurverListID));
                }
            }
            return Lists;
        }

        /// <summary>
        /// Adds a list at the end of its database's lists and returns its new ID.
        /// </summary>
        public int? SaveSurveyList(SurveyList List, IDbTransaction Trans)
        {
            IDbCommand cmd = CreateCommand("insert into " + ListTable + " (lst_name, df_id, lst_order) select " + Param("lst_name") +
                ", " + Param("df_id") + ", coalesce(max(lst_order), 0) + 1 from " + ListTable + " where df_id=" + Param("df_id") + ";" +
                _Database.LastInsertID(), Trans);
            _Database.SetParameter(cmd, DbType.String, "lst_name", List.SurverListName);
            _Database.SetParameter(cmd, DbType.Int32, "df_id", List.RootID);
            return Convert.ToInt32(ExecuteScalar(cmd));
        }

        /// <summary>
        /// The ID of the database's list of that name (case aside), or null.
        /// </summary>
        public int? RetrieveSurveyListID(int DatabaseID, string ListName, IDbTransaction Trans)
        {
            IDbCommand cmd = CreateCommand("select min(lst_id) from " + ListTable + " where df_id=" + Param("df_id") +
                " and lower(lst_name)=lower(" + Param("lst_name") + ");", Trans);
            _Database.SetParameter(cmd, DbType.Int32, "df_id", DatabaseID);
            _Database.SetParameter(cmd, DbType.String, "lst_name", ListName);
            object ID = ExecuteScalar(cmd);
            return ID == null || ID == DBNull.Value ? (int?)null : Convert.ToInt32(ID);
        }

        #endregion

        #region Items

        public List<SurveyListItem> RetrieveSurveyListItems(int ListID)
        {
            IDbCommand cmd = CreateCommand(ItemSelect() + " where LN.lst_id=" + Param("lst_id") + " order by LN.ln_order, LN.ln_id;", null);
            _Database.SetParameter(cmd, DbType.Int32, "lst_id", ListID);
            return ReadItems(cmd);
        }

        /// <summary>
        /// The items, of any list, that stand for one of the nodes.
        /// </summary>
        public List<SurveyListItem> RetrieveSurveyListItemsByNodeIDs(List<string> NodeIDs)
        {
            IDbCommand cmd = CreateCommand(string.Empty, null);
            cmd.CommandText = ItemSelect() + " where LN.node_id in (" + IDParameters(cmd, "node", NodeIDs.ToArray()) + ") order by LN.lst_id, LN.ln_order;";
            return ReadItems(cmd);
        }

        /// <summary>
        /// Appends the nodes to the list in the given order; a node the list holds already is
        /// not added twice.
        /// </summary>
        public bool SaveSurveyListItems(int ListID, string[] NodeIDs, IDbTransaction Trans)
        {
            IDbCommand cmd = CreateCommand("insert into " + NodeTable + " (lst_id, node_id, ln_order) select " + Param("lst_id") + ", " + Param("node_id") +
                ", (select coalesce(max(ln_order), 0) + 1 from " + NodeTable + " where lst_id=" + Param("lst_id") + ")" +
                " where not exists (select 1 from " + NodeTable + " where lst_id=" + Param("lst_id") + " and node_id=" + Param("node_id") + ");", Trans);
            try
            {
                _Database.SetParameter(cmd, DbType.Int32, "lst_id", ListID);
                for (int i = 0; i < NodeIDs.Length; i++)
                {
                    _Database.SetParameter(cmd, DbType.Int32, "node_id", Convert.ToInt32(NodeIDs[i]));
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                _Database.CloseConnection();
            }
            return true;
        }

        public bool DeleteSurveyListItems(List<int> ItemIDs)
        {
            if (ItemIDs.Count == 0)
            {
                return true;
            }
            IDbCommand cmd = CreateCommand(string.Empty, null);
            cmd.CommandText = "delete from " + NodeTable + " where ln_id in (" +
                IDParameters(cmd, "ln", ItemIDs.ConvertAll(id => id.ToString()).ToArray()) + ");";
            ExecuteNonQuery(cmd);
            return true;
        }

        #endregion

        #region Helpers

        private string ItemSelect()
        {
            return "select LN.ln_id, LN.lst_id, LN.node_id, N." + NodeNameColumn + " node_name from " + NodeTable +
                " LN left join tbl_mast_nodes N on N.node_id=LN.node_id";
        }

        private string Param(string Name)
        {
            return _Database.FormatParameterName(Name);
        }

        /// <summary>
        /// A command on the opened connection, in the given transaction or else the current one.
        /// </summary>
        private IDbCommand CreateCommand(string SQL, IDbTransaction Trans)
        {
            IDbCommand cmd = _Database.GetCommand();
            cmd.CommandText = SQL;
            cmd.Connection = _Database.GetConnection();
            _Database.OpenConnection();
            cmd.Transaction = Trans ?? _Database.CurrentTransaction;
            return cmd;
        }

        /// <summary>
        /// One parameter per ID (prefix0, prefix1...); returns their list for an "in (...)".
        /// </summary>
        private string IDParameters(IDbCommand cmd, string Prefix, string[] IDs)
        {
            if (IDs == null || IDs.Length == 0)
            {
                return "null";
            }
            string[] Names = new string[IDs.Length];
            for (int i = 0; i < IDs.Length; i++)
            {
                Names[i] = Param(Prefix + i);
                _Database.SetParameter(cmd, DbType.Int32, Prefix + i, Convert.ToInt32(IDs[i]));
            }
            return string.Join(", ", Names);
        }

        private object ExecuteScalar(IDbCommand cmd)
        {
            try
            {
                return cmd.ExecuteScalar();
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        private int ExecuteNonQuery(IDbCommand cmd)
        {
            try
            {
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        private List<SurveyList> ReadLists(IDbCommand cmd)
        {
            List<SurveyList> Lists = new List<SurveyList>();
            try
            {
                using (IDataReader R = cmd.ExecuteReader())
                {
                    while (R.Read())
                    {
                        SurveyList List = new SurveyList();
                        List.SurverListID = Convert.ToInt32(R["lst_id"]);
                        List.SurverListName = R["lst_name"].ToString();
                        List.RootID = Convert.ToInt32(R["df_id"]);
                        Lists.Add(List);
                    }
                }
            }
            finally
            {
                _Database.CloseConnection();
            }
            return Lists;
        }

        private List<SurveyListItem> ReadItems(IDbCommand cmd)
        {
            List<SurveyListItem> Items = new List<SurveyListItem>();
            try
            {
                using (IDataReader R = cmd.ExecuteReader())
                {
                    while (R.Read())
                    {
                        SurveyListItem Item = new SurveyListItem();
                        Item.SurveyListItemID = Convert.ToInt32(R["ln_id"]);
                        Item.SurverListID = Convert.ToInt32(R["lst_id"]);
                        Item.TreeNodeID = Convert.ToInt32(R["node_id"]);
                        Item.TreeNodeName = R["node_name"] == DBNull.Value ? string.Empty : R["node_name"].ToString();
                        Items.Add(Item);
                    }
                }
            }
            finally
            {
                _Database.CloseConnection();
            }
            return Items;
        }

        #endregion
    }

    /// <summary>
    /// The GARRALIA170 lists: their points are tree nodes, named by their 170 name.
    /// </summary>
    public class SurveyList170DataAccess : SurverListDataAccess
    {
        protected override string ListTable { get { return "tbl_mast_lists170"; } }

        protected override string NodeTable { get { return "tbl_mast_listnodes170"; } }

        protected override string NodeNameColumn { get { return "node_name_170"; } }
    }

    /// <summary>
    /// The GARRALIA270 lists: their points are measurement points. The tables are the handheld's.
    /// </summary>
    public class SurveyList270DataAccess : SurverListDataAccess
    {
        protected override string ListTable { get { return "tbl_mast_lists"; } }

        protected override string NodeTable { get { return "tbl_mast_listnodes"; } }

        protected override string NodeNameColumn { get { return "node_name"; } }
    }
}
