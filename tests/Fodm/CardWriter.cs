/*
 * Builds a card in a unique temporary folder for the reader tests. A client, a farm and a field
 * share the fixed Modified time and Node, and the project's own writers serialize them. A test
 * creates one in a using block, adds any further setup objects to Setup, then calls WriteSetup,
 * WriteFieldCatalog and WriteRx as it needs; Dispose deletes the whole folder. Field folders are
 * named after the field's Erid, so tests find them by that ID.
 */
using System;
using System.IO;
using System.Xml;
using RallaRia.EIC.SpatialTools;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using RallaRia.EquipmentInterface.SpatialCatalog;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.UnitSystem;
using RallaRia.Utilities;

namespace RallaRia.Tests.Fodm
{
    // Writes a card folder with the project's own writers: RCD\setup.fds (020), and for the
    // field RCD\<field>\ImportExport.SpatialCatalog with a boundary and ExportOnly.SpatialCatalog
    // with a 3 x 2 prescription (023): a code a cell and the codes' rates, as 011 writes them.
    internal class CardWriter : IDisposable
    {
        /// <summary>
        /// One fixed time stamp for every object the writer creates, so all written records carry
        /// the same value.
        /// </summary>
        internal static readonly DateTime Modified = new DateTime(2020, 5, 1, 12, 0, 0);
        /// <summary>
        /// Static, so all cards and objects in one test run share the same node, including the
        /// source application in WriteSetup.
        /// </summary>
        internal static readonly Guid Node = Guid.NewGuid();
        /// <summary>
        /// Unique per instance, so parallel or repeated tests never share a card.
        /// </summary>
        internal readonly string Card = Path.Combine(Path.GetTempPath(), "card001_" + Guid.NewGuid().ToString("N"));
        internal readonly Setup Setup = new Setup();
        internal readonly Field Field;

        internal static UnitOfMeasure Uom(string id) { return UnitSystemManager.Instance.UnitOfMeasures[id]; }

        internal CardWriter()
        {
            // Each object is given its parent, client to farm to field, and the reader walks that
            // chain back through ParentKey.
            Client client = new Client("Grower", Guid.NewGuid(), Modified, Node, true);
            Farm farm = new Farm("Home farm", Guid.NewGuid(), Modified, Node, true, client);
            Field = new Field("North 40", Guid.NewGuid(), Modified, Node, new VariableNumber("vrReportedFieldArea",
                new BaseNumber(40, Uom("ac"))), true, farm);
            // All three must be in Setup for setup.fds to list the field under its farm and
            // client.
            Setup.Clients.Add(client); Setup.Farms.Add(farm); Setup.Fields.Add(Field);
        }

        public void Dispose() { if (Directory.Exists(Card)) Directory.Delete(Card, true); }

        internal string SetupPath { get { return Path.Combine(Card, "RCD", "setup.fds"); } }
        internal string FieldFolder { get { return Path.Combine(Card, "RCD", Field.Erid.ToString()); } }

        internal void WriteSetup()
        {
            // The RCD folder must exist before the XmlTextWriter opens the file there.
            Directory.CreateDirectory(Path.GetDirectoryName(SetupPath));
            SetupFile file = new SetupFile("en", Setup);
            file.SourceApplication = new SourceApplication(1, 0, 0, 0, "Tests", Guid.NewGuid(), Node, Guid.NewGuid());
            // The using block closes the writer, so the file is complete before a test reads it.
            using (XmlTextWriter writer = new XmlTextWriter(SetupPath, System.Text.Encoding.UTF8))
                file.Serialize(writer, new VersionInfo(1, 1));
        }

