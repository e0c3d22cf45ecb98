/*
 * Legend entry pairing a color with a text label.
 */
using System;


namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IBackgroundImageStringLegend
    {
        RcdColor LegendColor { get; set; }
        String LegendText { get; set; }
    }
}
