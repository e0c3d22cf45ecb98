using System;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;

namespace RallaRia.SpatialUtilities
{
	public abstract class SpatialProjection
	{
		/// <summary>
		/// Defaults to arc degrees; subclasses may replace it through UomProjection.
		/// </summary>
		private UnitOfMeasure _uomProjection = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
		protected const double DEG_TO_RAD = System.Math.PI/180;
		

		#region constructors
		protected SpatialProjection()
		{
		}
		#endregion

		#region interface informational methods and properties
        public UnitOfMeasure UomProjection
		{
			
			get { return _uomProjection; }
			set {_uomProjection = value;}
		}
		#endregion
		
		#region interface methods
		public abstract IPoint ConvertFromGeographic(IPoint pointGeographic);
		public abstract IPoint ConvertToGeographic(IPoint pointLocal);
		
		#endregion

		#region class static methods
		/// <summary>
		/// Convert a GPS course (degrees, where true north is 0 degrees and positive 
		/// direction is 90 degrees at the east, 180 at south, and 270 at west)
		/// to an angle as measured in standard fashion.
		///   90
		///  180  0
		///  270
		/// The normalized angle is returned in radians.
		/// </summary>
		/// <param name="course"> angle in degrees </param>
		/// <returns>angle measured in standard manner, in radians</returns>
		public static double ConvertGPSCourseToStandardAngle(double course)
		{
			// convert from compass to angle
			double angle = 90.0 - course;
			// Only one turn is added or removed, so the result lands in [0, 360) only for courses
			// between -270 and 450. A course of 500 gives -50.
			if ( angle < 0.0)
			{
				angle += 360.0;
			}
			else if ( angle >= 360.0)
			{
				angle -= 360.0;
			}
			// Degrees to radians, the input ConvertStandardAngleToGPSCourse expects. For example,
			// course 0 gives 90, which is returned as PI/2.
			angle *= DEG_TO_RAD;
			return angle;
		}
		/// <summary>
		///  Convert a standard angle, as returned by ConvertGPSCourseToStandardAngle,
		///  to a GPS course (compass style)
		/// </summary>
		/// <param name="angle">angle in standard manner, in radians</param>
		/// <returns>course as compass</returns>
		public static double ConvertStandardAngleToGPSCourse(double angle)
		{
			// convert from angle to compass
			double convertedAngle = 90.0 - angle/DEG_TO_RAD;
			// The radians are turned back into degrees first. A single wrap keeps the result in
			// [0, 360) only while that angle stays within one turn of the range.
			if ( convertedAngle < 0.0)
			{
				convertedAngle += 360.0;
			}
			else if ( convertedAngle >= 360.0)
			{
				convertedAngle -= 360.0;
			}
			return convertedAngle;
		}
		#endregion
		
		
	}
}
