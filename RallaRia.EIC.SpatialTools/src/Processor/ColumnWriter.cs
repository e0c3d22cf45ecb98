using System;
using System.Globalization;
using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Processor which allows the user to serialize 
    /// <see cref="SpatialColumnDef"/> objects to disk.
    /// </summary>
    public class ColumnWriter
    {
        /// <summary>
        /// Binary writer used to serialize the <see cref="SpatialColumnDef"/>
        /// data to disk.
        /// </summary>
        private BinaryWriter _writer;

        /// <summary>
        /// Underlying <see cref="Stream"/> used to serialize the output stream.
        /// </summary>
        private Stream _outputStream;

        /// <summary>
        /// The <see cref="SpatialColumnSet"/> definition currently defined.
        /// </summary>
        private SpatialColumnSet _currentColumnSet;

        /// <summary>
        /// The <see cref="SpatialColumnDef"/> definition currently defined.
        /// </summary>
        private SpatialColumnDef _currentColumnDef;

        /// <summary>
        /// Indicates if the current <see cref="SpatialColumnSet"/>
        /// definition has been defined and serialized to disk.
        /// </summary>
        private bool _columnSetDefined;

        /// <summary>
        /// Indicates if the current <see cref="SpatialColumnDef"/>
        /// definition has been defined and serialized to disk.
        /// </summary>
        private bool _columnDefDefined;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ColumnWriter()
        {
        }

        /// <summary>
        /// Gets the number of columns of the current <see cref="SpatialColumnSet"/>
        /// which is currently defined.
        /// </summary>
        public long ColumnCount
        {
            get
            {
                return _currentColumnSet.ColumnCount;
            }
        }

        /// <summary>
        /// Gets the number of rows of the current <see cref="SpatialColumnDef"/>
        /// which is currently defined.
        /// </summary>
        public long RowCount
        {
            get
            {
                return _currentColumnDef.RowCount;
            }
        }

        /// <summary>
        /// Opens the underlying <see cref="Stream"/> and <see cref="BinaryWriter"/>
        /// for serializing <see cref="SpatialColumnDef"/> objects to disk.
        /// </summary>
        /// <param name="filePath">The location where to serialize the data.</param>
        /// <param name="appendToFile">Not currently used.</param>
        /// <param name="columnCount">The number of columns which will be
        /// written.</param>
        public void Open(string filePath, bool appendToFile, long columnCount)
        {
            try
            {
                if (_writer == null)
                {
                    // Reset runs before the stream opens, so a new file never carries the column
                    // set or column definition state of a file written before it.
                    Reset();

                    // open the data file for writing.
                    _outputStream = new FileStream(
                        filePath + Constants.DATA_FILE_EXT,
                        FileMode.Create,
                        FileAccess.Write);

                    _writer = new BinaryWriter(_outputStream);

                    // write the header
                    SpatialHeader header = new SpatialHeader();
                    header.FileType = SpatialFileType.DATA_FILE_TYPE;
                    header.LayerType = SpatialLayerType.SHAPE_LAYER_TYPE;
                    header.MajorVersion = Constants.SPATIAL_PROCESSOR_MAJOR_VERSION;
                    header.MinorVersion = Constants.SPATIAL_PROCESSOR_MINOR_VERSION;

                    // The header goes first, so any reader must take a SpatialHeader before the
                    // SpatialColumnSet that follows it.
                    header.Write(_writer);

                    // ColumnCount stores the value through Convert.ToUInt32, so a negative count
                    // or one above uint.MaxValue throws OverflowException, which the catch below
                    // wraps.
                    _currentColumnSet.ColumnCount = columnCount;
                    _currentColumnSet.Write(_writer);

                    // WriteColumn refuses to run until this flag is set, which keeps the column
                    // set ahead of every column definition in the file.
                    _columnSetDefined = true;
                }
                else
                {
                    // This is thrown inside the try, so callers see it wrapped in an
                    // ApplicationException with the file path rather than as a plain Exception.
                    throw new Exception(SpatialTools.ColumnWriterAlreadyOpen);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format(
                    CultureInfo.CurrentCulture,
                    SpatialTools.ErrorOpeningColumnData,
                    filePath,
                    ex.Message),
                    ex);
            }
        }

        /// <summary>
        /// Closes the underlying <see cref="Stream"/> and <see cref="BinaryWriter"/>.
        /// </summary>
        public void Close()
        {
            try
            {
                // Flush runs before Close so bytes buffered by the BinaryWriter reach the file;
                // Close then releases the underlying stream.
                _writer.Flush();
                _writer.Close();
                // Setting the writer to null is what lets Open be called again on the same
                // instance.
                _writer = null;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format(
                    CultureInfo.CurrentCulture,
                    SpatialTools.ErrorClosingColumnWriter,
                    ex.Message),
                    ex);
            }
        }

        /// <summary>
        /// Writes the header information for the column being written.
        /// </summary>
        /// <param name="columnID">The unique id of the column.</param>
        /// <param name="columnType">The type of column to write.</param>
        /// <param name="rowCount">The number of rows which will be
        /// serialized.</param>
        public void WriteColumn(
            string columnID,
            SpatialColumnType columnType,
            long rowCount)
        {
            SpatialStatusCode status = SpatialStatusCode.SP_SUCCESS;
            try
            {
                if (_columnSetDefined)
                {
                    // The stored id must fit the fixed field that SpatialColumnDef.Write pads to
                    // SPATIAL_COLUMN_ID_MAX_SIZE characters.
                    if (columnID.Length > Constants.SPATIAL_COLUMN_ID_MAX_SIZE)
                    {
                        // A longer id keeps only MAX_SIZE - 1 characters, so with a size of 16 an
                        // id of 20 characters keeps 15.
                        _currentColumnDef.ColumnID = columnID.Substring(
                            0,
                            (int)Constants.SPATIAL_COLUMN_ID_MAX_SIZE - 1);
                    }
                    else
                    {
                        _currentColumnDef.ColumnID = columnID;
                    }

                    _currentColumnDef.ColumnType = columnType;
                    _currentColumnDef.RowCount = rowCount;
                    // The definition is written straight away, so its RowCount must match the
                    // number of WriteRow calls that follow before the next WriteColumn.
                    _currentColumnDef.Write(_writer);
                    _columnDefDefined = true;
                }
                else
                {
                    // The failure is recorded here and thrown after the try block, so it is not
                    // wrapped a second time by the catch.
                    status = SpatialStatusCode.SP_NO_COLUMN_SET_DEFINED_FAIL;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format(
                    CultureInfo.CurrentCulture,
                    SpatialTools.ErrorWritingColumnData,
                    ex.Message),
                    ex);
            }

            if (status != SpatialStatusCode.SP_SUCCESS)
            {
                throw new ApplicationException(string.Format(
                    CultureInfo.CurrentCulture,
                    SpatialTools.ErrorWritingColumnData,
                    status));
            }
        }

        /// <summary>
        /// Writes the <see cref="SpatialRowValue"/> which is of
        /// the currrent <see cref="SpatialColumnDef.ColumnType"/>
        /// definition is currently defined.
        /// </summary>
        /// <param name="rowValue">The row value to write.</param>
        public void WriteRow(SpatialRowValue rowValue)
        {
            SpatialStatusCode status = SpatialStatusCode.SP_SUCCESS;
            try
            {
                if (_columnDefDefined)
                {
                    // Each value is written in the width of the current column's type, and nothing
                    // checks how many rows have been written against RowCount.
                    rowValue.Write(_writer, _currentColumnDef.ColumnType);
                }
                else
                {
                    status = SpatialStatusCode.SP_NO_COLUMN_DEF_DEFINED_FAIL;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format(
                    CultureInfo.CurrentCulture,
                    SpatialTools.ErrorWritingSpatialRow,
                    ex.Message),
                    ex);
            }

            if (status != SpatialStatusCode.SP_SUCCESS)
            {
                throw new ApplicationException(string.Format(
                    CultureInfo.CurrentCulture,
                    SpatialTools.ErrorWritingSpatialRow,
                    status));
            }
        }

        /// <summary>
        /// Resets the state of the object.
        /// </summary>
        private void Reset()
        {
            _currentColumnSet = new SpatialColumnSet();
            _currentColumnDef = new SpatialColumnDef();
            _columnSetDefined = false;
            _columnDefDefined = false;
        }
    }
}
