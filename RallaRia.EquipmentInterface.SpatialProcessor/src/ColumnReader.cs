/*
 * Reads a spatial data file laid out as a header, a column set holding the column count, and then,
 * for each column, a definition followed directly by its row values. Open checks the header.
 * ReadColumn moves to the next definition, and ReadRow hands out that column's values. ReadRow
 * loads all of a column's values on its first call for that column, so it must be called at least
 * once before the next ReadColumn.
 */
using System;
using System.IO;
using System.Globalization;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	public class ColumnReader
	{
		public ColumnReader()
		{
		}

		public long ColumnIndex
		{
			get
			{
				return _columnIndex;
			}
		}

		public long RowIndex
		{
			get
			{
				return _rowIndex;
			}
		}

		/// <summary>
		/// Valid only after Open has read the column set.
		/// </summary>
		public long ColumnCount
		{
			get
			{
				return _currentColumnSet.ColumnCount;
			}
		}

		public long RowCount
		{
			get
			{
				return _currentColumnDef.RowCount;
			}
		}

		public void Open( string filePath )
		{
			try
			{
				if (_inputStream == null)
				{
					_file = File.OpenRead( filePath + Constants.DATA_FILE_EXT );

					_inputStream = new BinaryReader( _file );

					// read and validate the header
					_currentHeader = SpatialHeader.Read( _inputStream );

					SpatialStatusCode retVal = VerifyCurrentHeader();
					if (retVal != SpatialStatusCode.SP_SUCCESS )
					{
						_inputStream.Close();
						ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorReadingColumnData, retVal.ToString() ) ) );
					}

					// read the column set
					_currentColumnSet = SpatialColumnSet.Read( _inputStream );
				}
				else
				{
					ExceptionManager.Throw( new Exception( Strings.ColumnReaderAlreadyOpen ) );
				}
			}
			catch( Exception e )
			{
				// Only a failure before the column set was read closes the file and clears the
				// stream, so Open can be retried. If the reader was already open, the earlier set
				// is still present and that stream stays open.
				if (_currentColumnSet == null)
				{
					if (_file != null)
					{
						_file.Close();
					}
					_inputStream = null;
				}
				ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorOpeningColumnDataReader, filePath, e.Message ), e ) );
			}
		}

		public void Close()
		{
			try
			{
				_inputStream.Close();
			}
			catch( Exception e )
			{
				ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorClosingColumnReader, e.Message ), e ) );
			}
		}

		public SpatialColumnDef ReadColumn()
		{
			_currentColumnDef = null;

			// Once every column counted in the set has been read, null is returned, and RowCount
			// then has no definition to use.
			if (this.ColumnIndex < this.ColumnCount)
			{
				_currentColumnDef = new SpatialColumnDef();

				_currentColumnDef = SpatialColumnDef.Read( _inputStream );

				_columnIndex++;
				_rowIndex = 0;
			}

			return _currentColumnDef;
		}

		public SpatialRowValue ReadRow()
		{
			SpatialRowValue rowVal = null;

			// Row index 0 marks a column whose values are not loaded yet. Loading all RowCount
			// values moves the stream to the next definition. With a count of 0, every call
			// returns null.
			if (_rowIndex == 0)
			{
				_currentRows = SpatialRowValue.ReadRows( _inputStream, _currentColumnDef.RowCount, _currentColumnDef.ColumnType );
			}

			if (this.RowIndex < this.RowCount)
			{
				rowVal = _currentRows[_rowIndex];
				_rowIndex++;
			}

			return rowVal;
		}

		private SpatialStatusCode VerifyCurrentHeader()
		{
			SpatialStatusCode retVal = SpatialStatusCode.SP_SUCCESS;

			// verify version
			if (_currentHeader.MajorVersion != Constants.SPATIAL_PROCESSOR_MAJOR_VERSION || _currentHeader.MinorVersion != Constants.SPATIAL_PROCESSOR_MINOR_VERSION )
			{
				retVal = SpatialStatusCode.SP_INVALID_VERSION_FAIL;
			}
			// verify file type
			else if (_currentHeader.FileType != SpatialFileType.DATA_FILE_TYPE )
			{
				retVal = SpatialStatusCode.SP_INVALID_FILE_TYPE_FAIL;
			}

			return retVal;
		}

		private BinaryReader _inputStream;
		private FileStream _file;

		private SpatialHeader _currentHeader;
		private SpatialColumnSet _currentColumnSet;
		private SpatialColumnDef _currentColumnDef;
		private SpatialRowValue [] _currentRows;
		private int _columnIndex;
		private int _rowIndex;
	}
}
