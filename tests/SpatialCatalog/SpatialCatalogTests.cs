/*
 * Round-trip tests for the spatial catalogs kept in a card folder. Most tests build layers and
 * catalog objects in memory, Store them under a temp folder unique to the test instance, read them
 * into a new catalog with Fill, and compare the values. Other tests go through the shape-file
 * exporter and importer directly, through the XML Serialize/DeSerialize pair, or through the
 * catalog manager's ReadAll over a whole card. Uom and Vn look up units by id and build variable
 * numbers. xUnit makes a new class instance for each test, so each test gets its own card path,
 * and Dispose removes that folder afterwards.
 */
using System;
using System.IO;
using RallaRia.EIC.SpatialTools;
using RallaRia.EquipmentInterface;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using RallaRia.EquipmentInterface.SpatialCatalog;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.UnitSystem;
using Xunit;
using Point = RallaRia.Spatial.Point;

namespace RallaRia.Tests.SpatialCatalog
{
    public class SpatialCatalogTests : IDisposable
    {
        /// <summary>
        /// The Guid suffix gives each test instance its own folder, so stored files never mix
        /// between tests. The path is not created here: Store writes into it, and tests that export
        /// shape files directly call Directory.CreateDirectory themselves.
        /// </summary>
        private readonly string card = Path.Combine(Path.GetTempPath(), "card023_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A fixed timestamp for every lastModified argument, so the stored catalogs do not depend
        /// on the clock.
        /// </summary>
        private static readonly DateTime Modified = new DateTime(2020, 5, 1, 12, 0, 0);
        /// <summary>
        /// Static, so every test in one run uses the same source node id; a new id is made on each
        /// run.
        /// </summary>
        private static readonly Guid Node = Guid.NewGuid();

        /// <summary>
        /// Looks up a unit by its id in the unit system manager's singleton table, for example
        /// "arcdeg", "m" or "kg1ha-1".
        /// </summary>
        private static UnitOfMeasure Uom(string id) { return UnitSystemManager.Instance.UnitOfMeasures[id]; }
        /// <summary>
        /// Builds a variable number from a variable representation id and a value in the named
        /// unit. For example, Vn("vrElevation", 301.5, "m") is an elevation of 301.5 metres.
        /// </summary>
        private static VariableNumber Vn(string vr, double value, string uom) { return new VariableNumber(vr, new BaseNumber(value, Uom(uom))); }

        /// <summary>
        /// Deletes the card folder and everything under it. The Exists check covers a test that
        /// failed before anything was written.
        /// </summary>
        public void Dispose() { if (Directory.Exists(card)) Directory.Delete(card, true); }

        /// <summary>
        /// Puts the layer's cursor on its first shape and asserts that the shape exists. After
        /// this, the layer's spatial values read the first shape's row.
        /// </summary>
        private static void First(ISpatialShapeLayer layer) { layer.ResetShapeCursor(); Assert.True(layer.MoveToNextShape()); }

        [Fact]
        public void FieldCatalogStoresBoundaryAndCurvedTrackAndFillsThemBack()
        {
            // The field id is used both to build the catalog that is stored and to build the one
            // that is filled, so both point at the same field folder in the card.
            Guid field = Guid.NewGuid();
            var catalog = new FieldImportExportCatalog(field) { Setup = new Setup() };

            var polygons = new DefPolygonShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            // The boundary's five Int32 attribute columns are made on the polygon layer itself, so
            // each polygon shape carries one value per column.
            var boundary = new Boundary(Guid.NewGuid(), Modified, Node, GeometryType.Polygon, "Boundary",
                new MBR("", "arcdeg", "arcdeg", 41.1, 41.0, -93.0, -93.1)) { BoundaryLayer = polygons,
                BoundaryType = polygons.AddSpatialValueInt32(), BoundaryNameId = polygons.AddSpatialValueInt32(),
                ParentBoundaryId = polygons.AddSpatialValueInt32(), HeadlandLookupId = polygons.AddSpatialValueInt32(),
                SignalType = polygons.AddSpatialValueInt32() };
            // The ring lists the square's four corners without repeating the first corner at the
            // end. The read-back check expects exactly four points.
            IPart ring = polygons.NewShape().NewPart();
            foreach (double[] xy in new[] { new[] { -93.1, 41.0 }, new[] { -93.0, 41.0 }, new[] { -93.0, 41.1 }, new[] { -93.1, 41.1 } })
                ring.NewPoint().SetXY(xy[0], xy[1]);
            // These values are set after the shape and its points are built, so they belong to
            // that shape. The layer's spatial values always read and write the current shape.
            boundary.BoundaryType.Value = 1; boundary.BoundaryNameId.Value = 2; boundary.ParentBoundaryId.Value = 0;
            boundary.HeadlandLookupId.Value = 0; boundary.SignalType.Value = 1200;
            // The name table is keyed by the same id 2 that BoundaryNameId holds, so after
            // reading, NameIdPairs[2] gives back the name "Outer".
            boundary.NameIdPairs.Add(2, new BoundaryAttributes { Id = 2, Name = "Outer", Passable = true });
            catalog.Boundary = boundary;

            var track = new DefLineShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            ISpatialValueDouble slope = track.AddSpatialValueDouble();
            for (int i = 0; i < 3; i++)
            {
                // Each track point is its own one-point shape. For i = 0, 1, 2 the x values are
                // -93.05, -93.04 and -93.03, and the y values are 41.02, 41.03 and 41.06. The
                // slope on each shape is 0, 0.5 and 1.0.
                track.NewShape().NewPart().NewPoint().SetXY(-93.05 + i * 0.01, 41.02 + i * i * 0.01);
                slope.Value = 0.5 * i;
            }
            catalog.CurvedTrackLine = new CurvedTrackLine(Guid.NewGuid(), Modified, Node, GeometryType.Line, "Curve1", null,
                Vn("vrEastShiftComponent", 1.5, "m"), Vn("vrNorthShiftComponent", -0.5, "m"),
                Vn("vrReferenceLatitude", 41.02, "arcdeg"), Vn("vrReferenceLongitude", -93.05, "arcdeg")) { ShapeLayer = track, Slope = slope };
            catalog.Store(card);

            var read = new FieldImportExportCatalog(field);
            // Fill returns 2, which matches the two items stored: one boundary and one curved
            // track.
            Assert.Equal(2, read.Fill(card));
            Assert.Null(read.Exception);

            Boundary b = read.Boundary;
            Assert.Equal("Outer", b.NameIdPairs[2].Name);
            Assert.True(b.NameIdPairs[2].Passable);
            Assert.Equal(1, b.BoundaryLayer.ShapeCount);
            First(b.BoundaryLayer);
            IShape shape = b.BoundaryLayer.CurrentShape;
            shape.ResetPartCursor();
            Assert.True(shape.MoveToNextPart());
            Assert.Equal(4, shape.CurrentPart.Count);
            Assert.Equal(2, b.BoundaryNameId.Value);
            Assert.Equal(1200, b.SignalType.Value);

            CurvedTrackLine curve = read.CurvedTrackLine;
            Assert.Equal(1.5, curve.EastShiftComponent.SourceValue, 6);
            Assert.Equal(3, curve.ShapeLayer.ShapeCount);
            curve.ShapeLayer.ResetShapeCursor();
            // The read shapes are walked in stored order. While shape i is current, its y is
            // checked against 41.02 + i²·0.01 and the slope column is checked against 0.5·i, so
            // both the geometry and the per-shape values must keep their order.
            for (int i = 0; curve.ShapeLayer.MoveToNextShape(); i++)
            {
                IShape point = curve.ShapeLayer.CurrentShape;
                point.ResetPartCursor(); point.MoveToNextPart();
                point.CurrentPart.ResetPointCursor(); point.CurrentPart.MoveToNextPoint();
                Assert.Equal(41.02 + i * i * 0.01, point.CurrentPart.CurrentPoint.Y.SourceValue, 9);
                Assert.Equal(0.5 * i, curve.Slope.Value, 6);
            }
        }
    
        [Fact]
        public void GlobalCatalogStoresAnABLineAndFillsItBack()
        {
            // The save method is a defined representation looked up in the manager. The line
            // stores one of its enumeration members, and the read-back compares that member's
            // DomainID.
            DefinedRepresentation saveMethod = (DefinedRepresentation)RepresentationManager.Instance.Representations["dtABLineSaveMethod"];
            var global = new GlobalCatalog();
            // The Point constructor takes longitude first: B is built as (-93.0, 41.1), and the
            // read checks BPoint.Longitude as -93.0 and Latitude as 41.1.
            global.ABLines.Add(new ABLine("Line 1", Modified, Node, true, null, new Point(-93.1, 41.0), new Point(-93.0, 41.1),
                Vn("vrABLineHeading", 45, "arcdeg"), new DefinedTypeValue(saveMethod, saveMethod.EnumerationMembers["dtiNonRallaRia2"]),
                Vn("vrABLineEastShiftComponent", 0.2, "m"), Vn("vrABLineNorthShiftComponent", 0, "m")));
            global.Store(card);

            var read = new GlobalCatalog();
            Assert.Equal(1, read.Fill(card));
            ABLine line = read.ABLines[0];
            Assert.Equal("Line 1", line.Name);
            Assert.Equal(-93.0, line.BPoint.Longitude, 9);
            Assert.Equal(41.1, line.BPoint.Latitude, 9);
            Assert.Equal(45, line.ABLineHeading.SourceValue, 6);
            Assert.Equal("dtiNonRallaRia2", line.ABLineSaveMethod.EnumerationMember.DomainID);
        }

        [Fact]
        public void FlagCatalogStoresAPointFlagWithWidthAndFillsItBack()
        {
            var setup = new Setup();
            // The flag type lives in the setup, and the layer refers to it only through
            // FlagTypeRef = rock.Erid. The reading catalog is given no Setup, yet FlagType must
            // still resolve to the name "Rock".
            var rock = new NamedFlagType("Rock", Guid.NewGuid(), Modified, Node, true);
            setup.FlagTypes.Add(rock);
            Guid field = Guid.NewGuid(), flag = Guid.NewGuid();
            var points = new DefPointShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            // The width column uses metres for both units. The value 3 m is set after the single
            // point shape, so it belongs to that point.
            ISpatialValueNumber width = points.AddSpatialValue(Uom("m"), Uom("m"));
            ((IPointShape)points.NewShape()).SetXY(-93.05, 41.05);
            width.Value = new BaseNumber(3, Uom("m"));
            var catalog = new FieldFlagCatalog(field, flag) { Setup = setup };
            catalog.FlagSessionLayers.Add(new FlagSessionLayer(Guid.NewGuid(), Modified, Node, GeometryType.Point, "Flags1", null)
            { FlagTypeRef = rock.Erid, Session = Guid.NewGuid(), FlagMode = FlagMode.Point, WidthDataPlaneID = "Width", Width = width, ShapeLayer = points });
            catalog.Store(card);

            var read = new FieldFlagCatalog(field, flag);
            read.Fill(card);
            FlagSessionLayer layer = read.FlagSessionLayers[0];
            Assert.Equal("Rock", layer.FlagType.Name);
            Assert.Equal(FlagMode.Point, layer.FlagMode);
            First(layer.ShapeLayer);
            Assert.Equal(3, layer.Width.Value.SourceValue, 6);
        }

        [Fact]
        public void ExportOnlyCatalogStoresAPrescriptionRaster()
        {
            Guid field = Guid.NewGuid();
            var extent = new DefSpatialExtent();
            extent.Set(new BaseNumber(41.1, Uom("arcdeg")), new BaseNumber(41.0, Uom("arcdeg")), new BaseNumber(-93.0, Uom("arcdeg")), new BaseNumber(-93.1, Uom("arcdeg")));
            // The grid has 3 columns and 2 rows, and SetCurrentCell takes the column first.
            var raster = new DefRasterGridLayer(extent, 3, 2);
            ISpatialValueNumber rate = raster.AddSpatialValue(Uom("kg1ha-1"), Uom("kg1ha-1"));
            for (int row = 0; row < 2; row++)
                for (int column = 0; column < 3; column++)
                {
                    raster.SetCurrentCell(column, row);
                    // Each cell gets 100 + 10 times its row-major index. Cell (column 2, row 1)
                    // has index 1·3 + 2 = 5, so it holds 150, the value checked at the end.
                    rate.Value = new BaseNumber(100 + 10 * (row * 3 + column), Uom("kg1ha-1"));
                }
            // The layer's values are stored under the data plane id "Rate" and tied to the
            // vrAppRateMassTarget representation, which the read-back checks.
            var value = new PrescriptionDataValue { DataPlaneID = "Rate", SpatialValue = rate, SourceUOM = "kg1ha-1", TargetUOM = "kg1ha-1", VariableRepresentation = "vrAppRateMassTarget" };
            var catalog = new FieldExportCatalog(field);
            catalog.PrescriptionLayers.Add(new PrescriptionLayer(Guid.NewGuid(), Modified, Node, "Nitrogen", GeometryType.RasterGrid, "Rx1", null, value) { PrescriptionRasterLayer = raster });
            catalog.Store(card);

            // A catalog that is only exported is still read back with Fill, to recover the layer
            // name and the data value settings.
            var read = new FieldExportCatalog(field);
            Assert.Equal(1, read.Fill(card));
            PrescriptionLayer layer = read.PrescriptionLayers[0];
            Assert.Equal("Nitrogen", layer.Name);
            Assert.Equal("vrAppRateMassTarget", layer.PrescriptionDataValue.VariableRepresentation);
            // The grid file is not read by Fill. It is imported directly from card/RCD/<field
            // id>/<layer file name>, with a number data plane named after the stored DataPlaneID.
            // After SetCurrentCell, that plane's spatial value holds the current cell's value.
            var column0 = new DataPlaneDefinitionNumber(layer.PrescriptionDataValue.DataPlaneID, Uom("kg1ha-1"), Uom("kg1ha-1"));
            ISpatialRasterLayer grid = RCDSpatialLayerImporter.ImportRasterLayer(
                Path.Combine(card, "RCD", field.ToString(), layer.FileName), new DataPlaneDefinition[] { column0 });
            Assert.Equal(3, grid.CellColumnCount);
            Assert.Equal(41.1, grid.Extent.North.SourceValue, 9);
            grid.SetCurrentCell(2, 1);
            Assert.Equal(150, ((ISpatialValueNumber)column0.SpatialValue).Value.SourceValue, 6);
        }

        [Fact]
        public void WaterManagementCatalogStoresSurveyElevationsAndFillsThemBack()
        {
            Guid field = Guid.NewGuid();
            // The column arguments are the column name, the unit id and the variable
            // representation id. The elevation values then use the column's
            // VariableRepresentation.
            var column = new VariableRepresentationColumn("Elevation", "m", "vrElevation");
            var points = new DefPointShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            ISpatialValueRepresentationNumber elevation = points.AddSpatialValueRepresentationNumber(column.VariableRepresentation, Uom("m"), Uom("m"));
            for (int i = 0; i < 3; i++)
            {
                ((IPointShape)points.NewShape()).SetXY(-93.05 + i * 0.001, 41.05);
                // The three survey points lie 0.001° apart in longitude and have elevations 300,
                // 301 and 302 m. The two MoveToNextShape calls below stop on the second point, so
                // 301 is expected.
                elevation.Value = Vn("vrElevation", 300 + i, "m");
            }
            var catalog = new WaterManagementCatalog(field) { Setup = new Setup() };
            catalog.SurveyData = new SurveyData { SourceNode = Node, FileName = "Survey", GeometryType = GeometryType.Point, ElevationColumn = column, Elevation = elevation, ShapeLayer = points };
            catalog.Store(card);

            var read = new WaterManagementCatalog(field);
            read.Fill(card, true);
            Assert.Null(read.Exception);
            SurveyData survey = read.SurveyData;
            Assert.Equal(3, survey.ShapeLayer.ShapeCount);
            survey.ShapeLayer.ResetShapeCursor();
            survey.ShapeLayer.MoveToNextShape();
            survey.ShapeLayer.MoveToNextShape();
            Assert.Equal(301, survey.Elevation.Value.SourceValue, 6);
        }

        [Fact]
        public void WaterManagementCatalogStoresSurveySignalTypesAndFillsThemBack()
        {
            Guid field = Guid.NewGuid();
            var column = new VariableRepresentationColumn("Elevation", "m", "vrElevation");
            // The defined-type column gives the signal type values their representation. The first
            // point gets the Unknown member and the second gets RTK, and the read-back checks the
            // second point.
            var signalColumn = new DefinedTypeColumn("SignalType", "dtSignalType");
            var points = new DefPointShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            ISpatialValueRepresentationNumber elevation = points.AddSpatialValueRepresentationNumber(column.VariableRepresentation, Uom("m"), Uom("m"));
            ISpatialValueDefinedType signal = points.AddSpatialValueDefinedType(signalColumn.DefinedRepresentation);
            foreach (string member in new[] { "dtiSignalTypeUnknown", "dtiSignalTypeRTK" })
            {
                ((IPointShape)points.NewShape()).SetXY(-93.05, 41.05);
                elevation.Value = Vn("vrElevation", 300, "m");
                signal.Value = new DefinedTypeValue(signalColumn.DefinedRepresentation, signalColumn.DefinedRepresentation.EnumerationMembers[member]);
            }
            var catalog = new WaterManagementCatalog(field) { Setup = new Setup() };
            catalog.SurveyData = new SurveyData { SourceNode = Node, FileName = "Survey", GeometryType = GeometryType.Point, ElevationColumn = column, Elevation = elevation,
                SignalTypeColumn = signalColumn, SignalType = signal, ShapeLayer = points };
            catalog.Store(card);

            var read = new WaterManagementCatalog(field);
            read.Fill(card, true);
            Assert.Null(read.Exception);
            SurveyData survey = read.SurveyData;
            survey.ShapeLayer.ResetShapeCursor();
            survey.ShapeLayer.MoveToNextShape();
            survey.ShapeLayer.MoveToNextShape();
            Assert.Equal("dtiSignalTypeRTK", survey.SignalType.Value.EnumerationMember.DomainID);
        }

        [Fact]
        public void TrackDataKeepsItsSegmentCountThroughSerializeAndDeSerialize()
        {
            // A track with four segments and two A/B points. Only the segment count is checked
            // after the round trip.
            var track = new TrackData { Name = "Ditch 1", SourceNode = Node, LastModified = Modified, NumberofSegements = 4,
                APoint = new SpatialPoints(Vn("vrLatitude", 41.02, "arcdeg"), Vn("vrLongitude", -93.05, "arcdeg")),
                BPoint = new SpatialPoints(Vn("vrLatitude", 41.02, "arcdeg"), Vn("vrLongitude", -93.03, "arcdeg")), Heading = Vn("vrHeading", 90, "arcdeg") };
            var text = new StringWriter();
            // Disposing the writer at the end of the using block flushes the XML into the
            // StringWriter before its text is parsed.
            using (var writer = new System.Xml.XmlTextWriter(text))
                track.Serialize(writer, new RallaRia.Utilities.VersionInfo(1, 0));

            var navigator = new System.Xml.XPath.XPathDocument(new StringReader(text.ToString())).CreateNavigator();
            // The navigator starts at the document root. MoveToFirstChild puts it on the track
            // element, which is where DeSerialize expects to start.
            navigator.MoveToFirstChild();
            var read = new TrackData();
            read.DeSerialize(navigator, new RallaRia.Utilities.VersionInfo(1, 0));
            Assert.Equal(4, read.NumberofSegements);
        }

        [Fact]
        public void ManagerReadsEveryCatalogOfACardAndKeepsTheErrorOfABrokenOne()
        {
            Guid field = Guid.NewGuid();
            // An empty global catalog and an empty field catalog are stored first. The manager
            // must read both with no error, even though the card also holds a broken file.
            new GlobalCatalog().Store(card);
            new FieldImportExportCatalog(field) { Setup = new Setup() }.Store(card);
            // The text is an unclosed element, so any XML parse of it fails. The file is named
            // like a catalog and placed in the field's folder.
            File.WriteAllText(Path.Combine(card, "RCD", field.ToString(), Guid.NewGuid() + ".SpatialCatalog"), "<SpatialCatalog>");

            var manager = new SpatialCatalogManager(card, new Parameters());
            manager.ReadAll(true);

            Assert.Null(manager.GlobalCatalog.Exception);
            Assert.Equal(field, manager.FieldImportExportCatalogs[0].FieldRef);
            Assert.Null(manager.FieldImportExportCatalogs[0].Exception);
            // The broken file shows up as a field flag catalog whose Exception holds the XML parse
            // error. The other catalogs still read with no error, so one bad file does not stop
            // ReadAll.
            Assert.IsAssignableFrom<System.Xml.XmlException>(manager.FieldFlagCatalogs[0].Exception);
        }

        [Fact]
        public void ManagerReadsTheCardLevelABCurvesCatalogAsTheGlobalCurves()
        {
            var track = new DefLineShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            ISpatialValueDouble slope = track.AddSpatialValueDouble();
            // One curve of three points: a slope of 999.9 starts it, the point (-999.9, -999.9) ends it.
            foreach (double[] xys in new[] { new[] { -93.05, 41.02, 999.9 }, new[] { -93.04, 41.02, 0 }, new[] { -93.03, 41.02, 0 }, new[] { -999.9, -999.9, 0 } })
            {
                // Each curve point is its own one-point shape, and the slope set next belongs to
                // that shape.
                track.NewShape().NewPart().NewPoint().SetXY(xys[0], xys[1]);
                slope.Value = xys[2];
            }
            // The AB curve catalog is stored at card level, but the manager below is opened on the
            // RCD subfolder. The test checks that CardPath keeps that path and that the card-level
            // curves are still found.
            var global = new ABCurveGlobalCatalog();
            global.ABCurves.Add(new ABCurve("Curve A", Guid.NewGuid(), Modified, Node, GeometryType.Point, "ABCurve1", 1, null,
                Vn("vrEastShiftComponent", 0, "m"), Vn("vrNorthShiftComponent", 0, "m"),
                new SpatialPoints(Vn("vrLatitude", 41.02, "arcdeg"), Vn("vrLongitude", -93.05, "arcdeg")),
                new SpatialPoints(Vn("vrLatitude", 41.02, "arcdeg"), Vn("vrLongitude", -93.03, "arcdeg")), Vn("vrHeading", 90, "arcdeg")) { ShapeLayer = track, Slope = slope });
            global.Store(card);

            var manager = new SpatialCatalogManager(Path.Combine(card, "RCD"), new Parameters());
            manager.ReadAll(true);

            Assert.Equal(Path.Combine(card, "RCD"), manager.CardPath);
            Assert.Null(manager.ABCurveGlobalCatalog.Exception);
            Assert.Equal("Curve A", manager.ABCurveGlobalCatalog.ABCurves[0].Name);
            Assert.Equal(4, manager.ABCurveGlobalCatalog.ABCurves[0].ShapeLayer.ShapeCount); // the three points and the end marker
            // Only the card-level catalog was stored, so the manager finds no field-level AB curve
            // catalogs.
            Assert.Equal(0, manager.ABCurveFieldImportExportCatalogs.Count);
        }

        [Fact]
        public void ABCurvePointsBeforeAnyPartMarkerAreStoredAsTheirOwnCurve()
        {
            // This layer has six points: two curves of two points, each followed by a (-999.9,
            // -999.9) end marker, and every slope is 0.
            var track = new DefLineShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            ISpatialValueDouble slope = track.AddSpatialValueDouble();
            // Two curves of two points each, none of them starting with a slope of 999.9.
            foreach (double[] xy in new[] { new[] { -93.05, 41.02 }, new[] { -93.04, 41.02 }, new[] { -999.9, -999.9 }, new[] { -93.03, 41.03 }, new[] { -93.02, 41.03 }, new[] { -999.9, -999.9 } })
            {
                track.NewShape().NewPart().NewPoint().SetXY(xy[0], xy[1]);
                slope.Value = 0;
            }
            var global = new ABCurveGlobalCatalog();
            global.ABCurves.Add(new ABCurve("Curve A", Guid.NewGuid(), Modified, Node, GeometryType.Point, "ABCurve1", 1, null,
                Vn("vrEastShiftComponent", 0, "m"), Vn("vrNorthShiftComponent", 0, "m"),
                new SpatialPoints(Vn("vrLatitude", 41.02, "arcdeg"), Vn("vrLongitude", -93.05, "arcdeg")),
                new SpatialPoints(Vn("vrLatitude", 41.03, "arcdeg"), Vn("vrLongitude", -93.02, "arcdeg")), Vn("vrHeading", 90, "arcdeg")) { ShapeLayer = track, Slope = slope });
            global.Store(card);

            // As in the test above, the manager is opened on the card's RCD subfolder so it finds
            // the card-level AB curve catalog.
            var manager = new SpatialCatalogManager(Path.Combine(card, "RCD"), new Parameters());
            manager.ReadAll(true);

            Assert.Null(manager.ABCurveGlobalCatalog.Exception);
            ISpatialShapeLayer read = manager.ABCurveGlobalCatalog.ABCurves[0].ShapeLayer;
            Assert.Equal(6, read.ShapeCount); // two curves of two points, each closed by an end marker
            First(read);
            // First leaves shape 0 current, and three more moves reach shape 3. That is the first
            // point of the second curve, just after the first end marker, so its x must be -93.03.
            for (int i = 0; i < 3; i++) read.MoveToNextShape();
            read.CurrentShape.ResetPartCursor(); read.CurrentShape.MoveToNextPart();
            read.CurrentShape.CurrentPart.ResetPointCursor(); read.CurrentShape.CurrentPart.MoveToNextPoint();
            Assert.Equal(-93.03, read.CurrentShape.CurrentPart.CurrentPoint.X.SourceValue, 6);
        }

        [Fact]
        public void WaterManagementCatalogStoresABenchmarkElevationAndFillsItBack()
        {
            Guid field = Guid.NewGuid();
            var catalog = new WaterManagementCatalog(field) { Setup = new Setup() };
            // The latitude has seven decimal places and is checked to nine places, so the stored
            // text must keep all of its digits.
            catalog.BenchmarkElevationCollection.Add(new BenchmarkElevation { Name = "Bench 1", SourceNode = Node, LastModified = Modified,
                Latitude = 41.0512345, Longitude = -93.05, Elevation = Vn("vrElevation", 301.5, "m"), RecordedDate = Modified, FieldRef = field });
            catalog.Store(card);

            var read = new WaterManagementCatalog(field);
            read.Fill(card, true);
            Assert.Null(read.Exception);
            BenchmarkElevation bench = read.BenchmarkElevationCollection[0];
            Assert.Equal(41.0512345, bench.Latitude, 9);
            Assert.Equal(-93.05, bench.Longitude, 9);
            Assert.Equal(301.5, bench.Elevation.SourceValue, 6);
            Assert.Equal(field, bench.FieldRef);
        }

        [Fact]
        public void BenchmarkElevationReadsARecordedDateHeldOnItsOwnElement()
        {
            // The element carries only its attributes, and the recorded time has a Z suffix.
            // DateTime equality compares only ticks and ignores Kind, so the test expects the time
            // read back to keep the written clock time of 08:30.
            var navigator = new System.Xml.XPath.XPathDocument(new StringReader("<BenchmarkElevation name='Bench 1' erid='" + Guid.NewGuid().ToString("B")
                + "' lastModified='2020-05-01T12:00:00' sourceNode='" + Node.ToString("B") + "' recordedDate='2021-06-02T08:30:00Z' />")).CreateNavigator();
            navigator.MoveToFirstChild();
            var read = new BenchmarkElevation();
            read.DeSerialize(navigator, new RallaRia.Utilities.VersionInfo(1, 0));
            Assert.Equal(new DateTime(2021, 6, 2, 8, 30, 0), read.RecordedDate);
        }

        [Fact]
        public void CatalogsStoredWithoutASetupFillBack()
        {
            // Each catalog is stored with no Setup assigned and with nothing added to it. Each is
            // then filled from the same card and must report no exception.
            Guid field = Guid.NewGuid(), flag = Guid.NewGuid();
            new ABCurveFieldImportExportCatalog(field).Store(card);
            new FieldImportExportCatalog(field).Store(card);
            new WaterManagementCatalog(field).Store(card);
            new FieldFlagCatalog(field, flag).Store(card);

            var abCurves = new ABCurveFieldImportExportCatalog(field);
            abCurves.Fill(card);
            var importExport = new FieldImportExportCatalog(field);
            importExport.Fill(card);
            var water = new WaterManagementCatalog(field);
            water.Fill(card, true);
            var flags = new FieldFlagCatalog(field, flag);
            flags.Fill(card);
            Assert.Null(abCurves.Exception);
            Assert.Null(importExport.Exception);
            Assert.Null(water.Exception);
            Assert.Null(flags.Exception);
        }

        [Fact]
        public void ByteColumnGetsAByteDataPlaneAndIsStoredAndReadBack()
        {
            var points = new DefPointShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            // A byte column holding 7 on the single point.
            ISpatialValueByte zone = points.AddSpatialValueByte();
            ((IPointShape)points.NewShape()).SetXY(-93.05, 41.05);
            zone.Value = 7;
            Directory.CreateDirectory(card);
            string path = Path.Combine(card, "Zones.shp");
            // The ref slope argument is passed as null to both the export and the import; none of
            // this layer's values are a slope.
            ISpatialValueDouble slope = null;
            // CreateDataPlane builds the data plane from the byte value itself. Reading it back
            // with a byte data plane definition must give an ISpatialValueByte that holds 7 again.
            RCDSpatialLayerExporter.ExportShapeLayer(path, points, new[] { DataPlaneDefinition.CreateDataPlane(zone, "Zone") }, SpatialShapeLayerType.Point, false, ref slope);

            var read = new DataPlaneDefinitionByte("Zone");
            First(RCDSpatialLayerImporter.ImportShapeLayer(path, new DataPlaneDefinition[] { read }, SpatialShapeLayerType.Point, false, ref slope));
            Assert.Equal(7, ((ISpatialValueByte)read.SpatialValue).Value);
        }

        [Fact]
        public void InvalidValueInASixteenBitColumnReadsBackInvalid()
        {
            var points = new DefPointShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            ISpatialValueInt32 signal = points.AddSpatialValueInt32();
            ((IPointShape)points.NewShape()).SetXY(-93.05, 41.05);
            signal.Value = 255;
            ((IPointShape)points.NewShape()).SetXY(-93.04, 41.05);
            signal.SetInvalid();
            Directory.CreateDirectory(card);
            string path = Path.Combine(card, "Signals.shp");
            ISpatialValueDouble slope = null;
            // The Int32 column is written through an Int64 data plane definition. The first point
            // holds 255 and the second is marked invalid.
            var write = new DataPlaneDefinitionInt64("Signal") { SpatialValue = signal };
            RCDSpatialLayerExporter.ExportShapeLayer(path, points, new DataPlaneDefinition[] { write }, SpatialShapeLayerType.Point, false, ref slope);

            var read = new DataPlaneDefinitionInt64("Signal");
            ISpatialShapeLayer layer = RCDSpatialLayerImporter.ImportShapeLayer(path, new DataPlaneDefinition[] { read }, SpatialShapeLayerType.Point, false, ref slope);
            // The cast is made once, right after import. Moving the layer's cursor then changes
            // what the same value object reads: 255 on the first shape and invalid on the second.
            var value = (ISpatialValueInt32)read.SpatialValue;
            First(layer);
            Assert.Equal(255, value.Value);
            Assert.True(layer.MoveToNextShape());
            Assert.False(value.IsValid());
        }

        [Fact]
        public void ABCurveWithoutSlopesIsStoredAsOneCurve()
        {
            // No Slope column is given to this curve. Its two points and the end marker must still
            // read back as three shapes.
            var track = new DefLineShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            foreach (double[] xy in new[] { new[] { -93.05, 41.02 }, new[] { -93.04, 41.02 }, new[] { -999.9, -999.9 } })
                track.NewShape().NewPart().NewPoint().SetXY(xy[0], xy[1]);
            var global = new ABCurveGlobalCatalog();
            global.ABCurves.Add(new ABCurve("Curve A", Guid.NewGuid(), Modified, Node, GeometryType.Point, "ABCurve1", 1, null,
                Vn("vrEastShiftComponent", 0, "m"), Vn("vrNorthShiftComponent", 0, "m"),
                new SpatialPoints(Vn("vrLatitude", 41.02, "arcdeg"), Vn("vrLongitude", -93.05, "arcdeg")),
                new SpatialPoints(Vn("vrLatitude", 41.02, "arcdeg"), Vn("vrLongitude", -93.04, "arcdeg")), Vn("vrHeading", 90, "arcdeg")) { ShapeLayer = track });
            global.Store(card);

            var manager = new SpatialCatalogManager(Path.Combine(card, "RCD"), new Parameters());
            manager.ReadAll(true);

            Assert.Null(manager.ABCurveGlobalCatalog.Exception);
            Assert.Equal(3, manager.ABCurveGlobalCatalog.ABCurves[0].ShapeLayer.ShapeCount); // two points and the end marker
        }
    }
}
