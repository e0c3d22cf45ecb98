using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
  [Serializable]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [DesignerCategory("code")]
  [GeneratedCode("xsd", "2.0.50727.3038")]
  public class InitialBlockTypeLogTaskRegionOperation : RecordedOperationType, ILogOperation, ILocalEntity, IEntityProcessor
  {
    public InitialBlockTypeLogTaskRegionOperation()
    {
    }

    #region Fields
    private Guid _tfcSessionId;
    private Guid _tfcTankId;

    private ICrop _crop;
    private ICropVariety _variety;
    private ILoad _legacyLoad;
    private IProduct _product;
    private IProductMixUse _productMixUse;
    private RecordedOperationTypeProductInfo _productInfoUse;

    private readonly List<IMeter> _meters = new List<IMeter>();
    private readonly List<IPrescriptionUse> _rxUses =
      new List<IPrescriptionUse>();

    private readonly List<IUserDefinedTypeInstance> _udtInstances =
      new List<IUserDefinedTypeInstance>();

    private readonly List<DefinedTypeValue> _dtInstances =
      new List<DefinedTypeValue>();

    private readonly List<string> _lotNumbers =
      new List<string>();

    private
      IUserDefinedTypeInstance _inoculantDosingHigh;
    private
      IUserDefinedTypeInstance _inoculantDosingLow;

    #endregion Fields

    #region Implemented Properties

    [XmlAttribute()]
    public System.Int32 id;

    [XmlIgnore()]
    public int ID
    {
      get { return id; }
      set
      {
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException("value");
        }
        id = value;
      }
    }

    [XmlAttribute()]
    public int operationGroupID;

    [XmlIgnore()]
    public int GroupID
    {
      get { return operationGroupID; }
    }

    [XmlIgnore()]
    public Guid TankFillCalculatorSessionID
    {
      get { return _tfcSessionId; }
    }

    [XmlIgnore()]
    public Guid TankFillCalculatorTankID
    {
      get { return _tfcTankId; }
    }

    [XmlIgnore()]
    public string ModuleID
    {
      get
      {
        if (_Module != null)
        {
          return _Module.moduleID;
        }
        return String.Empty;
      }
    }

    [XmlIgnore()]
    public DefinedTypeValue OperationClass
    {
      get
      {
        DefinedTypeValue dtVal = ModelUtil.CreateDefinedTypeVal(dtOperationClass);
        return dtVal;
      }
    }

    [XmlIgnore()]
    public RallaRia.EIC.Models.RCD.Enums.OperationType Type
    {
      get
      {
        return OperationType.GetType(dtOperationClass, _meters);
      }
    }

    [XmlIgnore()]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public ICrop Crop
    {
      get { return _crop; }
    }

    [XmlIgnore()]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public ILoad Load
    {
      get
      {
        return _LoadIdentityRef ?? _legacyLoad;
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IUserDefinedTypeInstance InoculantDosingHigh
    {
      get { return _inoculantDosingHigh; }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IUserDefinedTypeInstance InoculantDosingLow
    {
      get { return _inoculantDosingLow; }
    }


    [XmlIgnore()]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public ICropVariety CropVariety
    {
      get { return _variety; }
    }

    [XmlIgnore()]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IProduct Product
    {
      get { return _product; }
    }

    [XmlIgnore()]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IProductMixUse ProductMixUse
    {
      get { return _productMixUse; }
    }

    [TypeConverter(typeof(CollectionConverter<IMeter>))]
    [XmlIgnore()]
    public IList<IMeter> Meters
    {
      get { return _meters.AsReadOnly(); }
    }
    [TypeConverter(typeof(CollectionConverter<IPrescriptionUse>))]

    [XmlIgnore()]
    public IList<IPrescriptionUse> PrescriptionUses
    {
      get { return _rxUses.AsReadOnly(); }
    }
    [XmlIgnore]
    [TypeConverter(typeof(CollectionConverter<IUserDefinedTypeInstance>))]

    public IList<IUserDefinedTypeInstance> UserDefinedTypeInstances
    {
      get { return _udtInstances.AsReadOnly(); }
    }
    [TypeConverter(typeof(CollectionConverter<DefinedTypeValue>))]
    [XmlIgnore]
    public IList<DefinedTypeValue> DefinedTypeInstances
    {
      get { return _dtInstances.AsReadOnly(); }
    }

    [XmlIgnore]
    [TypeConverter(typeof(CollectionConverter<string>))]
    public IList<string> LotNumbers
    {
      get { return _lotNumbers.AsReadOnly(); }
    }

    [XmlIgnore]
    public int TankNumber
    {
      get { return (int) _TankNumber; }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IProductInfoUse ProductInfoUse
    {
      get { return _productInfoUse; }
    }
    #endregion Implemented Properties

    #region Public Methods
    public void SetReferences()
    {
      throw new NotSupportedException();
    }

    public void SetReferences(string cardPath, CardModelType cardModelType, RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath.LogXpathUtil xpathUtil, Guid taskRegionId, ISetup setup, IList<IEquipmentConfiguration> equipConfigs, bool isContractorDocRestricted)
    {
      ModelUtil.VerifyNotNull(setup, "setup");

      SetTankFillCalculatorReferences(isContractorDocRestricted);

      SetMiscellaneousReferences(setup, equipConfigs);

      SetProductReferences(setup);

      SetInoculantReferences(setup);

      SetLotReferences();

      SetLoadReferences(cardPath, cardModelType, xpathUtil, taskRegionId);

      ModelUtil.ClearNamespace((DefinedTypeRepresentationValue)dtOperationClass);
    }

    private void SetInoculantReferences(ISetup setup)
    {
      if (_InoculantDosingHighRef != null)
      {
        _inoculantDosingHigh = FindInoculantInstance(setup, _InoculantDosingHighRef);
      }

      if (_InoculantDosingLowRef != null)
      {
        _inoculantDosingLow = FindInoculantInstance(setup, _InoculantDosingLowRef);
      }
    }

    private static IUserDefinedTypeInstance FindInoculantInstance(ISetup setup, EntityReplicationRefType inoculantRef)
    {
      Guid instanceId = new Guid(inoculantRef.eridRef);
      return setup.FindUserDefinedTypeInstance(instanceId);
    }

    private void SetLoadReferences(string cardPath, CardModelType cardModelType, RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath.LogXpathUtil xpathUtil, Guid taskRegionId)
    {
      if (_LoadIdentityRef != null)
      {
        _LoadIdentityRef.SetReferences(cardPath, cardModelType);
      }
      else if (xpathUtil != null)
      {
        _legacyLoad = xpathUtil.GetLegacyLoadInfo(taskRegionId, ID);
      }
    }

    private void SetLotReferences()
    {
      if (_Lot != null)
      {
        foreach (var lot in _Lot)
        {
          _lotNumbers.Add(lot.lotNumber);
        }
      }
    }

    private void SetMiscellaneousReferences(ISetup setup, IList<IEquipmentConfiguration> equipConfigs)
    {
      if (_Items != null)
      {
        foreach (var obj in _Items)
        {
          if (obj is DefinedTypeRepresentationValue)
          {
            ModelUtil.ClearNamespace((DefinedTypeRepresentationValue)obj);
            _dtInstances.Add(ModelUtil.CreateDefinedTypeVal(obj as DefinedTypeRepresentationValue));
          }
          else if (obj is RecordedOperationTypeMeterRef)
          {
            var meterRef = obj as RecordedOperationTypeMeterRef;
            ModelUtil.AddMeterIfFound(meterRef.idRef, _meters, equipConfigs, this);
          }
          else if (obj is RecordedOperationTypePrescriptionUse)
          {
            ((RecordedOperationTypePrescriptionUse)obj).SetReferences(equipConfigs);
            _rxUses.Add((RecordedOperationTypePrescriptionUse)obj);
          }
          else if (obj is EntityReplicationRefType)
          {
            Guid instanceId = new Guid((obj as EntityReplicationRefType).eridRef);
            foreach (var type in setup.UserDefinedTypes)
            {
              foreach (var inst in type.Instances)
              {
                if (instanceId == inst.ID)
                {
                  _udtInstances.Add(inst);
                  break;
                }
              }
            }
          }
        }
      }
    }

    private void SetProductReferences(ISetup setup)
    {
      if (_Item == null)
      {
        return;
      }

      if (_Item is EntityDefinedRefType)
      {
        _crop = setup.FindCrop(((EntityDefinedRefType)_Item).idRef);
      }
      else if (_Item is ProductMixUseType)
      {
        _productMixUse = _Item as ProductMixUseType;
        (_productMixUse as ProductMixUseType).SetReferences(setup);
      }
      else if (_Item is EntityReplicationRefType)
      {
        Guid productId = new Guid(((EntityReplicationRefType)_Item).eridRef);
        foreach (var crop in setup.Crops)
        {
          foreach (var variety in crop.Varieties)
          {
            if (productId == variety.ID)
            {
              _variety = variety;
              _crop = crop;
              break;
            }
          }

          if (_variety != null)
          {
            break;
          }
        }

        if (_variety == null)
        {
          _product = setup.FindProduct(productId);
        }
      }
      else if (_Item is RecordedOperationTypeProductInfo)
      {
        _productInfoUse = ((RecordedOperationTypeProductInfo)_Item);
        _productInfoUse.SetReferences(setup, Meters);
        _variety = _productInfoUse.Product as ICropVariety;
        _crop = setup.FindCrop(_variety);
      }
    }

    private void SetTankFillCalculatorReferences(bool isContractorDocRestricted)
    {
      if (isContractorDocRestricted && _TankFillCalculatorRef != null)
      {
        _tfcSessionId = new Guid(_TankFillCalculatorRef._SessionRef.eridRef);
        _tfcTankId = new Guid(_TankFillCalculatorRef._TankRef.eridRef);
      }
    }

    public bool ValidateReferences(ICollection<string> errors)
    {
      return true;
    }
    #endregion
  }

  [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
  [Serializable]
  [DesignerCategory("code")]
  [GeneratedCode("xsd", "2.0.50727.3038")]
  public class RecordedOperationTypeDtOperationClass : DefinedTypeRepresentationValue
  {
  }



  [XmlType(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  [Serializable]
  [DesignerCategory("code")]
  [GeneratedCode("xsd", "2.0.50727.3038")]
  public class EntityDefinedRefType
  {
    [XmlAttribute()]
    public System.Int32 idRef;
  }


  [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
  [Serializable]
  [DesignerCategory("code")]
  [GeneratedCode("xsd", "2.0.50727.3038")]
  public class RecordedOperationTypeProductInfoSectionRef
  {
    [XmlAttribute()]
    public System.Int32 idRef;
  }

  [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
  [Serializable]
  [DesignerCategory("code")]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [GeneratedCode("xsd", "2.0.50727.3038")]
  public class ProductMixUseType : IProductMixUse, IRcdEntityProcessor, IEntityProcessor
  {
    public ProductMixUseType()
      : base()
    {
      this.locked = false;
    }

    [XmlElement("Carrier")]
    public ProductMixUseTypeCarrier _Carrier;

    [XmlElement("ProductMixComponent")]
    public ProductMixUseTypeProductMixComponent[] _ProductMixComponent;

    [XmlElement("SolutionRate")]
    public VariableRepresentationValueType _SolutionRate;


    [XmlAttribute()]
    public System.String productMixTemplateRef;


    [XmlIgnore]
    public Boolean Locked
    {
      get { return locked; }
      set { locked = value; }
    }

    [XmlAttribute()]
    [DefaultValue(false)]
    public Boolean locked;

    #region Model Modifications
    private IProductMix _template;

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public RallaRia.RepresentationSystem.VariableNumber SolutionRate
    {
      get
      {
        return ModelUtil.CreateVariableNum(_SolutionRate);
      }
      set
      {
        ModelUtil.VerifyNotNull(value, "SolutionRate");
        ModelUtil.SetType(ref _SolutionRate, value);
      }
    }

    [XmlIgnore]
    [DisplayName("Product Mix Template")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IProductMix Template
    {
      get { return _template; }
      set
      {
        _template = value;
        productMixTemplateRef = (value != null) ? ModelUtil.ConvertGuid(value.ID) : null;
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [DisplayName("Product Mix Carrier")]
    public IProductMixCarrier MixCarrier
    {
      get { return _Carrier; }
      set { _Carrier = ProductMixUseTypeCarrier.Create(value); }
    }

#pragma warning disable 618
    [XmlIgnore]
    [DisplayName("Product Mix Components")]
    [TypeConverter(typeof(CollectionConverter<IProductMixComponent>))]
    public IList<IProductMixComponent> Components
    {
      get
      {
        return ModelUtil.CreateReadOnlyList<IProductMixComponent>(_ProductMixComponent);
      }

      set
      {
        ModelUtil.VerifyNotNull(value, "Components");
        ModelUtil.CopyToArray(ref _ProductMixComponent, value, delegate(IProductMixComponent entity)
        {
          return ProductMixUseTypeProductMixComponent.Create(entity);
        });
      }
    }
#pragma warning restore 618
    #endregion Model Modifications

    #region IEntityProcessor Implementation
    public virtual void SetReferences()
    {
      throw new NotSupportedException();
    }

    public virtual void SetReferences(ISetup setup)
    {
      if (!String.IsNullOrEmpty(productMixTemplateRef))
      {
        _template = setup.FindProductMix(new Guid(productMixTemplateRef));
      }

      if (_Carrier != null)
      {
        _Carrier.SetReferences(setup);
      }

      ModelUtil.SetReferences(_ProductMixComponent, setup);
      ModelUtil.ClearNamespace(_SolutionRate);
    }

    public virtual Boolean ValidateReferences(ICollection<String> errors)
    {
      if (_Carrier != null && _Carrier.ValidateReferences(errors) == false)
      {
        _Carrier.ValidateReferences(errors);
      }
      ModelUtil.ValidateReferences(_ProductMixComponent, errors);

      return (errors.Count == 0);
    }
    #endregion IEntityProcessor Implementation
  }

  [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [Serializable]
  [DesignerCategory("code")]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [GeneratedCode("xsd", "2.0.50727.3038")]
  public class ProductMixUseTypeCarrier : ProductMixComponentType, IProductMixCarrier, IEntityProcessor
  {
    [XmlElement("SolutionRate")]
    public VariableRepresentationValueType _SolutionRate;

    #region Model Modifications
    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public override RallaRia.RepresentationSystem.VariableNumber SolutionRate
    {
      get
      {
        return ModelUtil.CreateVariableNum(_SolutionRate);
      }
      set
      {
        ModelUtil.VerifyNotNull(value, "SolutionRate");
        VerifySolutionRate(value);
        ModelUtil.SetType(ref _SolutionRate, value);
      }
    }
    #endregion Model Modifications

    #region IEntityProcessor Implementation
    public override void SetReferences(ISetup setup)
    {
      base.SetReferences(setup);
      ModelUtil.ClearNamespace(_SolutionRate);
    }
    #endregion IEntityProcessor Implementation

    #region Static Methods
    internal static ProductMixUseTypeCarrier Create(IProductMixCarrier entity)
    {
      return (ProductMixUseTypeCarrier)((ProductMixUseTypeCarrier)entity).MemberwiseClone();
    }
    #endregion
  }

  [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [Serializable]
  [DesignerCategory("code")]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [GeneratedCode("xsd", "2.0.50727.3038")]
  public class ProductMixUseTypeProductMixComponent : ProductMixComponentType, IProductMixComponent, IRcdEntityProcessor, IEntityProcessor
  {
    [XmlElement("SolutionRate")]
    public VariableRepresentationValueType _SolutionRate;
    #region Model Modifications
    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public override RallaRia.RepresentationSystem.VariableNumber SolutionRate
    {
      get
      {
        return ModelUtil.CreateVariableNum(_SolutionRate);
      }
      set
      {
        ModelUtil.VerifyNotNull(value, "SolutionRate");
        VerifySolutionRate(value);
        ModelUtil.SetType(ref _SolutionRate, value);
      }
    }
    #endregion Model Modifications

    #region IEntityProcessor Implementation
    public override void SetReferences(ISetup setup)
    {
      base.SetReferences(setup);
      ModelUtil.ClearNamespace(_SolutionRate);
    }
    #endregion IEntityProcessor Implementation

    #region Static Methods
    internal static ProductMixUseTypeProductMixComponent Create(IProductMixComponent entity)
    {
      return (ProductMixUseTypeProductMixComponent)((ProductMixUseTypeProductMixComponent)entity).MemberwiseClone();
    }
    #endregion
  }
}
