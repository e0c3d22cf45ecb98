using System;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.UnitSystem;
using Strings = RallaRia.SpatialII.Strings;

namespace RallaRia.SpatialUtilities
{
	/// <summary>
	/// Projection on a flat earth.
	/// </summary>
	public class LocalProjection : SpatialProjection
	{
		#region General Constants
		/// <summary>
		/// Semi-major axis and first eccentricity squared of the reference ellipsoid.
		/// </summary>
		private const double REF_ELLIP_A = 6378137.0; // in meters
		private const double REF_ELLIP_ECCSQ = 0.006694379990141317;
		static readonly UnitOfMeasure _uomArcDeg = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
		static readonly UnitOfMeasure _uomTarget = UnitSystemManager.Instance.UnitOfMeasures["m"];
		/*!
		 *	Angle Unit Conversion
		 */
		double _scaleFactorConversion = 0.01745329251994;
		/// <summary>
		/// Degrees to radians: pi/180.
		/// </summary>
		const double _meterConversion = 0.01745329251994;
		#endregion General Constants
		#region Instance Members
		/// <summary>
		/// Origin of the local grid; ConvertFromGeographic maps it to (0,0).
		/// </summary>
		private double _refLatitude;		// Reference Latitude for calibration of graphic to local space
		private double _refLongitude;		// Reference Longitude for calibration of graphic to local space

		// "Scale Factors" are not really factors, they are 
		// values to scale to from longitude and latitude to X and Y
		private double _latitudeScaleFactor;	// Scale Factor for latitude
		private double _longitudeScaleFactor;	// Scale Factor for longitude

		#endregion Instance Members
		#region Constructors
		/// <summary>
		/// Constructs a LocalProjection object.
		/// </summary>
		public LocalProjection()
		{
			// Local coordinates are in metres.
			UomProjection = _uomTarget;
		}
		#endregion Constructors
		#region Properties
		/// <summary>
		/// Latitude Scale Factor
		/// </summary>
		public double LatitudeScaleFactor
		{
			get
			{
				return _latitudeScaleFactor;
			}
		}

		/// <summary>
		/// Longitude Scale Factor
		/// </summary>
		public double LongitudeScaleFactor
		{
			get
			{
				return _longitudeScaleFactor;
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Compute the scale factors for the GPS data
		/// </summary>
		/// <param name="refLongitude"> Reference longitude, the central longitude</param>
		/// <param name="refLatitude"> Reference latitude, the central latitude</param>
		public void ComputeScales(double refLongitude, double refLatitude)
		{
			// Must run before either conversion; until then both scale factors are zero and
			// ConvertToGeographic divides by zero.
			_refLatitude = refLatitude;
			_refLongitude = refLongitude;

			double rval;
			double sin_lati;
			double g;

			sin_lati = Math.Sin(refLatitude * DEG_TO_RAD);		// calc this once, instead of twice

			// Radius-of-curvature denominator sqrt(1 - e² sin²φ).
			g = Math.Sqrt(1.0 - REF_ELLIP_ECCSQ * sin_lati * sin_lati);

			//
			// Not sure if this is really needed, because if sin_lati is average near the 
			// equator it's 0.0, and the equation '/= 0' can't be done.  Either way, it's
			// best to handle this case.
			//

			if (Math.Abs(sin_lati) < 0.0001)
			{
				// Series form of a/g near the equator; for small sin φ it equals a/g to within
				// rounding.
				rval = REF_ELLIP_A * (1.0 + REF_ELLIP_ECCSQ * sin_lati * sin_lati * 0.5);
			}
			else
			{
				rval = (REF_ELLIP_A / g);
			}

			// Meridian radius a(1-e²)/g³ times pi/180 gives metres per degree of latitude, about
			// 110574 at the equator.
			this._latitudeScaleFactor = ((6335439.3272928195) / (g * g * g)) * _scaleFactorConversion;

			// Prime-vertical radius times cos φ times pi/180 gives metres per degree of longitude,
			// about 111319 at the equator and 0 at the poles.
			this._longitudeScaleFactor = (rval * Math.Cos(refLatitude * DEG_TO_RAD)) * _scaleFactorConversion;

			// Because we compute the longitudinal and latitudinal, we need to make sure
			// that these are always positive numbers, regardless of where we are on the
			// earth.
			this._latitudeScaleFactor = Math.Abs(_latitudeScaleFactor);
			// Abs keeps metres-per-degree positive in all hemispheres.
			this._longitudeScaleFactor = Math.Abs(_longitudeScaleFactor);


		}
		#region Abstract Methods Implementation
		/// <summary>
		/// Convert point from geographic space (longitude/latitude) to flat earth (Easting/Northing)
		/// </summary>
		/// <param name="pointGeographic"> A point in geographic space</param>
		/// <returns> A point in local space</returns>
        public override IPoint ConvertFromGeographic(IPoint pointGeographic)
		{
			if (pointGeographic == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.GeographicPoint));
			// Reading degrees makes the subtraction from the reference degrees consistent; this
			// mutates the input's units.
			pointGeographic.X.TargetUnitOfMeasure = _uomArcDeg;
			pointGeographic.Y.TargetUnitOfMeasure = _uomArcDeg;
			

			// Linear flat-earth offset; error grows with distance from the reference point.
			double x = (pointGeographic.X.TargetValue - _refLongitude) * _longitudeScaleFactor;
			double y = (pointGeographic.Y.TargetValue - _refLatitude) * _latitudeScaleFactor;

            DefPointStandAlone localPoint = new DefPointStandAlone(new BaseNumber(x, _uomTarget, UomProjection),
                                                    new BaseNumber(y, _uomTarget, UomProjection));

            return localPoint;
		}

		/// <summary>
		/// Convert point from flat earth (Easting/Northing) to geographic space (Longitude/Latitude)
		/// </summary>
		/// <param name="pointLocal"> A point in local space</param>
		/// <returns> A point in geographic space</returns>
		public override IPoint ConvertToGeographic(IPoint pointLocal)
		{
			if (pointLocal == null)
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.GeographicPoint));
			// Inverse of ConvertFromGeographic: metres divided by metres per degree plus the
			// origin.
			pointLocal.X.TargetUnitOfMeasure = _uomTarget;
			pointLocal.Y.TargetUnitOfMeasure = _uomTarget;

			double lon = pointLocal.X.TargetValue / _longitudeScaleFactor + _refLongitude;
			double lat = pointLocal.Y.TargetValue / _latitudeScaleFactor + _refLatitude;

			DefPointStandAlone GPSPoint = new DefPointStandAlone(new BaseNumber(lon, _uomArcDeg),
												 new BaseNumber(lat, _uomArcDeg));

			return GPSPoint;
		}
		#endregion Abstract Methods Implementation
		#endregion Methods
	}
}
