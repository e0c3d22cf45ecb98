/*
 * Reads the standard crop weight as a double and stores it on the reader's crop as a
 * VariableNumber whose domain and unit depend on the crop id.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	[Keyword("StdCropWeight")]
	[Keyword("stdcropweight")]
	public class StdCropWeightKeyword : KeywordDoubleValue
	{
		public StdCropWeightKeyword()
			: base()
		{
			KeywordName = "StdCropWeight";
		}
		
		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			// The crop id in place at Store time decides the branch: id 48 takes domain
			// "vrCropWeightBale" with unit "lb1bale-1", and every other id takes
			// "vrCropWeightVolume" with "lb1bu-1".
			if (reader.Crop.CropId == 48)
			{
				UnitOfMeasure lbsperbale = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
				reader.Crop.StdCropWeight = new VariableNumber("vrCropWeightBale", lbsperbale, Value);
			}
			else
			{
				UnitOfMeasure lbsperbu = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
				reader.Crop.StdCropWeight = new VariableNumber("vrCropWeightVolume", lbsperbu, Value);
			}
		}
	}
}
