/*
 * Five sealed exception types each wrap a caller's description in a resource message for their own
 * area: unit type, unit representation, unit-of-measure components, unit-of-measure system and
 * unit of measure. Every constructor rejects a null or empty description. The two-argument form
 * also rejects a null inner exception. The base constructor runs before these checks, so the
 * description is formatted first. A rejected argument then surfaces as ArgumentException or
 * ArgumentNullException rather than the type being built.
 */
using System;

namespace RallaRia.UnitSystem
{
   	/// <summary>
	/// For UnitOfMeasure Type Exceptions.
	/// </summary>
	public sealed class UOMUnitTypeException :  ApplicationException
	{
		/// <summary>
		/// Strings.UnitTypeError is the template the description is placed into;
		/// CompositeUnitRepresentation throws this type for conversions across representations and
		/// for composites with neither numerator nor denominator.
		/// </summary>
		public UOMUnitTypeException(string description) : base(String.Format(Strings.UnitTypeError, description)) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}
		}
		/// <summary>
		/// The inner exception is required here; callers without a cause must use the one-argument
		/// form.
		/// </summary>
		public UOMUnitTypeException(string description, Exception innerException) 
			: base(String.Format(Strings.UnitTypeError, description), innerException) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}

			if(innerException==null)
			{
				throw new ArgumentNullException("innerException");
			}
		}
	}
	/// <summary>
	/// For UnitOfMeasure Type Exceptions.
	/// </summary>
	public sealed class UOMUnitRepresentationException : ApplicationException
	{
		/// <summary>
		/// Formats with Strings.UnitRepresentationError; UnitRepresentation.ConvertTo throws this
		/// type when the source belongs to another representation or the target is not composite.
		/// </summary>
		public UOMUnitRepresentationException(string description) : base(String.Format(Strings.UnitRepresentationError, description)) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}
		}
		public UOMUnitRepresentationException(string description, Exception innerException) 
			: base(String.Format(Strings.UnitRepresentationError, description), innerException) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}

			if(innerException==null)
			{
				throw new ArgumentNullException("innerException");
			}
		}
	}
	/// <summary>
	/// For UnitOfMeasure Type Exceptions.
	/// </summary>
	public sealed class UOMUnitOfMeasureComponentsException : ApplicationException
	{
		/// <summary>
		/// Same checks as the other types, formatted with Strings.UnitOfMeasureComponentsError.
		/// </summary>
		public UOMUnitOfMeasureComponentsException(string description) : base(String.Format(Strings.UnitOfMeasureComponentsError, description)) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}
		}
		public UOMUnitOfMeasureComponentsException(string description, Exception innerException) 
			: base(String.Format(Strings.UnitOfMeasureComponentsError, description), innerException) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}

			if(innerException==null)
			{
				throw new ArgumentNullException("innerException");
			}
		}
	}
	/// <summary>
	/// For UnitOfMeasure Type Exceptions.
	/// </summary>
	public sealed class UOMUnitOfMeasureSystemException : ApplicationException
	{
		/// <summary>
		/// Same checks, formatted with Strings.UnitOfMeasureSystemError.
		/// </summary>
		public UOMUnitOfMeasureSystemException(string description) : base(String.Format(Strings.UnitOfMeasureSystemError, description)) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}
		}
		public UOMUnitOfMeasureSystemException(string description, Exception innerException) 
			: base(String.Format(Strings.UnitOfMeasureSystemError, description), innerException) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}

			if(innerException==null)
			{
				throw new ArgumentNullException("innerException");
			}
		}
	}
	/// <summary>
	/// For UnitOfMeasure Type Exceptions.
	/// </summary>
	public sealed class UOMUnitOfMeasureException : ApplicationException
	{
		/// <summary>
		/// Same checks, formatted with Strings.UnitOfMeasureError.
		/// </summary>
		public UOMUnitOfMeasureException(string description) : base(String.Format(Strings.UnitOfMeasureError, description)) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}
		}
		public UOMUnitOfMeasureException(string description, Exception innerException) 
			: base(String.Format(Strings.UnitOfMeasureError, description), innerException) 
		{
			if(String.IsNullOrEmpty(description))
			{
				throw new ArgumentException(String.Format(Strings.RequiredDataException, "description"));
			}

			if(innerException==null)
			{
				// Thrown after the message and inner exception have already been passed to the
				// base constructor.
				throw new ArgumentNullException("innerException");
			}
		}
	}
}
