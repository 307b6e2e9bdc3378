/*
 * Tests of NodeBusinessLogic on a fresh schema per test. Each test builds a database and a Plant
 * node through NewTree, saves nodes or measuring points under them, then checks both the stored
 * records (RetrieveNode, RetrieveEntireNode, RetrieveCategory) and the views cached in the static
 * NodeBusinessLogic.TreeNodes. Because that cache and IsRescueDBLoaded are static, each test uses
 * its own schema name and reloads the default database before reading back.
 */
using System.Collections.Generic;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Node;
using UltraWave_Suite.Views.TreeView;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.Node
{
    /// <summary>
    /// The tree through NodeBusinessLogic on a schema made by the program's set-up. The tests run
    /// in trial mode, where the tree loaded at start is the demo database.
    /// </summary>
    public class NodeTests
    {
        /// <summary>
        /// Saves the demo database node and a Plant node under it, with an empty image list, then
        /// loads the default database so TreeNodes holds views of both. The two new IDs come back
        /// through the out parameters.
        /// </summary>
        private static NodeBusinessLogic NewTree(string Schema, out int DatabaseID, out int Plant)
        {
            TestDatabase.UseProgramSchema(Schema);
            NodeBusinessLogic NBL = new NodeBusinessLogic();
            DatabaseID = (int)NBL.SaveAndRetrieveDatabase(BLShared.DemoDatabaseName, null).NodeID;
            Plant = (int)NBL.SaveTreeNode(DatabaseID, "Plant", "PLANT", new List<UltraWave_Suite.SystemImage.SysImage>(), null);
            NodeBusinessLogic.IsRescueDBLoaded = false;
            NBL.LoadDefaultDatabase(null);
            return NBL;
        }

        /// <summary>
        /// Reads only the cached views in TreeNodes, not the database, so the names reflect the
        /// last LoadDefaultDatabase or whatever the logic has since written into the cache.
        /// </summary>
        private static List<string> ChildNames(int ParentID)
        {
            List<string> names = new List<string>();
            foreach (int id in (NodeBusinessLogic.TreeNodes[ParentID] as NodeBaseView).ChildNodes)
                names.Add((NodeBusinessLogic.TreeNodes[id] as NodeBaseView).NodeName);
            return names;
        }

        [Fact]
        public void TreeSavedThroughTheLogicLoadsBackInOrder()
        {
            int db, plant;
            NodeBusinessLogic NBL = NewTree("node_load", out db, out plant);
            int pumps = (int)NBL.SaveTreeNode(plant, "Pumps", "PUMPS", null, null);
            // A letter above U+7FFF is stripped from both names.
            NBL.SaveTreeNode(plant, "Fan\uD32Cs", "FAN\uD32CS", null, null);
            Assert.True(NBL.SaveCategory("Bearing DE", pumps, "0x0201", 2, NodeBusinessLogic.CategoryIntervels.Week));
            Assert.True(NBL.SaveCategory("Bearing NDE", pumps, "0x0202"));

            // Reloading makes the assertions below read the tree as loaded back from storage, not
            // as the save calls left it.
            NodeBusinessLogic.IsRescueDBLoaded = false;
            NBL.LoadDefaultDatabase(null);

            Assert.Equal(db, BLShared.CurrentDatabaseID);
            Assert.Equal(new[] { "Plant" }, ChildNames(db));
            Assert.Equal(new[] { "Pumps", "Fans" }, ChildNames(plant));
            Assert.Equal(new[] { "Bearing DE", "Bearing NDE" }, ChildNames(pumps));
            // The first child of Pumps is the point saved as "Bearing DE", so its view is a
            // CategoryView carrying the interval of 2 weeks and the sensor 0x0201 given to
            // SaveCategory.
            CategoryView de = NodeBusinessLogic.TreeNodes[(NodeBusinessLogic.TreeNodes[pumps] as NodeBaseView).ChildNodes[0]] as CategoryView;
            Assert.Equal(2, de.CategoryIntervel);
            Assert.Equal(NodeBusinessLogic.CategoryIntervels.Week, de.IntervelType);
            Assert.Equal("0x0201", de.CategorySensor.SoftID);
            // The full path runs from the database's display name down to the point, joined with
            // backslashes.
            Assert.Equal(@"DEMO DATA\Plant\Pumps\Bearing DE", NBL.RetrieveNodeFullPath((int)de.NodeID, true));
        }

        [Fact]
        public void PasteBelowPutsTheNodeRightAfterTheTarget()
        {
            int db, plant;
            NodeBusinessLogic NBL = NewTree("node_paste", out db, out plant);
            int a = (int)NBL.SaveTreeNode(plant, "A", "A", null, null);
            int b = (int)NBL.SaveTreeNode(plant, "B", "B", null, null);
            int c = (int)NBL.SaveTreeNode(plant, "C", "C", null, null);

            // Trace: the order starts as A, B, C. Cutting C below A gives A, C, B. Copying B below
            // A then inserts the copy right after A, giving A, copy of B, C, B, which is why the
            // test checks indexes 0, 2 and 3.
            Assert.True(NBL.PasteNode(c, a, NodeBusinessLogic.CopyTypes.Cut, NodeBusinessLogic.PasteTypes.PasteBelow));
            Assert.True(NBL.PasteNode(b, a, NodeBusinessLogic.CopyTypes.Copy, NodeBusinessLogic.PasteTypes.PasteBelow));

            List<string> stored = new List<string>();
            List<int?> orders = new List<int?>();
            foreach (NodeBase child in NBL.RetrieveEntireNode(plant).ChildNodes)
            {
                stored.Add(child.NodeName);
                orders.Add(child.NodeOrder);
            }
            Assert.Equal(4, stored.Count);
            Assert.Equal("A", stored[0]);
            Assert.Equal("C", stored[2]);
            Assert.Equal("B", stored[3]);
            // Every child must keep a distinct NodeOrder after both pastes.
            Assert.Equal(new HashSet<int?>(orders).Count, orders.Count);
        }
    

        [Fact]
        public void DeletingATreeNodeRemovesItsSubtreeAndTheCachedViews()
        {
            int db, plant;
            NodeBusinessLogic NBL = NewTree("node_delete", out db, out plant);
            int pumps = (int)NBL.SaveTreeNode(plant, "Pumps", "PUMPS", null, null);
            int point = (int)NBL.SaveAndRetrieveCategory("Bearing", pumps, "0x0201", null, null, null, null, null, null, null, null, null, null, 0).NodeID;

            // Deleting Pumps must also remove the point beneath it, both from storage and from the
            // cached views.
            Assert.True(NBL.DeleteNode(pumps));

            Assert.Null(NBL.RetrieveNode(pumps));
            Assert.Null(NBL.RetrieveNode(point));
            Assert.False(NodeBusinessLogic.TreeNodes.ContainsKey(point));
            Assert.Empty(NBL.RetrieveEntireNode(plant).ChildNodes);
        }

        [Fact]
        public void AnIntervalSetForSeveralPointsIsStoredAndCached()
        {
            int db, plant;
            NodeBusinessLogic NBL = NewTree("node_interval", out db, out plant);
            int a = (int)NBL.SaveAndRetrieveCategory("A", plant, "0x0201", null, null, null, null, null, null, null, null, null, null, 0).NodeID;
            int b = (int)NBL.SaveAndRetrieveCategory("B", plant, "0x0202", null, null, null, null, null, null, null, null, null, null, 0).NodeID;

            // The point IDs are passed as strings. Both points get an interval of 3 months in a
            // single call.
            Assert.True(NBL.UpdateCategoryIntervels(3, NodeBusinessLogic.CategoryIntervels.Month, new List<string> { a.ToString(), b.ToString() }));

            Assert.Equal(3, NBL.RetrieveCategory(b).CategoryDetail.CategoryIntervel);
            Assert.Equal(NodeBusinessLogic.CategoryIntervels.Month, NBL.RetrieveCategory(a).CategoryDetail.IntervelType);
            // The cached view must show the new interval without a reload.
            Assert.Equal(NodeBusinessLogic.CategoryIntervels.Month, (NodeBusinessLogic.TreeNodes[a] as CategoryView).IntervelType);
        }
    }
}
