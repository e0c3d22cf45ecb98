/*
 * Pairs a required unit type with a fixed signed power, and derives the power's magnitude and the
 * side of a fraction it falls on from its sign.
 */
using System;

namespace RallaRia.UnitSystem
{

  [Serializable]
  public class UnitTypeComponent
  {
    private readonly UnitType _unitType;
    private readonly double _power;

    internal UnitTypeComponent(UnitType unitType, double power)
    {
      if(null == unitType)
        throw new ArgumentNullException("unitType");
      _unitType = unitType;
      _power = power;
    }

    public UnitType UnitType
    {
      get
      {
        return _unitType;
      }
    }
    
    public double Power
    {
      get
      {
        return _power;
      }
    }

    public double AbsPower
    {
      get
      {
        return Math.Abs(_power);
      }
    }

    /// <summary>
    /// A power of exactly zero makes both Numerator and Denominator false, so such a component
    /// counts on neither side.
    /// </summary>
    public bool Numerator
    {
      get
      {
        return (_power > 0);
      }
    }

    public bool Denominator
    {
      get
      {
        return (_power < 0);
      }
    }
  }
}
