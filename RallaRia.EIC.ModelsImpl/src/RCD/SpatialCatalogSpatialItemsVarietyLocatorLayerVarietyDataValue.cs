using System;

using System.Collections.Generic;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.RCD
{
	[Serializable]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategory("code")]
	[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
	public class SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue : SpatialItemDataPlane, IVarietyData
	{
		[XmlElement("CropInputAlias")]
		public SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias[] _CropInputAlias;

		private Dictionary<System.Guid, byte> _cropInputAliasMap = new Dictionary<System.Guid, byte>();


		public SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue() {}
		public SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue(string planeID) : base(planeID) {}


		#region Exposed properties

		[XmlIgnore]
		[System.ComponentModel.DisplayName("Crop Input Alias Map")]
		public IDictionary<System.Guid, byte> ProductAliasMap
		{
			get
			{
				if (_cropInputAliasMap.Count == 0 && _CropInputAlias != null)
				{
					foreach (SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias alias in _CropInputAlias)
					{
						_cropInputAliasMap[new System.Guid(alias.eridCropInputRef)] = alias.cropInputAlias;
					}
				}
				return _cropInputAliasMap;
			}
			set
			{
				ModelUtil.CheckNull(value, "CropInputAliasMap");
				if (value.Count == 0) throw new ArgumentOutOfRangeException("CropInputAliasMap");

				_cropInputAliasMap = new Dictionary<System.Guid, byte>(value);
				_CropInputAlias = new SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias[value.Count];
				int index = 0;
				foreach (System.Guid id in value.Keys)
				{
					_CropInputAlias[index] = new SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias();
					_CropInputAlias[index].eridCropInputRef = ModelUtil.GetEridString(id);
					_CropInputAlias[index].cropInputAlias = value[id];
					++index;
				}
			}
		}

		#endregion


		#region IReferenceHolder implementation

		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			// Check parent IModelObject references

			if (!base.ValidateReferences(errors)) return false;

			return true;
		}

		#endregion

		#region Helper methods

		internal static void Set(SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue target, SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue source)
		{
			SpatialItemDataPlane.Set(target, source);

			target._CropInputAlias = source._CropInputAlias;
			target._cropInputAliasMap = source._cropInputAliasMap;
		}

		internal static SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue GetCopy(IVarietyData source)
		{
			SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue retVal = new SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue();
			SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue.Set(retVal, (SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue)source);
			return retVal;
		}

		#endregion
	}
}
