using System;
using System.IO;
using System.Globalization;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
	/// <summary>
	/// The ShapeReader allows reading of uncompressed Spatial Data that uses a Shape Layer format
	/// from the spatial database format for storing spatial shape data.
	/// </summary>
	public class ShapeReader
	{
		/// <summary>
		/// An internal variable that indicates if the current part is valid.
		/// </summary>
		private bool _partDefined;

		/// <summary>
		/// An internal variable that indicates if the current shape is valid.
		/// </summary>
		private bool _shapeDefined;

		/// <summary>
		/// An internal variable that keeps track of if a shape layer has been defined.
		/// </summary>
		private bool _shapeLayerDefined;

		/// <summary>
		/// The point index for the current shape layer.
		/// </summary>
		private int _pointIndex;

		/// <summary>
		/// The part index for the current shape layer.
		/// </summary>
		private int _partIndex;

		/// <summary>
		/// The shape index for the current shape layer.
		/// </summary>
		private int _shapeIndex;

		/// <summary>
		/// An internal variable containing the current header information.
		/// </summary>
		private SpatialHeader _currentHeader;

		/// <summary>
		/// An internal variable containing the current shape layer information.
		/// </summary>
		private SpatialShapeLayer _currentShapeLayer;

		/// <summary>
		/// An internal variable containing the current shape information.
		/// </summary>
		private SpatialShape _currentShape;

		/// <summary>
		/// An internal variable containing the current part information.
		/// </summary>
		private SpatialPart _currentPart;

		/// <summary>
		/// An internal variable that holds the binary reader that is reading shape data.
		/// </summary>
		private BinaryReader _reader;

		/// <summary>
		/// An internal variable that holds the file stream that is reading shape data.
		/// </summary>
		private FileStream _inputStream;

		/// <summary>
		/// Default constructor for a ShapeReader class.
		/// </summary>
		public ShapeReader()
		{
			// Until Open and the read calls replace them, ShapeCount, PartCount and PointCount
			// come from the placeholder records built by Reset.
			Reset();
		}

		/// <summary>
		/// A public property to retrieve the current shape index.
		/// </summary>
		/// <returns>A long that represents the current shape index.</returns>
		public long ShapeIndex
		{
			// Counts records already read, so it is 1 after the first successful ReadShape.
			get { return _shapeIndex; }
		}

		/// <summary>
		/// A public property to retrieve the current part index.
		/// </summary>
		/// <returns>A long that represents the current part index.</returns>
		public long PartIndex
		{
			get { return _partIndex; }
		}

		/// <summary>
		/// A public property to retrieve the current point index.
		/// </summary>
		/// <returns>A long that represents the current point index.</returns>
		public long PointIndex
		{
			get { return _pointIndex; }
		}

		/// <summary>
		/// A public property to retrieve the shape count in the current shape layer.
		/// </summary>
		/// <returns>A long that represents the shape count in the current shape layer.</returns>
		public long ShapeCount
		{
			get { return _currentShapeLayer.ShapeCount; }
		}

		/// <summary>
		/// A public property to retrieve the part count for the current shape.
		/// </summary>
		/// <returns>A long that represents the part count in the current shape.</returns>
		public long PartCount
		{
			get { return _currentShape.PartCount; }
		}

		/// <summary>
		/// A public property to retrieve the point count for the current part.
		/// </summary>
		/// <returns>A long that represents the point count in the current part.</returns>
		public long PointCount
		{
			get { return _currentPart.PointCount; }
		}

		/// <summary>
		/// A public property to retrieve the current spatial header.
		/// </summary>
		/// <returns>The instance of the spatial header.</returns>
		public SpatialHeader SpatialHeader
		{
			get
			{
				// Null until Open has read the shape layer record, even though Reset always holds
				// a placeholder header.
				if (_shapeLayerDefined)
				{
					return _currentHeader;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// A public function that opens a shape file for reading and processes the header information.
		/// <remarks>If the file cannot be opened, or an exception occurs, an exception is thrown to the client.</remarks>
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
					// Reset the variables for tracking shape, parts and points.
					Reset();

					// Open the file and get read the header.
					_inputStream = RallaRia.Core.FileSystem.Current.OpenRead(filePath + Constants.SHAPE_FILE_EXT);
					_reader = new BinaryReader(_inputStream);
					// The header is followed by the shape layer record. After both reads the
					// stream sits at the first shape record.
					_currentHeader = SpatialHeader.Read(_reader);

					// Verify the current header.
					SpatialStatusCode verifyHeaderStatus = VerifyCurrentHeader(_currentHeader);
					if (verifyHeaderStatus != SpatialStatusCode.SP_SUCCESS)
					{
						// Closed before throwing; the outer catch wraps this message once more.
						_reader.Close();
						throw new ApplicationException(String.Format(
							CultureInfo.CurrentCulture, SpatialTools.ErrorReadingShapeData, verifyHeaderStatus));
					}

					// Read the shape header and set the variable to true since a layer is defined.
					_currentShapeLayer = SpatialShapeLayer.Read(_reader);
					_shapeLayerDefined = true;
				}
				else
				{
					throw new Exception(SpatialTools.ShapeReaderAlreadyOpen);
				}
			}
			catch (Exception e)
			{
				// Unlike the other readers and the writer, every failure here surfaces as a plain
				// Exception with the cause inside.
				if (!_shapeLayerDefined)
				{
					if (_inputStream != null)
					{
						_inputStream.Close();
					}
					_inputStream = null;
					_reader = null;
				}
				throw new Exception("Shapereader.open failed.", e);
			}
		}

		/// <summary>
		/// A public function to close the current shape file that is open.
		/// </summary>
		public void Close()
		{
			// Throws on a null reader if no file is open. The exception is not wrapped.
			_reader.Close();
			_reader = null;

			// Nulling the reader before Reset lets Open accept a new file.
			Reset();
		}

		/// <summary>
		/// A public function that reads the next shape defined in the shape layer.  
		/// <para>Reading a shape advances the input stream past any unread parts and points of the
		/// previous shape.</para>  
		/// <para>If there are no more shapes left to read, this function returns false.  Receipt of a return value of false  
		/// is a signal to the caller that it is not appropriate to continue reading.</para> 
		/// </summary>
		/// <returns>A true value is returned if the shape was successfully read, otherwise false.</returns>
		public bool ReadShape()
		{
			// Returns false only once all ShapeCount shapes have been consumed.
			bool read = false;

			// If there are no more shapes to read, simply return from the function.
			if (ShapeIndex < ShapeCount)
			{
				// Determine if shape layer has been defined.
				if (_shapeLayerDefined)
				{
					// If there are parts to read in the current shape, advance to the first point for the next part.
					if (AdvanceToNextShape())
					{
						// Get the next shape.
						_currentShape = SpatialShape.Read(_reader);

						// Reset the part and point indicies and create a new part.
						// Since a new shape is being read, set the part and point indicies to zero.
						// and create a new part.
						_partIndex = _pointIndex = 0;
						// The part record and indices are replaced together. AdvanceToNextPart
						// skips PointCount minus PointIndex points of whatever part is current, so
						// the previous shape's last part must not stay current.
						_currentPart = new SpatialPart();

						// Increment the shape index and set the shape defined to true.
						_shapeIndex++;
						// This flag unlocks ReadPart for the new shape.
						_shapeDefined = true;
					}
				}
				else
				{
					throw new ApplicationException(SpatialTools.NoSpatialLayerDefined);
				}

				// Set the read to true since the shape was correctly read.
				read = true;
			}

			// Return the read status.
			return read;
		}

		/// <summary>
		/// A public function that reads the next part defined in the current shape.  If all the  
		/// parts in the current shape have been read, this function returns false.  This signals the caller it is not  
		/// appropriate to call this method again for the current shape.  
		/// <para>ReadPart() advances the input stream past any unread points of the previous part and reads the header
		/// information for the current part.  There are no points loaded, but the point count can be used to read the points.  
		///	The client code should call ReadPoint(), which will return a valid point for the first point in the part.</para> 
		/// </summary>
		/// <returns>A true value is returned if the part was successfully read, otherwise false.</returns>
		public bool ReadPart()
		{
			bool read = false;

			// Make sure there are parts to read.
			if (PartIndex < PartCount)
			{
				// Make sure a shape has been defined.
				if (_shapeDefined)
				{
					// Advance the file stream to the next set of points.
					if (AdvanceToNextPart())
					{
						// Create a new part and read the part header information.
						_currentPart = SpatialPart.Read(_reader);
						// Starting at zero lets AdvanceToNextPart skip the whole part when none of
						// its points are read.
						_pointIndex = 0;

						// Increment the part index.  
						// Since we are going to read a part, set partDefined to true.
						_partIndex++;
						// This flag unlocks ReadPoint.
						_partDefined = true;

						// Set to true to indicate it is time to read the points.
						read = true;
					}
				}
				else
				{
					// Since a shape is not defined this function cannot work.
					throw new ApplicationException(SpatialTools.ShapeNotDefined);
				}
			}

			// Return the status of the operation.
			return read;
		}

		/// <summary>
		/// A public function to read a point in the current part.  If all the points in the current part have
		/// been read, then this function return null.  This indicates to the caller that it is not appropriate
		/// to continue reading points from the current part.
		/// <para>Reading a point causes an automatic advance to the next point in the part.</para>
		/// </summary>
		/// <returns>A SpatialPoint that represents a point in the shape layer or null if there are no points
		/// left to read in the part.</returns>
		public SpatialPoint ReadPoint()
		{
			// Determine if we can read the point.
			if (PointIndex >= PointCount)
					return null;
			else if(_partDefined)
			{
				// Read the point and advance the index to the next point.
				SpatialPoint point = SpatialPoint.Read(_reader);

				// Increment the point index.
				_pointIndex++;

				// Return the read point.
				return point;
			}
				// Since a part is not defined this function cannot work.
			else
			{
				// The end-of-part check comes first, so past the last point null is returned even
				// without a defined part.
				throw new ApplicationException(SpatialTools.PartNotDefined);
			}
		}

		/// <summary>
		/// A private function to reset the state of the ShapeReader instance.
		/// </summary>
		private void Reset()
		{
			// Reset the basic structures.
			_currentHeader = new SpatialHeader();
			// Placeholders keep the count properties from dereferencing null before a file is
			// read.
			_currentShapeLayer = new SpatialShapeLayer();
			_currentShape = new SpatialShape();
			_currentPart = new SpatialPart();

			// Reset the base indicies.
			_shapeIndex = 0;
			// All three indices restart because they count records read in the current file.
			_partIndex = 0;
			_pointIndex = 0;

			// Reset the flags.
			_shapeLayerDefined = false;
			// Clearing the flags makes ReadPart and ReadPoint throw until ReadShape and ReadPart
			// run again.
			_shapeDefined = false;
			_partDefined = false;
		}

		/// <summary>
		/// A private function that advances the input stream to the next shape.  The operation is performed by
		/// reading the remaining parts defined for the current shape and then skipping past the remaining points.
		/// </summary>
		/// <returns>A boolean value that returns true is successful, otherwise false.</returns>
		private bool AdvanceToNextShape()
		{
			// Initialize the status to success.
			bool status = true;

			// Advance to the next part of the shape.
			while ((PartIndex < _currentShape.PartCount) && status != false)
			{
				// The file is strictly sequential. Each ReadPart skips the unread points of the
				// part before it and consumes the next part header, until every part header of the
				// shape is passed.
				status = ReadPart();
			}

			// Advance the input stream to the next shape.
			if (status)
			{
				// Skips the unread points of the shape's last part. For example, with 10 points of
				// which 3 were read, the stream moves forward 7 × SpatialPoint.Size bytes and
				// lands on the next shape record.
				status = AdvanceToNextPart();
			}

			// Return true to indicate it is time to read a shape.
			return status;
		}

		/// <summary>
		/// A private function that advances the input stream to the definition of the next part.  This is
		/// done by skipping the unread points of the current part.
		/// </summary>
		/// <returns>A boolean that indicates if the read was successful.</returns>
		private bool AdvanceToNextPart()
		{
			// Setup the file stream to read the next set of points if there are other points in the current part.
			if (PointIndex < _currentPart.PointCount)
			{
				// Advance the input stream to the next part.
				_inputStream.Seek((_currentPart.PointCount - PointIndex) * SpatialPoint.Size, SeekOrigin.Current);
			}
			// Return to signal that a read of the next part is possible.
			return true;
		}

		/// <summary>
		/// A private function to verify the header.  This includes checking if the version numbers and
		/// file type are the same as defined for the current DLL version.
		/// </summary>
		private SpatialStatusCode VerifyCurrentHeader(SpatialHeader header)
		{
			SpatialStatusCode status = SpatialStatusCode.SP_SUCCESS;

			// If the major or minor version do not match then there was a versioning problem.
			if (header.MajorVersion != Constants.SPATIAL_PROCESSOR_MAJOR_VERSION || 
				header.MinorVersion != Constants.SPATIAL_PROCESSOR_MINOR_VERSION)
			{
				// The version check takes precedence over the file type check.
				status = SpatialStatusCode.SP_INVALID_VERSION_FAIL;
			}
				// Check for a valid file type.
			else if (header.FileType != SpatialFileType.SHAPE_FILE_TYPE)
			{
				status = SpatialStatusCode.SP_INVALID_FILE_TYPE_FAIL;
			}

			// Return the status.
			return status;
		}
	}
}
