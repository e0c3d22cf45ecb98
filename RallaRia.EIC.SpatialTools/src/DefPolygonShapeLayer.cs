/*
 * Provides a polygon shape layer with the same one-row-per-shape storage as the line layer,
 * keeping each DefPolygonShape in a "Shape" column. Besides creating and reading shapes, it can
 * report whether any shape holds at least one point. It can also copy the other column values of
 * the current row from a second polygon layer's current row.
 */
using System.Data;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;
using RallaRia.VALVIDEX.SpatialTools.Attributes;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public class DefPolygonShapeLayer : DefShapeLayerBase, ISpatialShapeLayer
	{
		private DataColumn _dcShape;

        public DefPolygonShapeLayer(UnitOfMeasure uomSource, UnitOfMeasure uomTarget) : 
                                                                        base(uomSource, uomTarget)
		{
            _dcShape = AddColumn("Shape", typeof(DefPolygonShape));
		}

        public bool HasPoints()
        {
            bool valid = false;

            this.ResetShapeCursor();

            // Each Move call runs before the !valid test, so once a point is found the point, part
            // and shape cursors are each advanced one step further before their loops end. The
            // layer's shape cursor is not restored afterwards.
            while (this.MoveToNextShape() && !valid)
            {
                IShape shape;

                shape = this.CurrentShape;

                shape.ResetPartCursor();

                while (shape.MoveToNextPart() && !valid)
                {
                    IPart part;

                    part = shape.CurrentPart;

                    part.ResetPointCursor();

                    while (part.MoveToNextPoint() && !valid)
                    {
                        valid = true;
                    }                    
                }
            }

            return valid;
        }

        #region ISpatialShapeLayer Members

		public SpatialShapeLayerType ShapeLayerType
        {
            get { return SpatialShapeLayerType.polygon; }    
        }

        #endregion ISpatialShapeLayer Members

		public override IShape CurrentShape
		{
			get
			{
				DefPolygonShape shape;

				shape =(DefPolygonShape)this.CurrentRow[_dcShape.Ordinal];

				return(shape);
			}
		}

        public override IShape NewShape()
		{
			DefPolygonShape shape;
			DataRow row;

			row = this.NewRow();	

			this.AddRow(row);

            shape = new DefPolygonShape(this);

			row[_dcShape.Ordinal] = shape;

			return(shape);
		}

        public void CopySpatialDataForCurrentShape(DefPolygonShapeLayer sourceLayer)
        {
            // Copies by position from column index 1 up to this row's column count, leaving column
            // 0 unchanged. The source layer's current row needs at least as many columns as this
            // one.
            for (int i = 1; i < this.CurrentRow.ItemArray.Length; i++)
            {
                this.CurrentRow[i] = sourceLayer.CurrentRow[i];
            }
        }

        #region ISpatialLayer Members

        public SpatialLayerType SpatialLayerType
        {
            get { return(SpatialLayerType.shape); }
        }

        #endregion
    }

}
