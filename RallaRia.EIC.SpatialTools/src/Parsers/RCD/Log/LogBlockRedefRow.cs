/*
 * Reads a redefinition row that follows a definition row: a version word, a bit mask with one bit
 * per definition column, then a typed entry for each column whose definition allows redefinition
 * and whose mask bit is clear. Each definition column gets one entry in Columns, in definition
 * order, whether it was read or defaulted. Read entries also write their new value into the
 * definition row's current data row, and Base entries reset the delta column's base value. Skip
 * walks the same layout without building objects, so the two must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RallaRia.Core.IO;
using RallaRia.Core.Util;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
    /// <summary>
    /// A LogBlockRedefdRow based on LogFile.h.
    /// </summary>
    public class LogBlockRedefRow : LogBlockRow
    {
        private List<LogBlockRedefCol> _columns = new List<LogBlockRedefCol>();

        /// <summary>
        /// Constructor accepting LogBlockDefRow and JdBinaryReader.
        /// </summary>
        /// <param name="defRow">LogBlockDefRow object.</param>
        /// <param name="reader">JdBinaryReader.</param>
        public LogBlockRedefRow(LogBlockDefRow defRow, JdBinaryReader reader)
            : base(LogBlockRowType.Redefinition, reader, defRow.Header.Encoding)
        {
            Init(defRow, reader, defRow.Header.Encoding);
        }

        /// <summary>
        /// Gets column list object.
        /// </summary>
        public IList<LogBlockRedefCol> Columns
        {
            // Callers get a read-only wrapper over the internal list, so they cannot add or remove
            // redefinition columns.
            get { return _columns.AsReadOnly(); }
        }

        /// <summary>
        /// Must consume exactly the bytes Init reads, using the same mask test, or the stream is
        /// misaligned for whatever follows.
        /// </summary>
        internal static void Skip(LogBlockDefRow defRow, Stream stream)
        {
            LogBlockRow.Skip(stream);
            stream.ExtractInt16(Endian.Little); // vers
            byte[] mask = stream.ExtractBytes(0, defRow.MaskLen);
            for (int i = 0; i < defRow.Columns.Count; i++)
            {
                LogBlockDefCol col = defRow.Columns[i];
                // A set mask bit means the column has no entry in the stream, so nothing is
                // skipped for it.
                if (col.IsRedefinedBitSet && !LogBlockDefRow.IsBitSet(mask, i))
                {
                    var redefType = stream.ExtractInt16(Endian.Little);
                    switch ((LogBlockRedefType)redefType)
                    {
                        case LogBlockRedefType.Choice:
                            LogBlockChoiceRedefCol.Skip(stream);
                            break;
                        case LogBlockRedefType.Base:
                            LogBlockDeltaRedefCol.Skip(stream);
                            break;
                        case LogBlockRedefType.Double:
                            LogBlockDeltaRedefCol.Skip(stream);
                            break;
                        case LogBlockRedefType.Undefined:
                        default:
                            throw new NotSupportedException(col.ColumnType.ToString());
                    }
                }
            }
        }

        private void Init(LogBlockDefRow defRow, JdBinaryReader reader, Encoding encoding)
        {
            reader.ReadInt16(); // vers

            // MaskLen comes from the definition row; for 10 columns it is ((10-1)>>3)+1 = 2 bytes,
            // and column 9 is tested at byte 1, bit 1.
            byte[] mask = reader.ReadBytes(defRow.MaskLen);

            IList<LogBlockDefCol> columns = defRow.Columns;
            // Read values are stored into this data row by column index, replacing its values at
            // those positions.
            LogBlockDataRow row = defRow.CurrentRow;

            for (int i = 0; i < columns.Count; i++)
            {
                LogBlockDefCol column = columns[i];
                // Columns that cannot be redefined, or whose mask bit is set, get an empty
                // placeholder so Columns stays aligned with the definition columns by index.
                if (!column.IsRedefinedBitSet || LogBlockDefRow.IsBitSet(mask, i))
                {
                    if (column.ColumnType == LogBlockColType.Choice)
                    {
                        _columns.Add(new LogBlockChoiceRedefCol());
                    }
                    else
                    {
                        _columns.Add(new LogBlockDeltaRedefCol(column.ColumnType));
                    }
                }
                else
                {
                    var redefType = (LogBlockRedefType)reader.ReadInt16();
                    switch (redefType)
                    {
                        case LogBlockRedefType.Choice:
                            LogBlockChoiceRedefCol choiceRedef = new LogBlockChoiceRedefCol(redefType, reader, encoding);
                            _columns.Add(choiceRedef);
                            // The stored double is truncated to an index into the choice list, so
                            // a BaseChoice of 2.0 selects Choices[2].
                            row[i] = ((LogBlockChoiceDefCol)column).Choices[(int)choiceRedef.BaseChoice];
                            break;
                        case LogBlockRedefType.Double:
                            LogBlockDeltaRedefCol deltaRedef = new LogBlockDeltaRedefCol(redefType, column.ColumnType, reader, encoding);
                            _columns.Add(deltaRedef);
                            row[i] = deltaRedef.BaseChoice;
                            break;
                        case LogBlockRedefType.Base:
                            // Unlike Double, Base also overwrites the definition column's
                            // BaseValue, not only the current row value.
                            LogBlockDeltaRedefCol deltaBase = new LogBlockDeltaRedefCol(redefType, column.ColumnType, reader, encoding);
                            _columns.Add(deltaBase);
                            ((LogBlockDeltaDefCol)column).BaseValue = deltaBase.BaseChoice;
                            row[i] = deltaBase.BaseChoice;
                            break;
                        case LogBlockRedefType.Undefined:
                        default:
                            // Skip throws NotSupportedException for the same case, while here an
                            // unknown type is treated as invalid data.
                            throw new InvalidDataException(column.ColumnType.ToString());
                    }
                }
            }
        }
    }
}
