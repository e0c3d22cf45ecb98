/*
 * Declares a cloneable representation value that also exposes a settable enumeration member.
 */
using System;
using RallaRia.UnitSystem;

namespace RallaRia.RepresentationSystem
{
    public interface IDefinedTypeValue : IRepresentationValue, IValueType, ICloneable
    {
        EnumerationMember EnumerationMember
        {
            get;
            set;
        }
    }

}
