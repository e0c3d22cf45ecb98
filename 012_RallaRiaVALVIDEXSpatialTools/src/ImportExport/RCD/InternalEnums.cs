using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools.ImportExport.RCD
{
    /// <summary>
    /// Returns a slope for a value. The newshape flag tells the delegate that a new shape has
    /// started.
    /// </summary>
    internal delegate float GetSlopeValue(ISpatialValue spatialValue,bool newshape);
}
