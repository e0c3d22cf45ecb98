/*
 * Exercises the GIS helpers through their public calls: a SpatialDataTable is filled with NewRow,
 * then queried with Select, Compute expressions and SpatialDataTableHelper.GetAggregate. The same
 * tables check that arithmetic keeps the operand types, that rows without a pass add no time, and
 * that duplicate column names are refused. Separate tests round-trip points through
 * CoordinateProjection between latitude/longitude and UTM, and fill a QuadTree to check neighbour
 * searches. The last tests write to two special column kinds and read each value back by row. Each
 * test builds its own data, so no state is shared between them.
 */
using System.Collections.Generic;
using System.Data;
using RallaRia.GISGeneral;
using Xunit;

namespace RallaRia.Tests.GISGeneral
{
    public class GISGeneralTests
    {
        /// <summary>
        /// Accepts only rows whose crop is 2; it keeps no state, so Reset has nothing to clear.
        /// </summary>
        private class CropFilter : ISpatialFilter
        {
            public string ColumnName { get { return "crop"; } }
            public bool Evaluate(SpatialRow row) { return (int)row["crop"] == 2; }
            public void Reset() { }
        }

        /// <summary>
        /// Five rows: crop 1 has yields 10 and 20, crop 2 has 4, 6 and one null yield, which the
        /// sums and averages below must skip.
        /// </summary>
        private static SpatialDataTable YieldTable()
        {
            var table = new SpatialDataTable(4);
            table.AddColumn("crop", typeof(int));
            table.AddColumn("yield", typeof(double));
            int[] crops = { 1, 2, 1, 2, 2 };
            double?[] yields = { 10, 4, 20, 6, null };
            for (int i = 0; i < crops.Length; i++)
            {
                // NewRow already puts the row into the table; no separate add follows, yet Select
                // and Compute see all five rows.
                SpatialRow row = table.NewRow();
                row["crop"] = crops[i];
                row["yield"] = yields[i];
            }
            return table;
        }

        [Fact]
        public void SelectsComputesAndAggregatesByExpression()
        {
            SpatialDataTable table = YieldTable();
            // The filter looks only at crop, so the crop 2 row with a null yield is counted: 3
            // rows.
            Assert.Equal(3, table.Select(new CropFilter()).Length);
            // 10 + 4 + 20 + 6 = 40; the null yield adds nothing.
            Assert.Equal(40.0, table.Compute("sum([yield])", null));
            // Over the crop 2 rows the average is (4 + 6) / 2 = 5, so the null is left out of the
            // count as well as the sum.
            Assert.Equal(5.0, table.Compute("avg([yield])", new List<ISpatialFilter> { new CropFilter() }));
            // The largest yield is 20, and 20 * 4.0 = 80.
            Assert.Equal(80.0, table.Compute("max([yield]*4.0)", null));

            // Arguments are the select list with aliases, the group-by column and no filter; crop
            // 1 gives 10 + 20 = 30 with low 10, crop 2 gives 4 + 6 = 10 with low 4.
            SpatialDataTable totals = new SpatialDataTableHelper().GetAggregate(table,
                "[crop], sum([yield]) as total, min([yield]) as low", "[crop]", null);
            Assert.Equal(2, totals.RowCount);
            var byCrop = new Dictionary<int, double[]>();
            foreach (SpatialRow row in totals.Rows)
                byCrop[(int)row["crop"]] = new[] { (double)row["total"], (double)row["low"] };
            Assert.Equal(new[] { 30.0, 10.0 }, byCrop[1]);
            Assert.Equal(new[] { 10.0, 4.0 }, byCrop[2]);

            // A column name the table does not have surfaces as System.Data's
            // SyntaxErrorException.
            Assert.Throws<SyntaxErrorException>(() => table.Compute("sum([nosuch])", null));
        }

        [Fact]
        public void AggregatesWithoutAnAliasGetDefaultNames()
        {
            // Without an alias avg and sum name their columns avgyield and sumyield, while min and
            // max use min_yield and max_yield, as read below.
            SpatialDataTable totals = new SpatialDataTableHelper().GetAggregate(YieldTable(),
                "[crop], avg([yield]), sum([yield]), min([yield]), max([yield])", "[crop]", null);
            Assert.Equal(2, totals.RowCount);
            var byCrop = new Dictionary<int, double[]>();
            foreach (SpatialRow row in totals.Rows)
                byCrop[(int)row["crop"]] = new[] { (double)row["avgyield"], (double)row["sumyield"], (double)row["min_yield"], (double)row["max_yield"] };
            Assert.Equal(new[] { 15.0, 30.0, 10.0, 20.0 }, byCrop[1]);
            Assert.Equal(new[] { 5.0, 10.0, 4.0, 6.0 }, byCrop[2]);
        }

