using System;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.Exceptions;

namespace RallaRia.EquipmentInterface.Constraints
{
	/// <summary>
	/// An eclipseable object that represents the constraint applied to a model element, i.e. 
	/// Required, Min, Max, etc.
	/// </summary>
	/// <remarks>
	/// Instances of IConstraints within the Ag Equipment Interface and the cloned results
	/// are read-only. The ability to modify a constraint will be provided in
	/// later versions of the product.
	/// </remarks>
	[Serializable]
  public class EnumerationConstraint : Constraint
	{
		#region Members
    private Type _enumerationType;
		#endregion

		#region Instance Methods /Constructors

    /// <summary>
    /// Create a Enumeration constraint from an enumeration data type.
    /// </summary>
    /// <param name="enumerationType">The .NET enumeration type</param>
    public EnumerationConstraint(Type enumerationType)
    {
			// Only null is rejected; the type itself is not checked to be an enum until Validate
			// calls Enum.IsDefined.
			if (enumerationType == null)
			{
        ExceptionManager.Throw(new ArgumentNullException("enumerationType"));
			}


			_enumerationType = enumerationType;

    }
		#endregion

		#region Instance Methods
    /// <summary>
    /// Returns true if the constraint validated.
    /// otherwise it throuws an Exception
    /// </summary>
    /// <param name="property">The value to validate the constraint against.</param>
		/// <returns>True if the property satisifies the constraint.</returns>
    public override bool Validate(object property)
    {
			if (property == null)
			{
        ExceptionManager.Throw(new ArgumentNullException("property"));
			}

			if (property == null)
			{
				return true;
			}

      // Enum.IsDefined accepts a member name string or a value of the enum or its underlying type;
      // other types make it throw.
      return Enum.IsDefined(_enumerationType, property);
    }
		#endregion

		

		
	}
}
