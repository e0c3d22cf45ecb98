using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Resources;
using System.Security.Permissions;
using UnitSystem = RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.Guidance
{
    /// <summary>
    /// This class reads ABLINES.DAT data from the DOS GuidanceConfig program.
    /// Each record is comma delimited, with the following fields:
    ///     AB line number, latitude, longitude, north distance, east distance
    /// </summary>
    public class ABLineReader
    {
        /// <summary>
        /// The file stream is closed when ReadABLineData finishes, even if it fails, so each reader
        /// instance can read its data only once.
        /// </summary>
        System.IO.FileStream _file;

        /// <summary>
        /// Pack = 1 keeps the fields byte-exact with no padding. Each char is treated as one byte,
        /// and the ByValTStr fields as their declared sizes. This gives 12 + 1 + 24 + 1 + 24 + 1 +
        /// 24 + 1 + 24 + 2 = 114 bytes per record. Marshal.SizeOf of this struct is the record
        /// length the reader relies on.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct ABLineFileStruct
        {

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string ABLineNumStr;

            public char Comma1;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string ALatStr;

            public char Comma2;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string ALonStr;

            public char Comma3;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string ABNorthStr;

            public char Comma4;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string ABEastStr;

            /// <summary>
            /// Each record ends in two bytes for the line break. Because they are part of the fixed
            /// record length, every line in the file must be exactly 114 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string CrLf;
        }

        /// <summary>
        /// Initializes a new instance of the ABLineReader class.
        /// </summary>
        /// <param name="filePath">The path of the file.</param>
        public ABLineReader(string filePath) {
            if (filePath == null) {
                throw new ArgumentNullException("filePath");
            }
            if (!Core.FileSystem.Current.FileExists(filePath)) {
                throw new FileNotFoundException(Strings.ABLinesFileNotFound, filePath);
            }

            // The stream is opened here but only closed at the end of ReadABLineData. If that
            // method is never called, the file stays open.
            this._file = Core.FileSystem.Current.OpenRead(filePath);

        }

        /// <summary>
        /// Initializes a new instance of the ABLineReader class.
        /// </summary>
        /// <param name="stream">A FileStream of the file.</param>
        public ABLineReader(FileStream stream) {
            if (stream == null) {
                // The parameter name is passed as the message, and the exception is
                // ArgumentException rather than ArgumentNullException.
                throw new ArgumentException("stream");
            }
            this._file = stream;
        }
        /// <summary>
        /// This method reads through the ABLine dat file to fill in a GSxImportModelRoot model's background data collection.
        /// </summary>
        /// <param name="importModel">This is the GSxImportModelRoot parameter to fill in with the background data.</param>
        public void ReadABLineData(GsxImportModelRoot importModel) {
            // The BinaryReader is never disposed directly. The stream it wraps is closed in the
            // finally block.
            BinaryReader ABLineFileReaderdata = new BinaryReader(this._file, Encoding.ASCII);
            int ABLineDATFileStructSize;
            byte[] ABLineFileDataBuffer;
            string ABLineFileDataString;
            string[] ABLineDataValue;
            ABLineFileStruct ABLineFileStructDataValue = new ABLineFileStruct();
            ABLine objNewABLine;

            int ABLineNumber;
            double latitude, longitude, northDistance, eastDistance;

            try {
                //Verify file pointer is pointing to begining of the file
                if (this._file.Position != 0) {
                    this._file.Seek(0, SeekOrigin.Begin);
                }

                // This comes to 114 bytes under the layout above. The struct is used only for its
                // size and as a holder for the trimmed field strings.
                ABLineDATFileStructSize = Marshal.SizeOf(typeof(ABLineFileStruct));//Calculate record structure size
                //Loop through or read binary file until EOF reached

                while ((this._file.Length - this._file.Position) >= ABLineDATFileStructSize) {
                    //reads the binary file data and write it to ABLineFileDataBuffer
                    ABLineFileDataBuffer = ABLineFileReaderdata.ReadBytes(ABLineDATFileStructSize);
                    ABLineFileDataString = Encoding.ASCII.GetString(ABLineFileDataBuffer);

                    //split the record into its comma delimited fields
                    ABLineDataValue = ABLineFileDataString.Split(new char[] { ',' });
                    ABLineFileStructDataValue.ABLineNumStr = ABLineDataValue[0].Trim();
                    ABLineFileStructDataValue.ALatStr = ABLineDataValue[1].Trim();
                    ABLineFileStructDataValue.ALonStr = ABLineDataValue[2].Trim();
                    ABLineFileStructDataValue.ABNorthStr = ABLineDataValue[3].Trim();
                    ABLineFileStructDataValue.ABEastStr = ABLineDataValue[4].Trim();

                    // Parsing uses the invariant culture, so the file must use "." as its decimal
                    // point whatever the machine locale. A blank or non-numeric field throws
                    // FormatException and stops the whole import. Lines read before that point
                    // have already been added.
                    ABLineNumber = Int32.Parse(ABLineFileStructDataValue.ABLineNumStr, CultureInfo.InvariantCulture);
                    longitude = Double.Parse(ABLineFileStructDataValue.ALonStr, CultureInfo.InvariantCulture);
                    latitude = Double.Parse(ABLineFileStructDataValue.ALatStr, CultureInfo.InvariantCulture);
                    northDistance = Double.Parse(ABLineFileStructDataValue.ABNorthStr, CultureInfo.InvariantCulture);
                    eastDistance = Double.Parse(ABLineFileStructDataValue.ABEastStr, CultureInfo.InvariantCulture);

                    //Add ABLine object in EIC
                    if (longitude != 0 || latitude != 0 || northDistance != 0 || eastDistance != 0) {
                        objNewABLine = new ABLine();

                        // Both shift components are stored in inches under the "in" unit.
                        UnitSystem.UnitOfMeasure vrUnitOfMeasure = UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["in"];

                        objNewABLine.PointA = new RallaRia.EIC.Models.GSx.Import.Point(latitude, longitude);
                        objNewABLine.ABLineNumber = ABLineNumber;
                        objNewABLine.NorthDistance = new RallaRia.RepresentationSystem.VariableNumber("vrNorthShiftComponent", vrUnitOfMeasure, northDistance);
                        objNewABLine.EastDistance = new RallaRia.RepresentationSystem.VariableNumber("vrEastShiftComponent", vrUnitOfMeasure, eastDistance);

                        importModel.AddABLine(objNewABLine);
                    }

                }
            } finally {
                // Closes the stream even when parsing throws.
                this._file.Close();
            }
        }
    }
}
