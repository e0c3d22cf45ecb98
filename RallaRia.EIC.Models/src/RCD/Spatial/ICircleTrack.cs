/*
 * A named, stateful circular guidance track around a center point, with save method, radius
 * offset, radial heading and shift, edge radius and tram line attribute.
 */
using System;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

using RallaRia.Spatial;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface ICircleTrack : INamedStateEntity<Guid>
    {
        IPoint CenterPoint { get; set; }
        DefinedTypeValue SaveMethod { get; set; }
        
        VariableNumber RadiusOffset { get; set; }
        VariableNumber RadialHeading { get; set; }
        VariableNumber RadialShift { get; set; }
        
        ITramLineAttribute TramLineAttribute { get; set; }

        VariableNumber CircleEdgeRadius { get; set; }
    }

}
