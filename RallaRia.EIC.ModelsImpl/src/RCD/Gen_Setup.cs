using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [Serializable()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
  [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
  public abstract class ProductType : CropInputComponentType, RallaRia.EIC.Models.RCD.Setup.IProduct, ITargetStreamProcessor
  {
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ProductTypeMaterialClassification materialClassification;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool materialClassificationSpecified;
    
    private RallaRia.EIC.Models.RCD.Setup.IProductType _prodType;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string epaRegistrationNumber;
		
    
    protected ProductType()
      : base()
    {
    }
 
    protected ProductType( Guid id, Guid hostID, RallaRia.EIC.Models.RCD.Setup.IProductType prodType, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures )
      : base( id, hostID, licensedFeatures )
    {
      _prodType = prodType;
      this.MaterialClassification = RallaRia.EIC.Models.RCD.Enums.MaterialClassification.SolutionOrSuspension;
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Material Classification")] 
    public RallaRia.EIC.Models.RCD.Enums.MaterialClassification MaterialClassification
    {
      get
      {
        if (this.materialClassificationSpecified == true)
        {
          switch (this.materialClassification)
          {
            case ProductTypeMaterialClassification.Dry:
              return MaterialClassification.Dry;
            case ProductTypeMaterialClassification.Gas:
              return MaterialClassification.Gas;
            case ProductTypeMaterialClassification.Liquid:
              return MaterialClassification.Liquid ;
            default:
              break;
          }
        }
        return MaterialClassification.SolutionOrSuspension;
      }
      set
      {
        this.materialClassificationSpecified = true;
        switch(value)
        {
          case RallaRia.EIC.Models.RCD.Enums.MaterialClassification.SolutionOrSuspension:
            this.materialClassificationSpecified = false;
            break;
          case RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Liquid:
            this.materialClassification = ProductTypeMaterialClassification.Liquid;
            break;
          case RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Gas:
            this.materialClassification = ProductTypeMaterialClassification.Gas;
            break;
          case RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Dry:
            this.materialClassification = ProductTypeMaterialClassification.Dry;
            break;
          default:
            break;
        }
        this.SignalChange();
      }
    }
 
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("EPA Registration Number")] 
    public string EPARegistrationNumber
    {
      get
      {
        if (this.epaRegistrationNumber == null)
        {
          return string.Empty;
        }
        return this.epaRegistrationNumber;
      }
      set
      {
        ModelUtil.VerifyNotNull(value, "EPARegistrationNumber");
        this.epaRegistrationNumber = (value != string.Empty ? value : null);
        this.SignalChange();        
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public IProductType ProdType
    {
      get
      {
        return _prodType;
      }
      set
      {
        _prodType = value;
      }
    }
    
    /// <summary>
    /// Every product detail may be given to a chemical or fertilizer.
    /// </summary>
    public override bool VerifyProductDetail(IProductDetail productDetail)
    {
      return true;
    }

    protected static void Set( ProductType toSet, ProductType toCopy )
    {
      ModelUtil.CopyFields<CropInputComponentType>(toSet, toCopy);
      toSet._prodType = toCopy._prodType;
      toSet.epaRegistrationNumber = toCopy.epaRegistrationNumber;
      toSet.materialClassification = toCopy.materialClassification;
      toSet.materialClassificationSpecified = toCopy.materialClassificationSpecified;
    }
  }
    
#if OLDER_COPY // older copy of ChemicalType (newer: DataModels/…/Common/ChemicalType.cs); kept out of the build
  [Serializable()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
  public  abstract  class ChemicalType : ProductType
  {
    [System.Xml.Serialization.XmlAttributeAttribute()]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool restrictedUse;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string chemicalTypeRef;
		 
    protected ChemicalType( Guid id, Guid hostID, RallaRia.EIC.Models.RCD.Setup.IProductType prodType )
      : base( id, hostID, prodType ) { }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Restricted Use")] 
    public bool RestrictedUse 
    {
      get 
      {
        return restrictedUse;
      }
      set 
      {
        this.restrictedUse = value;
        this.SignalChange();
      }
    }
    
    protected static void Set( ChemicalType toSet, ChemicalType toCopy )
    {
      ProductType.Set(toSet, toCopy);
      toSet.chemicalTypeRef = toCopy.chemicalTypeRef;
      toSet.restrictedUse = toCopy.restrictedUse;
    }
    
    public ChemicalType() 
    {
      this.restrictedUse = false;
    }
  }
#endif
    
#if OLDER_COPY // older copy of SetupTypeProductsChemical (newer: DataModels/…/Common/Setup_Common.cs); kept out of the build
  [Serializable()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup", AnonymousType=true)]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
  public class SetupTypeProductsChemical : ChemicalType, RallaRia.EIC.Models.RCD.Setup.IChemical
  {
    public SetupTypeProductsChemical()
    {
    }
    public SetupTypeProductsChemical( Guid id, Guid hostID, IProductType chemType )
      : base( id, hostID, chemType )
    {
      chemicalTypeRef = ModelUtil.RefToString(chemType.ID);
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Chemical Type")] 
    [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public RallaRia.EIC.Models.RCD.Setup.IProductType ChemicalType
    {
      get
      {
        return ProdType;
      }
    }
    
    internal static void Set(SetupTypeProductsChemical toSet, SetupTypeProductsChemical toCopy)
    {
      RallaRia.EIC.ModelsImpl.RCD.ChemicalType.Set(toSet, toCopy);
    }
    
    internal static SetupTypeProductsChemical Clone(RallaRia.EIC.Models.RCD.Setup.IChemical toCopy)
    {
      SetupTypeProductsChemical retVal = new SetupTypeProductsChemical();
      Set( retVal, (SetupTypeProductsChemical)toCopy );
      return retVal;
    }
    
    public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup)
    {
      ModelUtil.CheckNullArg(setup, "setup");
      if (brandRef != null)
      {
        foreach( IBrand brand in setup.Brands)
        {
          if (brand.ID == new Guid(brandRef))
          {
            this.Brand = brand;
            break;
          }
        }
      }
      foreach( IProductType chemType in setup.ChemicalTypes )
      {
        if (chemType.ID == new Guid(chemicalTypeRef))
        {
          this.ProdType = chemType;
          break;
        }
      }
    }
    
    public override bool ValidateReferences(ICollection<string> errors)
    {
      if (false == base.ValidateReferences(errors))
      {
        return false;
      }
      if (brandRef != null && this.Brand == null)
      {
        errors.Add(ModelUtil.ErrorMessageFmt(ID.ToString(), "IChemical", "Missing Brand"));
        return false;
      }
      if (this.ProdType == null)
      {
        errors.Add(ModelUtil.ErrorMessageFmt(ID.ToString(), "IChemical", "Missing Chemical Type"));
        return false;
      }
      return true;
    }
  }
#endif
              
  [Serializable()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubFieldType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldType))]
  public class LandUnitType : EntityReplicationNamedType, RallaRia.EIC.Models.RCD.Setup.ILandUnit
  {
    private const int _areaRepTag = 10;
    [System.Xml.Serialization.XmlElementAttribute("Area")]
    public LandUnitTypeArea _Area;
		
    protected LandUnitType() { }
    protected LandUnitType(Guid id, Guid hostID, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures) : base(id, hostID, licensedFeatures) { }
		
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Area")] 
    [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
    public RallaRia.RepresentationSystem.VariableNumber Area
    {
      get
      {
        if (_Area == null)
        {
          return null;
        }
        return ModelUtil.CreateVariableNum(_Area);
      }
      set
      {
        if (value == null)
        {
          _Area = null;
          this.SignalChange();
          return;
        }
        ModelUtil.VerifyRepresentation(value, _areaRepTag, "Area");
        _Area = new LandUnitTypeArea();
        ModelUtil.SetType(_Area, value);
        this.SignalChange();
      }
    }

    internal new static void Set(LandUnitType toSet, LandUnitType toCopy)
    {
      ModelUtil.CopyFields<EntityReplicationNamedType>(toSet, toCopy);
      toSet._Area = toCopy._Area;
    }
		
    public override void SetReferences(ISetup setup)
    {
      base.SetReferences(setup);
      if (this._Area != null)
      {
        ModelUtil.ClearNamespace(ref _Area.variableRepresentation);
      }
    }
		
    public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
    {
      if (!base.ValidateReferences(errors))
      {
        return false;
      }
      if (this.Area != null)
      {
        if (!ModelUtil.RepresentationMatches(this.Area, _areaRepTag))
        {
          Guid id = this.ID;
          errors.Add(ModelUtil.FormValidationError(id.ToString(), "ILandUnit.Area", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.Area), ModelUtil.GetRepDomainId(_areaRepTag))));
          return false;
        }
      }
      return true;
    }
  }
  
#if OLDER_COPY // older copy of FieldType (newer: DataModels/…/Common/GeneratedTypes.cs); kept out of the build
  [Serializable()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
  public abstract  class FieldType : LandUnitType
  {
    [System.Xml.Serialization.XmlAttributeAttribute()]
    [System.ComponentModel.DefaultValueAttribute(true)]
    public bool active;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string farmRef;
		
    private RallaRia.EIC.Models.RCD.Setup.IFarm _farm;
    
    protected FieldType( Guid id, Guid hostID )
      : base( id, hostID )
    {
      this.active = true;
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool Active 
    {
      get 
      {
        return this.active;
      }
      set 
      {
        this.active = value;
        this.SignalChange();
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public RallaRia.EIC.Models.RCD.Setup.IFarm Farm
    {
      get
      {
        return _farm;
      }
      set
      {
        ModelUtil.CheckNullArg(value, "Farm");
        _farm = value;
        farmRef = ModelUtil.RefToString(value.ID);
        this.SignalChange();
      }
    }
    
    public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup)
    {
      base.SetReferences(setup);
      Guid guid = new Guid(farmRef);
      foreach (RallaRia.EIC.Models.RCD.Setup.IFarm f in setup.Farms)
      {
        if (f.ID == guid)
        {
          _farm = f;
          break;
        }
      }
    }
    
    public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
    {
      if (this.Farm == null)
      {
        Guid id = ID;
        errors.Add(ModelUtil.ErrorMessageFmt(id.ToString(), "IField", string.Format( ModelsImpl.ParamIsNullErrorFmt, "Farm")));
        return false;
      }
      if (false == base.ValidateReferences(errors))
      {
        return false;
      }
      return true;
    }

    protected static void Set(FieldType toSet, FieldType toCopy )
    {
      RallaRia.EIC.ModelsImpl.RCD.LandUnitType.Set(toSet, toCopy);
      toSet._farm = toCopy._farm;
      toSet.active = toCopy.active;
      toSet.farmRef = toCopy.farmRef;
    }
    
    public FieldType()
    {
      this.active = true;
    }
  }
#endif
  
#if OLDER_COPY // older copy of SetupTypeField (newer: DataModels/…/Common/Setup_Common.cs); kept out of the build
  [Serializable()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup", AnonymousType=true)]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
  public class SetupTypeField : FieldType, RallaRia.EIC.Models.RCD.Setup.IField
  {

    public SetupTypeField()
    {
    }
    public SetupTypeField( Guid id, Guid hostID ) : base( id, hostID )
    {
      active = true;
    }

    internal static void Set(SetupTypeField toSet, SetupTypeField toCopy)
    {
      RallaRia.EIC.ModelsImpl.RCD.FieldType.Set(toSet, toCopy);
    }
    
    internal static SetupTypeField Clone(RallaRia.EIC.Models.RCD.Setup.IField toCopy)
    {
      SetupTypeField retVal = new SetupTypeField();
      Set(retVal, (SetupTypeField)toCopy);
      return retVal;
    }
    
  }
#endif
}
