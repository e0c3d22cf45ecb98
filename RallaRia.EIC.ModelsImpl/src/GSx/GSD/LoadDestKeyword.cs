using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LoadDest keyword.
	/// </summary>
	[Keyword("loaddest")]
	[Keyword("LoadDest")]
	public class LoadDestKeyword : KeywordIntValue
	{
		/// <summary>
		/// Creates an instance of the LoadDest keyword.
		/// </summary>
		public LoadDestKeyword()
		{
			KeywordName = "LoadDest";
		}

		#region Overrides of KeywordIntValue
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

			// The cast throws unless the active load is a harvest load.
			HarvestLoad hLoad = (HarvestLoad)reader.ActiveTaskRegion.Load;
			hLoad.Destination = Value;
		}
		#endregion
	}
}
