/*
 * Each test uses its own program schema and checks one module: shipped sensors and their groups,
 * restoring operators, greases and events inside one transaction, saving an image, and a tree node
 * keeping its sensor and images. Sensor and image lists are cleared before the reads so the checks
 * see what the schema holds.
 */
using System.Collections;
using System.Collections.Generic;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Database;
using UltraWave_Suite.Event;
using UltraWave_Suite.Grease;
using UltraWave_Suite.Node;
using UltraWave_Suite.Operator;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SystemImage;
using Suite.Tests.Support;
using Xunit;

namespace Suite.Tests.Modules
{
    /// <summary>
    /// Sensors, operators, greases and images on a schema made by the program's set-up, alone and
    /// through the tree.
    /// </summary>
    public class ModuleTests
    {
        [Fact]
        public void SetupShipsTheSensorsWithTheirGroups()
        {
            TestDatabase.UseProgramSchema("modules_sensors");
            SensorBusinessLogic SBL = new SensorBusinessLogic();
            SBL.ClearAllSensors();

            Sensor lube = SBL.RetrieveSensor("0x020B");
            // 0x020B is expected as a static heterodyned lube sensor, not extended, while 0x030B
            // falls in the extended ultrasound group and is dynamic heterodyned.
            Assert.True(lube.IsLubeSense && lube.IsStaticHeterodyned && !lube.IsExtended);
            Assert.Equal(SensorBusinessLogic.SensorGroups.Ultrasound_Extended, SBL.RetrieveSensorGroupType("0x030B"));
            Assert.True(SBL.RetrieveSensor("0x030B").IsDynamicHeterodyned);
            Assert.Equal("g-RMS", SBL.RetrieveSensorGroup((int)SBL.RetrieveSensor("0x0C01").SensorGroupID).SensorGroupUnit);
            Assert.Equal("g", SensorBusinessLogic.AccelerationMeasureUnit());
            Assert.Null(SBL.RetrieveSensor("0x7777"));
        }

        [Fact]
        public void RestoringReusesKnownOperatorsGreasesAndMergedEvents()
        {
            TestDatabase.UseProgramSchema("modules_restore");
            Statistics counter = new Statistics();
            Hashtable opIDs = new Hashtable();
            Hashtable greaseIDs = new Hashtable();
            // Operator 7 is new; operator 1 named System matches the default operator already in
            // the schema.
            List<Operator> operators = new List<Operator> { new Operator { OperatorID = 7, OperatorName = "Ann" }, new Operator { OperatorID = 1, OperatorName = "System" } };
            List<Grease> greases = new List<Grease> { new Grease { GreaseID = 3, GreaseType = "EP2" } };

            DataAccess DA = new DataAccess();
            DA.BeginTransaction();
            // Both nodes get the same operators; the second call uses a fresh map, so Ann must be
            // found again rather than created twice.
            new OperatorBusinessLogic().RestoreOperators(40, operators, opIDs, DAShared.GetDatabase().CurrentTransaction, counter);
            new OperatorBusinessLogic().RestoreOperators(41, operators, new Hashtable(), DAShared.GetDatabase().CurrentTransaction, counter);
            new GreaseBusinessLogic().RestoreGreases(greases, greaseIDs, DAShared.GetDatabase().CurrentTransaction, counter);
            new GreaseBusinessLogic().RestoreGreases(greases, new Hashtable(), DAShared.GetDatabase().CurrentTransaction, counter);
            List<Event> events = new List<Event> { new Event { EventDateTime = new System.DateTime(2024, 5, 2), EventDescription = "Oil change" } };
            // With merging on, the second identical event for node 40 is dropped; with it off,
            // node 41 keeps both, giving three new events in all.
            new EventBusinessLogic().RestoreEvents(40, events, DAShared.GetDatabase().CurrentTransaction, counter, true);
            new EventBusinessLogic().RestoreEvents(40, events, DAShared.GetDatabase().CurrentTransaction, counter, true);
            new EventBusinessLogic().RestoreEvents(41, events, DAShared.GetDatabase().CurrentTransaction, counter, false);
            new EventBusinessLogic().RestoreEvents(41, events, DAShared.GetDatabase().CurrentTransaction, counter, false);
            // All restores share the one transaction, committed only here.
            DA.CommitTransaction();
            // The grease list is refreshed after commit so FindGrease below can see EP2.
            GreaseBusinessLogic.RefreshGreaseListCache();

            // One new operator and one new grease across two restores each show that the second
            // restore reused what the first created.
            Assert.Equal(1, counter.NewOperators);
            Assert.Equal(1, counter.NewGreaseTypes);
            Assert.Equal(3, counter.NewEvents);
            Assert.Equal("Oil change", Assert.Single(new EventBusinessLogic().RetrieveEvents(40)).EventDescription);
            Assert.Equal(2, new EventBusinessLogic().RetrieveEvents(41).Count);
            // The map links each old operator ID to its ID in this schema; System keeps ID 1.
            Assert.Equal(1, opIDs[1]);
            OperatorBusinessLogic OBL = new OperatorBusinessLogic();
            Assert.Equal("Ann", OBL.RetrieveOperator((int)opIDs[7]).OperatorName);
            // Node 41 has both operators attached, Ann and System.
            Assert.Equal(2, OBL.RetrieveAttachedOperators(41, true).Count);
            Assert.Equal("System", OBL.RetrieveDefaultOperator().OperatorName);
            Assert.Single(OBL.RetrieveOperators(false, false));
            Assert.Equal("EP2", GreaseBusinessLogic.FindGrease((int)greaseIDs[3]).GreaseType);
        }

