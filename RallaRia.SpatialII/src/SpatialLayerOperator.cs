/*
 * Wraps one spatial layer and forwards area, extent and point-validity requests to an internal
 * operator chosen from the layer's type. It also offers static polygon geometry that needs no
 * instance: an even-odd ray test for points, an overlap test between polygon shapes, and a simple
 * clip of the first parts of two polygon shapes. The clip runs in a fixed order. Both rings are
 * first read into point lists that share one unit of measure. Every segment crossing is then
 * inserted into both lists and keyed in a hashtable with its index in each list. Finally the
 * result ring is traced by walking A and B alternately from crossing to crossing. GetMinMax scans
 * every shape of a shape layer for the smallest and largest value of a per-shape attribute.
 */
using System;
using System.Collections;

using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.SpatialUtilities;
using RallaRia.UnitSystem;

namespace RallaRia.SpatialII
{
    /// <summary>
    /// Each instance binds one layer to one internal operator for its whole lifetime. The static
    /// members work directly on shapes and polygons and share only the static call counter.
    /// </summary>
    public class SpatialLayerOperator
    {
        /// <summary>
        /// The wrapped layer, returned by SpatialLayer and checked for a projection in
        /// ComputeExtent.
        /// </summary>
        private ISpatialLayer _layer;
        /// <summary>
        /// Set once by the constructor from the layer type; every instance computation is forwarded
        /// to it.
        /// </summary>
        private InternalSpatialLayerOperator _operator;
        /// <summary>
        /// Incremented once for each pair of segments tested in CreateIntersectsInsideBLoop.
        /// Because it is static, it accumulates across all instances and calls.
        /// </summary>
        private static int intersectCallCount = 0;

        /// <summary>
        /// Being private, this constructor keeps callers from building an operator without a layer.
        /// </summary>
        private SpatialLayerOperator()
        {
        }

        #region Constructors

