/*
 * Machine geometry: GPS-to-non-steering-axle offset, receiver horizontal and vertical offsets, the
 * location of the non-steering axle, and a list of connection distances for implement points.
 */
using System.Collections.Generic;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IMachineOffsets
    {
        // Configuration-specific information
        VariableNumber GPSToNonSteeringAxleOffset { get; set; }
        VariableNumber ReceiverOffset  { get; set; }
        VariableNumber ReceiverVerticalOffset { get; set; }
        DefinedTypeValue NonSteeringAxleLocation { get; set; }

        // Implement points
        IList<IConnectionDistance> ConnectionDistances { get; set; }
    }
}
