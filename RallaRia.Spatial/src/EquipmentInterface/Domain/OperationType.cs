using System;

namespace RallaRia.EquipmentInterface.Domain {
	/// <summary>
	/// Describes whether a data definition is imported, exported or both.
	/// </summary>
	[Flags]
	public enum OperationType {
		/// <summary>
		/// Valid value, describes a non-operational data definition.
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// Defines an importable data definition.
		/// </summary>
		Import = 1,
		/// <summary>
		/// Defines an exportable data definition.
		/// </summary>
		Export = 2,
		/// <summary>
		/// Defines a bi-directional data definition.
		/// </summary>
		Bidirectional = (Import | Export) 
	}
}
