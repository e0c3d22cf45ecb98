using System;
using System.IO;
using System.Text;
using System.Data;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Summary description for DefaultPointShape.
	/// </summary>
    public class DefPointShape : IPointShape
    {
        /// <summary>
        /// The coordinates are stored in this layer row, not in the object.
        /// </summary>
        private DataRow _row;
        private DefPointShapeLayer _parent;
        private bool _partCursor;
        private bool _pointCursor;
        /// <summary>
        /// Kept only in memory, never in the row; it selects the point-with-Z form in GetAsWKB.
        /// </summary>
        private double? _z = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        internal DefPointShape(DefPointShapeLayer parent, DataRow row)
        {
            if (parent == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.ParentShapeLayer));
            }
            if (row == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.DataRow));
            }

            _parent = parent;
            _row = row;
            // true means "before the point"; each Move call flips it, so Move returns true once
            // and then false.
            _partCursor = true;
            _pointCursor = true;
        }

        /// <summary>
        /// The x coordinate of the point.
        /// </summary>
        public BaseNumber X
        {
            get
            {
                // The row stores the value in source units; the returned number converts it to the
                // layer's target units.
                BaseNumber retVal = new BaseNumber((double)_row[_parent.XCoordinateColumn.Ordinal],this._parent.SourceUnitOfMeasure);
                retVal.TargetUnitOfMeasure = this._parent.TargetUnitOfMeasure;
                return retVal;
            }
            set
            {
                // Setting the target unit to the source unit makes TargetValue the source-unit
                // value that is stored. This changes the caller's object.
                value.TargetUnitOfMeasure = this._parent.SourceUnitOfMeasure;
                _row[_parent.XCoordinateColumn.Ordinal] = value.TargetValue;
            }
        }

        /// <summary>
        /// The y coordinate of the point.
        /// </summary>
        public BaseNumber Y
        {
            get
            {
                BaseNumber retVal = new BaseNumber((double)_row[_parent.YCoordinateColumn.Ordinal],this._parent.SourceUnitOfMeasure);
                retVal.TargetUnitOfMeasure = this._parent.TargetUnitOfMeasure;
                return retVal;
            }
            set
            {
                value.TargetUnitOfMeasure = this._parent.SourceUnitOfMeasure;
                _row[_parent.YCoordinateColumn.Ordinal] = value.TargetValue;
            }
        }

        /// <summary>
        /// Set the xy coordinates in his spatial system units.
        /// </summary>
        public void SetXY(double x, double y)
        {
            // The values are stored as given, with no unit conversion.
            _row[_parent.XCoordinateColumn.Ordinal] = x;
            _row[_parent.YCoordinateColumn.Ordinal] = y;
        }

        /// <summary>
        /// Resets the point cursor to the first row.
        /// </summary>
        public void ResetPointCursor()
        {
            _pointCursor=true;
        }

        /// <summary>
        /// MoveToNextPoint
        /// </summary>
        public bool MoveToNextPoint()
        {
            // The flip alternates: after a false the next call returns true again without a reset.
            _pointCursor=!_pointCursor;
            return !_pointCursor;
        }
        /// <summary>
        /// CurrentPoint
        /// </summary>
        public IPoint CurrentPoint
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        ///  NewPoint
        /// </summary>
        public IPoint NewPoint()
        {
            return this;
        }

        /// <summary>
        /// get the spatial extent
        /// </summary>
        public ISpatialExtent Extent
        {
            get
            {
                ISpatialExtent extent = new DefSpatialExtent();
                // Y comes first, in the same argument order the multipoint extent uses. The extent
                // uses converted target values, while the WKB uses the raw row values.
                extent.Set(Y,Y,X,X);
                return extent;
            }
        }

        /// <summary>
        /// Number of points
        /// </summary>
        public int Count
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Shape Type
        /// </summary>
        public ShapeType ShapeType
        {
            get
            {
                return ShapeType.Point;
            }
        }

        /// <summary>
        /// Reset the part cursor to the first part
        /// </summary>
        public void ResetPartCursor()
        {
            _partCursor=true;
        }
        /// <summary>
        /// Move to the next part
        /// </summary>
        public bool MoveToNextPart()
        {
            _partCursor=!_partCursor;
            return !_partCursor;
        }

        /// <summary>
        /// Gets the current part
        /// </summary>
        public IPart CurrentPart
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Makes a new part
        /// </summary>
        public IPart NewPart()
        {
            return this;
        }

        /// <summary>
        /// Number of parts in the shape
        /// </summary>
        public long PartCount
        {
            get
            {
                return 1;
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
            if (_z == null)
            {
                bw.Write((byte)1);
                // Type 1 is a 2D point: 1+4+16 = 21 bytes. With a Z value, type 10 gives 29 bytes.
                bw.Write(1);
                bw.Write(X.TargetValue);
                bw.Write(Y.TargetValue);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(10);
                bw.Write(X.TargetValue);
                bw.Write(Y.TargetValue);
                bw.Write(_z.Value);
            }
            // Only the written length is copied, because GetBuffer may be larger.
            byte[] ret = new byte[ms.Length];
            Array.Copy(ms.GetBuffer(), ret, ret.Length);
            bw.Close();
            return ret;
        }

        /// <summary>
        /// Simplify point
        /// </summary>
        /// <param name="tolerance">tolerance</param>
        public int Simplify(double tolerance)
        {
            return 0;
        }

        /// <summary>
        /// Sets the Z value for the point.
        /// </summary>
        /// <param name="z"></param>

        public void AddMeasure(double z)
        {
            // The value is written as the point's third coordinate and is never stored in the row.
            this._z = z;
        }
    }
}
