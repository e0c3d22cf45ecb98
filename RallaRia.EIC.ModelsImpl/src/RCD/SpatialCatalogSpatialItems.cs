using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
#if OLDER_COPY // older copy of SpatialCatalogSpatialItemsReferenceLayer (newer: DataModels/…/Common/CustomRCDReferenceLayer.cs); kept out of the build
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    public class SpatialCatalogSpatialItemsReferenceLayer : SpatialItem, IReferenceLayer
    {
        [XmlElement("ReferenceDataValue")]
        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue _ReferenceDataValue;

        [XmlAttribute]
        public string name;

        private Guid _fieldID;
        private Bitmap _aerialImage;

        public SpatialCatalogSpatialItemsReferenceLayer() {}

        public SpatialCatalogSpatialItemsReferenceLayer(string cardPath, Guid id,
            Guid hostID, Guid fieldID, IMBR mbr)
            :
            base(cardPath, id, hostID, string.Empty, mbr)
        {
            FileName = getFileName(ID);
            _fieldID = fieldID;
        }

        [XmlIgnore]
        public string Name
        {
            set
            {
                ModelUtil.VerifyName(value);
                name = value;
                SignalChange();
            }
            get { return name; }
        }

        [XmlIgnore]
        public IReferenceData Data
        {
            set
            {
                ModelUtil.VerifyNotNull(value, "ReferenceData");
                _ReferenceDataValue = SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue.Create(value);
                SignalChange();
            }
            get { return _ReferenceDataValue; }
        }

        [XmlIgnore]
        public ISpatialRasterLayer RasterLayer
        {
            get { return SpatialLayer as ISpatialRasterLayer; }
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
            set
            {
                ModelUtil.VerifyNotNull(value, "AerialImage");
                _aerialImage = value;
                Data = new SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue("AerialImage");
                RasterLayer = g.a(this);
                SignalChange();
            }
            get { return _aerialImage; }
        }

        public override void ImportSpatialLayer()
        {
            throw new NotSupportedException();
        }

        public override void ExportSpatialLayer()
        {
            DataPlaneDefinition[] array = new DataPlaneDefinition[1];
            array[0] = DataPlaneDefinition.CreateDataPlane(_ReferenceDataValue.SpatialValue, _ReferenceDataValue.DataPlaneID);
            RCDSpatialLayerExporter.ExportRasterLayer(GetSpatialFilePath(), RasterLayer, array);
        }

        public override void SetReferences()
        {
            throw new NotSupportedException();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if(!base.ValidateReferences(errors))
            {
                return false;
            }

            if(Data == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(),
                    "IReferenceLayer",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "Data")));
                return false;
            }

            if(RasterLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(),
                    "IReferenceLayer",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "RasterLayer")));
                return false;
            }

            if(!_ReferenceDataValue.ValidateReferences(errors))
            {
                return false;
            }

            return true;
        }

        internal static void Set(SpatialCatalogSpatialItemsReferenceLayer toSet,
            SpatialCatalogSpatialItemsReferenceLayer toCopy)
        {
            SpatialItem.Set(toSet, toCopy);
            
            toSet._fieldID = toCopy._fieldID;
            toSet._aerialImage = toCopy._aerialImage;
            toSet.name = toCopy.name;
            toSet._ReferenceDataValue = toCopy._ReferenceDataValue;
        }

        internal static SpatialCatalogSpatialItemsReferenceLayer Convert(IReferenceLayer layer)
        {
             SpatialCatalogSpatialItemsReferenceLayer val = new SpatialCatalogSpatialItemsReferenceLayer();
             Set(val, (SpatialCatalogSpatialItemsReferenceLayer)layer);
           return val;
        }

        private static string getFileName(Guid id)
        {
            return string.Format("AerialImage{0}",
                                 ModelUtil.ConvertGuid(id, true));
        }

        protected override string GetSpatialFilePath()
        {
            return Path.Combine(CardPath, Path.Combine(ModelUtil.ConvertGuid(_fieldID, true), FileName));
        }
    }
