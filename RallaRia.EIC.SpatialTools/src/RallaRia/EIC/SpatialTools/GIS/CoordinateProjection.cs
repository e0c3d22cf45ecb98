using System;

namespace RallaRia.EIC.SpatialTools.GIS
{
    /// <summary>
    /// Projection conversion utility
    /// <c>CoordinateProjection</c> is used to convert projections.
    /// </summary>
    ///
    public class CoordinateProjection
    {
        /// <summary>
        /// Return the distance between two points (in meters)
        /// </summary>
        public double GetDistance(
            double latitude1, double longitude1,
            double latitude2, double longitude2)
        {
            // Convert degrees to radians
            double RadLat1 = Coordinate.DegreeRadianFactor *(latitude1);
            // Degrees times pi/180 gives radians; for example 90 degrees becomes about 1.5708.
            double RadLong1 = longitude1 * Coordinate.DegreeRadianFactor;
            double RadLat2 = latitude2 *Coordinate.DegreeRadianFactor;
            double RadLong2 = longitude2 * Coordinate.DegreeRadianFactor;

            // Compute deltas
            double deltaLong = RadLong2 - RadLong1;
            // Deltas are signed, but the sin-squared terms make the result independent of argument
            // order.
            double deltaLat = RadLat2 - RadLat1;

            // Compute the great-circle distance
            double a = System.Math.Pow(System.Math.Sin(deltaLat / 2), 2)
                       + System.Math.Cos(RadLat1) * System.Math.Cos(RadLat2)
                       * System.Math.Pow(System.Math.Sin(deltaLong / 2), 2);

            // Internal calculations can exceed 1.0, which is erroneous!
            double c = 2 * System.Math.Atan2(System.Math.Sqrt(a), System.Math.Sqrt(1 - a));

            // Radius of the earth in meters
            double radiusOfEarth = 6372795;

            // Haversine result: c is the central angle in radians, so the distance is c times the
            // radius. For example, one degree of latitude gives c of about 0.01745 and about
            // 111,226 meters.
            return radiusOfEarth * c;
        }
    }
}
