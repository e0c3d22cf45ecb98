using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using RallaRia.UnitSystem;
using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.SpatialTools
{

    /// <summary>
    /// This class defines a Spatial Multipoint Shape
    /// </summary>
    public class DefMultiPointMShapeStandAlone : IShape, IPart
    {
        #region Private Member Variables
        List<IPoint> _points = new List<IPoint>();
        /// <summary>
        /// -1 means the point cursor sits before the first point; MoveToNextPoint must run before
        /// CurrentPoint is read.
        /// </summary>
        int _currentIndex = -1;
        int _partIndex;
        private UnitOfMeasure _sourceUnitOfMeasure;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for DefMultiPointMShapeStandAlone
        /// </summary>
        /// <param name="sourceUnitofMeasure"></param>
        public DefMultiPointMShapeStandAlone(UnitOfMeasure sourceUnitofMeasure)
        {
            // A unit of measure is required because every point created by NewPoint is built in
            // this unit.
            if (null == sourceUnitofMeasure)
                throw new ArgumentNullException(SpatialTools.ParentShapeLayer);

            _sourceUnitOfMeasure = sourceUnitofMeasure;
            _currentIndex = -1;
            _partIndex = -1;
        }

        #endregion

        #region IPart Members

        public ShapeType ShapeType
        {
            get { return ShapeType.multiPoint; }
        }

        /// <summary>
        /// This method resets the part cursor for the Multipoint shape
        /// </summary>
        public void ResetPartCursor()
        {
            _partIndex = -1;
        }

        /// <summary>
        /// This method moves the part cursor associated with the Multipoint shape to the next part
        /// </summary>
        /// <returns></returns>
        public bool MoveToNextPart()
        {
            _partIndex++;
            // The multipoint acts as its own single part, so the part cursor yields exactly one
            // step.
            return (_partIndex < 1);
        }

        /// <summary>
        /// This property returns the current IPart object referenced by the part cursor as it iterates
        /// through the parts
        /// </summary>
        public IPart CurrentPart
        {
            // The shape is its own part, so CurrentPart and NewPart both return this instance and
            // never add anything.
            get { return this; }
        }

        /// <summary>
        /// This method creates and returns a new IPart object and adds it to the Multipoint
        /// </summary>
        /// <returns>newPart</returns>
        public IPart NewPart()
        {
            DefMultiPointMShapeStandAlone newPart = this;
            return newPart;
        }

        /// <summary>
        /// This property returns the spatial extent of the Multipoint
        /// </summary>
        public ISpatialExtent Extent
        {
            // Each point extends the result, so it is the bounding box of all points; this resets
            // the point cursor.
            get
            {
                var extent = new DefSpatialExtent();
                var extentOper = new SpatialExtentOperator(extent);

                ResetPointCursor();
                while (MoveToNextPoint())
                {
                    extentOper.Extend(CurrentPoint);
                }

                return extent;
            }
        }


        public long PartCount
        {
            get { return _points.Count; }
        }

        public byte[] GetAsWKB()
        {
            MemoryStream stream = new MemoryStream();
            // ASCII string encoding instead of the default UTF-8.
            // Need to ensure host (received) byte ordering is same as endianess (native) byte ordering.
            // Same is true for our WKB viewer on ArcGIS (not much use if not).
            BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);


            // Byte order flag 1 means little-endian, which matches BinaryWriter's byte order.
            writer.Write((byte)1);
            writer.Write((int)WkbGeometryType.MultiPointM);
            writer.Write(_points.Count);
            
            // Each point is cast to DefPointStandAlone, so a point of any other IPoint type throws
            // InvalidCastException.
            foreach (DefPointStandAlone p in _points)
            {
                writer.Write(p.X.TargetValue);
                writer.Write(p.Y.TargetValue);
                // A measure is always written for every point, and a missing Z is written as 0.0,
                // so the point layout stays fixed.
                if (p.Z != null)
                    writer.Write((double)p.Z);
                else
                    writer.Write(0.0);
            }

            // GetBuffer returns the whole internal buffer, which can be larger than the data
            // written; only Length bytes are copied.
            byte[] bytes = new byte[stream.Length];
            Array.Copy(stream.GetBuffer(), bytes, bytes.Length);

            writer.Close();
            return bytes;
        }

        /// <summary>
        /// This method simplifies the multi point. Not currently implemented, but required per the IShape interface.
        /// </summary>
        /// <param name="p">Simplify tolerance, in meters</param>
        /// <returns>Number of points removed by simplification operation</returns>
        public int Simplify(double p)
        {
            return 0;
        }

        #endregion

        #region IPoint Cursor
        public void ResetPointCursor()
        {
            _currentIndex = -1;
        }

        public bool MoveToNextPoint()
        {
            _currentIndex++;
            return (_currentIndex < _points.Count);
        }
        /// <summary>
        /// This property returns a new IPoint object which has been added to the current Multipoint object.
        /// </summary>
        public IPoint CurrentPoint
        {
            // Valid only after MoveToNextPoint has returned true; at -1 or at Count the indexer
            // throws.
            get { return _points[_currentIndex]; }
        }
        /// <summary>
        /// This method returns a new IPoint object which is added to the current Multipoint object
        /// </summary>
        /// <returns></returns>
        public IPoint NewPoint()
        {
            // New points start at 0,0 in the shape's source unit and are appended, so points are
            // kept in the order they were created.
            var newPart = new DefPointStandAlone(new BaseNumber(0.0, _sourceUnitOfMeasure), new BaseNumber(0.0, _sourceUnitOfMeasure));
            _points.Add(newPart);
            return newPart;
        }

        public int Count
        {
            get
            {
                return (_points == null) ? 0 : _points.Count;
            }
        }

        #endregion

    }
}
