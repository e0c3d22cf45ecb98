using System;
using System.IO;

namespace RallaRia.Core.IO
{
    /// <summary>
    /// A <see cref="BinaryReader"/> that reads numbers in the byte order set by
    /// <see cref="ByteOrder"/> (little-endian unless set).
    /// </summary>
    public class JdBinaryReader : BinaryReader
    {
        public JdBinaryReader(Stream input) : base(input)
        {
            ByteOrder = Endian.Little;
        }

        public Endian ByteOrder { get; set; }

        public override short ReadInt16()
        {
            return BitConverter.ToInt16(ReadOrdered(2), 0);
        }

        public override int ReadInt32()
        {
            return BitConverter.ToInt32(ReadOrdered(4), 0);
        }

        public override double ReadDouble()
        {
            return BitConverter.ToDouble(ReadOrdered(8), 0);
        }

        /// <summary>
        /// Reads count bytes and turns them into the machine's byte order.
        /// </summary>
        private byte[] ReadOrdered(int count)
        {
            byte[] bytes = ReadBytes(count);
            if (bytes.Length < count)
            {
                throw new EndOfStreamException();
            }
            if ((ByteOrder == Endian.Little) != BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}
