using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An EntityException object represents an excpetion with the ModelEntitie
  /// entity. 
	/// </summary>
  public sealed class EntityException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public EntityException( string description )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.EntityException, description ) )
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public EntityException( string description, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.EntityException, description ), innerException )
    {
    }
		#endregion
	}
}
