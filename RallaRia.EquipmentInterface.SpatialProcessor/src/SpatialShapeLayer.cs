using System;
using System.IO;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	#region SpatialShapeLayer class
	/// <summary>Represents a layer of spatial shapes.</summary>
	public class SpatialShapeLayer
	{
		#region Variable declaration
		private UInt32 _shapeCount = 0;

		private UInt32 _unused1 = 0;

		private UInt32 _unused2 = 0;

		private UInt32 _unused3 = 0;
		#endregion

		#region Constructor
		/// <summary>Constructor object.</summary>
		public SpatialShapeLayer()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Exposed as Int64 but stored in 32 bits, so values outside the UInt32 range wrap on
		/// assignment.
		/// </summary>
		public Int64 ShapeCount
		{
			get { return _shapeCount; }
			set { _shapeCount = (UInt32) value; }
		}

		public Int64 Unused1
		{
			get { return _unused1; }
			set { _unused1 = (UInt32) value; }
		}

		public Int64 Unused2
		{
			get { return _unused2; }
			set { _unused2 = (UInt32) value; }
		}

		public Int64 Unused3
		{
			get { return _unused3; }
			set { _unused3 = (UInt32) value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Reads four consecutive 32-bit unsigned values: the shape count and three unused fields,
		/// sixteen bytes in all.
		/// </summary>
		public static SpatialShapeLayer Read(BinaryReader reader)
		{
			SpatialShapeLayer shapeLayer = new SpatialShapeLayer();

			// read the values of the shape layer from the binary file
			shapeLayer._shapeCount = reader.ReadUInt32();
			// Unused fields are still read and kept, so Write reproduces the same bytes.
			shapeLayer._unused1 = reader.ReadUInt32();
			shapeLayer._unused2 = reader.ReadUInt32();
			shapeLayer._unused3 = reader.ReadUInt32();

			return shapeLayer;
		}

		/// <summary>
		/// Writes the same sixteen bytes in the same order Read expects.
		/// </summary>
		public void Write(BinaryWriter writer)
		{
			// write the value of the shape layer to the binary file
			writer.Write(_shapeCount);
			writer.Write(_unused1);
			writer.Write(_unused2);
			writer.Write(_unused3);
		}
		#endregion
	}
	#endregion
}
