namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The B point of an AB line, in degrees.
    /// </summary>
    public interface IBPoint : RallaRia.Spatial.IPoint
    {
    }
}
