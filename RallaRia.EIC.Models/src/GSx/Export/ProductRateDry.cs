using System;
using System.Globalization;

using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary> 
    /// This class is designed to handle input of Dry Product Rates into GSx Models by converting them into a Variable Number
    /// and a Rate Unit.
    /// </summary>
    public class ProductRateDry : ProductRate
    {
        /// <summary>
        /// This flag works as in the liquid rate: it covers both cached fields and is cleared by
        /// the Value setter.
        /// </summary>
        private bool _calculatedTargetValues;
        private TargetUnit _targetUnit;
        private double _rate;

        /// <summary> 
        /// Default constructor for the
        /// <see cref="Direct.Models.GSx.Export.ProductRateDry"/> class.
        /// </summary>
        public ProductRateDry()
        {
        }

        /// <summary> 
        /// Constructor for the <see cref="Direct.Models.GSx.Export.ProductRateDry"/> class 
        /// with the Value.
        /// </summary> 
        /// <param name="value">The Value which is the amount of Dry
        /// Product being applied at a given rate. Must be a unit converted by BaseNumber.</param> 
        public ProductRateDry(VariableNumber value) : base(value)
        {
            Value = value;
        }

        /// <summary> 
        /// Accessor for the Value.  The Value is designed to hold 
        /// One of 3 possible Target Rate options in the Direct Model.
        /// Please refer to <see cref="Direct.Models.GSx.Enums.TargetUnit"/> for more information.
        /// </summary>
        /// <returns> A Variable Number which is the amount of Dry
        /// Product being applied at a given rate.</returns>
        /// <exception cref="System.ArgumentException">
        /// Thrown when the value's unit of measure type is not utMassPerArea.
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
            // Null is checked first, because the unit check would otherwise dereference it.
            if (value == null)
              throw new System.ArgumentNullException(Models.Value);

            // Only mass-per-area values are accepted, using a case-insensitive invariant-culture
            // comparison.
            if (String.Compare(value.TargetUnitOfMeasure.UnitType.DomainID, "utMassPerArea", true, CultureInfo.InvariantCulture) != 0)
            {
              throw new System.ArgumentException(String.Format(CultureInfo.InvariantCulture, Models.invalidUnitType, "ProductRateDry"));
            }

            base.Value = value;
            // Setting a new value invalidates the cached rate and target unit.
            _calculatedTargetValues = false;
          }
        }

        /// <summary> 
        /// Accessor for the Rate in Kilograms Per Hectare.
        /// </summary>
        /// <returns>A double which is the target value of this ProductRateDry which is defaulted to Kilograms Per 
        /// Hectare.</returns>
        public override double Rate
        {
            get
            {
                if (!_calculatedTargetValues)
                {
                  // The rate is rebuilt from the source value and source unit so the conversion
                  // does not depend on the caller's target unit.
                  BaseNumber precisionRate = new BaseNumber(this.Value.SourceValue, this.Value.SourceUnitOfMeasure);

                  // AgDM target unit for Dry Rates will default to "kg/ha" always, regardless of how the
                  // value it was supplied with in the constructor was configured.  So we need to re-calculate the rate here, since
                  // the VariableNumber always does some unit conversion calculations.
                  precisionRate.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
                  // The rate is always in kilograms per hectare. For example, 1 t/ha gives 1000.
                  _rate = precisionRate.TargetValue;

                  _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(this.Value.TargetUnitOfMeasure);
                  // Any target unit other than the three dry units falls back to kilograms per
                  // hectare.
                  if (_targetUnit != TargetUnit.KilogramsPerHectare && _targetUnit != TargetUnit.PoundsPerAcre && _targetUnit != TargetUnit.EnglishTonsPerAcre)
                  {
                    _targetUnit = TargetUnit.KilogramsPerHectare;
                  }
                  _calculatedTargetValues = true;
                }
                return _rate;
            }
        }

        /// <summary> 
        /// Accessor for the RateUnit.
        /// </summary>
        /// <returns>A RateUnit which is defaulted to MassInKilogramsPerHectare.  Please see 
        /// <see cref="Direct.Models.GSx.Enums.RateUnit"/> for more information.</returns>
        public override RateUnit RateUnit
        {
            // This is a hard defaulted value for the Dry Group of Rates.
            get { return RateUnit.MassInKilogramsPerHectare; }
        }
        
        /// <summary> 
        /// Accessor for the TargetUnit.
        /// </summary>
        /// <returns>A TargetUnit which is the unit of Dry being applied, which is any one of 
        /// three different combinations of Mass of Dry / Per Area
        /// Please see <see cref="Direct.Models.GSx.Enums.TargetUnit"/> for more information.</returns>
        public override TargetUnit TargetUnit
        {
            get
            {
                // This block duplicates the Rate getter's computation so either property fills
                // both cached fields; keep the two blocks in step.
                if (!_calculatedTargetValues)
                {
                  BaseNumber precisionRate = new BaseNumber(this.Value.SourceValue, this.Value.SourceUnitOfMeasure);

                  // AgDM target unit for Dry Rates will default to "kg/ha" always, regardless of how the
                  // value it was supplied with in the constructor was configured.  So we need to re-calculate the rate here, since
                  // the VariableNumber always does some unit conversion calculations.
                  precisionRate.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
                  _rate = precisionRate.TargetValue;

                  _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(this.Value.TargetUnitOfMeasure);
                  if (_targetUnit != TargetUnit.KilogramsPerHectare && _targetUnit != TargetUnit.PoundsPerAcre && _targetUnit != TargetUnit.EnglishTonsPerAcre)
                  {
                    _targetUnit = TargetUnit.KilogramsPerHectare;
                  }
                  _calculatedTargetValues = true;
                }
                return _targetUnit;
            }
        }
    }
}
