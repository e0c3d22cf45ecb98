using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An ImportException object represents an excpetion with the import class of the data model. 
	/// </summary>
  public sealed class ImportException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public ImportException( string description )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.ImportException, description ) )
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public ImportException( string description, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.ImportException, description ), innerException )
    {
    }
		#endregion
	}

  /// <summary>
  /// An ExportException object represents an excpetion with the export class of the data model. 
  /// </summary>
  public sealed class ExportException : System.ApplicationException
  {
    #region constructors

    /// <summary>
    /// Create a new exception with a description.
    /// </summary>
    /// <param name="description">A description of the exception.</param>
    public ExportException(string description)
      : base(string.Format(CultureInfo.CurrentCulture, Strings.ExportException, description))
    {
    }

    /// <summary>
    /// Create a new exception with a description and a reference to the underlying exception.
    /// </summary>
    /// <param name="description">A description of the exception</param>
    /// <param name="innerException">The original exception.</param>
    public ExportException(string description, Exception innerException)
      : base(string.Format(CultureInfo.CurrentCulture, Strings.ExportException, description), innerException)
    {
    }
    #endregion
  }

}
