/*
 * Enumerates status codes for spatial file operations, numbered consecutively from 0 to 41; only
 * SP_SUCCESS signals success, and all others name a failure.
 */
namespace RallaRia.EquipmentInterface.SpatialProcessor
{
    /// <summary>
    /// With no access modifier, the enum is internal to its assembly.
    /// </summary>
    enum SpatialStatusCode
    {
		SP_SUCCESS = 0,
        SP_FAIL = 1,
        /// <summary>
        /// Codes 2 to 7 cover opening, flushing, closing and stream state.
        /// </summary>
        SP_FILE_OPEN_FAIL = 2,
        SP_FILE_FLUSH_FAIL = 3,
        SP_FILE_CLOSE_FAIL = 4,
        SP_FILE_ALREADY_OPEN_FAIL = 5,
        SP_FILE_NOT_OPEN_FAIL = 6,
        SP_STREAM_ADVANCE_FAIL = 7,
		SP_INVALID_VERSION_FAIL = 8,
        SP_INVALID_LAYER_TYPE_FAIL = 9,
		SP_INVALID_FILE_TYPE_FAIL = 10,
		/// <summary>
		/// Read failures 11 to 18 follow the same element order as write failures 24 to 31.
		/// </summary>
		SP_HEADER_READ_FAIL = 11,
        SP_LAYER_READ_FAIL = 12,
        SP_SHAPE_READ_FAIL = 13,
        SP_PART_READ_FAIL = 14,
        SP_POINT_READ_FAIL = 15,
        SP_COLUMN_SET_READ_FAIL = 16,
        SP_COLUMN_DEF_READ_FAIL = 17,
        SP_ROW_READ_FAIL = 18,
        SP_END_OF_SHAPES_REACHED_FAIL = 19,
        SP_END_OF_PARTS_REACHED_FAIL = 20,
        SP_END_OF_POINTS_REACHED_FAIL = 21,
        SP_END_OF_COLUMNS_REACHED_FAIL = 22,
        SP_END_OF_ROWS_REACHED_FAIL = 23,
        SP_HEADER_WRITE_FAIL = 24,
        SP_LAYER_WRITE_FAIL = 25,
        SP_SHAPE_WRITE_FAIL = 26,
        SP_PART_WRITE_FAIL = 27,
        SP_POINT_WRITE_FAIL = 28,
        SP_COLUMN_SET_WRITE_FAIL = 29,
        SP_COLUMN_DEF_WRITE_FAIL = 30,
        SP_ROW_WRITE_FAIL = 31,
        /// <summary>
        /// Count updates and missing definitions follow, ending at 41.
        /// </summary>
        SP_SHAPE_COUNT_UPDATE_FAIL = 32,
        SP_PART_COUNT_UPDATE_FAIL = 33,
        SP_POINT_COUNT_UPDATE_FAIL = 34,
        SP_COLUMN_DEF_COUNT_UPDATE_FAIL = 35,
        SP_ROW_COUNT_UPDATE_FAIL = 36,
        SP_NO_LAYER_DEFINED_FAIL = 37,
        SP_NO_SHAPE_DEFINED_FAIL = 38,
        SP_NO_PART_DEFINED_FAIL = 39,
        SP_NO_COLUMN_SET_DEFINED_FAIL = 40,
        SP_NO_COLUMN_DEF_DEFINED_FAIL = 41
    }
}
