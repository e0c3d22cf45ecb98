/*
 * Exercises the representation catalogue and the unit system together: formatting and parsing
 * numbers with units, presentation ranges, value merging, locale fallback, and saving edits back
 * to the catalogue's XML. Every test reads the same singletons. Tests that change shared state (a
 * range, the locale, the saved XML) undo the change in a finally block so that later tests in the
 * collection do not see it.
 */
using System.Xml;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using Xunit;

namespace RallaRia.Tests.RepresentationSystem
{
    // The catalogue is one shared singleton, so its tests run in one collection, one after another.
    [Collection("RepresentationManager")]
    public class RepresentationSystemTests
    {
        /// <summary>
        /// Shorthand for the unit catalogue; every unit and unit system below is looked up by its
        /// ID string.
        /// </summary>
        private static UnitSystemManager Units { get { return UnitSystemManager.Instance; } }

        [Fact]
        public void VariableNumberFormatsInPreferenceAndParsesBack()
        {
            VariableRepresentation width = RepresentationInstanceList.vrEquipmentWidth;
            VariableNumber number = new VariableNumber(width, Units.UnitOfMeasures["m"], 12.1934);
            // Targeting the English system's preference makes the number present itself in that
            // system's unit and digit count, here feet with two fractional digits.
            number.SetTarget(width.UnitOfMeasureDefaults[Units.UnitOfMeasureSystems["umsEnglish"]]);
            Assert.Equal(2, number.FractionalDigits);
            string text = number.ToString(false, false);
            // Worked value: 12.1934 m / 0.3048 = 40.0046 ft, so the two-digit text is "40.00", and
            // parsing that text gives exactly 40.00 ft.
            Assert.Equal((12.1934 / 0.3048).ToString("F2"), text);

            // Parse takes the representation ID, the number and the unit ID, separated by spaces.
            VariableNumber parsed = VariableNumber.Parse("vrEquipmentWidth " + text + " ft");
            Assert.Same(width, parsed.Representation);
            Assert.Equal(40.00, parsed.GetValue(Units.UnitOfMeasures["ft"]), 6);
        }

        [Fact]
        public void ValueOutsidePresentationRangeIsRefused()
        {
            UnitOfMeasurePreference metric = RepresentationInstanceList.vrHarvestMoisture.UnitOfMeasureDefaults[Units.UnitOfMeasureSystems["umsMetric"]];
            // The range changes a shared preference, so the finally block removes it even when an
            // assert fails.
            metric.SetMinMaxRange(0, 50);
            try
            {
                VariableNumber inside = new VariableNumber("vrHarvestMoisture", Units.UnitOfMeasures["prcnt"], 20);
                inside.SetTarget(metric);
                VariableNumber outside = new VariableNumber("vrHarvestMoisture", Units.UnitOfMeasures["prcnt"], 70);
                outside.SetTarget(metric);
                Assert.True(inside.ValidatePresentationRange());
                // With the range 0 to 50, 20 % lies inside and 70 % lies outside.
                Assert.False(outside.ValidatePresentationRange());
            }
            finally
            {
                metric.RemoveMinMaxRange();
            }
        }

        [Theory]
        [InlineData(ValueMergeMode.Minimum, 2.0)]
        [InlineData(ValueMergeMode.Maximum, 6.0)]
        [InlineData(ValueMergeMode.Average, 4.0)]
        [InlineData(ValueMergeMode.Total, 12.0)]
        public void ValueMergeMergesInEachMode(ValueMergeMode mode, double expected)
        {
            ValueMerge merge = new ValueMerge(mode);
            foreach (double value in new[] { 4.0, 2.0, 6.0 })
                merge.AddValue(new VariableNumber("vrYieldWetMass", Units.UnitOfMeasures["kg"], value));
            // Worked numbers for the values 4, 2 and 6: minimum 2, maximum 6, average 12 / 3 = 4,
            // total 12.
            Assert.Equal(expected, ((INumber)merge.GetResult()).GetValue(Units.UnitOfMeasures["kg"]), 6);
        }

        [Fact]
        public void ValueMergeOfTypeUsesTheRepresentationsMode()
        {
            // A rate (a unit type with a denominator) averages mutually exclusive samples.
            ValueMerge merge = new ValueMerge(ValueMergeType.MutuallyExclusiveSamples);
            merge.AddValue(new VariableNumber("vrAppRateMassControl", Units.UnitOfMeasures["kg1ha-1"], 100));
            merge.AddValue(new VariableNumber("vrAppRateMassControl", Units.UnitOfMeasures["kg1ha-1"], 300));
            // (100 + 300) / 2 = 200.
            Assert.Equal(200, ((INumber)merge.GetResult()).GetValue(Units.UnitOfMeasures["kg1ha-1"]), 6);
            ValueMerge random = new ValueMerge(ValueMergeMode.RandomSample);
            random.AddValue(new VariableNumber("vrAppRateMassControl", Units.UnitOfMeasures["kg1ha-1"], 5));
            // With a single sample, the random mode can only return that sample, 5.
            Assert.Equal(5, ((INumber)random.GetResult()).GetValue(Units.UnitOfMeasures["kg1ha-1"]), 6);
        }

        [Fact]
        public void LocaleWithoutNamesFallsBackToEnglish()
        {
            RepresentationManager manager = RepresentationManager.Instance;
            string old = manager.Locale;
            try
            {
                manager.Locale = "fr-FR";
                // No French names exist, so the representation falls back to its English names and
                // reports "en" as its locale.
                Representation moisture = manager.Representations["vrHarvestMoisture"];
                Assert.Equal("en", moisture.CurrentLocale);
                Assert.Equal("Harvest moisture", moisture.Name);
            }
            finally
            {
                manager.Locale = old;
            }
        }

        [Fact]
        public void SaveWritesAnEditedRepresentationBack()
        {
            RepresentationManager manager = RepresentationManager.Instance;
            VariableRepresentation latency = RepresentationInstanceList.vrLatency;
            // Save raises the minor content version by one, so the old value is read first for
            // comparison.
            int minor = manager.ContentVersionMinor;
            latency.SetMinMaxRange(0, 9);
            manager.Save();
            try
            {
                XmlNamespaceManager ns = new XmlNamespaceManager(manager.XmlContents.NameTable);
                ns.AddNamespace("ns", RepresentationManager.DefaultNameSpace);
                // XPath needs the prefix bound to the catalogue's default namespace; without it
                // the query matches nothing.
                XmlElement range = (XmlElement)manager.XmlContents.SelectSingleNode(
                    "//ns:VariableRepresentation[@domainID='vrLatency']/ns:PresentationRange", ns);
                Assert.Equal("9", range.GetAttribute("maxValue"));
                Assert.Equal(minor + 1, manager.ContentVersionMinor);
            }
            finally
            {
                // Removing the range and saving again restores the catalogue for later tests; this
                // second save raises the minor version once more.
                latency.RemoveMinMaxRange();
                manager.Save();
            }
        }
    }
}
