using System;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// One instance (value) of a user-defined type.
    /// </summary>
    public interface IUserDefinedTypeInstance : INamedStateEntity<Guid>, IReferenceID
    {
    }
}
