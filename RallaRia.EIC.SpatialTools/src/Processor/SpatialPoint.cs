using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Class which represents a conceptual point within
    /// the Cartesian coordinate system.
    /// </summary>
    public class SpatialPoint
    {
        /// <summary>
        /// Point value in the x direction in radians.
        /// </summary>
        private double _x;

        /// <summary>
        /// Point value in the y direction in radians.
        /// </summary>
        private double _y;

        /// <summary>
        /// The slope of this point.
        /// </summary>
        private float _slope;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialPoint()
        {
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="x">The x coordinate in radians of this point.</param>
        /// <param name="y">the y coordinate in radians of this point.</param>
        /// <param name="slope">The slope of this point.</param>
        public SpatialPoint(double x, double y, float slope)
        {
            Set(x, y, slope);
        }

        /// <summary>
        /// Gets or sets the x coordinate in radians of this point.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the y coordinate in radians of this point.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the slope of this point.
        /// </summary>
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
        /// Gets the size of the <see cref="SpatialPoint"/> object.
        /// </summary>
        public static long Size
        {
            get
            {
                // This is 8 * 2 + 4 = 20 bytes, the exact number Write emits per point, so it can
                // be used to step through point records.
                return (long)
                    (sizeof(double) * 2) +  // x and y
                    sizeof(float);          // slope
            }
        }

        /// <summary>
        /// Sets this object with the passed values.
        /// </summary>
        /// <param name="x">The x coordinate in radians of this point.</param>
        /// <param name="y">the y coordinate in radians of this point.</param>
        /// <param name="slope">The slope of this point.</param>
        public void Set(double x, double y, float slope)
        {
            _x = x;
            _y = y;
            _slope = slope;
        }

        /// <summary>
        /// Reads a <see cref="SpatialPoint"/> from an underlying <see cref="Stream"/>.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> which contains
        /// the input <see cref="Stream"/>.</param>
        /// <returns>The <see cref="SpatialPoint"/> which was read from
        /// the underlying <see cref="Stream"/>.</returns>
        public static SpatialPoint Read(BinaryReader reader)
        {
            // The initializer evaluates its reads from top to bottom, which is what keeps them in
            // the X, Y, Slope order that Write uses.
            return new SpatialPoint()
            {
                X = reader.ReadDouble(),
                Y = reader.ReadDouble(),
                Slope = reader.ReadSingle()
            };
        }

        /// <summary>
        /// Writes the current <see cref="SpatialPoint"/> to an underlying
        /// output <see cref="Stream"/>.
        /// </summary>
        /// <param name="writer">The underlying <see cref="BinaryWriter"/> which
        /// contains the output <see cref="Stream"/>.</param>
        public void Write(BinaryWriter writer)
        {
            writer.Write(_x);
            writer.Write(_y);
            writer.Write(_slope);
        }
    }
}
