namespace RallaRia.EIC.ModelsImpl.RCD
{
  using System;
  using System.ComponentModel;
  using System.Xml.Serialization;
  using RallaRia.EIC.Models.RCD;
  using RallaRia.EIC.Models.RCD.Enums;
  using RallaRia.EIC.Models.RCD.Setup;  
  using RallaRia.EIC.Tools.UI.Converters;

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputComponentType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropVarietyType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductMixType))]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
  public abstract class CropInputType : EntityReplicationNamedStateType
  {    
    //--------Constructors---------------------------------
    /// <remarks/>
    protected CropInputType() : base()
    {
    }

    /// <remarks/>
    protected CropInputType(System.Guid id, System.Guid hostID) 
    : base(id, hostID) 
    {
    }


    //--------Methods---------------------------------------
    protected static void Set(CropInputType toSet, CropInputType toCopy)
    {
      EntityReplicationNamedStateType.Set(toSet, toCopy);
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropVarietyType))]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
  public abstract class CropInputComponentType : CropInputType
  {    
    //--------Class fields ---------------------------------
    private RallaRia.EIC.Models.RCD.Setup.IBrand _brand;

    //--------Serialized fields ----------------------------
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string brandRef;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int refID;

    [XmlIgnore]
    public bool refIDSpecified;

    //--------Constructors---------------------------------
    /// <remarks/>
    protected CropInputComponentType() : base()
    {
    }

    /// <remarks/>
    protected CropInputComponentType(System.Guid id, System.Guid hostID) 
    : base(id, hostID) 
    {
    }

    //--------Set/get --------------------------------------
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Reference ID")]
    public int RefID
    {
        get { return (refIDSpecified) ? refID : -1; }
        set
        {
            refID = value;
            refIDSpecified = (value != -1);
            SignalChange();
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IBrand Brand
    {
        get { return _brand; }
        set
        {
            _brand = value;
            brandRef = (value != null) ? ModelUtil.ToString(value.ID) : null;
            SignalChange();
        }
    }
    
    //--------Methods---------------------------------------
    protected static void Set(CropInputComponentType toSet, CropInputComponentType toCopy)
    {
      CropInputType.Set(toSet, toCopy);
      toSet.brandRef = toCopy.brandRef;
      toSet.refID = toCopy.refID;
      toSet.refIDSpecified = toCopy.refIDSpecified;
      toSet._brand = toCopy._brand;
    }
  }
}
