using System;
using System.IO;

namespace RallaRia.EIC.Models.GSx.FileParser
{
    /// <summary>
    /// Stamps the checksum of a written GSx file into its signature: a CRC-32 of every byte that
    /// follows the 32-byte signature header, stored in the header's checksum field.
    /// </summary>
    public sealed class CheckSumComputer
    {
        /// <summary>Offset of the checksum field in the signature header.</summary>
        private const int ChecksumOffset = 16;

        /// <summary>Length of the signature header that the checksum leaves out.</summary>
        private const int HeaderLength = 32;

        private static readonly uint[] _table = CreateTable();

        private CheckSumComputer()
        {
        }

        /// <summary>
        /// Computes the checksum of the file's body and writes it into the file's signature.
        /// </summary>
        public static void WriteCRC(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                if (stream.Length < HeaderLength)
                    throw new FormatException(Models.BadFileFormat);

                uint crc = 0xFFFFFFFF;
                byte[] buffer = new byte[4096];
                stream.Position = HeaderLength;
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < read; i++)
                    {
                        crc = _table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
                    }
                }
                crc ^= 0xFFFFFFFF;

                stream.Position = ChecksumOffset;
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(unchecked((int)crc));
                writer.Flush();
            }
        }

        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
