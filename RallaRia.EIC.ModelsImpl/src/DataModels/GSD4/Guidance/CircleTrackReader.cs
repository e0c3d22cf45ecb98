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
    /// This class reads CIRCLES.DAT data from the DOS GuidanceConfig program.
    /// Each record is comma delimited, with the following fields:
    ///     circle number, latitude, longitude, radius offset, unused field
    /// </summary>
    public class CircleTrackReader
    {
        /// <summary>
        /// The file stream is closed at the end of ReadCircleTrackData, even if it fails, so each
        /// reader instance can read its data only once.
        /// </summary>
        System.IO.FileStream _file;

        /// <summary>
        /// Pack = 1 keeps the record layout byte-exact, at 12 + 1 + 24 + 1 + 24 + 1 + 24 + 1 + 24 +
        /// 2 = 114 bytes. This is the same length as an AB line record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CircleTrackFileStruct
        {

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string CircleTrackNumStr;

            public char Comma1;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string ALatStr;

            public char Comma2;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string ALonStr;

            public char Comma3;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string RadiusOffset;
            /// <summary>
            /// Comma4 and unUsedField still count toward the record size, so the fifth field must
            /// be present in the file even though it is never parsed.
            /// </summary>
            public char Comma4;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string unUsedField;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string CrLf;
        }
        /// <summary>
        /// Initializes a new instance of the CircleTrackReader class.
        /// </summary>
        /// <param name="filePath">The path of the file.</param>
        public CircleTrackReader(string filePath) {
            if (filePath == null) {
                throw new ArgumentNullException("filePath");
            }
            if (!Core.FileSystem.Current.FileExists(filePath)) {
                throw new FileNotFoundException(Strings.CircleFileNotFound, filePath);
            }
            // The stream stays open until ReadCircleTrackData closes it.
            this._file = Core.FileSystem.Current.OpenRead(filePath);
        }

        /// <summary>
        /// Initializes a new instance of the CircleTrackReader class.
        /// </summary>
        /// <param name="stream">A FileStream of the file.</param>
        public CircleTrackReader(FileStream stream) {
            if (stream == null) {
                // The parameter name is passed as the message, and the exception is
                // ArgumentException rather than ArgumentNullException.
                throw new ArgumentException("stream");
            }

            this._file = stream;
        }
        /// <summary>
        /// This method reads through CIRCLES.DAT binary data to fill in a Model's background data collection.
        /// </summary>
        /// <param name="importModel">This is the GSxImportModelRoot parameter to fill in with the background data.</param>
        public void ReadCircleTrackData(GsxImportModelRoot importModel) {
            BinaryReader circleTrackFileReader = new BinaryReader(this._file, Encoding.ASCII);
            int circleTrackDATFileStructSize;
            byte[] circleTrackFileDataBuffer;
            string circleTrackFileDataString;
            string[] circleTrackDataValue;

            CircleTrackFileStruct circleTrackFileStructDataValue = new CircleTrackFileStruct();
            CircleTrack objNewCircleTrack;

            int CircleTrackNumber;
            double latitude, longitude, radiusOffset;

            try {
                //Verify file pointer is pointing to begining of the file
                if (this._file.Position != 0) {
                    // Rewinds so that a stream already read is parsed again from its first record.
                    this._file.Seek(0, SeekOrigin.Begin);
                }


                // This comes to 114 bytes under the layout above.
                circleTrackDATFileStructSize = Marshal.SizeOf(typeof(CircleTrackFileStruct));//Calculate record structure size
                //Loop through or read binary file until EOF reached

                while ((this._file.Length - this._file.Position) >= circleTrackDATFileStructSize) {
                    //reads the binary file data and write it to circleTrackFileDataBuffer
                    circleTrackFileDataBuffer = circleTrackFileReader.ReadBytes(circleTrackDATFileStructSize);
                    circleTrackFileDataString = Encoding.ASCII.GetString(circleTrackFileDataBuffer);

                    //split the record into its comma delimited fields
                    circleTrackDataValue = circleTrackFileDataString.Split(new char[] { ',' });
                    circleTrackFileStructDataValue.CircleTrackNumStr = circleTrackDataValue[0].Trim();
                    circleTrackFileStructDataValue.ALatStr = circleTrackDataValue[1].Trim();
                    circleTrackFileStructDataValue.ALonStr = circleTrackDataValue[2].Trim();
                    circleTrackFileStructDataValue.RadiusOffset = circleTrackDataValue[3].Trim();

                    // Parsing uses the invariant culture, so "." must be the decimal point. A bad
                    // field throws FormatException after earlier circles have already been added.
                    CircleTrackNumber = Int32.Parse(circleTrackFileStructDataValue.CircleTrackNumStr, CultureInfo.InvariantCulture);
                    longitude = Double.Parse(circleTrackFileStructDataValue.ALonStr, CultureInfo.InvariantCulture);
                    latitude = Double.Parse(circleTrackFileStructDataValue.ALatStr, CultureInfo.InvariantCulture);
                    radiusOffset = Double.Parse(circleTrackFileStructDataValue.RadiusOffset, CultureInfo.InvariantCulture);

                    //Add circleTrack object in EIC
                    if (longitude != 0 || latitude != 0 || radiusOffset != 0) {
                        objNewCircleTrack = new CircleTrack();

                        // The radius offset is stored in inches under the "in" unit.
                        UnitSystem.UnitOfMeasure vrUnitOfMeasure = UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["in"];

                        //Create Center Point location as Geometry.Point object
                        objNewCircleTrack.CenterPoint = new RallaRia.EIC.Models.GSx.Import.Point(latitude, longitude);

                        objNewCircleTrack.CircleTrackNumber = CircleTrackNumber;
                        objNewCircleTrack.RadiusOffset = new RallaRia.RepresentationSystem.VariableNumber("vrRadiusOffset", vrUnitOfMeasure, radiusOffset);

                        importModel.AddCircleTrack(objNewCircleTrack);
                    }
                }
            } finally {
                // Closes the stream even when parsing throws.
                this._file.Close();
            }
        }
    }
}