#endif

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    public class SpatialCatalogSpatialItemsPrescriptionLayer : SpatialItem, IPrescriptionLayer
    {
        [XmlElement("PrescriptionDataValue")]
        public SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue _PrescriptionDataValue;

        [XmlAttribute]
        public string name;

        private Guid _fieldID;
        private bool _usePrescriptionName;

        public SpatialCatalogSpatialItemsPrescriptionLayer() {}

        public SpatialCatalogSpatialItemsPrescriptionLayer(string cardPath, Guid id,
            Guid hostID, Guid fieldID, IMBR mbr, bool usePrescriptionName)
            :
            base(cardPath, null, id, hostID, string.Empty, mbr, Licensing.LicensedFeatures.CreateDefaultFeatureSet())
        {
            FileName = getFileName(ID);
            _fieldID = fieldID;
            _usePrescriptionName = usePrescriptionName;
        }

        [XmlIgnore]
        public string Name
        {
            set
            {
                ModelUtil.VerifyName(value);
                name = value;
                SignalChange();
            }
            get { return name; }
        }

        [XmlIgnore]
        public IPrescriptionData Data
        {
            set
            {
                ModelUtil.VerifyNotNull(value, "Data");
                _PrescriptionDataValue = SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue.Create(value);
                SignalChange();
            }
            get { return _PrescriptionDataValue; }
        }

        [XmlIgnore]
        public ISpatialRasterLayer RasterLayer
        {
            get { return SpatialLayer as ISpatialRasterLayer; }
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
            DataPlaneDefinition[] array = new DataPlaneDefinition[1];
            array[0] = DataPlaneDefinition.CreateDataPlane(_PrescriptionDataValue.SpatialValue, _PrescriptionDataValue.DataPlaneID);
            RCDSpatialLayerExporter.ExportRasterLayer(GetSpatialFilePath(), RasterLayer, array);
        }

        public override void SetReferences()
        {
            throw new NotSupportedException();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if(!base.ValidateReferences(errors))
            {
                return false;
            }

            if(Data == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(),
                    "IPrescriptionLayer",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "Data")));
                return false;
            }

            if(RasterLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IPrescriptionLayer",
                                       string.Format(ModelsImpl.ParamIsNullErrorFmt,
                                                         "RasterLayer")));
                return false;
            }

            if(!_PrescriptionDataValue.ValidateReferences(errors))
            {
                return false;
            }

            return true;
        }

        internal static void Set(SpatialCatalogSpatialItemsPrescriptionLayer toSet,
            SpatialCatalogSpatialItemsPrescriptionLayer toCopy)
        {
            ModelUtil.CopyFields<SpatialItem>(toSet, toCopy);

            toSet._fieldID = toCopy._fieldID;
            toSet._usePrescriptionName = toCopy._usePrescriptionName;
            toSet.name = toCopy.name;
            toSet._PrescriptionDataValue = toCopy._PrescriptionDataValue;
            toSet._usePrescriptionName = toCopy._usePrescriptionName;
        }

        internal static SpatialCatalogSpatialItemsPrescriptionLayer Convert(IPrescriptionLayer layer)
        {
            SpatialCatalogSpatialItemsPrescriptionLayer val = new SpatialCatalogSpatialItemsPrescriptionLayer();
            Set(val, (SpatialCatalogSpatialItemsPrescriptionLayer)layer);
            return val;
        }

        private static string getFileName(Guid id)
        {
            return string.Format("Prescription{0}", ModelUtil.ConvertGuid(id, true));
        }

        protected override string GetSpatialFilePath()
        {
            return _usePrescriptionName ? 
                Path.Combine(CardPath, Path.Combine(Name, FileName)) :
                Path.Combine(CardPath, Path.Combine(ModelUtil.ConvertGuid(_fieldID, true), FileName)); 
        }
    }
}
