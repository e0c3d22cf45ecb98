/*
 * A named, stateful, Guid-keyed operator with a license number.
 */
using System;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IOperator : INamedStateEntity<Guid>
    {
        String LicenseNumber { get; set; }
    }
}
