
/*
 * Creates LWNumber instances behind the INumber factory interface, each holding a value and its
 * unit of measure.
 */
namespace RallaRia.UnitSystem
{
  public class LWNumberFactory : INumberFactory
  {
    #region INumberFactory Members

    public INumber CreateNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure)
    {
      return new LWNumber(sourceValue, sourceUnitOfMeasure);
    }

    public INumber CreateNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure)
    {
      return new LWNumber(sourceValue, sourceUnitOfMeasure, targetUnitOfMeasure);
    }

    public INumber Clone(INumber number)
    {
      // Other INumber kinds are copied by source value and unit; a null one yields a unit-less
      // LWNumber.
      if(number is LWNumber)
        return (INumber) number.Clone();

      return new LWNumber(number);
    }

    public INumber CreateNumber()
    {
      return new LWNumber();
    }

    #endregion
  }
}
