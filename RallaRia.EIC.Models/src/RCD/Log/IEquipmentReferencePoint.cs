using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IEquipmentReferencePoint : Setup.IReferencePoint
    {
        /// <summary>
        /// Adds a vertical offset to the setup reference point.
        /// </summary>
        VariableNumber VerticalOffset { get; }
    }
}
