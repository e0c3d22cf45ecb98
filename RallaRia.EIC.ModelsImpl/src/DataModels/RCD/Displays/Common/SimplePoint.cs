/*
 * A 2D point whose Equals and == operators treat two points as equal when each coordinate differs
 * by less than Epsilon, and which measures straight-line distance to another point.
 */
using System;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public class SimplePoint
    {
        /// <summary>
        /// The difference must be strictly below this, so X values 1.0 and 1.00000001 count as
        /// equal.
        /// </summary>
        public const double Epsilon = .000000015;
        public double X { get; set; }
        public double Y { get; set; }

        public override bool Equals(object obj)
        {
            if (obj is SimplePoint)
            {
                // Equals defers to the tolerant == operator.
                return ((SimplePoint)obj) == this;
            }
            return false;
        }

        public static bool operator ==(SimplePoint pointA, SimplePoint pointB)
        {
            // A null point equals only another null. Tolerance equality is not transitive.
            if (ReferenceEquals(pointA, null) || ReferenceEquals(pointB, null))
            {
                return ReferenceEquals(pointA, pointB);
            }
            return Math.Abs(pointA.X - pointB.X) < Epsilon && Math.Abs(pointA.Y - pointB.Y) < Epsilon;
        }

        public static bool operator !=(SimplePoint pointA, SimplePoint pointB)
        {
            return !(pointA == pointB);
        }


        /// <summary>
        /// Euclidean distance, e.g. (0,0) to (3,4) gives 5; a null pt1 throws.
        /// </summary>
        public double Distance(SimplePoint pt1)
        {
            double dx = this.X - pt1.X;
            double dy = this.Y - pt1.Y;
            return Math.Sqrt((dx * dx) + (dy * dy));
        }
    }

}
