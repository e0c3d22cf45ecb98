/*
 * A transport whose load is given by a user-defined type instance.
 */
namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IOtherTransport : ITransport
    {
        IUserDefinedTypeInstance UserDefinedTypeInstance { get; set; }
    }
}
