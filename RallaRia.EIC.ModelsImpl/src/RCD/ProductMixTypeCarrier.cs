namespace RallaRia.EIC.ModelsImpl.RCD
{

	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using global::System.Xml.Serialization;
	using global::RallaRia.EIC.Models.RCD;
	using global::RallaRia.EIC.Models.RCD.Setup;
	using global::RallaRia.EIC.Tools.UI.Converters;
	using global::RallaRia.RepresentationSystem;

	[Serializable()]
	[DesignerCategory("code")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[GeneratedCode("xsd", "2.0.50727.42")]
	public class ProductMixTypeCarrier : ProductMixComponentType, IProductMixCarrier, ITargetStreamProcessor
	{

		private const int _liquidSolnRateRepTag = 31;
		private const int _massSolnRateRepTag = 32;

		private IProduct _product;

		[XmlElement("SolutionRate")]
		public VariableRepresentationValueType _SolutionRate;

		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IProduct Product
		{
			get
			{
				return _product;
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "Product");
				_product = value;
				this.cropInputComponentRef = ModelUtil.ToString(value.ID);
			}
		}

		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber SolutionRate
		{
			get
			{
				return ModelUtil.ToVariableNumber(this._SolutionRate);
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "SolutionRate");
				ModelUtil.CheckRepresentation(value, new int[] { _liquidSolnRateRepTag, _massSolnRateRepTag }, "SolutionRate");
				ModelUtil.Set(ref this._SolutionRate, value);
			}
		}

		internal static void Set(ProductMixTypeCarrier target, ProductMixTypeCarrier signal)
		{
			target._product = signal._product;
			target.cropInputComponentRef = signal.cropInputComponentRef;
			target._SolutionRate = signal._SolutionRate;
		}

		internal static ProductMixTypeCarrier Clone(IProductMixCarrier signal)
		{
			ProductMixTypeCarrier newObj = new ProductMixTypeCarrier();
			ProductMixTypeCarrier.Set(newObj, (ProductMixTypeCarrier)signal);
			return newObj;
		}

		public void SetReferences()
		{
			throw new System.NotSupportedException();
		}

		public void SetReferences(ISetup setup)
		{
			ModelUtil.CheckIsNotNull(setup, "setup");
			foreach (IProduct product in setup.Products)
			{
				if (product.ID == new Guid(this.cropInputComponentRef))
				{
					this._product = product;
					break;
				}
			}
		}

		public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			if (this._product == null)
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IProductMixCarrier", "Missing crop input component (product)."));
				return false;
			}
			if (_SolutionRate == null)
			{
				return true;
			}
			if (ModelUtil.Check(this.SolutionRate, _liquidSolnRateRepTag) || ModelUtil.Check(this.SolutionRate, _massSolnRateRepTag))
			{
				return true;
			}
			errors.Add(ModelUtil.ReferenceErrorMsg("IProductMixCarrier.SolutionRate", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.ToString(this.SolutionRate), ModelUtil.ToString(new int[] { _liquidSolnRateRepTag, _massSolnRateRepTag }, '/'))));
			return false;
		}
	}
}
