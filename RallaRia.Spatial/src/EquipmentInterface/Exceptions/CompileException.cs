using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// Reports a failed compilation. It is sealed, so handlers catch exactly this type, and the
	/// two-argument constructor keeps the underlying cause as InnerException.
	/// </summary>
	[Serializable()]
		public sealed class CompileException : ApplicationException
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="RallaRia.EquipmentInterface.Exceptions.CompileException" />
		///   class with a specified error message.
		/// </summary>
		/// <param name="description">Message description.</param>
		public CompileException(string description)
			: base(description)
		{
		}

		/// <summary>
		///   Initializes a new instance of the <see cref="RallaRia.EquipmentInterface.Exceptions.CompileException" />
		///   class with a specified error message and inner exception.
		/// </summary>
		/// <param name="description">Message description.</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public CompileException(string description, Exception innerException)
			: base(description, innerException)
		{
		}
	}
}
