using System;
using System.Globalization;

using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary> 
    /// This class is designed to handle input of Liquid Product Rates into GSx Models by converting them into a Variable Number
    /// and a Rate Unit.
    /// </summary>
    public class ProductRateLiquid : ProductRate
    {
        /// <summary>
        /// Rate and TargetUnit are cached together on first read of either getter; this flag marks
        /// the cache as filled and the Value setter clears it.
        /// </summary>
        private bool _calculatedTargetValues;
        private double _rate;
        private TargetUnit _targetUnit;

        /// <summary> 
        /// Default constructor for the
        /// <see cref="Direct.Models.GSx.Export.ProductRateLiquid"/> class.
        /// </summary>
        public ProductRateLiquid()
        {
        }

        /// <summary> 
        /// Constructor for the <see cref="Direct.Models.GSx.Export.ProductRateLiquid"/> class 
        /// with the Value.
        /// </summary> 
        /// <param name="value">The Value which is the amount of Liquid
        /// Product being applied at a given rate. Must be a unit converted by BaseNumber.</param> 
        public ProductRateLiquid(VariableNumber value) : base(value)
        {
            Value = value;
        }

        /// <summary> 
        /// Accessor for the Value.  The Value is designed to hold 
        /// One of 7 possible Target Rate options in the Direct Model.
        /// Please refer to <see cref="Direct.Models.GSx.Enums.TargetUnit"/> for more information.
        /// </summary>
        /// <returns> A Variable Number which is the amount of Liquid
        /// Product being applied at a given rate.</returns>
        /// <exception cref="System.ArgumentException">
        /// Thrown when the value's unit of measure type is not utVolumePerArea.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when value==null.
        /// </exception>
        public override VariableNumber Value
        {
          get
          {
            return base.Value;
          }

          set
          {
            // Null is rejected before the unit check, which would otherwise fail on
            // value.TargetUnitOfMeasure.
            if (value == null)
              throw new System.ArgumentNullException(Models.Value);

            // Only volume-per-area values are accepted, compared case-insensitively with the
            // invariant culture so the check does not depend on the machine locale.
            if (String.Compare(value.TargetUnitOfMeasure.UnitType.DomainID, "utVolumePerArea", true, CultureInfo.InvariantCulture) != 0)
            {
              throw new System.ArgumentException(String.Format(CultureInfo.InvariantCulture, Models.invalidUnitType, "ProductRateLiquid"));
            }

            base.Value = value;
            // Clearing the flag makes the next read of Rate or TargetUnit recompute both from the
            // new value.
            _calculatedTargetValues = false;
          }
        }

        /// <summary> 
        /// Accessor for the Rate in Liters Per Hectare.
        /// </summary>
        /// <returns>A double which is the target value of this ProductRateLiquid which is defaulted to Liters Per
        /// Hectare.</returns>
        public override double Rate
        {
            get
            {
                // Both getters fill _rate and _targetUnit in one pass, so whichever is read first
                // also primes the other.
                if (!_calculatedTargetValues)
                {
                  // The rate is rebuilt from the source value and source unit instead of the
                  // VariableNumber's target value, so it does not pick up the target unit chosen
                  // by the caller. If Value was never set, this line throws on the null base
                  // value.
                  BaseNumber precisionRate = new BaseNumber(this.Value.SourceValue, this.Value.SourceUnitOfMeasure);

                  // AgDM target unit for Liquid Rates will default to "l/ha" always, regardless of how the
                  // value it was supplied with in the constructor was configured.  So we need to re-calculate the rate here, since
                  // the VariableNumber always does some unit conversion calculations.
                  precisionRate.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
                  // The rate is always in litres per hectare, whatever unit the caller picked. For
                  // example, 1 l per 1000 m² gives 10 l/ha, because one hectare is 10000 m².
                  _rate = precisionRate.TargetValue;

                  // The display unit follows the caller's target unit, unlike the rate.
                  _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(this.Value.TargetUnitOfMeasure);
                  // Any target unit outside the seven liquid units falls back to litres per
                  // hectare, so TargetUnit never reports a dry or unknown unit.
                  if (_targetUnit != TargetUnit.LitersPerHectare && _targetUnit != TargetUnit.MillilitersPerHectare &&
                      _targetUnit != TargetUnit.PintsPerAcre && _targetUnit != TargetUnit.GallonsPerAcre && _targetUnit != TargetUnit.OuncesPerAcre &&
                      _targetUnit != TargetUnit.OuncesPer1000SquareFeet && _targetUnit != TargetUnit.QuartsPerAcre)
                  {
                    _targetUnit = TargetUnit.LitersPerHectare;
                  }
                  _calculatedTargetValues = true;
                }
                return _rate;
            }
        }

        /// <summary> 
        /// Accessor for the RateUnit.
        /// </summary>
        /// <returns>A RateUnit which is defaulted to VolumeInLitersPerHectare.  Please see 
        /// <see cref="Direct.Models.GSx.Enums.RateUnit"/> for more information.</returns>
        public override RateUnit RateUnit
        {
            // This is a hard defaulted value for the Liquid Group of Rates.
            get { return RateUnit.VolumeInLitersPerHectare; }
        }

        /// <summary> 
        /// Accessor for the TargetUnit.
        /// </summary>
        /// <returns>A TargetUnit which is the unit of Liquid being applied, which is any one of 
        /// seven different combinations of Volume of Liquid / Per Area
        /// Please see <see cref="Direct.Models.GSx.Enums.TargetUnit"/> for more information.</returns>
        public override TargetUnit TargetUnit
        {
            get
            {
                // This block repeats the Rate getter so the cache fills the same way whichever
                // property is read first. A change to one block must be made in the other too.
                if (!_calculatedTargetValues)
                {
                    BaseNumber precisionRate = new BaseNumber(this.Value.SourceValue, this.Value.SourceUnitOfMeasure);

                    // AgDM target unit for Liquid Rates will default to "l/ha" always, regardless of how the
                    // value it was supplied with in the constructor was configured.  So we need to re-calculate the rate here, since
                    // the VariableNumber always does some unit conversion calculations.
                    precisionRate.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
                    _rate = precisionRate.TargetValue;

                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(this.Value.TargetUnitOfMeasure);
                    if (_targetUnit != TargetUnit.LitersPerHectare && _targetUnit != TargetUnit.MillilitersPerHectare &&
                        _targetUnit != TargetUnit.PintsPerAcre && _targetUnit != TargetUnit.GallonsPerAcre && _targetUnit != TargetUnit.OuncesPerAcre &&
                        _targetUnit != TargetUnit.OuncesPer1000SquareFeet && _targetUnit != TargetUnit.QuartsPerAcre)
                    {
                      _targetUnit = TargetUnit.LitersPerHectare;
                    }
                    _calculatedTargetValues = true;
                }
                return _targetUnit;
            }
        }
    }
}
