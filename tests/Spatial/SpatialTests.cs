/*
 * Checks the constraint validators, case-insensitive name comparison, and the spatial shape types:
 * parts with holes, multi-part and composite shapes, and a shape geometry matched against a layer.
 * Square builds the small test shapes. The two nested classes give just enough of the location and
 * layer interfaces for the geometry check; their other members return fixed values or throw.
 */
using System;
using System.Collections;
using RallaRia.EquipmentInterface.Constraints;
using RallaRia.EquipmentInterface.Domain;
using RallaRia.EquipmentInterface.Exceptions;
using RallaRia.Spatial;
using Xunit;

namespace RallaRia.Tests.Spatial
{
    public class SpatialTests
    {
        /// <summary>
        /// An enum with a single member, so 7 is not one of its defined values.
        /// </summary>
        enum Crop { Corn = 1 }

        [Fact]
        public void EachConstraintPassesAndFails()
        {
            // Each row gives a constraint, a value it accepts and a value it rejects. The values
            // arrive as strings, integers, doubles or decimals, so each constraint's conversion is
            // exercised too. The range rows test the boundaries: 2 passes the inclusive minimum
            // but fails the exclusive one, and 10 does the same for the maximum.
            var cases = new (Constraint c, object pass, object fail)[]
            {
                (new RequiredConstraint(), "x", null),
                (new RangeConstraint(RangeType.MinInclusive, 2), "2", 1.99),
                (new RangeConstraint(RangeType.MinExclusive, 2), 2.01, 2),
                (new RangeConstraint(RangeType.MaxInclusive, 10), 10, 10.01m),
                (new RangeConstraint(RangeType.MaxExclusive, 10), 9, 10),
                (new PatternConstraint("^[A-Z]{2}$"), "AB", "ABC"),
                (new EnumerationConstraint(typeof(Crop)), Crop.Corn, 7),
                (new LengthConstraint(3), "abc", "ab"),
                (new MinLengthConstraint(2), "ab", "a"),
                (new MaxLengthConstraint(5), "hello", "hello!"),
                (new TotalDigitsConstraint(3), "12.5", "123.4"),
                (new FractionDigitsConstraint(2), "3.25", "3.125"),
                (new ModelCardinalityConstraint(1, 2), new[] { 1, 2 }, new int[0]),
            };
            foreach (var t in cases)
            {
                Assert.True(t.c.Validate(t.pass), t.c.ToString());
                Assert.False(t.c.Validate(t.fail), t.c.ToString());
            }
            // the documentation text comes from the resources
            Assert.Equal("The value must be greater than or equal to 2.",
                new RangeConstraint(RangeType.MinInclusive, 2).ToString());
            // A maximum of -1 is written as "unbounded" in the text.
            Assert.Equal("The element must occur at least 1 and at most unbounded times.",
                new ModelCardinalityConstraint(1, -1).ToString());
        }

        [Fact]
        public void ConstraintsCountDigitsAndMatchTheWholeValue()
        {
            // 12345678901 is larger than an int can hold, yet its eleven digits still count
            // correctly.
            Assert.True(new TotalDigitsConstraint(11).Validate("12345678901"));
            // 1.005 has four digits, one over the limit of 3; 1.05 below has two fraction digits
            // against a limit of 1.
            Assert.False(new TotalDigitsConstraint(3).Validate("1.005"));
            Assert.False(new FractionDigitsConstraint(1).Validate("1.05"));
            // The pattern must match the whole value: \d+ occurs in "ab12" but does not cover it.
            Assert.False(new PatternConstraint(@"\d+").Validate("ab12"));
            // A non-numeric value given to a range constraint throws rather than returning false.
            Assert.Throws<ValidationException>(() => new RangeConstraint(RangeType.MinInclusive, 2).Validate("two"));
        }

        [Fact]
        public void CertifiedNamesCompareIgnoringCase()
        {
            var a = new CertifiedName("Pump", "AB12");
            // Both fields are compared without regard to case, by Equals and by ==.
            Assert.True(a.Equals(new CertifiedName("PUMP", "ab12")));
            Assert.True(a == new CertifiedName("pump", "AB12"));
            Assert.False(a.Equals(new CertifiedName("Pump", "AB13")));
        }

        /// <summary>
        /// Builds an axis-aligned square from (lo, lo) to (hi, hi), with the corners listed
        /// counter-clockwise.
        /// </summary>
        static Part Square(double lo, double hi)
        {
            return new Part(new IPoint[] { new Point(lo, lo), new Point(hi, lo), new Point(hi, hi), new Point(lo, hi) });
        }

