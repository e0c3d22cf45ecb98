using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace RallaRia.EIC.SpatialTools.Geometry
{
    /// <summary>
    /// Structure for accessing the raw pixel colors (Alpha is unused)
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct PixelData
    {
        /// <summary>
        /// Blue component of raw pixle color
        /// </summary>
        [FieldOffset(0)]
        public byte Blue;

        /// <summary>
        /// Green component of raw pixle color
        /// </summary>
        [FieldOffset(1)]
        public byte Green;

        /// <summary>
        /// Red component of raw pixle color
        /// </summary>
        [FieldOffset(2)]
        public byte Red;
    } 
}
