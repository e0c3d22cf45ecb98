/*
 * One block of a transport log, joining a spatial shape layer, its meters and its configuration
 * block.
 */
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITransportLogBlock
    {
        ITransportLogBlockSpatialShapeLayer SpatialLayer { get; }
        IList<ITransportMeter> Meters { get; }
        ITransportLogConfigurationBlock ConfigBlock { get; }
    }
}
