/*
 * Holds a background bitmap and its legends for a spatial reference layer, plus two list types
 * that serve as the ranged and string legend collections.
 */
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System.Collections.Generic;
	public class SpatialCatalogSpatialItemsReferenceLayerBackgroundImage : IBackgroundImage
	{
		/// <summary>
		/// Fixed cap reported through MaxLegendCount; nothing in this class applies it to
		/// ImageLegends.
		/// </summary>
		const int _maxLegendCount = 7;
		public SpatialCatalogSpatialItemsReferenceLayerBackgroundImage(System.Drawing.Bitmap image, IBackgroundImageLegends imageLegends)
		{
			_image = image;
			_imageLegends = imageLegends;
		}
		public int MaxLegendCount
		{
			get
			{
				return _maxLegendCount;
			}
		}
		System.Drawing.Bitmap _image;
		public System.Drawing.Bitmap Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}
		IBackgroundImageLegends _imageLegends;
		public IBackgroundImageLegends ImageLegends
		{
			get
			{
				return _imageLegends;
			}
			set
			{
				_imageLegends = value;
			}
		}
	}
	/// <summary>
	/// A plain list that satisfies the ranged-legends interface without adding members.
	/// </summary>
	public class SpatialCatalogSpatialItemsReferenceLayerBackgroundImageRangedLegends:List<IBackgroundImageRangedLegend>, IBackgroundImageRangedLegends
	{
		
	}
	public class SpatialCatalogSpatialItemsReferenceLayerBackgroundImageStringLegends:List<IBackgroundImageStringLegend>, IBackgroundImageStringLegends
	{
		
	}

}
