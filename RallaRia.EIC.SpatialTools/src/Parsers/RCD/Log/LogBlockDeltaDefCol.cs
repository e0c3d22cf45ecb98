using System;
using System.IO;
using System.Text;
using RallaRia.Core.IO;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
    /// <summary>
    /// LogBlockDeltaDefCol based on LBdegdef_t Format structure in LogFile.h.
    /// </summary>
    public class LogBlockDeltaDefCol : LogBlockDefCol
    {
        private double _precision;
        private double _maxDelta;
        private double _baseValue;

        /// <summary>
        /// Constructor accepting index, LogBlockColTye, JdBinaryReader, Encoding.
        /// </summary>
        /// <param name="index">Index of the object.</param>
        /// <param name="type">Type of the log block column.</param>
        /// <param name="reader">JdBinaryReader object.</param>
        /// <param name="encoding">Encoding object. </param>
        public LogBlockDeltaDefCol(int index, LogBlockColType type, JdBinaryReader reader, Encoding encoding)
            : base(index, type, reader, encoding)
        {
            Init(type, reader, encoding);
        }

        /// <summary>
        /// Gets Precision.
        /// </summary>
        public double Precision
        {
            get { return _precision; }
        }

        /// <summary>
        /// Gets maximum delta value.
        /// </summary>
        public double MaxDelta
        {
            get { return _maxDelta; }
        }

        /// <summary>
        /// Gets or sets base value.
        /// </summary>
        public double BaseValue
        {
            get { return _baseValue; }
            set { _baseValue = value; }
        }

        /// <summary>
        /// The 26 bytes are a two-byte field plus three eight-byte doubles, which is the same
        /// layout that Init reads.
        /// </summary>
        internal static void Skip(Stream stream)
        {
            LogBlockDefCol.Skip(stream);
            stream.Seek(26L, SeekOrigin.Current);
        }

        private void Init(LogBlockColType type, JdBinaryReader reader, Encoding encoding)
        {

            // This two-byte field is read and discarded so the reader stays aligned with the three
            // doubles that follow.
            reader.ReadInt16();
            _precision = reader.ReadDouble();
            _maxDelta = reader.ReadDouble();
            // BaseValue starts at the stored value here, but a Base redefinition row can replace
            // it later.
            _baseValue = reader.ReadDouble();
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
