using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Tools.Util;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute]
    [DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    public class DitchTrackType : SpatialItem, IDitchTrack
    {
        private ISpatialValueByteArray _slope;
        private Guid _fieldID;

        [XmlElement("ReferencePoint", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Point _ReferencePoint;

        [XmlElement("TrackData", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DitchTrackTypeTrackData[] _TrackData;

        public DitchTrackType() : base() {}

        public DitchTrackType(string cardPath, Guid id, Guid hostID, IMBR mbr) : base(cardPath, id, hostID, String.Empty, mbr)
        {
            FileName = SetFileName();
        }

        [DisplayName("Shape Layer")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialShapeLayer ShapeLayer
        {
            get { return SpatialLayer as ISpatialShapeLayer; }
            set
            {
                ModelUtil.AssertNotNull(value, "ShapeLayer");
                SpatialLayer = value;
            }
        }

        [XmlIgnoreAttribute()]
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

        [DisplayName("Reference Point")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialPoint RefPoint
        {
            get { return _ReferencePoint; }
            set
            {
                ModelUtil.AssertNotNull(value, "RefPoint");
                _ReferencePoint = Point.FromInterface(value);
                SignalChange();
            }
        }

        [DisplayName("Track Data")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(CollectionConverter<IDitchTrackData>))]
        public IList<IDitchTrackData> TrackData
        {
            get { return ModelUtil.ConvertList<IDitchTrackData>(_TrackData); }
            set
            {
                ModelUtil.AssertNotNull(value, "TrackData");
                ModelUtil.ConvertList<DitchTrackTypeTrackData, IDitchTrackData>(ref _TrackData, value, DitchTrackTypeTrackData.FromInterface);
                SignalChange();
            }
        }

        [XmlIgnoreAttribute()]
        [Browsable(false)]
        internal Guid FieldID
        {
            get { return _fieldID; }
            set { _fieldID = value; }
        }

        public override void ImportSpatialLayer()
        {
            string spatialFilePath = GetSpatialFilePath();
            string shapeFilePath = spatialFilePath + ShapeFileExtension;

            if (IsValidSpatialFile(shapeFilePath))
            {
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(spatialFilePath, null, RallaRia.GISGeneral.Interfaces.SpatialShapeLayerType.PolygonRegions, true, true, ref _slope);
            }
        }

        public override FileInfo[] GetAssociatedFiles()
        {
            return new FileInfo[] { base.GetAssociatedFiles()[1] };
        }

        public override void ExportSpatialLayer()
        {
            var hasSlope = Slope != null;

            RCDSpatialLayerExporter.ExportShapeLayer(GetSpatialFilePath(), ShapeLayer, null, RallaRia.GISGeneral.Interfaces.SpatialShapeLayerType.PolygonRegions, hasSlope, ref _slope);
        }

        public void SetReferences(ISurfaceWaterManagementStream stream)
        {
            base.SetReferences(stream);

            if (((IFieldEntity)stream).Field != null) _fieldID = ((IFieldEntity)stream).Field.ID;
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors)) return false;

            if (_fieldID == Guid.Empty)
            {
                errors.Add(ModelUtil.FormatError(ID.ToString(), "IDitchTrack", "Missing field ID."));
                return false;
            }
            return true;
        }

        protected override string GetSpatialFilePath()
        {

            return Path.Combine(CardPath, Path.Combine(ModelUtil.FormatGuid(_fieldID, true), FileName));
        }

        internal static void Set(DitchTrackType destination, DitchTrackType source)
        {
            Set(destination as SpatialItem, (SpatialItem)source);
            destination._fieldID = source._fieldID;

            destination._ReferencePoint = source._ReferencePoint;
            destination._TrackData = source._TrackData;
            destination._slope = source._slope;
        }

        internal static DitchTrackType FromInterface(IDitchTrack source)
        {
            DitchTrackType copy = new DitchTrackType();

            Set(copy, (DitchTrackType)source);
            return copy;
        }

        private string SetFileName()
        {
            return string.Format("DitchTrack{0}", ModelUtil.FormatGuid(ID));
        }
    }
}
