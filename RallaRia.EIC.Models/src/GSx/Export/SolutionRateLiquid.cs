/*
 * Holds a volume-per-area VariableNumber and rejects any other unit type. It exposes the amount
 * converted to l/ha, plus a display unit limited to l/ha or gal/ac. The Value setter stores the
 * number and clears a cache flag. Whichever of Rate or TargetUnit is read first computes both
 * results and sets the flag. Both getters read Value, so it must be set first.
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
	/// Summary description for SolutionRateLiquid.
	/// </summary>
	public class SolutionRateLiquid : SolutionRate
	{
		#region Constructors

		public SolutionRateLiquid()
		{
		}

		/// <param name="value"></param>
		public SolutionRateLiquid(  RS.VariableNumber  value  ) : base ( value )
		{			
			// Assigning through the property runs the null and unit checks and clears the cache
			// flag.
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
				// This is an exact, case-sensitive comparison, unlike the case-insensitive check
				// in SolutionRateDry.
				if( value.TargetUnitOfMeasure.UnitType.DomainID != "utVolumePerArea" )
				{
					throw new ArgumentException( string.Format( CultureInfo.InvariantCulture, Models.invalidUnitType, "SolutionRateLiquid" ) );
				}
				base.Value = value;
				// Clearing the flag after storing makes the next Rate or TargetUnit read recompute
				// both from the new value.
				_calculatedTargetValues = false;
			}
		}

		public override double Rate
		{
			get 
			{
				if( !_calculatedTargetValues )
				{
					// Converts into l/ha; for example 10 gal/ac becomes about 93.5 l/ha.
					UMS.BaseNumber tnUOM = new UMS.BaseNumber(this.Value.SourceValue, this.Value.SourceUnitOfMeasure);
					tnUOM.TargetUnitOfMeasure = UMS.UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
					
					// _rate always holds l/ha, built from the source value and unit rather than
					// the caller's target unit.
					this._rate = tnUOM.TargetValue;
					this._targetUnit = G.TargetUnitFromTargetUnitOfMeasure( this.Value.TargetUnitOfMeasure );
					// Only l/ha and gal/ac are kept as the display unit; anything else falls back
					// to l/ha.
					if( this._targetUnit != EG.TargetUnit.LitersPerHectare && this._targetUnit != EG.TargetUnit.GallonsPerAcre )
					{
						this._targetUnit = EG.TargetUnit.LitersPerHectare;
					}				
					// The flag is set only after both fields are filled, so a conversion that
					// throws is retried on the next read.
					_calculatedTargetValues = true;
				}
				return this._rate;
			}
		}
		
		public override EG.RateUnit RateUnit
		{
			// Fixed for liquid solutions, and it matches the unit Rate is converted to.
			get { return EG.RateUnit.VolumeInLitersPerHectare; }
		}

		public override EG.TargetUnit TargetUnit
		{
			get 
			{
				// Repeats the Rate getter so both fields fill the same way whichever property is
				// read first. Edit both blocks together.
				if( !_calculatedTargetValues )
				{
					UMS.BaseNumber tnUOM = new UMS.BaseNumber(this.Value.SourceValue, this.Value.SourceUnitOfMeasure);
					tnUOM.TargetUnitOfMeasure = UMS.UnitSystemManager.Instance.UnitOfMeasures["l1ha-1"];
					
					this._rate = tnUOM.TargetValue;
					this._targetUnit = G.TargetUnitFromTargetUnitOfMeasure( this.Value.TargetUnitOfMeasure );
					if( this._targetUnit != EG.TargetUnit.LitersPerHectare && this._targetUnit != EG.TargetUnit.GallonsPerAcre )
					{
						this._targetUnit = EG.TargetUnit.LitersPerHectare;
					}				
					_calculatedTargetValues = true;
				}
				return this._targetUnit;
			}
		}
		#endregion



		#region Fields

		/// <summary>
		/// Set once both cached fields are computed, and cleared by the Value setter.
		/// </summary>
		private bool _calculatedTargetValues;

		private double _rate;

		private EG.TargetUnit _targetUnit;

		#endregion
	}
}
