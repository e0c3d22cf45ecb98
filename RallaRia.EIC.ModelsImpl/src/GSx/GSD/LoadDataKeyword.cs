using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LoadData keyword.
	/// </summary>
	[Keyword("loaddata")]
	[Keyword("LoadData")]
	public class LoadDataKeyword : KeywordIntValue
	{
		/// <summary>
		/// Creates an instance of the LoadData keyword.
		/// </summary>
		public LoadDataKeyword()
		{
			KeywordName = "LoadData";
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

			// When points are already assigned to the region, a new or changed load number starts
			// a new region first, so those points keep the current load.
			if (reader.PointsAssignedToTaskRegion)
			{
				if (null == reader.ActiveTaskRegion.Load ||
					reader.ActiveTaskRegion.Load.LoadNumber != Value)
				{
					reader.CreateTaskRegion();
				}
			}

			// A load that is not a harvest load is replaced; a harvest load is kept and renumbered.
			if (!(reader.ActiveTaskRegion.Load is HarvestLoad))
			{
				reader.ActiveTaskRegion.Load = new HarvestLoad();
			}

			reader.ActiveTaskRegion.Load.LoadNumber = Value;
		}
		#endregion
	}
}
