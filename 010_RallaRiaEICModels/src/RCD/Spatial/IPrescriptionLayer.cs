using System;

using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// A named prescription backed by rate data and a raster layer.
    /// </summary>
    public interface IPrescriptionLayer : ISpatialItem
    {
        String Name { get; set; }
        IPrescriptionData Data { get; set; }
        ISpatialRasterLayer RasterLayer { get; set; }
    }
}
