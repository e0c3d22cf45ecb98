/*
 * A prescription bitmap and a legend mapping double values to colors.
 */
using System.Collections.Generic;
using System.Drawing;

namespace RallaRia.EIC.Models.RCD
{
    public interface IRxInfo
    {
        Bitmap PrescriptionBitmap { get; }
        Dictionary<double, Color> Legend { get; }
    }
}
