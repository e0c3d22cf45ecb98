using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;
using System.ComponentModel;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [System.Serializable]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropVarietyType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
  [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
  [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  public abstract class CropInputComponentType : CropInputType
  {
    [XmlElementAttribute("productDetailsRef")]
    public string[] productDetailsRef;

    [XmlAttribute]
    public string brandRef;

    [XmlAttribute]
    public int refID;

    [XmlIgnore]
    public bool refIDSpecified;

    private IBrand _brand;
    private IList<IProductDetail> _productDetails = new List<IProductDetail>();

    protected CropInputComponentType()
      : base()
    { }

    protected CropInputComponentType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
      : base(id, hostID, licensedFeatures)
    { }

    [XmlIgnore]
    public int RefID
    {
      get
      {
        if (!this.refIDSpecified)
        {
          return -1;
        }
        return this.refID;
      }
      set
      {
        refID = value;
        this.refIDSpecified = (value != -1);
        this.SignalChange();
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IBrand Brand
    {
      get { return _brand; }

      set
      {
        _brand = value;
        brandRef = (value != null) ? ModelUtil.ConvertGuid(value.ID) : null;
        this.SignalChange();
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.TypeConverter(typeof(CollectionConverter<IProductDetail>))]
    public IList<IProductDetail> ProductDetails
    {
      get
      {
        return _productDetails;
      }
      set {
        ModelUtil.ThrowIfUniversalSwathControlProRestricted(this.LicensedFeatures);
        ModelUtil.VerifyNotNull(value, "ProductDetails");
        SetProductDetails(value, true);
        this.SignalChange();
      }
    }

    internal void SetProductDetails(IList<IProductDetail> value, bool doValidation)
    {
      List<string> prodDetailsStringList = new List<string>();

      _productDetails = value;
      foreach (IProductDetail prodDetail in _productDetails)
      {
        bool include = true;
        //Only validate the product details when requested to do so.
        if (doValidation == true)
        {
          include = VerifyProductDetail(prodDetail);
        }

        if (include)
        {
          prodDetailsStringList.Add(ModelUtil.ConvertGuid(prodDetail.ID));
        }
      }
      productDetailsRef = prodDetailsStringList.ToArray();

    }

    public abstract bool VerifyProductDetail(IProductDetail productDetail);

    public override void SetReferences(ISetup setup)
    {
      base.SetReferences(setup);

      if (this.brandRef != null)
      {
        this.Brand = setup.FindBrand(new Guid(this.brandRef));
      }
    }

    public void SetReferences(ICollection<IProductDetail> masterProductDetailsCollection)
    {
      //Add the product details from the master list that are referenced by this component.
      if (this.productDetailsRef != null)
      {
        Guid itemToSearchFor;
        foreach (string prodDetailRef in this.productDetailsRef)
        {
          itemToSearchFor = new Guid(prodDetailRef);
          foreach (IProductDetail prodDetail in masterProductDetailsCollection)
          {
            if (prodDetail.ID == itemToSearchFor)
            {
              this._productDetails.Add(prodDetail);
              break;
            }
          }
        }
      }
    }

    public override bool ValidateReferences(ICollection<string> errors)
    {
      if ((this.brandRef != null)
        && (this.Brand == null))
      {
        errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "CropInputComponentType", "Missing Brand"));
        return false;
      }

      //Run a sanity check for duplicate product details being assigned to a product
      var localProdDetails = ProductDetails;
      if (0 < localProdDetails.Count)
      {
        foreach (var prodDetail in localProdDetails)
        {
          if (ContainsDuplicateProductDetail(localProdDetails, prodDetail))
          {
            errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), Strings.ProductDetailSameTypeAndNameError));
            return false;
          }
        }
      }
      return true;
    }

    private static bool ContainsDuplicateProductDetail(IEnumerable<IProductDetail> productDetails, IProductDetail productDetail)
    {
      foreach (var pd in productDetails)
      {
        if (pd.ID != productDetail.ID
          && pd.Type == productDetail.Type 
          && pd.Name == productDetail.Name)
        {
          return true;
        }
      }
      return false;
    }
  }
}
