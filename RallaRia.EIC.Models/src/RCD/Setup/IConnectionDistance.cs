using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IConnectionDistance
    {
        /// <summary>
        /// Offset from the non-steering axle to the connection.
        /// </summary>
        VariableNumber NonSteeringAxleToConnectionOffset { get; set; }

        DefinedTypeValue ConnectionType { get; set; }
    }
}
