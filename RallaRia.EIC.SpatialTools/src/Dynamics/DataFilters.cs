using RallaRia.UnitSystem;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
    /// <summary>
    /// A filter that works on one data value of a time-shifter.
    /// </summary>
    public interface IDataFilter
    {
        DataValue DataValue { get; set; }
        MultiVariableTimeShifter TimeShifter { get; set; }
    }

    /// <summary>
    /// Runs once for every row the time-shifter releases; false holds the row back.
    /// </summary>
    public interface IDataExitFilter : IDataFilter
    {
        bool Filter();
        bool IsDependantOn(IDataFilter dataFilter);
        void Complete();
    }

    /// <summary>
    /// Runs before the time-shifter looks for a row to release.
    /// </summary>
    public interface IDataEnterFilter : IDataFilter
    {
        bool Filter();
        bool IsDependantOn(IDataFilter dataFilter);
        void Complete();
    }

    /// <summary>
    /// Decides whether an incoming value is merged into its neighbours (true) rather than queued.
    /// </summary>
    public interface IDataMergeFilter : IDataFilter
    {
        bool Filter(DataValueInstance dviIncoming, DataValueInstance dvi1, DataValueInstance dvi2);
    }

    /// <summary>
    /// A filter that holds back bad harvest and hands it out again over good points.
    /// </summary>
    public interface IHarvestDataFilter : IDataExitFilter
    {
        INumber LogInterval { get; set; }
        INumber MaxHarvestPerArea { get; set; }

        /// <summary>Returns the harvest still held back and empties the accumulator.</summary>
        INumber ClearAccumulator();
    }

    public delegate bool CheckStatus(DataValueInstance dvi);
}
