/*
 * Tests the general utilities through round trips over temp files and in-memory objects. The cases
 * are CSV written with CsvWriter and read with CSVReader, XML checked against a schema, trace
 * listener logging, Surfer binary grids, name and version validation, and the exception dialog's
 * text. Every file goes in its own new directory, so tests never share paths.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RallaRia.Diagnostics;
using RallaRia.Exceptions;
using RallaRia.Utilities;
using Xunit;

namespace RallaRia.Tests.Utilities
{
    public class UtilitiesTests
    {
        static string Temp(string name)
        {
            // A GUID per call gives each file its own directory, so names such as g.grd can
            // repeat.
            string dir = Path.Combine(Path.GetTempPath(), "rr026_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void CsvWrittenThenReadBack()
        {
            string path = Temp("a.csv");
            var writer = new CsvWriter(path);
            var name = new CsvWriterColumn("Name");
            var rate = new CsvWriterColumn("Rate");
            writer.AddColumn(name);
            writer.AddColumn(rate);
            // The header row is written before any data row, from the columns added so far.
            writer.WriteHeaderRow();
            name.Value = "North";
            rate.Value = 12.5;
            writer.WriteCurrentRow();
            // The second write happens after the values were cleared by the first.
            writer.WriteCurrentRow();
            writer.Close();

            var reader = new CSVReader(path);
            var header = reader.ReadHeaderRow();
            Assert.Equal(new[] { "Name", "Rate" }, header.Select(c => c.ColumnHeader));
            var row = reader.ReadDataRow();
            Assert.Equal("North", row[0].Value);
            // Numbers are read back as their text, 12.5 written as "12.5".
            Assert.Equal("12.5", row[1].Value);
            // each value is cleared once written, so the second row is empty
            row = reader.ReadDataRow();
            Assert.Equal("", row[0].Value ?? "");
            // Null marks the end of the data.
            Assert.Null(reader.ReadDataRow());
            reader.Close();
        }

        [Fact]
        public void CsvValueWithACommaStaysInItsColumn()
        {
            string path = Temp("c.csv");
            var writer = new CsvWriter(path);
            var name = new CsvWriterColumn("Name");
            var rate = new CsvWriterColumn("Rate");
            writer.AddColumn(name);
            writer.AddColumn(rate);
            writer.WriteHeaderRow();
            name.Value = "North, lower";
            rate.Value = 12;
            writer.WriteCurrentRow();
            writer.Close();

            var reader = new CSVReader(path);
            reader.ReadHeaderRow();
            var row = reader.ReadDataRow();
            reader.Close();
            // The comma inside the value does not split it: the row still has two fields.
            Assert.Equal(2, row.Count);
            Assert.Equal("North, lower", row[0].Value);
            Assert.Equal("12", row[1].Value);
        }

        [Fact]
        public void CsvWriterOverwritingAFileWritesTheHeader()
        {
            string path = Temp("o.csv");
            File.WriteAllText(path, "old\n");
            // With false, the old line is gone and the file holds only the header and the row, as
            // the assertion shows.
            var writer = new CsvWriter(path, false);
            var name = new CsvWriterColumn("Name");
            writer.AddColumn(name);
            writer.WriteHeaderRow();
            name.Value = "North";
            writer.WriteCurrentRow();
            writer.Close();
            Assert.Equal(new[] { "Name", "North" }, File.ReadAllLines(path));
        }

        [Fact]
        public void CsvShortRowLeavesTrailingColumnsEmpty()
        {
            string path = Temp("s.csv");
            File.WriteAllText(path, "Name,Rate\nNorth,12\nSouth\n");
            var reader = new CSVReader(path);
            reader.ReadHeaderRow();
            reader.ReadDataRow();
            var row = reader.ReadDataRow();
            reader.Close();
            Assert.Equal("South", row[0].Value);
            // A missing trailing field reads back as null, not as an empty string.
            Assert.Null(row[1].Value);
        }

        [Fact]
        public void XmlValidatedAgainstSchema()
        {
            string xsd = Temp("s.xsd");
            // The schema requires an int id attribute on card, so id 'three' fails.
            File.WriteAllText(xsd, "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:t' xmlns='urn:t' elementFormDefault='qualified'>" +
                "<xs:element name='card'><xs:complexType><xs:attribute name='id' type='xs:int' use='required'/></xs:complexType></xs:element></xs:schema>");
            string good = Temp("g.xml"), bad = Temp("b.xml");
            File.WriteAllText(good, "<card xmlns='urn:t' id='3'/>");
            File.WriteAllText(bad, "<card xmlns='urn:t' id='three'/>");

            var validator = new XmlValidator();
            Assert.True(validator.ValidateXml(good, xsd, "urn:t"));
            Assert.Empty(validator.Errors);
            // schema errors are collected in Errors and make the result false
            Assert.False(validator.ValidateXml(bad, xsd, "urn:t"));
            Assert.False(validator.IsValid);
            Assert.NotEmpty(validator.Errors);
            // A missing schema file throws rather than returning false, and IsValid stays false
            // from the previous run.
            Assert.Throws<FileNotFoundException>(() => validator.ValidateXml(good, Temp("none.xsd"), "urn:t"));
            Assert.False(validator.IsValid);
        }

        [Fact]
        public void ListenerLogsACategorisedWriteOnce()
        {
            var listener = new InstrumentationListener();
            // Taken out of Trace.Listeners so that only the three writes below reach its Log.
            Trace.Listeners.Remove(listener);
            int events = 0;
            listener.MessageReceived += (sender, e) => events++;
            listener.Write("done", "IO");
            listener.WriteLine("ok", "IO");
            listener.Write((object)"x");
            // A category prefixes the text as "IO: "; Write adds no line end, WriteLine adds \r\n,
            // and an uncategorised write adds the bare text.
            Assert.Equal("IO: doneIO: ok\r\nx", listener.Log);
            // MessageReceived fires once per write, three in all.
            Assert.Equal(3, events);
        }

        [Fact]
        public void SurferGridRead()
        {
            string path = Temp("g.grd");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // Header: two 64-bit counts, rows 2 and columns 3, then six header doubles, of
                // which the third is read back as XSize 1.5.
                w.Write(2L); w.Write(3L);
                foreach (double d in new[] { 10.0, 20.0, 1.5, 2.5, 0.0, 5.0 }) w.Write(d);
                // Six data values 0..5 stored row by row, so data[1, 2] is at index 1 × 3 + 2 = 5
                // and holds 5.0.
                for (int i = 0; i < 6; i++) w.Write((double)i);
            }
            var parser = new SurferParser(path);
            SurferGrid grid = parser.GetRow();
            Assert.Equal(2, grid.Rows);
            Assert.Equal(3, grid.Columns);
            Assert.Equal(1.5, grid.XSize);
            double[,] data = parser.GetGridDataRows();
            Assert.Equal(5.0, data[1, 2]);
            parser.Close();
        }

        [Fact]
        public void TruncatedSurferGridGivesNoData()
        {
            string path = Temp("t.grd");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // A 4 × 4 grid needs 16 values, but only one double follows the six header
                // doubles.
                w.Write(4L); w.Write(4L);
                foreach (double d in new[] { 0.0, 0.0, 1.0, 1.0, 0.0, 1.0, 7.0 }) w.Write(d);
            }
            var parser = new SurferParser(path);
            Assert.NotNull(parser.GetRow());
            // The header still parses, but the short data makes GetGridDataRows return null.
            Assert.Null(parser.GetGridDataRows());
        }

        [Fact]
        public void StringValidationRefusesBadNames()
        {
            // An inner space is allowed; only leading or trailing spaces are refused.
            StringValidation.ValidateName("Field 1");
            Assert.Throws<LengthException>(() => StringValidation.ValidateName(""));
            // Both an empty name and a 40-character name fail the length check.
            Assert.Throws<LengthException>(() => StringValidation.ValidateName(new string('a', 40)));
            Assert.Throws<StartsOrEndsWithSpaceException>(() => StringValidation.ValidateName(" Field"));
            // An unknown limit name throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => StringValidation.ValidateStringAttribute("NoSuchLimit", "x"));
        }

        [Fact]
        public void VersionValidationNamesTheWrongPart()
        {
            // A negative major version yields a message naming the major part.
            var messages = new VersionInfo(-1, 2).Validate();
            Assert.Contains(messages.Cast<ValidationMessage>(), m => m.Message.Contains("major"));
        }

        [Fact]
        public void ExceptionDialogShowsTheMessageAndInnerChain()
        {
            var error = new InvalidOperationException("outer", new FormatException("inner"));
            // The dialog type is not reached through a public type here, so it is loaded by name
            // from the ExceptionManager assembly.
            var type = typeof(ExceptionManager).Assembly.GetType("RallaRia.Exceptions.ExceptionDialog");
            using (var dialog = (Form)Activator.CreateInstance(type, error))
            {
                // Show creates the controls so that Find, which searches child controls
                // recursively, can reach the text boxes.
                dialog.Show();
                var texts = dialog.Controls.Find("Message_Text", true).Concat(dialog.Controls.Find("TechInfo_Text", true)).Select(c => c.Text).ToArray();
                Assert.Equal("outer", texts[0]);
                // The technical text includes the inner exception's type and message.
                Assert.Contains("System.FormatException: inner", texts[1]);
                dialog.Close();
            }
        }
    }
}
