/*
 * Describes a tank-mix product: a solution rate plus components stored by their
 * ComponentProductNameID. The full constructor builds the rate from a number and units. It applies
 * the target unit only when it shares the source unit's domain, and picks the mass or liquid
 * representation from the source unit's domain. The SolutionRate setter accepts only those two
 * representations. Clone rebuilds the rate and clones every component.
 */
namespace RallaRia.EquipmentInterface.GSxImportModel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using RallaRia.EquipmentInterface.GSxProviderCommon;
    using RallaRia.Exceptions;

    public class TankMix : Product
    {
        private VariableNumber _solutionRate;
        /// <summary>
        /// Keyed by ComponentProductNameID, so adding a second component with the same key replaces
        /// the first one.
        /// </summary>
        private Dictionary<int, TankMixComponent> _componentList = new Dictionary<int, TankMixComponent>(16);

        #region TankMix_Constructors
        public TankMix(int productId) : base(productId)
        {
        }

        /// <summary>
        /// For example, with a source unit in "utMassPerArea" and a target unit in another domain,
        /// the rate uses "vrSolutionRateMass" and keeps no target unit. Any other source domain
        /// gets "vrSolutionRateLiquid". This constructor also sets the TankMix category, which the
        /// single-argument one leaves alone.
        /// </summary>
        public TankMix(int productID, UnitOfMeasure sourceUnit, double baseRate, UnitOfMeasure targetUnit) : base(productID)
        {
            BaseNumber bn = new BaseNumber(baseRate, sourceUnit);
            if (String.Compare(bn.SourceUnitOfMeasure.UnitType.DomainID, targetUnit.UnitType.DomainID, true, CultureInfo.InvariantCulture) == 0)
            {
                bn.TargetUnitOfMeasure = targetUnit;
            }
            string representationName = (String.Compare(sourceUnit.UnitType.DomainID, "utMassPerArea", true, CultureInfo.InvariantCulture) == 0) ? "vrSolutionRateMass" : "vrSolutionRateLiquid";
            SolutionRate = new VariableNumber(RepresentationManager.Instance.Representations[representationName] as VariableRepresentation, bn);
            ProductCategory = GSxProviderCommon.ProductCategory.TankMix;
        }

        #endregion

        #region TankMix_Public_Methods
        /// <summary>
        /// Each read returns a new list copied from the dictionary, so adding to or removing from
        /// it leaves the mix unchanged.
        /// </summary>
        public List<TankMixComponent> TankMixComponent
        {
            get
            {
                return new List<TankMixComponent>(this._componentList.Values);
            }
        }

        public VariableNumber SolutionRate
        {
            get
            { 
                return _solutionRate;
            }
            set
            { 
                // Null is rejected, as is any representation other than the liquid or mass
                // solution rate, compared ignoring case.
                if(value == null)
                    ExceptionManager.Throw(new ArgumentNullException(Strings.SolutionRate));

                if (String.Compare(value.Representation.DomainID,"vrSolutionRateLiquid",true,CultureInfo.InvariantCulture) != 0 &&
                    String.Compare(value.Representation.DomainID,"vrSolutionRateMass",true,CultureInfo.InvariantCulture) != 0)
                    ExceptionManager.Throw(new ArgumentException(Strings.UnexpectedSolutionRateRepresentation));
                
                _solutionRate = value; 
            }
        }

        public void AddComponent(TankMixComponent component)
        {
            if (component == null)
                ExceptionManager.Throw(new ArgumentNullException(Strings.Component));

            _componentList[component.ComponentProductNameID] = component;
            component.SetParent(this);
        }

        public void RemoveComponent(TankMixComponent component)
        {
            if (component == null)
                ExceptionManager.Throw(new ArgumentNullException(Strings.Component));

            // The parent is cleared even when no entry has this key. The removal goes by key, so
            // it removes whichever component currently holds that ComponentProductNameID.
            component.SetParent(null);
            if (_componentList.ContainsKey(component.ComponentProductNameID))
                _componentList.Remove(component.ComponentProductNameID);
        }

        /// <summary>
        /// ProductCategory and ProductType are copied only when specified, because the
        /// single-argument constructor sets neither.
        /// </summary>
        public override Product Clone()
        {
            TankMix tankMix = new TankMix(ProductId);
            if (ProductCategorySpecified)
                tankMix.ProductCategory = ProductCategory;
            if (ProductTypeSpecified)
                tankMix.ProductType = ProductType;
            if (SolutionRate != null)
            {
                // The rate is rebuilt from its representation ID, source unit and source value,
                // and any target unit preference is applied afterwards.
                tankMix.SolutionRate = new VariableNumber(SolutionRate.Representation.DomainID, SolutionRate.SourceUnitOfMeasure, SolutionRate.SourceValue);
                if (SolutionRate.TargetUnitOfMeasurePreference != null)
                    tankMix.SolutionRate.SetTarget(SolutionRate.TargetUnitOfMeasurePreference);
            }

            foreach (TankMixComponent tmc in this.TankMixComponent)
            {
                // Each component is cloned and then added, so AddComponent makes the new mix the
                // clone's parent.
                tankMix.AddComponent(tmc.Clone());
            }
            return tankMix;
        }

        #endregion

    }
}
