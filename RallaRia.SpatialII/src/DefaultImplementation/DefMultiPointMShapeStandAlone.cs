using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using RallaRia.Exceptions;
using RallaRia.Utilities;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Summary description for DefaultMultiPointMShape.
	/// </summary>
    public partial class DefMultiPointMShapeStandAlone : IShape, IPart
    {
        /// <summary>
        /// Starts at -1 in the constructor, so the first MoveToNextPart moves to 0 and reports one
        /// part.
        /// </summary>
        private int _partIndex; //0 or 1 values, 0 is the start, 1 is finished
        private List<IPoint> _points = new List<IPoint>();
        /// <summary>
        /// Point cursor; -1 means before the first point, so MoveToNextPoint must be called before
        /// CurrentPoint.
        /// </summary>
        private int _currentIndex = -1;
        private UnitOfMeasure _sourceUnitOfMeasure;			// Used only for stand alone shapes (shapes that are not part of a layer).

        /// <summary>
        /// DefMultiPointMShapeStandAlone
        /// </summary>
        /// <param name="sourceUnitofMeasure"></param>
        public DefMultiPointMShapeStandAlone(UnitOfMeasure sourceUnitofMeasure)
        {
            // Stand-alone points take their units from this value, so it must be set before any
            // NewPoint call.
            if (sourceUnitofMeasure == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.ParentShapeLayer));
            }
            _sourceUnitOfMeasure = sourceUnitofMeasure;
            _currentIndex = -1;
            _partIndex = -1;
        }

        /// <summary>
        /// ShapeType
        /// </summary>
        public ShapeType ShapeType
        {
            get
            {
                return ShapeType.MultiPointM;
            }
        }

        /// <summary>
        /// Reset the cursor to the begining
        /// </summary>
        public void ResetPartCursor()
        {
            _partIndex = -1;
        }

        /// <summary>
        /// Move to the next part, return false if you move beyond the end
        /// </summary>
        /// <returns></returns>
        public bool MoveToNextPart()
        {
            // Only index 0 is a valid part: the first call after a reset returns true and every
            // later call returns false.
            _partIndex++;
            if (_partIndex < 1)
                return true;
            return false;
        }

        /// <summary>
        /// The Current Part
        /// </summary>
        public IPart CurrentPart
        {
            get
            {
                // The shape holds its points as its single part.
                return this as IPart;
            }
        }

        /// <summary>
        /// Inserts a new empty part and makes it the current part
        /// </summary>
        /// <returns></returns>
        public IPart NewPart()
        {
            return this as IPart;
        }

        /// <summary>
        /// The spatial extent
        /// </summary>
        public ISpatialExtent Extent
        {
            get
            {
                // Each point adds a zero-size extent at its coordinates, with Y passed before X,
                // so the result is the bounding box of all points.
                ISpatialExtent extent = new DefSpatialExtent();
                SpatialExtentOperator extenter = new SpatialExtentOperator(extent);
                // This resets the shared point cursor, so any walk over CurrentPoint in progress
                // loses its place.
                this.ResetPointCursor();
                while (this.MoveToNextPoint())
                {
                    ISpatialExtent pointExtent = new DefSpatialExtent();
                    pointExtent.Set(this.CurrentPoint.Y, this.CurrentPoint.Y, this.CurrentPoint.X, this.CurrentPoint.X);
                    extenter.Extend(pointExtent);
                }
                return extent;
            }
        }

        /// <summary>
        /// Number of parts
        /// </summary>
        public long PartCount
        {
            get
            {
                // Returns the point count, not the number of parts.
                return _points.Count;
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
			// Byte order flag 1 marks little-endian, which matches BinaryWriter output.
			bw.Write((byte)1);
			// The type code is written as a 4-byte int, followed by the point count and then three
			// doubles per point.
			bw.Write(11);
			bw.Write(_points.Count);
            // Every stored point must be a DefPointStandAlone, otherwise the cast in the loop
            // throws InvalidCastException.
            foreach( DefPointStandAlone p in _points)
            {
                bw.Write(p.X.TargetValue);
                bw.Write(p.Y.TargetValue);
                if (p.Z != null)
                {
                    // A point with no Z writes 0.0, so each point always takes 24 bytes. Two
                    // points give 1+4+4+48 = 57 bytes.
                    bw.Write(p.Z.Value);
                }
                else
                {
                    bw.Write(0.0d);
                }
            }
            // GetBuffer can return more bytes than were written, so only ms.Length bytes are
            // copied.
            byte[] ret = new byte[ms.Length];
            Array.Copy(ms.GetBuffer(), ret, ret.Length);
            bw.Close();
            return ret;
        }

        /// <summary>
        /// Simplifies the multi point; no point is removed, as in the other shapes.
        /// </summary>
        /// <param name="tolerance">Simplify tolerance, in meters</param>
        /// <returns>Number of points removed by simplification operation</returns>
        public int Simplify(double tolerance)
        {
            return 0;
        }

        /// <summary>
        /// Reset the cursor to the begining
        /// </summary>
        public void ResetPointCursor()
        {
            _currentIndex = -1;
        }

        /// <summary>
        /// Move to the next point, return false if you move beyond the end
        /// </summary>
        /// <returns></returns>
        public bool MoveToNextPoint()
        {
            _currentIndex++;
            return (_currentIndex < _points.Count);
        }

        /// <summary>
        /// The Current Vertex
        /// </summary>
        public IPoint CurrentPoint
        {
            get
            {
                // Throws if the cursor is at -1 or past the end.
                return _points[_currentIndex];
            }
        }

        /// <summary>
        /// Adds an empty vertex to the end of the line
        /// </summary>
        /// <returns></returns>
        public IPoint NewPoint()
        {
            // New points start at (0,0) in the source unit of measure and are appended in order.
            DefPointStandAlone point=new DefPointStandAlone(
                new BaseNumber(0.0,_sourceUnitOfMeasure),
                new BaseNumber(0.0,_sourceUnitOfMeasure));
            _points.Add(point);
            return point;
        }

        /// <summary>
        /// The number of points
        /// </summary>
        public int Count
        {
            get
            {
                return _points.Count;
            }
        }
    }
}
