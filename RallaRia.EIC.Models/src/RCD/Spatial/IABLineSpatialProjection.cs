/*
 * Projection settings for an AB line: a reference point and a projection type.
 */
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Spatial
{    
    public interface IABLineSpatialProjection
    {
        ISpatialProjectionReferencePoint ReferencePoint { get; set; }
        ProjectionType ProjectionType { get; set; }
    }
}
