using System;
using System.Globalization;

using RallaRia.UnitSystem;

namespace RallaRia.RepresentationSystem
{
	/// <summary>
	/// Specifies the preference for a specific unit of measure
	/// </summary>
	public class UnitOfMeasurePreference
	{
		/// <summary>
		/// Sentinel meaning no explicit digit count was set; while a field holds it, the getters
		/// derive a value from the owning variable representation.
		/// </summary>
		private const short _unInitialized = -1;
		private RallaRia.UnitSystem.UnitOfMeasure _unitOfMeasure;
		private short _fractionalDigits = _unInitialized;
		private short _decimalDigits= _unInitialized;
		private VariableRepresentation _variableRepresentation;
		private RallaRia.UnitSystem.UnitOfMeasureSystem _unitOfMeasureSystem;
		private double _minValue, _maxValue;
		private bool _minMaxSet = false;

		/// <summary>
		/// Creates an instance of a UnitOfMeasurePreferene 
		/// </summary>
		/// <param name="variableRepresentation">The VariableRepresentation owning this preference.</param>
		/// <param name="unitOfMeasure">The UnitOfMeasure this preference applies to.</param>
		/// <param name="unitOfMeasureSystem">The UnitOfMeasureSystem this instance is a preference for.</param>
		public UnitOfMeasurePreference(VariableRepresentation variableRepresentation, 
			RallaRia.UnitSystem.UnitOfMeasure unitOfMeasure,
			RallaRia.UnitSystem.UnitOfMeasureSystem unitOfMeasureSystem)
		{
			// This check runs before the null check on variableRepresentation, so if both are
			// null, dereferencing DomainID throws NullReferenceException instead of
			// ArgumentNullException.
			if(unitOfMeasure == null)
			{
				throw new System.ArgumentNullException("unitOfMeasure", variableRepresentation.DomainID);
			}

			if(variableRepresentation == null)
			{
				throw new System.ArgumentNullException("variableRepresentation");
			}

			if(unitOfMeasureSystem == null)
			{
				throw new System.ArgumentNullException("unitOfMeasureSystem");
			}

			// A preference is only valid for a measurement system the unit itself belongs to.
			if(!unitOfMeasure.UnitOfMeasureSystems.Contains(unitOfMeasureSystem))
			{
				throw new ArgumentException(string.Format(RepresentationSystem.Strings.InvalidArgument,
					string.Format(RepresentationSystem.Strings.AndParameters, unitOfMeasure, unitOfMeasureSystem)));

			}
			_unitOfMeasure = unitOfMeasure;
			_variableRepresentation = variableRepresentation;
			_unitOfMeasureSystem = unitOfMeasureSystem;

		}

		/// <summary>
		/// Gets the minimum value for this unit of measure.
		/// </summary>
		public double MinValue
		{
			get
			{
				return _minValue;
			}
		}

		/// <summary>
		/// Gets the maximum value for this unit of measure.
		/// </summary>
		public double MaxValue
		{
			get
			{
				return _maxValue;
			}
		}

		/// <summary>
		/// Gets a value indicating whether min/max is set for this unit of measure.
		/// </summary>
		public bool IsMinMaxSet
		{
			get
			{
				return _minMaxSet;
			}
		}

		/// <summary>
		/// Get/Set the number of fractional digits
		/// </summary>
		public short FractionalDigits
		{
			get
			{
				if(_fractionalDigits != _unInitialized)
				{
					return _fractionalDigits;
				}
				// Derives fractional digits from the source unit's decimal digits, shifted by the
				// order of magnitude of the conversion factor. Example: source has 2 decimals and
				// 1 source unit is 1000 target units, so Log10 gives 3 and the result is 2 - 3 =
				// -1, clamped to 0.
				short integerDigits, decimalDigits;	//integerDigits, decimalDigits
				UnitOfMeasure sourceUnitOfMeasure;
				_variableRepresentation.GetUnitOfMeasureSpec(out sourceUnitOfMeasure, out integerDigits, out decimalDigits);
				// With no source unit, the sentinel -1 is returned unchanged, so callers may see
				// -1.
				if(sourceUnitOfMeasure == null) return _fractionalDigits;
				double conversion = sourceUnitOfMeasure.ConvertTo(_unitOfMeasure, 1);
				// Rounding the logarithm means only whole powers of ten shift the count; a factor
				// of 2.54 has Log10 of about 0.40, which rounds to 0 and leaves the count
				// unchanged.
				short ret = (short)(decimalDigits - (short)Math.Round(Math.Log10(conversion)));
				short zeroValue = (short)0;
				return (ret >= zeroValue) ? ret : zeroValue;
			}
			set
			{
				_fractionalDigits = value;
				RepresentationManager.Changed = true; //Tell the RM that this has been changed 
			}
		}
		/// <summary>
		/// Gets or sets the number of integer digits.
		/// </summary>
		public short DecimalDigits
		{
			get
			{
				if(_decimalDigits != _unInitialized)
				{
					return _decimalDigits;
				}
				// Mirror of FractionalDigits: integer digits grow by the order of magnitude of the
				// conversion. Example: source has 4 integer digits and a factor of 1000 gives 4 +
				// 3 = 7.
				short integerDigits, decimalDigits;
				UnitOfMeasure sourceUnitOfMeasure;
				_variableRepresentation.GetUnitOfMeasureSpec(out sourceUnitOfMeasure, out integerDigits, out decimalDigits);
				// With no source unit, the sentinel -1 is returned unchanged.
				if(sourceUnitOfMeasure == null) return _decimalDigits;
				double conversion = sourceUnitOfMeasure.ConvertTo(_unitOfMeasure, 1);
				short ret = (short)(integerDigits + (short)Math.Round(Math.Log10(conversion)));
				short zeroValue = (short)0;
				return (ret >= zeroValue) ? ret : zeroValue;
			}
			set
			{
				_decimalDigits = value;
				RepresentationManager.Changed = true; //Tell the RM that this has been changed 
			}
		}
		/// <summary>
		/// Gets a value indicating whether this preference uses a thousand seperator (such as , in the decimal mark .)
		/// </summary>
		public bool ThousandSeparator
		{
			get
			{
				return this.VariableRepresentation.ThousandSeparator;
			}
		}

