/*
 * Builds and runs the DDL that adds visual-inspection storage to the database: attention levels,
 * inspections, their issues, the links from inspections to nodes, and the responses recorded
 * against nodes. Each private Create* method returns a SQL fragment in the dialect chosen by
 * m_Provider at construction. GetDatabaseCreationSql joins the fragments in foreign-key order, and
 * CreateDatabaseObjects or VersionUpdate pass the resulting script to the inherited execution
 * methods. On PostgreSQL each table method first looks up its table in information_schema and
 * returns an empty fragment when the table is found, so a rerun adds only missing tables. The
 * SQLite branches have no such check.
 */
using System;

namespace UltraWave_Suite.VisualInspection
{
    /// <summary>
    /// Gets ExecuteReader, ExecuteSQL and AttachAndExecuteSQL from the shared data-access base
    /// class; the provider is the only state it adds.
    /// </summary>
    public class VisualInspectionDataAccessInit : UltraWave_Suite.Database.DataAccess
    {
        /// <summary>
        /// Set once in the constructor and read by every Create* method to pick a dialect. Values
        /// other than PostgreSQL and SQLite make the table methods throw NotImplementedException.
        /// </summary>
        private Database.DAShared.DbTypes m_Provider;

        /// <summary>
        /// Without an argument the class targets PostgreSQL.
        /// </summary>
        public VisualInspectionDataAccessInit() :
            this(Database.DAShared.DbTypes.PostGreSQL) { }

        /// <summary>
        /// Takes the dialect for every script this class builds. Nothing is checked here, so an
        /// unsupported value fails only when SQL is built.
        /// </summary>
        public VisualInspectionDataAccessInit(UltraWave_Suite.Database.DAShared.DbTypes _Provider)
        {
            m_Provider = _Provider;
        }

        /// <summary>
        /// Returns the session schema ready to be placed between single quotes in the existence
        /// queries. Null becomes an empty string so Replace does not throw, and each quote is
        /// doubled, so a schema a'b is emitted as a''b.
        /// </summary>
        private static string SchemaLiteral()
        {
            string schema = Database.DAShared.SessionSchema ?? string.Empty;
            return schema.Replace("'", "''");
        }

        // setting stuff up
        private string CreateAttentionLevelTable()
        {
            // Stays false on SQLite and whenever the PostgreSQL check fails, so both the DDL and
            // the seed rows below become part of the result.
            bool boolAlreadyExists = false;

            string sql = "";
            string dataSeed = "";
            switch (m_Provider)
            {
                case Database.DAShared.DbTypes.PostGreSQL:
                    System.Data.IDataReader reader = null;
                    try
                    {
                        // Looks for the table in the current session schema only; a table of the
                        // same name in another schema does not count as existing.
                        string sqlExists = "Select table_name from information_schema.tables where table_name='tbl_mast_visualinspectionlevels' and table_schema='" + SchemaLiteral() + "';";
                        reader = ExecuteReader(sqlExists);
                        // Any returned row means the table exists; the value in the row is never
                        // read.
                        if (reader.Read()) { boolAlreadyExists = true; }
                    }
                    catch (Exception) { }
                    finally
                    {
                        // Closed in finally so the reader is released both after a hit and after a
                        // failed query. An exception from the check is swallowed and leaves
                        // boolAlreadyExists false, so the CREATE script is produced.
                        if (reader != null) { reader.Close(); }
                    }
                    if (!boolAlreadyExists)
                    {
                        // The sequence is created and owned like the other tables' sequences, but
                        // vil_id takes no default from it, so rows supply their id explicitly, as
                        // the seed inserts do. The unique index on lower(vil_name) makes level
                        // names unique regardless of case.
                        sql = @"
                                CREATE SEQUENCE seq_visualinspectionlevels  INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;
                                ALTER TABLE seq_visualinspectionlevels OWNER TO postgres;
                                CREATE TABLE tbl_mast_visualinspectionlevels ( vil_id integer NOT NULL, vil_name character varying(20) NOT NULL, vil_level smallint NOT NULL, active boolean DEFAULT true NOT NULL
                                    , CONSTRAINT pk_visualinspectionlevels PRIMARY KEY (vil_id));
                                CREATE UNIQUE INDEX uk_visualinspectionlevels_name ON tbl_mast_visualinspectionlevels(lower(vil_name));
                                ALTER TABLE tbl_mast_visualinspectionlevels OWNER TO postgres;
                                ";
                    }
                    break;
                case Database.DAShared.DbTypes.SQLite:
                    // SQLite has no sequences: AUTOINCREMENT generates the ids, and collate nocase
                    // gives the same case-insensitive name uniqueness that lower() gives on
                    // PostgreSQL.
                    sql = @"
                                CREATE TABLE tbl_mast_visualinspectionlevels ( vil_id integer PRIMARY KEY AUTOINCREMENT NOT NULL, vil_name varchar(20) NOT NULL, vil_level smallint NOT NULL, active bit(1) DEFAULT 1 NOT NULL);
                                CREATE UNIQUE INDEX uk_visualinspectionlevels_name ON tbl_mast_visualinspectionlevels(vil_name collate nocase);
                                ";
                    break;
                default: throw new NotImplementedException();
            }
            
            // Seeds only together with a fresh create: ids 1 to 4, each with vil_level equal to
            // its id, from OK up to Danger, while active takes its default. When the table already
            // exists the seed is skipped, so the inserts do not collide with the primary key or
            // the name index.
            if(!boolAlreadyExists)
                dataSeed = @"
                                insert into tbl_mast_visualinspectionlevels(vil_id, vil_name, vil_level) values(1, 'OK', 1);
                                insert into tbl_mast_visualinspectionlevels(vil_id, vil_name, vil_level) values(2, 'Info', 2);
                                insert into tbl_mast_visualinspectionlevels(vil_id, vil_name, vil_level) values(3, 'Warning', 3);
                                insert into tbl_mast_visualinspectionlevels(vil_id, vil_name, vil_level) values(4, 'Danger', 4);
                                ";

            // Both parts are empty when the PostgreSQL table already exists, so the method then
            // adds nothing to the script.
            return sql + dataSeed;
        }

