using System;
using System.Globalization;
using System.IO;

namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Writer which is used to write a <see cref="SpatialRasterGridLayer"/>
    /// to disk.
    /// </summary>
    public class RasterGridWriter
    {
        /// <summary>
        /// Binary writer used to serialize the <see cref="SpatialRasterGridLayer"/>
        /// data to disk.
        /// </summary>
        private BinaryWriter _writer;

        /// <summary>
        /// Underlying <see cref="Stream"/> used to serialize the output stream.
        /// </summary>
        private FileStream _outputStream;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RasterGridWriter()
        {
        }

        /// <summary>
        /// Opens an underlying <see cref="Stream"/> and <see cref="BinaryWriter"/>.
        /// This object cannot be opened more than once.
        /// </summary>
        /// <param name="filePath">The file location where the raster grid data
        /// will be located.</param>
        /// <param name="rasterGridLayer">The <see cref="SpatialRasterGridLayer"/>
        /// which will be serialized.</param>
        public void Open(string filePath, SpatialRasterGridLayer rasterGridLayer)
        {
            try
            {
                // The writer field is what guards against a second Open while the file is still
                // open; Close clears it.
                if (_writer == null)
                {
                    // create the output stream
                    _outputStream = new FileStream(
                        filePath + Constants.SHAPE_FILE_EXT,
                        FileMode.Create,
                        FileAccess.Write);

                    _writer = new BinaryWriter((Stream)_outputStream);

                    // write the header
                    SpatialHeader header = new SpatialHeader();
                    header.FileType = SpatialFileType.SHAPE_FILE_TYPE;
                    header.LayerType = SpatialLayerType.RASTER_GRID_LAYER_TYPE;
                    header.MajorVersion = Constants.SPATIAL_PROCESSOR_MAJOR_VERSION;
                    header.MinorVersion = Constants.SPATIAL_PROCESSOR_MINOR_VERSION;

                    header.Write(_writer);

                    // The layer follows the header directly and writes all of its data in this
                    // call, so there are no per-row calls afterwards.
                    rasterGridLayer.Write(_writer);
                }
                else
                {
                    throw new Exception(SpatialTools.RasterGridWriterAlreadyOpen);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format(
                    CultureInfo.CurrentCulture,
                    SpatialTools.ErrorOpeningRasterDataWrite,
                    filePath,
                    ex.Message),
                    ex);
            }
        }

        /// <summary>
        /// Closes an underlying <see cref="Stream"/> and <see cref="BinaryWriter"/>.
        /// </summary>
        public void Close()
        {
            // Close assumes Open succeeded; calling it without a prior Open throws
            // NullReferenceException, and unlike ColumnWriter this is not wrapped.
            _writer.Flush();
            _writer.Close();
            _writer = null;
        }
    }
}
