/*
 * Merges an incoming numeric sample into its neighbouring samples by adding its value to them.
 * With a second neighbour, the value is split between both by time distance; otherwise it is added
 * whole to the first.
 */
using RallaRia.UnitSystem;
using RallaRia.Utilities;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
    public class UomNumberSumMergeFilter : IDataMergeFilter
    {
        DataValue dv;
        MultiVariableTimeShifter ts;

        public UomNumberSumMergeFilter() { }
        public DataValue DataValue { get { return dv; } set { dv = value; } }
        public MultiVariableTimeShifter TimeShifter { get { return ts; } set { ts = value; } }

        public bool Filter(Dynamics.DataValueInstance dviIncoming, Dynamics.DataValueInstance dvi1, Dynamics.DataValueInstance dvi2)
        {
            INumber n1 = dvi1.Value as INumber, n2 = dviIncoming.Value as INumber;
            bool ret = false;
            if (dvi2 != null)
            {
                double targetFactor = 0.5;
                INumber n3 = dvi2.Value as INumber;
                // The share going to dvi2 grows linearly with the incoming time's position between
                // the two: times 10 and 20 with incoming 12 give 0.2 to dvi2 and 0.8 to dvi1.
                // Equal times keep the even 0.5 split.
                if (dvi1.Time != dvi2.Time)
                    targetFactor = (double)(dviIncoming.Time - dvi1.Time) / (double)(dvi2.Time - dvi1.Time);

                // Each neighbour is added to in its own source unit, and the incoming value is set
                // to that unit before its TargetValue is read.
                n3.TargetUnitOfMeasure = n3.SourceUnitOfMeasure;
                n2.TargetUnitOfMeasure = n3.TargetUnitOfMeasure;
                n3.AddInPlace(n2.TargetValue * targetFactor);

                n1.TargetUnitOfMeasure = n1.SourceUnitOfMeasure;
                n2.TargetUnitOfMeasure = n1.TargetUnitOfMeasure;
                n1.AddInPlace(n2.TargetValue * (1 - targetFactor));

                ret = true;
            }
            else if (n1 != null && n2 != null)
            {
                n1.AddInPlace(n2);
                ret = true;
            }

            return ret;
        }
    }
}
