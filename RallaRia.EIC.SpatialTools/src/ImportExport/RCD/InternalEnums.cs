/*
 * Declares an internal callback giving a float slope for a spatial value and a new-shape flag.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD
{
    internal delegate float GetSlopeValue(ISpatialValue spatialValue,bool newshape);
}
