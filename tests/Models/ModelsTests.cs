/*
 * Tests the card models, the GSx file parser and several model types with files built in temporary
 * folders. `FakeStream` is a remoting proxy that can stand in for any stream interface. It answers
 * the few members the card models call from the file path it was created with, so `GSxCardModel`
 * and `RcdCardModel` can be checked on folder layout alone. The parser tests supply their own
 * keyword classes through the executing assembly and collect keywords and binary records in
 * `Processor`. The rest build farm files, task regions and display lookups directly and check what
 * they return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Cryptography;
using System.Text;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Spatial;
using Xunit;
using GSxType = RallaRia.EIC.Models.GSx.Enums.TargetStreamType;
using RcdType = RallaRia.EIC.Models.RCD.Enums.TargetStreamType;

namespace RallaRia.Tests.Models
{
    /// <summary>Test double of a card stream: answers ID (from the path), Name, CardPath, Type and HasInstance.</summary>
    class FakeStream : RealProxy
    {
        readonly string _card, _file; readonly object _type;
        /// <summary>
        /// Keeps the card path, file path and stream-type value that the proxy's answers come from.
        /// </summary>
        FakeStream(Type t, string card, string file, object type) : base(t) { _card = card; _file = file; _type = type; }

        public static T Create<T>(string card, string file, object type)
        {
            // The transparent proxy implements T, whatever interface T is, and every call on it
            // reaches `Invoke`.
            return (T)new FakeStream(typeof(T), card, file, type).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var ret = ((MethodInfo)call.MethodBase).ReturnType;
            object value;
            switch (call.MethodName)
            {
                // The ID is the MD5 of the lower-cased path, so two paths that differ only in case
                // get the same GUID.
                case "get_ID": value = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(_file.ToLowerInvariant()))); break;
                case "get_Name": value = Path.GetFileName(_file); break;
                case "get_CardPath": value = _card; break;
                case "get_Type": value = _type; break;
                // `HasInstance` is true when the file's parent folder name equals the argument's
                // string form.
                case "HasInstance": value = Path.GetFileName(Path.GetDirectoryName(_file)) == call.Args[0].ToString(); break;
                // Any other member returns a default: a new zero value for value types, and null
                // for reference types and void.
                default: value = ret.IsValueType && ret != typeof(void) ? Activator.CreateInstance(ret) : null; break;
            }
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }

    class Processor : IFileParserProcessor
    {
        public readonly List<IKeyword> Keywords = new List<IKeyword>();
        public readonly List<BinaryRecord> Records = new List<BinaryRecord>();
        /// <summary>
        /// Both lists keep the order in which the parser reports items, which the index-based
        /// asserts depend on.
        /// </summary>
        public void ProcessKeyword(IKeyword keyword) { Keywords.Add(keyword); }
        public void ProcessBinaryRecord(BinaryRecord binaryRecord) { Records.Add(binaryRecord); }
    }

    [Keyword("Farm")]
    public class FarmKeyword : IKeyword
    {
        public string KeywordName { get; set; }
        public int Tag;
        /// <summary>
        /// Assumes the parameter text is a whole number; anything else makes `int.Parse` throw.
        /// </summary>
        public void Process(Parser parser, string parameters) { Tag = int.Parse(parameters.Trim()); }
    }

    /// <summary>A user word under built-in names: must not hide Lat, and takes the Rate lines the built-in Rate hands on.</summary>
    [Keyword("Lat")]
    [Keyword("Rate")]
    public class UserWord : IKeyword
    {
        public string KeywordName { get; set; }
        public string Parameters;
        public void Process(Parser parser, string parameters) { Parameters = parameters; }
    }

    public class ModelsTests
    {
        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rr010_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static void Touch(string dir, params string[] parts)
        {
            string path = Path.Combine(new[] { dir }.Concat(parts).ToArray());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "x");
        }

        static Delegates.StreamCreator<IGSxStream> Gsx(GSxType type)
        {
            // The third creator argument is ignored, and each creator returns a proxy of the type
            // it was given.
            return (card, file, info) => FakeStream.Create<IGSxStream>(card, file, type);
        }

        static Delegates.StreamCreator<IRcdStream> Rcd<T>(RcdType type) where T : IRcdStream
        {
            return (card, file, info) => FakeStream.Create<T>(card, file, type);
        }

        [Fact]
        public void GSxCardModelListsStreamsOfEachType()
        {
            string card = NewDir();
            Touch(card, "pfdata", "a.gsd");
            Touch(card, "PFDATA", "B.GSD");
            Touch(card, "pfdata", "c.gsy");
            Touch(card, "PFDOC", "setup.GSS");
            Touch(card, "pflines", "ABLINES.DAT");
            Touch(card, "cl000012", "pfdata", "d.gsb");
            Touch(card, "other", "pfdata", "e.gsd");

            var model = new GSxCardModel(card, s => { }, Gsx(GSxType.GreenstarBoundary), Gsx(GSxType.GreenstarFieldDoc),
                Gsx(GSxType.OriginalGreenstarPrescription), Gsx(GSxType.OriginalGreenstar), Gsx(GSxType.GreenstarYield),
                Gsx(GSxType.GreenstarGuidance), Gsx(GSxType.OriginalGreenStarVarietyLocator), true);

            // Both case variants of the data folder and extension are found; ordinal sorting puts
            // "B.GSD" before "a.gsd".
            Assert.Equal(new[] { "B.GSD", "a.gsd" }, model.GetStreams(GSxType.GreenstarFieldDoc).Select(s => s.Name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal("c.gsy", model.GetStreams(GSxType.GreenstarYield).Single().Name);
            Assert.Equal("setup.GSS", model.GetStreams(GSxType.OriginalGreenstar).Single().Name);
            Assert.Equal("ABLINES.DAT", model.GetStreams(GSxType.GreenstarGuidance).Single().Name);
            Assert.Equal("d.gsb", model.GetStreams(GSxType.GreenstarBoundary).Single().Name);
            // Seven files are touched but six streams are counted: e.gsd, under a folder named
            // "other", is not picked up.
            Assert.Equal(6, model.GetAllStreams().Count);
        }

        [Fact]
        public void RcdCardModelScansCardAndFindsByFieldId()
        {
            string card = NewDir();
            Guid field = Guid.NewGuid(), machine = Guid.NewGuid();
            Touch(card, "setup.fds");
            Touch(card, "Global.SpatialCatalog");
            Touch(card, "log1.fdl");
            Touch(card, "log2.fdl");
            Touch(card, "Machine", machine.ToString(), "t.bpt");
            Touch(card, field.ToString(), "ImportExport.SpatialCatalog");
            Touch(card, field.ToString(), "ABCurves.SpatialCatalog");
            string flag = Guid.NewGuid() + ".SpatialCatalog";
            Touch(card, field.ToString(), flag);
            Touch(card, Guid.NewGuid().ToString(), "ImportExport.SpatialCatalog");
            Touch(card, "NotAField", "ImportExport.SpatialCatalog");

            var model = new RcdCardModel(card, DisplayInfo.Current_GS3_2630, s => { },
                Rcd<IRcdStream>(RcdType.Setup), Rcd<ILogStream>(RcdType.Log), Rcd<IFieldABCurveStream>(RcdType.FieldABCurve),
                Rcd<IGlobalABCurveStream>(RcdType.GlobalABCurve), Rcd<IFieldExportStream>(RcdType.FieldExport),
                Rcd<IFieldFlagStream>(RcdType.FieldFlag), Rcd<IFieldImportExportStream>(RcdType.FieldImportExport),
                Rcd<IGlobalStream>(RcdType.Global), Rcd<ISurfaceWaterManagementStream>(RcdType.SurfaceWaterManagement),
                Rcd<IRcdStream>(RcdType.TankFillCalculator), Rcd<IRcdStream>(RcdType.Transport),
                Rcd<IRcdStream>(RcdType.FuelDiary), Rcd<IRcdStream>(RcdType.Load));

            // Both .fdl files become log streams, while a missing ABCurves catalog at the top
            // level leaves that stream null.
            Assert.Equal(2, model.LogStreams.Count);
            Assert.NotNull(model.GlobalStream);
            Assert.Null(model.GlobalABCurveStream);
            Assert.Equal("t.bpt", model.GetStreams(RcdType.Transport).Single().Name);
            // Two ImportExport catalogs count, one in the known field folder and one in a
            // random-GUID folder; the one under "NotAField" is not counted.
            Assert.Equal(2, model.FieldImportExportStreams.Count);
            Assert.Single(model.FieldFlagStreams);
            // The catalog named by a GUID is counted as a flag stream, and all three catalogs in
            // the field's folder are returned for that field's ID.
            Assert.Equal(new[] { "ABCurves.SpatialCatalog", "ImportExport.SpatialCatalog", flag }.OrderBy(n => n),
                model.FindByFieldID(field).Select(s => s.Name).OrderBy(n => n));
        }

        static string WriteGsx(string dir, bool goodSignature)
        {
            string path = Path.Combine(dir, "test.gsd");
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                new Signature { KeyCode = 781, ClientId = 3, FarmId = 4, FieldId = 5 }.WriteSignature(writer);
                if (!goodSignature)
                {
                    // Overwriting the last byte of the signature gives the bad-signature file that
                    // `OpenFile` must refuse.
                    writer.Seek(-1, SeekOrigin.Current);
                    writer.Write((byte)'F');
                }
                // Line endings mix CRLF and LF. The second "Rate" line goes to `UserWord`, and
                // "Remark", which matches no class, becomes a `DefaultKeyword`.
                writer.Write(Encoding.ASCII.GetBytes("Farm 4\r\nLat 45.5\nLon -93.25\nRate 0 10 1\nRate 7\nRemark any text\n"));
                writer.Write((byte)0x80);
                // Six deltas form two records of three values each: latitude, longitude and rate.
                foreach (short delta in new short[] { 100, -200, 5, 100, 0, 5 })
                    writer.Write(delta);
            }
            // The CRC is written after the content, so the good file passes its checks.
            CheckSumComputer.WriteCRC(path);
            return path;
        }

        [Fact]
        public void ParserReadsKeywordsAndBinaryRecords()
        {
            string dir = NewDir();
            var processor = new Processor();
            var parser = new Parser();
            // `Initialize` takes keyword classes from this assembly, which is how `FarmKeyword`
            // and `UserWord` are picked up.
            Assert.True(parser.Initialize(Assembly.GetExecutingAssembly(), processor));
            Assert.True(parser.OpenFile(WriteGsx(dir, true)));
            parser.Parse();
            parser.Close();

            Assert.Equal(3, parser.Signature.ClientId);
            Assert.Equal(4, ((FarmKeyword)processor.Keywords[0]).Tag);
            Assert.Equal(new[] { "Farm", "Lat", "Lon", "Rate", "Rate", "Remark" }, processor.Keywords.Select(k => k.KeywordName));
            Assert.IsType<LatKeyword>(processor.Keywords[1]);
            Assert.Equal("7", ((UserWord)processor.Keywords[4]).Parameters);
            Assert.Equal("any text", ((DefaultKeyword)processor.Keywords[5]).Parameters);
            Assert.Equal(2, processor.Records.Count);
            BinaryRecord last = processor.Records[1];
            BinaryColumns columns = last.BinaryColumns;
            // Deltas add up across records: latitude 100 + 100 = 200 units gives 45.50002 and
            // longitude -200 + 0 gives -93.25002, which means 1e-7 degrees per unit; the rate 5 +
            // 5 = 10 gives 1.0.
            Assert.Equal(45.50002, last.Values[columns.GetColumnFromValueName(BinaryColumn.ValueNames.Latitude).ValueIndex], 9);
            Assert.Equal(-93.25002, last.Values[columns.GetColumnFromValueName(BinaryColumn.ValueNames.Longitude).ValueIndex], 9);
            Assert.Equal(1.0, last.Values[columns.GetColumnFromRateId(0).ValueIndex], 9);

            Assert.False(new Parser().OpenFile(WriteGsx(NewDir(), false)));
        }

        [Fact]
        public void DisplayInfoCurrentAndPreviousLookups()
        {
            Assert.Same(DisplayInfo.Current_GS3_2630, DisplayInfo.GetCurrentDisplayInfo(DisplayName.GreenStar3_2630_V2));
            Assert.Same(DisplayInfo.Current_Command_Center, DisplayInfo.GetCurrentDisplayInfo(DisplayName.CommandCenter));
            DisplayInfo previous = DisplayInfo.GetPreviousDisplayInfo(DisplayName.R_5_8F);
            Assert.Same(DisplayInfo.Previous_GS3_2630, previous);
            Assert.True(previous.GlobalVersion < DisplayInfo.Current_GS3_2630.GlobalVersion);
            Assert.NotEqual(DisplayInfo.Current_GS3_2630, DisplayInfo.Current_GS3_2630_Cooperator);
            Assert.Equal(DisplayName.GSD4, DisplayInfo.GetCurrentDisplayInfo(DisplayName.GSD4).DisplayName);
            // No earlier display info is defined for this display name, so the lookup throws.
            Assert.Throws<NotSupportedException>(() => DisplayInfo.GetPreviousDisplayInfo(DisplayName.GreenStar_2600));
        }

        [Fact]
        public void FarmAndFieldAfterABlankLineAreFound()
        {
            string dir = NewDir();
            using (var writer = new BinaryWriter(File.Create(Path.Combine(dir, "names3_0.gss"))))
            {
                new Signature(false).WriteSignature(writer);
                string nl = Environment.NewLine;
                // A blank line separates the two farm blocks, and the farm name "South Lot"
                // contains a space.
                writer.Write(Encoding.ASCII.GetBytes("Farm 1 North" + nl + "Field 1 A" + nl + nl + "Farm 2 South Lot" + nl + "Field 7 B" + nl));
            }
            // `ReadEntity(2)` must find the second farm after the blank line, along with its field
            // 7.
            FarmEntity farm = (FarmEntity)new FarmFile(dir).ReadEntity(2);
            Assert.Equal("South Lot", farm.Name);
            Assert.Equal("B", farm.GetField(7).Name);
        }

        [Fact]
        public void CopyFromCopiesTheSectionsOfARegionWithoutOperator()
        {
            UnitOfMeasure cm = UnitSystemManager.Instance.UnitOfMeasures["cm"];
            var task = new Task();
            var source = new TaskRegion("a.gsd", 1, true, cm, cm, null);
            task.AddTaskRegion(source);
            // The section is created with the source region as its owner, which is how
            // `GetSection(3)` on the copy proves the copy was made.
            new Section(3, source, null);
            var copy = new TaskRegion("a.gsd", 2, true, cm, cm, null);
            copy.CopyFrom(source);
            Assert.NotNull(copy.GetSection(3));
            Assert.Null(copy.Operator);
        }

        [Fact]
        public void NullLatencyTaskRegionStoresEachRowAtOnce()
        {
            UnitOfMeasure cm = UnitSystemManager.Instance.UnitOfMeasures["cm"];
            var region = new TaskRegion("a.gsd", 1, true, cm, cm, null);
            VariableRepresentation heading = (VariableRepresentation)RepresentationManager.Instance.Representations["vrHeading"];
            UnitOfMeasure deg = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
            // Two rows are written with heading 0 and then 90, each stored by `DataRowComplete` as
            // it arrives.
            for (int i = 0; i < 2; i++)
            {
                region.SpatialLayer.AddXY(10 + i, 50);
                region.SpatialLayer.Heading = new VariableNumber(heading, new BaseNumber(90 * i, deg));
                region.DataRowComplete();
            }
            region.CompleteQueuing();
            Assert.Equal(2, region.SpatialLayer.ShapeCount);
            region.SpatialLayer.ResetShapeCursor();
            // Moving the cursor twice lands on the second shape, whose heading must be 90.
            Assert.True(region.SpatialLayer.MoveToNextShape() && region.SpatialLayer.MoveToNextShape());
            Assert.Equal(90, region.SpatialLayer.Heading.SourceValue, 9);
            // After `CompleteQueuing`, adding another row throws `ApplicationException`.
            Assert.Throws<ApplicationException>(() => region.DataRowComplete());
        }
    }
}
