/*
 * A named, stateful straight guidance line between typed A and B points, with save method,
 * heading, east and north shift, tram line attribute and spatial projection.
 */
using System;

using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IABLine : INamedStateEntity<Guid>
    {
        IAPoint APoint { get; set; }
        IBPoint BPoint { get; set; }
        DefinedTypeValue SaveMethod { get; set; }

        VariableNumber Heading { get; set; }
        VariableNumber EastShiftComponent { get; set; }
        VariableNumber NorthShiftComponent { get; set; }

        ITramLineAttribute TramLineAttribute { get; set; }
        IABLineSpatialProjection SpatialProjection { get; set; }
    }
}
