using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The string legends of a background image.
    /// </summary>
    public interface IBackgroundImageStringLegends : IBackgroundImageLegends, IList<IBackgroundImageStringLegend>
    {
    }
}
