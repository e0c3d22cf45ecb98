using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Class which represents the boundaries of <see cref="SpatialPart"/>
    /// objects.
    /// </summary>
    public class SpatialExtent
    {
        /// <summary>
        /// Defines the northermost boundary.
        /// </summary>
        private double _north;

        /// <summary>
        /// Defines the southermost boundary.
        /// </summary>
        private double _south;

        /// <summary>
        /// Defines the east boundary.
        /// </summary>
        private double _east;

        /// <summary>
        /// Defines the west boundary.
        /// </summary>
        private double _west;

        /// <summary>
        /// An unused field for future expansion.
        /// </summary>
        private uint _unused1;

        /// <summary>
        /// An unused field for future expansion.
        /// </summary>
        private uint _unused2;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialExtent()
        {
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="north">The northern boundary.</param>
        /// <param name="south">The southern boundary.</param>
        /// <param name="east">The eastern boundary.</param>
        /// <param name="west">The western boundary.</param>
        public SpatialExtent(double north, double south,
            double east, double west)
        {
            // The values are kept as given; nothing checks that North is at least South or that
            // East is at least West.
            North = north;
            South = south;
            East = east;
            West = west;
        }

        /// <summary>
        /// Gets or sets the northern boundary.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the southern boundary.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the eastern boundary.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the western boundary.
        /// </summary>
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

        /// <summary>
        /// Unused field reserved for future expansion.
        /// </summary>
        public long Unused1
        {
            get
            {
                return _unused1;
            }

            set
            {
                _unused1 = (uint)value;
            }
        }

        /// <summary>
        /// Unused field reserved for future expansion.
        /// </summary>
        public long Unused2
        {
            get
            {
                return _unused2;
            }

            set
            {
                _unused2 = (uint)value;
            }
        }

        /// <summary>
        /// Reads a <see cref="SpatialExtent"/> object from an underlying
        /// <see cref="Stream"/>.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> which contains
        /// the input <see cref="Stream"/>.</param>
        /// <returns>The <see cref="SpatialExtent"/> which was read from
        /// the underlying <see cref="Stream"/>.</returns>
        public static SpatialExtent Read(BinaryReader reader)
        {
            // Each extent record is 40 bytes: four doubles in north, south, east, west order, then
            // two uint fields.
            return new SpatialExtent()
            {
                North = reader.ReadDouble(),
                South = reader.ReadDouble(),
                East = reader.ReadDouble(),
                West = reader.ReadDouble(),
                Unused1 = reader.ReadUInt32(),
                Unused2 = reader.ReadUInt32()
            };
        }
    }
}
