/*
 * Describes one component of a tank mix: product, category, type and name IDs plus an application
 * rate. The rate must use the liquid or mass solution-rate representation. The public constructor
 * builds that rate the same way TankMix builds its solution rate. The name ID serves as the
 * component's key inside a TankMix. Clone copies the IDs and rebuilds the rate, and it leaves the
 * parent unset.
 */
namespace RallaRia.EquipmentInterface.GSxImportModel
{
    using System;
    using System.Globalization;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using Exceptions;
    using GSxProviderCommon;

    public class TankMixComponent : HeirarchicalEntity
    {
        private VariableNumber _componentRate;
        private int _componentProductID;
        private ProductCategory _componentCategoryID;

        private int _componentProductTypeID;
        private int _componentProductNameID;   
        
        #region TankMixComponent_Constructors

        /// <summary>
        /// Only Clone uses this constructor; it leaves ComponentRate null until Clone assigns one.
        /// </summary>
        private TankMixComponent()
        {
        }

        public TankMixComponent(int componentID, UnitOfMeasure baseRateUnits, double baseRate, UnitOfMeasure targetUnits, ProductCategory categoryID, int productTypeID, int productNameID)
        {
            ComponentProductID = componentID;
            ComponentCategoryID = categoryID;
            ComponentProductTypeID = productTypeID;
            ComponentProductNameID = productNameID;

            BaseNumber bn = new BaseNumber(baseRate, baseRateUnits);
            // The target unit is attached only when its unit type shares the source's domain ID;
            // otherwise the rate has no target unit.
            if (String.Compare(bn.SourceUnitOfMeasure.UnitType.DomainID, targetUnits.UnitType.DomainID, true, CultureInfo.InvariantCulture) == 0)
            {
                bn.TargetUnitOfMeasure = targetUnits;
            }
            // Only the "utMassPerArea" domain selects the mass representation; every other domain
            // falls to liquid.
            string representationName = (String.Compare(baseRateUnits.UnitType.DomainID, "utMassPerArea", true, CultureInfo.InvariantCulture) == 0) ? "vrSolutionRateMass" : "vrSolutionRateLiquid";
            ComponentRate = new VariableNumber(RepresentationManager.Instance.Representations[representationName] as VariableRepresentation, bn);
        }

        #endregion

        #region TankMixComponent_Public_Methods
        
        public VariableNumber ComponentRate
        { 
            get
            { 
                return _componentRate;
            }
            set
            { 
                // Null is rejected, as is any representation other than the two solution rates,
                // compared ignoring case.
                if(value == null)
                    ExceptionManager.Throw(new ArgumentNullException(Strings.ComponentRate));

                if (String.Compare(value.Representation.DomainID, "vrSolutionRateLiquid", true, CultureInfo.InvariantCulture) != 0 && 
                    String.Compare(value.Representation.DomainID,"vrSolutionRateMass",true,CultureInfo.InvariantCulture) != 0)
                    ExceptionManager.Throw(new ArgumentException(Strings.UnexpectedComponentRateRepresentation));

                _componentRate = value; 
            }
        }

        public int ComponentProductID
        {
            get { return _componentProductID; }
            set { _componentProductID = value; }
        }

        public ProductCategory ComponentCategoryID
        {
            get { return _componentCategoryID; }
            set { _componentCategoryID = value; }
        }

        public int ComponentProductTypeID
        {
            get { return _componentProductTypeID; }
            set { _componentProductTypeID = value; }
        }

        /// <summary>
        /// TankMix stores components under this value. Changing it after the component has been
        /// added leaves the entry under the old key, and RemoveComponent then looks under the new
        /// one.
        /// </summary>
        public int ComponentProductNameID
        {
            get { return _componentProductNameID; }
            set { _componentProductNameID = value; }
        }

        /// <summary>
        /// The clone has no parent; TankMix.Clone sets it through AddComponent. The rate is rebuilt
        /// from its representation ID, source unit and value, and any target unit preference is
        /// reapplied.
        /// </summary>
        public TankMixComponent Clone()
        {
            TankMixComponent clone = new TankMixComponent();
            clone.ComponentCategoryID = ComponentCategoryID;
            clone.ComponentProductID = ComponentProductID;
            clone.ComponentProductNameID = ComponentProductNameID;
            clone.ComponentProductTypeID = ComponentProductTypeID;

            if (ComponentRate != null)
            {
                clone.ComponentRate = new VariableNumber(ComponentRate.Representation.DomainID, ComponentRate.SourceUnitOfMeasure, ComponentRate.SourceValue);
                if (ComponentRate.TargetUnitOfMeasurePreference != null)
                    clone.ComponentRate.SetTarget(ComponentRate.TargetUnitOfMeasurePreference);
            }
            return clone;
        }
        #endregion

    }
}
