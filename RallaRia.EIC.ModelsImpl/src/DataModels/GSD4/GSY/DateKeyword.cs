namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the Date keyword. Sets the date in GSY.
	/// </summary>
	[Keyword("date")]
	[Keyword("Date")]
	public class DateKeyword : KeywordDateValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DateKeyword"/> class.
		/// </summary>
		public DateKeyword()
		{
			KeywordName = "Date";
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

			// Set the date as long as we haven't started creating data with the new
			// task region.  Keep in mind that since the Date keyword is normally at
			// the very top of a GSY there may be an active task region to set.
			if (!reader.PointsAssignedToTaskRegion && reader.InFirstAsciiBlock)
			{
				// BaseYear is subtracted from the task region date/time value.  Since we know that the
				// date data was recorded with day-of-year from 1 to some value.  We can force the base
				// year to Jan 1 at the specified year
				// dayOfYear values.
				reader.BaseYear = new DateTime(this.Value.Date.Year, 1, 1);

				// Set the date value which represents the current day.  Since
				// dayOfYear in the RUN data entries won't be updated until the
				// next Date keyword occurs the RUN data may be a day old which may
				// cause problems when trying to correlate the time in the GPS file
				// to the actual date.
				reader.ProcSeason.Date = this.Value;

				// Times in the GSY xxx-xpt file are offset from start of year to normal
				// time so make sure that the task region Start Time is correctly adjusted.
				if (!reader.ActiveTaskRegion.StartTimeSpecified)
				{
					// With no start time yet, the region starts at Jan 1 of the file's year. The
					// offsets in the point data are added to that date.
					reader.ActiveTaskRegion.StartTime = reader.BaseYear;
				}
				else
				{
					DateTime tempDateTime = reader.ActiveTaskRegion.StartTime;

					// Only the year is replaced and the offset within the year is kept. For
					// example, Mar 3 10:00 of 2000 under a 2021 Date becomes Mar 3 10:00 2021.
					// Because leap days are counted, dates after Feb 28 can shift by one day when
					// moving between leap and non-leap years.
					TimeSpan timeSpan = tempDateTime - new DateTime(tempDateTime.Year, 1, 1);

					tempDateTime = new DateTime(reader.BaseYear.Year, 1, 1);

					tempDateTime += timeSpan;

					reader.ActiveTaskRegion.StartTime = tempDateTime;
				}
			}
		}

		#endregion
	}
}
