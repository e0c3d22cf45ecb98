// Stand-in of the FODM host, for running the plug-in without the host: the unit engine
// (ProgID mpsUOMEngine.mpsUOMFactory). Values carry a numerator and a denominator unit; conversion
// knows a few lengths, masses, volumes and areas and leaves other units as they are.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TorraNor.COM.UOM
{
  [ProgId("mpsUOMEngine.mpsUOMFactory")]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class mpsUOMFactory : ImpsUOMFactory
  {
    // unit -> (quantity kind, factor to the kind's base unit)
    static readonly Dictionary<MPS_UOM_Units, KeyValuePair<string, double>> Units = new Dictionary<MPS_UOM_Units, KeyValuePair<string, double>>();
    static readonly Dictionary<string, MPS_UOM_Units> DeereCodes = new Dictionary<string, MPS_UOM_Units>();

    static void Unit(MPS_UOM_Units unit, string kind, double factor, params string[] deereCodes)
    {
      Units[unit] = new KeyValuePair<string, double>(kind, factor);
      foreach (string code in deereCodes)
        DeereCodes[code] = unit;
    }

    static mpsUOMFactory()
    {
      Unit(MPS_UOM_Units.umsMETERS, "length", 1, "m");
      Unit(MPS_UOM_Units.umsELEVATIONINMETERS, "length", 1);
      Unit(MPS_UOM_Units.umsCENTIMETERS, "length", 0.01, "cm");
      Unit(MPS_UOM_Units.umsFEET, "length", 0.3048, "ft");
      Unit(MPS_UOM_Units.umsINCHES, "length", 0.0254, "in");
      Unit(MPS_UOM_Units.MPS_UOM_Pound, "mass", 0.45359237, "lb");
      Unit(MPS_UOM_Units.MPS_UOM_TON, "mass", 907.18474, "ton");
      Unit(MPS_UOM_Units.MPS_UOM_Gallon_1, "volume", 3.785411784, "gal");
      Unit(MPS_UOM_Units.MPS_UOM_Acre_1, "area", 4046.8564224, "ac");
      Unit(MPS_UOM_Units.umsBUSHELS, "bushel", 1, "bu");
      Unit(MPS_UOM_Units.MPS_UOM_Percent_1, "percent", 1, "prcnt");
      Unit(MPS_UOM_Units.umsMOISTUREINPERCENT, "percent", 1);
      Unit(MPS_UOM_Units.MPS_UOM_KERNEL, "count", 1, "seeds");
      Unit(MPS_UOM_Units.umsFEETPERSECOND, "speed", 0.3048);
      Unit(MPS_UOM_Units.umsPOUNDSPERSECOND, "massflow", 0.45359237);
    }

    /// <summary>The factor that turns a value in unit "from" into unit "to"; 1 when the units
    /// are of different kinds or unknown.</summary>
    internal static double Factor(MPS_UOM_Units from, MPS_UOM_Units to)
    {
      KeyValuePair<string, double> f, t;
      if (from == to || !Units.TryGetValue(from, out f) || !Units.TryGetValue(to, out t) || f.Key != t.Key)
        return 1;
      return f.Value / t.Value;
    }

    internal static MPS_UOM_Domains DomainOf(MPS_UOM_Units unit)
    {
      KeyValuePair<string, double> u;
      if (unit == MPS_UOM_Units.MPS_UOM_Gallon_1 || unit == MPS_UOM_Units.MPS_UOM_SPECIAL_5 || unit == MPS_UOM_Units.MPS_UOM_SPECIAL_8
        || (Units.TryGetValue(unit, out u) && (u.Key == "mass" || u.Key == "volume")))
        return MPS_UOM_Domains.MPS_DOMAIN_VolMass;
      return MPS_UOM_Domains.MPS_DOMAIN_NONE;
    }

    public ImpsUOMValue GetUOMValue(MPS_UOM_Units numerator, MPS_UOM_Units denominator) { return new mpsUOMValue(0, numerator, denominator); }
    public ImpsUOMValue GetUOMValue2(MPS_UOM_Units numerator) { return new mpsUOMValue(0, numerator, MPS_UOM_Units.MPS_UOM_NONE); }
    public ImpsUOMValue GetUOMValue3(MPS_UOM_Units numerator, double value) { return new mpsUOMValue(value, numerator, MPS_UOM_Units.MPS_UOM_NONE); }
    public ImpsUOMValue GetUOMValueEx(MPS_UOM_Units numerator, MPS_UOM_Units denominator, double value) { return new mpsUOMValue(value, numerator, denominator); }
    public ImpsUOM GetUOM(MPS_UOM_Units numerator, MPS_UOM_Units denominator) { return new mpsUOM(numerator, denominator); }
    public ImpsUOM GetUOM2(MPS_UOM_Units numerator) { return new mpsUOM(numerator, MPS_UOM_Units.MPS_UOM_NONE); }

    public ImpsCommodityUOM GetCommodityUOM(MPS_UOM_Units numerator, MPS_UOM_Units denominator, double weight, double moisture, bool calcAsTurnout, bool dry)
    {
      return new mpsUOM(numerator, denominator) { Weight = weight, Moisture = moisture, CalcAsTurnout = calcAsTurnout };
    }

    /// <summary>A Deere unit code ("ft", "lb", ...); a rate code such as "gal1ac-1" gives its
    /// numerator. Unknown codes give no unit.</summary>
    public MPS_UOM_Units DeereUOMToTorraNor(string deereUnit)
    {
      return DeereUOMToTorraNorUOM(deereUnit).Numerator;
    }

    public ImpsUOM DeereUOMToTorraNorUOM(string deereUnit)
    {
      string code = deereUnit ?? "";
      string den = "";
      Match rate = Regex.Match(code, "^([a-z%]+)1([a-z]+)-1$");
      if (rate.Success)
      {
        code = rate.Groups[1].Value;
        den = rate.Groups[2].Value;
      }
      MPS_UOM_Units n, d;
      if (!DeereCodes.TryGetValue(code, out n)) n = MPS_UOM_Units.MPS_UOM_NONE;
      if (!DeereCodes.TryGetValue(den, out d)) d = MPS_UOM_Units.MPS_UOM_NONE;
      return new mpsUOM(n, d);
    }

    public ImpsUOMValue DeereUOMToTorraNorUOMValue(string deereUnit, double value)
    {
      ImpsUOM uom = DeereUOMToTorraNorUOM(deereUnit);
      return new mpsUOMValue(value, uom.Numerator, ((mpsUOM)uom).Denominator);
    }

    public double Convert(double value, ImpsUOM from, ImpsUOM to)
    {
      return value * Factor(from.Numerator, to.Numerator) / Factor(((mpsUOM)from).Denominator, ((mpsUOM)to).Denominator);
    }
  }

  /// <summary>A unit: numerator per denominator (a commodity unit also keeps its weight and
  /// moisture).</summary>
  public class mpsUOM : ImpsCommodityUOM
  {
    public mpsUOM(MPS_UOM_Units numerator, MPS_UOM_Units denominator) { Numerator = numerator; Denominator = denominator; }
    public MPS_UOM_Units Unit { get { return Numerator; } }
    public MPS_UOM_Units Numerator { get; private set; }
    public MPS_UOM_Units Denominator { get; private set; }
    public bool CalcAsTurnout { get; set; }
    public double Weight { get; set; }
    public double Moisture { get; set; }
    public override string ToString() { return mpsUOMValue.UnitName(Numerator, Denominator); }
  }

  public class mpsUOMValue : ImpsUOMValue
  {
    public mpsUOMValue(double value, MPS_UOM_Units numerator, MPS_UOM_Units denominator) { LoadValue(value, numerator, denominator); }
    public double Value { get; set; }
    public MPS_UOM_Units Numerator { get; private set; }
    public MPS_UOM_Units Denominator { get; private set; }
    public MPS_UOM_Domains Domain { get { return mpsUOMFactory.DomainOf(Numerator); } }
    public string Name { get { return UnitName(Numerator, Denominator); } }

    public void LoadValue(double value, MPS_UOM_Units numerator, MPS_UOM_Units denominator)
    {
      Value = value;
      Numerator = numerator;
      Denominator = denominator;
    }

    public double Convert(MPS_UOM_Units numerator, double quantity, MPS_UOM_Units denominator, MPS_UOM_Units denominator2)
    {
      return Value * mpsUOMFactory.Factor(Numerator, numerator) / mpsUOMFactory.Factor(Denominator, denominator) * quantity;
    }

    internal static string UnitName(MPS_UOM_Units numerator, MPS_UOM_Units denominator)
    {
      return denominator == MPS_UOM_Units.MPS_UOM_NONE ? numerator.ToString() : numerator + "/" + denominator;
    }
  }
}
