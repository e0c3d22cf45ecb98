/*
 * SolutionRateDry is the mass-per-area case of SolutionRate. Setting Value checks the target unit
 * type, stores the value in the base and clears a cache flag. The first later read of Rate or
 * TargetUnit converts the source value to kg/ha and picks a target unit, filling both cached
 * fields at once. Reading either one needs Value to have been set first.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;
	using System.Globalization;

	using RS   = RallaRia.RepresentationSystem;
	using UMS  = RallaRia.UnitSystem;
	using EG   = RallaRia.EIC.Models.GSx.Enums;
	using G    = RallaRia.EIC.Models.GSx.Common.GSxUtilities;
	using JDC  = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for SolutionRateDry.
	/// </summary>
	public class SolutionRateDry : SolutionRate
	{
		#region Constructors

		public SolutionRateDry()
		{
		}

		/// <param name="value"></param>
		public SolutionRateDry(  RS.VariableNumber  value  ) : base ( value )
		{
			// The base constructor has already checked the domain. Assigning through the override
			// also enforces the utMassPerArea unit type, which the base constructor alone would
			// skip.
			Value = value;
		}
		#endregion



		#region Properties
		
		public override RS.VariableNumber Value
		{
			get { return base.Value; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.Value );
				}
				if( string.Compare( value.TargetUnitOfMeasure.UnitType.DomainID, "utMassPerArea", true, CultureInfo.InvariantCulture ) != 0 )
				{
					throw new ArgumentException( string.Format( CultureInfo.InvariantCulture, Models.invalidUnitType, "SolutionRateDry" ) );
				}
				// This goes through the base setter, so the vrSolutionRate domain rule still
				// applies. The flag is cleared only after that succeeds, so Rate and TargetUnit
				// are worked out again for the new value.
				base.Value = value;
				_calculatedTargetValues = false;
			}
		}

		public override double Rate
		{
			get 
			{
				if( !_calculatedTargetValues )
				{
					// The flag is set only after both values are worked out, so if the conversion
					// throws, the next read tries again.
					// Converts the source value into kg/ha whatever the display unit is; for
					// example 100 lb/ac becomes about 112 kg/ha.
					UMS.BaseNumber tnUOM = new UMS.BaseNumber(this.Value.SourceValue, this.Value.SourceUnitOfMeasure);
					tnUOM.TargetUnitOfMeasure = UMS.UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
			
					this._rate = tnUOM.TargetValue;
					this._targetUnit = G.TargetUnitFromTargetUnitOfMeasure( this.Value.TargetUnitOfMeasure );
					// Only kilograms per hectare, pounds per acre and English tons per acre are
					// kept, and any other unit from the helper becomes KilogramsPerHectare. This
					// affects only TargetUnit, since _rate is always in kg/ha.
					if( this._targetUnit != EG.TargetUnit.KilogramsPerHectare && this._targetUnit != EG.TargetUnit.PoundsPerAcre && this._targetUnit != EG.TargetUnit.EnglishTonsPerAcre )
					{
						this._targetUnit = EG.TargetUnit.KilogramsPerHectare;
					}				
					_calculatedTargetValues = true;
				}
				return this._rate;
			}
		}
		
		public override EG.RateUnit RateUnit
		{
			// This is a constant that matches the kg/ha conversion in Rate, whatever TargetUnit
			// reports.
			get { return EG.RateUnit.MassInKilogramsPerHectare; }
		}

		public override EG.TargetUnit TargetUnit
		{
			get 
			{
				// This repeats the computation in Rate, so whichever of the two is read first
				// fills both cached values.
				if( !_calculatedTargetValues )
				{
					UMS.BaseNumber tnUOM = new UMS.BaseNumber(this.Value.SourceValue, this.Value.SourceUnitOfMeasure);
					tnUOM.TargetUnitOfMeasure = UMS.UnitSystemManager.Instance.UnitOfMeasures["kg1ha-1"];
			
					this._rate = tnUOM.TargetValue;
					this._targetUnit = G.TargetUnitFromTargetUnitOfMeasure( this.Value.TargetUnitOfMeasure );
					if( this._targetUnit != EG.TargetUnit.KilogramsPerHectare && this._targetUnit != EG.TargetUnit.PoundsPerAcre && this._targetUnit != EG.TargetUnit.EnglishTonsPerAcre )
					{
						this._targetUnit = EG.TargetUnit.KilogramsPerHectare;
					}				
					_calculatedTargetValues = true;
				}
				return this._targetUnit;
			}
		}
		#endregion



		#region Fields

		private bool _calculatedTargetValues;

		private EG.TargetUnit _targetUnit;

		private double _rate;

		#endregion
	}
}
