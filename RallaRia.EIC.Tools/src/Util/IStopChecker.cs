/*
 * Holds a settable IsStopped predicate and an integer StopCheckInterval for code that checks
 * whether to stop.
 */
using IsTrue = RallaRia.EIC.Tools.Util.Delegates.IsTrue;

namespace RallaRia.EIC.Tools.Util
{
    public interface IStopChecker
    {
        int StopCheckInterval { get; set; }
        IsTrue IsStopped { get; set; }
    }
}
