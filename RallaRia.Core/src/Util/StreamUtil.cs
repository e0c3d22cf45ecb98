using System;
using System.IO;
using System.IO.Compression;
using RallaRia.Core.IO;

namespace RallaRia.Core.Util
{
    /// <summary>
    /// Helpers that read values straight from a stream, and the unpacking of stored resources.
    /// </summary>
    public static class StreamUtil
    {
        /// <summary>
        /// Unpacks GZip data. Data without the GZip header is stored as it is and comes back
        /// unchanged.
        /// </summary>
        public static byte[] Decompress(byte[] data)
        {
            if (data == null || data.Length < 2 || data[0] != 0x1F || data[1] != 0x8B)
            {
                return data;
            }
            using (var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// Reads a 16-bit integer in the given byte order and moves the stream past it.
        /// </summary>
        public static short ExtractInt16(this Stream stream, Endian byteOrder)
        {
            byte[] bytes = stream.ExtractBytes(0, 2);
            if ((byteOrder == Endian.Little) != BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return BitConverter.ToInt16(bytes, 0);
        }

        /// <summary>
        /// Skips offset bytes, then reads count bytes and moves the stream past them.
        /// </summary>
        public static byte[] ExtractBytes(this Stream stream, int offset, int count)
        {
            if (offset != 0)
            {
                stream.Seek(offset, SeekOrigin.Current);
            }
            byte[] bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(bytes, read, count - read);
                if (n == 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return bytes;
        }
    }
}
