/*
 * Contour shapes with elevation held both as a representation column and as a spatial value.
 */
using RallaRia.GISGeneral.Interfaces;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IContourData : ISpatialItem
    {
        ISpatialShapeLayer ShapeLayer { get; set; }
        VariableRepresentationColumn ElevationColumn { get; set; }
        ISpatialValueRepresentationNumber ElevationSpatialValue  { get; set; }
    }
}
