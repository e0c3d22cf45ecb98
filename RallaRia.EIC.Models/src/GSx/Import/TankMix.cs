/*
 * Models a tank mix as a product with an overall solution rate and a set of component products,
 * each with its own rate. Both kinds of rate are VariableNumbers limited to the liquid or mass
 * solution-rate representation: constructors pick the mass one when the source unit type is
 * "utMassPerArea" and the liquid one otherwise, and the setters reject any other representation.
 * Components are keyed by their product name ID and linked back to the mix through SetParent.
 * Cloning rebuilds each rate from its domain ID, source unit and source value, then clones every
 * component into the copy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Import
{
   public class TankMix : Product
   {
      private VariableNumber _solutionRate;
      /// <summary>
      /// Keyed by ComponentProductNameID, so at most one component per name ID is kept.
      /// </summary>
      private Dictionary<int, TankMixComponent> _componentList = new Dictionary<int, TankMixComponent>(16);

      public TankMix(int productId) : base(productId) { }

      public TankMix(int productID, UnitOfMeasure sourceUnit, double baseRate, UnitOfMeasure targetUnit) : base(productID)
      {
         BaseNumber number = new BaseNumber(baseRate, sourceUnit);
         // The target unit is applied only when its unit type matches the source unit's type,
         // compared without regard to case; otherwise the number keeps only its source unit.
         // Example: a mass-per-area source with a target of a different unit type ends up with no
         // target.
         if (string.Compare(number.SourceUnitOfMeasure.UnitType.DomainID, targetUnit.UnitType.DomainID, true, CultureInfo.InvariantCulture) == 0)
         {
            number.TargetUnitOfMeasure = targetUnit;
         }
         
         // Any unit type other than "utMassPerArea" selects the liquid representation.
         string spatialValueName = string.Compare(sourceUnit.UnitType.DomainID, "utMassPerArea", true, CultureInfo.InvariantCulture) == 0 ? 
                                   "vrSolutionRateMass" : "vrSolutionRateLiquid";
         
         SolutionRate = new VariableNumber(RepresentationManager.Instance.Representations[spatialValueName] as VariableRepresentation, number);
         // Only this constructor sets the category; the short constructor leaves it for the
         // caller.
         ProductCategory = ProductCategory.TankMix;
      }

    public List<TankMixComponent> TankMixComponent
      {
         // Builds a new list on each read, so adding to or removing from it does not change the
         // mix; its order follows the dictionary's.
         get { return new List<TankMixComponent>(_componentList.Values); }
      }

      public VariableNumber SolutionRate
      {
         get { return _solutionRate;}
         set 
         {
            if(value == null)
            {
               throw new ArgumentNullException(Models.SolutionRate);
            }
            // Checked against the representation's domain ID, ignoring case; a null value has
            // already thrown above.
            if (string.Compare(value.Representation.DomainID, "vrSolutionRateLiquid", true, CultureInfo.InvariantCulture) != 0 &&
                string.Compare(value.Representation.DomainID, "vrSolutionRateMass", true, CultureInfo.InvariantCulture) != 0)
            {
               throw new ArgumentException(Models.UnexpectedSolutionRateRepresentation);
            }
            _solutionRate = value;
         }
      }

      public void AddComponent(TankMixComponent component)
      {
         if(component == null)
         {
            throw new ArgumentNullException(Models.Component);
         }
         // A component whose name ID is already present replaces the stored one rather than adding
         // a second entry.
         _componentList[component.ComponentProductNameID] = component;
         component.SetParent(this);
      }

      public void RemoveComponent(TankMixComponent component)
      {
         if(component == null)
         {
            throw new ArgumentNullException(Models.Component);
         }
         // Removal goes by name ID, so whatever component is stored under that ID is removed, and
         // the argument's parent is cleared even if it was never in the mix.
         component.SetParent(null);
         if(_componentList.ContainsKey(component.ComponentProductNameID))
         {
            _componentList.Remove(component.ComponentProductNameID);
         }
      }

      public override Product Clone()
      {
         // The short constructor is used, so category and type are copied only when specified, and
         // the solution rate only when one is present.
         TankMix tankMix = new TankMix(ProductId);

         if (ProductCategorySpecified)
         {
            tankMix.ProductCategory = ProductCategory;
         }
         if (ProductTypeSpecified)
         {
            tankMix.ProductType = ProductType;
         }
         if (SolutionRate != null)
         {
            // A new number is built from the domain ID, source unit and source value, so the copy
            // does not share the rate object; the target preference is then re-applied if one was
            // set.
            tankMix.SolutionRate = new VariableNumber(SolutionRate.Representation.DomainID,
                                                      SolutionRate.SourceUnitOfMeasure,
                                                      SolutionRate.SourceValue);
            if (SolutionRate.TargetUnitOfMeasurePreference != null)
            {
               tankMix.SolutionRate.SetTarget(SolutionRate.TargetUnitOfMeasurePreference);
            }       
         }
         foreach(TankMixComponent component in TankMixComponent)
         {
            // Components are cloned rather than shared, and AddComponent makes the copy their
            // parent.
            tankMix.AddComponent(component.Clone());
         }
         return tankMix; 
      }
   }

   public class TankMixComponent : HeirarchicalEntity
   {
      private VariableNumber _componentRate;
      private int _componentProductID;
      private ProductCategory _componentCategoryID;
      private int _componentProductTypeID;
      private int _componentProductNameID; 
      
      /// <summary>
      /// Used only by Clone, which fills the fields afterwards; ComponentRate stays null here until
      /// it is set.
      /// </summary>
      private TankMixComponent() { }

      public TankMixComponent(int componentID, UnitOfMeasure baseRateUnits, double baseRate, UnitOfMeasure targetUnits,ProductCategory categoryID, int productTypeID, int productNameID)
      {
         ComponentProductID = componentID;
         ComponentCategoryID = categoryID;
         ComponentProductTypeID = productTypeID;
         ComponentProductNameID = productNameID;

         BaseNumber number = new BaseNumber(baseRate, baseRateUnits);
         if (string.Compare(number.SourceUnitOfMeasure.UnitType.DomainID, targetUnits.UnitType.DomainID, true, CultureInfo.InvariantCulture) == 0)
         {
            number.TargetUnitOfMeasure = targetUnits;
         }
         
         string spatialValueName = string.Compare(baseRateUnits.UnitType.DomainID, "utMassPerArea", true, CultureInfo.InvariantCulture) == 0 
                                   ? "vrSolutionRateMass"
                                   : "vrSolutionRateLiquid";
         // Goes through the ComponentRate setter, which checks the representation chosen just
         // above.
         ComponentRate = new VariableNumber(RepresentationManager.Instance.Representations[spatialValueName] as VariableRepresentation, number);
      }

      public VariableNumber ComponentRate
      {
         get { return _componentRate;}
         set
         {
            if(value == null)
            {
               throw new ArgumentNullException(Models.ComponentRate);
            }
            if (string.Compare(value.Representation.DomainID, "vrSolutionRateLiquid", true, CultureInfo.InvariantCulture) != 0 &&
                string.Compare(value.Representation.DomainID, "vrSolutionRateMass", true, CultureInfo.InvariantCulture) != 0)
            {
               throw new ArgumentException(Models.UnexpectedComponentRateRepresentation);
            }
            _componentRate = value;
         }
      }

      public int ComponentProductID
      {
         get { return _componentProductID;}
         set { _componentProductID = value; }
      }

    public ProductCategory ComponentCategoryID
      {
         get { return _componentCategoryID;}
         set { _componentCategoryID = value; }
      }

      public int ComponentProductTypeID
      {
         get { return _componentProductTypeID;}
         set { _componentProductTypeID = value; }
      }

      public int ComponentProductNameID
      {
         get { return _componentProductNameID;}
         set { _componentProductNameID = value; }
      }

     public TankMixComponent Clone()
     {
        TankMixComponent component = new TankMixComponent();
        component.ComponentCategoryID = ComponentCategoryID;
        component.ComponentProductID = ComponentProductID;
        component.ComponentProductNameID = ComponentProductNameID;
        component.ComponentProductTypeID = ComponentProductTypeID;
        // A source without a rate yields a copy without a rate.
        if(ComponentRate != null)
        {
           component.ComponentRate = new VariableNumber(ComponentRate.Representation.DomainID, ComponentRate.SourceUnitOfMeasure,
                                                        ComponentRate.SourceValue);
           if(ComponentRate.TargetUnitOfMeasurePreference != null)
           {
              component.ComponentRate.SetTarget(ComponentRate.TargetUnitOfMeasurePreference);
           }
        }
        return component;
     }
   }
}
