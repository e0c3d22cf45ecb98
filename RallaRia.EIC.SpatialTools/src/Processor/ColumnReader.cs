using System;
using System.IO;
using System.Globalization;
using RallaRia.Core;
using RallaRia.VALVIDEX.SpatialTools;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
	// Class for reading the column data from an NDD

	/// <summary>
	/// Column Reader class.
	/// </summary>
	public class ColumnReader
	{
		/// <summary>
		/// Input Stream object.
		/// </summary>
		private BinaryReader _inputStream;

		/// <summary>
		/// FileStream object.
		/// </summary>
		private FileStream _file;

		/// <summary>
		/// SpatialHeader object.
		/// </summary>
		private SpatialHeader _currentHeader;

		/// <summary>
		/// SpatialColumnSet object.
		/// </summary>
		private SpatialColumnSet _currentColumnSet;

		/// <summary>
		/// Column Definition object.
		/// </summary>
		private SpatialColumnDef _currentColumnDef;

		/// <summary>
		/// Current Row collection.
		/// </summary>
		private SpatialRowValue[] _currentRows;

		/// <summary>
		/// Column index number.
		/// </summary>
		private int _columnIndex;

		/// <summary>
		/// Row Index number.
		/// </summary>
		private int _rowIndex;

		/// <summary>
		/// Constructor - Initializes a new instance of the ColumnReader class.
		/// </summary>
		public ColumnReader()
		{
		}

		/// <summary>
		/// Gets Column Index no.
		/// </summary>
		public long ColumnIndex
		{
			get { return _columnIndex; }
		}

		/// <summary>
		/// Gets Row Index no.
		/// </summary>
		public long RowIndex
		{
			get { return _rowIndex; }
		}

		/// <summary>
		/// Gets Column count in the current column set.
		/// </summary>
		public long ColumnCount
		{
			get { return _currentColumnSet.ColumnCount; }
		}

		/// <summary>
		/// Gets Row count in the current column set definition.
		/// </summary>
		public long RowCount
		{
			get { return _currentColumnDef.RowCount; }
		}

		/// <summary>
		/// Opens the Column Reader with the specified filepath and opens up a binary stream.
		/// </summary>
		/// <param name="filePath">File path to be opened.</param>
		public void Open(string filePath)
		{
			try
			{
				if (_inputStream == null)
				{
					// Open the file and set up the input stream and column data for reading
					_file = FileSystem.Current.OpenRead(filePath + Constants.DATA_FILE_EXT);
					_inputStream = new BinaryReader(_file);

					// Read the file header information 
					_currentHeader = SpatialHeader.Read(_inputStream);

					SpatialStatusCode statusCode = VerifyCurrentHeader();
					if (statusCode != SpatialStatusCode.SP_SUCCESS)
					{
						_inputStream.Close();
						throw new ApplicationException(string.Format(
							CultureInfo.CurrentCulture,
							SpatialTools.ErrorReadingColumnData,
							statusCode));
					}

					// The header is followed by the Column Set. This contains the number of columns
					// and the start location of the column data
					_currentColumnSet = SpatialColumnSet.Read(_inputStream);
				}
				else
				{
					// A second Open on the same instance fails. This exception is wrapped by the
					// catch below, like any other error.
					throw new Exception(SpatialTools.ColumnReaderAlreadyOpen);
				}
			}
			catch (Exception e)
			{
				// Every failure, including a bad header, is rewrapped with the file path added.
				if (_currentColumnSet == null)
				{
					if (_file != null)
					{
						_file.Close();
					}
					_inputStream = null;
				}
				throw new ApplicationException(
					string.Format(
						CultureInfo.CurrentCulture,
						SpatialTools.ErrorOpeningColumnDataReader,
						filePath,
						e.Message), e);
			}
		}

		/// <summary>
		/// Closes the Input Binary stream.
		/// </summary>
		public void Close()
		{
			try
			{
				// This throws if Open never succeeded, because the stream is then null. That error
				// surfaces as an ApplicationException.
				_inputStream.Close();
			}
			catch (Exception e)
			{
				throw new ApplicationException(
					string.Format(
						CultureInfo.CurrentCulture,
						SpatialTools.ErrorClosingColumnReader,
						e.Message), e);
			}
		}

		/// <summary>
		/// Reads a Column from the binary reader.
		/// </summary>
		/// <returns>Column Definition object - Holds a name/value pair for a column.</returns>
		public SpatialColumnDef ReadColumn()
		{
			_currentColumnDef = null;
			if (ColumnIndex < ColumnCount)
			{
				_currentColumnDef = new SpatialColumnDef();
				// Column definitions and their rows are interleaved in the file, so all rows of a
				// column must be read before the next ReadColumn call.
				_currentColumnDef = SpatialColumnDef.Read(_inputStream);

				_columnIndex++;
				_rowIndex = 0;
			}
			return _currentColumnDef;
		}

		/// <summary>
		/// Read row values.
		/// </summary>
		/// <returns>Model object - Holds Spatial row already written to binary file.</returns>
		public SpatialRowValue ReadRow()
		{
			SpatialRowValue currentRow = null;
			if (_rowIndex == 0)
			{
				// All rows of the current column are read at once on the first ReadRow after
				// ReadColumn. Calling ReadRow before any ReadColumn fails.
				_currentRows = SpatialRowValue.ReadRows(_inputStream, _currentColumnDef.RowCount, _currentColumnDef.ColumnType);
			}

			// Once the rows are exhausted, this returns null until the next column is read.
			if (RowIndex < RowCount)
			{
				currentRow = _currentRows[_rowIndex];
				_rowIndex++;
			}

			return currentRow;
		}

		/// <summary>
		/// Verfies the File Type and Version header details.
		/// </summary>
		/// <returns>SpatialStatusCode.</returns>
        private SpatialStatusCode VerifyCurrentHeader()
        {
            SpatialStatusCode ret = SpatialStatusCode.SP_SUCCESS;

            // check the version
            if (_currentHeader.MajorVersion != Constants.SPATIAL_PROCESSOR_MAJOR_VERSION ||
                _currentHeader.MinorVersion != Constants.SPATIAL_PROCESSOR_MINOR_VERSION)
            {
                ret = SpatialStatusCode.SP_INVALID_VERSION_FAIL;
            }
            else
            {
                // check the file signature
                if (_currentHeader.FileType != SpatialFileType.DATA_FILE_TYPE)
                {
                    ret = SpatialStatusCode.SP_INVALID_FILE_TYPE_FAIL;
                }
            }
            return ret;
        }
	}
}
