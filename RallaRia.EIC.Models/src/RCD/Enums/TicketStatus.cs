#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum TicketStatus
    {
        /// <summary>
        /// Implicit values 0 to 2; keep the order for stored tickets.
        /// </summary>
        New = 0,

        Modified,

        Deleted,
    }
}
