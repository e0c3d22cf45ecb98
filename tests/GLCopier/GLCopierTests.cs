/*
 * Drives the copier form through reflection, with no window shown, against RCD card folders that
 * are built in a temporary directory. The constructor swaps in an image list of four solid colours
 * and runs the form's load handler. Each test then fills a grid with `Load`, finds rows by their
 * first cell, and calls private drag, drop and apply handlers directly. `ImageIndex` reads a row's
 * colour back to an index, which checks the node image the form chose. `PointOn` turns a row into
 * a client point for those handlers. `Dispose` removes every card the instance wrote.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1FlexGrid;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;
using TorraNor.FODDs.eicFOD;
using TorraNor.GS2.GS2GLCopier;
using Xunit;

namespace RallaRia.Tests.GLCopier
{
    public class GLCopierTests : IDisposable
    {
        /// <summary>
        /// One node GUID, shared by every client, farm and field that `Card` writes.
        /// </summary>
        static readonly Guid Node = Guid.NewGuid();
        static readonly Color[] ImageColors = { Color.Red, Color.Lime, Color.Blue, Color.Yellow };
        /// <summary>
        /// A separate root for each instance, so the cards of one test never meet those of another;
        /// `Dispose` deletes it with everything under it.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly FrmMain _form = new FrmMain();

        public GLCopierTests()
        {
            // Four told-apart images in place of the blank placeholders, so a node's image shows its index.
            ImageList images = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
            foreach (Color color in ImageColors)
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
                images.Images.Add(bitmap);
            }
            // The list is replaced before the load handler runs, and `ImageIndex` later maps each
            // row image back to its position in `ImageColors`.
            Set("imageList", images);
            Call("FrmMain_Load", null, EventArgs.Empty);
        }

        public void Dispose()
        {
            _form.Dispose();
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// These reflection helpers find only non-public instance members of `FrmMain`; a misspelt
        /// name returns null from `GetField`/`GetMethod` and fails with a `NullReferenceException`.
        /// </summary>
        object Get(string field) { return typeof(FrmMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form); }
        void Set(string field, object value) { typeof(FrmMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, value); }
        object Call(string method, params object[] args) { return typeof(FrmMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, args); }

        // A card's RCD folder: setup.fds (written by 020's SetupFile) with one client and farm; each
        // field named "L…" gets a catalog with an AB line, "M…" an empty catalog (a map), others none.
        string Card(string name, params string[] fields)
        {
            string rcd = Path.Combine(_root, name, "RCD");
            Directory.CreateDirectory(rcd);
            DateTime now = DateTime.Now;
            Setup setup = new Setup();
            Client client = new Client("Svensson", Guid.NewGuid(), now, Node, true);
            Farm farm = new Farm("North", Guid.NewGuid(), now, Node, true, client);
            setup.Clients.Add(client);
            setup.Farms.Add(farm);
            foreach (string f in fields)
            {
                Field field = new Field(f, Guid.NewGuid(), now, Node, new VariableNumber("vrReportedFieldArea",
                    new BaseNumber(10, UnitSystemManager.Instance.UnitOfMeasures["ac"])), true, farm);
                setup.Fields.Add(field);
                // Only names starting with 'N' are left without a field folder; every other name
                // gets a catalog, which is empty unless the name starts with 'L'.
                if (f[0] == 'N') continue;
                string folder = Path.Combine(rcd, field.Erid.ToString());
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "ImportExport.SpatialCatalog"),
                    "<SpatialCatalog xmlns=\"urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport\"><SpatialItems>" +
                    (f[0] == 'L' ? "<ABLine name=\"AB\" />" : "") + "</SpatialItems></SpatialCatalog>");
            }
            SetupFile file = new SetupFile("en", setup);
            file.SourceApplication = new SourceApplication(1, 0, 0, 0, "Tests", Guid.NewGuid(), Node, Guid.NewGuid());
            using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(rcd, "setup.fds"), System.Text.Encoding.UTF8))
                file.Serialize(writer, new VersionInfo(1, 1));
            return rcd;
        }

        C1FlexGrid Load(string grid, string folder)
        {
            ((TextBox)Get(grid == "gridSrc" ? "txtBoxSrcPath" : "txtBoxDestPath")).Text = folder;
            Call("LoadGrid", Get(grid), folder);
            return (C1FlexGrid)Get(grid);
        }

        static Row Find(C1FlexGrid grid, string name)
        {
            foreach (Row row in grid.Rows)
                if (name.Equals(row[0])) return row;
            return null;
        }

        static int ImageIndex(Row row)
        {
            // Reads the centre pixel of the 16×16 image, which `g.Clear` painted in a single
            // colour.
            int argb = ((Bitmap)row.Node.Image).GetPixel(8, 8).ToArgb();
            // Gives -1 when the colour matches none of the four.
            return Array.FindIndex(ImageColors, c => c.ToArgb() == argb);
        }

        // A client point on the row: the rows are drawn from the top, header first.
        static Point PointOn(C1FlexGrid grid, Row row)
        {
            int y = 0;
            // Adds up the displayed heights of every row above, the header included. With 20-pixel
            // rows, row index 2 gives y = 40 and the point (10, 42), two pixels inside the row.
            for (int i = 0; i < row.Index; i++) y += grid.Rows[i].HeightDisplay;
            return new Point(10, y + 2);
        }

        [Fact]
        public void LoadGridShowsClientFarmAndTheFieldsWithAMap()
        {
            C1FlexGrid dest = Load("gridDest", Card("dest", "Lines", "Map", "None"));

            // Header, client, farm, "Lines" and "Map" make 5 rows; "None" has no field folder and
            // gets no row.
            Assert.Equal(5, dest.Rows.Count);
            // The client row sits at node level 0 with the first image, and the farm row (next) at
            // level 1 with the second.
            Assert.Equal(new object[] { "Svensson", 0, 0 }, new object[] { dest.Rows[1][0], dest.Rows[1].Node.Level, ImageIndex(dest.Rows[1]) });
            Assert.Equal(new object[] { "North", 1, 1 }, new object[] { dest.Rows[2][0], dest.Rows[2].Node.Level, ImageIndex(dest.Rows[2]) });
            Assert.Equal(2, ImageIndex(Find(dest, "Lines")));
            Assert.Equal(3, ImageIndex(Find(dest, "Map")));
            Assert.Null(Find(dest, "None"));
        }

        [Fact]
        public void DroppedLinkIsAppliedAndTheFieldThenHasLines()
        {
            string destRcd = Card("dest", "Map");
            C1FlexGrid src = Load("gridSrc", Card("src", "Lines", "Map2"));
            C1FlexGrid dest = Load("gridDest", destRcd);
            // In the source grid, a field whose catalog is empty is not listed.
            Assert.Null(Find(src, "Map2"));

            Row target = Find(dest, "Map");
            // The source row's `UserData` is handed over just as a drag would carry it, and it is
            // dropped on the point of the target row.
            Call("CompleteDragDrop", PointOn(dest, target), Find(src, "Lines").UserData);
            // After the drop, columns 1 and 2 of the target row show the farm and field of the
            // linked source.
            Assert.Equal(new object[] { "North", "Lines" }, new object[] { target[1], target[2] });
            Call("btnApply_Click", null, EventArgs.Empty);

            // Applying clears the pending links, and the field's image changes to the one for a
            // field that has lines.
            Assert.Empty((Dictionary<string, string>)Get("m_destToSourceLinks"));
            Assert.Equal(2, ImageIndex(Find(dest, "Map")));
            // The destination card has one field folder, so index 0 is the field that received the
            // copy.
            Assert.True(new eicSetupReader().GuidanceLinesExist(Directory.GetDirectories(destRcd)[0]));
        }

        [Fact]
        public void TextDroppedOnAFieldIsIgnored()
        {
            C1FlexGrid dest = Load("gridDest", Card("dest", "Map"));
            Point point = dest.PointToScreen(PointOn(dest, Find(dest, "Map")));

            // The drop's coordinates are in screen space, which is why the point was converted
            // with `PointToScreen`; the payload is plain text, not row data.
            Call("gridDest_DragDrop", dest, new DragEventArgs(new DataObject("some text"), 0, point.X, point.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            Assert.Empty((Dictionary<string, string>)Get("m_destToSourceLinks"));
        }

        [Fact]
        public void DropOnAFieldThatHasLinesIsRefused()
        {
            C1FlexGrid src = Load("gridSrc", Card("src", "Lines"));
            C1FlexGrid dest = Load("gridDest", Card("dest", "LinesToo"));
            Point point = PointOn(dest, Find(dest, "LinesToo"));

            // Hovering over a field that already has lines offers no drop effect, and a forced
            // drop there adds no link.
            Assert.Equal(DragDropEffects.None, Call("DragOverUpdate", point));
            Call("CompleteDragDrop", point, Find(src, "Lines").UserData);
            Assert.Empty((Dictionary<string, string>)Get("m_destToSourceLinks"));
        }
    }
}
