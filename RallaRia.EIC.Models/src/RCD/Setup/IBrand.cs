using System;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// A brand that branded entities (products, varieties) refer to.
    /// </summary>
    public interface IBrand : INamedStateEntity<Guid>, IReferenceID
    {
    }
}
