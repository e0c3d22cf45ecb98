/*
 * A point placed by inline and lateral offsets, each a variable number.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IReferencePoint
    {
        VariableNumber InlineOffset { get; set; }
        VariableNumber LateralOffset { get; set; }
    }
}
