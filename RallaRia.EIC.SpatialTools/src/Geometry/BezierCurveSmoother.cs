using System;
using System.Collections.Generic;

namespace RallaRia.EIC.SpatialTools.Geometry
{
    /// <summary>
    /// Smooths a polyline by computing a bezier curve based on the polyline points.
    /// </summary>
    public class BezierCurveSmoother : PolyLineSmoother
    {
        public BezierCurveSmoother(int smoothnessFactor)
        {
            // Factors below 2 would give no samples inside a curve segment.
            if (smoothnessFactor < 2 || smoothnessFactor > 100) throw new ArgumentOutOfRangeException("smoothness factor (2-100");
            this.smoothnessFactor = smoothnessFactor;
        }

        List<MyPoint> vertices;
        List<MyPoint> smoothVertices;
        int smoothnessFactor;

        /// <summary>
        /// Smoothes the section of line using Bezier curves, using the unsmoothed internal vertices as both original and destination vertices
        /// </summary>
        internal override void Smooth()
        {
            smoothVertices = new List<MyPoint>();

            // Fewer than four points cannot form one cubic segment, and such lines are left
            // unchanged.
            if (vertices != null && vertices.Count > 3)
            {
                // Sample a cubic bezier curve for each group of four original points, starting with the first point of the group
                for (int i = 1; i < vertices.Count - 2; i += 4)
                {
                    smoothVertices.Add(vertices[i - 1]);
                    // Samples t = j/factor for j from 1 to factor-2, so t = 1 is never reached;
                    // with factor 10 this gives t = 0.1 to 0.8.
                    for (int j = 1; j < smoothnessFactor - 1; j++)
                    {
                        // Get the Bezier parameter
                        double t = (double)j / smoothnessFactor;
                        // Sample the Bezier curve at this parameter
                        double oneMinusT = 1 - t;
                        // Cubic Bernstein weights; they sum to 1 for any t, so every sample lies
                        // within the hull of its four control points.
                        double C0 = oneMinusT * oneMinusT * oneMinusT;
                        double C1 = 3 * t * oneMinusT * oneMinusT;
                        double C2 = 3 * t * t * oneMinusT;
                        double C3 = t * t * t;

                        double newX = C0 * vertices[i - 1].X + C1 * vertices[i].X + C2 * vertices[i + 1].X + C3 * vertices[i + 2].X;
                        double newY = C0 * vertices[i - 1].Y + C1 * vertices[i].Y + C2 * vertices[i + 1].Y + C3 * vertices[i + 2].Y;

                        smoothVertices.Add(new MyPoint(newX, newY));
                    }
                }

                // Keep the original last point
                smoothVertices.Add(vertices[vertices.Count - 1]);
                // The smoothed list replaces the input, so a second call smooths the already
                // smoothed points.
                vertices = smoothVertices;
            }
        }

        internal override List<MyPoint> Vertices
        {
            get
            {
                return vertices;
            }
            set
            {
                vertices = value;
            }
        }

        internal override List<MyPoint> SmoothedVertices
        {
            get
            {
                // Returns the same list as Vertices, which holds the smoothed points only after
                // Smooth has run.
                return vertices;
            }
        }

        
    }
}
