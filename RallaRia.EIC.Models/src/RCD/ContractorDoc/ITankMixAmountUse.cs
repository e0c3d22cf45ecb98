/*
 * Amount used from a tank mix: one carrier plus a component list.
 */
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITankMixAmountUse
    {
        ITankMixCarrier Carrier { get; }
        IList<ITankMixComponent> Components { get; }
    }
}
