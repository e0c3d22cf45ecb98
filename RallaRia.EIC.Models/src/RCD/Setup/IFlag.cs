using System;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// A named flag type that flag session layers refer to.
    /// </summary>
    public interface IFlag : INamedStateEntity<Guid>
    {
    }
}
