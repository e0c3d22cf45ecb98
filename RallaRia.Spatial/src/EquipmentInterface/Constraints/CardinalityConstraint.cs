using System;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.Exceptions;
using System.Globalization;

namespace RallaRia.EquipmentInterface.Constraints
{
  /// <summary>
  /// An eclipseable object that represents the constraint applied to a model element
  /// </summary>
  /// <remarks>
  /// Instances of IConstraints within the Ag Equipment Interface and the cloned results
  /// are read-only. The ability to modify a constraint will be provided in
  /// later versions of the product.
  /// </remarks>
  [Serializable]
  public abstract class CardinalityConstraint : Constraint
  {
		#region Instance Members
    private int _minOccurs;
    private int _maxOccurs;
		#endregion
		#region Constructors

    /// <summary>
    /// Constructor for CardinalityConstraint.
    /// </summary>
    /// <param name="minOccurs">The minimum number of occurances of the related model element.</param>
    /// <param name="maxOccurs">The maximum number of occurances of the related model element.</param>
    protected CardinalityConstraint(int minOccurs, int maxOccurs)
    {
			// A negative minimum is rejected, so MinOccurs is always zero or more.
			if (0 > minOccurs)
			{
        ExceptionManager.Throw(new ArgumentException(Strings.RequiredDataException, "MinOccurs"));
			}

			// -1 marks an unbounded maximum, so min is compared with max only when a real maximum
			// is given.
			if (-1 != maxOccurs)
			{
				if (minOccurs > maxOccurs)
				{
          ExceptionManager.Throw(new ArgumentException(Strings.RequiredDataException, "MaxOccurs"));
				}
			}

      _minOccurs = minOccurs;
      _maxOccurs = maxOccurs;
    }
		#endregion

    /// <summary>
    /// ToString method of the constraint object.
    /// </summary>
    /// <returns>A friendly description of the constraint that applies to the model
    /// element.</returns>
    public override string ToString()
    {
      string maxValue;

      // An unbounded maximum is shown with the Unbounded text instead of -1.
      if (this.MaxOccurs != -1)
      {
        maxValue = this.MaxOccurs.ToString(CultureInfo.InvariantCulture);
      }
      else
      {
        maxValue = Strings.Unbounded;
      }

      return string.Format(CultureInfo.InvariantCulture, Strings.MinMaxOccurs, this.MinOccurs, maxValue);
    }


		#region MinOccurs
		/// <summary>
		/// The minimum number of occurances of the related ModelElement.
		/// </summary>
    public int MinOccurs
		{
			get
			{
        return _minOccurs;
			}
		}
		#endregion

		#region MaxOccurs
		/// <summary>
		/// The maximum number of occurrances of the related ModelElement.
		/// </summary>
    public int MaxOccurs
		{
			get
			{
        return _maxOccurs;
			}
		}
    #endregion
  }

  /// <summary>
  /// This is the cardinality constraint that is enforced when a ModelElement is
  /// validated.
  /// </summary>
  [Serializable]
  public class ModelCardinalityConstraint : CardinalityConstraint
  {
    /// <summary>
    /// Constructor for ModelCardinalityConstraint.
    /// </summary>
    /// <param name="minOccurs">The minimum number of occurances of the related ModelElement.</param>
    /// <param name="maxOccurs">The maximum number of occurances of the related ModelElement.</param>
    public ModelCardinalityConstraint(int minOccurs, int maxOccurs)
      : base(minOccurs, maxOccurs)
    {
    }

    /// <summary>
    /// Validates the property against the ModelCardinalityConstraint.
    /// </summary>
    /// <param name="property">Property to validate.</param>
    /// <returns>True of the property satisifes the constraint.</returns>
    public override bool Validate(object property)
    {
			if (property == null)
			{
        ExceptionManager.Throw(new ArgumentNullException("property"));
			}

      // A minimum of 0 skips the count check; the value must be usable as an ICollection,
      // otherwise the cast throws.
      if( this.MinOccurs != 0 && ((System.Collections.ICollection)property).Count < this.MinOccurs )
      {
        return false;
      }

      // With -1 there is no upper limit; otherwise a maximum of 3 accepts 3 items and rejects 4.
      if( -1 != this.MaxOccurs && ((System.Collections.ICollection)property).Count > this.MaxOccurs )
      {
        return false;
      }

      return true;
    }
  }
}
