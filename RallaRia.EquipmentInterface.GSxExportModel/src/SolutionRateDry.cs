using System;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// An encapsulation of the dry solution rate of a tank mix or product. 
	/// </summary>
	public class SolutionRateDry : SolutionRate
	{
	    /// <summary>
	    /// Default constructor.
	    /// </summary>
	    public SolutionRateDry() 
		{
		}
		
		/// <summary>
		/// Constructor, taking a dry solution <see cref="VariableNumber"/>.
		/// </summary>
		/// <param name="value">A dry solution <see cref="VariableNumber"/>.</param>
		public SolutionRateDry(VariableNumber value) : base(value)
		{
			Value = value;
		}

		/// <summary>
		/// Rate and target unit are computed together on first use and cached; any change to Value
		/// must reset this flag or stale results are returned.
		/// </summary>
		private bool _calculatedTargetValues = false;
		private TargetUnit _targetUnit;
		private double _rate;

        /// <summary>
        /// Gets and sets the application rate value of this <see cref="SolutionRate"/>.  Also resets _calculatedTargetValues to false, so
        /// that next time the target unit and rate are called, they are recalculated.
        /// </summary>
        /// <exception cref="System.ArgumentException">Thrown if the value's target unit of measure has a unit type other than "utMassPerArea".</exception>
		public override VariableNumber Value 
		{
			get { return base.Value; }
			set 
			{
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.Value));
				}

				// A dry rate must have a mass-per-area target unit, compared without regard to
				// case.
				if (String.Compare(value.TargetUnitOfMeasure.UnitType.DomainID, "utMassPerArea", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, Strings.invalidUnitType, "SolutionRateDry")));
				}

				base.Value = value;
				// Cleared after the new value is stored so the next read recomputes both rate and
				// target unit.
				_calculatedTargetValues = false;
			}
		}

	    /// <summary>
	    /// Gets the value of this <see cref="SolutionRateDry"/>, converted to the rate units GSX expects (kilograms per hectare).
	    /// </summary>
	    public override double Rate
		{          
			get 
			{
                if (_calculatedTargetValues == false)
				{
                    // The flag is set only after both values are computed, so if the conversion
                    // throws, the next read tries again.
                    // The conversion starts from the source value and unit, not the target, so the
                    // rate is always in kilograms per hectare; for example 100 lb/ac becomes about
                    // 112 kg/ha.
                    BaseNumber number = new BaseNumber(Value.SourceValue, Value.SourceUnitOfMeasure);
                    number.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
                    _rate = number.TargetValue;

                    // The target unit is taken from the value's target unit of measure, which can
                    // differ from the unit the rate is expressed in.
                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Value.TargetUnitOfMeasure);
                        
                    // GSX only expects certain units of dry concentration: 
                    if (    (_targetUnit != TargetUnit.DryConcentrationKilogramsPerHectare)
                        &&  (_targetUnit != TargetUnit.DryConcentrationPoundsPerAcre)
                        &&  (_targetUnit != TargetUnit.DryConcentrationPoundsPerThousandSquareFeet)  )
                    {
                        // Any unit other than kg/ha, lb/ac or lb/1000 ft² falls back to kg/ha.
                        _targetUnit = TargetUnit.DryConcentrationKilogramsPerHectare;
                    }
                    _calculatedTargetValues = true;
				}

				return _rate; 
			}
		}

	    /// <summary>
	    /// Gets the <see cref="RateUnit"/>: <see cref="RateUnit.DryConcentration"/>.
	    /// </summary>
	    public override RateUnit RateUnit
		{
			get { return RateUnit.DryConcentration; }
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
                    // This block repeats the one in Rate so either property can fill the cache
                    // first; the two must be kept identical.
                    BaseNumber number = new BaseNumber(Value.SourceValue, Value.SourceUnitOfMeasure);
                    number.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
                    _rate = number.TargetValue;

                    _targetUnit = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Value.TargetUnitOfMeasure);
                    
                    // GSX only expects certain units of dry concentration: 
                    if (    (_targetUnit != TargetUnit.DryConcentrationKilogramsPerHectare)
                        &&  (_targetUnit != TargetUnit.DryConcentrationPoundsPerAcre)
                        &&  (_targetUnit != TargetUnit.DryConcentrationPoundsPerThousandSquareFeet)  )
                    {
                        _targetUnit = TargetUnit.DryConcentrationKilogramsPerHectare;
                    }
                    _calculatedTargetValues = true;
                }

				return _targetUnit; 
			}
		}
	}
}
