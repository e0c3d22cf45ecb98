/*
 * Presents one DataRow of a point layer as a point shape that is its own single part and single
 * point, so every cursor hands back this object. X and Y are read from the row's coordinate
 * columns through the parent layer's column ordinals, and each read builds a new BaseNumber in the
 * layer's source unit with the layer's target unit set. Writes convert to the source unit before
 * they reach the row. GetAsWKB emits a 2D point, or a point with Z once AddMeasure has been
 * called.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

using RallaRia.UnitSystem;
using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>
    /// This class defines a point shape.
    /// </summary>
    public class DefPointShape : IPointShape
    {
        #region Member Variables

        /// <summary>
        /// Row holding this point's coordinates; the parent layer decides which columns are X and
        /// Y.
        /// </summary>
        private DataRow _row;
        private DefPointShapeLayer _parent;
        /// <summary>
        /// True means "before the item"; each Move call flips the flag and reports success when it
        /// lands on false.
        /// </summary>
        private bool _partCursor;
        private bool _pointCursor;
        /// <summary>
        /// Stays null until AddMeasure is called; once set, GetAsWKB writes PointZ instead of
        /// Point.
        /// </summary>
        private double? _z = null;

        #endregion

        #region Construction

        internal DefPointShape(DefPointShapeLayer parent, DataRow row)
        {
            if (null == parent)
            {
                throw new ArgumentNullException(SpatialTools.ParentShapeLayer);
            }

            if (null == row)
            {
                throw new ArgumentNullException(SpatialTools.DataRow);
            }

            _parent = parent;
            _row = row;
            _partCursor = _pointCursor = true;
        }

        #endregion

        #region IPoint Members

        public BaseNumber X
        {
            get
            {
                var ret = new BaseNumber((double)_row[_parent.XCoordinateColumn.Ordinal], _parent.SourceUnitOfMeasure);
                ret.TargetUnitOfMeasure = _parent.TargetUnitOfMeasure;
                return ret;
            }
            set
            {
                // Setting the passed number's target unit to the source unit makes TargetValue the
                // value in source units, which is what the row stores; the caller's object keeps
                // this changed target unit.
                value.TargetUnitOfMeasure = _parent.SourceUnitOfMeasure;
                _row[_parent.XCoordinateColumn.Ordinal] = value.TargetValue;
            }
        }

        public BaseNumber Y
        {
            get
            {
                var ret = new BaseNumber((double)_row[_parent.YCoordinateColumn.Ordinal], _parent.SourceUnitOfMeasure);
                ret.TargetUnitOfMeasure = _parent.TargetUnitOfMeasure;
                return ret;
            }
            set
            {
                value.TargetUnitOfMeasure = _parent.SourceUnitOfMeasure;
                _row[_parent.YCoordinateColumn.Ordinal] = value.TargetValue;
            }
        }

        public void SetXY(double x, double y)
        {
            // Writes the doubles as given, with no unit conversion, so they must already be in the
            // layer's source unit.
            _row[_parent.XCoordinateColumn.Ordinal] = x;
            _row[_parent.YCoordinateColumn.Ordinal] = y;
        }

        #endregion

        #region IPart Cursor

        public void ResetPointCursor()
        {
            _pointCursor = true;
        }

        public bool MoveToNextPoint()
        {
            // After a reset, the first call flips true to false and returns true, and the second
            // flips back and returns false; a further call without a reset would return true
            // again.
            _pointCursor = !_pointCursor;
            return _pointCursor == false;
        }

        public IPoint CurrentPoint
        {
            get { return this; }
        }

        public IPoint NewPoint()
        {
            return this;
        }

        public ISpatialExtent Extent
        {
            get
            {
                var extent = new DefSpatialExtent();
                // North and South both get Y, and East and West both get X, giving a zero-size box
                // on the point.
                extent.Set(Y, Y, X, X);
                return extent;
            }
        }
        public int Count
        {
            get
            {
                return 1;
            }
        }
        #endregion

        #region IPart Members

        public ShapeType ShapeType
        {
            get { return ShapeType.point; }
        }

        public void ResetPartCursor()
        {
            _partCursor = true;
        }


        public bool MoveToNextPart()
        {
            _partCursor = !_partCursor;
            return _partCursor == false;
        }

        public IPart CurrentPart
        {
            get { return this; }
        }

        public IPart NewPart()
        {
            return this;
        }


        public long PartCount
        {
            get { return 1L; }
        }

        #endregion

        /// <summary>
        /// Target-unit values are written here, matching the line and polygon shapes.
        /// </summary>
        public byte[] GetAsWKB()
        {
            MemoryStream stream = new MemoryStream();
            // ASCII string encoding instead of the default UTF-8.
            // Need to ensure host (received) byte ordering is same as endianess (native) byte ordering.
            // Same is true for our WKB viewer on ArcGIS (not much use if not).
            BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);

            // Layout is byte-order flag 1 (little-endian, as BinaryWriter writes), an int type
            // code, then X and Y as doubles in target units: 1+4+8+8 = 21 bytes, or 29 with Z.
            if(null == _z)
            {
                writer.Write((byte)1);
                writer.Write((int)WkbGeometryType.Point);
                writer.Write((double)X.TargetValue);
                writer.Write((double)Y.TargetValue);
            }
            else
            {
                writer.Write((byte) 1);
                writer.Write((int) WkbGeometryType.PointZ);
                writer.Write((double) X.TargetValue);
                writer.Write((double) Y.TargetValue);
                writer.Write((double)_z);
            }

            // GetBuffer can return a buffer longer than the written data, so only stream.Length
            // bytes are copied.
            byte[] bytes = new byte[stream.Length];
            Array.Copy(stream.GetBuffer(), bytes, bytes.Length);

            writer.Close();
            return bytes;
        }
        #region IShape Members
        /// <summary>
        /// This method simplifies the Point Shape. Not currently implemented, but required per the IShape interface
        /// </summary>
        /// <param name="tolerance">Simplify tolerance, in meters</param>
        /// <returns>Number of points removed by simplification operation</returns>
        public int Simplify(double tolerance)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Only stores the value; nothing but GetAsWKB reads it.
        /// </summary>
        public void AddMeasure(double z)
        {
            _z = z;
        }
    }
}
