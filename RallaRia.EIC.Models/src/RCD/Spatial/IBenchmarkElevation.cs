/*
 * A named control point with its elevation and the date it was recorded.
 */
using System;

using RallaRia.RepresentationSystem;

using RallaRia.Spatial;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IBenchmarkElevation : INamedEntity<Guid>
    {
        IPoint ControlPoint { get; set; }
        
        VariableNumber Elevation { get; set; }

        DateTime RecordedDate { get; set; }
    }
}
