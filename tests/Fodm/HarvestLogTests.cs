/*
 * Drives the yield FODD and the as-applied import the way the host does, on a card written for
 * each test. WriteSetup puts the operator, task, crop, variety and fertilizer on the card, and
 * Write from LogWriter adds one log. The FODD then lists the card's files into a foDeviceLoader,
 * and ReadFiles fills a foSummaryLoader whose summary and device properties are checked. The
 * failure tests list the log first, then change the card or the listed file before reading, and
 * expect ReadFiles to return false rather than throw.
 */
using System;
using System.Linq;
using System.Reflection;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using TorraNor.COM.FODM;
using TorraNor.FODDs.eicFOD;
using Xunit;
using static RallaRia.Tests.Fodm.CardWriter;
using static RallaRia.Tests.Fodm.LogWriter;

namespace RallaRia.Tests.Fodm
{
    public class HarvestLogTests
    {
        // Three rows north along a pass: Lat, Lon, Heading, Dist, Elev, then the meters' columns.
        static double[][] Rows(double a, double b)
        {
            // Latitude steps by 0.0001 per row, so row 2 sits at 41.0502, which AssertRegion
            // checks. The first meter column is a + i, so Rows(150, 0) gives 150, 151 and 152, and
            // the as-applied test expects 152 at site 2.
            return new[] { 0, 1, 2 }.Select(i => new[] { 41.05 + i * 0.0001, -93.05, 0, 1.5, 300, a + i, b }).ToArray();
        }

        /// <summary>
        /// The nitrogen type is added before the fertilizer that refers to it, and WriteSetup runs
        /// only after all items are in place. The returned variety Erid is what the harvest logs
        /// pass to Operation as their product.
        /// </summary>
        static Guid WriteSetup(CardWriter card, string crop)
        {
            card.Setup.Operators.Add(new Operator("Pat", Guid.NewGuid(), Modified, Node, true, "L-42"));
            card.Setup.Tasks.Add(new Task("Harvest", Modified, Node, true));
            Crop c = new Crop(1, Modified, Node, crop, true, null, null, null, null, Vn("vrCropWeightVolume", 72, "kg1hl-1"), Vn("vrStandardPayableMoisture", 15, "prcnt"));
            CropVariety variety = new CropVariety("V1", Guid.NewGuid(), Modified, Node, true, 3, null, false, false, new DefaultLot(new SeedWeight()));
            c.CropVarieties.Add(variety);
            card.Setup.Crops.Add(c);
            FertilizerType nitrogen = new FertilizerType("Nitrogen", Guid.NewGuid(), Modified, Node, 1);
            card.Setup.FertilizerTypes.Add(nitrogen);
            card.Setup.Fertilizers.Add(new Fertilizer("Urea", Guid.NewGuid(), Modified, Node, true, null, "", MaterialClassification.Dry, 7, nitrogen));
            card.WriteSetup();
            return variety.Erid;
        }

        // The host's part: the FODD by ProgID, its columns, the card's files, then the selected ones read.
        static foSummary Import(string context, CardWriter card, out foSummaryLoader loader)
        {
            // Created through COM by its ProgID, as the host creates it, not with new.
            eicYield yield = (eicYield)Microsoft.VisualBasic.Interaction.CreateObject("eicFOD.eicYield");
            // The tests pass "Cotton" for picker logs and the empty string for grain logs; the
            // machine each one expects (GS2Picker or GS2Combine) follows from it.
            yield.Context = context;
            foDeviceLoader device = new foDeviceLoader();
            // Called before ValidateFolder so the file columns, Crop among them, exist when files
            // are listed.
            Assert.True(yield.LoadDeviceProperties(device));
            Assert.NotNull(device.FilesProperties["Crop"]);
            Assert.True(yield.ValidateFolder(device, card.Card, null));
            // The card holds one log, so exactly one file must be listed; its Task and Field
            // properties come from the setup and the card's field.
            IfoFile file = Assert.Single(device.Device.Files);
            Assert.Equal("Harvest", file.Properties["Task"].Value);
            Assert.Equal("North 40", file.Properties["Field"].Value);
            loader = new foSummaryLoader();
            // Reads the listed files, all of which stay selected, into the fresh loader; the
            // summary is read back from that loader.
            Assert.True(yield.ReadFiles(loader, device.Device.Files, null));
            return (foSummary)loader.Summary;
        }

