using System;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// Defines how the data of a grid layer is accessed
    /// </summary>
    public enum AccessMethod
    {
        /// <summary>
        /// Random access to single locations
        /// </summary>
        Random = 0,

        /// <summary>
        /// Access row by row
        /// </summary>
        ByRows = 1,

        /// <summary>
        /// Access column by column
        /// </summary>
        ByColumns = 2
    }
}
