/*
 * A bitmap image with its legends and a read-only maximum legend count.
 */
using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IBackgroundImage
    {
        int MaxLegendCount { get; }
        System.Drawing.Bitmap Image { get; set; }
        IBackgroundImageLegends ImageLegends { get; set; }
    }
}
