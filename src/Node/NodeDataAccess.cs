/*
 * Builds PostgreSQL script text for the node tables and their per-version schema upgrades, and
 * keeps a shared in-memory tree of node views. CreateDatabaseObjects joins four drop-and-create
 * scripts and runs them in one call. Each private upgrade builder returns SQL text; several first
 * query information_schema in the session schema so that only missing columns are added or only
 * present ones renamed. VersionUpdate picks one builder per version value and executes its text
 * only when it is non-empty. The static Hashtable of views, the category view list and the change
 * flag are shared by every instance, and ModifyDatabase and AddTreeNode update them in place.
 */
namespace UltraWave_Suite.Node
{
  using System;
  using System.Data;
  using System.Collections; //Hashtable
  using System.Collections.Generic; //List
  using UltraWave_Suite.Base_Classes;
  using UltraWave_Suite.Views.TreeView;
  using UltraWave_Suite.Database;
  using UltraWave_Suite.SystemImage;

  public partial class NodeDataAccess : DataAccess
  {
    #region Counter
    /// <summary>
    /// Delegate bound to this instance's IncreaseCounter in the constructor.
    /// </summary>
    private NodeInsertUpdateCounter _NodeCounterDelegate = null;
    /// <summary>
    /// Counter value, reset to zero whenever an instance is created.
    /// </summary>
    private int _CntNode = 0;

    /// <summary>
    /// Runs the DataAccess constructor first, then resets the counter and binds the counter
    /// delegate.
    /// </summary>
    public NodeDataAccess() : base()
    {
      _CntNode = 0;
      _NodeCounterDelegate = new NodeInsertUpdateCounter(this.IncreaseCounter);
    }

    #endregion

    #region Private Variables

    /// <summary>
    /// Instance-level SQL buffer, separate from the local sSQL strings the builders below return.
    /// </summary>
    private string _sSQL = string.Empty;
    /// <summary>
    /// Each NodeDataAccess creates its own ImageBusinessLogic when it is constructed.
    /// </summary>
    private ImageBusinessLogic _ImageManager = new ImageBusinessLogic();
    #endregion

    #region Private and Public Methods

    /// <summary>
    /// Prepares a value to sit inside a single-quoted SQL literal by doubling each quote, so a
    /// schema named o'x becomes o''x and the literal stays closed. Null input yields an empty
    /// string rather than an exception.
    /// </summary>
    private static string EscapeLiteral(string value)
    {
      return value == null ? string.Empty : value.Replace("'", "''");
    }

    /// <summary>
    /// Script for the node master table and its id sequence; every other table created here
    /// references tbl_mast_nodes, so this script must run first.
    /// </summary>
    private string CreateNodeMaster()
    {
      // CASCADE on the table drop also removes foreign keys in other tables that point at
      // tbl_mast_nodes, so the drop succeeds while those tables still exist.
      string sSQL = "DROP TABLE IF EXISTS tbl_mast_nodes CASCADE;" +
                    "DROP SEQUENCE IF EXISTS seq_nodeid;";

      // node_id takes its default from seq_nodeid, so inserts that omit it get 1, 2, 3 and so on.
      // node_name is limited to 50 characters and node_name_170 to 12; active defaults to true.
      sSQL += "CREATE SEQUENCE seq_nodeid INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;ALTER TABLE seq_nodeid OWNER TO postgres;CREATE TABLE tbl_mast_nodes (  node_id integer NOT NULL DEFAULT nextval('seq_nodeid'::regclass),  node_name character varying(50) NOT NULL,  node_name_170 character varying(12),  node_parentid integer,  node_key smallint NOT NULL,  node_order integer NOT NULL, uid uuid, active boolean DEFAULT true,  CONSTRAINT pk_mast_nodes PRIMARY KEY (node_id))WITH (OIDS=FALSE);ALTER TABLE tbl_mast_nodes OWNER TO postgres;";

      return sSQL;
    }

