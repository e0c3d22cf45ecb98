/*
 * RCD stream tied to a field, carrying one machine and its fuel diary log blocks.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface IFuelDiaryStream : IRcdStream, IFieldEntity
    {
        IMachine Machine { get; }
        IList<IFuelDiaryLogBlock> LogBlocks { get; }
    }
}
