#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum TransportTicketType
    {
        /// <summary>
        /// Load is 0 and Unload 1; keep this order.
        /// </summary>
        Load = 0,

        Unload,
    }
}
