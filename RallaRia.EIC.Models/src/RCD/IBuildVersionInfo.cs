/*
 * Adds Build and Revision numbers to a Major and Minor version.
 */
namespace RallaRia.EIC.Models.RCD
{
    public interface IBuildVersionInfo : IVersionInfo
    {
        int Build { get; }
        int Revision { get; }
    }
}
