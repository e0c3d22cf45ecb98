using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Class which represents a shape.
    /// </summary>
    public class SpatialShape
    {
        /// <summary>
        /// Defines the number of parts which are a part of
        /// the shape.
        /// </summary>
        private uint _partCount;

        /// <summary>
        /// An unused field for future expansion.
        /// </summary>
        private uint _unused1;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialShape()
        {
        }

        /// <summary>
        /// Gets or sets the number of parts in
        /// this shape.
        /// </summary>
        public long PartCount
        {
            get
            {
                return _partCount;
            }

            set
            {
                // The unchecked cast keeps only the low 32 bits, so a negative count turns into a
                // large positive number.
                _partCount = (uint)value;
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
        /// Read a <see cref="SpatialShape"/> object from an underlying
        /// <see cref="Stream"/>.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> which is containing
        ///  the input <see cref="Stream"/>.</param>
        /// <returns>The <see cref="SpatialShape"/> which was read from
        /// the underlying <see cref="Stream"/>.</returns>
        public static SpatialShape Read(BinaryReader reader)
        {
            // Each shape record is 8 bytes: the part count, then a reserved uint. Write emits the
            // same order.
            return new SpatialShape()
            {
                _partCount = reader.ReadUInt32(),
                _unused1 = reader.ReadUInt32()
            };
        }

        /// <summary>
        /// Writes the current <see cref="SpatialShape"/> to an underlying
        /// output <see cref="Stream"/>.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> which contains
        /// the output <see cref="Stream"/>.</param>
        public void Write(BinaryWriter writer)
        {
            writer.Write(_partCount);
            writer.Write(_unused1);
        }
    }
}
