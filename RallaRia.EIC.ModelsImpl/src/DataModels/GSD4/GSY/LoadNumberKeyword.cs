namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;

	#endregion

	/// <summary>
	/// Supports the processing of the LoadNumber keyword. Sets the current load number of the active TaskRegion.
	/// </summary>
	[Keyword("loadnumber")]
	[Keyword("LoadNumber")]
	public class LoadNumberKeyword : KeywordIntValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadNumberKeyword"/> class.
		/// </summary>
		public LoadNumberKeyword()
		{
			KeywordName = "LoadNumber";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			if (reader.PointsAssignedToTaskRegion)
			{
				// When points exist, a new region starts if there is no load yet or the load
				// number changed. Repeating the same number continues the region.
				if (reader.ActiveTaskRegion.Load == null ||
					reader.ActiveTaskRegion.Load.LoadNumber != Value)
				{
					// Assigned, but not to a Load, or old load number
					// GSI-32:Unable to import Log files when load number is same between regions
					// bug was present in File 4 ...
					reader.CloneTaskRegion();
				}
			}

			// A SeedingLoad is the default load. LoadData later swaps in a HarvestLoad when the
			// load is a harvest load.
			if (reader.ActiveTaskRegion.Load == null)
			{
				// This could end up being a MoistureChange if the only
				// thing that changes is moisture values.
				// If a later keyword determines that this is something besides a Seed Load,
				// the create of the older type will handle the re-instantiation.
				reader.ActiveTaskRegion.Load = new SeedingLoad();
			}

			reader.ActiveTaskRegion.Load.LoadNumber = Value;
		}

		#endregion
	}
}
