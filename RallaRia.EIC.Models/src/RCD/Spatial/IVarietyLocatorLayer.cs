using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for Variery Locator Layer
    /// </summary>
    public interface IVarietyLocatorLayer : ISpatialItem
    {
        /// <summary>
        /// Data which is held in a VarietyLocatorLayer
        /// </summary>
        IVarietyData Data { get; set; }

        /// <summary>
        /// SpatialRasterLayer for a VarietyLayer Data
        /// </summary>
        ISpatialRasterLayer RasterLayer { get; set; }
    }
}
