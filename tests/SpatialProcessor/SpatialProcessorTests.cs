/*
 * Tests write a small layer with ShapeWriter and ColumnWriter under one base path, then read it
 * back with ShapeReader and ColumnReader. The two writers produce the .fdShape and .fdData files
 * beside each other. The reader tests step through shapes, parts, points, columns and rows in that
 * nesting, and check the end-of-data results. Other tests corrupt or truncate the files to check
 * that Open fails with a wrapped exception, and that the same reader instances open the restored
 * files afterwards.
 */
using System;
using System.IO;
using RallaRia.EquipmentInterface.SpatialProcessor;
using Xunit;

namespace RallaRia.Tests.SpatialProcessor
{
    public class SpatialProcessorTests
    {
        /// <summary>
        /// A fresh directory per call keeps tests from sharing files. The returned path has no
        /// extension, because readers and writers add their own.
        /// </summary>
        static string TempBase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rr024_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "layer");
        }

        static string WriteTriangle()
        {
            string path = TempBase();
            var shapes = new ShapeWriter();
            shapes.Open(path, false, 1);
            shapes.WriteShape(1);
            // Declares the three points written next, which the reader reports back as PointCount
            // 3.
            shapes.WritePart(3);
            shapes.WritePoint(new SpatialPoint(1, 2, 0));
            // The third constructor argument is read back as Slope.
            shapes.WritePoint(new SpatialPoint(3, 4, 0.5f));
            shapes.WritePoint(new SpatialPoint(5, 6, 0));
            shapes.Close();

            var columns = new ColumnWriter();
            columns.Open(path, false, 1);
            // The 24-character id comes back cut to its first 15 characters and padded with NULs,
            // hence the TrimEnd below. The last argument matches the two rows written next.
            columns.WriteColumn("YieldRateWithAVeryLongId", SpatialColumnType.CT_R8, 2);
            columns.WriteRow(new SpatialRowValue { Float64_T_Val = 181.5 });
            columns.WriteRow(new SpatialRowValue { Float64_T_Val = 42 });
            columns.Close();
            return path;
        }

        [Fact]
        public void ShapeLayerAndColumnsReadBack()
        {
            string path = WriteTriangle();
            Assert.True(File.Exists(path + ".fdShape"));

            var shapes = new ShapeReader();
            shapes.Open(path);
            Assert.Equal(1, shapes.ShapeCount);
            Assert.True(shapes.ReadShape());
            Assert.True(shapes.ReadPart());
            Assert.Equal(3, shapes.PointCount);
            shapes.ReadPoint();
            SpatialPoint second = shapes.ReadPoint();
            Assert.Equal(3, second.X);
            Assert.Equal(0.5f, second.Slope);
            // There is no second shape, so the read returns false instead of throwing.
            Assert.False(shapes.ReadShape());
            shapes.Close();

            var columns = new ColumnReader();
            columns.Open(path);
            SpatialColumnDef column = columns.ReadColumn();
            Assert.Equal("YieldRateWithAV", column.ColumnID.TrimEnd('\0'));
            Assert.Equal(181.5, columns.ReadRow().Float64_T_Val);
            Assert.Equal(42, columns.ReadRow().Float64_T_Val);
            // Past the last row and the only column, both reads return null.
            Assert.Null(columns.ReadRow());
            Assert.Null(columns.ReadColumn());
            columns.Close();
        }

        [Fact]
        public void FileOfAnotherVersionOrTypeRefused()
        {
            string path = WriteTriangle();
            byte[] bytes = File.ReadAllBytes(path + ".fdShape");
            bytes[17] = 9; // minor version
            File.WriteAllBytes(path + ".fdShape", bytes);
            // The reader throws a plain Exception whose inner exception carries the cause, so the
            // message check goes through InnerException.
            var e = Assert.Throws<Exception>(() => new ShapeReader().Open(path));
            Assert.Contains("reading the shape data", e.InnerException.Message);

            // a data file opened as a shape file has the wrong file type
            File.Copy(path + ".fdData", path + "2.fdShape");
            e = Assert.Throws<Exception>(() => new ShapeReader().Open(path + "2"));
            Assert.Contains("reading the shape data", e.InnerException.Message);
        }

        [Fact]
        public void ReaderOpensAgainAfterATruncatedFile()
        {
            string path = WriteTriangle();
            byte[] shape = File.ReadAllBytes(path + ".fdShape");
            byte[] data = File.ReadAllBytes(path + ".fdData");
            // Eight bytes are too short for either file, so both Open calls fail.
            File.WriteAllBytes(path + ".fdShape", new byte[8]);
            File.WriteAllBytes(path + ".fdData", new byte[8]);

            var shapes = new ShapeReader();
            Assert.ThrowsAny<Exception>(() => shapes.Open(path));
            var columns = new ColumnReader();
            Assert.ThrowsAny<Exception>(() => columns.Open(path));

            File.WriteAllBytes(path + ".fdShape", shape);
            File.WriteAllBytes(path + ".fdData", data);
            // The same instances that failed above open the restored files, so a failed Open
            // leaves a reader usable.
            shapes.Open(path);
            Assert.Equal(1, shapes.ShapeCount);
            shapes.Close();
            columns.Open(path);
            Assert.Equal(1, columns.ColumnCount);
            columns.Close();
        }
    }
}
