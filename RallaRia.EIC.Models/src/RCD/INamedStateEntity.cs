/*
 * Named entity that also carries a settable Active flag.
 */
namespace RallaRia.EIC.Models.RCD
{
    public interface INamedStateEntity<T> : INamedEntity<T>
    {
        bool Active { get; set; }
    }
}
