/*
 * Treats the integer value as seconds after the reader's base year: it sets the task region start
 * time in the first ASCII block and advances FileAbsoluteTime, which is kept in milliseconds.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	[Keyword("Time")]
	[Keyword("time")]
	public class TimeKeyword : KeywordIntValue
	{
		public TimeKeyword()
			: base()
		{
			KeywordName = "Time";
		}

		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			Int64 oldTime = reader.FileAbsoluteTime; // old
			TimeSpan ts = new TimeSpan(0, 0, 0, Value, 0);
			DateTime timeAsDateTime = reader.BaseYear + ts;
			if (reader.InFirstAsciiBlock) // first one
			{
				reader.ActiveTaskRegion.StartTime = timeAsDateTime;
			}

			// FileAbsoluteTime only moves forward: with 5000 stored, a value of 7 gives 7000,
			// while a value of 3 leaves 5000.
			if (oldTime <= (Value * 1000L))
			{
				// same file
				// increment
				if (Value < 0)
				{
					return;
				}

				reader.FileAbsoluteTime = Value * 1000L;
			}
		}
	}
}
