/*
 * Groups shapes, checks them against layers and indexes them on a grid. ComplexShape holds several
 * parts and passes moving, cloning and intersection tests on to them. GridGeometry and
 * ShapeGeometry decide whether an element or a whole data layer belongs to a given geometry.
 * ShapeLayerSpatialIndex splits an extent into square cells and drops each added shape into every
 * cell its extent covers. Along the way it tests the new shape against shapes already in those
 * cells and reports when it meets more than one.
 */
using System;
using System.Collections;
using System.Globalization;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// The parts live in the base class's Items list and are typed only on the way out, through the
    /// IPart casts in the indexer.
    /// </summary>
    [Serializable]
    public class ComplexShape : RallaRia.Collections.IndexedCollectionBase, IComplexShape
    {
        /// <summary>
        /// Part references are copied in order and shared with the caller, not cloned; capacity is
        /// set first so the list does not grow while filling.
        /// </summary>
        public ComplexShape(IPart[] parts)
        {
            base.Items.Capacity = parts.Length;
            for (int i = 0; i < parts.Length; i++)
            {
                base.Items.Add(parts[i]);
            }
        }

        /// <summary>
        /// Any ICollection is accepted, so an element that is not an IPart only fails later, when
        /// the indexer casts it.
        /// </summary>
        public ComplexShape(ICollection parts)
        {
            base.Items.Capacity = parts.Count;
            base.Items.AddRange(parts);
        }

        public IPart this[int index]
        {
            get
            {
                return (IPart)base.Items[index];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                base.Items[index] = value;
            }
        }

        public void Append(IPart part)
        {
            if (part == null)
            {
                throw new ArgumentNullException("part");
            }
            base.Items.Add(part);
        }

        /// <summary>
        /// The position comes from IndexOf on insertBefore, so a part that is not a member yields
        /// an index of -1 for the insert.
        /// </summary>
        public void Insert(IPart part, IPart insertBefore)
        {
            if (part == null)
            {
                throw new ArgumentNullException("part");
            }
            if (insertBefore == null)
            {
                throw new ArgumentNullException("insertBefore");
            }
            base.Items.Insert(base.Items.IndexOf(insertBefore), part);
        }

        public void Insert(IPart part, int insertBefore)
        {
            if (part == null)
            {
                throw new ArgumentNullException("part");
            }
            base.Items.Insert(insertBefore, part);
        }

        /// <summary>
        /// Removal goes through the list's own lookup and is not null-checked here, unlike Append
        /// and Insert.
        /// </summary>
        public void Remove(IPart part)
        {
            base.Items.Remove(part);
        }

        public void RemoveAt(int index)
        {
            base.Items.RemoveAt(index);
        }

        /// <summary>
        /// Each part is cloned through its own Clone, so the new shape shares no part objects with
        /// this one and can be moved independently.
        /// </summary>
        public object Clone()
        {
            IPart[] parts = new IPart[base.Count];
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = (IPart)this[i].Clone();
            }
            return new ComplexShape(parts);
        }

        /// <summary>
        /// Every part is shifted in place by the same offsets; BoundingRectangle is rebuilt on each
        /// read, so it follows the move with nothing cached to update.
        /// </summary>
        public void Move(double deltaLon, double deltaLat)
        {
            for (int i = 0; i < base.Count; i++)
            {
                this[i].Move(deltaLon, deltaLat);
            }
        }

        public bool Intersects(IShape shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            // The cheap rectangle test rejects far-apart shapes before any part-by-part test runs.
            if (!ShapeHelper.BoundingRectanglesIntersect(BoundingRectangle, shape.BoundingRectangle))
            {
                return false;
            }
            // Stops at the first part that intersects, so one hit is enough to return true.
            for (int i = 0; i < base.Count; i++)
            {
                if (this[i].Intersects(shape))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Composite and complex shapes are contained only if every member is contained, checked
        /// recursively. Any other shape must lie inside a single part.
        /// </summary>
        public bool Contains(IShape shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            if (!ShapeHelper.BoundingRectanglesIntersect(BoundingRectangle, shape.BoundingRectangle))
            {
                return false;
            }
            if (shape is ICompositeShape || shape is IComplexShape)
            {
                // Each member is tested against this whole shape through recursion. So a complex
                // shape whose two members fall inside two different parts of this one still counts
                // as contained.
                ICollection members = (ICollection)shape;
                IShape[] memberShapes = new IShape[members.Count];
                members.CopyTo(memberShapes, 0);
                for (int i = 0; i < memberShapes.Length; i++)
                {
                    if (!Contains(memberShapes[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            // Any other shape must fit inside one part on its own. A shape straddling two adjacent
            // parts returns false even if together they cover it.
            for (int i = 0; i < base.Count; i++)
            {
                if (this[i].Contains(shape))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Computed from all parts on every read, so it always matches the current parts but costs
        /// a pass over them each time.
        /// </summary>
        public IRectangle BoundingRectangle
        {
            get
            {
                return ShapeHelper.GetBoundingRectangle((ICollection)base.Items);
            }
        }
    }

    /// <summary>
    /// Lets callers ask, without knowing the layer kind, whether one element or a whole data layer
    /// fits this geometry.
    /// </summary>
    public abstract class LayerGeometry
    {
        protected LayerGeometry()
        {
        }

        public abstract bool VerifyGeometryElement(object element);

        public abstract bool VerifyLayerGeometry(IDataLayer layer);
    }

    public class GridGeometry : LayerGeometry
    {
        private IGrid grid;

        public GridGeometry(IGrid grid)
        {
            if (grid == null)
            {
                // A null grid is reported as an ArgumentException built from the shared
                // required-data message.
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, SpatialTools.RequiredDataException, "grid"));
            }
            this.grid = grid;
        }

        public IGrid Grid
        {
            get
            {
                return this.grid;
            }
        }

        /// <summary>
        /// Matches by object identity: a different grid instance with the same contents returns
        /// false, and any non-grid element returns false.
        /// </summary>
        public override bool VerifyGeometryElement(object element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", string.Format(CultureInfo.CurrentCulture, SpatialTools.RequiredDataException, "element"));
            }
            if (element is IGrid)
            {
                return object.ReferenceEquals(element, this.grid);
            }
            return false;
        }

        /// <summary>
        /// Only grid layers can match, and only when their Grid property is this very instance.
        /// </summary>
        public override bool VerifyLayerGeometry(IDataLayer layer)
        {
            if (layer == null)
            {
                throw new ArgumentNullException("layer", string.Format(CultureInfo.CurrentCulture, SpatialTools.RequiredDataException, "layer"));
            }
            if (layer is IGridLayer)
            {
                return object.ReferenceEquals(((IGridLayer)layer).Grid, this.grid);
            }
            return false;
        }
    }

    /// <summary>
    /// Keeps a plain list of shapes and forwards the ICollection members to it, so enumerating or
    /// counting this object walks that list.
    /// </summary>
    public class ShapeGeometry : LayerGeometry, ICollection
    {
        private ArrayList shapes = new ArrayList();

        public ShapeGeometry()
        {
        }

        public ShapeGeometry(ICollection shapes)
        {
            AddShapes(shapes);
        }

        public override bool VerifyGeometryElement(object element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", string.Format(CultureInfo.CurrentCulture, SpatialTools.RequiredDataException, "element"));
            }
            if (element is IShape)
            {
                // ArrayList.Contains compares with Equals, so shape membership follows each
                // shape's own equality, unlike the reference check in GridGeometry.
                return this.shapes.Contains(element);
            }
            return false;
        }

        public override bool VerifyLayerGeometry(IDataLayer layer)
        {
            if (layer == null)
            {
                throw new ArgumentNullException("layer", string.Format(CultureInfo.CurrentCulture, SpatialTools.RequiredDataException, "layer"));
            }
            // Non-shape layers never match. A layer whose Geometry is this same object is accepted
            // at once without scanning its shapes.
            if (!(layer is IShapeLayer))
            {
                return false;
            }
            if (object.ReferenceEquals(layer.Geometry, this))
            {
                return true;
            }
            // Otherwise every shape in the layer must already be in the list; a layer with no
            // shapes passes.
            foreach (IShape shape in new ShapesCollection((ICollection)layer))
            {
                if (!VerifyGeometryElement(shape))
                {
                    return false;
                }
            }
            return true;
        }

        public void AddShape(IShape shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape", string.Format(CultureInfo.CurrentCulture, SpatialTools.RequiredDataException, "shape"));
            }
            // Duplicates are rejected by Equals. AddShapes adds a whole collection as given,
            // without these null or duplicate checks per element.
            if (this.shapes.Contains(shape))
            {
                throw new ArgumentException(SpatialTools.DuplicateGeometryShape, "shape");
            }
            this.shapes.Add(shape);
        }

        public void AddShapes(ICollection shapes)
        {
            if (shapes == null)
            {
                throw new ArgumentNullException("shapes", string.Format(CultureInfo.CurrentCulture, SpatialTools.RequiredDataException, "shapes"));
            }
            this.shapes.AddRange(shapes);
        }

        public bool IsSynchronized
        {
            get
            {
                return this.shapes.IsSynchronized;
            }
        }

        public int Count
        {
            get
            {
                return this.shapes.Count;
            }
        }

        public void CopyTo(Array array, int index)
        {
            this.shapes.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get
            {
                return this.shapes.SyncRoot;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.shapes.GetEnumerator();
        }
    }

    /// <summary>
    /// Passes an empty message to the base class, so each subclass must supply the text through its
    /// Message override.
    /// </summary>
    public abstract class NoDataException : ApplicationException
    {
        protected NoDataException(Exception innerException)
            : base(string.Empty, innerException)
        {
        }

        public abstract override string Message
        {
            get;
        }
    }
}

namespace RallaRia.VALVIDEX.SpatialTools.PostProcess
{
    using System.Collections;
    using RallaRia.GISGeneral.Interfaces;
    using RallaRia.UnitSystem;

    /// <summary>
    /// Cells are square and stored row-major in one array, with row 0 at the south edge. A cell
    /// object is created only when a shape first lands in it.
    /// </summary>
    public class ShapeLayerSpatialIndex
    {
        private UnitOfMeasure unitOfMeasure;
        private double cellWidth;
        private double cellHeight;
        private double north;
        private double south;
        private double east;
        private double west;
        private int rowCount;
        private int columnCount;
        /// <summary>
        /// Stays null when the extent is null. AddShape then returns false and GetRow and GetColumn
        /// return -1.
        /// </summary>
        private SpatialIndexCell[] cells;

        public ShapeLayerSpatialIndex(ISpatialExtent extent, INumber optimalSize)
        {
            if (extent == null || SpatialExtentOperator.IsNull(extent))
            {
                return;
            }

            // All bounds and sizes are stored as plain doubles in the east bound's source unit,
            // and every later input is converted to this unit before comparing.
            this.unitOfMeasure = extent.East.SourceUnitOfMeasure;
            INumber cellSize = optimalSize;
            bool useDefaultSize = false;
            if (optimalSize == null)
            {
                useDefaultSize = true;
            }
            else if (((IValueType)optimalSize).IsNull)
            {
                useDefaultSize = true;
            }
            // With no usable size given, the cell side is the smaller of width/20 and height/20.
            // For example, an extent 1000 wide and 400 high gives 50 against 20, so cells are 20
            // across.
            if (useDefaultSize)
            {
                BaseNumber widthSize = BaseNumber.Divide(extent.Width, 20d);
                BaseNumber heightSize = BaseNumber.Divide(extent.Height, 20d);
                if (widthSize < (INumber)heightSize)
                {
                    cellSize = widthSize;
                }
                else
                {
                    cellSize = heightSize;
                }
            }

            cellSize.TargetUnitOfMeasure = this.unitOfMeasure;
            this.cellWidth = cellSize.TargetValue;
            // Height is set equal to width, so cells are always square.
            this.cellHeight = this.cellWidth;

            // The stored bounds come from the extent returned by IntegralSize for this cell size,
            // not from the raw extent.
            ISpatialExtent integralExtent = SpatialExtentOperator.IntegralSize(extent, cellSize, cellSize);
            INumber bound = integralExtent.North;
            bound.TargetUnitOfMeasure = this.unitOfMeasure;
            this.north = bound.TargetValue;
            bound = integralExtent.South;
            bound.TargetUnitOfMeasure = this.unitOfMeasure;
            this.south = bound.TargetValue;
            bound = integralExtent.East;
            bound.TargetUnitOfMeasure = this.unitOfMeasure;
            this.east = bound.TargetValue;
            bound = integralExtent.West;
            bound.TargetUnitOfMeasure = this.unitOfMeasure;
            this.west = bound.TargetValue;

            cellSize.TargetUnitOfMeasure = this.unitOfMeasure;
            // Adding 0.5 before truncating rounds to the nearest count and absorbs floating error.
            // For example, 399.9999 / 20 = 19.999995, which becomes 20 rows instead of 19.
            this.rowCount = (int)((this.north - this.south) / cellSize.TargetValue + 0.5);
            this.columnCount = (int)((this.east - this.west) / cellSize.TargetValue + 0.5);
            this.cells = new SpatialIndexCell[this.rowCount * this.columnCount];
            for (int row = 0; row < this.rowCount; row++)
            {
                for (int column = 0; column < this.columnCount; column++)
                {
                    this.cells[row * this.columnCount + column] = null;
                }
            }
        }

        /// <summary>
        /// Returns false without storing the shape if the index is disabled, the shape's extent is
        /// null, or any edge of that extent lies outside the grid. Otherwise the shape is added to
        /// every covered cell.
        /// </summary>
        public bool AddShape(IShape shape, ISpatialShapeLayer shapeLayer)
        {
            bool result = false;
            if (this.cells == null)
            {
                return result;
            }

            ISpatialExtent shapeExtent = shape.Extent;
            if (SpatialExtentOperator.IsNull(shapeExtent))
            {
                return result;
            }

            int firstRow = GetRow(shapeExtent.South);
            if (firstRow < 0 || firstRow >= this.rowCount)
            {
                return result;
            }
            int lastRow = GetRow(shapeExtent.North);
            if (lastRow < 0 || lastRow >= this.rowCount)
            {
                return result;
            }
            int firstColumn = GetColumn(shapeExtent.West);
            if (firstColumn < 0 || firstColumn >= this.columnCount)
            {
                return result;
            }
            int lastColumn = GetColumn(shapeExtent.East);
            if (lastColumn < 0 || lastColumn >= this.columnCount)
            {
                return result;
            }

            int intersectionCount = 0;
            // A shape that spans several cells appears in each of them. This table makes sure it
            // is tested against the new shape only once.
            Hashtable checkedShapes = new Hashtable();
            for (int row = firstRow; row <= lastRow; row++)
            {
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    int index = row * this.columnCount + column;
                    if (index >= this.cells.Length)
                    {
                        continue;
                    }
                    if (this.cells[index] == null)
                    {
                        // A new cell has nothing to test against, so the shape is simply stored
                        // there.
                        this.cells[index] = new SpatialIndexCell();
                    }
                    else
                    {
                        foreach (IShape existingShape in this.cells[index].GetShapes())
                        {
                            if (checkedShapes.Contains(existingShape))
                            {
                                continue;
                            }
                            // Only a non-null intersection counts. Existing shapes that were
                            // checked but did not intersect are still recorded, so they are not
                            // retested in later cells.
                            IShape intersection = SpatialLayerOperator.SimpleIntersection(existingShape, shape, shapeLayer);
                            if (intersection != null)
                            {
                                intersectionCount++;
                            }
                            checkedShapes.Add(existingShape, null);
                        }
                    }
                    this.cells[index].Add(shape);
                }
            }

            // A single intersecting shape gives false. Two or more distinct existing shapes
            // intersecting the new one give true.
            if (intersectionCount > 1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Sets the passed number's target unit as a side effect. Values outside south..north give
        /// -1.
        /// </summary>
        public int GetRow(INumber northing)
        {
            int row = -1;
            if (this.cells != null)
            {
                northing.TargetUnitOfMeasure = this.unitOfMeasure;
                if (northing.TargetValue >= this.south && northing.TargetValue <= this.north)
                {
                    // The north edge itself would give an index equal to rowCount, so it is
                    // clamped to the last row. For example, with south 0, cell height 20 and north
                    // 400, a value of 400 gives 20, clamped to row 19, while 39.9 gives row 1.
                    row = System.Math.Min((int)System.Math.Floor((northing.TargetValue - this.south) / this.cellHeight), this.rowCount - 1);
                }
            }
            return row;
        }

        /// <summary>
        /// Works like GetRow along the west-east axis, including the unit side effect and the clamp
        /// of the east edge into the last column.
        /// </summary>
        public int GetColumn(INumber easting)
        {
            int column = -1;
            if (this.cells != null)
            {
                easting.TargetUnitOfMeasure = this.unitOfMeasure;
                if (easting.TargetValue >= this.west && easting.TargetValue <= this.east)
                {
                    column = System.Math.Min((int)System.Math.Floor((easting.TargetValue - this.west) / this.cellWidth), this.columnCount - 1);
                }
            }
            return column;
        }
    }
}
