using System;
using RallaRia.EquipmentInterface;

namespace RallaRia.Spatial {
	/// <summary>
	/// Base exception returned when property or a method doesn't have data in it.
	/// </summary>
	public abstract class NoDataException: ApplicationException {
		/// <summary>
		/// The message is empty at the base. Each subclass must supply its own text through
		/// Message.
		/// </summary>
		protected NoDataException(Exception innerException)
			: base(String.Empty, innerException) {
		}

		/// <summary>
		/// Abstract property which needs appropriate implementation.
		/// </summary>
		public abstract override string Message {
			get;
		}
	}
}
