using System;

namespace RallaRia.UnitSystem
{
	/// <summary>
	/// Static helpers over INumber and IValueType. The private constructor keeps the class from
	/// being instantiated.
	/// </summary>
	public class NorvaZo
	{
		private NorvaZo()
		{
		}

		#region Math Functions
		/// <summary>
		/// Floor the number to the nearest Source Unit
		/// </summary>
		/// <param name="number">The number to floor - ex 15.83 meters</param>
		/// <returns>A number floored in the units of the original number</returns>
		public static INumber Floor(INumber number)
		{
			INumber retVal = null;
			if(number != null)
			{
				// The clone is returned even when the input is null-valued, so callers get a copy
				// they can change without touching the original.
				retVal = (INumber)number.Clone();
				if(!number.IsNull)
				{
					// A null target unit is given the source unit first, so the value is floored
					// in its own unit rather than converted to NaN.
					if(retVal.TargetUnitOfMeasure == null)
						retVal.TargetUnitOfMeasure = retVal.SourceUnitOfMeasure;
					// Flooring happens in the target unit and then becomes the new source. For
					// example, 15.83 m gives 15 m.
					retVal.SetSource(retVal.TargetUnitOfMeasure, Math.Floor(retVal.TargetValue));
				}
			}

			return retVal;
		}

		/// <summary>
		/// Return true if valueType is null, or if its value is null.
		/// </summary>
		/// <param name="valueType"></param>
		/// <returns></returns>
		public static bool IsNull(IValueType valueType)
		{
			return (valueType == null || valueType.IsNull);
		}

		/// <summary>
		/// Compare two numbers to see if the number1 is greater or equal to number2.
		/// </summary>
		/// <param name="number1">this parameter will be convert to number2 UOM standard</param>
		/// <param name="number2">Number used to compare to</param>
		/// <returns>Returns if Number 1 is greater than or equal to number 2.</returns>
		public static bool GreaterThanOrEqual(INumber number1, INumber number2)
		{
			// This has a side effect: both arguments keep number2's unit as their target after the
			// call. A null argument throws NullReferenceException.
			number1.TargetUnitOfMeasure = number2.SourceUnitOfMeasure;
			number2.TargetUnitOfMeasure = number2.SourceUnitOfMeasure;
			return (number1.TargetValue >= number2.TargetValue);
		}

		/// <summary>
		/// Compare two numbers to see if the number1 is less than or equal to number2
		/// </summary>
		/// <param name="number1">this parameter will be convert to number2 UOM standard</param>
		/// <param name="number2">Number used to compare to</param>
		/// <returns>Returns true if Number 1 is less than or equal to number 2.</returns>
		public static bool LessThanOrEqual(INumber number1, INumber number2)
		{
			number1.TargetUnitOfMeasure = number2.SourceUnitOfMeasure;
			number2.TargetUnitOfMeasure = number2.SourceUnitOfMeasure;
			return number1.TargetValue <= number2.TargetValue;
		}

		/// <summary>
		/// Subtract number2 from number 1
		/// </summary>
		/// <param name="number1">The minuend</param>
		/// <param name="number2">The subtrahend</param>
		/// <returns>A new number that represents number1 - number2</returns>
		public static INumber Subtract(INumber number1, INumber number2)
		{			
			// Cloning number1 first leaves both arguments' values in place. number2's target unit
			// is still set by SubtractInPlace.
			INumber retVal = (INumber)number1.Clone();
			retVal.SubtractInPlace(number2);
			return retVal;
		}

		/// <summary>
		/// Ceiling the number to the nearest Source Unit
		/// </summary>		
		/// <param name="number">The number to ceiling</param>
		/// <returns>A number raised to the next whole value in the units of the original number</returns>
		public static INumber Ceiling(INumber number)
		{
			INumber retVal = null;
			if(number != null)
			{
				retVal = (INumber)number.Clone();
				if(!number.IsNull)
				{
					if(retVal.TargetUnitOfMeasure == null)
						retVal.TargetUnitOfMeasure = retVal.SourceUnitOfMeasure;
					retVal.SetSource(retVal.TargetUnitOfMeasure, Math.Ceiling(retVal.TargetValue));
				}
			}

			return retVal;
		}

		/// <summary>
		/// Add number2 to number 1
		/// </summary>
		/// <param name="number1">The left number >augend< </param>
		/// <param name="number2">The right number. >addend<</param>
		/// <returns>A new number that represents number1 + number2</returns>
		public static INumber Add(INumber number1, INumber number2)
		{
			INumber retVal = (INumber)number1.Clone();
			retVal.AddInPlace(number2);
			return retVal;
		}
		#endregion

        /// <summary>
        ///  Compare two numbers for equality
        ///  
        ///  This method is a proxy for IValueType#IsEqual with handling for nullness in the parameters
        /// </summary>
        /// <param name="valueType1">First number or string to compare</param>
        /// <param name="valueType2">Second number or string to compare to</param>
        /// <returns></returns>
        public static bool IsEqual(IValueType valueType1, IValueType valueType2)
        {
            bool retVal = false;
            // This check also covers the case where both arguments are null, which makes them
            // equal. If only one is null, the result is false.
            if (object.ReferenceEquals(valueType1, valueType2))
            {
                retVal = true;
            }
            else if (valueType1 != null && valueType2 != null)
            {
                retVal = valueType1.IsEqual(valueType2);
            }
            return retVal;
        }

    }
}
