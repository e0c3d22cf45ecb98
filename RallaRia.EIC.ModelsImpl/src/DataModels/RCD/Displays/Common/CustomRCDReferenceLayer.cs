using System.Xml.Serialization;
using System.IO;
using RallaRia.EIC.Models.RCD.Spatial;
using System.Collections.Generic;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using System.Drawing;
using RallaRia.EIC.Models.RCD;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.Models;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategory("code")]
    public class SpatialCatalogSpatialItemsReferenceLayer : SpatialItem, IReferenceLayer
    {
        [System.Xml.Serialization.XmlElement("ReferenceDataValue")]
        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue _ReferenceDataValue;

        [System.Xml.Serialization.XmlAttribute()]
        public string name;

        private Bitmap _aerialImage;
        private IBackgroundImage _backgroundImage;

        public SpatialCatalogSpatialItemsReferenceLayer() { }
        public SpatialCatalogSpatialItemsReferenceLayer(string cardPath, DisplayInfo displayInfo, System.Guid id, System.Guid hostId, System.Guid fieldId,
            IMBR mbr, LicensedFeatures licensedFeatures)
            : base(cardPath, displayInfo, id, hostId, string.Empty, mbr, licensedFeatures)
        {
            this.FieldID = fieldId;
        }

        [XmlIgnore]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                ModelUtil.VerifyName(value);
                this.name = value;
                SignalChange();
            }
        }

        [XmlIgnore]
        public IReferenceData Data
        {
            get
            {
                return this._ReferenceDataValue;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "ReferenceData");
                this._ReferenceDataValue = SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue.Create(value);
                this.FileName = this.CreateFieldFileName(((ISpatialDataPlane)this.Data).DataPlaneID);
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

        [XmlIgnore]
        public Bitmap AerialImage
        {
            get
            {
                return _aerialImage;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "AerialImage");
                _backgroundImage = null;

                _aerialImage = value;
                Data = new SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue("AerialImage");
                RasterLayer = RxConverter.BitmapToRasterGridHelper.ConvertImageToRaster(_aerialImage, this, false);
                SignalChange();
            }
        }

        [XmlIgnore]
        public IBackgroundImage BackgroundImage
        {
            get
            {
                return _backgroundImage;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "BackgroundImage");
                _aerialImage = null;

                _backgroundImage = value;
                Data = new SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue(this.Name, _backgroundImage.ImageLegends);
                RasterLayer = RxConverter.BitmapToRasterGridHelper.ConvertImageToRaster(_backgroundImage.Image, this, true);
                SignalChange();
            }
        }

        public override void ImportSpatialLayer()
        {
            throw new System.NotSupportedException();
        }

        public override void ExportSpatialLayer()
        {
            string fullPath = GetSpatialFilePath();
            if (!IsValidSpatialDir(fullPath)) { return; }

            DataPlaneDefinition[] definitions = new DataPlaneDefinition[]{
                DataPlaneDefinition.CreateDataPlane(this._ReferenceDataValue.SpatialValue, this._ReferenceDataValue.DataPlaneID)
                };

            RCDSpatialLayerExporter.ExportRasterLayer(fullPath, this.RasterLayer, definitions);
        }

        public override void SetReferences()
        {
            throw new System.NotSupportedException();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            if (Data == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IReferenceLayer", string.Format(Strings.ParamIsNullErrorFmt, "Data")));
            }

            if (RasterLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IReferenceLayer", string.Format(Strings.ParamIsNullErrorFmt, "RasterLayer")));
            }

            if (_ReferenceDataValue == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IReferenceLayer", string.Format(Strings.ParamIsNullErrorFmt, "Data")));
            }
            else
            {
                _ReferenceDataValue.ValidateReferences(errors);
            }

            if (_backgroundImage != null)
            {
                int legendCount;
                if (_backgroundImage.ImageLegends is IBackgroundImageRangedLegends)
                {
                    legendCount = ((ICollection<IBackgroundImageRangedLegend>)(IBackgroundImageRangedLegends)_backgroundImage.ImageLegends).Count;
                }
                else
                {
                    legendCount = ((ICollection<IBackgroundImageStringLegend>)(IBackgroundImageStringLegends)_backgroundImage.ImageLegends).Count;
                }

                if (legendCount > _backgroundImage.MaxLegendCount)
                {
                    errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IBackgroundImage",
                        string.Format(Strings.InvalidListNumErrorFmt, "Legends", legendCount, "0 - " + _backgroundImage.MaxLegendCount)));
                }
            }

            return errors.Count == 0;
        }

        internal static SpatialCatalogSpatialItemsReferenceLayer Create(IReferenceLayer layer)
        {
            SpatialCatalogSpatialItemsReferenceLayer specific = layer is SpatialCatalogSpatialItemsReferenceLayer ?
                (SpatialCatalogSpatialItemsReferenceLayer)((SpatialCatalogSpatialItemsReferenceLayer)layer).MemberwiseClone() :
                ModelUtil.CreateShallowCopy<SpatialCatalogSpatialItemsReferenceLayer>(layer);

            if (specific._ReferenceDataValue != null && specific._ReferenceDataValue._Items != null)
            {
                for (int i = 0; i < specific._ReferenceDataValue._Items.Length; ++i)
                {
                    object item = specific._ReferenceDataValue._Items[i];
                    if (item is IBackgroundImageStringLegend)
                    {
                        specific._ReferenceDataValue._Items[i] = SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend.Create(item as IBackgroundImageStringLegend);
                    }
                    else if (item is IBackgroundImageRangedLegend)
                    {
                        specific._ReferenceDataValue._Items[i] = SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend.Create(item as IBackgroundImageRangedLegend);
                    }
                }
            }

            return specific;
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategory("code")]
    public class SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue : SpatialItemDataPlane, IReferenceData
    {
        [System.Xml.Serialization.XmlElement("DiscreteStringLegend", typeof(SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend))]
        [System.Xml.Serialization.XmlElement("RangedLegend", typeof(SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend))]
        public object[] _Items;

        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue() { }

        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue(string planeID)
            : base(planeID)
        {
        }

        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue(string planeID, IBackgroundImageLegends backgroundImageLegends) : this(planeID)
        {
            if (backgroundImageLegends is IBackgroundImageRangedLegends)
            {
                _Items = ((List<IBackgroundImageRangedLegend>)backgroundImageLegends).ToArray();
            }
            else
            {
                _Items = ((List<IBackgroundImageStringLegend>)backgroundImageLegends).ToArray();
            }
        }

        internal static SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue Create(IReferenceData data)
        {
            if (data is SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue)
            {
                return (SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue)((SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue)data).MemberwiseClone();
            }

            return ModelUtil.CreateShallowCopy<SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue>(data);
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    public class SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend : IBackgroundImageStringLegend
    {
        [System.Xml.Serialization.XmlAttribute()]
        public byte encodedValue;

        [System.Xml.Serialization.XmlAttribute()]
        public string value;

        [System.Xml.Serialization.XmlAttribute()]
        public string sourceUOM;

        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend() { }
        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend(RcdColor color, string legendText)
        {
            this.LegendText = legendText;
            this.LegendColor = color;
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string LegendText
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public RcdColor LegendColor
        {
            get
            {
                return RcdColorTable.GetColor(encodedValue);
            }
            set
            {
                if (!value.IsValidBackgroundMapColor) { throw new System.ArgumentOutOfRangeException(Strings.InvalidBackgroundMapColorSpecifiedError); }
                encodedValue = value.ColorIndex;
            }
        }

        internal static SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend Create(IBackgroundImageStringLegend legend)
        {
            if (legend is SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend)
            {
                return (SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend)((SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend)legend).MemberwiseClone();
            }

            return ModelUtil.CreateShallowCopy<SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend>(legend);
        }
    }
}
