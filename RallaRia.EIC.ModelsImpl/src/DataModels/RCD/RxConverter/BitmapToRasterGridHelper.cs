/*
 * Turns a bitmap into a raster grid of colour indices spanning the reference layer's bounding
 * rectangle. ConvertImageToRaster wraps the bitmap, builds a grid with the same column and row
 * counts, and attaches an Int32 value to the reference layer's data plane. It then writes each
 * pixel's index through that value. Background images use their own colour-index function.
 */
using System.Collections.Generic;
using System.Drawing;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.SpatialTools.GIS;
using RallaRia.UnitSystem;
using Interfaces = RallaRia.GISGeneral.Interfaces;
using DefSpatialExtent = RallaRia.SpatialII.DefaultImplementation.DefSpatialExtent;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter
{
	internal class BitmapToRasterGridHelper
	{
	   /// <summary>
	   /// Unit for all four extent edges in CreateExtent; the MBR numbers are wrapped in it without
	   /// conversion.
	   /// </summary>
	   private static readonly UnitOfMeasure UomCoordinate = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];

		public static Interfaces.ISpatialRasterLayer ConvertImageToRaster(Bitmap image, IReferenceLayer referenceLayer, bool isBackgroundImage)
		{
			ImageRasterLayer imageRasterLayer = CreateImageRasterLayer(image, isBackgroundImage);
			Interfaces.ISpatialRasterLayer spatialRasterLayer = CreateSpatialRasterLayer(imageRasterLayer, referenceLayer);

			var colorBytes = new Dictionary<Color, byte>();
			
			// The bitmap stays locked for the whole scan, and the finally block unlocks it even if
			// a lookup throws.
			imageRasterLayer.LockBitMap();
			try
			{			
				for (var cellRow = 0; cellRow < imageRasterLayer.CellRowCount; cellRow++)
				{
					for (var cellCol = 0; cellCol < imageRasterLayer.CellColumnCount; cellCol++)
					{
						// Rows are written in reverse: with 10 rows, bitmap row 0 goes to grid row
						// 9 and row 9 to grid row 0.
						spatialRasterLayer.SetCurrentCell(cellCol, imageRasterLayer.CellRowCount - cellRow - 1);

						Color colorBmp = imageRasterLayer.GetColor(cellCol, cellRow);
						byte colorIdx;
						// Caches one index per distinct colour, taken from the first cell where
						// that colour appears, so the index lookup runs once per colour.
						if (!colorBytes.TryGetValue(colorBmp, out colorIdx))
						{
							colorIdx = imageRasterLayer.GetRcdColorIndex(cellCol, cellRow);
							colorBytes.Add(colorBmp, colorIdx);
						}

						((Interfaces.ISpatialValueInt32)((ISpatialDataPlane)referenceLayer.Data).SpatialValue).Value = colorIdx;
					}
				}
			}
			finally
			{
				imageRasterLayer.UnlockBitMap();
				colorBytes.Clear();
			}
			
			return spatialRasterLayer;
		}

		/// <summary>
		/// Must run before the scan, since it installs the Int32 value that the loop writes through
		/// the reference layer's data plane.
		/// </summary>
		private static DefRasterGridLayer CreateSpatialRasterLayer(ImageRasterLayer imageRasterLayer, IReferenceLayer referenceLayer)
		{
			var spatialRasterLayer = new DefRasterGridLayer(
				CreateExtent(referenceLayer),
				imageRasterLayer.CellColumnCount,
				imageRasterLayer.CellRowCount);

			((ISpatialDataPlane)referenceLayer.Data).SpatialValue = (Interfaces.ISpatialValue)spatialRasterLayer.AddSpatialValueInt32();
			return spatialRasterLayer;
		}

		private static ImageRasterLayer CreateImageRasterLayer(Bitmap image, bool isBackgroundImage)
		{
			ImageRasterLayer imageRasterLayer;
			
			if (isBackgroundImage)
			{
				imageRasterLayer = new ImageRasterLayer(image, GetClosestBackgroundMapColorIndex);
			}
			else
			{
				imageRasterLayer = new ImageRasterLayer(image, RcdColorTable.GetClosestColorIndex);
			}
			
			return imageRasterLayer;
		}

		private static byte GetClosestBackgroundMapColorIndex(byte red, byte green, byte blue)
		{
			// Colours the table counts as background map colours all get index 8; others get the
			// nearest background-map entry.
			if (RcdColorTable.IsBackgroundMapColor(red, green, blue))
			{
				return 8;
			}

			return RcdColorTable.GetClosestBackgroundMapColorIndex(red, green, blue);
		}

		private static Interfaces.ISpatialExtent CreateExtent(ISpatialItem referenceLayer)
		{
			return new DefSpatialExtent
			{
				South = new BaseNumber(referenceLayer.MBR.South, UomCoordinate),
				West = new BaseNumber(referenceLayer.MBR.West, UomCoordinate),
				North = new BaseNumber(referenceLayer.MBR.North, UomCoordinate),
				East = new BaseNumber(referenceLayer.MBR.East, UomCoordinate)
			};
		}
	}
}