        /// <summary>A corn harvest log on the card, listed by the yield FODD in the context given.</summary>
        static eicYield ListHarvestLog(CardWriter card, string context, foDeviceLoader device)
        {
            // Only lists the log and does not read it, so a test can change the card or the listed
            // file between listing and reading. The caller keeps the device so that it can reach
            // the listed files afterwards.
            Guid variety = WriteSetup(card, "Corn");
            Write(card, "Harvest", Meter(1, "Yield", "vrYieldMass", "lb"), Operation("dtiHarvest", variety, 1),
                Navigation.Concat(new[] { "Yield", "Spare" }).ToArray(), Rows(4, 0));
            eicYield yield = (eicYield)Microsoft.VisualBasic.Interaction.CreateObject("eicFOD.eicYield");
            yield.Context = context;
            Assert.True(yield.ValidateFolder(device, card.Card, null));
            return yield;
        }

        static foRegion AssertRegion(foSummary summary, CardWriter card)
        {
            // Every log here yields one region named after the task. It lies on the card's field,
            // whose parent domain is the farm, and holds one site per written row.
            foRegion region = (foRegion)Assert.Single(summary.Regions);
            Assert.Equal("Harvest", region.Name);
            Assert.Equal(card.Field.Erid.ToString(), region.Domain.Key);
            Assert.Equal("Home farm", summary.Domains[((foDomain)region.Domain).ParentKey].Name);
            Assert.Equal(3, region.Sites.Count);
            Assert.Equal(41.0502, region.Sites[2].Y, 6);
            Assert.Equal(-93.05, region.Sites[2].X, 6);
            return region;
        }

        [Fact]
        public void CottonLogIsReadIntoARegionOfSites()
        {
            using (CardWriter card = new CardWriter())
            {
                Guid variety = WriteSetup(card, "Cotton");
                // The Turnout element on the yield meter is expected back as the TurnOut device
                // property, 38. Load 7 comes from the operation's Load element.
                Write(card, "Picker", Meter(1, "Yield", "vrYieldMass", "lb", "<l:Turnout value=\"38\" sourceUOM=\"prcnt\" variableRepresentation=\"vrTurnout\"/>"),
                    Operation("dtiHarvest", variety, 1), Navigation.Concat(new[] { "Yield", "Spare" }).ToArray(), Rows(4, 0));

                foSummaryLoader loader;
                foSummary summary = Import("Cotton", card, out loader);

                AssertRegion(summary, card);
                Assert.Equal("Cotton", ((foProduct)summary.Products["com1"]).Name);
                Assert.NotNull(summary.Machines["GS2Picker"]);
                Assert.Equal("38", loader.DeviceProperties["TurnOut"].Value);
                Assert.Equal("7", loader.DeviceProperties["Load"].Value);
            }
        }

        [Fact]
        public void CottonLogWithoutALoadIsReadUnderItsVariety()
        {
            using (CardWriter card = new CardWriter())
            {
                Guid variety = WriteSetup(card, "Cotton");
                Write(card, "Picker", Meter(1, "Yield", "vrYieldMass", "lb", "<l:Turnout value=\"38\" sourceUOM=\"prcnt\" variableRepresentation=\"vrTurnout\"/>"),
                    Operation("dtiHarvest", variety, 1).Replace("<l:Load loadNumber=\"7\"/>", ""),
                    Navigation.Concat(new[] { "Yield", "Spare" }).ToArray(), Rows(4, 0));

                foSummaryLoader loader;
                AssertRegion(Import("Cotton", card, out loader), card);
                Assert.Equal(loader.DeviceProperties["Variety"].Value, loader.DeviceProperties["Load"].Value);
            }
        }

