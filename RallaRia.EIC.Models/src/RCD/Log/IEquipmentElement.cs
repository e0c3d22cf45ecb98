/*
 * Describes a logged equipment value drawn from either a variable-representation column or a
 * defined-type column, as IsVRColumn and IsDTColumn flag. It also gives the matching spatial
 * columns, a shared SpatialColumn, a latency and a representation.
 */
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IEquipmentElement
    {
        bool IsVRColumn { get; }

        bool IsDTColumn { get; }

        VariableRepresentationColumn VRColumn { get; }

        DefinedTypeColumn DTColumn { get; }

        VariableRepresentationSpatialColumn VRSpatialColumn { get; }

        DefinedTypeSpatialColumn DTSpatialColumn { get; }

        ISpatialColumn SpatialColumn { get; }

        VariableNumber Latency { get; }

        Representation Representation { get; }
    }
}
