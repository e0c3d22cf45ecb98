/*
 * Expresses a dry, mass-per-area product rate. The Value setter accepts only numbers whose target
 * unit type is utMassPerArea, then passes them to the base setter for the vrSolutionRate check and
 * clears the cache flag. Rate and TargetUnit share one lazy computation: whichever is read first
 * fills both, and both stay cached until Value is assigned again.
 */
using System;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EquipmentInterface.GSxProviderCommon;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class ProductRateDry : ProductRate
    {
        private bool _calculatedTargetValues = false;
        private TargetUnit _targetUnit; 
        private double _rate;
        /// <summary>
        /// Leaves Value null, so Value must be set before Rate or TargetUnit is read, because both
        /// dereference it.
        /// </summary>
        public ProductRateDry() : base() {}

        /// <summary>
        /// The base constructor has already stored value; assigning Value again runs the
        /// mass-per-area unit check and resets the cache flag.
        /// </summary>
        public ProductRateDry(VariableNumber value) : base(value) 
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

                // The comparison ignores case under the invariant culture, so utmassperarea also
                // passes.
                if (String.Compare(value.TargetUnitOfMeasure.UnitType.DomainID, "utMassPerArea", true, CultureInfo.InvariantCulture) != 0)
                {
                    ExceptionManager.Throw(new ArgumentException(string.Format(CultureInfo.InvariantCulture,Strings.invalidUnitType, "ProductRateDry")));
                }
                
                base.Value = value;
                // Only assigning Value clears the cache; changes made inside the same
                // VariableNumber object leave the old Rate and TargetUnit in place.
                _calculatedTargetValues = false;
            }
        }
        
        public override double Rate 
        {
            get
            {
                if(!_calculatedTargetValues)
                {
                    // Rate is always converted to kg1ha-1 from the source value and unit, whatever
                    // TargetUnit reports. So a TargetUnit of MassPerAreaLbPer1k2 still comes with
                    // a Rate in kilograms per hectare.
                    BaseNumber largeNumber = new BaseNumber(Value.SourceValue, Value.SourceUnitOfMeasure);
                    largeNumber.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
                    _rate = largeNumber.TargetValue;

                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Value.TargetUnitOfMeasure);
                    // Any mapped unit outside the three mass-per-area kinds falls back to
                    // MassPerAreaKgPerHa, which matches the unit Rate is expressed in.
                    if(_targetUnit != TargetUnit.MassPerAreaKgPerHa 
                        && _targetUnit != TargetUnit.MassPerAreaLbPer1k2
                        && _targetUnit != TargetUnit.MassPerAreaOzPer1k2 )
                    {
                        _targetUnit = TargetUnit.MassPerAreaKgPerHa;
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
                return RateUnit.PrDry;
            }
        }
        
        
        public override TargetUnit TargetUnit
        {
            get
            {
                // Same computation as Rate, so reading TargetUnit first also fills _rate and sets
                // the flag.
                if(!_calculatedTargetValues)
                {
                    BaseNumber largeNumber = new BaseNumber(Value.SourceValue, Value.SourceUnitOfMeasure);
                    largeNumber.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
                    _rate = largeNumber.TargetValue;

                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Value.TargetUnitOfMeasure);
                    if(_targetUnit != TargetUnit.MassPerAreaKgPerHa 
                        && _targetUnit != TargetUnit.MassPerAreaLbPer1k2
                        && _targetUnit != TargetUnit.MassPerAreaOzPer1k2 )
                    {
                        _targetUnit = TargetUnit.MassPerAreaKgPerHa;
                    }
                    _calculatedTargetValues = true;
                }
                return _targetUnit;
            }
        }
    }
}
