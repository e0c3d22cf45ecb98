/*
 * Declares a time filter with a settable log interval and its specified flag, a derived interval,
 * a filter type and FilterTime.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public interface IStatefulTimeFilter
    {
        int LogInterval { get; set; }
        bool LogIntervalSpecified { get; }
        int DerivedLogInterval { get; }
        bool DerivedLogIntervalSpecified { get; }
        void SetLogIntervalUnspecified();
        long FilterTime(long time);
        string FilterType { get; }
    }
}
