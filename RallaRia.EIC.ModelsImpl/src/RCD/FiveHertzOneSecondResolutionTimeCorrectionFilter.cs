/*
 * Shifts repeated timestamps forward by a fixed 200 per repeat, reading the repeat count from a
 * shared TimeHistory that the caller must update with AddTime first.
 */
namespace RallaRia.EIC.ModelsImpl.RCD
{
	public class FiveHertzOneSecondResolutionTimeCorrectionFilter : ITimeCorrectionFilter
	{
		#region Constructors
		public FiveHertzOneSecondResolutionTimeCorrectionFilter(TimeHistory timeHistory)
		{
			this.timeHistory = timeHistory;
		}
		#endregion

        public long FilterTime(long time)
        {
            // TimeMatches 1 leaves time unchanged; 3 gives time + 400.
            return time + 200 * (this.timeHistory.TimeMatches - 1);
        }

        public TimeHistory TimeHistory
        {
            set { this.timeHistory = value; }
        }
        public string FilterTypeText
        {
            get { return "5 Hz with 1 sec resolution"; }
        }

        public int DerivedLogInterval
        {
            get { return 200; }
        }
		#region Private member variables
		private TimeHistory timeHistory;
		#endregion

	}
}