        /// <summary>
        /// Follows the same check-then-create pattern as the level table. Here vi_id draws from
        /// seq_visualinspections by default, so inserts may omit it.
        /// </summary>
        private string CreateVisualInspectionTable()
        {
            bool boolAlreadyExists = false;

            string sql = "";
            switch (m_Provider)
            {
                case Database.DAShared.DbTypes.PostGreSQL:
                    System.Data.IDataReader reader = null;
                    try
                    {
                        string sqlExists = "Select table_name from information_schema.tables where table_name='tbl_mast_visualinspections' and table_schema='" + SchemaLiteral() + "';";
                        reader = ExecuteReader(sqlExists);
                        if (reader.Read()) { boolAlreadyExists = true; }
                    }
                    catch (Exception) { }
                    finally
                    {
                        if (reader != null) { reader.Close(); }
                    }
                    if (!boolAlreadyExists)
                    {
                        // Inspection names are limited to 50 characters and must be unique
                        // ignoring case; active defaults to true.
                        sql = @"
                                    CREATE SEQUENCE seq_visualinspections INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;
                                    ALTER TABLE seq_visualinspections OWNER TO postgres;
                                    CREATE TABLE tbl_mast_visualinspections ( vi_id integer NOT NULL DEFAULT nextval('seq_visualinspections'::regclass), vi_name character varying(50) NOT NULL, active boolean DEFAULT true NOT NULL 
                                        , CONSTRAINT pk_visualinspections PRIMARY KEY (vi_id));
                                    CREATE UNIQUE INDEX uk_visualinspections_name ON tbl_mast_visualinspections(lower(vi_name));
                                    ALTER TABLE tbl_mast_visualinspections OWNER TO postgres;
                                    ";
                    }
                    break;
                case Database.DAShared.DbTypes.SQLite:
                    sql = @"
                                    CREATE TABLE tbl_mast_visualinspections ( vi_id integer PRIMARY KEY AUTOINCREMENT NOT NULL, vi_name varchar(50) NOT NULL, active bit(1) DEFAULT 1 NOT NULL);
                                    CREATE UNIQUE INDEX uk_visualinspections_name ON tbl_mast_visualinspections(vi_name collate nocase);
                                ";
                    break;
                default: throw new NotImplementedException();
            }
            return sql;
        }

