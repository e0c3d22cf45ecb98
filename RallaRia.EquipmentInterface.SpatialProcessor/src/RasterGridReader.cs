using System;
using System.Globalization;
using System.IO;

using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
    public class RasterGridReader
    {
        /// <summary>
        /// Constructs a new instance of RasterGridReader.
        /// </summary>
        public RasterGridReader()
        {
            Reset();
        }

        /// <summary>
        /// Returns the header information for the open file.
        /// </summary>
        public SpatialHeader HeaderInfo
        {
            get
            {
                if (_rasterLayerDefined)
                {
                    return _currentHeader;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the raster grid information for the open file.
        /// </summary>
        public SpatialRasterGridLayer RasterGridInfo
        {
            get
            {
                if (_rasterLayerDefined)
                {
                    return _currentRasterGridLayer;
                }
                return null;
            }
        }


        /// <summary>
        /// Method to open specified file.
        /// </summary>
        /// <param name="filePath">Specifies path and filename to raster file to open.</param>
        public void Open(String filePath)
        {
            try
            {
                // Only a reader with no open file may open one; a second Open must follow Close,
                // since Reset is what clears _reader.
                if (_reader == null)
                {
                    // The extension is appended here, so filePath must be given without it.
                    _inputStream = File.OpenRead(filePath + Constants.SHAPE_FILE_EXT);
                    _reader = new BinaryReader(_inputStream);

                    _currentHeader = SpatialHeader.Read(_reader);

                    SpatialStatusCode statusCode = VerifyCurrentHeader();
                    if (statusCode != SpatialStatusCode.SP_SUCCESS)
                    {
                        _reader.Close();
                        ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture, Strings.ErrorReadingRasterData, filePath, statusCode.ToString())));
                    }
                    // The grid layer is read straight after the header from the same sequential
                    // stream, so this order must match the file layout.
                    _currentRasterGridLayer = SpatialRasterGridLayer.Read(_reader);

                    // Set last so HeaderInfo and RasterGridInfo stay null until both parts have
                    // loaded.
                    _rasterLayerDefined = true;
                }
                else
                {
                    ExceptionManager.Throw(new Exception(Strings.RasterGridReaderAlreadyOpen));
                }
            }
            catch (Exception e)
            {
                // Any exception raised inside the try, including header and already-open failures,
                // reaches here and comes out wrapped with the file path, keeping the original as
                // the inner exception.
                if (!_rasterLayerDefined)
                {
                    if (_inputStream != null)
                    {
                        _inputStream.Close();
                    }
                    Reset();
                }
                ExceptionManager.Throw(new ApplicationException(
                    String.Format(CultureInfo.CurrentCulture, Strings.ErrorOpeningRasterDataRead, filePath, e.Message), e));
            }   
        }


        /// <summary>
        /// Method to close the open raster file.
        /// </summary>
        public void Close()
        {
            try
            {
                // With no open file, _reader is null, so this throws and the caller gets a close
                // error.
                _reader.Close();
                Reset();
            }
            catch (Exception e)
            {
                ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture, Strings.ErrorClosingRasterDataReader, e.Message), e));
            }
        }


        ///<summary>
        ///Method to reset this instance of the RasterGridReader class.
        ///</summary>
        private void Reset()
        {
            // Placeholder objects; the properties still return null while _rasterLayerDefined is
            // false.
            _currentHeader = new SpatialHeader();
            _currentRasterGridLayer = new SpatialRasterGridLayer();
            _rasterLayerDefined = false;
            _reader = null;
            _inputStream = null;
        }


        /// <summary>
        /// Method to verify the version and type of the current raster file.
        /// </summary>
        /// <returns>A SpatialStatusCode indicating the results of this check.</returns>
        private SpatialStatusCode VerifyCurrentHeader()
        {
            SpatialStatusCode statusCode = SpatialStatusCode.SP_SUCCESS;
            // Major and minor versions must both match exactly; a version mismatch is reported
            // even when the file type is also wrong.
            if (_currentHeader.MajorVersion != Constants.SPATIAL_PROCESSOR_MAJOR_VERSION ||
                _currentHeader.MinorVersion != Constants.SPATIAL_PROCESSOR_MINOR_VERSION)
            {
                statusCode = SpatialStatusCode.SP_INVALID_VERSION_FAIL;
            }
            else if (_currentHeader.FileType != SpatialFileType.SHAPE_FILE_TYPE)
            {
                statusCode = SpatialStatusCode.SP_INVALID_FILE_TYPE_FAIL;
            }

            return statusCode;
        }
        private SpatialHeader _currentHeader;
        private SpatialRasterGridLayer _currentRasterGridLayer;
        private bool _rasterLayerDefined;
        private BinaryReader _reader;
        private FileStream _inputStream;
    };
}
