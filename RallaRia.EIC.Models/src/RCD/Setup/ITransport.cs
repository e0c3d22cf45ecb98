using System;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// A Transport describes what the product vehicle(s) is(are) laden with during a task.
    /// </summary>
    /// <remarks>
    /// A Transport is typically a Tank on a planter/air drill
    /// Additionally, it could be a Load, such as a high fuel cart hauled to provide
    /// extended fuel for tasks like unload on the go where the harvester is separate
    /// from the haul vehicles
    /// </remarks>
    public interface ITransport
    {
        /// <summary>
        /// IsProductTransport and IsOtherTransport tell which derived transport interface applies.
        /// </summary>
        Boolean IsProductTransport { get; }
        Boolean IsOtherTransport { get; }

        String MachineNote { get; set; }
    }
}
