/*
 * Keeps one 32-bit integer per raster cell for a parent grid layer, read and written at that
 * layer's current cell. Reads succeed only where both the layer's shared mask and this object's
 * own mask are set. Writes set both masks, and SetInvalid clears only the local one.
 * AddSpatialValueInt32 on the layer creates an instance and registers it in SpatialValues.
 */
using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
	public class RasterSpatialValueInt32 : ISpatialValueInt32
	{
        private RasterMask _mask;
        private DefRasterGridLayer _rasterLayer;
        private Int32[,] _values;

        private RasterSpatialValueInt32()
        {
            _rasterLayer = null;
            _values = null;
            _mask = null;
        }

        public RasterSpatialValueInt32(
            DefRasterGridLayer rasterLayer)
        {
            if (rasterLayer == null)
            {
                throw new ArgumentNullException(SpatialTools.ParentRasterLayer);
            }

            _rasterLayer = rasterLayer;

            // Array dimensions are taken from the layer at construction, so the storage matches
            // the grid's column and row counts.
            _values = new Int32[
                _rasterLayer.CellColumnCount,
                _rasterLayer.CellRowCount];

            _mask = new RasterMask(_rasterLayer.CellColumnCount,
                _rasterLayer.CellRowCount);
        }

        #region IValue Members

        public int Value
        {
            get 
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

                // A new object has an all-false mask, so reading any cell before writing it here
                // throws, even where another value has set the layer flag.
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

                // Setting the layer flag here is what lets the getter's IsCellValid check pass for
                // this cell.
                _rasterLayer.SetMaskCell(column, row);

                _mask[column, row] = true;                
            }
        }

        /// <summary>
        /// Returns the live array, indexed [column, row]. Writes made through it bypass both masks,
        /// so such cells still read as invalid through Value until they are set there.
        /// </summary>
        public Int32[,] Values
        {
            get { return (_values); }

        }


        #endregion

        public bool IsValid()
        {
            int column;
            int row;

            //GetCurrentCell doesn't step thru the array of cells or
            //pay attention to the isCellValid flag.
            _rasterLayer.GetCurrentCell(out column, out row);

            // Reflects only this object's mask, not the layer's. An unset current cell (-1, -1)
            // makes the BitArray index negative, and the BitArray throws.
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
