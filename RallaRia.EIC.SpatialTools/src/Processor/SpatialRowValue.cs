using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Class which represents a value in a column.
    /// </summary>
    public class SpatialRowValue
    {
        /// <summary>
        /// Value for the underlying 64-bit floating-point
        /// column row.
        /// </summary>
        private double _float64_T_Val;

        /// <summary>
        /// Value for the underlying 32-bit floating-point
        /// column row.
        /// </summary>
        private float _float32_T_Val;

        /// <summary>
        /// Value for the underlying signed 32-bit integer
        /// column row.
        /// </summary>
        private int _sInt32_T_Val;

        /// <summary>
        /// Value for the underlying signed 16-bit integer
        /// column row.
        /// </summary>
        private short _sInt16_T_Val;

        /// <summary>
        /// Value for the underlying signed 8-bit integer
        /// column row.
        /// </summary>
        private sbyte _sInt8_T_Val;

        /// <summary>
        /// Value for the underlying unsigned 32-bit integer
        /// column row.
        /// </summary>
        private uint _uInt32_T_Val;

        /// <summary>
        /// Value for the underlying unsigned 16-bit integer
        /// column row.
        /// </summary>
        private ushort _uInt16_T_Val;

        /// <summary>
        /// Value for the underlying unsigned 8-bit integer
        /// column row.
        /// </summary>
        private byte _uInt8_T_Val;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialRowValue()
        {
        }

        /// <summary>
        /// Gets or sets the 64-bit floating-point row value.
        /// </summary>
        public double Float64_T_Val
        {
            get
            {
                return _float64_T_Val;
            }

            set
            {
                _float64_T_Val = value;
            }
        }

        /// <summary>
        /// Gets or sets the 32-bit floating-point row value.
        /// </summary>
        public float Float32_T_Val
        {
            get
            {
                return _float32_T_Val;
            }

            set
            {
                _float32_T_Val = value;
            }
        }

        /// <summary>
        /// Gets or sets the signed 32-bit integer row value.
        /// </summary>
        public int SInt32_T_Val
        {
            get
            {
                return _sInt32_T_Val;
            }

            set
            {
                _sInt32_T_Val = value;
            }
        }

        /// <summary>
        /// Gets or sets the signed 16-bit integer row value.
        /// </summary>
        public short SInt16_T_Val
        {
            get
            {
                return _sInt16_T_Val;
            }

            set
            {
                _sInt16_T_Val = value;
            }
        }

        /// <summary>
        /// Gets or sets the signed 8-bit integer row value.
        /// </summary>
        public long SInt8_T_Val
        {
            get
            {
                return _sInt8_T_Val;
            }

            set
            {
                // The cast keeps only the low 8 bits, so a value of 200 is stored as -56 and no
                // error is raised.
                _sInt8_T_Val = (sbyte)value;
            }
        }

        /// <summary>
        /// Gets or sets the unsigned 32-bit integer row value.
        /// </summary>
        public long UInt32_T_Val
        {
            get
            {
                return _uInt32_T_Val;
            }

            set
            {
                // Unchecked casts wrap instead of failing: -1 becomes 4294967295 here, and the
                // same thing happens to 65535 in the 16-bit setter below.
                _uInt32_T_Val = (uint)value;
            }
        }

        /// <summary>
        /// Gets or sets the unsigned 16-bit integer row value.
        /// </summary>
        public long UInt16_T_Val
        {
            get
            {
                return _uInt16_T_Val;
            }

            set
            {
                _uInt16_T_Val = (ushort)value;
            }
        }

        /// <summary>
        /// Gets or sets the unsigned 8-bit integer row value.
        /// </summary>
        public byte UInt8_T_Val
        {
            get
            {
                return _uInt8_T_Val;
            }

            set
            {
                _uInt8_T_Val = value;
            }
        }

        /// <summary>
        /// Reads rows from an underlying <see cref="Stream"/>.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> which contains
        /// the input <see cref="Stream"/>.</param>
        /// <param name="count">The number of rows to read.</param>
        /// <param name="type">The type of rows to read.</param>
        /// <returns>An array of <see cref="SpatialRowValue"/> objects which
        /// represent the column which was read from the underlying 
        /// <see cref="Stream"/>.</returns>
        public static SpatialRowValue[] ReadRows(BinaryReader reader,
            long count, SpatialColumnType type)
        {
            // A count above int.MaxValue makes the array allocation throw before anything is read
            // from the stream.
            SpatialRowValue[] rows = new SpatialRowValue[count];

            for (int i = 0; i < count; ++i)
            {
                rows[i] = new SpatialRowValue();

                // Only the field that matches the type is filled in; every other field keeps its
                // default of zero.
                switch (type)
                {
                    // A type with no case reads no bytes, so the rows come back with all fields at
                    // zero and the stream position does not move.
                    case SpatialColumnType.CT_R8:
                        rows[i].Float64_T_Val = reader.ReadDouble();
                        break;
                    case SpatialColumnType.CT_R4:
                        rows[i].Float32_T_Val = reader.ReadSingle();
                        break;
                    case SpatialColumnType.CT_I4:
                        rows[i].SInt32_T_Val = reader.ReadInt32();
                        break;
                    case SpatialColumnType.CT_I2:
                        rows[i].SInt16_T_Val = reader.ReadInt16();
                        break;
                    case SpatialColumnType.CT_I1:
                        rows[i].SInt8_T_Val = reader.ReadSByte();
                        break;
                    case SpatialColumnType.CT_U4:
                        rows[i].UInt32_T_Val = reader.ReadUInt32();
                        break;
                    case SpatialColumnType.CT_U2:
                        rows[i].UInt16_T_Val = reader.ReadUInt16();
                        break;
                    case SpatialColumnType.CT_U1:
                        rows[i].UInt8_T_Val = reader.ReadByte();
                        break;
                }
            }

            return rows;
        }

        /// <summary>
        /// Writes the current <see cref="SpatialRowValue"/> to an underlying
        /// output <see cref="Stream"/>.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> which contains
        /// the output <see cref="Stream"/>.</param>
        /// <param name="type">The type of row data it is.</param>
        public void Write(BinaryWriter writer, SpatialColumnType type)
        {
            // This switch must mirror ReadRows case by case, or a value is written with one width
            // and read back with another.
            switch (type)
            {
                case SpatialColumnType.CT_R8:
                    writer.Write(_float64_T_Val);
                    break;
                case SpatialColumnType.CT_R4:
                    writer.Write(_float32_T_Val);
                    break;
                case SpatialColumnType.CT_I4:
                    writer.Write(_sInt32_T_Val);
                    break;
                case SpatialColumnType.CT_I2:
                    writer.Write(_sInt16_T_Val);
                    break;
                case SpatialColumnType.CT_I1:
                    // The field is an sbyte, so this writes exactly one byte, matching the
                    // ReadSByte call used for reading.
                    writer.Write(_sInt8_T_Val);
                    break;
                case SpatialColumnType.CT_U4:
                    writer.Write(_uInt32_T_Val);
                    break;
                case SpatialColumnType.CT_U2:
                    writer.Write(_uInt16_T_Val);
                    break;
                case SpatialColumnType.CT_U1:
                    writer.Write(_uInt8_T_Val);
                    break;
            }
        }
    }
}
