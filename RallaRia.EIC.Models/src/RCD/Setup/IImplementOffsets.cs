/*
 * Gives an implement's geometry as length, front offset and cutting-edge height above ground, plus
 * its control point, rear connection point and receiver point.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IImplementOffsets
    {
        VariableNumber Length { get; set; }

        VariableNumber FrontOffset { get; set; }

        VariableNumber VerticalCuttingEdgeToGroundOffset { get; set; }

        IReferencePoint ControlPoint { get; set; }

        IReferencePoint RearConnectionPointOffset { get; set; }

        IReceiverPoint ReceiverPoint { get; set; }
    }
}
