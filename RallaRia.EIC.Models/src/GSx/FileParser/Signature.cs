using System;
using System.IO;

namespace RallaRia.EIC.Models.GSx.FileParser
{
    /// <summary>
    /// Fixed binary header that opens each data file. The field order in ReadSignature and
    /// WriteSignature is the on-disk layout, and both methods must keep the same order or files
    /// will not round-trip.
    /// </summary>
    public class Signature
    {
        /// <summary>
        /// Default used for a newly built signature. ReadSignature overwrites it with the value
        /// stored in the file.
        /// </summary>
        private int _versionNum = 40;

        private int _keyCode;
        private int _clientId;
        private int _farmId;
        private int _fieldId;
        private int _checkSum;
        private int _otherInfo;

        /// <summary>
        /// Length in bytes of the trailing pad block. Size assumes this is 8.
        /// </summary>
        private const int _padValue = 8;
        private byte[] _pad = new byte[_padValue];

        /// <summary>
        ///  The byte following the signature identifies the file as an ascii file
        /// </summary>
        private bool _hasAscii = true;
        /// <summary>
        /// Byte value 128, which is outside the 7-bit ASCII range.
        /// </summary>
        private const byte _asciiDelimiter = (byte)128; // '\200'

        /// <summary>Initializes the <see cref="Signature"/> class.</summary>
        public Signature()
        {
        }

        /// <summary>Initializes the <see cref="Signature"/> class.</summary>
        /// <param name="hasAsciiDelimiter">If true, [has ascii delimiter].</param>
        public Signature(bool hasAsciiDelimiter)
        {
            _hasAscii = hasAsciiDelimiter;
        }

        #region file parsing

        /// <summary>
        /// Reads the signature bytes. Begins at the current binaryReader position.
        /// </summary>
        /// <param name="binaryReader">The binary reader.</param>
        /// <exception cref="T:System.ArgumentNullException"><c>binaryReader</c> is null.</exception>
        /// <exception cref="T:System.FormatException">file has bad format</exception>
        public void ReadSignature(BinaryReader binaryReader)
        {
            if (binaryReader == null)
            {
                throw new ArgumentNullException(Models.NullArgument);
            }

            // Layout: 4+4+2+2+4+4+4 = 24 bytes of fields, then 8 pad bytes, giving the 32 counted
            // by Size.
            _keyCode = binaryReader.ReadInt32();
            _clientId = binaryReader.ReadInt32();
            // Farm and field ids are stored as unsigned 16-bit values, so they are read back as
            // 0..65535.
            _farmId = binaryReader.ReadUInt16();
            _fieldId = binaryReader.ReadUInt16();
            _versionNum = binaryReader.ReadInt32();
            _checkSum = binaryReader.ReadInt32();
            _otherInfo = binaryReader.ReadInt32();
            // ReadBytes returns fewer than 8 bytes at end of stream rather than throwing, so a
            // short file gives a short pad array.
            _pad = binaryReader.ReadBytes(_padValue);

            // Read the delimiter byte to determine whether file has this delimiter.
            if (_hasAscii)
            {
                byte hasAsciiDelimiter = binaryReader.ReadByte();
                if (_asciiDelimiter != hasAsciiDelimiter)
                {
                    throw new FormatException(Models.BadFileFormat);
                }
            } //if (_hasAscii)

        }

        /// <summary>
        /// Writes the signature.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteSignature(BinaryWriter writer)
        {
            writer.Write(_keyCode);
            writer.Write(_clientId);
            // The cast keeps only the low 16 bits. A FarmId outside 0..65535 is written truncated
            // and reads back as a different number.
            writer.Write((UInt16)_farmId);
            writer.Write((UInt16)_fieldId);
            writer.Write(_versionNum);
            writer.Write(_checkSum);
            writer.Write(_otherInfo);
            // Writes the whole pad array. If a short read left it under 8 bytes, the output is
            // shorter than Size.
            writer.Write(_pad);
            if (_hasAscii)
            {
                writer.Write(_asciiDelimiter);
            }
        }

        /// <summary>
        /// Gets the size of the signature in bytes.
        /// </summary>
        public int Size
        {
            get
            {
                // 32 bytes of header fields and pad, plus one byte when the delimiter is written.
                return 32 + (_hasAscii ? 1 : 0);
            }
        }
        #endregion

        /// <summary>
        /// Serialises into a buffer of exactly Size bytes. A fixed-size MemoryStream cannot grow,
        /// so writing more than Size bytes throws.
        /// </summary>
        public byte[] ToByteArray()
        {

            byte[] sigBytes = new byte[Size];
            MemoryStream sigStream = new MemoryStream(sigBytes);
            BinaryWriter sw = new BinaryWriter(sigStream);

            WriteSignature(sw);

            return sigBytes;

        }

        /// <summary>
        /// Hex dump of the serialised bytes, two lowercase digits per byte. A delimited signature
        /// gives 66 characters.
        /// </summary>
        public override string ToString()
        {
            string sig = string.Empty;
            byte[] sigBytes = ToByteArray();
            foreach (byte sigByte in sigBytes)
            {
                sig += string.Format("{0:x2}", sigByte);
            }
            return sig;
        }

        #region properties
        // Public Access Methods

        /// <summary>
        /// Gets or sets the key code.
        /// </summary>
        /// <value>The key code.</value>
        public int KeyCode
        {
            get
            {
                return _keyCode;
            }
            set
            {
                _keyCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the client id.
        /// </summary>
        /// <value>The client id.</value>
        public int ClientId
        {
            get
            {
                return _clientId;
            }
            set
            {
                _clientId = value;
            }
        }

        /// <summary>
        /// Gets or sets the farm id.
        /// </summary>
        /// <value>The farm id.</value>
        public int FarmId
        {
            get
            {
                return _farmId;
            }
            set
            {
                _farmId = value;
            }
        }

        /// <summary>
        /// Gets or sets the field id.
        /// </summary>
        /// <value>The field id.</value>
        public int FieldId
        {
            get
            {
                return _fieldId;
            }
            set
            {
                _fieldId = value;
            }
        }

        /// <summary>
        /// Gets or sets the file version num.
        /// </summary>
        /// <value>The version num.</value>
        public int VersionNum
        {
            get
            {
                return _versionNum;
            }
            set
            {
                _versionNum = value;
            }
        }

        /// <summary>
        /// Gets or sets the file checksum number.</summary>
        public int Checksum
        {
            get
            {
                return _checkSum;
            }
            set
            {
                _checkSum = value;
            }
        }

        /// <summary>
        /// Gets or sets the other info.
        /// </summary>
        /// <value>The other info.</value>
        public int OtherInfo
        {
            get
            {
                return _otherInfo;
            }
            set
            {
                _otherInfo = value;
            }
        }
        #endregion Public Access Methods
    } //Signature class
}
