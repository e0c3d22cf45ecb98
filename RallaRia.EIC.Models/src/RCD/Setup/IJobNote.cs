/*
 * A Guid-keyed job note holding its text and the operator.
 */
using System;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IJobNote : IEntity<Guid>
    {
        String Content { get; set; }
        IOperator Operator { get; set; }
    }
}
