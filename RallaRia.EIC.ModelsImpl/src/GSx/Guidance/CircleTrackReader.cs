/*
 * Reads fixed-width text records from a binary file, turns each into a CircleTrack with a centre
 * point and an inch-valued radius offset, and adds them to a GsxImportModelRoot. A constructor
 * opens or takes a FileStream. ReadCircleTrackData rewinds it and marshals each record into the
 * private CircleTrackValues struct. It parses three of the text fields with the invariant culture
 * and closes the stream in a finally block, so one instance serves one read.
 */
using System;
using System.IO;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx.Import;
using System.Runtime.InteropServices;
using RallaRia.UnitSystem;
using System.Globalization;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.Guidance
{
    /// <summary>
    /// Reads circle track entities of a guidance file 
    /// </summary>
    public class CircleTrackReader
    {
        #region Fields
        /// <summary>
        /// Owned by this reader once set; ReadCircleTrackData closes it on success and on failure.
        /// </summary>
        private FileStream _fileStream;
        #endregion

        #region Constructor
        public CircleTrackReader(String filePath)
        {
            if (filePath == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("filePath"));
            }
            if (!File.Exists(filePath))
            {
                ExceptionManager.Throw(new FileNotFoundException(ModelsImpl.CircleFileNotFound, filePath));
            }

            // Opened read-only and kept open until ReadCircleTrackData is called.
            _fileStream = File.OpenRead(filePath);
        }

        public CircleTrackReader(FileStream stream)
        {
            if (stream == null)
            {
                ExceptionManager.Throw(new ArgumentException("stream"));
            }
            // A caller's stream is closed by ReadCircleTrackData as well and cannot be read again
            // afterwards.
            _fileStream = stream;
        }
        #endregion

       #region Public Methods
        public void ReadCircleTrackData(GsxImportModelRoot importModel)
        {
            BinaryReader reader = new BinaryReader(_fileStream, System.Text.Encoding.ASCII);

            try
            {
                CircleTrackValues circleTrackData;

                // Reading always starts from the first byte, even when the supplied stream was
                // already advanced.
                if (_fileStream.Position != 0)
                {
                    _fileStream.Seek(0, SeekOrigin.Begin);
                }

                // Each char and each string character marshals to one byte under the default ANSI
                // layout, giving 12+1+24+1+24+1+24+1+24+2 = 114 bytes per record.
                int structSize = Marshal.SizeOf(typeof(CircleTrackValues));

                // Any leftover bytes shorter than a full record are ignored; a 350-byte file gives
                // three records and drops 8 bytes.
                while (_fileStream.Length - _fileStream.Position >= structSize)
                {
                    Byte[] bytearray = reader.ReadBytes(structSize);
                    //convert GCHandle to IntPtr to define the memory location of the Marshaled structure
                    GCHandle h = GCHandle.Alloc(bytearray, GCHandleType.Pinned);
                    circleTrackData = (CircleTrackValues)Marshal.PtrToStructure(
                                ((IntPtr)h.AddrOfPinnedObject())
                                , typeof(CircleTrackValues));
                    h.Free();

                    // Each field is a string cut at its first null byte; unparsable text throws
                    // and aborts the whole read after the stream is closed.
                    int circleTrackNumber = Int32.Parse(circleTrackData.lineNo, CultureInfo.InvariantCulture);
                    double latitude = Double.Parse(circleTrackData.latValue, CultureInfo.InvariantCulture);
                    double longitude = Double.Parse(circleTrackData.lonValue, CultureInfo.InvariantCulture);
                    double radiusOffset = Double.Parse(circleTrackData.radiusOffset, CultureInfo.InvariantCulture);

                    //skip a record whose values are all zero
                    if (latitude == 0 && longitude == 0 && radiusOffset == 0)
                    {
                        // Skipped records add nothing to the model, so the number of tracks can be
                        // lower than the number of records.
                        continue;
                    }

                    CircleTrack line = new CircleTrack();
                    UnitOfMeasure inch = UnitSystemManager.Instance.UnitOfMeasures["in"];

                    // Point takes longitude first, then latitude.
                    line.CenterPoint = new Point(longitude, latitude);
                    line.CircleTrackNumber = circleTrackNumber;
                    // The offset is stored as inches.
                    line.RadiusOffset = new VariableNumber("vrRadiusOffset", inch, radiusOffset);

                    //add it to the import model
                    importModel.AddCircleTrack(line);
                }
            }
            finally
            {
                _fileStream.Close();
            }
        } 
        #endregion


        #region Private Types
        /// <summary>
        /// Layout must match the file's bytes exactly; Pack = 1 removes padding, and the
        /// one-character fields fill the separator bytes between text fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct CircleTrackValues
        {
            // Structure must matcn the Box 4 formatting
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public String lineNo;
            public char lineNoNull;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public String lonValue;
            public char lonNull;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public String latValue;
            public char latNull;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public String radiusOffset;
            public char radiusOffsetNull;

            /// <summary>
            /// The 24 bytes of something are read into each record but never parsed.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public String something;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public String retChar;
        }
        #endregion
    }
}
