using System;
using System.Globalization;
using System.Collections;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Resources;

namespace RallaRia.UnitSystem
{
  /// <summary>
  /// A quantity held as a value in a source unit, with an optional target unit whose converted
  /// value is kept in step on every change of value, source unit or target unit. A separate flag
  /// marks a logically null number.
  /// </summary>
  [Serializable]
  [XmlRoot(Namespace="", IsNullable=false)]
  public class BaseNumber : INumber
  {
    #region Private data members

    double _value;

    /// <summary>
    /// Never null once the number is non-null: every constructor and SetSource that sets it rejects
    /// null. The parameterless constructor leaves it null together with the null flag.
    /// </summary>
    UnitOfMeasure _sourceUnitOfMeasure;

    /// <summary>
    /// May be null. When null, _targetValue mirrors _value and TargetValue throws.
    /// </summary>
    UnitOfMeasure _targetUnitOfMeasure;

    // used when presenting target and source different unit
    double _targetValue;

    /// <summary>
    /// While true, SourceValue and TargetValue read as 0 whatever the stored fields hold.
    /// </summary>
    bool _isBaseNumberNull;

    /// <summary>
    /// Absolute tolerance used by ToleranceEquality. It does not scale with magnitude, so very
    /// large values compare almost exactly and very small ones compare loosely.
    /// </summary>
    static double _epsilon = 0.0000000001d;
    #endregion


    #region Public Constructors and destructors
    /// <summary>
    /// Create a new BaseNumber, by providing the numeric value, and the unit of measure.
    /// </summary>
    /// <param name="sourceValue"></param>
    /// <param name="sourceUnitOfMeasure"></param>
    public BaseNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure)
    {
      // The source unit is required because every later conversion starts from it.
      if(null == sourceUnitOfMeasure)
        throw new System.ArgumentNullException("sourceUnitOfMeasure");
      this._value = sourceValue;
      this._sourceUnitOfMeasure = sourceUnitOfMeasure;
      // With no target unit the target value mirrors the source value, so formatting can fall back
      // on it.
      this._targetValue = this._value;
    }

