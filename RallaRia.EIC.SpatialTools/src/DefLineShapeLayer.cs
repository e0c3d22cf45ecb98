/*
 * Provides a line-type shape layer that keeps each shape as a DefLineShape object in a "Shape"
 * column of the layer's rows, with row storage and the row cursor inherited from
 * DefShapeLayerBase. NewShape appends a row and places a new shape in it, and CurrentShape reads
 * that column back from whichever row is current.
 */
using System.Data;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;
using RallaRia.VALVIDEX.SpatialTools.Attributes;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
    public class DefLineShapeLayer : DefShapeLayerBase, ISpatialShapeLayer
    {
        private DataColumn _dcShape;

        public DefLineShapeLayer(UnitOfMeasure uomSource, UnitOfMeasure uomTarget) :
                                                                        base(uomSource, uomTarget)
        {
            _dcShape = this.AddColumn("Shape", typeof(DefLineShape));
        }

        #region ISpatialShapeLayer Members

        public SpatialShapeLayerType ShapeLayerType
        {
            get { return SpatialShapeLayerType.line; }
        }

        #endregion ISpatialShapeLayer Members

        public override IShape CurrentShape
        {
            get
            {
                DefLineShape shape;

                // The cell is read by the column's ordinal, and the cast expects a DefLineShape
                // there, as NewShape stores; any other content in the Shape cell makes the cast
                // throw.
                shape = (DefLineShape)this.CurrentRow[_dcShape.Ordinal];

                return (shape);
            }
        }

        public override IShape NewShape()
        {
            DefLineShape shape;
            DataRow row;

            row = this.NewRow();

            this.AddRow(row);

            shape = new DefLineShape(this);

            row[_dcShape.Ordinal] = shape;

            return (shape);
        }

        #region ISpatialLayer Members

        public SpatialLayerType SpatialLayerType
        {
            get { return (SpatialLayerType.shape); }
        }

        #endregion
    }

}
