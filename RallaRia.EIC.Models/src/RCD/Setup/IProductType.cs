using System;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// A fertilizer or chemical type that products refer to.
    /// </summary>
    public interface IProductType : INamedEntity<Guid>
    {
    }
}
