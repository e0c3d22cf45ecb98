#pragma warning disable 0168  

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <summary>
    /// Stateful interface implements the common methods for all stateful time filters
    /// </summary>
    public interface IStatefulTimeFilter
    {
        /// <summary>
        /// Gets or sets the log interval.
        /// </summary>
        /// <value>The log interval.</value>
        int LogInterval { get; set; }

        /// <summary>
        /// Gets a value indicating whether [log interval specified].
        /// </summary>
        /// <value><c>true</c> if [log interval specified]; otherwise, <c>false</c>.</value>
        bool LogIntervalSpecified { get; }

        /// <summary>
        /// Gets the log interval of the stateful filter in time interval form.
        /// </summary>
        /// <value>The log interval.</value>
        int DerivedLogInterval { get; }

        /// <summary>
        /// Gets a value indicating whether [derived log interval specified].
        /// </summary>
        /// <value><c>true</c> if [derived log interval specified]; otherwise, <c>false</c>.</value>
        bool DerivedLogIntervalSpecified { get; }

        /// <summary>
        /// Sets that the Log Interval isn't specified, revering to the default method of stateful filtering, time intervals
        /// </summary>
        void SetLogIntervalUnspecified();

        /// <summary>
        /// This method takes in an unfiltered time value and returns a filtered time value.
        /// </summary>
        /// <param name="time">An unfiltered time value</param>
        /// <returns>A filtered time value, or 0 if there is no new time interval. </returns>
        long FilterTime(long time);

        /// <summary>
        /// Gets the type of the filter.
        /// </summary>
        /// <value>The type of the filter.</value>
        string FilterType { get; }
    }
}
