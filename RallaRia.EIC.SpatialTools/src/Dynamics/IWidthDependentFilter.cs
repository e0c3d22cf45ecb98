/*
 * Lets a filter's width be read and replaced as an INumber.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.SpatialTools.Dynamics {
    public interface IWidthDependentFilter {
        INumber Width { get;set;}
    }
}
