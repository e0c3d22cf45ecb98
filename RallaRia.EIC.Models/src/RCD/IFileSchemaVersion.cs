/*
 * Versions of a file's content, representation system and unit-of-measure schemas.
 */
namespace RallaRia.EIC.Models.RCD
{
    public interface IFileSchemaVersion
    {
        IVersionInfo ContentVersion { get; }
        IVersionInfo RepresentationSystemVersion { get; }
        IVersionInfo UnitOfMeasureVersion { get; }
    }
}
