using System;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// The type of an implement; machine types list the implement types they accept.
    /// </summary>
    public interface IImplementType : INamedStateEntity<Guid>, IReferenceID
    {
    }
}
