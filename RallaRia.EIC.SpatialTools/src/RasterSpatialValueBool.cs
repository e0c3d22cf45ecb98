/*
 * Stores one Boolean per raster cell for a parent grid layer, addressed by that layer's current
 * cell. A cell counts as holding a value only when both the layer-wide mask and this object's own
 * mask are set. Writing sets both, while SetInvalid clears only this object's mask.
 */
using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
	public class RasterSpatialValueBool : ISpatialValueBool
	{
        /// <summary>
        /// Per-value validity flags kept apart from the layer mask, so clearing a cell here leaves
        /// other value objects on the same grid unaffected.
        /// </summary>
        private RasterMask _mask;
        private DefRasterGridLayer _rasterLayer;
        private bool[,] _values;

        private RasterSpatialValueBool()
        {
            _rasterLayer = null;
            _values = null;
            _mask = null;
        }

        public RasterSpatialValueBool(
            DefRasterGridLayer rasterLayer)
        {
            if (rasterLayer == null)
            {
                throw new ArgumentNullException(SpatialTools.ParentRasterLayer);
            }

            _rasterLayer = rasterLayer;

            // Indexed [column, row], the same order the mask uses.
            _values = new bool[
                _rasterLayer.CellColumnCount,
                _rasterLayer.CellRowCount];

            _mask = new RasterMask(_rasterLayer.CellColumnCount,
                _rasterLayer.CellRowCount);
        }

        #region IValue Members

        public bool Value
        {
            get 
            {
                int column;
                int row;
        
                _rasterLayer.GetCurrentCell(out column, out row);

                // GetCurrentCell gives -1 for an unset cell, which these checks turn into
                // exceptions. The row is checked before the column.
                if (row < 0 || row >= _rasterLayer.CellRowCount)
                {
                    throw new ApplicationException(SpatialTools.RasterLayerRowOutOfBounds);
                }

                if (column < 0 || column >= _rasterLayer.CellColumnCount)
                {                    
                    throw new ApplicationException(SpatialTools.RasterLayerCellOutOfBounds);
                }

                // Both masks are required. A cell written only through another value object has
                // the layer flag but not this one, so reading it here throws.
                if (_rasterLayer.IsCellValid(column, row) && _mask[column, row])
                {
                    return (_values[column, row]);
                }
                
                throw new ApplicationException(SpatialTools.CellInvalid);
            }
            set 
            {
                int column;
                int row;
                
                _rasterLayer.GetCurrentCell(out column, out row);

                if (row < 0 || row >= _rasterLayer.CellRowCount)
                {
                    throw new ApplicationException(SpatialTools.RasterLayerRowOutOfBounds);
                }

                if (column < 0 || column >= _rasterLayer.CellColumnCount)
                {
                    throw new ApplicationException(SpatialTools.RasterLayerCellOutOfBounds);
                }
              
                _values[column, row] = value;

                // Marks the layer mask too, which other value objects on the same layer also
                // check.
                _rasterLayer.SetMaskCell(column, row);

                _mask[column, row] = true;                
            }
        }
        
        #endregion

        public bool IsValid()
        {
            int column;
            int row;

            //GetCurrentCell doesn't step thru the array of cells or
            //pay attention to the isCellValid flag.
            _rasterLayer.GetCurrentCell(out column, out row);

            // There is no bounds check here. With no current cell set, the -1 indices give a
            // negative bit index and the BitArray throws.
            return _mask[column, row];
        }

        public void SetInvalid()
        {
            int column;
            int row;

            //GetCurrentCell doesn't step thru the array of cells or
            //pay attention to the isCellValid flag.
            _rasterLayer.GetCurrentCell(out column, out row);

            _mask[column, row] = false;
        }
    }
}
