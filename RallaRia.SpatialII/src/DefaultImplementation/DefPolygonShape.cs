using System;
using System.Collections;
using System.Text;
using System.IO;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.Utilities;


namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Summary description for DefaultPolygonShape.
	/// </summary>
    public class DefPolygonShape : IPolygonShape
    {
        private DefPolygonShapeLayer _parent;
        //ArrayList of polygons, which are of class DefPolygon
        private ArrayList _polygons=new ArrayList();
        private int _currentIndex=-1;

        /// <summary>
        /// DefaultPolygonShape
        /// </summary>
        /// <param name="parent"></param>
        public DefPolygonShape(DefPolygonShapeLayer parent)
        {
            if (parent==null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.ParentShapeLayer));
            }
            _parent=parent;
            // The part cursor starts before the first part.
            _currentIndex=-1;
        }

        internal DefPolygonShapeLayer ShapeLayer
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// ShapeType
        /// </summary>
        public ShapeType ShapeType
        {
            get
            {
                return ShapeType.Polygon;
            }
        }

        /// <summary>
        /// Reset the cursor to the begining
        /// </summary>
        public void ResetPartCursor()
        {
            _currentIndex=-1;
        }

        /// <summary>
        /// Move to the next part, return false if you move beyond the end
        /// </summary>
        /// <returns></returns>
        public bool MoveToNextPart()
        {
            _currentIndex++;
            return (_currentIndex<_polygons.Count);
        }

        /// <summary>
        /// The Current Part
        /// </summary>
        public IPart CurrentPart
        {
            get
            {
                // Throws if the cursor is outside the list.
                DefPolygon polygon=(DefPolygon)_polygons[_currentIndex];
                return polygon;
            }
        }

        /// <summary>
        /// Inserts a new empty part and makes it the current part
        /// </summary>
        /// <returns></returns>
        public IPart NewPart()
        {
            DefPolygon polygon=new DefPolygon(this);
            _polygons.Add(polygon);
            _currentIndex=_polygons.Count-1;
            return polygon;
        }

        /// <summary>
        /// The spatial extent
        /// </summary>
        public ISpatialExtent Extent
        {
            get
            {
                ISpatialExtent extent=new DefSpatialExtent();
                SpatialExtentOperator extenter = new SpatialExtentOperator(extent);
                // This moves the shared part cursor.
                this.ResetPartCursor();
                while (this.MoveToNextPart())
                {
                    extenter.Extend(this.CurrentPart.Extent);
                }
                return extent;
            }
        }

        /// <summary>
        /// Number of polygons
        /// </summary>
        public long PartCount
        {
            get
            {
                return _polygons.Count;
            }
        }

        /// <summary>
        /// Gets a representation of the shape
        /// </summary>
        /// <returns></returns>
		public byte [] GetAsWKB()
        {
            MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms, System.Text.Encoding.ASCII);
			bw.Write((byte)1);
			// Type code 3. Each part is written as one ring holding its points as stored; rings
			// are not closed or checked here.
			bw.Write(3);
			bw.Write(_polygons.Count);
            foreach (DefPolygon polygon in _polygons)
            {
                bw.Write(polygon.Count);
                polygon.ResetPointCursor();
                while (polygon.MoveToNextPoint())
                {
                    bw.Write(polygon.CurrentPoint.X.TargetValue);
                    bw.Write(polygon.CurrentPoint.Y.TargetValue);
                }
            }
            byte[] ret = new byte[ms.Length];
            Array.Copy(ms.GetBuffer(), ret, ret.Length);
            bw.Close();
            return ret;
        }

        /// <summary>
        /// Simplify polygon
        /// </summary>
        /// <param name="tolerance">tolerance</param>
        public int Simplify(double tolerance)
        {
            return 0;
        }
    }
}
