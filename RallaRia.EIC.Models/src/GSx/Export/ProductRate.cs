/*
 * ProductRate is an abstract base holding a VariableNumber whose representation domain ID must
 * start with vrSolutionRate. Subclasses supply the rate, rate unit and target unit.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

 	using RS   = RallaRia.RepresentationSystem;
	using UMS  = RallaRia.UnitSystem;
	using EG   = RallaRia.EIC.Models.GSx.Enums;
	using G    = RallaRia.EIC.Models.GSx.Common.GSxUtilities;
	using JDC  = RallaRia.Utilities.StringValidation;

	public abstract class ProductRate
	{
		#region Constructors

		public ProductRate()
		{
		}

		/// <param name="value"></param>
		public ProductRate(  RS.VariableNumber  value  )
		{
			// StartsWith here is case-sensitive, so a domain ID beginning with vrsolutionrate is
			// rejected. Null and a wrong domain both throw ArgumentNullException.
			if( value == null || !value.Representation.DomainID.StartsWith( "vrSolutionRate" ) )
			{
				throw new ArgumentNullException( Models.ProductRate );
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

		/// <summary>
		/// Value is virtual so a subclass can add its own checks. The parameterless constructor
		/// leaves it null.
		/// </summary>
		public virtual RS.VariableNumber Value
		{
			get { return _value; }
			set 
			{
				if( value == null || !value.Representation.DomainID.StartsWith( "vrSolutionRate" ) )
				{
					throw new ArgumentNullException( Models.ProductRate );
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
