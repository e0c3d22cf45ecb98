/*
 * Legend entry giving a color to a numeric range, bounded by min and max values in one unit.
 */
using System;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IBackgroundImageRangedLegend
    {
        RcdColor LegendColor { get; set; }
        UnitOfMeasure UnitOfMeasure { get; set; }
        Double MinValue { get; set; }
        Double MaxValue { get; set; }
    }
}
