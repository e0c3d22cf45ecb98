namespace RallaRia.VALVIDEX.SpatialTools.Processor
{
    /// <summary>
    /// Constants which are related to the spatial processor.
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// Maximum length of a <see cref="SpatialColumnDef.ColumnID"/>
        /// string.
        /// </summary>
        public static uint SPATIAL_COLUMN_ID_MAX_SIZE = 16;

        /// <summary>
        /// Major version supported by this processor class.
        /// </summary>
        public static byte SPATIAL_PROCESSOR_MAJOR_VERSION = 1;

        /// <summary>
        /// Minor version supported by this processor class.
        /// </summary>
        public static byte SPATIAL_PROCESSOR_MINOR_VERSION = 2;

        /// <summary>
        /// Shape file extension.
        /// </summary>
        public static string SHAPE_FILE_EXT = ".fdShape";

        /// <summary>
        /// Data file extension.
        /// </summary>
        public static string DATA_FILE_EXT = ".fdData";

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Constants()
        {
        }
    }
}
