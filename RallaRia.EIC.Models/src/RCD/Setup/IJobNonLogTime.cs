/*
 * A span of time that was not logged: its amount, record type, session and node Guids, and start
 * and end dates.
 */
using System;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IJobNonLogTime
    {
        VariableNumber NonLogTime { get; }
        TimeRecordType TimeRecordType { get; }
        Guid SessionID { get; }
        Guid NodeID { get; }
        DateTime StartDate { get; }
        DateTime EndDate { get; }
    }
}
