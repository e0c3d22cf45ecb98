/*
 * Writes a spatial data file in the layout ColumnReader expects. Open creates the file and writes
 * a 32-byte header and the column set with the declared column count. WriteColumn writes each
 * column definition, and WriteRow writes values for the latest column. Two flags make WriteColumn
 * fail before Open and WriteRow fail before the first WriteColumn. Close flushes and releases the
 * writer so the instance can be opened again.
 */
using System;
using System.IO;
using System.Globalization;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	public class ColumnWriter
	{
		public ColumnWriter()
		{}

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

		public void Open( string filePath, bool appendToFile, long columnCount )
		{
			try
			{
				if (_writer == null)
				{
					// Fresh set and definition objects and cleared flags keep a reopened writer
					// from carrying over the previous file's column.
					Reset();

					// FileMode.Create makes a new file or overwrites an existing one of the same
					// name.
					_outputStream = new FileStream(filePath + Constants.DATA_FILE_EXT, FileMode.Create, FileAccess.Write);
					_writer = new BinaryWriter(_outputStream);

					// write speatial column file header
					SpatialHeader header = new SpatialHeader();
					header.FileType = SpatialFileType.DATA_FILE_TYPE;
					header.LayerType = SpatialLayerType.SHAPE_LAYER_TYPE;
					header.MajorVersion = Constants.SPATIAL_PROCESSOR_MAJOR_VERSION;
					header.MinorVersion = Constants.SPATIAL_PROCESSOR_MINOR_VERSION;
					header.Write( _writer );

					// write spatial column definition header
					_currentColumnSet.ColumnCount = columnCount;
					_currentColumnSet.Write(_writer);
					_columnSetDefined = true;
				}
				else
				{
					ExceptionManager.Throw( new Exception( Strings.ColumnWriterAlreadyOpen ) );
				}
			}
			catch (Exception e)
			{
				ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorOpeningColumnData, filePath, e.Message ), e ) );
			}
		}

		public void Close()
		{
			try
			{
				_writer.Flush();
				_writer.Close();
				// Clearing the writer is what lets a later Open pass its already-open check.
				_writer = null;
			}
			catch ( Exception e )
			{
				ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorClosingColumnWriter, e.Message ), e ) );
			}
		}

		public void WriteColumn( string columnID, SpatialColumnType columnType, long rowCount )
		{
			SpatialStatusCode retVal = SpatialStatusCode.SP_SUCCESS;
			try
			{
				if (_columnSetDefined)
				{
					// IDs longer than 16 characters are cut to their first 15, and an ID of
					// exactly 16 is kept. SpatialColumnDef.Write pads shorter IDs with nulls to
					// 16.
					if (columnID.Length > Constants.SPATIAL_COLUMN_ID_MAX_SIZE)
					{
						_currentColumnDef.ColumnID = columnID.Substring(0, (int)Constants.SPATIAL_COLUMN_ID_MAX_SIZE-1);
					}
					else
					{
						_currentColumnDef.ColumnID = columnID;
					}
					_currentColumnDef.ColumnType = columnType;
					// The same definition object is reused for every column. The caller must then
					// write exactly rowCount rows, because ColumnReader reads that many values
					// right after each definition. A negative count fails the conversion in the
					// RowCount setter.
					_currentColumnDef.RowCount = rowCount;

					_currentColumnDef.Write(_writer);
					_columnDefDefined = true;
				}
				else
				{
					retVal = SpatialStatusCode.SP_NO_COLUMN_SET_DEFINED_FAIL;
				}
			}
			catch( Exception e )
			{
				ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorWritingColumnData, e.Message ), e ) );
			}

			if (retVal != SpatialStatusCode.SP_SUCCESS )
			{
				ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorWritingColumnData, retVal.ToString() ) ) );
			}
		}

		public void WriteRow( SpatialRowValue rowValue )
		{
			SpatialStatusCode retVal = SpatialStatusCode.SP_SUCCESS;
			try
			{
				if (_columnDefDefined)
				{
					// Only the field matching the current column type is written, for example 8
					// bytes for CT_R8 and 1 byte for CT_U1.
					rowValue.Write( _writer, _currentColumnDef.ColumnType );
				}
				else
				{
					retVal = SpatialStatusCode.SP_NO_COLUMN_DEF_DEFINED_FAIL;
				}
			}
			catch( Exception e )
			{
				ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorWritingSpatialRow, e.Message ), e ) );
			}

			if (retVal != SpatialStatusCode.SP_SUCCESS )
			{
				ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, Strings.ErrorWritingSpatialRow, retVal.ToString() ) ) );
			}
		}

		private void Reset()
		{
			_currentColumnSet = new SpatialColumnSet();
			_currentColumnDef = new SpatialColumnDef();
			_columnSetDefined = false;
			_columnDefDefined = false;
		}

		private BinaryWriter _writer;
		private Stream _outputStream;
		private SpatialColumnSet _currentColumnSet;
		private SpatialColumnDef _currentColumnDef;
		private bool _columnSetDefined;
		private bool _columnDefDefined;
	}
}
