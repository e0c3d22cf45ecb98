/*
 * Depression shapes with an Int32 depression class value and the name of the column holding it.
 */
using System;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IDepressionMap : ISpatialItem
    {
        ISpatialShapeLayer ShapeLayer { get; set; }
        ISpatialValueInt32 DepressionClass { get; set; }
        String DepressionClassColumnName { get; set; }
    }
}
