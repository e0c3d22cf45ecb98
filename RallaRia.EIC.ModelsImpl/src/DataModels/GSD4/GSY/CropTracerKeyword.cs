namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using System.Globalization;
	using RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the CropTracer keyword. Sets the CropTracerEnabled field in GSY.
	/// </summary>
	[Keyword("CropTracer")]
	[Keyword("croptracer")]
	public class CropTracerKeyword : KeywordStringValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CropTracerKeyword"/> class.
		/// </summary>
		public CropTracerKeyword()
		{
			KeywordName = "CropTracer";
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

			// Only the text "on" in any letter case turns crop tracing on. Every other value,
			// including empty, turns it off.
			reader.CropTracerOn = String.Compare(Value, "on", true, CultureInfo.InvariantCulture) == 0;

			if (reader.CropTracerOn == false)
			{
				//GSI-1744:The first time you retrieve a field that has LoadArea,
				//you won't get any GeoLoads even if there are LoadExtent defined.
				//if crop tracer OFF, remove load information when LoadExtent is not defined.
				if (reader.PointsAssignedToTaskRegion && reader.ActiveTaskRegion.Load != null)
				{
					reader.CloneTaskRegion();
				}

				// There's no other way to indicate to the import that the load is to be removed.
				// Since the CropTracer keyword is processed only after all the Load* keywords are
				// processed, there's no way for that intensive code to use any kind of remove
				// process for a load.  When there's no cropTracer load, set the load to null.
				reader.ActiveTaskRegion.Load = null;
			}
		}

		#endregion
	}
}
