/*
 * Drives the setup reader's main form through its button handlers as a user would, against card
 * folders built on disk, and checks the summary and shapefiles it writes. Click stores the start
 * folder in the per-user registry, shows the form, and invokes a private handler by reflection.
 * While the handler runs, a timer answers every dialog that opens. The CardWriter helper supplies
 * card folders with setup, catalog and prescription files.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using RallaRia.EIC.ModelsImpl.Factories;
using RallaRia.Tests.Fodm;
using TorraNor.GS2.GS2SetupReader;
using Xunit;
using PrescriptionType = RallaRia.EIC.Models.RCD.Enums.PrescriptionType;

namespace RallaRia.Tests.SetupReader
{
    public class SetupReaderTests
    {
        /// <summary>
        /// Per-user registry path that holds the form's last-used folders; Click writes the start
        /// folder here before the form opens.
        /// </summary>
        const string Key = @"Software\VB And VBA Program Settings\FODM\TorraNorGS2\SetupReader";

        // Clicks a button of the main form with the folder browser starting at the given folder.
        // Every dialog the handler opens (the folder browser, a message box) is answered with its
        // accept button, or closed; their titles are returned.
        static string Click(string handler, string lastFolderValue, string folder)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
                key.SetValue(lastFolderValue, folder);
            string seen = "";
            using (frmMain form = new frmMain())
            using (Timer timer = new Timer { Interval = 100 })
            {
                form.Show();
                // The handler shows modal dialogs on this thread, and the timer's Tick still fires
                // inside their message loop, so it can answer them. Each tick handles at most one
                // visible form other than the main one.
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                    if (dialog == null) return;
                    seen += dialog.Text + "|";
                    // Pressing the accept button takes the dialog's default choice; a dialog
                    // without one is closed instead.
                    if (dialog.AcceptButton != null) dialog.AcceptButton.PerformClick(); else dialog.Close();
                };
                timer.Start();
                // The handlers are private instance methods with the usual (sender, EventArgs)
                // parameters, hence these binding flags and the two arguments.
                typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            return seen;
        }

        [Fact]
        public void ReadSetupWritesTheSummaryTheBoundariesAndThePrescriptions()
        {
            using (CardWriter card = new CardWriter())
            {
                card.WriteSetup();
                card.WriteFieldCatalog(card.Field.Erid, false);
                card.WriteRx();

                // The setup handler starts at the card root; the asserts expect the summary and
                // merged boundaries there, and the boundary and prescription shapefiles in the
                // field folder.
                Click("button1_Click", "LastSetupFolder", card.Card);

                Assert.Contains("North 40", File.ReadAllText(Path.Combine(card.Card, "Summary.fsf")));
                Assert.True(File.Exists(Path.Combine(card.Card, "Boundaries.shp")));
                Assert.True(File.Exists(Path.Combine(card.FieldFolder, "Boundary", "Boundary.shp")));
                var cells = Shapefile.ReadAllFeatures(Path.Combine(card.FieldFolder, "Nitrogen.shp"));
                Assert.Equal(6, cells.Length);
                // The prescription has six cells, and 150 is the highest rate among them.
                Assert.Equal(150d, cells.Max(c => (double)c.Attributes["Rate"]), 6);
            }
        }

        [Fact]
        public void ReadCatalogWritesTheFieldsPrescriptions()
        {
            using (CardWriter card = new CardWriter())
            {
                card.WriteRx();

                Click("cmdReadBrowser_Click", "LastCatalogFolder", card.FieldFolder);

                var cells = Shapefile.ReadAllFeatures(Path.Combine(card.FieldFolder, "Nitrogen.shp"));
                // Only the prescription is written, yet the catalog handler still produces the
                // cell shapefile, with a lowest rate of 100.
                Assert.Equal(100d, cells.Min(c => (double)c.Attributes["Rate"]), 6);
            }
        }

        [Fact]
        public void ReadCatalogGivesEachCellOfAConvertedPrescriptionItsZonesRate()
        {
            string card = Path.Combine(Path.GetTempPath(), "rx008_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(card, "RCD"));
            try
            {
                // Two zones, west 120.5 and east 150.25 over the south half only: the north-east
                // quarter of the grid lies outside the prescription.
                var factory = new GeometryFactory();
                // Each zone is a rectangle 0.001° wide, given by its east edge, its north edge and
                // its rate; every zone's south edge is latitude 42.0.
                Func<double, double, double, Feature> zone = (east, north, rate) => new Feature(factory.ToGeometry(
                    new Envelope(east - 0.001, east, 42.0, north)), new AttributesTable { { "RATE", rate } });
                Feature[] zones = { zone(-93.499, 42.001, 120.5), zone(-93.498, 42.0005, 150.25) };
                Shapefile.WriteAllFeatures(zones, Path.Combine(card, "north40.shp"));
                GS2ModelFactory.Create(Path.Combine(card, "RCD"), Guid.NewGuid()).CreateRxConverter()
                    .Convert(card, "north40.shp", PrescriptionType.ApplicationByMass, "RATE", 5, 10, "lb1ac-1");
                // Single throws unless exactly one folder was created.
                string folder = Directory.GetDirectories(Path.Combine(card, "RCD")).Single();

                Click("cmdReadBrowser_Click", "LastCatalogFolder", folder);

                var cells = Shapefile.ReadAllFeatures(Path.Combine(folder, "north40.shp"));
                // Each square has the rate of the zone its centre lies in, or a cell's size (0.0001°)
                // from; none lies farther outside.
                Assert.All(cells, c => Assert.Contains(zones, z => (double)z.Attributes["RATE"] == (double)c.Attributes["Rate"]
                    && z.Geometry.Distance(c.Geometry.Centroid) < 0.0001));
                Assert.Contains(cells, c => (double)c.Attributes["Rate"] == 150.25);
                Assert.Contains(cells, c => (double)c.Attributes["Rate"] == 120.5);
            }
            finally { Directory.Delete(card, true); }
        }

        [Fact]
        public void ReadSetupRefusesAFolderWithoutSetupFds()
        {
            string folder = Path.Combine(Path.GetTempPath(), "card008_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // An empty folder has no setup file, so the handler shows a dialog with this title
                // and writes nothing into the folder.
                Assert.Contains("Invalid Card Image", Click("button1_Click", "LastSetupFolder", folder));
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally { Directory.Delete(folder, true); }
        }
    }
}
