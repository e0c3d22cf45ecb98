using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IMeasuredElement : IEquipmentElement
    {
        /// <summary>
        /// Calibration factor of the measured element.
        /// </summary>
        double Calibration { get; }

        VariableNumber Turnout { get; }
    }
}
