#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum TimeRecordType
    {
        /// <summary>
        /// Only two values, 0 and 1; new kinds go after Travel.
        /// </summary>
        Preparation = 0,

        Travel,
    }
}