        public SpatialLayerOperator(ISpatialLayer layer)
        {
            if (layer == null)
            {
                // A null layer is handed to ExceptionManager as an ArgumentNullException named
                // with the layer resource string.
                ExceptionManager.Throw(new System.ArgumentNullException(Strings.SpatialLayer));
            }

            this._layer = layer;

            // The layer type picks the operator subclass. Raster layers get the raster operator,
            // and shape layers are split further by their point, line or polygon shape type.
            SpatialLayerType type = this._layer.SpatialLayerType;
            switch (type)
            {
                case SpatialLayerType.Raster:
                    this._operator = new InternalSpatialRasterLayerOperator(this._layer as ISpatialRasterLayer);
                    break;
                case SpatialLayerType.Shape:
                    // This cast expects any layer reporting the Shape type to implement
                    // ISpatialShapeLayer; otherwise the cast raises InvalidCastException.
                    ISpatialShapeLayer shapeLayer = (ISpatialShapeLayer)this._layer;
                    switch (shapeLayer.ShapeLayerType)
                    {
                        case SpatialShapeLayerType.Point:
                            this._operator = new InternalSpatialPointLayerOperator(this._layer as ISpatialShapeLayer);
                            break;
                        case SpatialShapeLayerType.Line:
                            this._operator = new InternalSpatialLineLayerOperator(this._layer as ISpatialShapeLayer);
                            break;
                        case SpatialShapeLayerType.Polygon:
                            this._operator = new InternalSpatialPolygonLayerOperator(this._layer as ISpatialShapeLayer);
                            break;
                        default:
                            // An unrecognised shape type is reported with its name, and no
                            // operator is assigned on this path.
                            ExceptionManager.Throw(new System.ApplicationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.UnexpectedShapeLayerType, ((ISpatialShapeLayer)(this._layer)).ShapeLayerType.ToString())));
                            break;
                    }
                    break;
                default:
                    // An unrecognised layer type is reported the same way, with the layer type's
                    // name formatted in.
                    ExceptionManager.Throw(new System.ApplicationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.UnexpectedSpatialLayerType, this._layer.SpatialLayerType.ToString())));
                    break;
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns a shape only for polygon layers; every other layer type yields null. When both
        /// arguments are the same reference, the copy branch runs instead of computing an
        /// intersection.
        /// </summary>
        public static IShape SimpleIntersection(IShape shape1, IShape shape2, ISpatialShapeLayer shapeLayer)
        {
            IShape outputShape = null;

            if (shapeLayer.ShapeLayerType == SpatialShapeLayerType.Polygon)
            {
                // handles special case when shape1 == shape2
                if (shape1 == shape2)
                {
                    outputShape = shapeLayer.NewShape();
                    // The part cursor is shared state on the shape, so it is reset before the walk
                    // to start from the first part.
                    shape1.ResetPartCursor();

                    while (shape1.MoveToNextPart())
                    {
                        IPart outputPart = outputShape.NewPart();
                        IPart inputPart = shape1.CurrentPart;

                        inputPart.ResetPointCursor();
                        while (inputPart.MoveToNextPoint())
                        {
                            IPoint inputPoint = inputPart.CurrentPoint;
                            IPoint outputPoint = outputPart.NewPoint();
                            // The X and Y number objects of each input point are assigned to the
                            // new point, part by part and point by point.
                            outputPoint.X = inputPoint.X;
                            outputPoint.Y = inputPoint.Y;
                        }
                    }
                }
                else
                {
                    // Only the first part of each shape takes part in the intersection; later
                    // parts, such as holes or extra rings, are ignored.
                    shape1.ResetPartCursor();
                    if (shape1.MoveToNextPart())
                    {
                        shape2.ResetPartCursor();
                        if (shape2.MoveToNextPart())
                        {
                            IPolygon polygonA = shape1.CurrentPart as IPolygon;
                            IPolygon polygonB = shape2.CurrentPart as IPolygon;

                            // If either first part is not an IPolygon, nothing is computed and the
                            // result stays null.
                            if (polygonA != null && polygonB != null)
                            {
                                IList intersectionPolygons = SimpleIntersection(polygonA, polygonB);
                                // A new output shape is made for each result ring and only the
                                // last one is returned. A null list from fewer than three vertices
                                // gives no output shape.
                                if (intersectionPolygons != null)
                                foreach (ArrayList polygon in intersectionPolygons)
                                {
                                    outputShape = shapeLayer.NewShape();
                                    IPart outputPart = outputShape.NewPart();
                                    foreach (IPoint point in polygon)
                                    {
                                        IPoint outputPoint = outputPart.NewPoint();
                                        outputPoint.X = point.X;
                                        outputPoint.Y = point.Y;
                                    }
                                }
                            }
                        }
                    }
                }

            }

            return outputShape;
        }

        /// <summary>
        /// Identical references count as intersecting without any geometry. Otherwise each part of
        /// shape1 is tested against all parts of shape2, and the scan stops at the first part that
        /// is not a polygon.
        /// </summary>
        public static bool Intersects(IShape shape1, IShape shape2)
        {
            bool intersects = false;

            if (shape1 == shape2)
            {
                intersects = true;
            }
            else
            {
                shape1.ResetPartCursor();
                while (shape1.MoveToNextPart())
                {
                    IPolygon polygon1 = shape1.CurrentPart as IPolygon;
                    if (polygon1 == null)
                    {
                        break;
                    }

                    // The overload used here resets and walks shape2's part cursor only, so
                    // shape1's cursor position is kept for the next loop step.
                    if (Intersects(shape2, (IPolygon)shape1.CurrentPart))
                    {
                        intersects = true;
                        break;
                    }
                }
            }

            return intersects;
        }

        /// <summary>
        /// True when the point lies inside any polygon part. Parts after the first non-polygon part
        /// are never tested.
        /// </summary>
        public static bool IsPointInPolygonShape(IShape shape, IPoint point)
        {
            bool insidePolygon = false;

            shape.ResetPartCursor();
            while (shape.MoveToNextPart())
            {
                IPolygon polygon = shape.CurrentPart as IPolygon;
                if (polygon == null)
                {
                    break;
                }

                if (IsPointInPolygon(point, polygon))
                {
                    insidePolygon = true;
                    break;
                }
            }

            return insidePolygon;
        }

        // Determine if a point is inside a given polygon or not
        // Polygon is a list of Points.
        public static bool IsPointInPolygon(IPoint point, IPolygon polygon)
        {
            bool insidePolygon = false;
            BaseNumber p1Y;
            BaseNumber p2Y;
            BaseNumber p1X;
            BaseNumber x;

            // The names run against the axes: y and every p*Y/maxX/minX variable hold X
            // coordinates, and lng, x and every p1X/maxY/minY variable hold Y coordinates.
            BaseNumber y = point.X;
            BaseNumber lng = point.Y;


            // Edges are formed only between consecutive listed points. No edge joins the last
            // point back to the first, so a ring is closed only if its list repeats the first
            // point at the end.
            polygon.ResetPointCursor();
            if (polygon.MoveToNextPoint())
            {
                IPoint p = polygon.CurrentPoint;
                // Every coordinate, including the tested point, is read in the first vertex's X
                // target unit, so X and Y values compare in one unit.
                UnitOfMeasure uom = p.X.TargetUnitOfMeasure;
                p2Y = p.X;
                p1X = p.Y;

                p2Y.TargetUnitOfMeasure = uom;
                p1X.TargetUnitOfMeasure = uom;
                y.TargetUnitOfMeasure = uom;
                lng.TargetUnitOfMeasure = uom;

                while (polygon.MoveToNextPoint())
                {
                    // The previous vertex becomes the edge start (p1Y, x), and the current vertex
                    // becomes the edge end (p2Y, p1X).
                    p1Y = p2Y;
                    x = p1X;
                    p2Y = polygon.CurrentPoint.X;
                    p2Y.TargetUnitOfMeasure = uom;
                    p1X = polygon.CurrentPoint.Y;
                    p1X.TargetUnitOfMeasure = uom;

                    BaseNumber maxY = x > p1X ? x : p1X;
                    BaseNumber minY = x < p1X ? x : p1X;
                    BaseNumber maxX = p1Y > p2Y ? p1Y : p2Y;
                    BaseNumber minX = p1Y < p2Y ? p1Y : p2Y;
                    // The half-open span (minY, maxY] counts a vertex shared by two edges only
                    // once, and horizontal edges give an empty span and are skipped.
                    if (lng <= maxY && lng > minY)
                    {
                        if (maxX >= y || minX >= y)
                        {
                            // Interpolates the edge's X at the point's Y and toggles when it lies
                            // at or right of the point. For the closed square
                            // (0,0),(2,0),(2,2),(0,2),(0,0) and point (1,1), only edge (2,0)-(2,2)
                            // gives X 2 >= 1, so the result is true.
                            if (!object.ReferenceEquals(maxY, minY) && (p1Y.TargetValue - p2Y.TargetValue) *
                               (lng.TargetValue - p1X.TargetValue) / (x.TargetValue - p1X.TargetValue)
                               + p2Y.TargetValue >= y.TargetValue)
                            {
                                insidePolygon = !insidePolygon;
                            }
                        }
                    }
                }
            }

            return insidePolygon;
        }
        #endregion

        #region Methods

        public bool IsPointValid(IPoint point)
        {
            // The answer depends entirely on which operator subclass the constructor chose.
            return this._operator.IsPointValid(point);
        }

        public INumber ComputeArea()
        {
            return this._operator.ComputeArea();
        }

        public INumber ComputeShapeArea()
        {
            // Only operators derived from InternalShapeLayerOperator can compute a shape area; for
            // any other operator the result is null.
            InternalShapeLayerOperator internalShapeLayerOperator = this._operator as InternalShapeLayerOperator;
            if (internalShapeLayerOperator != null)
            {
                return internalShapeLayerOperator.ComputeShapeArea();
            }
            return null;
        }

        /// <summary>
        /// The value kind picks the scan, tested in order: double, Int32, then unit-bearing number,
        /// then representation number. Non-shape layers and other value kinds return false with min
        /// and max untouched.
        /// </summary>
        public static bool GetMinMax(ISpatialLayer spatialLayer, ISpatialValue spatialValue, ref double min, ref double max, ref UnitOfMeasure sourceUnitOfMeasure)
        {
            ISpatialShapeLayer shapeLayer = spatialLayer as ISpatialShapeLayer;
            if (shapeLayer != null)
            {
                if (spatialValue is ISpatialValueDouble)
                {
                    return InternalGetMinMax(shapeLayer, (ISpatialValueDouble)spatialValue, ref min, ref max);
                }
                else if (spatialValue is ISpatialValueInt32)
                {
                    return InternalGetMinMax(shapeLayer, (ISpatialValueInt32)spatialValue, ref min, ref max);
                }
                else if (spatialValue is ISpatialValueNumber)
                {
                    // A null unit is filled from the value's source unit. Because the parameter is
                    // ref, the caller can pass it back on later calls so several values scale to
                    // one unit.
                    if (sourceUnitOfMeasure == null)
                    {
                        // The double cast requires the value to also implement
                        // ISpatialValueUomNumber; otherwise InvalidCastException is raised.
                        sourceUnitOfMeasure = ((ISpatialValueUomNumber)(ISpatialValueNumber)spatialValue).SourceUnitOfMeasure;
                    }

                    // A value whose unit type differs from the given unit cannot be converted. It
                    // sets both bounds to -1 and falls through to return false.
                    if (sourceUnitOfMeasure.UnitType == ((ISpatialValueUomNumber)(ISpatialValueNumber)spatialValue).SourceUnitOfMeasure.UnitType)
                    {
                        return InternalGetMinMax(shapeLayer, (ISpatialValueUomNumber)(ISpatialValueNumber)spatialValue, ref min, ref max, sourceUnitOfMeasure);
                    }
                    else
                    {
                        min = -1.0d;
                        max = -1.0d;
                    }
                }
                else if (spatialValue is ISpatialValueRepresentationNumber)
                {
                    // Representation numbers adopt the value's unit when none is given, but no
                    // unit-type check is made before scanning.
                    if (sourceUnitOfMeasure == null)
                    {
                        sourceUnitOfMeasure = ((ISpatialValueUomNumber)(ISpatialValueRepresentationNumber)spatialValue).SourceUnitOfMeasure;
                    }

                    return InternalGetMinMax(shapeLayer, (ISpatialValueUomNumber)(ISpatialValueRepresentationNumber)spatialValue, ref min, ref max, sourceUnitOfMeasure);
                }
            }

            return false;
        }

        #endregion

        #region Properties

        public ISpatialLayer SpatialLayer
        {
            get { return this._layer; }
        }

        #endregion

        #region helpers

        /// <summary>
        /// Returns null when either ring has fewer than three points. Otherwise the list holds
        /// exactly one ring, which can be empty when neither ring crosses or contains the other.
        /// </summary>
        private static IList SimpleIntersection(IPolygon polygonA, IPolygon polygonB)
        {
            if (polygonA.Count < 3 || polygonB.Count < 3)
            {
                return null
                    ;
            }

            IList intersectionPolygons = new ArrayList();

            UnitOfMeasure uom = null;
            // The order matters: A is read first, so the shared unit comes from A's first point,
            // and all of B's points are then set to that unit.
            IList pointListA = GetPointsandUOMFromPolygon(polygonA, ref uom);
            IList pointListB = GetPointsandUOMFromPolygon(polygonB, ref uom);
            Hashtable intersects = new Hashtable();
            CreateIntersects(pointListA, pointListB, uom, ref intersects);
            // An even, non-zero number of crossings is traced into a ring. Zero or an odd count
            // falls back to containment: for A (0,0)-(4,4) and B (1,1)-(2,2), A's first point lies
            // outside B and B's first lies inside A, so B is returned.
            if (intersects.Count > 0 && (intersects.Count % 2) == 0)
            {
                IList polygon = CreatePolygon(pointListA, pointListB, polygonA, polygonB, intersects, uom);
                // Crossings that the traced ring passes through are taken out of the local table.
                // Only this one ring is added to the result.
                foreach (IPoint point in polygon)
                {
                    if (intersects.Contains(point))
                    {
                        intersects.Remove(point);
                    }
                }
                intersectionPolygons.Add(polygon);
            }
            else
            {
                ArrayList polygon = new ArrayList();
                if (IsPointInPolygon((IPoint)pointListA[0], polygonB))
                {
                    polygon.AddRange(pointListA);
                }
                else if (IsPointInPolygon((IPoint)pointListB[0], polygonA))
                {
                    polygon.AddRange(pointListB);
                }
                intersectionPolygons.Add(polygon);
            }
            return intersectionPolygons;
        }

        /// <summary>
        /// Returns the polygon's own point objects in cursor order. The unit comes from the first
        /// point with a non-null X, using its target unit or else its source unit. Later points,
        /// and every point of a second polygon called with the same ref, are set to that unit.
        /// </summary>
        private static IList GetPointsandUOMFromPolygon(IPolygon polygon, ref UnitOfMeasure uomTarget)
        {
            ArrayList pointList = new ArrayList();
            polygon.ResetPointCursor();
            while (polygon.MoveToNextPoint())
            {
                IPoint pnt = polygon.CurrentPoint;
                if (uomTarget == null)
                {
                    if (pnt.X != null)
                    {
                        if (pnt.X.TargetUnitOfMeasure != null)
                        {
                            uomTarget = pnt.X.TargetUnitOfMeasure;
                        }
                        else
                        {
                            uomTarget = pnt.X.SourceUnitOfMeasure;
                        }
                    }
                }
                else
                {
                    pnt.X.TargetUnitOfMeasure = uomTarget;
                    pnt.Y.TargetUnitOfMeasure = uomTarget;
                }
                pointList.Add(pnt);
            }
            return pointList;
        }

        /// <summary>
        /// Tests every edge of A against every edge of B, closing edges included, and adds each
        /// crossing to both lists. It then records the crossing's index in each list as the
        /// hashtable value.
        /// </summary>
        private static void CreateIntersects(IList pointListA, IList pointListB, UnitOfMeasure uomTarget, ref Hashtable intersects)
        {
            int pointAIndex = 0;
            int pointBIndex = 0;
            if (pointAIndex < pointListA.Count)
            {
                IPoint pointA1 = (IPoint)pointListA[pointAIndex];
                pointA1.X.TargetUnitOfMeasure = uomTarget;
                pointA1.Y.TargetUnitOfMeasure = uomTarget;
                pointAIndex++;
                IPoint pointA2;

                // The loop bound reads Count on every pass, so points inserted into A during the
                // scan extend the walk.
                while (pointAIndex < pointListA.Count)
                {
                    CreateIntersectsOutsideALoop(pointAIndex, pointListA, pointA1, out pointA2, ref pointBIndex, pointListB, uomTarget, ref intersects);
                    pointA1 = pointA2;
                    pointAIndex++;
                }

                // After the loop pointA1 holds A's last point. Index 0 makes the final call test
                // the closing edge from the last point back to the first.
                pointAIndex = 0;
                CreateIntersectsOutsideALoop(pointAIndex, pointListA, pointA1, out pointA2, ref pointBIndex, pointListB, uomTarget, ref intersects);
            }

            // Hashtable lookups use the keys' own Equals. Every key found in A gets its A index,
            // with the B index held at 0 until the next pass.
            pointAIndex = 0;
            foreach (IPoint point in pointListA)
            {
                if (intersects.Contains(point))
                {
                    intersects[point] = new PointListLocation(pointAIndex, 0);
                }
                pointAIndex++;
            }

            pointBIndex = 0;
            foreach (IPoint pointB in pointListB)
            {
                if (intersects.Contains(pointB))
                {
                    // A key that reached B but was never found in A is dropped. A key found in
                    // neither list keeps its null value.
                    if (intersects[pointB] != null)
                    {
                        intersects[pointB] = new PointListLocation(((PointListLocation)intersects[pointB]).PointAIndex, pointBIndex);
                    }
                    else
                    {
                        intersects.Remove(pointB);
                    }
                }

                pointBIndex++;
            }

        }

        /// <summary>
        /// Traces one ring. It starts at a crossing and walks along A from it, then along B from
        /// the next crossing, and repeats until the walk reaches the starting crossing again. The
        /// result ring begins and ends with that starting point.
        /// </summary>
        private static IList CreatePolygon(IList pointListA, IList pointListB, IPolygon polygonA, IPolygon polygonB, Hashtable intersects, UnitOfMeasure uomTarget)
        {
            ArrayList polygon = null;

            int polygonACount = pointListA.Count;
            int polygonBCount = pointListB.Count;

            IPoint[] intersectPointIndicies = new IPoint[intersects.Count];
            // Hashtable key order does not follow insertion, so the starting crossing is whichever
            // key is copied first. The caller guarantees at least one key.
            intersects.Keys.CopyTo(intersectPointIndicies, 0);
            int intersectCounter = 0;
            int intersectIndex = 0;
            // nextIntersectPoint keeps the starting crossing for the whole trace and marks where
            // it stops. intersectPoint moves to each crossing as it is reached.
            IPoint nextIntersectPoint = intersectPointIndicies[intersectIndex];
            IPoint intersectPoint = nextIntersectPoint;
            intersectIndex++;

            if (nextIntersectPoint != null)
            {
                polygon = new ArrayList();
                polygon.Add(nextIntersectPoint);
            }

            IPoint pointA1,
                    pointA2,
                    pointB1,
                    pointB2;
            int pointAIndex,
                anchorAIndex;
            int pointBIndex,
                anchorBIndex;

            // A scratch point, reused for every midpoint test, whose coordinates are overwritten
            // through SourceValue in the shared unit.
            IPoint checkPointAInside = new DefPointStandAlone(new BaseNumber(0.0, uomTarget), new BaseNumber(0.0, uomTarget));
            while (nextIntersectPoint != null)
            {
                intersectCounter++;
                // Bounds the trace at 10000 crossing visits, returning whatever has been collected
                // so far.
                if (intersectCounter > 10000)
                {// emergency way out to prevent infinite loop
                    break;
                }

                // The stored location is unboxed here. A key whose value is still null would make
                // this unboxing raise NullReferenceException.
                pointAIndex = ((PointListLocation)intersects[intersectPoint]).PointAIndex;
                anchorAIndex = pointAIndex;

                // GetNextPoint returns the entry and then advances, so pointA1 is the crossing
                // itself and pointA2 the following vertex. For a crossing at index 3 of 6 points,
                // pointA2 is entry 4 and the index ends at 5.
                pointA1 = GetNextPoint(pointListA, polygonACount, ref pointAIndex);
                pointA2 = GetNextPoint(pointListA, polygonACount, ref pointAIndex);

                // Tests the middle of the next A edge rather than its ends, because the crossing
                // itself lies on B's boundary. For ends (1,0) and (3,0) the test point is (2,0).
                checkPointAInside.X.SourceValue = (pointA1.X.TargetValue + pointA2.X.TargetValue) / 2.0;
                checkPointAInside.Y.SourceValue = (pointA1.Y.TargetValue + pointA2.Y.TargetValue) / 2.0;

                if (IsPointInPolygon(checkPointAInside, polygonB))
                {
                    if (pointA2 == nextIntersectPoint)
                    {
                        polygon.Add(pointA2);
                        break;
                    }
                    polygon.Add(pointA2);

                    // Collects A's vertices in the chosen direction until another crossing or the
                    // starting crossing is reached.
                    while (!intersects.Contains(pointA2))
                    {
                        pointA2 = GetNextPoint(pointListA, polygonACount, ref pointAIndex);
                        polygon.Add(pointA2);

                        if (pointA2 == nextIntersectPoint)
                        {
                            break;
                        }
                    }
                    if (pointA2 == nextIntersectPoint)
                    {
                        break;
                    }
                    else if (intersects.Contains(pointA2))
                    {
                        intersectPoint = pointA2;
                    }
                    else
                    {
                        intersectPoint = null;
                    }
                }
                else
                {
                    // The forward edge leaves B, so the walk restarts from the crossing and runs
                    // backwards. pointA1 is again the crossing, and pointA2 is the vertex before
                    // it.
                    pointAIndex = anchorAIndex;
                    pointA1 = GetPrevPoint(pointListA, polygonACount, ref pointAIndex);
                    pointA2 = GetPrevPoint(pointListA, polygonACount, ref pointAIndex);
                    if (pointA2 == nextIntersectPoint)
                    {
                        polygon.Add(pointA2);
                        break;
                    }
                    polygon.Add(pointA2);

                    while (!intersects.Contains(pointA2))
                    {
                        pointA2 = GetPrevPoint(pointListA, polygonACount, ref pointAIndex);
                        polygon.Add(pointA2);

                        if (pointA2 == nextIntersectPoint)
                        {
                            break;
                        }
                    }
                    if (pointA2 == nextIntersectPoint)
                    {
                        break;
                    }
                    else if (intersects.Contains(pointA2))
                    {
                        intersectPoint = pointA2;
                    }
                    else
                    {
                        intersectPoint = null;
                    }
                }

                // Switches to B at the crossing just reached on A, using that crossing's index in
                // B's list.
                pointBIndex = ((PointListLocation)intersects[intersectPoint]).PointBIndex;
                anchorBIndex = pointBIndex;

                pointB1 = GetNextPoint(pointListB, polygonBCount, ref pointBIndex);
                pointB2 = GetNextPoint(pointListB, polygonBCount, ref pointBIndex);

                checkPointAInside.X.SourceValue = (pointB1.X.TargetValue + pointB2.X.TargetValue) / 2.0;
                checkPointAInside.Y.SourceValue = (pointB1.Y.TargetValue + pointB2.Y.TargetValue) / 2.0;

                // The same direction choice as for A: B's edge after the crossing is kept only if
                // its midpoint lies inside A; otherwise B is walked backwards.
                if (IsPointInPolygon(checkPointAInside, polygonA))
                {
                    if (pointB2 == nextIntersectPoint)
                    {
                        polygon.Add(pointB2);
                        break;
                    }
                    polygon.Add(pointB2);

                    while (!intersects.Contains(pointB2))
                    {
                        pointB2 = GetNextPoint(pointListB, polygonBCount, ref pointBIndex);
                        polygon.Add(pointB2);

                        if (pointB2 == nextIntersectPoint)
                        {
                            break;
                        }
                    }
                    if (pointB2 == nextIntersectPoint)
                    {
                        break;
                    }
                    else if (intersects.Contains(pointB2))
                    {
                        intersectPoint = pointB2;
                    }
                    else
                    {
                        intersectPoint = null;
                    }
                }
                else
                {
                    pointBIndex = anchorBIndex;
                    pointB1 = GetPrevPoint(pointListB, polygonBCount, ref pointBIndex);
                    pointB2 = GetPrevPoint(pointListB, polygonBCount, ref pointBIndex);
                    if (pointB2 == nextIntersectPoint)
                    {
                        polygon.Add(pointB2);
                        break;
                    }
                    polygon.Add(pointB2);

                    while (!intersects.Contains(pointB2))
                    {
                        pointB2 = GetPrevPoint(pointListB, polygonBCount, ref pointBIndex);
                        polygon.Add(pointB2);

                        if (pointB2 == nextIntersectPoint)
                        {
                            break;
                        }
                    }
                    if (pointB2 == nextIntersectPoint)
                    {
                        break;
                    }
                    else if (intersects.Contains(pointB2))
                    {
                        intersectPoint = pointB2;
                    }
                    else
                    {
                        intersectPoint = null;
                    }
                }
            }

            return polygon;
        }

        /// <summary>
        /// Returns the entry at iPoint and advances, wrapping to 0 at listCount. For 5 points and
        /// index 4 it returns entry 4 and leaves the index at 0.
        /// </summary>
        private static IPoint GetNextPoint(IList pointList, int listCount, ref int iPoint)
        {
            IPoint point = (IPoint)pointList[iPoint];
            iPoint++;
            if (iPoint >= listCount)
            {
                iPoint = 0;
            }
            return point;
        }

        /// <summary>
        /// Returns the entry at pointIndex and steps back, wrapping to the list's last index. From
        /// index 0 it returns entry 0 and leaves the index at Count - 1.
        /// </summary>
        private static IPoint GetPrevPoint(IList pointList, int listCount, ref int pointIndex)
        {
            IPoint point = (IPoint)pointList[pointIndex];
            pointIndex--;
            if (pointIndex < 0)
            {
                pointIndex = pointList.Count - 1;
            }
            return point;
        }

        /// <summary>
        /// Tests one A edge, from pointA1 to A's entry at pointAIndex, against every B edge
        /// including B's closing edge. pointBIndex is left at 0 on return, so each A edge starts
        /// its B scan from B's first point.
        /// </summary>
        private static void CreateIntersectsOutsideALoop(int pointAIndex, IList pointListA, IPoint pointA1, out IPoint pointA2, ref int pointBIndex, IList pointListB, UnitOfMeasure uomTarget, ref Hashtable intersects)
        {
            pointA2 = (IPoint)pointListA[pointAIndex];
            pointA2.X.TargetUnitOfMeasure = uomTarget;
            pointA2.Y.TargetUnitOfMeasure = uomTarget;

            if (pointBIndex < pointListB.Count)
            {
                IPoint pointB1 = (IPoint)pointListB[pointBIndex];
                pointB1.X.TargetUnitOfMeasure = uomTarget;
                pointB1.Y.TargetUnitOfMeasure = uomTarget;
                pointBIndex++;
                IPoint pointB2;

                // As with A, Count is reread each pass so points inserted into B are walked too.
                while (pointBIndex < pointListB.Count)
                {
                    CreateIntersectsInsideBLoop(pointAIndex, pointListA, pointA1, pointA2, pointBIndex, pointListB, pointB1, out pointB2, uomTarget, ref intersects);
                    pointB1 = pointB2;
                    pointBIndex++;
                }

                pointBIndex = 0;
                CreateIntersectsInsideBLoop(pointAIndex, pointListA, pointA1, pointA2, pointBIndex, pointListB, pointB1, out pointB2, uomTarget, ref intersects);
            }
        }

        /// <summary>
        /// Handles one pair of edges. It finds where the infinite lines meet, keeps the point only
        /// if it lies within both segments and is not a near-duplicate, then inserts it into both
        /// lists and adds it to the table with a null location.
        /// </summary>
        private static void CreateIntersectsInsideBLoop(int pointAIndex, IList pointListA, IPoint pointA1, IPoint pointA2, int pointBIndex, IList pointListB, IPoint pointB1, out IPoint pointB2, UnitOfMeasure uomTarget, ref Hashtable intersects)
        {
            pointB2 = (IPoint)pointListB[pointBIndex];
            pointB2.X.TargetUnitOfMeasure = uomTarget;
            pointB2.Y.TargetUnitOfMeasure = uomTarget;

            double x;
            double y;
            intersectCallCount++;
            // Find Intersection
            if (CalcIntersectPoint(pointA1.X.TargetValue, pointA1.Y.TargetValue, pointA2.X.TargetValue, pointA2.Y.TargetValue,
                                       pointB1.X.TargetValue, pointB1.Y.TargetValue, pointB2.X.TargetValue, pointB2.Y.TargetValue, out x, out y) == IntersectionType.LinesIntersect)
            {
                if (IsOnSegment(x, y, pointA1.X.TargetValue, pointA1.Y.TargetValue, pointA2.X.TargetValue, pointA2.Y.TargetValue)
                   && IsOnSegment(x, y, pointB1.X.TargetValue, pointB1.Y.TargetValue, pointB2.X.TargetValue, pointB2.Y.TargetValue))
                {
                    // The coordinates already come from target values, so they are stored as
                    // source values in the shared unit.
                    DefPointStandAlone newPoint = new DefPointStandAlone(new BaseNumber(x, uomTarget), new BaseNumber(y, uomTarget));

                    bool bAlreadyInIntersectList = false;
                    foreach (IPoint point in intersects.Keys)
                    {
                        // Points within 1e-06 in both X and Y of an existing crossing are treated
                        // as the same point. For example, (1.0000004, 2) matches (1, 2) and is not
                        // added again.
                        if (Math.Abs(newPoint.X.TargetValue - point.X.TargetValue) < 1e-06
                           && Math.Abs(newPoint.Y.TargetValue - point.Y.TargetValue) < 1e-06)
                        {
                            bAlreadyInIntersectList = true;
                        }
                    }

                    if (!bAlreadyInIntersectList)
                    {
                        InsertPointIntoList(newPoint, pointA1, pointA2, pointListA, ref pointAIndex);
                        InsertPointIntoList(newPoint, pointB1, pointB2, pointListB, ref pointBIndex);
                        intersects.Add(newPoint, null);
                    }
                }
            }
        }

        /// <summary>
        /// When the crossing lands exactly on an edge end, it replaces that vertex so the list
        /// length stays the same. The entry before pointIndex is used, or the last entry when
        /// pointIndex is 0 on a closing edge. Otherwise the crossing is inserted between the ends:
        /// for edge (0,0) at 2 and (4,0) at 3, the point (2,0) goes in at index 3.
        /// </summary>
        private static void InsertPointIntoList(DefPointStandAlone newPoint, IPoint point1, IPoint point2, IList pointList, ref int pointIndex)
        {
            // Equality here is exact, so a crossing that differs from a vertex by rounding is
            // inserted as a separate point.
            if (newPoint.X.SourceValue == point1.X.TargetValue && newPoint.Y.SourceValue == point1.Y.TargetValue)
            {
                if (pointIndex == 0)
                {
                    pointList[pointList.Count - 1] = newPoint;
                    return;
                }
                else
                {
                    pointList[pointIndex - 1] = newPoint;
                    return;
                }
            }
            else if (newPoint.X.SourceValue == point2.X.TargetValue && newPoint.Y.SourceValue == point2.Y.TargetValue)
            {
                pointList[pointIndex] = newPoint;
                return;
            }
            pointList.Insert(pointIndex, newPoint);
            pointIndex++;
        }

        /// <summary>
        /// A bounding-box check with inclusive bounds. Because (x, y) already lies on the line
        /// through the segment, being inside the box means being on the segment. For segment
        /// (0,0)-(2,2), the point (3,3) fails the X test.
        /// </summary>
        private static bool IsOnSegment(double x, double y, double x1, double y1, double x2, double y2)
        {
            bool bWithinX = false;
            bool bWithinY = false;

            if (x1 > x2)
            {
                if (x <= x1 && x >= x2)
                {
                    bWithinX = true;
                }
            }
            else if (x <= x2 && x >= x1)
            {
                bWithinX = true;
            }

            if (y1 >= y2)
            {
                if (y <= y1 && y >= y2)
                {
                    bWithinY = true;
                }
            }
            else if (y <= y2 && y >= y1)
            {
                bWithinY = true;
            }
            if (bWithinX)
            {
                return bWithinY;
            }
            return false;
        }

        /// <summary>
        /// Writes each line as A·x + B·y + C = 0 and solves the pair by Cramer's rule. For
        /// (0,0)-(2,2) against (0,2)-(2,0), z is -8 and the result is (1,1).
        /// </summary>
        private static IntersectionType CalcIntersectPoint(double ax1, double ay1, double ax2, double ay2, double bx1, double by1, double bx2, double by2, out double x, out double y)
        {
            double aA = ay2 - ay1;
            double aB = ax1 - ax2;
            double aC = ax2 * ay1 - ax1 * ay2;
            double bA = by2 - by1;
            double bB = bx1 - bx2;
            double bC = bx2 * by1 - bx1 * by2;

            double z = aA * bB - bA * aB;
            // A zero determinant means the lines are parallel or coincident, and both are reported
            // as LinesParallel with (0,0). Nearly parallel lines produce far-off points, which
            // IsOnSegment then rejects.
            if (z == 0.0d)
            {
                x = 0;
                y = 0;
                return IntersectionType.LinesParallel;
            }

            x = (aB * bC - bB * aC) / z;
            y = (bA * aC - aA * bC) / z;

            return IntersectionType.LinesIntersect;
        }

        /// <summary>
        /// True when any polygon part of the shape meets the polygon. The scan stops at the first
        /// part that is not a polygon.
        /// </summary>
        private static bool Intersects(IShape shape, IPolygon polygon)
        {
            bool intersects = false;

            shape.ResetPartCursor();
            while (shape.MoveToNextPart())
            {
                IPolygon polygon1 = shape.CurrentPart as IPolygon;
                if (polygon1 == null)
                {
                    break;
                }

                if (Intersects(polygon1, polygon))
                {
                    intersects = true;
                    break;
                }
            }

            return intersects;
        }

        /// <summary>
        /// Classifies each vertex of polygon1 as inside or outside polygon2, and any change between
        /// neighbours means the outlines meet. For example, in, in, out returns true at the third
        /// vertex. An empty polygon1 gives false.
        /// </summary>
        private static bool Intersects(IPolygon polygon1, IPolygon polygon2)
        {
            bool intersects = false;
            IPoint prevPoint1 = null;
            IPoint firstPoint1 = null;
            bool prevPoint1InPolygon2 = false;
            bool firstPoint1InPolygon2 = false;

            polygon1.ResetPointCursor();
            while (polygon1.MoveToNextPoint())
            {
                bool point1InPolygon2;
                IPoint currentPoint1 = polygon1.CurrentPoint;
                point1InPolygon2 = IsPointInPolygon(currentPoint1, polygon2);

                if (firstPoint1 == null)
                {
                    firstPoint1 = currentPoint1;
                    firstPoint1InPolygon2 = point1InPolygon2;
                }

                if (prevPoint1 != null
                   && (point1InPolygon2 != prevPoint1InPolygon2))
                {
                    intersects = true;
                    break;
                }

                prevPoint1 = currentPoint1;
                prevPoint1InPolygon2 = point1InPolygon2;
            }

            // With no change between neighbours, the last and first vertices are also compared,
            // since they close the ring.
            if (!intersects)
            {
                if (prevPoint1 != null
                   && firstPoint1 != null)
                {
                    if (prevPoint1InPolygon2 != firstPoint1InPolygon2)
                    {
                        intersects = true;
                    }
                    else
                    {
                        // When every vertex lies inside polygon2, the rings overlap. When every
                        // vertex lies outside, polygon2 may still sit inside polygon1, so its
                        // first point is tested.
                        if (prevPoint1InPolygon2)
                        {
                            intersects = true;
                        }
                        else
                        {
                            polygon2.ResetPointCursor();
                            if (polygon2.MoveToNextPoint())
                            {
                                IPoint polygon2Point1 = polygon2.CurrentPoint;
                                if (IsPointInPolygon(polygon2Point1, polygon1))
                                {
                                    intersects = true;
                                }
                            }
                        }
                    }
                }
            }

            return intersects;
        }
        #endregion

        #region Internal helpers
        /// <summary>
        /// Reads spatialValue.Value once after each MoveToNextShape, and the first read seeds both
        /// bounds. For values 5, 2 and 9 the result is min 2 and max 9. A layer with no shapes
        /// returns false and leaves min and max unchanged.
        /// </summary>
        internal static bool InternalGetMinMax(ISpatialShapeLayer shapeLayer, ISpatialValueDouble spatialValue, ref double min, ref double max)
        {
            bool foundMinMax = false;
            bool firstValue = true;

            shapeLayer.ResetShapeCursor();
            while (shapeLayer.MoveToNextShape())
            {
                double dValue = spatialValue.Value;
                if (firstValue)
                {
                    min = dValue;
                    max = min;
                    foundMinMax = true;
                    firstValue = false;
                }
                else
                {
                    if (dValue < min)
                    {
                        min = dValue;
                    }
                    if (dValue > max)
                    {
                        max = dValue;
                    }
                }
            }

            return foundMinMax;
        }

        /// <summary>
        /// Same scan as the double overload, with each Int32 widened to double before comparing.
        /// </summary>
        internal static bool InternalGetMinMax(ISpatialShapeLayer shapeLayer, ISpatialValueInt32 spatialValue, ref double min, ref double max)
        {
            bool foundMinMax = false;
            bool firstValue = true;

            shapeLayer.ResetShapeCursor();
            while (shapeLayer.MoveToNextShape())
            {
                double dValue = spatialValue.Value;
                if (firstValue)
                {
                    min = dValue;
                    max = min;
                    foundMinMax = true;
                    firstValue = false;
                }
                else
                {
                    if (dValue < min)
                    {
                        min = dValue;
                    }
                    if (dValue > max)
                    {
                        max = dValue;
                    }
                }
            }

            return foundMinMax;
        }

        /// <summary>
        /// Skips numbers that NorvaZo.IsNull reports and converts the rest to sourceUnitOfMeasure
        /// before comparing. The result is false when every value is skipped.
        /// </summary>
        internal static bool InternalGetMinMax(ISpatialShapeLayer shapeLayer, ISpatialValueUomNumber spatialValue, ref double min, ref double max, UnitOfMeasure sourceUnitOfMeasure)
        {
            bool foundMinMax = false;
            bool firstValue = true;

            shapeLayer.ResetShapeCursor();
            while (shapeLayer.MoveToNextShape())
            {
                INumber numberValue = spatialValue.Number;
                if (!NorvaZo.IsNull(numberValue))
                {
                    numberValue.TargetUnitOfMeasure = sourceUnitOfMeasure;
                    double dValue = numberValue.TargetValue;
                    if (firstValue)
                    {
                        min = dValue;
                        max = min;
                        foundMinMax = true;
                        firstValue = false;
                    }
                    else
                    {
                        if (dValue < min)
                        {
                            min = dValue;
                        }
                        if (dValue > max)
                        {
                            max = dValue;
                        }
                    }
                }
            }

            return foundMinMax;
        }


        #endregion



        #region Subtypes
        /// <summary>
        /// Only layers that implement ISpatiallyProjected have an extent here. The operator
        /// receives the layer's source projection and the requested target projection, and null is
        /// returned otherwise.
        /// </summary>
        public ISpatialExtent ComputeExtent(SpatialProjection targetProjection)
        {
            ISpatiallyProjected spatiallyProjectedShapeLayer = this._layer as ISpatiallyProjected;
            if (spatiallyProjectedShapeLayer != null)
            {
                if (_operator != null)
                {
                    return _operator.ComputeExtent(spatiallyProjectedShapeLayer.SourceProjection, targetProjection);
                }
            }
            return null;
        }

        /// <summary>
        /// A crossing's position in A's and B's point lists. Being a struct stored boxed in a
        /// Hashtable, it is updated by storing a new value under the key rather than by changing a
        /// field in place.
        /// </summary>
        private struct PointListLocation
        {
            public int PointAIndex;
            public int PointBIndex;
            public PointListLocation(int pointAIndex, int pointBIndex)
            {
                PointAIndex = pointAIndex;
                PointBIndex = pointBIndex;
            }
        };

        /// <summary>
        /// The two outcomes of CalcIntersectPoint; LinesParallel also covers coincident lines.
        /// </summary>
        private enum IntersectionType
        {
            LinesIntersect, LinesParallel
        };


        #endregion
    }
}
