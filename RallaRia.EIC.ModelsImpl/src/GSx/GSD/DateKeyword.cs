/*
 * Uses a Date line to set the reader's base year, the proc season date and the active region's
 * start time. This happens only before points are assigned and while in the first ASCII block;
 * otherwise the value is ignored.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for DateKeyword.
	/// </summary>
	[Keyword("Date")]
	[Keyword("date")]
	public class DateKeyword : KeywordDateValue
	{
		public DateKeyword() : base()
		{
			KeywordName = "Date";
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}

			if (!reader.PointsAssignedToTaskRegion && reader.InFirstAsciiBlock)
			{
				// Set the base year, and the Proc season date
				reader.BaseYear = new DateTime(Value.Date.Year, 1, 1, 0, 0, 0, 0);
				reader.ProcSeason.Date = Value;

                // An existing start time keeps its offset from January 1 and is moved into the
                // base year. For example, an offset of 40 days 6 hours becomes January 1 of the
                // base year plus 40 days 6 hours.
                if(reader.ActiveTaskRegion.StartTimeSpecified)
                {
                    // Need to 'normalize' the day of the year
                    DateTime currentStartTime = reader.ActiveTaskRegion.StartTime;

                    TimeSpan dayOfYear = currentStartTime - new DateTime(currentStartTime.Year, 1, 1, 0, 0, 0, 0);

                    currentStartTime = reader.BaseYear;

                    currentStartTime = new DateTime(currentStartTime.Year, 1, 1, 0, 0, 0, 0);
                    currentStartTime += dayOfYear;

                    reader.ActiveTaskRegion.StartTime = currentStartTime;
                }
                else
                {
                    reader.ActiveTaskRegion.StartTime = reader.BaseYear;
                }
            }
		}
	}
}
