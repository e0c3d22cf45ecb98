/*
 * Holds a point as X and Y doubles and a float slope, stored in a stream as a 20-byte record in
 * that order.
 */
using System.IO;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	/// <summary>
	/// This is any spatial point type.
	/// </summary>
	public class SpatialPoint
	{
		public SpatialPoint()
		{
		}

		/// <summary>
		/// Fills all three values through Set, the same as calling Set after the default
		/// constructor.
		/// </summary>
		public SpatialPoint( double x, double y, float slope )
		{
			Set( x, y, slope );
		}

		public double X
		{
			get
			{
				return _x;
			}
			set
			{
				_x = value;
			}
		}

		public double Y
		{
			get
			{
				return _y;
			}
			set
			{
				_y = value;
			}
		}

		public float Slope
		{
			get
			{
				return _slope;
			}
			set
			{
				_slope = value;
			}
		}

		/// <summary>
		/// Each double takes 8 bytes and the float takes 4, so 8 + 8 + 4 = 20, matching what Read
		/// and Write move.
		/// </summary>
		public static long Size
		{
			get
			{
				return 20;
			}
		}

		public void Set( double x, double y, float slope )
		{
			_x = x;
			_y = y;
			_slope = slope;
		}

		public static SpatialPoint Read(BinaryReader reader)
		{
			SpatialPoint point = new SpatialPoint();

			point.X = reader.ReadDouble();
			point.Y = reader.ReadDouble();
			point.Slope = reader.ReadSingle();

			return point;
		}

		public void Write(BinaryWriter writer)
		{
			writer.Write( _x );
			writer.Write( _y );
			writer.Write( _slope );
		}

		private double _x;
		private double _y;
		private float _slope;
	}
}
