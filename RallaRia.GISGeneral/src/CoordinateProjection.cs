/*
 * Converts between latitude/longitude and UTM-style projected coordinates on a chosen reference
 * ellipsoid, and offers spherical distance and destination-point helpers. The LLtoUTM overloads
 * all lead into LLToUTMZone, which either derives the zone from the longitude or uses a forced
 * one, and UTMtoLL reverses it. A negative zone number is the shared signal that the 10,000,000
 * southern offset was added and must be removed again. Ellipsoid parameters come from a table
 * indexed by the integer value of Ellipsoid.
 */
using System;
using RallaRia.GISGeneral.Interfaces;


namespace RallaRia.GISGeneral
{
    ///
    /// Coordinate Projection Functions
    /// 
    public class CoordinateProjection
    {
        /// <summary>
        /// Degrees per radian and radians per degree, rounded; GetDistance uses
        /// Coordinate.DegreeRadianFactor instead.
        /// </summary>
        private Double CONST_RAD2DEG = 57.29577951;
        private Double CONST_DEG2RAD = 0.0174532925;


        /// <summary>
        /// Each entry sits at the array position equal to its id, with a filler at 0, so the
        /// integer value of an Ellipsoid is used directly as the index; each row gives equatorial
        /// radius and eccentricity squared.
        /// </summary>
        private EllipsoidStructure[] ellipsoid = new EllipsoidStructure[] {
             new EllipsoidStructure(-1, "Placeholder",					0.000000,		0.00000000),
             new EllipsoidStructure(1,  "Airy",							6377563.000000,	0.00667054),
             new EllipsoidStructure(2,  "Australian National",			6378160.000000,	0.006694542),
             new EllipsoidStructure(3,  "Bessel 1841",					6377397.000000,	0.006674372),
             new EllipsoidStructure(4,  "Bessel 1841 (Nambia)",			6377484.000000,	0.006674372),
             new EllipsoidStructure(5,  "Clarke 1866",					6378206.000000,	0.006768658),
             new EllipsoidStructure(6,  "Clarke 1880",					6378249.000000,	0.006803511),
             new EllipsoidStructure(7,  "Everest",						6377276.000000,	0.006637847),
             new EllipsoidStructure(8,  "Fischer 1960 (Mercury)",		6378166.000000,	0.006693422),
             new EllipsoidStructure(9,  "Fischer 1968",					6378150.000000,	0.006693422),
             new EllipsoidStructure(10, "GRS 1967",						6378160.000000,	0.006694605),
             new EllipsoidStructure(11, "GRS 1980",						6378137.000000,	0.00669438),
             new EllipsoidStructure(12, "Helmert 1906",					6378200.000000,	0.006693422),
             new EllipsoidStructure(13, "Hough",							6378270.000000,	0.00672267),
             new EllipsoidStructure(14, "International",				6378388.000000,	0.00672267),
             new EllipsoidStructure(15, "Krassovsky",					6378245.000000,	0.006693422),
             new EllipsoidStructure(16, "Modified Airy",				6377340.000000,	0.00667054),
             new EllipsoidStructure(17, "Modified Everest",				6377304.000000,	0.006637847),
             new EllipsoidStructure(18, "Modified Fischer 1960",		6378155.000000,	0.006693422),
             new EllipsoidStructure(19, "South American 1969",	    	6378160.000000,	0.006694542),
             new EllipsoidStructure(20, "WGS 60",						6378165.000000,	0.006693422),
             new EllipsoidStructure(21, "WGS 66",						6378145.000000,	0.006694542),
             new EllipsoidStructure(22, "WGS-72",						6378135.000000, 0.006694318),
             new EllipsoidStructure(23, "WGS-84",						6378137.000000, 0.00669438)
        };

        public Coordinate LLtoUTM(Coordinate inputPoint, out Int32 zoneNumber, Ellipsoid referenceEllipse)
        {
            return LLtoUTM(inputPoint.Y, inputPoint.X, out zoneNumber, referenceEllipse);
        }

        public Coordinate LLtoUTM(Double latitude, Double longitude)
        {
            Int32 zoneNumber;
            return LLtoUTM(latitude, longitude, out zoneNumber, Ellipsoid.WGS_84);
        }

        public Coordinate LLtoUTM(Double latitude, Double longitude, out Int32 zoneNumber, Ellipsoid referenceEllipse)
        {
            // Passing -1 as toZone makes the zone come from the longitude.
            return LLToUTMZone(latitude, longitude, out zoneNumber, -1, referenceEllipse);
        }

