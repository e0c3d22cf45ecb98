using System;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    /// <summary>
    /// IsGPSPosition and IsUserDefinedLocation tell whether the matching location member applies.
    /// </summary>
    public interface ITransportTicket : IEntity<Guid>
    {
        int SequenceID { get; }
        DateTime LocalTimeStamp { get; }
        DateTime UtcTimeStamp { get; }
        TransportTicketType Type { get; }
        TicketStatus Status { get; }

        /// <summary>
        /// Cannot use ITransport interface -> supports IProduct, merely duplicated a (vehicle) version, next time check to see if this is still true.
        /// </summary>
        ITransport Cargo { get; }

        /// <summary>
        /// Both weights are kept; MeasuredWeightStatus tells how the measured value came about.
        /// </summary>
        VariableNumber CargoWeight { get; }
        VariableNumber MeasuredWeight { get; } 
        MeasuredWeightStatus MeasuredWeightStatus { get; }

        bool IsGPSPosition { get; }
        ISpatialPoint GPSPosition { get; }

        bool IsUserDefinedLocation { get; }
        ITransportUserDefinedLocation UserDefinedLocation { get; }
    }
}
