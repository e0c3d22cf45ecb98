using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The ranged legends of a background image.
    /// </summary>
    public interface IBackgroundImageRangedLegends : IBackgroundImageLegends, IList<IBackgroundImageRangedLegend>
    {
    }
}
