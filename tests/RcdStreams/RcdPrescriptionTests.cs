/*
 * Converts shapefiles on a temporary card into prescriptions and reads the results back, first as
 * catalogs through the card model and the 023 reader, then as a colour bitmap of one multi-part
 * polygon. The second test writes its shapefile, index and attribute table byte by byte so the
 * part layout is exact. It uses BigEndian for the fields the shapefile format keeps big-endian.
 */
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
            // "RATE" names the attribute column that holds the rates. The unit "kg1ha-1" comes
            // back as "kg/ha" in the rate strings checked below.
            converter.Convert(card, new[] { "north40.shp", "south80.shp" }, PrescriptionType.ApplicationByMass, "RATE", 5, 10, "kg1ha-1");

            // The card model lists both; each catalog names its prescription and gives its rates.
            var rates = new SortedDictionary<string, string>();
            var folders = new Dictionary<string, string>();
            // A second factory over the same RCD folder, so the catalogs are found by reading the
            // card and not through the converter's factory.
            foreach (SpatialCatalog3 stream in GS2ModelFactory.Create(rcd, Guid.NewGuid()).CreateCardModel().FieldExportStreams)
            {
                FieldExportXpathUtil catalog = stream.GetXpathUtil();
                foreach (KeyValuePair<string, string> layer in catalog.PrescriptionLayers)
                {
                    // The rates go through a SortedSet, so duplicate rates collapse and the joined
                    // string has a fixed order. Add on either dictionary throws if two catalogs
                    // name the same prescription.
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

        [Fact]
        public void EveryPartOfAMultiPartFieldIsDrawnInThePrescriptionBitmap()
        {
            string card = Path.Combine(Path.GetTempPath(), "rx011_" + Guid.NewGuid().ToString("N"));
            string rcd = Path.Combine(card, "RCD");
            Directory.CreateDirectory(rcd);
            // One record, RATE = 120.5, of two squares 0.001° wide with a 0.002° gap between them.
            string shp = Path.Combine(card, "parts.shp");
            double[] bounds = { -93.5, 42.0, -93.496, 42.001 };
            // Writes the 100-byte shapefile header: file code 9994, 20 unused bytes and the file
            // length in 16-bit words, all big-endian. Then come version 1000 and shape type 5
            // (polygon) little-endian, the X/Y bounding box, and 32 zero bytes for the Z and M
            // ranges.
            Action<BinaryWriter, int> header = (w, words) =>
            {
                w.Write(BigEndian(9994)); w.Write(new byte[20]); w.Write(BigEndian(words)); w.Write(1000); w.Write(5);
                foreach (double d in bounds) w.Write(d);
                w.Write(new byte[32]);
            };
            using (var w = new BinaryWriter(File.Create(shp)))
            {
                header(w, 160);
                // Record 1 has 106 words of content: shape type 4 bytes, box 32, part and point
                // counts 8, part starts 0 and 5 taking 8, and ten 16-byte points. That gives 4 +
                // 32 + 8 + 8 + 160 = 212 bytes, so the file is 100 + 8 + 212 = 320 bytes, or the
                // 160 words above.
                w.Write(BigEndian(1)); w.Write(BigEndian(106)); w.Write(5);
                foreach (double d in bounds) w.Write(d);
                w.Write(2); w.Write(10); w.Write(0); w.Write(5);
                foreach (double x0 in new[] { -93.5, -93.497 })
                    foreach (double d in new[] { x0, 42.0, x0, 42.001, x0 + 0.001, 42.001, x0 + 0.001, 42.0, x0, 42.0 }) w.Write(d);
            }
            using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".shx"))))
            {
                // The index is the header plus one 8-byte entry, 108 bytes or 54 words. The entry
                // points at word 50 (byte 100) with length 106.
                header(w, 54);
                w.Write(BigEndian(50)); w.Write(BigEndian(106));
            }
            using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".dbf"))))
            {
                // dBASE header: one record, a 65-byte header (32 bytes plus one 32-byte field
                // descriptor plus the 0x0D terminator) and 9-byte records (a deletion flag plus
                // the field's 8 characters). The field is numeric "RATE" with 1 decimal.
                w.Write(new byte[] { 3, 124, 1, 1 }); w.Write(1); w.Write((short)65); w.Write((short)9); w.Write(new byte[20]);
                w.Write(System.Text.Encoding.ASCII.GetBytes("RATE".PadRight(11, '\0'))); w.Write((byte)'N'); w.Write(0); w.Write((byte)8); w.Write((byte)1); w.Write(new byte[14]);
                // The leading space marks the record as not deleted, leaving "   120.5"
                // right-aligned in 8 characters; 0x1A ends the file.
                w.Write((byte)0x0D); w.Write(System.Text.Encoding.ASCII.GetBytes("    120.5")); w.Write((byte)0x1A);
            }

            IRxConverter converter = GS2ModelFactory.Create(rcd, Guid.NewGuid()).CreateRxConverter();
            IRxInfo info = converter.GetRxInfo(card, "parts.shp", PrescriptionType.ApplicationByMass, "RATE", 5, 10, "kg1ha-1");

            // Both squares take the rate's colour; the gap between them stays white.
            System.Drawing.Bitmap bitmap = info.PrescriptionBitmap;
            // The bounds span 0.004° of longitude. If the bitmap covers them, one eighth of the
            // width falls near -93.4995 inside the first square, half near -93.498 in the gap, and
            // seven eighths near -93.4965 inside the second square.
            int rate = info.Legend[120.5].ToArgb(), y = bitmap.Height / 2;
            Assert.Equal(rate, bitmap.GetPixel(bitmap.Width / 8, y).ToArgb());
            Assert.Equal(System.Drawing.Color.White.ToArgb(), bitmap.GetPixel(bitmap.Width / 2, y).ToArgb());
            Assert.Equal(rate, bitmap.GetPixel(bitmap.Width * 7 / 8, y).ToArgb());
        }

        /// <summary>
        /// BinaryWriter writes integers little-endian. Reversing BitConverter's bytes on a
        /// little-endian host gives the shapefile's big-endian order, so 9994 is written 00 00 27
        /// 0A.
        /// </summary>
        static byte[] BigEndian(int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }
    }
}
