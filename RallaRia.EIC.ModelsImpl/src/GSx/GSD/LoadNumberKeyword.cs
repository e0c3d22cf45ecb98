using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LoadNumber keyword.
	/// </summary>
	[Keyword("loadnumber")]
	[Keyword("LoadNumber")]
	public class LoadNumberKeyword : KeywordIntValue
	{
		/// <summary>
		/// Creates an instance of the LoadNumber keyword.
		/// </summary>
		public LoadNumberKeyword()
		{
			KeywordName = "LoadNumber";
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

			// Points already assigned to the region force the current load to be committed when
			// the number differs or there is no load.
			if (reader.PointsAssignedToTaskRegion)
			{
				if (null == reader.ActiveTaskRegion.Load ||
					reader.ActiveTaskRegion.Load.LoadNumber != Value)
				{
					reader.CommitActiveLoad();
				}
			}

			// Unlike LoadContinue, any existing load is kept, whether harvest or seeding. A
			// seeding load is created only when none exists.
			if (null == reader.ActiveTaskRegion.Load)
			{
				reader.ActiveTaskRegion.Load = new SeedingLoad();
			}
			reader.ActiveTaskRegion.Load.LoadNumber = Value;
		}
		#endregion
	}
}
