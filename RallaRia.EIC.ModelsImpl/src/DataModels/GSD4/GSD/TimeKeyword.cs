using System;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>Time</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("time"), RallaRia.EIC.Models.GSx.FileParser.Keyword("Time")]
    public class TimeKeyword : KeywordIntValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeKeyword"/> class.
        /// </summary>
        public TimeKeyword()
        {
            KeywordName = "Time";
        }

        #region IGSDKeyword Members
        /// <summary>
        /// Stores the parsed keyword information for the specified GSD <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="GSDReader"/> for which this keyword is being parsed.</param>
        /// <exception cref="ArgumentNullException">The argument is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (null == reader)
            {
                throw new ArgumentNullException("reader");
            }

            long currentFileAbsoluteTime = reader.FileAbsoluteTime;
            // Value is in seconds and is added to BaseYear. For example, 86400 gives BaseYear plus
            // one day.
            TimeSpan time = new TimeSpan(0, 0, 0, Value);
            DateTime dt = reader.BaseYear + time;
            // Only a Time line in the first ASCII block sets the region start time; later Time
            // lines only advance FileAbsoluteTime.
            if (reader.InFirstAsciiBlock)
            {
                reader.ActiveTaskRegion.StartTime = dt;
            }

            // Only persist time when it is greater than the current currentFileAbsoluteTime
            // and greater than or equal to 0
            if (currentFileAbsoluteTime <= Value * 1000L)
            {
                if (Value < 0)
                {
                    return;
                }

                // Need the file's absolute time(in ms) to be able to compute the points' timestamp
                reader.FileAbsoluteTime = Value * 1000L;
            }
        }
        #endregion
    }
}
