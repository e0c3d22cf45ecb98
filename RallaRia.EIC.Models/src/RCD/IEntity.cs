/*
 * Entity keyed by an ID of type T, plus host Guid and last-modified time.
 */
using System;

namespace RallaRia.EIC.Models.RCD
{
    public interface IEntity<T>
    {
        T ID { get; set; }

        Guid HostID { get; set; }

        DateTime LastModified { get; set; }
    }
}
