/*
 * Checks the GSx card formats from both sides. On import, files are built with WriteGsx: a
 * signature, newline-separated keyword lines, a 0x80 byte and Int16 deltas. Each stream (GSD log,
 * GSY yield, GSB boundary, guidance) reads its file from a fresh temporary card folder, and the
 * tests inspect the client, farm, field, season, crop, task and region tree it produces. On
 * export, a GSxExportModelRoot is filled with objects from NewField and NewPrescription. A stream
 * then writes the setup, prescription or variety locator files and their indexes under the client
 * folder, and the tests read the bytes back. WriteShapefile supplies the polygon input for the
 * prescription converter test.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.RCD;
using PrescriptionType = RallaRia.EIC.Models.RCD.Enums.PrescriptionType;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSP;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSS;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.Guidance;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.VarietyLocator;
using RallaRia.EIC.ModelsImpl.Factories;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.SaveToCard;
using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using Xunit;

namespace RallaRia.Tests.GSx
{
    public class GSxTests
    {
        /// <summary>
        /// Feature set passed to every GSx stream created in these tests.
        /// </summary>
        static readonly LicensedFeatures Open = new LicensedFeatures(false, false, false, false, false, false, false, false);

        /// <summary>
        /// A new uniquely named temporary folder for each test, so no card files carry over between
        /// tests.
        /// </summary>
        static string NewCard()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rr011gsx_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A GSx data file of client 10, farm 3, field 7: keyword lines, the delimiter, Int16 deltas.</summary>
        static string WriteGsx(string folder, string name, string keywords, params short[] deltas)
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, name);
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                // Client 10, farm 3 and field 7 match the ids that NewField and the setup data
                // use.
                new Signature { KeyCode = 781, ClientId = 10, FarmId = 3, FieldId = 7 }.WriteSignature(writer);
                // Keyword lines are given with | in place of newlines so a whole header fits on
                // one line of test code.
                writer.Write(Encoding.ASCII.GetBytes(keywords.Replace("|", "\n")));
                writer.Write((byte)0x80);
                foreach (short delta in deltas)
                    writer.Write(delta);
            }
            return file;
        }

        /// <summary>
        /// Builds client 10, farm 3 and field 7 and links each child into its parent's collection,
        /// so the export code can walk down from the client.
        /// </summary>
        static Field NewField()
        {
            var client = new Client(10, "Smith", "Smith");
            var farm = new Farm(client, 3, "North", "North");
            client.FarmCollection.Add(farm);
            var field = new Field(farm, 7, "Back 40", "Back 40");
            farm.FieldCollection.Add(field);
            return field;
        }

        /// <summary>
        /// A value in arc degrees for the given representation domain, used for prescription and
        /// locator extents.
        /// </summary>
        static VariableNumber Deg(string domain, double value)
        {
            return new VariableNumber(domain, UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], value);
        }

        static string Ascii(string file)
        {
            return Encoding.ASCII.GetString(File.ReadAllBytes(file));
        }

        [Fact]
        public void LogAndYieldFilesAreReadIntoTheImportModel()
        {
            string card = NewCard();
            var names = new SetupData();
            // Setup data naming client 10, farm 3 and field 7 is written to the card first, so the
            // imported model can carry the names read back below.
            names.Open(new SetupDataContext(card, card));
            names.SetupFileType = SetupFileType.ClientsDescription;
            names.AddDescription(new DescriptionInfo(10, "Smith"));
            names.AddClientInfo(new ClientInfo(10, "\\"));
            names.ClientId = 10;
            names.SetupFileType = SetupFileType.FarmDescription;
            names.AddDescription(new DescriptionInfo(3, "North"));
            names.AddSecondaryDescription(new DescriptionInfo(3, 7, "Back 40"));
            names.Close();
            string data = Path.Combine(card, "pfdata");

            // Nine deltas make the three shapes asserted for the log region.
            string gsd = WriteGsx(data, "a.gsd", "Farm 3|Field 7|Lat 41.5|Lon -93.25|Rate 1 10 0|RateID 1 1 0 0 0|",
                0, 0, 10, 100, 100, 20, 100, 100, -5);
            // The opener callback is how the stream reads the file; here it opens it straight from
            // disk.
            var log = new GSDStream(Guid.NewGuid(), card, gsd, p => File.OpenRead(p), null, Open);
            log.Import();
            var field = log.Model.Client[0].Farm[0].Field[0];
            Assert.Equal("Smith", log.Model.Client[0].Name);
            Assert.Equal("Back 40", field.Name);
            var region = Assert.Single(field.ProcSeason[0].Crop[0].Task[0].TaskRegion);
            var rate = Assert.Single(Assert.Single(region.Operation).SectionRate);
            Assert.Equal(3, region.SpatialLayer.ShapeCount);
            Assert.Equal(2.5, rate.LogRate.SourceValue, 6);

            // Eight deltas make two shapes in the yield region, which holds two operations.
            string gsy = WriteGsx(data, "b.gsy", "Farm 3|Field 7|Crop 2|Lat 41.5|Lon -93.25|Flow 10|Moisture 15|",
                0, 0, 0, 0, 100, 100, 500, -100);
            var yield = new GSYStream(Guid.NewGuid(), card, gsy, p => File.OpenRead(p), null, Open);
            yield.Import();
            var crop = yield.Model.Client[0].Farm[0].Field[0].ProcSeason[0].Crop[0];
            Assert.Equal(2, crop.CropId);
            region = Assert.Single(crop.Task[0].TaskRegion);
            Assert.Equal(2, region.Operation.Count);
            Assert.Equal(2, region.SpatialLayer.ShapeCount);
        }

        [Fact]
        public void YieldFileWithTheStatusFilterSetToZeroTakesTheFixedDelays()
        {
            // Each pair is the setting value and the delay both filters are expected to hold: with
            // 0 the configured delays of 4 give way to 2000, with 1 they are kept.
            foreach (var use in new[] { Tuple.Create("0", 2000), Tuple.Create("1", 4) })
            {
                // A fresh card for each case, so the second import does not see the first one's
                // files.
                string card = NewCard();
                string gsy = WriteGsx(Path.Combine(card, "pfdata"), "b.gsy", "Farm 3|Field 7|Crop 2|Lat 41.5|Lon -93.25|Flow 10|Moisture 15|",
                    0, 0, 0, 0, 100, 100, 500, -100);
                var yield = new GSYStream(Guid.NewGuid(), card, gsy, p => File.OpenRead(p), null, Open);
                yield.ProviderProperties = new NameValueCollection { { "UseStatusTransitionFilter", use.Item1 }, { "StatusOnTransitionDelay", "4" }, { "StatusOffTransitionDelay", "4" } };
                yield.Import();
                var layer = Assert.Single(yield.Model.Client[0].Farm[0].Field[0].ProcSeason[0].Crop[0].Task[0].TaskRegion).SpatialLayer;
                // The filters are held in the layer's private _filters list, so they are reached
                // by reflection and only the StatusTransitionFilter entries are kept.
                var filters = ((ArrayList)layer.GetType().GetField("_filters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(layer)).OfType<StatusTransitionFilter>().ToList();
                Assert.NotEmpty(filters);
                Assert.All(filters, f => Assert.Equal(new[] { use.Item2, use.Item2 }, new[] { f.OnTransitionDelay, f.OffTransitionDelay }));
            }
        }

        [Fact]
        public void LogFileNamesItsProductAndReadsADateAfterTwoBlanks()
        {
            string card = NewCard();
            string gsd = WriteGsx(Path.Combine(card, "pfdata"), "a.gsd",
                "Date  20240131|Farm 3|Field 7|Lat 41.5|Lon -93.25|Rate 1 10 0|RateID 1 1 0 0 0|Assign Product 5 Corn Seed|Product 1 5|",
                0, 0, 10, 100, 100, 20);
            var log = new GSDStream(Guid.NewGuid(), card, gsd, p => File.OpenRead(p), null, Open);
            log.Import();
            var season = log.Model.Client[0].Farm[0].Field[0].ProcSeason[0];
            Assert.Equal(new DateTime(2024, 1, 31), season.Date);
            var operation = Assert.Single(Assert.Single(season.Crop[0].Task[0].TaskRegion).Operation);
            Assert.Equal(5, operation.Product.ProductId);
            Assert.Equal("Corn Seed", operation.Product.ProductName);
        }

        [Fact]
        public void LoadDataWithANewNumberAfterPointsKeepsThosePointsWithTheirLoad()
        {
            string card = NewCard();
            // The first data block, under LoadData 1, has six deltas, making two shapes.
            string gsd = WriteGsx(Path.Combine(card, "pfdata"), "a.gsd",
                "Farm 3|Field 7|Lat 41.5|Lon -93.25|Rate 1 10 0|RateID 1 1 0 0 0|LoadData 1|Sequence 2|",
                0, 0, 10, 100, 100, 20);
            // Appending more keyword text, a second 0x80 byte and three more deltas starts load 2
            // after points have already been read.
            using (var writer = new BinaryWriter(File.Open(gsd, FileMode.Append)))
            {
                writer.Write(Encoding.ASCII.GetBytes("LoadData 2\n"));
                writer.Write((byte)0x80);
                foreach (short delta in new short[] { 100, 100, -5 })
                    writer.Write(delta);
            }
            var log = new GSDStream(Guid.NewGuid(), card, gsd, p => File.OpenRead(p), null, Open);
            log.Import();
            var regions = log.Model.Client[0].Farm[0].Field[0].ProcSeason[0].Crop[0].Task[0].TaskRegion;
            Assert.Equal(2, regions.Count);
            Assert.Equal(new[] { 1, 2 }, regions.Select(r => r.Load.LoadNumber));
            // Load 1 keeps its two shapes and load 2 gets the one shape written after it.
            Assert.Equal(new long[] { 2, 1 }, regions.Select(r => r.SpatialLayer.ShapeCount));
        }

        [Fact]
        public void GssSetupIsWrittenFromTheExportModel()
        {
            string card = NewCard();
            var model = new GSxExportModelRoot();
            Field field = NewField();
            field.FieldArea = new VariableNumber("vrReportedFieldArea", UnitSystemManager.Instance.UnitOfMeasures["ha"], 12.5);
            model.ClientCollection.Add(field.Farm.Client);

            // The stream is given no opener or second argument since it only writes.
            var stream = new GSSStream(Guid.NewGuid(), card, Path.Combine(card, "pfsetup", "setup3_0.gss"), null, null, Open);
            stream.Model = model;
            stream.Export();

            ClientEntity found = new SetupDataLocator(card).LocateClient(10);
            Assert.Equal("Smith", found.Name);
            Assert.Equal("Back 40", found.GetFarm(3).GetField(7).Name);
            // The setup file lands under the client folder, not at the path handed to the stream.
            string setup = File.ReadAllText(Path.Combine(card, "CL00000A", "pfsetup", "setup3_0.gss"));
            // Setup lines are tab-separated; this one holds farm 3, field 7 and the 12.5 ha area.
            Assert.Contains("FieldArea\t3\t7\t12.5", setup);
            Assert.Contains("Description\t1060\tUndefined Flag 6", setup);
        }

        [Fact]
        public void ExportModelClientsCopyIntoAnObjectList()
        {
            var model = new GSxExportModelRoot();
            Client client = NewField().Farm.Client;
            model.ClientCollection.Add(client);
            // ArrayList copies the collection's items, and the copy must hold the same client
            // object, not a clone.
            Assert.Same(client, Assert.Single(new System.Collections.ArrayList(model.ClientCollection).ToArray()));
        }

        /// <summary>A one-block prescription of 150 (default 100) of product 12 on the field.</summary>
        static Prescription NewPrescription(Field field, string name)
        {
            // One 1 by 1 block over a 0.001 degree square, with default rate 100 and a single
            // block rate of 150 for product 12.
            var rx = new Prescription(field, (VariableRepresentation)RepresentationManager.Instance.Representations["vrAppRateMassTarget"]);
            rx.Name = name;
            rx.Product = new Fertilizer(new FertilizerType(4, "Urea", "Urea"), 12, "Urea 46", "Urea 46");
            rx.MinLatitude = Deg("vrLatitude", 41.5);
            rx.MaxLatitude = Deg("vrLatitude", 41.501);
            rx.MinLongitude = Deg("vrLongitude", -93.25);
            rx.MaxLongitude = Deg("vrLongitude", -93.249);
            rx.HorizontalBlockCount = 1;
            rx.VerticalBlockCount = 1;
            rx.DefaultRate = new VariableNumber("vrAppRateMassTarget", rx.SourceUnitOfMeasure, 100);
            rx.AddRate(new VariableNumber("vrAppRateMassTarget", rx.SourceUnitOfMeasure, 150));
            return rx;
        }

        [Fact]
        public void PrescriptionAndVarietyLocatorAreWrittenWithTheirIndexes()
        {
            string card = NewCard();
            Field field = NewField();
            var model = new GSxExportModelRoot();
            model.PrescriptionCollection.Add(NewPrescription(field, "Spring N"));
            new GSPStream(Guid.NewGuid(), card, Path.Combine(card, "rx.gsp"), null, null, Open) { Model = model }.Export();

            // Prescription files and their index are written under the client folder at pfrx,
            // whatever path the stream was given.
            string rxFolder = Path.Combine(card, "CL00000a", "pfrx");
            string written = Ascii(Path.Combine(rxFolder, "00000001.gsp"));
            Assert.Contains("Farm 3" + Environment.NewLine + "Field 7", written);
            Assert.Contains("RxName Spring N", written);
            Assert.Contains("MaxLat 41.501000", written);
            // The file ends one byte after the line holding the last rate, followed by 100 bytes
            // for the one block.
            Assert.Equal(written.IndexOf("Rate 150.000") + ("Rate 150.000" + Environment.NewLine).Length + 1 + 100, written.Length);
            // The index entry carries product 12, then the file name, then the prescription name.
            Assert.Contains(" 12 00000001.gsp Spring N", Ascii(Path.Combine(rxFolder, "rx5_0.gsx")));

            var crop = new Crop(2, "Corn", "Corn");
            var locator = new RallaRia.EIC.Models.GSx.Export.VarietyLocator(field, crop, 2024);
            locator.MinLatitude = Deg("vrLatitude", 41.5);
            locator.MaxLatitude = Deg("vrLatitude", 41.501);
            locator.MinLongitude = Deg("vrLongitude", -93.25);
            locator.MaxLongitude = Deg("vrLongitude", -93.249);
            // Two horizontal blocks by one vertical block, so the block data below takes 200
            // bytes.
            locator.HorizontalBlockCount = 2;
            locator.VerticalBlockCount = 1;
            locator.AddVariety(5);
            model.VarietyLocatorCollection.Add(locator);
            new VarietyLocatorStream(Guid.NewGuid(), card, Path.Combine(card, "v.vpx"), null, null, Open) { Model = model }.Export();

            string vpxFolder = Path.Combine(card, "CL00000a", "pfvpx");
            written = Ascii(Path.Combine(vpxFolder, "00000001.vpx"));
            Assert.Contains("Crop 2" + Environment.NewLine + "Season 2024", written);
            Assert.Contains("HBlocks 2", written);
            Assert.Equal(written.IndexOf("Variety 5") + ("Variety 5" + Environment.NewLine).Length + 1 + 200, written.Length);
            // The first 32 characters of the index come before its entries; the first entry gives
            // farm 3, field 7, crop 2, season 2024 and the file name.
            Assert.StartsWith("3 7 2 2024 00000001.vpx", Ascii(Path.Combine(vpxFolder, "vpx1_0.gsx")).Substring(32));
        }

        [Fact]
        public void PrescriptionsExportedAgainKeepTheirFilesAndWholeNamesInTheIndex()
        {
            string card = NewCard();
            Field spring = NewField();
            var fall = new Field(spring.Farm, 8, "Front 80", "Front 80");
            spring.Farm.FieldCollection.Add(fall);
            var model = new GSxExportModelRoot();
            model.PrescriptionCollection.Add(NewPrescription(spring, "Spring N"));
            model.PrescriptionCollection.Add(NewPrescription(fall, "Fall P"));
            // Exporting the same two prescriptions twice must reuse the numbered files rather than
            // add new ones.
            for (int i = 0; i < 2; i++)
                new GSPStream(Guid.NewGuid(), card, Path.Combine(card, "rx.gsp"), null, null, Open) { Model = model }.Export();

            string rxFolder = Path.Combine(card, "CL00000a", "pfrx");
            Assert.Equal(new[] { "00000001.gsp", "00000002.gsp" }, Array.ConvertAll(Directory.GetFiles(rxFolder, "*.gsp"), Path.GetFileName).OrderBy(f => f));
            // Skips the 32 characters before the entries and splits the rest into one entry per
            // line.
            string[] index = Ascii(Path.Combine(rxFolder, "rx5_0.gsx")).Substring(32).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, index.Length);
            // Names with a space, such as Spring N, are kept whole at the end of each entry.
            Assert.EndsWith("00000001.gsp Spring N", index[0]);
            Assert.EndsWith("00000002.gsp Fall P", index[1]);
        }

        [Fact]
        public void OldIndexIsRebuiltFromThePrescriptionFilesItNames()
        {
            string card = NewCard();
            Prescription rx = NewPrescription(NewField(), "SpringN");
            rx.Product = new CropVariety(new Crop(2, "Corn", "Corn"), 5, "P1197", "P1197");
            var model = new GSxExportModelRoot();
            model.PrescriptionCollection.Add(rx);
            // The product is a crop variety, so the rebuilt index must carry that product type and
            // its id 5.
            new GSPStream(Guid.NewGuid(), card, Path.Combine(card, "rx.gsp"), null, null, Open) { Model = model }.Export();

            string rxFolder = Path.Combine(card, "CL00000a", "pfrx");
            // Only an old-style rx3_0.gsx index is left, written with the other signature form and
            // an entry holding just farm, field, file and name.
            File.Delete(Path.Combine(rxFolder, "rx5_0.gsx"));
            using (var writer = new BinaryWriter(File.Create(Path.Combine(rxFolder, "rx3_0.gsx"))))
            {
                new Signature(false).WriteSignature(writer);
                writer.Write(Encoding.ASCII.GetBytes("3 7 00000001.gsp SpringN" + Environment.NewLine));
            }
            var index = new GSPWriter.IndexFile(10, card, RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSP.CardFormat.JDCompliant);
            // Opening the index rebuilds it from the prescription file the old entry names, and
            // deletes the old index file.
            index.Open();
            // Found only if the rebuilt entry has the application, product type and product id.
            Assert.Equal(Path.Combine(rxFolder, "00000001.gsp"), index.LookupPrescriptionFileName(rx));
            Assert.False(File.Exists(Path.Combine(rxFolder, "rx3_0.gsx")));
        }

        /// <summary>
        /// Shapefile file and record headers store integers big-endian; reversing BitConverter's
        /// bytes gives that order on a little-endian host.
        /// </summary>
        static byte[] BigEndian(int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>A polygon shapefile (degrees) of one small square a rate, each with its dBase value RATE.</summary>
        internal static void WriteShapefile(string dir, string name, params double[] rates)
        {
            string shp = Path.Combine(dir, name + ".shp");
            int n = rates.Length;
            // Writes the 100-byte header shared by .shp and .shx: file code 9994, 20 unused bytes,
            // the length in 16-bit words, version 1000 and shape type 5 (polygon), then the x/y
            // bounds and zero Z and M ranges.
            Action<BinaryWriter, int> header = (w, words) =>
            {
                w.Write(BigEndian(9994)); w.Write(new byte[20]); w.Write(BigEndian(words)); w.Write(1000); w.Write(5);
                foreach (double d in new[] { -93.5, 42.0, -93.5 + 0.001 * n, 42.001, 0, 0, 0, 0 }) w.Write(d);
            };
            using (var shape = new BinaryWriter(File.Create(shp)))
            using (var index = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".shx"))))
            using (var dbf = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".dbf"))))
            {
                // File length in words: 50 for the header plus 68 for each record, which is a
                // 4-word record header and 64 words of polygon content.
                header(shape, 50 + 68 * n);
                // The index has the 50-word header plus 4 words per record: the record's offset
                // and its content length.
                header(index, 50 + 4 * n);
                // dBase header: record count, a 65-byte header (32 bytes plus one 32-byte field
                // descriptor plus the 0x0D terminator) and 9-byte records (a deletion flag plus
                // the field).
                dbf.Write(new byte[] { 3, 124, 1, 1 }); dbf.Write(n); dbf.Write((short)65); dbf.Write((short)9); dbf.Write(new byte[20]);
                // One numeric field RATE, 8 characters wide with 1 decimal.
                dbf.Write(Encoding.ASCII.GetBytes("RATE".PadRight(11, '\0'))); dbf.Write((byte)'N'); dbf.Write(0); dbf.Write((byte)8); dbf.Write((byte)1); dbf.Write(new byte[14]);
                dbf.Write((byte)0x0D);
                for (int i = 0; i < n; i++)
                {
                    // Square i spans 0.001 degrees in x starting at -93.5 + 0.001 * i, so the
                    // squares sit side by side within the header bounds.
                    double x0 = -93.5 + 0.001 * i, x1 = x0 + 0.001, y0 = 42.0, y1 = 42.001;
                    // Record i starts after the header and i earlier records of 68 words each.
                    index.Write(BigEndian(50 + 68 * i)); index.Write(BigEndian(64));
                    shape.Write(BigEndian(i + 1)); shape.Write(BigEndian(64)); shape.Write(5);
                    foreach (double d in new[] { x0, y0, x1, y1 }) shape.Write(d);
                    // One part of five points starting at point 0; the ring closes on its first
                    // point and runs clockwise, the order shapefiles use for an outer ring.
                    shape.Write(1); shape.Write(5); shape.Write(0);
                    foreach (double d in new[] { x0, y0, x0, y1, x1, y1, x1, y0, x0, y0 }) shape.Write(d);
                    // Padding to 9 characters puts a leading blank that serves as the record's
                    // deletion flag, followed by the 8-character value.
                    dbf.Write(Encoding.ASCII.GetBytes(rates[i].ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(9)));
                }
                // 0x1A marks the end of the dBase file.
                dbf.Write((byte)0x1A);
            }
        }

        [Fact]
        public void ShapefileIsConvertedToAPrescriptionLayerAndTooManyRatesAreRefused()
        {
            string card = NewCard();
            string rcd = Path.Combine(card, "RCD");
            Directory.CreateDirectory(rcd);
            IRxConverter converter = GS2ModelFactory.Create(rcd, Guid.NewGuid()).CreateRxConverter();
            WriteShapefile(card, "two", 120.5, 80);

            // The legend holds one key per distinct RATE value.
            IRxInfo info = converter.GetRxInfo(card, "two.shp", PrescriptionType.ApplicationByMass, "RATE", 5, 10, "kg1ha-1");
            Assert.Equal(new[] { 80.0, 120.5 }, new System.Collections.Generic.SortedSet<double>(info.Legend.Keys));
            converter.Convert(card, "two.shp", PrescriptionType.ApplicationByMass, "RATE", 5, 10, "kg1ha-1");
            // A global Rx: its catalog and its raster share a field folder.
            string folder = Assert.Single(Directory.GetDirectories(rcd));
            Assert.Contains("120.5", File.ReadAllText(Path.Combine(folder, "ExportOnly.SpatialCatalog")));
            Assert.True(File.Exists(Path.Combine(folder, "two.fdShape")) && File.Exists(Path.Combine(folder, "two.fdData")));

            // 255 distinct rates, more than the converter accepts.
            var rates = new double[255];
            for (int i = 0; i < rates.Length; i++)
                rates[i] = i;
            WriteShapefile(card, "many", rates);
            Assert.Throws<ArgumentOutOfRangeException>(() => converter.Convert(card, "many.shp", PrescriptionType.ApplicationByMass, "RATE", 5, 10, "kg1ha-1"));
            // The refused conversion leaves no second folder behind.
            Assert.Single(Directory.GetDirectories(rcd));
        }

        [Fact]
        public void GuidanceLinesAreReadFromAbLinesFile()
        {
            string card = NewCard();
            string file = Path.Combine(card, "ABLINES.DAT");
            var text = new StringBuilder();
            // Each line is fixed-width and comma-separated: the line number in 12 characters, then
            // four 24-character fields, ended by CRLF.
            text.AppendFormat("{0,12},{1,24},{2,24},{3,24},{4,24}\r\n", 4, "41.5", "-93.25", "12", "-3");
            text.AppendFormat("{0,12},{1,24},{2,24},{3,24},{4,24}\r\n", 5, "0", "0", "0", "0");
            File.WriteAllText(file, text.ToString(), Encoding.ASCII);

            var stream = new GuidanceStream(Guid.NewGuid(), card, file, p => File.OpenRead(p), null, Open);
            stream.Import();

            var line = Assert.Single(stream.Model.ABLine);
            Assert.Equal(4, line.ABLineNumber);
            Assert.Equal(-93.25, line.PointA.Longitude, 9);
            Assert.Equal(-3, line.EastDistance.SourceValue, 9);
        }

        [Fact]
        public void BoundaryIsReadFromGsbFile()
        {
            string card = NewCard();
            // Six deltas make the one boundary shape of the field.
            string file = WriteGsx(card, "b.gsb", "Farm 3|Field 7|Lat 41.5|Lon -93.25|", 0, 0, 1000, 0, 0, 1000);

            var stream = new GSBStream(Guid.NewGuid(), card, file, p => File.OpenRead(p), null, Open);
            stream.Import();

            var farm = stream.Model.Client[0].Farm[0];
            // The farm read from the file carries its number 3 as its tag.
            Assert.Equal(3, farm.Tag);
            var feature = Assert.Single(farm.Field[0].ProcSeason[0].FieldFeatures);
            Assert.Equal(1, feature.SpatialLayer.ShapeCount);
        }

        [Fact]
        public void GssSetupWritesAVarietyLotCutToTheLegacyNameLength()
        {
            string card = NewCard();
            var model = new GSxExportModelRoot();
            Field field = NewField();
            field.FieldArea = new VariableNumber("vrReportedFieldArea", UnitSystemManager.Instance.UnitOfMeasures["ha"], 12.5);
            model.ClientCollection.Add(field.Farm.Client);
            var crop = new Crop(2, "Corn", "Corn");
            var variety = new CropVariety(crop, 5, "P1197", "P1197");
            // The lot name is 23 characters long; the setup line keeps its first 19, ending at
            // north, then a newline.
            variety.VarietyLotCollection.Add(new VarietyLot(variety, "Lot 2024-0815 north bin"));
            crop.CropVarietyCollection.Add(variety);
            model.CropCollection.Add(crop);

            new GSSStream(Guid.NewGuid(), card, Path.Combine(card, "pfsetup", "setup3_0.gss"), null, null, Open) { Model = model }.Export();

            string setup = File.ReadAllText(Path.Combine(card, "CL00000A", "pfsetup", "setup3_0.gss"));
            Assert.Contains("VarietyLot\t2\t5\tLot 2024-0815 north" + Environment.NewLine, setup);
        }

        [Fact]
        public void RateThatFailsToConvertFailsAgainOnTheNextRead()
        {
            var rate = new SolutionRateDry();
            // A fresh SolutionRateDry throws on reading Rate, and the later read of TargetUnit on
            // the same object throws as well instead of returning a value.
            Assert.ThrowsAny<Exception>(() => rate.Rate);
            Assert.ThrowsAny<Exception>(() => rate.TargetUnit);
        }
    }
}
