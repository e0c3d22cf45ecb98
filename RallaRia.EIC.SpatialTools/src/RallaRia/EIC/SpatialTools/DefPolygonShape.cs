using System;
using System.Collections;
using System.IO;
using System.Text;
using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>
    /// This class defines a Polygon Shape.
    /// </summary>
    public class DefPolygonShape : IPolygonShape
    {
        #region Member Variables

        private DefPolygonShapeLayer _parent;
        private ArrayList _polygons = new ArrayList();

        // Index of current active Polygon portion of the Shape
        private int _currentIndex = -1;

        #endregion

        #region Constructor

        public DefPolygonShape(DefPolygonShapeLayer parent)
        {
            if (null == parent)
            {
                throw new ArgumentNullException(SpatialTools.ParentShapeLayer);
            }

            _parent = parent;
            // The cursor starts before the first part.
            _currentIndex = -1;
        }

        #endregion

        #region Internal Stuff
        /// <summary>
        /// Internal property used to expose the ShapeLayer property of the current Polygon shape.
        /// </summary>
        internal DefPolygonShapeLayer ShapeLayer
        {
            get { return _parent; }
        }

        #endregion

        #region IPart Members

        /// <summary>
        /// This property returns the shape type of the current IShape object
        /// </summary>
        public ShapeType ShapeType
        {
            get { return ShapeType.polygon; }
        }

        /// <summary>
        /// This method resets the part cursor for the Polygon shape
        /// </summary>
        public void ResetPartCursor()
        {
            _currentIndex = -1;
        }

        /// <summary>
        /// This method moves the part cursor associated with the Polygon shape to the next part
        /// </summary>
        /// <returns></returns>
        public bool MoveToNextPart()
        {
            _currentIndex++;
            return _currentIndex < _polygons.Count;
        }

        /// <summary>
        /// This property returns the current IPart object referenced by the part cursor as it iterates 
        /// through the parts
        /// </summary>
        public IPart CurrentPart
        {
            get 
            {
                // Valid only after MoveToNextPart has returned true.
                DefPolygon ret = (DefPolygon)_polygons[_currentIndex];
                return ret;
            }
        }

        /// <summary>
        /// This method creates and returns a new IPart object and adds it to the Polygon
        /// </summary>
        /// <returns>newPart</returns>
        public IPart NewPart()
        {
            DefPolygon newPart = new DefPolygon(this);
            _polygons.Add(newPart);
            _currentIndex = _polygons.Count - 1;
            return newPart;
        }

        /// <summary>
        /// This property returns the spatial extent of the Polygon
        /// </summary>
        public ISpatialExtent Extent
        {
            get
            {
                var extent = new DefSpatialExtent();
                var extentOper = new SpatialExtentOperator(extent);

                // Rewinds the shared part cursor; after this getter it is left past the end.
                ResetPartCursor();
                while (MoveToNextPart())
                {
                    extentOper.Extend(CurrentPart.Extent);
                }

                return extent;
            }
        }

        public long PartCount
        {
            get { return _polygons.Count; }
        }

#endregion

        public byte[] GetAsWKB()
        {
            MemoryStream stream = new MemoryStream();
            // ASCII string encoding instead of the default UTF-8.
            // Need to ensure host (received) byte ordering is same as endianess (native) byte ordering.
            // Same is true for our WKB viewer on ArcGIS (not much use if not).
            BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);


            writer.Write((byte)1);
            // Each polygon is written as byte order, type Polygon and ring count 1, then its one
            // ring as count and X,Y pairs in target units.
            writer.Write((int)WkbGeometryType.MultiPolygon);
            writer.Write(_polygons.Count);
            foreach (DefPolygon p in _polygons)
            {
                writer.Write((byte)1);
                writer.Write((int)WkbGeometryType.Polygon);
                writer.Write(1);
                writer.Write(p.Count);
                p.ResetPointCursor();
                while(p.MoveToNextPoint())
                {
                    writer.Write(p.CurrentPoint.X.TargetValue);
                    writer.Write(p.CurrentPoint.Y.TargetValue);
                }
            }
            
            byte[] bytes = new byte[stream.Length];
            Array.Copy(stream.GetBuffer(), bytes, bytes.Length);

            writer.Close();
            return bytes;
        }

        #region IShape Members

        /// <summary>
        /// This method simplifies the Polygon. Not currently implemented, but required per the IShape interface
        /// </summary>
        /// <param name="tolerance">Simplify tolerance, in meters</param>
        /// <returns>Number of points removed by simplification operation</returns>
        public int Simplify(double tolerance){ return 0; }

        public int BoundaryType
        {
            get
            {
                // Read from the layer's current row, not from any row tied to this shape, so the
                // result follows the layer's cursor position.
                return (int)(this._parent.CurrentRow[(int)DefPolygonShapeLayer.DefaultColumnIndex.BoundaryType]);
            }
        }
        #endregion
    }
}