    /// <summary>
    /// Script for the table that links nodes to system images, one row per node and image pair.
    /// </summary>
    private string CreateNodeIcons()
    {
      // The drop statements have no CASCADE, so they succeed only while nothing else references
      // this table or sequence.
      string sSQL = "DROP TABLE IF EXISTS tbl_mast_nodeimages;" +
                    "DROP SEQUENCE IF EXISTS seq_nodeimages;";

      // Deleting a node removes its image links through ON DELETE CASCADE, while an image still
      // linked to a node cannot be deleted. tbl_mast_sysimages must already exist when this runs.
      sSQL += "CREATE SEQUENCE seq_nodeimages  INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;ALTER TABLE seq_nodeimages OWNER TO postgres;CREATE TABLE tbl_mast_nodeimages (  ni_id integer NOT NULL DEFAULT nextval('seq_nodeimages'::regclass),  node_id integer NOT NULL,  img_id integer NOT NULL, uid uuid, active boolean DEFAULT true,  CONSTRAINT pk_nodeimages PRIMARY KEY (ni_id),  CONSTRAINT fk_nodes FOREIGN KEY (node_id)      REFERENCES tbl_mast_nodes (node_id) MATCH SIMPLE      ON UPDATE NO ACTION ON DELETE CASCADE,  CONSTRAINT fk_sysimages FOREIGN KEY (img_id)      REFERENCES tbl_mast_sysimages (img_id) MATCH SIMPLE      ON UPDATE NO ACTION ON DELETE NO ACTION)WITH (OIDS=FALSE);ALTER TABLE tbl_mast_nodeimages OWNER TO postgres;";

      return sSQL;
    }

    /// <summary>
    /// Script for the per-node category settings table, assembled in four pieces that together form
    /// one CREATE TABLE statement.
    /// </summary>
    private string CreateCategoryDetail()
    {
      // Dropping the table first also removes any rows; recreation starts the sequence again at 1.
      string sSQL = "DROP TABLE IF EXISTS tbl_mast_categorydetail;" +
                    "DROP SEQUENCE IF EXISTS seq_catdetails;";

      // This piece ends with a comma because the constraint list continues in the following
      // appends. Deleting a node removes its detail row through the cascade.
      sSQL += "CREATE SEQUENCE seq_catdetails  INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;ALTER TABLE seq_catdetails OWNER TO postgres;CREATE TABLE tbl_mast_categorydetail ( det_id integer NOT NULL DEFAULT nextval('seq_catdetails'::regclass), node_id integer NOT NULL,  cat_intervel smallint,  intervel_type smallint,  soft_id character varying(6) NOT NULL, uid uuid, active boolean DEFAULT true, emissivity double precision, filter integer, mixer integer, recordtime integer, samplerate integer, filter_mk2 integer, mixer_mk2 integer, sensivity integer, volume integer, grease_id integer, max_grease_qty integer, max_grease_shot integer, stop_at_max_grease integer DEFAULT 0,  CONSTRAINT pk_categorydetails PRIMARY KEY (det_id),  CONSTRAINT fk_mastnodes FOREIGN KEY (node_id)      REFERENCES tbl_mast_nodes (node_id) MATCH SIMPLE      ON UPDATE NO ACTION ON DELETE CASCADE,";
      // soft_id changes in tbl_mast_sensors carry into this table, and deleting a sensor deletes
      // the detail rows that use it.
      sSQL += "CONSTRAINT fk_sensors FOREIGN KEY (soft_id) REFERENCES tbl_mast_sensors (soft_id) MATCH SIMPLE      ON UPDATE CASCADE ON DELETE CASCADE, ";
      // A grease row still referenced by a detail row cannot be deleted (RESTRICT);
      // tbl_mast_grease must exist before this runs.
      sSQL += "CONSTRAINT fk_grease FOREIGN KEY (grease_id) REFERENCES tbl_mast_grease (grease_id) MATCH SIMPLE      ON UPDATE CASCADE ON DELETE RESTRICT, ";
      // UNIQUE(node_id) allows at most one detail row per node; a second insert for the same node
      // fails.
      sSQL += " CONSTRAINT uq_mastnode UNIQUE (node_id))WITH (OIDS=FALSE);ALTER TABLE tbl_mast_categorydetail OWNER TO postgres;";

      return sSQL;
    }

    /// <summary>
    /// Script for the table that assigns alarm headers to nodes.
    /// </summary>
    private string CreateAlarmInNodes()
    {
      string sSQL = "DROP TABLE IF EXISTS tbl_mast_alarminnode;" +
                    "DROP SEQUENCE IF EXISTS seq_alarminnodes;";

      // Deleting either the alarm header or the node removes the assignment, and UNIQUE(ah_id,
      // node_id) rejects assigning the same alarm to a node twice. tbl_mast_alarmheader must
      // already exist.
      sSQL += "CREATE SEQUENCE seq_alarminnodes  INCREMENT 1  MINVALUE 1  MAXVALUE 9223372036854775807  START 1  CACHE 1;ALTER TABLE seq_alarminnodes OWNER TO postgres;CREATE TABLE tbl_mast_alarminnode (  an_id integer NOT NULL DEFAULT nextval('seq_alarminnodes'::regclass),  ah_id integer NOT NULL,  node_id integer NOT NULL,  CONSTRAINT pk_alarminnodes PRIMARY KEY (an_id), uid uuid, active boolean DEFAULT true,  CONSTRAINT fk_alarm FOREIGN KEY (ah_id)      REFERENCES tbl_mast_alarmheader (ah_id) MATCH SIMPLE      ON UPDATE NO ACTION ON DELETE CASCADE,  CONSTRAINT fk_nodes FOREIGN KEY (node_id)      REFERENCES tbl_mast_nodes (node_id) MATCH SIMPLE      ON UPDATE NO ACTION ON DELETE CASCADE,  CONSTRAINT uq_alarminnodes UNIQUE (ah_id, node_id))WITH (OIDS=FALSE);ALTER TABLE tbl_mast_alarminnode OWNER TO postgres;";

      return sSQL;
    }

