/*
 * Counts consecutive samples sharing one time: AddTime compares with the time saved by the last
 * Next call, so callers run AddTime, read TimeMatches, then Next for each sample.
 */
namespace RallaRia.EIC.ModelsImpl.RCD
{
	public class TimeHistory
	{
	    public long PreviousTime
	    {
	        get { return this.previousTime; }
	    }
	    public int TimeMatches
	    {
	        get { return this.timeMatches; }
	    }
        
		#region Public Methods
		public void AddTime(long time)
		{
			if (this.previousTime == time)
				this.timeMatches++;
			else
				this.timeMatches = 1;

			currentTime = time;
		}

		public void Next()
		{
			this.previousTime = currentTime;
		}
		#endregion

		#region Private member variables
		private long previousTime = -1,  currentTime = -1;
		private int timeMatches = 0;

		#endregion

	}
}
