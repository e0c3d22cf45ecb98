using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An TargetApplicationException object represents an excpetion with converting a Target
	/// applications representation type into or out of the dynamic model.
	/// </summary>
  public sealed class TargetApplicationException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public TargetApplicationException( string description )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.TargetApplicationException, description ) )
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public TargetApplicationException( string description, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.TargetApplicationException, description ), innerException )
    {
    }
		#endregion
	}
}
