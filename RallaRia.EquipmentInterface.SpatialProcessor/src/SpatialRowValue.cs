/*
 * Carries one cell value of a column, with a separate field for each of the eight column types,
 * and uses the column's type to choose which field moves to or from a stream. ReadRows loads a
 * whole column's values at once, as ColumnReader needs. Write emits a single value, as
 * ColumnWriter does for each row.
 */
using System.IO;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	/// <summary>
	/// Represents a value found in a column.  This class holds the row value for
	/// any type. All types of values can be set correctly but only the appropriate
	/// data type value will be read according to the type passed.
	/// </summary>
	public class SpatialRowValue
	{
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
		public long SInt8_T_Val
		{
			get
			{
				return _sInt8_T_Val;
			}
			set
			{
				// The cast to sbyte keeps only values from -128 to 127 unchanged; the long getter
				// returns the stored sbyte widened.
				_sInt8_T_Val = (sbyte)value;
			}
		}
		public long UInt32_T_Val
		{
			get
			{
				return _uInt32_T_Val;
			}
			set
			{
				// Only 0 to 4294967295 survives this cast unchanged; UInt16_T_Val below likewise
				// keeps only 0 to 65535.
				_uInt32_T_Val = (uint)value;
			}
		}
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

		public static SpatialRowValue[] ReadRows(System.IO.BinaryReader reader, long count, SpatialColumnType type )
		{
			// A count of 0 gives an empty array. Each element is a new value with every field at
			// its default, and only the field for the given type is filled.
			SpatialRowValue [] rows = new SpatialRowValue[count];

			for (int i = 0; i < count; i++)
			{
				rows[i] = new SpatialRowValue();
				switch (type)
				{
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
					// An unlisted type reads nothing, so the row keeps its defaults and the stream
					// does not advance.
					default:
						break;
				}
			}
			return rows;
		}

		public void Write(BinaryWriter writer, SpatialColumnType type)
		{
			// Bytes written per type: 8 for CT_R8; 4 for CT_R4, CT_I4 and CT_U4; 2 for CT_I2 and
			// CT_U2; 1 for CT_I1 and CT_U1. An unlisted type writes nothing.
			switch (type)
			{
				case SpatialColumnType.CT_R8:
					writer.Write( _float64_T_Val );
					break;
				case SpatialColumnType.CT_R4:
					writer.Write( _float32_T_Val );
					break;
				case SpatialColumnType.CT_I4:
					writer.Write( _sInt32_T_Val );
					break;
				case SpatialColumnType.CT_I2:
					writer.Write( _sInt16_T_Val );
					break;
				case SpatialColumnType.CT_I1:
					writer.Write( _sInt8_T_Val );
					break;
				case SpatialColumnType.CT_U4:
					writer.Write( _uInt32_T_Val );
					break;
				case SpatialColumnType.CT_U2:
					writer.Write( _uInt16_T_Val );
					break;
				case SpatialColumnType.CT_U1:
					writer.Write( _uInt8_T_Val );
					break;
				default:
					break;
			}
		}

		private double _float64_T_Val;
		private float _float32_T_Val;
		private int _sInt32_T_Val;
		private short _sInt16_T_Val;
		private sbyte _sInt8_T_Val;
		private uint _uInt32_T_Val;
		private ushort _uInt16_T_Val;
		private byte _uInt8_T_Val;
	}
}
