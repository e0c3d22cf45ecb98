/*
 * Describes one section by its status value, offset and width, each read-only.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.SpatialTools.Dynamics {
    public interface ISpatialSection {
        ISpatialValue StatusDataValue { get;}
        INumber Offset { get;}
        INumber Width { get;}
    }
}
