using System;
using System.IO;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	#region SpatialShape class
	/// <summary>
	/// Holds one shape record: a part count followed by an unused field, each stored as a 32-bit
	/// unsigned value.
	/// </summary>
	public class SpatialShape
	{
		#region Variable declaration
		private UInt32 _partCount = 0;

		private UInt32 _unused1 = 0;
		#endregion

		#region Constructor
		public SpatialShape()
		{
		}
		#endregion

		#region Properties
		public Int64 PartCount
		{
			get { return _partCount; }
			// The unchecked cast keeps only the low 32 bits, so a negative or oversized value
			// wraps instead of throwing.
			set { _partCount = (UInt32) value; }
		}

		public Int64 Unused1
		{
			get { return _unused1; }
			set { _unused1 = (UInt32) value; }
		}
		#endregion

		#region Methods
		public static SpatialShape Read(BinaryReader reader)
		{
			SpatialShape shape = new SpatialShape();

			// read the values of the shape from the binary file
			shape._partCount = reader.ReadUInt32();
			// Field order must match Write, or records shift out of step with the file.
			shape._unused1 = reader.ReadUInt32();

			return shape;
		}

		public void Write(BinaryWriter writer)
		{
			// write the value of the shape to the binary file
			writer.Write(_partCount);
			writer.Write(_unused1);
		}
		#endregion
	}
	#endregion
}
