/*
 * FieldLocator ties a bounding box of longitude and latitude values to one Field. Each bound is a
 * VariableNumber whose representation domain must be vrLongitude for the two longitude bounds or
 * vrLatitude for the two latitude bounds. The full constructor and every bound setter check this
 * without regard to case. The single-argument constructor leaves all four bounds null until they
 * are set one at a time through the properties.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;
	using System.Globalization;

	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for FieldLocator.
	/// </summary>
	public class FieldLocator
	{
		#region Constructors

		/// <param name="field"></param>
		public FieldLocator(Field field)
		{
			if( field == null )
			{
				throw new ArgumentNullException( Models.Field );
			}
			_field = field;
		}

		/// <param name="field"></param>
		/// <param name="minLongitude"></param>
		/// <param name="maxLongitude"></param>
		/// <param name="minLatitude"></param>
		/// <param name="maxLatitude"></param>
		public FieldLocator(  Field field,  RepresentationSystem.VariableNumber  minLongitude,  RepresentationSystem.VariableNumber  maxLongitude,  RepresentationSystem.VariableNumber  minLatitude,  RepresentationSystem.VariableNumber  maxLatitude  )
		{
			// Checks run in argument order and the first failure throws. For example, a null
			// maxLatitude is reported only after the field and the other three bounds have passed.
			// The fields are assigned only once every check has succeeded.
			if( field == null )
			{
				throw new ArgumentNullException( Models.Field );
			}

			if( minLongitude == null )
			{
				throw new ArgumentNullException( Models.minLongitude );
			}
			// A non-null value with the wrong domain gets ArgumentException, while null gets
			// ArgumentNullException, so callers can tell the two cases apart. Passing a latitude
			// value as minLongitude fails here.
			if( string.Compare( minLongitude.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture ) != 0 )
			{
				throw new ArgumentException( Models.minLonRep );
			}

			if( maxLongitude == null )
			{
				throw new ArgumentNullException( Models.maxLongitude );
			}
			if( string.Compare( maxLongitude.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture ) != 0 )
			{
				throw new ArgumentException( Models.maxLonRep );
			}

			if( minLatitude == null )
			{
				throw new ArgumentNullException( Models.minLatitude );
			}
			if( string.Compare( minLatitude.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture ) != 0 )
			{
				throw new ArgumentException( Models.minLatRep );
			}

			if( maxLatitude == null )
			{
				throw new ArgumentNullException( Models.maxLatitude );
			}
			if( string.Compare( maxLatitude.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture ) != 0 )
			{
				throw new ArgumentException( Models.maxLatRep );
			}
			_field = field;
			_minLongitude = minLongitude;
			_maxLongitude = maxLongitude;
			_minLatitude = minLatitude;
			_maxLatitude = maxLatitude;
		}
		#endregion



		#region Properties
		
		public RepresentationSystem.VariableNumber MinLongitude
		{
			get { return _minLongitude; }
			set 
			{
				// The setters repeat the constructor rules for each bound independently, and a
				// rejected value leaves the previous bound in place.
				if( value == null )
				{
					throw new ArgumentNullException( Models.minLongitude );
				}
				if( string.Compare( value.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture ) != 0 )
				{
					throw new ArgumentException( Models.minLonRep );
				}
				_minLongitude = value;
			}
		}
		
		public RepresentationSystem.VariableNumber MaxLongitude
		{
			get { return _maxLongitude; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.maxLongitude );
				}
				if( string.Compare( value.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture ) != 0 )
				{
					throw new ArgumentException( Models.maxLonRep );
				}
				_maxLongitude = value;
			}
		}
		
		public RepresentationSystem.VariableNumber MinLatitude
		{
			get { return _minLatitude; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.minLatitude );
				}
				if( string.Compare( value.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture ) != 0 )
				{
					throw new ArgumentException( Models.minLatRep );
				}
				_minLatitude = value;
			}
		}
		
		public RepresentationSystem.VariableNumber MaxLatitude
		{
			get { return _maxLatitude; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.maxLatitude );
				}
				if( string.Compare( value.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture ) != 0 )
				{
					throw new ArgumentException( Models.maxLatRep );
				}
				_maxLatitude = value;
			}
		}
		
		/// <summary>
		/// This is a required back-reference. Unlike the bounds it has no domain check, only a null
		/// check.
		/// </summary>
		public Field Field
		{
			get { return _field; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.Field );
				}
				_field = value;
			}
		}
		#endregion



		#region Fields

		private RepresentationSystem.VariableNumber _minLongitude;

		private RepresentationSystem.VariableNumber _maxLongitude;
				
		private RepresentationSystem.VariableNumber _minLatitude;
		    
		private RepresentationSystem.VariableNumber _maxLatitude;
		   
		private Field _field;

		#endregion
	}
}
