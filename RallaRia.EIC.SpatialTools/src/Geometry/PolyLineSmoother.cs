/*
 * Smoothing contract: callers set Vertices, call Smooth, then read SmoothedVertices, in that
 * order.
 */
using System.Collections.Generic;
using RallaRia.EIC.SpatialTools.GIS;

namespace RallaRia.EIC.SpatialTools.Geometry
{
	public abstract class PolyLineSmoother
	{
		internal abstract void Smooth ();

		internal abstract List<MyPoint> Vertices { get; set; }

		internal abstract List<MyPoint> SmoothedVertices { get; }
	}
}
