using System;
using System.Data.Common;
using System.Data.SqlClient;

namespace RallaRia.EIC.SpatialTools.GIS
{
    /// <summary>
    /// Type of the shape
    /// </summary>
    public enum ShapeFileShapeType
    {
        /// <summary>
        /// Null
        /// </summary>
        Null = 0,

        /// <summary>
        /// Point
        /// </summary>
        Point = 1,

        /// <summary>
        /// Line
        /// </summary>
        PolyLine = 3,

        /// <summary>
        /// Polygon
        /// </summary>
        Polygon = 5,

        /// <summary>
        /// Multipoint
        /// </summary>
        Multipoint = 8,

        /// <summary>
        /// Point
        /// </summary>
        PointZ = 11,

        /// <summary>
        /// Line
        /// </summary>
        PolyLineZ = 13,

        /// <summary>
        /// Polygon
        /// </summary>
        PolygonZ = 15,

        /// <summary>
        /// Multipoint
        /// </summary>
        MultiPointZ = 18,        

        /// <summary>
        /// Point
        /// </summary>
        PointM = 21,

        /// <summary>
        /// Line
        /// </summary>
        PolyLineM = 23,

        /// <summary>
        /// Polygon
        /// </summary>
        PolygonM = 25,     

        /// <summary>
        /// Multipoint
        /// </summary>
        MultiPointM = 28,

        /// <summary>
        /// Multipatch
        /// </summary>
        MultiPatch = 31
    }
}
