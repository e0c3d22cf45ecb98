using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An SchemaCompileExcxeption is thrown when a SchemaGenerator is unable to
  /// compile the schema.
	/// </summary>
  public sealed class SchemaCompileException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public SchemaCompileException( string description )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.SchemaCompileException, description ) )
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public SchemaCompileException( string description, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.SchemaCompileException, description ), innerException )
    {
    }
		#endregion
	}
}
