using System;

using RallaRia.Exceptions;

namespace RallaRia.Utilities
{
	/// <summary>
	/// Summary description for ParamUtils.
	/// </summary>
	public class ParamUtils
	{
		/// <summary>
		/// Private constructor; the class has only static members.
		/// </summary>
		private ParamUtils()
		{
		}

		/// <summary>
		/// This method validates a string for null or empty values and throws an exception.
		/// </summary>
		/// <param name="paramName">The Parameter name of the string we are testing</param>
		/// <param name="value">String being audited.</param>
		public static void AuditStringEmpty(string paramName, string value)
		{
			// The Length check already covers empty, and the extra string.Empty comparison never
			// changes the result. Both null and "" raise ArgumentNullException.
			if(Object.Equals(value,null) || value.Length == 0 || value == string.Empty)
			{
				ExceptionManager.Throw(new ArgumentNullException(paramName, Strings.InvalidArgument));
			} 
		}

		/// <summary>
		/// This method validates a string for maximum length.
		/// </summary>
		/// <param name="paramName">The Parameter name of the string we are testing</param>
		/// <param name="value">String being audited.</param>
		/// <param name="maxLength">Maximum length of the string.</param>
		public static void AuditStringMaxLength(string paramName, string value, long maxLength)
		{
			// A null value throws NullReferenceException rather than an argument error. A length
			// equal to maxLength passes.
			if (value.Length > maxLength)
				ExceptionManager.Throw(new ArgumentException(Strings.InvalidArgument, paramName));
		}

		/// <summary>
		/// This method validates a type instance for null or empty values and throws an exception.
		/// </summary>
		/// <param name="paramName">The parameter name of the value we are testing</param>
		/// <param name="value">Guid being audit</param>
		public static void AuditGuidEmpty(string paramName, Guid value)
		{
			// The Guid is boxed for Object.Equals and can never equal null, so only Guid.Empty
			// fails.
			if(Object.Equals(value,null) || value == Guid.Empty)
			{
				ExceptionManager.Throw(new ArgumentNullException(paramName, Strings.InvalidArgument));
			} 
		}

		/// <summary>
		/// This method validates a type instance for null and throws an exception.
		/// </summary>
		/// <param name="paramName">The parameter name of the value we are testing</param>
		/// <param name="value">Enitity value being audited.</param>
		public static void AuditObjectNull(string paramName, object value)
		{
			// Object.Equals(value, null) is true only for a null reference.
			if(Object.Equals(value,null))
			{
				ExceptionManager.Throw(new ArgumentNullException(paramName, Strings.InvalidArgument));
			} 
		}


		/// <summary>
		/// Audits whether or not the Enum type passed is a valid Enum type
		/// </summary>
		public static void AuditEnumDefined(Type enumType, object value)
		{
			// Enum.IsDefined throws ArgumentException when value is neither the enum's type nor
			// its underlying type, for example an int passed for an enum based on byte.
			if(!Enum.IsDefined(enumType, value))
			{
				ExceptionManager.Throw(new ArgumentException(string.Format(Strings.InvalidEnum, value.ToString(), enumType.ToString())));
			}
		}
	}
}
