/*
 * An entity whose only identity is a settable integer ID.
 */
namespace RallaRia.EIC.Models.RCD
{
    public interface ILocalEntity
    {
        int ID { get; set; }
    }
}
