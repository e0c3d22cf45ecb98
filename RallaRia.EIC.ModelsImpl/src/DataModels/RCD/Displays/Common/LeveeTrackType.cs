#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Spatial;
    using RallaRia.EIC.ModelsImpl;
    using RallaRia.EIC.ModelsImpl.Licensing;
    using RallaRia.EIC.SpatialTools;
    using RallaRia.EIC.SpatialTools.ImportExport.RCD;
    using RallaRia.GISGeneral.Interfaces;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class LeveeTrackType : SpatialItem, ILeveeTrack
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReferencePoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Point _ReferencePoint;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TrackData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LeveeTrackTypeTrackData[] _TrackData;

        /// <summary>
        /// The Spatial Layer for this Track
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return this.SpatialLayer as ISpatialShapeLayer;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "ShapeLayer");
                SpatialLayer = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueByteArray Slope
        {
            get { return _slope; }
            set
            {
                _slope = value;
                SignalChange();
            }
        }
        
        // Values that need to be written to an external spatial file
        private ISpatialValueByteArray _slope;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialPoint RefPoint
        {
            get
            {
                return _ReferencePoint;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "RefPoint");
                _ReferencePoint = Point.Create(value);
                SignalChange();
            }
        }
        
        private IList<ILeveeTrackData> _trackData = new List<ILeveeTrackData>();
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [TypeConverter(typeof(CollectionConverter<ILeveeTrackData>))]
        public IList<ILeveeTrackData> TrackData
        {
            get
            {
                return _trackData;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "TrackData");
                SetTrackData(value);
                SignalChange();
            }
        }

        public override void ImportSpatialLayer()
        {
            // get the main spatial file path
            string filePath = GetSpatialFilePath();
            string spatialFilePath = filePath + ShapeFileExtension;

            // Only populate this entity if the spatial file exists
            if (SpatialItem.IsValidSpatialFile(spatialFilePath) == true)
            {
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(filePath, null, SpatialShapeLayerType.eCSList, true, true, ref _slope);   
            }
        }

        public override FileInfo[] GetAssociatedFiles()
        {
            return new FileInfo[] { base.GetAssociatedFiles()[1] }; // only return the data for the specific subentity.
        }

        public override void ExportSpatialLayer()
        {
            // get the output file path
            string filePath = GetSpatialFilePath();
            if (!IsValidSpatialDir(filePath))
            {
                return;
            }

            // Only include linked files for this entity if requested
            bool includeLinkedElements = Slope != null;

            RCDSpatialLayerExporter.ExportShapeLayer(filePath, ShapeLayer, null, SpatialShapeLayerType.eCSList, 
                includeLinkedElements, ref _slope);
        }

        public void SetReferences(ISurfaceWaterManagementStream stream)
        {
            base.SetReferences(stream as TargetStream);
            if (stream.Field != null)
            {
                FieldID = stream.Field.ID;
            }
            _trackData = ModelUtil.CreateList<ILeveeTrackData>(_TrackData);
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }

            if (FieldID == Guid.Empty)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(),
                                                    "ILeveeTrack", "Missing field ID."));
                return false;
            }

            return true;
        }
        
        internal void SetTrackData(IList<ILeveeTrackData> trackData)
        {
            ModelUtil.CopyToArray<LeveeTrackTypeTrackData, ILeveeTrackData>(ref _TrackData,
                                                                        trackData,
                                                                        LeveeTrackTypeTrackData.Create);
            _trackData = new List<ILeveeTrackData>(trackData);
        }

        
        public LeveeTrackType()
            : base()
        {
        }
        
        public LeveeTrackType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, IMBR mbr, LicensedFeatures licensedFeatures)
            : base(cardPath, displayInfo, id, hostId, string.Empty, mbr, licensedFeatures)
        {
            FileName = CreateFileName("LeveeTrack");
        }
        
        internal static LeveeTrackType Create(ILeveeTrack entity)
        {
            if (!(entity is LeveeTrackType))
            {
                return ModelUtil.CreateShallowCopy<LeveeTrackType>(entity);
            }
            else
            {
                return (LeveeTrackType)((LeveeTrackType)entity).MemberwiseClone();
            }
        }
    }
}

#pragma warning restore 1591
