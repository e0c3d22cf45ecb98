namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The legends of a background image: either ranged or string legends.
    /// </summary>
    public interface IBackgroundImageLegends
    {
    }
}
