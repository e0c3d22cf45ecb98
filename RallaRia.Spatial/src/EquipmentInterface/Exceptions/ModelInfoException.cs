using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An ModelInfoException object represents an excpetion due to
	/// an invalid or non-matching Model info. 
	/// </summary>
  public sealed class ModelInfoException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public ModelInfoException( string description )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.ModelInfoException, description ) )
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public ModelInfoException( string description, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.ModelInfoException, description ), innerException )
    {
    }
		#endregion
	}
}
