/*
 * SolutionRate is an abstract base with the same shape as ProductRate. It stores a VariableNumber
 * whose domain ID must start with vrSolutionRate and leaves Rate, RateUnit and TargetUnit to
 * subclasses such as SolutionRateDry.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

	using RS  = RallaRia.RepresentationSystem;
	using UMS = RallaRia.UnitSystem;
	using EG  = RallaRia.EIC.Models.GSx.Enums;
	using G   = RallaRia.EIC.Models.GSx.Common.GSxUtilities;
	using JDC = RallaRia.Utilities.StringValidation;
 
	/// <summary>
	/// Summary description for SolutionRate.
	/// </summary>
	public abstract class SolutionRate
	{
		#region Constructors

		public SolutionRate()
		{
		}

		/// <param name="value"></param>
		public SolutionRate(  RS.VariableNumber  value  )
		{
			// The base constructor stores the value directly and does not call the virtual Value
			// setter. A subclass that adds rules must therefore apply them itself, as
			// SolutionRateDry does.
			if( value == null || !value.Representation.DomainID.StartsWith( "vrSolutionRate" ) )
			{
				throw new ArgumentNullException( Models.SolutionRate );
			}
			_value = value;
		}
		#endregion



		#region Properties

		public abstract double Rate
		{
			get;
		}

		public abstract EG.RateUnit RateUnit
		{
			get;
		}

		public abstract EG.TargetUnit TargetUnit
		{
			get;
		}

		public virtual RS.VariableNumber Value
		{
			get { return _value; }
			set 
			{
				if( value == null || !value.Representation.DomainID.StartsWith( "vrSolutionRate" ) )
				{
					throw new ArgumentNullException( Models.SolutionRate );
				}
				_value = value;
			}
		}
		#endregion

		#region Fields

		private RS.VariableNumber _value;

		#endregion
	}
}
