/*
 * Tests for the in-memory spatial layer model: building point, line and polygon layers, walking
 * them with the shape, part and point cursors, and reading the value columns, which follow the
 * layer's current shape. Other tests cover area and point-in-polygon, IC value columns edited out
 * of order, GPS course conversion, intersection with a two-point ring, the WKB layout of a
 * two-part line, and point-on-line checks. AddShape is the shared builder: it makes one shape with
 * one part from flat x,y pairs and then sets the shape's double value.
 */
using System.Collections.Generic;
using System.IO;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.SpatialUtilities;
using RallaRia.UnitSystem;
using Xunit;

namespace RallaRia.Tests.SpatialII
{
    public class SpatialIITests
    {
        /// <summary>
        /// Metres, used as the unit for both axes of every layer here.
        /// </summary>
        private static UnitOfMeasure M { get { return UnitSystemManager.Instance.UnitOfMeasures["m"]; } }

        /// <summary>
        /// xy holds x,y pairs in order, so its length must be even. The value is set after the
        /// points, while the new shape is still current, so the value belongs to that shape.
        /// </summary>
        private static IShape AddShape(ISpatialShapeLayer layer, ISpatialValueDouble value, double v, params double[] xy)
        {
            IShape shape = layer.NewShape();
            IPart part = shape.NewPart();
            for (int i = 0; i < xy.Length; i += 2)
                part.NewPoint().SetXY(xy[i], xy[i + 1]);
            value.Value = v;
            return shape;
        }

        [Fact]
        public void BuildsAndIteratesPointLineAndPolygonLayers()
        {
            var points = new DefPointShapeLayer(M, M);
            ISpatialValueDouble pv = points.AddSpatialValueDouble();
            foreach (double x in new[] { 1.0, 5.0, 3.0 })
            {
                ((IPointShape)points.NewShape()).SetXY(x, 2 * x);
                pv.Value = 10 * x;
            }
            var lines = new DefLineShapeLayer(M, M);
            ISpatialValueDouble lv = lines.AddSpatialValueDouble();
            AddShape(lines, lv, 1, 0, 0, 4, 4, 8, 0);
            var polygons = new DefPolygonShapeLayer(M, M);
            ISpatialValueDouble gv = polygons.AddSpatialValueDouble();
            AddShape(polygons, gv, 2, 0, 0, 10, 0, 10, 20, 0, 20);

            double sum = 0; int shapes = 0, pts = 0;
            // Each anonymous item pairs a layer with its value column, so one nested cursor loop
            // can walk all three layers.
            foreach (var item in new[] { new { L = (ISpatialShapeLayer)points, V = pv }, new { L = (ISpatialShapeLayer)lines, V = lv }, new { L = (ISpatialShapeLayer)polygons, V = gv } })
            {
                item.L.ResetShapeCursor();
                while (item.L.MoveToNextShape())
                {
                    shapes++;
                    sum += item.V.Value;
                    IShape shape = item.L.CurrentShape;
                    shape.ResetPartCursor();
                    while (shape.MoveToNextPart())
                    {
                        shape.CurrentPart.ResetPointCursor();
                        while (shape.CurrentPart.MoveToNextPoint()) pts++;
                    }
                }
            }
            // The layers hold 3 points, 1 line and 1 polygon, so there are 5 shapes. The values
            // add up to 10+50+30 from the points, plus 1 and 2. The point count is 3 (one per
            // point shape) + 3 + 4.
            Assert.Equal(5, shapes);
            Assert.Equal(90 + 1 + 2, sum, 9);
            Assert.Equal(3 + 3 + 4, pts);
            Assert.Equal(SpatialShapeLayerType.Line, lines.ShapeLayerType);
            // The point x values run from 1 to 5 and the y values from 2 to 10, so West is 1, East
            // is 5 and North is 10. The polygon reaches y = 20.
            ISpatialExtent extent = points.Extent;
            Assert.Equal(1.0, extent.West.SourceValue, 9);
            Assert.Equal(5.0, extent.East.SourceValue, 9);
            Assert.Equal(10.0, extent.North.SourceValue, 9);
            Assert.Equal(20.0, polygons.Extent.North.SourceValue, 9);
        }

