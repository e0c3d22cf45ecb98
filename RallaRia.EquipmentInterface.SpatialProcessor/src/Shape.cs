using System;
using System.Globalization;
using System.IO;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
    /// <summary>
    /// This class allows for writing of a .shp file, which stores spatial
    /// shape information, into a stream.
    /// </summary>
    /// <remarks>
    /// Discussion:  -   The ShapeWriter class allows for writing of a file
    /// with the spatial .shp extension.
    ///              -   The .shp extension is always appended to the
    /// filepath passed to Open.
    ///
    /// Example:   {Opening and instantiating a ShapeWriter}
    ///            ShapeWriter w = new ShapeWriter();
    ///            w.Open(MyFilePath, true, 10);
    /// Example (continued):   {Closing a ShapeWriter}
    ///            w.Close();
    /// </remarks>
	public class ShapeWriter
	{
        private SpatialShapeLayer _currentShapeLayer;
        private SpatialShape _currentShape;
        private SpatialPart _currentPart;
        /// <summary>
        /// These flags enforce the call order Open, then WriteShape, then WritePart, then
        /// WritePoint.
        /// </summary>
        private bool _shapeDefined;
        private bool _partDefined;
        private bool _shapeLayerDefined;

        private BinaryWriter _writer;
        private FileStream _outputStream;

        /// <summary> Initialize the ShapeWriter object. </summary>
        /// <remarks>
        /// This constructor initializes all of the members of the
        /// class.
        /// Constructors:   ShapeWriter() -- explicit default constructor.
        ///
        /// Example:   ShapeWriter w = new ShapeWriter();
        /// </remarks>
		public ShapeWriter()
		{
            Reset();
        }

        /// <value> The number of shapes in the current shape layer.</value>
        public Int64 ShapeCount
        {
            get
            {
                return _currentShapeLayer.ShapeCount;
            }
        }

        /// <value> The number of parts in the current shape.</value>
		public Int64 PartCount
		{
			get
			{
                return _currentShape.PartCount;
			}
		}

        /// <value> The number of points in the current part.</value>
		public Int64 PointCount
		{
			get
			{ 
                return _currentPart.PointCount;
			}
		}

        /// <summary> Open the ShapeWriter object. </summary>
        /// <remarks>
        /// This method creates a file with the .shp extension and prepares it to
        /// be written to.
        /// Example: 
        ///     string filePath = "C:\\somefolder\\MyShape";
        ///     w.Open(filePath, true, 10)
        ///
        /// </remarks>
        /// <param name="filePath"> A filepath without the .shp extension. </param>
        /// <param name="appendToFile"> Not used; an existing file is always
        /// overwritten. </param>
        /// <param name="shapeCount"> The number of shapes in the .shp file. </param>

		public void Open(string filePath, bool appendToFile, Int64 shapeCount)
		{
			try
			{
				if (_writer == null)
				{
					Reset();
						// FileMode.Create overwrites a file that already exists at this path.
						_outputStream = new FileStream(filePath + Constants.SHAPE_FILE_EXT, FileMode.Create, FileAccess.Write);
						_writer = new BinaryWriter(_outputStream);
						SpatialHeader head = new SpatialHeader();
						head.FileType = SpatialFileType.SHAPE_FILE_TYPE;
						head.LayerType = SpatialLayerType.SHAPE_LAYER_TYPE;
						head.MajorVersion = Constants.SPATIAL_PROCESSOR_MAJOR_VERSION;
						head.MinorVersion = Constants.SPATIAL_PROCESSOR_MINOR_VERSION;
                        // The header has to be written before the layer record, because the reader
                        // expects that order.
                        head.Write(_writer);
						// The declared counts are what the reader uses to loop over the file and
						// to compute how far to skip. The caller must write exactly shapeCount
						// shapes, partCount parts per shape, and pointCount points per part, or
						// later records are read from the wrong offset.
						_currentShapeLayer.ShapeCount = shapeCount;
						_currentShapeLayer.Write(_writer);
						_shapeLayerDefined = true;
				}
                else
                {
                    ExceptionManager.Throw(new Exception(Strings.ShapeWriterAlreadyOpen));
                }
			}
			catch(Exception e)
			{
                // Exceptions raised while creating the stream or writing the header are rewrapped
                // here, with the file path and the original message.
                ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture, Strings.ErrorOpeningShapeWriter, filePath, e.Message), e));
			}
		}
        /// <summary>
        /// Close the ShapeWriter object after it has been opened.
        /// </summary>
        /// <remarks>
        /// Example: 
        ///
        ///   string filePath = "C:\\somefolder\\MyShape";
        ///   w.Open(filePath, true, 10)
        ///   w.Close();
        ///
        /// </remarks>
        public void Close()
        {
            // Flush comes before Close so any buffered bytes reach the file. Close must follow a
            // successful Open, because _writer is used without a null check.
            _writer.Flush();
            _writer.Close();
            // Setting this to null is what allows Open to be called again on this object.
            _writer = null;
            Reset();
        }

        /// <summary>
        /// Write a shape to an open ShapeWriter object. 
        /// </summary>
        /// <remarks>
        /// This method Writes a shape to an open ShapeWriter object.
        /// Note: ShapeWriter.Open must be invoked before invoking this method.
        /// Example: 
        ///
        ///   w.Open(filePath, true, 4);
        ///   w.WriteShape(10);
        ///   w.Close();
        ///
        /// </remarks>
        /// <param name="partCount"> The number of parts in the shape.</param>

		public void WriteShape(long partCount)
		{
            if (_shapeLayerDefined)
            {
                // A new part is created for each shape, so points are rejected until WritePart is
                // called for this shape.
                _currentPart = new SpatialPart();
                _currentShape.PartCount = partCount;
                _currentShape.Write(_writer);
                _shapeDefined = true;
            }
            else
            {
                ExceptionManager.Throw(new ApplicationException(Strings.ShapeNotDefined));
            }
		}
        /// <summary>
        /// Write a part to an already open ShapeWriter object. 
        /// </summary>
        /// <remarks>
        /// This method Writes a part to an open shape layer writer object.
        /// Note: ShapeWriter.Open and ShapeWriter.WriteShape must be invoked
        /// prior to invoking this method.
        /// Example: 
        ///
        ///   {
        ///         string filePath = "C:\\somefolder\\MyShape";
        ///         w.Open(filePath, true, 2);
        ///         w.WriteShape(68);
        ///         w.WritePart(10);
        ///         w.Close();
        ///
        ///    }
        ///
        /// </remarks>
        /// <param name="pointCount"> The number of points in the part.
        /// </param>

		public void WritePart(long pointCount)
		{
            if(_shapeDefined)
            {
                _currentPart = new SpatialPart();
                _currentPart.PointCount = pointCount;
                _currentPart.Write(_writer);
                _partDefined = true;
            }
            else
            {
                ExceptionManager.Throw(new ApplicationException(Strings.ShapeNotDefined));
            }
            return;
		}

        /// <summary>
        /// Writes a point to an already open ShapeWriter object. 
        /// </summary>
        /// <remarks>
        /// This method Writes a point to an open shape layer writer object.
        /// Note: ShapeWriter.Open, ShapeWriter.WriteShape, and WritePart must be
        /// invoked prior to invoking this method.
        /// Example: 
        ///
        ///   {
        ///         string filePath = "C:\\somefolder\\MyShape";
        ///         w.Open(filePath, true, 2);
        ///         w.WriteShape(1);
        ///         w.WritePart(1);
        ///         w.WritePoint(point);
        ///         w.Close();
        ///
        ///    }
        ///
        /// </remarks>
        /// <param name="point"> A SpatialPoint object to be written. </param>

		public void WritePoint(SpatialPoint point)
		{
            if(_partDefined)
            {
				// Points are not counted against PointCount, so the caller must keep to the count
				// passed to WritePart.
				point.Write(_writer);
			}
            else
            {
                ExceptionManager.Throw(new ApplicationException(Strings.PartNotDefined));
            }
            return;
		}

        private void Reset()
		{
            _currentShapeLayer = new SpatialShapeLayer();
            _currentShape = new SpatialShape();
            _currentPart = new SpatialPart();
            _shapeDefined = false;
            _partDefined = false;
		}
	}

	public class ShapeReader
	{
		private bool _partDefined;
		private bool _shapeDefined;
		private bool _shapeLayerDefined;
		private int _pointIndex;
		private int _partIndex;
		private int _shapeIndex;
        private SpatialHeader _currentHeader;
		private SpatialShapeLayer _currentShapeLayer;
		private SpatialShape _currentShape;
		private SpatialPart _currentPart;

		private BinaryReader _reader;
		private FileStream _inputStream;

		/// <summary> Initialize the ShapeReader object. </summary>
		/// <remarks>
		/// This constructor initializes all of the members of the
		/// class.
		/// Constructors:   ShapeReader() -- explicit default constructor.
		///
		/// Example:   ShapeReader r = new ShapeReader();
		/// </remarks>
		public ShapeReader()
		{
			Reset();
		}

		/// <value> This property can be invoked with the _dot_ notation to
		/// return the value of the member _shapeIndex.</value>
		public Int64 ShapeIndex
		{
			get
			{
				return _shapeIndex;
			}
		}

		/// <value> This property can be invoked with the _dot_ notation to
		/// return the value of the member _partIndex.</value>
		public Int64 PartIndex
		{
			get
			{
				return _partIndex;
			}
		}

		/// <value> This property can be invoked with the _dot_ notation to
		/// return the value of the member _pointIndex.</value>
		public Int64 PointIndex
		{
			get
			{
				return _pointIndex;
			}
		}

		/// <value> The number of shapes in the current shape layer.</value>
        public Int64 ShapeCount
        {
            get
            {
                return _currentShapeLayer.ShapeCount;
            }
		}

		/// <value> The number of parts in the current shape.</value>
		public Int64 PartCount
		{
			get
			{
                return _currentShape.PartCount;
			}
		}

		/// <value> The number of points in the current part.</value>
		public Int64 PointCount
		{
			get
			{ 
				return _currentPart.PointCount;
			}
		}

		public SpatialHeader SpatialHeader
		{
			get
			{
                // Returns null until Open has read both the header and the layer.
                if(_shapeLayerDefined)
				{
					return _currentHeader;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary> Open the ShapeReader object. </summary>
		/// <remarks>
		/// This method opens a file with the .shp extension and prepares it to
		/// be read from.
		/// Example: 
		///     string filePath = "C:\\somefolder\\MyShape";
		///     r.Open(filePath)
		///
		/// </remarks>
		/// <param name="filePath"> A filepath without the .shp extension. </param>

		public void Open(string filePath)
		{
			try
			{
				if (_reader == null)
				{
					Reset();
					_inputStream = File.OpenRead(filePath + Constants.SHAPE_FILE_EXT);
					_reader = new BinaryReader(_inputStream);
					_currentHeader = RallaRia.EquipmentInterface.SpatialProcessor.SpatialHeader.Read(_reader);
                    SpatialStatusCode returnCode  = VerifyCurrentHeader(_currentHeader);
                    if(returnCode != SpatialStatusCode.SP_SUCCESS)
                    {
                        _reader.Close();

                        ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture, Strings.ErrorReadingShapeData, returnCode.ToString())));
                    }
					// The layer record comes right after the header and is read only after the
					// header has passed the check.
					_currentShapeLayer = SpatialShapeLayer.Read(_reader);
					_shapeLayerDefined = true;
				}
                else
                {
                    ExceptionManager.Throw(new Exception(Strings.ShapeReaderAlreadyOpen));
                }
			}
			catch(Exception e)
			{
				// Every failure inside Open is wrapped with the original exception as its inner
				// exception.
				if (!_shapeLayerDefined)
				{
					if (_inputStream != null)
					{
						_inputStream.Close();
					}
					_inputStream = null;
					_reader = null;
				}
				ExceptionManager.Throw(new Exception("Shapereader.open failed.", e));
			}
		}
		/// <summary>
		/// Close the ShapeReader object after it has been opened.
		/// </summary>
		/// <remarks>
		/// Example: 
		///
		///   string filePath = "C:\\somefolder\\MyShape";
		///   r.Open(filePath);
		///   r.Close();
		///
		/// </remarks>
		public void Close()
		{
			// Close must follow a successful Open, because _reader is used without a null check.
			// Clearing _reader lets Open be called again.
			_reader.Close();
			_reader = null;
			Reset();
		}

		/// <summary>
		/// Read a shape from an open ShapeReader object. 
		/// </summary>
		/// <remarks>
		/// This method reads a shape from an open ShapeReader object.
		/// Note: ShapeReader.Open must be invoked before invoking this method.
		/// Example: 
		///
        ///   r.Open(filePath);
        ///   r.ReadShape();
        ///   r.Close();
		///
		/// </remarks>
        /// <returns> A true boolean if a shape can be read. A false boolean
        /// otherwise. </returns>
		public bool ReadShape()
		{
			bool retVal = false;
			// Once every shape the layer declared has been read, this returns false and the stream
			// is not touched.
			if (ShapeIndex < ShapeCount)
			{
				if (_shapeLayerDefined)
				{
					// Moves the stream past whatever the caller left unread in the previous shape.
					// Without this, the next shape header would be read from the middle of point
					// data.
					if (AdvanceToNextShape())
					{
						_currentShape = SpatialShape.Read(_reader);
						_partIndex =_pointIndex = 0;
						// A new part is used so the point count of the previous shape's last part
						// is not used again to skip bytes when the first part of this shape is
						// read.
						_currentPart = new SpatialPart();
						// After each read, ShapeIndex holds the number of shapes read so far, so
						// it is 1 after the first shape.
						_shapeIndex++;
						_shapeDefined = true;
					}
				}
                else
                {
                    ExceptionManager.Throw(new ApplicationException(Strings.NoSpatialLayerDefined));
                }
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Read the next part of the current shape.
		/// </summary>
		/// <returns> A true boolean if a part was read. A false boolean
		/// otherwise. </returns>
		public bool ReadPart()
		{ 
			bool retVal = false;
			if (PartIndex < PartCount)
			{
				if (_shapeDefined)
				{
					if (AdvanceToNextPart())
					{
						// A part is read only while PartIndex is below PartCount. After the last
						// part, this returns false without reading.
						_currentPart = SpatialPart.Read(_reader);
						_pointIndex = 0;
						_partIndex++;
						_partDefined = true;
						retVal = true;
					}
				}
                else
                {
                    ExceptionManager.Throw(new ApplicationException(Strings.ShapeNotDefined));
                }
			}
			return retVal;
		}

		/// <remarks>
		/// This method reads a point from an open shapeReader object.
		///
		/// Example: 
        ///
        ///   r.Open(filePath);
        ///   r.ReadPoint();
        ///   r.Close();
		///
		/// </remarks>
		/// <returns> The next SpatialPoint of the current part, or null if
		/// the part has no more points. </returns>

		public SpatialPoint ReadPoint()
		{
			// Returns null once PointCount points of the current part have been read.
			if (PointIndex < PointCount)
			{
				if (_partDefined)
				{
					SpatialPoint point = SpatialPoint.Read(_reader);
					_pointIndex++;
					return point;
				}
                else
                {
                    ExceptionManager.Throw(new ApplicationException(Strings.PartNotDefined));
                }
			}
			return null;
		}

		private void Reset()
		{
            // Replaces the header, counts, and indexes, so nothing from a previous file remains
            // after Close or a new Open.
            _currentHeader = new SpatialHeader();
			_currentShapeLayer = new SpatialShapeLayer();
			_currentShape = new SpatialShape();
			_currentPart = new SpatialPart();
			_shapeIndex = 0;
			_partIndex = 0;
			_pointIndex = 0;
			_shapeLayerDefined = false;
			_shapeDefined = false;
			_partDefined = false;
		}

        private bool AdvanceToNextShape()
        {
            // skip the remaining parts of the current shape
            bool retVal = true;
            // Reads the remaining part headers of the current shape. Each ReadPart first skips the
            // unread points of the part before it, so the stream stays aligned on part boundaries.
            while (PartIndex < _currentShape.PartCount && retVal != false)
            {
                retVal = ReadPart();
            }
            if (retVal)
            {
                // skip the remaining points of the current part
                retVal = AdvanceToNextPart();
            }
            return retVal;
        }

        private bool AdvanceToNextPart()
        {
            bool retVal = true;

            if (PointIndex < _currentPart.PointCount)
            {
                // Moves forward over the points of the current part that were not read, assuming
                // each point takes exactly SpatialPoint.Size bytes. For example, with PointCount 5
                // and PointIndex 2, it seeks 3 * SpatialPoint.Size bytes from the current
                // position.
                _inputStream.Seek((_currentPart.PointCount - PointIndex ) * SpatialPoint.Size, System.IO.SeekOrigin.Current);
            }
            return retVal;
        }

        private SpatialStatusCode VerifyCurrentHeader(SpatialHeader header)
        {
            SpatialStatusCode retVal = SpatialStatusCode.SP_SUCCESS;
            // Major and minor versions must both match exactly. A file with any other version is
            // rejected, even one that differs only in the minor version.
            if ((header.MajorVersion != Constants.SPATIAL_PROCESSOR_MAJOR_VERSION) ||
                (header.MinorVersion != Constants.SPATIAL_PROCESSOR_MINOR_VERSION))
            {
                retVal = SpatialStatusCode.SP_INVALID_VERSION_FAIL;
            }
            else if (header.FileType != SpatialFileType.SHAPE_FILE_TYPE)
            {
                retVal = SpatialStatusCode.SP_INVALID_FILE_TYPE_FAIL;
            }
            return retVal;
        }
	}
}
