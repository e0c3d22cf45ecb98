namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// One line of a levee track.
    /// </summary>
    public interface ILeveeTrackData : ITrackData
    {
    }
}
