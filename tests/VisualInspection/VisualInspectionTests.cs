/*
 * Edits the visual inspection catalogue, links an inspection to a node, records responses and
 * reads them back, each test in its own fresh program schema. CreateTables adds a database node
 * and one tree node under it with raw SQL and returns the tree node's ID. RecordLeakResponse
 * builds on it to give a node with one inspection, one link and one Danger response; the status
 * report tests also use it. The second test makes that response overdue by setting an inspection
 * interval on the nodes, then resolves it through the responses tree.
 */
using System;
using System.Linq;
using Suite.Tests.Support;
using UltraWave_Suite.Operator;
using UltraWave_Suite.VisualInspection;
using ResponseActivityLevel = UltraWave_Suite.VisualInspection.Enums.ResponseActivityLevel;
using Xunit;
using Level = UltraWave_Suite.VisualInspection.Enums.AttentionLevel;

namespace Suite.Tests.VisualInspectionTests
{
    public class CatalogueAndResponseTests
    {
        private static int CreateTables(string Schema)
        {
            TestDatabase.UseProgramSchema(Schema);
            // A database node with one tree node, in the set-up's tbl_mast_nodes.
            var db = UltraWave_Suite.Database.DAShared.GetDatabase();
            var cmd = db.GetCommand();
            cmd.Connection = db.GetConnection();
            // Both rows go in one command; the parent ID 1 and the returned 2 rely on the fresh
            // schema numbering Plant as 1 and Pump 7 as 2.
            cmd.CommandText = "INSERT INTO tbl_mast_nodes(node_name, node_key, node_order) values('Plant', 0, 1);"
                + "INSERT INTO tbl_mast_nodes(node_name, node_parentid, node_key, node_order) values('Pump 7', 1, 1, 1);";
            db.OpenConnection();
            cmd.ExecuteNonQuery();
            db.CloseConnection();
            return 2;
        }

        [Fact]
        public void CatalogueIsEditedAndAResponseIsRecordedAndReadBack()
        {
            int nodeId = CreateTables("visualinspection");
            VisualInspectionBusinessLogic bl = new VisualInspectionBusinessLogic();

            // The catalogue is edited as a binding list, and SaveVisualInspections writes its
            // adds, renames and removals.
            VisualInspectionBindingList list = bl.GetVisualInspections(true);
            VisualInspection pump = new VisualInspection { Name = "Pump" };
            list.Add(pump);
            pump.Issues.Add(new Issue { Name = "Leak", AttentionLevel = new AttentionLevel(Level.Danger) });
            list.Add(new VisualInspection { Name = "Belt" });
            Assert.True(bl.SaveVisualInspections(list));

            list = bl.GetVisualInspections(true);
            list.Single(v => v.Name == "Pump").Name = "Pump housing";
            list.Remove(list.Single(v => v.Name == "Belt"));
            bl.SaveVisualInspections(list);

            list = bl.GetVisualInspections(true);
            pump = Assert.Single(list);
            Assert.Equal("Pump housing", pump.Name);
            // Only Leak was added, yet the saved inspection also has an OK issue; the names are
            // sorted so the order they are read back in does not matter.
            Assert.Equal(new[] { "Leak", "OK" }, pump.Issues.Select(i => i.Name).OrderBy(n => n));

            VisualInspectionNodeBindingList links = new VisualInspectionNodeBindingList();
            links.Add(new VisualInspectionNode { NodeID = nodeId, VisualInspectionID = pump.ID, Active = true });
            bl.SaveVisualInspectionNodes(links, null);

            Issue leak = pump.Issues.Single(i => i.Name == "Leak");
            // Date strips the time of day, and the stored value is expected to come back equal.
            DateTime respondedOn = DateTime.Now.AddDays(-2).Date;
            Assert.True(bl.SaveVisualInspectionResponse(new VisualInspectionResponse
            {
                NodeID = nodeId, VisualInspection = pump, Issue = leak, InstrumentSerial = -1,
                RespondedOn = respondedOn, RespondedBy = new OperatorBusinessLogic().RetrieveOperator(1)
            }));

            VisualInspectionResponse response = Assert.Single(bl.GetVisualInspectionResponses(nodeId));
            Assert.Equal("Leak", response.Issue.Name);
            Assert.Equal("Pump housing", response.VisualInspection.Name);
            Assert.Equal(respondedOn, response.RespondedOn);
            // Operator 1 reads back with the name System.
            Assert.Equal("System", response.RespondedBy.OperatorName);
            Assert.Equal(new[] { "Plant", "Pump 7" }, response.NodePath.Names);

            // The node shows the issue's level; the link is then removed (kept inactive).
            links = bl.GetVisualInspectionNodes(nodeId, false);
            // An open Danger response gives the linked node the Danger level.
            Assert.Equal(Level.Danger, Assert.Single(links).AttentionLevel.EnumValue);
            // Removing the link from the list and saving keeps the row but marks it inactive, so
            // it is still read back.
            links.RemoveAt(0);
            bl.SaveVisualInspectionNodes(links, null);
            Assert.False(Assert.Single(bl.GetVisualInspectionNodes(nodeId, false)).Active);
        }

