using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools.GIS;
using RallaRia.EIC.SpatialTools.Geometry;
using RallaRia.RepresentationSystem;
using System;
using System.Collections;
using System.Drawing;

using RallaRia.EIC.Models.RCD;
using GisExtent = RallaRia.GISGeneral.GisExtent;
using CoordinateProjection = RallaRia.GISGeneral.CoordinateProjection;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter
{
    /// <summary>
    /// Wrapper class exposing the shape file classes as an enumerable raster layer.
    /// </summary>
    internal class ShapeRasterLayer
    {
        /// <summary>
        /// This number is used to indicate that a cell is outside the shape file.
        /// </summary>
        private const int _outOfField = 255;

        /// <summary>
        /// Missing Data value of the scrub raster used internally
        /// to indicate invalid rates.
        /// If a block has any values of 0 - it has been decided by the spray group
        /// to consider it missing data.
        /// Since 0 is used as a creation base for the scrub raster the
        /// blocks with missing values will all be 0 -
        /// Hence a value of 255 is used as missing data.
        /// </summary>
        private const byte _missingData = 255;

        /// <summary>
        /// Number of cells per block side
        /// </summary>
        private const int _cellsPerBlock = 10;

        /// <summary>
        /// Size of a scrub cell in decimeters
        /// </summary>
        private const int _cellSize = 80;

        private List<VariableNumber> _rates;

        /// <summary>
        /// The pixel of the shape file in RGB for every speed in the shape file
        /// </summary>
        private ArrayList _rateColors;

        #region Private variables
        /// <summary>
        /// Maximum longitude extent of the shapefile in decimeters
        /// </summary>
        private int _maxDmLongitude;

        /// <summary>
        /// Maximum latitude extent of the shapefile in decimeters
        /// </summary>
        private int _maxDmLatitude;

        /// <summary>
        /// Offset of the first cell scrub center relative
        /// to the north-west corner
        /// </summary>
        private readonly int _cellOffset;

        /// <summary>
        /// The rectangle that that is calculated based on the actual block count needed
        /// to hold the shapefiles grid extent
        /// </summary>
        private GisExtent _internalGridExtent;
        private int _verticalBlockNumber;
        private int _horizontalBlockNumber;
        private int _verticalBlockCell;
        private int _horizontalBlockCell;
        private BitMapAccess _bitMapAccess;

        /// <summary>
        /// Pixel height in meters 
        /// </summary>
        private double _pixelHeightInMeter;

        /// <summary>
        /// The shapefiles pixel height in Degrees
        /// </summary>
        private double _pixelHeightInDegree;

        /// <summary>
        /// The shapefiles pixel width in Degrees
        /// </summary>
        private double _pixelWidthInDegree;
        private int _row;
        private int _column;
        #endregion Private variables

        private readonly IList<KeyValuePair<VariableNumber, Color>> _legendCollection = new List<KeyValuePair<VariableNumber, Color>>();
        private readonly ShapeLayer _shapeLayer;

        internal ShapeRasterLayer(ShapeLayer shapeLayer)
        {
            // Half of the 80 dm cell size, so coordinates fall on cell centres: cell 0 sits at 40
            // dm, cell 1 at 120 dm.
            _cellOffset = 40;
            _shapeLayer = shapeLayer;
        }

        /// <summary>
        /// Order matters. Rates must be set before LoadRateColors, and GridLayer must set the
        /// extent and pixel sizes before the distances below use them.
        /// </summary>
        protected void LoadLayer()
        {
            _rates = _shapeLayer.Rates;
            LoadRateColors();
            GridLayer();

            CoordinateProjection projector = new CoordinateProjection();

            // GetDistance is multiplied by 10 to turn metres into decimetres, the unit the block
            // counts divide by.
            _maxDmLongitude = Convert.ToInt32(projector.GetDistance(_internalGridExtent.YMax, _internalGridExtent.XMax, _internalGridExtent.YMax, _internalGridExtent.XMin)*10);
            _maxDmLatitude = Convert.ToInt32(projector.GetDistance(_internalGridExtent.YMax, _internalGridExtent.XMax, _internalGridExtent.YMin, _internalGridExtent.XMax)*10);

            _pixelHeightInMeter = projector.GetDistance(_internalGridExtent.YMin, _internalGridExtent.XMin, _internalGridExtent.YMin + _pixelHeightInDegree, _internalGridExtent.XMin);
        }

        public List<VariableNumber> Rates
        {
            get { return _rates; }
        }

        /// <summary>
        /// Horizontal block (scrub cell) count
        /// </summary>
        public int HorizontalBlockCount
        {
            // Each block spans CellSize * BlockSize = 800 dm. The +1 rounds up, and adds a whole
            // extra block when the width divides exactly. Example: 1650 dm gives 1650 / 800 + 1 =
            // 3 blocks.
            get { return _maxDmLongitude / (CellSize * BlockSize) + 1; }
        }

        /// <summary>
        /// Vertical block (scrub cell) count
        /// </summary>
        public int VerticalBlockCount
        {
            get { return _maxDmLatitude / (CellSize * BlockSize) + 1; }
        } 

        /// <summary>
        /// Horizontal number of cells in scrub layer
        /// </summary>
        public int ColumnCount
        {
            get { return HorizontalBlockCount * _cellsPerBlock; }
        }

        /// <summary>
        /// Vertical number of cells in scrub layer
        /// </summary>
        public int RowCount
        {
            get { return VerticalBlockCount * _cellsPerBlock; }
        }

        /// <summary>
        /// Current column in scrub layer
        /// </summary>
        public int CurrentColumn
        {
            get { return _column; }
        }

        /// <summary>
        /// Current row in scrub layer
        /// </summary>
        public int CurrentRow
        {
            get { return _row; }
        }

        /// <summary>
        /// Cell size of the scrub shapefile
        /// </summary>
        public int CellSize
        {
            get { return _cellSize; }
        }

        /// <summary>
        /// Size of the scrubfile blocks used
        /// </summary>
        public int BlockSize
        {
            get { return _cellsPerBlock; }
        }


        /// <summary>
        /// The shape file might have negative coordinate systems - which will not work in a spray controller
        /// this is why I have created a  new coordinate system - increasing the shapefile extent untill it
        /// is aligned with the created  shape file -  hence the value _cellSize*BlockSize is added after XMax and YMax 
        /// </summary>
        public GisExtent GridExtent
        {
            get
            {
                GisExtent extent;
                extent = new GisExtent();
                extent.XMin = _internalGridExtent.XMin;
                extent.YMin = _internalGridExtent.YMin;

                CoordinateProjection projector = new CoordinateProjection();
                
                // CellSize / _cellsPerBlock turns decimetres into metres, and metres are then
                // scaled to degrees by the pixel height ratio. The result grows the extent to
                // whole blocks, which is why it can exceed the shape extent.
                double yMax = _internalGridExtent.YMin + VerticalBlockCount * BlockSize * CellSize / _cellsPerBlock * _pixelHeightInDegree / _pixelHeightInMeter;
                // The metre width of one pixel column is measured at the new top latitude, because
                // a degree of longitude shortens away from the equator.
                double y = projector.GetDistance(yMax, _internalGridExtent.XMin, yMax,
                                                 _internalGridExtent.XMin + _pixelWidthInDegree);
                double xMax = _internalGridExtent.XMin + HorizontalBlockCount * BlockSize * CellSize / _cellsPerBlock *
                       _pixelWidthInDegree / y;

                extent.YMax = yMax;
                extent.XMax = xMax;
                return extent;
            }
        }

        /// <summary>
        /// There is no projection needed for the shapefiles - hence this extent will return
        /// the same as GridExtent
        /// </summary>
        public GisExtent UnprojectedLayerExtent
        {
            get
            {
                // This might look odd, but the extent of the scrub file should be the same as the 
                // projection of the scrub file since scrub files are not associated with any GIS
                // map projections.
                return GridExtent;
            }
        }

        public bool IsCurrentCellValid
        {
            // Only 0 and up are ever assigned by Start and MoveNext, so this is true after Start.
            get { return CurrentColumn != -1 && CurrentRow != -1; }
        }

        public int GetCurrentRateIndex()
        {
            CoordinateProjection projector = new CoordinateProjection();

            // Converts the cell centre from decimetres to degrees, the same way GridExtent does,
            // measuring up from YMin.
            double adjustedLatitude = _internalGridExtent.YMin +
                                      YCoordinate / (double) _cellsPerBlock * _pixelHeightInDegree / _pixelHeightInMeter;
            double y = projector.GetDistance(adjustedLatitude, _internalGridExtent.XMin, adjustedLatitude,
                                             _internalGridExtent.XMin + _pixelWidthInDegree);
            double adjustedLongitude = _internalGridExtent.XMin +
                                       XCoordinate/(double) _cellsPerBlock*_pixelWidthInDegree/y;

            // Bitmap rows count down from the top while latitude counts up, so the row is flipped
            // against the bitmap height.
            int row = Convert.ToInt32(_bitMapAccess.Height - ((adjustedLatitude - _internalGridExtent.YMin) / _pixelHeightInDegree));
            int column = Convert.ToInt32((adjustedLongitude - _internalGridExtent.XMin) / _pixelWidthInDegree);

            try
            {
                if (!_bitMapAccess.IsPointInBitMap(column, row))
                {
                    return ProcessOutOfFieldOrNoRate(column, row);
                }
                
                PixelData pixelData = _bitMapAccess.GetValue(column, row);

                // A white pixel marks no rate here, so nearby pixels are tried before giving up.
                if (pixelData.Blue == _outOfField && pixelData.Red == _outOfField && pixelData.Green == _outOfField)
                {
                    return ProcessOutOfFieldOrNoRate(column, row);
                }
                return GetRateIndex(pixelData);
            }
            catch (Exception)
            {
                // Any failure while reading the pixel makes the cell count as out of field instead
                // of ending the enumeration.
                return _outOfField;
            }
        }

        /// <summary>
        /// Reset the indexer to start the enumeration.
        /// </summary>
        public void Start()
        {
            // Raises NullReferenceException rather than a more specific error when the rate column
            // name is empty.
            if (_shapeLayer.PrescriptionValue.ColumnName.Length == 0)
            {
                throw new NullReferenceException("BadRateColumnName");
            }
            _verticalBlockNumber = 0;
            _horizontalBlockNumber = 0;
            _verticalBlockCell = 0;
            // Starts at -1 because MoveNext increments before use, so the first call lands on cell
            // (0,0) and returns true.
            _horizontalBlockCell = -1;

            _row = 0;
            _column = 0;

            // Locks the bitmap for pixel reads. End must be called afterwards to unlock it.
            LockBitMap();
        }

        /// <summary>
        /// Call this method when you are done with the enumeration
        /// </summary>
        public void End()
        {
            UnLockBitMap();
        }

        /// <summary>
        /// Advance to the next cell in the scrub layer.
        /// Return false if there are no more cells.
        /// Call this method before any access to cell data
        /// is made.
        /// </summary>
        /// <returns>True if more cells are available, False otherwise.</returns>
        public bool MoveNext()
        {
            bool ret = false;

            _horizontalBlockCell++;

            if (_horizontalBlockCell < _cellsPerBlock)
            {
                // there are more columns of cells in this block
                ret = true;
            }
            else
            {
                // reset the block column
                _horizontalBlockCell = 0;

                _verticalBlockCell++;

                // see if there are more rows of cells in this block
                if (_verticalBlockCell < _cellsPerBlock)
                {                                        
                    // there are more rows of cells in this block
                    ret = true;
                }
                else
                {
                    // reset the block row
                    _verticalBlockCell = 0;
                    _horizontalBlockNumber++;

                    // see if there are more blocks in this row
                    if (_horizontalBlockNumber < HorizontalBlockCount)
                    {
                        // there are more blocks in this row
                        ret = true;
                    }
                    else
                    {
                        // reset the block column index
                        _horizontalBlockNumber = 0;
                        // Once every row of blocks is used, ret stays false. Row and column are
                        // still recomputed, so they point past the grid at that point.
                        _verticalBlockNumber++;

                        // see if there are more rows of blocks
                        // Vertical
                        if (_verticalBlockNumber < VerticalBlockCount)
                        {
                            // there are more rows of blocks
                            ret = true;
                        }

                        // there are no more rows of blocks
                        // all cells have been enumerated
                    }
                }
            }

            // calculate the new cell x,y from the block row/column and calculated row/column
            // in the block.
            _column = (_horizontalBlockNumber * _cellsPerBlock) + _horizontalBlockCell;
            // Cells are visited block by block: all 10 x 10 cells of one block, then the next
            // block to the right, then the next row of blocks.
            _row = (_verticalBlockNumber* _cellsPerBlock) + _verticalBlockCell;

            return ret;
        }

        public IList<KeyValuePair<VariableNumber, Color>> LegendCollection
        {
            get { return _legendCollection; }
        }

        /// <summary>
        /// The Y (latitude) coordinate of the cell at the center
        /// of the scrub cell relative to the northwest corner of
        /// the respective region
        /// </summary>
        private int YCoordinate
        {
            get { return (_row*_cellSize) + _cellOffset; }
        }


        /// <summary>
        /// The X (longitude) coordinate of the center of the scrub cell
        /// relative to the northwest corner of the respective region
        /// </summary>
        private int XCoordinate
        {
            get { return (_column*_cellSize) + _cellOffset; }
        }
        private void GridLayer()
        {
            _bitMapAccess = new BitMapAccess(_shapeLayer.ShapeBitmap);
            _internalGridExtent = _shapeLayer.ShapeExtent;
            _pixelHeightInDegree = (_shapeLayer.ShapeExtent.YMax - _shapeLayer.ShapeExtent.YMin) / _shapeLayer.ShapeBitmap.Height;
            _pixelWidthInDegree = (_shapeLayer.ShapeExtent.XMax - _shapeLayer.ShapeExtent.XMin) / _shapeLayer.ShapeBitmap.Width;
        }

        /// <summary>
        /// Populate an array with the RGB values corresponding to the rates in the shape file
        /// </summary>
        private void LoadRateColors()
        {
            // Every slot starts as white (out of field), so a rate with no legend entry can never
            // be matched by an exact colour.
            _rateColors = new ArrayList();
            PixelData pixelData = new PixelData();

            pixelData.Blue = pixelData.Red = pixelData.Green = _outOfField;
           
            // VarNumbers
            for (int counter = 0; counter < Rates.Count; counter++)
            {
                _rateColors.Add(pixelData);
            }

            foreach (KeyValuePair<VariableNumber, Color> pair in _legendCollection)
            {
                PixelData tmpColor = new PixelData();
                tmpColor.Red = pair.Value.R;
                tmpColor.Green = pair.Value.G;
                tmpColor.Blue = pair.Value.B;
                // IndexOf relies on VariableNumber equality between the legend key and the rate.
                // With no match the slot stays white.
                int index = Rates.IndexOf(pair.Key);
                if (index != -1)
                {
                    _rateColors[index] = tmpColor;
                }
            }
        }

        private int GetRateIndex(PixelData pixelData)
        {
            if (pixelData.Blue == _outOfField && pixelData.Red == _outOfField && pixelData.Green == _outOfField)
            {
                return _outOfField;
            }

            // ArrayList.IndexOf uses value equality on the PixelData entries, so only an exact RGB
            // match is found here.
            int rate = _rateColors.IndexOf(pixelData);
            if (rate == -1)
            {
                // Try to find a similar color
                double minDiff = double.MaxValue;
                for(int i =0; i < _rateColors.Count; i++)
                {
                    PixelData tmpPixelDataColor = (PixelData)_rateColors[i];
                    // Euclidean distance in RGB picks the nearest legend colour, which absorbs
                    // slight colour changes in the rendered pixels.
                    double sum = Math.Sqrt((Math.Pow((double)(tmpPixelDataColor.Blue - pixelData.Blue), 2.0) + Math.Pow((double)(tmpPixelDataColor.Green - pixelData.Green), 2.0) + Math.Pow((double)(tmpPixelDataColor.Red - pixelData.Red), 2.0)));
                    if (sum < minDiff)
                    {
                        minDiff = sum;
                        rate = i;
                    }
                }

                // If the nearest entry is an unfilled white slot, the cell is treated as out of
                // field, not given that rate.
                PixelData pixelDataColor = (PixelData)_rateColors[rate];
                if (pixelDataColor.Blue == _outOfField && pixelDataColor.Red == _outOfField && pixelDataColor.Green == _outOfField)
                {
                    return _outOfField;
                }
            }
            return rate;
        }

        /// <summary>
        /// Process out of field or no rate data values.
        /// This method returns the rate value to use for the
        /// passed point.
        /// </summary>
        /// <param name="column">the column of the outof field or no rate point</param>
        /// <param name="row">the row of the outof field or no rate point</param>
        /// <returns>The rate index of a neighbouring point, or the out of field value.</returns>
        private int ProcessOutOfFieldOrNoRate(int column, int row)
        {
            int count = 0;
            int ret = _outOfField;
            // 40 / 10 gives a step of 4 pixels.
            int processingCounter = _cellOffset/_cellsPerBlock;
            // Probes right, left, then down and up by that step around the original point, and
            // stops at the first neighbour that yields a rate. If all four fail, it returns 255.
            while (ret == _outOfField && count < 4)
            {
                switch (count)
                {
                    case 0:
                        column = column + processingCounter;
                        break;
                    case 1:
                        column = column - (2*processingCounter);
                        break;
                    case 2:
                        column = column + processingCounter;
                        row = row + processingCounter;
                        break;
                    case 3:
                        row = row - (2*processingCounter);
                        break;
                }

                count++;
                if (_bitMapAccess.IsPointInBitMap(column, row))
                {
                    PixelData pixelData = _bitMapAccess.GetValue(column, row);
                    ret = GetRateIndex(pixelData);
                }
            }
            return ret;
        }

        private void LockBitMap()
        {
            _bitMapAccess.LockBitMap();
        }
         
        private void UnLockBitMap()
        {
            _bitMapAccess.UnLockBitMap();
        }

        public void EnsureOpened()
        {
            LoadLayer();
        }
    }
}
