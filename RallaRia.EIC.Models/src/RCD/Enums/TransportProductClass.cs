#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum TransportProductClass
    {
        /// <summary>
        /// Implicit values from zero; the order is not alphabetical, so keep it as is.
        /// </summary>
        Application = 0,

        Harvest,

        Other,

        Seeding,
    }
}
