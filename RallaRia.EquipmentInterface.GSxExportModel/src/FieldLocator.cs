using System;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// Contains the extents of a <see cref="Field"/>.
	/// </summary>
	public class FieldLocator
	{
		#region Private Member Variables
		/// <summary>
		/// The four bounds stay null when the single-argument constructor is used, until each is
		/// set through its property.
		/// </summary>
		private VariableNumber _minLongitude;
		private VariableNumber _maxLongitude;
		private VariableNumber _minLatitude;
		private VariableNumber _maxLatitude;
		private Field _field;
		#endregion

		#region Public Constructors and Destructors
		/// <summary>
		/// Constructor. Takes a field as a parameter.
		/// </summary>
		/// <param name="field">The <see cref="Field"/> to which this field locator will pertain.</param>
		public FieldLocator(Field field)
		{
			if (field == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.Field));
			}

			_field = field;
		}
		/// <summary>
		/// Constructor, allowing the initialization of all member variables.
		/// </summary>
		/// <param name="field">The <see cref="Field"/> to which this field locator pertains.</param>
		/// <param name="minLongitude">The minimum boudning Longitude.</param>
		/// <param name="maxLongitude">The maximum bounding Longitude.</param>
		/// <param name="minLatitude">The minimum bounding Latitude.</param>
		/// <param name="maxLatitude">The maximum bounding Latitude.</param>
		public FieldLocator(Field field, VariableNumber minLongitude, VariableNumber maxLongitude, VariableNumber minLatitude, VariableNumber maxLatitude)
		{
			if (field == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.Field));
			}

			if(minLongitude == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.minLongitude));
			}

			// The domain must be "vrLongitude", compared without regard to case; the null check
			// above must come first or this line would throw NullReferenceException.
			if (String.Compare(minLongitude.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture) != 0)
			{
				ExceptionManager.Throw(new System.ArgumentException(Strings.minLonRep));
			}

			if(maxLongitude == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.maxLongitude));
			}

			if (String.Compare(maxLongitude.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture) != 0)
			{
				ExceptionManager.Throw(new System.ArgumentException(Strings.maxLonRep));
			}
	
			if(minLatitude == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.minLatitude));
			}

			if (String.Compare(minLatitude.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture) != 0)
			{
				ExceptionManager.Throw(new System.ArgumentException(Strings.minLatRep));
			}

			if(maxLatitude == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.maxLatitude));
			}

			if (String.Compare(maxLatitude.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture) != 0)
			{
				ExceptionManager.Throw(new System.ArgumentException(Strings.maxLatRep));
			}

			// Nothing is assigned until every argument has passed, so a failed check leaves no
			// partly built locator behind.
			_field = field;
			_minLongitude = minLongitude;
			_maxLongitude = maxLongitude;
			_minLatitude = minLatitude;
			_maxLatitude = maxLatitude;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets and sets the minimum boudning Longitude.
		/// </summary>
		/// <exception cref="System.ArgumentException">Thrown if the setter parameter's <see cref="RallaRia.RepresentationSystem.Representation"/> domain is not "vrLongitude".</exception>
		public VariableNumber MinLongitude
		{
			get { return _minLongitude; }
			set
			{
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.minLongitude));
				}

				// Only the domain is checked; the minimum is not compared against the maximum, so
				// min greater than max is accepted.
				if (String.Compare(value.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new System.ArgumentException(Strings.minLonRep));
				}

				_minLongitude = value; 
			}
		}

		/// <summary>
		/// Gets and sets the maximum boudning Longitude.
		/// </summary>
		/// <exception cref="System.ArgumentException">Thrown if the setter parameter's <see cref="RallaRia.RepresentationSystem.Representation"/> domain is not "vrLongitude".</exception>
		public VariableNumber MaxLongitude
		{
			get { return _maxLongitude; }
			set
			{
				if(value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.maxLongitude));
				}

				if (String.Compare(value.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new System.ArgumentException(Strings.maxLonRep));
				}

				_maxLongitude = value; 
			}
		}

		/// <summary>
		/// Gets and sets the minimum bounding Latitude.
		/// </summary>
		/// <exception cref="System.ArgumentException">Thrown if the setter parameter's <see cref="RallaRia.RepresentationSystem.Representation"/> domain is not "vrLatitude".</exception>
		public VariableNumber MinLatitude
		{
			get { return _minLatitude; }
			set
			{
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.minLatitude));
				}

				// Latitude bounds use the "vrLatitude" domain, distinct from the longitude
				// properties.
				if (String.Compare(value.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new System.ArgumentException(Strings.minLatRep));
				}

				_minLatitude = value; 
			}
		}

		/// <summary>
		/// Gets and sets the maximum bounding Latitude.
		/// </summary>
		/// <exception cref="System.ArgumentException">Thrown if the setter parameter's <see cref="RallaRia.RepresentationSystem.Representation"/> domain is not "vrLatitude".</exception>
		public VariableNumber MaxLatitude
		{
			get { return _maxLatitude; }
			set
			{
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.maxLatitude));
				}

				if (String.Compare(value.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new System.ArgumentException(Strings.maxLatRep));
				}

				_maxLatitude = value; 
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="Field"/> to which this <see cref="FieldLocator"/> pertains.
		/// </summary>
		public Field Field
		{
			get { return _field; }
			set 
			{
				if(value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.Field));
				}

				_field = value; 
			}
		}
		#endregion
	}
}