    /// <summary>
    /// Recreates all four node tables, dropping existing ones and their data, in a single
    /// ExecuteSQL call.
    /// </summary>
    public bool CreateDatabaseObjects()
    {
      try
      {
        // Scripts are joined in dependency order: node master first, then the tables whose foreign
        // keys point at it.
        string sSQL = CreateNodeMaster();
        sSQL += CreateNodeIcons();
        sSQL += CreateCategoryDetail();
        sSQL += CreateAlarmInNodes();
        // The whole joined text goes to the database in one call, so a failure in a later
        // statement surfaces as an exception from this call.
        this.ExecuteSQL(sSQL);
        return true;
      }
      catch (Exception e)
      {
        // Failures are rethrown, so the method either returns true or throws; it never returns
        // false.
        throw e;
      }
    }


    #region Upgrade versions

    /// <summary>
    /// Builds an update that gives parentless node_key 0 rows the id returned by GetRootParentID.
    /// </summary>
    private string Include_Root_Parent_2009Apr10()
    {
      try
      {
        // Any exception from GetRootParentID is wrapped as GARRALIAException below.
        int lRootParentID = GetRootParentID();

        // Only rows with node_key 0 and a NULL parent match, so rows already linked are untouched
        // and a second run changes nothing. With a root parent id of 7 the text reads
        // node_parentid=7.
        string sSQL = string.Format("update tbl_mast_nodes set node_parentid={0} where node_key=0 and node_parentid is null;", lRootParentID);
        return sSQL;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Include_Root_Parent_2009Apr10()");
      }
    }
    /// <summary>
    /// Builds ALTER statements that add grease and related columns to tbl_mast_categorydetail, each
    /// only when information_schema shows it missing in the session schema. An empty result means
    /// every column is already present.
    /// </summary>
    private string Add_LubeCheckerPro_Management_2016May24()
    {
      // One reader variable is reused for every lookup; each reader is closed before the next
      // query opens another.
      IDataReader objReader = null;

      try
      {
        string sSQL = string.Empty;
        bool b = false;

        // sensivity
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='sensivity';");
        // Any returned row means the column exists; the value itself is not read.
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();
        
        // Appending only when the column is missing keeps the script from failing with a
        // duplicate-column error on databases that already have it.
        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN sensivity integer;";
        }

        b = false;
        // volume
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='volume';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN volume integer DEFAULT NULL;";
        }

        b = false;
        // grease_id
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='grease_id';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        // The fk_grease lookup runs only in this branch, when grease_id was missing; if the column
        // already exists, no constraint statement is added.
        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN grease_id integer;";

          b = false;
          objReader = base.ExecuteReader("SELECT constraint_name FROM information_schema.table_constraints where table_name='tbl_mast_categorydetail'" +
                                          " and constraint_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and constraint_name='fk_grease';");
          if (objReader.Read())
          {
            b = true;
          }
          objReader.Close();

          if (!b)
          {
            // ADD COLUMN grease_id is appended before this constraint, so the column exists when
            // the constraint is created; tbl_mast_grease must exist at execution time.
            sSQL += "ALTER TABLE tbl_mast_categorydetail ADD CONSTRAINT fk_grease FOREIGN KEY (grease_id) REFERENCES tbl_mast_grease (grease_id) MATCH SIMPLE " +
                              "     ON UPDATE CASCADE ON DELETE RESTRICT;";
          }          
        }

