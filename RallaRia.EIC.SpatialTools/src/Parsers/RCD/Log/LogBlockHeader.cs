using System;
using System.IO;
using System.Text;
using RallaRia.Core.IO;
using RallaRia.Core.Util;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
    /// <summary>
    /// Log Block Header
    /// </summary>
    public class LogBlockHeader
    {
        /// <summary>
        /// Normal header length in bytes.
        /// </summary>
        private const int NormalHeaderLen = 157;

        /// <summary>
        /// These keep their default values when a shortened header ends before the field is
        /// reached.
        /// </summary>
        private int _major;
        private int _minor;
        private Guid _signature;
        private Guid _session;
        private Guid _taskID;
        private Guid _fieldID;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogBlockHeader"/> class.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public LogBlockHeader(JdBinaryReader reader)
        {
            // The reader must sit at the first byte of the header. On return it sits after the
            // header fields that were read.
            Init(reader);
        }

        /// <summary>
        /// Gets a value indicating whether [internal logging].
        /// </summary>
        /// <value><c>true</c> if [internal logging]; otherwise, <c>false</c>.</value>
        public bool InternalLogging { get; private set; }

        /// <summary>
        /// Gets the encoding.
        /// </summary>
        /// <value>The encoding.</value>
        public Encoding Encoding { get; private set; }

        /// <summary>
        /// Skips the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        internal static void Skip(Stream stream)
        {
            // skip encoding type (2), then read length (2)
            stream.Seek(2, SeekOrigin.Current);
            short headerLen = ReadLength(stream);
            if (headerLen != NormalHeaderLen)
            {
                stream.Seek(headerLen, SeekOrigin.Current);
                return;
            }

            // Skip signature
            short len = ReadLength(stream);
            // The field order here must match the normal layout in Init. Each length prefix is
            // read, then that many bytes are skipped.
            stream.Seek(len, SeekOrigin.Current);

            // Skip internal log(1), major(2), minor(2)
            stream.Seek(1 + 2 + 2, SeekOrigin.Current);

            // skip session (len + 38)
            len = ReadLength(stream);
            stream.Seek(len, SeekOrigin.Current);

            // skip taskID (len + 38)
            len = ReadLength(stream);
            stream.Seek(len, SeekOrigin.Current);

            // skip fieldID (len + 38)
            len = ReadLength(stream);
            stream.Seek(len, SeekOrigin.Current);
        }

        /// <summary>
        /// Reads a field length from the stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns>The field length.</returns>
        private static short ReadLength(Stream stream)
        {
            // A negative length is rejected because Seek would otherwise move the stream backwards
            // into bytes already passed.
            short len = StreamUtil.ExtractInt16(stream, Endian.Little);
            if (len < 0)
            {
                throw new InvalidDataException("Invalid field length in log block header.");
            }

            return len;
        }

        /// <summary>
        /// Reads the header according to the reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        private void Init(JdBinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The encoding comes first because every GUID field after it is stored as text in that
            // encoding.
            Encoding = GetEncoding(reader.ReadInt16());
            // This is the byte count of the fields that follow. The normal value is 4 GUID fields
            // × 38 + 1 + 2 + 2 = 157, where 38 is a 2-byte length plus 36 characters.
            int len = reader.ReadInt16();

            // if header is normal
            if (len == NormalHeaderLen)
            {
                // sinature
                _signature = ReadGuid(reader, Encoding);

                // internal logging
                InternalLogging = reader.ReadBoolean();

                // major
                _major = reader.ReadInt16();

                // minor
                _minor = reader.ReadInt16();

                // session
                _session = ReadGuid(reader, Encoding);

                // task id
                _taskID = ReadGuid(reader, Encoding);

                // field id
                _fieldID = ReadGuid(reader, Encoding);
                // A normal header has no leftover bytes, so the stream already sits at the end of
                // the header.
                return;
            }

            // for abnormal header, log block properties may be in length of field, but we don't care
            // handle signature
            if (MoveStreamPos(reader, ref len, 38))
            {
                // From here on, a field that does not fit in the remaining length is not read. Its
                // leftover bytes are consumed so the stream still ends at the header end, and
                // later fields keep their defaults.
                return;
            }

            _signature = ReadGuid(reader, Encoding);

            // internal logging
            if (MoveStreamPos(reader, ref len, 1))
            {
                return;
            }

            InternalLogging = reader.ReadBoolean();

            // major
            if (MoveStreamPos(reader, ref len, 2))
            {
                return;
            }

            _major = reader.ReadInt16();

            // minor
            if (MoveStreamPos(reader, ref len, 2))
            {
                return;
            }

            _minor = reader.ReadInt16();

            // session
            if (MoveStreamPos(reader, ref len, 38))
            {
                return;
            }

            _session = ReadGuid(reader, Encoding);

            // task id
            if (MoveStreamPos(reader, ref len, 38))
            {
                return;
            }

            _taskID = ReadGuid(reader, Encoding);

            // field id
            if (MoveStreamPos(reader, ref len, 38))
            {
                return;
            }

            _fieldID = ReadGuid(reader, Encoding);
        }

        /// <summary>
        /// Gets the encoding.
        /// </summary>
        /// <param name="encoding">The encoding.</param>
        /// <returns>Encoding instance.</returns>
        private static Encoding GetEncoding(short encoding)
        {
            switch (encoding)
            {
                // Undefined is read as ASCII.
                case (short)EncodingType.Undefined:
                case (short)EncodingType.Ascii:
                    return System.Text.Encoding.ASCII;
                case (short)EncodingType.Utf8:
                    return System.Text.Encoding.UTF8;
                case (short)EncodingType.Unicode:
                    return System.Text.Encoding.Unicode;
                default:
                    // An unknown encoding code aborts the whole header, since none of the text
                    // fields could be decoded.
                    throw new InvalidDataException(string.Format(SpatialTools.InvalidEnumeratedTypeErrorFmt, encoding));
            }
        }

        /// <summary>
        /// Read guid value with length and encoding from reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="encoding">The encoding.</param>
        /// <returns>Guid.</returns>
        private static Guid ReadGuid(JdBinaryReader reader, Encoding encoding)
        {
            short len = reader.ReadInt16();
            // A negative length is rejected here so it never reaches ReadBytes.
            if (len < 0)
            {
                throw new InvalidDataException("Invalid field length in log block header.");
            }

            // The Guid constructor throws if the decoded text is not in a GUID format.
            return new Guid(encoding.GetString(reader.ReadBytes(len)));
        }

        /// <summary>
        /// Move the stream position according to the length.
        /// </summary>
        /// <param name="reader">Binary reader.</param>
        /// <param name="len">Original Length.</param>
        /// <param name="expectedLen">Expected length that will read.</param>
        /// <returns>Has data need to read.</returns>
        private static bool MoveStreamPos(JdBinaryReader reader, ref int len, int expectedLen)
        {
            // The budget shrinks by the nominal field size, not by the length prefix actually
            // read.
            if (len < expectedLen)
            {
                if (len < 0)
                {
                    throw new InvalidDataException("Invalid log block header length.");
                }

                // This consumes exactly the remaining header bytes and tells the caller to stop
                // parsing.
                reader.ReadBytes(len);
                return true;
            }

            len -= expectedLen;
            return false;
        }
    }
}
