using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;

using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;

using ModelUtil = RallaRia.EIC.ModelsImpl.ModelUtil<RallaRia.EIC.ModelsImpl.RCD.LeveeTrackType>;
using PointUtil = RallaRia.EIC.ModelsImpl.ModelUtil<RallaRia.EIC.ModelsImpl.RCD.Point>;
using PropertiesWorld = RallaRia.EIC.ModelsImpl.ModelPropertiesWorld<RallaRia.EIC.ModelsImpl.RCD.LeveeTrackType>;

#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.RCD {
    using Ird = RallaRia.EIC.Models.RCD.Spatial.ILeveeTrack;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public class LeveeTrackType : SpatialItem, Ird {
        ISpatialValueByteArray _slope;

        Guid _fieldID;

        /// <remarks/>
        [XmlElementAttribute("ReferencePoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Point _ReferencePoint;

        /// <remarks/>
        [XmlElementAttribute("TrackData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LeveeTrackTypeTrackData[] _TrackData;
		#region Constructors
		public LeveeTrackType() { }

        public LeveeTrackType(string cardPath, Guid id, Guid hostID, Models.RCD.Spatial.IMBR mbr)
            : base(cardPath, id, hostID, String.Empty, mbr) {
            FileName = CreateFileName();
        }

        #endregion

		#region GIS Value(s)

        [DisplayName("Shape Layer")]
        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public ISpatialShapeLayer ShapeLayer {
            get {
                return SpatialLayer as ISpatialShapeLayer;
            }
            set {
                ModelUtil.ValidateNotNull(value, "ShapeLayer");
				SpatialLayer = value;
            }
        }

        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public ISpatialValueByteArray Slope {
            get { return _slope; }
            set { _slope = value; SignalChange(); }
        }

        #endregion

        #region Value Members

        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        [DisplayName("Reference Point")]
        public Models.RCD.Spatial.ISpatialPoint RefPoint {
            get { return _ReferencePoint; }
            set {
                ModelUtil.ValidateNotNull(value, "RefPoint");
                _ReferencePoint = Point.CopyInto(value);
                SignalChange();
            }
        }


        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.CollectionConverter<Models.RCD.Spatial.ILeveeTrackData>))]
        [DisplayName("Levee Track Data")]
        [XmlIgnore]
        public IList<Models.RCD.Spatial.ILeveeTrackData> TrackData {
            get { return ModelUtil.ToInterfaceList(_TrackData); }
            set {
                ModelUtil.ValidateNotNull(value, "TrackData");
                ModelUtil.CopyIntoArray(ref _TrackData, value, LeveeTrackTypeTrackData.CopyInto);
                SignalChange();
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        internal Guid FieldID {
            get { return _fieldID; }
            set { _fieldID = value; }
        }
        #endregion

        public override void ImportSpatialLayer() {
            string OutPath = GetSpatialFilePath();
			string ShapeLayerFileName = OutPath + ShapeFileExtension;
            if (!SpatialItem.IsValidSpatialFile(ShapeLayerFileName)) return;
            ShapeLayer = RallaRia.EIC.SpatialTools.ImportExport.RCD.RCDSpatialLayerImporter.ImportShapeLayer(OutPath, null, SpatialShapeLayerType.LeveeShapeLayer, true, true, out _slope);
        }

        public override FileInfo[] GetAssociatedFiles() {
            return new FileInfo[] { base.GetAssociatedFiles()[1] };
        }

        public override void ExportSpatialLayer() {
            RallaRia.EIC.SpatialTools.ImportExport.RCD.RCDSpatialLayerExporter.ExportShapeLayer(GetSpatialFilePath(), ShapeLayer, null, SpatialShapeLayerType.LeveeShapeLayer, Slope != null, out _slope);
        }

        public void SetReferences(Models.RCD.Spatial.ISurfaceWaterManagementStream stream) {
            base.SetReferences(stream);
            if (stream.Field != null)
                _fieldID = stream.Field.ID;
        }

        public override bool ValidateReferences(ICollection<string> errors) {
            if (!base.ValidateReferences(errors))
                return false;

            if (_fieldID == Guid.Empty) {
                errors.Add(ModelUtil.ValidationErrorMessage(ID.ToString(), "ILeveeTrack", "Missing field ID."));
                return false;
            }

            return true;
        }

        protected override string GetSpatialFilePath() {
            return Path.Combine(CardPath,
                                Path.Combine(ModelUtil.GuidToString(_fieldID,
                                                                    true),
                                             FileName));
        }

		#region Helper Methods
        internal static void CopyInto(LeveeTrackType toSet,
                                      LeveeTrackType toCopy)
        {
			SpatialItem.Set(toSet, toCopy);

			toSet._fieldID        = toCopy._fieldID;
			toSet._ReferencePoint = toCopy._ReferencePoint;
			toSet._TrackData      = toCopy._TrackData;
            toSet._slope          = toCopy._slope;
        }

		internal new static LeveeTrackType CopyInto(Ird source) 
	    {
            LeveeTrackType Retval = new LeveeTrackType();
		    CopyInto(Retval, (LeveeTrackType)source);
		    return Retval;
	    }
		
		string CreateFileName() {
            return String.Format("LeveeTrack{0}", ModelUtil.GuidToString(ID));
        }
		#endregion
    }
}
