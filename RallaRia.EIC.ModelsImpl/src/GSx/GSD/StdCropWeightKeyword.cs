using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;


namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{/// ----------------------------------------------------------------------------- 
	///<summary> StdCropWeightKeyword</summary> 	
	/// ----------------------------------------------------------------------------- 
    [Keyword("StdCropWeight")]
    [Keyword("stdcropweight")]
	public class StdCropWeightKeyword : KeywordDoubleValue
	{   
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		///   Constructor: StdCropWeightKeyword
		/// </summary>
		/// ------------------------------------------------------------------------------ 
		public StdCropWeightKeyword() : base()
		{
			 KeywordName = "StdCropWeight";
		}   //End of the constructor: StdCropWeightKeyword
		   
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

            // Crop id 48 takes its standard weight in pounds per bale, and every other crop takes
            // pounds per bushel. TgtCropKeyword uses the same rule when the crop id changes later.
            if (reader.Crop.CropId == 48)
            {
                UnitOfMeasure uomBale = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
                reader.Crop.StdCropWeight = 
                    new VariableNumber(RepresentationInstanceList.vrCropWeightBale,
                    uomBale, Value);
            }
            else
            {
                UnitOfMeasure uombu = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
                reader.Crop.StdCropWeight = 
                    new VariableNumber(RepresentationInstanceList.vrCropWeightVolume,
                    uombu, Value);
            }
   		}	//End of the method Store
	}  //End of the keyword: StdCropWeightKeyword
}
