using System;
using System.IO;
using System.Globalization;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
	/// <summary>
	/// The RasterGridReader allows reading of Spatial Data that uses a Shape Layer format.
	/// </summary>
	public class RasterGridReader
	{
		/// <summary>
		/// An internal variable that holds the current spatial header.
		/// </summary>
		private SpatialHeader _currentHeader;

		/// <summary>
		/// An internal variable that holds the current layer.
		/// </summary>
		private SpatialRasterGridLayer _currentRasterGridLayer;

		/// <summary>
		/// An internal variable to track if a raster grid has been defined.
		/// </summary>
		private bool _rasterLayerDefined;

		/// <summary>
		/// An internal variable that holds the binary reader.
		/// </summary>
		private BinaryReader _reader;

		/// <summary>
		/// An internal variable that holds the file stream.
		/// </summary>
		private FileStream _inputStream;

		/// <summary>
		/// Default constructor for the RasterGridReader class.
		/// </summary>
		public RasterGridReader()
		{
			// Reset leaves the layer flag false, so HeaderInfo and RasterGridInfo return null
			// until Open has read both records.
			Reset();
		}

		/// <summary>
		/// A public property that returns a class instance of the Spatial header.  The returned
		/// instance contains the current information regarding the spatial header.
		/// </summary>
		/// <returns>The current spatial header information.</returns>
		public SpatialHeader HeaderInfo
		{
			get
			{
				// Returns null instead of the placeholder header that Reset builds, so callers can
				// tell that no file has been read.
				return (_rasterLayerDefined) ? _currentHeader : null;
			}
		}

		/// <summary>
		/// A public property that returns a class instance of the Raster Grid layer.  The returned
		/// instance contains the current information regarding the current layer.
		/// </summary>
		/// <returns>The current spatial layer information.</returns>
		public SpatialRasterGridLayer RasterGridInfo
		{
			get
			{
				return (_rasterLayerDefined) ? _currentRasterGridLayer : null;
			}
		}

		/// <summary>
		/// A public function that opens a raster grid file for reading and processes the header information.
		/// </summary>
		/// <param name="filePath">A string representing the name of the file.</param>
		public void Open(String filePath)
		{
			// Open a file and parse out the header.
			try
			{
				// Check to be sure this instance is not already being processed.
				if (_reader == null)
				{
					// The extension constant is appended here, so callers pass the path without an
					// extension.
					_inputStream = RallaRia.Core.FileSystem.Current.OpenRead(filePath + Constants.SHAPE_FILE_EXT);
					_reader = new BinaryReader(_inputStream);
					// The header comes first in the stream and the raster layer record follows it
					// directly, so these reads must stay in this order.
					_currentHeader = SpatialHeader.Read(_reader);

					// Verify the header against the current version of the DLL.
					SpatialStatusCode verifyHeaderStatus = VerifyCurrentHeader();
					if (verifyHeaderStatus != SpatialStatusCode.SP_SUCCESS)
					{
						// The file is closed before throwing. The outer catch wraps this exception
						// again, so the status name ends up in the inner message.
						_reader.Close();
						throw new ApplicationException(String.Format(
							CultureInfo.CurrentCulture, SpatialTools.ErrorReadingRasterData,
							filePath, verifyHeaderStatus.ToString()));
					}

					// Read the raster header and set the variable to true since a layer is defined.
					_currentRasterGridLayer = SpatialRasterGridLayer.Read(_reader);
					// Set only after both records are read, so a failed Open leaves both
					// properties returning null.
					_rasterLayerDefined = true;
				}
				else
				{
					// An open reader is never reopened; Close must run first.
					throw new Exception(SpatialTools.RasterGridReaderAlreadyOpen);
				}
			}
			catch (Exception e)
			{
				// Every failure, including the already-open case, reaches the caller as an
				// ApplicationException with the cause as its inner exception.
				if (!_rasterLayerDefined)
				{
					if (_inputStream != null)
					{
						_inputStream.Close();
					}
					_inputStream = null;
					_reader = null;
				}
				throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, SpatialTools.ErrorOpeningRasterDataRead,
				                                             filePath, e.Message), e);
			}
		}

		/// <summary>
		/// A public function that closes a previously opened file.
		/// </summary>
		public void Close()
		{
			try
			{
				// Calling Close without an open file fails here on the null reader, and the
				// failure is wrapped like any other.
				_reader.Close();
				_reader = null;
				// The reader is nulled before Reset so that Open accepts a new file.
				Reset();
			}
			catch (Exception e)
			{
				throw new ApplicationException(String.Format(CultureInfo.CurrentCulture,
				                                             SpatialTools.ErrorClosingRasterDataReader, e.Message), e);
			}
		}

		/// <summary>
		/// A private function that resets the internal data structures of the class.
		/// </summary>
		private void Reset()
		{
			_currentHeader = new SpatialHeader();
			_currentRasterGridLayer = new SpatialRasterGridLayer();
			_rasterLayerDefined = false;
		}

		/// <summary>
		/// A private function to verify the header.  This includes checking if the version numbers and
		/// file type are the same as defined for the current DLL version.
		/// </summary>
		/// <returns>The status of the header verification.</returns>
		private SpatialStatusCode VerifyCurrentHeader()
		{
			// The version check takes precedence, so a file with both a wrong version and a wrong
			// type reports the version failure.
			SpatialStatusCode status = SpatialStatusCode.SP_SUCCESS;

			// If the major or minor version do not match then there was a versioning problem.
			if (_currentHeader.MajorVersion != Constants.SPATIAL_PROCESSOR_MAJOR_VERSION ||
			    _currentHeader.MinorVersion != Constants.SPATIAL_PROCESSOR_MINOR_VERSION)
			{
				status = SpatialStatusCode.SP_INVALID_VERSION_FAIL;
			}

				// Check for a valid file type.
			else if (_currentHeader.FileType != SpatialFileType.SHAPE_FILE_TYPE)
			{
				status = SpatialStatusCode.SP_INVALID_FILE_TYPE_FAIL;
			}

			// Return the status.
			return status;
		}
	}
}
