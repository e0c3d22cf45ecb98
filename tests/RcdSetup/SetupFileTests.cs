/*
 * Checks that a Setup built in memory survives being written by SetupFile.Serialize to a temporary
 * .fds file and read back with DeSerialize. Each test builds a small object graph in a Setup,
 * passes it through RoundTrip and then asserts on the new Setup that comes back. The asserts cover
 * names, numbers and units, and also whether references (field to farm, task to machine, operation
 * to product, type to parent) point at instances of the read Setup. All entities share the fixed
 * Modified timestamp and the Node Guid, and Node is also given to the SourceApplication written
 * with the file.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;
using Xunit;

namespace RallaRia.Tests.RcdSetup
{
    public class SetupFileTests
    {
        /// <summary>
        /// Fixed modification time stamped on every entity; the job test also derives a 15‑minute
        /// end time from it.
        /// </summary>
        internal static readonly DateTime Modified = new DateTime(2020, 5, 1, 12, 0, 0);
        /// <summary>
        /// Static, so one Guid is created per test run and shared by every test in the class.
        /// </summary>
        internal static readonly Guid Node = Guid.NewGuid();

        // Writes the setup as a setup.fds with SetupFile.Serialize and reads it back with DeSerialize.
        internal static Setup RoundTrip(Setup setup)
        {
            // A fresh Guid name keeps tests from colliding on one temp file, and the finally block
            // removes it even when writing or reading throws.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".fds");
            try
            {
                SetupFile file = new SetupFile("en", setup);
                // The node Guid passed here is the same one stamped on all the entities.
                file.SourceApplication = new SourceApplication(1, 0, 0, 0, "Tests", Guid.NewGuid(), Node, Guid.NewGuid());
                // The using block disposes the writer, which closes the file, before XPathDocument
                // opens the same path; reading while the writer is still open could see an
                // unflushed file.
                using (XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8))
                    file.Serialize(writer, new VersionInfo(1, 1));
                SetupFile read = new SetupFile();
                // The reader is given the same VersionInfo(1, 1) the writer used.
                read.DeSerialize(new XPathDocument(path).CreateNavigator(), new VersionInfo(1, 1));
                // Returns the Setup of a separately constructed SetupFile, so the tests can use
                // Assert.Same to check that references resolve inside the read graph and not to
                // the originals.
                return read.Setup;
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void SetupWrittenBySetupFileReadsBackEqual()
        {
            Setup setup = new Setup();
            Client client = new Client("Grower", Guid.NewGuid(), Modified, Node, true);
            Farm farm = new Farm("Home farm", Guid.NewGuid(), Modified, Node, true, client);
            // The area is 40 in the "ac" unit; both the value and the unit's DomainID are asserted
            // after the round trip.
            Field field = new Field("North 40", Guid.NewGuid(), Modified, Node, new VariableNumber("vrReportedFieldArea",
                new BaseNumber(40, UnitSystemManager.Instance.UnitOfMeasures["ac"])), true, farm);
            FertilizerType nitrogen = new FertilizerType("Nitrogen", Guid.NewGuid(), Modified, Node, 1);
            Fertilizer urea = new Fertilizer("Urea", Guid.NewGuid(), Modified, Node, true, null, "",
                MaterialClassification.Dry, 7, nitrogen);
            MachineType tractor = new MachineType("Tractor", Guid.NewGuid(), Modified, Node, true, 2);
            Machine machine = new Machine("8R", Guid.NewGuid(), Modified, Node, true, "SN123", tractor);
            Task task = new Task("Spring", Guid.NewGuid(), Modified, Node, "", machine, null, true);
            setup.Clients.Add(client); setup.Farms.Add(farm); setup.Fields.Add(field);
            setup.FertilizerTypes.Add(nitrogen); setup.Fertilizers.Add(urea);
            setup.MachineTypes.Add(tractor); setup.Machines.Add(machine); setup.Tasks.Add(task);

            Setup read = RoundTrip(setup);

            // The lookup uses the Erid of the original object, so this also checks that
            // identifiers are kept.
            Field readField = read.FindField(field.Erid);
            Assert.Equal("North 40", readField.Name);
            Assert.Equal(40d, readField.Area.SourceValue);
            Assert.Equal("ac", readField.Area.SourceUnitOfMeasure.DomainID);
            // Assert.Same, not Equal: the field's Farm must be the very instance held in
            // read.Farms, not a second copy.
            Assert.Same(read.Farms[0], readField.Farm);
            Assert.Equal("Home farm", readField.Farm.Name);
            Assert.Same(read.Clients[0], readField.Farm.Client);
            Assert.Equal("Grower", read.Clients[0].Name);
            Fertilizer readUrea = (Fertilizer)read.FindProduct(urea.Erid);
            Assert.Equal("Urea", readUrea.Name);
            Assert.Equal(MaterialClassification.Dry, readUrea.MaterialClassification);
            Assert.Equal("Nitrogen", readUrea.FertilizerType.Name);
            Task readTask = read.FindTask(task.Erid);
            Assert.Equal("Spring", readTask.Name);
            Assert.Same(read.Machines[0], readTask.Machine);
            Assert.Equal("SN123", readTask.Machine.SerialNumber);
            Assert.Equal("Tractor", readTask.Machine.MachineType.Name);
        }

        [Fact]
        public void EridCacheFindsTheCropVarietyATaskSowsAndItsRate()
        {
            Setup setup = new Setup();
            Crop corn = new Crop(1, Modified, Node, "Corn", true, null, null, null, null, null, null);
            // The variety is reachable only through the crop's CropVarieties, not through its own
            // Setup collection.
            CropVariety hybrid = new CropVariety("P1234", Guid.NewGuid(), Modified, Node, true, 3, null, false, false, new DefaultLot(new SeedWeight()));
            corn.CropVarieties.Add(hybrid);
            DefinedRepresentation operationClass = (DefinedRepresentation)RepresentationManager.Instance.Representations["dtOperationClass"];
            Task task = new Task("Planting", Guid.NewGuid(), Modified, Node, true);
            Operation sowing = new Operation(1, new DefinedTypeValue(operationClass, operationClass.EnumerationMembers["dtiSeeding"]), hybrid);
            // Target rate of 30000 in the "seeds1ac-1" unit, read back below as 30000d.
            sowing.OperationalInfoCollection.Add(new OperationalInfo(new VariableNumber("vrSeedRateSeedsTarget",
                new BaseNumber(30000, UnitSystemManager.Instance.UnitOfMeasures["seeds1ac-1"]))));
            task.Operations.Add(sowing);
            setup.Crops.Add(corn); setup.Tasks.Add(task);

            Setup read = RoundTrip(setup);

            object cached;
            // ContainsReferenceData looks the variety up by Erid and type and hands the cached
            // object back through the out parameter.
            Assert.True(read.ContainsReferenceData(hybrid.Erid, out cached, typeof(CropVariety)));
            Assert.Equal("P1234", ((CropVariety)cached).Name);
            Operation readSowing = read.FindTask(task.Erid).Operations[0];
            // The operation's Product must be the same cached instance, showing that the
            // operation's product reference is resolved through that cache.
            Assert.Same(cached, readSowing.Product);
            // The rate is written as rep:VariableRepresentationValue and must be read back.
            Assert.Equal(30000d, ((VariableNumber)readSowing.OperationalInfoCollection[0].DataElement).SourceValue);
            Assert.Equal("Corn", read.FindCrop(1).Name);
        }

        [Fact]
        public void ImplementWithAutomationSettingsIsSavedAndReadBack()
        {
            Setup setup = new Setup();
            ImplementType planterType = new ImplementType("Planter", Guid.NewGuid(), Modified, Node, true, 3);
            Implement planter = new Implement("DB60", Guid.NewGuid(), Modified, Node, true, "P1", planterType);
            // Automation settings made without boundary sequences, as both constructors leave them.
            planter.ImplementDefinition = new ImplementDefinition(new ImplementAutomationSettings(), null);
            setup.ImplementTypes.Add(planterType); setup.Implements.Add(planter);

            Setup read = RoundTrip(setup);

            Assert.NotNull(read.Implements[0].ImplementDefinition.ImplementAutomationSettings);
        }

        [Fact]
        public void JobKeepsItsNonLogTimesAndPlannedDateThroughARoundTrip()
        {
            Setup setup = new Setup();
            MachineType tractor = new MachineType("Tractor", Guid.NewGuid(), Modified, Node, true, 2);
            Machine machine = new Machine("8R", Guid.NewGuid(), Modified, Node, true, "SN123", tractor);
            Job job = new Job("Spring job", Guid.NewGuid(), Modified, Node);
            job.JobTask = new JobTask("Planting", Guid.NewGuid(), Modified, Node, "", machine, null);
            job.PlannedDate = new DateTime(2020, 5, 10, 8, 30, 0);
            // A preparation time from Modified to 15 minutes later, with a duration of 900 seconds
            // (15 × 60).
            job.NonLogTimes.Add(new NonLogTime(Guid.NewGuid(), Modified, Node, TimeRecordType.Preparation, Guid.NewGuid(), Node,
                Modified, Modified.AddMinutes(15), new VariableNumber("vrDeltaTime", new BaseNumber(900, UnitSystemManager.Instance.UnitOfMeasures["sec"]))));
            setup.MachineTypes.Add(tractor); setup.Machines.Add(machine); setup.Jobs.Add(job);

            Setup read = RoundTrip(setup);

            Assert.Single(read.Jobs[0].NonLogTimes);
            Assert.Equal(900d, read.Jobs[0].NonLogTimes[0].Time.SourceValue);
            // The planned date is compared exactly, down to its minutes.
            Assert.Equal(new DateTime(2020, 5, 10, 8, 30, 0), read.Jobs[0].PlannedDate);
        }

        [Fact]
        public void UserDefinedTypeWhoseParentHasInstancesIsRead()
        {
            Setup setup = new Setup();
            UserDefinedType soil = new UserDefinedType("Soil", Guid.NewGuid(), Modified, Node, true, 1);
            soil.AddUserDefinedTypeInstance(new UserDefinedTypeInstance("Clay", Guid.NewGuid(), Modified, Node, true, 1));
            UserDefinedType subsoil = new UserDefinedType("Subsoil", Guid.NewGuid(), Modified, Node, true, 2);
            subsoil.Parent = soil;
            // Subsoil is added before its parent, so the parent is not the first type in the
            // collection.
            setup.UserDefinedTypes.Add(subsoil); setup.UserDefinedTypes.Add(soil);

            Setup read = RoundTrip(setup);

            UserDefinedType readSubsoil = null;
            // Found by name, since the test does not rely on the order of the read collection.
            foreach (UserDefinedType type in read.UserDefinedTypes)
                if (type.Name == "Subsoil") readSubsoil = type;
            Assert.Equal("Soil", readSubsoil.Parent.Name);
            // The parent must come back with its one instance, Clay.
            Assert.Single(readSubsoil.Parent.UserDefinedTypeInstances);
        }
    }
}
