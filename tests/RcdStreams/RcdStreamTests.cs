/*
 * Exercises the RCD card stream classes against temporary card directories. The tests cover setup
 * export and import with schema validation, display converters, per‑field spatial catalogs, log
 * files parsed from hand‑written XML, boundary attributes, licence restrictions, the card model's
 * field search and product mix references. Most tests make a card with NewCard, build streams with
 * the ModelUtil import and export stream creators and the shared Host Guid, and delete the card
 * recursively in a finally block. Round trips always export through one stream instance and import
 * through a fresh instance on the same path, so what is asserted comes from the file on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
using RallaRia.EIC.ModelsImpl.Factories;
using RallaRia.EIC.ModelsImpl.Licensing;
using Xunit;

namespace RallaRia.Tests.RcdStreams
{
    using SpatialCatalog = RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.SpatialCatalog;

    public class RcdStreamTests
    {
        /// <summary>
        /// All eight flags false; the licence test shows catalogs built with this value accept the
        /// writes that the restricted set refuses.
        /// </summary>
        private static readonly LicensedFeatures Open = new LicensedFeatures(false, false, false, false, false, false, false, false);
        private static readonly Guid Host = Guid.NewGuid();

        /// <summary>
        /// A unique directory per call stands in for a card; each caller deletes it with
        /// Directory.Delete(..., true).
        /// </summary>
        private static string NewCard()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rcd_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The setup file always sits at the card root as setup.fds; the display argument is what
        /// the converter test varies.
        /// </summary>
        private static SetupFile NewSetupFile(string card, LicensedFeatures features, DisplayInfo display)
        {
            return new SetupFile(Host, card, Path.Combine(card, "setup.fds"), ModelUtil.CreateImportStream,
                ModelUtil.CreateExportStream, features, display);
        }

        /// <summary>
        /// Builds one client, one farm and one field linked in that order, and returns the field
        /// through out so tests can compare IDs. The field's comment "wet corner" is the value the
        /// converter test expects to be dropped for the older display.
        /// </summary>
        private static SetupType NewSetup(LicensedFeatures features, out IField field)
        {
            SetupType setup = new SetupType(features, DisplayInfo.Current_GS3_2630);
            IClient client = new ParticipantType(Guid.NewGuid(), Host, features) { Name = "Client" };
            IFarm farm = new SetupTypeFarm(Guid.NewGuid(), Host, features) { Name = "Farm", Client = client };
            field = new SetupTypeField(Guid.NewGuid(), Host, features) { Name = "Field", Farm = farm, Comment = "wet corner" };
            setup.Clients = new List<IClient> { client };
            setup.Farms = new List<IFarm> { farm };
            setup.Fields = new List<IField> { field };
            return setup;
        }

        [Fact]
        public void SetupFile_ExportedAndImportedBack_IsEqual_AndAFileOffTheSchemaIsRefused()
        {
            string card = NewCard();
            try
            {
                IField field;
                SetupFile written = NewSetupFile(card, Open, DisplayInfo.Current_GS3_2630);
                written.Setup = NewSetup(Open, out field);
                // Writes setup.fds; a second SetupFile on the same card then reads it with Import.
                written.Export();

                SetupFile read = NewSetupFile(card, Open, DisplayInfo.Current_GS3_2630);
                read.Import(false, true);
                IField back = read.Setup.Fields[0];
                Assert.Equal(field.ID, back.ID);
                Assert.Equal("Field", back.Name);
                Assert.Equal("Farm", back.Farm.Name);
                Assert.Equal("Client", read.Setup.Farms[0].Client.Name);

                string path = Path.Combine(card, "setup.fds");
                // The exported file must pass SetupXpathUtil's check before the file is
                // overwritten with invalid content below.
                Assert.True(new SetupXpathUtil(File.ReadAllText(path)).IsValid);
                // Root element and namespace are right, but the Unknown child is not, so Import
                // must throw ValidationException.
                File.WriteAllText(path, "<SetupFile xmlns=\"urn:schemas-rallaria-com:RCD:Setup\"><Unknown/></SetupFile>");
                Assert.Throws<ValidationException>(() => NewSetupFile(card, Open, DisplayInfo.Current_GS3_2630).Import(false, true));
                // A SpatialCatalog root in its own namespace is also refused when read as a setup
                // file.
                File.WriteAllText(path, "<SpatialCatalog xmlns=\"urn:schemas-rallaria-com:RCD:SpatialCatalog\"/>");
                Assert.Throws<ValidationException>(() => NewSetupFile(card, Open, DisplayInfo.Current_GS3_2630).Import(false, true));
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void SetupConverter_ToThePreviousDisplay_DropsWhatItCannotRead()
        {
            IField field;
            NewSetup(Open, out field);
            IList<IField> fields = new List<IField> { field };

            // The GS3_2630 converter keeps the comment, as the next assert shows.
            SetupConverter.GetConverter(DisplayInfo.Current_GS3_2630).Set(fields);
            Assert.Equal("wet corner", ((FieldType)field)._Comment);
            // Converting the same list for GS2_2600 sets _Comment to null, changing the field
            // object in place.
            SetupConverter.GetConverter(DisplayInfo.Current_GS2_2600).Set(fields);
            Assert.Null(((FieldType)field)._Comment);

            string card = NewCard();
            try
            {
                // Exporting with the GS2_2600 display must leave the comment text out of the
                // written file.
                SetupFile file = NewSetupFile(card, Open, DisplayInfo.Current_GS2_2600);
                file.Setup = NewSetup(Open, out field);
                file.Export();
                Assert.DoesNotContain("wet corner", File.ReadAllText(Path.Combine(card, "setup.fds")));
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void FieldCatalogs_StoredAndFilledBack_KeepTheirField()
        {
            string card = NewCard();
            try
            {
                IField field;
                SetupType setup = NewSetup(Open, out field);
                // Field‑specific catalogs are placed in a directory named by the field ID under
                // the card.
                string dir = Path.Combine(card, field.ID.ToString());
                Func<string, string> at = name => Path.Combine(dir, name);
                FileStreamCreator open = ModelUtil.CreateImportStream;
                ExportFileStreamCreator create = ModelUtil.CreateExportStream;

                SpatialCatalog2 abCurves = new SpatialCatalog2(Host, card, at("ABCurves.SpatialCatalog"), open, create, Open) { Setup = setup, Field = field };
                SpatialCatalog4 flags = new SpatialCatalog4(Host, card, at("Flags.SpatialCatalog"), open, create, Open) { Setup = setup, Field = field };
                SpatialCatalog5 water = new SpatialCatalog5(Host, card, at("WaterManagement.SpatialCatalog"), open, create, Open) { Setup = setup, Field = field };
                SpatialCatalog7 importExport = new SpatialCatalog7(Host, card, at("ImportExport.SpatialCatalog"), open, create, Open) { Setup = setup, Field = field };
                // The export‑only catalog is given only the field ID, not the Setup and field
                // objects.
                SpatialCatalog3 exportOnly = new SpatialCatalog3(Host, card, at("ExportOnly.SpatialCatalog"), open, create, Open) { FieldID = field.ID };
                // These two catalogs sit at the card root and are not tied to a field.
                SpatialCatalog6 global = new SpatialCatalog6(Host, card, Path.Combine(card, "Global.SpatialCatalog"), open, create, Open);
                SpatialCatalog globalCurves = new SpatialCatalog(Host, card, Path.Combine(card, "ABCurves.SpatialCatalog"), open, create, Open);
                // Every catalog is written before any is read back.
                foreach (TargetStream stream in new TargetStream[] { abCurves, exportOnly, flags, water, importExport, global, globalCurves })
                {
                    stream.Export();
                }

                // Imports a fresh catalog and asks it, through ISearchableByFieldEntity, whether
                // it holds the field; the cast throws if a catalog type does not implement that
                // interface.
                Func<TargetStream, bool> hasField = stream =>
                {
                    stream.Import(false, true);
                    return ((ISearchableByFieldEntity<IField>)stream).HasInstance(field.ID);
                };
                Assert.True(hasField(new SpatialCatalog2(Host, card, abCurves.FilePath, open, create, Open)));
                // The export‑only file is read with FieldExportXpathUtil instead of Import, and
                // its FieldID string must parse to the field's Guid.
                string exported = new FieldExportXpathUtil(File.ReadAllText(exportOnly.FilePath)).FieldID;
                Assert.Equal(field.ID, new Guid(exported));
                Assert.True(hasField(new SpatialCatalog4(Host, card, flags.FilePath, open, create, Open)));
                Assert.True(hasField(new SpatialCatalog5(Host, card, water.FilePath, open, create, Open)));
                Assert.True(hasField(new SpatialCatalog7(Host, card, importExport.FilePath, open, create, Open)));
                SpatialCatalog6 globalBack = new SpatialCatalog6(Host, card, global.FilePath, open, create, Open);
                globalBack.Import(false, true);
                // The global catalog was exported with no circle tracks, so the read list is
                // empty.
                Assert.Empty(globalBack.CircleTracks);
                SpatialCatalog curvesBack = new SpatialCatalog(Host, card, globalCurves.FilePath, open, create, Open);
                curvesBack.Import(false, true);
                // Only the schema version is checked for the root ABCurves catalog.
                Assert.NotNull(curvesBack.FileSchemaVersion);
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void LogFile_ReadFromAnFdl_GivesItsBlocksAndOperations()
        {
            string card = NewCard();
            try
            {
                Guid fieldId = Guid.NewGuid(), loadId = Guid.NewGuid();
                // The load file is named by the load ID with an .fdr extension, next to the log.
                RCDLoadFile load = new RCDLoadFile(Host, card, Path.Combine(card, loadId + ".fdr"),
                    ModelUtil.CreateImportStream, ModelUtil.CreateExportStream, Open);
                // Number 7 is what the log's first operation must resolve to below.
                load.Load = new RecordedOperationTypeLoad { ID = loadId, Number = 7 };
                load.Export();
                string fdl = Path.Combine(card, "log1.fdl");
                // Hand‑written log: the header references fieldId, and one block holds two
                // operations. Only operation 1 references the load.
                File.WriteAllText(fdl,
                    "<rcdlog:RCDLogFile xmlns:rcdlog=\"urn:schemas-rallaria-com:RCD:LogFile\" xmlns:rcdsetup=\"urn:schemas-rallaria-com:RCD:Setup\">" +
                    "<rcdlog:RCDLogHeader><rcdlog:FieldRef eridRef=\"" + fieldId + "\"/></rcdlog:RCDLogHeader>" +
                    "<rcdlog:RCDLogBlock><rcdlog:ConfigBlock><rcdlog:Setup/><rcdlog:EquipmentConfiguration/>" +
                    "<rcdlog:LogTaskRegion taskRegionId=\"" + Guid.NewGuid() + "\" timeStamp=\"2020-05-01T10:00:00Z\" cropYear=\"2020\">" +
                    "<rcdlog:Operation id=\"1\"><rcdlog:LoadIdentityRef idRef=\"" + loadId + "\"/></rcdlog:Operation><rcdlog:Operation id=\"2\"/></rcdlog:LogTaskRegion>" +
                    "</rcdlog:ConfigBlock></rcdlog:RCDLogBlock></rcdlog:RCDLogFile>");

                RCDLogFile log = new RCDLogFile(Host, card, fdl, ModelUtil.CreateImportStream, ModelUtil.CreateExportStream, Open);
                log.Import(false, true);

                Assert.Single(log.LogBlocks);
                IList<ILogOperation> operations = log.LogBlocks[0].ConfigBlock.TaskRegion.LogOperations;
                Assert.Equal(new[] { 1, 2 }, new[] { operations[0].ID, operations[1].ID });
                // The log is found by the field referenced in its header.
                Assert.True(log.HasInstance(fieldId));
                // Operation 1's load is resolved from the .fdr written above, so its Number is 7.
                Assert.Equal(7, operations[0].Load.Number);
                // Assert.Single: the exported .fdr is the only load resolution file found.
                Assert.Equal(load.FilePath, Assert.Single(log.LoadResolutionFiles).FullName);
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void LogFile_WithABlockWithoutEquipmentConfiguration_IsReadAndFindsNoMeter()
        {
            string card = NewCard();
            try
            {
                string fdl = Path.Combine(card, "log1.fdl");
                // Same shape as the previous log but with no EquipmentConfiguration element in the
                // config block.
                File.WriteAllText(fdl,
                    "<rcdlog:RCDLogFile xmlns:rcdlog=\"urn:schemas-rallaria-com:RCD:LogFile\" xmlns:rcdsetup=\"urn:schemas-rallaria-com:RCD:Setup\">" +
                    "<rcdlog:RCDLogHeader><rcdlog:FieldRef eridRef=\"" + Guid.NewGuid() + "\"/></rcdlog:RCDLogHeader>" +
                    "<rcdlog:RCDLogBlock><rcdlog:ConfigBlock><rcdlog:Setup/>" +
                    "<rcdlog:LogTaskRegion taskRegionId=\"" + Guid.NewGuid() + "\" timeStamp=\"2020-05-01T10:00:00Z\" cropYear=\"2020\">" +
                    "<rcdlog:Operation id=\"1\"/></rcdlog:LogTaskRegion>" +
                    "</rcdlog:ConfigBlock></rcdlog:RCDLogBlock></rcdlog:RCDLogFile>");

                RCDLogFile log = new RCDLogFile(Host, card, fdl, ModelUtil.CreateImportStream, ModelUtil.CreateExportStream, Open);
                log.Import(false, true);

                ILogConfigurationBlock block = Assert.Single(log.LogBlocks).ConfigBlock;
                // Without an equipment configuration, the navigation reference and the meter,
                // section and connector lookups below all return null instead of throwing.
                Assert.Null(block.ActiveNavigationReference);
                Assert.Null(block.GetMeter(1));
                Assert.Null(block.GetSection(1));
                Assert.Null(block.GetConnector(Guid.NewGuid()));
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void Boundary_TakesAnInteriorAttributeWithoutAName()
        {
            string card = NewCard();
            try
            {
                GS2ModelFactory factory = GS2ModelFactory.Create(card, Host);
                // A minimum bounding rectangle is given to the exterior boundary, with the four
                // values in the order CreateMBR takes them.
                IBoundary boundary = factory.CreateBoundary(RallaRia.EIC.Models.RCD.Enums.BoundaryType.Exterior, Guid.NewGuid(), factory.CreateMBR(42.01, 42, -93, -93.01));
                // The attribute is created with ID 3 and the flag false, and no name is given.
                boundary.InteriorBoundaryAttributes = new List<IBoundaryAttribute> { factory.CreateBoundaryAttribute(3, false) };

                IBoundaryAttribute attribute = Assert.Single(boundary.InteriorBoundaryAttributes);
                Assert.Equal(3, attribute.ID);
                // The missing name comes back as null, not as an empty string.
                Assert.Null(attribute.Name);
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void Catalogs_RefuseWhatTheLicenceRestricts_AndTakeItWhenOpen()
        {
            string card = NewCard();
            try
            {
                // Same eight flags as Open except the third and fifth, which are true here.
                LicensedFeatures restricted = new LicensedFeatures(false, false, true, false, true, false, false, false);
                // Each call builds a new catalog, so the restricted and open cases do not share
                // state.
                Func<LicensedFeatures, SpatialCatalog> curves = f => new SpatialCatalog(Host, card,
                    Path.Combine(card, "ABCurves.SpatialCatalog"), ModelUtil.CreateImportStream, ModelUtil.CreateExportStream, f);
                Func<LicensedFeatures, SpatialCatalog5> water = f => new SpatialCatalog5(Host, card,
                    Path.Combine(card, "WaterManagement.SpatialCatalog"), ModelUtil.CreateImportStream, ModelUtil.CreateExportStream, f);

                // Setting ABCurves under the restricted licence throws
                // LicenseFeatureRestrictedException; setting BestFitLevee on the water catalog
                // does the same.
                Assert.Throws<LicenseFeatureRestrictedException>(() => curves(restricted).ABCurves = new List<IABCurve>());
                Assert.Throws<LicenseFeatureRestrictedException>(() => water(restricted).BestFitLevee = null);
                // The same assignments pass with Open; the test fails if they throw.
                curves(Open).ABCurves = new List<IABCurve>();
                water(Open).BestFitLevee = null;
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void CardModel_FindsATransportLogByTheFieldOfItsTicket_AndNotByAnother()
        {
            string card = NewCard();
            try
            {
                IField field;
                SetupType setup = NewSetup(Open, out field);
                // The transport log is placed under Machine/<new Guid> in the card.
                string machine = Path.Combine(card, "Machine", Guid.NewGuid().ToString());
                Directory.CreateDirectory(machine);
                TransportLogFile log = new TransportLogFile(Host, card, Path.Combine(machine, "log1.bpt"),
                    ModelUtil.CreateImportStream, ModelUtil.CreateExportStream, Open);
                // The ticket's location is a user‑defined location whose choice is FieldRef,
                // pointing at the field by its ID string.
                var location = new TransportTicketTypeLocationUserDefinedLocation { _ItemElementName = ItemChoiceType1.FieldRef,
                    _Item = new EntityReplicationRefType { eridRef = field.ID.ToString() } };
                log._RCDTransportLogBlock = new[] { new RCDTransportLogFileRCDTransportLogBlock { _ConfigBlock =
                    new RCDTransportLogFileRCDTransportLogBlockConfigBlock { _Setup = setup,
                        _Ticket = new TransportTicketType { _Location = new TransportTicketTypeLocation { _Item = location } } } } };
                // The log is exported before the card model is created, so the model reads it from
                // disk.
                log.Export();

                RcdCardModel model = GS2ModelFactory.Create(card, Host).CreateCardModel();
                // Exactly one transport log stream is found for the field, and it is the file
                // exported above.
                Assert.Equal(log.FilePath, ((TransportLogFile)Assert.Single(model.FindByFieldID(field.ID), s => s is ITransportLogStream)).FilePath);
                // A random field ID finds no transport log, so the match comes from the ticket's
                // field reference.
                Assert.DoesNotContain(model.FindByFieldID(Guid.NewGuid()), s => s is ITransportLogStream);
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void ProductMixUseKeepsTheTemplateItWasGivenThroughSaveAndReload()
        {
            var mix = new ProductMixType(Guid.NewGuid(), Host, Open);
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ProductMixUseType));
            var text = new StringWriter();
            // XmlSerializer writes the use with its Template set to a mix object.
            serializer.Serialize(text, new ProductMixUseType { Template = mix });
            var read = (ProductMixUseType)serializer.Deserialize(new StringReader(text.ToString()));
            // After reading back, the template is present only as productMixTemplateRef, the mix
            // ID as a string, which must parse to the original ID.
            Assert.Equal(mix.ID, new Guid(read.productMixTemplateRef));
        }
    }
}
