/*
 * Checks the unit system through the UnitSystemManager singleton. It covers conversions between
 * catalogue units, compound units built on demand from ids such as lb1ac-1, simplification of unit
 * products, BaseNumber arithmetic across units with and without a target unit, equality of null
 * numbers, and refusal of unknown ids and mismatched unit types. Converted values are compared to
 * a fixed number of decimals.
 */
using System.Collections;
using RallaRia.UnitSystem;
using Xunit;

namespace RallaRia.Tests.UnitSystem
{
    public class UnitSystemTests
    {
        private static UnitOfMeasure Uom(string id)
        {
            return UnitSystemManager.Instance.UnitOfMeasures[id];
        }

        [Fact]
        public void ConvertsScalarAndCompoundUnits()
        {
            Assert.Equal(25.4, Uom("in").ConvertTo(Uom("mm"), 1), 9);
            // Offset conversion: 32 °F is 0 °C, so the conversion shifts the value as well as
            // scaling it.
            Assert.Equal(0.0, Uom("F").ConvertTo(Uom("C"), 32), 9);
            // lb/ac and kg/ha are not in the catalogue; both are built from their ids.
            Assert.Equal(1.120851, Uom("lb1ac-1").ConvertTo(Uom("kg1ha-1"), 1), 6);
            // One hectare is 10000 m², so 1 seed per m² is 10000 per ha.
            Assert.Equal(10000.0, Uom("seeds1m-2").ConvertTo(Uom("seeds1ha-1"), 1), 6);
        }

