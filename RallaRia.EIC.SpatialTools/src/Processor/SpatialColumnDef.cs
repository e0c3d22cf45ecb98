using System;
using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Class which represents a column definition on in a
    /// column set.
    /// </summary>
    public class SpatialColumnDef
    {
        /// <summary>
        /// Defines the data type of the column.
        /// </summary>
        private SpatialColumnType _columnType;

        /// <summary>
        /// Text string which describes the column.
        /// </summary>
        private string _columnID;

        /// <summary>
        /// Defines the number of rows in the
        /// column.
        /// </summary>
        private uint _rowCount;

        /// <summary>
        /// Value reserved for future use.
        /// </summary>
        private uint _ununsed1;

        /// <summary>
        /// Value reserved for future use.
        /// </summary>
        private uint _ununsed2;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialColumnDef()
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="_columnType"/> field.
        /// </summary>
        public SpatialColumnType ColumnType
        {
            get
            {
                return _columnType;
            }

            set
            {
                _columnType = value;
            }
        }

        /// <summary>
        /// Gets or sets the row count field.
        /// </summary>
        public long RowCount
        {
            get
            {
                return _rowCount;
            }

            set
            {
                _rowCount = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="_columnID"/> field.
        /// </summary>
        public string ColumnID
        {
            get
            {
                return _columnID;
            }

            set
            {
                _columnID = value;
            }
        }

        /// <summary>
        /// Reads a column from an underlying <see cref="Stream"/>.
        /// </summary>
        /// <param name="reader">The underlying <see cref="BinaryReader"/> which
        /// contains the input <see cref="Stream"/>.</param>
        /// <returns>The <see cref="SpatialColumnDef"/> which was read from
        /// the underlying <see cref="Stream"/>.</returns>
        public static SpatialColumnDef Read(BinaryReader reader)
        {
            // Read a column definition from the file.
            SpatialColumnDef def = new SpatialColumnDef();

            // The type is written and read as a signed 4-byte value, unlike SpatialHeader, which
            // uses uint.
            def.ColumnType = (SpatialColumnType)reader.ReadInt32();

            // read the column id.
            string colorName = new string(reader.ReadChars(
                (int)Constants.SPATIAL_COLUMN_ID_MAX_SIZE));

            // apply the column id.
            int nullIndex = colorName.IndexOf('\0');
            // With no '\0' present, all characters are kept, which happens when an id fills the
            // whole field.
            if (nullIndex != -1)
            {
                def.ColumnID = colorName.Remove(nullIndex, colorName.Length - nullIndex);
            }
            else
            {
                def.ColumnID = colorName;
            }

            // These three reads mirror Write, which puts 12 bytes after the id field.
            def.RowCount = reader.ReadUInt32();  // row count.
            def._ununsed1 = reader.ReadUInt32();
            def._ununsed2 = reader.ReadUInt32();

            return def;
        }

        /// <summary>
        /// Writes the current <see cref="SpatialColumnDef"/> object to an underlying
        /// output <see cref="Stream"/>.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> which contains
        /// the output <see cref="Stream"/>.</param>
        public void Write(BinaryWriter writer)
        {
            writer.Write((int)_columnType);

            // The array starts out all '\0', so the id's unused tail is written as zero padding.
            char[] cellCharToken = new char[Constants.SPATIAL_COLUMN_ID_MAX_SIZE];
            for (int i = 0; i < cellCharToken.Length; ++i)
            {
                cellCharToken[i] = '\0';
            }

            // An id longer than the array is cut to the field's size.
            for (int i = 0; i < _columnID.Length && i < cellCharToken.Length; ++i)
            {
                cellCharToken[i] = _columnID[i];
            }

            for (int i = 0; i < cellCharToken.Length; ++i)
            {
                // Each character goes out as a single byte, keeping only the low 8 bits of the
                // char. Read depends on the reader's encoding using one byte per character.
                writer.Write((sbyte)cellCharToken[i]);
            }

            writer.Write((uint)_rowCount);
            writer.Write((uint)_ununsed1);
            writer.Write((uint)_ununsed2);
        }
    }
}
