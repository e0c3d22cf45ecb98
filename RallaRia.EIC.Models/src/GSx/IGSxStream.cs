/*
 * Extends ITargetStream with GSx details: the stream's TargetStreamType, provider ID, name and
 * version, settable provider properties, and a settable IsMultiClient flag.
 */
using System;
using System.Collections.Specialized;
using RallaRia.EIC.Models.GSx.Enums;

namespace RallaRia.EIC.Models.GSx
{
    public interface IGSxStream : ITargetStream
    {
        TargetStreamType Type { get; }
        NameValueCollection ProviderProperties { get; set; }
        Guid ProviderID { get; }
        string ProviderName { get; }
        Version ProviderVersion { get; }
        bool IsMultiClient { get; set; }
    }
}
