/*
 * A named, stateful user-defined type holding its instances, with a reference ID and a parent of
 * the same interface type.
 */
using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IUserDefinedType : INamedStateEntity<Guid>, IReferenceID
    {
        IList<IUserDefinedTypeInstance> Instances { get; set; }

        /// <summary>
        /// Instances can also be assigned directly, so these methods are not the only way to change
        /// it.
        /// </summary>
        void AddInstance(IUserDefinedTypeInstance instance);
        void RemoveInstance(IUserDefinedTypeInstance instance);
        Boolean ContainsInstance(IUserDefinedTypeInstance instance);
        IUserDefinedType Parent { get; set; }

    }
}