        [Fact]
        public void ComputesAreaAndFindsPointsInPolygon()
        {
            var polygons = new DefPolygonShapeLayer(M, M);
            ISpatialValueDouble gv = polygons.AddSpatialValueDouble();
            IShape square = AddShape(polygons, gv, 1, 0, 0, 10, 0, 10, 20, 0, 20);
            AddShape(polygons, gv, 1, 20, 0, 30, 0, 20, 10);
            // The square is 10 × 20 = 200, and the right triangle with legs of 10 is ½·10·10 = 50.
            // ComputeArea gives the sum for the whole layer.
            Assert.Equal(200.0 + 50.0, new SpatialLayerOperator(polygons).ComputeArea().SourceValue, 6);

            // (5, 15) lies inside the square's 0..10 × 0..20 box. (15, 5) is outside it on x.
            Assert.True(SpatialLayerOperator.IsPointInPolygonShape(square, new DefPointStandAlone(new BaseNumber(5, M), new BaseNumber(15, M))));
            Assert.False(SpatialLayerOperator.IsPointInPolygonShape(square, new DefPointStandAlone(new BaseNumber(15, M), new BaseNumber(5, M))));
        }

        [Fact]
        public void ReadingTheExtentWhileIteratingKeepsTheCurrentShape()
        {
            var points = new DefPointShapeLayer(M, M);
            ISpatialValueDouble pv = points.AddSpatialValueDouble();
            ISpatialValueNumber iv = points.AddSpatialICValue(M, M);
            foreach (double x in new[] { 1.0, 2.0, 3.0 })
            {
                ((IPointShape)points.NewShape()).SetXY(x, x);
                pv.Value = x;
                iv.Number = new BaseNumber(10 * x, M);
            }

            var seen = new List<double>();
            points.ResetShapeCursor();
            while (points.MoveToNextShape())
            {
                // Extent is read inside the loop to check that it does not move the cursor. Each
                // shape's double value plus its IC value gives x + 10x = 11x.
                Assert.Equal(3.0, points.Extent.East.SourceValue, 9);
                seen.Add(pv.Value + iv.Number.SourceValue);
            }
            Assert.Equal(new[] { 11.0, 22.0, 33.0 }, seen);
        }

        [Fact]
        public void ICValueClearedRightAfterItWasSetReadsAsAGap()
        {
            var points = new DefPointShapeLayer(M, M);
            ISpatialValueNumber rate = points.AddSpatialICValue(M, M);
            ((IPointShape)points.NewShape()).SetXY(0, 0);
            rate.Number = new BaseNumber(5, M);
            ((IPointShape)points.NewShape()).SetXY(1, 1);
            rate.Number = new BaseNumber(7, M);
            // Setting Number to null on the second shape makes that shape invalid at once. The
            // third shape never gets a value, so it is invalid too, and only the first shape (5)
            // is valid.
            rate.Number = null;
            Assert.False(rate.IsValid());
            Assert.Null(rate.Number);
            ((IPointShape)points.NewShape()).SetXY(2, 2);

            var valid = new List<bool>();
            points.ResetShapeCursor();
            while (points.MoveToNextShape())
            {
                valid.Add(rate.IsValid());
                if (!rate.IsValid()) Assert.Null(rate.Number);
            }
            Assert.Equal(new[] { true, false, false }, valid);
        }

        [Fact]
        public void ICValuesEditedOnAnEarlierShapeChangeOnlyThatShape()
        {
            var points = new DefPointShapeLayer(M, M);
            ISpatialValueNumber rate = points.AddSpatialICValue(M, M);
            ISpatialValueNumber late = points.AddSpatialICValue(M, M);
            for (int i = 0; i < 3; i++)
            {
                ((IPointShape)points.NewShape()).SetXY(i, i);
                rate.Number = new BaseNumber(5, M);
            }
            // late is set only while the third shape is current, so the first two shapes never get
            // a late value.
            late.Number = new BaseNumber(9, M);

            points.ResetShapeCursor();
            points.MoveToNextShape();
            // The cursor is back on the first shape here. SetInvalid changes only that shape, and
            // the next move lets rate become 7 on the second shape alone. The result is 5, 7, 5
            // for rate and invalid, invalid, valid for late.
            late.SetInvalid();
            points.MoveToNextShape();
            rate.Number = new BaseNumber(7, M);

            var seen = new List<double>();
            var valid = new List<bool>();
            points.ResetShapeCursor();
            while (points.MoveToNextShape())
            {
                seen.Add(rate.Number.SourceValue);
                valid.Add(late.IsValid());
            }
            Assert.Equal(new[] { 5.0, 7.0, 5.0 }, seen);
            Assert.Equal(new[] { false, false, true }, valid);
        }

