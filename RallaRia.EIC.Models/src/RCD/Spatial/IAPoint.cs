namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The A point of an AB line, in degrees.
    /// </summary>
    public interface IAPoint : RallaRia.Spatial.IPoint
    {
    }
}
