/*
 * Declares a data layer contract whose only member is the read-only LayerGeometry exposed through
 * Geometry.
 */
using RallaRia.VALVIDEX.SpatialTools.GIS;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    public interface IDataLayer
    {
        #region Public Properties
        LayerGeometry Geometry { get; }                       

        #endregion
    }
}
