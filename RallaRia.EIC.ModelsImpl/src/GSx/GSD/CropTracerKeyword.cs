using System;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for CropTracerKeyword.
	/// </summary>
	[Keyword("CropTracer")]
    [Keyword("croptracer")]	
	public class CropTracerKeyword : KeywordStringValue
	{
		public CropTracerKeyword(): base()
		{
			KeywordName = "CropTracer";
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}

			// Set it one way or another. If Value == "On", it'll be "On", if anything else, off
			reader.CropTracerOn = (string.Compare(Value, "on", true, CultureInfo.InvariantCulture) == 0);

			if (reader.CropTracerOn == false)
			{
				// When points already belong to the region and a load exists, CreateTaskRegion() runs before the
				// load is cleared.
				if (reader.PointsAssignedToTaskRegion && reader.ActiveTaskRegion.Load != null)
				{
					reader.CreateTaskRegion();
				}

				// With tracing off the region keeps no load, so later Contract lines have no load
				// to write to.
				reader.ActiveTaskRegion.Load = null;
			}
		}
	}
}
