using System;
using System.IO;
using System.Globalization;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
	/// <summary>
	/// The ShapeWriter allows writing of uncompressed Spatial Data using a shape layer format.  The
	/// ShapeWriter writes a file in the spatial database format for storing spatial shape data.
	/// </summary>
	public class ShapeWriter
	{
		/// <summary>
		/// The variable that holds the current shape layer instance.
		/// </summary>
		private SpatialShapeLayer _currentShapeLayer;

		/// <summary>
		/// The variable that holds the current shape instance being written.
		/// </summary>
		private SpatialShape _currentShape;

		/// <summary>
		/// The variable that holds the current part instance being written.
		/// </summary>
		private SpatialPart _currentPart;

		/// <summary>
		/// An internal tracking variable to indicate if a shape has been defined when writing a shape layer.
		/// </summary>
		private bool _shapeDefined;

		/// <summary>
		/// An internal tracking variable to indicate if a part has been defined when writing a shape layer.
		/// </summary>
		private bool _partDefined;

		/// <summary>
		/// An internal tracking variable to indicate if a spatial shape layer has been defined.
		/// </summary>
		private bool _shapeLayerDefined;

		/// <summary>
		/// A private variable that holds the shape layer binary writer.
		/// </summary>
		private BinaryWriter _writer;

		/// <summary>
		/// A private variable that holds the shape layer file stream.
		/// </summary>
		private FileStream _outputStream;

		/// <summary>
		/// A public constructor for the ShapeWriter class.
		/// </summary>
		public ShapeWriter()
		{
			// Reset the class instance.
			Reset();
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
		/// A public property to retrieve the part count in the current shape.
		/// </summary>
		/// <returns>A long that represents the part count in the current shape.</returns>
		public long PartCount
		{
			get { return _currentShape.PartCount; }
		}

		/// <summary>
		/// A public property to retrieve the point count in the current part.
		/// </summary>
		/// <returns>A long that represents the point count in the current part.</returns>
		public long PointCount
		{
			get { return _currentPart.PointCount; }
		}

		/// <summary>
		/// A public function that opens a shape file for writing and performs the requisite actions to open the file.
		/// <remarks>If the file cannot be defined and opened for writing, an exception is thrown.</remarks>
		/// </summary>
		/// <param name="filePath">A string representing the name and path of the file to open.</param>
		public void Open(String filePath, bool appendToFile, long shapeCount)
		{
			// Open the file for writing and throw an exception if it cannot be opened.
			try
			{
				// Check to be sure this instance has not opened to a file.
				if (_writer == null)
				{
					// Reset the instance variable to get ready to write.
					Reset();

					// Open the shape layer and write the header immediately.
					_outputStream = new FileStream(filePath + Constants.SHAPE_FILE_EXT, FileMode.Create, FileAccess.Write);
					// FileMode.Create replaces any existing file of the same name.
					_writer = new BinaryWriter(_outputStream);

					// Create a spatial header for a shape layer and write it out.
					SpatialHeader header = new SpatialHeader();
					// These values match what ShapeReader verifies, so a reader built with the
					// same constants accepts the file.
					header.FileType = SpatialFileType.SHAPE_FILE_TYPE;
					header.LayerType = SpatialLayerType.SHAPE_LAYER_TYPE;
					header.MajorVersion = Constants.SPATIAL_PROCESSOR_MAJOR_VERSION;
					header.MinorVersion = Constants.SPATIAL_PROCESSOR_MINOR_VERSION;
					header.Write(_writer);

					// Write out the fixed information for the shape layer.
					// NOTE: That this information is currently written after the header because of the structure of the 
					// XDB files.
					_currentShapeLayer.ShapeCount = shapeCount;
					// The shape count is fixed here, before any shape is written, so callers must
					// know it in advance. ShapeReader stops after this many shapes, whatever was
					// actually written.
					_currentShapeLayer.Write(_writer);

					// Track that we have opened a spatial layer.
					_shapeLayerDefined = true;
				}
				else
				{
					// An open writer is never reopened; Close must run first.
					throw new Exception(SpatialTools.ShapeWriterAlreadyOpen);
				}
			}
			catch (Exception e)
			{
				// Failures reach the caller as an ApplicationException with the cause as its inner
				// exception.
				throw new ApplicationException(String.Format(CultureInfo.CurrentCulture,
				                                             SpatialTools.ErrorOpeningShapeWriter, filePath, e.Message), e);
			}
		}

		/// <summary>
		/// A public function to close the currently open file for writing.
		/// </summary>
		public void Close()
		{
			// Flush any write.
			_writer.Flush();

			// Close the file and release the file references.
			_writer.Close();
			// Nulling the writer lets Open accept a new file. If no file is open, Close throws on
			// the Flush call, unwrapped.
			_writer = null;

			// Reset the variables.
			Reset();
		}

		/// <summary>
		/// Processes a shape instance and writes it out to the current shape layer.
		/// <remarks>
		/// If no shape layer has been defined, an exception is thrown.
		/// </remarks>
		/// </summary>
		/// <param name="partCount">A long that represents the number of parts associated with the shape.</param>
		public void WriteShape(long partCount)
		{
			// Make sure a shape layer has been defined before trying to write a shape.
			if (_shapeLayerDefined)
			{
				// Create a new part instance and build the shape record.
				_currentPart = new SpatialPart();
				// Parts written afterwards are never counted. The reader reads exactly this many
				// part headers for the shape, so the number of WritePart calls that follow must
				// equal partCount.
				_currentShape.PartCount = partCount;

				// Write the shape out to the current shape layer file
				_currentShape.Write(_writer);

				// Track that a shape has been defined
				_shapeDefined = true;
			}
			else
			{
				throw new ApplicationException(SpatialTools.ShapeNotDefined);
			}
		}

		/// <summary>
		/// Processes a part instance and writes it out to the current shape layer.  The write operation is performed as an
		/// append to the current shape layer, and makes no checks to insure correct shape instances.  Parts should
		/// be written for each shape instance.  The shape instance should match the information defined in the shape header.
		/// <remarks>
		/// If no shape has been defined, an exception is thrown.
		/// </remarks>	
		/// </summary>
		/// <param name="pointCount">A long that represents the point count associated with the next part.</param>
		public void WritePart(long pointCount)
		{
			// Make sure a shape has been defined before trying to write a part.
			if (_shapeDefined)
			{
				// Create a new part instance and build the part record.
				_currentPart = new SpatialPart();
				// Points written afterwards are never counted. The reader reads or seeks past
				// exactly this many points, so a mismatch misaligns every later record.
				_currentPart.PointCount = pointCount;

				// Write the part out to the current shape layer file.
				_currentPart.Write(_writer);

				// Track that a part has been defined
				_partDefined = true;
			}
			else
			{
				throw new ApplicationException(SpatialTools.ShapeNotDefined);
			}
		}

		/// <summary>
		/// Writes a single spatial point instance to the current shape layer.
		/// </summary>
		/// <param name="point">A SpatialPoint instance to write.</param>
		public void WritePoint(SpatialPoint point)
		{
			// Make sure a shape part is defined before trying to write a point.
			if (_partDefined)
			{
				// Write the point out to the current shape layer file
				point.Write(_writer);
			}
			else
			{
				// Points are not counted against PointCount; callers keep the number equal to the
				// value given to WritePart.
				throw new ApplicationException(SpatialTools.PartNotDefined);
			}
		}

		/// <summary>
		/// Resets the class instance variables to a known state.
		/// </summary>
		private void Reset()
		{
			// Reset the state variables to what we expect.
			_currentShapeLayer = new SpatialShapeLayer();
			_currentShape = new SpatialShape();
			_currentPart = new SpatialPart();
			// Clearing the flags makes WritePart and WritePoint throw until WriteShape and
			// WritePart run again.
			_shapeDefined = false;
			_partDefined = false;
		}
	}
}
