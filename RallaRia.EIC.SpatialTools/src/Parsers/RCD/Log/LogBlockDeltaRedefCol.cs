using System;
using System.IO;
using System.Text;
using RallaRia.Core.IO;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
    /// <summary>
    /// Log file redefinition delta column based on table format struct in LogFile.h.
    /// </summary>
    public class LogBlockDeltaRedefCol : LogBlockRedefCol
    {
        private double _baseChoice;

        /// <summary>
        /// Constructor accepting LogBlockColType.
        /// </summary>
        /// <param name="colType">Log Block column type.</param>
        public LogBlockDeltaRedefCol(LogBlockColType colType)
            : base(colType)
        {
        }

        /// <summary>
        /// Constructor accepting LogBlockRedefType, Log Block column type, JdBinaryReader, Encoding.
        /// </summary>
        /// <param name="redefType">LogBlockRedefType.</param>
        /// <param name="colType">Log Block column type.</param>
        /// <param name="reader">JdBinaryReader object.</param>
        /// <param name="encoding">Encoding object.</param>
        public LogBlockDeltaRedefCol(LogBlockRedefType redefType, LogBlockColType colType, JdBinaryReader reader, Encoding encoding)
            : base(redefType, colType, reader, encoding)
        {
            Init(reader, encoding);
        }

        /// <summary>
        /// Gets base choice object.
        /// </summary>
        public double BaseChoice
        {
            get { return _baseChoice; }
        }

        /// <summary>
        /// Skips to next redefinition column.
        /// </summary>
        /// <param name="stream">Stream object.</param>
        internal static void Skip(Stream stream)
        {
            LogBlockRedefCol.Skip(stream);
            // The 8 bytes are the single double that Init reads as BaseChoice.
            stream.Seek(8, SeekOrigin.Current);
        }

        private void Init(JdBinaryReader reader, Encoding encoding)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // For a Double redefinition this value is the column's new value. For a Base
            // redefinition it also becomes the column's new base value.
            _baseChoice = reader.ReadDouble();
        }

        private static bool IsDeltaDefinitionColumn(LogBlockColType type)
        {
            return type == LogBlockColType.Delta8
                   || type == LogBlockColType.Delta16
                   || type == LogBlockColType.Delta32
                   || type == LogBlockColType.Double;
        }
    }
}
