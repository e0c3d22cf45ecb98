using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LotNumber keyword.
	/// </summary>
	[Keyword("LotNumber")]
	[Keyword("lotnumber")]
	public class LotNumberKeyword : KeywordStringValue
	{
		/// <summary>
		/// Creates an instance of the LotNumber keyword.
		/// </summary>
		public LotNumberKeyword()
		{
			KeywordName = "LotNumber";
		}

		#region Overrides of KeywordStringValue
		/// <summary>
		/// Glues the input end of the File Parser - translating an IParseItem into a UI type (store based as an example)
		/// into the UI instance(s) of that form's type.
		/// </summary>
		/// <param name="reader">Not used for the GSDReader.</param>
		public override void Store(GSDReader reader)
		{
			if (null == reader)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}

			// As with LoadQuantity, a harvest load in place is swapped out without being
			// committed.
			if (!(reader.ActiveTaskRegion.Load is SeedingLoad))
			{
				reader.ActiveTaskRegion.Load = new SeedingLoad();
			}

			SeedingLoad sLoad = (SeedingLoad)reader.ActiveTaskRegion.Load;
			sLoad.LotNumber = Value;
		}
		#endregion
	}
}
