using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An ValidationException object represents an excpetion due to
	/// a value that failed validation. 
	/// </summary>
  public sealed class ValidationException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public ValidationException( string description )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.ValidationException, description ) )
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public ValidationException( string description, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.ValidationException, description ), innerException )
    {
    }
		#endregion
	}
}
