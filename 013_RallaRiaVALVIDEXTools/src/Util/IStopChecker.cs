using IsTrue = RallaRia.VALVIDEX.Tools.Util.Delegates.IsTrue;

namespace RallaRia.VALVIDEX.Tools.Util
{
    public interface IStopChecker
    {
        /// <summary>
        /// How often IsStopped is polled; the interval's unit is not fixed here.
        /// </summary>
        int StopCheckInterval { get; set; }
        IsTrue IsStopped { get; set; }
    }
}
