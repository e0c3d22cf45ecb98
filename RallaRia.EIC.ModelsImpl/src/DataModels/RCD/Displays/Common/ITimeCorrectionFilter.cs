/*
 * Declares a long-to-long time filter that is given a TimeHistory and exposes type text and a
 * derived interval.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public interface ITimeCorrectionFilter
    {
        long FilterTime(long time);
        TimeHistory TimeHistory { set; }
        string FilterTypeText { get; }
        int DerivedLogInterval { get; }
    }
}
