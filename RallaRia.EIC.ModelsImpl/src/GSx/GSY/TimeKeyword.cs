using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{   
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "Time", "time"
    /// </summary>
    [KeywordAttribute("Time")]
    [KeywordAttribute("time")]
    public class TimeKeyword : KeywordIntValue 
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
		public TimeKeyword() : base()
		{            
			// The canonical spelling is stored even when the lowercase key matched.
			KeywordName = "Time";
		}
		
        #endregion

        #region Public Methods
        /// <summary>
        /// Store the value into a associated class and property.
        /// </summary>
        /// <param name="reader">
        /// The readr is the instance that has the methods that can be invoked
        /// </param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                Exceptions.ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // FileAbsoluteTime is kept in milliseconds while Value is in seconds.
            long elaspedTimeSinceStart = reader.FileAbsoluteTime;

            // Value is seconds after BaseYear; 3600 gives BaseYear plus one hour.
            System.TimeSpan newElapesdTime = new TimeSpan(0, 0, 0, Value, 0);
            System.DateTime newDateTime = reader.BaseYear + newElapesdTime;

            // Only times in the first ASCII block set the region start; later times leave it
            // alone.
            if (reader.InFirstAsciiBlock)
            {
                reader.ActiveTaskRegion.StartTime = newDateTime;
            }

            // The file time only moves forward: 120 seconds becomes 120000 ms and is kept only if
            // that is not before the current time.
            if (elaspedTimeSinceStart <= Value * 1000L)
            {
                // A negative Value is never stored, even when it would pass the check above.
                if (Value >= 0) // Don't change the file time in the scenario where the new time is less then 0. 
                {
                    reader.FileAbsoluteTime = Value * 1000L;
                }
            }
        }
        #endregion
    }
}
