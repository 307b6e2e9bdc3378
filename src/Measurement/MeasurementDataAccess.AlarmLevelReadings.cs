/*
 * Reads the readings the alarm checks need for every node with node_key = 2 under a given parent,
 * from one of five measurement tables, with one PostgreSQL query per table. Each method walks the
 * node tree down from ParentID with a recursive CTE and joins the visited nodes to its table. It
 * keeps each node's earliest reading, its latest reading and up to ten readings just before the
 * latest, and returns them as DataRows sorted by tree path. The five queries differ only in the
 * table they read; the accelerometer one also adds a computed crest factor column. The class also
 * holds static wave-file cache state that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.SqlClient;
using UltraWave_Suite.Database;

namespace UltraWave_Suite.Measurement {
    public partial class MeasurementDataAccess : DataAccess {
        private string _sSQL = string.Empty;

        /// <summary>
        /// Adds no setup of its own; only the base DataAccess constructor runs.
        /// </summary>
        public MeasurementDataAccess() {

        }

        /// <summary>
        /// Static initializers in one file run top to bottom, so this value is already 10 when the
        /// list below is built; moved below _WaveFiles, the list would be created with capacity 0.
        /// </summary>
        private static int _WaveFileCacheCapacity = 10;
        /// <summary>
        /// Static and starting as true, so one flag holds for every instance in the process rather
        /// than for each object.
        /// </summary>
        private static bool waveFileCacheIsActive = true;
        /// <summary>
        /// One list shared by every instance and thread through the static field; the capacity
        /// argument only presizes its storage and does not stop the list growing past ten entries.
        /// </summary>
        private static List<WaveFile> _WaveFiles = new List<WaveFile>(MeasurementDataAccess._WaveFileCacheCapacity);

        /// <summary>
        /// Returns, for every point (node_key = 2) under ParentID, the first speed reading and the
        /// eleven latest (enough for the alarm checks over the last 10). The rows are ordered by
        /// tree path. A point with no readings yields no rows.
        /// </summary>
        public List<DataRow> GetAllRPMReadingsNeededForAlarmLevel(int ParentID) {
            StringBuilder sb = new StringBuilder();
            // Declared outside the try so the finally block can reach it; it stays null if
            // ExecuteReader throws, which the null check below covers.
            IDataReader dr = null;
            // The recursive CTE starts at the row whose node_id is ParentID (level 1) and
            // repeatedly joins tbl_mast_nodes rows whose node_parentid is already in the tree,
            // adding one level each step. Each row carries a name path, an id array and a text
            // sort key, path_order. root_nodeid is path_nodeids[1], which with PostgreSQL's
            // 1-based arrays is always ParentID. If ParentID matches no node, the CTE is empty and
            // so is the result.
            try {
                // For each tree node with node_key = 2, a reading row is kept when its time equals
                // the node's latest time, equals its earliest time, or its mes_id is among the ten
                // newest readings dated strictly before the latest. With fifteen readings t1..t15
                // this gives t15, t5..t14 and t1: twelve rows. The conditions are ORed on one row,
                // so a reading that meets several is still returned once. Only A.* comes back, so
                // the rows carry measurement columns, not tree columns.
                sb.Append("WITH RECURSIVE tree(node_id, node_name, node_parentid, node_key, node_order, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS (\r\n" +
                            "\t                        SELECT P.node_id, P.node_name, P.node_parentid, P.node_key, P.node_order\r\n" +
                            "\t                            , 1 path_level\r\n" +
                            "\t                            , '' || P.node_name path_nodename\r\n" +
                            "\t                            , ARRAY['' || P.node_name] path_nodenames\r\n" +
                            "\t                            , ARRAY[P.node_id] path_nodeids\r\n" +
                            "\t                            , lpad('' || P.node_id, 10, '0')|| '.' || lpad('' || P.node_order,5, '0') path_order\r\n" +
                            "\t                            , P.node_id root_nodeid\r\n" +
                            "\t                        FROM tbl_mast_nodes P\r\n" +
                            "                            WHERE(p.node_id = " + ParentID + ")\r\n" +
                            "                            UNION ALL\r\n" +
                            "                            SELECT C.node_id, C.node_name, C.node_parentid, C.node_key, C.node_order\r\n" +
                            "                                , T.path_level + 1 path_level\r\n" +
                            "                                , T.path_nodename || '/' || C.node_name path_nodename\r\n" +
                            "                                , array_append(T.path_nodenames, C.node_name::text) path_nodenames\r\n" +
                            "                                , T.path_nodeids || C.node_id path_nodeids\r\n" +
                            "                                , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order\r\n" +
                            "                                , T.path_nodeids[1] root_nodeid\r\n" +
                            "                            FROM tree T, tbl_mast_nodes C\r\n" +
                            "                            WHERE T.node_id = C.node_parentid\r\n" +
                            "                            AND C.active = true\r\n" +
                            "                            AND true\r\n" +
                            "                            )\r\n" +
                            "                            (SELECT A.*\r\n" +
                            "                            FROM tree\r\n" +
                            "                            JOIN tbl_tran_measur_rpmbasic A on tree.node_id = A.node_id\r\n" +
                            "                            where   tree.node_key = 2 AND\r\n" +
                            "                                    (A.mes_datetime = (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_rpmbasic Max where Max.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_datetime = (select min(Min.mes_datetime) MinDate from tbl_tran_measur_rpmbasic Min where Min.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_id in (select B.mes_id\r\n" +
                            "                                                 from   tbl_tran_measur_rpmbasic B\r\n" +
                            "                                                 where  B.mes_datetime < (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_rpmbasic Max where Max.node_id = A.node_id) AND\r\n" +
                            "                                                        B.node_id = A.node_id\r\n" +
                            "                                                 order by B.mes_datetime desc\r\n" +
                            "                                                 limit 10))\r\n" +

                            "\t                        ORDER BY path_order);");

                dr = ExecuteReader(sb.ToString());

                DataTable dt = new DataTable();

                // Load takes the column set from the reader's schema, so a query that matches
                // nothing still yields a table with columns and zero rows.
                dt.Load(dr);
                // The rows stay attached to dt, so lookup by column name keeps working on them
                // after the method returns; a query with no match gives an empty list, never null.
                List<DataRow> ret = dt.AsEnumerable().ToList<DataRow>();

                dr.Close();

                return ret;
            } catch (System.Exception ex) {
                throw ex;
            } finally {
                // Reached on every exit, so the reader is also closed when ExecuteReader succeeds
                // but Load or the row copy throws.
                if (dr != null) {
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// Same selection as the speed method above, read from tbl_tran_measur_tempbasic: for each
        /// node_key = 2 node under ParentID, the earliest reading, the latest reading and up to ten
        /// before the latest, in path order.
        /// </summary>
        public List<DataRow> GetAllTempReadingsNeededForAlarmLevel(int ParentID) {
            StringBuilder sb = new StringBuilder();
            IDataReader dr = null;
            // The tree walk descends only through children with active = true, so an inactive node
            // hides its whole subtree. The ParentID row itself is taken without that check.
            try {
                // On ties, every row whose mes_datetime equals the node's maximum is kept by the
                // first condition, so two readings stamped with the same latest time both come
                // back. The ten-row window then starts strictly below that time.
                sb.Append("WITH RECURSIVE tree(node_id, node_name, node_parentid, node_key, node_order, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS (\r\n" +
                            "\t                        SELECT P.node_id, P.node_name, P.node_parentid, P.node_key, P.node_order\r\n" +
                            "\t                            , 1 path_level\r\n" +
                            "\t                            , '' || P.node_name path_nodename\r\n" +
                            "\t                            , ARRAY['' || P.node_name] path_nodenames\r\n" +
                            "\t                            , ARRAY[P.node_id] path_nodeids\r\n" +
                            "\t                            , lpad('' || P.node_id, 10, '0')|| '.' || lpad('' || P.node_order,5, '0') path_order\r\n" +
                            "\t                            , P.node_id root_nodeid\r\n" +
                            "\t                        FROM tbl_mast_nodes P\r\n" +
                            "                            WHERE(p.node_id = " + ParentID + ")\r\n" +
                            "                            UNION ALL\r\n" +
                            "                            SELECT C.node_id, C.node_name, C.node_parentid, C.node_key, C.node_order\r\n" +
                            "                                , T.path_level + 1 path_level\r\n" +
                            "                                , T.path_nodename || '/' || C.node_name path_nodename\r\n" +
                            "                                , array_append(T.path_nodenames, C.node_name::text) path_nodenames\r\n" +
                            "                                , T.path_nodeids || C.node_id path_nodeids\r\n" +
                            "                                , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order\r\n" +
                            "                                , T.path_nodeids[1] root_nodeid\r\n" +
                            "                            FROM tree T, tbl_mast_nodes C\r\n" +
                            "                            WHERE T.node_id = C.node_parentid\r\n" +
                            "                            AND C.active = true\r\n" +
                            "                            AND true\r\n" +
                            "                            )\r\n" +
                            "                            (SELECT A.*\r\n" +
                            "                            FROM tree\r\n" +
                            "                            JOIN tbl_tran_measur_tempbasic A on tree.node_id = A.node_id\r\n" +
                            "                            where   tree.node_key = 2 AND\r\n" +
                            "                                    (A.mes_datetime = (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_tempbasic Max where Max.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_datetime = (select min(Min.mes_datetime) MinDate from tbl_tran_measur_tempbasic Min where Min.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_id in (select B.mes_id\r\n" +
                            "                                                 from   tbl_tran_measur_tempbasic B\r\n" +
                            "                                                 where  B.mes_datetime < (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_tempbasic Max where Max.node_id = A.node_id) AND\r\n" +
                            "                                                        B.node_id = A.node_id\r\n" +
                            "                                                order by B.mes_datetime desc\r\n" +
                            "                                                limit 10))\r\n" +

                            "\t                        ORDER BY path_order);");

                dr = ExecuteReader(sb.ToString());

                DataTable dt = new DataTable();

                dt.Load(dr);
                // Rows of one node share a path_order, so the query does not fix their order
                // relative to each other; sort by mes_datetime before treating a row as first or
                // last.
                List<DataRow> ret = dt.AsEnumerable().ToList<DataRow>();

                dr.Close();

                return ret;
            } catch (System.Exception ex) {
                throw ex;
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// Returns the alarm-check readings from tbl_tran_measur_massflowbasic, selected and
        /// ordered as in the speed and temperature methods; the result holds only that table's
        /// columns.
        /// </summary>
        public List<DataRow> GetAllMFLReadingsNeededForAlarmLevel(int ParentID) {
            StringBuilder sb = new StringBuilder();
            IDataReader dr = null;
            // The B subquery ranks by mes_datetime, not by insertion order, and looks only at rows
            // with the same node_id, so readings of other nodes never fill the ten slots.
            try {
                // With three readings t1, t2 and t3, the node returns all three: t3 as latest, t1
                // as earliest and also inside the window, and t2 in the window. A node with a
                // single reading returns just that row, since the window below it is empty.
                sb.Append("WITH RECURSIVE tree(node_id, node_name, node_parentid, node_key, node_order, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS (\r\n" +
                            "\t                        SELECT P.node_id, P.node_name, P.node_parentid, P.node_key, P.node_order\r\n" +
                            "\t                            , 1 path_level\r\n" +
                            "\t                            , '' || P.node_name path_nodename\r\n" +
                            "\t                            , ARRAY['' || P.node_name] path_nodenames\r\n" +
                            "\t                            , ARRAY[P.node_id] path_nodeids\r\n" +
                            "\t                            , lpad('' || P.node_id, 10, '0')|| '.' || lpad('' || P.node_order,5, '0') path_order\r\n" +
                            "\t                            , P.node_id root_nodeid\r\n" +
                            "\t                        FROM tbl_mast_nodes P\r\n" +
                            "                            WHERE(p.node_id = " + ParentID + ")\r\n" +
                            "                            UNION ALL\r\n" +
                            "                            SELECT C.node_id, C.node_name, C.node_parentid, C.node_key, C.node_order\r\n" +
                            "                                , T.path_level + 1 path_level\r\n" +
                            "                                , T.path_nodename || '/' || C.node_name path_nodename\r\n" +
                            "                                , array_append(T.path_nodenames, C.node_name::text) path_nodenames\r\n" +
                            "                                , T.path_nodeids || C.node_id path_nodeids\r\n" +
                            "                                , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order\r\n" +
                            "                                , T.path_nodeids[1] root_nodeid\r\n" +
                            "                            FROM tree T, tbl_mast_nodes C\r\n" +
                            "                            WHERE T.node_id = C.node_parentid\r\n" +
                            "                            AND C.active = true\r\n" +
                            "                            AND true\r\n" +
                            "                            )\r\n" +
                            "                            (SELECT A.*\r\n" +
                            "                            FROM tree\r\n" +
                            "                            JOIN tbl_tran_measur_massflowbasic A on tree.node_id = A.node_id\r\n" +
                            "                            where   tree.node_key = 2 AND\r\n" +
                            "                                    (A.mes_datetime = (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_massflowbasic Max where Max.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_datetime = (select min(Min.mes_datetime) MinDate from tbl_tran_measur_massflowbasic Min where Min.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_id in (select B.mes_id\r\n" +
                            "                                                 from   tbl_tran_measur_massflowbasic B\r\n" +
                            "                                                 where  B.mes_datetime < (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_massflowbasic Max where Max.node_id = A.node_id) AND\r\n" +
                            "                                                        B.node_id = A.node_id\r\n" +
                            "                                                 order by B.mes_datetime desc\r\n" +
                            "                                                 limit 10))\r\n" +
                            "\t                        ORDER BY path_order);");

                // The query text matches the other four methods apart from the table name, so any
                // change to the tree walk or the reading window must be repeated in all five.
                dr = ExecuteReader(sb.ToString());

                DataTable dt = new DataTable();

                dt.Load(dr);
                // An empty list comes back when no node_key = 2 node under ParentID has rows in
                // this table, or when ParentID matches no node.
                List<DataRow> ret = dt.AsEnumerable().ToList<DataRow>();

                dr.Close();

                return ret;
            } catch (System.Exception ex) {
                throw ex;
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// Returns the alarm-check readings from tbl_tran_measur_humiditybasic for the subtree
        /// under ParentID, using the same earliest, latest and ten-before-latest selection and path
        /// ordering as the methods above.
        /// </summary>
        public List<DataRow> GetAllHumidityReadingsNeededForAlarmLevel(int ParentID) {
            StringBuilder sb = new StringBuilder();
            IDataReader dr = null;
            // path_order pads node_id to ten digits and each node_order to five, then joins the
            // levels with dots. Text order matches numeric order only while values fit those
            // widths, because PostgreSQL's lpad cuts longer text.
            try {
                // ParentID 42 with node_order 1 gives 0000000042.00001, and its child with
                // node_order 3 gives 0000000042.00001.00003. That sorts after the parent and
                // before the subtree of a sibling with order 4, so the output follows a
                // depth-first walk with siblings in node_order.
                sb.Append("WITH RECURSIVE tree(node_id, node_name, node_parentid, node_key, node_order, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS (\r\n" +
                            "\t                        SELECT P.node_id, P.node_name, P.node_parentid, P.node_key, P.node_order\r\n" +
                            "\t                            , 1 path_level\r\n" +
                            "\t                            , '' || P.node_name path_nodename\r\n" +
                            "\t                            , ARRAY['' || P.node_name] path_nodenames\r\n" +
                            "\t                            , ARRAY[P.node_id] path_nodeids\r\n" +
                            "\t                            , lpad('' || P.node_id, 10, '0')|| '.' || lpad('' || P.node_order,5, '0') path_order\r\n" +
                            "\t                            , P.node_id root_nodeid\r\n" +
                            "\t                        FROM tbl_mast_nodes P\r\n" +
                            "                            WHERE(p.node_id = " + ParentID + ")\r\n" +
                            "                            UNION ALL\r\n" +
                            "                            SELECT C.node_id, C.node_name, C.node_parentid, C.node_key, C.node_order\r\n" +
                            "                                , T.path_level + 1 path_level\r\n" +
                            "                                , T.path_nodename || '/' || C.node_name path_nodename\r\n" +
                            "                                , array_append(T.path_nodenames, C.node_name::text) path_nodenames\r\n" +
                            "                                , T.path_nodeids || C.node_id path_nodeids\r\n" +
                            "                                , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order\r\n" +
                            "                                , T.path_nodeids[1] root_nodeid\r\n" +
                            "                            FROM tree T, tbl_mast_nodes C\r\n" +
                            "                            WHERE T.node_id = C.node_parentid\r\n" +
                            "                            AND C.active = true\r\n" +
                            "                            AND true\r\n" +
                            "                            )\r\n" +
                            "                            (SELECT A.*\r\n" +
                            "                            FROM tree\r\n" +
                            "                            JOIN tbl_tran_measur_humiditybasic A on tree.node_id = A.node_id\r\n" +
                            "                            where   tree.node_key = 2 AND\r\n" +
                            "                                    (A.mes_datetime = (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_humiditybasic Max where Max.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_datetime = (select min(Min.mes_datetime) MinDate from tbl_tran_measur_humiditybasic Min where Min.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_id in (select B.mes_id\r\n" +
                            "                                                 from   tbl_tran_measur_humiditybasic B\r\n" +
                            "                                                 where  B.mes_datetime < (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_humiditybasic Max where Max.node_id = A.node_id) AND\r\n" +
                            "                                                        B.node_id = A.node_id\r\n" +
                            "                                                 order by B.mes_datetime desc\r\n" +
                            "                                        limit 10))\r\n" +
                            "\t                        ORDER BY path_order);");

                dr = ExecuteReader(sb.ToString());

                DataTable dt = new DataTable();

                // Load infers the columns from the reader, so the DataTable carries exactly the
                // columns of tbl_tran_measur_humiditybasic and nothing from the tree.
                dt.Load(dr);
                List<DataRow> ret = dt.AsEnumerable().ToList<DataRow>();

                dr.Close();

                return ret;
            } catch (System.Exception ex) {
                throw ex;
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }

        /// <summary>
        /// Same selection over tbl_tran_measur_accelerobasic, with each returned row also carrying
        /// a computed CrestFactorAcceleration column next to the stored columns.
        /// </summary>
        public List<DataRow> GetAllAcceleroStaticReadingsNeededForAlarmLevel(int ParentID) {
            StringBuilder sb = new StringBuilder();
            IDataReader dr = null;
            try {
                // CrestFactorAcceleration is mes_realpeak divided by mes_rms; with realpeak 3.0
                // and rms 1.5 it is 2.0. The case expression returns null instead of dividing when
                // mes_rms is 0. The alias is quoted so PostgreSQL keeps its mixed case rather than
                // folding it to lower case, and callers must use that exact spelling.
                sb.Append("WITH RECURSIVE tree(node_id, node_name, node_parentid, node_key, node_order, path_level, path_nodename, path_nodenames, path_nodeids, path_order, root_nodeid) AS (\r\n" +
                            "\t                        SELECT P.node_id, P.node_name, P.node_parentid, P.node_key, P.node_order\r\n" +
                            "\t                            , 1 path_level\r\n" +
                            "\t                            , '' || P.node_name path_nodename\r\n" +
                            "\t                            , ARRAY['' || P.node_name] path_nodenames\r\n" +
                            "\t                            , ARRAY[P.node_id] path_nodeids\r\n" +
                            "\t                            , lpad('' || P.node_id, 10, '0')|| '.' || lpad('' || P.node_order,5, '0') path_order\r\n" +
                            "\t                            , P.node_id root_nodeid\r\n" +
                            "\t                        FROM tbl_mast_nodes P\r\n" +
                            "                            WHERE(p.node_id = " + ParentID + ")\r\n" +
                            "                            UNION ALL\r\n" +
                            "                            SELECT C.node_id, C.node_name, C.node_parentid, C.node_key, C.node_order\r\n" +
                            "                                , T.path_level + 1 path_level\r\n" +
                            "                                , T.path_nodename || '/' || C.node_name path_nodename\r\n" +
                            "                                , array_append(T.path_nodenames, C.node_name::text) path_nodenames\r\n" +
                            "                                , T.path_nodeids || C.node_id path_nodeids\r\n" +
                            "                                , T.path_order || '.' || lpad('' || C.node_order, 5, '0') path_order\r\n" +
                            "                                , T.path_nodeids[1] root_nodeid\r\n" +
                            "                            FROM tree T, tbl_mast_nodes C\r\n" +
                            "                            WHERE T.node_id = C.node_parentid\r\n" +
                            "                            AND C.active = true\r\n" +
                            "                            AND true\r\n" +
                            "                            )\r\n" +
                            "                            (SELECT A.*, case when A.mes_rms <> 0 then A.mes_realpeak / A.mes_rms else null end as \"CrestFactorAcceleration\"\r\n" +
                            "                            FROM tree\r\n" +
                            "                            JOIN tbl_tran_measur_accelerobasic A on tree.node_id = A.node_id\r\n" +
                            "                            where   tree.node_key = 2 AND\r\n" +
                            "                                    (A.mes_datetime = (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_accelerobasic Max where Max.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_datetime = (select min(Min.mes_datetime) MinDate from tbl_tran_measur_accelerobasic Min where Min.node_id = A.node_id)  OR\r\n" +
                            "                                     A.mes_id in (select B.mes_id\r\n" +
                            "                                                 from   tbl_tran_measur_accelerobasic B\r\n" +
                            "                                                 where  B.mes_datetime < (select max(Max.mes_datetime) MaxDate from tbl_tran_measur_accelerobasic Max where Max.node_id = A.node_id) AND\r\n" +
                            "                                                        B.node_id = A.node_id\r\n" +
                            "                                                 order by B.mes_datetime desc\r\n" +
                            "                                                 limit 10))\r\n" +
                            "\t                        ORDER BY path_order);");

                // ParentID is written into the text as its decimal digits, so the full query
                // string is rebuilt and sent on every call.
                dr = ExecuteReader(sb.ToString());

                DataTable dt = new DataTable();

                dt.Load(dr);
                // A null crest factor reads back as DBNull.Value in the row, so callers must check
                // for it before casting the column to a number.
                List<DataRow> ret = dt.AsEnumerable().ToList<DataRow>();

                dr.Close();

                return ret;
            } catch (System.Exception ex) {
                throw ex;
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }
    }
}
