	using System;
	using RallaRia.Exceptions;
	using RallaRia.EIC.Models.GSx.FileParser;

	namespace RallaRia.EIC.ModelsImpl.GSx.GSD
	{   /// ----------------------------------------------------------------------------- 
		///<summary> TimeKeyword</summary> 	
		/// ----------------------------------------------------------------------------- 
		[Keyword("time")]
		[Keyword("Time")]
	public class TimeKeyword : KeywordIntValue
	{ 
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		///   Constructor: TimeKeyword
		/// </summary>
		/// ------------------------------------------------------------------------------ 
		public TimeKeyword() : base()
		{
			 KeywordName = "Time";
		}   //End of the constructor: TimeKeyword

		/// <summary>
		/// Store: This function store the values processed by the 
		///        keyword.
		/// </summary>
		/// <param name="reader">The GSDReader object</param>
		/// <returns>None</returns>
		public override void Store(GSDReader reader) 
		{	if (reader == null)
			{
                ExceptionManager.Throw(new ArgumentNullException("reader"));
			}
            // The file time is kept in milliseconds, while the keyword gives seconds from the base
            // year. For example, a value of 90 becomes 90000.
            long TimeBeforeKeyword = reader.FileAbsoluteTime;
            TimeSpan ts = new TimeSpan(0, 0, 0, Value, 0);
			DateTime d = reader.BaseYear + ts;
            // Only the first ASCII block sets the start time of the task region; later Time lines
            // change only the file time.
            if (reader.InFirstAsciiBlock)
            {
				// Assign the time calculated in the first ascii block to the Active Task Region.
				reader.ActiveTaskRegion.StartTime = d;
            }
			// The file time only moves forward; a time earlier than the current one leaves it
			// unchanged.
			if (TimeBeforeKeyword > Value * 1000L) // Earlier than the current file time, keep the current file time
			{
				return;
			}
			// A negative value is not stored. If the current time is 0 or more, the check above
			// has already returned for it.
			if (Value < 0)  // Bad time absolute
			{
				return;
			}
            reader.FileAbsoluteTime = Value * 1000L;
   		}	//End of the method Store
	}//End of the keyword: TimeKeyword
}