		/// <summary>
		/// Gets the variable representation owning this instance.
		/// </summary>
		public VariableRepresentation VariableRepresentation
		{
			get
			{
				return _variableRepresentation;
			}
		}
		/// <summary>
		/// Gets the unit of measure this instance is for.
		/// </summary>
		public RallaRia.UnitSystem.UnitOfMeasure UnitOfMeasure
		{
			get
			{
				return _unitOfMeasure;
			}
		}

		/// <summary>Gets the unit of measure system this instance is a preference for.</summary>
		public RallaRia.UnitSystem.UnitOfMeasureSystem UnitOfMeasureSystem
		{
			get
			{
				return _unitOfMeasureSystem;
			}
		}

		/// <summary>
		/// Preferences match on the DomainIDs of the unit and of the unit system, compared
		/// case-sensitively under the invariant culture.
		/// </summary>
		public bool Equals(UnitOfMeasurePreference preference)
		{
			return (String.Compare(this.UnitOfMeasure.DomainID, preference.UnitOfMeasure.DomainID, false, CultureInfo.InvariantCulture) == 0)
				&& (0 == String.Compare(this.UnitOfMeasureSystem.DomainID, preference.UnitOfMeasureSystem.DomainID, false, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Sets the minimum and maximum range for this variable units the default
		/// range (0,0) is used.
		/// </summary>
		/// <param name="minValue">The minimum value.</param>
		/// <param name="maxValue">The maximum value.</param>
		public void SetMinMaxRange(double minValue, double maxValue)
		{
			_minValue = minValue;
			_maxValue = maxValue;
			_minMaxSet = true;
			RepresentationManager.Changed = true; //Tell the RM that this has been changed 
		}
		/// <summary>
		/// Removes the min/max range and returns to the default range (0,0)
		/// </summary>
		public void RemoveMinMaxRange()
		{
			_minValue = 0.0;
			_maxValue = 0.0;
			_minMaxSet = false;
			RepresentationManager.Changed = true; //Tell the RM that this has been changed 
		}
		/// <summary>
		/// Gets the min/max range for this representation for for the specified unit of measure.
		/// </summary>
		/// <param name="minValue">Out: the minimum value.</param>
		/// <param name="maxValue">Out: the maximum value.</param>
		/// <returns>True if the min/max range was explicity set in this UnitOfMeasurePreference, false if the default range (0,0) is returned</returns>
		public bool GetMinMaxRange(out double minValue, out double maxValue)
		{
			return GetMinMaxRange(out minValue, out maxValue, false);
		}
		/// <summary>
		/// Gets the min/max range for this representation for for the specified unit of measure.
		/// </summary>
		/// <param name="minValue">Out: the minimum value.</param>
		/// <param name="maxValue">Out: the maximum value.</param>
		/// <param name="round">When true the values returned will be rounded to the nearest decimal selected in the UI</param>
		/// <returns>True if the min/max range was explicity set in this UnitOfMeasurePreference, false otherwise</returns>
		public bool GetMinMaxRange(out double minValue, out double maxValue, bool round)
		{
			// An explicit range on this preference takes precedence over the range of the variable
			// representation.
			if(_minMaxSet)
			{
				GetMinMaxValue(out minValue, out maxValue, round);
				return _minMaxSet;
			}

			double var_min, var_max;
			// The variable representation's range is stored in its source unit and converted here
			// into this preference's unit. This path ignores round.
			if(_variableRepresentation.GetMinMaxRange(out var_min, out var_max))
			{
				UnitOfMeasure sourceUnitOfMeasure;
				short integerDigits, decimalDigits;

				_variableRepresentation.GetUnitOfMeasureSpec(out sourceUnitOfMeasure, out integerDigits, out decimalDigits);

				BaseNumber minNumber = new BaseNumber(var_min, sourceUnitOfMeasure);
				minNumber.TargetUnitOfMeasure = this.UnitOfMeasure;
				minValue = minNumber.TargetValue;
				BaseNumber maxNumber = new BaseNumber(var_max, sourceUnitOfMeasure);
				maxNumber.TargetUnitOfMeasure = this.UnitOfMeasure;
				maxValue = maxNumber.TargetValue;
				return true;
			}

			// Neither range is set, so the stored fields are returned; by default they are (0,0).
			GetMinMaxValue(out minValue, out maxValue, round);
			return false;
		}

		private void GetMinMaxValue(out double minValue, out double maxValue, bool round)
		{
			if(round && this.FractionalDigits >= 0)
			{
				// Rounding uses FractionalDigits, which may be derived. If it returns the sentinel
				// -1, the values are returned unrounded.
				minValue = Math.Round(_minValue, this.FractionalDigits);
				maxValue = Math.Round(_maxValue, this.FractionalDigits);
			}
			else
			{
				minValue = _minValue;
				maxValue = _maxValue;
			}
		}


	}//UnitOfMeasurePreference

}//RallaRia.RepresentationSystem
