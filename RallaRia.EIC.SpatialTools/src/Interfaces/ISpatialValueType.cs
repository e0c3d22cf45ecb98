using System;

using RallaRia.UnitSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	/// <summary>
	/// Base type for spatial values
	/// </summary>
	public interface ISpatialValueType : ISpatialValue
	{
		/// <summary>
		/// Value type
		/// </summary>
		IValueType ValueType { get; set; }
	}
}
