/*
 * Abstract base for application rates that wraps a VariableNumber whose Representation.DomainID
 * starts with vrSolutionRate. Derived classes supply the numeric rate, the rate unit and the
 * target unit.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EquipmentInterface.GSxProviderCommon;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    abstract public class ProductRate
    {
        private VariableNumber _value;

        public ProductRate(){ }

        /// <summary>
        /// The null test comes first, so the || stops before Representation is read on null. This
        /// constructor writes the field directly, not through the virtual Value setter, so derived
        /// constructors assign Value again to run their own checks.
        /// </summary>
        public ProductRate(VariableNumber value)
        {
            if (value == null || !value.Representation.DomainID.StartsWith("vrSolutionRate"))
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.ProductRate));
            }
            _value = value;               
        }
        
        public abstract double Rate { get; }
        public abstract RateUnit RateUnit { get; }
        public abstract TargetUnit TargetUnit { get; }

        public virtual VariableNumber Value 
        {
            get
            {
                return _value;
            }
            set
            {
                if (value == null || !value.Representation.DomainID.StartsWith("vrSolutionRate"))
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.ProductRate));
                }
                _value = value; 
            }
        }
    }
}
