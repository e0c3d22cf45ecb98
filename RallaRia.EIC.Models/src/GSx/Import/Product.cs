using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// The Product element ties a row in the GSS_ProductDescription 
	/// table to an XML file that is sent to the 
	/// monitor. The element acts as a wrapper around a 
	/// ProductIdentification and ProductInformation element. 
	/// The ProductIdentification element has the primary key
	/// ids. The ProductInformation element has its own ids 
	/// and columns from the GSS_ProductCategory table
	/// </summary>
	public class Product : HeirarchicalEntity
	{
		#region Constructors
		/// <summary>
		/// Constructs a product object with the given Id
		/// </summary>
		/// <param name="productId">int corresponding to productID in database and 
		/// generic value of MonitorProductID grouping specialty productTypes</param>
		public Product(int productId)
		{
			// Any id of zero or below counts as not specified.
			_productId = productId;
			_productIdSpecified = productId > 0;
		}
		#endregion

		#region Properties
		public string ProductTypeName
		{
			get { return _productTypeName; }
			set { _productTypeName = value; }
		}

		/// <summary>
		/// product category id with corresponding product categories for grouping purposes
		/// </summary>
		public ProductCategory ProductCategory
		{
			get { return _productCategory; }
			set
			{
				_productCategory = value;
				_productCategorySpecified = true;
			}
		}

		/// <summary>
		/// True if the ProductCategory property has been assigned a value.
		/// </summary>
		public bool ProductCategorySpecified
		{
			get { return _productCategorySpecified; }
		}

		/// <summary>
		/// productType based on the ProductType id.
		/// </summary>
		public int ProductType
		{
			get { return _productType; }
			set
			{
				_productType = value;
				_productTypeSpecified = true;
			}
		}

		/// <summary>
		/// True if the ProductType property has been assigned a value.
		/// </summary>
		public bool ProductTypeSpecified
		{
			get { return _productTypeSpecified; }
		}

		/// <summary>
		/// id specific to the grower product that was used in application
		/// </summary>
		public int ProductId
		{
			get { return _productId; }
			set
			{
				_productId = value;
				_productIdSpecified = true;
			}
		}

		/// <summary>
		/// True if the ProductId property has been assigned a value.
		/// </summary>
		public bool ProductIdSpecified
		{
			get { return _productIdSpecified; }
		}

		/// <summary>
		/// name of product (required)
		/// </summary>
		public string ProductName
		{
			get { return _productName; }
			set 
			{
				// A null name is rejected, but an empty string is accepted.
				if (value == null)
				{
					throw new System.ArgumentNullException(Models.ProductName);
				}
				_productName = value; 
			}
		}
		#endregion

		#region Methods
		#endregion

		#region Clone
		/// <summary>
		/// Creates a copy of the Product
		/// </summary>
		/// <returns>Product instance</returns>
		public virtual Product Clone()
		{
			// Only the id, category and type are copied. ProductName and ProductTypeName are not
			// carried into the copy.
			Product p = new Product(this.ProductId);
			if (ProductCategorySpecified)
			{
				p.ProductCategory = ProductCategory;
			}
			if (ProductTypeSpecified)
			{
				p.ProductType = ProductType;
			}
			return p;
		}
		#endregion

		#region Fields
		private string _productName;
		private int _productId;
		private bool _productIdSpecified;
		private ProductCategory _productCategory;
		private bool _productCategorySpecified;
		private int _productType;
		private bool _productTypeSpecified;
		private string _productTypeName = System.String.Empty;
		#endregion
	}
}
