/*
 * A named prescription layer joining its prescription data with a raster layer.
 */
using System;

using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IPrescriptionLayer : ISpatialItem
    {
        String Name { get; set; }
        IPrescriptionData Data { get; set; }
        ISpatialRasterLayer RasterLayer { get; set; }
    }
}
