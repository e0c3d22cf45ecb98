/*
 * Version of the source application, with its name, its ID, and node and session Guids.
 */
using System;

namespace RallaRia.EIC.Models.RCD
{
    public interface ISourceAppVersionInfo : IBuildVersionInfo, IVersionInfo
    {
        string Name { get; }
        Guid ID { get; }
        Guid NodeID { get; }
        Guid SessionID { get; }
    }
}
