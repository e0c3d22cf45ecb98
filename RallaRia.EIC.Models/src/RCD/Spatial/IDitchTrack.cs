namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The ditch track of a field's water management catalog.
    /// </summary>
    public interface IDitchTrack : ITrack<IDitchTrackData>
    {
    }
}
