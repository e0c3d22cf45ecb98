using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LoadModule keyword.
	/// </summary>
	[Keyword("LoadModule")]
	[Keyword("loadmodule")]
	public class LoadModuleKeyword : KeywordIntValue
	{
		/// <summary>
		/// Creates an instance of the LoadModule keyword.
		/// </summary>
		public LoadModuleKeyword()
		{
			KeywordName = "LoadModule";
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

			// This needs an active load of either kind. Each call adds one module value, so
			// repeated lines add more than one.
			reader.ActiveTaskRegion.Load.AddLoadModule(Value);
		}
		#endregion
	}
}