        /// <summary>
        /// Each issue belongs to one inspection and carries one attention level, so this fragment
        /// must follow both tables it references in the combined script.
        /// </summary>
        private string CreateIssueTable()
        {
            bool boolAlreadyExists = false;

            string sql = "";
            switch (m_Provider)
            {
                case Database.DAShared.DbTypes.PostGreSQL:
                    System.Data.IDataReader reader = null;
                    try
                    {
                        string sqlExists = "Select table_name from information_schema.tables where table_name='tbl_mast_visualinspectionissues' and table_schema='" + SchemaLiteral() + "';";
                        reader = ExecuteReader(sqlExists);
                        if (reader.Read()) { boolAlreadyExists = true; }
                    }
                    catch (Exception) { }
                    finally
                    {
                        if (reader != null) { reader.Close(); }
                    }
                    if (!boolAlreadyExists)
                    {
                        // Deleting an inspection cascades to its issues. The level reference has
                        // no action clause, so PostgreSQL rejects deleting a level that issues
                        // still use. Names are unique per inspection: two inspections may each
                        // have an issue with the same name, but one inspection cannot have two
                        // issues whose names differ only in case. vii_order defaults to 0.
                        sql = @"
                                    CREATE SEQUENCE seq_visualinspectionissues  INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;
                                    ALTER TABLE seq_visualinspectionissues OWNER TO postgres;
                                    CREATE TABLE tbl_mast_visualinspectionissues (vii_id integer NOT NULL DEFAULT nextval('seq_visualinspectionissues'::regclass), vi_id integer NOT NULL, vil_id integer NOT NULL, vii_name character varying(50) NOT NULL, vii_order integer NOT NULL DEFAULT 0, active  boolean DEFAULT true NOT NULL
                                    , CONSTRAINT pk_tblmastvisualinspectionissues PRIMARY KEY (vii_id)
                                    , CONSTRAINT fk_visualinspectionissues_visualinspection FOREIGN KEY (vi_id) REFERENCES tbl_mast_visualinspections (vi_id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE
                                    , CONSTRAINT fk_visualinspectionissues_level FOREIGN KEY (vil_id) REFERENCES tbl_mast_visualinspectionlevels (vil_id));
                                    CREATE UNIQUE INDEX uk_visualinspectionissues_name ON tbl_mast_visualinspectionissues(vi_id, lower(vii_name));
                                    ALTER TABLE tbl_mast_visualinspectionissues OWNER TO postgres;
                                    COMMENT ON COLUMN tbl_mast_visualinspectionissues.vil_id IS 'attention level';

                                    CREATE INDEX ix_visualinspectionissues_visualinspection
                                        ON tbl_mast_visualinspectionissues (vi_id ASC);
                                    CREATE INDEX ix_visualinspectionissues_level
                                        ON tbl_mast_visualinspectionissues (vil_id ASC);
                                ";
                    }
                    break;
                case Database.DAShared.DbTypes.SQLite:
                    // Mirrors the PostgreSQL table without ON DELETE CASCADE, so here the schema
                    // does not remove an inspection's issues when the inspection is deleted. The
                    // attention-level note is kept as an inline SQL comment because COMMENT ON is
                    // not used in this dialect.
                    sql = @"
                                    CREATE TABLE tbl_mast_visualinspectionissues (vii_id integer PRIMARY KEY AUTOINCREMENT NOT NULL, vi_id integer NOT NULL, vil_id integer NOT NULL /*attention level*/, vii_name varchar(50) NOT NULL, vii_order integer NOT NULL DEFAULT 0, active bit(1) DEFAULT 1 NOT NULL
                                    , CONSTRAINT fk_visualinspectionissues_visualinspection FOREIGN KEY (vi_id) REFERENCES tbl_mast_visualinspections (vi_id)
                                    , CONSTRAINT fk_visualinspectionissues_level FOREIGN KEY (vil_id) REFERENCES tbl_mast_visualinspectionlevels (vil_id));
                                    CREATE UNIQUE INDEX uk_visualinspectionissues_name ON tbl_mast_visualinspectionissues(vi_id, vii_name collate nocase);

                                    CREATE INDEX ix_visualinspectionissues_visualinspection
                                        ON tbl_mast_visualinspectionissues (vi_id ASC);
                                    CREATE INDEX ix_visualinspectionissues_level
                                        ON tbl_mast_visualinspectionissues (vil_id ASC);
                                ";
                    break;
                default: throw new NotImplementedException();
            }
            return sql;
        }

        /// <summary>
        /// Links inspections to rows of tbl_mast_nodes. This class does not create that table, and
        /// it must already exist when the script runs.
        /// </summary>
        private string CreateNodeTable()
        {
            bool boolAlreadyExists = false;

            string sql = "";
            switch (m_Provider)
            {
                case Database.DAShared.DbTypes.PostGreSQL:
                    System.Data.IDataReader reader = null;
                    try
                    {
                        string sqlExists = "Select table_name from information_schema.tables where table_name='tbl_mast_visualinspectionnodes' and table_schema='" + SchemaLiteral() + "';";
                        reader = ExecuteReader(sqlExists);
                        if (reader.Read()) { boolAlreadyExists = true; }
                    }
                    catch (Exception) { }
                    finally
                    {
                        if (reader != null) { reader.Close(); }
                    }
                    if (!boolAlreadyExists)
                    {
                        // Deleting either the inspection or the node cascades to the link rows.
                        // The unique index on (node_id, vi_id) lets an inspection be linked to a
                        // given node only once, and the two single-column indexes serve lookups
                        // from either side.
                        sql = @"
                                    CREATE SEQUENCE seq_visualinspectionnodes  INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;
                                    ALTER TABLE seq_visualinspectionnodes OWNER TO postgres;
                                    CREATE TABLE tbl_mast_visualinspectionnodes ( vin_id integer NOT NULL DEFAULT nextval('seq_visualinspectionnodes'::regclass), node_id integer NOT NULL, vi_id integer NOT NULL, active boolean DEFAULT true NOT NULL 
                                    , CONSTRAINT pk_tblmastvisualinspectionnodes PRIMARY KEY (vin_id) 
                                    , CONSTRAINT fk_visualinspectionnodes_visualinspection FOREIGN KEY (vi_id) REFERENCES tbl_mast_visualinspections (vi_id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE
                                    , CONSTRAINT fk_visualinspectionnodes_node FOREIGN KEY (node_id) REFERENCES tbl_mast_nodes (node_id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE ); 
                                    CREATE UNIQUE INDEX uk_visualinspectionnodes_visualinspection ON tbl_mast_visualinspectionnodes(node_id, vi_id);
                                    ALTER TABLE tbl_mast_visualinspectionnodes OWNER TO postgres;

                                    CREATE INDEX ix_visualinspectionnodes_visualinspection
                                        ON tbl_mast_visualinspectionnodes (vi_id ASC);
                                    CREATE INDEX ix_visualinspectionnodes_node
                                        ON tbl_mast_visualinspectionnodes (node_id ASC);
                                ";
                    }
                    break;
                case Database.DAShared.DbTypes.SQLite:
                    // Same columns and uniqueness rules as on PostgreSQL, again without cascading
                    // deletes.
                    sql = @"
                                    CREATE TABLE tbl_mast_visualinspectionnodes ( vin_id integer PRIMARY KEY AUTOINCREMENT NOT NULL, node_id integer NOT NULL, vi_id integer NOT NULL, active bit(1) DEFAULT 1 NOT NULL
                                    , CONSTRAINT fk_visualinspectionnodes_visualinspection FOREIGN KEY (vi_id) REFERENCES tbl_mast_visualinspections (vi_id) 
                                    , CONSTRAINT fk_visualinspectionnodes_node FOREIGN KEY (node_id) REFERENCES tbl_mast_nodes (node_id) ); 
                                    CREATE UNIQUE INDEX uk_visualinspectionnodes_visualinspection ON tbl_mast_visualinspectionnodes(node_id, vi_id);

                                    CREATE INDEX ix_visualinspectionnodes_visualinspection
                                        ON tbl_mast_visualinspectionnodes (vi_id ASC);
                                    CREATE INDEX ix_visualinspectionnodes_node
                                        ON tbl_mast_visualinspectionnodes (node_id ASC);
                                ";
                    break;
                default: throw new NotImplementedException();
            }
            return sql;
        }

        /// <summary>
        /// Responses record an issue found on a node, with the time of creation and, once resolved,
        /// the time and operator of resolution. They reference the issue, node and operator tables,
        /// so this fragment comes after the issue fragment.
        /// </summary>
        private string CreateResponseTable()
        {
            bool boolAlreadyExists = false;

            string sql = "";
            switch (m_Provider)
            {
                case Database.DAShared.DbTypes.PostGreSQL:
                    System.Data.IDataReader reader = null;
                    try
                    {
                        string sqlExists = "Select table_name from information_schema.tables where table_name='tbl_tran_visualinspectionresponses' and table_schema='" + SchemaLiteral() + "';";
                        reader = ExecuteReader(sqlExists);
                        if (reader.Read()) { boolAlreadyExists = true; }
                    }
                    catch (Exception) { }
                    finally
                    {
                        if (reader != null) { reader.Close(); }
                    }
                    if (!boolAlreadyExists)
                    {
                        // resolved_on and resolved_by start as NULL, so an unresolved response is
                        // one with those columns empty. Removing an issue or a node cascades to
                        // its responses, while the operator references use NO ACTION, so an
                        // operator named in a response cannot be deleted. The descending
                        // created_on index suits reads that want the newest responses first.
                        sql = @"
                                    CREATE SEQUENCE seq_visualinspectionresponses  INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;
                                    ALTER TABLE seq_visualinspectionresponses OWNER TO postgres;
                                    CREATE TABLE tbl_tran_visualinspectionresponses ( vir_id integer NOT NULL DEFAULT nextval('seq_visualinspectionresponses'::regclass), vii_id integer NOT NULL, node_id integer NOT NULL, instserial integer NOT NULL, created_on timestamp without time zone NOT NULL, created_by integer, resolved_on timestamp without time zone DEFAULT NULL, resolved_by integer DEFAULT NULL
                                    , CONSTRAINT pk_tbltranvisualinspectionresponses PRIMARY KEY (vir_id)
                                    , CONSTRAINT fk_visualinspectionresponses_item FOREIGN KEY (vii_id) REFERENCES tbl_mast_visualinspectionissues (vii_id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE
                                    , CONSTRAINT fk_visualinspectionresponses_nodex FOREIGN KEY (node_id) REFERENCES tbl_mast_nodes (node_id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE 
                                    , CONSTRAINT fk_visualinspectionresponses_createdby FOREIGN KEY (created_by) REFERENCES tbl_mast_operators (op_id) ON UPDATE NO ACTION ON DELETE NO ACTION
                                    , CONSTRAINT fk_visualinspectionresponses_resolvedby FOREIGN KEY (resolved_by) REFERENCES tbl_mast_operators (op_id) ON UPDATE NO ACTION ON DELETE NO ACTION);
                                    ALTER TABLE tbl_tran_visualinspectionresponses OWNER TO postgres;

                                    CREATE INDEX ix_visualinspectionresponses_createdon
                                        ON tbl_tran_visualinspectionresponses (created_on DESC);
                                    CREATE INDEX ix_visualinspectionresponses_node
                                        ON tbl_tran_visualinspectionresponses (node_id ASC);
                                    CREATE INDEX ix_visualinspectionresponses_issue
                                        ON tbl_tran_visualinspectionresponses (vii_id ASC);
                                ";
                    }
                    break;
                case Database.DAShared.DbTypes.SQLite:
                    // The SQLite table has no created_by column and no matching foreign key; the
                    // inline SQL comment points to tbl_mast_logbook for that information.
                    // Timestamps use datetime instead of timestamp without time zone.
                    sql = @"
                                    CREATE TABLE tbl_tran_visualinspectionresponses ( vir_id integer PRIMARY KEY AUTOINCREMENT NOT NULL, vii_id integer NOT NULL, node_id integer NOT NULL, instserial integer NOT NULL, created_on datetime NOT NULL/*, created_by integer NOT NULL -> use tbl_mast_logbook instead*/, resolved_on datetime DEFAULT NULL, resolved_by integer DEFAULT NULL
                                    , CONSTRAINT fk_visualinspectionresponses_item FOREIGN KEY (vii_id) REFERENCES tbl_mast_visualinspectionissues (vii_id)
                                    , CONSTRAINT fk_visualinspectionresponses_nodex FOREIGN KEY (node_id) REFERENCES tbl_mast_nodes (node_id)
                                    /*, CONSTRAINT fk_visualinspectionresponses_createdby FOREIGN KEY (created_by) REFERENCES tbl_mast_operators (op_id) */
                                    , CONSTRAINT fk_visualinspectionresponses_resolvedby FOREIGN KEY (resolved_by) REFERENCES tbl_mast_operators (op_id) );

                                    CREATE INDEX ix_visualinspectionresponses_createdon
                                        ON tbl_tran_visualinspectionresponses (created_on DESC);
                                    CREATE INDEX ix_visualinspectionresponses_node
                                        ON tbl_tran_visualinspectionresponses (node_id ASC);
                                    CREATE INDEX ix_visualinspectionresponses_issue
                                        ON tbl_tran_visualinspectionresponses (vii_id ASC);
                                ";
                    break;
                default: throw new NotImplementedException();
            }
            return sql;
        }

        /// <summary>
        /// The node columns and functions the inspection queries read (PostgreSQL only): a node's
        /// inspection interval, sf_get_nodePath (the node with its path from the top of the tree,
        /// and with its active descendants when asked) and sf_is_interval_overdue (interval types
        /// as NodeBusinessLogic.CategoryIntervels: 0 hours, 1 days, 2 weeks, 3 months; no interval
        /// is never overdue).
        /// </summary>
        private string CreateNodeFunctions()
        {
            // Returns an empty fragment for SQLite, so that script ends with the response table.
            // On PostgreSQL no existence check is made: ADD COLUMN IF NOT EXISTS and CREATE OR
            // REPLACE FUNCTION let this fragment run again over existing objects without error. In
            // sf_get_nodePath, path_level counts the nodes from the root, so a root node has level
            // 1. The start node is returned even when inactive, but descendants are followed only
            // through active children.
            if (m_Provider != Database.DAShared.DbTypes.PostGreSQL)
                return "";
            // sf_get_nodePath walks parent links up to the root and then builds each row's path
            // root-first. For each level, path_order joins node_order padded to 5 digits with
            // node_id padded to 10, so node_order 3 with node_id 42 gives 000030000000042. Sorting
            // by this text therefore gives a depth-first tree order, and root_nodeid is
            // path_nodeids[1]. In sf_is_interval_overdue, an unknown type or a NULL interval makes
            // the sum NULL, and coalesce turns that into false. With interval 2 and type 1, the
            // result is true once created_on plus two days lies before localtimestamp.
            return @"
                                    ALTER TABLE tbl_mast_nodes ADD COLUMN IF NOT EXISTS visualinspection_interval integer;
                                    ALTER TABLE tbl_mast_nodes ADD COLUMN IF NOT EXISTS visualinspection_interval_type integer;
                                    CREATE OR REPLACE FUNCTION sf_get_nodePath(p_node_id integer, p_incl_child_nodes boolean)
                                    RETURNS TABLE(node_id integer, node_name varchar, node_parentid integer, node_order integer, path_level integer, path_nodeids integer[], path_nodename text, path_nodenames text[], path_order text, root_nodeid integer) AS $$
                                    WITH RECURSIVE up(node_id, node_parentid, depth) AS (
                                        SELECT N.node_id, N.node_parentid, 0 FROM tbl_mast_nodes N WHERE N.node_id = p_node_id
                                        UNION ALL
                                        SELECT P.node_id, P.node_parentid, U.depth + 1 FROM up U JOIN tbl_mast_nodes P ON P.node_id = U.node_parentid)
                                    , anc AS (
                                        SELECT array_agg(N.node_id ORDER BY U.depth DESC) ids, array_agg(N.node_name::text ORDER BY U.depth DESC) names
                                            , string_agg(lpad('' || N.node_order, 5, '0') || lpad('' || N.node_id, 10, '0'), '.' ORDER BY U.depth DESC) ord
                                        FROM up U JOIN tbl_mast_nodes N ON N.node_id = U.node_id)
                                    , tree AS (
                                        SELECT N.node_id, N.node_name, N.node_parentid, N.node_order, array_length(A.ids, 1) path_level, A.ids path_nodeids, A.names path_nodenames, A.ord path_order
                                        FROM tbl_mast_nodes N, anc A WHERE N.node_id = p_node_id
                                        UNION ALL
                                        SELECT C.node_id, C.node_name, C.node_parentid, C.node_order, T.path_level + 1, T.path_nodeids || C.node_id, T.path_nodenames || C.node_name::text
                                            , T.path_order || '.' || lpad('' || C.node_order, 5, '0') || lpad('' || C.node_id, 10, '0')
                                        FROM tree T JOIN tbl_mast_nodes C ON C.node_parentid = T.node_id
                                        WHERE p_incl_child_nodes AND C.active = true)
                                    SELECT T.node_id, T.node_name, T.node_parentid, T.node_order, T.path_level, T.path_nodeids, array_to_string(T.path_nodenames, '/')
                                        , T.path_nodenames, T.path_order, T.path_nodeids[1] FROM tree T;
                                    $$ LANGUAGE sql STABLE;
                                    CREATE OR REPLACE FUNCTION sf_is_interval_overdue(p_created_on timestamp, p_interval integer, p_interval_type integer) RETURNS boolean AS $$
                                    SELECT coalesce(p_created_on + CASE p_interval_type WHEN 0 THEN make_interval(hours => p_interval) WHEN 1 THEN make_interval(days => p_interval)
                                        WHEN 2 THEN make_interval(weeks => p_interval) WHEN 3 THEN make_interval(months => p_interval) END < localtimestamp, false);
                                    $$ LANGUAGE sql STABLE;
                                ";
        }

        /// <summary>
        /// Joins the fragments in dependency order: levels and inspections before issues, and
        /// issues before responses. On PostgreSQL the fragments for existing tables are empty, so
        /// the result may hold only the node columns and functions. A provider other than
        /// PostgreSQL or SQLite throws NotImplementedException from the first call. The existence
        /// queries run here, while the script is being built, not when it executes.
        /// </summary>
        public string GetDatabaseCreationSql()
        {
            return CreateAttentionLevelTable() +
                CreateVisualInspectionTable() +
                CreateIssueTable() +
                CreateNodeTable() +
                CreateResponseTable() +
                CreateNodeFunctions();
        }

        /// <summary>
        /// Runs the whole script through the inherited ExecuteSQL. It returns true when that call
        /// completes and otherwise throws, so it never returns false.
        /// </summary>
        public bool CreateDatabaseObjects()
        {
            try
            {
                string dtSQL = GetDatabaseCreationSql();
                this.ExecuteSQL(dtSQL);
                
                return true;
            }
            catch (Exception Ex)
            {
                // Only the caught exception's message is carried into the new exception, together
                // with the class and method labels.
                throw new GARRALIAException(Ex.Message, "DataAccessInit", "CreateDatabaseObjects()");
            }
        }

        /// <summary>
        /// Applies the schema for one version step. Only the step that adds the visual inspections
        /// plugin produces SQL; any other version returns false without executing anything.
        /// </summary>
        public bool VersionUpdate(UltraWave_Suite.Base_Classes.BLShared.UASVersions CurrentVersion)
        {
            try
            {
                bool boolSuccess = false;
                string sql = string.Empty;

                switch (CurrentVersion)
                {
                    case Base_Classes.BLShared.UASVersions.Add_VisualInspectionsPlugin_and_EffectiveStatusReport_2012December11:
                        sql += this.GetDatabaseCreationSql(); break;
                    default: break;
                }

                // For the matching version the script is never empty, because the SQLite table
                // fragments are unconditional and PostgreSQL always includes the node functions.
                // This check therefore only tells the matching version apart from the others.
                if(sql != string.Empty)
                {
                    // Uses AttachAndExecuteSQL, not the ExecuteSQL that CreateDatabaseObjects
                    // calls. Success is reported once the call returns without throwing.
                    this.AttachAndExecuteSQL(sql);
                    boolSuccess = true;
                }
                return boolSuccess;
            }
            catch (Exception Ex)
            {
                // Wrapped the same way as in CreateDatabaseObjects, so failures caught in either
                // entry point reach callers as the same exception type.
                throw new GARRALIAException(Ex.Message, "DataAccessInit", "VersionUpdate(Base_Classes.BLShared.UASVersions CurrentVersion)");
            }
        }
    }
}
