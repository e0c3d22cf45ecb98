using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LoadContinue keyword.
	/// </summary>
	[Keyword("loadcontinue")]
	[Keyword("LoadContinue")]
	public class LoadContinueKeyword : KeywordIntValue
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public LoadContinueKeyword()
		{
			KeywordName = "LoadContinue";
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

			// When points are already assigned to the region, a new or changed load number commits
			// the current load first. Repeating the same number keeps adding to it.
			if (reader.PointsAssignedToTaskRegion)
			{
				if (null == reader.ActiveTaskRegion.Load ||
					reader.ActiveTaskRegion.Load.LoadNumber != Value)
				{
					reader.CommitActiveLoad();
				}
			}

			// Any active load that is not a seeding load is replaced, so its data is lost unless
			// the commit above already saved it.
			if (!(reader.ActiveTaskRegion.Load is SeedingLoad))
			{
				reader.ActiveTaskRegion.Load = new SeedingLoad();
			}
			reader.ActiveTaskRegion.Load.LoadNumber = Value;
		}
		#endregion
	}
}