        [Fact]
        public void MultipliesAndDividesColumnsOfMixedTypes()
        {
            var table = new SpatialDataTable(4);
            table.AddColumn("passes", typeof(int));
            table.AddColumn("rate", typeof(double));
            table.AddColumn("seeds", typeof(long));
            table.AddColumn("rows", typeof(short));
            SpatialRow row = table.NewRow();
            row["passes"] = 3;
            row["rate"] = 2.5;
            row["seeds"] = 1000L;
            row["rows"] = (short)4;

            // Each result keeps the type the operands give: int * double = 7.5 as double, int *
            // long = 3000 as long, long / int = 1000 / 3 = 333 as long, with the fraction dropped,
            // and short * int = 12 as int.
            Assert.Equal(7.5, table.Compute("sum([passes]*[rate])", null));
            Assert.Equal(5.0, table.Compute("sum([rate]*2)", null));
            Assert.Equal(3000L, table.Compute("sum([passes]*[seeds])", null));
            Assert.Equal(333L, table.Compute("sum([seeds]/[passes])", null));
            Assert.Equal(12, table.Compute("sum([rows]*[passes])", null));
        }

        [Fact]
        public void CountsTheRowsOfATextColumn()
        {
            var table = new SpatialDataTable(4);
            table.AddColumn("field", typeof(string));
            foreach (string name in new[] { "north", "south", "east" })
                table.NewRow()["field"] = name;
            // recordcount counts the three text rows and returns the count as a long.
            Assert.Equal(3L, table.Compute("recordcount([field])", null));
        }

        [Fact]
        public void ElapsedTimeKeepsEachPassAfterARowWithoutAPass()
        {
            var table = new SpatialDataTable(4);
            table.AddColumn("time", typeof(System.DateTime));
            table.AddColumn("pass", typeof(System.Guid));
            var start = new System.DateTime(2024, 5, 1, 8, 0, 0);
            System.Guid pass = System.Guid.NewGuid();
            SpatialRow row = table.NewRow();
            row["time"] = start;                // no pass
            row = table.NewRow();
            row["time"] = start.AddHours(1);
            row["pass"] = pass;
            row = table.NewRow();
            row["time"] = start.AddHours(3);
            row["pass"] = pass;
            // the pass spans 1h..3h; the lone row without a pass adds nothing
            Assert.Equal(System.TimeSpan.FromHours(2), table.Compute("elapsedtime([time],[pass])", null));
        }

        [Fact]
        public void ProjectsLatLonToUtmAndBack()
        {
            var projection = new CoordinateProjection();
            int zone;
            // Longitude 3 falls in zone 31, whose central meridian is 3 degrees, so the point lies
            // at easting 500000 on the equator.
            Coordinate utm = projection.LLtoUTM(0.0, 3.0, out zone, Ellipsoid.WGS_84);
            Assert.Equal(31, zone);
            Assert.Equal(500000.0, utm.X, 3);   // easting on the central meridian
            Assert.Equal(0.0, utm.Y, 3);

            // Longitude -93.6 falls in zone 15; UTMtoLL takes northing (Y) before easting (X) and
            // gives back X as longitude and Y as latitude.
            utm = projection.LLtoUTM(41.5, -93.6, out zone, Ellipsoid.WGS_84);
            Assert.Equal(15, zone);
            Coordinate ll = projection.UTMtoLL(utm.Y, utm.X, zone, Ellipsoid.WGS_84);
            Assert.Equal(-93.6, ll.X, 6);
            Assert.Equal(41.5, ll.Y, 6);
        }

        [Fact]
        public void ProjectsIntoAGivenZoneAndBack()
        {
            var projection = new CoordinateProjection();
            int zone;
            // a point of zone 15 projected into zone 16
            Coordinate utm = projection.LLToUTMZone(41.5, -93.6, out zone, 16, Ellipsoid.WGS_84);
            // The requested zone is kept even though the point belongs to zone 15, and the round
            // trip still matches to 4 decimals.
            Assert.Equal(16, zone);
            Coordinate ll = projection.UTMtoLL(utm.Y, utm.X, zone, Ellipsoid.WGS_84);
            Assert.Equal(-93.6, ll.X, 4);
            Assert.Equal(41.5, ll.Y, 4);

            // a southern point projected into the northern zone 56 gets no false northing
            utm = projection.LLToUTMZone(-33.9, 151.2, out zone, 56, Ellipsoid.WGS_84);
            Assert.Equal(56, zone);
            ll = projection.UTMtoLL(utm.Y, utm.X, zone, Ellipsoid.WGS_84);
            Assert.Equal(151.2, ll.X, 4);
            Assert.Equal(-33.9, ll.Y, 4);
        }

