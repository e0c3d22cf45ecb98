/*
 * Holds the 32-byte header at the start of a spatial file. It contains the checksum and the file,
 * layer and shape types as 32-bit values, major and minor version bytes, two reserved bytes and
 * three reserved 32-bit values. Read and Write walk the fields in the same order, so a change to
 * one must be mirrored in the other. ColumnReader rejects files by their file type and version,
 * and ColumnWriter fills these in before writing.
 */
using System;
using System.IO;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	public class SpatialHeader
	{
		public long CheckSum
		{
			get
			{
				return _checkSum;
			}
			set
			{
				// Convert.ToUInt32 rejects negative values and those above 4294967295 with an
				// OverflowException; the Unused3 to Unused5 setters do the same.
				_checkSum = Convert.ToUInt32(value);
			}
		}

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

		public static SpatialHeader Read( BinaryReader reader )
		{
			SpatialHeader header = new SpatialHeader();

			// read checksum
			header.CheckSum = reader.ReadUInt32();

			// read file type
			header.FileType = (SpatialFileType)reader.ReadUInt32();

			// read layer type
			header.LayerType = (SpatialLayerType)reader.ReadUInt32();

			header.ShapeType = (SpatialShapeType)reader.ReadUInt32();

			// read version
			header.MajorVersion = reader.ReadByte();
			header.MinorVersion = reader.ReadByte();

			header.Unused1 = reader.ReadByte();
			header.Unused2 = reader.ReadByte();

			header.Unused3 = reader.ReadUInt32();
			header.Unused4 = reader.ReadUInt32();
			header.Unused5 = reader.ReadUInt32();
			
			return header;
		}

		public void Write(BinaryWriter writer)
		{
			writer.Write(_checkSum);
			writer.Write((uint)_fileType);
			writer.Write((uint)_layerType);
			writer.Write((uint)_shapeType);

			// BinaryWriter writes each byte field as a single byte, so the two version bytes and
			// two reserved bytes take 4 bytes in total and the header stays at 32.
			writer.Write(_majorVersion);
			writer.Write(_minorVersion);

			writer.Write(_unused1);
			writer.Write(_unused2);
			
			writer.Write(_unused3);
			writer.Write(_unused4);
			writer.Write(_unused5);
		}

		private uint _checkSum;
		private SpatialFileType _fileType;
		private SpatialLayerType _layerType;
		private SpatialShapeType _shapeType;
		private byte _majorVersion;
		private byte _minorVersion;
		private byte _unused1;
		private byte _unused2;
		private uint _unused3;
		private uint _unused4;
		private uint _unused5;
	}
}