        [Fact]
        public void PartExcludesAndIncludesHoles()
        {
            Part part = Square(0, 10);
            Part hole = Square(2, 4);
            part.Exclude(hole);
            Assert.Equal(new IPolygon[] { hole }, part.Exclusions);
            Assert.False(part.Contains(new Point(3, 3)));
            Assert.True(part.Contains(new Point(6, 6)));

            // The square from 8 to 12 crosses the part's edge at 10, so it is refused as an
            // exclusion.
            var err = Assert.Throws<ArgumentException>(() => part.Exclude(Square(8, 12)));
            Assert.StartsWith("The exclusion must lie within the boundary of the part.", err.Message);
            Assert.Throws<InvalidOperationException>(() => part.Append(new Point(5, 11)));

            Part clone = (Part)part.Clone();
            // The clone carries the hole along with the outline.
            Assert.Single(clone.Exclusions);

            part.Include(hole);
            Assert.Empty(part.Exclusions);
            Assert.True(part.Contains(new Point(3, 3)));
            // Including a hole that is no longer excluded throws.
            Assert.Throws<ArgumentException>(() => part.Include(hole));
        }

        [Fact]
        public void ShapesInsideAMemberAreContainedAndHolesAreNotHit()
        {
            Part part = Square(0, 10);
            part.Exclude(Square(2, 4));
            // (3, 3) lies in the hole, so it does not hit the part.
            Assert.False(new Point(3, 3).Intersects(part));
            Assert.True(new Point(6, 6).Intersects(part));

            var complex = new ComplexShape(new IPart[] { Square(0, 10), Square(20, 30) });
            Assert.True(complex.Contains(new Point(5, 5)));
            // The complex shape contains a square that lies wholly inside one of its parts.
            Assert.True(complex.Contains(Square(2, 3)));
            var composite = new CompositeShape(new IShape[] { Square(0, 10), new Point(20, 20) });
            Assert.True(composite.Contains(new Point(5, 5)));
            Assert.True(composite.Contains(Square(2, 3)));

            Assert.True(new Point(5, 0).Intersects(new Line(new IPoint[] { new Point(0, 0), new Point(10, 0) })));
            Assert.True(new Rectangle(4, -5, 5, -4).Intersects(new Line(new IPoint[] { new Point(0, 0), new Point(10, -10) })));
        }

        /// <summary>
        /// Apart from Shape, every member returns a fixed value or ignores what is set.
        /// </summary>
        class Location : ILocation
        {
            public IShape Shape { get; set; }
            public object Layer => null;
            public DateTime Timestamp => DateTime.MinValue;
            public bool this[int index] { get => false; set { } }
            public bool this[string name] { get => false; set { } }
            public Type DataType => typeof(bool);
        }

        /// <summary>
        /// An ArrayList of locations acting as a layer; indexing by position casts the stored item
        /// to ILocation, and the query indexers throw.
        /// </summary>
        class Layer : ArrayList, IDataLayer, IShapeLayer
        {
            public LayerGeometry Geometry { get; set; }
            ILocation IShapeLayer.this[int index] => (ILocation)this[index];
            public bool OrderedByTimestamp => false;
            ILocation[] IShapeLayer.this[IPoint point] => throw null;
            ILocation[] IShapeLayer.this[IRectangle rectangle] => throw null;
            ILocation[] IShapeLayer.this[IPoint point, double radius] => throw null;
            ILocation[] IShapeLayer.this[DateTime start, DateTime end] => throw null;
            ILocation[] IShapeLayer.this[DateTime start, TimeSpan duration] => throw null;
            ILocation IShapeLayer.this[IShape shape] => throw null;
        }

        [Fact]
        public void ShapeGeometryVerifiesALayersShapes()
        {
            IShape a = new Point(1, 1), b = Square(0, 5);
            var geometry = new ShapeGeometry(new[] { a, b });
            var layer = new Layer { new Location { Shape = a }, new Location { Shape = b } };
            Assert.True(geometry.VerifyLayerGeometry(layer));
            // A third location whose shape is not in the geometry makes the check fail.
            layer.Add(new Location { Shape = new Point(9, 9) });
            Assert.False(geometry.VerifyLayerGeometry(layer));
            layer.Geometry = geometry;
            // Once the layer holds this geometry itself, the check passes despite the extra shape.
            Assert.True(geometry.VerifyLayerGeometry(layer));
            // A shape that is already in the geometry cannot be added again.
            Assert.Throws<ArgumentException>(() => geometry.AddShape(a));
        }
    }
}
