namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The levee track of a field's water management catalog.
    /// </summary>
    public interface ILeveeTrack : ITrack<ILeveeTrackData>
    {
    }
}
