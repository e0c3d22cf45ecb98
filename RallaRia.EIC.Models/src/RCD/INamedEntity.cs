/*
 * Adds a settable Name to an IEntity keyed by type T.
 */
namespace RallaRia.EIC.Models.RCD
{
    public interface INamedEntity<T> : IEntity<T>
    {
        string Name { get; set; }
    }
}