        public Coordinate LLToUTMZone(
            double latitude,
            double longitude,
            out int zoneNumber,
            int toZone,
            Ellipsoid referenceEllipse)
        {
            int ellipsoidIndex = (int)referenceEllipse;
            Double equatorialRadius = ellipsoid[ellipsoidIndex].EquatorialRadius;
            Double eccentricitySquared = ellipsoid[ellipsoidIndex].eccentricitySquared;
            // 0.9996 is the UTM scale factor on the central meridian.
            Double k0 = 0.9996;

            Double longOrigin;
            Double eccPrimeSquared;
            Double N, T, C, A, M;

            Double latitudeRadians = latitude * CONST_DEG2RAD;
            Double longitudeRadians = longitude * CONST_DEG2RAD;

            // zone to use for the conversion, computed if toZone is -1
            if (toZone == -1)
            {
                // The two bands next to the prime meridian are handled apart because
                // (int)(longitude / 6) is 0 there and the general formula would divide by zero.
                if (longitude > -6 && longitude < 0)
                {
                    longOrigin = -3;
                }
                else if (longitude < 6 && longitude >= 0)
                {
                    longOrigin = 3;
                }
                else
                {
                    // Truncates to a multiple of 6 and adds 3 with the sign of the longitude;
                    // longitude 10 gives (int)(10/6) = 1, so 6 + 3 = 9, and -75 gives -12, so -72
                    // - 3 = -75.
                    longOrigin = (Int32)(longitude / 6) * 6 + 3 * (Int32)(longitude / 6) / Math.Abs((Int32)(longitude / 6));
                }
            }
            else
            {
                // Take the zone specified (sign is ignored)
                longOrigin = (Math.Abs(toZone) - 1) * 6 - 180 + 3;
            }

            // A forced zone uses its own central meridian, e.g. zone 33 gives 32 * 6 - 177 = 15;
            // in computed mode longitude 10 gives zone (int)(190 / 6) + 1 = 32, whose meridian 9
            // matches the origin above.
            Double longOriginRadians = longOrigin * CONST_DEG2RAD;

            /* compute zone number */
            zoneNumber = (toZone == -1) ? (int)((longitude + 180) / 6) + 1 : Math.Abs(toZone);

            // With toZone -1 a negative latitude makes the zone negative; any other negative
            // toZone forces it negative in either hemisphere, except at latitude exactly 0 where
            // neither test holds, and a positive toZone never does.
            if ((latitude < 0 && toZone < 0) || (latitude > 0 && (toZone != -1 && toZone < 0)))
            {
                zoneNumber = -1 * zoneNumber;
            }

            /* compute some special constants */
            eccPrimeSquared = (eccentricitySquared) / (1 - eccentricitySquared);
            // N is the radius of curvature across the meridian, T the squared tangent, C the
            // second-eccentricity term, and A the longitude offset from the origin scaled by
            // cos(latitude).
            N = equatorialRadius / Math.Sqrt(1 - eccentricitySquared * Math.Sin(latitudeRadians) * Math.Sin(latitudeRadians));
            T = Math.Tan(latitudeRadians) * Math.Tan(latitudeRadians);
            C = eccPrimeSquared * Math.Cos(latitudeRadians) * Math.Cos(latitudeRadians);
            A = Math.Cos(latitudeRadians) * (longitudeRadians - longOriginRadians);
            // M is the meridian arc length from the equator to the latitude, as a series in
            // eccentricity squared.
            M = equatorialRadius * (
             (1.0 - eccentricitySquared / 4.0 - 3.0 * eccentricitySquared * eccentricitySquared / 64.0 - 5.0 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 256.0) * latitudeRadians
            - (3.0 * eccentricitySquared / 8.0 + 3.0 * eccentricitySquared * eccentricitySquared / 32.0 + 45.0 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 1024.0) * Math.Sin(2.0 * latitudeRadians)
            + (15.0 * eccentricitySquared * eccentricitySquared / 256.0 + 45.0 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 1024.0) * Math.Sin(4.0 * latitudeRadians)
            - (35.0 * (eccentricitySquared * eccentricitySquared * eccentricitySquared) / 3072.0) * Math.Sin(6.0 * latitudeRadians));

            // Compute the easting        
            Double northing = (k0 * N * (A + (1 - T + C) * A * A * A / 6
             + (5 - 18 * T + T * T + 72 * C - 58 * eccPrimeSquared) * A * A * A * A * A / 120) + 500000.0);

            // Compute the northing
            Double easting = (k0 * (M + N * Math.Tan(latitudeRadians)
              * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * A * A * A * A / 24
              + (61 - 58 * T + T * T + 600 * C - 330 * eccPrimeSquared) * A * A * A * A * A * A / 720)));