        // The field's catalog with a square boundary (and, when asked, a square hole in it) and,
        // when asked, a curved track line.
        internal void WriteFieldCatalog(Guid field, bool withTrack, bool withHole = false)
        {
            // The catalog gets its own empty Setup rather than the card's. Only the field ID ties
            // it to the setup file.
            var catalog = new FieldImportExportCatalog(field) { Setup = new Setup() };
            var polygons = new DefPolygonShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
            // The MBR covers latitudes 41.0 to 41.1 and longitudes -93.1 to -93.0, the same square
            // as the ring below.
            var boundary = new Boundary(Guid.NewGuid(), Modified, Node, GeometryType.Polygon, "Boundary",
                new MBR("", "arcdeg", "arcdeg", 41.1, 41.0, -93.0, -93.1)) { BoundaryLayer = polygons,
                BoundaryType = polygons.AddSpatialValueInt32(), BoundaryNameId = polygons.AddSpatialValueInt32(),
                ParentBoundaryId = polygons.AddSpatialValueInt32(), HeadlandLookupId = polygons.AddSpatialValueInt32(),
                SignalType = polygons.AddSpatialValueInt32() };
            // The attribute columns are added to the layer above, before the shape is created.
            IShape shape = polygons.NewShape();
            IPart ring = shape.NewPart();
            // X is longitude and Y is latitude. The four corners are given once each with no
            // repeated closing point, and the reader tests expect them back in this order.
            foreach (double[] xy in new[] { new[] { -93.1, 41.0 }, new[] { -93.0, 41.0 }, new[] { -93.0, 41.1 }, new[] { -93.1, 41.1 } })
                ring.NewPoint().SetXY(xy[0], xy[1]);
            if (withHole)
            {
                IPart hole = shape.NewPart();
                // The hole lies inside the outer square, from -93.06 to -93.04 and from 41.04 to
                // 41.06. It goes into the same shape as a second part.
                foreach (double[] xy in new[] { new[] { -93.06, 41.04 }, new[] { -93.06, 41.06 }, new[] { -93.04, 41.06 }, new[] { -93.04, 41.04 } })
                    hole.NewPoint().SetXY(xy[0], xy[1]);
            }
            boundary.BoundaryType.Value = 0; boundary.BoundaryNameId.Value = 1; boundary.ParentBoundaryId.Value = 0;
            boundary.HeadlandLookupId.Value = 0; boundary.SignalType.Value = 0;
            // Key 1 matches BoundaryNameId's value of 1, so the boundary's name resolves to
            // "Outer".
            boundary.NameIdPairs.Add(1, new BoundaryAttributes { Id = 1, Name = "Outer", Passable = true });
            catalog.Boundary = boundary;
            if (withTrack)
            {
                var track = new DefLineShapeLayer(Uom("arcdeg"), Uom("arcdeg"));
                ISpatialValueDouble slope = track.AddSpatialValueDouble();
                // Three one-point shapes step 0.01 in each axis, at (-93.05, 41.02), (-93.04,
                // 41.03) and (-93.03, 41.04). Slope is set to 0 after each one.
                for (int i = 0; i < 3; i++)
                {
                    track.NewShape().NewPart().NewPoint().SetXY(-93.05 + i * 0.01, 41.02 + i * 0.01);
                    slope.Value = 0;
                }
                // The reference latitude and longitude equal the first track point, and both
                // shifts are zero.
                catalog.CurvedTrackLine = new CurvedTrackLine(Guid.NewGuid(), Modified, Node, GeometryType.Line, "Curve1", null,
                    Vn("vrEastShiftComponent", 0, "m"), Vn("vrNorthShiftComponent", 0, "m"),
                    Vn("vrReferenceLatitude", 41.02, "arcdeg"), Vn("vrReferenceLongitude", -93.05, "arcdeg")) { ShapeLayer = track, Slope = slope };
            }
            // Stored under the card root, which puts the catalog in the field's folder under RCD.
            catalog.Store(Card);
        }

        // The field's export catalog with the prescription "Nitrogen": rates 100..150 kg/ha.
        internal void WriteRx()
        {
            var extent = new DefSpatialExtent();
            extent.Set(new BaseNumber(41.1, Uom("arcdeg")), new BaseNumber(41.0, Uom("arcdeg")), new BaseNumber(-93.0, Uom("arcdeg")), new BaseNumber(-93.1, Uom("arcdeg")));
            // The grid has 3 columns and 2 rows over the same square as the boundary.
            var raster = new DefRasterGridLayer(extent, 3, 2);
            ISpatialValueInt32 code = raster.AddSpatialValueInt32();
            var value = new PrescriptionDataValue { DataPlaneID = "Rate", SpatialValue = code, SourceUOM = "kg1ha-1", TargetUOM = "kg1ha-1", VariableRepresentation = "vrAppRateMassTarget" };
            for (int row = 0; row < 2; row++)
                for (int column = 0; column < 3; column++)
                {
                    raster.SetCurrentCell(column, row);
                    // Codes run from 0 to 5 as row * 3 + column, and each code's rate is 100 + 10
                    // * code. For example, row 1, column 2 gives code 5 and rate 150. The byte
                    // cast holds because codes never exceed 5.
                    code.Value = row * 3 + column;
                    value.AddRateValue((byte)code.Value, 100 + 10 * code.Value);
                }
            // Keyed by the card's own field, so the prescription lands in that field's folder.
            var catalog = new FieldExportCatalog(Field.Erid);
            catalog.PrescriptionLayers.Add(new PrescriptionLayer(Guid.NewGuid(), Modified, Node, "Nitrogen", GeometryType.RasterGrid, "Rx1", null, value) { PrescriptionRasterLayer = raster });
            catalog.Store(Card);
        }

        /// <summary>
        /// Builds a VariableNumber from a representation ID, a value and a unit ID, all looked up
        /// by name.
        /// </summary>
        internal static VariableNumber Vn(string vr, double value, string uom) { return new VariableNumber(vr, new BaseNumber(value, Uom(uom))); }
    }
}
