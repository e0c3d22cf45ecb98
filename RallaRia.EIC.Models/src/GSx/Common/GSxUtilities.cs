/*
 * Maps crop and domain tags to a delay override, and converts between the RateUnit and TargetUnit
 * enums and UnitOfMeasure objects from UnitSystemManager.Instance. The two enum-to-unit methods
 * look units up by DomainID string and return null for enum values without a case. The two
 * unit-to-enum methods switch on uom.DomainID; for IDs without a case they fall back on
 * uom.UnitType.DomainID and, failing that, on the value they start with. Every RateUnit case
 * survives a round trip through both rate methods, while several TargetUnit cases do not.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Enums;

namespace RallaRia.EIC.Models.GSx.Common
{
    /// <summary>
    /// Has only static methods and no fields, so calls share no state and may come in any order.
    /// </summary>
    public class GSxUtilities
    {
        /// <summary>
        /// Check for valid Crop Value and domain tag, and apply the delay
        /// when the isForage value is false.
        /// </summary>
        /// <remarks>
        /// Test for domain tags from Piece Manager. the isForage value is true for
        /// hay and silage.
        /// NOTE: PM uses a vehicle flag IsHST, the v5 vehicle model does not have this
        /// </remarks>
        public static bool ApplyOverrideDelay(int cropID, int domainTag, bool isForage)
        {
            // Worked example: cropID 10, domainTag 40, isForage false gives true; the same call
            // with isForage true, with cropID 48, or with domainTag 41 gives false.
            bool overrideValueDelay = false;

            //overrideFocusLag
            if (cropID != 48 && //transAlfalfa = 48
                (domainTag == 36 || //wdAlfalfaStem
                domainTag == 40 || //wd
                domainTag == 6)
                )
            {
                // isForage is tested only after the crop and domain tag pass, so for cropID 48 or
                // any other domain tag it has no effect.
                if (!isForage)
                {
                    overrideValueDelay = true;
                }
            }

            return overrideValueDelay;
        }

        /// <summary>
        /// Return the unit that matches the unit id.
        /// </summary>
        /// <param name="gsdUOM">The rate unit.</param>
        /// <returns>UnitOfMeasure</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not reviewed.")]
        public static UnitOfMeasure SourceUnitOfMeasureFromRateUnit(RateUnit gsdUOM)
        {
            // Stays null for RateUnit values without a case, which callers must check for.
            UnitOfMeasure uom = null;

            // The representation system uses the Unit of measures stored in two different tables.
            // The root data used by all controllers is stored in the client side database.
            // Therefore, a code will refer to a unit of measure based on the value in the local settings database.

            // Since the DomainID is used in the Query method of the XMLUnitSystemManager we have to use the aliased unit id.,
            switch (gsdUOM)
            {
                case RateUnit.CountPerHectare:
                    // Keys are UnitOfMeasure DomainIDs; RateUnitFromSourceUnitOfMeasure switches
                    // on these same strings, so a key changed here must change there too.
                    uom = UnitSystemManager.Instance.UnitOfMeasures["seeds1ha-1"];
                    break;
                case RateUnit.MassInGramsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["g1ha-1"];
                    break;
                case RateUnit.VolumeInMillilitersPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["ml1ha-1"];
                    break;
                case RateUnit.MassInKilogramsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
                    break;
                case RateUnit.VolumeInLitersPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
                    break;
                // The rate percentage uses prcntHndth, whereas TargetUnit.Percentage uses prcnt;
                // RateUnitFromSourceUnitOfMeasure maps prcntHndth back to Percentage.
                case RateUnit.Percentage:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["prcntHndth"];
                    break;
                case RateUnit.LengthInMillimeters:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["mm"];
                    break;
                // Any other RateUnit value, including an integer cast to the enum that names no
                // member, lands here and leaves uom null.
                default:
                    break;
            }

            return uom;
        }

        /// <summary>
        /// Return the unit that matches the unit id.
        /// </summary>
        /// <param name="gsdUOM">The target unit.</param>
        /// <returns>UnitOfMeasure</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not reviewed.")]
        public static UnitOfMeasure TargetUnitOfMeasureFromTargetUnit(TargetUnit gsdUOM)
        {
            // Stays null for TargetUnit values without a case.
            UnitOfMeasure uom = null;

            // The representation system uses the Unit of measures stored in two different tables.
            // The root data used by all controllers is stored in the client side database.
            // Therefore, a code will refer to a unit of measure based on the value in the local settings database.

            // Since the DomainID is used in the Query method of the XMLUnitSystemManager we have to use the aliased unit id.,
            switch (gsdUOM)
            {
                case TargetUnit.SeedsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["seeds1ac-1"];
                    break;
                case TargetUnit.SeedsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["seeds1ha-1"];
                    break;
                case TargetUnit.PoundsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["lb1ac-1"];
                    break;
                // EnglishTonsPerAcre uses ton1ac-1 while the metric cases use t1ha-1 and t1ac-1,
                // so ton and t are separate keys.
                case TargetUnit.EnglishTonsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["ton1ac-1"];
                    break;
                case TargetUnit.KilogramsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
                    break;
                // OuncesPerAcre uses floz1ac-1 and DryOuncesPerAcre uses ozm1ac-1, so the two come
                // back as distinct TargetUnit values.
                case TargetUnit.OuncesPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["floz1ac-1"];
                    break;
                case TargetUnit.PintsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["pt1ac-1"];
                    break;
                case TargetUnit.QuartsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["qt1ac-1"];
                    break;
                case TargetUnit.GallonsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["gal1ac-1"];
                    break;
                case TargetUnit.OuncesPer1000SquareFeet:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["floz1thsndSqFt-1"];
                    break;
                case TargetUnit.BushelsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["bu1ac-1"];
                    break;
                case TargetUnit.MillilitersPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["ml1ha-1"];
                    break;
                case TargetUnit.LitersPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
                    break;
                case TargetUnit.MetricTonsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["t1ha-1"];
                    break;
                case TargetUnit.SeedPerSquareMeter:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["seeds1m-2"];
                    break;
                case TargetUnit.DryOuncesPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["ozm1ac-1"];
                    break;
                case TargetUnit.GramsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["g1ha-1"];
                    break;
                case TargetUnit.Bags:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["bag"];
                    break;
                case TargetUnit.Percentage:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];
                    break;
                case TargetUnit.BushelsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["bu1ha-1"];
                    break;
                // From here through TonsPerHectare the keys (barrel, sack, cwt, lb1ha-1, kg1ac-1,
                // t1ac-1, ton1ha-1) have no case in TargetUnitFromTargetUnitOfMeasure, so
                // converting back goes through its unit-type fallback and can yield a different
                // TargetUnit.
                case TargetUnit.BarrelsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["barrel1ac-1"];
                    break;
                case TargetUnit.BarrelsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["barrel1ha-1"];
                    break;
                case TargetUnit.SacksPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["sack1ac-1"];
                    break;
                case TargetUnit.SacksPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["sack1ha-1"];
                    break;
                case TargetUnit.HundredWeightPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["cwt1ac-1"];
                    break;
                case TargetUnit.HundredWeightPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["cwt1ha-1"];
                    break;
                case TargetUnit.PoundsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["lb1ha-1"];
                    break;
                case TargetUnit.KilogramsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["kg1ac-1"];
                    break;
                case TargetUnit.MetricTonsPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["t1ac-1"];
                    break;
                case TargetUnit.TonsPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["ton1ha-1"];
                    break;
                case TargetUnit.BalesPerAcre:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["bale1ac-1"];
                    break;
                case TargetUnit.BalesPerHectare:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["bale1ha-1"];
                    break;
                case TargetUnit.LitersPerHour:
                    // The last three cases are per hour, per tonne and a length rather than per
                    // area; the reverse method also reaches them through the utVolumePerTime,
                    // utVolumePerMass and utDistance unit types.
                    uom = UnitSystemManager.Instance.UnitOfMeasures["l1hr-1"];
                    break;
                case TargetUnit.LitersPerMetricTonne:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["l1t-1"];
                    break;
                case TargetUnit.Millimeter:
                    uom = UnitSystemManager.Instance.UnitOfMeasures["mm"];
                    break;
                default:
                    break;
            }
            return uom;
        }

        /// <summary>
        /// Reverses TargetUnitOfMeasureFromTargetUnit by exact match on uom.DomainID. uom must not
        /// be null, and its UnitType must not be null when the DomainID has no case.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not reviewed.")]
        public static TargetUnit TargetUnitFromTargetUnitOfMeasure(UnitOfMeasure uom)
        {
            // From the value in the local setting we must determine the units enum.
            TargetUnit gsdUOM = TargetUnit.Bags;

            // Worked example: DomainID lb1ac-1 gives PoundsPerAcre directly; DomainID kg1ac-1 has
            // no case, so if its UnitType.DomainID is utMassPerArea the result is also
            // PoundsPerAcre.
            switch (uom.DomainID)
            {
                // A C# string switch compares ordinally, so these matches are case-sensitive.
                case "seeds1ac-1":
                    gsdUOM = TargetUnit.SeedsPerAcre;
                    break;
                case "seeds1ha-1":
                    gsdUOM = TargetUnit.SeedsPerHectare;
                    break;
                case "lb1ac-1":
                    gsdUOM = TargetUnit.PoundsPerAcre;
                    break;
                case "ton1ac-1":
                    gsdUOM = TargetUnit.EnglishTonsPerAcre;
                    break;
                case "kg1ha-1":
                    gsdUOM = TargetUnit.KilogramsPerHectare;
                    break;
                case "floz1ac-1":
                    gsdUOM = TargetUnit.OuncesPerAcre;
                    break;
                case "pt1ac-1":
                    gsdUOM = TargetUnit.PintsPerAcre;
                    break;
                case "qt1ac-1":
                    gsdUOM = TargetUnit.QuartsPerAcre;
                    break;
                case "gal1ac-1":
                    gsdUOM = TargetUnit.GallonsPerAcre;
                    break;
                case "floz1thsndSqFt-1":
                    gsdUOM = TargetUnit.OuncesPer1000SquareFeet;
                    break;
                case "bu1ac-1":
                    gsdUOM = TargetUnit.BushelsPerAcre;
                    break;
                case "bu1ha-1":
                    gsdUOM = TargetUnit.BushelsPerHectare;
                    break;
                case "ml1ha-1":
                    gsdUOM = TargetUnit.MillilitersPerHectare;
                    break;
                case "l1ha-1":
                    gsdUOM = TargetUnit.LitersPerHectare;
                    break;
                case "t1ha-1":
                    gsdUOM = TargetUnit.MetricTonsPerHectare;
                    break;
                case "seeds1m-2":
                    gsdUOM = TargetUnit.SeedPerSquareMeter;
                    break;
                case "ozm1ac-1":
                    gsdUOM = TargetUnit.DryOuncesPerAcre;
                    break;
                case "g1ha-1":
                    gsdUOM = TargetUnit.GramsPerHectare;
                    break;
                // A bag unit gives Bags here, through the utContainer fallback, and as the
                // starting value alike.
                case "bag":
                    gsdUOM = TargetUnit.Bags;
                    break;
                case "prcnt":
                    gsdUOM = TargetUnit.Percentage;
                    break;
                case "bale1ac-1":
                    gsdUOM = TargetUnit.BalesPerAcre;
                    break;
                case "bale1ha-1":
                    gsdUOM = TargetUnit.BalesPerHectare;
                    break;
                case "l1hr-1":
                    gsdUOM = TargetUnit.LitersPerHour;
                    break;
                case "l1t-1":
                    gsdUOM = TargetUnit.LitersPerMetricTonne;
                    break;
                case "mm":
                    gsdUOM = TargetUnit.Millimeter;
                    break;
                default:
                    // The fallback picks the acre-based member of each per-area type (seeds,
                    // pounds, gallons, bales), then Percentage, Millimeter, LitersPerMetricTonne
                    // or LitersPerHour; it names the kind of unit, not its scale, and a type
                    // matching no test leaves the starting Bags.
                    if (String.Compare(uom.UnitType.DomainID, "utContainer", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.Bags;
                    }
                    // If it is not a unit that we share with the controller then we use the base unit to determine the Unit type.
                    else if (string.Compare(uom.UnitType.DomainID, "utSeedsPerArea", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.SeedsPerAcre;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utMassPerArea", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.PoundsPerAcre;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utVolumePerArea", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.GallonsPerAcre;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utBalesPerArea", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.BalesPerAcre;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utPercent", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.Percentage;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utDistance", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.Millimeter;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utVolumePerMass", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.LitersPerMetricTonne;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utVolumePerTime", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = TargetUnit.LitersPerHour;
                    }
                    break;
            }

            // The result is always one of the members assigned above; because Bags is also the
            // answer for unmatched units, the result alone cannot tell a real bag unit from an
            // unknown one.
            return gsdUOM;
        }

        /// <summary>
        /// Reverses SourceUnitOfMeasureFromRateUnit; each of the seven DomainIDs that method
        /// produces has a case here, so those RateUnit values come back unchanged. uom must not be
        /// null.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Not reviewed.")]
        public static RateUnit RateUnitFromSourceUnitOfMeasure(UnitOfMeasure uom)
        {
            // From the value in the local setting we must determine the units enum.
            RateUnit gsdUOM = RateUnit.CountPerHectare;

            // Worked example: DomainID kg1ha-1 gives MassInKilogramsPerHectare; a unit with
            // DomainID t1ha-1 and UnitType.DomainID utMassPerArea has no case, so it gives
            // MassInGramsPerHectare.
            switch (uom.DomainID)
            {
                case "seeds1ha-1":
                    gsdUOM = RateUnit.CountPerHectare;
                    break;
                case "g1ha-1":
                    gsdUOM = RateUnit.MassInGramsPerHectare;
                    break;
                case "ml1ha-1":
                    gsdUOM = RateUnit.VolumeInMillilitersPerHectare;
                    break;
                case "kg1ha-1":
                    gsdUOM = RateUnit.MassInKilogramsPerHectare;
                    break;
                case "l1ha-1":
                    gsdUOM = RateUnit.VolumeInLitersPerHectare;
                    break;
                // Only prcntHndth maps to Percentage directly; a unit with DomainID prcnt reaches
                // Percentage only through the utPercent fallback.
                case "prcntHndth":
                    gsdUOM = RateUnit.Percentage;
                    break;
                case "mm":
                    gsdUOM = RateUnit.LengthInMillimeters;
                    break;
                default:
                    // The fallback picks the gram and milliliter members rather than the kilogram
                    // and liter ones; a unit type matching no test keeps the starting
                    // CountPerHectare.
                    if (string.Compare(uom.UnitType.DomainID, "utSeedsPerArea", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = RateUnit.CountPerHectare;
                        break;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utMassPerArea", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = RateUnit.MassInGramsPerHectare;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utVolumePerArea", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = RateUnit.VolumeInMillilitersPerHectare;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utPercent", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = RateUnit.Percentage;
                    }
                    else if (string.Compare(uom.UnitType.DomainID, "utDistance", false, CultureInfo.InvariantCulture) == 0)
                    {
                        gsdUOM = RateUnit.LengthInMillimeters;
                    }
                    break;
            }

            // CountPerHectare is also the result for unmatched units, as Bags is in
            // TargetUnitFromTargetUnitOfMeasure.
            return gsdUOM;
        }
    }
}
