using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// The part object is similar to a NURBS curve.
    /// </summary>
    public class SpatialPart
    {
        /// <summary>
        /// The number of points which are associated with
        /// this part.
        /// </summary>
        private uint _pointCount;

        /// <summary>
        /// An unused field for future expansion.
        /// </summary>
        private uint _unused1;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialPart()
        {
        }

        /// <summary>
        /// <see cref="_pointCount"/>.
        /// </summary>
        public long PointCount
        {
            get
            {
                return _pointCount;
            }

            set
            {
                // The unchecked cast keeps only the low 32 bits, so -1 is stored as 4294967295.
                _pointCount = (uint)value;
            }
        }

        /// <summary>
        /// An unused field for future expansion.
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
        /// Reads a <see cref="SpatialPart"/> object from an underlying
        /// <see cref="Stream"/>.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> which contains
        /// the input <see cref="Stream"/>.</param>
        /// <returns>The <see cref="SpatialPart"/> which was read from
        /// the underlying <see cref="Stream"/>.</returns>
        public static SpatialPart Read(BinaryReader reader)
        {
            // Each part record is 8 bytes: the point count, then a reserved uint, in the same
            // order Write uses.
            return new SpatialPart()
            {
                _pointCount = reader.ReadUInt32(),
                _unused1 = reader.ReadUInt32()
            };
        }

        /// <summary>
        /// Writes the current <see cref="SpatialPart"/> to an underlying
        /// output <see cref="Stream"/>.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> which contains
        /// the output <see cref="Stream"/>.</param>
        public void Write(BinaryWriter writer)
        {
            writer.Write(_pointCount);
            writer.Write(_unused1);
        }
    }
}
