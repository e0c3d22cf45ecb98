/*
 * Same correction as the fixed 5 Hz filter but with a settable interval: each repeat of a
 * timestamp, counted by the shared TimeHistory, pushes the time forward by one interval.
 */
namespace RallaRia.EIC.ModelsImpl.RCD
{
	public class LogTimeCorrectionFilter : ITimeCorrectionFilter
	{
		#region Constructors
		public LogTimeCorrectionFilter(int logInterval, TimeHistory timeHistory)
		{
			this.logInterval = logInterval;
			this.timeHistory = timeHistory;
		}
		#endregion

        public virtual int LogInterval
		{
			get { return this.logInterval; }
			set { this.logInterval = value; }
		}

        public virtual long FilterTime(long time)
        {
            // With interval 100 and TimeMatches 4, time 5000 becomes 5300; changing LogInterval
            // alters later results and DerivedLogInterval.
            return time + this.logInterval * (this.timeHistory.TimeMatches - 1);
        }

        public TimeHistory TimeHistory
        {
            set { this.timeHistory = value; }
        }
        public virtual string FilterTypeText
        {
            get { return string.Format("LogTimeCorrectionFilter with Log Interval: {0}", this.logInterval); }
        }

        public int DerivedLogInterval
        {
            get { return this.logInterval; }
        }
		#region Private member variables

		private int logInterval;
		private TimeHistory timeHistory;
		#endregion

	}
}
