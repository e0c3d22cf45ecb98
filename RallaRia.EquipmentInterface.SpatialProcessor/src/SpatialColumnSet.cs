/*
 * Holds the 16-byte block that follows the file header: a column count and three reserved values,
 * each stored as a 32-bit unsigned integer and read in the same order Write emits them.
 */
using System;
using System.IO;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	public class SpatialColumnSet
	{
		public long ColumnCount
		{
			get
			{
				return _columnCount;
			}
			set
			{
				// Convert.ToUInt32 throws OverflowException for a negative value or one above
				// 4294967295, so the count stays a valid uint. The reserved setters behave the
				// same way.
				_columnCount = Convert.ToUInt32(value);
			}
		}

		public long Unused1
		{
			get
			{
				return _unused1;
			}
			set
			{
				_unused1 = Convert.ToUInt32(value);
			}
		}

		public long Unused2
		{
			get
			{
				return _unused2;
			}
			set
			{
				_unused2 = Convert.ToUInt32(value);
			}
		}

		public long Unused3
		{
			get
			{
				return _unused3;
			}
			set
			{
				_unused3 = Convert.ToUInt32(value);
			}
		}

		public static SpatialColumnSet Read( System.IO.BinaryReader stream )
		{
			SpatialColumnSet columnSet = new SpatialColumnSet();

			// read column count
			columnSet.ColumnCount = stream.ReadUInt32();

			// read unused 1
			columnSet.Unused1 = stream.ReadUInt32();

			// read unused 2
			columnSet.Unused2 = stream.ReadUInt32();

			// read unused 3
			columnSet.Unused3 = stream.ReadUInt32();

			return columnSet;
		}

		public void Write( BinaryWriter writer )
		{			// write column count
			writer.Write( _columnCount );

			// write unused
			writer.Write( _unused1 );
			writer.Write( _unused2 );
			writer.Write( _unused3 );
		}

		private uint _columnCount;
		private uint _unused1;
		private uint _unused2;
		private uint _unused3;
	}
}
