using System;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx.FileParser;


namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{   /// ----------------------------------------------------------------------------- 
	///<summary> TgtRateKeyword</summary> 	
	/// ----------------------------------------------------------------------------- 
    [Keyword("TgtRate")]
    [Keyword("tgtrate")]
	public class TgtRateKeyword : GSDKeyword
	{ 
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		///   Constructor: TgtRateKeyword
		/// </summary>
		/// ------------------------------------------------------------------------------ 
		public TgtRateKeyword() 
		{
			 // The line is accepted and checked for a reader, but Store writes nothing to the
			 // model.
			 KeywordName = "TgtRate";
		}   //End of the constructor: TgtRateKeyword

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

   		}	//End of the method Store
		#endregion Store
	}  //End of the keyword: TgtRateKeyword
}