        [Fact]
        public void AnImageIsSavedAndReadBack()
        {
            TestDatabase.UseProgramSchema("modules_images");
            ImageBusinessLogic IBL = new ImageBusinessLogic();
            IBL.ClearImageCache();
            SysImage image = new SysImage { ImageName = "pump", ImageType = ImageBusinessLogic.ImageTypes.NavigationImage, ImageData = new byte[] { 1, 2, 3 } };

            // The returned ID is the key for reading the image back; type and bytes must survive
            // the round trip.
            int id = (int)IBL.SaveImage(image, null);
            SysImage read = IBL.RetrieveImage(id);
            Assert.Equal(ImageBusinessLogic.ImageTypes.NavigationImage, read.ImageType);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.ImageData);
        }
    

        [Fact]
        public void TheTreeKeepsAPointsSensorAndANodesImages()
        {
            TestDatabase.UseProgramSchema("modules_tree");
            NodeBusinessLogic NBL = new NodeBusinessLogic();
            ImageBusinessLogic IBL = new ImageBusinessLogic();
            SysImage icon = new SysImage { ImageName = "pump", ImageType = ImageBusinessLogic.ImageTypes.NodeImage, ImageData = new byte[] { 4, 5 } };
            SysImage picture = new SysImage { ImageName = "hall", ImageType = ImageBusinessLogic.ImageTypes.NavigationImage, ImageData = new byte[] { 6 } };
            // IDs are stored on the image objects so they can be compared with what the node reads
            // back.
            icon.ImageID = IBL.SaveImage(icon, null);
            picture.ImageID = IBL.SaveImage(picture, null);

            int db = NBL.SaveAndRetrieveDatabase("Plant", null).NodeID.Value;
            // The icon goes into the node's image list and the picture in as its navigation image.
            int machine = NBL.SaveAndRetrieveTreeNode(db, "Pump", string.Empty, new List<SysImage> { icon }, picture).NodeID.Value;
            int point = NBL.SaveAndRetrieveCategory("Bearing", machine, "0x030B", null, null, null, null, null, null, null, null, null, null, 0).NodeID.Value;
            // Both lists are cleared after saving so the reads below go to the schema.
            IBL.ClearImageCache();
            new SensorBusinessLogic().ClearAllSensors();

            Sensor sensor = NBL.RetrieveCategory(point).CategoryDetail.CategorySensor;
            Assert.Equal("0x030B", sensor.SoftID);
            Assert.True(sensor.IsLubeSense && sensor.IsDynamicHeterodyned);
            TreeNode read = NBL.RetrieveTreeNode(machine);
            Assert.Equal(new byte[] { 4, 5 }, Assert.Single(read.NodeIcons).ImageData);
            Assert.Equal(picture.ImageID, read.NavigationImage.ImageID);
            // The whole-tree load must give the machine the same images as the single-node read.
            TreeNode entire = (TreeNode)NBL.RetrieveEntireNode(db).ChildNodes[0];
            Assert.Equal(icon.ImageID, Assert.Single(entire.NodeIcons).ImageID);
            Assert.Equal(picture.ImageID, entire.NavigationImage.ImageID);
            // The icon is now in use by a node, so it counts as referenced.
            Assert.True(new ImageDataAccess().IsImageReferenced(icon.ImageID.Value));
        }
    }
}
