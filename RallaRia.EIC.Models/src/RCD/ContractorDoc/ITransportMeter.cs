/*
 * A locally numbered meter naming the equipment element it measures.
 */
using RallaRia.EIC.Models.RCD.Log;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITransportMeter : ILocalEntity
    {
        IEquipmentElement MeasuredElement { get; }
    }
}