        [Fact]
        public void NewPartOfALaterShapeBecomesItsCurrentPart()
        {
            // The same check is run on a polygon layer and on a line layer. In each, the first
            // shape already has a part, and the second shape's new part must become that shape's
            // CurrentPart.
            foreach (ISpatialShapeLayer layer in new ISpatialShapeLayer[] { new DefPolygonShapeLayer(M, M), new DefLineShapeLayer(M, M) })
            {
                layer.NewShape().NewPart();
                IShape second = layer.NewShape();
                IPart part = second.NewPart();
                Assert.Same(part, second.CurrentPart);
            }
        }

        [Fact]
        public void GPSCourseTurnsIntoAStandardAngleInRadiansAndBack()
        {
            // The results match a standard angle of 90° minus the course, wrapped and given in
            // radians. Course 0 gives π/2, and course 270 gives −π, which wraps to π. The last
            // line checks that 30 survives the round trip.
            Assert.Equal(System.Math.PI / 2, SpatialProjection.ConvertGPSCourseToStandardAngle(0), 9);
            Assert.Equal(System.Math.PI, SpatialProjection.ConvertGPSCourseToStandardAngle(270), 9);
            Assert.Equal(270.0, SpatialProjection.ConvertStandardAngleToGPSCourse(System.Math.PI), 9);
            Assert.Equal(30.0, SpatialProjection.ConvertStandardAngleToGPSCourse(SpatialProjection.ConvertGPSCourseToStandardAngle(30)), 9);
        }

        [Fact]
        public void IntersectionWithATwoPointRingGivesNoShape()
        {
            var polygons = new DefPolygonShapeLayer(M, M);
            ISpatialValueDouble gv = polygons.AddSpatialValueDouble();
            IShape square = AddShape(polygons, gv, 1, 0, 0, 10, 0, 10, 20, 0, 20);
            // This ring has only the two points (0,0) and (5,5), so it cannot enclose an area.
            IShape sliver = AddShape(polygons, gv, 1, 0, 0, 5, 5);
            Assert.Null(SpatialLayerOperator.SimpleIntersection(square, sliver, polygons));
        }

        [Fact]
        public void LineShapeWKBGivesEachLineItsOwnByteOrderAndType()
        {
            var lines = new DefLineShapeLayer(M, M);
            IShape shape = AddShape(lines, lines.AddSpatialValueDouble(), 1, 0, 0, 1, 2);
            IPart second = shape.NewPart();
            second.NewPoint().SetXY(3, 4);
            second.NewPoint().SetXY(5, 6);
            second.NewPoint().SetXY(7, 8);

            // The bytes follow the WKB standard: byte order 1 (little-endian, which is what
            // BinaryReader reads), type 5 (multi line string), then 2 lines. Each line then
            // repeats its own byte order and type 2 (line string), followed by its point count and
            // x,y doubles.
            var reader = new BinaryReader(new MemoryStream(((DefLineShape)shape).GetAsWKB()));
            Assert.Equal(1, reader.ReadByte());
            Assert.Equal(5, reader.ReadInt32());
            Assert.Equal(2, reader.ReadInt32());
            var xy = new List<double>();
            for (int line = 0; line < 2; line++)
            {
                Assert.Equal(1, reader.ReadByte());
                Assert.Equal(2, reader.ReadInt32());
                for (int n = 2 * reader.ReadInt32(); n > 0; n--) xy.Add(reader.ReadDouble());
            }
            Assert.Equal(new double[] { 0, 0, 1, 2, 3, 4, 5, 6, 7, 8 }, xy);
            // The reader must end exactly at the stream's end, so there are no bytes after the
            // second line.
            Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
        }

        [Fact]
        public void PointOnAnySegmentOfALineIsValidButOneOnlyOnTheChordIsNot()
        {
            var lines = new DefLineShapeLayer(M, M);
            // The line runs (0,0)→(2,0)→(4,2). (1,0) lies on the first segment and (3,1) on the
            // second. (2,1) lies only on the chord from (0,0) to (4,2), so it is expected to be
            // invalid.
            var line = (DefLine)AddShape(lines, lines.AddSpatialValueDouble(), 1, 0, 0, 2, 0, 4, 2).CurrentPart;
            Assert.True(line.IsPointValid(new DefPointStandAlone(new BaseNumber(1, M), new BaseNumber(0, M))));
            Assert.True(line.IsPointValid(new DefPointStandAlone(new BaseNumber(3, M), new BaseNumber(1, M))));
            Assert.False(line.IsPointValid(new DefPointStandAlone(new BaseNumber(2, M), new BaseNumber(1, M))));
        }
    }
}
