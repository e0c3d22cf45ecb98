using System;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    /// <summary>
    /// An encapsulation of the liquid solution rate of a <see cref="TankMix"/> or <see cref="Product"/>. 
    /// </summary>
    public class SolutionRateLiquid : SolutionRate
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SolutionRateLiquid()
        {
        }

        /// <summary>
        /// Constructor, taking a <see cref="VariableNumber"/> representing a liquid solution rate.
        /// </summary>
        /// <param name="value">A <see cref="VariableNumber"/> representing a liquid solution rate.</param>
        public SolutionRateLiquid(VariableNumber value)
            : base(value)
        {
            Value = value;
        }
        /// <summary>
        /// Same caching rule as the dry rate: Value must reset this flag whenever it changes.
        /// </summary>
        private bool _calculatedTargetValues = false;
        private double _rate;
        private TargetUnit _targetUnit;

        /// <summary>
        /// Gets and sets the application rate value of this <see cref="SolutionRate"/>.  Also resets _calculatedTargetValues to false, so
        /// that next time the target unit and rate are called, they are recalculated.
        /// </summary>
        /// <exception cref="System.ArgumentException">Thrown if the value's target unit of measure has a unit type other than "utVolumePerArea".</exception>
        public override VariableNumber Value
        {
            get { return base.Value; }
            set
            {
                if (value == null)
                {
                    ExceptionManager.Throw(new System.ArgumentNullException(Strings.Value));
                }

                // Unlike the dry check, this comparison is case-sensitive and needs exactly
                // "utVolumePerArea".
                if (    value.TargetUnitOfMeasure.UnitType.DomainID
                    !=  "utVolumePerArea"  )
                {
                    ExceptionManager.Throw(new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Strings.invalidUnitType,"SolutionRateLiquid")));
                }
                
                base.Value = value;
                _calculatedTargetValues = false;
            }
        }

        /// <summary>
        /// Gets the value of this <see cref="SolutionRateLiquid"/>, converted to the rate units GSX expects (liters per hectare).
        /// </summary>
        public override double Rate
        {
            get 
            {
                if (_calculatedTargetValues == false)
                {
                    // The flag is set last, so a failed conversion is tried again on the next read.
                    // The rate is always converted to liters per hectare; for example 10 gal/ac
                    // becomes about 93.5 l/ha.
                    BaseNumber number = new BaseNumber(Value.SourceValue, Value.SourceUnitOfMeasure);
                    number.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
                    _rate = number.TargetValue;

                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Value.TargetUnitOfMeasure);
					
                    // GSX only expects certain units of liquid concentration: 
                    if (    (_targetUnit != TargetUnit.LiquidConcentrationLitersPerHectare)
                        &&  (_targetUnit != TargetUnit.LiquidConcentrationGallonsPerAcre) )
                    {
                        // Any unit other than l/ha or gal/ac falls back to l/ha.
                        _targetUnit = TargetUnit.LiquidConcentrationLitersPerHectare;
                    }
                    _calculatedTargetValues = true;
                }

                return _rate;
            }
        }

        /// <summary>
        /// Gets the <see cref="RateUnit"/>: <see cref="RateUnit.LiquidConcentration"/>.
        /// </summary>
        public override RateUnit RateUnit
        {
            get { return RateUnit.LiquidConcentration; }
        }

        /// <summary>
        /// Gets the <see cref="RallaRia.EquipmentInterface.GSxProviderCommon.TargetUnit"/> that corresponds to the <see cref="Value"/>.
        /// </summary>
        public override TargetUnit TargetUnit
        {
            get 
            {
                if (_calculatedTargetValues == false)
                {
                    // This repeats the block in Rate so either property can fill the cache; keep
                    // both in step.
                    BaseNumber number = new BaseNumber(Value.SourceValue, Value.SourceUnitOfMeasure);
                    number.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
                    _rate = number.TargetValue;

                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Value.TargetUnitOfMeasure);
                    //GSx only expects certain units of liquid concentration.
                    if (    (_targetUnit != TargetUnit.LiquidConcentrationLitersPerHectare)
                        &&  (_targetUnit != TargetUnit.LiquidConcentrationGallonsPerAcre))
                    {
                        _targetUnit = TargetUnit.LiquidConcentrationLitersPerHectare;
                    }
                    _calculatedTargetValues = true;
                }

                return _targetUnit;
            }
        }
    }
}
