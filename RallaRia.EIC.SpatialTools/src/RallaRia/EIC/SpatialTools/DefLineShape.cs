using System;
using System.Collections;
using System.IO;
using System.Text;

using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>
    /// This class defines a Line Shape.
    /// </summary>
    public class DefLineShape : ILineShape
    {
        #region Member Variables

        DefLineShapeLayer _parent;
        ArrayList _lines = new ArrayList();

        // Index of current active Line portion of the Shape
        int _currentIndex = -1;

        #endregion

        #region Constructor
        public DefLineShape(DefLineShapeLayer parent)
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

        internal DefLineShapeLayer ShapeLayer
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
            get { return ShapeType.line; }
        }

        /// <summary>
        /// This method resets the part cursor for the Line shape
        /// </summary>
        public void ResetPartCursor()
        {
            _currentIndex = -1;
        }

        /// <summary>
        /// This method moves the part cursor associated with the Line shape to the next part
        /// </summary>
        /// <returns></returns>
        public bool MoveToNextPart()
        {
            _currentIndex++;
            return _currentIndex < _lines.Count;
        }

        /// <summary>
        /// This property returns the current IPart object referenced by the part cursor as it iterates
        /// through the parts
        /// </summary>
        public IPart CurrentPart
        {
            get
            {
                // Valid only after MoveToNextPart has returned true; otherwise the ArrayList
                // indexer throws.
                DefLine ret = (DefLine)_lines[_currentIndex];
                return ret;
            }
        }

        /// <summary>
        /// This method creates and returns a new IPart object and adds it to the Line
        /// </summary>
        /// <returns>newPart</returns>
        public IPart NewPart()
        {
            DefLine newPart = new DefLine(this);
            _lines.Add(newPart);
            _currentIndex = _lines.Count - 1;
            return newPart;
        }

        /// <summary>
        /// This property returns the spatial extent of the Line
        /// </summary>
        public ISpatialExtent Extent
        {
            get
            {
                var extent = new DefSpatialExtent();
                var extentOper = new SpatialExtentOperator(extent);
                // The part cursor is shared, so computing the extent leaves it past the last part.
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
            get { return _lines.Count; }
        }


        public byte[] GetAsWKB()
        {
            MemoryStream stream = new MemoryStream();
            // ASCII string encoding instead of the default UTF-8.
            // Need to ensure host (received) byte ordering is same as endianess (native) byte ordering.
            // Same is true for our WKB viewer on ArcGIS (not much use if not).
            BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);


            writer.Write((byte)1);
            // Layout: byte order, type, line count, then for each line its byte order, type
            // LineString and point count followed by X,Y pairs in target units.
            writer.Write((int)WkbGeometryType.MultiLineString);
            writer.Write(_lines.Count);
            foreach (DefLine c in _lines)
            {
                writer.Write((byte)1);
                writer.Write((int)WkbGeometryType.LineString);
                writer.Write(c.Count);
                // Rewinds each line's own point cursor before writing its points.
                c.ResetPointCursor();
                while(c.MoveToNextPoint())
                {
                    writer.Write(c.CurrentPoint.X.TargetValue);
                    writer.Write(c.CurrentPoint.Y.TargetValue);
                }
            }
            
            byte[] bytes = new byte[stream.Length];
            Array.Copy(stream.GetBuffer(), bytes, bytes.Length);

            writer.Close();
            return bytes;
        }

        #endregion
        #region IShape Members
        /// <summary>
        /// This method simplifies the Line Shape. Not currently implemented, but required per the IShape interface
        /// </summary>
        /// <param name="tolerance">Simplify tolerance, in meters</param>
        /// <returns>Number of points removed by simplification operation</returns>
        public int Simplify(double tolerance) { return 0; }

        #endregion

    }
}
