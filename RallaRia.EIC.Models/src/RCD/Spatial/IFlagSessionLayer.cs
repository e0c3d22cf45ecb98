/*
 * Flags from one session held as a shape layer: the named flag, session Guid, flag type, and width
 * values with the ID of their data plane.
 */
using System;

using RallaRia.EIC.Models.RCD.Setup;

using RallaRia.EIC.Models.RCD.Enums;

using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IFlagSessionLayer : ISpatialItem
    {
        IFlag NamedFlag { get; set; }
        Guid Session { get; set; }
        FlagType FlagType { get; set; }
        String WidthDataPlaneID { get; set; }

        ISpatialValueNumber Width { get; set; } 
        ISpatialShapeLayer ShapeLayer { get; set; }
    }
}
