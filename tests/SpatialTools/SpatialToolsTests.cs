/*
 * Exercises the spatial tools by building inputs by hand and checking what comes back. The inputs
 * are a latency wrapper fed row by row, shapefile, dBASE and projection files written byte by byte
 * and read through ShapeFile and DbaseFile, shape layers exported and re-imported with their data
 * planes, a polygon encoded as WKB, an RCD log stream parsed into blocks, and world files read and
 * rewritten. Each test that writes to disk first gets its own directory, so file names never
 * collide between tests. Units come from the UnitSystemManager singleton and defined types from
 * the RepresentationManager singleton.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.EIC.SpatialTools.Geometry;
using RallaRia.EIC.SpatialTools.GIS;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using Xunit;

namespace RallaRia.Tests.SpatialTools
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, so these tests never run in
    /// parallel with others in the RepresentationManager collection.
    /// </summary>
    [Collection("RepresentationManager")]
    public class SpatialToolsTests
    {
        /// <summary>
        /// Looks a unit up by its id in the UnitSystemManager catalogue shared by every test.
        /// </summary>
        private static UnitOfMeasure Uom(string id) { return UnitSystemManager.Instance.UnitOfMeasures[id]; }

        private static string TempDir()
        {
            // A fresh GUID in the name gives each call its own directory, so names such as
            // field.shp or names.dbf can repeat across tests and loop passes without clashing.
            string dir = Path.Combine(Path.GetTempPath(), "t012_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void HarvestLayerIsShiftedByLatencyAndStatusTransitionsAreTurnedOff()
        {
            // Both axes in metres; the harvest weight gets a 2000 ms delay, and the readback below
            // expects each point to carry the weight set two rows later.
            var wrapper = new SpatialLayerLatencyWrapper(Uom("m"), Uom("m"), null);
            var harvest = (WrapperSpatialValueNumber)wrapper.AddSpatialValue(Uom("lb"), Uom("lb"), null);
            // Time is in milliseconds and rows are 1000 ms apart, so 2000 ms spans two rows: the
            // point at x = 5 reads back 100 + 5 + 2 = 107.
            harvest.Delay = new VariableNumber(RepresentationInstanceList.vrLatency, Uom("ms"), 2000);
            var dt = (DefinedRepresentation)RepresentationManager.Instance.Representations["dtRecordingStatus"];
            ISpatialValueDefinedType status = wrapper.AddSpatialValueDefinedType(dt, null);
            Assert.NotNull(wrapper.CreateStatusTransitionFilter(status));
            // Recording is on from second 5 to second 14.
            for (int s = 0; s < 20; s++)
            {
                // X equals the second, which lets the readback loop recover the row index from the
                // point's X.
                wrapper.Time = s * 1000;
                wrapper.AddXY(s, 0);
                harvest.Value = new BaseNumber(100 + s, Uom("lb"));
                status.Value = new DefinedTypeValue(dt, s >= 5 && s < 15
                    ? DefinedTypeEnumerationInstanceList.dtiRecordingStatusOn : DefinedTypeEnumerationInstanceList.dtiRecordingStatusOff);
                wrapper.DataRowComplete();
            }
            // The readback starts only after CompleteQueuing, once all 20 rows have been fed.
            wrapper.CompleteQueuing();

            var on = new List<int>();
            wrapper.ResetShapeCursor();
            while (wrapper.MoveToNextShape())
            {
                int x = (int)((IPoint)wrapper.CurrentShape).X.SourceValue;
                // The last two points have no row 2 s later to take a weight from, so their weight
                // is not checked.
                if (x < 18)
                    Assert.Equal(100 + x + 2, harvest.Value.SourceValue);
                if (status.Value.EnumerationMember == DefinedTypeEnumerationInstanceList.dtiRecordingStatusOn)
                    on.Add(x);
            }
            // The shift drops no row: all 20 points come back.
            Assert.Equal(20, wrapper.ShapeCount);
            // The 2 s after turning on and the 2 s before turning off are set to off.
            Assert.Equal(new[] { 7, 8, 9, 10, 11, 12 }, on);
        }

        private static byte[] BigEndian(int value)
        {
            // On a little-endian machine, reversing BitConverter's bytes gives the big-endian
            // order the shapefile uses for its file code, lengths and record headers.
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>
        /// Writes the 100-byte main header shared by .shp and .shx: big-endian file code 9994, five
        /// unused integers, big-endian file length in 16-bit words, then little-endian version
        /// 1000, shape type 5 (polygon), the X/Y bounding box 0..1 and zero Z and M ranges.
        /// </summary>
        private static void ShapeHeader(BinaryWriter w, int fileWords)
        {
            w.Write(BigEndian(9994));
            w.Write(new byte[20]);
            w.Write(BigEndian(fileWords));
            w.Write(1000);
            w.Write(5);
            foreach (double d in new double[] { 0, 0, 1, 1, 0, 0, 0, 0 })
                w.Write(d);
        }

        [Fact]
        public void ShapefileWithDbaseAndProjectionIsReadBack()
        {
            string dir = TempDir();
            string shp = Path.Combine(dir, "field.shp");
            // Closed ring of five vertices: the first point repeats at the end.
            double[] ring = { 0, 0, 0, 1, 1, 1, 1, 0, 0, 0 };
            using (var w = new BinaryWriter(File.Create(shp)))
            {
                // File length in words: 100-byte header + 8-byte record header + 128-byte content
                // = 236 bytes = 118 words.
                ShapeHeader(w, (100 + 8 + 128) / 2);
                w.Write(BigEndian(1));
                // Content length 64 words = 128 bytes: shape type 4, bounding box 32, part and
                // point counts 8, one part index 4, five points 80.
                w.Write(BigEndian(64));
                w.Write(5);
                foreach (double d in new double[] { 0, 0, 1, 1 })
                    w.Write(d);
                // One part of five points, starting at point index 0.
                w.Write(1);
                w.Write(5);
                w.Write(0);
                foreach (double d in ring)
                    w.Write(d);
            }
            using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".shx"))))
            {
                // One index entry: offset 50 words = byte 100, where the record starts after the
                // header, with the same 64-word length.
                ShapeHeader(w, (100 + 8) / 2);
                w.Write(BigEndian(50));
                w.Write(BigEndian(64));
            }
            using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".dbf"))))
            {
                // dBASE III header: one record, header length 97 = 32-byte prefix + two 32-byte
                // field descriptors + the 0x0D terminator, record length 13 = 1 deletion flag + 8
                // + 4.
                w.Write(new byte[] { 3, 124, 1, 1 });
                w.Write(1);
                w.Write((short)97);
                w.Write((short)13);
                w.Write(new byte[20]);
                foreach (var field in new[] { Tuple.Create("CROP", 'C', 8), Tuple.Create("RATE", 'N', 4) })
                {
                    // Each 32-byte descriptor: zero-padded 11-byte name, type byte, 4 reserved
                    // bytes, field length, decimal count, 14 reserved bytes.
                    w.Write(Encoding.ASCII.GetBytes(field.Item1.PadRight(11, '\0')));
                    w.Write((byte)field.Item2);
                    w.Write(0);
                    w.Write((byte)field.Item3);
                    w.Write((byte)0);
                    w.Write(new byte[14]);
                }
                w.Write((byte)0x0D);
                // One record: a space as the not-deleted flag, CROP padded to 8 and RATE
                // right-aligned in 4.
                w.Write(Encoding.ASCII.GetBytes(" Corn      42"));
            }
            // WGS 84 geographic definition beside the shapefile, which the reader is expected to
            // expose as ProjectionFile.
            File.WriteAllText(Path.ChangeExtension(shp, ".prj"), "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]");

            var shapeFile = new ShapeFile(shp, true);
            GeometryObjects geometries = shapeFile.GetAllGeometries();
            shapeFile.Close();

            var polygon = Assert.IsType<MyPolygon>(Assert.Single(geometries));
            Assert.Equal(5, Assert.Single(polygon.Exteriors).Vertices.Count);
            // Text comes back without its padding, and the N field with no decimals comes back as
            // an integer.
            Assert.Equal("Corn", polygon.AttributeValues["CROP"]);
            Assert.Equal(42, polygon.AttributeValues["RATE"]);
            Assert.NotNull(shapeFile.ProjectionFile);
            // The polygon's coordinates 0..1 lie within longitude ±180 and latitude ±90.
            Assert.True(geometries.CheckCoordinateRange(-180, 180, -90, 90));
        }

        [Fact]
        public void DbaseNumbersWithDecimalsAreReadWhateverTheCulture()
        {
            string dbf = Path.Combine(TempDir(), "rates.dbf");
            using (var w = new BinaryWriter(File.Create(dbf)))
            {
                w.Write(new byte[] { 3, 124, 1, 1 });
                w.Write(1);
                // Same layout as above: header length 97, record length 13 = 1 flag + two
                // 6-character fields, each with 2 decimals.
                w.Write((short)97);
                w.Write((short)13);
                w.Write(new byte[20]);
                foreach (var field in new[] { Tuple.Create("RATE", 'N'), Tuple.Create("SEED", 'F') })
                {
                    w.Write(Encoding.ASCII.GetBytes(field.Item1.PadRight(11, '\0')));
                    w.Write((byte)field.Item2);
                    w.Write(0);
                    w.Write((byte)6);
                    w.Write((byte)2);
                    w.Write(new byte[14]);
                }
                w.Write((byte)0x0D);
                // Values use a point as decimal separator: flag, then "  12.5" and "  2.25".
                w.Write(Encoding.ASCII.GetBytes("   12.5  2.25"));
            }

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting treats the point as a group separator, so parsing with the thread
            // culture would not give 12.5; the test passes only if DbaseFile reads numbers
            // independently of culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var dbase = new DbaseFile(dbf);
                Dictionary<string, object> row = dbase.GetDataRow(0);
                dbase.Close();
                // N fields come back as double and F fields as float.
                Assert.Equal(12.5, row["RATE"]);
                Assert.Equal(2.25f, row["SEED"]);
            }
            finally
            {
                // Restoring the culture in finally keeps a failure here from leaking German
                // formatting into later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DbaseTextIsReadInTheCodePageOfItsLanguageId()
        {
            var read = new List<string>();
            // Each pass writes its own file that differs only in the language id byte; by the
            // order of the expected list, the first id should select code page 866 and the second
            // code page 865.
            foreach (byte languageId in new byte[] { 101, 102 })
            {
                string dbf = Path.Combine(TempDir(), "names.dbf");
                using (var w = new BinaryWriter(File.Create(dbf)))
                {
                    w.Write(new byte[] { 3, 124, 1, 1 });
                    w.Write(1);
                    // Header length 65 = 32 + one descriptor + terminator; record length 2 =
                    // deletion flag + one character.
                    w.Write((short)65);
                    w.Write((short)2);
                    // Seventeen zero bytes after the first 12 header bytes put the language id at
                    // offset 29; the two bytes after it complete the 32-byte prefix.
                    w.Write(new byte[17]);
                    w.Write(languageId);
                    w.Write(new byte[2]);
                    w.Write(Encoding.ASCII.GetBytes("NAME".PadRight(11, '\0')));
                    w.Write((byte)'C');
                    w.Write(0);
                    w.Write((byte)1);
                    w.Write((byte)0);
                    w.Write(new byte[14]);
                    w.Write((byte)0x0D);
                    // Record: space flag, then the single byte 0x80, whose character depends on
                    // the code page.
                    w.Write(new byte[] { 0x20, 0x80 });
                }
                var dbase = new DbaseFile(dbf);
                read.Add((string)dbase.GetDataRow(0)["NAME"]);
                dbase.Close();
            }
            // 0x80 is Cyrillic A in code page 866 and C with cedilla in code page 865.
            Assert.Equal(new[] { "\u0410", "\u00C7" }, read);
        }

        [Fact]
        public void CurvePointsBeforeAnyPartMarkerSurviveImportAndExport()
        {
            // ShapeWriter output: one shape holding one part of three points spaced 0.001 degrees
            // apart in longitude.
            string path = Path.Combine(TempDir(), "ABCurve1");
            var shapes = new ShapeWriter();
            shapes.Open(path, false, 1);
            shapes.WriteShape(1);
            shapes.WritePart(3);
            for (int i = 0; i < 3; i++)
                shapes.WritePoint(new SpatialPoint(-93 + i * 0.001, 42, 0));
            shapes.Close();

            ISpatialValueDouble slope = null;
            // The file is imported as a point layer and exported again with the multi-shape,
            // multi-part, multi-point method.
            ISpatialShapeLayer layer = RCDSpatialLayerImporter.ImportShapeLayer(path, null, SpatialShapeLayerType.Point, true, ref slope, true);
            string copy = Path.Combine(Path.GetDirectoryName(path), "ABCurve2");
            RCDSpatialLayerExporter.ExportShapeAsPoints(copy, layer, ref slope, null, LayerExportMethod.MultiShapeMultiPartMultiPoints, true);

            var reader = new ShapeReader();
            reader.Open(copy);
            // The copy keeps the grouping: one shape, one part, three points.
            Assert.Equal(1, reader.ShapeCount);
            Assert.True(reader.ReadShape());
            Assert.True(reader.ReadPart());
            Assert.Equal(3, reader.PointCount);
            reader.Close();
        }

        [Fact]
        public void ByteColumnGetsAByteDataPlaneAndIsStoredAndReadBack()
        {
            var points = new RallaRia.SpatialII.DefaultImplementation.DefPointShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            ISpatialValueByte zone = points.AddSpatialValueByte();
            ((IPointShape)points.NewShape()).SetXY(-93.05, 41.05);
            zone.Value = 7;
            string path = Path.Combine(TempDir(), "Zones.shp");
            ISpatialValueDouble slope = null;
            // The write plane is built from the zone value itself; the read side names the same
            // column through an explicit DataPlaneDefinitionByte.
            RCDSpatialLayerExporter.ExportShapeLayer(path, points, new[] { DataPlaneDefinition.CreateDataPlane(zone, "Zone") }, SpatialShapeLayerType.Point, false, ref slope);

            var read = new DataPlaneDefinitionByte("Zone");
            ISpatialShapeLayer layer = RCDSpatialLayerImporter.ImportShapeLayer(path, new DataPlaneDefinition[] { read }, SpatialShapeLayerType.Point, false, ref slope);
            layer.ResetShapeCursor();
            Assert.True(layer.MoveToNextShape());
            // Import fills read.SpatialValue, which follows the layer cursor: after the first move
            // it holds that shape's 7.
            Assert.Equal(7, ((ISpatialValueByte)read.SpatialValue).Value);
        }

        [Fact]
        public void InvalidValueInASixteenBitColumnReadsBackInvalid()
        {
            var points = new RallaRia.SpatialII.DefaultImplementation.DefPointShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            ISpatialValueInt32 signal = points.AddSpatialValueInt32();
            ((IPointShape)points.NewShape()).SetXY(-93.05, 41.05);
            // The first shape gets 255, and the second is marked invalid.
            signal.Value = 255;
            ((IPointShape)points.NewShape()).SetXY(-93.04, 41.05);
            signal.SetInvalid();
            string path = Path.Combine(TempDir(), "Signals.shp");
            ISpatialValueDouble slope = null;
            // An Int64 plane is written from an Int32 value; on import the same plane type yields
            // an Int32 spatial value, as the cast below shows.
            var write = new DataPlaneDefinitionInt64("Signal") { SpatialValue = signal };
            RCDSpatialLayerExporter.ExportShapeLayer(path, points, new DataPlaneDefinition[] { write }, SpatialShapeLayerType.Point, false, ref slope);

            var read = new DataPlaneDefinitionInt64("Signal");
            ISpatialShapeLayer layer = RCDSpatialLayerImporter.ImportShapeLayer(path, new DataPlaneDefinition[] { read }, SpatialShapeLayerType.Point, false, ref slope);
            var value = (ISpatialValueInt32)read.SpatialValue;
            layer.ResetShapeCursor();
            Assert.True(layer.MoveToNextShape());
            Assert.Equal(255, value.Value);
            Assert.True(layer.MoveToNextShape());
            // The invalid marker survives the round trip rather than reading back as a number.
            Assert.False(value.IsValid());
        }

        [Fact]
        public void PolygonIsWrittenAsWkb()
        {
            var exterior = new MyRing();
            foreach (var p in new[] { new MyPoint(0, 0), new MyPoint(0, 2), new MyPoint(2, 2), new MyPoint(0, 0) })
                exterior.Vertices.Add(p);
            var polygon = new MyPolygon();
            polygon.Exteriors.Add(exterior);

            byte[] wkb = new WKBFormat().WriteGeometryObject(polygon);

            // 1 byte-order flag + 4-byte type + 4-byte ring count + 4-byte point count + four
            // points of 16 bytes = 77 bytes.
            Assert.Equal(1 + 4 + 4 + 4 + 4 * 16, wkb.Length);
            // Byte order 1 is little-endian, which is why BitConverter can read the integers; type
            // 3 is Polygon in WKB.
            Assert.Equal(1, wkb[0]);
            Assert.Equal(3, BitConverter.ToInt32(wkb, 1));
            Assert.Equal(1, BitConverter.ToInt32(wkb, 5));
            Assert.Equal(4, BitConverter.ToInt32(wkb, 9));
            // Offset 13 skips the header, +16 the first point, +8 the second point's X, landing on
            // the Y of (0, 2).
            Assert.Equal(2.0, BitConverter.ToDouble(wkb, 13 + 16 + 8));
        }

        /// <summary>
        /// Length-prefixed ASCII text: a 16-bit count, then the bytes, as the log header and
        /// definition fields below use it.
        /// </summary>
        private static void Text(BinaryWriter w, string text)
        {
            w.Write((short)text.Length);
            w.Write(Encoding.ASCII.GetBytes(text));
        }

        [Fact]
        public void RcdLogBlockIsParsed()
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            // Header: ASCII, 157 bytes of signature, internal logging, version, session, task, field.
            w.Write((short)EncodingType.Ascii);
            w.Write((short)157);
            Text(w, Guid.NewGuid().ToString());
            w.Write(false);
            w.Write((short)1);
            w.Write((short)0);
            for (int i = 0; i < 3; i++)
                Text(w, Guid.NewGuid().ToString());
            // Definition: a Delta16 column and a Choice column.
            w.Write((short)LogBlockRowType.Definition);
            w.Write((short)1);
            w.Write((short)2);
            // Delta16 Lat column; with the settings that follow, the expected output is 12 for the
            // first row's 4 and 11 for the second row's -2.
            w.Write((short)LogBlockColType.Delta16);
            w.Write((short)0);
            Text(w, "Lat");
            w.Write(false);
            w.Write((short)0);
            w.Write(0.5);
            w.Write(100.0);
            w.Write(10.0);
            // Choice Status column labelled Off and On; the first row stores 1 and reads back On.
            w.Write((short)LogBlockColType.Choice);
            w.Write((short)0);
            Text(w, "Status");
            w.Write(true);
            w.Write((short)2);
            w.Write((short)9);
            Text(w, "Off");
            Text(w, "On");
            // Data rows: the second has Status null; Final row.
            foreach (var row in new[] { Tuple.Create((byte)0, (short)4), Tuple.Create((byte)2, (short)-2) })
            {
                w.Write((short)LogBlockRowType.Data);
                w.Write(false);
                // Only the first row writes a Status short; the second row's Status reads back as
                // an empty string.
                w.Write(new byte[] { row.Item1, 0, 0 });
                w.Write(row.Item2);
                if (row.Item1 == 0)
                    w.Write((short)1);
            }
            w.Write((short)LogBlockRowType.Final);

            // One block comes back, holding both data rows.
            LogBlockIterator blocks = new LogFileParser(stream.ToArray()).Parse(true);
            Assert.Equal(2, blocks.DataRowCount);
            Assert.True(blocks.MoveNext());
            LogBlock block = blocks.Current;
            Assert.Equal(new[] { "Off", "On" }, ((LogBlockChoiceDefCol)block.DefinitionRow["Status"]).Choices);
            var values = new List<string>();
            foreach (LogBlockDataRow row in block.DataRows)
                values.Add(row.GetDouble("Lat") + " " + row.GetString("Status"));
            // A null Status formats as nothing, leaving the trailing space after 11.
            Assert.Equal(new[] { "12 On", "11 " }, values);
            Assert.False(blocks.MoveNext());
            blocks.Close();

            // Each foreach walks all blocks again.
            blocks = new LogFileParser(stream.ToArray()).Parse(true);
            var counts = new List<int>();
            for (int pass = 0; pass < 2; pass++)
            {
                int count = 0;
                foreach (LogBlock each in blocks)
                    count++;
                counts.Add(count);
            }
            // Both passes count the single block, so one foreach does not leave the iterator
            // exhausted for the next.
            Assert.Equal(new[] { 1, 1 }, counts);
            blocks.Close();
        }

        [Fact]
        public void WorldFileIsReadAndRewrittenWithBackup()
        {
            string path = Path.Combine(TempDir(), "field.jgw");
            // Six world-file lines: X pixel size, two rotation terms, Y pixel size, then easting
            // and northing.
            File.WriteAllLines(path, new[] { "0.5", "0", "0", "-0.5", "500000.25", "4400000.75" });

            var worldFile = new WorldFile(path);
            Assert.Equal(-0.5, worldFile.YScale);
            worldFile.Easting = 500010.5;
            // With true, the previous contents also remain in field_bak.jgw, which is checked
            // below.
            worldFile.ReWriteFile(true);

            Assert.Equal(500010.5, new WorldFile(path).Easting);
            // Index 4 is the easting; the backup still holds the value from before the change.
            Assert.Equal("500000.25", File.ReadAllLines(Path.Combine(Path.GetDirectoryName(path), "field_bak.jgw"))[4]);
        }

        [Fact]
        public void WorldFileWithUpwardRowsIsRefused()
        {
            string path = Path.Combine(TempDir(), "bad.tfw");
            // Unlike the file above, the Y scale here is positive; the constructor refuses the
            // file with a plain Exception.
            File.WriteAllLines(path, new[] { "1", "0", "0", "1", "0", "0" });

            Exception error = Assert.Throws<Exception>(() => new WorldFile(path));
            Assert.Equal("The world file is not valid.", error.Message);
        }
    }
}
