/*
 * Defines an abstract wrapper type that adds no members to WrapperSpatialValueDataBase.
 */
namespace RallaRia.EIC.SpatialTools.Dynamics
{
    public abstract class NullSpatialValueCascadeWrapperBase : WrapperSpatialValueDataBase
    {
        /// <summary>
        /// Being internal, only types in this assembly can derive from it; both arguments pass
        /// unchanged to the base.
        /// </summary>
        internal NullSpatialValueCascadeWrapperBase(SpatialLayerLatencyWrapper latencyWrapper, WrapperSpatialValueDataBase innerData) : base(latencyWrapper, innerData)
        {
        }
    }
}
