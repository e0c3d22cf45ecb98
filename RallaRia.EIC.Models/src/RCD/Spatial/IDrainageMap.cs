/*
 * A spatial item made only of a drainage shape layer.
 */
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IDrainageMap : ISpatialItem
    {
        ISpatialShapeLayer ShapeLayer { get; set; }
    }
}
