using System;
using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Class which represents the header <see cref="SpatialHeader"/>
    /// information on a <see cref="SpatialShape"/> file.
    /// </summary>
    public class SpatialHeader
    {
        /// <summary>
        /// Checksum value which can be used to verify the integrity
        /// of data which is on a <see cref="Stream"/>.
        /// </summary>
        private uint _checkSum;

        /// <summary>
        /// Stores the <see cref="SpatialFileType"/> of a
        /// file on an underlying <see cref="Stream"/>.
        /// </summary>
        private SpatialFileType _fileType;

        /// <summary>
        /// Stores the <see cref="SpatialLayerType"/> of a
        /// Layer on an underlying <see cref="Stream"/>.
        /// </summary>
        private SpatialLayerType _layerType;

        /// <summary>
        /// Stores the <see cref="SpatialShapeType"/> of a
        /// shape file on an underlying <see cref="Stream"/>.
        /// </summary>
        private SpatialShapeType _shapeType;

        /// <summary>
        /// Major version of the file contained on an
        /// underlying <see cref="Stream"/>.
        /// </summary>
        private byte _majorVersion;

        /// <summary>
        /// Minor version of the file contained on an
        /// underlying <see cref="Stream"/>.
        /// </summary>
        private byte _minorVersion;

        /// <summary>
        /// Value which is currently unused.
        /// </summary>
        private byte _unused1;

        /// <summary>
        /// Value which is currently unused.
        /// </summary>
        private byte _unused2;

        /// <summary>
        /// Value which is currently unused.
        /// </summary>
        private uint _unused3;

        /// <summary>
        /// Value which is currently unused.
        /// </summary>
        private uint _unused4;

        /// <summary>
        /// Value which is currently unused.
        /// </summary>
        private uint _unused5;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpatialHeader()
        {
        }

        /// <summary>
        /// Gets or sets the checksum.
        /// </summary>
        public long CheckSum
        {
            get
            {
                return _checkSum;
            }

            set
            {
                // The checksum setter throws OverflowException for values outside the uint range
                // instead of truncating them.
                _checkSum = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SpatialFileType"/> of a
        /// file on an underlying <see cref="Stream"/>.
        /// </summary>
        public SpatialFileType FileType
        {
            get
            {
                return _fileType;
            }

            set
            {
                _fileType = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SpatialLayerType"/> of a
        /// Layer on an underlying <see cref="Stream"/>.
        /// </summary>
        public SpatialLayerType LayerType
        {
            get
            {
                return _layerType;
            }

            set
            {
                _layerType = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SpatialShapeType"/> of a
        /// shape file on an underlying <see cref="Stream"/>.
        /// </summary>
        public SpatialShapeType ShapeType
        {
            get
            {
                return _shapeType;
            }

            set
            {
                _shapeType = value;
            }
        }

        /// <summary>
        /// Gets or sets the major version of a
        /// file on an underlying <see cref="Stream"/>.
        /// </summary>
        public byte MajorVersion
        {
            get
            {
                return _majorVersion;
            }

            set
            {
                _majorVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the minor version of a
        /// file on an underlying <see cref="Stream"/>.
        /// </summary>
        public byte MinorVersion
        {
            get
            {
                return _minorVersion;
            }

            set
            {
                _minorVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets a value for future or to be
        /// decided use.
        /// </summary>
        public byte Unused1
        {
            get
            {
                return _unused1;
            }

            set
            {
                _unused1 = value;
            }
        }

        /// <summary>
        /// Gets or sets a value for future or to be
        /// decided use.
        /// </summary>
        public byte Unused2
        {
            get
            {
                return _unused2;
            }

            set
            {
                _unused2 = value;
            }
        }

        /// <summary>
        /// Gets or sets a value for future or to be
        /// decided use.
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
        /// Gets or sets a value for future or to be
        /// decided use.
        /// </summary>
        public long Unused4
        {
            get
            {
                return _unused4;
            }

            set
            {
                _unused4 = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Gets or sets a value for future or to be
        /// decided use.
        /// </summary>
        public long Unused5
        {
            get
            {
                return _unused5;
            }

            set
            {
                _unused5 = Convert.ToUInt32(value);
            }
        }

        /// <summary>
        /// Reads a <see cref="SpatialHeader"/> object from an underlying 
        /// <see cref="Stream"/>.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> which
        /// is containing the input <see cref="Stream"/>.</param>
        /// <returns>The resulting <see cref="SpatialHeader"/>.</returns>
        public static SpatialHeader Read(BinaryReader reader)
        {
            // The header is 32 bytes: four uint fields, four single bytes, then three uint fields.
            // Read and Write must keep this exact order.
            return new SpatialHeader()
            {
                CheckSum = reader.ReadUInt32(),
                FileType = (SpatialFileType)reader.ReadUInt32(),
                LayerType = (SpatialLayerType)reader.ReadUInt32(),
                ShapeType = (SpatialShapeType)reader.ReadUInt32(),
                MajorVersion = reader.ReadByte(),
                MinorVersion = reader.ReadByte(),
                Unused1 = reader.ReadByte(),
                Unused2 = reader.ReadByte(),
                Unused3 = reader.ReadUInt32(),
                Unused4 = reader.ReadUInt32(),
                Unused5 = reader.ReadUInt32()
            };
        }

        /// <summary>
        /// Writes the current <see cref="SpatialHeader"/> object to an underlying
        /// output <see cref="Stream"/>.
        /// </summary>
        /// <param name="writer">The output <see cref="BinaryWriter"/> which
        /// contains the output <see cref="Stream"/>.</param>
        public void Write(BinaryWriter writer)
        {
            writer.Write(_checkSum);
            // The enums are written as 4-byte unsigned values whatever their declared underlying
            // type, so Read must cast back from a uint.
            writer.Write((uint)_fileType);
            writer.Write((uint)_layerType);
            // Neither writer shown sets ShapeType, so it goes out as the enum's default value.
            writer.Write((uint)_shapeType);
            writer.Write(_majorVersion);
            writer.Write(_minorVersion);
            writer.Write(_unused1);
            writer.Write(_unused2);
            writer.Write(_unused3);
            writer.Write(_unused4);
            writer.Write(_unused5);
        }
    }
}
