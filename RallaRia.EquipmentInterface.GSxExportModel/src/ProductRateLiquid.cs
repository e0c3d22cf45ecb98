/*
 * Expresses a liquid, volume-per-area product rate. The Value setter accepts only numbers whose
 * target unit type is utVolumePerArea, then hands them to the base setter for the vrSolutionRate
 * check and clears the cache flag. Rate and TargetUnit share one lazy computation: whichever is
 * read first converts the source value to l1ha-1, maps the target unit, and keeps both results
 * until Value is assigned again.
 */
using System;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EquipmentInterface.GSxProviderCommon;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class ProductRateLiquid : ProductRate
    {
        private bool _calculatedTargetValues = false;
        private double _rate;
        private TargetUnit _targetUnit; 

        /// <summary>
        /// Leaves Value null, so Value must be assigned before Rate or TargetUnit is read, because
        /// both dereference it.
        /// </summary>
        public ProductRateLiquid() : base() { }
        /// <summary>
        /// The base constructor already stored value; assigning Value again applies the
        /// volume-per-area unit check and resets the cache.
        /// </summary>
        public ProductRateLiquid(VariableNumber value) : base(value) 
		{
                Value = value;
        }
        
        public override VariableNumber Value 
        {
            get
            {
                return base.Value;
            }
            set
            {
                if(value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.Value));
                }
                // Case-insensitive under the invariant culture, so a differently cased
                // utVolumePerArea is accepted.
                if (String.Compare(value.TargetUnitOfMeasure.UnitType.DomainID, "utVolumePerArea", true, CultureInfo.InvariantCulture) != 0)
                {
                    ExceptionManager.Throw(new ArgumentException(string.Format(CultureInfo.InvariantCulture,Strings.invalidUnitType, "ProductRateLiquid")));
                }
                base.Value = value;
                // Only a new assignment clears the cache; changing the same VariableNumber object
                // in place does not recompute Rate or TargetUnit.
                _calculatedTargetValues = false;
            }
        }

        
        public override double Rate
        {
            get
            {
                if(!_calculatedTargetValues)
                {
                    // Rate is always converted to l1ha-1 from the source value and unit,
                    // independent of TargetUnit. So a TargetUnit of VolumePerAreaPintsPerAc still
                    // comes with a Rate in liters per hectare.
                    BaseNumber largeNumber = new BaseNumber(Value.SourceValue, Value.SourceUnitOfMeasure);
                    largeNumber.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
                    _rate = largeNumber.TargetValue;

                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Value.TargetUnitOfMeasure);
                    // Seven volume-per-area units are kept as mapped. Any other result, including
                    // a mass unit, falls back to VolumePerAreaLiqtersPerHa, the unit Rate is given
                    // in.
                    if(_targetUnit !=  TargetUnit.VolumePerAreaLiqtersPerHa 
                        && _targetUnit != TargetUnit.VolumePerAreaPintsPerAc
                        && _targetUnit != TargetUnit.VolumePerAreaOzPerAc
                        && _targetUnit != TargetUnit.VolumePerAreaQtPer1k2
                        && _targetUnit != TargetUnit.VolumePerAreaOzPer1k2
                        && _targetUnit != TargetUnit.VolumePerAreaFlOzPer1k2
                        && _targetUnit != TargetUnit.VolumePerAreaPintsPer1k2)
                    {
                        _targetUnit = TargetUnit.VolumePerAreaLiqtersPerHa;
                    }
                    _calculatedTargetValues = true;
                }
                return _rate;
            }
        }
        
        public override RateUnit RateUnit
        {
            get
            {
                return RateUnit.PrLiquid;
            }
        }
        
        public override TargetUnit TargetUnit
        {
            get
            {
                // Identical to the block in Rate, so reading TargetUnit first also fills _rate and
                // sets the flag.
                if(!_calculatedTargetValues)
                {
                    BaseNumber largeNumber = new BaseNumber(Value.SourceValue, Value.SourceUnitOfMeasure);
                    largeNumber.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
                    _rate = largeNumber.TargetValue;

                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Value.TargetUnitOfMeasure);
                    if(_targetUnit !=  TargetUnit.VolumePerAreaLiqtersPerHa 
                        && _targetUnit != TargetUnit.VolumePerAreaPintsPerAc
                        && _targetUnit != TargetUnit.VolumePerAreaOzPerAc
                        && _targetUnit != TargetUnit.VolumePerAreaQtPer1k2
                        && _targetUnit != TargetUnit.VolumePerAreaOzPer1k2
                        && _targetUnit != TargetUnit.VolumePerAreaFlOzPer1k2
                        && _targetUnit != TargetUnit.VolumePerAreaPintsPer1k2)
                    {
                        _targetUnit = TargetUnit.VolumePerAreaLiqtersPerHa;
                    }
                    _calculatedTargetValues = true;
                    
                }
                return _targetUnit;
            }
        }
    }
}
