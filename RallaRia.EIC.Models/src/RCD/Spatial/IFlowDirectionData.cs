using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Flow direction data of a water management catalog: heading and magnitude columns.
    /// </summary>
    public interface IFlowDirectionData : ISpatialItem
    {
        VariableRepresentationColumn HeadingColumn { get; set; }
        VariableRepresentationColumn MagnitudeColumn { get; set; }
    }
}
