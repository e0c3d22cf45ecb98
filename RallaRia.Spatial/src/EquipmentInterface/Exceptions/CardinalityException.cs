using System;
using System.Globalization;
using System.Security.Permissions;

namespace RallaRia.EquipmentInterface.Exceptions
{
	/// <summary>
	/// An CardinalityException object represents an excpetion due to
	/// an invalid or non-matching Cardinality. 
	/// </summary>
  public sealed class CardinalityException : System.ApplicationException
	{
		#region constructors

    /// <summary>
    /// Create a new exception from the two objects named in the message.
    /// </summary>
    /// <param name="object1">The first object named in the message.</param>
    /// <param name="object2">The second object named in the message.</param>
    public CardinalityException( object object1, object object2 )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.CardinalityException, object1, object2 ) )
    {
    }

    /// <summary>
    /// Create a new exception from the two objects named in the message and a reference to the underlying exception.
    /// </summary>
    /// <param name="object1">The first object named in the message.</param>
    /// <param name="object2">The second object named in the message.</param>
    /// <param name="innerException">The original exception.</param>
    public CardinalityException( object object1, object object2, Exception innerException )
      : base( string.Format( CultureInfo.CurrentCulture, Strings.CardinalityException, object1, object2 ), innerException )
    {
    }
		#endregion
	}
}
