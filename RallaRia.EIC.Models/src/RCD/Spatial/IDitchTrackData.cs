namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// One line of a ditch track.
    /// </summary>
    public interface IDitchTrackData : ITrackData
    {
    }
}
