/*
 * Format constants: the column ID width, the exact file version 1.2 that readers accept, and the
 * extensions appended to base paths.
 */
namespace RallaRia.EquipmentInterface.SpatialProcessor
{
		//Constants
		internal class Constants
		{
			public static uint SPATIAL_COLUMN_ID_MAX_SIZE = 16;
			public static byte SPATIAL_PROCESSOR_MAJOR_VERSION = 1;
			public static byte SPATIAL_PROCESSOR_MINOR_VERSION = 2;

			public static string SHAPE_FILE_EXT = ".fdShape";
			public static string DATA_FILE_EXT = ".fdData";
			public Constants()
			{
			}
		}
}
