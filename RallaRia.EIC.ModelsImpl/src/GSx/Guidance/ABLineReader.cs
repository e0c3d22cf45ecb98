/*
 * Reads fixed-width text records from a binary file, turns each into an ABLine with a point and
 * two inch-valued shifts, and adds them to a GsxImportModelRoot. A constructor opens or takes a
 * FileStream. One call to ReadABLineData rewinds it, marshals each record into the private
 * ABLineValues struct and parses the text fields with the invariant culture. The stream is closed
 * at the end, so each instance serves a single read.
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
    /// Reads aggregate ab line entities of a guidance file 
    /// </summary>
    public class ABLineReader
    {
        #region Fields
        /// <summary>
        /// Owned by this reader once set; ReadABLineData closes it whether parsing succeeds or
        /// throws.
        /// </summary>
        private FileStream _fileStream;
        #endregion

        #region Constructor
        public ABLineReader(String filePath)
        {
            if (filePath == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("filePath"));
            }
            if (!File.Exists(filePath))
            {
                ExceptionManager.Throw(new FileNotFoundException(ModelsImpl.ABLinesFileNotFound, filePath));
            }
            // Opened read-only and left open until ReadABLineData runs.
            _fileStream = File.OpenRead(filePath);
        }

        public ABLineReader(FileStream stream)
        {
            if (stream == null)
            {
                ExceptionManager.Throw(new ArgumentException("stream"));
            }
            // A stream passed in here is also closed by ReadABLineData, so the caller cannot reuse
            // it afterwards.
            _fileStream = stream;
        }
        #endregion

        #region Public Methods
        public void ReadABLineData(GsxImportModelRoot importModel)
        {
            BinaryReader reader = new BinaryReader(_fileStream, System.Text.Encoding.ASCII);

            try
            {
                ABLineValues abLineData;
                
                // Rewinds so records start at the first byte even if the given stream was already
                // advanced.
                if (_fileStream.Position != 0)
                {
                    _fileStream.Seek(0, SeekOrigin.Begin);
                }

                // With the struct's default ANSI layout each char and each string character
                // marshals to one byte, so a record is 12+1+24+1+24+1+24+1+24+2 = 114 bytes.
                int structSize = Marshal.SizeOf(typeof(ABLineValues));

                // A trailing block shorter than one record is never read; for example a 230-byte
                // file gives two records and ignores the last 2 bytes.
                while (_fileStream.Length - _fileStream.Position >= structSize)
                {
                    Byte[] bytearray = reader.ReadBytes(structSize);
                    //convert GCHandle to IntPtr to define the memory location of the Marshaled structure
                    GCHandle h = GCHandle.Alloc(bytearray, GCHandleType.Pinned);
                    // Pinning keeps the byte array from moving while its address is handed to
                    // PtrToStructure.
                    abLineData = (ABLineValues)Marshal.PtrToStructure(
                                ((IntPtr)h.AddrOfPinnedObject())
                                , typeof(ABLineValues));
                    h.Free();

                    // Each fixed-width field arrives as a string cut at its first null byte; text
                    // that does not parse throws here, and the finally block still closes the
                    // stream.
                    int abLineNumber = Int32.Parse(abLineData.lineNo, CultureInfo.InvariantCulture);
                    double latitude = Double.Parse(abLineData.latValue, CultureInfo.InvariantCulture);
                    double longitude = Double.Parse(abLineData.lonValue, CultureInfo.InvariantCulture);
                    double xTrackV = Double.Parse(abLineData.xTrackValue, CultureInfo.InvariantCulture);
                    double eTrackV = Double.Parse(abLineData.eTrackValue, CultureInfo.InvariantCulture);

                    //skip a record whose values are all zero
                    if (latitude == 0 && longitude == 0 && xTrackV == 0 && eTrackV == 0)
                    {
                        continue;
                    }

                    ABLine line = new ABLine();
                    // Both shift values are stored as inches.
                    UnitOfMeasure inch = UnitSystemManager.Instance.UnitOfMeasures["in"];

                    // Point takes longitude first, then latitude.
                    line.PointA = new Point(longitude, latitude);
                    line.ABLineNumber = abLineNumber;
                    line.NorthDistance = new VariableNumber("vrNorthShiftComponent", inch, xTrackV);
                    line.EastDistance = new VariableNumber("vrEastShiftComponent", inch, eTrackV);

                    //add it to the import model
                    importModel.AddABLine(line);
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
        /// Field order and sizes must match the file's byte layout exactly; Pack = 1 leaves no
        /// padding, the one-character fields fill the separator bytes between text fields, and
        /// retChar takes the last two bytes of each record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct ABLineValues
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
            public String xTrackValue;
            public char xTrackNull;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public String eTrackValue;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public String retChar;
        }
        #endregion
    }
}
