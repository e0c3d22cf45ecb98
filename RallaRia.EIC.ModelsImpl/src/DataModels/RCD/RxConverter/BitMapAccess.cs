/*
 * Reads the blue, green and red of single pixels from a bitmap. It reads either through
 * Bitmap.GetPixel or, after LockBitMap, from a byte-array snapshot of the whole image in 24-bit
 * format. LockBitMap fills the snapshot and UnLockBitMap discards it, and GetValue picks its path
 * by whether the snapshot exists.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using RallaRia.EIC.SpatialTools.Geometry;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter
{
    /// <summary>
    /// Reads the pixels of a prescription bitmap. Between LockBitMap and UnLockBitMap the pixels
    /// are read from a copy of the bitmap's bits; otherwise from the bitmap itself.
    /// </summary>
    internal class BitMapAccess
    {
        private readonly Bitmap _bitmap;
        private byte[] _bits;
        private int _stride;

        public BitMapAccess(Bitmap bitmap)
        {
            if (bitmap == null)
                throw new ArgumentNullException("bitmap");
            _bitmap = bitmap;
        }

        public int Height
        {
            get { return _bitmap.Height; }
        }

        public bool IsPointInBitMap(int column, int row)
        {
            return column >= 0 && row >= 0 && column < _bitmap.Width && row < _bitmap.Height;
        }

        public PixelData GetValue(int column, int row)
        {
            PixelData pixel = new PixelData();
            if (_bits != null)
            {
                // Rows are stride bytes apart, and each pixel takes three bytes in blue, green,
                // red order. For example, width 10 gives 30 bytes per row, padded to a stride of
                // 32, so column 2, row 1 starts at 1*32 + 2*3 = 38.
                int offset = row * _stride + column * 3;
                pixel.Blue = _bits[offset];
                pixel.Green = _bits[offset + 1];
                pixel.Red = _bits[offset + 2];
            }
            else
            {
                Color color = _bitmap.GetPixel(column, row);
                pixel.Blue = color.B;
                pixel.Green = color.G;
                pixel.Red = color.R;
            }
            return pixel;
        }

        public void LockBitMap()
        {
            Rectangle all = new Rectangle(0, 0, _bitmap.Width, _bitmap.Height);
            // The bits are unlocked in finally right after copying, so the bitmap is not left
            // locked. Later changes to the bitmap are not seen until LockBitMap runs again.
            BitmapData data = _bitmap.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                _stride = Math.Abs(data.Stride);
                _bits = new byte[_stride * _bitmap.Height];
                Marshal.Copy(data.Scan0, _bits, 0, _bits.Length);
            }
            finally
            {
                _bitmap.UnlockBits(data);
            }
        }

        public void UnLockBitMap()
        {
            // Dropping the array sends GetValue back to GetPixel.
            _bits = null;
        }
    }
}
