/*
 * Styling a legend carries, extended by IGisDiscreteLegend: colour, pattern, width, pen and shape
 * label position.
 */
using System.Drawing;

namespace RallaRia.GISGeneral
{
    /// <summary>
    /// Summary description for ILegendExpression.
    /// </summary>
    /// 
    public interface IGisLegend
    {
        Color LegendColor { get; set; }
        LayerPattern Pattern { get; set; }
        int Width { get; set; }
        LayerPen Pen { get; set; }
        LabelPosition ShapeLabelPosition { get; set; }
    }

}
