namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
		/// <summary>
	/// Indicates the type of shapes being read/written.
	/// </summary>
	public enum SpatialShapeType 
	{
		/// <summary>
		/// The raster grid value 3 has no counterpart in the shape-layer enums.
		/// </summary>
		POINT_SHAPE_TYPE     = 0,
		LINE_SHAPE_TYPE      = 1,
		POLYGON_SHAPE_TYPE   = 2,
		RASTER_GRID_SHAPE_TYPE  = 3
	}

	/// <summary>
	/// Indicates the type of c_Column being read/written.
	/// </summary>
	public enum SpatialColumnType 
	{
		CT_R8 = 0,
		CT_R4 = 1,
		CT_I4 = 2,
		CT_I2 = 3,
		CT_I1 = 4,
		CT_U4 = 5,
		CT_U2 = 6,
		CT_U1 = 7
	}

	/// <summary>
	/// Indicates the type of file being read/written. The SHAPE_FILE_TYPE denotes
	/// a file containing 1 or more shapes while the DATA_FILE_TYPE denotes a
	/// data file containing any number of individual data sets.   
	/// Each m_File should consist of a single layer.
	/// </summary>
	public enum SpatialFileType {
		/// <summary>
		/// Only these two file kinds exist, and any other value is invalid.
		/// </summary>
		SHAPE_FILE_TYPE = 0,
		DATA_FILE_TYPE  = 1
	}

	/// <summary>
	/// Indicates the type of layer being read/written. The SHAPE type denotes
	/// a collection of shapes as defined above while the RASTER_GRID type
	/// denote raster layer data where the data is evenly spaced over a grid.
	/// </summary>
	public enum SpatialLayerType 
	{
		/// <summary>
		/// Same values as the interface-level SpatialLayerType, so the two can be cast into each
		/// other.
		/// </summary>
		SHAPE_LAYER_TYPE = 0,
		RASTER_GRID_LAYER_TYPE = 1
	}

	/// <summary>
	/// Used to indicate the action performed by the SI
	/// </summary>
	internal enum SpatialStatusCode 
	{
		/// <summary>
		/// Zero means success and every other value is a failure.
		/// </summary>
		SP_SUCCESS                       = 0,
		SP_FAIL                          = 1,
		SP_FILE_OPEN_FAIL                = 2,
		SP_FILE_FLUSH_FAIL               = 3,
		SP_FILE_CLOSE_FAIL               = 4,
		SP_FILE_ALREADY_OPEN_FAIL        = 5,
		SP_FILE_NOT_OPEN_FAIL            = 6,
		SP_STREAM_ADVANCE_FAIL           = 7,
		SP_INVALID_VERSION_FAIL          = 8,
		SP_INVALID_LAYER_TYPE_FAIL       = 9,
		SP_INVALID_FILE_TYPE_FAIL        = 10,
		SP_HEADER_READ_FAIL              = 11,
		SP_LAYER_READ_FAIL               = 12,
		SP_SHAPE_READ_FAIL               = 13,
		SP_PART_READ_FAIL                = 14,
		SP_POINT_READ_FAIL               = 15,
		SP_COLUMN_SET_READ_FAIL          = 16,
		SP_COLUMN_DEF_READ_FAIL          = 17,
		SP_ROW_READ_FAIL                 = 18,
		/// <summary>
		/// The end-reached codes, 19 through 23, mark that a cursor ran past its last item rather
		/// than that a read failed.
		/// </summary>
		SP_END_OF_SHAPES_REACHED_FAIL    = 19,
		SP_END_OF_PARTS_REACHED_FAIL     = 20,
		SP_END_OF_POINTS_REACHED_FAIL    = 21,
		SP_END_OF_COLUMNS_REACHED_FAIL   = 22,
		SP_END_OF_ROWS_REACHED_FAIL      = 23,
		SP_HEADER_WRITE_FAIL             = 24,
		SP_LAYER_WRITE_FAIL              = 25,
		SP_SHAPE_WRITE_FAIL              = 26,
		SP_PART_WRITE_FAIL               = 27,
		SP_POINT_WRITE_FAIL              = 28,
		SP_COLUMN_SET_WRITE_FAIL         = 29,
		SP_COLUMN_DEF_WRITE_FAIL         = 30,
		SP_ROW_WRITE_FAIL                = 31,
		SP_SHAPE_COUNT_UPDATE_FAIL       = 32,
		SP_PART_COUNT_UPDATE_FAIL        = 33,
		SP_POINT_COUNT_UPDATE_FAIL       = 34,
		SP_COLUMN_DEF_COUNT_UPDATE_FAIL  = 35,
		SP_ROW_COUNT_UPDATE_FAIL         = 36,
		/// <summary>
		/// The no-defined codes, 37 through 41, mean a write was attempted before its parent object
		/// was created.
		/// </summary>
		SP_NO_LAYER_DEFINED_FAIL         = 37,
		SP_NO_SHAPE_DEFINED_FAIL         = 38,
		SP_NO_PART_DEFINED_FAIL          = 39,
		SP_NO_COLUMN_SET_DEFINED_FAIL    = 40,
		SP_NO_COLUMN_DEF_DEFINED_FAIL    = 41
	}
}
