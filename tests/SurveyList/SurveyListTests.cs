/*
 * Exercises survey lists of two list types against a fresh program schema holding a small node
 * tree built with raw SQL. MakeTree registers the schema, inserts a database node, a tree node and
 * two points, and makes the database node current. Scalar runs each insert and returns the new ID.
 * One test drives the new-list and existing-list dialogs by clicking their OK buttons and checks
 * the stored items. The other restores lists as from a handheld or a backup, checks merging by
 * name and the statistics count, then deletes a point and its items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Suite.Tests.Support;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.SurveyList;
using Xunit;

namespace Suite.Tests.SurveyListTests
{
    public class SurveyListTests
    {
        /// <summary>
        /// Read on each use, so it follows the database that the latest UseProgramSchema call
        /// registered.
        /// </summary>
        private static IDatabase Db { get { return DAShared.GetDatabase(); } }

        private static object Scalar(string SQL)
        {
            IDbCommand cmd = Db.GetCommand();
            cmd.CommandText = SQL;
            cmd.Connection = Db.GetConnection();
            Db.OpenConnection();
            // The finally closes the connection even when the SQL throws, so the next call can
            // open it again.
            try { return cmd.ExecuteScalar(); }
            finally { Db.CloseConnection(); }
        }

        /// <summary>
        /// A database node with a tree node holding two points; returns their IDs (db, tree, p1, p2).
        /// </summary>
        private static int[] MakeTree()
        {
            TestDatabase.UseProgramSchema("surveylists");
            // node_key gives the level (0 database, 1 tree node, 2 point) and node_order the order
            // among siblings; returning node_id hands the new row's ID back through ExecuteScalar.
            int db = Convert.ToInt32(Scalar("insert into tbl_mast_nodes (node_name, node_key, node_order) values ('Plant', 0, 0) returning node_id;"));
            // Only the tree node gets a node_name_170 value, PMP1, which is what a 170 list is
            // expected to show as the item's name.
            int tree = Convert.ToInt32(Scalar("insert into tbl_mast_nodes (node_name, node_name_170, node_parentid, node_key, node_order) values ('Pump', 'PMP1', " + db + ", 1, 0) returning node_id;"));
            int p1 = Convert.ToInt32(Scalar("insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values ('Bearing A', " + tree + ", 2, 0) returning node_id;"));
            int p2 = Convert.ToInt32(Scalar("insert into tbl_mast_nodes (node_name, node_parentid, node_key, node_order) values ('Bearing B', " + tree + ", 2, 1) returning node_id;"));
            // Survey lists are read under the current database node, so it is set to the one just
            // made.
            BLShared.CurrentDatabaseID = db;
            return new int[] { db, tree, p1, p2 };
        }

        private static void Click(Form Dialog, string Button)
        {
            // Showing the form and pumping messages lets its load code run before the click; the
            // second DoEvents lets anything the click posted finish.
            Dialog.Show();
            Application.DoEvents();
            ((Button)Dialog.Controls[Button]).PerformClick();
            Application.DoEvents();
        }

        [Theory]
        [InlineData(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270)]
        [InlineData(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA170)]
        public void PointsGoToANewListAndThenToAnExistingOne(SurveyListBusinessLogic.SurveyListTypes Type)
        {
            int[] ids = MakeTree();
            bool is170 = Type == SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170;
            // For 170, first is the tree node and second the database node; otherwise they are the
            // two points, in their node_order.
            string first = (is170 ? ids[1] : ids[2]).ToString();
            string second = (is170 ? ids[0] : ids[3]).ToString();
            SurveyListBusinessLogic bl = new SurveyListBusinessLogic(Type);

            // The bottom pane's "new list": the dialog names and saves the list, then the points go in.
            frmSurveyList newList = new frmSurveyList(Type);
            // The padding spaces check that the saved name is trimmed to "Route A".
            newList.Controls["txtName"].Text = "  Route A ";
            Click(newList, "cmdOk");
            Assert.Equal(BLShared.UIStatus.Completted, newList.CurrentStatus);
            // The points go in only after the dialog has saved the list, using the ID it reports.
            Assert.True(is170
                ? bl.SaveSurveyListItemsForSurvey170(Convert.ToInt32(newList.LastSavedListID), new[] { first })
                : bl.SaveSurveyListItemsForSurvey270(Convert.ToInt32(newList.LastSavedListID), new[] { first }));

            // "Existing list": the dialog shows the lists and adds to the one picked; a point the
            // list holds already is not added twice.
            frmSurveyLists existing = new frmSurveyLists(Type, new[] { second, first });
            // The dialog was given second, then first; first is already in the list, so only
            // second is added and the items read back as first, second.
            Click(existing, "cmdOk");
            Assert.Equal(BLShared.UIStatus.Completted, existing.CurrentStatus);

            List<UltraWave_Suite.SurveyList.SurveyList> lists = bl.RetrieveSurveyLists();
            Assert.Single(lists);
            Assert.Equal("Route A", lists[0].SurverListName);
            List<SurveyListItem> items = bl.RetrieveSurveyListItems(Convert.ToInt32(lists[0].SurverListID));
            Assert.Equal(new[] { first, second }, items.ConvertAll(i => i.TreeNodeID.ToString()).ToArray());
            Assert.Equal(is170 ? "PMP1" : "Bearing A", items[0].TreeNodeName);

            // The other type's lists are apart.
            SurveyListBusinessLogic other = new SurveyListBusinessLogic(is170 ? SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270 : SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170);
            // Lists are kept per type, so the type not under test sees none.
            Assert.Empty(other.RetrieveSurveyLists());
        }

        [Fact]
        public void ARestoreAddsListsOrMergesThemByName()
        {
            int[] ids = MakeTree();
            SurveyListBusinessLogic bl = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_SDT270);
            // RetriveEntireSurveyList reads the database node's lists with their items; none exist
            // yet.
            List<UltraWave_Suite.SurveyList.SurveyList> read = bl.RetriveEntireSurveyList(ids[0]);
            Assert.Empty(read);

            UltraWave_Suite.SurveyList.SurveyList list = new UltraWave_Suite.SurveyList.SurveyList { SurverListName = "Route", RootID = ids[0] };
            list.SurveyListItems.Add(new SurveyListItem { TreeNodeID = ids[2] });
            Statistics counter = new Statistics();
            // With the last argument true, the list is added as new and counted in NewSurveys.
            bl.RestoreSurveyLists(new List<UltraWave_Suite.SurveyList.SurveyList> { list }, null, counter, true);
            list.SurveyListItems.Add(new SurveyListItem { TreeNodeID = ids[3] });
            // From the handheld (SaveAsNew false) the list of the same name gets what it lacks.
            bl.RestoreSurveyLists(new List<UltraWave_Suite.SurveyList.SurveyList> { list }, null, counter, false);
            // The handheld restore merged into the existing Route list: there is still one list,
            // now with both points, and NewSurveys stays 1.
            read = bl.RetriveEntireSurveyList(ids[0]);
            Assert.Single(read);
            Assert.Equal(2, read[0].SurveyListItems.Count);
            Assert.Equal(1, counter.NewSurveys);
            // A backup restored into its own database brings its list back once, no item twice;
            // a list made after the backup stays.
            bl.SaveSurveyList("Later");
            // Restoring the same list again matches Route by name, so neither the list nor its
            // items are doubled and NewSurveys stays 1, while Later stays after it.
            bl.RestoreSurveyLists(new List<UltraWave_Suite.SurveyList.SurveyList> { list }, null, counter, true);
            read = bl.RetriveEntireSurveyList(ids[0]);
            Assert.Equal(new[] { "Route", "Later" }, read.ConvertAll(l => l.SurverListName).ToArray());
            Assert.Equal(2, read[0].SurveyListItems.Count);
            Assert.Equal(1, counter.NewSurveys);

            // Deleting a point removes it from the lists; the node logic finds and deletes items by node.
            Scalar("delete from tbl_mast_nodes where node_id=" + ids[3] + ";");
            // Only the item of the point still present is found by its node ID.
            List<SurveyListItem> left = bl.RetrieveSurveyListsItemsByNodeIDs(new List<string> { ids[2].ToString() });
            Assert.Single(left);
            Assert.Single(bl.RetrieveSurveyListsByItems(new[] { ids[2].ToString() }));
            Assert.True(bl.DeleteSurveyListItem(left.ConvertAll(i => Convert.ToInt32(i.SurveyListItemID))));
            // Once ids[2]'s item is deleted and ids[3] has gone with its node, no list holds
            // either point.
            Assert.Empty(bl.RetrieveSurveyListsByItems(new[] { ids[2].ToString(), ids[3].ToString() }));
        }
    }
}
