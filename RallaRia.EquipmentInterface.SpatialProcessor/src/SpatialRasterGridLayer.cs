using System;
using System.IO;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	#region SpatialRasterGridLayer class
	/// <summary>Represents a raster grid layer.</summary>
	public class SpatialRasterGridLayer
	{
		#region Variable declaration
		private UInt32 _rows = 0;

		private UInt32 _columns = 0;
		
		private SpatialExtent _rasterExtent = null;
		
		private UInt32 _unused1 = 0;

		private UInt32 _unused2 = 0;
		#endregion

		#region Constructor
		/// <summary>Constructor object.</summary>
		public SpatialRasterGridLayer()
		{
		}
		
		/// <summary>Constructor that sets the row and column count.</summary>
		/// <param name="rowCount">The number of rows in the grid.</param>
		/// <param name="columnCount">The number of columns in the grid.</param>
		/// <param name="rasterExtent">The SpatialExtent object.</param>
		public SpatialRasterGridLayer(Int64 rowCount, Int64 columnCount, SpatialExtent rasterExtent)
		{
			// initialize RasterGridLayer values
			Rows = rowCount;
			Columns = columnCount;
			RasterExtent = rasterExtent;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Exposed as Int64 so every 32-bit unsigned count fits without sign loss.
		/// </summary>
		public Int64 Rows
		{
			get { return _rows; }
			// Convert.ToUInt32 throws OverflowException for negative values or values above
			// UInt32.MaxValue, unlike the wrapping casts used for the unused fields.
			set { _rows = Convert.ToUInt32(value); }
		}

		public Int64 Columns
		{
			get { return _columns; }
			set { _columns = Convert.ToUInt32(value); }
		}

		public SpatialExtent RasterExtent
		{
			get { return _rasterExtent; }
			set { _rasterExtent = value; }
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
		#endregion

		#region Methods
		/// <summary>
		/// Record layout: rows, columns, four extent doubles in the order north, south, east, west,
		/// two extent fields, then two layer fields.
		/// </summary>
		public static SpatialRasterGridLayer Read(BinaryReader reader)
		{
			SpatialRasterGridLayer rasterGridLayer = new SpatialRasterGridLayer();

			// read the values of the raster grid layer from the binary file
			rasterGridLayer._rows = reader.ReadUInt32();
			// Going through the property runs the checked conversion, which cannot fail here
			// because the value is already a UInt32.
			rasterGridLayer.Columns = reader.ReadUInt32();
			rasterGridLayer.RasterExtent = new SpatialExtent();
			rasterGridLayer.RasterExtent.North = reader.ReadDouble();
			rasterGridLayer.RasterExtent.South = reader.ReadDouble();
			rasterGridLayer.RasterExtent.East = reader.ReadDouble();
			rasterGridLayer.RasterExtent.West = reader.ReadDouble();
			// The extent's unused fields sit inside the layer record, before the layer's own
			// unused fields.
			rasterGridLayer.RasterExtent.Unused1 = reader.ReadUInt32();
			rasterGridLayer.RasterExtent.Unused2 = reader.ReadUInt32();
			rasterGridLayer.Unused1 = reader.ReadUInt32();
			rasterGridLayer.Unused2 = reader.ReadUInt32();

			return rasterGridLayer;
		}

		/// <summary>
		/// RasterExtent must be set first or this throws NullReferenceException, because the
		/// parameterless constructor leaves it null.
		/// </summary>
		public void Write(BinaryWriter writer)
		{
			// write the value of the raster grid layer to the binary file
			writer.Write(_rows);
			writer.Write(_columns);
			// The order must mirror Read exactly, since neither side stores field tags or sizes.
			writer.Write(RasterExtent.North);
			writer.Write(RasterExtent.South);
			writer.Write(RasterExtent.East);
			writer.Write(RasterExtent.West);
			// Cast back to 32 bits so each extent field takes four bytes on disk.
			writer.Write((UInt32) RasterExtent.Unused1);
			writer.Write((UInt32) RasterExtent.Unused2);
			writer.Write(_unused1);
			writer.Write(_unused2);
		}
		#endregion
	}
	#endregion
}
