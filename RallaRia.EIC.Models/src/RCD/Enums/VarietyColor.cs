#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum VarietyColor : byte
    {
        /// <summary>
        /// Byte-backed with explicit, unordered values; these are fixed codes, not a sequence, so
        /// don't derive one from another.
        /// </summary>
        Variety1 = 190,

        Variety2 = 130,

        Variety3 = 11,

        Variety4 = 216,

        Variety5 = 135,

        Variety6 = 137,

        /// <summary>
        /// 255 is the top byte value and marks a row that is not planting.
        /// </summary>
        RowNotPlanting = 255,
    }
}
