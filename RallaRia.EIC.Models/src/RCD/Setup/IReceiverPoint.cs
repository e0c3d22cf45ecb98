/*
 * A reference point that also has a vertical offset to the cutting edge.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IReceiverPoint : IReferencePoint
    {
        VariableNumber VerticalToCuttingEdgeOffset { get; set; }
    }
}
