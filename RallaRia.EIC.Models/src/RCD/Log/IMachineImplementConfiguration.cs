using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IMachineImplementConfiguration
    {
        /// <summary>
        /// Connections between machine and implement connectors.
        /// </summary>
        IList<IConnection> Connections { get; }
    }
}
