using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;


namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{/// ----------------------------------------------------------------------------- 
	///<summary> TgtCropKeyword</summary> 	
	/// ----------------------------------------------------------------------------- 
    [Keyword("tgtcrop")]
    [Keyword("TgtCrop")]

	public class TgtCropKeyword : KeywordIntValue
	{   
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		///   Constructor: TgtCropKeyword
		/// </summary>
		/// ------------------------------------------------------------------------------ 
		public TgtCropKeyword() : base()
		{
			 KeywordName = "TgtCrop";
		}   //End of the constructor: TgtCropKeyword
		   
		   /// <summary>
			/// Store: This function store the values processed by the 
			///        keyword.
			/// </summary>
			/// <param name="reader">The GSDReader object</param>
			/// <returns>None</returns>
		public override void Store(GSDReader reader) 
		{	
			if (reader == null)
			{
                ExceptionManager.Throw(new ArgumentNullException("reader"));
			}
			
            // The crop id is replaced only while it is still 0 or 150; any other id already set is
            // kept.
            if ((reader.Crop.CropId == 0) || (reader.Crop.CropId == 150))
            {
                // update the crop id
                reader.Crop.CropId = Value;

                // update the expected crop weight only if it uses another representation than the crop needs
                if (reader.Crop.StdCropWeight != null)
                {
                    // The standard crop weight may have been read before the crop id was known. If
                    // its representation does not suit the new crop, the weight is rebuilt from
                    // its source value with bale or bushel units, following the same rule as
                    // StdCropWeightKeyword.
                    if (reader.Crop.CropId == 48)
                    {
                        if (String.Compare(reader.Crop.StdCropWeight.Representation.DomainID, RepresentationInstanceList.vrCropWeightBale.DomainID, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                        {
                            UnitOfMeasure uombu = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
                            reader.Crop.StdCropWeight =
                                new VariableNumber(RepresentationInstanceList.vrCropWeightBale, uombu, 
                                reader.Crop.StdCropWeight.SourceValue);
                        }
                    }
                    else
                    {
                        if (String.Compare(reader.Crop.StdCropWeight.Representation.DomainID, RepresentationInstanceList.vrCropWeightVolume.DomainID, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                        {
                            UnitOfMeasure uomBu = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
                            reader.Crop.StdCropWeight =
                                new VariableNumber(RepresentationInstanceList.vrCropWeightVolume, uomBu, 
                                reader.Crop.StdCropWeight.SourceValue);
                        }
                    }
                }
            }
		}	//End of the method Store
	}  //End of the keyword: TgtCropKeyword
}
