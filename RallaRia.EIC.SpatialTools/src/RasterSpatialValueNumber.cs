/*
 * Stores one double per raster cell in a fixed source unit and returns values as BaseNumber
 * objects set to a target unit, always at the parent layer's current cell. Setting retargets the
 * incoming number to the source unit before storing its raw value. Setting null marks the cell
 * invalid in both this object's mask and the layer mask. Unlike the Boolean and integer value
 * classes, reading an invalid cell returns null instead of throwing. Number and ValueType both go
 * through Value and accept only BaseNumber.
 */
using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
	public class RasterSpatialValueNumber : ISpatialValueNumber
	{
        private RasterMask _mask;
        /// <summary>
        /// Unit in which the raw doubles in _values are held. Changing it later reinterprets values
        /// already stored rather than converting them.
        /// </summary>
        private UnitOfMeasure _uomSource;
        private UnitOfMeasure _uomTarget;
        private DefRasterGridLayer _rasterLayer;
        private Double[,] _values;

        private RasterSpatialValueNumber()
        {
            _uomSource = null;
            _uomTarget = null;
            _rasterLayer = null;
            _mask = null;
        }

        public RasterSpatialValueNumber(
            DefRasterGridLayer rasterLayer, 
            UnitOfMeasure uomSource,
            UnitOfMeasure uomTarget)
        {
            if (rasterLayer == null)
            {
                throw new ArgumentNullException(SpatialTools.ParentRasterLayer);
            }

            if (null == uomSource)
            {
                throw new ArgumentNullException(SpatialTools.SourceUnitOfMeasure);
            }

            if (null == uomTarget)
            {
                throw new ArgumentNullException(SpatialTools.TargetUnitOfMeasure);
            }

            _rasterLayer = rasterLayer;
            _uomSource = uomSource;
            _uomTarget = uomTarget;

            _values = new Double[
                _rasterLayer.CellColumnCount,
                _rasterLayer.CellRowCount];

            _mask = new RasterMask(_rasterLayer.CellColumnCount,
                _rasterLayer.CellRowCount);
        }

        #region IValue Members

        public BaseNumber Value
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

                // CellValid reads the layer mask at the layer's current cell, which is the same
                // cell as column and row here.
                if (_rasterLayer.CellValid && _mask[column, row])
                {
                    BaseNumber number;
                    
                    // Wraps the stored double in the source unit, then sets the target unit so the
                    // returned number is presented in _uomTarget.
                    number = new BaseNumber(_values[column, row], _uomSource);
                    number.TargetUnitOfMeasure = _uomTarget;

                    return (number);
                }

                return(null);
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

                if(null != value)
                {
                    // Retargets the caller's number to the source unit and stores its TargetValue,
                    // so the raw double is always in source units. This also leaves the caller's
                    // object targeted at the source unit.
                    value.TargetUnitOfMeasure = _uomSource;

                    _values[column, row] = value.TargetValue;

                    _rasterLayer.SetMaskCell(column, row);

                    _mask[column, row] = true;
                }
                else
                {
                    // A null value clears the layer flag as well, so other value objects on this
                    // layer also read this cell as invalid afterwards.
                    _rasterLayer.ClearMaskCell(column, row);
                    _mask[column, row] = false;
                }
            }
        }
        
        #endregion

        #region IValueType Members

        public UnitOfMeasure SourceUnitOfMeasure
        {
            get { return(_uomSource); }
            set { _uomSource = value; }
        }

        public UnitOfMeasure TargetUnitOfMeasure
        {
            get { return(_uomTarget); }
            set { _uomTarget = value; }
        }

        #endregion

        #region ISpatialValueUomNumber Members

        public INumber Number
        {
            get 
            {
                return (this.Value);
            }

            set 
            {
                // Only BaseNumber is accepted. A null INumber fails the is test and throws too, so
                // clearing a cell goes through Value.
                if (value is BaseNumber)
                {
                    this.Value = (BaseNumber)value;
                }
                else
                {
                    throw new ArgumentException(SpatialTools.ExpectedBaseNumber, SpatialTools.value);
                }
            }
        }

        #endregion

        #region IProductValueType Members

        public IValueType ValueType
        {
            get
            {
                // Returns Value, so it is null for an invalid cell.
                return (this.Value);
            }

            set
            {
                if (value is BaseNumber)
                {
                    this.Value = (BaseNumber)value;
                }
                else
                {
                    throw new ArgumentException(SpatialTools.ExpectedBaseNumber, SpatialTools.value);
                }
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

            // Checks only this object's mask, while the Value getter also requires the layer mask.
            return _mask[column, row];
        }

        public void SetInvalid()
        {
            int column;
            int row;

            //GetCurrentCell doesn't step thru the array of cells or
            //pay attention to the isCellValid flag.
            _rasterLayer.GetCurrentCell(out column, out row);

            // Clears only this object's flag, unlike setting Value to null, which also clears the
            // layer's.
            _mask[column, row] = false;
        }
    }
}
