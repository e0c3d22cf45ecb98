using System;
using System.Globalization;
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
  public class LengthConstraint : Constraint
	{
		#region Members
    private long _length;
		#endregion
		#region Constructors
    /// <summary>
    /// Constructor for the LengthConstraint Class.
    /// </summary>
    /// <param name="length">A length in bytes over what the value must be less then.</param>
		public LengthConstraint( long length )
		{
			// Zero is allowed, so a LengthConstraint of 0 accepts only values whose text is empty.
			if( 0 > length )
			{
        ExceptionManager.Throw(new ArgumentException(Strings.RequiredDataException, "Length"));
			}

      _length = length;

		}
		#endregion

    /// <summary>
    /// Length property
    /// </summary>
    public long Length
    {
      get
      {
        return _length;
      }
    }

    /// <summary>
    /// Returns true if the constraint validated.
    /// otherwise it throws an Exception.
    /// </summary>
    /// <param name="property">The property value to validate the constraint against.</param>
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

			// The base constraint requires an exact match, so a length of 3 accepts "abc" and
			// rejects both "ab" and "abcd".
			if (property.ToString().Length != this.Length)
			{
				return false;
			}
			return true;
    }

    /// <summary>
    /// ToString procedure for the constraint object.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, Strings.LengthString, this.Length);
    }
  }


  /// <summary>
  /// An eclipseable object that represents the constraint applied to a model element
  /// </summary>
  /// <remarks>
  /// Instances of IConstraints within the Ag Equipment Interface and the cloned results
  /// are read-only. The ability to modify a constraint will be provided in
  /// later versions of the product.
  /// </remarks>
  [Serializable]
  public class MinLengthConstraint : LengthConstraint
  {
    /// <summary>
    /// Constructor for MinLengthConstraint
    /// </summary>
    /// <param name="minLength">Minimum character count for the data</param>
    public MinLengthConstraint(long minLength)
      : base(minLength)
    {
    }

    /// <summary>
    /// Returns true if the constraint validated.
    /// otherwise it throws an Exception.
    /// </summary>
    /// <param name="property">The property value to validate the constraint against.</param>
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

			// Equal length passes, so a minimum of 2 accepts "ab" and rejects "a".
			if (property.ToString().Length < this.Length)
			{
				return false;
			}
			return true;
    }

    /// <summary>
    /// ToString for the constraint
    /// </summary>
    /// <returns>A string representation of the constraint</returns>
    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, Strings.MinLength, this.Length);
    }
  
  }

  /// <summary>
  /// Limits the value's text to at most Length characters; Length itself is allowed.
  /// </summary>
  [Serializable]
  public class MaxLengthConstraint : LengthConstraint
  {
    /// <summary>
    /// Constructor for MaxLengthConstraint
    /// </summary>
    /// <param name="maxLength">The maximum number of characters for this model element.</param>
    public MaxLengthConstraint(long maxLength)
      : base(maxLength)
    {
    } 
    /// <summary>
    /// Returns true if the constraint validated.
    /// otherwise it throws an Exception.
    /// </summary>
    /// <param name="property">The property value to validate the constraint against.</param>
    /// <returns></returns>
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

      // A maximum of 5 accepts "hello" and rejects "hello!".
      if (property.ToString().Length > this.Length)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// ToString method for constraint
    /// </summary>
    /// <returns>A string representation of the constraint</returns>
    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, Strings.MaxLength, this.Length);
    }

  }

  /// <summary>
  /// Counts the digits on both sides of the first '.'; the left part is parsed as a number and the right part keeps its leading zeros.
  /// </summary>
  [Serializable]
  public class TotalDigitsConstraint : LengthConstraint
  {
    /// <summary>
    /// Constructor for TotalDigitsConstraint
    /// </summary>
    /// <param name="totalDigits">The maximum number of digits for this model element.</param>
    public TotalDigitsConstraint(long totalDigits)
      : base(totalDigits)
    {
    }

    /// <summary>
    /// Returns true if the constraint validated.
    /// otherwise it throws an Exception.
    /// </summary>
    /// <param name="property">The property value to validate the constraint against.</param>
    /// <returns></returns>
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

      // The value's text is split on '.', so any other decimal separator stays inside the left
      // part.
      string numString = property.ToString();
      string[] splitNumbers = numString.Split(new Char[] { '.' });
      decimal leftNumber = decimal.Parse(splitNumbers[0], NumberStyles.Integer);

      // Re-formatting the parsed left part drops leading zeros and keeps a minus sign, so "-012"
      // becomes "-12", three characters.
      string total = leftNumber.ToString(CultureInfo.InvariantCulture);
      if (splitNumbers.Length > 1)
      {
        int rightNumber = int.Parse(splitNumbers[1]);
        total += rightNumber.ToString(CultureInfo.InvariantCulture).PadLeft(splitNumbers[1].Trim().Length, '0');
      }
      // For example "12.5" becomes "125", three characters, so a limit of 3 passes and 2 fails.
      if (total.Length > this.Length)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// ToString method for constraint
    /// </summary>
    /// <returns>A string representation of the constraint</returns>
    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, Strings.TotalDigits, this.Length);
    }
  }

  /// <summary>
  /// Counts only the digits after the first '.', keeping that part's leading zeros.
  /// </summary>
  [Serializable]
  public class FractionDigitsConstraint : LengthConstraint
  {
    /// <summary>
    /// Constructor for FractionDigitConstraints
    /// </summary>
    /// <param name="totalDigits">The maximum number of fraction digits for this model element.</param>
    public FractionDigitsConstraint(long totalDigits)
      : base(totalDigits)
    {
    }

    /// <summary>
    /// Returns true if the constraint validated.
    /// otherwise it throws an Exception.
    /// </summary>
    /// <param name="property">The property value to validate the constraint against.</param>
    /// <returns></returns>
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

      string numString = property.ToString();
      string[] splitNumbers = numString.Split(new Char[] { '.' });
      // A value without a '.' has no fractional part and always passes.
      if (splitNumbers.Length < 2)
      {
        return true;
      }
      int rightNumber = int.Parse(splitNumbers[1]);

      string total = rightNumber.ToString(CultureInfo.InvariantCulture).PadLeft(splitNumbers[1].Trim().Length, '0');
      // For example "3.25" gives "25", two characters, so a limit of 2 passes and 1 fails.
      if (total.Length > this.Length)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// ToString method for constraint
    /// </summary>
    /// <returns>A string representation of the constraint</returns>
    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, Strings.FractionalDigits, this.Length);
    }
  }

}
