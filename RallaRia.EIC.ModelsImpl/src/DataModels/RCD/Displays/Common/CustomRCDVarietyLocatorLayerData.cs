using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Spatial;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.EIC.Models;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    public class SpatialCatalogSpatialItemsVarietyLocatorLayer : SpatialItem, IVarietyLocatorLayer
    {
        [System.Xml.Serialization.XmlElement("VarietyDataValue")]
        public SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue _VarietyDataValue;

        public SpatialCatalogSpatialItemsVarietyLocatorLayer() { }
        public SpatialCatalogSpatialItemsVarietyLocatorLayer(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId,
            IMBR mbr, LicensedFeatures licensedFeatures)
            : base(cardPath, displayInfo, id, hostId, string.Empty, mbr, licensedFeatures)
        {
            FileName = CreateFileName("VarietyLocator");
        }

        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IVarietyData Data
        {
            get
            {
                return this._VarietyDataValue;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "VarietyData");
                this._VarietyDataValue = SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue.Create(value);
                SignalChange();
            }
        }

        [XmlIgnore]
        public ISpatialRasterLayer RasterLayer
        {
            get
            {
                return SpatialLayer as ISpatialRasterLayer;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "RasterLayer");
                SpatialLayer = value;
                SignalChange();
            }
        }

        public override void ImportSpatialLayer()
        {
            throw new NotSupportedException();
        }

        public override void ExportSpatialLayer()
        {
            string fullPath = GetSpatialFilePath();
            if (!IsValidSpatialDir(fullPath)) { return; }
            DataPlaneDefinition[] definitions = new DataPlaneDefinition[]{ 
                DataPlaneDefinition.CreateDataPlane(this._VarietyDataValue.SpatialValue, this._VarietyDataValue.DataPlaneID) 
                };

            RCDSpatialLayerExporter.ExportRasterLayer(fullPath, this.RasterLayer, definitions);
        }

        public override void SetReferences()
        {
            throw new NotSupportedException();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            if (Data == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IVarietyLocatorLayer", 
                    string.Format(Strings.ParamIsNullErrorFmt, "Data")));
            }

            if (RasterLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IVarietyLocatorLayer",
                    string.Format(Strings.ParamIsNullErrorFmt, "RasterLayer")));
            }

            if (_VarietyDataValue != null)
            {
                _VarietyDataValue.ValidateReferences(errors);
            }
            return errors.Count == 0;
        }

        internal static SpatialCatalogSpatialItemsVarietyLocatorLayer Create(IVarietyLocatorLayer layer)
        {
            if (layer is SpatialCatalogSpatialItemsVarietyLocatorLayer)
            {
                return (SpatialCatalogSpatialItemsVarietyLocatorLayer)((SpatialCatalogSpatialItemsVarietyLocatorLayer)layer).MemberwiseClone();
            }

            return ModelUtil.CreateShallowCopy<SpatialCatalogSpatialItemsVarietyLocatorLayer>(layer);
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue : SpatialItemDataPlane, IVarietyData
    {
        [System.Xml.Serialization.XmlElement("CropInputAlias")]
        public SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias[] _CropInputAlias;

        private Dictionary<Guid, byte> _cropInputAliasMap = new Dictionary<Guid,byte>();

        public SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue() { }

        [XmlIgnore]
        public IDictionary<Guid, byte> ProductAliasMap
        {
            get
            {
                if (_cropInputAliasMap.Count == 0 && _CropInputAlias != null)
                {
                    foreach (SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias alias in _CropInputAlias)
                    {
                        _cropInputAliasMap[new Guid(alias.eridCropInputRef)] = alias.cropInputAlias;
                    }
                }
                return _cropInputAliasMap;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "CropInputAliasMap");
                if (value.Count == 0) { throw new ArgumentOutOfRangeException("value"); }

                _cropInputAliasMap = new Dictionary<Guid, byte>(value);
                _CropInputAlias = new SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias[value.Count];
                int index = 0;
                foreach (Guid key in value.Keys)
                {
                    _CropInputAlias[index++] = new SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias
                    {
                        eridCropInputRef = ModelUtil.ConvertGuid(key),
                        cropInputAlias = value[key]
                    };
                }
            }
        }

        internal static SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue Create(IVarietyData data)
        {
            if (data is SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue)
            {
                return (SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue)((SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue)data).MemberwiseClone();
            }

            return ModelUtil.CreateShallowCopy<SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue>(data);
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    public class SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias
    {
        [System.Xml.Serialization.XmlAttribute()]
        public string eridCropInputRef;

        [System.Xml.Serialization.XmlAttribute()]
        public byte cropInputAlias;
    }
}
