using System;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    /// <summary>
    /// An abstract class specifying needed functionality for dry and liquid solution rates.
    /// </summary>
    public abstract class SolutionRate
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so Rate and TargetUnit on such an
        /// instance would dereference null.
        /// </summary>
        private VariableNumber _value;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SolutionRate()
        {
        }

        /// <summary>
        /// Constructor, taking a <see cref="VariableNumber"/> representing a <see cref="SolutionRateLiquid"/> or <see cref="SolutionRateDry"/>.
        /// </summary>
        /// <param name="value">A <see cref="VariableNumber"/> representing a <see cref="SolutionRateLiquid"/> or <see cref="SolutionRateDry"/>.</param>
        public SolutionRate(VariableNumber value)
        {
            // Requires a domain starting with "vrSolutionRate"; this prefix test is
            // case-sensitive, unlike the other domain checks, and a wrong domain raises
            // ArgumentNullException.
            if (value == null || value.Representation.DomainID.StartsWith("vrSolutionRate") == false)
            {
                ExceptionManager.Throw(new System.ArgumentNullException(Strings.SolutionRate));
            }

            _value = value;
        }

        /// <summary>
        /// Gets and sets the application rate value of this <see cref="SolutionRate"/>.
        /// </summary>
        public virtual VariableNumber Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Subclasses override this setter and call it through base.Value, so this prefix
                // check still applies after their unit-type check.
                if (value == null || value.Representation.DomainID.StartsWith("vrSolutionRate") == false)
                {
                    ExceptionManager.Throw(new System.ArgumentNullException(Strings.SolutionRate));
                }

                _value = value;
            }
        }

        /// <summary>
        /// Gets the value of this <see cref="SolutionRate"/>, converted to the rate units GSX expects (<see cref="RateUnit"/>).
        /// </summary>
        public abstract double Rate
        {
            get;
        }

        /// <summary>
        /// Gets the <see cref="RallaRia.EquipmentInterface.GSxProviderCommon.RateUnit"/>.
        /// </summary>
        public abstract RateUnit RateUnit
        {
            get;
        }

        /// <summary>
        /// Gets the <see cref="RallaRia.EquipmentInterface.GSxProviderCommon.TargetUnit"/> that corresponds to the <see cref="Value"/> via best representation matching.
        /// </summary>
        public abstract TargetUnit TargetUnit
        {
            get;
        }
    }
}
