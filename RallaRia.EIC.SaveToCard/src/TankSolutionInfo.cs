/*
 * Holds one tank's solution rate, its rate and target units, and the tags of the tank and its
 * carrier, as a plain mutable record.
 */
namespace RallaRia.EIC.SaveToCard
{
    public sealed class TankSolutionInfo
    {
        private int _tankTagId;
        private double _solutionRate;
        private RallaRia.EIC.Models.GSx.Enums.RateUnit _solutionUnit;
        private RallaRia.EIC.Models.GSx.Enums.TargetUnit _solutionTargetUnit;
        private int _carrierTagId;

        /// <summary>
        /// Leaves both tags and the rate at zero and each unit at its enum's zero value, for
        /// callers that fill the properties one by one.
        /// </summary>
        public TankSolutionInfo()
        {
        }

        /// <summary>
        /// Stores every argument as given with no range checks, so a negative or NaN rate passes
        /// through; the two tag ids are both ints, so swapping them still compiles.
        /// </summary>
        public TankSolutionInfo(int tankTagId, double solutionRate, RallaRia.EIC.Models.GSx.Enums.RateUnit solutionUnit, RallaRia.EIC.Models.GSx.Enums.TargetUnit solutionTargetUnit, int carrierTagId)
        {
            _tankTagId = tankTagId;
            _solutionRate = solutionRate;
            _solutionUnit = solutionUnit;
            _solutionTargetUnit = solutionTargetUnit;
            _carrierTagId = carrierTagId;
        }

        public int TankTagId
        {
            get { return _tankTagId; }
            set { _tankTagId = value; }
        }

        public double SolutionRate
        {
            get { return _solutionRate; }
            set { _solutionRate = value; }
        }

        public RallaRia.EIC.Models.GSx.Enums.RateUnit SolutionUnit
        {
            get { return _solutionUnit; }
            set { _solutionUnit = value; }
        }

        public RallaRia.EIC.Models.GSx.Enums.TargetUnit SolutionTargetUnit
        {
            get { return _solutionTargetUnit; }
            set { _solutionTargetUnit = value; }
        }

        public int CarrierTagId
        {
            get { return _carrierTagId; }
            set { _carrierTagId = value; }
        }
    }
}