        [Fact]
        public void GrainLogIsReadIntoARegionOfSites()
        {
            using (CardWriter card = new CardWriter())
            {
                Guid variety = WriteSetup(card, "Corn");
                // Two meters: yield and moisture, with moisture fixed at 18.5 in every row.
                Write(card, "CombineHarvest", Meter(1, "Yield", "vrYieldMass", "lb") + Meter(2, "Moisture", "vrHarvestMoisture", "prcnt"),
                    Operation("dtiHarvest", variety, 1, 2), Navigation.Concat(new[] { "Yield", "Moisture" }).ToArray(), Rows(4, 18.5));

                foSummaryLoader loader;
                foSummary summary = Import("", card, out loader);

                AssertRegion(summary, card);
                Assert.Equal("Corn", ((foProduct)summary.Products["com1"]).Name);
                Assert.NotNull(summary.Machines["GS2Combine"]);
                Assert.Equal("Grower", loader.DeviceProperties["Grower"].Value);
                Assert.Equal("102.00", loader.DeviceProperties["MoistureCalibration"].Value);
            }
        }

        [Fact]
        public void HarvestLogWhoseDataIsGoneFailsTheImport()
        {
            // Both the cotton and the grain readers are tried on the same case.
            foreach (string context in new[] { "Cotton", "" })
                using (CardWriter card = new CardWriter())
                {
                    foDeviceLoader device = new foDeviceLoader();
                    eicYield yield = ListHarvestLog(card, context, device);

                    // The card's log data goes away between listing and reading.
                    System.IO.File.Delete(System.IO.Path.Combine(card.Card, "RCD", "Harvest.fdd"));
                    // The missing data makes ReadFiles return false instead of throwing out of the
                    // test.
                    Assert.False(yield.ReadFiles(new foSummaryLoader(), device.Device.Files, null));
                }
        }

        [Fact]
        public void HarvestBlockThatThrowsFailsTheRead()
        {
            foreach (string context in new[] { "Cotton", "" })
                using (CardWriter card = new CardWriter())
                {
                    foDeviceLoader device = new foDeviceLoader();
                    eicYield yield = ListHarvestLog(card, context, device);
                    IfoFile file = Assert.Single(device.Device.Files);

                    // With IgnoreLoads gone the harvest block throws part way.
                    (file is RCDCottonFile ? ((RCDCottonFile)file).Parameters : ((RCDGrainFile)file).Parameters).Remove("IgnoreLoads");
                    // The throw inside the harvest block is expected to come back as a false
                    // result.
                    Assert.False(yield.ReadFiles(new foSummaryLoader(), device.Device.Files, null));
                }
        }

        [Fact]
        public void AsAppliedLogIsImported()
        {
            using (CardWriter card = new CardWriter())
            {
                WriteSetup(card, "Corn");
                Write(card, "Spreading", Meter(1, "Rate", "vrAppRateMassMeasured", "lb1ac-1"),
                    Operation("dtiFertilizing", card.Setup.Fertilizers[0].Erid, 1), Navigation.Concat(new[] { "Rate", "Spare" }).ToArray(), Rows(150, 0));

                // No FODD lists as-applied logs, so the host's calls are made on RCDAppImport itself.
                Type importType = typeof(eicYield).Assembly.GetType("TorraNor.FODDs.eicFOD.RCDAppImport");
                // The import type is found by name and its ValidateFolder is called by reflection,
                // since no ProgID is used to create it.
                object import = Activator.CreateInstance(importType);
                foDeviceLoader device = new foDeviceLoader();
                Assert.True((bool)importType.GetMethod("ValidateFolder").Invoke(import, new object[] { device, card.Card, null }));
                RCDAppFile file = (RCDAppFile)Assert.Single(device.Device.Files);
                foSummaryLoader loader = new foSummaryLoader();
                // The listed file is read directly, with no progress callback and 0 as the last
                // argument.
                Assert.True(file.Read(loader, null, 0));

                foSummary summary = (foSummary)loader.Summary;
                foRegion region = AssertRegion(summary, card);
                // Products are keyed by the fertilizer's Erid as a string, and the fertilizer
                // comes back typed as a fertilizer product.
                Assert.Equal(FODM_ProductTypes.PRODUCT_TYPE_FERTILIZER, summary.Products[card.Setup.Fertilizers[0].Erid.ToString()].ProductType);
                Assert.Equal(1, region.OperatorUses.Count);
                // Site 2 holds the third row, whose rate is 150 + 2.
                Assert.Equal(152, region.Sites[2].SensorValues.Values.Single());
            }
        }
    }
}
