namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;

    /// <summary>
    /// This represents the Date keyword.
    /// </summary>
    /// <example>
    /// date yyyy-mm-dd
    /// This keyword conveys to the parser the date in which all times are relative. Typically this keyword is defined only once at the top of the file.If unknown or not needed, the current system time can be used as a reference. No timezone data is known to be needed with this keyword.
    /// </example>
    [Keyword("Date")]
    [Keyword("date")]
    public class DateKeyword : KeywordDateValue
    {
        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the DateKeyword class.
        /// </summary>
        public DateKeyword()
        {
            this.KeywordName = "Date";
        }
        #endregion

        #region Methods.

        /// <summary>
        /// Stores date data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing date data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The date takes effect only in the first ASCII block and before any points are
            // assigned to the task region. Later Date lines are ignored.
            if (!reader.PointsAssignedToTaskRegion && reader.InFirstAsciiBlock)
            {
                // The base year is always January 1 at midnight of the given year.
                reader.BaseYear = new DateTime(this.Value.Date.Year, 1, 1, 0, 0, 0, 0);
                reader.ProcSeason.Date = this.Value;
                if (!reader.ActiveTaskRegion.StartTimeSpecified)
                {
                    reader.ActiveTaskRegion.StartTime = reader.BaseYear;
                }
                else
                {
                    // An existing start time keeps its offset within its year but is moved to the
                    // base year. For example, 2010-03-05 08:00 with base year 2015 becomes
                    // 2015-03-05 08:00. A Feb 29 offset moves to Mar 1 when the target year is not
                    // a leap year.
                    DateTime lTemp = reader.ActiveTaskRegion.StartTime;
                    TimeSpan offset = lTemp - new DateTime(lTemp.Year, 1, 1, 0, 0, 0, 0);
                    lTemp = new DateTime(reader.BaseYear.Year, 1, 1, 0, 0, 0, 0);
                    lTemp += offset;
                    reader.ActiveTaskRegion.StartTime = lTemp;
                }
            }
        }
        #endregion
    }
}