        b = false;        
        // max_grease_qty
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='max_grease_qty';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN max_grease_qty integer;";
        }

        b = false;
        // max_grease_shot
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='max_grease_shot';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN max_grease_shot integer;";
        }
        b = false;

        // Statements are returned, not executed; VersionUpdate runs them.
        return sSQL;
      }
      catch (Exception ex)
      {
        // The original message is kept and the class and method names are attached for reporting.
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Add_LubeCheckerPro_Management_2016May24()");
      }
      finally
      {
        // Closes a reader left open when an exception interrupts one of the lookups above.
        if (objReader != null)
          objReader.Close();
      }
    }
    /// <summary>
    /// Adds stop_at_max_grease with default 0 when information_schema shows it missing; otherwise
    /// returns an empty string.
    /// </summary>
    private string Add_Column_stop_at_max_grease_2017Feb14()
    {
      IDataReader objReader = null;

      try
      {
        string sSQL = string.Empty;
        bool b = false;

        // stop_at_max_grease
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='stop_at_max_grease';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        if (!b)
        {
          // With DEFAULT 0, rows that already exist read 0 in the new column rather than NULL.
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN stop_at_max_grease integer DEFAULT 0;";
        }
        b = false;

        return sSQL;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Add_Column_stop_at_max_grease_2017Feb14()");
      }
      finally
      {
        if (objReader != null)
          objReader.Close();
      }
    }
    /// <summary>
    /// Changes the case of two fixed node names on node_key 2 rows, with no database lookup first.
    /// </summary>
    private string Rename_LubeSense1_Node_Name()
    {
      string sSQL = string.Empty;
      // The pattern has no wildcards, so LIKE acts as a case-sensitive exact match in PostgreSQL.
      // Only the old spelling changes, and a rerun finds nothing to update.
      sSQL += "update tbl_mast_nodes set node_name='LUBEsense1(ST-Ht)' where node_key=2 and node_name like 'LubeSense1(ST-Ht)';";
      sSQL += "update tbl_mast_nodes set node_name='LUBEsense1(DY-Ht)' where node_key=2 and node_name like 'LubeSense1(DY-Ht)';";

      return sSQL;
    }
    /// <summary>
    /// Renames filter and mixer to their _mk1 names when present, adds filter_mk2 and mixer_mk2
    /// when absent, then fills the new columns, all in one returned script.
    /// </summary>
    private string Update_CategoryDetails_Columns_2014December12()
    {
      IDataReader objReader = null;

      try
      {
        string sSQL = string.Empty;
        bool b = false;

        // see if "filter" column exists: rename
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='filter';");
        // Only when filter exists is a rename appended, so a second run, after filter has become
        // filter_mk1, appends no rename.
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        // rename MK1 columns
        if (b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail RENAME COLUMN filter to filter_mk1;";
        }

        // see if "mixer" column exists: Rename
        b = false;
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='mixer';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        if (b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail RENAME COLUMN mixer to mixer_mk1;";
        }

        // see if "filter_mk2" column exists: Add
        b = false;
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='filter_mk2';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        // A newly added filter_mk2 has no default, so it stays NULL except where the updates below
        // set it.
        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN filter_mk2 integer;";
        }

        // see if "mixer_mk2" column exists: Add
        b = false;
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='mixer_mk2';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN mixer_mk2 integer;";
        }

        // The update statements follow the renames and additions in the same text, so they run
        // after those columns exist.
        b = false;

        // Update new added columns for all intervals
        sSQL += "update tbl_mast_categorydetail set filter_mk2 = 219 where soft_id in ('0x020A', '0x030A', '0x0208', '0x0308', '0x0211', '0x0311', '0x0411');";
        sSQL += "update tbl_mast_categorydetail set filter_mk2 = 218 where soft_id in ('0x0203', '0x0303', '0x0202', '0x0302', '0x0204', '0x0304', '0x0205', '0x0305', '0x0201', '0x0301', '0x020C', '0x030C', '0x020E', '0x030E', '0x020F', '0x030F', '0x0210', '0x0310', '0x020D', '0x030D');";
        sSQL += "update tbl_mast_categorydetail set filter_mk2 = 214 where soft_id = '0x0C01' or soft_id = '0x0E01';";
        sSQL += "update tbl_mast_categorydetail set filter_mk2 = 215 where soft_id = '0x0C02' or soft_id = '0x0E02';";
        // mixer_mk1 maps to mixer_mk2 as 1 becomes 0 and 2 stays 2, skipping soft_id '0x020B' and
        // '0x030B'. These statements refer to mixer_mk1, so the script fails if that column is
        // absent at execution.
        sSQL += "update tbl_mast_categorydetail set mixer_mk2 = 0 where mixer_mk1 = 1 and (soft_id <> '0x020B' and soft_id <> '0x030B');";
        sSQL += "update tbl_mast_categorydetail set mixer_mk2 = 2 where mixer_mk1 = 2 and (soft_id <> '0x020B' and soft_id <> '0x030B');";        

        return sSQL;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Update_CategoryDetails_Columns_2014December12()");
      }
      finally
      {
        if (objReader != null)
          objReader.Close();
      }
    }
    /// <summary>
    /// Builds a script that rebuilds the node_id indexes on the measurement tables and the indexes
    /// on the alarm, event, node and category tables.
    /// </summary>
    private string Add_Indexes_2016January11()
    {
      string sSQL = string.Empty;

      // Each index is dropped before it is created, so rerunning does not fail on an existing
      // name. Environment.NewLine only breaks lines in the text; the semicolons separate the
      // statements.
      sSQL = "DROP INDEX IF EXISTS ix_measuraccelerobasic_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measuracceleroextended_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measuracousticbasic_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measuracousticextended_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measurhumiditybasic_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measurmassflowbasic_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measurrpmbasic_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measurtempbasic_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measurultrabasic_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_measurultraextended_nodeid;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_alarminnode_node;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_events_node;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_nodes_name;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_nodes_parent;" + Environment.NewLine +
             "                     DROP INDEX IF EXISTS ix_categorydetail_node;" + Environment.NewLine +

             "                     CREATE INDEX ix_measuraccelerobasic_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_accelerobasic(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measuracceleroextended_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_acceleroextended(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measuracousticbasic_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_acousticbasic(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measuracousticextended_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_acousticextended(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measurhumiditybasic_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_humiditybasic(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measurmassflowbasic_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_massflowbasic(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measurrpmbasic_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_rpmbasic(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measurtempbasic_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_tempbasic(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measurultrabasic_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_ultrabasic(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_measurultraextended_nodeid" + Environment.NewLine +
             "                            ON tbl_tran_measur_ultraextended(node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_alarminnode_node" + Environment.NewLine +
             "                            ON tbl_mast_alarminnode" + Environment.NewLine +
             "                            USING btree" + Environment.NewLine +
             "                            (node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_events_node" + Environment.NewLine +
             "                            ON tbl_mast_events" + Environment.NewLine +
             "                            USING btree" + Environment.NewLine +
             "                            (node_id);" + Environment.NewLine +

             "                     CREATE INDEX ix_nodes_name" + Environment.NewLine +
             "                            ON tbl_mast_nodes(node_name);" + Environment.NewLine +

             "                     CREATE INDEX ix_nodes_parent" + Environment.NewLine +
             "                            ON tbl_mast_nodes" + Environment.NewLine +
             "                            USING btree" + Environment.NewLine +
             "                            (node_parentid);" + Environment.NewLine +

             "                     CREATE UNIQUE INDEX ix_categorydetail_node" + Environment.NewLine +
             "                            ON tbl_mast_categorydetail" + Environment.NewLine +
             "                            USING btree" + Environment.NewLine +
             "                            (node_id);";

      // ix_categorydetail_node is unique, so its creation fails if tbl_mast_categorydetail holds
      // two rows for one node_id. Every table named here must already exist.
      return sSQL;
    }
    /// <summary>
    /// Returns a fixed update that sets mixer to 2 for rows with soft_id '0x020B' or '0x030B'; no
    /// lookup is made.
    /// </summary>
    private string Update_ParaDish1_Default_Mixer_2014December12()
    {
      IDataReader objReader = null;

      try
      {
        string sSQL = string.Empty;

        sSQL += "update tbl_mast_categorydetail set mixer = 2 where soft_id = '0x020B' or soft_id = '0x030B';";

        return sSQL;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Update_ParaDish1_Default_Mixer_2014December12()");
      }
      finally
      {
        if (objReader != null)
          objReader.Close();
      }
    }
    /// <summary>
    /// Builds an update that gives every node_key 0 row the parent of the lowest-numbered such row.
    /// </summary>
    private string Update_root_parent_id_2013February15()
    {
      IDataReader objReader = null;

      try
      {
        string result = string.Empty;

        int? rootParentId = null;

        // The node_key 0 row with the lowest node_id decides the parent for every node_key 0 row.
        // If there is no such row, the result is empty and VersionUpdate executes nothing. A NULL
        // node_parentid on that row gives an empty string that Convert.ToInt32 cannot parse, so
        // the method ends in GARRALIAException.
        objReader = base.ExecuteReader("select node_parentid, node_id from tbl_mast_nodes where node_key = 0 order by node_id asc limit 1;");

        if (objReader.Read())
        {
          rootParentId = Convert.ToInt32(objReader["node_parentid"].ToString());
        }
        objReader.Close();

        if (rootParentId.HasValue)
        {
          // If that row has node_parentid 5, every node_key 0 row gets 5, including rows that
          // already had a different parent.
          result = string.Format("update tbl_mast_nodes set node_parentid = {0} where node_key = 0;", rootParentId);
        }

        return result;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Update_root_parent_id_2013February15()");
      }
      finally
      {
        if (objReader != null)
          objReader.Close();
      }
    }
    /// <summary>
    /// Adds emissivity, filter, mixer, recordtime and samplerate to tbl_mast_categorydetail where
    /// each is missing, and also appends one emissivity update.
    /// </summary>
    private string Add_and_Change_Columns_for_Accelero_Temp_Humidity_US_CategoryDetail_2012January17()
    {
      IDataReader objReader = null;

      try
      {
        string sSQL = string.Empty;
        bool b = false;

        // see if emissivity column exists
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='emissivity';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        //add new column to categorydetail
        if (!b)
        {
          // This ADD precedes the emissivity update in the same script, so the update finds the
          // column whether it existed before or was just added.
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN emissivity double precision;";
        }

        // default value to 1 for Humidity and Temp for emissivity
        b = false;
        // This update is appended on every run, not only when the column is added, so rows with
        // soft_id '0x0902' or '0x0903' are reset to 1 each time.
        sSQL += "update tbl_mast_categorydetail set emissivity = 1 where soft_id = '0x0902' or soft_id = '0x0903';";

        // see if filter column exists
        b = false;
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='filter';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        //add new column to categorydetail
        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN filter integer;";
        }

        // see if mixer column exists
        b = false;
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='mixer';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        //add new column to categorydetail
        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN mixer integer;";
        }

        // see if recordtime column exists
        b = false;
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='recordtime';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        //add new column to categorydetail
        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN recordtime integer;";
        }

        // see if samplerate column exists
        b = false;
        objReader = base.ExecuteReader("SELECT column_name FROM information_schema.columns where table_name='tbl_mast_categorydetail'" +
                                        " and table_schema='" + EscapeLiteral(DAShared.SessionSchema) + "' and column_name='samplerate';");
        if (objReader.Read())
        {
          b = true;
        }
        objReader.Close();

        //add new column to categorydetail
        if (!b)
        {
          sSQL += "ALTER TABLE tbl_mast_categorydetail ADD COLUMN samplerate integer;";
        }

        // New columns are added without defaults, so existing rows read NULL in them until set.
        return sSQL;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Add_and_Change_Columns_for_Accelero_Temp_Humidity_US_CategoryDetail_2012January17()");
      }
      finally
      {
        if (objReader != null)
          objReader.Close();
      }
    }
    /// <summary>
    /// Returns fixed updates for category detail values; no column existence is checked, so
    /// emissivity, filter and mixer must exist when the script runs.
    /// </summary>
    private string UpdateCategoryDetail_2012November16()
    {
      IDataReader objReader = null;

      try
      {
        string sSQL = string.Empty;

        // default value to 1 for Humidity and Temp for emissivity
        sSQL += "update tbl_mast_categorydetail set emissivity = 1 where soft_id = '0x0902' or soft_id = '0x0903';";

        //Update values to match updated Paradish Database
        sSQL += "update tbl_mast_categorydetail set filter = 170 where filter = 190;";
        // The two remaps do not interact: 190 becomes 170 and 200 becomes 180, and neither new
        // value is the other's old one.
        sSQL += "update tbl_mast_categorydetail set filter = 180 where filter = 200;";

        // MASTER recategorize Paradish D1X Mixer Field
        sSQL += "update tbl_mast_categorydetail set mixer = 2 where (soft_id = '0x0219' or soft_id = '0x0229') and mixer is not null;";

        return sSQL;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "UpdateCategoryDetail_2012November16()");
      }
      finally
      {
        if (objReader != null)
          objReader.Close();
      }
    }
    /// <summary>
    /// Sets both mk2 columns for the two soft_ids in one statement, so each matching row gets
    /// mixer_mk2 2 and filter_mk2 222 together.
    /// </summary>
    private string Modify_Paradish1_Mixer_Filter_2016March21()
    {
      IDataReader objReader = null;

      try
      {
        string sSQL = string.Empty;

        sSQL += "update tbl_mast_categorydetail set mixer_mk2 = 2, filter_mk2 = 222 where soft_id = '0x020B' or soft_id = '0x030B';";

        return sSQL;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Modify_Paradish1_Mixer_Filter_2016March21()");
      }
      finally
      {
        if (objReader != null)
          objReader.Close();
      }
    }
    /// <summary>
    /// Replaces recordtime 0 with 1; NULL and other values are left as they are.
    /// </summary>
    private string Update_CategoryDetails_Recordtime_2016November04()
    {
      IDataReader objReader = null;

      try
      {
        string sSQL = string.Empty;

        sSQL += "update tbl_mast_categorydetail set recordtime = 1 where recordtime = 0;";

        return sSQL;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "Update_CategoryDetails_Recordtime_2016November04()");
      }
      finally
      {
        if (objReader != null)
          objReader.Close();
      }
    }
    #endregion

    /// <summary>
    /// This method updates the schema upon version change.
    /// </summary>
    /// <returns>bool</returns>
    public bool VersionUpdate(Base_Classes.BLShared.UASVersions CurrentVersion)
    {
      try
      {
        // Stays false unless a builder returns non-empty text that is then executed.
        bool result = false;
        string sSQL = string.Empty;

        // Any version value not listed here, like the four empty cases at the end, leaves sSQL
        // empty, so nothing runs and false is returned.
        switch (CurrentVersion)
        {
          case BLShared.UASVersions.Include_Root_Parent_2009Apr10:
            sSQL = Include_Root_Parent_2009Apr10();
            break;

          case BLShared.UASVersions.Add_and_Change_Columns_for_Accelero_Temp_Humidity_US_CategoryDetail_2012January17:
            sSQL = Add_and_Change_Columns_for_Accelero_Temp_Humidity_US_CategoryDetail_2012January17();
            break;
          case BLShared.UASVersions.Update_MeasurementNodes_names_and_Add_speed_for_vib_dyn_2012November16:
            sSQL = UpdateCategoryDetail_2012November16();
            break;
          case BLShared.UASVersions.Update_root_parent_id_2013February15:
            sSQL = Update_root_parent_id_2013February15();
            break;
          case BLShared.UASVersions.Update_ParaDish1_Default_Mixer_2014December12:
            sSQL = Update_ParaDish1_Default_Mixer_2014December12();
            break;
          case BLShared.UASVersions.Update_CategoryDetails_Columns_2014December12:
            sSQL = Update_CategoryDetails_Columns_2014December12();
            break;
          case BLShared.UASVersions.Add_Indexes_2016January11:
            sSQL = Add_Indexes_2016January11();
            break;
          case BLShared.UASVersions.Modify_Paradish1_Mixer_Filter_2016March21:
            sSQL = Modify_Paradish1_Mixer_Filter_2016March21();
            break;
          case BLShared.UASVersions.Add_LubeCheckerPro_Management_2016May24:
            sSQL = Add_LubeCheckerPro_Management_2016May24();
            break;
          case BLShared.UASVersions.Update_CategoryDetails_Recordtime_2016November04:
            sSQL = Update_CategoryDetails_Recordtime_2016November04();
            break;
          // The version value and the builder it calls differ in the date part of their names; the
          // call below is the one that runs.
          case BLShared.UASVersions.Add_Column_stop_at_max_grease_2017February14:
            sSQL = Add_Column_stop_at_max_grease_2017Feb14();
            break;
          case BLShared.UASVersions.Rename_LubeSense1_2017February14:
            sSQL = Rename_LubeSense1_Node_Name();
            break;

          case BLShared.UASVersions.Add_SpecialFFTFunction_Column_To_FFTComments_2014May06:                    // Never used
          case BLShared.UASVersions.Add_FlexID2_RS2NL_RS2T_sensors:                                            // Never used
          case BLShared.UASVersions.Modify_Graph_Settings_For_LubeSense_2016July07:                           // Never used
          case BLShared.UASVersions.Add_LUBExpert_Mode_SystemSetting_2016December08:                           // Never used
            break;
        }

        // An empty string from a builder means nothing is pending, for example when every checked
        // column already exists.
        if (sSQL != string.Empty)
        {
          // The whole script for one version is passed in a single AttachAndExecuteSQL call.
          base.AttachAndExecuteSQL(sSQL);
          result = true;
        }

        return result;
      }
      catch (Exception ex)
      {
        // A failure in a builder or in execution is wrapped again here with this method's
        // signature.
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "VersionUpdate(Base_Classes.BLShared.UASVersions CurrentVersion)");
      }
    }
    #endregion

    #region Static

    #region TreeNodeListChanged

    /// <summary>
    /// Static flag shared by all instances; ModifyDatabase and AddTreeNode set it to true after
    /// they change the shared node list.
    /// </summary>
    public static bool TreeNodeListChanged
    {
      get
      {
        return NodeDataAccess._TreeNodeListChanged;
      }
      set
      {
        NodeDataAccess._TreeNodeListChanged = value;
      }
    }
    #endregion

    /// <summary>
    /// Returns the shared Hashtable itself, so callers read and change the same cache that
    /// AddTreeNode and ModifyDatabase use.
    /// </summary>
    public static Hashtable TreeNodes
    {
      get
      {
        return NodeDataAccess._TreeNodeList;
      }
    }

    /// <summary>
    /// Returns the shared list itself, not a new list.
    /// </summary>
    public static List<CategoryView> CategoryViews
    {
      get
      {
        return NodeDataAccess._CategoryViewList;
      }
    }

    #region Load and Prepare node view

    #region Network

    /// <summary>
    /// Renames the cached database view that has the same node id; no database statement is issued.
    /// </summary>
    private bool ModifyDatabase(DatabaseNode CurrentDatabase)
    {
      try
      {
        // The key is converted to int first; an entry that is missing or is not a DatabaseView
        // gives null and leads to the false result.
        DatabaseView objDBView = NodeDataAccess._TreeNodeList[Convert.ToInt32(CurrentDatabase.NodeID)] as DatabaseView;
        if (objDBView != null)
        {
          objDBView.NodeName = CurrentDatabase.NodeName;
          // The flag is set only when a view was actually renamed.
          NodeDataAccess._TreeNodeListChanged = true;
          return true;
        }
        return false;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "UpdateDatabase(Database CurrentDatabase)");
      }
    }
    #endregion

    #region TreeNode

    /// <summary>
    /// Copies the identity, order, parent, names, type, image, alarm and icon values from the node
    /// onto the view. It returns true on success and throws GARRALIAException otherwise.
    /// </summary>
    private bool PrepareTreeNodeView(TreeNodeView NodeView, TreeNode CurrentTreeNode)
    {
      try
      {
        NodeView.NodeID = CurrentTreeNode.NodeID;
        NodeView.NodeOrder = CurrentTreeNode.NodeOrder;
        NodeView.ParentID = CurrentTreeNode.ParentID;
        NodeView.NodeName = CurrentTreeNode.NodeName;
        NodeView.NodeName170 = CurrentTreeNode.NodeName170;
        NodeView.TreeNodeType = CurrentTreeNode.TreeNodeType;
        NodeView.NavigationImage = CurrentTreeNode.NavigationImage;
        NodeView.AlarmLevel = CurrentTreeNode.AlarmLevel;

        NodeView.NodeIcons = CurrentTreeNode.NodeIcons;

        return true;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "PrepareTreeNodeView(TreeNodeView NodeView, TreeNode CurrentTreeNode)");
      }
    }

    /// <summary>
    /// Inserts a view for a new tree node into the shared cache and links it under its parent. The
    /// parent must already be cached; if not, false is returned and nothing changes.
    /// </summary>
    private bool AddTreeNode(TreeNode CurrentTreeNode)
    {
      try
      {
        // A missing parent id, or an entry that is not a NodeBaseView, gives null here.
        NodeBaseView objParentView = NodeDataAccess._TreeNodeList[CurrentTreeNode.ParentID] as NodeBaseView;
        if (objParentView == null)
        {
          return false;
        }

        TreeNodeView objTreeNodeView = new TreeNodeView();

        //Don't show alarm for the tree node view as we do for measurement view
        CurrentTreeNode.AlarmLevel = null;
        this.PrepareTreeNodeView(objTreeNodeView, CurrentTreeNode);

        // Hashtable.Add throws on a key that is already present. That exception is wrapped as
        // GARRALIAException, and the parent's ChildNodes is left unchanged.
        NodeDataAccess._TreeNodeList.Add(objTreeNodeView.NodeID, objTreeNodeView);
        // The change flag is set right after the cache insert, before the parent's child list is
        // updated.
        _TreeNodeListChanged = true;

        // The Contains check keeps a child id from being listed twice under the same parent.
        if (!objParentView.ChildNodes.Contains(Convert.ToInt32(objTreeNodeView.NodeID)))
        {
          objParentView.ChildNodes.Add(Convert.ToInt32(objTreeNodeView.NodeID));
        }

        // After a tree node is added, the parent's child type is set to TreeNode, whatever it was
        // before.
        objParentView.ChildNodeType = NodeBusinessLogic.ChildNodeTypes.TreeNode;

        return true;
      }
      catch (Exception ex)
      {
        throw new GARRALIAException(ex.Message, "NodeDataAccess", "AddTreeNode(TreeNode CurrentTreeNode)");
      }
    }

    #endregion

    #endregion
    #endregion
  }
}
