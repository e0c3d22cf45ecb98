/*
 * Drives the host-side readers against cards written by CardWriter. The host calls ValidateFolder
 * with a device loader, which lists the card's files, then ReadFiles with that list and a summary
 * loader. The summary keys its domains, tasks, operators, machines and products by the source
 * objects' Erid strings. Other tests cover boundary WKT under a comma locale, a file left
 * unselected, finding and copying guidance lines, refusing a folder without RCD, and the yield
 * reader's harvest options dialog. That dialog is driven from a timer and stores its choices under
 * a per-user registry key.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using TorraNor.COM.FODM;
using TorraNor.FODDs.eicFOD;
using Xunit;
using static RallaRia.Tests.Fodm.CardWriter;

namespace RallaRia.Tests.Fodm
{
    public class FoddTests
    {
        [Fact]
        public void SetupReaderReadsACardsSetupIntoTheSummary()
        {
            using (CardWriter card = new CardWriter())
            {
                Setup s = card.Setup;
                // Adds one object of each setup kind, so every summary collection checked below
                // has an entry.
                s.Operators.Add(new Operator("Pat", Guid.NewGuid(), Modified, Node, true, ""));
                MachineType tractor = new MachineType("Tractor", Guid.NewGuid(), Modified, Node, true, 2);
                Machine machine = new Machine("8R", Guid.NewGuid(), Modified, Node, true, "SN123", tractor);
                ImplementType planterType = new ImplementType("Planter", Guid.NewGuid(), Modified, Node, true, 3);
                Implement planter = new Implement("DB60", Guid.NewGuid(), Modified, Node, true, "P1", planterType);
                s.MachineTypes.Add(tractor); s.Machines.Add(machine); s.ImplementTypes.Add(planterType); s.Implements.Add(planter);
                s.Tasks.Add(new Task("Spring", Guid.NewGuid(), Modified, Node, "", machine, null, true));
                FertilizerType nitrogen = new FertilizerType("Nitrogen", Guid.NewGuid(), Modified, Node, 1);
                s.FertilizerTypes.Add(nitrogen);
                s.Fertilizers.Add(new Fertilizer("Urea", Guid.NewGuid(), Modified, Node, true, null, "", MaterialClassification.Dry, 7, nitrogen));
                ChemicalType herbicide = new ChemicalType("Herbicide", Guid.NewGuid(), Modified, Node, 2);
                s.ChemicalTypes.Add(herbicide);
                s.Chemicals.Add(new Chemical("Glyphosate", Guid.NewGuid(), Modified, Node, true, null, "", MaterialClassification.Liquid, 8, false, herbicide));
                // The crop's numeric ID is 1. The summary keys that crop as "C:1" and its
                // commodity product as "P:1".
                Crop corn = new Crop(1, Modified, Node, "Corn", true, null, null, null, null, null, null);
                CropVariety hybrid = new CropVariety("P1234", Guid.NewGuid(), Modified, Node, true, 3, null, false, false, new DefaultLot(new SeedWeight()));
                corn.CropVarieties.Add(hybrid);
                s.Crops.Add(corn);
                card.WriteSetup();
                card.WriteFieldCatalog(card.Field.Erid, false);

                // The host's part: validate the folder, then read the file it lists.
                eicSetupReader reader = (eicSetupReader)Microsoft.VisualBasic.Interaction.CreateObject("eicFOD.eicSetupReader");
                foDeviceLoader device = new foDeviceLoader();
                foSummaryLoader loader = new foSummaryLoader();
                // Validation fills device.Device.Files, and ReadFiles reads exactly that list.
                Assert.True(reader.ValidateFolder(device, card.Card, null));
                Assert.True(reader.ReadFiles(loader, device.Device.Files, null));

                foSummary summary = (foSummary)loader.Summary;
                IfoDomain field = summary.Domains[card.Field.Erid.ToString()];
                Assert.Equal("North 40", field.Name);
                // The field's reported area of 40 ac reads back as 40, to 6 decimal places.
                Assert.Equal(40, field.ReportedArea.Value, 6);
                // Coordinates appear in shortest form, with a point as the decimal separator and
                // no repeated closing point.
                Assert.Equal("POLYGON((-93.1 41,-93 41,-93 41.1,-93.1 41.1))", field.BoundaryWKT);
                // ParentKey leads from the field to the farm, and from the farm to a client
                // domain.
                IfoDomain farm = summary.Domains[((foDomain)field).ParentKey];
                Assert.Equal("Home farm", farm.Name);
                Assert.Equal(FODM_DomainTypes.fodmDomainTypeClient, summary.Domains[((foDomain)farm).ParentKey].DomainType);
                Assert.Equal("Spring", ((foTask)summary.Tasks[s.Tasks[0].Erid.ToString()]).Name);
                Assert.Equal("Pat", summary.Operators[s.Operators[0].Erid.ToString()].Name);
                Assert.Equal("Tractor", summary.Machines[machine.Erid.ToString()].SubType);
                Assert.Equal("Planter", summary.Machines[planter.Erid.ToString()].SubType);
                Assert.Equal("Nitrogen", summary.Products[s.Fertilizers[0].Erid.ToString()].SubType);
                IfoProduct glyphosate = summary.Products[s.Chemicals[0].Erid.ToString()];
                Assert.Equal("Herbicide", glyphosate.SubType);
                Assert.Equal(FODM_ProductTypes.fodmProductTypeChemial, glyphosate.ProductType);
                Assert.Equal(FODM_ProductTypes.fodmProductTypeCommodity, summary.Products["P:1"].ProductType);
                // A crop variety's subtype is the key of its crop, and that crop lists the
                // commodity "P:1".
                Assert.Equal("C:1", summary.Products[hybrid.Erid.ToString()].SubType);
                Assert.Contains("P:1", ((foCrop)summary.Crops["C:1"]).Commodities);
            }
        }

        [Fact]
        public void BoundaryOfAFieldWithAHoleIsValidWktUnderACommaLocale()
        {
            using (CardWriter card = new CardWriter())
            {
                card.WriteSetup();
                card.WriteFieldCatalog(card.Field.Erid, false, true);
                CultureInfo culture = CultureInfo.CurrentCulture;
                // German formatting uses a comma as the decimal separator, yet the WKT must still
                // use points. The finally block restores the culture for the tests that follow.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    // ReadSetupFile reads the setup file directly, with no folder validation
                    // first.
                    IfoSummary3 summary = new eicSetupReader().ReadSetupFile(card.SetupPath);
                    // The hole comes back as a second ring, after the outer one.
                    Assert.Equal("POLYGON((-93.1 41,-93 41,-93 41.1,-93.1 41.1),(-93.06 41.04,-93.06 41.06,-93.04 41.06,-93.04 41.04))",
                        summary.Domains[card.Field.Erid.ToString()].BoundaryWKT);
                }
                finally { CultureInfo.CurrentCulture = culture; }
            }
        }

        [Fact]
        public void SetupFileThatIsNotSelectedIsNotRead()
        {
            using (CardWriter card = new CardWriter())
            {
                card.WriteSetup();
                eicSetupReader reader = new eicSetupReader();
                foDeviceLoader device = new foDeviceLoader();
                foSummaryLoader loader = new foSummaryLoader();
                Assert.True(reader.ValidateFolder(device, card.Card, null));
                // Only the setup file was written, and clearing Selected on Files[1] makes
                // ReadFiles return false with no domains loaded.
                device.Device.Files[1].Selected = false;

                Assert.False(reader.ReadFiles(loader, device.Device.Files, null));
                Assert.Equal(0, loader.Summary.Domains.Count);
            }
        }

        [Fact]
        public void CurvedLineInTheCatalogsNamespaceIsFound()
        {
            string folder = Path.Combine(Path.GetTempPath(), "card001_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The catalog is hand-written with only its XML namespace and one CurvedTrackLine
                // element, so the search must match elements in that namespace.
                File.WriteAllText(Path.Combine(folder, "ImportExport.SpatialCatalog"), "<SpatialCatalog xmlns=\"urn:schemas-rallaria-com:RCD:SpatialCatalog\">" +
                    "<SpatialItems><CurvedTrackLine name=\"Curve1\" fileName=\"Curve1.fdShape\" /></SpatialItems></SpatialCatalog>");
                Assert.True(new eicSetupReader().GuidanceLinesExist(folder));
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void CardFolderWithoutRcdIsRefused()
        {
            string folder = Path.Combine(Path.GetTempPath(), "card001_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The setup reader says no; the yield FODD accepts the folder but lists no file.
                foDeviceLoader device = new foDeviceLoader();
                // The folder has no RCD subfolder. The setup reader rejects it, while the yield
                // reader accepts it but lists no files.
                Assert.False(new eicSetupReader().ValidateFolder(device, folder, null));
                Assert.True(new eicYield().ValidateFolder(device, folder, null));
                Assert.Equal(0, device.Device.Files.Count);
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void GuidanceLinesAreCopiedToAFieldWithoutLines()
        {
            using (CardWriter card = new CardWriter())
            {
                // The second field's catalog has a boundary but no track line.
                Guid to = Guid.NewGuid();
                card.WriteFieldCatalog(card.Field.Erid, true);
                card.WriteFieldCatalog(to, false);
                string toFolder = Path.Combine(card.Card, "RCD", to.ToString());
                eicSetupReader reader = new eicSetupReader();
                Assert.False(reader.GuidanceLinesExist(toFolder));

                Assert.True(reader.CopyGuidanceLines(card.FieldFolder, toFolder));

                Assert.True(reader.GuidanceLinesExist(toFolder));
                // The copy brings the track's shape file along, named from the catalog entry's
                // fileName.
                Assert.True(File.Exists(Path.Combine(toFolder, "Curve1.fdShape")));
            }
        }

        /// <summary>
        /// The dialog stores its options under this per-user key. The test deletes it before and
        /// after, so each run starts empty.
        /// </summary>
        const string GrainKey = @"Software\VB And VBA Program Settings\FODM\TorraNorGS2\GrainImport";

        // Runs the action on the harvest options dialog once ShowAdvanced has shown it.
        static bool ShowAdvanced(eicYield yield, Action<Form> onDialog)
        {
            // A Windows Forms timer ticks on the UI thread while ShowAdvanced's dialog is open.
            // Every 50 ms it looks for the visible dialog and stops before acting, so onDialog
            // runs only once.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                    if (form is frmGrainHarvestParameters && form.Visible) { timer.Stop(); onDialog(form); return; }
            };
            timer.Start();
            // The timer is disposed whether or not the dialog ever appeared.
            try { return yield.ShowAdvanced(); } finally { timer.Dispose(); }
        }

        static T Control<T>(Form form, string name)
        {
            // Reads a private instance field of the dialog by reflection, so the names passed in
            // must match the dialog's field names.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void HarvestOptionsAreSavedToTheRegistryAndReadBack()
        {
            Registry.CurrentUser.DeleteSubKeyTree(GrainKey, false);
            try
            {
                // OK makes ShowAdvanced return true and saves the options; MergeRegions is stored
                // as the string "False".
                Assert.True(ShowAdvanced(new eicYield(), form =>
                {
                    Control<CheckBox>(form, "chkMerge").Checked = false;
                    Control<TextBox>(form, "txtYieldDelay").Text = "9";
                    Control<Button>(form, "cmdOK").PerformClick();
                }));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GrainKey))
                    Assert.Equal("False", key.GetValue("MergeRegions"));

                // A new FODD reads the saved options into the dialog; Cancel saves nothing.
                bool merge = true; string delay = null;
                // merge starts as true, so the later Assert.False shows that the new dialog loaded
                // the saved value. Cancel makes ShowAdvanced return false.
                Assert.False(ShowAdvanced(new eicYield(), form =>
                {
                    merge = Control<CheckBox>(form, "chkMerge").Checked;
                    delay = Control<TextBox>(form, "txtYieldDelay").Text;
                    Control<Button>(form, "cmdCancel").PerformClick();
                }));
                Assert.False(merge);
                Assert.Equal("9", delay);
            }
            finally { Registry.CurrentUser.DeleteSubKeyTree(GrainKey, false); }
        }
    }
}
