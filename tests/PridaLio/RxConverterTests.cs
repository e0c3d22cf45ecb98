/*
 * Drives the Rx converter's edit and main forms by reflection, checking how a shapefile row gets a
 * prescription template and is written to a card. Each test builds a main form with one generated
 * shapefile row and an edit form filled with good input, changes fields, and presses Done through
 * the private click handler. Results are read from Program's static state, from the saved template
 * list XML, and from the files ConvertRows writes under the card's RCD folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using RallaRia.PridaLio;
using Xunit;

namespace RallaRia.Tests.PridaLio
{
    public class RxConverterTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, Private).GetValue(form);
        }

        static void Set(EditForm form, string name, object value)
        {
            object control = Get<object>(form, name);
            // Sets an index for a combo box and text for a text box; for a radio button the value
            // is ignored and the button is checked, so Set can't uncheck one.
            if (control is ComboBox) ((ComboBox)control).SelectedIndex = (int)value;
            else if (control is TextBox) ((TextBox)control).Text = (string)value;
            else ((RadioButton)control).Checked = true;
        }

        /// <summary>Clicks Done; returns the text of the message box it showed (closed at once), or null.</summary>
        static string Done(EditForm form)
        {
            string shown = null;
            // The click handler runs on this thread. A message box it shows runs a modal loop that
            // pumps messages, so this timer ticks and closes the box. With no box the handler
            // returns before any tick, and shown stays null.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The forms are copied first, since closing a form changes Application.OpenForms
                // during the loop.
                var open = new List<Form>();
                foreach (Form f in Application.OpenForms) open.Add(f);
                foreach (Form box in open)
                    if (box.GetType().Name == "MessageBoxForm")
                    {
                        // The box's text is read from a private field of the message box form,
                        // which is found by its type name.
                        shown = (string)box.GetType().GetField("msgbox_text", Private).GetValue(box);
                        box.Close();
                    }
            };
            timer.Start();
            typeof(EditForm).GetMethod("_okButton_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty });
            timer.Stop();
            return shown;
        }

        /// <summary>A one-square polygon shapefile (WGS84 degrees) with the dBase column RATE (or the one named) = 120.5.</summary>
        static string MakeShapefile(string dir, string name = "field", string column = "RATE")
        {
            // The .shp and .shx share the 100-byte header written by header; its lengths are in
            // 16-bit words, as the shapefile format counts them.
            string shp = Path.Combine(dir, name + ".shp");
            double x0 = -93.5, y0 = 42.0, x1 = -93.49, y1 = 42.01;
            Action<BinaryWriter, int> header = (w, words) =>
            {
                w.Write(BigEndian(9994)); w.Write(new byte[20]); w.Write(BigEndian(words)); w.Write(1000); w.Write(5);
                foreach (double d in new[] { x0, y0, x1, y1, 0, 0, 0, 0 }) w.Write(d);
            };
            using (var w = new BinaryWriter(File.Create(shp)))
            {
                // 118 words: 100 header bytes, an 8-byte record header and 128 content bytes make
                // 236 bytes.
                header(w, 118);
                // Content length 64 words = 128 bytes: shape type 4, box 32, part and point counts
                // 8, part start 4, five points 80.
                w.Write(BigEndian(1)); w.Write(BigEndian(64)); w.Write(5);
                foreach (double d in new[] { x0, y0, x1, y1 }) w.Write(d);
                w.Write(1); w.Write(5); w.Write(0);
                // The first point repeats last, closing the square.
                foreach (double d in new[] { x0, y0, x0, y1, x1, y1, x1, y0, x0, y0 }) w.Write(d);
            }
            using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".shx"))))
            {
                // Header plus one 8-byte entry is 108 bytes, or 54 words; the entry's offset of 50
                // words lands just past the header.
                header(w, 54);
                w.Write(BigEndian(50)); w.Write(BigEndian(64));
            }
            using (var w = new BinaryWriter(File.Create(Path.ChangeExtension(shp, ".dbf"))))
            {
                // One record; header length 65 = 32 header bytes + 32 for the one field descriptor
                // + the 0x0D terminator; record length 9 = a deletion-flag byte + the 8-wide
                // field.
                w.Write(new byte[] { 3, 124, 1, 1 }); w.Write(1); w.Write((short)65); w.Write((short)9); w.Write(new byte[20]);
                // The field descriptor takes 32 bytes: name padded to 11, type N, 4 reserved,
                // width 8, one decimal, 14 reserved.
                w.Write(Encoding.ASCII.GetBytes(column.PadRight(11, '\0'))); w.Write((byte)'N'); w.Write(0); w.Write((byte)8); w.Write((byte)1); w.Write(new byte[14]);
                // The record starts with the blank deletion flag, leaving "   120.5" in the 8-wide
                // field; 0x1A ends the file.
                w.Write((byte)0x0D); w.Write(Encoding.ASCII.GetBytes("    120.5")); w.Write((byte)0x1A);
            }
            return shp;
        }

        static byte[] BigEndian(int value)
        {
            // On a little-endian machine the reversed bytes are big-endian, the order the
            // shapefile headers' big-endian fields need.
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>A main form with one shapefile row, an empty template list in a temp folder, and an edit form on the row filled with good input.</summary>
        static EditForm GoodEditForm(out MainForm main, out string dir)
        {
            dir = Path.Combine(Path.GetTempPath(), "rx009_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The static template list is pointed at this test's temp folder before it is created,
            // so tests never share templates.
            Program.TemplateListPath = Path.Combine(dir, "RallaRia.TemplateList.xml");
            Program.CreateTemplateList();
            main = new MainForm();
            main.AddShapeFile(MakeShapefile(dir));
            var form = new EditForm(main, Get<DataGridView>(main, "_grid").Rows[0]);
            Set(form, "_prescriptionTypeComboBox", 1);   // Chemical by weight
            Set(form, "_rxColumnNameComboBox", 1);       // RATE
            Set(form, "_unitsComboBox", 1);              // the English default, lb/ac
            Set(form, "_lossOfGPSRateTextBox", "5");
            Set(form, "_defaultRateTextBox", "10");
            return form;
        }

        [Fact]
        public void EditFormRefusesEachMissingOrBadFieldAndBuildsTheRowOnGoodInput()
        {
            // Each case holds a control, a bad value for it, and the exact message Done must show;
            // combo index 0 counts as no choice.
            var cases = new[]
            {
                Tuple.Create("_prescriptionTypeComboBox", (object)0, "Select a prescription type."),
                Tuple.Create("_rxColumnNameComboBox", (object)0, "Select an Rx column."),
                Tuple.Create("_unitsComboBox", (object)0, "Select the units."),
                Tuple.Create("_lossOfGPSRateTextBox", (object)"", "Enter a loss of GPS rate."),
                Tuple.Create("_lossOfGPSRateTextBox", (object)"five", "The loss of GPS rate is not a number."),
                Tuple.Create("_lossOfGPSRateTextBox", (object)"-1", "Loss of GPS rate is not a positive number."),
                Tuple.Create("_defaultRateTextBox", (object)"", "Enter an out of field (default) rate."),
                Tuple.Create("_defaultRateTextBox", (object)"ten", "The out of field (default) rate is not a number."),
            };
            MainForm main;
            string dir;
            foreach (var c in cases)
            {
                // Each case gets a fresh good form, so only the one bad field can cause the
                // refusal.
                EditForm form = GoodEditForm(out main, out dir);
                Set(form, c.Item1, c.Item2);
                Assert.Equal(c.Item3, Done(form));
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.Null(Program.TemplateRow);
            }

            EditForm good = GoodEditForm(out main, out dir);
            Assert.Null(Done(good));
            Assert.Equal(DialogResult.OK, good.DialogResult);
            // Good input with no template name still yields a row: empty name, the chosen column
            // and type, the rates as typed, and the category and unit ID of chemical by weight in
            // lb/ac.
            DataRow row = Program.TemplateRow;
            Assert.Equal(new object[] { "", "RATE", "Chemical by weight", "10", "5", "ChemicalMass", "lb1ac-1" },
                new[] { row["Templatename"], row["RxColumn"], row["PrescriptionType"], row["DefaultRate"], row["LossOfGPSRate"], row["Category"], row["UOM"] });
            // No template name: nothing is added to the list.
            var set = new DataSet();
            set.ReadXml(Program.TemplateListPath, XmlReadMode.ReadSchema);
            Assert.Equal(0, set.Tables["Template"].Rows.Count);
        }

        [Fact]
        public void TemplateWhoseRxColumnTheRowLacksIsNotSavedWithoutOne()
        {
            MainForm main;
            string dir;
            EditForm form = GoodEditForm(out main, out dir);
            Set(form, "_templateNameTextBox", "Corn N");
            Assert.Null(Done(form));

            // A shapefile without the column RATE takes the template; its edit form must ask for a column.
            main.AddShapeFile(MakeShapefile(dir, "other", "N_RATE"));
            DataGridViewRow row = Get<DataGridView>(main, "_grid").Rows[1];
            // The template's RxColumn is RATE, which this row's N_RATE shapefile lacks.
            main.SetTemplate(row, Program.TemplateRow);
            var again = new EditForm(main, row);
            Set(again, "_templateNameTextBox", "Corn N 2");
            Assert.Equal("Select an Rx column.", Done(again));
            Assert.Null(Program.TemplateRow);
        }

        [Fact]
        public void TemplateListIsSavedAndReadBackIntoTheEditForm()
        {
            MainForm main;
            string dir;
            EditForm form = GoodEditForm(out main, out dir);
            // Metric is checked first, since index 1 of the units list is then the metric default.
            Set(form, "_metricUnitsRadioButton", true);
            Set(form, "_unitsComboBox", 1);              // the metric default, kg/ha
            Set(form, "_lossOfGPSRateTextBox", "7.5");
            Set(form, "_defaultRateTextBox", "0");
            Set(form, "_templateNameTextBox", "Corn N");
            Assert.Null(Done(form));
            DataGridViewRow gridRow = Get<DataGridView>(main, "_grid").Rows[0];
            main.SetTemplate(gridRow, Program.TemplateRow);

            var set = new DataSet();
            set.ReadXml(Program.TemplateListPath, XmlReadMode.ReadSchema);
            DataRow saved = set.Tables["Template"].Rows[0];
            Assert.Equal(new object[] { "Corn N", "RATE", "ChemicalMass", "kg1ha-1", "7.5", "0" },
                new[] { saved["Templatename"], saved["RxColumn"], saved["Category"], saved["UOM"], saved["LossOfGPSRate"], saved["DefaultRate"] });

            // The grid row now holds the template; a new edit form reads it back into its controls.
            var again = new EditForm(main, gridRow);
            Assert.Equal("Corn N", Get<TextBox>(again, "_templateNameTextBox").Text);
            Assert.Equal("Chemical by weight", Get<ComboBox>(again, "_prescriptionTypeComboBox").Text);
            Assert.Equal("RATE", Get<ComboBox>(again, "_rxColumnNameComboBox").Text);
            Assert.True(Get<RadioButton>(again, "_metricUnitsRadioButton").Checked);
            // The unit is checked through the static Program.CurrentUnitOfMeasure once the new
            // form is built.
            Assert.Equal("kg1ha-1", Program.CurrentUnitOfMeasure.DomainID);
            Assert.Equal("7.5", Get<TextBox>(again, "_lossOfGPSRateTextBox").Text);
            Assert.Equal("0", Get<TextBox>(again, "_defaultRateTextBox").Text);
        }

        [Fact]
        public void MainFormConvertsAnEditedRowIntoAPrescriptionOnTheCard()
        {
            MainForm main;
            string dir;
            EditForm form = GoodEditForm(out main, out dir);
            Assert.Null(Done(form));
            main.SetTemplate(Get<DataGridView>(main, "_grid").Rows[0], Program.TemplateRow);
            string card = Path.Combine(dir, "card");
            // Only the RCD folder is made; ConvertRows must add exactly one field folder inside
            // it.
            Directory.CreateDirectory(Path.Combine(card, "RCD"));

            main.ConvertRows(card);

            // The prescription's catalog and raster (.fdShape with its .fdData) share a field folder.
            string folder = Assert.Single(Directory.GetDirectories(Path.Combine(card, "RCD")));
            foreach (string file in new[] { "ExportOnly.SpatialCatalog", "field.fdShape", "field.fdData" })
                Assert.True(File.Exists(Path.Combine(folder, file)), file);
        }

        [Fact]
        public void ARowTakesASavedTemplateFromItsTemplateCellAndConvertsWithIt()
        {
            MainForm main;
            string dir;
            EditForm form = GoodEditForm(out main, out dir);
            Set(form, "_lossOfGPSRateTextBox", "90");
            Set(form, "_defaultRateTextBox", "100");
            Set(form, "_templateNameTextBox", "North N 2025");
            Assert.Null(Done(form));

            // A second row picks the template saved in this run in its Template cell.
            main.AddShapeFile(Path.Combine(dir, "field.shp"));
            // The form is shown so the grid can enter edit mode and host its combo editing
            // control.
            main.Show();
            DataGridView grid = Get<DataGridView>(main, "_grid");
            DataGridViewRow row = grid.Rows[1];
            grid.CurrentCell = row.Cells["chTemplateName"];
            Assert.True(grid.BeginEdit(false));
            ((ComboBox)grid.EditingControl).SelectedIndex = 0;
            Assert.True(grid.EndEdit());
            Assert.Equal(new object[] { "North N 2025", "RATE", "100", "90" },
                new[] { row.Cells["chTemplateName"].Value, row.Cells["chRxColumnList"].Value, row.Cells["chDefaultRate"].Value, row.Cells["chLossOfGPSRate"].Value });

            string card = Path.Combine(dir, "card");
            Directory.CreateDirectory(Path.Combine(card, "RCD"));
            main.ConvertRows(card);
            main.Close();
            string catalog = File.ReadAllText(Path.Combine(Assert.Single(Directory.GetDirectories(Path.Combine(card, "RCD"))), "ExportOnly.SpatialCatalog"));
            // Both rates from the template reach the catalog with the lb/ac unit ID of the English
            // default.
            Assert.Contains("<rcdscfld:OutOfFieldRate value=\"100\" sourceUOM=\"lb1ac-1\"", catalog);
            Assert.Contains("<rcdscfld:LossOfGPSRate value=\"90\" sourceUOM=\"lb1ac-1\"", catalog);
        }
    }
}
