using System;
using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Class which represents a set of columns on a <see cref="SpatialColumnDef"/>.
    /// This should be the very first <see cref="SpatialColumnDef"/>
    /// on a <see cref="Stream"/>.
    /// </summary>
    public class SpatialColumnSet
    {
        /// <summary>
        /// Number of columns.
        /// </summary>
        private uint _columnCount;

        /// <summary>
        /// Unused value.
        /// </summary>
        private uint _unused1;

        /// <summary>
        /// Unused value.
        /// </summary>
        private uint _unused2;

        /// <summary>
        /// Unused value.
        /// </summary>
        private uint _unused3;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialColumnSet()
        {
        }

        /// <summary>
        /// Gets or sets the number of columns.
        /// </summary>
        public long ColumnCount
        {
            get
            {
                return _columnCount;
            }

            set
            {
                // Convert.ToUInt32 throws OverflowException for values below zero or above
                // uint.MaxValue, so the long property cannot carry a count the 4-byte field cannot
                // hold.
                _columnCount = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Gets or sets an unused value.
        /// </summary>
        public long Unused1
        {
            get
            {
                return _unused1;
            }

            set
            {
                _unused1 = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Gets or sets an unused value.
        /// </summary>
        public long Unused2
        {
            get
            {
                return _unused2;
            }

            set
            {
                _unused2 = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Gets or sets an unused value.
        /// </summary>
        public long Unused3
        {
            get
            {
                return _unused3;
            }

            set
            {
                _unused3 = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Reads a <see cref="SpatialColumnSet"/> from an underlying <see cref="Stream"/>.
        /// </summary>
        /// <param name="stream">The underlying <see cref="Stream"/> which contains
        /// the <see cref="SpatialColumnSet"/> object.</param>
        /// <returns>The object which was found in the underlying 
        /// <see cref="Stream"/>.</returns>
        public static SpatialColumnSet Read(BinaryReader stream)
        {
            // Each column set takes 16 bytes on disk: four uint fields read in the same order
            // Write emits them.
            return new SpatialColumnSet()
            {
                ColumnCount = stream.ReadUInt32(),
                Unused1 = stream.ReadUInt32(),
                Unused2 = stream.ReadUInt32(),
                Unused3 = stream.ReadUInt32()
            };
        }

        /// <summary>
        /// Writes the current <see cref="SpatialColumnSet"/> to an underlying
        /// <see cref="BinaryWriter"/>.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> which
        /// contains the underlying output <see cref="Stream"/>.</param>
        public void Write(BinaryWriter writer)
        {
            // This field order must match Read: count first, then the three reserved values.
            writer.Write(_columnCount);
            writer.Write(_unused1);
            writer.Write(_unused2);
            writer.Write(_unused3);
        }
    }
}
