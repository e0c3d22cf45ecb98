using System;
using System.IO;
using Microsoft.Win32;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
    #region RasterGridWriter class
	/// <summary>Represents the class that writes spatial data to a shape file.</summary>
    public class RasterGridWriter
    {
        #region Member variables
        /// <summary>A reference to a .NET binary writer to write the spatial data</summary>
		private BinaryWriter _writer = null;

		/// <summary>A reference to the output stream to write the binary data</summary>
		private FileStream _outputStream = null;
		#endregion

        #region Constructor
		/// <summary>Constructor object.</summary>
        public RasterGridWriter()
        {
        }
        #endregion

		#region Methods
		/// <summary>Opens the shape file.</summary>
		/// <param name="filePath">The file full path name.</param>
		/// <param name="rasterGridLayer">RasterGridLayer object.</param>
        public void Open(string filePath, SpatialRasterGridLayer rasterGridLayer)
        {
            // Any failure, including the already-open case, is wrapped again below with the file
            // path.
            try
            {
                // ensure the writer is not doing work before proceding
                if (_writer == null)
                {
					// open the file
					_outputStream = new FileStream(filePath + Constants.SHAPE_FILE_EXT, FileMode.Create, FileAccess.Write);
					// The writer owns the stream, so closing the writer closes the file.
					_writer = new BinaryWriter(_outputStream);

					// write header to file
					SpatialHeader header = new SpatialHeader();
					// Raster grids are written with the shape file type; the layer type is what
					// tells them apart.
					header.FileType = SpatialFileType.SHAPE_FILE_TYPE;
					header.LayerType = SpatialLayerType.RASTER_GRID_LAYER_TYPE;
					header.MajorVersion = Constants.SPATIAL_PROCESSOR_MAJOR_VERSION;
					header.MinorVersion = Constants.SPATIAL_PROCESSOR_MINOR_VERSION;
					// The header must come before the layer record, because readers expect it
					// first.
					header.Write(_writer);
					
					// write the raster grid layer to file
					rasterGridLayer.Write(_writer);
				}
				else
				{
                    // A second Open without a Close is refused so the open file is not replaced.
                    ExceptionManager.Throw(new Exception(Strings.RasterGridWriterAlreadyOpen));
				}
	}
			catch(Exception e)
			{
				// Preserves the original exception as the inner exception.
				ExceptionManager.Throw(new ApplicationException(String.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ErrorOpeningRasterDataWrite, filePath, e.Message), e));
			}
		}

		/// <summary>Close the shape file.</summary>
		public void Close()
		{
			// flush,cleanupand close the file
			_writer.Flush();
			// Closing the writer also closes _outputStream.
			_writer.Close();
			// Clearing the reference lets Open be called again.
			_writer = null;
		}
        #endregion
    }
    #endregion
}
