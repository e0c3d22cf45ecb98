using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx.FileParser;


namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{  //Beginning of keyword StdMoisture;
    [Keyword("StdMoisture")]
    [Keyword("stdmoisture")]
	public class StdMoistureKeyword : KeywordVariableNumberValue
    {
		#region	Constructor 
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		///   Constructor: StdMoistureKeyword
		/// </summary>
		/// ------------------------------------------------------------------------------ 
		public StdMoistureKeyword() : base()
		{
			 KeywordName = "StdMoisture";
		}   //End of the constructor: StdMoistureKeyword
				#endregion Constructor 

		/// <summary>
		/// The file gives the standard moisture as a percentage; the base class builds the value
		/// from this unit and the representation below.
		/// </summary>
		private UnitOfMeasure mSrcUom = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];
		/// <summary>
		/// The unit of measure that is specified in the GSD file for this variable number.
		/// </summary>
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				return mSrcUom;
			}
		}

		/// <summary>
		/// The unit of measure that will be used in the model for this variable number.
		/// </summary>		
		protected override VariableRepresentation Representation
		{
			get
			{
				return RepresentationInstanceList.vrStandardPayableMoisture;
			}
		}
		
		#region Store
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		/// Store: This function store the values processed by the 
		///        keyword.
		/// </summary>
		/// <param name="reader">The GSDReader object</param>
		/// <returns>None</returns>
		/// ------------------------------------------------------------------------------ 
		public override void Store(GSDReader reader) 
		{	if (reader == null)
			{
                ExceptionManager.Throw(new ArgumentNullException("reader"));
			}
			// The value is stored on the crop as read and is not tied to a task region.
			reader.Crop.StdMoisture = Value;
   		}	//End of the method Store
		#endregion Store
	}  //End of the keyword: StdMoisture
}
