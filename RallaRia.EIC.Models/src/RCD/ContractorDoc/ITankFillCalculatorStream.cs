/*
 * RCD stream, searchable by field, holding one session configuration and the list of tanks that
 * were sprayed.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITankFillCalculatorStream : IRcdStream, ISearchableByFieldEntity<IField>
    {
        ITankFillCalculatorSessionConfig SessionConfig { get; }
        IList<ITankMix> SprayedTanks { get; }
    }
}