    /// <summary>
    /// Create a new BaseNumber, by providing the numeric value, and the unit of measure
    /// </summary>
    /// <param name="sourceValue">The double value</param>
    /// <param name="sourceUnitOfMeasure">Source unit of measure</param>
    /// <param name="targetUnitOfMeasure">Target unit of measure</param>
    public BaseNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure)
    {
      if(null == sourceUnitOfMeasure)
        throw new System.ArgumentNullException("sourceUnitOfMeasure");
      this._value = sourceValue;
      this._sourceUnitOfMeasure = sourceUnitOfMeasure;
      // The target setter converts from _sourceUnitOfMeasure using _value, so both must be
      // assigned before it runs or the conversion reads unset fields.
      this._targetValue = this._value;
      // NOTE: This should NOT be moved ABOVE the two lines above!
      this.TargetUnitOfMeasure = targetUnitOfMeasure;
    }
        
    /// <summary>
    /// Creates a default BaseNumber logically equivalent to NULL. may be set to instance valid via SetValue(double, UnitOfMeasure)
    /// </summary>
    public BaseNumber()
    {
      this._isBaseNumberNull = true;
    }

    /// <summary>
    /// Create a BaseNumber from any other implementation of INumber.
    /// </summary>
    /// <param name="number"></param>
    public BaseNumber(INumber number)
    {
      // A null input yields a null copy without reading its value or units.
      if(number.IsNull)
        this._isBaseNumberNull = true;
      else 
      {
        this._value = number.SourceValue; 
        this._sourceUnitOfMeasure = number.SourceUnitOfMeasure; 
        // Assigned last because the setter converts _value from the source unit just copied.
        this.TargetUnitOfMeasure = number.TargetUnitOfMeasure;
      }
    }
    #endregion

    #region Public properties
    /// <summary>
    /// Returns true if this is NULL.
    /// </summary>
    public bool IsNull
    {
      get
      {
        return this._isBaseNumberNull;
      }
    }
    
    /// <summary>
    /// Set this to null.
    /// </summary>
    public void SetNull()
    {
      // The stored values are zeroed, but both units are kept, so a later SetSource or SourceValue
      // set revives the number with its old units.
      this._isBaseNumberNull = true;
      this._value = 0;
      this._targetValue = 0;
    }
    #endregion

    #region IValue property
    /// <summary>
    /// Compare this object with another
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public bool IsEqual(IValueType value)
    {
      // Side effect: when both are non-null the other number's target unit is overwritten with
      // this source unit so its TargetValue is in comparable units. Two nulls compare equal, and
      // a null never equals a non-null.
      if(value is INumber)
      {
        INumber number = (INumber)value;
        if(!this.IsNull && !value.IsNull)
          number.TargetUnitOfMeasure = this.SourceUnitOfMeasure;
        return (this.IsNull && value.IsNull) || 
          (!this.IsNull && !value.IsNull && BaseNumber.ToleranceEquality(number.TargetValue, this.SourceValue));
      }
      else
        return false; // Can't compare
    }   

    #endregion
    #region INumber properties
    /// <summary>
    /// Get the source double value
    /// </summary>
    public double SourceValue
    {
      get
      {
        if(this._isBaseNumberNull)
          return 0;
        else
          return this._value;
      }
      // Setting a value also clears the null flag and refreshes the target value. It throws if a
      // target unit is set but the source unit was never set.
      set
      {
        this._value = value;
        this._isBaseNumberNull = false;
        if(null == this._targetUnitOfMeasure)
          this._targetValue = this._value;
        else
          this._targetValue = this._sourceUnitOfMeasure.ConvertTo(this._targetUnitOfMeasure, this._value);
      }
    }

    /// <summary>
    /// Get the target double value
    /// </summary>
    public double TargetValue 
    {
      get
      {
        // Checked before the null flag, so a null number with no target unit throws rather than
        // returning 0.
        if(null == this._targetUnitOfMeasure)
          throw new ApplicationException(Strings.TargetUOMNull);

        if(this._isBaseNumberNull)
          return 0;
        else
          return this._targetValue;
      }
    }

    /// <summary>
    /// Get the TargetUnitOfMeasure
    /// </summary>
    public UnitOfMeasure TargetUnitOfMeasure
    {
      get
      {
        return this._targetUnitOfMeasure;
      }
      set
      {
        // Stored first because the conversion below reads the field.
        this._targetUnitOfMeasure = value;
        if(null == value)
          this._targetValue = this._value;
        else
          this._targetValue = this._sourceUnitOfMeasure.ConvertTo(this._targetUnitOfMeasure, this._value);
      }
    }


    /// <summary>
    /// Get the SourceUnitOfMeasure. 
    /// </summary>
    public UnitOfMeasure SourceUnitOfMeasure
    {
      get
      {
        return this._sourceUnitOfMeasure;
      }
    }

    /// <summary>
    /// Returns the value of this BaseNumber in the "unit of measure" provided
    /// </summary>
    public double this[UnitOfMeasure unitOfMeasure]
    {
      get
      {
        if(null == unitOfMeasure)
          throw new ArgumentNullException("unitOfMeasure");
        // Converts SourceValue, which is 0 for a null number, so a null number reads as 0 in any
        // unit.
        return this.SourceUnitOfMeasure.ConvertTo(unitOfMeasure, this.SourceValue);
      }
    }
    #endregion

    #region Native Operator Convertors (NOC)

    /// <summary>
    /// Creates an instance of BaseNumber having a value derived from parameter unitValue.
    /// </summary>
    public static BaseNumber Parse(string unitValue)
    {
      // Input must be a number followed by a unit label, e.g. "12.5 m" gives 12.5 in the unit
      // keyed "m".
      if(string.IsNullOrEmpty(unitValue))
        throw new ArgumentException(Strings.RequiredArgumentData, "unitValue");

      string strValue = string.Empty;

      string uomString = string.Empty;

      unitValue = unitValue.Trim();

      // Parse the given string
      for(int i=0; i<unitValue.Length; i++) 
      {
        // The first letter or '%' starts the unit label. For "12.5 m" i is 5, giving value "12.5 "
        // and label "m". With no letter both parts stay empty and the conversion below fails.
        if(char.IsLetter(unitValue, i) || 
          (string.Compare("%", unitValue.Substring(i, 1), true, CultureInfo.InvariantCulture) == 0)) 
        {
          uomString = unitValue.Substring(i, unitValue.Length - i);
          strValue = unitValue.Substring(0, i);
          break;
        }
      }

      try
      {
        strValue = strValue.Trim();

        // A null provider means the current culture's number format, so "12.5" may fail to parse
        // where the decimal separator is a comma.
        double doubleValue = Convert.ToDouble(strValue, (IFormatProvider)null);

        BaseNumber result = new BaseNumber(doubleValue, UnitSystemManager.Instance.UnitOfMeasures[uomString]);

        // simply set the target uom to the source uom
        result.TargetUnitOfMeasure = result.SourceUnitOfMeasure;

        return result;
      }
      catch(Exception ex)
      {
        // Every failure, including an unknown unit label, is rethrown as ArgumentException with
        // the original kept as inner exception.
        throw new ArgumentException(string.Format(Strings.StringWrongFormat, unitValue), ex);
      }
    }

    /// <summary>
    /// Multiply a BaseNumber by an INumber, simplify the result. Result has source UOM only.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static BaseNumber operator* (BaseNumber number1, INumber number2)
    {
      // The cache stores a factor per ordered unit pair: result value = product of source values ×
      // factor. For example, 2 km × 3 m with a cached factor of 1000 gives 6000 in the simplified
      // unit.
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
      
      double value = number1.SourceValue * number2.SourceValue;
      UnitOfMeasure uom1 = number1.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = number2.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;

      // attempt to pull uom and conversion factor from the cache
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      UomSimplifyCache cache = usm.MultiplyCacheSimplify;
      if(cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
      {
        // A cached unit of null is also reused, so a pair that once failed to simplify keeps
        // returning null.
        value = value * cacheFactor;
      }
      else
      {
        // get the original value
        double startValue = value;
      
        // Initialize and fill "components" array using number2
        ArrayList components = new ArrayList();
        components.Add(new UnitOfMeasureComponent(number1.SourceUnitOfMeasure, 1));
        components.Add(new UnitOfMeasureComponent(number2.SourceUnitOfMeasure, 1));

        // Simplify rescales value through its ref parameter. The ratio new/old becomes the cached
        // factor.
        cacheUom = usm.Simplify(ref value, components, true);

        // now get the value factor and save it to the cache
        cache.AddCacheEntry(uom1, uom2, cacheUom, value / startValue);
      }

      // Now create a new, simplified basenumber and set the target uom.
      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }

    /// <summary>
    /// Multiplies number1 with number2. Result has source UOM only, no unit domain conversion happens. Return value is in simplest resultant unit.
    /// This is application independent routine since no user preference (UserUom) is applied.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static BaseNumber Multiply(INumber number1, INumber number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
      
      double value = number1.SourceValue * number2.SourceValue;
      UnitOfMeasure uom1 = number1.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = number2.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;

      // attempt to pull uom and conversion factor from the cache
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      ArrayList components = new ArrayList();
      UomSimplifyCache cache = usm.MultiplyCacheSimplify;
      if(cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
	  {
		  value = value * cacheFactor;
	  }
	  else
	  {
      
        // get the original value
        double startValue = value;
      
        // Initialize and fill "components" array using number2
        if(string.Compare(uom1.DomainID, "ratio", true, CultureInfo.InvariantCulture) != 0)//skip ratio UOM while doing unit conversions
          components.Add(new UnitOfMeasureComponent(number1.SourceUnitOfMeasure, 1)); 
        if(string.Compare(uom2.DomainID, "ratio", true, CultureInfo.InvariantCulture) != 0)
          components.Add(new UnitOfMeasureComponent(number2.SourceUnitOfMeasure, 1));

        cacheUom = usm.Simplify(ref value, components, true);

        // now get the value factor and save it to the cache
        cache.AddCacheEntry(uom1, uom2, cacheUom, value / startValue);
      }

      // Now create a new, simplified basenumber and set the target uom.
      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }
       

    /// <summary>
    /// Multiplies number1 with number2. Result has source UOM only, no unit domain conversion happens. 
    /// Application can control preferred unit domain using <see cref="RallaRia.UnitSystem.UserUOM.PrefUnitDomain"/> parameter <c>targetUnit</c>.Return value is in simplest resultant unit.
    /// This is application independednt routine when targetUnit is NULL.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <param name="simplify"></param>
    /// <param name="targetUnit"></param>
    /// <returns></returns>
    public static BaseNumber Multiply(INumber number1, INumber number2, bool simplify, UnitOfMeasure targetUnit)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
      
      double value = number1.SourceValue * number2.SourceValue;
      UnitOfMeasure uom1 = number1.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = number2.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;

      // attempt to pull uom and conversion factor from the cache
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      // The simplify flag picks a separate cache, so simplified and unsimplified results for the
      // same pair do not mix.
      UomSimplifyCache cache = usm.GetMultiplyCache(simplify);
      if(null == targetUnit && cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
      {
        value = value * cacheFactor;
      }
      else
      {
      
        // get the original value
        double startValue = value;
      
        // Initialize and fill "components" array using number2
        ArrayList components = new ArrayList();
      components.Add(new UnitOfMeasureComponent(number1.SourceUnitOfMeasure, 1)); 
        components.Add(new UnitOfMeasureComponent(number2.SourceUnitOfMeasure, 1));

        // The cache is keyed only on the two units, not on targetUnit, so it is used only when
        // no target unit is given.
        cacheUom = UnitSystemManager.Instance.Simplify(ref value, components, simplify, targetUnit);

        // now get the value factor and save it to the cache
        if(null == targetUnit)
          cache.AddCacheEntry(uom1, uom2, cacheUom, value / startValue);
      }

      // Now create a new, simplified basenumber and set the target uom.
      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }

    /// <summary>
    /// Multiply a BaseNumber by a INumber, simplify the result. Result has source UOM only.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <param name="simplify"></param>
    /// <returns></returns>
    public static BaseNumber Multiply(INumber number1, INumber number2, bool simplify)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
      
      double value = number1.SourceValue * number2.SourceValue;
      UnitOfMeasure uom1 = number1.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = number2.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;

      // attempt to pull uom and conversion factor from the cache
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      UomSimplifyCache cache = usm.GetMultiplyCache(simplify);
      if(cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
      {
        value = value * cacheFactor;
      }
      else
      {
      
        // get the original value
        double startValue = value;
      
        // Initialize and fill "components" array using number2
        ArrayList components = new ArrayList();
        components.Add(new UnitOfMeasureComponent(number1.SourceUnitOfMeasure, 1)); 
        components.Add(new UnitOfMeasureComponent(number2.SourceUnitOfMeasure, 1));

        cacheUom = UnitSystemManager.Instance.Simplify(ref value, components, simplify);

        // now get the value factor and save it to the cache
        cache.AddCacheEntry(uom1, uom2, cacheUom, value / startValue);
      }

      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }

    /// <summary>
    /// Multiply two instances of INumber, simplify the result against the provided benchmark.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <param name="targetUnit"></param>
    /// <returns></returns>
    public static BaseNumber Multiply(INumber number1, INumber number2, UnitOfMeasure targetUnit)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
      
      double value = number1.SourceValue * number2.SourceValue;
      UnitOfMeasure uom1 = number1.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = number2.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;

      // attempt to pull uom and conversion factor from the cache
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      // The shared simplify cache is keyed without targetUnit, so it is used only when no target
      // unit is given.
      UomSimplifyCache cache = usm.MultiplyCacheSimplify;
      if(null == targetUnit && cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
      {
		  value = value * cacheFactor;
      }
      else
      {
        // get the original value
        double startValue = value;
      
        // Initialize and fill "components" array using number2
        ArrayList components = new ArrayList();
        components.Add(new UnitOfMeasureComponent(number1.SourceUnitOfMeasure, 1)); 
        components.Add(new UnitOfMeasureComponent(number2.SourceUnitOfMeasure, 1));

        cacheUom = UnitSystemManager.Instance.Simplify(ref value, components, true, targetUnit);

        // now get the value factor and save it to the cache
        if(null == targetUnit)
          cache.AddCacheEntry(uom1, uom2, cacheUom, value / startValue);
      }

      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }

    /// <summary>
    /// Multiplies number1 with number2. Result has source UOM only, no unit domain conversion happens. Return value is in simplest resultant unit.
    /// This is application independent routine since no user preference (UserUom) is applied.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static BaseNumber operator* (BaseNumber number1, double number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      
      // Set result working copy of the number
      double value = number1.SourceValue * number2;
      
      // Scaling by a plain double keeps the source unit and drops any target unit.
      return new BaseNumber(value, number1.SourceUnitOfMeasure);
    }

    /// <summary>
    /// Multiplies number1 with number2. Result has source UOM only, no unit domain conversion happens. Return value is in simplest resultant unit.
    /// This is application independent routine since no user preference (UserUom) is applied.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static BaseNumber Multiply(INumber number1, double number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      
      // Set result working copy of the number
      double value = number1.SourceValue * number2;
      
      return new BaseNumber(value, number1.SourceUnitOfMeasure);
    }

    /// <summary>
    /// Divide number by a double number. The return value has the source unit of measure.
    /// </summary>
    /// <param name="numerator"></param>
    /// <param name="denominator"></param>
    /// <returns></returns>
    public static BaseNumber Divide(INumber numerator, double denominator)
    {
      if(null == numerator)
        throw new System.ArgumentNullException("numerator");
      
      // An exact zero check only: a very small denominator still divides.
      if(0 == denominator)
        throw new System.DivideByZeroException(Strings.DenominatorIsZero);
      
      // Set result working copy of the number
      double value = numerator.SourceValue / denominator;
      
      return new BaseNumber(value, numerator.SourceUnitOfMeasure);
    }

    /// <summary>
    /// Division always returns a simplified result, i.e focus on Meters / Kilograms.
    /// WARNING: Division simplification is NOT done against "user preferences" so consider use
    /// of the method "Divide" that accepts a UOM and has a boolean switch to simplify automatically.
    /// </summary>
    /// <param name="numerator"></param>
    /// <param name="denominator"></param>
    /// <returns></returns>
    public static BaseNumber operator/ (BaseNumber numerator, INumber denominator)
    {
      if(null == numerator)
        throw new System.ArgumentNullException("numerator");
      
      if(null == denominator)
        throw new System.ArgumentNullException("denominator");
      
      if(0 == denominator.SourceValue)
        throw new System.DivideByZeroException(Strings.DenominatorIsZero);

      double value;
      double tempValue;
      // With the same unit type the numerator is converted into the denominator's unit first,
      // giving a dimensionless ratio. For example, 1 km / 500 m gives 2 in the "ratio" unit, and
      // the cache is skipped.
      if(numerator.SourceUnitOfMeasure.UnitType == denominator.SourceUnitOfMeasure.UnitType)
      {
			tempValue = numerator.SourceUnitOfMeasure.ConvertTo(denominator.SourceUnitOfMeasure, numerator.SourceValue);
			value = tempValue / denominator.SourceValue;
			return new BaseNumber(value, UnitSystemManager.Instance.UnitOfMeasures["ratio"]);
      }

      // Set result working copy of the number
      value = numerator.SourceValue / denominator.SourceValue;

      UnitOfMeasure uom1 = numerator.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = denominator.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      // Division uses its own cache because the unit pair is ordered, and m/s differs from s/m.
      UomSimplifyCache cache = usm.DivisionCache;
      if(cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
      {
		  value = value * cacheFactor;
      }
      else
      {
        tempValue = value;
  
        ArrayList components = new ArrayList();
        components.Add(new UnitOfMeasureComponent(numerator.SourceUnitOfMeasure, 1)); 
        // A power of -1 places the denominator unit below the line.
        components.Add(new UnitOfMeasureComponent(denominator.SourceUnitOfMeasure, -1));
        // This operator never simplifies, whatever its documentation says.
        cacheUom = UnitSystemManager.Instance.Simplify(ref value, components, false);
        cache.AddCacheEntry(uom1, uom2, cacheUom, value / tempValue);
      }

      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }
    /// <summary>
    /// Divide two instances of INumber. Result has source uom only, no unit domain conversion happens. Return value is in simplest resultant unit.
    /// This is application independent routine since no user preference (UserUom) is applied.
    /// </summary>
    /// <param name="numerator"></param>
    /// <param name="denominator"></param>
    /// <returns></returns>
    public static BaseNumber Divide(INumber numerator, INumber denominator)
    {
      // Defaults to no simplification.
      return Divide(numerator, denominator, false);
    }

    /// <summary>
    /// Divide two instances of INumber, simplify the result. Result has source uom only, no unit domain conversion happens. Return value is in simplest resultant unit.
    /// </summary>
    /// <param name="numerator"></param>
    /// <param name="denominator"></param>
    /// <param name="simplify"></param>
    /// <returns></returns>
    public static BaseNumber Divide(INumber numerator, INumber denominator, bool simplify)
    {
      if(null == numerator)
        throw new System.ArgumentNullException("numerator");
      
      if(null == denominator)
        throw new System.ArgumentNullException("denominator");
      
      if(0 == denominator.SourceValue)
        throw new System.DivideByZeroException(Strings.DenominatorIsZero);

      // Set result working copy of the number
      double value = numerator.SourceValue / denominator.SourceValue;

      UnitOfMeasure uom1 = numerator.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = denominator.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      UomSimplifyCache cache = usm.GetDivisionCache(simplify);
      if(cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
      {
        value = value * cacheFactor;
      }
      else
      {
        double tempValue = value;
  
        ArrayList components = new ArrayList();
        components.Add(new UnitOfMeasureComponent(numerator.SourceUnitOfMeasure, 1)); 
        components.Add(new UnitOfMeasureComponent(denominator.SourceUnitOfMeasure, -1));
        cacheUom = UnitSystemManager.Instance.Simplify(ref value, components, simplify);
        cache.AddCacheEntry(uom1, uom2, cacheUom, value / tempValue);
      }

      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }

    /// <summary>
    /// Divide two instances of INumber, simplify the result. Result has source uom only, no unit domain conversion happens. Return value is in simplest resultant unit.
    /// Application can control preferred unit domain using <see cref="RallaRia.UnitSystem.UserUOM.PrefUnitDomain"/> parameter <c>targetUnit</c>. 
    /// This is application independednt routine when targetUnit is NULL.
    /// </summary>
    /// <param name="numerator"></param>
    /// <param name="denominator"></param>
    /// <param name="simplify"></param>
    /// <param name="targetUnit"></param>
    /// <returns></returns>
    public static BaseNumber Divide(INumber numerator, INumber denominator, bool simplify, UnitOfMeasure targetUnit)
    {
      if(null == numerator)
        throw new System.ArgumentNullException("numerator");
      
      if(null == denominator)
        throw new System.ArgumentNullException("denominator");
      
      if(0 == denominator.SourceValue)
        throw new System.DivideByZeroException(Strings.DenominatorIsZero);

      // Set result working copy of the number
      double value = numerator.SourceValue / denominator.SourceValue;

      UnitOfMeasure uom1 = numerator.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = denominator.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      UomSimplifyCache cache = usm.GetDivisionCache(simplify);
      if(null == targetUnit && cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
      {
        value = value * cacheFactor;
      }
      else
      {
        double tempValue = value;
  
        ArrayList components = new ArrayList();
        components.Add(new UnitOfMeasureComponent(numerator.SourceUnitOfMeasure, 1)); 
        components.Add(new UnitOfMeasureComponent(denominator.SourceUnitOfMeasure, -1));
        cacheUom = UnitSystemManager.Instance.Simplify(ref value, components, simplify, targetUnit);
        if(null == targetUnit)
          cache.AddCacheEntry(uom1, uom2, cacheUom, value / tempValue);
      }

      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }

    /// <summary>
    /// Application can control preferred unit domain using <see cref="RallaRia.UnitSystem.UserUOM.PrefUnitDomain"/>.
    /// This is application independednt routine. Returns numerator/denominator.
    /// </summary>
    /// <param name="numerator"></param>
    /// <param name="denominator"></param>
    /// <param name="targetUnit"></param>
    /// <returns></returns>
    public static BaseNumber Divide(INumber numerator, INumber denominator, UnitOfMeasure targetUnit)
    {
      if(null == numerator)
        throw new System.ArgumentNullException("numerator");
      
      if(null == denominator)
        throw new System.ArgumentNullException("denominator");
      
      if(0 == denominator.SourceValue)
        throw new System.DivideByZeroException(Strings.DenominatorIsZero);

      // Set result working copy of the number
      double value = numerator.SourceValue / denominator.SourceValue;

      UnitOfMeasure uom1 = numerator.SourceUnitOfMeasure;
      UnitOfMeasure uom2 = denominator.SourceUnitOfMeasure;
      UnitSystemManager usm = uom1.UnitSystemManager;
      UnitOfMeasure cacheUom = null;
      double cacheFactor = 0;
      // The non-simplifying division cache is keyed without targetUnit, so it is used only when
      // no target unit is given.
      UomSimplifyCache cache = usm.DivisionCache;
      if(null == targetUnit && cache.GetCacheEntry(uom1, uom2, out cacheUom, out cacheFactor))
      {
        value = value * cacheFactor;
      }
      else
      {
        double tempValue = value;
  
        ArrayList components = new ArrayList();
        components.Add(new UnitOfMeasureComponent(numerator.SourceUnitOfMeasure, 1)); 
        components.Add(new UnitOfMeasureComponent(denominator.SourceUnitOfMeasure, -1));

        // Simplify the resulting uom of measure against the provided target uom
        cacheUom = UnitSystemManager.Instance.Simplify(ref value, components, false, targetUnit);
        if(null == targetUnit)
          cache.AddCacheEntry(uom1, uom2, cacheUom, value / tempValue);
      }

      if(null == cacheUom)
        return null;
      else
        return new BaseNumber(value, cacheUom);
    }

    /// <summary>
    /// Divide a BaseNumber by a double number, with the return value being the "source unit of measure"
    /// </summary>
    /// <param name="numerator"></param>
    /// <param name="denominator"></param>
    /// <returns></returns>
    public static BaseNumber operator/ (BaseNumber numerator, double denominator)
    {
      if(null == numerator)
        throw new System.ArgumentNullException("numerator");
      
      if(0 == denominator)
        throw new System.DivideByZeroException(Strings.DenominatorIsZero);
      
      // Set result working copy of the number
      double value = numerator.SourceValue / denominator;
      
      return new BaseNumber(value, numerator.SourceUnitOfMeasure);
    }

    /// <summary>
    /// Divide a BaseNumber by a double number, with the return value being the "source unit of measure"
    /// </summary>
    /// <param name="numerator"></param>
    /// <param name="denominator"></param>
    /// <returns></returns>
    public static BaseNumber Divide(BaseNumber numerator, double denominator)
    {
      if(null == numerator)
        throw new System.ArgumentNullException("numerator");
      
      if(0 == denominator)
        throw new System.DivideByZeroException(Strings.DenominatorIsZero);
      
      // Set result working copy of the number
      double value = numerator.SourceValue / denominator; 
      
      return new BaseNumber(value, numerator.SourceUnitOfMeasure);
    }
    
    #endregion

    #region Public Operators

    /// <summary>
    /// Add two instances of INumber, target source UnitOfMeasure is unchanged.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static BaseNumber operator+ (BaseNumber number1, INumber number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
        
      // Only the unit type must match. The units themselves may differ, e.g. km + m.
      if(number1.SourceUnitOfMeasure.UnitType != number2.SourceUnitOfMeasure.UnitType)
        throw new ArgumentException(Strings.DifferentUnitType, "number1, number2");

      // Set the target unit of measure
      number2.TargetUnitOfMeasure = number1.SourceUnitOfMeasure;
      
      // Set result working copy of the number
      return new BaseNumber(number1.SourceValue + number2.TargetValue, number1.SourceUnitOfMeasure);
    }

    /// <summary>
    /// Substract two instances of INumber, target source UnitOfMeasure is unchanged.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static BaseNumber operator- (BaseNumber number1, INumber number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
        
      if(number1.SourceUnitOfMeasure.UnitType != number2.SourceUnitOfMeasure.UnitType)
        throw new ArgumentException(Strings.DifferentUnitType, "number1, number2");

      // Set the target unit of measure
      number2.TargetUnitOfMeasure = number1.SourceUnitOfMeasure;

      // Set result working copy of the number
      return new BaseNumber(number1.SourceValue - number2.TargetValue, number1.SourceUnitOfMeasure);
    }

    /// <summary>
    /// Compare two instances of INumber, target source UnitOfMeasure is set correctly for all underlaying INumber implementations.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static bool operator>(BaseNumber number1, INumber number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
        
      // The comparison operators mutate number2's target unit the same way addition does, and
      // compare exactly with no tolerance.
      if(number1.SourceUnitOfMeasure.UnitType != number2.SourceUnitOfMeasure.UnitType)
        throw new ArgumentException(Strings.DifferentUnitType, "number1, number2");

      // Set the target unit of measure
      number2.TargetUnitOfMeasure = number1.SourceUnitOfMeasure;

      return (number1.SourceValue > number2.TargetValue);
    }

    /// <summary>
    /// Compare two instances of INumber, target source UnitOfMeasure is set correctly for all underlaying INumber implementations.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static bool operator<(BaseNumber number1, INumber number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
        
      if(number1.SourceUnitOfMeasure.UnitType != number2.SourceUnitOfMeasure.UnitType)
        throw new ArgumentException(Strings.DifferentUnitType, "number1, number2");

      // Set the target unit of measure
      number2.TargetUnitOfMeasure = number1.SourceUnitOfMeasure;

      return (number1.SourceValue < number2.TargetValue);
    }
    
    /// <summary>
    /// Compare two instances of INumber, target source UnitOfMeasure is set correctly for all underlaying INumber implementations.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static bool operator>=(BaseNumber number1, INumber number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
        
      if(number1.SourceUnitOfMeasure.UnitType != number2.SourceUnitOfMeasure.UnitType)
        throw new ArgumentException(Strings.DifferentUnitType, "number1, number2");

      // Set the target unit of measure
      number2.TargetUnitOfMeasure = number1.SourceUnitOfMeasure;

      return (number1.SourceValue >= number2.TargetValue);
    }
    
    /// <summary>
    /// Compare two instances of INumber, target source UnitOfMeasure is set correctly for all underlaying INumber implementations.
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static bool operator<=(BaseNumber number1, INumber number2)
    {
      if(null == number1)
        throw new System.ArgumentNullException("number1");
      if(null == number2)
        throw new System.ArgumentNullException("number2");
        
      if(number1.SourceUnitOfMeasure.UnitType != number2.SourceUnitOfMeasure.UnitType)
        throw new ArgumentException(Strings.DifferentUnitType, "number1, number2");

      // Set the target unit of measure
      number2.TargetUnitOfMeasure = number1.SourceUnitOfMeasure;

      return (number1.SourceValue <= number2.TargetValue);
    }

    #endregion

    #region Public Methods (in-place arithmetic)

    /// <summary>
    /// Add an instance of INumber to this instance, target source UnitOfMeasure is unchanged.
    /// </summary>
    /// <param name="number"></param>
    public void AddInPlace(INumber number)
    {
      if(null == number)
        throw new System.ArgumentNullException("number");
      // Unlike Add, which returns null, the in-place forms throw on nulls.
      if(this.IsNull || number.IsNull)
        throw new System.ArgumentException(Strings.CantAddNulls);
      number.TargetUnitOfMeasure = this.SourceUnitOfMeasure;
      this.SetSource(this.SourceUnitOfMeasure, this.SourceValue + number.TargetValue);
    }

    /// <summary>
    /// Add a double to this instance of BaseNumber.
    /// </summary>
    /// <param name="number"></param>
    public void AddInPlace(double number)
    {
      if(this.IsNull)
        throw new System.ArgumentException(Strings.CantAddNulls);

      // The double is read as being in the target unit and converted to the source unit before
      // adding. With no target unit set this throws.
      this.SetSource(this.SourceUnitOfMeasure, 
        this.SourceValue + this.TargetUnitOfMeasure.ConvertTo(this.SourceUnitOfMeasure, number));
    }

    /// <summary>
    /// Subtract an instance of INumber from this instance, target source UnitOfMeasure is unchanged.
    /// </summary>
    public void SubtractInPlace(INumber number)
    {
      if(null == number)
        throw new System.ArgumentNullException("number");
      if(this.IsNull || number.IsNull)
        throw new System.ArgumentException(Strings.CantSubtractnulls);
      number.TargetUnitOfMeasure = this.SourceUnitOfMeasure;
      this.SetSource(this.SourceUnitOfMeasure, this.SourceValue - number.TargetValue);
    }

    /// <summary>
    /// Subtract a double from this instance of BaseNumber.
    /// </summary>
    public void SubtractInPlace(double number)
    {
      if(this.IsNull)
        throw new System.ArgumentException(Strings.CantSubtractnulls);
      this.SetSource(this.SourceUnitOfMeasure, 
        this.SourceValue - this.TargetUnitOfMeasure.ConvertTo(this.SourceUnitOfMeasure, number));
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Overrides ToString().
    /// </summary>
    /// <returns>The numeraric value of this BaseNumber with the suffix value of the target UOM.</returns>
    public override string ToString()
    {
      return this.GetStringValue(true);
    }

    /// <summary>
    /// Gets the string value of this BaseNumber's Target Value when possible, otherwise returns the Source Value.
    /// </summary>
    /// <param name="appendLabel">Sets whether the label should be appended to the returned string.</param>
    /// <returns>The numeric value of the BaseNumber. Appends the unit of measure as a suffix when <paramref name="appendLabel"/> is <c>true</c>.</returns>
    private string GetStringValue(bool appendLabel)
    {
      string rvalue = string.Empty;
      if(!this._isBaseNumberNull)
      {
        // Use most semantically correct values to end result string.
        double value;
        string label;
        if(null != this._targetUnitOfMeasure)
        {
          value = this._targetValue;
          label = _targetUnitOfMeasure.Label;
        }
        else
        {
          value = this._value;
          label = _sourceUnitOfMeasure.Label;
        }

        // The default format uses the current culture, so the output may not round-trip through
        // Parse in another culture.
        rvalue = (appendLabel) ? 
          string.Format("{0} {1}", value, label) :
          value.ToString();
      }
      return rvalue;
    }

		// COMMENT: Keep the following two property setter (Set Source, Set Target) methods as  they are 
		// to keep the exact import and export API's between this version and the legacy production system.
    /// <summary>
    /// Set the source value in the specified source of measure.
    /// </summary>
    public void SetSource(UnitOfMeasure sourceUnitOfMeasure, double sourceValue)
    {
      if(null == sourceUnitOfMeasure)
        throw new System.ArgumentNullException("sourceUnitOfMeasure");
      this._value = sourceValue;
      this._sourceUnitOfMeasure = sourceUnitOfMeasure;
      this._isBaseNumberNull = false;
      if(null == this._targetUnitOfMeasure)
        this._targetValue = this._value;
      else
        this._targetValue = this._sourceUnitOfMeasure.ConvertTo(this._targetUnitOfMeasure, this._value);
    }
    
    /// <summary>
    /// Set the target unit of measure
    /// </summary>
    public void SetTarget(UnitOfMeasureSystem unitOfMeasureSystem, UnitOfMeasure targetUnitOfMeasure)
    {
      this.TargetUnitOfMeasure = targetUnitOfMeasure;
    }

    /// <summary>
    /// Ordering is reversed: it returns -1 when number is smaller than this. Two nulls compare as
    /// equal values of 0. A null against a non-null always gives -1. It mutates number's target
    /// unit and uses exact equality.
    /// </summary>
    public int Compare(BaseNumber number)
    {
      if(number._isBaseNumberNull == this._isBaseNumberNull)
      {
        number.TargetUnitOfMeasure = this.SourceUnitOfMeasure;
        if(number.TargetValue == this.SourceValue)
        {
          return 0;
        }
        else if(number.TargetValue < this.SourceValue)
        {
          return -1;
        }
        else
        {
          return 1;
        }
      }
      return -1;
    }

        /// <summary>
        /// Inclusive on both ends. For example, with epsilon 1e-10, 1.0 and 1.0000000001 are equal.
        /// </summary>
        internal static bool ToleranceEquality(double firstNumber, double secondNumber)
        {
            return ((secondNumber - _epsilon <= firstNumber) && (firstNumber <= secondNumber + _epsilon));
        }

    /// <summary>
    /// Provides to-string conversion of object, provides option of appending <c>UnitOfMeasure</c> label.
    /// </summary>
    /// <param name="appendUnitsLabel">IF <c>true</c> appends <c>UnitOfMeasure</c> label. When no label appended then a Target Value must exist. If no 
    /// target value exists then this will be set to the Source Value prior to calling to-string.</param>
    /// <param name="padSpaces">Should this be padded with spaces? (NOTE: This is NOT implemented but is here for a futured use.)</param>
    /// <returns></returns>
    public string ToString(bool appendUnitsLabel, bool padSpaces)
    {
      // Side effect: a number with no target unit gets its source unit as target, so later
      // TargetValue reads no longer throw.
      if(null == this._targetUnitOfMeasure)
        TargetUnitOfMeasure = this.SourceUnitOfMeasure;
      if(!appendUnitsLabel)
        return GetStringValue(false);

      // padSpaces is ignored.
      return this.ToString();
    }

    /// <summary>
    /// Clone this object, clone all underlaying objects as well.
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
      BaseNumber bn = new BaseNumber();
      bn._value = this._value;
      bn._sourceUnitOfMeasure = this._sourceUnitOfMeasure;
      bn._isBaseNumberNull = this._isBaseNumberNull;
      // Set through the property, which converts from _value, then overwritten with the stored
      // target value so the copy matches exactly, including the zeroed state of a null number.
      bn.TargetUnitOfMeasure = this.TargetUnitOfMeasure;
      bn._targetValue = this._targetValue;
      return bn;
    }

    /// <summary>
    /// Returns the value in UOM specified.
    /// </summary>
    public double GetValue(UnitOfMeasure unitOfMeasure)
    {
      // Unlike the indexer, this reads _value directly, so a null number returns the stored value
      // rather than 0.
      if(unitOfMeasure != this._sourceUnitOfMeasure)
        return this._sourceUnitOfMeasure.ConvertTo(unitOfMeasure, this._value);
      else
        return this._value;
    }

    /// <summary>
    /// Subtract two instances of INumber, target source UnitOfMeasure is unchanged.
    /// </summary>
    /// <returns></returns>
    public INumber Subtract(INumber number)
    {
      if (null == number)
        throw new System.ArgumentNullException("number");
      // Returns null on a null operand and does not throw, unlike SubtractInPlace.
      if(this.IsNull || number.IsNull)
        return null; // Don't throw. This prevents the presence of the value customer from throwing.
      number.TargetUnitOfMeasure = this.SourceUnitOfMeasure;
      return new BaseNumber(this.SourceValue - number.TargetValue, this.SourceUnitOfMeasure);
    }

    /// <summary>
    /// Public Method for adding two instances of INumber.
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public INumber Add(INumber number)
    {
      if (null == number)
        throw new System.ArgumentNullException("number");
      if(this.IsNull || number.IsNull)
        return null; // Don't throw. This prevents the presence of the value customer from throwing.
      number.TargetUnitOfMeasure = this.SourceUnitOfMeasure;
      return new BaseNumber(this.SourceValue + number.TargetValue, this.SourceUnitOfMeasure);
    }
  
  }

  #endregion
}
