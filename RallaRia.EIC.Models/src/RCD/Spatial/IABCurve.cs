/*
 * A named guidance curve from an A point to a B point, held as a shape layer with a segment count
 * and slope values, plus heading, east and north shift, and tram line attribute.
 */
using System;

using RallaRia.GISGeneral.Interfaces;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IABCurve : INamedEntity<Guid>, ISpatialItem
    {
        ISpatialPoint APoint { get; set; }
        ISpatialPoint BPoint { get; set; }
        Int64 NumberOfSegments { get; set; }
        ISpatialShapeLayer ShapeLayer { get; set; }
        ISpatialValueDouble Slope { get; set; }

        VariableNumber Heading { get; set; }
        VariableNumber EastShiftComponent { get; set; }
        VariableNumber NorthShiftComponent { get; set; }

        ITramLineAttribute TramLineAttribute { get; set; }
    }
}
