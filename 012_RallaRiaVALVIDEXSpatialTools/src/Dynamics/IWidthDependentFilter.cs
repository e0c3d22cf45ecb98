using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools.Dynamics {
    /// <summary>
    /// Filter whose result depends on a working width that can be changed after it is created.
    /// </summary>
    public interface IWidthDependentFilter {
        INumber Width { get;set;}
    }
}
