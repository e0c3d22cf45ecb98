/*
 * Binds one unit-type component, which carries a signed power, to a unit of measure, and answers
 * every power and sign question by forwarding to that component. Both parts are required at
 * construction and cannot be changed afterward.
 */
using System;

namespace RallaRia.UnitSystem
{
  [Serializable]
  class Pair
  {
    private readonly UnitTypeComponent _unitTypeComponent;
    private readonly UnitOfMeasure _unitOfMeasure;

    internal Pair(UnitTypeComponent unitTypeComponent, UnitOfMeasure unitOfMeasure)
    {
      if(null == unitTypeComponent)
        throw new ArgumentNullException("unitTypeComponent");
      if(null == unitOfMeasure)
        throw new ArgumentNullException("unitOfMeasure");
      _unitTypeComponent = unitTypeComponent;
      _unitOfMeasure = unitOfMeasure;
    }

    /// <summary>
    /// Copies only the two references from the other pair, so the new pair and the original share
    /// the same component and unit-of-measure objects.
    /// </summary>
    internal Pair(Pair pair)
    {
      if(null == pair)
        throw new ArgumentNullException("pair");
      _unitTypeComponent = pair._unitTypeComponent;
      _unitOfMeasure = pair._unitOfMeasure;
    }

    internal UnitOfMeasure UnitOfMeasure
    {
      get
      {
        return _unitOfMeasure;
      }
    }

    internal double Power
    {
      get
      {
        return _unitTypeComponent.Power;
      }
    }

    internal double AbsPower
    {
      get
      {
        return _unitTypeComponent.AbsPower;
      }
    }

    internal bool Numerator
    {
      get
      {
        return _unitTypeComponent.Numerator;
      }
    }

    internal bool Denominator
    {
      get
      {
        return _unitTypeComponent.Denominator;
      }
    }
  }
}
