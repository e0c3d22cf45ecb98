/*
 * Declares a cloneable value type that exposes its representation as read-only.
 */
using System;
using RallaRia.UnitSystem;

namespace RallaRia.RepresentationSystem
{
	public interface IRepresentationValue : IValueType, ICloneable
    {
        Representation Representation
        {
            get;
        }
	}
}
