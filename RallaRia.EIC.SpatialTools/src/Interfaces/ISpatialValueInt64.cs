/*
 * A spatial value holding a readable and writable 64-bit integer.
 */
using System;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValueInt64 : ISpatialValue
	{
		Int64 Value { get; set;}
	}
}
