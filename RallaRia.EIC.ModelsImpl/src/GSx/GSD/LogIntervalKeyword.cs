using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LogInterval keyword.
	/// </summary>
	[Keyword("loginterval")]
	[Keyword("LogInterval")]
	public class LogIntervalKeyword : KeywordIntValue
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public LogIntervalKeyword()
		{
			KeywordName = "LogInterval";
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

			// The value is stored on the reader as given, with no range check, so a later line
			// overwrites an earlier one.
			reader.LogInterval = Value;
		}
		#endregion
	}
}
