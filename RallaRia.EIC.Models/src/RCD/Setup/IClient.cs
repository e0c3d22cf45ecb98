using System;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// A client (participant) that farms belong to.
    /// </summary>
    public interface IClient : INamedStateEntity<Guid>
    {
    }
}
