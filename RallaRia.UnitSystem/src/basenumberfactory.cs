using System.Resources;

namespace RallaRia.UnitSystem
{
  /// <summary>
  /// Creates BaseNumber instances behind the INumber interface so callers need not depend on the
  /// concrete type.
  /// </summary>
  public class BaseNumberFactory : INumberFactory
  {
    /// <summary>
    /// Create a new BaseNumber, by providing the numeric value, and the unit of measure
    /// </summary>
    /// <param name="sourceValue">The double value</param>
    /// <param name="sourceUnitOfMeasure">The UOM</param>
    /// <returns></returns>
    public INumber CreateNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure)
    {
      return new BaseNumber(sourceValue, sourceUnitOfMeasure);
    }

    /// <summary>
    /// Create a new BaseNumber, by providing the numeric value, and the unit of measure
    /// </summary>
    /// <param name="sourceValue">The double value</param>
    /// <param name="sourceUnitOfMeasure">The UOM</param>
    /// <param name="targetUnitOfMeasure">Target UOM</param>
    /// <returns></returns>
    public INumber CreateNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure)
    {
      return new BaseNumber(sourceValue, sourceUnitOfMeasure, targetUnitOfMeasure);
    }
		
    /// <summary>
    /// Clone a number
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public INumber Clone(INumber number)
    {
      // Use Clone if its a BaseNumber.
      if(number is BaseNumber)
        return (INumber)number.Clone();
      
        // Use explicit constructor if this is an implemenation of INumber but not a BaseNumber.
      else
        return new BaseNumber(number);
    }

    /// <summary>
    /// Factory method for returning a blank instance of INumber (eg. NULL).
    /// </summary>
    /// <returns></returns>
    public INumber CreateNumber()
    {
      // The returned number is logically null until given a value.
      return new BaseNumber();
    }
  }
}
