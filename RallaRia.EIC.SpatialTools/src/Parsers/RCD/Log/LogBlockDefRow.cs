using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RallaRia.Core.IO;
using RallaRia.Core.Util;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
    /// <summary>
    /// Log block definition row based on LBdefrow_t Structure in LogFile.h.
    /// </summary>
    public class LogBlockDefRow : LogBlockRow
    {
        private readonly List<LogBlockDefCol> _columns = new List<LogBlockDefCol>();
        private readonly Dictionary<string, LogBlockDefCol> _columnMap = new Dictionary<string, LogBlockDefCol>();

        /// <summary>
        /// Defualt constructor for LogBlockDefRow class.
        /// </summary>
        public LogBlockDefRow()
        {
            // Do nothing
        }

        /// <summary>
        /// Constructor for LogBlockDefRow class accepting log file Log Block Header
        /// and JdBinaryReader. 
        /// </summary>
        /// <param name="header">LogBlockHeader objtec.</param>
        /// <param name="reader">JdBinaryReader object.</param>
        public LogBlockDefRow(LogBlockHeader header, JdBinaryReader reader)
            : base(LogBlockRowType.Definition, reader, header.Encoding)
        {
            Init(header, reader);
        }

        /// <summary>
        /// Constructor for LogBlockDefRow class accepting log file Log Block Header
        /// and Stream. 
        /// </summary>
        /// <param name="header">LogBlockHeader objtec.</param>
        /// <param name="stream">Stream object</param>
        /// <param name="skip">skip</param>
        public LogBlockDefRow(LogBlockHeader header, Stream stream, bool skip)
            : base(LogBlockRowType.Definition, stream, header.Encoding, skip)
        {
            if (skip)
            {
                Skip(stream);
                return;
            }

            Init(header, LogFileParser.CreateReader(stream));
        }

        /// <summary>
        /// Log Block Header object.
        /// </summary>
        public LogBlockHeader Header { get; private set; }

        /// <summary>
        /// Gets Redefinition column length in bytes.
        /// </summary>
        public int MaskLen { get; private set; }

        /// <summary>
        /// List of logBlockDefColumns.
        /// </summary>
        public IList<LogBlockDefCol> Columns
        {
            get
            {
                return _columns;
            }
        }

        /// <summary>
        /// Gets log block definition column for a column.
        /// </summary>
        /// <param name="name">Column names.</param>
        /// <returns>Log block defination column.</returns>
        public LogBlockDefCol this[string name]
        {
            get { return GetColumn(name); }
        }

        /// <summary>
        /// Gets Previous log block data row.
        /// </summary>
        internal LogBlockDataRow PreviousRow { get; set; }

        /// <summary>
        /// Gets Current log block data row.
        /// </summary>
        internal LogBlockDataRow CurrentRow { get; set; }

        /// <summary>
        /// Gets Log Block definition colun for a given column.
        /// </summary>
        /// <param name="name">Column name.</param>
        /// <returns>logBlockDefCol</returns>
        public LogBlockDefCol GetColumn(string name)
        {
            // The lookup map is built lazily on the first call, so it reflects the columns present
            // then; a column name missing from the map throws KeyNotFoundException.
            if (_columnMap.Count == 0)
            {
                foreach (LogBlockDefCol col in _columns)
                {
                    // A duplicate column name overwrites the earlier entry, so only the last
                    // column with that name can be found by name.
                    _columnMap[col.Name] = col;
                }
            }

            return _columnMap[name];
        }

        internal static void Skip(Stream stream)
        {
            // Skip must consume exactly the same bytes as Init: the two-byte version, the two-byte
            // count, then each column's type followed by its body.
            stream.Seek(2, SeekOrigin.Current); // skip vers       
            int columns = stream.ExtractInt16(Endian.Little);
            for (int i = 0; i < columns; i++)
            {
                var type = stream.ExtractInt16(Endian.Little);
                switch ((LogBlockColType)type)
                {
                    case LogBlockColType.Choice:
                        LogBlockChoiceDefCol.Skip(stream);
                        break;
                    case LogBlockColType.Delta8:
                    case LogBlockColType.Delta16:
                    case LogBlockColType.Delta32:
                    case LogBlockColType.Double:
                        LogBlockDeltaDefCol.Skip(stream);
                        break;
                    default:
                        // An unknown type stops the skip, because the length of its body cannot be
                        // known and the stream position would be lost.
                        throw new NotSupportedException(string.Format("Undefined column type: {0}", type));
                }
            }
        }

        internal static bool IsBitSet(byte[] mask, int index)
        {
            // Bit i sits in byte i/8 at bit i%8, low bit first. For example, index 10 tests byte
            // 1, mask 0x04.
            return (mask[index >> 3] & (1 << (index % 8))) != 0;
        }

        private void Init(LogBlockHeader header, JdBinaryReader reader)
        {
            if (header == null)
            {
                throw new ArgumentNullException("header");
            }
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            Header = header;

            // The version is read only to advance the reader; its value is not checked.
            reader.ReadInt16(); // vers
            int columns = reader.ReadInt16();
            // Choice and delta columns share one running index, so each column's index equals its
            // position in the Columns list.
            int choiceIndex = 0;
            for (int i = 0; i < columns; i++)
            {
                var type = reader.ReadInt16();
                switch ((LogBlockColType)type)
                {
                    case LogBlockColType.Choice:
                        _columns.Add(new LogBlockChoiceDefCol(choiceIndex++, reader, Header.Encoding));
                        break;
                    case LogBlockColType.Delta8:
                        _columns.Add(new LogBlockDeltaDefCol(choiceIndex++, LogBlockColType.Delta8, reader, Header.Encoding));
                        break;
                    case LogBlockColType.Delta16:
                        _columns.Add(new LogBlockDeltaDefCol(choiceIndex++, LogBlockColType.Delta16, reader, Header.Encoding));
                        break;
                    case LogBlockColType.Delta32:
                        _columns.Add(new LogBlockDeltaDefCol(choiceIndex++, LogBlockColType.Delta32, reader, Header.Encoding));
                        break;
                    case LogBlockColType.Double:
                        _columns.Add(new LogBlockDeltaDefCol(choiceIndex++, LogBlockColType.Double, reader, Header.Encoding));
                        break;
                    default:
                        throw new NotSupportedException(string.Format("Undefined column type: {0}", type));
                }
            }

            // This is the number of bytes needed for one bit per column, rounded up. For example,
            // 1 to 8 columns give 1 byte and 9 columns give 2. With zero columns the result is (-1
            // >> 3) + 1 = 0.
            MaskLen = ((_columns.Count - 1) >> 3) + 1;
        }
    }
}
