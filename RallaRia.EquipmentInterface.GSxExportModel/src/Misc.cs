/*
 * Defines two reference items built on BaseInfo: a crop growth stage that rejects a null crop in
 * both constructors and in the Crop setter, and a tillage practice that can also be stored as a
 * bucket item.
 */
using System;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// Growth stage of a crop.
	/// </summary>
	public class CropGrowthStage : BaseInfo
	{
		public CropGrowthStage(Crop crop)
		{
			if (crop == null) ExceptionManager.Throw(new ArgumentNullException(Strings.Crop));
			this._crop = crop;
		}

		/// <summary>
		/// Tag and both names go to the BaseInfo constructor, while the constructor above leaves
		/// them to BaseInfo's parameterless one.
		/// </summary>
		public CropGrowthStage(Crop crop,int tag,string displayName,string longName):base(tag, displayName, longName)
		{
			if (crop == null) ExceptionManager.Throw(new ArgumentNullException(Strings.Crop));
			this._crop = crop;
		}

		/// <summary>
		/// Crop that this growth stage is for.
		/// </summary>
		private Crop _crop;
		public Crop Crop
		{
			get{ return _crop; }
			set
			{
				if (value == null) ExceptionManager.Throw(new ArgumentNullException(Strings.Crop));
				this._crop = value;
			}
		}
	}


	public class TillagePractice : BaseInfo, IBucketItem
	{
		public TillagePractice() {}
		public TillagePractice(int tag,string displayName,string longName):base(tag, displayName, longName){}

		/// <summary>
		/// Returns the runtime type rather than typeof(TillagePractice), so a subclass reports its
		/// own type.
		/// </summary>
		public Type GetBucketType()
		{ return this.GetType(); }	
	}
}
