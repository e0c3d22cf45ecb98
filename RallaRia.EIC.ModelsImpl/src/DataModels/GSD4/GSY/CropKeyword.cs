/*
 * Reads a crop either as a numeric tag or as a crop name and applies it to the reader's crop, so
 * that later rate data carries the right product type. Process only parses and keeps the result in
 * the fields; Store, called afterwards, resolves a name through the legacy crop map, aligns the
 * standard crop weight's representation with the crop, and copies the crop id to the flow and
 * moisture operations.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using System.Globalization;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.RepresentationSystem;
	using RallaRia.UnitSystem;

	#endregion

	/// <summary>
	/// Supports the processing of the Crop keyword. Sets the operational crop type in GSY.
	/// </summary>
	[Keyword("crop")]
	[Keyword("Crop")]
	public class CropKeyword : GSYKeyword
	{
		#region Private Members

		private bool _cropNameSpecified;
		private uint _cropTag;
		private string _cropName = string.Empty;

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(Parser parser, string parameters)
		{
			// The base call trims the text and stores it in Parameters, which the numeric parse
			// below reads.
			base.Process(parser, parameters);

			try
			{
				// Text such as "12" gives tag 12; non-numeric text throws FormatException and is
				// kept as a crop name instead.
				_cropTag = Convert.ToUInt32(Parameters);
			}
			catch (FormatException)
			{
				_cropNameSpecified = true;
				_cropName = parameters;
			}
		}

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			if (_cropNameSpecified)
			{
				// An unknown name stops the import with an ApplicationException rather than
				// leaving the crop unset.
				LegacyCropMapEntry cropEntry = LegacyCropMap.Instance.FindByName(_cropName);

				if (cropEntry == null)
				{
					throw new ApplicationException(
						string.Format(
						CultureInfo.CurrentCulture,
						Strings.NoCropByName,
						_cropName));
				}

				reader.Crop.CropId = cropEntry.LegacyTag;
				reader.Crop.CropName = _cropName;
			}
			else
			{
				reader.Crop.CropId = (int)_cropTag;
			}

			if (reader.Crop.StdCropWeight != null)
			{
				// Only the representation and unit change; the source value carries over, so 60 in
				// a volume weight becomes 60 lb per bale for crop 48.
				if (reader.Crop.CropId == 48 && string.Compare(reader.Crop.StdCropWeight.Representation.DomainID, "vrCropWeightBale", true, CultureInfo.InvariantCulture) != 0)
				{
					UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
					reader.Crop.StdCropWeight = new VariableNumber("vrCropWeightBale", uom, reader.Crop.StdCropWeight.SourceValue);
				}
				else if (reader.Crop.CropId != 48 && string.Compare(reader.Crop.StdCropWeight.Representation.DomainID, "vrCropWeightVolume", true, CultureInfo.InvariantCulture) != 0)
				{
					UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
					reader.Crop.StdCropWeight = new VariableNumber("vrCropWeightVolume", uom, reader.Crop.StdCropWeight.SourceValue);

				}
			}

			// Both operations receive the same id, so flow and moisture data stay tied to one
			// crop.
			reader.FlowOperation.Product.ProductType = reader.Crop.CropId;
			reader.MoistureOperation.Product.ProductType = reader.Crop.CropId;
		}

		#endregion
	}
}