        [Fact]
        public void BuildsCompoundUnitFromItsId()
        {
            UnitOfMeasure uom = Uom("floz1thsndSqFt-1");
            Assert.IsType<UnitOfMeasureComposite>(uom);
            Assert.Equal("floz1thsndSqFt-1", uom.DomainID);
            Assert.Equal("fl oz/1000 ft^2", uom.Label);
            Assert.Equal("utVolumePerArea", uom.UnitType.DomainID);
            // A second lookup returns the same instance, so the built unit is kept in the
            // catalogue after the first request.
            Assert.Same(uom, Uom("floz1thsndSqFt-1"));
            Assert.True(uom.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]));
        }

        [Fact]
        public void SimplifiesComponents()
        {
            double value = 5;
            var components = new ArrayList { new UnitOfMeasureComponent(Uom("m"), 1), new UnitOfMeasureComponent(Uom("cm"), 1) };
            // m × cm becomes m² and the factor moves into value: 5 m·cm = 5 × 0.01 m² = 0.05 m².
            UnitOfMeasure uom = UnitSystemManager.Instance.Simplify(ref value, components, false);
            Assert.Equal("m2", uom.DomainID);
            Assert.Equal(0.05, value, 9);

            value = 3;
            components = new ArrayList { new UnitOfMeasureComponent(Uom("kg1ha-1"), 1), new UnitOfMeasureComponent(Uom("ac"), 1) };
            // kg/ha × ac cancels area into kg, scaling 3 by 0.40468564224 ha per acre.
            Assert.Same(Uom("kg"), UnitSystemManager.Instance.Simplify(ref value, components, false));
            Assert.Equal(3 * 0.40468564224, value, 9);
        }

        [Fact]
        public void CalculatesAcrossUnits()
        {
            BaseNumber sum = new BaseNumber(1, Uom("km")) + new BaseNumber(500, Uom("m"));
            // The sum keeps the left operand's unit: 1 km + 500 m = 1.5 km.
            Assert.Equal(1.5, sum.SourceValue, 9);
            Assert.Same(Uom("km"), sum.SourceUnitOfMeasure);

            BaseNumber rate = new BaseNumber(100, Uom("lb")) / new BaseNumber(2, Uom("ac"));
            Assert.Equal("lb1ac-1", rate.SourceUnitOfMeasure.DomainID);
            Assert.Equal(50.0, rate.SourceValue, 9);
            // 50 lb/ac × 1.120851 ≈ 56.0426 kg/ha.
            Assert.Equal(56.0426, new BaseNumber(50, rate.SourceUnitOfMeasure, Uom("kg1ha-1")).TargetValue, 4);

            // Same unit types cancel into the dimensionless ratio: 1000 m / 500 m = 2.
            BaseNumber ratio = new BaseNumber(1, Uom("km")) / new BaseNumber(500, Uom("m"));
            Assert.Equal("ratio", ratio.SourceUnitOfMeasure.DomainID);
            Assert.Equal(2.0, ratio.SourceValue, 9);
        }

        [Fact]
        public void DividesACountByARateBuiltFromAProduct()
        {
            BaseNumber area = new BaseNumber(1, Uom("m")) * new BaseNumber(1, Uom("m"));
            BaseNumber rate = new BaseNumber(1000, Uom("seeds")) / area;
            // 1000 seeds over the m² product gives a seeds-per-m² rate; 1000 seeds / 500 seeds per
            // m² = 2 m², so dividing by that rate recovers an area.
            BaseNumber back = new BaseNumber(1000, Uom("seeds")) / new BaseNumber(500, rate.SourceUnitOfMeasure);
            Assert.Equal("m2", back.SourceUnitOfMeasure.DomainID);
            Assert.Equal(2.0, back.SourceValue, 9);
        }

        [Fact]
        public void KeepsTheTargetUnitAfterAnUntargetedCalculation()
        {
            BaseNumber km = new BaseNumber(2, Uom("km")), m = new BaseNumber(3, Uom("m"));
            Assert.NotSame(Uom("ha"), (km * m).SourceUnitOfMeasure);
            // With a target unit, 2 km × 3 m = 2000 m × 3 m = 6000 m² = 0.6 ha.
            BaseNumber area = BaseNumber.Multiply(km, m, Uom("ha"));
            Assert.Same(Uom("ha"), area.SourceUnitOfMeasure);
            Assert.Equal(0.6, area.SourceValue, 9);

            BaseNumber lb = new BaseNumber(100, Uom("lb")), ac = new BaseNumber(2, Uom("ac"));
            Assert.Equal("lb1ac-1", (lb / ac).SourceUnitOfMeasure.DomainID);
            BaseNumber rate = BaseNumber.Divide(lb, ac, Uom("kg1ha-1"));
            Assert.Same(Uom("kg1ha-1"), rate.SourceUnitOfMeasure);
            Assert.Equal(56.0426, rate.SourceValue, 4);
        }

        [Fact]
        public void NullNumberDiffersFromANonNullOneAndLeavesItAlone()
        {
            var metre = new LWNumber(1, Uom("m"));
            // A default number never equals a real one, whichever comparison is used.
            Assert.False(new LWNumber().Equals(metre));
            Assert.False(new LWNumber().IsEqual(metre));
            // The comparisons leave the other number's source and target units as they were.
            Assert.Same(Uom("m"), metre.SourceUnitOfMeasure);
            var km = new BaseNumber(1, Uom("km"), Uom("m"));
            Assert.False(new BaseNumber().IsEqual(km));
            Assert.Same(Uom("m"), km.TargetUnitOfMeasure);
        }

        [Fact]
        public void RefusesUnknownIdsAndOtherUnitTypes()
        {
            Assert.Null(Uom("furlong"));
            // A compound id with one unknown part also yields null rather than a partial unit.
            Assert.Null(Uom("kg1furlong-1"));
            Assert.Throws<UOMUnitTypeException>(() => Uom("kg").ConvertTo(Uom("m"), 1));
            // Mass per area and volume per area are different unit types, so the conversion
            // throws.
            Assert.Throws<UOMUnitTypeException>(() => Uom("kg1ha-1").ConvertTo(Uom("l1ha-1"), 1));
            // Adding mass to length throws ArgumentException rather than a unit-type exception.
            Assert.Throws<System.ArgumentException>(() => new BaseNumber(1, Uom("kg")) + new BaseNumber(1, Uom("m")));
        }
    }
}
