namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <summary>
    /// Time Correction filter interface implements the common methods for all time correction filters
    /// </summary>
    public interface ITimeCorrectionFilter
    {
        /// <summary>
        /// This method takes in an unfiltered time value and returns a filtered time value.
        /// </summary>
        /// <param name="time">An unfiltered time value</param>
        /// <returns>A filtered time value, or 0 if there is no new time interval. </returns>
        long FilterTime(long time);

        /// <summary>
        /// Sets time history
        /// </summary>
        TimeHistory TimeHistory { set; }

        /// <summary>
        /// Gets the filter type name.
        /// </summary>
        /// <value>The type of the filter as text.</value>
        string FilterTypeText { get; }

        /// <summary>
        /// Gets the log interval of the stateful filter in time interval form.
        /// </summary>
        /// <value>The log interval.</value>
        int DerivedLogInterval { get; }
    }
}
