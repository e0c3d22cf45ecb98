/*
 * Tests whether a map point falls on a set cell of a raster mask whose bits run row by row from
 * the extent's minimum corner.
 */
using System;
using System.Collections;

namespace RallaRia.GISGeneral
{
    public class ShapeMask
    {
        
        private BitArray _bitMask;
        private int _numberOfRows;
        private int _numberofCols;
        private GisExtent _extentUsed;
        private double _cellSize;

        public ShapeMask(BitArray bitMask,int numberOfRows,int numberofCols,double cellSize,GisExtent extentUsed)
        {
            _bitMask = bitMask;
            _numberOfRows = numberOfRows;
            _numberofCols = numberofCols;
            _extentUsed = extentUsed;
            _cellSize=cellSize;
        }

        public bool IsInBoundary(double x,double y)
        {
            int col = (int)Math.Floor((x - _extentUsed.XMin) / _cellSize);
            int row = (int)Math.Floor((y - _extentUsed.YMin) / _cellSize);
            int element = row * _numberofCols + col;

            // The col check stops an x past the right edge from wrapping into the next row; with
            // 10 columns, col 2 and row 1 give element 12.
            if(col>=0 && col<_numberofCols && element>=0 && element<=_bitMask.Length-1)
                return _bitMask[element];

            return false;
        }
    }

  
}
