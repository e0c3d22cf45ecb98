using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An SchemaException object represents an excpetion with converting schema into the
	/// dynamic model.
	/// </summary>
  public sealed class SchemaException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public SchemaException( string description )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.SchemaException, description ) )
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public SchemaException( string description, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.SchemaException, description ), innerException )
    {
    }
		#endregion
	}
}
