using System;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IConnector : IEquipmentReferencePoint, Setup.IReferencePoint
    {
        /// <summary>
        /// The ID is what GetConnector in the configuration block looks up.
        /// </summary>
        Guid ID { get; }

        Enums.Position Position { get; }
    }
}
