using System;

namespace RallaRia.UnitSystem
{
	/// <summary>
	/// A number whose target unit is always its source unit. Changing the target converts the
	/// stored value in place.
	/// </summary>
	public class LWNumber : INumber
	{
		#region Constructors
		/// <summary>
        ///  
        ///  The constructors are never called directly by the client but instead via calls
        ///  to the BaseUnitOfMeasure.CreateNumber( . . . ) methods.
        ///  
		/// </summary>
		/// <param name="sourceValue"></param>
		/// <param name="sourceUnitOfMeasure"></param>
		public LWNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure)
		{
			_sourceValue = sourceValue;
			_sourceUnitOfMeasure = sourceUnitOfMeasure;
		}

		/// <summary>
        /// 
        ///  The constructors are never called directly by the client but instead via calls
        ///  to the BaseUnitOfMeasure.CreateNumber( . . . ) methods.
        ///  
        ///  LWNumber is null.
        ///  
		/// </summary>
		public LWNumber()
		{
			// A null source unit is what marks this number as null. The value 0 is just a filler.
			_sourceValue = 0;
			_sourceUnitOfMeasure = null;
		}

        /// <summary>
        /// 
        ///  The constructors are never called directly by the client but instead via calls
        ///  to the BaseUnitOfMeasure.CreateNumber( . . . ) methods.
        ///  
        /// </summary>
		/// <param name="sourceValue"></param>
		/// <param name="sourceUnitOfMeasure"></param>
		/// <param name="targetUnitOfMeasure"></param>
		public LWNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure)
		{
			// The target unit argument is ignored, so the number stays in the source unit.
			_sourceValue = sourceValue;
			_sourceUnitOfMeasure = sourceUnitOfMeasure;
		}

        /// <summary>
        /// 
        ///  The constructors are never called directly by the client but instead via calls
        ///  to the BaseUnitOfMeasure.CreateNumber( . . . ) methods.
        ///  
        /// </summary>
		/// <param name="number"></param>
		public LWNumber(INumber number)
		{
			// A null input copies as a null number with value 0, not as NaN.
			if(number.IsNull == false)
			{
				_sourceValue = number.SourceValue;
				_sourceUnitOfMeasure = number.SourceUnitOfMeasure;
			}
			else
			{
				_sourceValue = 0;
				_sourceUnitOfMeasure = null;
			}
		}
		#endregion

		#region Set Methods
		/// <summary>
		/// Set the source unit of Measure and the Value.
		/// The source value is simply assigned.
		/// 
		/// If the uoms passed in are null, then the number
		/// will be null, and the result value NaN
		/// </summary>
		/// <param name="sourceUnitOfMeasure"></param>
		/// <param name="sourceValue"></param>
		public void SetSource(UnitOfMeasure sourceUnitOfMeasure, System.Double sourceValue)
		{
			_sourceValue = sourceValue;
			_sourceUnitOfMeasure = sourceUnitOfMeasure;
		}

		/// <summary>
        /// 
        /// The source value is converted to the passed in target UOM.
        /// 
        /// If the unitOfMeasureSystem or targetUnitOfMeasure are null,
        /// or if the source uom is null, then a NaN is returned.
        /// 
		/// </summary>
		/// <param name="unitOfMeasureSystem"></param>
		/// <param name="targetUnitOfMeasure"></param>
		public void SetTarget(UnitOfMeasureSystem unitOfMeasureSystem, UnitOfMeasure targetUnitOfMeasure)
		{
			// The unitOfMeasureSystem argument is not used. For a null number the value becomes
			// NaN and the unit stays null.
			if (_sourceUnitOfMeasure != null)
			{
				_sourceValue = _sourceUnitOfMeasure.ConvertTo(targetUnitOfMeasure, _sourceValue);
				_sourceUnitOfMeasure = targetUnitOfMeasure;
			}
			else
			{
				_sourceValue = Double.NaN;
			}
		}

		public Double SourceValue
		{
			get{return _sourceValue;}
		}

        /// <summary>
        /// 
        /// In LWNumber the source and strating source value are equivalent, so
        /// we simply return the source value.
        /// 
        /// </summary>
		public Double TargetValue
		{
			get
			{
				return _sourceValue;
			}
		}

		/// <summary>
        /// 
        /// This is the same as SourceUnitOfMeasure; equivalent to the
        /// target uom on value setter method invocation on the INumber interface.
        /// 
        /// On the setting the sourceValue is not changed, but the _sourceUnitOfMeasure
        /// is.
        /// 
		/// </summary>
		public UnitOfMeasure TargetUnitOfMeasure
		{
			get
			{
				return _sourceUnitOfMeasure;
			}
			set
			{
				// Setting the target unit converts the value and then replaces the unit. For
				// example, 1 km set to m becomes 1000 m. A null number keeps a null unit but its
				// value becomes NaN.
				if (_sourceUnitOfMeasure != null)
				{
					_sourceValue = _sourceUnitOfMeasure.ConvertTo(value, _sourceValue);
					_sourceUnitOfMeasure = value;
				}
				else
				{
					_sourceValue = Double.NaN;
				}
			}
		}

		public UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				return _sourceUnitOfMeasure;
			}
		}
		#endregion

		#region Data Retrieval Methods
		/// <summary>
        /// 
		/// Get the value in the target unit of measure.
        /// 
        /// This method allows the IndexerProperty with IUnitOfMeasure as the property index.
		/// </summary>
		public double this [UnitOfMeasure unitOfMeasure]
		{
			get
			{
				if (_sourceUnitOfMeasure != null)
				{
					return _sourceUnitOfMeasure.ConvertTo(unitOfMeasure, _sourceValue);
				}
				else
				{
					return Double.NaN;
				}
			}
		}

        /// <summary>
        /// Add the number passed in to LWNumber.  Modifies LWNumber.
        /// 
        /// The behavior of this method changes based on the
        /// type of object implementing the INumber interface.
        /// 
        /// ConstantNumber: Not Applicable
        /// ArrayNumber: Depends on the Array.  If each element sizes
        /// are not equal, element addition is not set and LWNumber
        /// as a whole is not maked as equal
        /// 
        /// LWNumber: According to the uom of the target, the source and starting value
        /// are set to the equivalent of the added target value in the target uom.
        /// Thus, the source value, the uom on which the source value is based,
        /// and the starting (or target) value and uom on which the
        /// addition, etc. are done are the same.
        /// 
        /// SlaveNumber: After the pass on of the change request, this object is marked
		/// as a slave: that is, it will mirror the behavior of any Master.  In this regard,
		/// it will have the same source uom as the target uom this number no longer has
		/// a unique value.
        /// 
        /// </summary>
        /// <param name="number"></param>
		public void AddInPlace(INumber number)
		{
			// the target uom and the source uom are the same for LWNumber
			// so, we must add the target value after the conversion and
			// make them equivalent.
			if(number == null)
				throw new ArgumentNullException("number");
			// This check runs before the target change so that a null operand is never converted.
			if (IsNull || number.IsNull)
				throw new System.ArgumentException(Strings.CantAddNulls);

			// The operand is converted in place to this number's unit. As a side effect the
			// caller's object keeps that unit as its target.
			number.TargetUnitOfMeasure = SourceUnitOfMeasure;
			SetSource(SourceUnitOfMeasure, SourceValue + number.TargetValue);
		}

        /// <summary>
        /// Add the number passed in to LWNumber.  Modifies LWNumber.
        /// 
        /// The behavior of this method changes based on the
        /// type of object implementing the INumber interface.
        /// 
        /// ConstantNumber: Not Applicable
        /// ArrayNumber: Depends on the Array.  If each element sizes
        /// are not equal, element addition is not set and LWNumber
        /// as a whole is not maked as equal
        /// 
        /// LWNumber: According to the uom of the target, the source and starting value
        /// are set to the equivalent of the added target value in the target uom.
        /// Thus, the source value, the uom on which the source value is based,
        /// and the starting (or target) value and uom on which the
        /// addition, etc. are done are the same.
        /// 
        /// SlaveNumber: After the pass on of the change request, this object is marked
		/// as a slave: that is, it will mirror the behavior of any Master.  In this regard,
		/// it will have the same source uom as the target uom this number no longer has
		/// a unique value.
        /// 
        /// </summary>
        /// <param name="number"></param>
		public void AddInPlace(double number)
		{
			if (IsNull)
				throw new System.ArgumentException(Strings.CantAddNulls);

			// Target and source unit are the same here, so the conversion is from a unit to itself
			// and the double is taken to be in this number's unit.
			this.SetSource(this.SourceUnitOfMeasure, this.SourceValue + this.TargetUnitOfMeasure.ConvertTo(this.SourceUnitOfMeasure, number));
		}

        /// <summary>
        /// Subtract the number passed in from LWNumber.  Modifies LWNumber.
        /// 
        /// The behavior of this method changes based on the
        /// type of object implementing the INumber interface.
        /// 
        /// ConstantNumber: Not Applicable
        /// ArrayNumber: Depends on the Array.  If each element sizes
        /// are not equal, element subtraction is not set and LWNumber
        /// as a whole is not maked as equal
        /// 
        /// LWNumber: According to the uom of the target, the source and starting value
        /// are set to the equivalent of the added target value in the target uom.
        /// Thus, the source value, the uom on which the source value is based,
        /// and the starting (or target) value and uom on which the
        /// addition, etc. are done are the same.
        /// 
        /// SlaveNumber: After the pass on of the change request, this object is marked
		/// as a slave: that is, it will mirror the behavior of any Master.  In this regard,
		/// it will have the same source uom as the target uom.  As such, this number no longer has
		/// a unique value.
        /// 
        /// </summary>
        /// <param name="number"></param>
		public void SubtractInPlace(INumber number)
		{
			// because the target uom and the source uom are the same in LWNumber
			// we must subtract the target value after the conversion - the subtraction
			// of course will make the source and 'target' values the same
			// i.e. they are 'equivalent'			
			if(number == null)
				throw new ArgumentNullException("number");
			if (this.IsNull || number.IsNull)
				throw new System.ArgumentException(Strings.CantSubtractnulls);

			// This changes the argument's unit to this number's unit as a side effect.
			number.TargetUnitOfMeasure= SourceUnitOfMeasure;
			SetSource(SourceUnitOfMeasure, SourceValue - number.TargetValue);
		}

		/// <summary>
        /// Subtract the number passed in from LWNumber.  Modifies LWNumber.
        /// 
        /// The behavior of this method changes based on the
        /// type of object implementing the INumber interface.
        /// 
        /// ConstantNumber: Not Applicable
        /// ArrayNumber: Depends on the Array.  If each element sizes
        /// are not equal, element subtraction is not set and LWNumber
        /// as a whole is not maked as equal
        /// 
        /// LWNumber: According to the uom of the target, the source and starting value
        /// are set to the equivalent of the added target value in the target uom.
        /// Thus, the source value, the uom on which the source value is based,
        /// and the starting (or target) value and uom on which the
        /// addition, etc. are done are the same.
        /// 
        /// SlaveNumber: After the pass on of the change request, this object is marked
		/// as a slave: that is, it will mirror the behavior of any Master.  In this regard,
		/// it will have the same source uom as the target uom.  As such, this number no longer has
		/// a unique value.
        /// 
        /// </summary>
        /// <param name="number"></param>
		public void SubtractInPlace(double number)
		{
			if (this.IsNull )
				throw new System.ArgumentException(Strings.CantSubtractnulls);

			this.SetSource(this.SourceUnitOfMeasure, this.SourceValue - this.TargetUnitOfMeasure.ConvertTo(this.SourceUnitOfMeasure, number));
		}

		/// <summary>
		/// Gets the value for the target unit of measure
		/// </summary>
		public double GetValue(UnitOfMeasure unitOfMeasure)
		{
			if (_sourceUnitOfMeasure != null)
			{
				return _sourceUnitOfMeasure.ConvertTo(unitOfMeasure, _sourceValue);
			}
			else
			{
				return Double.NaN;
			}
		}

		/// <summary>
		/// Subtracts the passed in number from LWNumber.
		/// </summary>
		/// <param name="number"></param>
		public INumber Subtract(INumber number)
		{
			if (number == null)
				throw new ArgumentNullException("number");
			// Null operands give null rather than throwing, unlike SubtractInPlace.
			if (!IsNull && !number.IsNull)
			{
				number.TargetUnitOfMeasure = SourceUnitOfMeasure;
				return new LWNumber(SourceValue - number.TargetValue, SourceUnitOfMeasure);
			}
			return null;
		}

		/// <summary>
		/// Adds the passed in number from LWNumber.
		/// </summary>
		/// <param name="number"></param>
		public INumber Add(INumber number)
		{
			if (number == null)
				throw new ArgumentNullException("number");
			if (!IsNull && !number.IsNull)
			{
				number.TargetUnitOfMeasure = SourceUnitOfMeasure;
				return new LWNumber(SourceValue + number.TargetValue, SourceUnitOfMeasure);
			}
			return null;
		}
		#endregion
        #region IValueType Members

		/// <summary>
		/// Get a string of number.
		/// </summary>
		/// <param name="appendUnitsLabel">True to include unit label, false otherwise</param>
		/// <param name="padSpaces">True to pad spaces for output, false otherwise.</param>
		/// <returns>the string</returns>
		public string ToString(bool appendUnitsLabel, bool padSpaces)
		{			
			// A null number prints as an empty string, with no label and no value.
			if(IsNull == false)
			{
				if(appendUnitsLabel == false)
				{
					return string.Format("{0}", _sourceValue);
				}
				else
				{
					return string.Format("{0} {1}", _sourceValue, _sourceUnitOfMeasure.Label);
				}
			}
			
			return string.Empty;
		}

		/// <summary>
		/// get the string of number
		/// </summary>
		/// <returns>the string</returns>
		public override string ToString()
		{
			string retValue = string.Empty;
			if(IsNull == false)
			{
				retValue = string.Format("{0} {1}", _sourceValue, _sourceUnitOfMeasure.Label);
			}
			return retValue;
		}

		/// <summary>
        /// 
        /// Return true if _sourceUnitOfMeasure is null
        /// 
		/// </summary>
		public bool IsNull
		{
			get
			{
				return (null == _sourceUnitOfMeasure);
			}
		}

		/// <summary>
		/// Set the source uom to null
		/// </summary>
		public void SetNull()
		{
			// Only the unit is cleared, so the old value stays until SetSource runs.
			_sourceUnitOfMeasure = null;
		}

		/// <summary>
		/// Is this number equal to the value.  Compare the values in their
		/// source units of measure.
		/// 
		/// IMPORTANT:  FALSE IS RETURNED IF THERE ARE DIFFERENT UNIT TYPES.
		/// FOR GENERALIZED NUMBERS THIS IS VALID.
		/// </summary>
		/// <param name="value">The value to test equality</param>
		/// <returns>True if equal, false otherwise</returns>
		public bool IsEqual(IValueType value)
		{
			bool retValue = false;
			if(value is INumber)
			{
				INumber number = (INumber)value;
				// When both are non-null the other number is converted into this unit, which
				// changes the argument. A null on either side is not converted.
				if(!this.IsNull && !value.IsNull)
					number.TargetUnitOfMeasure = this.SourceUnitOfMeasure;
				if(this.IsNull && value.IsNull)
				{
					retValue = true;
				}
				else if ((!this.IsNull && !value.IsNull) &&
						 BaseNumber.ToleranceEquality(number.TargetValue, this.SourceValue))
				{
					retValue = true;
				}
			}

			return retValue;
		}

		#endregion

		#region ICloneable Members

		public object  Clone()
		{
			return new LWNumber(this._sourceValue, this._sourceUnitOfMeasure);
		}
		#endregion

		#region Overrides
		public override System.Boolean Equals(System.Object obj)
		{
			if (Object.ReferenceEquals(null, obj))
				return false;
			if (Object.ReferenceEquals(this, obj))
				return true;
			// Only an exact LWNumber is compared, so subclasses and other INumber types are never
			// equal.
			if (obj.GetType() != typeof(LWNumber))
				return false;
			
			if(obj is INumber)
			{
				INumber number = (INumber)obj;
				if(!this.IsNull && !number.IsNull)
					number.TargetUnitOfMeasure = this.SourceUnitOfMeasure;
				if(this.IsNull && number.IsNull)
				{
					return true;
				}
				return (!this.IsNull && !number.IsNull &&
						BaseNumber.ToleranceEquality(number.TargetValue, this.SourceValue));
			}
			return false;
		}

		public override System.Int32 GetHashCode()
		{
			unchecked
			{
				// This hash uses the exact value, while Equals uses a tolerance. Two numbers that
				// are equal within the tolerance can therefore hash differently.
				return (_sourceUnitOfMeasure != null ? _sourceUnitOfMeasure.GetHashCode() : 0) * 397 ^ _sourceValue.GetHashCode();
			}
		}
		#endregion

		#region Member Variables
		private UnitOfMeasure _sourceUnitOfMeasure;
		private double _sourceValue;
		#endregion

	}
}
