/*
 * A named curved guidance line: reference point, shape layer and slope values, shifted by east and
 * north components of its own.
 */
using System;

using RallaRia.GISGeneral.Interfaces;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface ICurvedTrackLine : ISpatialItem
    {
        VariableNumber EastShiftComponent { get; set; }
        VariableNumber NorthShiftComponent { get; set; }
        
        ISpatialPoint RefPoint { get; set; }
        ISpatialShapeLayer ShapeLayer { get; set; }
        ISpatialValueDouble Slope { get;set; }

        String Name { get; set; }
    }
}
