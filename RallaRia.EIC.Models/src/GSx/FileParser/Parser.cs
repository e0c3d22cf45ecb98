using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace RallaRia.EIC.Models.GSx.FileParser
{
    /// <summary>
    /// Reads a GSx data file and hands what it finds to an IFileParserProcessor.
    /// </summary>
    /// <remarks>
    /// <para>Layout of a file: the 32-byte Signature and its ASCII delimiter byte (0x80), then an
    /// ASCII section of keyword lines ("Keyword parameters", ended by CR and/or LF), ended by the
    /// delimiter byte, then a binary section.</para>
    /// <para>Keywords are classes marked with [Keyword("Name")]. The user keywords are the classes
    /// of the assembly given to Initialize whose namespace is NameSpace (or, when NameSpace is
    /// empty, the namespace of the processor); the built-in keywords are those of this namespace
    /// (Lat, Lon, Heading, Flow, Moisture, Distance, Elevation, Rate, Sequence). A built-in keyword
    /// is looked up first (it hands a line it does not take to the user keyword of its name through
    /// ParseUsingUserKeyword), then a user one, then the default keyword. Names are matched as
    /// written. A keyword whose attribute lists signatures is used only for files whose key code
    /// is one of them. Each keyword line gets a new user keyword object; built-in keywords keep
    /// their last value from line to line.</para>
    /// <para>The built-in keywords define the columns of the binary records: each of them sets the
    /// current value of its column. In the binary section each record holds one Int16 delta per
    /// column (in the order the columns were defined) that moves the column's value by
    /// delta * scale. A Sequence keyword gives the number of records of the next binary section,
    /// after which an ASCII section follows again; without one the records run to the end of the
    /// file. A file that defines no column (a prescription or variety locator grid) holds one
    /// byte per record in its binary section.</para>
    /// </remarks>
    public class Parser
    {
        #region Constants

        private const byte AsciiDelimiter = 0x80;

        /// <summary>Degrees per delta unit of latitude and longitude.</summary>
        internal const double LatLonScale = 0.0000001;

        /// <summary>Degrees per delta unit of heading.</summary>
        internal const double HeadingScale = 0.01;

        /// <summary>Units per delta of flow and moisture.</summary>
        internal const double FlowScale = 0.01;

        /// <summary>Units per delta of distance and elevation.</summary>
        internal const double DistanceScale = 1.0;

        #endregion

        #region Data Members

        private string _nameSpace = string.Empty;
        private IFileParserProcessor _processor;
        private readonly Dictionary<string, List<KeywordType>> _userKeywords = new Dictionary<string, List<KeywordType>>();
        private readonly Dictionary<string, List<KeywordType>> _builtInKeywordTypes = new Dictionary<string, List<KeywordType>>();
        private readonly Dictionary<Type, IKeyword> _builtInKeywords = new Dictionary<Type, IKeyword>();
        private Type _userDefaultKeyword;
        private IKeyword _defaultKeyword;
        private FileStream _stream;
        private BinaryReader _reader;
        private Signature _signature = new Signature();
        private BinaryParser _binaryParser = new BinaryParser();
        private bool _handedToUserKeyword;

        #endregion

        #region Properties

        /// <summary>
        /// Namespace of the user keyword classes. Set it before Initialize.
        /// </summary>
        public string NameSpace
        {
            get { return _nameSpace; }
            set { _nameSpace = value ?? string.Empty; }
        }

        /// <summary>
        /// The signature read by OpenFile.
        /// </summary>
        public Signature Signature
        {
            get { return _signature; }
        }

        /// <summary>
        /// The columns and the current record of the binary section.
        /// </summary>
        public BinaryParser ABinaryParser
        {
            get { return _binaryParser; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the keyword classes and keeps the processor. Returns false when the assembly's
        /// types cannot be read.
        /// </summary>
        public bool Initialize(Assembly assembly, IFileParserProcessor processor)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");
            if (processor == null)
                throw new ArgumentNullException("processor");

            _processor = processor;
            _userKeywords.Clear();
            _builtInKeywordTypes.Clear();
            _builtInKeywords.Clear();
            _userDefaultKeyword = null;
            _defaultKeyword = new DefaultKeyword();

            string nameSpace = _nameSpace.Length != 0 ? _nameSpace : processor.GetType().Namespace;
            try
            {
                FindKeywords(typeof(Parser).Assembly, typeof(Parser).Namespace, _builtInKeywordTypes);
                _userDefaultKeyword = FindKeywords(assembly, nameSpace, _userKeywords);
            }
            catch (ReflectionTypeLoadException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the file and reads its signature. Returns false when the file cannot be opened or
        /// does not start with a valid signature.
        /// </summary>
        public bool OpenFile(string fileName)
        {
            Close();
            _signature = new Signature();
            _binaryParser = new BinaryParser();
            try
            {
                _stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                _reader = new BinaryReader(_stream);
                _signature.ReadSignature(_reader);
                return true;
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is FormatException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException))
                    throw;
                Close();
                return false;
            }
        }

        /// <summary>
        /// Reads the rest of the file, handing each keyword and binary record to the processor.
        /// </summary>
        public void Parse()
        {
            if (_reader == null || _processor == null)
                throw new InvalidOperationException();

            bool ascii = true;
            while (_stream.Position < _stream.Length)
            {
                if (ascii)
                {
                    ascii = !ParseAsciiSection();
                }
                else
                {
                    ParseBinarySection();
                    ascii = true;
                }
            }
        }

        /// <summary>
        /// Processes the line with the user keyword of that name, if there is one, and hands it to
        /// the processor. A built-in keyword calls this for a line it does not take itself.
        /// </summary>
        public bool ParseUsingUserKeyword(string keyword, string parameters)
        {
            IKeyword userKeyword = CreateUserKeyword(keyword);
            if (userKeyword == null)
                return false;

            userKeyword.KeywordName = keyword;
            userKeyword.Process(this, parameters);
            _processor.ProcessKeyword(userKeyword);
            _handedToUserKeyword = true;
            return true;
        }

        public void Close()
        {
            if (_reader != null)
            {
                _reader.Close();
                _reader = null;
            }
            if (_stream != null)
            {
                _stream.Close();
                _stream = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the table from the keyword classes of the namespace and returns its
        /// [KeywordDefault] class, if any.
        /// </summary>
        private static Type FindKeywords(Assembly assembly, string nameSpace, Dictionary<string, List<KeywordType>> keywords)
        {
            Type defaultType = null;
            foreach (Type type in assembly.GetTypes())
            {
                if (type.Namespace != nameSpace || type.IsAbstract || !typeof(IKeyword).IsAssignableFrom(type)
                    || type.GetConstructor(Type.EmptyTypes) == null)
                {
                    continue;
                }
                if (type.IsDefined(typeof(KeywordDefaultAttribute), false))
                {
                    defaultType = type;
                }
                foreach (KeywordAttribute attribute in type.GetCustomAttributes(typeof(KeywordAttribute), false))
                {
                    List<KeywordType> list;
                    if (!keywords.TryGetValue(attribute.KeywordTagName, out list))
                    {
                        list = new List<KeywordType>();
                        keywords.Add(attribute.KeywordTagName, list);
                    }
                    list.Add(new KeywordType(type, attribute.Signatures));
                }
            }
            return defaultType;
        }

        private static Type FindType(Dictionary<string, List<KeywordType>> keywords, string name, int keyCode)
        {
            List<KeywordType> list;
            if (keywords.TryGetValue(name, out list))
            {
                foreach (KeywordType keywordType in list)
                {
                    if (keywordType.Signatures == null || Array.IndexOf(keywordType.Signatures, keyCode) >= 0)
                        return keywordType.Type;
                }
            }
            return null;
        }

        private IKeyword CreateUserKeyword(string name)
        {
            Type type = FindType(_userKeywords, name, _signature.KeyCode);
            return type == null ? null : (IKeyword)Activator.CreateInstance(type);
        }

        private IKeyword GetKeyword(string name)
        {
            IKeyword keyword;
            Type type = FindType(_builtInKeywordTypes, name, _signature.KeyCode);
            if (type != null)
            {
                if (!_builtInKeywords.TryGetValue(type, out keyword))
                {
                    keyword = (IKeyword)Activator.CreateInstance(type);
                    _builtInKeywords.Add(type, keyword);
                }
                return keyword;
            }

            keyword = CreateUserKeyword(name);
            if (keyword != null)
                return keyword;

            return _userDefaultKeyword != null ? (IKeyword)Activator.CreateInstance(_userDefaultKeyword) : _defaultKeyword;
        }

        /// <summary>
        /// Returns true when the section ended with the delimiter (a binary section follows).
        /// </summary>
        private bool ParseAsciiSection()
        {
            List<byte> line = new List<byte>();
            while (_stream.Position < _stream.Length)
            {
                byte b = _reader.ReadByte();
                if (b == AsciiDelimiter)
                {
                    ProcessLine(line);
                    return true;
                }
                if (b == '\r' || b == '\n')
                {
                    ProcessLine(line);
                    line.Clear();
                }
                else
                {
                    line.Add(b);
                }
            }
            ProcessLine(line);
            return false;
        }

        private void ProcessLine(List<byte> bytes)
        {
            string line = Encoding.UTF8.GetString(bytes.ToArray()).Trim();
            if (line.Length == 0)
                return;

            int separator = line.IndexOfAny(new char[] { ' ', '\t' });
            string name = separator < 0 ? line : line.Substring(0, separator);
            string parameters = separator < 0 ? string.Empty : line.Substring(separator + 1);

            IKeyword keyword = GetKeyword(name);
            keyword.KeywordName = name;
            _handedToUserKeyword = false;
            keyword.Process(this, parameters);
            if (!_handedToUserKeyword)
            {
                _processor.ProcessKeyword(keyword);
            }
        }

        private void ParseBinarySection()
        {
            int records = _binaryParser.TakeSequenceCount();
            if (_binaryParser.ColumnCount == 0)
            {
                // No column defined: one byte per record, in a record of its own.
                BinaryColumns columns = new BinaryColumns();
                columns.AddColumn(BinaryColumn.ValueNames.Filler, 0, BinaryColumn.RateTypes.NoType, 0, -1);
                BinaryRecord record = new BinaryRecord(columns);
                record.AddValue(0);
                for (int i = 0; (records < 0 || i < records) && _stream.Position < _stream.Length; i++)
                {
                    record.SetValue(0, _reader.ReadByte());
                    _processor.ProcessBinaryRecord((BinaryRecord)record.Clone());
                }
                return;
            }

            int recordSize = _binaryParser.ColumnCount * 2;
            for (int i = 0; (records < 0 || i < records) && _stream.Length - _stream.Position >= recordSize; i++)
            {
                _binaryParser.ReadRecord(_reader);
                _processor.ProcessBinaryRecord((BinaryRecord)_binaryParser.BinaryRecord.Clone());
            }
            if (records < 0)
            {
                // A short tail that holds no whole record is skipped.
                _stream.Position = _stream.Length;
            }
        }

        #endregion

        #region Nested Types

        private sealed class KeywordType
        {
            public readonly Type Type;
            public readonly int[] Signatures;

            public KeywordType(Type type, int[] signatures)
            {
                Type = type;
                Signatures = signatures;
            }
        }

        /// <summary>
        /// The columns of the binary records and the record being read. The built-in keywords set
        /// the current value of their columns through it.
        /// </summary>
        public class BinaryParser
        {
            private readonly BinaryColumns _binaryColumns = new BinaryColumns();
            private readonly BinaryRecord _binaryRecord;
            private readonly List<BinaryObject> _binaryObjects = new List<BinaryObject>();
            private int _sequenceCount = -1;

            internal BinaryParser()
            {
                _binaryRecord = new BinaryRecord(_binaryColumns);
            }

            /// <summary>
            /// The current record; its BinaryColumns describe every column defined so far.
            /// </summary>
            public BinaryRecord BinaryRecord
            {
                get { return _binaryRecord; }
            }

            internal int ColumnCount
            {
                get { return _binaryObjects.Count; }
            }

            public void SetLat(double latitude)
            {
                SetValue(BinaryColumn.ValueNames.Latitude, latitude, Parser.LatLonScale);
            }

            public void SetLon(double longitude)
            {
                SetValue(BinaryColumn.ValueNames.Longitude, longitude, Parser.LatLonScale);
            }

            public void SetHeading(double heading)
            {
                SetValue(BinaryColumn.ValueNames.Heading, heading, Parser.HeadingScale);
            }

            public void SetFlow(double flow)
            {
                SetValue(BinaryColumn.ValueNames.Flow, flow, Parser.FlowScale);
            }

            public void SetMoisture(double moisture)
            {
                SetValue(BinaryColumn.ValueNames.Moisture, moisture, Parser.FlowScale);
            }

            public void SetDistance(double distance)
            {
                SetValue(BinaryColumn.ValueNames.Distance, distance, Parser.DistanceScale);
            }

            public void SetElevation(double elevation)
            {
                SetValue(BinaryColumn.ValueNames.Elevation, elevation, Parser.DistanceScale);
            }

            public void SetElevationCM(double elevation)
            {
                SetValue(BinaryColumn.ValueNames.ElevationCm, elevation, Parser.DistanceScale);
            }

            /// <summary>
            /// Defines the column of a rate (or updates its base rate and scale). Deltas of a rate
            /// are in 1/ScaleFactor units; a rate that is "off" gets a column but no deltas.
            /// </summary>
            public void SetRate(RateKeyword rate)
            {
                if (rate == null)
                    throw new ArgumentNullException("rate");

                double scale = rate.ScaleFactor > 0 ? 1.0 / rate.ScaleFactor : 1.0;
                BinaryColumn column = _binaryColumns.GetColumnFromRateId(rate.RateId);
                if (column == null)
                {
                    int index = _binaryRecord.AddValue(0);
                    column = _binaryColumns.AddColumn(BinaryColumn.ValueNames.Other, 0, BinaryColumn.RateTypes.NoType, index, rate.RateId);
                    if (rate.BaseRateOn)
                    {
                        _binaryObjects.Add(new BinaryObject(rate.RateId, rate.BaseRate, scale, 0, column, index));
                    }
                    return;
                }

                BinaryObject binaryObject = FindObject(column);
                if (binaryObject != null)
                {
                    binaryObject.BaseRate = rate.BaseRate;
                    binaryObject.ScaleFactor = scale;
                }
            }

            /// <summary>
            /// The first id is the number of records of the next binary section.
            /// </summary>
            public void SetSequence(SequenceKeyword sequence)
            {
                if (sequence == null)
                    throw new ArgumentNullException("sequence");

                _sequenceCount = sequence.Parameters.Length > 0 ? sequence.Parameters[0] : 0;
            }

            internal int TakeSequenceCount()
            {
                int count = _sequenceCount;
                _sequenceCount = -1;
                return count;
            }

            internal void ReadRecord(BinaryReader reader)
            {
                foreach (BinaryObject binaryObject in _binaryObjects)
                {
                    binaryObject.ProcessDelta(reader.ReadInt16(), this);
                }
            }

            private void SetValue(BinaryColumn.ValueNames valueName, double value, double scale)
            {
                BinaryColumn column = _binaryColumns.GetColumnFromValueName(valueName);
                if (column == null)
                {
                    int index = _binaryRecord.AddValue(value);
                    column = _binaryColumns.AddColumn(valueName, 0, BinaryColumn.RateTypes.NoType, index, -1);
                    _binaryObjects.Add(new BinaryObject(-1, 0, scale, value, column, index));
                    return;
                }

                FindObject(column).CurrentRate = value;
                _binaryRecord.SetValue(column.ValueIndex, value);
            }

            private BinaryObject FindObject(BinaryColumn column)
            {
                foreach (BinaryObject binaryObject in _binaryObjects)
                {
                    if (ReferenceEquals(binaryObject.BinaryColumn, column))
                        return binaryObject;
                }
                return null;
            }
        }

        #endregion
    }
}
