/*
 * Ties a transport log block to a setup and a transport ticket.
 */
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITransportLogConfigurationBlock
    {
        ISetup Setup { get; }
        ITransportTicket Ticket { get; }
    }
}
