/*
 * Holds a bounding box as north, south, east and west doubles plus two reserved 32-bit values, and
 * reads them from a stream as a 40-byte record in that order.
 */
using System.IO;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
  public class SpatialExtent
  {
    public SpatialExtent()
    {}
    public SpatialExtent(double north, double south, double east, double west)
    {
      North = north;
      East = east;
      South = south;
      West = west;
    }
		public double North
		{
			get
			{
				return _north;
			}
			set
			{
				_north = value;
			}
		}

		public double South
		{
			get
			{
				return _south;
			}
			set
			{
				_south = value;
			}
		}

		public double East
		{
			get
			{
				return _east;
			}
			set
			{
				_east = value;
			}
		}

		public double West
		{
			get
			{
				return _west;
			}
			set
			{
				_west = value;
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
				// Only values from 0 to 4294967295 survive this cast unchanged; the getter widens
				// the stored uint back to long.
				_unused1 = (uint) value;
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
				_unused2 = (uint) value;
			}
		}

		public static SpatialExtent Read( System.IO.BinaryReader reader )
		{
			// Read order must match the record: all four doubles first, then both reserved values.
			SpatialExtent bounds = new SpatialExtent();

			// read north
			bounds.North = reader.ReadDouble();

			// read south
			bounds.South = reader.ReadDouble();

			// read east
			bounds.East = reader.ReadDouble();

			// read west
			bounds.West = reader.ReadDouble();

			// read unused1
			bounds.Unused1 = reader.ReadUInt32();

			// read unused2
			bounds.Unused2 = reader.ReadUInt32();

			return bounds;
		}

		private double _north;
		private double _south;
		private double _east;
		private double _west;
		private uint _unused1;
		private uint _unused2;
	}
}