        [Fact]
        public void QuadTreeFindsNeighbours()
        {
            // A leaf holds at most 2 points here, so the 100 grid points force splits into more
            // than the first 4 leaves.
            var tree = new QuadTree<int>(new GisExtent { XMin = 0, XMax = 100, YMin = 0, YMax = 100 }, 2);
            int id = 0;
            // Points sit at 5, 15, ..., 95 on both axes; id is 10 * x index + y index, so (45, 45)
            // gets id 44.
            for (int x = 5; x < 100; x += 10)
                for (int y = 5; y < 100; y += 10)
                    tree.Insert(new Coordinate(x, y), id++);
            Assert.True(tree.GetLeafNodes().Count > 4);

            var found = new List<int>();
            // The diagonal points such as (35, 35) are about 14.1 away yet are found with distance
            // 12, so the search covers a square of half-side 12 around the point, not a circle.
            foreach (QuadNode<int>.NodeData data in tree.GetNeighbors(45, 45, 12))
                found.Add(data.Data);
            found.Sort();
            // the grid points around (45, 45), x and y in 35..55, with point 44 at (45, 45) itself
            Assert.Equal(new[] { 33, 34, 35, 43, 44, 45, 53, 54, 55 }, found.ToArray());
        }

        [Fact]
        public void QuadTreeTakesMorePointsAtOneCoordinateThanALeafHolds()
        {
            var tree = new QuadTree<int>(new GisExtent { XMin = 0, XMax = 100, YMin = 0, YMax = 100 }, 2);
            // Four points at one coordinate cannot be split apart by subdividing, yet all four
            // must still be stored and found.
            for (int i = 0; i < 4; i++)
                tree.Insert(new Coordinate(20, 30), i);
            Assert.Equal(4, tree.GetNeighbors(20, 30, 1).Length);
        }

        [Fact]
        public void ColumnWithADuplicateNameIsNotKept()
        {
            var table = new SpatialDataTable(4);
            table.AddColumn("crop", typeof(int));
            // Names are compared without regard to case, so CROP clashes with crop; the failed
            // column is not added.
            Assert.Throws<System.ArgumentException>(() => table.AddColumn("CROP", typeof(string)));
            table.AddColumn("yield", typeof(double));
            Assert.Equal(2, table.Columns.Count);
            // Looking up a column by position or by name gives the same object.
            Assert.Same(table.Columns[1], table.Columns["yield"]);
            Assert.Equal(typeof(double), table.Columns["yield"].DataType);
        }

        [Fact]
        public void ComputeAppliesOperatorsLeftToRight()
        {
            // Evaluated left to right: 40 / 2.0 = 20, then * 4.0 = 80; grouping the other way
            // would give 40 / 8 = 5.
            Assert.Equal(80.0, YieldTable().Compute("sum([yield]/2.0*4.0)", null));
        }

        [Fact]
        public void InfrequentlyChangingColumnKeepsTheRestOfABlockSplitInTheMiddle()
        {
            var table = new SpatialDataTable(4);
            // The column object is created by the caller and added whole, so its name must be set
            // before AddColumn.
            var column = new SpatialColumnIC<int>();
            column.ColumnName = "section";
            table.AddColumn(column);
            // Rows 0 to 6 hold 1 and rows 7 to 9 hold 2, two runs of equal values.
            for (int i = 0; i < 10; i++)
                table.NewRow()["section"] = i < 7 ? 1 : 2;
            // Writing 7 into row 2 and null into row 4 inside the run of ones must leave rows 0,
            // 1, 3, 5 and 6 at 1.
            table.Rows[2]["section"] = 7;
            table.Rows[4]["section"] = null;
            var values = new List<object>();
            foreach (SpatialRow row in table.Rows)
                values.Add(row["section"]);
            Assert.Equal(new object[] { 1, 1, 7, 1, null, 1, 1, 2, 2, 2 }, values.ToArray());
        }

        [Fact]
        public void DiskBasedBooleanColumnReadsBackWhatWasWritten()
        {
            var table = new SpatialDataTable(4);
            var column = new SpatialColumnDiskBasedBoolean();
            column.ColumnName = "covered";
            table.AddColumn(column);
            // 25000 rows, each third one true, so enough values are written that they are read
            // back from the column's disk storage.
            for (int i = 0; i < 25000; i++)
                table.NewRow()["covered"] = i % 3 == 0;
            for (int i = 0; i < 25000; i++)
                Assert.Equal(i % 3 == 0, table.Rows[i]["covered"]);
            // Disposing the column frees its disk storage at the end of the test.
            column.Dispose();
        }
    }
}