        [Fact]
        public void AnInspectionPastTheNodesIntervalIsOverdueAndAResolvedIssueTurnsTheNodeOK()
        {
            VisualInspectionResponse response = RecordLeakResponse("vi_overdue", DateTime.Now.AddDays(-3));
            int nodeId = response.NodeID.Value;
            new UltraWave_Suite.Database.DataAccess().ExecuteNonQuery(
                "update tbl_mast_nodes set visualinspection_interval = 2, visualinspection_interval_type = 1;", false);
            VisualInspectionBusinessLogic bl = new VisualInspectionBusinessLogic();

            Assert.True(Assert.Single(bl.GetVisualInspectionNodes(nodeId, false)).IsOverdue);
            Assert.Equal(ResponseActivityLevel.Overdue, Assert.Single(bl.GetPendingVisualInspectionResponses(1)).ActivityLevel);

            // Resolving sets ResolvedOn and ResolvedBy on the response inside the tree, and saving
            // the tree writes them.
            VisualInspectionResponsesTreeView tree = bl.GetVisualInspectionResponsesTreeView(1);
            VisualInspectionResponse open = Assert.Single(Assert.Single(tree).Responses);
            open.ResolvedOn = DateTime.Now;
            open.ResolvedBy = open.RespondedBy;
            bl.SaveVisualInspectionResponsesTreeView(tree);

            Assert.True(Assert.Single(bl.GetVisualInspectionResponses(nodeId)).IsResolved);
            // With its only response resolved, the node falls back to OK.
            Assert.Equal(Level.OK, Assert.Single(bl.GetVisualInspectionNodes(nodeId, false)).AttentionLevel.EnumValue);
        }

        /// <summary>
        /// A node with one inspection assigned and one response (issue "Leak", level Danger) read
        /// back from the database.
        /// </summary>
        internal static VisualInspectionResponse RecordLeakResponse(string Schema, DateTime RespondedOn)
        {
            int nodeId = CreateTables(Schema);
            VisualInspectionBusinessLogic bl = new VisualInspectionBusinessLogic();
            VisualInspectionBindingList list = new VisualInspectionBindingList();
            VisualInspection pump = new VisualInspection { Name = "Pump housing" };
            list.Add(pump);
            pump.Issues.Add(new Issue { Name = "Leak", AttentionLevel = new AttentionLevel(Level.Danger) });
            bl.SaveVisualInspections(list);
            VisualInspectionNodeBindingList links = new VisualInspectionNodeBindingList();
            links.Add(new VisualInspectionNode { NodeID = nodeId, VisualInspectionID = pump.ID, Active = true });
            bl.SaveVisualInspectionNodes(links, null);
            bl.SaveVisualInspectionResponse(new VisualInspectionResponse
            {
                NodeID = nodeId, VisualInspection = pump, Issue = pump.Issues[1], InstrumentSerial = -1,
                RespondedOn = RespondedOn, RespondedBy = new OperatorBusinessLogic().RetrieveOperator(1)
            });
            // Single throws if the node has no response or more than one, so a caller gets exactly
            // this response with its node path.
            return bl.GetVisualInspectionResponses(nodeId).Single();
        }
    }
}
