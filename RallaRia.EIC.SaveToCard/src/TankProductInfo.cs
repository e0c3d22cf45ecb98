/*
 * Immutable record of one product in a tank mix, keyed by the tank tag, which
 * SetupData.AddTankProductInfo writes as a TankProduct line of tank, category, type tag, product
 * tag, rate, rate unit and target unit.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// One product of a tank mix with its rate and units.
    /// </summary>
    public sealed class TankProductInfo
    {
        private int _tankTagId;
        /// <summary>
        /// The enumerations are named in full by namespace; category and both units reach the card
        /// as their integer values.
        /// </summary>
        private RallaRia.EIC.Models.GSx.Enums.ProductCategory _productCategory;
        private int _productTypeTagId;
        private int _productTagId;
        /// <summary>
        /// Stored unchecked; AddRecord prints it in the invariant culture, so 1.25 is written with
        /// a dot whatever the machine's culture.
        /// </summary>
        private double _rate;
        private RallaRia.EIC.Models.GSx.Enums.RateUnit _rateUnit;
        /// <summary>
        /// Stored as passed; nothing checks that the rate unit and target unit agree.
        /// </summary>
        private RallaRia.EIC.Models.GSx.Enums.TargetUnit _targetUnit;

        public TankProductInfo(int tankTagId, RallaRia.EIC.Models.GSx.Enums.ProductCategory productCategory, int productTypeTagId, int productTagId, double rate, RallaRia.EIC.Models.GSx.Enums.RateUnit rateUnit, RallaRia.EIC.Models.GSx.Enums.TargetUnit targetUnit)
        {
            _tankTagId = tankTagId;
            _productCategory = productCategory;
            _productTypeTagId = productTypeTagId;
            _productTagId = productTagId;
            _rate = rate;
            _rateUnit = rateUnit;
            _targetUnit = targetUnit;
        }

        public int TankTagId
        {
            get { return _tankTagId; }
        }

        public RallaRia.EIC.Models.GSx.Enums.ProductCategory ProductCategory
        {
            get { return _productCategory; }
        }

        public int ProductTypeTagId
        {
            get { return _productTypeTagId; }
        }

        public int ProductTagId
        {
            get { return _productTagId; }
        }

        public double Rate
        {
            get { return _rate; }
        }

        public RallaRia.EIC.Models.GSx.Enums.RateUnit RateUnit
        {
            get { return _rateUnit; }
        }

        public RallaRia.EIC.Models.GSx.Enums.TargetUnit TargetUnit
        {
            get { return _targetUnit; }
        }
    }
}
