using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
  ///<summary>
  ///This class contains common product values referenced by the operation class. Typically, use the Product class when the product will
  /// be factored into zones calculation. Otherwise, the Recipe class can be used when the product need not be factored into zones calculation. 
  ///</summary>
  public class Product : HeirarchicalEntity
  {
    private string _productName;
    private int _productId;
    private bool _productIdSpecified;
    private ProductCategory _productCategory;
    private bool _productCategorySpecified;
    private int _productType;
    private bool _productTypeSpecified;
    private string _productTypeName = string.Empty;

    /// <summary>
    /// IDs of zero or less leave ProductIdSpecified false. The ProductId setter sets this flag.
    /// </summary>
    public Product(int productId)
    {
      _productId = productId;
      _productIdSpecified = (productId > 0);
    }

    #region ProductTypeName - GS3_2 Only, not part of GSx output
    ///<summary>
    /// This is typically used by GS3_2 providers to indicate the ProductType.
    /// For example, fungicide or insecticide.
    ///</summary>
    public string ProductTypeName
    {
      get { return (_productTypeName); }
      set { _productTypeName = value; }
    }
    #endregion
    #region ProductCategory
    ///<summary>
    /// A categorization of agrichemical application product type
    ///</summary>
    public ProductCategory ProductCategory
    {
      get { return _productCategory; }
      set {
        _productCategory = value;
        _productCategorySpecified = true;
      }
    }
    public bool ProductCategorySpecified
    {
      get { return _productCategorySpecified; }
    }
    #endregion

    #region ProductType
    /// <summary>
    /// A value describing the product type.
    /// <br/>
    /// Refer to GSTypeTables for product type values.
    /// </summary>
    public int ProductType
    {
      get { return _productType; }
      set {
        _productType = value;
        _productTypeSpecified = true;
      }
    }
    public bool ProductTypeSpecified
    {
      get { return _productTypeSpecified; }
    }
    #endregion

    #region ProductId
    /// <summary>
    /// A unique ID for the product.
    /// </summary>
    public int ProductId
    {
      get { return _productId; }
      set { _productId = value; _productIdSpecified = true; }
    }
    public bool ProductIdSpecified
    {
      get { return _productIdSpecified; }
    }
    #endregion

    #region ProductName
    /// <summary>
    /// Product name.
    /// </summary>
    public string ProductName
    {
      get { return _productName; }
      // Null names are rejected, but the initial value is null until a name is set.
      set {
        if (value == null)
        {
          ExceptionManager.Throw(new System.ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.ProductName));
        }
        _productName = value;
      }
    }
    #endregion

    #region Clone
    /// <summary>
    /// Only the ID, and the category and type when they were specified, are copied. ProductName and
    /// ProductTypeName are not carried over to the clone.
    /// </summary>
    public virtual Product Clone()
    {
      var product = new Product(ProductId);
      if (ProductCategorySpecified) product.ProductCategory = ProductCategory;
      if (ProductTypeSpecified) product.ProductType = ProductType;

      return product;
    }
    #endregion
  }
}
