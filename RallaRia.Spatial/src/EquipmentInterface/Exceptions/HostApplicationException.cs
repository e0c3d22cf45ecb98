using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An HostApplicationException object represents an excpetion with converting a Host
	/// application's representation type into or out of the dynamic model.
	/// </summary>
  public sealed class HostApplicationException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public HostApplicationException( string description )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.HostApplicationException, description ) )
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public HostApplicationException( string description, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.HostApplicationException, description ), innerException )
    {
    }
		#endregion
	}
}
