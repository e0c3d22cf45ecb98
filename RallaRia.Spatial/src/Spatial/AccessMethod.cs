using System;

namespace RallaRia.Spatial {
	/// <summary>
	/// Summary description for AccessMethod.
	/// </summary>
	public enum AccessMethod {
		/// <summary>
		/// Cells may be visited in any order.
		/// </summary>
		Random,
		/// <summary>
		/// Cells are visited one row at a time.
		/// </summary>
		ByRows,
		/// <summary>
		/// Cells are visited one column at a time.
		/// </summary>
		ByColumns
	}
}
