using System;
using System.Collections;
using System.Text;
using System.IO;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Summary description for DefaultLineShape.
	/// </summary>
    public class DefLineShape : ILineShape
    {
        private DefLineShapeLayer _parent;
        //ArrayList of Lines, which are of class DefLine
        private ArrayList _lines=new ArrayList();
        private int _currentIndex=-1;

        /// <summary>
        /// DefaultLineShape
        /// </summary>
        /// <param name="parent"></param>
        public DefLineShape(DefLineShapeLayer parent)
        {
            if (parent == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.ParentShapeLayer));
            }
            _parent=parent;
            // The part cursor starts before the first part.
            _currentIndex=-1;
        }

        internal DefLineShapeLayer ShapeLayer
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
                return ShapeType.Line;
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
            return (_currentIndex<_lines.Count);
        }

        /// <summary>
        /// The Current Part
        /// </summary>
        public IPart CurrentPart
        {
            get
            {
                // Throws if the cursor is not on a valid part.
                DefLine line=(DefLine)_lines[_currentIndex];
                return line;
            }
        }

        /// <summary>
        /// Inserts a new empty part and makes it the current part
        /// </summary>
        /// <returns></returns>
        public IPart NewPart()
        {
            DefLine line=new DefLine(this);
            _lines.Add(line);
            _currentIndex=_lines.Count-1;
            return line;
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
                // This moves the part cursor, so any walk over the parts in progress loses its
                // place.
                this.ResetPartCursor();
                while (this.MoveToNextPart())
                {
                    extenter.Extend(this.CurrentPart.Extent);
                }
                return extent;
            }
        }

        /// <summary>
        /// Number of lines
        /// </summary>
        public long PartCount
        {
            get
            {
                return _lines.Count;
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
			// Type code 5, followed by the line count and then, per line, byte order 1, type code 2
			// (LineString), the point count and an X,Y pair for each point.
			bw.Write(5);
			bw.Write(_lines.Count);
            foreach (DefLine line in _lines)
            {
                bw.Write((byte)1);
                bw.Write(2);
                bw.Write(line.Count);
                // This resets each line's own point cursor.
                line.ResetPointCursor();
                while (line.MoveToNextPoint())
                {
                    bw.Write(line.CurrentPoint.X.TargetValue);
                    bw.Write(line.CurrentPoint.Y.TargetValue);
                }
            }
            byte[] ret = new byte[ms.Length];
            Array.Copy(ms.GetBuffer(), ret, ret.Length);
            bw.Close();
            return ret;
        }

        /// <summary>
        /// Simplify the line.
        /// </summary>
        /// <param name="tolerance">tolerance</param>
        public int Simplify(double tolerance)
        {
            return 0;
        }


    }
}
