/*
 * A two-part Major and Minor version, declared in the RCD namespace.
 */
namespace RallaRia.EIC.Models.RCD
{
    public interface IVersionInfo
    {
        int Major { get; }
        int Minor { get; }
    }
}
