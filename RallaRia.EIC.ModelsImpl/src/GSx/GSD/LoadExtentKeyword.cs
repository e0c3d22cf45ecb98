using System;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LoadExtent keyword.
	/// </summary>
	[Keyword("LoadExtent")]
	[Keyword("loadextent")]
	public class LoadExtentKeyword : GSDKeyword
	{
		private LoadExtent _loadExtent;

		/// <summary>
		/// Constructor.
		/// </summary>
		public LoadExtentKeyword()
		{
			KeywordName = "LoadExtent";
		}

		#region Overrides of GSDKeyword
		/// <summary>
		/// Should extract its value from parameters and then store this value into a lower-level representation
		/// of the user's data in order to be processed.
		/// </summary>
		/// <param name="parser">A reference to the parser.</param>
		/// <param name="parameters">The parameters to this keyword (comming from a line in a file).</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			try
			{
				// Matching ignores case and uses the whole parameter string. Because Enum.Parse
				// also accepts numbers and comma-separated names, such input gets through here
				// too.
				_loadExtent = (LoadExtent)Enum.Parse(typeof(LoadExtent), Parameters, true);
			}
			catch 
			{
				// Any parse failure, including null or empty text, is reported as an unexpected
				// extent value that names the keyword and the raw text.
				ExceptionManager.Throw(new System.ArgumentException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedLoadExtentValue, KeywordName, Parameters)));
			}
		}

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
			hLoad.LoadExtent = _loadExtent;
		}
		#endregion
	}
}
