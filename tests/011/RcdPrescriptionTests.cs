using System;
using System.Collections.Generic;
using System.IO;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
using RallaRia.EIC.ModelsImpl.Factories;
using RallaRia.EquipmentInterface.SpatialCatalog;
using RallaRia.Tests.GSx;
using Xunit;
using PrescriptionType = RallaRia.EIC.Models.RCD.Enums.PrescriptionType;

namespace RallaRia.Tests.RcdStreams
{
    public class RcdPrescriptionTests
    {
        [Fact]
        public void TwoConvertedShapefilesAreFoundOnTheCardAndReadBackThrough023()
        {
            string card = Path.Combine(Path.GetTempPath(), "rx011_" + Guid.NewGuid().ToString("N"));
            string rcd = Path.Combine(card, "RCD");
            Directory.CreateDirectory(rcd);
            GSxTests.WriteShapefile(card, "north40", 120.5, 150, 180.5);
            GSxTests.WriteShapefile(card, "south80", 90);
            IRxConverter converter = GS2ModelFactory.Create(rcd, Guid.NewGuid()).CreateRxConverter();
            converter.Convert(card, new[] { "north40.shp", "south80.shp" }, PrescriptionType.ApplicationByMass, "RATE", 5, 10, "kg1ha-1");

            // The card model lists both; each catalog names its prescription and gives its rates.
            var rates = new SortedDictionary<string, string>();
            var folders = new Dictionary<string, string>();
            foreach (SpatialCatalog3 stream in GS2ModelFactory.Create(rcd, Guid.NewGuid()).CreateCardModel().FieldExportStreams)
            {
                FieldExportXpathUtil catalog = stream.GetXpathUtil();
                foreach (KeyValuePair<string, string> layer in catalog.PrescriptionLayers)
                {
                    rates.Add(layer.Value, string.Join(";", new SortedSet<string>(catalog.GetPrescriptionRates(layer.Key).Values)));
                    folders.Add(layer.Value, Path.GetDirectoryName(stream.FilePath));
                }
            }
            Assert.Equal(new[] { "north40", "south80" }, rates.Keys);
            Assert.Equal("120.5 kg/ha;150 kg/ha;180.5 kg/ha", rates["north40"]);
            Assert.Equal("90 kg/ha", rates["south80"]);

            // 023 reads north40 from its field folder, named by the GUID its catalog refers to.
            Guid field = new Guid(Path.GetFileName(folders["north40"]));
            var read = new FieldExportCatalog(field);
            Assert.Equal(1, read.Fill(card));
            Assert.Equal(field, read.FieldRef);
            PrescriptionLayer rx = read.PrescriptionLayers[0];
            Assert.Equal("north40", rx.Name);
            rx.Fill(folders["north40"]);
            Assert.InRange(rx.PrescriptionRasterLayer.Extent.North.SourceValue, 42.001, 42.002);
            Assert.Equal(180.5, rx.PrescriptionDataValue.MaximumRate.SourceValue, 6);
        }
    }
}
