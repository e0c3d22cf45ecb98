using System;
using System.IO;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	#region SpatialPart class
	/// <summary>
	/// Holds one part record: a point count followed by an unused field, each stored as a 32-bit
	/// unsigned value.
	/// </summary>
	public class SpatialPart
	{
		#region Variable declaration
		private UInt32 _pointCount = 0;

		private UInt32 _unused1 = 0;
		#endregion

		#region Constructor
		public SpatialPart()
		{
		}
		#endregion

		#region Properties
		public Int64 PointCount
		{
			get { return _pointCount; }
			// The unchecked cast keeps only the low 32 bits, so a negative or oversized value
			// wraps instead of throwing.
			set { _pointCount = (UInt32) value; }
		}

		public Int64 Unused1
		{
			get { return _unused1; }
			set { _unused1 = (UInt32) value; }
		}
		#endregion
		
		#region Methods
		public static SpatialPart Read(BinaryReader reader)
		{
			SpatialPart part = new SpatialPart();

			// read the values of the part from the binary file
			part._pointCount = reader.ReadUInt32();
			// Field order must match Write, or records shift out of step with the file.
			part._unused1 = reader.ReadUInt32();

			return part;
		}

		public void Write(BinaryWriter writer)
		{
			// write the value of the part to the binary file
			writer.Write(_pointCount);
			writer.Write(_unused1);
		}
		#endregion
	}
	#endregion
}
