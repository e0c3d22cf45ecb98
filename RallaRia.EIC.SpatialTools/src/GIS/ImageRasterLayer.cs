using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
namespace RallaRia.EIC.SpatialTools.GIS
{
	/// <summary>
	/// Wraps a bitmap capped at 1,048,576 pixels (1024 × 1024) and gives raw access to its pixels
	/// while locked.
	/// </summary>
	public class ImageRasterLayer
	{
		private const long _maximumNumberOfCells = 1048576;
		private int _cellWidth;
		private int _cellHeight;
		private Bitmap _referenceBitMap;
		private unsafe byte* pBaseInput;
		private BitmapData bitMapDataInput;
		private int widthInput;
		private RcdColorIndexRetriever _rcdColorIndexRetriever;

		/// <summary>
		/// Image Raster Layer, image size is not fixed and is limited to 1MB. If the image is larger than 1 MB then the image is resized using HighQualityBicubic
		/// </summary>
		/// <param name="transformedBitMap">Working Bit Map</param>
		public ImageRasterLayer (Bitmap transformedBitMap, RcdColorIndexRetriever rcdColorIndexRetriever)
		{
			this._rcdColorIndexRetriever = rcdColorIndexRetriever;
			int width = transformedBitMap.Width;
			int height = transformedBitMap.Height;
			// Images above the cap are redrawn smaller; smaller ones are used as given, without a
			// copy.
			if (height * width > _maximumNumberOfCells) {
				Size newSize = GetNewSize (height, width);
				this._cellWidth = newSize.Width;
				this._cellHeight = newSize.Height;
				this._referenceBitMap = new Bitmap (newSize.Width, newSize.Height);
				Graphics g = Graphics.FromImage (this._referenceBitMap);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage (transformedBitMap, 0, 0, this._cellWidth, this._cellHeight);
				g.Dispose ();
			} else {
				this._referenceBitMap = transformedBitMap;
				this._cellWidth = width;
				this._cellHeight = height;

			}
		}

		public int CellColumnCount {
			get {
				return _cellWidth;
			}
		}

		public int CellRowCount {
			get {
				return _cellHeight;
			}
		}

		public unsafe void LockBitMap ()
		{
			GraphicsUnit graphUnit = GraphicsUnit.Pixel;
			var bounds = _referenceBitMap.GetBounds (ref graphUnit);
			var rect = new System.Drawing.Rectangle ((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
			// Locked as 24 bits per pixel, so each pixel is three bytes in blue, green, red order.
			bitMapDataInput = _referenceBitMap.LockBits (rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			pBaseInput = (byte*)bitMapDataInput.Scan0.ToPointer ();
			// The stride is rounded up to a multiple of 4 bytes, e.g. 5 pixels give 15 bytes and a
			// stride of 16.
			widthInput = (int)bounds.Width * sizeof(PixelData);
			if (widthInput % 4 != 0) {
				widthInput = 4 * (widthInput / 4 + 1);
			}
		}

		public unsafe void UnlockBitMap ()
		{
			_referenceBitMap.UnlockBits (bitMapDataInput);
			pBaseInput = null;
		}

		/// <summary>
		/// The colour of a cell of the locked bitmap (row 0 is the top row).
		/// </summary>
		public unsafe Color GetColor (int cellColumn, int cellRow)
		{
			PixelData* pixel = GetPixel (cellColumn, cellRow);
			return Color.FromArgb (pixel->Red, pixel->Green, pixel->Blue);
		}

		/// <summary>
		/// The display colour index of a cell of the locked bitmap, from the retriever given to the
		/// constructor.
		/// </summary>
		public unsafe byte GetRcdColorIndex (int cellColumn, int cellRow)
		{
			PixelData* pixel = GetPixel (cellColumn, cellRow);
			return _rcdColorIndexRetriever (pixel->Red, pixel->Green, pixel->Blue);
		}

		private unsafe PixelData* GetPixel (int cellColumn, int cellRow)
		{
			return (PixelData*)(pBaseInput + cellRow * widthInput + cellColumn * sizeof(PixelData));
		}

		/// <summary>
		/// Given a height and with it returns a new size to fit into 1MB
		/// </summary>
		/// <param name="currentHeight">shape height</param>
		/// <param name="currentWidth">shape width</param>
		/// <returns>Size Object with the new width and height</returns>
		private static Size GetNewSize (int currentHeight, int currentWidth)
		{
			int newWidth, newHeight;

			// Scaling both sides by the square root of the area ratio keeps the aspect ratio, e.g.
			// 2048×2048 gives 0.5 and 1024×1024.
			double ratio = Math.Sqrt (_maximumNumberOfCells / ((double)currentHeight * currentWidth));
			newWidth = Convert.ToInt32 (currentWidth * ratio, CultureInfo.InvariantCulture.NumberFormat);
			newHeight = Convert.ToInt32 (currentHeight * ratio, CultureInfo.InvariantCulture.NumberFormat);

			//if area is still above 1M
			if (newWidth * newHeight > _maximumNumberOfCells) {
				// If rounding up pushed the area past the cap, both sides are rounded down
				// instead.
				decimal dWidth = Convert.ToDecimal (currentWidth * ratio, CultureInfo.InvariantCulture.NumberFormat);
				decimal dHeight = Convert.ToDecimal (currentHeight * ratio, CultureInfo.InvariantCulture.NumberFormat);
				newWidth = Convert.ToInt16 (decimal.Floor (dWidth));
				newHeight = Convert.ToInt16 (decimal.Floor (dHeight));
			}
			// A width that is not a multiple of 4 is changed to a multiple of 4 below it.
			if (newWidth % 4 != 0) {
				newWidth = 4 * (newWidth / 4 - 1);
			}
			return new Size (newWidth, newHeight);
		}

		/// <summary>
		/// Layout matches one 24-bit pixel so that sizeof gives 3 bytes.
		/// </summary>
		private struct PixelData
		{
			public readonly byte Blue;
			public readonly byte Green;
			public readonly byte Red;

			private PixelData (byte blue, byte green, byte red)
			{
				Blue = blue;
				Red = red;
				Green = green;
			}
		}

	}
}