            // Add the false northing in South latitude bands
            if ((latitude < 0 && toZone < 0) || (latitude > 0 && (toZone != -1 && toZone < 0)))
            {
                // The offset goes on the meridional value held in easting, under the same test
                // that made the zone negative; UTMtoLL subtracts it when it sees a negative zone.
                easting = easting + 10000000.0; //10,000,000 meter offset for southern hemisphere
            }

            // The series in A, offset by 500000, is held in northing and becomes X of the result,
            // while the meridional value held in easting becomes Y; UTMtoLL reads them back from X
            // and Y the same way.
            Coordinate returnValue = new Coordinate(northing, easting);

            return returnValue;
        }

        public Coordinate UTMtoLL(Coordinate inputPoint, Int32 zoneNumber, Ellipsoid referenceEllipse)
        {
            // Passes Y as the northing argument and X as the easting argument, matching how
            // LLToUTMZone fills X and Y.
            return UTMtoLL(inputPoint.Y, inputPoint.X, zoneNumber, referenceEllipse);
        }
        public Coordinate UTMtoLL(Double northing, Double easting, Int32 zoneNumber, Ellipsoid referenceEllipse)
        {
            Int32 ellipsoidIndex = (Int32)referenceEllipse;
            Double xumtm = northing;
            Double easumtm = easting;

            Double latitude;
            Double longitude;

            Double k0 = 0.9996;

            /* Ellipsoid parameters */
            Double equatorialRadius = ellipsoid[ellipsoidIndex].EquatorialRadius;
            Double eccentricitySquared = ellipsoid[ellipsoidIndex].eccentricitySquared;

            // n is the third flattening (a - b) / (a + b), written using sqrt(1 - e²) for b / a.
            Double n = (1 - Math.Sqrt(1 - eccentricitySquared)) / (1 + Math.Sqrt(1 - eccentricitySquared));

            Double calc1;
            Double calc2;
            Double calc3;
            Double calc4;
            Double calc5;
            Double calc6;

            // xo is the offset from the central meridian after removing the 500000 added on the
            // forward side.
            Double xo = easumtm - 500000.0;
            Double yo = xumtm;


            // A negative zone marks the southern offset; the sign is dropped before the central
            // meridian is taken from the zone.
            if (zoneNumber < 0)
            {
                yo = yo - 10000000.0; //This offset is used for southern hemisphere zones
                zoneNumber = -1 * zoneNumber;
            }

            //Compute the central meridian
            calc6 = (zoneNumber - 1) * 6 - 180 + 3;

            Double eccentricity_prime_squared = (eccentricitySquared) / (1 - eccentricitySquared);
            // calc4 is the rectifying latitude: the meridional distance divided by k0 and by the
            // first term of the arc series.
            calc5 = yo / k0;
            calc4 = calc5 / (equatorialRadius * (1 - eccentricitySquared / 4 - 3 * eccentricitySquared * eccentricitySquared / 64
             - 5 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 256));

            // calc3 is the footpoint latitude, whose meridian arc equals that distance, from a
            // series in n.
            calc3 = (calc4
             + (3 * n / 2 - 27 * n * n * n / 32) * Math.Sin(2 * calc4)
             + (21 * n * n / 16 - 55 * n * n * n * n / 32) * Math.Sin(4 * calc4)
             + (151 * n * n * n / 96) * Math.Sin(6 * calc4));

            Double N1 = equatorialRadius / Math.Sqrt(1 - eccentricitySquared * Math.Sin(calc3) * Math.Sin(calc3));
            Double T1 = Math.Tan(calc3) * Math.Tan(calc3);
            Double C1 = eccentricity_prime_squared * Math.Cos(calc3) * Math.Cos(calc3);
            // N1, T1 and C1 match N, T and C of the forward conversion but at the footpoint; R1 is
            // the radius of curvature along the meridian there.
            Double R1 = equatorialRadius * (1 - eccentricitySquared) / Math.Pow(1 - eccentricitySquared * Math.Sin(calc3) * Math.Sin(calc3), 1.5);

            calc2 = xo / (N1 * k0);
            calc1 =
              calc3 - (N1 * Math.Tan(calc3) / R1)
              * (calc2 * calc2 / 2
              - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * eccentricity_prime_squared) * calc2 * calc2 * calc2 * calc2 / 24
              + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * eccentricity_prime_squared - 3 * C1 * C1) * calc2 * calc2 * calc2 * calc2 * calc2 * calc2 / 720);


            latitude = calc1 * CONST_RAD2DEG;

            // calc1 is reused here for the longitude offset in radians from the central meridian.
            calc1 =
              (calc2 - (1 + 2 * T1 + C1) * calc2 * calc2 * calc2 / 6
              + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * eccentricity_prime_squared + 24 * T1 * T1) * calc2 * calc2 * calc2 * calc2 * calc2 / 120) / Math.Cos(calc3);

            longitude = calc6 + calc1 * CONST_RAD2DEG;


            // Returned as X longitude and Y latitude, in degrees.
            Coordinate returnValue = new Coordinate(longitude, latitude);

            return returnValue;
        }


        /// <summary>
        /// Great-circle distance by the haversine formula on a sphere of radius 6372795, with
        /// inputs in degrees converted by Coordinate.DegreeRadianFactor.
        /// </summary>
        public Double GetDistance(Double latitude1, Double longitude1, Double latitude2, Double longitude2)
        {
            Double returnValue;
            Double radianLatitude1 = Coordinate.DegreeRadianFactor * latitude1;
            Double radianLongitude1 = longitude1 * Coordinate.DegreeRadianFactor;
            Double radianLatitude2 = latitude2 * Coordinate.DegreeRadianFactor;
            Double radianLongitude2 = longitude2 * Coordinate.DegreeRadianFactor;
            Double deltaLong = radianLongitude2 - radianLongitude1;
            Double deltaLat = radianLatitude2 - radianLatitude1;
            Double calc1;
            Double calc2;

            calc1 = Math.Pow(Math.Sin(deltaLat / 2), 2) + Math.Cos(radianLatitude1) * Math.Cos(radianLatitude2)
                * Math.Pow(Math.Sin(deltaLong / 2), 2);
            calc2 = 2 * Math.Atan2(Math.Sqrt(calc1), Math.Sqrt(1 - calc1));

            Double EarthMeanRadiusMetric = 6372795;

            returnValue = EarthMeanRadiusMetric * calc2;

            return returnValue;
        }

        public Double GetDistance(IPoint firstPoint, IPoint secondPoint)
        {
            // Y.TargetValue is taken as latitude and X.TargetValue as longitude.
            return GetDistance(firstPoint.Y.TargetValue, firstPoint.X.TargetValue, secondPoint.Y.TargetValue, secondPoint.X.TargetValue);
        }

        /// <summary>
        /// Destination point on a sphere whose radius is the WGS_84 row's equatorial radius, from a
        /// start in degrees (X longitude, Y latitude), a distance in that radius's unit and a
        /// bearing in degrees where 0 points north.
        /// </summary>
        public Coordinate GetNewLatLon(Coordinate startingPoint, double distance, double bearing)
        {
            Double earthRadius = this.ellipsoid[(Int32)Ellipsoid.WGS_84].EquatorialRadius;
            Double startingLat = startingPoint.Y * CONST_DEG2RAD;
            Double startingLong = startingPoint.X * CONST_DEG2RAD;
            Double radianOfBearing = bearing * CONST_DEG2RAD;
            // With bearing 0, cos(bearing) is 1 and newLat is startingLat plus distance / radius,
            // a move straight north.
            Double newLat = Math.Asin(Math.Sin(startingLat) * Math.Cos(distance / earthRadius) +
                Math.Cos(startingLat) * Math.Sin(distance / earthRadius) * Math.Cos(radianOfBearing));

            // The longitude is not wrapped, so crossing ±180 can give values outside that range.
            Double newLong = startingLong + Math.Atan2(Math.Sin(radianOfBearing) *
                Math.Sin(distance / earthRadius) * Math.Cos(startingLat),
                Math.Cos(distance / earthRadius) - Math.Sin(startingLat)*Math.Sin(newLat));
            newLat = newLat * this.CONST_RAD2DEG;
            newLong = newLong * this.CONST_RAD2DEG;
            return new Coordinate(newLong, newLat);
        }

    }

    /// <summary>
    /// One ellipsoid row: id, display name, equatorial radius and eccentricity squared.
    /// </summary>
    internal struct EllipsoidStructure
    {
        public Int32 id;
        public string ellipsoidName;
        public double EquatorialRadius;
        public double eccentricitySquared;

        public EllipsoidStructure(Int32 eid, 
            string name, 
            double radius, 
            double eccentricitySquared)
        {
            this.id = eid;
            this.ellipsoidName = name;
            this.EquatorialRadius = radius;
            this.eccentricitySquared = eccentricitySquared;
        }

    } // Structure ellipsoid
}
