/*
 * Round-trips setup, global and field import/export streams through the factory on a fresh
 * temporary card. Each test writes with one factory and reads back with a second factory made over
 * the same RCD folder with a new GUID, so what is checked comes from disk. The last test first
 * rewrites the exported catalog into the older default-namespace form. The card folder, the parent
 * of RCD, is deleted in finally whether or not the assertions pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Factories;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using Xunit;

namespace RallaRia.Tests.RcdStreams
{
    using SpatialCatalog7 = RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.SpatialCatalog7;

    public class RcdSetupImportTests
    {
        private static string NewRcdFolder()
        {
            // Returns the RCD folder inside a uniquely named card folder; tests delete its parent
            // to remove the whole card.
            string rcd = Path.Combine(Path.GetTempPath(), "rcd_" + Guid.NewGuid().ToString("N"), "RCD");
            Directory.CreateDirectory(rcd);
            return rcd;
        }

        /// <summary>
        /// Builds a single client, farm and field chain and lists each in the setup, handing back
        /// the field so callers can attach it to streams or compare IDs.
        /// </summary>
        private static ISetup NewSetup(GS2ModelFactory factory, out IField field)
        {
            ISetup setup = factory.CreateSetup();
            IClient client = factory.CreateClient("Client");
            IFarm farm = factory.CreateFarm("Farm", client);
            field = factory.CreateField("Field", farm, null);
            setup.Clients = new List<IClient> { client };
            setup.Farms = new List<IFarm> { farm };
            setup.Fields = new List<IField> { field };
            return setup;
        }

        [Fact]
        public void SetupWithATaskAndItsOperation_ExportsImportsAndValidates()
        {
            string rcd = NewRcdFolder();
            try
            {
                GS2ModelFactory factory = GS2ModelFactory.Create(rcd, Guid.NewGuid());
                IField field;
                ISetup setup = NewSetup(factory, out field);
                ITask task = factory.CreateTask("Spring");
                task.Operations = new List<IOperation> { factory.CreateOperation(1, 1, OperationType.Tillage) };
                setup.Tasks = new List<ITask> { task };
                factory.CreateSetupStream(setup).Export();

                // The setup stream is reached through the card model, so the file must be where
                // the card model looks for it.
                ISetupStream read = GS2ModelFactory.Create(rcd, Guid.NewGuid()).CreateCardModel().SetupStream;
                read.Import(false, true);
                ICollection<string> errors;
                // Validate reports its problems in errors, which become the failure message.
                Assert.True(read.Validate(out errors), string.Join("; ", errors));
                // The task's ID, not just its content, survives the round trip.
                Assert.Equal(task.ID, read.Setup.Tasks[0].ID);
                Assert.Equal(OperationType.Tillage, Assert.Single(read.Setup.Tasks[0].Operations).Type);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(rcd), true);
            }
        }

        [Fact]
        public void TramLinesOfGlobalGuidanceLines_AreSavedAndReadBack()
        {
            string rcd = NewRcdFolder();
            try
            {
                GS2ModelFactory factory = GS2ModelFactory.Create(rcd, Guid.NewGuid());
                Func<string, UnitOfMeasure> uom = id => UnitSystemManager.Instance.UnitOfMeasures[id];
                // Wraps the enumeration member "dtiNonRallaRia2" of the named defined
                // representation as the save-method value that both guidance lines need.
                Func<string, DefinedTypeValue> saved = id =>
                {
                    DefinedRepresentation save = (DefinedRepresentation)RepresentationManager.Instance.Representations[id];
                    return new DefinedTypeValue(save, save.EnumerationMembers["dtiNonRallaRia2"]);
                };
                // Both points lie at latitude 42.0, so the line runs due east, matching the 90
                // arcdeg heading.
                IABLine line = factory.CreateABLine("AB", factory.CreateAPoint(-93.1, 42.0), factory.CreateBPoint(-93.0, 42.0), saved("dtABLineSaveMethod"),
                    new VariableNumber("vrABLineHeading", uom("arcdeg"), 90), new VariableNumber("vrEastShiftComponent", uom("m"), 0), new VariableNumber("vrNorthShiftComponent", uom("m"), 0));
                ICircleTrack circle = factory.CreateCircleTrack("Pivot", new RallaRia.Spatial.Point(-93.05, 42.01), saved("dtCircleSaveMethod"),
                    new VariableNumber("vrRadiusOffset", uom("m"), 0), new VariableNumber("vrRadialHeading", uom("arcdeg"), 0), new VariableNumber("vrRadialShift", uom("m"), 0));
                // Only the tram spacing, the second argument, is checked after reading: 36 for the
                // AB line and 24 for the pivot.
                line.TramLineAttribute = factory.CreateTramLineAttribute(2, 36);
                circle.TramLineAttribute = factory.CreateTramLineAttribute(1, 24);
                IGlobalStream written = factory.CreateGlobalStream();
                written.ABLines = new List<IABLine> { line };
                written.CircleTracks = new List<ICircleTrack> { circle };
                written.Export();

                IGlobalStream read = GS2ModelFactory.Create(rcd, Guid.NewGuid()).CreateGlobalStream();
                read.Import(false, true);
                Assert.Equal(36, Assert.Single(read.ABLines).TramLineAttribute.TramSpacing);
                Assert.Equal(24, Assert.Single(read.CircleTracks).TramLineAttribute.TramSpacing);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(rcd), true);
            }
        }

        [Fact]
        public void OlderImportExportCatalog_InTheDefaultNamespace_ImportsConverted()
        {
            string rcd = NewRcdFolder();
            try
            {
                GS2ModelFactory factory = GS2ModelFactory.Create(rcd, Guid.NewGuid());
                IField field;
                ISetup setup = NewSetup(factory, out field);
                // The cast needs the concrete SpatialCatalog7 to set Setup and Field directly; it
                // throws if the factory returns another type.
                SpatialCatalog7 written = (SpatialCatalog7)factory.CreateFieldImportExportStream(field);
                written.Setup = setup;
                written.Field = field;
                DefinedRepresentation save = (DefinedRepresentation)RepresentationManager.Instance.Representations["dtABLineSaveMethod"];
                Func<string, UnitOfMeasure> uom = id => UnitSystemManager.Instance.UnitOfMeasures[id];
                written.ABLines = new List<IABLine> { factory.CreateABLine("AB", factory.CreateAPoint(-93.1, 42.0), factory.CreateBPoint(-93.0, 42.0),
                    new DefinedTypeValue(save, save.EnumerationMembers["dtiNonRallaRia2"]), new VariableNumber("vrABLineHeading", uom("arcdeg"), 90),
                    new VariableNumber("vrEastShiftComponent", uom("m"), 0), new VariableNumber("vrNorthShiftComponent", uom("m"), 0)) };
                written.Export();
                // The older version: the catalog's namespace is the default one, so every element
                // written without a prefix is in it.
                string path = written.FilePath;
                // Turns, for example, <rcdscfldie:SpatialCatalog xmlns:rcdscfldie="..."> into
                // <SpatialCatalog xmlns="...">, and the closing tag likewise, without touching the
                // catalog's content.
                File.WriteAllText(path, File.ReadAllText(path).Replace("rcdscfldie:SpatialCatalog", "SpatialCatalog").Replace("xmlns:rcdscfldie=", "xmlns="));

                // Opened through the factory for the same field, so the converted file is found at
                // the path the export used.
                IFieldImportExportStream read = GS2ModelFactory.Create(rcd, Guid.NewGuid()).CreateFieldImportExportStream(field);
                read.Import(false, true);
                Assert.Equal(field.ID, read.Field.ID);
                Assert.Equal("AB", Assert.Single(read.ABLines).Name);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(rcd), true);
            }
        }
    }
}
