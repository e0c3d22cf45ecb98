using System;
using System.IO;
using RallaRia.Core.IO;
using RallaRia.Core.Util;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
    /// <summary>
    /// Parser for log files.
    /// </summary>
    public class LogFileParser : FileParser<LogBlockIterator, LogBlock>
    {
        /// <summary>
        /// Constructor accepting fileBytes.
        /// </summary>
        /// <param name="fileBytes">Array of bytes.</param>
        public LogFileParser(byte[] fileBytes)
            : base(fileBytes)
        {
        }

        /// <summary>
        /// Constructor accepting file path of the log file.
        /// </summary>
        /// <param name="filePath">.LOG file path</param>
        public LogFileParser(String filePath)
            : base(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)
        {
        }

        /// <summary>
        /// Parses log file data.
        /// </summary>
        /// <returns>Log block iterator object.</returns>
        public override LogBlockIterator Parse()
        {
            // Blocks are not cached by default.
            return Parse(false);
        }


        /// <summary>
        /// Parses log file data.
        /// </summary>
        /// <param name="cacheLogBlocks">cacheLogBlocks status</param>
        /// <returns>Log block iterator object.</returns>
        public LogBlockIterator Parse(bool cacheLogBlocks)
        {
            Stream stream = null;

            try
            {
                long size;
                stream = CreateStream(out size);
                // The stream factory is passed in so the iterator can open further streams. The
                // end position is the last byte offset, which is size minus 1.
                return new LogBlockIterator(CreateStream, stream, size - 1, cacheLogBlocks);
            }
            catch (Exception)
            {
                // The stream is closed only on failure. On success the iterator takes ownership of
                // it.
                if (stream != null)
                {
                    stream.Close();
                }
                // The original exception is rethrown unchanged after cleanup.
                throw;
            }
        }

        internal static JdBinaryReader CreateReader(Stream stream)
        {
            // All log files are read little-endian.
            return new JdBinaryReader(stream)
                       {
                           ByteOrder = Endian.Little
                       };
        }
    }
}
