using System;
namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <summary>
    /// Boundary Geometry Column Types
    /// </summary>
    public enum BoundaryColumnType
    {
        /// <summary>
        /// Members have implicit values from 0 up; the comments give the payload index each one
        /// reads.
        /// </summary>
        Type,           // lineId - Payload[7]   
        NameID,         // lineId - Payload[6]
        ParentNameID,   // lineId - Payload[5]
        HeadlandLookupID,   // v 1.1.0/1.1.1 - Line[N] = Area[N] (1-->1)
        SignalType          // v 1.1.0/1.1.1 - Line[N] = Area[N] (1-->1)
    }
}
