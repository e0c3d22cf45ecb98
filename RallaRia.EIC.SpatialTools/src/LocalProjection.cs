#region Namespaces
using System;
using Jdc = RallaRia.Core;
using RallaRia.UnitSystem;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;
#endregion

namespace RallaRia.VALVIDEX.SpatialTools
{
	/// <summary>
	/// A Local Projection, proj name: Equirectangular, aka Plate Caree. provides very simple linear 
	/// transforms between local and geographic coordinate systems, based on a one-location reference point.
	/// </summary>
    public class LocalProjection : SpatialProjection
    {
        /// <summary>
        /// WGS84-style ellipsoid constants: semi-major axis in metres and first eccentricity
        /// squared, used to turn degree offsets into metres.
        /// </summary>
        private const double REF_ELLIP_A = 6378137;
        private const double REF_ELLIP_ECCSQ = 0.006694379990141317;
        /// <summary>
        /// Degrees-to-radians factor; multiplying a radius by it gives metres per degree of arc.
        /// </summary>
        private const double _meterConversion = 0.01745329251994;

        private double _refLatitude;
        private double _refLongitude;
        private double _latitudeScaleFactor;
        private double _longitudeScaleFactor;
        private double _scaleFactorConversion = _meterConversion;

        static readonly UnitOfMeasure _uomArcDeg = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
        static readonly UnitOfMeasure _uomTarget = UnitSystemManager.Instance.UnitOfMeasures["m"];

        #region Ctor, Dispose

        public LocalProjection()
        {
            UomProjection = _uomTarget;
        }

        /// <summary>
        /// Must be called before either conversion; until then both scale factors are zero, so
        /// forward conversion returns 0,0 and the inverse divides by zero.
        /// </summary>
        public void ComputeScales(double refLongitude, double refLatitude)
        {
            _refLatitude = refLatitude;
            _refLongitude = refLongitude;
            double llh_a;

            double sdcls = Math.Sin(refLatitude * DEG_TO_RAD);
            double sdclsCeca = Math.Sqrt(1.0 - REF_ELLIP_ECCSQ * sdcls * sdcls);

            // Near the equator (|sin lat| < 0.0001) a first-order series stands in for a / sqrt(1
            // - e²sin²φ).
            if (Math.Abs(sdcls) < 0.0001) // eccentricity correction for revised parameters
                llh_a = REF_ELLIP_A * (1.0 + REF_ELLIP_ECCSQ *sdcls*sdcls*0.5);
            else
                llh_a = REF_ELLIP_A / sdclsCeca;
                
            // Meridian radius of curvature a(1-e²)/(1-e²sin²φ)^1.5, times degrees-to-radians,
            // gives metres per degree of latitude; about 110574 m at the equator.
            _latitudeScaleFactor = REF_ELLIP_A*(1.0-REF_ELLIP_ECCSQ)/(sdclsCeca*sdclsCeca*sdclsCeca)*_scaleFactorConversion;
            // Prime-vertical radius times cos(lat) gives metres per degree of longitude; about
            // 111319 m at the equator and zero at the poles, where the inverse conversion divides
            // by zero.
            _longitudeScaleFactor = llh_a*Math.Cos(refLatitude*DEG_TO_RAD)*_scaleFactorConversion;
            // --> make scale factors always > 0!
            _latitudeScaleFactor = Math.Abs(_latitudeScaleFactor);
            // Absolute values keep x growing eastward and y northward regardless of the sign of
            // cos or the reference hemisphere.
            _longitudeScaleFactor = Math.Abs(_longitudeScaleFactor);
        }
        
        #endregion

        #region Members
        /// <summary>Converts geographic  coordinate in long/lat to the its local x/y coordinate system.</summary>
        /// <param name="pointGeographic">The coordinate in long/lat geographic format</param>
        /// <returns>The coordinate in local x/y format.</returns>
        public override IPoint ConvertFromGeographic(IPoint pointGeographic)
        {
            if(pointGeographic == null)
                throw new ArgumentNullException(SpatialTools.GeographicPoint);

            // get point in arc degrees, relative to reference point and scaled for this reference point
            pointGeographic.X.TargetUnitOfMeasure = _uomArcDeg;
            // This sets the target unit on the caller's point, so the input object is changed as a
            // side effect.
            pointGeographic.Y.TargetUnitOfMeasure = _uomArcDeg;

            // Example: 0.001° east of a reference on the equator gives about 111.3 m.
            double newLon = (pointGeographic.X.TargetValue - _refLongitude)*_longitudeScaleFactor;
            double newLat = (pointGeographic.Y.TargetValue - _refLatitude)*_latitudeScaleFactor;

			var point = new DefPointStandAlone(new BaseNumber(newLon, _uomTarget, UomProjection),
                                               new BaseNumber(newLat, _uomTarget, UomProjection) );
			return point;
        }

        /// <summary>Converts point in current projection back to long/lat</summary>
        /// <param name="pointLocal">The coordinate in local x/y format.</param>
        /// <returns>The coordinate in geographic long/lat format</returns>
        public override IPoint ConvertToGeographic(IPoint pointLocal)
        {
            if(pointLocal == null)
                throw new ArgumentNullException(SpatialTools.GeographicPoint);

			// Forces the local input into metres before dividing, whatever unit it was supplied
			// in.
			pointLocal.X.TargetUnitOfMeasure = _uomTarget;
			pointLocal.Y.TargetUnitOfMeasure = _uomTarget;
			
			// scale up and back to original lat/lon
			double newLon = pointLocal.X.TargetValue / _longitudeScaleFactor + _refLongitude;
			double newLat = pointLocal.Y.TargetValue / _latitudeScaleFactor + _refLatitude;
			
			var point = new DefPointStandAlone(new BaseNumber(newLon, _uomArcDeg),
                                               new BaseNumber(newLat, _uomArcDeg));
			return point;
        }
        #endregion
    } // end class LocalProjection
} // end namespace RallaRia.VALVIDEX.SpatialTools
