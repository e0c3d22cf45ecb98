using System;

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
	public abstract class Constraint
  {
		/// <summary>
		/// Returns true if the constraint validated.
		/// otherwise it throws an Exception
		/// </summary>
    /// <param name="property">The value to validate the constraint against.</param>
		/// <returns>True if the property validates the constraint.</returns>
    public abstract bool Validate(object property);
  }
}
